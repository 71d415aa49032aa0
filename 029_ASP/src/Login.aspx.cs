/*
 * Code-behind for a login form. On each load it asks Login.Load to fill the page's login-state
 * fields by reference, then localizes the labels, pre-fills the username from the previous login
 * and points the user picture at a thumbnail for that account. Both buttons pass the name box,
 * password box and validator to Login.LoginBtnClick. The built-in admin button first fills both
 * boxes with admin.
 */
using System;
using GARTATRO;
using GARTATRO.WS;
using System.Data;
 
public class login : GARTATRO.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Image userpicbox;
    protected System.Web.UI.WebControls.TextBox NameTextBox;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.TextBox PasswordTextBox;
    protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected System.Web.UI.WebControls.Button LoginButton;
    protected System.Web.UI.WebControls.Button defaultuser;
    protected System.Web.UI.HtmlControls.HtmlGenericControl loginloading;
    protected System.Web.UI.HtmlControls.HtmlForm loginform;

    public bool adminlogin = false;
    public DataRow customlayout;
    /// <summary>
    /// Filled by Login.Load. As used below, slot 0 holds the domain, slot 1 the user name and slot
    /// 3 a user id; null means unknown.
    /// </summary>
    public string[] previouslogin = new string[4] { null, null, null, null };
    public string thisdomain = "";
    public bool indomain = true;
    public string hostname = "";

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Must run first, because every later step reads the fields it sets through the ref
        // arguments.
        Login.Load(sender, e, ref adminlogin, ref customlayout, ref previouslogin,ref thisdomain,ref indomain,ref hostname);

        loginloading.Style.Remove("display");
        loginloading.Style.Add("display", "none");

        NameTextBox.Attributes.Add("placeholder", Tr.Do("Username"));
        PasswordTextBox.Attributes.Add("placeholder", Tr.Do("Password"));

        RequiredFieldValidator1.Text = Tr.Do("Name not filled in") + "!";
        RequiredFieldValidator1.ErrorMessage = Tr.Do("Name not filled in") + "!";
        LoginButton.Text = Strings.UCaseFirst(Tr.Do("Login"));
        defaultuser.Text = Tr.Do("Built-in Admin");
        CustomValidator1.ErrorMessage = "Invalid login credentials!";

        if (!IsPostBack && previouslogin[0] != null && previouslogin[1] != null && 
            previouslogin[0] + "\\" + previouslogin[1] != "admin\\admin")
        {
            NameTextBox.Text = ((thisdomain == previouslogin[0]) ? "" : previouslogin[0] + "\\") + previouslogin[1];
        }

        // Missing parts become empty strings and the uid defaults to 0, so a first-time visitor
        // still gets a well-formed thumbnail URL; the image version suffix is appended afterwards.
        userpicbox.ImageUrl = General.PathPrefix() + "Thumbnail.aspx?user=" + (previouslogin[1]??"") + "&domain=" + (previouslogin[0]??"") + "&size=75&uid=" + (previouslogin[3] ?? "0");
        userpicbox.ImageUrl += HelpdeskActions.GetUserImageVersion("", previouslogin[0], previouslogin[1]);
    }

    protected void LoginButton_OnClick(object sender, EventArgs e)
    {
        Login.LoginBtnClick(sender, e, NameTextBox, PasswordTextBox, CustomValidator1, adminlogin);
    }

    /// <summary>
    /// Overwrites whatever was typed, so this button always tries the admin/admin credentials
    /// through the same path as the normal login button.
    /// </summary>
    protected void defaultuser_OnClick(object sender, EventArgs e)
    {
        NameTextBox.Text = "admin";
        PasswordTextBox.Text = "admin";
        Login.LoginBtnClick(sender, e, NameTextBox, PasswordTextBox, CustomValidator1, adminlogin);
    }
}
