using System;
using System.Data;
using System.Web;
using GARTATRO;
using GARTATRO.WS.Exclude;

/// <summary>
/// The widgets' calls (Widgets/widgetactions.aspx?action=...). getreporttotal&amp;page=N answers
/// with the row count of every report on report page N: AddedRows of [report, total], total -1
/// when the report fails. A count is kept for the minutes of the report refresh setting.
/// </summary>
public class Widgets_widgetactions : GARTATRO.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Reports);
        if (Request["action"] == "getreporttotal")
        {
            JsReturnObject js = new JsReturnObject();
            int minutes = GARTATRO.User.Current().refreshreporttotal;
            foreach (DataRow row in DB.ExecuteDataset("SELECT DISTINCT tsysHomepage.HomepageQuery FROM tsysHomepage INNER JOIN tsysReports ON tsysReports.Reportquery = tsysHomepage.HomepageQuery WHERE tsysHomepage.PageID = @p1", DB.NewDBParameter("@p1", int.Parse(Request["page"]))).Rows)
            {
                string report = row["HomepageQuery"].ToString();
                object total = HttpRuntime.Cache["reporttotal_" + report];
                if (total == null)
                {
                    try
                    {
                        total = DB.ExecuteObject(report, true).Rows.Count;
                        DB.ExecuteNonQuery("UPDATE tsysReports SET Total = @p1 WHERE Reportquery = @p2", DB.NewDBParameter("@p1", total), DB.NewDBParameter("@p2", report));
                    }
                    catch (Exception)
                    {
                        total = -1;
                    }
                    if (minutes > 0) HttpRuntime.Cache.Insert("reporttotal_" + report, total, null, DateTime.Now.AddMinutes(minutes), System.Web.Caching.Cache.NoSlidingExpiration);
                }
                js.AddedRows.Add(new string[] { report, total.ToString() });
            }
            Response.Write(js.GetJson());
        }
    }
}
