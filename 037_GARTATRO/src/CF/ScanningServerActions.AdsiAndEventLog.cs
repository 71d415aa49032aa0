/*
 * Handles scanning-target requests for three tables: event-log-only schedules in tsyslogschedule,
 * weekday schedules for Windows computers or Active Directory paths in tsysAdsischedule, and IP
 * exclusions in tsysIPExclude. An intType of 2 selects an AD path and any other value a Windows
 * computer; the audit entry is written only for 1 and 2. Each add first checks the posted
 * checksum, then inserts, then stamps a change time in tsysUpdate, then returns a JsReturnObject
 * row of ready-made HTML cells. Updates and deletes find a row by server name plus schedule id, or
 * by server name plus IP address. Failures are caught into the JsReturnObject, except in the
 * delete methods, which let exceptions reach their caller.
 */
using System;
using System.Web;
using System.Data;
using System.Web.SessionState;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
    public static partial class ScanningServerActions
    {
        #region Eventlog

        /// <summary>
        /// Adds one event-log-only schedule. A scan target must pass the checksum before it is
        /// inserted; the new row id from the insert is then put into the scan, schedule and edit
        /// links of the returned table row. If the checksum fails, nothing is written and the
        /// method returns the object without adding any row.
        /// </summary>
        private static JsReturnObject AddEventlogScanTarget(HttpContext context, int intType)
        {

            JsReturnObject jsReturnObject = new JsReturnObject();
            try
            {
				string servername = context.Request["servername"];
				// Only the exact value "on" counts as checked; a missing field gives 0, so the
				// target is stored disabled.
				int enabled = context.Request["enabledcheck"]=="on"?1:0;
                string strmin = context.Request["minhourip"];
                int type = intType;
                string scantarget = context.Request["Target"];

                string typeDescription;
                // An intType of 2 reads the target from Adsi, and any other value reads it from
                // target, so an unknown type is handled as a computer.
                if (intType == 2)
                {
                    scantarget = context.Request["Adsi"];
                    typeDescription = "Active Directory Path (Eventlog only)";

                }
                else
                {
                    scantarget = context.Request["target"];
                    typeDescription = "Windows Computer (Eventlog only)";
                }

                // The unit is stored as one letter: "Minutes" gives "M", and anything else,
                // including a missing field, gives "H".
                if (strmin == "Minutes")
                {
                    strmin = "M";
                }
                else
                {
                    strmin = "H";
                }

                string netbios = context.Request["DomNetbios"];
                string recurr = context.Request["txtRecurr"];
                string description = context.Request["Description"];

                // The checksum covers target, NetBIOS domain and recurrence, joined with no
                // separator. A form that changes any of the three without a matching chksm is
                // silently skipped.
                if (General.ValidChecksum(context.Request["chksm"], scantarget + netbios + recurr))
                {
                    // EveryXvalue takes the raw recurrence text and EveryX takes the unit letter.
                    // UpdateEventlogScanTarget writes the same two columns the same way round.
                    string sqlInsert = ("INSERT INTO tsyslogschedule(Servername,Scantype,Scantarget,Netbiosdomain,EveryXvalue,EveryX,Enabled,Description)VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)");
                    IDbDataParameter[] parr = new IDbDataParameter[8];
                    parr[0] = Database.NewDBParameter("@p1", servername);
                    parr[1] = Database.NewDBParameter("@p2", type);
                    parr[2] = Database.NewDBParameter("@p3", scantarget);
                    parr[3] = Database.NewDBParameter("@p4", netbios);
                    parr[4] = Database.NewDBParameter("@p5", recurr);
                    parr[5] = Database.NewDBParameter("@p6", strmin);
                    parr[6] = Database.NewDBParameter("@p7", enabled);
                    parr[7] = Database.NewDBParameter("@p8", description);
                    int id;
                    // id receives the key of the new row. Every link in the returned row depends
                    // on it.
                    Database.ExecuteInsert(sqlInsert, out id, parr);

                    // Stamps LogSchedule on the Config=1 row after each change to tsyslogschedule;
                    // the delete and update methods for this table do the same.
                    Database.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
                    // Gives 10 for a computer (intType 1) and 11 for an AD path (intType 2). Only
                    // the edit link uses it; the scan-now link below always sends type 11.
                    int type2 = intType + 9;

                    // The entries are positional, fourteen in all: scan-now link, server, id,
                    // enabled checkbox, icon, type text, target with domain, description, schedule
                    // link, two empty cells, edit link, delete link, and a trailing empty cell.
                    // Text from the request is HTML-encoded and the server name is URL-encoded
                    // inside links. The scan button gets disabled='disabled' when the target was
                    // saved disabled.
                    jsReturnObject.AddedRows.Add(new[] { 
                        "<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=11&amp;UniqueInfo=" + id + "&amp;Servername=" + HttpUtility.UrlEncode(servername)  + @"' " + (enabled == 0 ? "disabled='disabled'" : "") + @" class='btn scannow scanbtn'><img alt='' src='" + General.PathPrefix() + @"images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>",
                        HttpUtility.HtmlEncode(servername),
                        id.ToString() +"",
                        "<input type='checkbox' class='checkenabled " + (intType == 1 ? "eventlogcomputerscanningenabled" :"eventlogadpathscanningenabled") + "' name='chkEnabled' " + CheckedAttribute(enabled) + " title='Enabled'/>",
                        " <img src='"+General.PathPrefix()+"images/event.png' width='16' height='16' > " ,
                        HttpUtility.HtmlEncode(typeDescription),
                        HttpUtility.HtmlEncode(scantarget + "(" + netbios.ToUpper() + ")"), 
                        HttpUtility.HtmlEncode(description),
                        "<a href='ShowSchedule.aspx?type=EventlogScan&amp;servername=" + HttpUtility.UrlEncode(servername) + "&amp;ScheduleID=" + id + "' class='ShowIPSchedule showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif'>Show schedule</a>","", "", 
                        "<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=" + type2 + "&UniqueInfo=" + id + "&amp;Servername=" + HttpUtility.UrlEncode(servername)  + @"' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='"+General.PathPrefix()+"images/edit.png'/></a>",
                        "<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>",
                        ""});


                    // The audit text reads target, adsi and domnetbios from the request again
                    // instead of using the local variables. An intType other than 1 or 2 writes no
                    // audit entry.
                    switch (intType)
                    {
                        case 1:
                            AuditLog.LogEntry(2, "Added Scanning target of type 'Windows computer (eventlog only)' with target '" + context.Request["target"] + "' and domain '" + context.Request["domnetbios"] + "'. (Scanning targets)", User.Current());
                            break;
                        case 2:
                            AuditLog.LogEntry(2, "Added Scanning target of type 'Active directory path (eventlog only)' with adsi path '" + context.Request["adsi"] + "' and domain '" + context.Request["domnetbios"] + "'. (Scanning targets)", User.Current());
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                // The comparison is on the exact type, so only a CustomException itself skips the
                // log file; a subclass of it is still logged.
                if (ex.GetType() != typeof(GARTATRO.Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jsReturnObject.Error = true;
                jsReturnObject.Emsg = ex.Message;
                // Sends back the encoded originalvalue as the only row so the client has a value
                // to show.
                jsReturnObject.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
            }


            return jsReturnObject;
        }

        #endregion

        #region Eventlog

        /// <summary>
        /// Removes one event-log schedule, matched by server name and ScheduleID. There is no try
        /// block: a missing or non-numeric UniqueInfo makes int.Parse throw to the caller before
        /// anything is deleted.
        /// </summary>
        private static void DeleteEventlogScanSchedule(HttpContext context)
        {
            string servername = context.Request["servername"];
            int uniqueInfo = int.Parse(context.Request["UniqueInfo"]);

            string strSql = "DELETE FROM tsyslogschedule WHERE Servername=@p1 AND ScheduleID=@p2";
            IDbDataParameter[] parr = new IDbDataParameter[2];
            parr[0] = Database.NewDBParameter("@p1", servername);
            parr[1] = Database.NewDBParameter("@p2", uniqueInfo);
            Database.ExecuteNonQuery(strSql, parr);
            Database.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Rewrites an existing event-log schedule and returns five cells: target with upper-cased
        /// domain, description, id, an empty cell and the enabled flag as "0" or "1". No checksum
        /// is checked here. The schedule id is read from UniqueInformation, not UniqueInfo as in
        /// the delete, and the enabled flag from enabled rather than enabledcheck.
        /// </summary>
        private static JsReturnObject UpdateEventlogScanTarget(HttpContext context, int intType)
        {

            JsReturnObject jsReturnObject = new JsReturnObject();

            try
            {

                string servername = context.Request["servername"];
                int uniqueInfo = int.Parse(context.Request["UniqueInformation"]);
                string scantarget = "";

                if (intType == 1)
                {
                    scantarget = context.Request["target"];
                }
                else
                {
                    scantarget = context.Request["adsi"];
                }

                string strMin = context.Request["minhourip"];
                string strEveryMin = "";
                if (strMin == "Minutes")
                {
                    strEveryMin = "M";
                }
                else
                {
                    strEveryMin = "H";
                }

                string netbiosDomain = context.Request["Netbiosdomain"];
                string description = context.Request["Description"];
                // The recurrence is parsed here, whereas the add stores it as text. A non-numeric
                // value throws, and the catch turns it into an error reply with nothing written.
                int everyX = int.Parse(context.Request["txtRecurr"]);
                int enabled = (context.Request["enabled"] == "on" ? 1 : 0);

                string strSql = "UPDATE tsyslogschedule SET Description=@p7 ,EveryX=@p4, EveryXvalue=@p6,Scantarget=@p3,Netbiosdomain=@p5, Enabled=@p8 WHERE Servername=@p1 AND ScheduleID=@p2";
                // The array order differs from the placeholder numbers, for example slot 2 holds
                // @p4. Each entry carries its own placeholder name, so keep name and value
                // together when editing.
                IDbDataParameter[] parr = new IDbDataParameter[8];
                parr[0] = Database.NewDBParameter("@p1", servername);
                parr[1] = Database.NewDBParameter("@p2", uniqueInfo);
                parr[2] = Database.NewDBParameter("@p4", strEveryMin);
                parr[3] = Database.NewDBParameter("@p3", scantarget);
                parr[4] = Database.NewDBParameter("@p5", netbiosDomain);
                parr[5] = Database.NewDBParameter("@p6", everyX);
                parr[6] = Database.NewDBParameter("@p7", description);
                parr[7] = Database.NewDBParameter("@p8", enabled);
                Database.ExecuteNonQuery(strSql, parr);

                Database.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");

                // Only the NETBIOS domain in the displayed text is upper-cased; the stored value
                // keeps the case that was submitted.
                jsReturnObject.AddedRows.Add(new[] { 
						HttpUtility.HtmlEncode(scantarget + "(" + netbiosDomain.ToUpper() + ")"), 
						HttpUtility.HtmlEncode(description),
						uniqueInfo.ToString() +"",
						"", 
                        enabled.ToString()
					});
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(GARTATRO.Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jsReturnObject.Error = true;
                jsReturnObject.Emsg = ex.Message;
                jsReturnObject.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
            }
            return jsReturnObject;
        }


        #endregion

        #region AD
        /// <summary>
        /// Adds one weekday schedule for a Windows computer or an AD computer path. It follows the
        /// same steps as the event-log add: it checks the checksum, inserts, stamps the change time
        /// and builds a fourteen-cell row. Here the schedule is seven day flags, each with its own
        /// time text.
        /// </summary>
        private static JsReturnObject AddAdsiScanTarget(HttpContext context, int intType)
        {

            JsReturnObject jsReturnObject = new JsReturnObject();
            try
            {
				
				string servername = context.Request["Servername"];
                string scantarget;
                string typeDescription;
                string typeIcon;
                if (intType == 2)
                {
                    scantarget = context.Request["Adsi"];
                    typeDescription = "Active Directory Computer Path";
                    // These icons use a fixed relative path, while the other images in the row use
                    // General.PathPrefix().
                    typeIcon = @" <img src='../../images/ou.gif' width='16' height='16' > ";
                } 
                else
                {
                    scantarget = context.Request["Target"];
                    typeDescription = "Windows Computer";
                    typeIcon = @" <img src='../../images/cok.png' width='16' height='16' > ";
                }
                int type =  intType;
                string netbios = context.Request["DomNetbios"];

				int enabled = context.Request["enabledcheck"]=="on"?1:0;

				// Day flags come from chMon..chSun on add, while UpdateAdsiScanSchedule reads
				// chkDay1..chkDay7. Both store them in Day1 (Monday) to Day7 (Sunday).
				int Monday = context.Request["chMon"]=="on"?1:0;
				int Tuesday = context.Request["chTue"]=="on"?1:0;
				int Wednesday = context.Request["chWed"]=="on"?1:0;
				int Thursday = context.Request["chThu"]=="on"?1:0;
				int Friday = context.Request["chFri"]=="on"?1:0;
				int Saturdag = context.Request["chSat"]=="on"?1:0;
				int Sunday = context.Request["chSun"]=="on"?1:0;

				string timeMonday= context.Request["txtMon"];
				string  timeTuesday= context.Request["txtTue"];
				string  timeWednesday= context.Request["txtWed"];
				string  timeThursday= context.Request["txtThu"];
				string  timeFriday= context.Request["txtFri"];
				string  timeSaturday= context.Request["txtSat"];
				string  timeSunday= context.Request["txtSun"];
				string  description= context.Request["Description"];
				string checkSum = context.Request["chksm"];

                // The checksum covers target, domain and all seven time strings joined in order
                // Monday to Sunday. The day flags, enabled flag and description are not part of
                // it.
                if (General.ValidChecksum(checkSum, scantarget + netbios + timeMonday + timeTuesday + timeWednesday + timeThursday + timeFriday + timeSaturday + timeSunday))
                {

                    string sqlInsert = ("INSERT INTO tsysAdsischedule(Servername,Scantarget,Scantype,Netbiosdomain,Enabled,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,Day2time,Day3time,Day4time,Day5time,Day6time,Day7time,Description) VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20)");
                    // Twenty placeholders fill the twenty listed columns in order: server, target,
                    // type, domain, enabled, the seven day flags, then the seven times, then
                    // description.
                    IDbDataParameter[] parr = new IDbDataParameter[20];
                    parr[0] = Database.NewDBParameter("@p1", servername);
                    parr[1] = Database.NewDBParameter("@p2", scantarget);
                    parr[2] = Database.NewDBParameter("@p3", type);
                    parr[3] = Database.NewDBParameter("@p4", netbios);
                    parr[4] = Database.NewDBParameter("@p5", enabled);
                    parr[5] = Database.NewDBParameter("@p6", Monday);
                    parr[6] = Database.NewDBParameter("@p7", Tuesday);
                    parr[7] = Database.NewDBParameter("@p8", Wednesday);
                    parr[8] = Database.NewDBParameter("@p9", Thursday);
                    parr[9] = Database.NewDBParameter("@p10", Friday);
                    parr[10] = Database.NewDBParameter("@p11", Saturdag);
                    parr[11] = Database.NewDBParameter("@p12", Sunday);
                    parr[12] = Database.NewDBParameter("@p13", timeMonday);
                    parr[13] = Database.NewDBParameter("@p14", timeTuesday);
                    parr[14] = Database.NewDBParameter("@p15", timeWednesday);
                    parr[15] = Database.NewDBParameter("@p16", timeThursday);
                    parr[16] = Database.NewDBParameter("@p17", timeFriday);
                    parr[17] = Database.NewDBParameter("@p18", timeSaturday);
                    parr[18] = Database.NewDBParameter("@p19", timeSunday);
                    parr[19] = Database.NewDBParameter("@p20", description);

                    int id;
                    Database.ExecuteInsert(sqlInsert, out id, parr);
                    // Update last change date
                    TouchScheduledComputerScanning();
                    // 1 becomes 7 and 2 becomes 8. Unlike the event-log add, this value is used in
                    // both the scan-now link and the edit link.
                    int type2 = intType + 6; // fixed value to indicate special type of source data row

                    jsReturnObject.AddedRows.Add(new[] { 
						"<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=" + type2 + "&amp;UniqueInfo=" + id + "&amp;Servername=" + HttpUtility.UrlEncode(servername)  + @"' " + (enabled == 0 ? "disabled='disabled'" : "") + @" class='btn scannow scanbtn'><img alt='' src='" + General.PathPrefix() + @"images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>",
						HttpUtility.HtmlEncode(servername),
						id.ToString() +"",
						"<input type='checkbox' class='checkenabled " + (intType == 1 ? "windowscomputerscanningenabled" : "adcomputerpathscanningenabled") + "' name='chkEnabled' " + CheckedAttribute(enabled) + " title='Enabled'/>",
						typeIcon,
						HttpUtility.HtmlEncode(typeDescription),
						HttpUtility.HtmlEncode(scantarget + "(" + netbios.ToUpper() + ")"), 
						HttpUtility.HtmlEncode(description),
						"<a href='ShowSchedule.aspx?type=Adsischedule&amp;servername=" + HttpUtility.UrlEncode(servername) + "&amp;ScheduleID=" + id + "' class='ShowIPSchedule showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif'>Show schedule</a>","", "", 
						"<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=" + type2 + "&UniqueInfo=" + id + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + @"' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + General.PathPrefix() + @"images/edit.png'/></a>", 
						"<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>",
						""});


                    // As in the event-log add, the audit text is taken from the raw request
                    // fields, and only types 1 and 2 are logged.
                    switch (intType)
                    {
                        case 1:
                            AuditLog.LogEntry(2, "Added Scanning target of type 'Windows computer' with target '" + context.Request["target"] + "' and domain '" + context.Request["domnetbios"] + "'. (Scanning targets)", User.Current());
                            break;
                        case 2:
                            AuditLog.LogEntry(2, "Added Scanning target of type 'Active directory computer path' with Adsi path '" + context.Request["adsi"] + "' and domain '" + context.Request["domnetbios"] + "'. (Scanning targets)", User.Current());
                            break;
                    }

                }
            }
            catch (Exception ex)
            {

                if (ex.GetType() != typeof(GARTATRO.Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jsReturnObject.Error = true;
                jsReturnObject.Emsg = ex.Message;
                jsReturnObject.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
            }

            return jsReturnObject;
        }


		#endregion

        /// <summary>
        /// Stamps ScheduledComputerScanning with the database time. The statement has no WHERE
        /// clause, so every row of tsysUpdate gets the stamp, unlike the LogSchedule updates, which
        /// only touch Config=1.
        /// </summary>
        private static void TouchScheduledComputerScanning()
        {
            Database.ExecuteNonQuery("UPDATE tsysUpdate SET ScheduledComputerScanning = GETDATE()");
        }

        /// <summary>
        /// Same form as TouchScheduledComputerScanning, but it stamps DomainUserScanning on every
        /// row of tsysUpdate.
        /// </summary>
        private static void TouchDomainUserScanning()
        {
            Database.ExecuteNonQuery("UPDATE tsysUpdate SET DomainUserScanning = GETDATE()");
        }

        #region ADSI

        /// <summary>
        /// Removes one row from tsysAdsischedule by server name and ScheduleID, then stamps
        /// ScheduledComputerScanning. As in the event-log delete, a bad UniqueInfo throws before
        /// any SQL runs.
        /// </summary>
        private static void DeleteAdsiScanSchedule(HttpContext context)
        {
            string servername = context.Request["servername"];
            int uniqueInfo = int.Parse(context.Request["UniqueInfo"]);

            string strSql = "DELETE FROM tsysAdsischedule WHERE Servername=@p1 AND ScheduleID=@p2";
            IDbDataParameter[] parr = new IDbDataParameter[2];
            parr[0] = Database.NewDBParameter("@p1", servername);
            parr[1] = Database.NewDBParameter("@p2", uniqueInfo);
            Database.ExecuteNonQuery(strSql, parr);

            TouchScheduledComputerScanning();
        }

        /// <summary>
        /// Rewrites all columns of an existing weekday schedule, including Scantype, which takes
        /// intType, so the same row can switch between computer and AD path. It returns the same
        /// five-cell shape as the event-log update. No checksum is checked.
        /// </summary>
        private static JsReturnObject UpdateAdsiScanSchedule(HttpContext context, int intType)
        {
            JsReturnObject jsReturnObject = new JsReturnObject();
            try
            {
                string servername = context.Request["servername"];
                int uniqueInfo = int.Parse(context.Request["UniqueInfo"]);

                int Monday = (context.Request["chkDay1"] == "on" ? 1 : 0);
                int Tuesday = (context.Request["chkDay2"] == "on" ? 1 : 0);
                int Wednesday = (context.Request["chkDay3"] == "on" ? 1 : 0);
                int Thursday = (context.Request["chkDay4"] == "on" ? 1 : 0);
                int Friday = (context.Request["chkDay5"] == "on" ? 1 : 0);
                int Saturday = (context.Request["chkDay6"] == "on" ? 1 : 0);
                int Sunday = (context.Request["chkDay7"] == "on" ? 1 : 0);
                string timeMonday = context.Request["txtMon"];
                string timeTuesday = context.Request["txtTue"];
                string timeWednesday = context.Request["txtWed"];
                string timeThursday = context.Request["txtThu"];
                string timeFriday = context.Request["txtFri"];
                string timeSaturday = context.Request["txtSat"];
                string timeSunday = context.Request["txtSun"];
                int Enabled = (context.Request["Enabled"] == "on" ? 1 : 0);
                string description = context.Request["Description"];
                string scantarget = "";

                if (intType == 1)
                {
                    scantarget = context.Request["target"];
                }
                else
                {
                    scantarget = context.Request["adsi"];
                }
                // Uses the value field when Netbiosdomain is missing (null). If both are missing,
                // netbios is null and ToUpper below throws. That happens after the update has run,
                // so the reply reports an error.
                string netbios = context.Request["Netbiosdomain"] ?? context.Request["value"];

                // Placeholders jump from @p3 to @p5, so @p4 does not appear; the twenty-one
                // parameters match the twenty-one placeholders that do appear.
                string strSql = "UPDATE tsysAdsischedule SET Scantarget=@p3,Netbiosdomain=@p5, Description=@p6, Day1 = @p7, Day2 = @p8, Day3 = @p9, Day4 = @p10, Day5 =@p11, Day6 =@p12, Day7 = @p13, Day1time = @p14, Day2time = @p15, Day3time = @p16, Day4time = @p17, Day5time = @p18, Day6time = @p19, Day7time =@p20, Scantype=@p21, Enabled=@p22 WHERE Servername=@p1 AND ScheduleID=@p2";
                IDbDataParameter[] parr = new IDbDataParameter[21];
                parr[0] = Database.NewDBParameter("@p1", servername);
                parr[1] = Database.NewDBParameter("@p2", uniqueInfo);
                parr[2] = Database.NewDBParameter("@p3", scantarget);
                parr[3] = Database.NewDBParameter("@p5", netbios);
                parr[4] = Database.NewDBParameter("@p6", description);
                parr[5] = Database.NewDBParameter("@p7", Monday);
                parr[6] = Database.NewDBParameter("@p8", Tuesday);
                parr[7] = Database.NewDBParameter("@p9", Wednesday);
                parr[8] = Database.NewDBParameter("@p10", Thursday);
                parr[9] = Database.NewDBParameter("@p11", Friday);
                parr[10] = Database.NewDBParameter("@p12", Saturday);
                parr[11] = Database.NewDBParameter("@p13", Sunday);
                parr[12] = Database.NewDBParameter("@p14", timeMonday);
                parr[13] = Database.NewDBParameter("@p15", timeTuesday);
                parr[14] = Database.NewDBParameter("@p16", timeWednesday);
                parr[15] = Database.NewDBParameter("@p17", timeThursday);
                parr[16] = Database.NewDBParameter("@p18", timeFriday);
                parr[17] = Database.NewDBParameter("@p19", timeSaturday);
                parr[18] = Database.NewDBParameter("@p20", timeSunday);
                parr[19] = Database.NewDBParameter("@p21", intType);
                parr[20] = Database.NewDBParameter("@p22", Enabled);
                Database.ExecuteNonQuery(strSql, parr);

                // Update last change date
                TouchScheduledComputerScanning();

                jsReturnObject.AddedRows.Add(new[] { 
						HttpUtility.HtmlEncode(scantarget + "(" + netbios.ToUpper() + ")"), 
						HttpUtility.HtmlEncode(description),
						uniqueInfo.ToString()+"",
						"", 
						Enabled.ToString()
					});

            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(GARTATRO.Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jsReturnObject.Error = true;
                jsReturnObject.Emsg = ex.Message;
                jsReturnObject.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
            }

            return jsReturnObject;
        }


        #endregion

        #region IP Excluxions

        /// <summary>
        /// Deletes one exclusion, matched by server name and the IP text exactly as posted. It
        /// takes the request from HttpContext.Current, writes no reply and has no try block.
        /// </summary>
        private static void DeleteIpExclusion()
        {
            HttpContext context = HttpContext.Current;
            string servername = context.Request["servername"];
            string ipAdress = context.Request["Ipaddress"];

            string strSql = "DELETE FROM tsysIPExclude WHERE Servername=@p1 AND IPaddress=@p2";
            IDbDataParameter[] parr = new IDbDataParameter[2];
            parr[0] = Database.NewDBParameter("@p1", servername);
            parr[1] = Database.NewDBParameter("@p2", ipAdress);
            Database.ExecuteNonQuery(strSql, parr);
            Database.ExecuteNonQuery("UPDATE TsysUpdate SET IpExcluxions = GETDATE()");
        }

        /// <summary>
        /// Adds an IP exclusion and writes the JSON reply itself to the current handler, which the
        /// method casts to a Page. The cast sits outside the try, so a handler that is not a Page
        /// throws to the caller.
        /// </summary>
        private static void AddIpExclusion()
        {

            System.Web.UI.Page thePage = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            JsReturnObject jsReturnObject = new JsReturnObject();
            try
            {
                string servername = context.Request["servername"];
                string ipAdress = Regex.Replace(context.Request["IPaddress"], "0*([0-9]+)", @"${1}");

                // The checksum is checked against the address as typed, before the zeros are
                // removed, while the stored value is the shortened one.
                if (General.ValidChecksum(context.Request["chksm"], context.Request["IPaddress"]))
                {
                    string strSql = "INSERT INTO tsysIPExclude(Servername, IPaddress) VALUES(@p1,@p2)";
                    IDbDataParameter[] parr = new IDbDataParameter[2];
                    parr[0] = Database.NewDBParameter("@p1", servername);
                    parr[1] = Database.NewDBParameter("@p2", ipAdress);

                    Database.ExecuteNonQuery(strSql, parr);
                    Database.ExecuteNonQuery("UPDATE TsysUpdate SET IpExcluxions = GETDATE()");
                    // The reply row holds the shortened address, so the client shows what was
                    // actually stored.
                    jsReturnObject.AddedRows.Add(new[] { HttpUtility.HtmlEncode(ipAdress) });
                }
            }
            catch (SqlException s)
            {
                jsReturnObject.Error = true;
                // In SQL Server, 2601 and 2627 are unique-index and unique-constraint violations.
                // Here they are shown as a duplicate IP for this server; any other number is shown
                // with its code and message.
                if (s.Errors[0].Number == 2601 || s.Errors[0].Number == 2627)
                {
                    jsReturnObject.Emsg = "This IP address already exists! \n Please enter a unique IP address.";
                }
                else
                {
                    jsReturnObject.Emsg = s.ErrorCode + ": " + s.Message;
                }
            }
            catch (SqlCeException s)
            {
                jsReturnObject.Error = true;
                // For SQL Server Compact, native error 25016 is the one treated as a duplicate IP.
                // Any other error is shown with its code and message.
                if (s.Errors[0].NativeError == 25016)
                {
                    jsReturnObject.Emsg = "This IP address already exists! \n Please enter a unique IP address.";
                }
                else
                {
                    jsReturnObject.Emsg = s.ErrorCode + ": " + s.Message;
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(GARTATRO.Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jsReturnObject.Error = true;
                jsReturnObject.Emsg = ex.Message;
                jsReturnObject.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
            }

            thePage.Response.Write(jsReturnObject.GetJson());
        }

        /// <summary>
        /// Replaces an exclusion's address and writes the JSON reply directly, like AddIpExclusion,
        /// but there is no checksum and no special duplicate message. A duplicate falls into the
        /// general catch.
        /// </summary>
        private static void UpdateIpExclusion()
        {
            System.Web.UI.Page thePage = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            JsReturnObject jsReturnObject = new JsReturnObject();
            try
            {
                string servername = context.Request["servername"];
                string originalValue = context.Request["originalvalue"];
                // The new address is shortened the same way as on add. The row is found by
                // originalvalue exactly as posted, so that value must equal the stored, already
                // shortened text, or no row matches and nothing changes.
                string ipAdress = Regex.Replace(context.Request["value"], "0*([0-9]+)", @"${1}");

                string strSql = "UPDATE tsysIPExclude SET IPaddress=@p3 WHERE Servername=@p1 AND IPaddress=@p2";
                IDbDataParameter[] parr = new IDbDataParameter[3];
                parr[0] = Database.NewDBParameter("@p1", servername);
                parr[1] = Database.NewDBParameter("@p2", originalValue);
                parr[2] = Database.NewDBParameter("@p3", ipAdress);
                Database.ExecuteNonQuery(strSql, parr);
                Database.ExecuteNonQuery("UPDATE TsysUpdate SET IpExcluxions = GETDATE()");

                jsReturnObject.AddedRows.Add(new[] { HttpUtility.HtmlEncode(ipAdress) });

            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(GARTATRO.Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jsReturnObject.Error = true;
                jsReturnObject.Emsg = ex.Message;
                jsReturnObject.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
            }

            thePage.Response.Write(jsReturnObject.GetJson());
        }

        #endregion
    }
}
