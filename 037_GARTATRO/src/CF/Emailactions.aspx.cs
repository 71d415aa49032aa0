/*
 * Serves the action-driven requests behind the e-mail pages: event-log alerts and their filters,
 * mail groups, report mailing and time schedules, and SMTP server settings. Load and
 * ServerMailOptionsLoad read the request's action value and hand off to private handlers, which
 * read more request fields, change the tsys tables through Database, and write a reply to the
 * current Response. Many handlers build a JsReturnObject whose AddedRows hold either new grid
 * cells, often ready-made HTML, or the client's originalvalue when something failed. After a
 * change, tsysupdate gets a getdate() stamp and most changes add an AuditLog entry. Reports and
 * event alerts refer to a mail group by its name, so renaming or deleting a group also rewrites or
 * clears Mailgroup in tsysreports and TsysEventAlerts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Data;
using GARTATRO.CF;
using LS.Exceptions;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{

    /// <summary>
    /// Has no fields, so nothing carries over between requests except what the handlers store in
    /// the database; each handler reads its inputs from HttpContext.Current.
    /// </summary>
    public static class Emailactions
    {
        /// <summary>
        /// Chooses a handler from the request's action value. result is filled only for the
        /// addeventalert action: one row per source name, event type and event code, with a count
        /// of matching log entries, largest count first. AlertID is passed through and never
        /// assigned here.
        /// </summary>
        public static void Load(ref DataTable result, ref int AlertID)
        {
            // The cast throws InvalidCastException when the current handler is not a Page, so Load
            // only works when called from a Web Forms page.
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            // This query runs before the postback test, so the page gets the source and event list
            // both when it first shows the form and when the form is submitted.
            if (context.Request["action"] == "addeventalert")
            {
                result = Database.ExecuteDataset("SELECT DISTINCT tblNtlogSource.SourcenameID,tblNtlogSource.Sourcename, tblNtlog.Eventcode,tblNtlog.Eventtype, COUNT(tblNtlog.EventlogID) AS total FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID GROUP BY tblNtlogSource.Sourcename,tblNtlog.Eventtype, tblNtlog.Eventcode, tblNtlogSource.SourcenameID ORDER BY total DESC");
            }
            // First-load requests carry reads and inline edits. addmailreport appears in both
            // switches: here it binds the list of reports not yet mailed, while on postback it
            // enables mailing for one report.
            if (!p.IsPostBack)
            {
                switch (context.Request["action"])
                {
                    // An unknown or missing action does nothing, and the page renders as usual.
                    default:
                        break;
                    // Read actions like this one write their reply and leave tsysupdate alone.
                    case "getemailgroups":
                        GetEmailGroupsasdictionary();
                        break;
                    case "gettimeschedules":
                        GetTimeScheduleJsonObject();
                        break;
                    case "addmailreport":
                        GetReportsRows();
                        break;
                    case "geteventdetails":
                        GetEventcodeMessage();
                        break;
                    // Each mutating case stamps tsysupdate.Mail on the Config '1' row after its
                    // handler returns. If the handler throws, the exception leaves Load and the
                    // stamp never runs.
                    case "deltsyseventalerts":
                        DeleteTsysEventalert();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    case "edittsyseventalerts":
                        UpdateTsysEventAlert();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    // Changes only the mail group of one event alert. The handler stamps
                    // EventAlert and Mail itself as well, so Mail is written twice.
                    case "SELECTedittsyseventalerts":
                        UpdateTsysEventalertMailGroup();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    // This case and CHKedittsysreports both go to UpdateTsysReportsMailgroup,
                    // which picks the column to update from whichever report field the request
                    // carries.
                    case "SELECTedittsysreports":
                        UpdateTsysReportsMailgroup();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    case "deledittsysreports":
                        DeleteTsysReport();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    case "edittsysmailgroups":
                        UpdateTsysMailgroup();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    case "deltsysMailgroups":
                        DeleteTsysMailgroup();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    // GET counterpart of the postback addmailreport action; both enable mailing
                    // for one report with the same default settings and return the same row
                    // layout.
                    case "PUSHreportstable":
                        PushTsysReports();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    // Builds an alert from an event pick, with two filters, but without the
                    // numeric EventID check that the postback addeventalert action applies.
                    case "PUSHtbleventlogalert":
                        pushnewListItem();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    case "getalertdetails":
                        GetListviewFilters();
                        break;
                    case "tblAlertDetails":
                        UpdateTsysEventAlertFilters();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    case "SELECTtblAlertDetails":
                        UpdateTsysEventAlertFiltersSelected();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    case "delalertdetails":
                        DeleteTsysEventAlertsFilters();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    case "addneweventfilter":
                        AddTsysEventAlertFilters();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    // No Mail stamp follows this case, and AddAlertTimeSchedules writes none
                    // itself.
                    case "addalerttimeschedules":
                        AddAlertTimeSchedules();
                        break;
                    // The cascade delete of a mail group. DeleteTsysMailgroup's Cascade reply
                    // names this action in its Action field.
                    case "editReportsSettings":
                        EditReportsSettings();
                        break;
                    case "getreportqueries":
                        GetReports();
                        break;
                    case "CHKedittsysreports":
                        UpdateTsysReportsMailgroup();
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                        break;
                    // setsendnow and setnewmailserver stamp tsysupdate themselves with no WHERE
                    // clause, which touches every row of that table.
                    case "setsendnow":
                        setSendNow();
                        break;
                    case "setnewmailserver":
                        setNewMailServer();
                        break;
                    // Read-only status query; nothing is stamped.
                    case "testmailconfig":
                        TestMailConfig();
                        break;
                }

            }
            else if(p.IsPostBack)
            {
                // Postback actions come from submitted forms. Unlike the first-load switch, the
                // stamp after this switch runs for every postback, including unknown actions.
                switch (context.Request["action"])
                {
                    default:
                        break;
                    case "addmailgroup":
                        addMailGroup();
                        break;
                    case "addmailreport":
                        AddTsysReport();
                        break;
                    case "addeventalert":
                        AddTsysEventAlert();
                        break;
                    case "addFilter":
                        AddTsysEventAlertFilters(true);
                        break;
                }
                Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
            }
        }

        /// <summary>
        /// Adds a blank filter to the alert named by alertid, with Compare 1 (the option labelled
        /// computer), Operator 3 (Like) and an empty Comparevalue. The reply row holds two selects
        /// preselected to those values, the new FilterID from ExecuteInsert's out parameter, and an
        /// empty value cell.
        /// </summary>
        private static void AddTsysEventAlertFilters()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            JsReturnObject jro = new JsReturnObject();

            try
            {
                // int.Parse throws on a missing or non-numeric alertid; the catch below turns that
                // into an error reply instead of an exception out of Load.
                int intalertid = int.Parse(context.Request["alertid"]);
                const string query = "INSERT INTO tsysEventfilter(AlertID, Compare, Operator, Comparevalue) VALUES(@p1,1,3,'')";
                IDbDataParameter[] paramaters = { Database.NewDBParameter("@p1", intalertid) };
                int id; Database.ExecuteInsert(query, out id, paramaters);

                // The preselected options must match the constants in the INSERT above, or the
                // grid would show a different filter than the one stored.
                string[] values = new string[] {
                    "<select title='Compare'><option value='1' selected='selected' >computer</option><option value='2'>EventID</option><option value='3'>Eventtype</option><option value='4'>Logfile</option><option value='5'>Source</option><option value='6' >User</option><option value='7' >Domain</option><option value='8'>Message</option></select>", 
                    "<select title='Operator'><option value='1' >Equal</option><option value='2'>Not Equal</option><option value='3' selected='selected'>Like</option><option value='4'>Not Like</option></select>",
                    id.ToString(CultureInfo.InvariantCulture),
                    ""
                };
                jro.AddedRows.Add(values);
                // This stamp has no WHERE clause, so it sets EventAlert on every tsysupdate row.
                Database.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert = GETDATE()");
                AuditLog.AVAdd(2, "Added filter. (E-mail eventlog alerts - Edit alert)", User.Current());
            }
            catch (Exception exception)
            {
                // The type check is exact. A CustomException, such as the validation messages
                // thrown in AddTsysEventAlert, is only returned in Emsg. Every other exception,
                // including subclasses of CustomException, is also written to the log file.
                if (exception.GetType() != typeof(CustomException))
                {
                    String sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
                jro.Error = true;
                jro.Emsg = exception.Message;
                // On failure the only row is the client's originalvalue, so the reply carries back
                // the text the edited cell held before.
                jro.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            p.Response.Write(jro.GetJson());
        }
        /// <summary>
        /// Postback form version of the filter add. The fill argument is never read. It inserts a
        /// filter with the posted AlertID, Compare, Operator and Filter values, then reads the new
        /// FilterID back and returns a row with both selects preselected to the posted choices.
        /// </summary>
        private static void AddTsysEventAlertFilters(bool fill)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsReturn = new JsReturnObject();
            try
            {
                // Request keys are case-insensitive, so AlertID here and alertid in the other
                // overload read the same field. Any of the three int.Parse calls can throw, which
                // the catch reports.
                int alertID = int.Parse(context.Request["AlertID"]);
                string filtered = context.Request["Filter"];
                int Operator = int.Parse(context.Request["Operator"]);
                int Compare = int.Parse(context.Request["Compare"]);
                {
                    // The plain insert returns no id, so the next block looks the row up again by
                    // its four values.
                    const string query = "INSERT INTO tsysEventfilter(AlertID,Compare,Operator,Comparevalue) VALUES(@p1,@p2,@p3,@p4)";
                    IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", alertID), Database.NewDBParameter("@p2", Compare), Database.NewDBParameter("@p3", Operator), Database.NewDBParameter("@p4", filtered) };
                    Database.ExecuteNonQuery(query, parameter);
                }
                {
                    // With several identical filters on one alert, ORDER BY FilterID DESC makes
                    // Rows[0] the highest FilterID. Rows[0] throws if the lookup finds nothing.
                    const string query = "SELECT FilterID FROM tsysEventfilter WHERE AlertID=@p1 AND Compare=@p2 AND Operator= @p3 AND Comparevalue=@p4 ORDER BY FilterID DESC";
                    IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", alertID), Database.NewDBParameter("@p2", Compare), Database.NewDBParameter("@p3", Operator), Database.NewDBParameter("@p4", filtered) };
                    DataTable result = Database.ExecuteDataset(query, parameter);

                    // Row layout: FilterID, Compare select, Operator select, FilterID again,
                    // value. For Compare 5, CompareSelected("5", "5") marks the option labelled
                    // Source and every other option gets an empty string.
                    string[] values = new[] {
                    result.Rows[0]["FilterID"].ToString(), 
                    "<select title='Compare'><option value='1' " + CompareSelected(Compare.ToString(), "1")+ " >computer</option><option value='2' "+ CompareSelected(Compare.ToString(), "2")+">EventID</option><option value='3' "+ CompareSelected(Compare.ToString(), "3")+">Eventtype</option><option value='4' "+ CompareSelected(Compare.ToString(), "4")+">Logfile</option><option value='5' "+ CompareSelected(Compare.ToString(), "5")+">Source</option><option value='6' "+ CompareSelected(Compare.ToString(), "6")+" >User</option><option value='7' "+ CompareSelected(Compare.ToString(), "7")+">Domain</option><option value='8' " + CompareSelected(Compare.ToString(), "8") + ">Message</option></select>",
                    "<select title='Operator'><option value='1' " + CompareSelected(Operator.ToString(), "1") + "  >Equal</option><option value='2' "+ CompareSelected(Operator.ToString(), "2")+" >Not Equal</option><option value='3' "+ CompareSelected(Operator.ToString(), "3")+" >Like</option><option value='4' "+ CompareSelected(Operator.ToString(), "4")+" >Not Like</option></select>",
                    result.Rows[0]["FilterID"].ToString(),
                    filtered
                };
                    jsReturn.AddedRows.Add(values);
                }
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    string sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
                jsReturn.Error = true;
                jsReturn.Emsg = exception.Message;
                jsReturn.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            p.Response.Write(jsReturn.GetJson());
        }
        /// <summary>
        /// Deletes one filter by FilterID and writes no response body. There is no try block, so a
        /// bad FilterID throws out of Load and the dispatcher's Mail stamp is skipped.
        /// </summary>
        private static void DeleteTsysEventAlertsFilters()
        {
            HttpContext context = HttpContext.Current;
            int filterID = int.Parse(context.Request["FilterID"]);
            const string query = "DELETE FROM tsysEventfilter WHERE FilterID=@p1";
            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", filterID) };
            Database.ExecuteNonQuery(query, parameter);
            Database.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert = GETDATE()");
            AuditLog.AVAdd(3, "Deleted filter. (E-mail eventlog alerts - Edit alert)", User.Current());

        }
        /// <summary>
        /// Applies one dropdown change to a filter. The value is parsed from the first present
        /// field among compare, Operator and filter. The column is Operator if Operator is present,
        /// Comparevalue if filter is present, and otherwise Compare, which also resets
        /// Comparevalue.
        /// </summary>
        private static void UpdateTsysEventAlertFiltersSelected()
        {
            HttpContext context = HttpContext.Current;
            int filterID = int.Parse(context.Request["FilterID"]);
            string query = "";
            {
                // int.Parse(null) throws ArgumentNullException when none of the three fields is
                // sent. The filter field must be numeric here, like the event-type numbers
                // Selectortext renders.
                int value = int.Parse(context.Request["compare"] ?? context.Request["Operator"] ?? context.Request["filter"]);
                if (context.Request["Operator"] != null)
                {
                    query = "UPDATE tsysEventfilter SET Operator=@p2 WHERE FilterID=@p1";
                }
                else if (context.Request["filter"] != null)
                {
                    query = "UPDATE tsysEventfilter SET Comparevalue=@p2 WHERE FilterID=@p1";
                }
                else if (value == 3)
                {
                    // Switching Compare to 3 (Eventtype) sets Comparevalue to 1, which
                    // Selectortext shows as the option Error. Any other Compare clears
                    // Comparevalue to an empty string.
                    query = "UPDATE tsysEventfilter SET Compare=@p2, Comparevalue = 1 WHERE FilterID=@p1";
                }
                else
                {
                    query = "UPDATE tsysEventfilter SET Compare=@p2, Comparevalue = '' WHERE FilterID=@p1";
                }
                IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", filterID), Database.NewDBParameter("@p2", value) };
                Database.ExecuteNonQuery(query, parameter);
                Database.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert = GETDATE()");
            }
        }
        /// <summary>
        /// Inline text edit of a filter's Comparevalue. The posted value is stored as a string and
        /// sent back as the only reply row.
        /// </summary>
        private static void UpdateTsysEventAlertFilters()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsReturn = new JsReturnObject();
            try
            {
                int filterID = int.Parse(context.Request["FilterID"]);
                string value = context.Request["value"];
                const string query = "UPDATE tsysEventfilter SET Comparevalue=@p2 WHERE FilterID=@p1";
                IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", filterID), Database.NewDBParameter("@p2", value) };
                Database.ExecuteNonQuery(query, parameter);
                Database.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert = GETDATE()");
                jsReturn.AddedRows.Add(new[] { value });
                // The audit entry is skipped only when originalvalue is an empty string. A missing
                // originalvalue is null, which is not equal to "", so the entry is still written.
                if (context.Request["originalvalue"] != "")
                {
                    AuditLog.AVAdd(1, "Altered filter: '" + context.Request["originalvalue"] + "'. (E-mail eventlog alerts - Edit alert)", User.Current());
                }
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    string sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
                jsReturn.Error = true;
                jsReturn.Emsg = exception.Message;
                jsReturn.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            p.Response.Write(jsReturn.GetJson());
        }
        /// <summary>
        /// Binds every filter of the given alert to the page's lstAlertDetails list view, and the
        /// page renders them. FindControl returns null if the page has no such control, and the
        /// next line then throws.
        /// </summary>
        private static void GetListviewFilters()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int AlertID = int.Parse(context.Request["AlertID"]);
            System.Web.UI.WebControls.ListView lstAlertDetails = (System.Web.UI.WebControls.ListView)p.FindControl("lstAlertDetails");
            lstAlertDetails.DataSource = Database.ExecuteDataset("SELECT * FROM tsysEventfilter WHERE AlertID=@p1", Database.NewDBParameter("@p1", AlertID));
            lstAlertDetails.DataBind();
        }
        /// <summary>
        /// Creates an enabled event alert named "Sourcename - EventID" with two Equal filters:
        /// Compare 2 (EventID) holding the event id and Compare 5 (Source) holding the source name.
        /// For example, Sourcename Disk and EventID 7 give the alert name "Disk - 7". EventID is
        /// stored as the posted string and is not checked.
        /// </summary>
        private static void pushnewListItem()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsReturn = new JsReturnObject();
            try
            {
                var sb = new StringBuilder();
                string eventid = context.Request["EventID"];
                string sourcename = context.Request["Sourcename"];
                sb.Append(sourcename);
                sb.Append(" - ");
                sb.Append(eventid);
                {
                    const string query = "INSERT INTO tsysEventAlerts(Alertname,enabled) VALUES(@p1,1)";
                    IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", sb.ToString()) };
                    Database.ExecuteNonQuery(query, parameter);
                }
                // Gets the new AlertID by name: the highest AlertID among enabled alerts with this
                // name and no mail group. These are separate statements, so if this lookup throws,
                // the alert inserted above stays in the table.
                int ID; {
                    const string query = "SELECT AlertID FROM tsysEventAlerts WHERE Alertname=@p1 AND enabled=1 AND Mailgroup IS NULL ORDER BY AlertID DESC";
                    IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", sb.ToString()) };
                    DataTable result = Database.ExecuteDataset(query, parameter);
                    ID = int.Parse(result.Rows[0]["AlertID"].ToString());
                }
                {
                    // The filter constants here match the options of the Compare select: 2 is
                    // EventID and 5 is Source. Operator 1 is Equal.
                    const string query = "INSERT INTO tsysEventfilter(AlertID,Compare,Operator,Comparevalue) VALUES(@p1,2,1,@p2)";
                    IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", ID), Database.NewDBParameter("@p2", eventid) };
                    Database.ExecuteNonQuery(query, parameter);
                }
                {
                    const string query = "INSERT INTO tsysEventfilter(AlertID,Compare,Operator,Comparevalue) VALUES(@p1,5,1,@p2)";
                    IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", ID), Database.NewDBParameter("@p2", sourcename) };
                    Database.ExecuteNonQuery(query, parameter);
                }
                Database.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert=getdate() WHERE Config=1");
                // Reply row: AlertID, alert name, and an empty mail-group select with a blank
                // option preselected.
                string[] values = {
                    ID.ToString(),
                    sb.ToString(),
                    "<select class='loademail' title='Mailgroup'><option selected='selected' value=''></option></select>"
                };
                jsReturn.AddedRows.Add(values);
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    string sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
                jsReturn.Error = true;
                jsReturn.Emsg = exception.Message;
                jsReturn.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            p.Response.Write(jsReturn.GetJson());
        }
        /// <summary>
        /// Turns on mailing for the report whose Reportquery matches: Sendmail 1, and ExportType
        /// and AlertType 1, which Addreport's selects show as Excel and E-mail. The title in the
        /// reply is the posted Reporttitle, not a value read from the database.
        /// </summary>
        private static void PushTsysReports()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsReturn = new JsReturnObject();
            try
            {
                string reportquery = context.Request["Reportquery"];
                string reporttitle = context.Request["Reporttitle"];
                {
                    const string query = "UPDATE tsysreports SET Sendmail=1, ExportType=1, AlertType=1  WHERE Reportquery=@p1";
                    IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", reportquery) };
                    Database.ExecuteNonQuery(query, parameter);
                }
                Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1");
                // Ten cells, the same layout AddTsysReport returns: blank, query, title, four
                // empty selects (mail group, alert type, export type, time schedule), the
                // overwrite checkbox, a blank cell and an error cell.
                string[] values = new[] { "", reportquery, reporttitle, "<select class='loademail' title='Mailgroup'><option></option></select>", "<select class='loadalerttype' title='AlertType'><option></option></select>", "<select class='loadexporttype' title='ExportType'><option></option></select>", "<select class='loadtimeschedule' title='TimeSchedule'><option></option></select>", "<input type='checkbox' class='loadoverwrite' title='Overwrite'/>", "", @"<td class='lock' class='exportError' style='background: none; border: none; background - color:#ffffff; color:red;'></td>" };
                jsReturn.AddedRows.Add(values);
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    String sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
                jsReturn.Error = true;
                jsReturn.Emsg = exception.Message;
                jsReturn.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            p.Response.Write(jsReturn.GetJson());
        }
        /// <summary>
        /// Deletes a mail group only while no report with Sendmail 1 and no event alert still names
        /// it. A blocked delete is reported as ErrorType Cascade with Action editReportsSettings.
        /// Reports with another Sendmail value do not block the delete.
        /// </summary>
        private static void DeleteTsysMailgroup() {

            JsReturnObject jsReturn = new JsReturnObject();
            HttpContext context = HttpContext.Current;
            // This parse sits outside the try block, so a missing or non-numeric MailgroupID
            // throws straight out of Load.
            int mailgroupID = int.Parse(context.Request["MailgroupID"]);
            string mailgroup;
            try
            {
                string query = "SELECT Mailgroup FROM tsysMailgroups WHERE MailgroupID = @mailgroupid";
                IDbDataParameter[] parameters = { Database.NewDBParameter("@mailgroupid", mailgroupID) };
                // ExecuteScalar gives the group's name, which is the key the other tables use. If
                // the id matches no group, calling ToString on the result throws; that exception
                // falls into the catch below and is rethrown.
                mailgroup = Database.ExecuteScalar(query, parameters).ToString();
                string query1 = "SELECT Mailgroup from tsysreports WHERE Mailgroup=@p1 AND Sendmail = 1";
                IDbDataParameter[] param1 = { Database.NewDBParameter("@p1", mailgroup) };
                DataTable result1 = Database.ExecuteDataset(query1, param1);
                string query2 = "SELECT Mailgroup from TsysEventAlerts WHERE Mailgroup=@p1";
                IDbDataParameter[] param2 = { Database.NewDBParameter("@p1", mailgroup) };
                DataTable result2 = Database.ExecuteDataset(query2, param2);
                // A blocked delete throws a CustomException whose message is "sqlException", and
                // the catch matches it by that exact text.
                if ((result1.Rows.Count != 0 || result2.Rows.Count != 0))
                {
                    throw new CustomException("sqlException");
                }
                else
                {
                    const string query3 = "DELETE tsysMailgroups WHERE MailgroupID=@p1";
                    IDbDataParameter[] param3 = { Database.NewDBParameter("@p1", mailgroupID) };
                    Database.ExecuteNonQuery(query3, param3);
                    Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1");
                    AuditLog.AVAdd(3, "Deleted E-mail group: '" + mailgroup + "'. (E-mail groups)", User.Current());
                }

            }
            catch (Exception error)
            {
                // Database errors from SQL Server or SQL Server Compact get the same Cascade reply
                // as a blocked delete, and none of them is written to the error log.
                if (error is SqlException || error is SqlCeException || error.Message == "sqlException")
                {
                    jsReturn.Error = true;
                    jsReturn.ErrorType = "Cascade";
                    jsReturn.Emsg = "There is still one or more alert configuration attached to this mail group!"
                                        +"<br/>Do you want to delete this mail group with all of its configurations?";
                    jsReturn.Action = "editReportsSettings";
                }
                else
                {
                    // Any other exception propagates out of Load with nothing written to the
                    // response.
                    throw;
                }
            }
            context.Response.Write(jsReturn.GetJson());
        }
        /// <summary>
        /// Edits a mail group's name and members. It rejects a name already used by a different
        /// group, reads the old name, updates the group, then rewrites every tsysreports and
        /// TsysEventAlerts row that held the old name. For example, renaming Ops to IT turns
        /// Mailgroup 'Ops' into 'IT' in both tables.
        /// </summary>
        private static void UpdateTsysMailgroup()
        {
            HttpContext context = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            JsReturnObject jsReturn = new JsReturnObject();
            int mailgroupID;
            string mailgroup;
            string members;
            try
            {
                // An inline edit posts only value, and each field falls back to it when its own
                // key is missing.
                mailgroup = context.Request["Mailgroup"] ?? context.Request["value"];
                members = context.Request["Members"] ?? context.Request["value"];
                mailgroupID = int.Parse(context.Request["MailgroupID"]);
                //check for duplicate mailgroup name which is not itself.
                const string query1 = "SELECT MailgroupID FROM tsysMailgroups WHERE MailgroupID <> @mailgroupid AND Mailgroup = @mailgroup";
                // MailgroupID <> @mailgroupid excludes the edited group itself, so saving a group
                // under its current name passes the check.
                IDbDataParameter[] parameters1 = { Database.NewDBParameter("@mailgroupid", mailgroupID),
                                         Database.NewDBParameter("@mailgroup", mailgroup) 
                                     };
                if (Database.ExecuteDataset(query1, parameters1).Rows.Count > 0)
                {
                    // A plain Exception, not a CustomException, so the general catch writes it to
                    // the error log as well as returning its message.
                    throw new Exception("This Mailgroup already exists! \n Please enter a unique Mailgroup.");
                }
                const string query2 = "SELECT Mailgroup FROM tsysMailgroups WHERE MailgroupID = @mailgroupid";
                IDbDataParameter[] parameters2 = { Database.NewDBParameter("@mailgroupid", mailgroupID) };
                // The old name must be read before the update below, because it is the key used to
                // find the report and alert rows to rename.
                string oldmailgroup = Database.ExecuteScalar(query2, parameters2).ToString();
                string query3 = "UPDATE tsysMailgroups SET Mailgroup=@p2,Members=@p3 WHERE MailgroupID=@p1";
                // The stored name and the names written into the linked tables are HTML-decoded,
                // while the members text is stored as posted.
                IDbDataParameter[] parameters3 = { Database.NewDBParameter("@p1", mailgroupID),
                                     Database.NewDBParameter("@p2", HttpUtility.HtmlDecode(mailgroup)), 
                                     Database.NewDBParameter("@p3", members) };
                Database.ExecuteNonQuery(query3, parameters3);
                string query4 = "UPDATE tsysreports SET Mailgroup = @mailgroup WHERE Mailgroup = @oldmailgroup";
                IDbDataParameter[] parameters4 = { Database.NewDBParameter("@mailgroup", HttpUtility.HtmlDecode(mailgroup)),
                                              Database.NewDBParameter("@oldmailgroup", oldmailgroup)
                                            };
                Database.ExecuteNonQuery(query4, parameters4);
                string query5 = "UPDATE TsysEventAlerts SET Mailgroup = @mailgroup WHERE Mailgroup = @oldmailgroup";
                IDbDataParameter[] parameters5 = { Database.NewDBParameter("@mailgroup", HttpUtility.HtmlDecode(mailgroup)),
                                              Database.NewDBParameter("@oldmailgroup", oldmailgroup)
                                            };
                Database.ExecuteNonQuery(query5, parameters5);
                Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1");
                // The reply echoes value, which is null when the name and members were posted
                // under their own keys.
                string[] values = new[] { context.Request["value"] };
                jsReturn.AddedRows.Add(values);
                // Request keys are case-insensitive, so this reads the same field as Mailgroup
                // above. When it is absent, the audit entry names the originalvalue instead.
                if (context.Request["mailgroup"] == null)
                {
                    AuditLog.AVAdd(1, "Altered E-mail group: '" + context.Request["originalvalue"] + "'. (E-mail groups)", User.Current());
                }
                else
                {
                    AuditLog.AVAdd(1, "Altered E-mail group: '" + context.Request["mailgroup"] + "'. (E-mail groups)", User.Current());
                }
            }
            catch (SqlException dbError)
            {
                // SQL Server errors return the error code and message with the old cell value, and
                // are not logged to file.
                string[] arrValues = new[] { (context.Request["originalvalue"]) };
                jsReturn.AddedRows.Add(arrValues);
                jsReturn.Error = true;
                jsReturn.Emsg = dbError.ErrorCode + ": " + dbError.Message;
            }
            catch (SqlCeException dbError)
            {
                string[] arrValues = new[] { (context.Request["originalvalue"]) };
                jsReturn.AddedRows.Add(arrValues);
                jsReturn.Error = true;
                jsReturn.Emsg = dbError.ErrorCode + ": " + dbError.Message;
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    string sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
                jsReturn.Error = true;
                jsReturn.Emsg = exception.Message;

                string[] values = new[] { (context.Request["originalvalue"]) };
                jsReturn.AddedRows.Add(values);
            }
            p.Response.Write(jsReturn.GetJson());
        }
        /// <summary>
        /// Stops mailing a report but keeps its row: it sets Sendmail to 0 and removes the report's
        /// time-schedule links. In tsysAlertSchedule the AlertId column holds the report's
        /// Reportquery string, here and in AddAlertTimeSchedules and GetTimeScheduleJsonObject.
        /// </summary>
        private static void DeleteTsysReport() {
            HttpContext context = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            string Reportquery = context.Request["Reportquery"];
            string Reporttitle = context.Request["Reporttitle"];
            {
                const string query = "UPDATE tsysreports SET Sendmail=0 WHERE Reportquery=@p1";
                IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", Reportquery) };
                Database.ExecuteNonQuery(query, parameter);
                const string query1 = "DELETE FROM tsysAlertSchedule WHERE AlertId = @p1";
                IDbDataParameter[] param1 = { Database.NewDBParameter("@p1", Reportquery) };
                Database.ExecuteNonQuery(query1, param1);
            }
            Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1");
            AuditLog.AVAdd(3, "Deleted report: '" + Reporttitle + "'. (E-mail/export reports)", User.Current());
            List<string> values = new List<string>();
            values.Add(Reporttitle);
            values.Add(Reportquery);
            List<string> jsValues = values;
            // The reply is the JSON array [Reporttitle, Reportquery], not a JsReturnObject. No try
            // block wraps this handler.
            p.Response.Write(JSONHelper.ToJSON(jsValues));
        }
        private static void UpdateTsysReportsMailgroup()
        {
            HttpContext context = HttpContext.Current;
            string query;
            string Reportquery = context.Request["Reportquery"];
            query = "UPDATE tsysreports SET ";

            // -999 marks "no number given", and an empty Mailgroup marks "no group given". Both
            // decide which parameter set runs at the end.
            int ExportType = -999; string Mailgroup = ""; bool AlertType = false;
            if (context.Request["Mailgroup"] != null)
            {
                query += "Mailgroup=@p2";
                Mailgroup = context.Request["Mailgroup"];
            }
            if (context.Request["AlertType"] != null)
            {
                query += "AlertType=@p2";
                // Convert.ToBoolean accepts "true" or "false" in any case and throws
                // FormatException on other text.
                AlertType = Convert.ToBoolean(context.Request["AlertType"]);
            }
            if (context.Request["ExportType"] != null)
            {
                query += "ExportType=@p2";
                ExportType = int.Parse(context.Request["ExportType"]);
            }
            // The schedule number is kept in the ExportType variable. For example, TimeSchedule=4
            // runs "SET ScheduleId=@p2" with @p2 set to 4.
            if (context.Request["TimeSchedule"] != null)
            {
                query += "ScheduleId=@p2";
                ExportType = int.Parse(context.Request["TimeSchedule"]);
            }
            // Overwrite "0" stores false and any other value stores true, in the same boolean that
            // AlertType uses.
            if (context.Request["Overwrite"] != null)
            {
                if (context.Request["Overwrite"].ToString() == "0")
                {
                    AlertType = false;
                }
                else
                {
                    AlertType = true;
                }
                query += "Overwrite=@p2";
            }
            query += " WHERE Reportquery=@p1";
            // Boolean columns are tried first, then a non-empty group name, then a number. If
            // Mailgroup is posted empty, no UPDATE runs, but the stamp and audit below still do.
            if (context.Request["Overwrite"] != null || context.Request["AlertType"] != null)
            {
                Database.ExecuteNonQuery(query, new[] { Database.NewDBParameter("@p1", Reportquery), Database.NewDBParameter("@p2", AlertType) });
            }
            else if (Mailgroup != "")
            {
                Database.ExecuteNonQuery(query, new[] { Database.NewDBParameter("@p1", Reportquery), Database.NewDBParameter("@p2", Mailgroup) });
            }
            else if (ExportType != -999)
            {
                Database.ExecuteNonQuery(query, new[] { Database.NewDBParameter("@p1", Reportquery), Database.NewDBParameter("@p2", ExportType) });
            }
            Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1");
            AuditLog.AVAdd(1, "Altered report: '" + context.Request["reporttitle"] + "'. (E-mail/export reports)", User.Current());
        }
        /// <summary>
        /// Sets the mail group of one event alert and writes the HTML-encoded group name back as
        /// plain text. The update is sent through ExecuteDataset and its result is ignored.
        /// </summary>
        private static void UpdateTsysEventalertMailGroup()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int AlertID = int.Parse(context.Request["AlertID"]);
            string Mailgroup = context.Request["Mailgroup"];
            {
                const string query1 = "UPDATE tsysEventAlerts SET Mailgroup=@p2 WHERE AlertID=@p1";
                IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", AlertID), Database.NewDBParameter("@p2", Mailgroup) };
                Database.ExecuteDataset(query1, parameter);
            }
            // Stamps both EventAlert and Mail in one statement.
            Database.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert=getdate(), Mail=getdate() WHERE Config=1");
            p.Response.Write(HttpUtility.HtmlEncode(Mailgroup));
            AuditLog.AVAdd(1, "Altered event filter: '" + context.Request["alertname"] + "'. (E-mail eventlog alerts)", User.Current());
        }
        /// <summary>
        /// Renames an event alert to the posted value. Only Alertname changes; its filters and mail
        /// group stay the same.
        /// </summary>
        private static void UpdateTsysEventAlert()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsReturn = new JsReturnObject();
            try
            {
                int AlertID = int.Parse(context.Request["AlertID"]);
                string alertname = context.Request["value"];
                const string query = "UPDATE tsysEventAlerts SET Alertname=@p2 WHERE AlertID=@p1";
                IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", AlertID), Database.NewDBParameter("@p2", alertname) };
                Database.ExecuteDataset(query, parameter);
                Database.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert=getdate() WHERE Config=1");
                jsReturn.AddedRows.Add(new string[] { alertname });
                AuditLog.AVAdd(1, "Altered event filter: '" + context.Request["originalvalue"] + "'. (E-mail eventlog alerts)", User.Current());
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    string sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
                jsReturn.Error = true;
                jsReturn.Emsg = exception.Message;
                jsReturn.AddedRows.Add(new string[] { context.Request["originalvalue"] });
            }
            p.Response.Write(jsReturn.GetJson());
        }
        /// <summary>
        /// Deletes an event alert by AlertID and writes no response body. A bad AlertID throws out
        /// of Load.
        /// </summary>
        private static void DeleteTsysEventalert()
        {
            HttpContext context = HttpContext.Current;
            int AlertID = int.Parse(context.Request["AlertID"]);
            const string query = "DELETE tsysEventAlerts WHERE AlertID=@p1";
            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", AlertID) };
            Database.ExecuteNonQuery(query, parameter);
            Database.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert=getdate() WHERE Config=1");
            AuditLog.AVAdd(3, "Deleted event filter: '" + context.Request["alertname"] + "'. (E-mail eventlog alerts)", User.Current());
        }
        /// <summary>
        /// Writes as plain text the message of one log entry with the given event code and source,
        /// or an empty string when there is none. TOP 1 has no ORDER BY, so which entry's message
        /// comes back is not fixed.
        /// </summary>
        private static void GetEventcodeMessage()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int eventCode = int.Parse(context.Request["EventID"]);

            int sourcenameID = int.Parse(context.Request["SourcenameID"]);

            string query = "select Top 1 * from tblNtlogMessage inner join tblNtlog ON tblNtlog.MessageID = tblNtlogMessage.MessageID WHERE Eventcode=@p1 AND SourcenameID=@sourcenameid";
            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", eventCode), Database.NewDBParameter("@sourcenameid", sourcenameID) };
            DataTable result = Database.ExecuteDataset(query, parameter);

            p.Response.Write((result.Rows.Count == 0) ? "" : result.Rows[0]["Message"].ToString());
        }
        /// <summary>
        /// Postback form version of pushnewListItem with checks. EventID must parse as Int32 and
        /// Sourcename must not be empty; otherwise a CustomException message is returned and not
        /// logged. A posted " 7" with source Disk becomes "Disk - 7", because the name is built
        /// from the parsed number.
        /// </summary>
        private static void AddTsysEventAlert()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsReturn = new JsReturnObject();
            StringBuilder sb;
            string[] values;
            string sourcename;
            int ID;
            try
            {
                sb = new StringBuilder();
                Int32 eventID;
                bool result = Int32.TryParse(context.Request["EventID"], out eventID);
                if (!result)
                {
                    throw new CustomException("The event ID must be a numeric value.");
                }
                sourcename = context.Request["Sourcename"];
                if (string.IsNullOrEmpty(sourcename))
                {
                    throw new CustomException("The event name was empty");
                }
                sb.Append(sourcename);
                sb.Append(" - ");
                sb.Append(eventID.ToString());
                const string query = "INSERT INTO tsysEventAlerts(Alertname,enabled) VALUES(@p1,1)";
                IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", sb.ToString()) };
                Database.ExecuteNonQuery(query, parameter);

                // The id is read back the same way as in pushnewListItem: the highest AlertID
                // among enabled, group-less alerts with this name.
                string query1 = "SELECT AlertID FROM tsysEventAlerts WHERE Alertname=@p1 AND enabled=1 AND Mailgroup IS NULL ORDER BY AlertID DESC";
                IDbDataParameter[] param1 = { Database.NewDBParameter("@p1", sb.ToString()) };
                DataTable result1 = Database.ExecuteDataset(query1, param1);
                ID = int.Parse(result1.Rows[0]["AlertID"].ToString());

                const string query2 = "INSERT INTO tsysEventfilter(AlertID,Compare,Operator,Comparevalue) VALUES(@p1,2,1,@p2)";
                IDbDataParameter[] param2 = { Database.NewDBParameter("@p1", ID), Database.NewDBParameter("@p2", eventID) };
                Database.ExecuteNonQuery(query2, param2);

                const string query3 = "INSERT INTO tsysEventfilter(AlertID,Compare,Operator,Comparevalue) VALUES(@p1,5,1,@p2)";
                IDbDataParameter[] param3 = { Database.NewDBParameter("@p1", ID), Database.NewDBParameter("@p2", sourcename) };
                Database.ExecuteNonQuery(query3, param3);

                Database.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert=getdate() WHERE Config=1");
                {
                    // Same row as pushnewListItem plus a fourth cell: an edit link whose title
                    // attribute holds the AlertID and whose image path starts with
                    // General.PathPrefix().
                    values = new[] {
                    ID.ToString(),
                    sb.ToString(),                   
                    "<select class='loademail' title='Mailgroup'><option selected='selected' value=''></option></select>",
                    "<a class='editeventalert' title='" + ID + "' href='#'><img src='" + General.PathPrefix() + "images/edit.png'></a>"};
                    jsReturn.AddedRows.Add(values);
                }
                AuditLog.AVAdd(2, "Added event filter: '" + sourcename + " - " + eventID.ToString()+"'. (E-mail eventlog alerts)", User.Current());
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    string sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
                jsReturn.Error = true;
                jsReturn.Emsg = exception.Message;
                jsReturn.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            p.Response.Write(jsReturn.GetJson());
        }
        /// <summary>
        /// Postback version of PushTsysReports with the same update, the same stamp and the same
        /// ten-cell reply row.
        /// </summary>
        private static void AddTsysReport()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsReturn = new JsReturnObject();
            try
            {
                string Reportquery = context.Request["Reportquery"];
                string Reporttitle = context.Request["Reporttitle"];
                {
                    const string query = "UPDATE tsysreports SET Sendmail=1, ExportType=1, AlertType=1  WHERE Reportquery=@p1";
                    IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", Reportquery) };
                    Database.ExecuteNonQuery(query, parameter);
                }
                Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1");
                string[] values = { "", Reportquery, Reporttitle,
                                    "<select class='loademail' title='Mailgroup'><option></option></select>", 
                                    "<select class='loadalerttype' title='AlertType'><option></option></select>",
                                    "<select class='loadexporttype' title='ExportType'><option></option></select>", 
                                    "<select class='loadtimeschedule' title='TimeSchedule'><option></option></select>", 
                                    "<input type='checkbox' class='loadoverwrite' title='Overwrite'/>", "",
                                    "<td class='lock' class='exportError' style='background: none; border: none; background - color:#ffffff; color:red;'></td>" 
                };
                jsReturn.AddedRows.Add(values);
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    String sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
                jsReturn.Error = true;
                jsReturn.Emsg = exception.Message;
                jsReturn.AddedRows.Add(new[] { context.Request["originalvalue"] });

            }
            p.Response.Write(jsReturn.GetJson());
        }
        /// <summary>
        /// Binds the reports not yet mailed (Sendmail 0 or NULL) to the page's lstreports list
        /// view.
        /// </summary>
        private static void GetReportsRows()
        {
            Page p = (Page)HttpContext.Current.Handler;
            System.Web.UI.WebControls.ListView lstreports = (System.Web.UI.WebControls.ListView)p.FindControl("lstreports");
            lstreports.DataSource = Database.ExecuteDataset("Select * From tsysreports  WHERE Sendmail=0 OR Sendmail IS NULL");
            lstreports.DataBind();
        }
        /// <summary>
        /// Creates a mail group from a submitted form. Nothing at all is written to the response
        /// when the name or the members field is an empty string.
        /// </summary>
        private static void addMailGroup()
        {
            JsReturnObject jsReturn = new JsReturnObject();
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string mailgroup = context.Request["Mailgroup"];
            string members = context.Request["Members"];
            if (mailgroup != "" && members != "")
            {
                try
                {
                    // The checksum is taken over name plus members. When it does not validate,
                    // nothing is stored, and the reply is a JsReturnObject with no rows and no
                    // error flag.
                    if (General.ValidChecksum(context.Request["chksm"], mailgroup + members))
                    {
                        string query1 = "SELECT Mailgroup FROM tsysMailgroups WHERE Mailgroup = @mailgroup";
                        IDbDataParameter[] parameters1 = { Database.NewDBParameter("@mailgroup", mailgroup) };
                        // The name must not already exist as an exact match in tsysMailgroups;
                        // UpdateTsysMailgroup enforces the same rule when renaming.
                        if (Database.ExecuteDataset(query1, parameters1).Rows.Count > 0)
                        {
                            throw new Exception("This Groupname already exists! \n Please enter a unique Groupname.");
                        }
                        {
                            const string query = "INSERT INTO tsysMailgroups(Mailgroup,Members) VALUES(@p1,@p2)";
                            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", mailgroup), Database.NewDBParameter("@p2", members) };
                            // ExecuteInsert supplies the new MailgroupID, which becomes the first
                            // cell of the reply row [id, name, members].
                            int ID; Database.ExecuteInsert(query, out ID, parameter);
                            Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1");
                            String[] values = {
                                        ID.ToString(),
                                        mailgroup,
                                        members
                            };
                            String[] success = values;
                            jsReturn.AddedRows.Add(success);
                            AuditLog.AVAdd(2, "Added new E-mail group: '" + mailgroup + "'. (E-mail groups)", User.Current());
                        }
                    }
                }
                catch (SqlException dbError)
                {
                    // Database errors return a single-space row instead of originalvalue, together
                    // with the error code and message.
                    String[] arrValues = { (" ") };
                    jsReturn.AddedRows.Add(arrValues);
                    jsReturn.Error = true;
                    jsReturn.Emsg = dbError.ErrorCode + ": " + dbError.Message;
                }
                catch (SqlCeException dbError)
                {
                    String[] arrValues = { (" ") };
                    jsReturn.AddedRows.Add(arrValues);
                    jsReturn.Error = true;
                    jsReturn.Emsg = dbError.ErrorCode + ": " + dbError.Message;
                }
                catch (Exception exception)
                {
                    if (exception.GetType() != typeof(CustomException))
                    {
                        String sparams = "";
                        ErrorLogging.LogToFile(exception, sparams);
                    }
                    jsReturn.Error = true;
                    jsReturn.Emsg = exception.Message;
                    string[] arrValues = { (context.Request["originalvalue"]) };
                    jsReturn.AddedRows.Add(arrValues);
                }
                p.Response.Write(jsReturn.GetJson());
            }
        }
        /// <summary>
        /// Writes a JSON object that maps each mail group name to itself, for example {"A":
        /// "A","B": "B"}. The trailing comma is removed only when at least one entry was written;
        /// an empty table gives {}.
        /// </summary>
        private static void GetEmailGroupsasdictionary()
        {
            Page p = (Page)HttpContext.Current.Handler;
            DataTable dtMailgroups = Database.ExecuteDataset("SELECT * FROM tsysMailgroups");
            StringBuilder sb = new StringBuilder();
            sb.Append('{');
            foreach (DataRow row in dtMailgroups.Rows)
            {
                sb.AppendFormat("\"{0}\": \"{1}\",", row["Mailgroup"], row["Mailgroup"]);
            }
            if (sb.Length >= 2)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            sb.Append('}');
            p.Response.Write(sb.ToString());
        }
        /// <summary>
        /// Returns one page of time schedules for one report (reportquery) as JSON: iTotalRecords
        /// and iTotalDisplayRecords, both equal to the full schedule count, and aaData rows. Each
        /// row has DT_RowId "timeschedule_&lt;ScheduleID&gt;", key "0" for a checkbox that is
        /// checked when the schedule is linked to the report, and key "1" for the HTML-encoded
        /// schedule name.
        /// </summary>
        private static void GetTimeScheduleJsonObject()
        {
            HttpContext context = HttpContext.Current;

            Int32.Parse(context.Request.Params["sEcho"]);
            // iDisplayLength and iDisplayStart must be integers; int.Parse throws otherwise.
            int intDisplayLength = Int32.Parse(context.Request.Params["iDisplayLength"]);
            int intStart = Int32.Parse(context.Request.Params["iDisplayStart"]);
            string jsonString = null;
            int totalRecordCount = 0;

            string sAlertRow = context.Request["reportquery"];

            DataTable schedules = Database.ExecuteDataset("SELECT * FROM tsysSchedule");
            totalRecordCount = schedules.Rows.Count;

            jsonString = String.Empty;


            int recordsFiltered = totalRecordCount;
            int recordsTotal = totalRecordCount;

            StringBuilder sb = new StringBuilder();

            sb.Clear();

            // Reportquery is the AlertId key in tsysAlertSchedule, the same key
            // AddAlertTimeSchedules writes.
            DataTable alertSchedules = Database.ExecuteDataset("SELECT * from tsysAlertSchedule WHERE AlertId = @AlertID", Database.NewDBParameter("@AlertID", sAlertRow));

            // Skip and Take select the page. With 25 schedules, a start of 10 and a length of 10
            // return schedules 11 to 20, while both totals stay 25.
            foreach (DataRow schedule in schedules.AsEnumerable().Skip(intStart).Take(intDisplayLength))
            {
                sb.Append('{');
                sb.Append(String.Format("\"DT_RowId\":{0},", JSONHelper.ToJSON("timeschedule_" + schedule["ScheduleID"].ToString())));
                int state = 0;

                foreach (DataRow alertSchedule in alertSchedules.Rows)
                {
                    // The ids are compared as parsed integers, so values that differ only in text
                    // form still match.
                    if (Int32.Parse(alertSchedule["ScheduleId"].ToString()) == Int32.Parse(schedule["ScheduleId"].ToString()))
                    {
                        state++;
                        sb.Append(String.Format("\"0\":{0},", JSONHelper.ToJSON("<input type=\"checkbox\" checked class=\"chksoft \"/>")));
                    }
                }
                // state counts the links to this schedule; with none, an unchecked checkbox is
                // written under key "0".
                if (state == 0)
                {
                    sb.Append(String.Format("\"0\":{0},", JSONHelper.ToJSON("<input type=\"checkbox\" class=\"chksoft\"/>")));
                }
                sb.Append(String.Format("\"1\":{0}", JSONHelper.ToJSON(HttpUtility.HtmlEncode(schedule["ScheduleName"].ToString()))));
                sb.Append("},");
            }

            jsonString = sb.ToString();


            // Removes the trailing comma after the last row. With no rows the string is empty and
            // is left as it is.
            if (jsonString.Length > 1)
                jsonString = jsonString.Remove(jsonString.Length - 1);


            sb.Clear();
            sb.Append('{');
            sb.Append("\"iTotalRecords\": ");
            sb.Append(recordsTotal);
            sb.Append(',');
            sb.Append("\"iTotalDisplayRecords\": ");
            sb.Append(recordsFiltered);
            sb.Append(',');
            sb.Append("\"aaData\": [");
            sb.Append(jsonString);
            sb.Append(']');
            sb.Append('}');

            jsonString = sb.ToString();
            // Clear drops any page output already buffered, and End stops the request, so the
            // client receives only this JSON and nothing after this point in Load runs.
            context.Response.Clear();
            context.Response.Write(jsonString);
            context.Response.End();
        }
        /// <summary>
        /// Returns the selected attribute text when the two strings are equal under an ordinal
        /// comparison, otherwise an empty string. CompareSelected("3", "3") gives
        /// "selected='selected'".
        /// </summary>
        public static string CompareSelected(string s, string d)
        {
            if (s == d)
            {
                return "selected='selected'";
            }
            return "";
        }
        /// <summary>
        /// For type "3", the Compare option labelled Eventtype, renders an event-type select with
        /// value preselected; value "2" marks the option Warning. Any other type returns value
        /// unchanged.
        /// </summary>
        public static string Selectortext(string value, string type)
        {
            if (type == "3")
            {
                string output = "<select name=\"filter\" class=\"filter\" title=\"filter\" style=\"width:135px;\"><option value=\"1\" "
              + CompareSelected("1", value) + ">Error</option><option value=\"2\" " + CompareSelected("2", value) + ">Warning</option><option value=\"3\" "
              + CompareSelected("3", value) + ">Information</option><option value=\"4\" " + CompareSelected("4", value)
              + ">Failure Audit</option><option value=\"5\" " + CompareSelected("5", value) + ">Success Audit</option></select>";
                return output;
            }
            return value;
        }

        #region Mail / Export Reports
        /// <summary>
        /// Button event handler that enables mailing for each Reportquery in the JSON array posted
        /// as selected. Each report gets Sendmail 1, ExportType 1, AlertType 1 and Overwrite 0, and
        /// a 12-cell row is returned whose selects show those defaults.
        /// </summary>
        public static void Addreport(object sender, EventArgs e)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsReturn = new JsReturnObject();
            try
            {
                JavaScriptSerializer js = new JavaScriptSerializer();
                // DeserializeObject returns an object array for a JSON array. The foreach cast to
                // string throws for any element that is not a string.
                Array a = (Array)js.DeserializeObject(context.Request["selected"]);

                // Each report is updated before its title is read. If Rows[0] throws because no
                // report has that query, the reports handled earlier stay enabled.
                foreach (string row in a)
                {
                    string query = "UPDATE tsysreports SET Sendmail=1, ExportType=1, AlertType=1, Overwrite=0 WHERE Reportquery=@p1";
                    IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", row) };
                    Database.ExecuteNonQuery(query, parameter);

                    const string query1 = "SELECT Reporttitle FROM tsysreports WHERE ReportQuery=@p1";
                    IDbDataParameter[] parameter1 = { Database.NewDBParameter("@p1", row) };
                    string title = Database.ExecuteDataset(query1, parameter1).Rows[0]["Reporttitle"].ToString();

                    // Cells: send-now link, report icon, query, title, alert type (E-mail
                    // selected), empty mail-group select, export type (Excel selected),
                    // time-schedule link, disabled overwrite checkbox, blank, delete link, blank.
                    // The query is placed in rel attributes and in the delete link's id.
                    String[] values = new string[] {
                                "<a href='#' id='sendnow' disabled='disabled' rel='"+ row + "' class='btn scannow scanbtn'><img alt='' src='/images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Send now</a>",
                                "<td style='text-align: center; '><img src='../../images/rep.png' /></td>",
                                row,
                                title,
                                "<select class='loadalerttype' title='AlertType'> <option value='true' Selected='selected'>E-mail</option> <option value='false'> Directory </option> </select>",
                                "<select class='loademail' title='Mailgroup'></select>",
                                "<select class='loadexporttype' title='ExportType'><option value='1' Selected='selected'>Excel</option><option value='2'>CSV</option><option value='3'>HTML</option></select>",
                                "<a  href='#' id='addTimeScheduleBtn' class='loadtimeschedule' rel='"+ row + "'>Set time schedules</a>",
                                "<input type='checkbox' disabled class='loadoverwrite' title='Overwrite'/>",
                                "", "<a rel='deledittsysreports' href='Emailactions.aspx?id=" + row +"' class='table-action-deletelink'><img src='../../images/delete16.png' /></a>", ""
                    };
                    jsReturn.AddedRows.Add(values);
                    // One audit entry is written per report, not one per request.
                    AuditLog.AVAdd(2, "Added report. (E-mail/export reports)", User.Current());
                }
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    string sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
                jsReturn.Error = true;
                jsReturn.Emsg = exception.Message;
                jsReturn.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            p.Response.Write(jsReturn.GetJson());
        }
        #endregion
        #region E-mail Servers and Alerting

        #region AppSettings.aspx
        /// <summary>
        /// Save actions are checked first and return at once, on first loads and postbacks alike.
        /// Only on a first load does the request either flag an immediate mail-out (mailnow=true)
        /// or fill the settings form.
        /// </summary>
        public static void ServerMailOptionsLoad(object sender, EventArgs e)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            if (context.Request["action"] == "savemailconfig")
            {
                SaveMailConfig();
                return;
            }
            else if (context.Request["action"] == "savereportsetting")
            {
                SaveReportSetting();
                return;
            }
            else if (context.Request["action"] == "savealertsetting")
            {
                SaveAlertSetting();
                return;
            }
            else if (context.Request["action"] == "changemailserver")
            {
                ChangeMailServer();
                return;
            }

            if (!p.IsPostBack)
            {
                if (context.Request["mailnow"] == "true")
                {
                    MailNow();
                }
                else
                {
                    ShowSettings();
                }
            }
        }
        /// <summary>
        /// Sets Mailnow on the mail config row for the posted servername and stamps tsysupdate. The
        /// stamp goes through ExecuteDataset and its result is ignored.
        /// </summary>
        private static void MailNow()
        {
            HttpContext context = HttpContext.Current;
            string strservername = context.Request["servername"];
            const string query = "UPDATE tsysMailConfig SET Mailnow=1 WHERE Servername=@p1";
            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", strservername) };
            Database.ExecuteNonQuery(query, parameter);
            Database.ExecuteDataset("UPDATE tsysupdate SET mail=getdate() WHERE Config=1");
        }
        /// <summary>
        /// Saves SMTP settings only when the checksum over chkr validates; otherwise it does
        /// nothing and writes no reply. It reads the old values, runs one UPDATE, then audits each
        /// field that changed. The UPDATE always resets Error to -1 and ErrorText to empty.
        /// </summary>
        private static void SaveMailConfig()
        {
            HttpContext context = HttpContext.Current;
            if (General.ValidChecksum(context.Request["chksm"], context.Request["chkr"]))
            {
                // The cipher and key hash both come from the CredentialEncryption object kept in
                // Application state. The hash is stored next to the encrypted password.
                CredentialCipher encrytionKey = ((CredentialEncryption)context.Application["CredentialEncryption"]).GetCredentialCipher();
                int? encryptedcredentialHashKey = ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash;
                string query = "";
                string servername, smtpFROM, smtpFROMDISPLAY, smtpPassword, smtpServer, smtpUserName;
                int smtpTestSSL, port, authenticate;
                servername = context.Request["servername"];
                smtpFROM = context.Request["SMTPFROM"];
                smtpFROMDISPLAY = context.Request["SMTPFROMDISPLAY"];
                smtpUserName = context.Request["SMTPUsername"] ?? "";
                smtpServer = context.Request["SMTPserver"];
                // A missing or non-numeric port falls back to 587.
                if (!Int32.TryParse(context.Request["SMTPport"], out port))
                {
                    port = 587;
                }
                smtpPassword = context.Request["SMTPPassword"] ?? "";
                // "*****" is the text ShowSettings puts in the password box. Posting it back
                // unchanged, or posting an empty password, leaves the stored password and key hash
                // untouched and writes no password audit entry.
                if (smtpPassword != "*****" && smtpPassword != "")
                {
                    smtpPassword = encrytionKey.Encrypt(context.Request["SMTPPassword"]);
                }
                // A checkbox posts "on" only when it is checked, so a missing field means
                // authentication is turned off.
                authenticate = context.Request["SMTPAuthenticate"] == "on" ? 1 : 0;
                // SMTPSSL has no fallback; a missing or non-numeric value throws out of the
                // handler before anything is saved.
                smtpTestSSL = int.Parse(context.Request["SMTPSSL"]);
                query = "UPDATE TsysMailConfig SET Error=-1,ErrorText='',SMTPSSL=@p25,SMTPFROM=@p2,SMTPFROMDISPLAY=@p3,SMTPserver=@p5,SMTPport=@p6,SMTPAuthenticate=@p8 ";
                if (smtpPassword != "" && smtpPassword != "*****")
                {
                    // The username is added to the SET only when one is posted, so an empty
                    // username keeps the stored one.
                    query += ",SMTPPassword=@p23, SMTPPasswordKeyHash =@hash ";
                }
                if (smtpUserName != "")
                {
                    query += ",SMTPUsername=@p4 ";
                }
                // A servername that is empty or "undefined" in any case adds no WHERE, so the
                // UPDATE changes every tsysMailConfig row.
                if (servername.ToLower() != "undefined" && servername != "")
                {
                    query += "WHERE Servername=@p1";
                }
                string query1 = "Select SMTPAuthenticate from tsysmailconfig";
                if (servername.ToLower() != "undefined" && servername != "")
                {
                    query1 += " WHERE Servername=@p1";
                    IDbDataParameter[] param1 = { Database.NewDBParameter("@p1", servername) };
                    Utils.FixDbNull<Boolean>(Database.ExecuteScalar(query1, param1));
                }
                else
                {
                    Utils.FixDbNull<Boolean>(Database.ExecuteScalar(query1));
                }
                string oldSMTPserver = "", oldSMTPFROM = "";
                int oldSMTPport = 0;
                string oldSMTPFROMDisplay = "";
                int oldSMTPSSL = 0;
                int oldSMTPAuthenticate = 0;
                string oldSMTPUsername = "";
                // The old values must be read before the UPDATE runs, because the audit entries
                // compare them with the posted values.
                if (servername.ToLower() != "undefined" && servername != "")
                {
                    string query2 = "Select SMTPServer from TsysMailConfig WHERE Servername=@p1";
                    IDbDataParameter[] param2 = { Database.NewDBParameter("@p1", servername) };
                    oldSMTPserver = Utils.FixDbNull<String>(Database.ExecuteScalar(query2, param2));
                    string query3 = "Select SMTPFROM from TsysMailConfig WHERE Servername=@p1";
                    IDbDataParameter[] param3 = { Database.NewDBParameter("@p1", servername) };
                    oldSMTPFROM = Utils.FixDbNull<String>(Database.ExecuteScalar(query3, param3));
                    string query4 = "Select SMTPPort from TsysMailConfig WHERE Servername=@p1";
                    IDbDataParameter[] param4 = { Database.NewDBParameter("@p1", servername) };
                    oldSMTPport = Utils.FixDbNull<Int32>(Database.ExecuteScalar(query4, param4));
                    string query5 = "Select SMTPFROMDisplay from TsysMailConfig WHERE Servername=@p1";
                    IDbDataParameter[] param5 = { Database.NewDBParameter("@p1", servername) };
                    oldSMTPFROMDisplay = Utils.FixDbNull<String>(Database.ExecuteScalar(query5, param5));
                    string query6 = "Select SMTPSSL from TsysMailConfig WHERE Servername=@p1";
                    IDbDataParameter[] param6 = { Database.NewDBParameter("@p1", servername) };
                    oldSMTPSSL = Utils.FixDbNull<Int32>(Database.ExecuteScalar(query6, param6));
                    string query7 = "Select SMTPAuthenticate from TsysMailConfig WHERE Servername=@p1";
                    IDbDataParameter[] param7 = { Database.NewDBParameter("@p1", servername) };
                    oldSMTPAuthenticate = Utils.FixDbNull<Int32>(Database.ExecuteScalar(query7, param7));
                    string query8 = "Select SMTPUsername from TsysMailConfig WHERE Servername=@p1";
                    IDbDataParameter[] param8 = { Database.NewDBParameter("@p1", servername) };
                    oldSMTPUsername = Utils.FixDbNull<String>(Database.ExecuteScalar(query8, param8));
                    string query9 = "Select SMTPPassword from TsysMailConfig WHERE Servername=@p1";
                    IDbDataParameter[] param9 = { Database.NewDBParameter("@p1", servername) };
                    Utils.FixDbNull<String>(Database.ExecuteScalar(query9, param9));
                }
                else
                {
                    // Without a server name, each ExecuteScalar reads its column from the first
                    // row the query returns.
                    oldSMTPserver = Utils.FixDbNull<String>(Database.ExecuteScalar("Select SMTPServer from TsysMailConfig"));
                    oldSMTPFROM = Utils.FixDbNull<String>(Database.ExecuteScalar("Select SMTPFROM from TsysMailConfig"));
                    oldSMTPport = Utils.FixDbNull<Int32>(Database.ExecuteScalar("Select SMTPPort from TsysMailConfig"));
                    oldSMTPFROMDisplay = Utils.FixDbNull<String>(Database.ExecuteScalar("Select SMTPFROMDisplay from TsysMailConfig"));
                    oldSMTPSSL = Utils.FixDbNull<Int32>(Database.ExecuteScalar("Select SMTPSSL from TsysMailConfig"));
                    oldSMTPAuthenticate = Utils.FixDbNull<Int32>(Database.ExecuteScalar("Select SMTPAuthenticate from TsysMailConfig"));
                    oldSMTPUsername = Utils.FixDbNull<String>(Database.ExecuteScalar("Select SMTPUsername from TsysMailConfig"));
                    Utils.FixDbNull<String>(Database.ExecuteScalar("Select SMTPPassword from TsysMailConfig"));
                }
                IDbDataParameter[] parameter = { 
                                               Database.NewDBParameter("@p1", servername), 
                                               Database.NewDBParameter("@p2", smtpFROM), 
                                               Database.NewDBParameter("@p3", smtpFROMDISPLAY), 
                                               Database.NewDBParameter("@p4", smtpUserName), 
                                               Database.NewDBParameter("@p5", smtpServer), 
                                               Database.NewDBParameter("@p6", port), 
                                               Database.NewDBParameter("@p8", authenticate),
                                               Database.NewDBParameter("@p25",smtpTestSSL),
                                               Database.NewDBParameter("@p23", smtpPassword),
                                               Database.NewDBParameter("@hash",encryptedcredentialHashKey == null? DBNull.Value : (object)encryptedcredentialHashKey)
                                               };
                // The parameter array always includes @p4, @p23 and @hash, even when the query
                // text leaves those columns out.
                Database.ExecuteNonQuery(query, parameter);
                if (oldSMTPserver != smtpServer)
                {
                    AuditLog.AVAdd(1, "Altered 'SMTP Server' textbox. (E-mail servers)", oldSMTPserver, smtpServer, User.Current());
                }
                if (oldSMTPport != port)
                {
                    AuditLog.AVAdd(1, "Altered 'SMTP Server port'. (E-mail servers)", oldSMTPport, port, User.Current());
                }
                if (oldSMTPFROM != smtpFROM)
                {
                    AuditLog.AVAdd(1, "Altered 'From address' textbox. (E-mail servers)", oldSMTPFROM, smtpFROM, User.Current());
                }
                if (oldSMTPFROMDisplay != smtpFROMDISPLAY)
                {
                    AuditLog.AVAdd(1, "Altered 'SMTP from display name'. (E-mail servers)", oldSMTPFROMDisplay, smtpFROMDISPLAY, User.Current());
                }
                // The security change is audited with readable labels from GetSMTPSSLValue instead
                // of the raw numbers.
                if (smtpTestSSL != oldSMTPSSL)
                {
                    string NewvalueSMTPSSL = GetSMTPSSLValue(smtpTestSSL);
                    string OldvalueSMTPSSL = GetSMTPSSLValue(oldSMTPSSL);
                    AuditLog.AVAdd(1, "Altered 'Security'. (E-mail servers)", OldvalueSMTPSSL, NewvalueSMTPSSL, User.Current());
                }
                if (authenticate != oldSMTPAuthenticate)
                {
                    // 0 and 1 become false and true, so this entry records the checkbox state.
                    AuditLog.AVAdd(1, "Altered 'Server requires authentication' checkbox. (E-mail servers)", Convert.ToBoolean(oldSMTPAuthenticate), Convert.ToBoolean(authenticate), User.Current(), "checkbox");
                }
                // A username change is audited only when a new non-empty username was posted,
                // which matches when the column is written.
                if (oldSMTPUsername != smtpUserName && smtpUserName != "")
                {
                    AuditLog.AVAdd(1, "Altered 'Username'. (E-mail servers)", oldSMTPUsername, smtpUserName, User.Current());
                }
                // Only the fact that the password changed is audited; neither the old nor the new
                // value is recorded.
                if (smtpPassword != "" && smtpPassword != "*****")
                {
                    AuditLog.AVAdd(1, "Altered 'Password'. (E-mail servers)", User.Current());
                }
                // Stamps both Mail and AsServers. The second stamp goes through ExecuteDataset.
                Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
                Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
            }
        }
        /// <summary>
        /// Returns the label for the SMTPSSL setting: 0 gives "No security", 1 "Explicit TLS/SSL",
        /// 2 "Implicit TLS/SSL", and any other number an empty string.
        /// </summary>
        private static string GetSMTPSSLValue(int value)
        {
            string result = "";
            int SSL = (value);
            switch (SSL)
            {
                case 0:
                    result = "No security";
                    break;
                case 1:
                    result = "Explicit TLS/SSL";
                    break;
                case 2:
                    result = "Implicit TLS/SSL";
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// Sets SendAlertreports on every tsysMailConfig row. The old value for the audit comes
        /// from the first row. state must be an integer: 1 stores 1 and audits true, 0 audits
        /// false, and a missing state throws on ToString.
        /// </summary>
        private static void SaveReportSetting()
        {
            HttpContext context = HttpContext.Current;
            int state = int.Parse(context.Request["state"].ToString());
            object initStateSelectScr = Database.ExecuteScalar("Select SendAlertreports from tsysMailConfig");
            const string query = "UPDATE tsysMailConfig SET SendAlertreports=@p1";
            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", state) };
            Database.ExecuteNonQuery(query, parameter);
            Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
            AuditLog.AVAdd(1, "Altered 'Enable report mailing' checkbox. (E-mail/export reports)", initStateSelectScr, Convert.ToBoolean(state), User.Current(), "checkbox");
        }
        /// <summary>
        /// Same pattern as SaveReportSetting, for the SendEventAlerts column: no WHERE clause, and
        /// the old value is taken from the first row.
        /// </summary>
        private static void SaveAlertSetting()
        {
            HttpContext context = HttpContext.Current;
            int state = int.Parse(context.Request["state"].ToString());
            object initState = Database.ExecuteScalar("Select SendEventAlerts from tsysMailConfig");

            const string query = "UPDATE tsysMailConfig SET SendEventAlerts=@p1";
            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", state) };
            Database.ExecuteNonQuery(query, parameter);
            Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
            AuditLog.AVAdd(1, "Altered 'Enable eventlog alerts' checkbox. (E-mail eventlog alerts)", initState, Convert.ToBoolean(state), User.Current(), "checkbox");
        }
        /// <summary>
        /// Sets ServerName on every tsysMailConfig row, since there is no WHERE clause. A missing
        /// mailserver field throws on ToString.
        /// </summary>
        private static void ChangeMailServer()
        {
            HttpContext context = HttpContext.Current;
            string strmailserver = context.Request["mailserver"].ToString();
            const string query = "UPDATE tsysMailConfig SET ServerName=@p1";
            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", strmailserver) };
            Database.ExecuteNonQuery(query, parameter);
            Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'");
        }
        /// <summary>
        /// Fills the settings form from the config row of the posted servername. Rows[0] throws
        /// when no row matches. The password box gets "*****" as its value attribute, which
        /// SaveMailConfig reads as "unchanged".
        /// </summary>
        private static void ShowSettings()
        {
            var page = (Page)(HttpContext.Current.CurrentHandler);
            HttpContext context = HttpContext.Current;
            string servername = context.Request["servername"];
            const string query = "SELECT * FROM tsysMailConfig WHERE Servername=@p1";
            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", servername) };
            DataTable mailConfig = Database.ExecuteDataset(query, parameter);
            ((TextBox)page.FindControl("SMTPserver")).Text = mailConfig.Rows[0]["SMTPserver"].ToString();
            ((TextBox)page.FindControl("SMTPport")).Text = mailConfig.Rows[0]["SMTPport"].ToString();
            ((TextBox)page.FindControl("SMTPFROM")).Text = mailConfig.Rows[0]["SMTPFROM"].ToString();
            ((TextBox)page.FindControl("SMTPFROMDISPLAY")).Text = mailConfig.Rows[0]["SMTPFROMDISPLAY"].ToString();
            ((TextBox)page.FindControl("SMTPUsername")).Text = mailConfig.Rows[0]["SMTPUsername"].ToString();
            ((TextBox)page.FindControl("SMTPPassword")).Attributes.Add("value", "*****");
            // bool.Parse accepts only "True" or "False" in any case. Anything else, including the
            // empty text of a NULL column, falls into the catch, which shows authentication as off
            // and disables the username and password boxes.
            try
            {
                ((CheckBox)page.FindControl("SMTPAuthenticate")).Checked = bool.Parse(mailConfig.Rows[0]["SMTPAuthenticate"].ToString());
                if (((CheckBox)page.FindControl("SMTPAuthenticate")).Checked == false)
                {
                    ((TextBox)page.FindControl("SMTPUsername")).Enabled = false;
                    ((TextBox)page.FindControl("SMTPPassword")).Enabled = false;
                }
            }
            catch
            {
                ((CheckBox)page.FindControl("SMTPAuthenticate")).Checked = false;
                ((TextBox)page.FindControl("SMTPUsername")).Enabled = false;
                ((TextBox)page.FindControl("SMTPPassword")).Enabled = false;
            }
            ((HtmlSelect)page.FindControl("SMTPSSL")).Value = mailConfig.Rows[0]["SMTPSSL"].ToString();
        }
        /// <summary>
        /// Replaces a report's time-schedule set: it deletes every link for the reportquery, then
        /// inserts one row per id in the comma-separated list, for example "2,5" gives two rows.
        /// "0" means nothing selected and only clears the links. Any exception is swallowed, and no
        /// reply or stamp is written.
        /// </summary>
        private static void AddAlertTimeSchedules()
        {
            HttpContext context = HttpContext.Current;
            try
            {
                string selectedtimeschedules = context.Request["selectedtimeschedules"];
                string reportquery = context.Request["reportquery"];

                const string query1 = "DELETE tsysAlertSchedule WHERE AlertId = @AlertID";
                IDbDataParameter[] param1 = { Database.NewDBParameter("@AlertID", reportquery) };
                Database.ExecuteNonQuery(query1, param1);

                // The audit entry is written only when schedules were given, so clearing the set
                // is not audited.
                if (selectedtimeschedules != "0")
                {
                    foreach (var schedule in selectedtimeschedules.Split(','))
                    {
                        // If one id fails to parse, the delete and the inserts before it stay in
                        // place, and the empty catch hides the failure.
                        int s = Int32.Parse(schedule);
                        const string query = "INSERT INTO tsysAlertSchedule (AlertID,ScheduleID,LastRun) VALUES (@AlertID, @ScheduleID, null)";
                        IDbDataParameter[] parameter = {
                                                           Database.NewDBParameter("@AlertID", reportquery),
                                                           Database.NewDBParameter("@ScheduleID", s)
                                                       };
                        Database.ExecuteNonQuery(query, parameter);
                    }
                    AuditLog.AVAdd(1, "Altered report time schedules. (E-mail/export reports)", User.Current());
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Cascade delete of a mail group by id. It looks up the group's name, sets Mailgroup to
        /// NULL in tsysreports and TsysEventAlerts wherever that name appears, then deletes the
        /// group and stamps Mail. It writes no reply and no audit entry.
        /// </summary>
        private static void EditReportsSettings()
        {
            HttpContext context = HttpContext.Current;            
            int ID = Int32.Parse(context.Request["id"]);

            const string query1 = "SELECT Mailgroup FROM tsysMailgroups WHERE MailgroupID = @mailgroupid";
            IDbDataParameter[] parameters1 = { Database.NewDBParameter("@mailgroupid", ID) };
            // Calling ToString on the ExecuteScalar result throws when no group has this id; no
            // try block surrounds it.
            string mailgroup = Database.ExecuteScalar(query1, parameters1).ToString();
            const string query2 = "UPDATE tsysreports SET MailGroup=NULL WHERE Mailgroup=@p1";
            IDbDataParameter[] param2 = { Database.NewDBParameter("@p1", mailgroup) };
            Database.ExecuteNonQuery(query2, param2);

            string query4 = "UPDATE TsysEventAlerts SET Mailgroup = NULL WHERE Mailgroup = @p1";
            IDbDataParameter[] parameters4 = { Database.NewDBParameter("@p1", mailgroup) };
            Database.ExecuteNonQuery(query4, parameters4);

            // The delete comes after the references are cleared, so no report or alert is left
            // naming a group that no longer exists.
            const string query3 = "DELETE tsysMailgroups WHERE MailgroupID=@p1";
            IDbDataParameter[] param3 = { Database.NewDBParameter("@p1", ID) };
            Database.ExecuteNonQuery(query3, param3);
            Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1");
        }
        /// <summary>
        /// Writes a JSON object that maps each mailed report's Reportquery (Sendmail 1) to itself,
        /// built and trimmed the same way as GetEmailGroupsasdictionary.
        /// </summary>
        private static void GetReports()
        {
            Page p = (Page)HttpContext.Current.Handler;
            DataTable dtReports = Database.ExecuteDataset("SELECT Reportquery FROM tsysreports Where Sendmail=1");
            StringBuilder sb = new StringBuilder();
            sb.Append('{');
            foreach (DataRow row in dtReports.Rows)
            {
                sb.AppendFormat("\"{0}\": \"{1}\",", row["Reportquery"], row["Reportquery"]);
            }
            if (sb.Length >= 2)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            sb.Append('}');
            p.Response.Write(sb.ToString());
        }
        /// <summary>
        /// Sets SendNow on the report whose Reportquery equals the posted id. The stamp has no
        /// WHERE clause and sets Mail on every tsysupdate row.
        /// </summary>
        private static void setSendNow()
        {
            HttpContext context = HttpContext.Current;
            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", context.Request["id"])};
            Database.ExecuteNonQuery("UPDATE tsysreports SET SendNow=1 WHERE Reportquery=@p1", parameter);
            Database.ExecuteNonQuery("UPDATE tsysupdate SET mail=GETDATE()");
        }
        /// <summary>
        /// Inserts a tsysMailConfig row that holds only the posted server name; there is no check
        /// for an existing row with that name.
        /// </summary>
        private static void setNewMailServer()
        {
            HttpContext context = HttpContext.Current;
            IDbDataParameter[] parameter = { Database.NewDBParameter("@p1", context.Request["server"]) };
            Database.ExecuteNonQuery("INSERT INTO tsysMailConfig (ServerName) VALUES (@p1)", parameter);
            Database.ExecuteNonQuery("UPDATE tsysupdate SET Mail=GETDATE()");
        }
        /// <summary>
        /// Replies with one row: an error code, LastTried formatted with the current user's
        /// DateFormatTime, and an error text. A server reported down gives code "-2" and the text
        /// "Scanserver down."; an empty stored text becomes "Undefined error.".
        /// </summary>
        private static void TestMailConfig()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsReturn = new JsReturnObject();
            try
            {
                // An empty or "undefined" name falls back to the first tsysASServers entry. A
                // missing servername is null, so calling ToLower on it throws and the catch
                // returns the error.
                String alertServer = (context.Request["servername"] == "" || context.Request["servername"].ToLower() == "undefined")
                                    ? Database.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers").ToString() : context.Request["servername"];

                Boolean blnserviceDown = General.ServiceDown(alertServer);

                // The CASE swaps a NULL LastTried for the database's current time, so the DateTime
                // cast below does not fail on DBNull. The WHERE is added only when a server name
                // is known.
                string query = "SELECT Error, ErrorText, CASE WHEN LastTried IS NULL THEN GETDATE() ELSE LastTried END AS LastTried "
                    + "FROM TsysMailConfig" + (alertServer == "" ? "" : " WHERE ServerName = @p1");
                IDbDataParameter[] param = { Database.NewDBParameter("@p1", alertServer) };
                DataTable mailStatus = Database.ExecuteDataset(query, param);
                string errorText = "";
                if (blnserviceDown)
                {
                    errorText = "Scanserver down.";
                }
                else
                {
                    errorText = mailStatus.Rows[0]["ErrorText"].ToString();
                }
                // Rows[0] throws when no config row matches, and the catch turns that into an
                // error reply.
                jsReturn.AddedRows.Add(new[] { blnserviceDown ? "-2" : mailStatus.Rows[0]["Error"].ToString(), ((DateTime)mailStatus.Rows[0]["LastTried"]).ToString(User.Current().DateFormatTime),
                    (errorText == "" ? "Undefined error." : errorText) });
            }
            catch (Exception exception)
            {
                jsReturn.Error = true;
                jsReturn.Emsg = exception.Message;
                // Unlike the other handlers, this one sets the error fields before logging and
                // returns no originalvalue row.
                if (exception.GetType() != typeof(CustomException))
                {
                    String sparams = "";
                    ErrorLogging.LogToFile(exception, sparams);
                }
            }
            p.Response.Write(jsReturn.GetJson());
        }        
        #endregion
        #endregion
    }
}
