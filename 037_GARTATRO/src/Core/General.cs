using System;
using System.Data;
using System.Net.Sockets;
using System.Reflection;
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
            foreach (DataRow server in DB.ExecuteDataset("SELECT Servername FROM tsysASServers").Rows)
            {
                if (!ServiceDown(server["Servername"].ToString())) return true;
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
                object port = DB.ExecuteScalar("SELECT Listenport FROM tsysASServers WHERE Servername = @p1", DB.NewDBParameter("@p1", servername));
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult connect = client.BeginConnect(servername, Convert.ToInt32(port), null, null);
                    if (!connect.AsyncWaitHandle.WaitOne(2000)) return true;
                    client.EndConnect(connect);
                    return false;
                }
            }
            catch
            {
                return true;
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
    }
}
