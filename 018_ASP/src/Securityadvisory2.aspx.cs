/*
 * Widget page load that only checks the current user against the Reports permission through
 * CheckRoleRedirect; MyCount is a public string fixed at "5".
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;
using GARTATRO;

public partial class Widgets_securityadvisory : GARTATRO.BaseControl 
{
    public  String MyCount = "5";

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Reports);

    }
}
