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


public partial class DashBoard : GARTATRO.BaseControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Reports);

        // The report page (tsysPages) to show is the widget's SelectPage setting; the edit panel
        // posts a new choice.
        if (IsPostBack && Request.Form[SelectPage.UniqueID] != null)
        {
            GARTATRO.Widgets.WidgetState.Save(this, "SelectPage", Request.Form[SelectPage.UniqueID]);
        }
        SelectPage.DataSource = DB.ExecuteDataset("SELECT PageID AS pageid, Pagename AS pagename FROM tsysPages ORDER BY PageID");
        SelectPage.DataBind();
        if (State.Element("SelectPage") == null || SelectPage.Items.FindByValue(State.Element("SelectPage").Value) == null) State.SetElementValue("SelectPage", SelectPage.Items.Count > 0 ? SelectPage.Items[0].Value : "1");
        SelectPage.SelectedValue = State.Element("SelectPage").Value;
        dsreports = DB.ExecuteDataset("SELECT tsysHomepage.Priority AS priority, tsysHomepage.HomepageQuery, tsysReports.Reporttitle AS HomepageTitle, ISNULL(tsysReports.Total, 0) AS Total, tsysHomepage.Showcolor AS showcolor FROM tsysHomepage INNER JOIN tsysReports ON tsysReports.Reportquery = tsysHomepage.HomepageQuery WHERE tsysHomepage.PageID = @p1 ORDER BY tsysHomepage.Priority, tsysHomepage.Sortorder",
            DB.NewDBParameter("@p1", int.Parse(State.Element("SelectPage").Value)));
    }

    /// <summary>The reports of the page: priority, HomepageQuery, HomepageTitle, Total, showcolor.</summary>
    public System.Data.DataTable dsreports;

    
}
