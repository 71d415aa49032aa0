/*
 * On first load the page lists reports not marked for mail; on postback it hands the request to
 * Addreport and leaves Results null.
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


public partial class Configuration_Emailalerts_Mailreports : GARTATRO.NoViewStatePage
{
    public DataTable Results { get { return _results; } }

    private DataTable _results;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ProductAdd);

        if (Page.IsPostBack == false)
        {
            // The IS NULL test is needed because Sendmail=0 does not match rows whose Sendmail is
            // NULL.
            _results = DB.ExecuteDataset("Select * From tsysreports  WHERE Sendmail=0 OR Sendmail IS NULL  ORDER BY Reporttitle");
        }
        else
        {
            GARTATRO.CF.Emailactions.Addreport(sender, e);
        }


    }
}
