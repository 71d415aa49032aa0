/*
 * Renders a widget table of software publishers with their totals, after turning off caching and
 * checking the view-assets permission. Rows come from the web50publisheroverview query and are
 * written straight to the response, and each name links to report.aspx for that publisher's
 * software.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARTATRO;
using Enums = GARTATRO.Enums;
using System.Data;

namespace ASP
{
    public class widgets_publisheroverview_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            User.Current().CheckRoleRedirect(Enums.Permission.ViewAssets);

            DataTable dt = DB.ExecuteObject("web50publisheroverview", true);
            
            this.Response.Write(@"
<div class=""dragbox-content"">
    <table width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"">
        ");
            foreach(DataRow row in dt.Rows)
            {

            // The publisher name is URL-encoded inside the link and HTML-encoded as visible text,
            // so A&B becomes A%26B in the href and A&amp;B on screen. An empty name shows Unknown,
            // but its link still carries an empty parameter.
            this.Response.Write(@"
        <tr>
                <td align=""left"" class=""stippel""><a href=""report.aspx?det=web50findsoftwarebypublisher&@Softwarepublisher=" + HttpUtility.UrlEncode(row["Softwarepublisher"].ToString()) + @"&title=Software by publisher " + HttpUtility.UrlEncode(row["Softwarepublisher"].ToString()) + @""">" + (row["Softwarepublisher"].ToString() == "" ? "Unknown" : HttpUtility.HtmlEncode(row["Softwarepublisher"])) + @"
                </a></td>
                <td align=""right"" class=""stippel"">" + HttpUtility.HtmlEncode(row["Total"]) + @"</td>
      </tr>
        ");
            }
            this.Response.Write(@"
    </table>
</div>");
        }
    }
}
