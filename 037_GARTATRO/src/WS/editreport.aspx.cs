/*
 * Prepares the report editor page: it checks edit rights and fills the caller's title, last-saved
 * time, author, back link and title visibility through ref and out parameters. Without a "det"
 * query value it only points the back link at the full report list and returns. Otherwise the
 * title comes from the request or from the stored report, and save details come from tsysreports.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using Microsoft.VisualBasic;

using GARTATRO.Models;
using GARTATRO.Enums;
using GARTATRO.Controllers;

using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace GARTATRO.WS
{
    public static class EditReport
    {
        public static void Load(object sender, EventArgs e, ref string reporttitle, ref string lastsaved, ref string lastsavedby, out string prevlink, ref bool showTitle, ref string SQL)
        {
            HttpContext context = HttpContext.Current;

            WebUser user = User.Current();
            user.CheckRoleRedirect(Permission.EditReports);

            if (context.Request["det"] == null)
            {
                prevlink = "report.aspx?det=all";
                return;
            }
            // For a value that General.IsReport rejects, the title is taken from the "title" query
            // value instead of the database.
            if (!General.IsReport(context.Request["det"]))
            {
                reporttitle = context.Request["title"];
            }
            else
            {
                Database.GetReportSQL(context.Request["det"], out reporttitle);
            }

            string q = "select * from tsysreports where reportquery=@reportquery";
            DataTable dt = Database.ExecuteDataset(q, Database.NewDBParameter("@reportquery", context.Request["det"]));
            try
            {
                // If no row matches or LastChanged is not a date, the time shows "Unknown".
                lastsaved = ((DateTime)dt.Rows[0]["LastChanged"]).ToString(User.Current().DateFormat + "-hh:mm");
            }
            catch (Exception)
            {
                lastsaved = "Unknown";
            }
            try
            {
                // A missing row leaves lastsavedby unchanged; an empty value becomes "Unknown"
                // below.
                lastsavedby = dt.Rows[0]["ChangedBy"].ToString();
            }
            catch (Exception)
            {
            }

            if (lastsavedby == "")
            {
                lastsavedby = "Unknown";
            }

            prevlink = General.PathPrefix() + "report.aspx?det=" + HttpUtility.UrlEncode(context.Request["det"]);
            // Only keys beginning with "@", raw or URL-encoded as "%40", are copied into the back
            // link, so report parameters carry over and other query values are dropped. Both keys
            // and values are encoded; a key's "%40" stays as it is.
            foreach (string key in context.Request.QueryString.Keys)
            {
                if (Strings.Left(key, 1) == "@" || Strings.Left(key, 3) == "%40")
                {
                    prevlink += "&" + (Strings.Left(key, 1) == "@" ? HttpUtility.UrlEncode(key) : "%40" + HttpUtility.UrlEncode(key.Substring(3))) + "=" + HttpUtility.UrlEncode(context.Request.QueryString[key]);
                }
            }

            {
                string str = context.Request["det"];
                try
                {
                    // Characters six to eight of det, compared case-insensitively, must be "rep"
                    // for showTitle to be left as passed in. A det shorter than eight characters
                    // throws here, and showTitle is left unchanged.
                    if (str.Substring(5, 3).ToLower() != "rep")
                    {
                        showTitle = false;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
