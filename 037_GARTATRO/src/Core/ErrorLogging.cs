using System;
using System.IO;
using System.Web;

namespace GARTATRO
{
    /// <summary>
    /// Writes errors the console caught to App_Data/errorlog.txt under the site's folder: time,
    /// page, the caller's note and the exception with its stack.
    /// </summary>
    public static class ErrorLogging
    {
        private static readonly object fileLock = new object();

        public static void LogToFile(Exception ex)
        {
            LogToFile(ex, "");
        }

        public static void LogToFile(Exception ex, string info)
        {
            try
            {
                string folder = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
                string page = "";
                try
                {
                    if (HttpContext.Current != null) page = HttpContext.Current.Request.RawUrl;
                }
                catch (HttpException)
                {
                    // No request at application start.
                }
                string entry = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + page + (string.IsNullOrEmpty(info) ? "" : " (" + info + ")")
                    + Environment.NewLine + ex + Environment.NewLine + Environment.NewLine;
                lock (fileLock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, "errorlog.txt"), entry);
                }
            }
            catch
            {
                // Logging must never turn a handled error into an unhandled one.
            }
        }
    }
}
