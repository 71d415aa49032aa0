/*
 * Fills the edit-report page's public title, last-saved, owner, referrer and show-title fields
 * from the request. A `templateid` takes them from the matching saved-template row. A `det`
 * parameter passes them by reference to `GARTATRO.WS.EditReport.Load`. A request with both `do`
 * and `where` leaves them at their defaults, and any other request is redirected to the
 * configuration view.
 */
using System;
using System.Data;
using GARTATRO;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class editreport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    public string lastsaved = "";
    public string lastsavedby = "";
    public string prevlink = "";
    public string reporttitle = "";
    public bool showTitle = true;
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = General.GetLangString("173-") + " - " + General.GetLangString("106");
        // Falls back to an empty string so `prevlink` is never null when the referrer header is
        // absent.
        prevlink = Request.ServerVariables["HTTP_REFERER"] != null ? Request.ServerVariables["HTTP_REFERER"] : "";
        if (Request["templateid"] != null)
        {
            DataTable templates = LsTemplate.GetSavedTemplates();
            for (int i = 0; i < templates.Rows.Count; i++)
            {
                // Compares both ids as strings, and because the loop never breaks, the last
                // matching row wins if several share the id.
                if (Request["templateid"].ToString().Equals(templates.Rows[i]["QueryID"].ToString()))
                {
                    lastsaved = "Last saved " + DB.FilterXSS(templates.Rows[i]["TemplateDate"].ToString());
                    // Strips the server's own domain prefix, so "DOMAIN\name" becomes "name",
                    // while owners from other domains keep their prefix.
                    lastsavedby = " by " + DB.FilterXSS(templates.Rows[i]["Owner"].ToString()).Replace(Environment.UserDomainName + "\\", "");
                    reporttitle = templates.Rows[i]["Title"].ToString();
                }
            }
        }
        else if (Request["det"] != null)
        {
            string sql = "";
            // `prevlink` is an out argument, so this call replaces the referrer set above; the
            // `sql` value it fills is not used afterwards.
            GARTATRO.WS.EditReport.Load(sender, e, ref reporttitle, ref lastsaved, ref lastsavedby, out prevlink, ref showTitle, ref sql);
        }
        else if (Request["do"] != null && Request["where"] != null)
        {
        }
        else
            Response.Redirect("default.aspx?view=config");
    }
}
