using System.Web;

namespace GARTATRO
{
    /// <summary>
    /// Notes for the request trace (trace.axd when tracing is on in web.config): a name and its value.
    /// </summary>
    public static class TraceLog
    {
        /// <summary>Records a value, e.g. a count the page found.</summary>
        public static void Write(string name, string value)
        {
            HttpContext.Current.Trace.Write(name, value);
        }

        /// <summary>Records a step the user reached, e.g. a setup screen shown.</summary>
        public static void Track(string name, string value)
        {
            HttpContext.Current.Trace.Warn(name, value);
        }
    }
}
