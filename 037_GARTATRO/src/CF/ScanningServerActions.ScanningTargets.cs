/*
 * Handles the web requests behind the scanning-target and scanning-exclusion screens, reading
 * every input from HttpContext.Current.Request rather than from parameters. Each entry point
 * branches on a request field (typeexclusion, ScanningTarget, TargetName or type). It then either
 * runs parameterized SQL through Database or passes the context to a helper for that target kind.
 * After changing a table, the code stamps the matching tsysupdate column with the current time,
 * always after the data change. Changes are recorded with AuditLog, and the add and edit paths
 * return their result to the client as JSON from a JsReturnObject.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;

namespace GARTATRO.CF
{
    /// <summary>
    /// Part of the LS.CF Namespace
    /// </summary>
    public static partial class ScanningServerActions
    {
        /// <summary>
        /// Deletes Exclusion table entries
        /// based on XML request
        /// </summary>
        private static void DeleteScanningExclusion()
        {
            // Every input comes from the current request; ScanServer and the Type field together
            // pick the rows to remove.
            HttpContext C = HttpContext.Current;
            // Set only when a branch matches, so an unrecognised typeexclusion value deletes
            // nothing and writes no audit entry.
            bool ScanningEventHappened = false;
            // Request values arrive already URL-decoded once, and UrlDecode decodes again, so for
            // example a '+' in the submitted name ends up as a space.
            var ScanServer = HttpUtility.UrlDecode(C.Request["Servername"]);

            // typeexclusion is compared with exact, case-sensitive strings. Each branch deletes
            // its rows and then stamps the tsysupdate column for that exclusion kind.
            if (C.Request["typeexclusion"] == "Windows Computer")
            {
                // For a computer exclusion, Type carries the asset name, matched against AssetName
                // together with the scan server.
                string type = C.Request["Type"];
                Database.ExecuteNonQuery(
                    "DELETE FROM TsysDonotscan WHERE AssetName=@p1 AND Servername=@Servername",
                    Database.NewDBParameter("@p1", type), Database.NewDBParameter("@Servername", ScanServer));
                // The stamp is written after the delete and only on the Config=1 row.
                Database.ExecuteNonQuery("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");
                ScanningEventHappened = true;
            }
            else if (C.Request["typeexclusion"] == "Domain")
            {
                // Here Type holds the domain name, again scoped to the scan server.
                string type = C.Request["Type"];
                Database.ExecuteNonQuery(
                    "DELETE FROM tsysDomainExclude WHERE DomainName = @p1 and ServerName = @p2",
                    Database.NewDBParameter("@p1", type), Database.NewDBParameter("@p2", ScanServer));
                Database.ExecuteNonQuery("UPDATE tsysupdate SET DomainExclusions=getdate() WHERE Config=1");
                ScanningEventHappened = true;
            }
            else if (C.Request["typeexclusion"] == "Assettype")
            {
                // Type carries the asset type's display name. tsysAssetTypeExclude is keyed by the
                // AssetType value, so that value is first looked up by AssetTypename and converted
                // to a string before binding.
                string type = C.Request["Type"];
                string assettype =
                    Database.ExecuteScalar(
                        "select AssetType from tsysAssetTypes where AssetTypename = @assettypename",
                        Database.NewDBParameter("@assettypename", type)).ToString();
                // Deleting by key and server leaves the same asset type excluded on other scan
                // servers.
                Database.ExecuteNonQuery(
                    "delete from tsysAssetTypeExclude where AssetType = @assettype AND ServerName = @ServerName",
                    Database.NewDBParameter("@assettype", assettype), Database.NewDBParameter("@ServerName", ScanServer));
                Database.ExecuteNonQuery("UPDATE tsysupdate SET AssetTypeExclusions=getdate() WHERE Config=1");
                ScanningEventHappened = true;
            }
            else if (C.Request["typeexclusion"] == "IP Address")
            {
                // Type holds the IP address; note the parameters here are server first, then
                // address.
                string ip = C.Request["Type"];
                Database.ExecuteNonQuery("DELETE FROM tsysIPExclude WHERE Servername=@p1 AND IPaddress=@p2",
                                   Database.NewDBParameter("@p1", ScanServer), Database.NewDBParameter("@p2", ip));
                // This UPDATE has no WHERE clause, so IpExcluxions is set on every tsysupdate row.
                Database.ExecuteNonQuery("UPDATE TsysUpdate SET IpExcluxions = GETDATE()");
                ScanningEventHappened = true;
            }
            else if (C.Request["typeexclusion"] == "Eventsource - Eventid")
            {
                // Event-ignore entries are keyed by IgnoreID, read from the eventid field rather
                // than Type, and the delete is not limited to the scan server.
                string ip = C.Request["eventid"];
                Database.ExecuteNonQuery("DELETE FROM tsyseventignore WHERE IgnoreID=@p2",
                                   Database.NewDBParameter("@p2", ip));
                Database.ExecuteNonQuery("UPDATE TsysUpdate SET EventsIgnore = GETDATE()");
                ScanningEventHappened = true;
            }
            if (ScanningEventHappened)
            {
                // One audit entry per request, with the raw typeexclusion text embedded in the
                // message.
                AuditLog.Log(3, "Deleted exclusion of type '" + C.Request["typeexclusion"] + "'. (Scanning exclusions)", User.Current());
            }
        }

        /// <summary>
        /// Adds scanning target to the database
        /// </summary>
        internal static void HandleScanningTargetRequest()
        {
            // The current handler must be a Page; the cast throws InvalidCastException otherwise,
            // before any database work runs.
            var g = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            var C = System.Web.HttpContext.Current;
            // Default result object. It is what gets written if ScanningTarget matches no case, or
            // if a helper throws before its result is assigned.
            GARTATRO.WS.Exclude.JsReturnObject J = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                // ScanningTarget codes 1 to 11 select the target kind. The same numbering is used
                // by UpdateScanningTarget and by the type field in LoadTargetEditData.
                switch (C.Request["ScanningTarget"])
                {
                    case "1":
                        {
                            J = AddActiveDirectoryDomain(C);
                            break;
                        }

                    case "2":
                        {
                            J = AddWorkgroup(C);
                            break;
                        }

                    case "3":
                        {
                            J = AddScanRange(C);
                            break;
                        }

                    case "4":
                        // Asset Group
                        {
                            // Codes 4, 5 and 6 share AddScanTarget, passing 1, 2 or 3 to select
                            // asset group, asset type or report.
                            J = AddScanTarget(C, 1);
                            break;
                        }

                    case "5":
                        // Asset Type
                        {
                            J = AddScanTarget(C, 2);
                            break;
                        }

                    case "6":
                        // Reports
                        {
                            J = AddScanTarget(C, 3);
                            break;
                        }

                    case "7":
                        {
                            // Codes 7 and 8 share AddAdsiScanTarget, passing 1 or 2 to pick the
                            // variant.
                            J = AddAdsiScanTarget(C, 1);
                            break;
                        }

                    case "8":
                        {
                            J = AddAdsiScanTarget(C, 2);
                            break;
                        }

                    case "9":
                        {
                            J = AddUserPathScanTarget(C);
                            break;
                        }

                    case "10":
                        {
                            // Codes 10 and 11 likewise share AddEventlogScanTarget with variant 1
                            // or 2.
                            J = AddEventlogScanTarget(C, 1);
                            break;
                        }

                    case "11":
                        {
                            J = AddEventlogScanTarget(C, 2);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Unexpected error..
                if (ex.GetType() != typeof(Exceptions.CustomException))
                {
                    // Only exceptions whose exact runtime type is not CustomException go to the
                    // error log file. A subclass of CustomException is still logged, because
                    // GetType is compared for equality rather than tested with is.
                    ErrorLogging.LogToFile(ex, "");
                }
                // J is only reassigned when a helper returns, so on failure this is the default
                // object created above, now flagged as an error and carrying the exception
                // message.
                J.Error = true;
                J.Emsg = ex.Message;
                // The submitted originalvalue is returned HTML-encoded as a one-element row in
                // AddedRows.
                J.AddedRows.Add(new string[] {System.Web.HttpUtility.HtmlEncode(C.Request["originalvalue"])});
            }

            // Success and failure both end here, with the JSON written straight to the page's
            // response.
            g.Response.Write(J.GetJson());
        }

        /// <summary>
        /// Deletes a scanning target from the database.
        /// Determines what target to delete based on "TargetName" 
        /// passed in XML request
        /// </summary>
        private static void DeleteScanningTarget()
        {
            HttpContext C = HttpContext.Current;
            // TargetName is the display label of the target kind. Trim tolerates surrounding
            // whitespace, but throws NullReferenceException if the field is absent.
            string targetName = C.Request["TargetName"].Trim();

            // Labels are matched exactly and case-sensitively, and an unknown label deletes
            // nothing and logs nothing. Which row to delete is left to each helper, which reads it
            // from the context it is given.
            switch (targetName)
            {
                case "Active Directory Domain":
                    DeleteAdObjects(C);
                    // Each audit entry is written after its helper returns, so a helper that
                    // throws leaves no log entry.
                    AuditLog.Log(3, "Deleted scanning target of type '" + targetName + "'. (Scanning targets)", User.Current());
                    break;
                case "Workgroup":
                    DeleteWorkgroup(C);
                    AuditLog.Log(3, "Deleted scanning target of type '" + targetName + "'. (Scanning targets)", User.Current());
                    break;
                case "IP Range":
                    DeleteScanRange(C);
                    AuditLog.Log(3, "Deleted scanning target of type '" + targetName + "'. (Scanning targets)", User.Current());
                    break;
                // All four asset-based labels go to the same DeleteScanEntry helper.
                case "Asset Group":
                case "Asset Type":
                case "Asset Report":
                case "Report":
                    DeleteScanEntry(C);
                    AuditLog.Log(3, "Deleted scanning target of type '" + targetName + "'. (Scanning targets)", User.Current());
                    break;
                // Windows computers and computer paths share one helper, matching how both codes
                // read tsysAdsischedule in LoadTargetEditData.
                case "Windows Computer":
                case "Active Directory Computer Path":
                    DeleteAdsiScanSchedule(C);
                    AuditLog.Log(3, "Deleted scanning target of type '" + targetName + "'. (Scanning targets)", User.Current());
                    break;
                case "Active Directory User Path":
                    DeleteUserSchedule(C);
                    AuditLog.Log(3, "Deleted scanning target of type '" + targetName + "'. (Scanning targets)", User.Current());
                    break;
                // Both eventlog-only labels share one helper, as both update tsyslogschedule in
                // SetScanningTargetEnabled.
                case "Windows Computer (Eventlog only)":
                case "Active Directory Path (Eventlog only)":
                    DeleteEventlogScanSchedule(C);
                    AuditLog.Log(3, "Deleted scanning target of type '" + targetName + "'. (Scanning targets)", User.Current());
                    break;
            }
        }

        /// <summary>
        /// Returns all necessary data for the "Edit scanning target" module in Options 
        /// based on the selected row.
        /// </summary>
        private static void LoadTargetEditData(
            ref DataTable asdomains,
            ref DataTable asassettypes,
            ref DataTable asreports,
            ref DataRow aswks,
            ref DataTable asous,
            ref DataTable assites
            )
        {
            // Fills the ref arguments for the edit form. The three lookup lists are always loaded.
            // aswks, asous and assites are set only by the type branch that uses them, and
            // otherwise keep the caller's values.
            HttpContext C = HttpContext.Current;
            string server = C.Request["servername"];

            // As the queries show, asassettypes receives the asset-group list and asdomains the
            // asset-type list.
            asassettypes = Database.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups");
            asdomains = Database.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes");

            // Application["IsSqlServer"] must be set, since unboxing null to bool throws. On SQL
            // Server the report list comes from the sysobjects/syscolumns catalog; otherwise it
            // comes from tsysDBobjects.
            if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"]) 
            {
                // Keeps only reports whose query names a view (type 'v') with a column whose name
                // contains AssetID. COLLATE DATABASE_DEFAULT on both sides of the join keeps
                // differing collations from failing the comparison.
                asreports = Database.ExecuteDataset(
                    @"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports r 
                                                JOIN sysobjects v ON v.name COLLATE DATABASE_DEFAULT = r.Reportquery COLLATE DATABASE_DEFAULT
                                                JOIN syscolumns c ON c.id = v.id 
                                                WHERE c.name LIKE '%AssetID%' AND v.type='v' 
                                                ORDER BY r.Reporttitle",
                    Database.NewDBParameter("@servername", server));
            } 
            else {
                // Here a report qualifies when the stored definition text of its query object
                // contains AssetID anywhere.
                asreports = Database.ExecuteDataset(@"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports AS r 
                                            INNER JOIN tsysDBobjects AS o ON r.Reportquery = o.DBobjName 
                                            WHERE o.Query LIKE '%AssetID%'
                                            ORDER BY r.Reporttitle",
                        Database.NewDBParameter("@servername", server));
            }
               

            // type uses the same 1 to 11 codes as ScanningTarget, and ToString on a missing value
            // throws. Each known code reads its target row with Rows[0], which throws
            // IndexOutOfRangeException when no row matches.
            switch (C.Request["type"].ToString())
            {
                case "1":
                    // A domain's UniqueInfo is "domainname|||netbiosname". For example,
                    // "corp.local|||CORP" gives domain "corp.local" and netbios "CORP". Without
                    // the separator, index 1 throws.
                    string[] arrayDomainDom = C.Request["UniqueInfo"].Split(new string[] {"|||"}, StringSplitOptions.None);
                    string domain = arrayDomainDom[0];
                    string[] arraysplitDom = C.Request["UniqueInfo"].Split(new string[] {"|||"}, StringSplitOptions.None);
                    string netbios = arraysplitDom[1];
                    // The domain row is found by server and the DNS-style half of UniqueInfo only.
                    aswks =
                        Database.ExecuteDataset("SELECT * FROM tsysASDomains WHERE Servername=@p1 AND Domainname=@p2",
                                          Database.NewDBParameter("@p1", server),
                                          Database.NewDBParameter("@p2", C.Request["UniqueInfo"].Split(new string[] {"|||"}, StringSplitOptions.None)[0])).Rows[0]
                            ;
                    // The OU filter matches the domain's whole dc suffix. For "corp.example.com"
                    // the pattern is "%,dc=corp,dc=example,dc=com".
                    asous =
                        Database.ExecuteDataset(
                            "SELECT * FROM tsysASOU WHERE OU like @p1 AND Servername=@p2",
                            Database.NewDBParameter(
                                "@p1",
                                "%,dc=" + string.Join(",dc=", domain.Split('.'))), Database.NewDBParameter("@p2", server));
                    // Sites are matched on the NetBIOS half of UniqueInfo.
                    assites =
                        Database.ExecuteDataset("SELECT * FROM tsysASSites WHERE NetbiosName=@p1 AND Servername=@p2",
                                          Database.NewDBParameter("@p1", netbios),
                                          Database.NewDBParameter("@p2", server));
                    break;
                case "2":
                    // For a workgroup, UniqueInfo is the workgroup name itself.
                    aswks =
                        Database.ExecuteDataset("SELECT * FROM tsysASWorkgroups WHERE Servername=@p1 AND Workgroup=@p2",
                                          Database.NewDBParameter("@p1", server),
                                          Database.NewDBParameter("@p2", C.Request["UniqueInfo"])).Rows[0];
                    break;
                case "3":
                    // scanranges
                    aswks =
                        Database.ExecuteDataset(
                            "SELECT * FROM tsysIPScanRanges WHERE Servername=@p1 AND Ipstart=@p2 AND Ipend=@p3",
                            Database.NewDBParameter("@p1", server),
                            Database.NewDBParameter("@p2", C.Request["UniqueInfo"].Split('-')[0]),
                            Database.NewDBParameter("@p3", C.Request["UniqueInfo"].Split('-')[1])).Rows[0];
                    break;
                case "4":
                    // Asset Group
                    aswks =
                        Database.ExecuteDataset(
                            "SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID=@p1 AND Servername=@p2 ",
                            Database.NewDBParameter("@p1", C.Request["UniqueInfo"]),
                            Database.NewDBParameter("@p2", C.Request["Servername"])).Rows[0];
                    break;
                case "5":
                    // Asset Type
                    aswks =
                        Database.ExecuteDataset(
                            "SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID=@p1 AND Servername=@p2 ",
                            Database.NewDBParameter("@p1", C.Request["UniqueInfo"]),
                            Database.NewDBParameter("@p2", C.Request["Servername"])).Rows[0];
                    break;
                case "6":
                    // Report
                    aswks =
                        Database.ExecuteDataset("SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID=@p1 AND Servername=@p2",
                                          Database.NewDBParameter("@p1", C.Request["UniqueInfo"]),
                                          Database.NewDBParameter("@p2", C.Request["Servername"])).Rows[0];
                    break;
                case "7":
                    // Windows Computer
                    aswks =
                        Database.ExecuteDataset(
                            "SELECT * FROM tsysAdsischedule WHERE Servername = @p1 AND ScheduleID = @p2 ",
                            Database.NewDBParameter("@p2", C.Request["UniqueInfo"]),
                            Database.NewDBParameter("@p1", C.Request["Servername"])).Rows[0];
                    break;
                case "8":
                    // Computer Path
                    aswks =
                        Database.ExecuteDataset(
                            "SELECT * FROM tsysAdsischedule WHERE Servername = @p1 AND ScheduleID = @p2 ",
                            Database.NewDBParameter("@p2", C.Request["UniqueInfo"]),
                            Database.NewDBParameter("@p1", C.Request["Servername"])).Rows[0];
                    break;
                case "9":
                    // User Path
                    aswks =
                        Database.ExecuteDataset(
                            "SELECT * FROM tsysUserSchedule WHERE ScheduleID = @id",
                            Database.NewDBParameter("@id", C.Request["UniqueInfo"])).Rows[0];
                    break;
                case "10":
                    // Windows computer (eventlog only)
                    aswks =
                        Database.ExecuteDataset(
                            "SELECT * FROM tsyslogschedule WHERE Servername = @p1 AND ScheduleID = @p2",
                            Database.NewDBParameter("@p2", C.Request["UniqueInfo"]),
                            Database.NewDBParameter("@p1", C.Request["Servername"])).Rows[0];
                    break;
                case "11":
                    // AcD Path (Eventlog only)
                    aswks =
                        Database.ExecuteDataset(
                            "SELECT * FROM tsyslogschedule WHERE Servername = @p1 AND ScheduleID = @p2",
                            Database.NewDBParameter("@p2", C.Request["UniqueInfo"]),
                            Database.NewDBParameter("@p1", C.Request["Servername"])).Rows[0];
                    break;
            }
        }

        /// <summary>
        /// Edits scanning target in the database.
        /// </summary>
        private static void UpdateScanningTarget()
        {
            // Same setup as HandleScanningTargetRequest, but without a try/catch. An exception
            // from a helper propagates and skips both the audit entry and the JSON write.
            var g = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            var C = System.Web.HttpContext.Current;
            GARTATRO.WS.Exclude.JsReturnObject J = new GARTATRO.WS.Exclude.JsReturnObject();

            // Each case calls the edit helper for its code and then logs. The audit entry is
            // written whether or not the returned J reports an error.
            switch (C.Request["ScanningTarget"])
            {
                case "1":
                    J = UpdateDomain(C);
                    AuditLog.Log(1, "Altered 'Scanning target' of type 'Active directory domain'. (Scanning target)",
                              User.Current());
                    break;
                case "2":
                    J = UpdateWorkgroup(C);
                    AuditLog.Log(1, "Altered 'Scanning target' of type 'Workgroup'. (Scanning target)",
                              User.Current());
                    break;
                case "3":
                    J = UpdateScanRange(C);
                    AuditLog.Log(1, "Altered 'Scanning target' of type 'IP Range'. (Scanning target)",
                              User.Current());
                    break;
                case "4":
                    // Asset Group
                    J = SaveScanConfig(C, 1);
                    AuditLog.Log(1, "Altered 'Scanning target' of type 'Asset group'. (Scanning target)",
                              User.Current());
                    break;
                case "5":
                    // Asset Type
                    J = SaveScanConfig(C, 2);
                    AuditLog.Log(1, "Altered 'Scanning target' of type 'Asset type'. (Scanning target)",
                              User.Current());
                    break;
                case "6":
                    // Reports
                    J = SaveScanConfig(C, 3);
                    AuditLog.Log(1, "Altered 'Scanning target' of type 'Report'. (Scanning target)",
                              User.Current());
                    break;
                case "7":
                    // Codes 7/8 and 10/11 pass variant 1 or 2, mirroring the add path.
                    J = UpdateAdsiScanSchedule(C, 1);
                    AuditLog.Log(1, "Altered 'Scanning target' of type 'Windows computer'. (Scanning target)",
                              User.Current());
                    break;
                case "8":
                    J = UpdateAdsiScanSchedule(C, 2);
                    AuditLog.Log(1,
                              "Altered 'Scanning target' of type 'Active directory computer path'. (Scanning target)",
                              User.Current());
                    break;
                case "9":
                    J = EditUserSchedule(C);
                    AuditLog.Log(1,
                              "Altered 'Scanning target' of type 'Active directory user/group path'. (Scanning target)",
                              User.Current());
                    break;
                case "10":
                    J = UpdateEventlogScanTarget(C, 1);
                    AuditLog.Log(1,
                              "Altered 'Scanning target' of type 'Windows computer (eventlog only)'. (Scanning target)",
                              User.Current());
                    break;
                case "11":
                    J = UpdateEventlogScanTarget(C, 2);
                    AuditLog.Log(1,
                              "Altered 'Scanning target' of type 'Active directory path (eventlog only)'. (Scanning target)",
                              User.Current());
                    break;
            }

            // An unrecognised code writes the default JsReturnObject and records no audit entry.
            g.Response.Write(J.GetJson());
        }

        /// <summary>
        /// Updates the Enabled status of a scanning target.
        /// </summary>
        private static void SetScanningTargetEnabled()
        {
            HttpContext C = HttpContext.Current;
            String ScanServer = C.Request["ScanServer"];
            String uniqueinfo = C.Request["UniqueInfo"];
            // Int32.Parse throws on a missing or non-numeric Enabled value, so nothing is updated
            // in that case. The parsed integer is bound unchanged to the Enabled column.
            var enabled = Int32.Parse(C.Request["Enabled"]);

            // Targets are chosen by display label, as in DeleteScanningTarget, except that "Asset
            // Report" has no case here.
            string targetName = C.Request["TargetName"].Trim();

            switch (targetName)
            {
                case "Active Directory Domain":
                    // Only the domain-name half of "domainname|||netbiosname" is used;
                    // "corp.local|||CORP" matches Domainname corp.local.
                    Database.ExecuteNonQuery("UPDATE tsysASDomains SET Enabled=@p1 WHERE Domainname=@p2 AND servername=@p3",
                                       Database.NewDBParameter("@p1", enabled),
                                       Database.NewDBParameter("@p2",
                                                       uniqueinfo.Split(new string[] { "|||" }, StringSplitOptions.None)[0]
                                                       ), Database.NewDBParameter("@p3", ScanServer));
                    // Each branch stamps its own tsysupdate column after its update, here run
                    // through ExecuteDataset with the result discarded.
                    Database.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");
                    break;
                case "Workgroup":
                    Database.ExecuteNonQuery("UPDATE tsysASWorkgroups SET Enabled=@p1 WHERE Workgroup=@p2 AND servername=@p3",
                                       Database.NewDBParameter("@p1", enabled), Database.NewDBParameter("@p2", uniqueinfo),
                                       Database.NewDBParameter("@p3", ScanServer));
                    Database.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");
                    break;
                case "IP Range":
                    // UniqueInfo is split at '-' into start and end addresses, in the same way as
                    // LoadTargetEditData.
                    string[] ip = C.Request["UniqueInfo"].Split('-');
                    Database.ExecuteNonQuery(
                        "UPDATE tsysIPScanRanges SET Enabled=@p1 WHERE ipstart = @p2 AND ipend=@p3 AND servername = @p4",
                        Database.NewDBParameter("@p1", enabled), Database.NewDBParameter("@p2", ip[0]), Database.NewDBParameter("@p3", ip[1]),
                        Database.NewDBParameter("@p4", ScanServer));
                    Database.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
                    break;
                case "Asset Group":
                case "Asset Type":
                case "Report":
                    // The three asset-based labels all toggle tsysAssetGroupScan by
                    // AssetGroupScanID and server.
                    Database.ExecuteNonQuery(
                        "UPDATE tsysAssetGroupScan SET Enabled=@p1 WHERE AssetGroupScanID=@p2 AND servername=@p3",
                        Database.NewDBParameter("@p1", enabled), Database.NewDBParameter("@p2", uniqueinfo),
                        Database.NewDBParameter("@p3", ScanServer));
                    Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
                    break;
                case "Windows Computer":
                case "Active Directory Computer Path":
                    // Windows computers and computer paths both toggle tsysAdsischedule by
                    // ScheduleID.
                    Database.ExecuteNonQuery("UPDATE tsysAdsischedule SET Enabled=@p1 WHERE ScheduleID=@p2 AND servername=@p3",
                                       Database.NewDBParameter("@p1", enabled), Database.NewDBParameter("@p2", uniqueinfo),
                                       Database.NewDBParameter("@p3", ScanServer));
                    Database.ExecuteDataset("UPDATE tsysupdate SET ScheduledComputerScanning=getdate() WHERE Config=1");
                    break;
                case "Active Directory User Path":
                    Database.ExecuteNonQuery(
                        "UPDATE tsysUserSchedule SET Enabled=@p1 WHERE ScheduleID=@p2 AND servername=@p3",
                        Database.NewDBParameter("@p1", enabled), Database.NewDBParameter("@p2", uniqueinfo),
                        Database.NewDBParameter("@p3", ScanServer));
                    Database.ExecuteDataset("UPDATE tsysupdate SET DomainUserScanning=getdate() WHERE Config=1");
                    break;
                case "Windows Computer (Eventlog only)":
                case "Active Directory Path (Eventlog only)":
                    // Both eventlog-only labels toggle tsyslogschedule by ScheduleID.
                    Database.ExecuteNonQuery(
                        "UPDATE tsyslogschedule SET Enabled=@p1 WHERE ScheduleID=@p2 AND servername=@p3",
                        Database.NewDBParameter("@p1", enabled), Database.NewDBParameter("@p2", uniqueinfo),
                        Database.NewDBParameter("@p3", ScanServer));
                    Database.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
                    break;
            }
            // Logged after the switch, so an unknown label still produces an audit entry even
            // though nothing was updated.
            AuditLog.Log(1, "Altered 'Enabled' checkbox in Scanning targets table. (Scanning targets)", User.Current());
        }

        /// <summary>
        /// Sets the "DataTable" returned by the query in the
        /// LoadOptions function. (Scanning targets)
        /// </summary>
        /// <param name="OptionInformations">The option informations.</param>
        /// <param name="SiteInformation">The site information.</param>
        public static void LoadOptions(object sender, EventArgs e, ref DataTable OptionInformations,
                                       ref DataTable SiteInformation)
        {
            HttpContext C = HttpContext.Current;

            // Runs only on the first load of the page; on a postback, both ref tables keep the
            // values passed in. sender and e are not read.
            if (!((Page) HttpContext.Current.Handler).IsPostBack)
            {
                // type picks the query; any other value leaves both tables untouched.
                string type = C.Request["type"];
                if (type == "IPrange")
                {
                    // IprangeID must parse as an int. The method returns right after the query, so
                    // SiteInformation is not set for IP ranges.
                    int ok = int.Parse(C.Request["IprangeID"]);
                    OptionInformations =
                        Database.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID=@p1",
                                          Database.NewDBParameter("@p1", ok));
                    return;
                }
                if (type == "AssetGroup")
                {
                    // The ID is bound as the raw request string, without parsing.
                    string assetgroupscanid = C.Request["AssetGroupScanID"];
                    OptionInformations =
                        Database.ExecuteDataset("SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID = @p1",
                                          Database.NewDBParameter("@p1", assetgroupscanid));
                }
                else if (type == "ActiveScanning")
                {
                    string dmn = C.Request["Domain"];
                    // Domain uses the same "domainname|||netbiosname" format. The OU pattern is
                    // built from its whole dc suffix, as in LoadTargetEditData.
                    string[] arraydmn = dmn.Split(new string[] { "|||" }, StringSplitOptions.None);
                    string dmnName = arraydmn[0];
                    // Servername scopes the OU rows to one scan server.
                    OptionInformations =
                        Database.ExecuteDataset("SELECT * FROM tsysASOU WHERE OU like @p1 AND Servername=@p2",
                                          Database.NewDBParameter("@p1",
                                                          "%,dc=" + string.Join(",dc=", dmnName.Split('.'))), Database.NewDBParameter("@p2", C.Request["Servername"]));
                    // Sites use the NetBIOS part after "|||"; without the separator, index 1
                    // throws.
                    SiteInformation =
                        Database.ExecuteDataset("SELECT * FROM tsysASSites WHERE Netbiosname=@p1 AND Servername=@p2", Database.NewDBParameter("@p1", C.Request["Domain"].Split(new string[] { "|||" }, StringSplitOptions.None)[1]), Database.NewDBParameter("@p2", C.Request["Servername"]));

                }
            }
        }

        /// <summary>
        /// Enables or disables all scanning targets of a scanning server.
        /// </summary>
        internal static void SetAllServerTargetsEnabled()
        {
            string ScanServer;
            bool Enabled;
            var f = HttpContext.Current;
            ScanServer = f.Request["Servername"];
            // Enabled is true unless a disable field is present at all; any value, even an empty
            // one, disables.
            Enabled = f.Request["disable"] == null;

            // Every target table is updated for the given server, each followed by its tsysupdate
            // stamp, using the same table and column pairs as SetScanningTargetEnabled. The
            // statements run one by one with no enclosing transaction in this method, so an
            // exception partway leaves earlier tables already changed.
            Database.ExecuteNonQuery("UPDATE tsysASDomains SET Enabled=@p1 WHERE servername=@p3",
                               Database.NewDBParameter("@p1", Enabled),
                               Database.NewDBParameter("@p3", ScanServer));
            Database.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");


            Database.ExecuteNonQuery("UPDATE tsysASWorkgroups SET Enabled=@p1 WHERE servername=@p3",
                               Database.NewDBParameter("@p1", Enabled), Database.NewDBParameter("@p3", ScanServer));
            Database.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");

            Database.ExecuteNonQuery(
                "UPDATE tsysIPScanRanges SET Enabled=@p1 WHERE  servername = @p4",
                Database.NewDBParameter("@p1", Enabled),
                Database.NewDBParameter("@p4", ScanServer));
            Database.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");

            Database.ExecuteNonQuery(
                "UPDATE tsysAssetGroupScan SET Enabled=@p1 WHERE servername=@p3",
                Database.NewDBParameter("@p1", Enabled), Database.NewDBParameter("@p3", ScanServer));
            Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");

            Database.ExecuteNonQuery("UPDATE tsysAdsischedule SET Enabled=@p1 WHERE servername=@p3",
                               Database.NewDBParameter("@p1", Enabled), Database.NewDBParameter("@p3", ScanServer));
            Database.ExecuteDataset("UPDATE tsysupdate SET ScheduledComputerScanning=getdate() WHERE Config=1");

            Database.ExecuteNonQuery(
                "UPDATE tsysUserSchedule SET Enabled=@p1 WHERE servername=@p3",
                Database.NewDBParameter("@p1", Enabled), Database.NewDBParameter("@p3", ScanServer));
            Database.ExecuteDataset("UPDATE tsysupdate SET DomainUserScanning=getdate() WHERE Config=1");

            Database.ExecuteNonQuery(
                "UPDATE tsyslogschedule SET Enabled=@p1 WHERE servername=@p3",
                Database.NewDBParameter("@p1", Enabled),
                Database.NewDBParameter("@p3", ScanServer));
            // Unlike the single-target toggle, this method writes no audit entry.
            Database.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
        }
    }
}
