using System;
using System.Data;
using System.Web;
using GARTATRO.WS.Exclude;

namespace GARTATRO.WS
{
    /// <summary>
    /// The dashboard's calls (WidgetHandler.ashx?MethodName=...). A user's dashboard is the tabs of
    /// their page (tsysWebTabs.PageID = the user's PageID) plus the global tabs; each widget on a
    /// tab is a tsysWebTabControls row (its kind a tsysWebControls row, its place ColumnID and
    /// RowID, its settings the state XML). Every call answers with a JsReturnObject.
    /// </summary>
    public static class WidgetHandler
    {
        /// <summary>
        /// The widgets of the tab (tabID) in column and row order. With ID (a tsysWebControls
        /// ControlID) it first puts that widget at the bottom of the column given as column, and
        /// answers with it alone. Each row: TabControlID, name, icon, page address, column, row.
        /// </summary>
        public static void GetWidgets(HttpContext context)
        {
            JsReturnObject js = new JsReturnObject();
            int tabID = int.Parse(context.Request["tabID"]);
            int added = 0;
            if (!string.IsNullOrEmpty(context.Request["ID"]))
            {
                if (Refused(tabID, context)) return;
                int column = int.Parse(context.Request["column"]);
                object last = DB.ExecuteScalar("SELECT MAX(RowID) FROM tsysWebTabControls WHERE TabID = @p1 AND ColumnID = @p2", DB.NewDBParameter("@p1", tabID), DB.NewDBParameter("@p2", column));
                if (DB.ExecuteInsert("INSERT INTO tsysWebTabControls (TabID, ControlID, RowID, ColumnID, state) SELECT @p1, ControlID, @p3, @p4, '' FROM tsysWebControls WHERE ControlID = @p2", out added,
                    DB.NewDBParameter("@p1", tabID), DB.NewDBParameter("@p2", int.Parse(context.Request["ID"])), DB.NewDBParameter("@p3", Utils.FixDbNull<int>(last) + 1), DB.NewDBParameter("@p4", column)) == 0)
                {
                    js.Error = true;
                    js.Emsg = Tr.Do("Widget not found");
                }
            }
            else if (TabOf(tabID) == null)
            {
                js.Error = true;
                js.Emsg = Tr.Do("Tab not found");
            }
            if (!js.Error)
            {
                foreach (DataRow row in TabWidgets(tabID, added).Rows)
                {
                    js.AddedRows.Add(new string[] { row["TabControlID"].ToString(), Tr.Do(row["Controlname"].ToString()), row["Icon"].ToString(), row["Url"].ToString(), row["ColumnID"].ToString(), row["RowID"].ToString() });
                }
            }
            context.Response.Write(js.GetJson());
        }

        /// <summary>
        /// The widgets of a tab (or only the one with TabControlID added) with their name, icon
        /// and page address; a widget page gets its TabControlID on the query string.
        /// </summary>
        internal static DataTable TabWidgets(int tabID, int added)
        {
            DataTable widgets = DB.ExecuteDataset("SELECT c.TabControlID, c.ColumnID, c.RowID, w.Controlname, w.Icon, w.Url, w.Custom FROM tsysWebTabControls c INNER JOIN tsysWebControls w ON w.ControlID = c.ControlID WHERE c.TabID = @p1 AND (@p2 = 0 OR c.TabControlID = @p2) ORDER BY c.ColumnID, c.RowID, c.TabControlID",
                DB.NewDBParameter("@p1", tabID), DB.NewDBParameter("@p2", added));
            foreach (DataRow row in widgets.Rows)
            {
                if (!Utils.FixDbNull<bool>(row["Custom"])) row["Url"] = General.PathPrefix() + row["Url"] + "?TabControlID=" + row["TabControlID"];
            }
            return widgets;
        }

        /// <summary>Puts the widgets listed in order (TabControlIDs, top first) in that order into the column.</summary>
        public static void Sort(HttpContext context)
        {
            JsReturnObject js = new JsReturnObject();
            int tabID = int.Parse(context.Request["tabID"]);
            if (Refused(tabID, context)) return;
            int column = int.Parse(context.Request["column"]);
            int row = 1;
            foreach (string id in (context.Request["order"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET ColumnID = @p1, RowID = @p2 WHERE TabControlID = @p3 AND TabID = @p4",
                    DB.NewDBParameter("@p1", column), DB.NewDBParameter("@p2", row++), DB.NewDBParameter("@p3", int.Parse(id)), DB.NewDBParameter("@p4", tabID));
            }
            context.Response.Write(js.GetJson());
        }

        /// <summary>Takes the widget ID (a TabControlID) off its tab.</summary>
        public static void DeleteWidgets(HttpContext context)
        {
            JsReturnObject js = new JsReturnObject();
            int id = int.Parse(context.Request["ID"]);
            object tabID = DB.ExecuteScalar("SELECT TabID FROM tsysWebTabControls WHERE TabControlID = @p1", DB.NewDBParameter("@p1", id));
            if (Refused(Utils.FixDbNull<int>(tabID), context)) return;
            DB.ExecuteNonQuery("DELETE FROM tsysWebTabControls WHERE TabControlID = @p1", DB.NewDBParameter("@p1", id));
            context.Response.Write(js.GetJson());
        }

        /// <summary>
        /// Adds a tab named name after the user's last tab, with the default template. Only a user
        /// who may alter global tabs can make it global (global=true). Emsg is the new TabID.
        /// </summary>
        public static void AddTabs(HttpContext context)
        {
            JsReturnObject js = new JsReturnObject();
            WebUser user = User.Current();
            string name = (context.Request["name"] ?? "").Trim();
            if (name == "")
            {
                js.Error = true;
                js.ErrorType = "known";
                js.Emsg = Tr.Do("Please fill in a tab name");
            }
            else
            {
                bool global = (context.Request["global"] == "true" || context.Request["global"] == "on" || context.Request["global"] == "1") && user.IsInRole(Enums.Permission.GlobalTabs);
                object last = DB.ExecuteScalar("SELECT MAX(Sortorder) FROM tsysWebTabs WHERE PageID = @p1 AND (Helpdesk <> 1 OR Helpdesk IS NULL)", DB.NewDBParameter("@p1", user.PageID));
                int tabID;
                DB.ExecuteInsert("INSERT INTO tsysWebTabs (TabName, PageID, TemplateID, Sortorder, GlobalTabs) VALUES (@p1, @p2, 6, @p3, @p4)", out tabID,
                    DB.NewDBParameter("@p1", name), DB.NewDBParameter("@p2", user.PageID), DB.NewDBParameter("@p3", Utils.FixDbNull<int>(last) + 1), DB.NewDBParameter("@p4", global));
                js.Emsg = tabID.ToString();
            }
            context.Response.Write(js.GetJson());
        }

        /// <summary>Sets the layout of the tab (template 1 to 8).</summary>
        public static void SaveTemplate(HttpContext context)
        {
            JsReturnObject js = new JsReturnObject();
            int tabID = int.Parse(context.Request["tabID"]);
            int template = int.Parse(context.Request["template"]);
            if (Refused(tabID, context)) return;
            if (template >= 1 && template <= 8)
            {
                DB.ExecuteNonQuery("UPDATE tsysWebTabs SET TemplateID = @p1 WHERE TabID = @p2", DB.NewDBParameter("@p1", template), DB.NewDBParameter("@p2", tabID));
            }
            context.Response.Write(js.GetJson());
        }

        /// <summary>Removes the tab and its widgets; the helpdesk tab stays.</summary>
        public static void DeleteTabs(HttpContext context)
        {
            JsReturnObject js = new JsReturnObject();
            int tabID = int.Parse(context.Request["tabID"]);
            if (Refused(tabID, context)) return;
            if (DB.ExecuteNonQuery("DELETE FROM tsysWebTabs WHERE TabID = @p1 AND (Helpdesk <> 1 OR Helpdesk IS NULL)", DB.NewDBParameter("@p1", tabID)) > 0)
            {
                DB.ExecuteNonQuery("DELETE FROM tsysWebTabControls WHERE TabID = @p1", DB.NewDBParameter("@p1", tabID));
            }
            context.Response.Write(js.GetJson());
        }

        /// <summary>Numbers the tabs listed in order (TabIDs, first tab first) in that order.</summary>
        public static void ChangeTabOrder(HttpContext context)
        {
            JsReturnObject js = new JsReturnObject();
            int sortorder = 1;
            foreach (string id in (context.Request["order"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int tabID = int.Parse(id);
                if (!CanChange(tabID)) continue;
                DB.ExecuteNonQuery("UPDATE tsysWebTabs SET Sortorder = @p1 WHERE TabID = @p2", DB.NewDBParameter("@p1", sortorder++), DB.NewDBParameter("@p2", tabID));
            }
            context.Response.Write(js.GetJson());
        }

        /// <summary>The tab's row when the user sees it: a tab of their own page or a global tab.</summary>
        private static DataRow TabOf(int tabID)
        {
            DataTable tab = DB.ExecuteDataset("SELECT TabID, PageID, GlobalTabs FROM tsysWebTabs WHERE TabID = @p1 AND (PageID = @p2 OR GlobalTabs = 1)", DB.NewDBParameter("@p1", tabID), DB.NewDBParameter("@p2", User.Current().PageID));
            return tab.Rows.Count == 0 ? null : tab.Rows[0];
        }

        /// <summary>Whether the user may change the tab: one of their own page, or a global tab for a user who may alter global tabs.</summary>
        private static bool CanChange(int tabID)
        {
            DataRow tab = TabOf(tabID);
            return tab != null && (Utils.FixDbNull<bool>(tab["GlobalTabs"]) ? User.Current().IsInRole(Enums.Permission.GlobalTabs) : Utils.FixDbNull<int>(tab["PageID"]) == User.Current().PageID);
        }

        /// <summary>True, with the error sent as the answer, when the user may not change the tab.</summary>
        private static bool Refused(int tabID, HttpContext context)
        {
            if (CanChange(tabID)) return false;
            JsReturnObject js = new JsReturnObject();
            js.Error = true;
            js.ErrorType = "known";
            js.Emsg = Tr.Do("You cannot change this tab");
            context.Response.Write(js.GetJson());
            return true;
        }
    }
}
