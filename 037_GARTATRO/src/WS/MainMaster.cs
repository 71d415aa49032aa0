/*
 * Builds everything the master page shows on each request and hands it back through out and ref
 * parameters. Init runs in a fixed order: access check, first-run redirect, agent check, menu
 * tabs, cached counts, once-per-session checks kept as markers in the user's SessionObjects, the
 * license limit popup, report lists and scanning totals cached for five minutes, then helpdesk
 * data. State is shared through the user's session objects, Application state and the ASP.NET
 * caches, with each shared structure read or filled under its own lock object. GetPopupScript
 * builds the license warning dialog script, and RemoveDuplicateRows trims the tab table.
 */
using System;
using System.Linq;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using System.Collections.Specialized;
using Microsoft.Win32;


namespace GARTATRO.WS
{
    public static class MainMaster
  {
    /// <summary>
    /// Ref values such as kbenabled, dsreports or hdcache keep the caller's value when their branch
    /// does not set them, so the caller must pass sensible defaults.
    /// </summary>
    public static void Init(object sender, EventArgs e, out DataTable dsTabs, out DataTable dsdomains, out DataTable dsdevices, out DataTable dsassetgroups, ref bool browsercheck, out bool updatecheck, out string webversion, out System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> serviceversions, ref DataTable dsstates, ref DataTable dsreports, ref bool kbenabled, ref string banner, ref DataTable dsassetgroupsDynamic, ref DataTable scanServers, ref OrderedDictionary lasttickets, ref int[] reportamounts, ref System.Collections.Generic.Dictionary<int, GARTATRO.Models.HDShortcut> hdshortcuts, ref DataTable hdSettings, ref Exclude.JsHelpdeskCache hdcache, ref bool showrolechanges, ref DataTable dsiplocation, ref int assetCount)
    {
      HttpContext Current = HttpContext.Current;
      updatecheck = false;
      browsercheck = false;
      webversion = General.GetWebversion(false);
      serviceversions = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>();

      General.CheckWebsiteAccess();

      // An empty marker means the first-run flag has not been checked yet in this session. While
      // Firstrun is true every page redirects to the setup page; once it is false the marker is
      // set to OK and the database is not asked again this session.
      if (User.Current().SessionObjects["firstrun"].ToString() == "")
      {
        var firstrun = Database.ExecuteDataset("SELECT TOP 1 Firstrun FROM TsysConfig");
        bool redirect;
        bool.TryParse(firstrun.Rows[0]["Firstrun"].ToString(), out redirect);

        if (redirect)
        {
          Current.Response.Redirect(General.PathPrefix() + "firstrun.aspx");
        }
        else
        {
          User.Current().SessionObjects["firstrun"] = "OK";
        }
      }

      // An agent whose row is missing or inactive in htblagents has AgentID reset to 0.
      if (User.Current().IsAgent())
      {
          if (Database.ExecuteDataset("SELECT agentid FROM htblagents WHERE agentid = @p1 AND active = 1", true, new System.Data.IDbDataParameter[] { Database.NewDBParameter("@p1", User.Current().AgentID) }).Rows.Count == 0) User.Current().AgentID = 0;
      }
        dsTabs = Database.ExecuteObject("web50getusertabs", true, new System.Data.IDbDataParameter[] { Database.NewDBParameter("@pageID", User.Current().PageID) });
      // Users who are not agents keep only tabs whose hd column is "0". CopyToDataTable throws on
      // an empty sequence, so when nothing is left an empty Clone with the same columns is used.
      if (!User.Current().IsAgent())
      {
        var nonHdRows = dsTabs.AsEnumerable().Where(row => row.Field<string>("hd") == "0").ToList();
        dsTabs = nonHdRows.Count > 0 ? nonHdRows.CopyToDataTable() : dsTabs.Clone();
      }

      // Sorting goes through the DefaultView and ToTable returns a new table in Sortorder order,
      // so the duplicate removal below keeps the tab with the lowest Sortorder for each TabName.
      var dv = dsTabs.DefaultView;
      dv.Sort = "Sortorder ASC";
      dsTabs = dv.ToTable();
      var tabsCopy = dsTabs.Copy();
      // Each call keeps the first row per TabName; the loop walks the copy so that rows removed
      // from dsTabs do not disturb its enumeration.
      foreach (System.Data.DataRow row in tabsCopy.Rows)
      {
        dsTabs = dsTabs.RemoveDuplicateRows("TabName");
      }


      dsdomains = Database.GetDataFromCache(true, 30, "web50domaincount", "web50domaincount");
      dsdevices = Database.GetDataFromCache(true, 30, "web50assetoverview", "web50assetoverview");
      // Counts assets with State 1 per non-dynamic group; the WHERE on State drops the rows the
      // outer join leaves empty, so groups with no such asset are not listed.
      dsassetgroups = Database.GetDataFromCache(false, 30, "web50AssetGroups", "SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, COUNT(tblAssetGroupLink.AssetID) AS Total\r\n                                                            FROM tblAssetGroupLink \r\n                                                            INNER JOIN tblAssetGroups ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID \r\n                                                            LEFT OUTER JOIN tblAssetCustom ON tblAssetGroupLink.AssetID = tblAssetCustom.AssetID\r\n                                                            WHERE (tblAssetCustom.State = 1) AND (tblAssetGroups.Dynamic <> 1)\r\n                                                            GROUP BY tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup\r\n                                                            ORDER BY tblAssetGroups.AssetGroup");

      dsassetgroupsDynamic = Database.GetDataFromCache(false, 60, "web50AssetGroupsDynamic", "SELECT AssetGroupID, AssetGroup\r\n                                                            FROM tblAssetGroups\r\n                                                            WHERE (Dynamic = 1)\r\n                                                            ORDER BY AssetGroup");

      // Counts assets with State 1 and a non-empty IP address per IP location; locations with none
      // are not listed.
      dsiplocation = Database.GetDataFromCache(false, 30, "web50getiplocationtotal", "SELECT        tsysIPLocations.IPLocation, tsysIPLocations.LocationID, COUNT(tblAssets.AssetID) AS Total\r\n            FROM            tblAssets INNER JOIN\r\n                                     tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN\r\n                                     tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID\r\n            WHERE        (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> '') AND (tblAssets.IPAddress IS NOT NULL)\r\n            GROUP BY tsysIPLocations.IPLocation, tsysIPLocations.LocationID\r\n            ORDER BY tsysIPLocations.IPLocation");

      // Counts assets per state; the inner join leaves out states that have no assets.
      dsstates = Database.GetDataFromCache(false, 30, "web60dsstates", "SELECT COUNT(tblAssetCustom.AssetID) AS Total, tblState.State, tblState.Statename\r\n                                            FROM tblState INNER JOIN tblAssetCustom ON tblState.State = tblAssetCustom.State\r\n                                            GROUP BY tblState.State, tblState.Statename");

      // Checked once per session: browsercheck is set only for IE below version 8 whose user agent
      // lacks Trident, and on later requests it stays false.
      if (User.Current().SessionObjects["brows"].ToString() == "")
      {
        User.Current().SessionObjects["brows"] = "1";
        if (Current.Request.Browser.Browser == "IE" && Current.Request.Browser.MajorVersion < 8 && !Current.Request.UserAgent.Contains("Trident"))
          browsercheck = true;
      }

      // Also once per session: a row comes back only when LastUpdateCheck is more than a day old,
      // and only then, with UpdateCheck on, are the current versions fetched, replacing webversion
      // and serviceversions.
      if (User.Current().SessionObjects["updatecheck"].ToString() == "")
      {
        User.Current().SessionObjects["updatecheck"] = "1";
        DataTable dt = Database.ExecuteDataset("select UpdateCheck from tsysconfig where LastUpdateCheck < getdate()-1", true);
        if (dt.Rows.Count > 0)
        {
          if ((bool)dt.Rows[0]["updatecheck"])
          {
            General.GetCurrentVersion(out webversion, out serviceversions);
            updatecheck = true;
          }
        }
      }
      // Requires showrolechange in Application state; the cast throws if it is missing.
      showrolechanges = ((bool)Current.Application["showrolechange"]);
      
      // Assets of type 208 are not counted, and a result that fails to parse leaves assetCount at
      // 0; the count is also kept in the session objects.
      int.TryParse(Database.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208").ToString(), out assetCount);
      User.Current().SessionObjects["assetcount"] = assetCount;
      var page = (Page)HttpContext.Current.Handler;
      // Limit shown in the popup: 100 for an expired or banned key, the licensed asset count for
      // Ultimate, 1000 for Professional, 500 for Standard and 100 otherwise.
      if (User.Current().License.AboveAssetLimit(assetCount))
      {
        string maximumString;
        if (User.Current().License.Status == LicenseStatus.ExpiredKey || User.Current().License.Status == LicenseStatus.Banned)
        {
          maximumString = "100";
        }
        else if (User.Current().License.Edition == LicenseType.Ultimate)
        {
          int assets = User.Current().License.Assets;
          maximumString = assets.ToString();
        }
        else if (User.Current().License.Edition == LicenseType.Professional)
        {
          maximumString = "1000";
        }
        else if (User.Current().License.Edition == LicenseType.Standard)
        {
          maximumString = "500";
        }
        else
        {
          maximumString = "100";
        }

        // The first time the limit is exceeded in a session the time is stored, and the popup is
        // registered on each page for 30 seconds after it. Example: first seen at 10:00:00, pages
        // loaded up to 10:00:29 show it, and from 10:00:30 on none do.
        if (User.Current().SessionObjects["maxassets"].ToString() == "")
        {
          User.Current().SessionObjects["maxassets"] = DateTime.Now;
        }

        DateTime maximumTeller = (DateTime)User.Current().SessionObjects["maxassets"];
        maximumTeller = maximumTeller.AddSeconds(30);

        if (maximumTeller > DateTime.Now)
        {
          page.ClientScript.RegisterStartupScript(page.GetType(), "script", GetPopupScript("This License of ExampleSoft is" + (User.Current().License.Status == LicenseStatus.ExpiredKey ? " expired and thus" : User.Current().License.Status == LicenseStatus.Banned ? " blocked and thus" : "") + " limited to " + maximumString + " assets.", "License maximum Assets exceeded"), true);
        }
      }

        // The report list is shared by all users through the cache for five minutes from when it
        // was loaded, with no sliding renewal.
        if (Current.Cache["dsreports"] == null)
        {
            dsreports = Database.ExecuteDataset("SELECT Reporttitle,Reportquery,Total FROM tsysreports order by reporttitle asc", true);
            Current.Cache.Insert("dsreports", dsreports, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        else
            dsreports = Current.Cache["dsreports"] as DataTable;

      scanServers = Database.GetDataFromCache(false, 30, "web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");
      // The trace entry is written only when the asset overview came back.
      if(dsdevices!= null) TraceLog.Write("Inno Setup CodeFile: AS", dsdevices.Rows.Count.ToString(System.Globalization.CultureInfo.InvariantCulture));

      // Reads the first row of the helpdesk setup table in Application state; kbenabled is set
      // when the row's kbenabled is true and either kbagentonly is false or the user is an agent,
      // and otherwise keeps the passed value.
      var dr = ((DataTable)HttpContext.Current.Application["hdsetup"]).Rows[0];
      if ((bool)dr["kbenabled"])
      {
        if (!(bool)dr["kbagentonly"] || User.Current().IsAgent())
        {
          kbenabled = true;
        }
      }

      banner = (string)HttpContext.Current.Application["showbanner"];

      // Copies the user's viewed tickets key by key under the user's lock, giving the page its own
      // dictionary in the same order, which entries added or removed later do not affect.
      lasttickets = new OrderedDictionary();

      lock (User.Current().Lock_viewedtickets)
      {
          OrderedDictionary tmpviewedTickets = User.Current().Viewedtickets;
          object[] keys = new object[tmpviewedTickets.Keys.Count];
          tmpviewedTickets.Keys.CopyTo(keys, 0);
          for (int teller = 0; teller < tmpviewedTickets.Keys.Count; teller++)
          {
              lasttickets.Add(keys[teller], tmpviewedTickets[teller]);
          }
      }

      
      

      //report amount caching

      reportamounts = new int[8];
      // Eight scanning menu totals shared by all users, computed under the cache lock so only one
      // request fills them, and stored for five minutes. Slots 0 and 1 count assets seen within 7
      // days and within 24 hours, leaving out type 66; slots 2 to 7 are the row counts of the six
      // named queries in order. The lock object must already be in the cache.
      lock (HttpRuntime.Cache["scanningmenureports_lock"])
      {
          if (HttpRuntime.Cache["scanningmenureports"] == null)
          {
              reportamounts[0] = Int32.Parse(Database.ExecuteScalar("SELECT COUNT(tblAssets.AssetID) FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID \r\n                                                                    WHERE (tblAssets.Lastseen > DATEADD(day, -7, GETDATE())) AND (tblAssets.Assettype <> 66)", true).ToString());
              reportamounts[1] = Int32.Parse(Database.ExecuteScalar("SELECT COUNT(tblAssets.AssetID) FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID \r\n                                                            WHERE (tblAssets.Lastseen > DATEADD(hour, -24, GETDATE())) AND (tblAssets.Assettype <> 66)", true).ToString());
              string dscache;
              reportamounts[2] = Database.ExecuteObject("web50neverscannedos", out dscache, true).Rows.Count;
              reportamounts[3] = Database.ExecuteObject("web50dnserrors", out dscache, true).Rows.Count;
              reportamounts[4] = Database.ExecuteObject("web50accessdeniederrors", out dscache, true).Rows.Count;
              reportamounts[5] = Database.ExecuteObject("web50offlineorfirewalled", out dscache, true).Rows.Count;
              reportamounts[6] = Database.ExecuteObject("web50otherscanningerrors", out dscache, true).Rows.Count;
              reportamounts[7] = Database.ExecuteObject("web50nolocation", out dscache, true).Rows.Count;
              HttpRuntime.Cache.Insert("scanningmenureports", reportamounts, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
          }
          else
              reportamounts = HttpRuntime.Cache["scanningmenureports"] as int[];
      }

      hdshortcuts = Controllers.HDShortcutController.GetClonedCachedShortcuts();
      hdSettings = (DataTable)HttpContext.Current.Application["hdsetup"];
      // Helpdesk cache data is only refreshed for agents and users with EditConfiguration; for
      // everyone else hdcache keeps the caller's value.
      if (User.Current().IsAgent() || User.Current().IsInRole(GARTATRO.Enums.Permission.EditConfiguration))
      {
        hdcache = User.Current().Cache;
        // Under the user's cache lock the flags and lists are refreshed from Application state;
        // missing entries become false or empty lists instead of null.
        lock (User.Current().Cache_lock)
        {
          hdcache.BuildingIndex = ((bool?)HttpContext.Current.Application["BuildingIndex"]) ?? false;
          hdcache.ScanServers = (System.Collections.Generic.List<string[]>)(HttpContext.Current.Application["scanserverlist"] ?? new System.Collections.Generic.List<string[]>());
          hdcache.SetMailservers((System.Collections.Generic.List<string[]>)(HttpContext.Current.Application["mailservererrors"] ?? new System.Collections.Generic.List<string[]>()));
          // Each reminder's DueString is replaced in place by its translated text.
          for (int n = 0; n < hdcache.EventReminders.Count; n++)
          {
            hdcache.EventReminders[n].DueString = HelpdeskActions.TranslateEventInfo(hdcache.EventReminders[n].DueString);
          }
        }
      }




    }

    /// <summary>
    /// Builds the startup script for the license warning: a modal dialog whose Ok button stays
    /// disabled for ten seconds while a counter counts down. content and title are placed as they
    /// are into the HTML and the script text.
    /// </summary>
    private static string GetPopupScript(string content, string title)
    {
      // window.teller counts elapsed seconds: after the first tick the text reads 'after 9
      // seconds', and at 10 the buttons are enabled, the text becomes 'now' and the interval
      // stops.
      StringBuilder sb = new StringBuilder(" window.teller = 0;");
      sb.Append("window.fn = setInterval(function () {      ");
      sb.Append(" $(\"#teller\").text('after ' +(10- (++window.teller)+' seconds'));");
      sb.Append("   if (window.teller == 10) {");
      sb.Append("     $(\".ui-button\").removeClass(\"ui-state-disabled\");");
      sb.Append("    $(\".ui-button\").prop(\"disabled\",false);     ");
      sb.Append("   $(\"#teller\").text('now');    ");
      sb.Append("    clearInterval(window.fn);     ");
      sb.Append("}");
      sb.Append("}, 1000);");

      sb.Append(
        " $('body').append(\"<div id='DialogLoader2'><img src='" + General.PathPrefix() +
        "images/p2.png' style='float:left; margin-right: 5px; margin-top: 15px;' /><div style='float:left; margin-top: 10px;' id='dialog2text'>" + content +
        "<br /> Please Upgrade your license... <br /><a style='color: #0084B4;' href='http://www.vendor.example/purchase.aspx' target='_blank'>click here to upgrade</a><br /> You can close this warning <span id='teller'>after 10 seconds</span>.</div></div>\");");

      sb.Append(" window.dialogD = $(\"#DialogLoader2\").dialog({");
      sb.Append("  maxHeight: $(window).height(),");
      sb.Append(" modal: \"true\",autoOpen: true,");
      sb.Append("  width: \"auto\", closeOnEscape: false,");
      sb.Append("  title: \"" + title + "\",");
      sb.Append("  resizable: false,");
      sb.Append("   buttons: { \"Ok\": function () { $(this).dialog(\"close\"); $(\"#DialogLoader2\").remove(); }},");
      // On open the buttons are disabled and the title bar close button is hidden; with
      // closeOnEscape false, the dialog cannot be dismissed before the countdown ends.
      sb.Append("  open: function (event, ui) {");

      sb.Append("    $(\".ui-button\").addClass(\"ui-state-disabled\");");
      sb.Append("    $(\".ui-button\").prop(\"disabled\", true);");

      sb.Append("   $(\".ui-dialog-titlebar-close\").hide();");
      // IE at version 7 or below, as reported by $.browser, gets a fixed 740 pixel width and is
      // centred again in the window.
      sb.Append("      if ($.browser.msie && $.browser.version <= 7) {");
      sb.Append("          $(\"#DialogLoader2\").dialog('option', 'width', 740);");
      sb.Append("         $(\"#DialogLoader2\").dialog(\"widget\").position({");
      sb.Append("         my: 'center',");
      sb.Append("          at: 'center',");
      sb.Append("        of: $(window)");
      sb.Append("    });");
      sb.Append("}}});");
      return sb.ToString();
    }

    /// <summary>
    /// Keeps the first row seen for each value of DistinctColumn and removes the later ones from
    /// the table itself, which is also returned. Rows are collected first and removed after the
    /// scan, because removing rows while enumerating table.Rows would throw. Example: TabName
    /// values A, B, A leave A, B. DBNull is a valid Hashtable key, so rows with no value are also
    /// reduced to one.
    /// </summary>
    private static DataTable RemoveDuplicateRows(this DataTable table, string DistinctColumn)
    {
        Hashtable hTable = new Hashtable();
        System.Collections.ArrayList duplicateList = new System.Collections.ArrayList();
       
        //Add list of all the unique item value to hashtable, which stores combination of key, value pair.
        //And add duplicate item value in arraylist.
        foreach (DataRow drow in table.Rows)
        {
            if (hTable.Contains(drow[DistinctColumn]))
                duplicateList.Add(drow);
            else
                hTable.Add(drow[DistinctColumn], string.Empty);
        }

        //Removing a list of duplicate items from datatable.
        foreach (DataRow dRow in duplicateList)
            table.Rows.Remove(dRow);

        //Datatable which contains unique records will be return as output.
        return table;
    }
  }
}
