using System.Data;

namespace GARTATRO.CF
{
    /// <summary>
    /// The data of the e-mail alerts page (configuration/Emailalerts/Default.aspx).
    /// </summary>
    public static class EmailAlerts
    {
        /// <summary>
        /// Fills the page's tables: event alerts, the reports that are mailed or exported, the mail
        /// groups, the scanning servers, the report time schedules and the mail server settings.
        /// scanserver is the server that sends the mail ("" while none is set).
        /// </summary>
        public static void Load(out DataTable eventAlerts, out DataTable reports, out DataTable mailgroups, out DataTable servers, out string scanserver, out DataTable reportSchedules, out DataTable mailConfig)
        {
            eventAlerts = Database.ExecuteDataset("SELECT AlertID, Alertname, Mailgroup FROM tsysEventAlerts ORDER BY Alertname");
            reports = Database.ExecuteDataset("SELECT * FROM tsysreports WHERE Sendmail = 1 ORDER BY Reporttitle");
            mailgroups = Database.ExecuteDataset("SELECT MailgroupID, Mailgroup, Members FROM tsysMailgroups ORDER BY Mailgroup");
            servers = Database.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            reportSchedules = Database.ExecuteDataset("SELECT tsysAlertSchedule.AlertId, tsysSchedule.ScheduleName FROM tsysAlertSchedule INNER JOIN tsysSchedule ON tsysAlertSchedule.ScheduleID = tsysSchedule.ScheduleID ORDER BY tsysSchedule.ScheduleName");
            mailConfig = Database.ExecuteDataset("SELECT * FROM tsysMailConfig");
            scanserver = mailConfig.Rows.Count > 0 ? mailConfig.Rows[0]["Servername"].ToString() : "";
        }
    }
}
