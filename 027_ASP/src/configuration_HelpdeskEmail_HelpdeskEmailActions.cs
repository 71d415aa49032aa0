using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;

/// <summary>
/// Code-behind of the e-mail configuration popups (configuration/HelpdeskEmail/HelpdeskEmailActions.aspx).
/// A GET renders the popup of "action" (the generated page); the posts and the table edits of the
/// e-mail page are answered with JSON by CF.HelpdeskEmailActions.Load.
/// </summary>
public class configuration_HelpdeskEmail_HelpdeskEmailActions : NoViewStatePage
{
    protected HtmlForm addemailaccountfrm;
    protected HtmlForm Form2;
    protected HtmlForm addtemplatefrm;
    protected HtmlForm frmchangetemplatetext;
    protected HtmlForm frmchangetemptt;
    protected HtmlForm frmAddRule;
    protected HtmlForm editrulefrm;
    protected HtmlForm autoclosefrm;
    protected HtmlForm autoclosetypesfrm;
    protected TextBox displayname;
    protected TextBox address;
    protected TextBox mailserver;
    protected TextBox serverport;
    protected CheckBox authentication;
    protected TextBox username;
    protected TextBox password;
    protected TextBox inboxfolders;
    protected TextBox archivefolder;
    protected TextBox ignoredfolder;
    protected TextBox SMTPserver;
    protected TextBox SMTPport;
    protected CheckBox authentication2;
    protected TextBox username2;
    protected TextBox password2;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.CF.HelpdeskEmailActions.Load(sender, e);
    }
}
