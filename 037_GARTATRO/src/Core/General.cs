using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace GARTATRO
{
    /// <summary>
    /// Helpers the whole console shares: paths, versions, the start-up checks of the schema and the
    /// scanning service, and formatting.
    /// </summary>
    public static partial class General
    {
        /// <summary>The schema version this build of the console works with (tsysconfig.schemaversion).</summary>
        public const int RequiredSchemaVersion = 1;

        /// <summary>The application's root path with a trailing slash, to put in front of relative links.</summary>
        public static string PathPrefix()
        {
            string root = HttpRuntime.AppDomainAppVirtualPath ?? "/";
            return root.EndsWith("/") ? root : root + "/";
        }

        /// <summary>
        /// True when the database's schema version is the one this build needs. currentVersion gets
        /// the stored version; a database that can't be read throws.
        /// </summary>
        public static bool SchemaVersionUpToDate(out int currentVersion)
        {
            object value = DB.ExecuteScalar("SELECT schemaversion FROM tsysconfig");
            currentVersion = value == null || value == DBNull.Value ? -1 : Convert.ToInt32(value);
            return currentVersion == RequiredSchemaVersion;
        }

        /// <summary>True when at least one registered scanning server answers on its listen port.</summary>
        public static bool ScanServerAvailable()
        {
            foreach (DataRow server in DB.ExecuteDataset("SELECT Servername, Listenport FROM tsysASServers").Rows)
            {
                if (Answers(server["Servername"].ToString(), server["Listenport"])) return true;
            }
            return false;
        }

        /// <summary>True when the scanning service is registered and reachable.</summary>
        public static bool ServiceReady()
        {
            try
            {
                return ScanServerAvailable();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>True when the scanning service of the named server does not answer on its listen port.</summary>
        public static bool ServiceDown(string servername)
        {
            try
            {
                return !Answers(servername, DB.ExecuteScalar("SELECT Listenport FROM tsysASServers WHERE Servername = @p1", DB.NewDBParameter("@p1", servername)));
            }
            catch
            {
                return true;
            }
        }

        /// <summary>True when the host takes a connection on the port within two seconds.</summary>
        private static bool Answers(string host, object port)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult connect = client.BeginConnect(host, Convert.ToInt32(port), null, null);
                    if (!connect.AsyncWaitHandle.WaitOne(2000)) return false;
                    client.EndConnect(connect);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Sends a visitor who may not use the website to login or to the no-access page.</summary>
        public static void CheckWebsiteAccess()
        {
            User.Current().CheckUserWebsiteAccess();
        }

        /// <summary>Compares two dotted version strings: 1 when a is newer, -1 when b is newer, 0 when equal.</summary>
        public static int CompareVersions(string a, string b)
        {
            Version left, right;
            if (!Version.TryParse((a ?? "").Trim(), out left)) left = new Version(0, 0);
            if (!Version.TryParse((b ?? "").Trim(), out right)) right = new Version(0, 0);
            return left.CompareTo(right);
        }

        /// <summary>The console's version; without the build part when full is false (as a cache-busting query).</summary>
        public static string GetWebversion(bool full = true)
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return full ? version.ToString() : version.ToString(3);
        }

        /// <summary>File extensions (with the dot) that may be attached to articles and tickets: documents, images and archives, no programs or scripts.</summary>
        public static readonly HashSet<string> AllowedExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".txt", ".log", ".csv", ".rtf", ".pdf", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".odt", ".ods", ".odp", ".vsd", ".vsdx", ".xml",
            ".msg", ".eml", ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".tif", ".tiff", ".ico", ".zip", ".7z", ".rar", ".gz"
        };

        /// <summary>True when the request's named field is "1" (as edit=1).</summary>
        public static bool CheckRequest(string name)
        {
            return HttpContext.Current.Request[name] == "1";
        }

        /// <summary>
        /// True when checksum is the checksum of value that the form's script (setChksm) posts:
        /// h = h * 31 + c over the value's UTF-16 code units, as an unsigned 32-bit number in
        /// decimal. Without a matching checksum the action stores nothing.
        /// </summary>
        public static bool ValidChecksum(string checksum, string value)
        {
            uint hash = 0;
            foreach (char c in value ?? "")
            {
                hash = unchecked(hash * 31 + c);
            }
            return checksum != null && checksum.Trim() == hash.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>A DNS domain as an LDAP path: corp.local gives DC=corp,DC=local.</summary>
        public static string ConvertDNSToADSI(string dnsName)
        {
            return "DC=" + string.Join(",DC=", (dnsName ?? "").Trim('.').Split('.'));
        }

        /// <summary>The last second of the day the time falls on.</summary>
        public static DateTime EndOfDay(DateTime time)
        {
            return time.Date.AddDays(1).AddSeconds(-1);
        }

        /// <summary>Sends the licence the console runs under as a text file.</summary>
        public static void ExportLicense()
        {
            License license = User.Current().License;
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "text/plain";
            response.AddHeader("Content-Disposition", "attachment; filename=license.txt");
            response.Write("Edition: " + license.Edition + "\r\nStatus: " + license.Status + "\r\nValid to: " + (license.Validto == DateTime.MinValue ? "" : license.Validto.ToString("yyyy-MM-dd"))
                + "\r\nOrder reference: " + license.OrderReference + "\r\nOrdered by: " + license.Orderedby + "\r\n");
        }

        /// <summary>The first address of a list as an adapter reports it ("10.0.0.5,fe80::1").</summary>
        public static string FirstIPAddress(string addresses)
        {
            foreach (string address in (addresses ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                return address;
            }
            return "";
        }

        /// <summary>
        /// A vendor's warranty link with the asset's {serial}, {model} and {sku} filled in, ready to
        /// write into an href.
        /// </summary>
        public static string fixlink(string link, string serial, string model, string sku)
        {
            return HttpUtility.HtmlAttributeEncode((link ?? "").Replace("{serial}", HttpUtility.UrlEncode(serial)).Replace("{model}", HttpUtility.UrlEncode(model)).Replace("{sku}", HttpUtility.UrlEncode(sku)));
        }

        /// <summary>HTML-encoded message text with its line breaks shown.</summary>
        public static string FixMessage(string message)
        {
            return (message ?? "").Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />");
        }

        /// <summary>
        /// A memory size for display. With bytes set the value is a number of bytes and is given in
        /// the largest fitting unit ("465.76 GB"); otherwise the number is grouped ("8,192").
        /// </summary>
        public static string FormatMemory(string value, bool bytes)
        {
            double number;
            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out number)) return value ?? "";
            if (!bytes) return number.ToString("N0");
            string[] units = { "B", "KB", "MB", "GB", "TB", "PB" };
            int unit = 0;
            while (Math.Abs(number) >= 1024 && unit < units.Length - 1)
            {
                number /= 1024;
                unit++;
            }
            return number.ToString("0.##") + " " + units[unit];
        }

        /// <summary>A video card's memory (bytes) for display, or empty when unknown.</summary>
        public static string FormatMemoryVideo(string value)
        {
            return value == "" || value == "0" ? "" : FormatMemory(value, true);
        }

        /// <summary>
        /// An asset action's command with the asset's values filled in for {assetname}, {domain},
        /// {username}, {userdomain}, {serialnumber}, {ipaddress}, {fqdn}, {scanserver}, {mac},
        /// {dnsname}, {assettype}, {actionpath} and {assetid}. For a hyperlink action the values are
        /// URL-encoded.
        /// </summary>
        public static string Getaction(string action, string assetname, string domain, string username, string userdomain, string serialnumber, string ipaddress, string fqdn,
            string scanserver, string mac, string dnsname, string assettype, string actionpath, string assetid, bool hyperlink)
        {
            string[] names = { "assetname", "domain", "username", "userdomain", "serialnumber", "ipaddress", "fqdn", "scanserver", "mac", "dnsname", "assettype", "actionpath", "assetid" };
            string[] values = { assetname, domain, username, userdomain, serialnumber, ipaddress, fqdn, scanserver, mac, dnsname, assettype, actionpath, assetid };
            string result = action ?? "";
            for (int i = 0; i < names.Length; i++)
            {
                result = result.Replace("{" + names[i] + "}", hyperlink ? HttpUtility.UrlEncode(values[i]) : values[i]);
            }
            return result;
        }

        /// <summary>The name an asset's unique key (domain\name) shows.</summary>
        public static string GetAssetID(string assetUnique)
        {
            assetUnique = assetUnique ?? "";
            return assetUnique.Substring(assetUnique.LastIndexOf('\\') + 1);
        }

        /// <summary>The first cell of a query's result as text, or empty.</summary>
        public static string Getconfigioncell(string sql)
        {
            object value = DB.ExecuteScalar(sql);
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        /// <summary>
        /// The versions in use: the console's and each scanning server's (servername, version). The
        /// check is noted in tsysconfig.LastUpdateCheck; no outside address is asked.
        /// </summary>
        public static void GetCurrentVersion(out string webversion, out List<Dictionary<string, string>> serviceversions)
        {
            webversion = GetWebversion(false);
            serviceversions = new List<Dictionary<string, string>>();
            foreach (DataRow row in DB.ExecuteDataset("SELECT servername, version FROM tsysasservers ORDER BY Servername").Rows)
            {
                serviceversions.Add(new Dictionary<string, string> { { "servername", row["servername"].ToString() }, { "version", row["version"].ToString() } });
            }
            DB.ExecuteNonQuery("UPDATE tsysconfig SET LastUpdateCheck = GETDATE()");
        }

        /// <summary>A Dell service tag's express service code: the tag read as a base-36 number.</summary>
        public static string GetDellExpressCode(string serviceTag)
        {
            string tag = (serviceTag ?? "").Trim().ToUpperInvariant();
            if (tag == "" || tag.Length > 12) return "";
            long code = 0;
            foreach (char c in tag)
            {
                int digit = c >= '0' && c <= '9' ? c - '0' : c >= 'A' && c <= 'Z' ? c - 'A' + 10 : -1;
                if (digit < 0) return "";
                code = code * 36 + digit;
            }
            return code.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The icon (under images/) of an event log type: 1 error, 2 warning, 3 information, 4 success, 5 failure.</summary>
        public static string getEventIcon(object eventType)
        {
            switch (Convert.ToString(eventType))
            {
                case "1": return "everror.png";
                case "2": return "evwarning.png";
                case "3": return "evinformation.png";
                case "4": return "evsuccess.png";
                case "5": return "evfailure.png";
                default: return "space.gif";
            }
        }

        /// <summary>The icon (under images/) of an attached file, by its extension; picture.png for images.</summary>
        public static string GetIcon(string fileName)
        {
            switch (Path.GetExtension(fileName ?? "").ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg": case ".gif": case ".bmp": case ".tif": case ".tiff": case ".ico":
                    return "picture.png";
                case ".xls": case ".xlsx": case ".ods":
                    return "page_excel.png";
                case ".csv":
                    return "csv.png";
                case ".xml":
                    return "xml.png";
                case ".msg": case ".eml":
                    return "mail.png";
                case ".htm": case ".html":
                    return "page_white_world.png";
                default:
                    return "file.png";
            }
        }

        /// <summary>IE and the version it renders as ("IE9", "IE11"), or empty for other browsers.</summary>
        public static string GetIEBrowserMode()
        {
            string agent = HttpContext.Current.Request.UserAgent ?? "";
            Match msie = Regex.Match(agent, @"MSIE (\d+)");
            if (msie.Success) return "IE" + msie.Groups[1].Value;
            return agent.Contains("Trident/") ? "IE11" : "";
        }

        /// <summary>The MIME type of an image's format, as image/png.</summary>
        public static string GetImageContentType(Image image)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
            {
                if (codec.FormatID == image.RawFormat.Guid) return codec.MimeType;
            }
            return "application/octet-stream";
        }

        /// <summary>A UI string in the user's language.</summary>
        public static string GetLangString(string key)
        {
            return Tr.Do(key);
        }

        /// <summary>A date typed in the user's date format, or DBNull when it is no date the database can hold.</summary>
        public static object GetSaveDate(string text)
        {
            DateTime date;
            if ((DateTime.TryParseExact(text, User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) || DateTime.TryParse(text, out date)) && date.Year >= 1753)
            {
                return date;
            }
            return DBNull.Value;
        }

        /// <summary>A port's speed (bits per second) for display: 100 Mbps.</summary>
        public static string GetSpeed(object bitsPerSecond)
        {
            double speed;
            if (!double.TryParse(Convert.ToString(bitsPerSecond), NumberStyles.Any, CultureInfo.InvariantCulture, out speed)) return "";
            string[] units = { "bps", "Kbps", "Mbps", "Gbps", "Tbps" };
            int unit = 0;
            while (speed >= 1000 && unit < units.Length - 1)
            {
                speed /= 1000;
                unit++;
            }
            return speed.ToString("0.##") + " " + units[unit];
        }

        /// <summary>The rows of a query or (CommandType.StoredProcedure) a procedure.</summary>
        public static DataTable GetSqlData(string sql, CommandType type)
        {
            return type == CommandType.StoredProcedure ? DB.ExecuteObject(sql) : DB.ExecuteDataset(sql);
        }

        /// <summary>The class of an asset page's menu link: "selected" for the section the request shows (subdet or maindet).</summary>
        public static string getSubclass(string name)
        {
            HttpRequest request = HttpContext.Current.Request;
            return string.Equals(request["subdet"], name, StringComparison.OrdinalIgnoreCase) || string.Equals(request["maindet"], name, StringComparison.OrdinalIgnoreCase) ? "selected" : "";
        }

        /// <summary>True for the report pages of an asset group (static or dynamic).</summary>
        public static bool IsGroup(string det)
        {
            return string.Equals(det, "web50getassetgroups", StringComparison.OrdinalIgnoreCase) || string.Equals(det, "dynamicGroup", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when det names a stored report (tsysreports).</summary>
        public static bool IsReport(string det)
        {
            return Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysreports WHERE Reportquery = @p1", DB.NewDBParameter("@p1", det ?? ""))) > 0;
        }

        /// <summary>True when the name is a workgroup that is scanned (tsysASWorkgroups) rather than a domain.</summary>
        public static bool IsWorkgroupName(string name)
        {
            return Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysASWorkgroups WHERE Workgroup = @p1", DB.NewDBParameter("@p1", name ?? ""))) > 0;
        }

        /// <summary>A database value as display text: empty for null, trimmed otherwise.</summary>
        public static string MakeTextok(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString().Trim();
        }

        /// <summary>True for makers whose warranty the scanning service looks up.</summary>
        public static bool ValidManufacturer(string manufacturer)
        {
            string maker = (manufacturer ?? "").Trim().ToLowerInvariant();
            return maker.Contains("dell") || maker.Contains("hewlett") || maker.Contains("lenovo") || maker.Contains("toshiba") || maker == "hp" || maker.StartsWith("hp ");
        }

        /// <summary>
        /// Asks a computer its NetBIOS names (a node status query to UDP port 137): Computername (its
        /// own name) and Domain (its domain or workgroup), empty when it does not answer in time.
        /// </summary>
        public static Dictionary<string, string> NetbiosProbe(string ipAddress, int timeout)
        {
            Dictionary<string, string> result = new Dictionary<string, string> { { "Computername", "" }, { "Domain", "" } };
            IPAddress address;
            if (!IPAddress.TryParse(ipAddress ?? "", out address) || address.AddressFamily != AddressFamily.InterNetwork) return result;
            byte[] query = new byte[50];
            query[0] = 0x4C; query[1] = 0x53; query[5] = 1;
            query[12] = 0x20;
            for (int i = 0; i < 16; i++)
            {
                byte c = (byte)(i == 0 ? '*' : 0);
                query[13 + 2 * i] = (byte)('A' + (c >> 4));
                query[14 + 2 * i] = (byte)('A' + (c & 0x0F));
            }
            query[47] = 0x21; query[49] = 1;
            try
            {
                using (UdpClient client = new UdpClient())
                {
                    client.Client.ReceiveTimeout = timeout;
                    client.Connect(address, 137);
                    client.Send(query, query.Length);
                    IPEndPoint from = null;
                    byte[] answer = client.Receive(ref from);
                    int count = answer.Length > 56 ? answer[56] : 0;
                    for (int i = 0; i < count && 57 + 18 * i + 18 <= answer.Length; i++)
                    {
                        int at = 57 + 18 * i;
                        string name = Encoding.ASCII.GetString(answer, at, 15).Trim();
                        bool group = (answer[at + 16] & 0x80) != 0;
                        if (answer[at + 15] != 0) continue;
                        string key = group ? "Domain" : "Computername";
                        if (result[key] == "") result[key] = name;
                    }
                }
            }
            catch (SocketException)
            {
                // No NetBIOS answer: the names stay empty.
            }
            return result;
        }

        public static List<string[]> ParseCSV(Stream stream)
        {
            return ParseCSV(stream, -1);
        }

        /// <summary>
        /// The rows of a CSV file (comma or, when the first line has no comma, semicolon separated;
        /// "quoted" fields may hold separators, line breaks and "" for a quote). Empty lines are left
        /// out. A file of more than maxLines rows gives no rows at all; -1 means no limit.
        /// </summary>
        public static List<string[]> ParseCSV(Stream stream, int maxLines)
        {
            string text = new StreamReader(stream, Encoding.UTF8, true).ReadToEnd();
            int firstLineEnd = text.IndexOfAny(new[] { '\r', '\n' });
            string firstLine = firstLineEnd < 0 ? text : text.Substring(0, firstLineEnd);
            char separator = !firstLine.Contains(",") && firstLine.Contains(";") ? ';' : ',';
            List<string[]> rows = new List<string[]>();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i <= text.Length; i++)
            {
                char c = i < text.Length ? text[i] : '\n';
                if (quoted && i < text.Length)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == separator)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    fields.Add(field.ToString());
                    field.Clear();
                    if (fields.Count > 1 || fields[0] != "") rows.Add(fields.ToArray());
                    fields.Clear();
                    if (maxLines >= 0 && rows.Count > maxLines) return new List<string[]>();
                }
                else field.Append(c);
            }
            return rows;
        }
    }
}
