/*
 * Server-side handlers for the active scanning settings: they read form fields from the current
 * request, write scan sources, schedules, type exclusions and server timings through the Database
 * helper, and either write text or JSON to the response or return a JsReturnObject. Each handler
 * that changes scan data also stamps a column of the tsysupdate row with Config=1 with getdate():
 * AssetGroupScan for scan entries, AsServers for server settings, AssetTypeExclusions for
 * exclusions. The Load methods fill caller-supplied DataTables with the choices not yet used for a
 * server. The two estimate methods share one octet-counting routine and write "time,colour" text.
 * FormatIpSortKey turns dotted addresses into zero-padded sort keys.
 */
namespace GARTATRO.CF
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using GARTATRO;
    using GARTATRO.WS.Exclude;

    public static partial class ScanningServerActions
    {
        #region Private Methods

        /// <summary>
        /// Action to delete a scanning asset group.
        /// </summary>
        /// <param name="context">Http context reference.</param>
        private static void DeleteScanEntry(HttpContext context)
        {
            // The error response goes through the page handler, while the form values come from
            // the context passed in.
            var page = (Page)HttpContext.Current.Handler;
            var request = context;

            try
            {
                // A missing or non-numeric UniqueInfo makes int.Parse throw, which ends in the 500
                // response below.
                int ScanID = int.Parse(request.Request["UniqueInfo"]);

                // Rows are removed only when both the scan ID and the server name match, so an ID
                // sent with another server's name deletes nothing.
                Database.ExecuteNonQuery("DELETE FROM tsysAssetGroupScan WHERE AssetGroupScanID=@p1 AND Servername=@p2",
                                    Database.NewDBParameter("@p1", ScanID),
                                    Database.NewDBParameter("@p2", request.Request["Servername"]));

                // This stamp runs only if the delete did not throw.
                Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
            }
            catch (Exception)
            {
                // Callers see the failure only through status 500 and this fixed text; the
                // exception itself is not logged here.
                page.Response.StatusCode = 500;
                page.Response.Write("Error during deleting from table tsysAssetGroupScan");
            }
        }

        /// <summary>
        /// Action to update an active scanning asset group.
        /// </summary>
        /// <param name="context">Http context reference.</param>
        /// <param name="gType">Type.</param>
        /// <returns>Reference to a Js return object.</returns>
        private static JsReturnObject SaveScanConfig(HttpContext context, int gType)
        {
            JsReturnObject jsReturnObject = new JsReturnObject();
            HttpContext request = context;

            try
            {
                // gType selects the scan source: 1 is an asset group, 2 is an asset type, and any
                // other value is a report.
                int UID = int.Parse(request.Request["UniqueInformation"]);
                // These defaults stay in place for the sources not chosen, but each UPDATE below
                // writes only its own source column, so they are never stored.
                Int32 AssetGroupSelect = 0;
                Int32 AssetType = 0;
                string Report = "";

                if (gType == 1)
                {
                    AssetGroupSelect = int.Parse(request.Request["assetGroupSelect"]);
                }
                else if (gType == 2)
                {
                    AssetType = int.Parse(request.Request["assetType"]);
                }
                else
                {
                    Report = request.Request["report"];
                }

                string txtDescription = request.Request["Description"];

                // Each day checkbox becomes 1 only when the posted value is exactly "on"; an
                // absent box gives 0.
                int day1 = (request.Request["chkDay1"] == "on") ? 1 : 0;
                int day2 = (request.Request["chkDay2"] == "on") ? 1 : 0;
                int day3 = (request.Request["chkDay3"] == "on") ? 1 : 0;
                int day4 = (request.Request["chkDay4"] == "on") ? 1 : 0;
                int day5 = (request.Request["chkDay5"] == "on") ? 1 : 0;
                int day6 = (request.Request["chkDay6"] == "on") ? 1 : 0;
                int day7 = (request.Request["chkDay7"] == "on") ? 1 : 0;

                // Recurring is stored as 1 only for "on"; the null check adds nothing beyond the
                // equality test.
                int chRecurring = (request.Request["chRecurringip"] != null && request.Request["chRecurringip"] == "on") ? 1 : 0;

                // The per-day times are stored as posted strings, with no parsing or validation
                // here.
                string txtMon = request.Request["txtMon"];
                string txtTue = request.Request["txtTue"];
                string txtWed = request.Request["txtWed"];
                string txtThu = request.Request["txtThu"];
                string txtFri = request.Request["txtFri"];
                string txtSat = request.Request["txtSat"];
                string txtSun = request.Request["txtSun"];

                // A missing recurrence value is stored as an empty string in Waittime rather than
                // NULL.
                string chRecurring1 = request.Request["txtRecurr"] != null ? request.Request["txtRecurr"] : "";

                int Enabled = (request.Request["Enabled"] == "on") ? 1 : 0;
                // Minutes is 1 only when the unit selector is exactly "Minutes"; any other value,
                // or none, stores 0.
                int hourMinute = (request.Request["minhourip"] != null && request.Request["minhourip"] == "Minutes") ? 1 : 0;
                int dnsCheck = (request.Request["chDNSg"] == "on") ? 1 : 0;

                if (gType == 1)
                {
                    // All three branches write the same enable, description, DNS and schedule
                    // columns keyed by AssetGroupScanID and differ only in the source column
                    // (@p3); there is no @p6 or @p21.
                    Database.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Enabled=@p1, AssetGroupID=@p3, Description=@p4, DNS=@p5, Day1 = @p7, Day2 = @p8, Day3 = @p9, Day4 = @p10, Day5 =@p11, Day6 =@p12, Day7 = @p13, Day1time = @p14, Day2time = @p15, Day3time = @p16, Day4time = @p17, Day5time = @p18, Day6time = @p19, Day7time =@p20, Recurring = @p22, Minutes = @p23, Waittime = @p24 WHERE AssetGroupScanID=@p2",
                                        Database.NewDBParameter("@p1", Enabled),
                                        Database.NewDBParameter("@p2", UID),
                                        Database.NewDBParameter("@p3", AssetGroupSelect),
                                        Database.NewDBParameter("@p4", txtDescription),
                                        Database.NewDBParameter("@p5", dnsCheck),
                                        Database.NewDBParameter("@p7", day1),
                                        Database.NewDBParameter("@p8", day2),
                                        Database.NewDBParameter("@p9", day3),
                                        Database.NewDBParameter("@p10", day4),
                                        Database.NewDBParameter("@p11", day5),
                                        Database.NewDBParameter("@p12", day6),
                                        Database.NewDBParameter("@p13", day7),
                                        Database.NewDBParameter("@p14", txtMon),
                                        Database.NewDBParameter("@p15", txtTue),
                                        Database.NewDBParameter("@p16", txtWed),
                                        Database.NewDBParameter("@p17", txtThu),
                                        Database.NewDBParameter("@p18", txtFri),
                                        Database.NewDBParameter("@p19", txtSat),
                                        Database.NewDBParameter("@p20", txtSun),
                                        Database.NewDBParameter("@p22", chRecurring),
                                        Database.NewDBParameter("@p23", hourMinute),
                                        Database.NewDBParameter("@p24", chRecurring1));

                    // Rows[0] throws when the group ID has no row; the UPDATE has already run by
                    // then, and the catch below reports the error while the tsysupdate stamp is
                    // skipped.
                    DataRow dsGroup = Database.ExecuteDataset("Select * FROM tblAssetGroups WHERE AssetGroupID=@p1",
                                                        Database.NewDBParameter("@p1", AssetGroupSelect)).Rows[0];
                    string link = "";
                    
                    // Dynamic groups link to the dynamicGroup report and static groups to
                    // web50getassetgroups, each with the group ID and a title whose spaces become
                    // '+'.
                    if ((bool)dsGroup["Dynamic"])
                    {
                        link = "/report.aspx?det=dynamicGroup&@assetgroupid=" + dsGroup["AssetGroupID"] +
                                "&title=" + dsGroup["AssetGroup"].ToString().Replace(' ', '+');
                    }
                    else
                    {
                        link = "/report.aspx?det=web50getassetgroups&@assetgroupid=" + dsGroup["AssetGroupID"] + "&title=Assets+in+" + dsGroup["AssetGroup"].ToString().Replace(' ', '+');
                    }

                    // The returned row has three cells: the encoded group link, the encoded
                    // description and the scan ID. The link is HTML-encoded as a whole after the
                    // spaces have been replaced.
                    jsReturnObject.AddedRows.Add(new string[] { "<a class='groupLink' id='groupLink" + AssetGroupSelect + "' href='" + System.Web.HttpUtility.HtmlEncode(link) + "'>" + System.Web.HttpUtility.HtmlEncode(dsGroup["AssetGroup"].ToString()) + "</a>", System.Web.HttpUtility.HtmlEncode(txtDescription), UID.ToString() });
                }
                else if (gType == 2)
                {
                    Database.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Enabled=@p1, AssetType=@p3, Description=@p4, DNS=@p5, Day1 = @p7, Day2 = @p8, Day3 = @p9, Day4 = @p10, Day5 =@p11, Day6 =@p12, Day7 = @p13, Day1time = @p14, Day2time = @p15, Day3time = @p16, Day4time = @p17, Day5time = @p18, Day6time = @p19, Day7time =@p20, Recurring = @p22, Minutes = @p23, Waittime = @p24 WHERE AssetGroupScanID=@p2",
                                        Database.NewDBParameter("@p1", Enabled),
                                        Database.NewDBParameter("@p2", UID),
                                        Database.NewDBParameter("@p3", AssetType),
                                        Database.NewDBParameter("@p4", txtDescription),
                                        Database.NewDBParameter("@p5", dnsCheck),
                                        Database.NewDBParameter("@p7", day1),
                                        Database.NewDBParameter("@p8", day2),
                                        Database.NewDBParameter("@p9", day3),
                                        Database.NewDBParameter("@p10", day4),
                                        Database.NewDBParameter("@p11", day5),
                                        Database.NewDBParameter("@p12", day6),
                                        Database.NewDBParameter("@p13", day7),
                                        Database.NewDBParameter("@p14", txtMon),
                                        Database.NewDBParameter("@p15", txtTue),
                                        Database.NewDBParameter("@p16", txtWed),
                                        Database.NewDBParameter("@p17", txtThu),
                                        Database.NewDBParameter("@p18", txtFri),
                                        Database.NewDBParameter("@p19", txtSat),
                                        Database.NewDBParameter("@p20", txtSun),
                                        Database.NewDBParameter("@p22", chRecurring),
                                        Database.NewDBParameter("@p23", hourMinute),
                                        Database.NewDBParameter("@p24", chRecurring1));

                    // As with groups, a missing asset type makes Rows[0] throw after the update
                    // has already been written.
                    DataRow dsType = Database.ExecuteDataset("Select * FROM tsysAssetTypes WHERE AssetType=@p1",
                                                        Database.NewDBParameter("@p1", AssetType)).Rows[0];

                    // The type link carries the type number both in its id and as @devicetype, and
                    // the type name with spaces turned into '+' as its title.
                    jsReturnObject.AddedRows.Add(new string[] { "<a class='typeLink' id='typeLink" + System.Web.HttpUtility.HtmlEncode(dsType["AssetType"].ToString()) + "' href='/report.aspx?det=Web50getdevicebytype&title=All+" + System.Web.HttpUtility.HtmlEncode(dsType["AssetTypename"].ToString().Replace(' ', '+')) + "assets&@devicetype=" + System.Web.HttpUtility.HtmlEncode(dsType["AssetType"].ToString()) + "'>" + System.Web.HttpUtility.HtmlEncode(dsType["AssetTypename"].ToString()) + "</a>", System.Web.HttpUtility.HtmlEncode(txtDescription), UID.ToString() });
                }
                else
                {
                    Database.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Enabled=@p1, Report=@p3, Description=@p4, DNS=@p5, Day1 = @p7, Day2 = @p8, Day3 = @p9, Day4 = @p10, Day5 =@p11, Day6 =@p12, Day7 = @p13, Day1time = @p14, Day2time = @p15, Day3time = @p16, Day4time = @p17, Day5time = @p18, Day6time = @p19, Day7time =@p20, Recurring = @p22, Minutes = @p23, Waittime = @p24 WHERE AssetGroupScanID=@p2",
                                        Database.NewDBParameter("@p1", Enabled),
                                        Database.NewDBParameter("@p2", UID),
                                        Database.NewDBParameter("@p3", Report),
                                        Database.NewDBParameter("@p4", txtDescription),
                                        Database.NewDBParameter("@p5", dnsCheck),
                                        Database.NewDBParameter("@p7", day1),
                                        Database.NewDBParameter("@p8", day2),
                                        Database.NewDBParameter("@p9", day3),
                                        Database.NewDBParameter("@p10", day4),
                                        Database.NewDBParameter("@p11", day5),
                                        Database.NewDBParameter("@p12", day6),
                                        Database.NewDBParameter("@p13", day7),
                                        Database.NewDBParameter("@p14", txtMon),
                                        Database.NewDBParameter("@p15", txtTue),
                                        Database.NewDBParameter("@p16", txtWed),
                                        Database.NewDBParameter("@p17", txtThu),
                                        Database.NewDBParameter("@p18", txtFri),
                                        Database.NewDBParameter("@p19", txtSat),
                                        Database.NewDBParameter("@p20", txtSun),
                                        Database.NewDBParameter("@p22", chRecurring),
                                        Database.NewDBParameter("@p23", hourMinute),
                                        Database.NewDBParameter("@p24", chRecurring1));

                    // The report is looked up by its reportquery value, the same string that was
                    // saved in the Report column.
                    DataRow dsReport = Database.ExecuteDataset("Select * FROM tsysreports WHERE reportquery=@p1",
                                                        Database.NewDBParameter("@p1", Report)).Rows[0];

                    // Report rows have five cells rather than three: link, description, scan ID,
                    // an empty cell and the Enabled flag as "1" or "0".
                    jsReturnObject.AddedRows.Add(new string[] { "<a class='reportLink' id='reportLink" + System.Web.HttpUtility.HtmlEncode(dsReport["Reportquery"]) + "' href='/report.aspx?det=" + System.Web.HttpUtility.HtmlEncode(dsReport["Reportquery"]) + "&title=" + System.Web.HttpUtility.HtmlEncode(dsReport["ReportTitle"].ToString().Replace(' ', '+')) + "'>" + System.Web.HttpUtility.HtmlEncode(dsReport["ReportTitle"]) + "</a>", System.Web.HttpUtility.HtmlEncode(txtDescription), UID.ToString(), "", Enabled.ToString() });
                }

                // Reached only when the update and the lookup both succeeded.
                Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
            }
            catch (Exception e)
            {
                // The type test is exact, so CustomException itself is not written to the log file
                // but its subclasses and every other exception are.
                if (e.GetType() != typeof(GARTATRO.Exceptions.CustomException))
                    ErrorLogging.LogToFile(e, "");

                // On failure the result carries the error flag, the message and one cell holding
                // the posted originalvalue, instead of the new row.
                jsReturnObject.Error = true;
                jsReturnObject.Emsg = e.Message;
                jsReturnObject.AddedRows.Add(new string[1] {request.Request["originalvalue"]});
            }

            // This method does not write to the response; its caller handles the returned object.
            return jsReturnObject;
        }

        /// <summary>
        /// Action to perform a scan now.
        /// </summary>
        private static void RequestScanNow()
        {
            // The server name comes straight from the request and is matched exactly against
            // Servername.
            var page = (Page)HttpContext.Current.Handler;
            HttpContext request = HttpContext.Current;
            string serverName = request.Request["servername"];

            // This only sets the AssetGroupsScannow flag on the server row; nothing in this method
            // starts a scan.
            Database.ExecuteNonQuery("UPDATE tsysASServers SET AssetGroupsScannow=1 WHERE Servername=@p1",
                                Database.NewDBParameter("@p1", serverName));

            Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");

            // Clearing first discards anything already buffered, so the response body is just the
            // confirmation text.
            page.Response.Clear();
            page.Response.Write("Asset collections will be scanned.");
        }

        /// <summary>
        /// Action to handle asset type exclusion.
        /// </summary>
        private static void AddExcludedTypes()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext request = HttpContext.Current;
            JsReturnObject jsReturnObject = new JsReturnObject();

            // The list is comma-separated; a null excludedTypes field makes Split throw, since
            // nothing here catches it.
            string arr = request.Request["excludedTypes"];
            string[] Arr = arr.Split(',');

            string assetTypeFileName;
            string excludedTypesName;
            string servername = request.Request["Servername"];

            // Only the exact string "true" turns on global mode.
            bool isGlobal = request.Request["isGlobal"] == "true";

            // Each type ID is handled on its own: insert the exclusion rows, stamp the time, then
            // look up the type to build its display row.
            for (var y = 0; y < Arr.Length; y++)
            {
                // Empty entries are skipped, for example "3,5," splits into "3", "5" and "", and
                // the last is ignored.
                if (Arr[y].Equals(""))
                {
                    continue;
                }
                // In global mode the posted Servername is ignored and one exclusion row is
                // inserted for every server in tsysASServers.
                if (isGlobal)
                {
                    DataTable dtable = Database.ExecuteDataset("SELECT ServerName FROM tsysASServers");

                    foreach (DataRow dr in dtable.Rows)
                    {
                        // Each insert pairs the same type ID with one server, so three servers
                        // give three rows for each type.
                        Database.ExecuteNonQuery("insert into tsysAssetTypeExclude(AssetType, ServerName) VALUES(@assettype,@ScanServer)",
                                            Database.NewDBParameter("@assettype", Arr[y]),
                                            Database.NewDBParameter("@ScanServer", dr["ServerName"]));
                    }
                }
                else
                {
                    Database.ExecuteNonQuery("insert into tsysAssetTypeExclude(AssetType, ServerName) VALUES(@assettype,@ScanServer)",
                                        Database.NewDBParameter("@assettype", Arr[y]),
                                        Database.NewDBParameter("@ScanServer", servername));
                }

                // The stamp is written once per non-empty type, so a list of two types updates it
                // twice.
                Database.ExecuteNonQuery("UPDATE tsysupdate SET AssetTypeExclusions=getdate() WHERE Config=1");

                // An ID with no tsysAssetTypes row still has its exclusion rows inserted but adds
                // no display row.
                DataTable excludedTypes = Database.ExecuteDataset("select AssetTypename, AssetTypeIcon16 from tsysAssetTypes where AssetType = @assettype",
                                                            Database.NewDBParameter("@assettype", Arr[y]));

                foreach (DataRow dr in excludedTypes.Rows)
                {
                    // The icon file name is URL-encoded and the type name HTML-encoded before both
                    // are put into markup.
                    assetTypeFileName = "/images/" + System.Web.HttpUtility.UrlEncode(dr["AssetTypeIcon16"].ToString());
                    excludedTypesName = System.Web.HttpUtility.HtmlEncode(dr["AssetTypename"].ToString());

                    jsReturnObject.AddedRows.Add(new string[] { "<img src='" + assetTypeFileName + "' width='16' height='16' >" , excludedTypesName});
                }
            }

            // The JSON holds one [icon, name] pair for each type that was found.
            page.Response.Write(jsReturnObject.GetJson());
        }

        /// <summary>
        /// Action to handle scanning include assets.
        /// </summary>
        private static void RemoveExcludedType()
        {
            HttpContext request = HttpContext.Current;
            // The type arrives as its display name and is resolved to its numeric type before the
            // delete.
            string assetTypeName = request.Request["Type"];
            string serverName = request.Request["ServerName"];

            // ToString is called on the scalar result directly, so a name with no matching type
            // throws here before anything is deleted.
            string assetType = Database.ExecuteScalar("select AssetType from tsysAssetTypes where AssetTypename = @assettypename",
                                                Database.NewDBParameter("@assettypename", assetTypeName)).ToString();

            // Only the row for the given server is removed, even when the exclusion was added in
            // global mode for every server.
            Database.ExecuteNonQuery("delete from tsysAssetTypeExclude where AssetType = @assettype AND ServerName = @ServerName",
                                Database.NewDBParameter("@assettype", assetType),
                                Database.NewDBParameter("@ServerName", serverName));

            Database.ExecuteNonQuery("UPDATE tsysupdate SET AssetTypeExclusions=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Populate dataset with include type data.
        /// </summary>
        /// <param name="includeTypes">Reference to a dataset.</param>
        private static void LoadAvailableAssetTypes(ref DataTable includeTypes)
        {
            // Servername is read from the current request rather than passed in by the caller.
            HttpContext request = HttpContext.Current;
            string servername = request.Request["Servername"];

            // The caller's table is replaced, not appended to: it receives every type not excluded
            // for this server, sorted by name.
            includeTypes = Database.ExecuteDataset("SELECT a.AssetType, AssetTypename, AssetTypeIcon16 FROM tsysAssetTypes a where a.AssetType not in (select b.AssetType from tsysAssetTypeExclude b WHERE b.servername = @servername) order by AssetTypename",
                                            Database.NewDBParameter("@servername", servername));
        }

        /// <summary>
        /// Populate dataset with type data.
        /// </summary>
        /// <param name="includeTypes">Reference to the first dataset.</param>
        /// <param name="includeGroups">Reference to the second dataset.</param>
        /// <param name="includeReports">Reference to the third dataset.</param>
        private static void LoadAvailableScanSources(ref DataTable includeTypes, ref DataTable includeGroups, ref DataTable includeReports)
        {
            // All three tables are replaced with the sources that have no scan entry yet for this
            // server.
            string servername = HttpContext.Current.Request["Servername"];

            // The IS NOT NULL filter is needed because, in SQL, NOT IN against a subquery that
            // returns any NULL matches no rows, which would empty the list.
            includeGroups = Database.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE AssetGroupID NOT IN (SELECT AssetGroupID FROM tsysAssetGroupScan WHERE servername = @servername AND AssetGroupID IS NOT NULL) ORDER BY AssetGroup",
                                              Database.NewDBParameter("@servername", servername));

            // Entries for groups or reports leave AssetType NULL, so the same NULL filter keeps
            // this list from going empty.
            includeTypes = Database.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes WHERE AssetType NOT IN (SELECT AssetType FROM tsysAssetGroupScan WHERE servername = @servername AND AssetType IS NOT NULL) ORDER BY AssetTypename",
                                                Database.NewDBParameter("@servername", servername));

            // The report list depends on the database engine; the Application value must be a
            // boolean or the cast throws.
            if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
            {
                // On SQL Server a report qualifies only if its Reportquery names a view that has a
                // column whose name contains AssetID; COLLATE DATABASE_DEFAULT on both sides
                // prevents a collation conflict error in the join.
                includeReports = Database.ExecuteDataset("SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports r \r\n" +
                                                    "JOIN sysobjects v ON v.name COLLATE DATABASE_DEFAULT = r.Reportquery COLLATE DATABASE_DEFAULT\r\n" +
                                                    "JOIN syscolumns c ON c.id = v.id \r\n" +
                                                    "WHERE c.name LIKE '%AssetID%' AND v.type='v' \r\n" +
                                                    "AND r.Reportquery NOT IN (SELECT report FROM tsysAssetGroupScan WHERE servername = @servername AND report IS NOT NULL)\r\n" +
                                                    "ORDER BY r.Reporttitle", 
                                                    Database.NewDBParameter("@servername", servername));
            }
            else
            {
                // Elsewhere the check reads the stored query text in tsysDBobjects and requires it
                // to contain AssetID.
                includeReports = Database.ExecuteDataset("SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports AS r \r\n" +
                                                    "INNER JOIN tsysDBobjects AS o ON r.Reportquery = o.DBobjName \r\n" +
                                                    "WHERE o.Query LIKE '%AssetID%'\r\n" +
                                                    "AND r.Reportquery NOT IN (SELECT report FROM tsysAssetGroupScan WHERE servername = @servername AND report IS NOT NULL)\r\n" +
                                                    "ORDER BY r.Reporttitle",
                                                    Database.NewDBParameter("@servername", servername));
            }
        }

        /// <summary>
        /// Handles the request for disabling/enabling the active scanning list of asset types.
        /// </summary>
        private static void SetScanEnabled()
        {
            HttpContext request = HttpContext.Current;
            String strServer = request.Request["servername"];

            // Enabled is set to true when no "disable" field is posted and to false when it is
            // posted with any value, including an empty one.
            bool checker = request.Request["disable"] == null;

            // Every scan entry of the server is switched at once, whatever its source type.
            Database.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Enabled=@disabled WHERE Servername=@servername", Database.NewDBParameter("@disabled", checker), Database.NewDBParameter("@servername", strServer));
            Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Handles the request for changing an active scanning time setting of a server.
        /// </summary>
        private static void UpdateActiveScanningSetting()
        {
            HttpContext request = HttpContext.Current;
            string changedID = request.Request["changed"];
            string newValue = request.Request["value"];
            string strServer = request.Request["servername"];

            // fieldName holds a whole SET clause and fieldValue the label used in the audit text.
            string fieldName = "";
            string fieldValue = "";

            // Only these three keys map to columns, so only fixed literals are put into the SQL
            // text while the new value stays in the @value parameter.
            switch (changedID)
            {
                case "minTime":
                    fieldName = "ActiveScanningMinRescanTime=@value";
                    fieldValue = "Min. time between scan (per asset)";
                    break;
                case "maxTime":
                    fieldName = "ActiveScanningMaxRescanTime=@value";
                    fieldValue = "Max. time between scan (per asset)";
                    break;
                case "interval":
                    fieldName = "ActiveScanningInterval=@value";
                    fieldValue = "Check interval";
                    break;
            }

            // The value is passed as a string, so its conversion to the column type is left to the
            // database.
            Database.ExecuteNonQuery("UPDATE tsysASServers SET " + fieldName + " WHERE Servername=@servername", Database.NewDBParameter("@value", newValue), Database.NewDBParameter("@servername", strServer));
            Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");

            // The audit entry records which setting changed but not its old or new value.
            AuditLog.nk((int)GARTATRO.LogClass.LogType.logCFConfigChangeEvent, "Altered '" + fieldValue + "'. (Active scanning)", User.Current());
        }

        /// <summary>
        /// Handles the operation of generating an estimated time for scanning.
        /// </summary>
        private static void WriteScanTimeEstimate()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext request = HttpContext.Current;

            // The range comes from the request, but the timeout is read from the stored scan
            // range, so this method estimates only ranges that already exist.
            string strIpStart = request.Request["ipstart"];
            string strIpEnd = request.Request["ipend"];
            string strServer = request.Request["servername"];

            long ipCount = 0;
            int ipThreads = 0;

            // Rows[0] is outside the try block, so a range with no stored row throws here.
            string timeout = Database.ExecuteDataset("Select PingTimeout from TsysIPScanRanges Where Servername=@p1 AND Ipstart=@p2 AND Ipend=@p3",
                                                Database.NewDBParameter("@p1", strServer),
                                                Database.NewDBParameter("p2", strIpStart),
                                                Database.NewDBParameter("@p3", strIpEnd)).Rows[0]["PingTimeout"].ToString();

            try
            {
                string[] ipStart = strIpStart.Split('.');
                string[] ipEnd = strIpEnd.Split('.');
                long a, b, c, d;

                // When the first octets differ, 255*255*255 is added once for each value from
                // start to end inclusive, for example 10 to 11 adds it twice.
                if (ipStart[0] != ipEnd[0])
                {
                    int start = int.Parse(ipStart[0]);
                    int end = int.Parse(ipEnd[0]);

                    for (a = start; a <= end; a++)
                    {
                        ipCount = ipCount + (255 * 255 * 255);
                    } 
                }

                // The same pattern applies with 255*255 per value of the second octet.
                if (ipStart[1] != ipEnd[1])
                {
                    int start = int.Parse(ipStart[1]);
                    int end = int.Parse(ipEnd[1]);

                    for (b = start; b <= end; b++)
                    {
                        ipCount = ipCount + (255 * 255);
                    }
                }

                if (ipStart[2] != ipEnd[2])
                {
                    int start = int.Parse(ipStart[2]);
                    int end = int.Parse(ipEnd[2]);

                    for (c = start; c <= end; c++)
                    {
                        ipCount = ipCount + 255;
                    }
                }

                // The loop runs only when start is not above end; in the example above 250 to 5
                // adds nothing, so the total stays 510.
                if (ipStart[3] != ipEnd[3])
                {
                    int start = int.Parse(ipStart[3]);
                    int end = int.Parse(ipEnd[3]);

                    for (d = start; d <= end; d++)
                    {
                        ipCount++;
                    }
                }
            }
            catch { }

            const string query = "SELECT IPscanThreads from tsysASServers WHERE servername = @servername";

            DataTable dt = Database.ExecuteDataset(query, Database.NewDBParameter("@servername", strServer));

            // If several rows match, the last row's thread count is used.
            foreach (DataRow dataRow in dt.Rows)
            {
                ipThreads = int.Parse(dataRow["IPscanThreads"].ToString());
            }

            // Example: 50 addresses, timeout 100 and 10 threads give 50*100/10 = 500, shown as 0
            // days 0 hours 8 minutes 20 second(s); the division is integer, so fractions are
            // dropped.
            var timeInSeconds = ipCount * int.Parse(timeout) / ipThreads;
            var color = "#000";

            // Totals over 14400 seconds, that is four hours, are coloured red.
            if (timeInSeconds > 14400) color = "#FF0000";

            var t = TimeSpan.FromSeconds((double) timeInSeconds);
            var totalTime = string.Format("{0} days {1} hours {2} minutes {3} second(s)", t.Days, t.Hours, t.Minutes, t.Seconds);
            // The response is plain text "duration,colour" that the caller splits on the comma.
            page.Response.Write(totalTime + "," + color);
        }

        /// <summary>
        /// Handles the operation of generating an estimated time for scanning.
        /// </summary>
        private static void WriteScanEstimateWithRange()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext request = HttpContext.Current;

            string strIpStart = request.Request["ipstart"];
            string strIpEnd = request.Request["ipend"];
            // Unlike WriteScanTimeEstimate, the timeout is taken from the request, so this works
            // for a range that has not been saved yet.
            string strTimeout = request.Request["timeout"];
            string strServer = request.Request["servername"];
            string timeout = strTimeout;

            int ipThreads = 0;
            long ipCount = 0;

            try
            {
                // The octets are counted exactly as in WriteScanTimeEstimate; see the worked
                // example there.
                string[] ipStart = strIpStart.Split('.');
                string[] ipEnd = strIpEnd.Split('.');
                long a, b, c, d;

                if (ipStart[0] != ipEnd[0])
                {
                    int start = int.Parse(ipStart[0]);
                    int end = int.Parse(ipEnd[0]);

                    for (a = start; a <= end; a++)
                    {
                        ipCount = ipCount + (255 * 255 * 255);
                    }
                }

                if (ipStart[1] != ipEnd[1])
                {
                    int start = int.Parse(ipStart[1]);
                    int end = int.Parse(ipEnd[1]);

                    for (b = start; b <= end; b++)
                    {
                        ipCount = ipCount + (255 * 255);
                    }
                }

                if (ipStart[2] != ipEnd[2])
                {
                    int start = int.Parse(ipStart[2]);
                    int end = int.Parse(ipEnd[2]);

                    for (c = start; c <= end; c++)
                    {
                        ipCount = ipCount + 255;
                    }
                }

                if (ipStart[3] != ipEnd[3])
                {
                    int start = int.Parse(ipStart[3]);
                    int end = int.Parse(ipEnd[3]);

                    for (d = start; d <= end; d++)
                    {
                        ipCount++;
                    }
                }
            }
            catch { }

            const string query = "SELECT IPscanThreads from tsysASServers WHERE servername = @servername";

            DataTable dt = Database.ExecuteDataset(query, Database.NewDBParameter("@servername", strServer));

            foreach (DataRow dataRow in dt.Rows)
            {
                ipThreads = int.Parse(dataRow["IPscanThreads"].ToString());
            }

            // A non-numeric timeout makes int.Parse throw here, outside the try block.
            var timeInSeconds = ipCount * int.Parse(timeout) / ipThreads;
            var color = "#000";

            if (timeInSeconds > 14400) color = "#FF0000";

            var t = TimeSpan.FromSeconds((double) timeInSeconds);
            var totalTime = string.Format("{0} days {1} hours {2} minutes {3} second(s)", t.Days, t.Hours, t.Minutes, t.Seconds);
            // The third field echoes the requested range as "start-end", HTML-encoded, so the
            // caller can tell which range the estimate belongs to.
            page.Response.Write(totalTime + "," + color + "," + HttpUtility.HtmlEncode(request.Request["ipstart"] + "-" + request.Request["ipend"]));
        }

        internal static object FormatIpSortKey(string value)
        {
            object result = DBNull.Value;

            if (value != "")
            {
                try
                {
                    int i;
                    // This splits on the '.' character.
                    string[] parts = value.Split(Convert.ToChar(".").ToString().ToCharArray());

                    result = parts[0];

                    for (i = 1; i <= 3; i++)
                    {
                        switch (parts[i].Length)
                        {
                            case 1:
                                result += "00" + parts[i];
                                break;
                            case 2:
                                result += "0" + parts[i];
                                break;
                            case 3:
                                result += parts[i];
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    // Fewer than four parts make parts[i] throw, and the whole key falls back to
                    // DBNull.
                    result = DBNull.Value;
                }
            }

            return result.ToString();
        }

        #endregion
    }
}
