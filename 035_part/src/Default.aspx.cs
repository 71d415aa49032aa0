/*
 * Lets only technicians view this page, sending anyone else away with the current URL as a
 * referrer, then fills protected fields with license, version, service and agent-license data for
 * the page markup to show. LicenseDetails runs after the access check on each load. Most lookups
 * are wrapped so that a failure leaves that field at its default instead of breaking the page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Net;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Net.NetworkInformation;
using System.Data.SqlClient;

public partial class Configuration_Default : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!GARTATRO.Auth.UserIsTechnician(true))
        {
            // The raw URL is URL-encoded so that its own query string stays inside the single
            // referrer value.
            var redirect = GARTATRO.General.PathPrefix() + "?referrer=" + System.Net.WebUtility.UrlEncode(Request.RawUrl);
            // Response.Redirect with one argument ends the response, so LicenseDetails is not
            // reached for non-technicians.
            Response.Redirect(redirect);
        }
       
        LicenseDetails();
    }

    protected DataTable agentlicenses = null;
    protected string Validuntil = string.Empty;
    protected int activeagents = 0;

    protected GARTATRO.LicenseStatus LicenseStatus;

    protected string Webversion = string.Empty;
    protected string Serviceversion = string.Empty;
    protected Boolean agenttrial = false;
    protected Boolean FreeOrTrial = false;
    public DataTable Dsservices = null;
    protected DateTime agenttrialvalidto;

    protected Boolean Updates = false;

    protected void LicenseDetails()
    {
        // True for the None or Trial editions, or for an Expired or WrongKey status whatever the
        // edition.
        FreeOrTrial = (GARTATRO.User.Current().License.Edition == GARTATRO.LicenseType.None || GARTATRO.User.Current().License.Edition == GARTATRO.LicenseType.Trial || GARTATRO.User.Current().License.Status == GARTATRO.LicenseStatus.Expired || GARTATRO.User.Current().License.Status == GARTATRO.LicenseStatus.WrongKey);

        LicenseStatus = GARTATRO.User.Current().License.Status;

        agenttrial = GARTATRO.User.Current().License.AgentTrial;
        switch (LicenseStatus)
        {
            // ValidKey and Expired both show the valid-to date in the user's format, cut to its
            // first 11 characters, so that format must yield at least 11; other statuses show the
            // status name.
            case GARTATRO.LicenseStatus.ValidKey: Validuntil = GARTATRO.User.Current().License.Validto.ToString(GARTATRO.User.Current().DateFormatTime).Substring(0, 11); break;
            case GARTATRO.LicenseStatus.Expired: Validuntil = GARTATRO.User.Current().License.Validto.ToString(GARTATRO.User.Current().DateFormatTime).Substring(0, 11); break;
            default: Validuntil = GARTATRO.User.Current().License.Status.ToString(); break;
        }

        try
        {            
            Webversion = GARTATRO.General.Getconfigioncell("SELECT version FROM webconfig");
            Serviceversion = GARTATRO.General.GetWebversion();
        }
        catch (Exception ex)
        {
            // The exception text becomes the service version, which also means the fallback below
            // is skipped.
            Serviceversion = ex.ToString();
        }

        // Fallback only when no version was found, taking the newest active service row; a failure
        // there leaves it empty.
        if (string.IsNullOrEmpty(Serviceversion) == true)
        {
            try
            {
                Serviceversion = GARTATRO.General.Getconfigioncell("SELECT serievalue FROM services WHERE servicename ='LansweeperService' AND active = 1 ORDER BY date DESC");
            }
            catch { }
        }

        try
        {
            Dsservices = GARTATRO.General.GetSqlData("SELECT servicename,dateupdate,servername,version FROM Services WHERE servicename = 'LansweeperService' AND active=1", CommandType.Text);
        }
        catch { }

        try
        {
            // Each agent license row gets an assigned count of configuration rows whose agent key
            // matches either its order reference or its license id.
            agentlicenses = GARTATRO.General.GetSqlData("	SELECT licenseid,agentorderreference,agentOrderedbyuserid,CONVERT(varchar(32), agentOrderedby) AS agentOrderedby,agentlicensequantity,agentvalidto,agentlicensestatus,agentvaliddays,(SELECT COUNT(*) FROM configurationoverview WHERE Agent_LicenseKey= agentorderreference OR Agent_LicenseKey= licenseid) AS assigned FROM AgentLicensing", CommandType.Text);
        }
        catch { }

    }
}
