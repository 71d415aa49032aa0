/*
 * Guards a tasks page: Page_Load only redirects users lacking the software list permission to the
 * no-access page, with no agent exception and no other work.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARTATRO;

public partial class Widgets_Tasks : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!User.Current().IsInRole(Enums.Permission.ViewSoftwareList))
        {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Enums.Permission.ViewSoftwareList));
        }
    }
}
