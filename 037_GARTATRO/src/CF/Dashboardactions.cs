/*
 * Handles each dashboard change that the page posts, chosen by the action parameter. It reads id
 * once, runs one table change, puts any error or the new row's id into a JsReturnObject, and
 * writes that JSON as the whole reply. With no known action it fills Results with the reports
 * missing from a page and returns, so the page renders the dialog instead. For page rows, the
 * PageID > 7 condition is inside the SQL itself, so edits and deletes of pages 1 to 7 match no
 * rows.
 */
using System;
using System.Data;
using System.Web;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
    /// <summary>
    /// The changes the dashboard settings page posts (configuration/Dashboard/Dashboardactions.aspx
    /// ?action=...), each answered with a JsReturnObject. Without an action the page is the
    /// "add page / add report" dialog: Results are the reports not yet on page (page=N).
    /// Pages below 8 come with the program: their name and image stay and they are not deleted.
    /// </summary>
    public static class Dashboardactions
    {
        public static void Load(ref DataTable Results)
        {
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            JsReturnObject js = new JsReturnObject();
            int id;
            // TryParse leaves id at 0 when id is missing or not a number. Through the PageID > 7
            // conditions, 0 matches no page. addpage and addreport overwrite id with the new row's
            // id.
            int.TryParse(request["id"], out id);
            switch (request["action"])
            {
                case "addpage":
                    string name = (request["pagename"] ?? "").Trim();
                    if (name == "")
                    {
                        js.Error = true;
                        js.ErrorType = "known";
                        js.Emsg = Tr.Do("Please fill in a page name");
                        break;
                    }
                    object last = DB.ExecuteScalar("SELECT MAX(PageID) FROM tsysPages");
                    // New ids follow the highest existing one but never drop below 8. With pages
                    // up to 12 the new page gets 13; with only pages 1 to 7 it gets 8.
                    id = Math.Max(Utils.FixDbNull<int>(last) + 1, 8);
                    DB.ExecuteNonQuery("INSERT INTO tsysPages (PageID, Pagename, image) VALUES (@p1, @p2, @p3)", DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", name), DB.NewDBParameter("@p3", (request["pageimage"] ?? "").Trim()));
                    // On success Emsg carries the new page id, not a message.
                    js.Emsg = id.ToString();
                    break;
                case "editpage":
                    // Only image or Pagename can reach the SQL text; any other column value edits
                    // the name.
                    string column = request["column"] == "image" ? "image" : "Pagename";
                    DB.ExecuteNonQuery("UPDATE tsysPages SET " + column + " = @p1 WHERE PageID = @p2 AND PageID > 7", DB.NewDBParameter("@p1", request["value"] ?? ""), DB.NewDBParameter("@p2", id));
                    break;
                case "deletepage":
                    // The page's report rows are removed only when the page delete reports rows,
                    // so a page at 7 or below keeps its reports.
                    if (DB.ExecuteNonQuery("DELETE FROM tsysPages WHERE PageID = @p1 AND PageID > 7", DB.NewDBParameter("@p1", id)) > 0)
                    {
                        DB.ExecuteNonQuery("DELETE FROM tsysHomepage WHERE PageID = @p1", DB.NewDBParameter("@p1", id));
                    }
                    break;
                case "addreport":
                    int priority = int.Parse(request["priority"] ?? "3");
                    // The report goes below the last one in its priority column: if Sortorder 1 to
                    // 4 are used for that page and priority, it gets 5. The priority defaults to 3
                    // when none is posted.
                    object sort = DB.ExecuteScalar("SELECT MAX(Sortorder) FROM tsysHomepage WHERE PageID = @p1 AND Priority = @p2", DB.NewDBParameter("@p1", int.Parse(request["page"])), DB.NewDBParameter("@p2", priority));
                    // INSERT ... SELECT takes the query from tsysReports, so an unknown
                    // Reportquery inserts nothing. That zero result becomes "Report not found";
                    // otherwise Emsg carries the new HomepageID.
                    if (DB.ExecuteInsert("INSERT INTO tsysHomepage (PageID, HomepageQuery, Priority, Sortorder, Showcolor) SELECT @p1, Reportquery, @p2, @p3, 0 FROM tsysReports WHERE Reportquery = @p4", out id,
                        DB.NewDBParameter("@p1", int.Parse(request["page"])), DB.NewDBParameter("@p2", priority), DB.NewDBParameter("@p3", Utils.FixDbNull<int>(sort) + 1), DB.NewDBParameter("@p4", request["report"] ?? "")) == 0)
                    {
                        js.Error = true;
                        js.Emsg = Tr.Do("Report not found");
                    }
                    else
                    {
                        js.Emsg = id.ToString();
                    }
                    break;
                case "removereport":
                    DB.ExecuteNonQuery("DELETE FROM tsysHomepage WHERE HomepageID = @p1", DB.NewDBParameter("@p1", id));
                    break;
                case "showcolor":
                    // Only "true" or "1" switch colour on; any other value, or none, switches it
                    // off.
                    DB.ExecuteNonQuery("UPDATE tsysHomepage SET Showcolor = @p1 WHERE HomepageID = @p2", DB.NewDBParameter("@p1", request["value"] == "true" || request["value"] == "1"), DB.NewDBParameter("@p2", id));
                    break;
                case "sort":
                    // order lists the HomepageIDs of one priority column (priority) of the page, top first.
                    int row = 1;
                    foreach (string item in (request["order"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Numbering starts at 1 on every call, and empty entries are dropped. An
                        // order of "5,,9" gives HomepageID 5 Sortorder 1 and HomepageID 9
                        // Sortorder 2. Writing Priority too is what moves a report into this
                        // column. The PageID condition leaves other pages' rows untouched.
                        DB.ExecuteNonQuery("UPDATE tsysHomepage SET Priority = @p1, Sortorder = @p2 WHERE HomepageID = @p3 AND PageID = @p4",
                            DB.NewDBParameter("@p1", int.Parse(request["priority"])), DB.NewDBParameter("@p2", row++), DB.NewDBParameter("@p3", int.Parse(item)), DB.NewDBParameter("@p4", int.Parse(request["page"])));
                    }
                    break;
                case "settings":
                    // The UPDATE has no WHERE, so it sets every tsysConfig row. assetdashboard
                    // follows the same "true"/"1" rule as showcolor.
                    DB.ExecuteNonQuery("UPDATE tsysConfig SET Reportrefresh = @p1, assetdashboard = @p2", DB.NewDBParameter("@p1", int.Parse(request["reportrefresh"])), DB.NewDBParameter("@p2", request["assetdashboard"] == "true" || request["assetdashboard"] == "1"));
                    break;
                default:
                    int page;
                    int.TryParse(request["page"], out page);
                    // The return skips the JSON reply, so the page renders the dialog. A missing
                    // page parses to 0.
                    Results = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysReports WHERE Reportquery NOT IN (SELECT HomepageQuery FROM tsysHomepage WHERE PageID = @p1) ORDER BY Reporttitle", DB.NewDBParameter("@p1", page));
                    return;
            }
            context.Response.Write(js.GetJson());
            // Ending the response here keeps any page markup from following the JSON.
            context.Response.End();
        }
    }
}
