// Stand-in for the IMAP client of Rebex.Net (a paid library that is not used here): only the members
// HelpdeskEmailActions calls. It talks IMAP4rev1 (RFC 3501) for real over a TcpClient, plain or
// with implicit TLS, to the server it is given. Folder names travel in modified UTF-7.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Rebex.Net
{
    public enum SslMode
    {
        None,
        Implicit
    }

    public class ImapFolder
    {
        internal ImapFolder(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The full name of the folder, e.g. INBOX/Archive.
        /// </summary>
        public string Name { get; private set; }
    }

    public class Imap : IDisposable
    {
        private TcpClient client;
        private Stream stream;
        private int tag;

        public Imap()
        {
            Timeout = 60000;
        }

        /// <summary>
        /// Milliseconds to wait for the server; 0 waits for ever.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Connects and reads the server's greeting; Implicit starts TLS right after connecting.
        /// </summary>
        public void Connect(string serverName, int serverPort, SslMode security)
        {
            client = new TcpClient();
            IAsyncResult connecting = client.BeginConnect(serverName, serverPort, null, null);
            if (!connecting.AsyncWaitHandle.WaitOne(Timeout > 0 ? Timeout : -1))
            {
                client.Close();
                throw new TimeoutException("No connection to " + serverName + ":" + serverPort + " within the timeout.");
            }
            client.EndConnect(connecting);
            client.ReceiveTimeout = client.SendTimeout = Math.Max(Timeout, 0);
            Stream network = client.GetStream();
            if (security == SslMode.Implicit)
            {
                SslStream ssl = new SslStream(network);
                ssl.AuthenticateAsClient(serverName);
                network = ssl;
            }
            stream = network;
            string greeting = ReadResponseLine();
            if (!greeting.StartsWith("* OK", StringComparison.OrdinalIgnoreCase) && !greeting.StartsWith("* PREAUTH", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(greeting);
            }
        }

        public void Login(string userName, string password)
        {
            Execute("LOGIN " + Quote(userName) + " " + Quote(password));
        }

        /// <summary>
        /// All folders of the account.
        /// </summary>
        public ImapFolder[] GetFolderList()
        {
            return Execute("LIST \"\" \"*\"")
                .Where(l => l.StartsWith("* LIST ", StringComparison.OrdinalIgnoreCase))
                .Select(l =>
                {
                    int i = l.IndexOf(')') + 2;
                    ReadString(l, ref i);
                    i++;
                    return new ImapFolder(DecodeName(ReadString(l, ref i)));
                })
                .ToArray();
        }

        /// <summary>
        /// True when the folder can be opened (EXAMINE, read-only), false when the server says NO.
        /// </summary>
        public bool FolderExists(string folderName)
        {
            string status = Command("EXAMINE " + Quote(EncodeName(folderName)), new List<string>());
            if (status.StartsWith("BAD", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(status);
            }
            return status.StartsWith("OK", StringComparison.OrdinalIgnoreCase);
        }

        public void CreateFolder(string folderName)
        {
            Execute("CREATE " + Quote(EncodeName(folderName)));
        }

        /// <summary>
        /// Logs out and closes the connection.
        /// </summary>
        public void Dispose()
        {
            if (stream != null)
            {
                try
                {
                    Command("LOGOUT", new List<string>());
                }
                catch (Exception)
                {
                    // The connection is closed below whether the server answers or not.
                }
                stream.Dispose();
                stream = null;
            }
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }

        /// <summary>
        /// Sends one command; returns its untagged answer lines, or throws unless the server says OK.
        /// </summary>
        private List<string> Execute(string command)
        {
            List<string> untagged = new List<string>();
            string status = Command(command, untagged);
            if (!status.StartsWith("OK", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(status);
            }
            return untagged;
        }

        /// <summary>
        /// Sends one command, adds the untagged lines to untagged and returns the tagged status
        /// (OK, NO or BAD and the server's text).
        /// </summary>
        private string Command(string command, List<string> untagged)
        {
            if (stream == null)
            {
                throw new InvalidOperationException("Not connected.");
            }
            string t = "A" + (++tag) + " ";
            byte[] bytes = Encoding.UTF8.GetBytes(t + command + "\r\n");
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
            while (true)
            {
                string line = ReadResponseLine();
                if (line.StartsWith(t, StringComparison.Ordinal))
                {
                    return line.Substring(t.Length);
                }
                untagged.Add(line);
            }
        }

        /// <summary>
        /// One response line; a literal ({n} and n bytes) in it is put back as a quoted string.
        /// </summary>
        private string ReadResponseLine()
        {
            string line = ReadLine();
            Match literal;
            while ((literal = Regex.Match(line, @"\{(\d+)\}$")).Success)
            {
                byte[] data = new byte[int.Parse(literal.Groups[1].Value)];
                for (int read = 0, n; read < data.Length; read += n)
                {
                    if ((n = stream.Read(data, read, data.Length - read)) == 0)
                    {
                        throw new IOException("The IMAP server closed the connection.");
                    }
                }
                line = line.Substring(0, literal.Index) + Quote(Encoding.UTF8.GetString(data)) + ReadLine();
            }
            return line;
        }

        private string ReadLine()
        {
            List<byte> bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) != '\n')
            {
                if (b < 0)
                {
                    throw new IOException("The IMAP server closed the connection.");
                }
                if (b != '\r')
                {
                    bytes.Add((byte)b);
                }
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Reads a quoted string or an atom (such as NIL) at i and moves i past it.
        /// </summary>
        private static string ReadString(string s, ref int i)
        {
            StringBuilder sb = new StringBuilder();
            if (s[i] != '"')
            {
                while (i < s.Length && s[i] != ' ')
                {
                    sb.Append(s[i++]);
                }
                return sb.ToString();
            }
            for (i++; s[i] != '"'; i++)
            {
                if (s[i] == '\\')
                {
                    i++;
                }
                sb.Append(s[i]);
            }
            i++;
            return sb.ToString();
        }

        /// <summary>
        /// Modified UTF-7 (RFC 3501, 5.1.3): runs of other than printable ASCII become
        /// &amp;base64(UTF-16BE)-, with ',' for '/', and '&amp;' becomes "&amp;-".
        /// </summary>
        private static string EncodeName(string name)
        {
            return Regex.Replace(name.Replace("&", "&-"), @"[^\x20-\x7e]+", m =>
                "&" + Convert.ToBase64String(Encoding.BigEndianUnicode.GetBytes(m.Value)).TrimEnd('=').Replace('/', ',') + "-");
        }

        private static string DecodeName(string name)
        {
            return Regex.Replace(name, "&([^-]*)-", m =>
            {
                string b64 = m.Groups[1].Value.Replace(',', '/');
                return b64.Length == 0 ? "&" : Encoding.BigEndianUnicode.GetString(Convert.FromBase64String(b64.PadRight((b64.Length + 3) / 4 * 4, '=')));
            });
        }
    }
}
