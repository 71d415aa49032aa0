using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;

/// <summary>
/// configuration/Emailalerts/ServerMailOptions.aspx: the SMTP settings of the server that sends the
/// alerts and reports (GARTATRO.CF.Emailactions.ServerMailOptionsLoad). The e-mail alerts page
/// shows them inline (Server.Execute); savemailconfig, savereportsetting, savealertsetting and
/// changemailserver store changes, mailnow=true asks the server to send now.
/// </summary>
public partial class Configuration_Emailalerts_ServerMailOptions : GARTATRO.NoViewStatePage
{
    protected TextBox SMTPserver;
    protected TextBox SMTPport;
    protected TextBox SMTPFROM;
    protected TextBox SMTPFROMDISPLAY;
    protected CheckBox SMTPAuthenticate;
    protected TextBox SMTPUsername;
    protected TextBox SMTPPassword;
    protected HtmlSelect SMTPSSL;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        SMTPserver = AddTextBox("SMTPserver");
        SMTPport = AddTextBox("SMTPport");
        SMTPFROM = AddTextBox("SMTPFROM");
        SMTPFROMDISPLAY = AddTextBox("SMTPFROMDISPLAY");
        SMTPAuthenticate = new CheckBox();
        SMTPAuthenticate.ID = "SMTPAuthenticate";
        Controls.Add(SMTPAuthenticate);
        SMTPUsername = AddTextBox("SMTPUsername");
        SMTPPassword = AddTextBox("SMTPPassword");
        SMTPPassword.TextMode = TextBoxMode.Password;
        // The values as CF.Emailactions stores them: 0 no security, 1 explicit, 2 implicit TLS/SSL.
        SMTPSSL = new HtmlSelect();
        SMTPSSL.ID = "SMTPSSL";
        SMTPSSL.Items.Add(new ListItem("No security", "0"));
        SMTPSSL.Items.Add(new ListItem("Explicit TLS/SSL", "1"));
        SMTPSSL.Items.Add(new ListItem("Implicit TLS/SSL", "2"));
        Controls.Add(SMTPSSL);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ProductAdd);
        GARTATRO.CF.Emailactions.ServerMailOptionsLoad(sender, e);
    }

    /// <summary>The settings render only when they were shown (a GET without action or mailnow).</summary>
    protected override void Render(HtmlTextWriter writer)
    {
        if (!IsPostBack && Request["action"] == null && Request["mailnow"] != "true")
            base.Render(writer);
    }

    /// <summary>
    /// The fields render inside the form of the page that shows them (the e-mail alerts page), not
    /// in one of their own.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    private TextBox AddTextBox(string id)
    {
        TextBox box = new TextBox();
        box.ID = id;
        Controls.Add(box);
        return box;
    }
}
