using System;
using System.Web;

namespace GARTATRO
{
    /// <summary>
    /// The audit trail of configuration changes (table tsysauditlog) and of sign-ins (table
    /// tsyslogonlog). An action type is 1 for altered, 2 for added and 3 for deleted; the old and
    /// new values and the kind of control ("checkbox", "radiobutton") are kept where the caller
    /// gives them. The many names below are the names the pages use; they all write the same row.
    /// </summary>
    public static class AuditLog
    {
        public static void Write(int actionType, string description, WebUser user)
        {
            Write(actionType, description, null, null, user, null);
        }

        /// <summary>One value: the removed item's for a delete, otherwise the new one.</summary>
        public static void Write(int actionType, string description, object value, WebUser user)
        {
            Write(actionType, description, actionType == 3 ? value : null, actionType == 3 ? null : value, user, null);
        }

        public static void Write(int actionType, string description, object oldValue, object newValue, WebUser user, string controlType = null)
        {
            try
            {
                DB.ExecuteNonQuery("INSERT INTO tsysauditlog (date, actiontype, description, oldvalue, newvalue, controltype, userid, username, ipaddress) VALUES (GETDATE(), @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                    DB.NewDBParameter("@p1", actionType),
                    DB.NewDBParameter("@p2", description),
                    DB.NewDBParameter("@p3", oldValue == null ? null : oldValue.ToString()),
                    DB.NewDBParameter("@p4", newValue == null ? null : newValue.ToString()),
                    DB.NewDBParameter("@p5", controlType),
                    DB.NewDBParameter("@p6", user == null ? 0 : user.UserID),
                    DB.NewDBParameter("@p7", user == null ? "" : user.UserDomain + "\\" + user.UserName),
                    DB.NewDBParameter("@p8", ClientAddress()));
            }
            catch (Exception ex)
            {
                // The change itself is done; a failed audit row is logged, not reported as the change failing.
                ErrorLogging.LogToFile(ex, "Audit: " + description);
            }
        }

        public static void Log(int actionType, string description, WebUser user) { Write(actionType, description, user); }
        public static void Log(int actionType, string description, object value, WebUser user) { Write(actionType, description, value, user); }
        public static void Log(int actionType, string description, object oldValue, object newValue, WebUser user, string controlType = null) { Write(actionType, description, oldValue, newValue, user, controlType); }

        public static void nk(int actionType, string description, WebUser user) { Write(actionType, description, user); }
        public static void nk(int actionType, string description, object value, WebUser user) { Write(actionType, description, value, user); }
        public static void nk(int actionType, string description, object oldValue, object newValue, WebUser user, string controlType = null) { Write(actionType, description, oldValue, newValue, user, controlType); }

        public static void AVAdd(int actionType, string description, WebUser user) { Write(actionType, description, user); }
        public static void AVAdd(int actionType, string description, object oldValue, object newValue, WebUser user, string controlType = null) { Write(actionType, description, oldValue, newValue, user, controlType); }

        public static void AddAuditTrailActivity(int actionType, string description, WebUser user) { Write(actionType, description, user); }
        public static void AddAuditTrailActivity(int actionType, string description, object oldValue, object newValue, WebUser user, string controlType = null) { Write(actionType, description, oldValue, newValue, user, controlType); }

        public static void LogThis(int actionType, string description, object oldValue, object newValue, WebUser user, string controlType = null) { Write(actionType, description, oldValue, newValue, user, controlType); }

        public static void Add(int actionType, string description, WebUser user) { Write(actionType, description, user); }

        public static void CreateLog(int actionType, string description, WebUser user) { Write(actionType, description, user); }

        public static void LogEntry(int actionType, string description, WebUser user) { Write(actionType, description, user); }

        /// <summary>An entry whose action type is the value of the caller's activity enum.</summary>
        public static void AddActivity(Enum activity, string description, WebUser user) { Write(Convert.ToInt32(activity), description, user); }

        /// <summary>An entry whose action type is the value of the caller's audit enum.</summary>
        public static void AddAuditSystemManual(Enum system, string description, WebUser user) { Write(Convert.ToInt32(system), description, user); }

        /// <summary>Records a sign-in attempt: whether it succeeded, from which address, as whom.</summary>
        public static void SaveLogonAttempt(bool success, string ipAddress, string userName)
        {
            try
            {
                DB.ExecuteNonQuery("INSERT INTO tsyslogonlog (date, success, ipaddress, username) VALUES (GETDATE(), @p1, @p2, @p3)",
                    DB.NewDBParameter("@p1", success),
                    DB.NewDBParameter("@p2", ipAddress),
                    DB.NewDBParameter("@p3", userName));
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Logon log: " + userName);
            }
        }

        /// <summary>A Windows-authenticated user's sign-in, recorded like any other.</summary>
        public static void DBLog(bool success, string ipAddress, string userName) { SaveLogonAttempt(success, ipAddress, userName); }

        private static string ClientAddress()
        {
            try
            {
                return HttpContext.Current == null ? "" : HttpContext.Current.Request.UserHostAddress;
            }
            catch (HttpException)
            {
                return "";
            }
        }
    }
}
