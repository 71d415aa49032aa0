using System.Collections.Generic;
using System.Web;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
    /// <summary>
    /// The widget settings' dialog and changes (configuration/Widgets/WidgetActions.aspx). Without
    /// an action the page is the "add custom widget" dialog with the icons to choose from; the
    /// actions answer with a JsReturnObject: addwidget (name, url, icon; Emsg the new ControlID),
    /// editwidget (id, name, url, icon; a standard widget keeps its page), deletewidget (id; custom
    /// widgets only, and off every tab).
    /// </summary>
    public static class WidgetActions
    {
        public static void Load(ref List<string> Icons)
        {
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            JsReturnObject js = new JsReturnObject();
            string name = (request["name"] ?? "").Trim();
            string url = (request["url"] ?? "").Trim();
            int id;
            int.TryParse(request["id"], out id);
            switch (request["action"])
            {
                case "addwidget":
                    if (name == "" || url == "")
                    {
                        js.Error = true;
                        js.ErrorType = "known";
                        js.Emsg = Tr.Do("Please fill in a name and an address");
                        break;
                    }
                    DB.ExecuteInsert("INSERT INTO tsysWebControls (Controlname, Icon, Url, Custom) VALUES (@p1, @p2, @p3, 1)", out id, DB.NewDBParameter("@p1", name), DB.NewDBParameter("@p2", request["icon"] ?? ""), DB.NewDBParameter("@p3", url));
                    js.Emsg = id.ToString();
                    break;
                case "editwidget":
                    DB.ExecuteNonQuery("UPDATE tsysWebControls SET Controlname = CASE WHEN @p1 = '' THEN Controlname ELSE @p1 END, Icon = ISNULL(@p2, Icon), Url = CASE WHEN Custom = 1 AND @p3 <> '' THEN @p3 ELSE Url END WHERE ControlID = @p4",
                        DB.NewDBParameter("@p1", name), DB.NewDBParameter("@p2", request["icon"]), DB.NewDBParameter("@p3", url), DB.NewDBParameter("@p4", id));
                    break;
                case "deletewidget":
                    if (DB.ExecuteNonQuery("DELETE FROM tsysWebControls WHERE ControlID = @p1 AND Custom = 1", DB.NewDBParameter("@p1", id)) > 0)
                    {
                        DB.ExecuteNonQuery("DELETE FROM tsysWebTabControls WHERE ControlID = @p1", DB.NewDBParameter("@p1", id));
                    }
                    break;
                default:
                    Icons = Widgets.WidgetIcons();
                    return;
            }
            context.Response.Write(js.GetJson());
            context.Response.End();
        }
    }
}
