/*
 * Ticket widget page load that checks website access, then redirects any user who has neither
 * Reports permission nor agent status. It then hands the form and the title, type and data fields,
 * by reference, to a shared loader, and finally sets the save button's translated caption.
 */
using System;
using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;
using GARTATRO;

public partial class Widgets_Tickets : GARTATRO.BaseControl 
{
    public DataTable data;
    public string title="My tickets";
    public string type="1";


    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.General.CheckWebsiteAccess();
        // Both tests must fail for the redirect, so either Reports permission or agent status is
        // enough to see the widget.
        if (!GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Reports) && !GARTATRO.User.Current().IsAgent())
        {
            Response.Redirect(GARTATRO.General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + GARTATRO.WebUser.GetPermissionDescription(GARTATRO.Enums.Permission.Reports) + "%20or%20Agent%20Permissions");
        }
        GARTATRO.Widgets.Tickets.Load(sender, e, ref WidgetForm, ref title, ref type, ref data);
        save.Text = GARTATRO.Tr.Do("Save Settings");

    }
}
