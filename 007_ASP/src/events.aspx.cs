/*
 * Prepares data for the events page during Init: it reads the source filter and start offset from
 * the query, fetches one page of events and the asset's list of sources, and binds that list to
 * the source drop-down that the render methods show.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARTATRO;
using Enums = GARTATRO.Enums;
using System.Data.SqlClient;

#pragma warning disable 109

public partial class events : GARTATRO.NoViewStatePage
{
    public int reclength = 20;
    protected System.Web.UI.WebControls.DropDownList source;
    public string recsource;
    public int start;
    public DataTable DsEvents;
    public DataTable rstsource;

    protected void Page_Init(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Enums.Permission.Read);

        // Without a source value, % is passed as @source and no item is preselected.
        if (Request["source"] == null)
            recsource = "%";
        else
            recsource = Request["source"];

        // A non-numeric start falls back to 0, and the check below also turns negative values such
        // as -5 into 0.
        if (Request["start"] != null)
        {
            try
            {
                start = Convert.ToInt32(Request["start"]);
            }
            catch (Exception)
            {
                start = 0;
            }
        }
        
        if (start <= 0)
            start = 0;

        DsEvents = DB.ExecuteObject("web50getEvents", start, reclength, true, DB.NewDBParameter("@comp", Request["AssetID"]), DB.NewDBParameter("@source", recsource));
        rstsource = DB.ExecuteObject("web50getsources", true, DB.NewDBParameter("@comp", Request["AssetID"]));
        // An All sources row is put first; choosing it is what the page script treats as clearing
        // the filter.
        DataRow newrow = rstsource.NewRow();
        newrow["sourcename"] = "All sources";
        rstsource.Rows.InsertAt(newrow, 0);

        source.DataSource = rstsource;
        source.DataTextField = rstsource.Columns["Sourcename"].ColumnName;
        source.DataValueField = rstsource.Columns["Sourcename"].ColumnName;
        source.DataBind();

        if (recsource != "%")
            source.SelectedValue = recsource;
    }  
}
#pragma warning restore 109
