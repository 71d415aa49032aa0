using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO.Enums;

/// <summary>
/// Code-behind of the credential pop-ups (Scanning/Credentials/credentialsactions.aspx). The
/// generated page builds the forms; saving and the other actions go to CF.Credentialsactions.
/// </summary>
public partial class configuration_Credentials_credentialsactions : GARTATRO.NoViewStatePage
{
    protected HtmlGenericControl lblLogin;
    protected HtmlInputText login;
    protected HtmlGenericControl lblPassword;
    protected CheckBox chkWinp;
    protected HtmlForm frmNewCredentials;
    protected HtmlForm frmEditCredentials;
    protected CheckBox ScanSSHLink;
    protected HtmlForm Form1;
    protected FileUpload FileText;
    protected HtmlForm importForm;

    /// <summary>The credential shown by the edit form (editcred); empty for the other actions.</summary>
    public DataTable Credentials = new DataTable();

    /// <summary>
    /// The edit form reads Credentials.Rows[0], so the credential named by "id" is loaded before
    /// the actions run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Permission.Credentials);
        if (!IsPostBack && Request.QueryString["action"] == "editcred")
        {
            Credentials = GARTATRO.CF.Credentialsactions.Loadcreddetails(int.Parse(Request.QueryString["id"]));
        }
        GARTATRO.CF.Credentialsactions.Load(sender, e);
    }
}
