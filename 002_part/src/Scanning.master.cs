using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARTATRO;

/// <summary>
/// This is a masterpage used when the person is in the scanning part of the web site.
/// </summary>
public partial class Scanning_Scanning : System.Web.UI.MasterPage
{
    /// <summary>
    /// Runs on every page load in the scanning section, so each request is access-checked.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // User and its access check come from LS; their behaviour is not shown here.
        User.Current().CheckUserWebsiteAccess();
    }
}
