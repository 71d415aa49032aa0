using System;

namespace GARTATRO.Ralvorix
{
    /// <summary>The scanning pages' error log; it is the console's one error log file.</summary>
    public static class ErrorLogging
    {
        public static void LogToFile(Exception ex, string info)
        {
            global::GARTATRO.ErrorLogging.LogToFile(ex, info);
        }
    }
}
