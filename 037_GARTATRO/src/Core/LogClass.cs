namespace GARTATRO
{
    public static class LogClass
    {
        /// <summary>Kinds of audit entry, as the action types of AuditLog.</summary>
        public enum LogType
        {
            /// <summary>A configuration setting was altered.</summary>
            logCFConfigChangeEvent = 1
        }
    }
}
