/*
 * Sends the application's test mail to a small SMTP listener on a free local port and checks that
 * the message arrives. OneMailServer accepts a single connection on a background thread, answers
 * each command, stores the DATA text in Message and then sets Received, so the test waits on that
 * event before reading Message. After the mail arrives, the test polls the status action until the
 * outcome shows up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Console.Tests
{
    /// <summary>The test mail goes out through the mail server the settings name, here one on this machine.</summary>
    public class MailServerTests
    {
        /// <summary>A mail server on 127.0.0.1 that takes one message and keeps its text.</summary>
        internal sealed class OneMailServer
        {
            /// <summary>
            /// Port 0 lets the system pick a free port; Port reads the chosen one, which is set
            /// once Start has run in the constructor.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();
            public string Message = "";
            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            public OneMailServer()
            {
                listener.Start();
                // A background thread does not keep the process alive if no mail ever comes; it
                // accepts exactly one connection.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    writer.WriteLine("220 localhost");
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        // Only the first word counts; every verb but DATA and QUIT, such as EHLO,
                        // MAIL or RCPT, gets "250 ok".
                        string verb = line.Split(' ')[0].ToUpperInvariant();
                        if (verb == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            var text = new StringBuilder();
                            // Lines are kept until the lone "." that ends the data or the end of
                            // the stream, so headers such as the Subject line become part of
                            // Message.
                            for (string data; (data = reader.ReadLine()) != null && data != ".";) text.AppendLine(data);
                            Message = text.ToString();
                            writer.WriteLine("250 kept");
                            // Message is assigned before Set, so once Wait returns the test reads
                            // the full text.
                            Received.Set();
                        }
                        else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                }
                // The listener stops after its one connection, so a second mail would find no
                // server.
                listener.Stop();
            }
        }

        [Fact]
        public void TestMailReachesTheMailServerOnThisMachine()
        {
            var site = Site.Admin();
            site.Get("configuration/Emailalerts/Default.aspx");   // the first visit sets up the mail settings
            var mail = new OneMailServer();
            site.Post("configuration/Emailalerts/ServerMailOptions.aspx?action=savemailconfig", new Dictionary<string, string>
            {
                ["servername"] = "localhost", ["SMTPFROM"] = "alerts@localhost", ["SMTPFROMDISPLAY"] = "Alerts", ["SMTPUsername"] = "",
                ["SMTPserver"] = "127.0.0.1", ["SMTPport"] = mail.Port.ToString(), ["SMTPPassword"] = "", ["SMTPSSL"] = "0",
                ["chkr"] = "localhost", ["chksm"] = AssetForm.Checksum("localhost")
            });
            // Waits up to 40 seconds for the mail that follows the save.
            Assert.True(mail.Received.Wait(TimeSpan.FromSeconds(40)), "no mail reached the mail server");
            Assert.Contains("Subject: Test mail", mail.Message);
            // The stand-in records the outcome just after the mail went out.
            string state = "";
            // Polls up to 20 times with half-second pauses, about 10 seconds, until the answer
            // holds the expected status fragment.
            for (int i = 0; i < 20 && !state.Contains("[\"0\","); i++, Thread.Sleep(500))
                state = Site.Text(site.Get("configuration/Emailalerts/Emailactions.aspx?action=testmailconfig&servername=localhost"));
            Assert.Contains("[\"0\",", state);
        }
    }
}
