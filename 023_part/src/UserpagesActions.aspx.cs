/*
 * The page checks the Permission.WebAdmin role, then passes its load event with the same sender
 * and arguments to UserpagesActions.Load. The protected fields hold the page's form controls.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using GARTATRO;
using GARTATRO.CF;
using GARTATRO.Enums;

public class Configuration_UserPages_UserpagesActions : NoViewStatePage
{
    /// <summary>
    /// ASP.NET assigns each of these fields the control whose ID matches its name.
    /// </summary>
    protected TextBox Description;
    protected TextBox aAction;
    protected TextBox Sortorder;
    protected CheckBox Enabled;
    protected CheckBox Confirmation;
    protected CheckBox Advanced;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected TextBox Domain;
    protected TextBox AdminName;
    protected System.Web.UI.HtmlControls.HtmlForm Form2;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Permission.WebAdmin);
        UserpagesActions.Load(sender, e);
    }
}
