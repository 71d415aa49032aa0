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
using LS.Data;


public partial class DashBoard : GARTATRO.BaseControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Reports);

     
    }

    
}
