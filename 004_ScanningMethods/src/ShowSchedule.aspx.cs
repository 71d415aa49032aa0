/*
 * Renders the schedule form with render delegates rather than markup. FrameworkInitialize builds
 * the form control and attaches RenderScheduleForm to it, and attaches RenderPage to the page
 * itself. Page_Load then either fills LoadInformation (first GET) or hands the posted fields to
 * SaveSchedule (postback). The form's day rows and hidden key fields are what the posted save
 * receives back.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

/// <summary>
/// Scan schedule pop-up of a scanning target (Scanning/ScanningMethods/ShowSchedule.aspx), picked
/// by "type": IPrange, AssetGroup, Adsischedule, userschedule or EventlogScan. The first GET shows
/// the week days, their times and the recurrence; the posted form is saved by
/// CF.ScanningServerActions.SaveSchedule. Eventlog schedules run every X minutes or hours and have
/// no week days, so they are only shown.
/// </summary>
public partial class Scanning_ScanningMethods_ShowSchedule : GARTATRO.NoViewStatePage
{
    /// <summary>
    /// Both arrays are indexed by day - 1, so day 1 is Monday; the short names build the posted
    /// field names, e.g. chMon and txtMon.
    /// </summary>
    private static readonly string[] DayNames = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
    private static readonly string[] DayShortNames = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

    protected HtmlForm frmEditSchedule;

    /// <summary>The target's row, filled by LoadSchedule on the first GET.</summary>
    public DataRow LoadInformation;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        frmEditSchedule = new HtmlForm();
        frmEditSchedule.ID = "frmEditSchedule";
        // The form gets no child controls; its whole content comes from RenderScheduleForm, and
        // RenderPage reaches it as container.Controls[0].
        frmEditSchedule.SetRenderMethodDelegate(RenderScheduleForm);
        Controls.Add(frmEditSchedule);
        // The page renders only what RenderPage writes.
        SetRenderMethodDelegate(RenderPage);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check comes before both branches, so neither the load nor the save runs
        // without SensitiveWrite.
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.SensitiveWrite);
        if (IsPostBack)
        {
            GARTATRO.CF.ScanningServerActions.SaveSchedule();
        }
        else
        {
            GARTATRO.CF.ScanningServerActions.LoadSchedule(sender, e, ref LoadInformation);
        }
    }

    /// <summary>Nothing is rendered for a postback or for a type LoadSchedule does not know.</summary>
    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        // The no-cache headers are sent even for a postback, which renders no body.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        if (!IsPostBack && LoadInformation != null)
        {
            writer.Write("\r\n<script type=\"text/javascript\">\r\n    $('.time').timepicker({\r\n        timeFormat: '");
            // The timepicker's display format follows the current culture's short time pattern,
            // while the boxes are filled in 24-hour HH:mm.
            writer.Write(HttpUtility.HtmlEncode(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
            writer.Write("'\r\n    });\r\n</script>\r\n");
            container.Controls[0].RenderControl(writer);
        }
    }

    /// <summary>
    /// DBNull gives "" here, so a null column counts as false.
    /// </summary>
    private bool IsTrue(string column)
    {
        return LoadInformation[column].ToString() == "True";
    }

    private void WriteHidden(HtmlTextWriter writer, string name, object value)
    {
        writer.Write("<input type=\"hidden\" name=\"" + name + "\" value=\"");
        // The value is HTML-encoded so a quote in the data cannot close the attribute.
        writer.Write(HttpUtility.HtmlEncode(value));
        writer.Write("\"/>");
    }

    private void RenderScheduleForm(HtmlTextWriter writer, Control container)
    {
        string type = Request["type"];
        writer.Write("\r\n<table class=\"scanschedule\">");
        // An eventlog schedule gets a single row and returns early, without day rows or hidden key
        // fields.
        if (type == "EventlogScan")
        {
            writer.Write("\r\n    <tr><td class=\"scheduleDay\">Recurring every</td><td>");
            writer.Write(HttpUtility.HtmlEncode(LoadInformation["EveryXValue"]));
            writer.Write(LoadInformation["EveryX"].ToString() == "H" ? " Hour" : " Minutes");
            writer.Write("</td></tr>\r\n</table>\r\n");
            return;
        }
        // Day n reads columns Dayn and Dayntime; for example, day 3 writes chWed and txtWed from
        // Day3 and Day3time.
        for (int day = 1; day <= 7; day++)
        {
            string shortName = DayShortNames[day - 1];
            writer.Write("\r\n    <tr>\r\n        <td class=\"scheduleDay\"><input type=\"checkbox\" id=\"ch" + shortName + "\" name=\"ch" + shortName + "\" ");
            if (IsTrue("Day" + day))
            {
                writer.Write("checked=\"checked\" ");
            }
            writer.Write("/><label for=\"ch" + shortName + "\">" + DayNames[day - 1] + "</label></td>\r\n        <td><input type=\"text\" class=\"time\" style=\"width: 60px;\" name=\"txt" + shortName + "\" value=\"");
            // A null time leaves the box empty; otherwise the stored value is parsed and rewritten
            // as 24-hour time, e.g. a value of 14:30:00 becomes "14:30".
            if (LoadInformation["Day" + day + "time"] != DBNull.Value)
            {
                writer.Write(HttpUtility.HtmlEncode(DateTime.Parse(LoadInformation["Day" + day + "time"].ToString()).ToString("HH:mm")));
            }
            writer.Write("\"/></td>\r\n    </tr>");
        }
        // Only IP ranges and asset groups repeat within a day.
        if (type == "IPrange" || type == "AssetGroup")
        {
            writer.Write("\r\n    <tr>\r\n        <td><input type=\"checkbox\" id=\"chRecurring\" name=\"chRecurring\" ");
            if (IsTrue("Recurring"))
            {
                writer.Write("checked=\"checked\" ");
            }
            writer.Write("/><label for=\"chRecurring\">Recurring every</label></td>\r\n        <td><input type=\"text\" class=\"number\" style=\"width: 35px;\" name=\"txtRecurringg\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(LoadInformation["Waittime"]));
            writer.Write("\"/> <select name=\"minhour\"><option value=\"Minutes\"");
            // Exactly one option is selected: Minutes when the Minutes column is true, otherwise
            // Hour.
            writer.Write(IsTrue("Minutes") ? " selected=\"selected\"" : "");
            writer.Write(">Minutes</option><option value=\"Hour\"");
            writer.Write(IsTrue("Minutes") ? "" : " selected=\"selected\"");
            writer.Write(">Hour</option></select></td>\r\n    </tr>");
        }
        writer.Write("\r\n</table>\r\n");
        // ttype carries the target type into the postback, followed by the key of the target:
        // server and IP bounds for a range, AssetGroupScanID for a group, and ScheduleID for
        // anything else.
        WriteHidden(writer, "ttype", type);
        if (type == "IPrange")
        {
            WriteHidden(writer, "servername", LoadInformation["Servername"]);
            WriteHidden(writer, "ipstart", LoadInformation["Ipstart"]);
            WriteHidden(writer, "ipend", LoadInformation["Ipend"]);
        }
        else if (type == "AssetGroup")
        {
            WriteHidden(writer, "AssetGroupScanID", LoadInformation["AssetGroupScanID"]);
        }
        else
        {
            WriteHidden(writer, "ScheduleID", LoadInformation["ScheduleID"]);
        }
        writer.Write("\r\n");
    }
}
