/*
 * Runs a permission check, then fills the public tables and scan-server string in one load call
 * for the page markup to read; the string helpers turn boolean text into HTML fragments.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARTATRO;

public partial class Configuration_Emailalerts_Default : GARTATRO.NoViewStatePage
{
    public DataTable Mailgroups;
    public DataTable Reports;
    public DataTable Servers;
    public DataTable TsysEventAlerts;
    public DataTable ReportSchedules;
    public DataTable MailConfig;
    public string Scanserver = "";

    protected void Page_Load(object sender, EventArgs e)
    {

        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ProductAdd);
        GARTATRO.CF.EmailAlerts.Load(out TsysEventAlerts, out Reports, out Mailgroups, out Servers, out Scanserver, out ReportSchedules, out MailConfig);
    }


    public string ConvertChecked(string b)
    {
        bool Checked;
        // TryParse leaves Checked false for null or non-boolean text, so such input renders no
        // attribute.
        bool.TryParse(b, out Checked);

        if (Checked) return "checked='checked'";

        return "";


    }
    public string GetImgRep(string b)
    {
       // bool.Parse accepts only true or false text, in any letter case; other text throws instead
       // of returning an empty string.
       if (bool.Parse(b))
       return "<img src='../../images/rep.png' />";

		return "";


    }
    public string GetImgAl(string b)
    {
	   if (bool.Parse(b))
       return "<img src='../../images/event.png' />";

		return "";

    }

}
