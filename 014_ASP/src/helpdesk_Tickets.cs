using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GARTATRO;
using GARTATRO.Enums;
using GARTATRO.Models;
using GARTATRO.WS;
using GARTATRO.WS.Exclude;

/// <summary>
/// Code-behind of helpdesk/Tickets.aspx: picks the filter tab (fid), opens (newtab, ff) and closes
/// (cl, c) tabs, and lists the first page of the selected tab's tickets. Users have one tab, of
/// their own tickets, which tst (1 closed, -1 open) and type narrow.
/// </summary>
public class helpdesk_Tickets : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    // The selected filter tab and its key
    public DataRow startfilter;
    public int filtertabid;
    // The tab's filter as JSON data for the page script
    public JsReturnObject customfilter;
    // The tab's tickets (Emsg "count,limit", a row per ticket)
    public JsReturnObject firstrunret;
    // The custom fields the tab shows, "id|id|"
    public string showncustomfields = "";
    public bool showpriority;

    protected void Page_PreInit(object sender, EventArgs e)
    {
        helpdesk_helpdesk.PreparePage(this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        WebUser user = GARTATRO.User.Current();
        helpdesk_helpdesk master = (helpdesk_helpdesk)Master;
        showpriority = GARTATRO.Utils.FixDbNull<bool>(master.hdSettings["showpriority"]);
        int number;
        if (int.TryParse(Request["c"], out number))
            lock (master.opentabs)
                master.opentabs.Remove(number);

        lock (user.TabsLock)
        {
            Dictionary<int, DataRow> tabs = master.filtertabs;
            DataTable table = tabs.Values.First().Table;
            int[] prevtabs = (int[])Session["prevtabs"];
            int fid = int.TryParse(Request["fid"], out number) ? number : prevtabs[1];
            if (user.IsAgent())
            {
                if (int.TryParse(Request["cl"], out number) && tabs.Count > 1 && tabs.Remove(number))
                    user.Cache.Filtertabs.Remove(number.ToString());
                DataRow opened = Request["newtab"] == "1" ? HelpdeskActions.NewFilterTab(table, "0")
                    : int.TryParse(Request["ff"], out number) ? HelpdeskActions.LoadCustomFilterTab(table, number) : null;
                if (opened != null)
                {
                    fid = tabs.Keys.Max() + 1;
                    tabs[fid] = opened;
                    user.Cache.AddFilterTab(fid, user, Session.SessionID);
                }
            }
            if (!tabs.ContainsKey(fid))
                fid = tabs.Keys.Min();
            startfilter = tabs[fid];
            if (!user.IsAgent() && (Request["tst"] != null || Request["type"] != null))
            {
                DataTable items = ((DataTable)startfilter["filters"]).Clone();
                if (Request["tst"] == "1")
                    items.Rows.Add((int)FilterType.State, "1");
                else if (Request["tst"] == "-1")
                    foreach (State state in master.ticketstates.Values.Where(s => s.StateID != 1))
                        items.Rows.Add((int)FilterType.State, state.StateID.ToString());
                if (int.TryParse(Request["type"], out number))
                    items.Rows.Add((int)FilterType.Type, number.ToString());
                startfilter["filters"] = items;
                startfilter["page"] = 1;
            }
            if (prevtabs[1] != fid)
                Session["prevtabs"] = new int[] { prevtabs[1], fid };
            DataRow shown = ((DataTable)startfilter["filters"]).Select("type = " + (int)FilterType.ShownCustomField).FirstOrDefault();
            showncustomfields = shown == null ? "" : shown["itemid"].ToString();
            filtertabid = fid;
        }
        master.filterid = filtertabid;
        customfilter = HelpdeskActions.GetCustomFilterInternal(filtertabid, true);

        if (user.IsAgent())
            lock (user.Cache_lock)
            {
                user.Cache.RefreshTabs(user, Session.SessionID);
                user.Cache.LastTabsRefresh = DateTime.Now;
            }
        firstrunret = HelpdeskActions.AllTickets(false, true, filtertabid);
    }
}
