/*
 * Handles the scanning-configuration requests: renaming a domain exclusion, removing stored data
 * for one domain, loading and saving scan schedules, queueing batch scan targets typed in or
 * uploaded as a file, and adding asset group, asset type or report scan targets. Each method reads
 * its inputs from HttpContext.Current.Request and writes to the database through parameterized
 * Database calls. After a write, most branches stamp getdate() into a column of the tsysupdate row
 * where Config=1, one column per kind of data changed. Results go back through the response as
 * JSON from a JsReturnObject, as an HTML fragment or as a small script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using GARTATRO.WS.Exclude;
using LS.Exceptions;
using System.Text.RegularExpressions;
using Newtonsoft.Json;


namespace GARTATRO.CF
{ 
    public static partial class ScanningServerActions
    {
        /// <summary>
        /// Code behind for actions performed on Exclude.aspx
        /// </summary>
        internal static void UpdateDomainExclusion()
        {
            // The page handler is used only to write the JSON reply at the end.
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsreturnobject = new JsReturnObject();

            try
            {
                // Only the server name is URL-decoded; the new and original domain names are used
                // as sent.
                string Servername = HttpUtility.UrlDecode(context.Request["Servername"]);
                string Domainname = context.Request["value"];
                string originalvalue = context.Request["originalvalue"];

                // Renames the exclusion in place by matching the old name on the same server; if
                // nothing matches, no rows change and no error is raised.
                string strsql = "UPDATE tsysDomainExclude SET DomainName = @p1 WHERE DomainName = @p2 and ServerName = @p3";
                IDbDataParameter[] parameters = new IDbDataParameter[3];
                parameters[0] = Database.NewDBParameter("@p1", Domainname);
                parameters[1] = Database.NewDBParameter("@p2", originalvalue);
                parameters[2] = Database.NewDBParameter("@p3", Servername);
                Database.ExecuteNonQuery(strsql, parameters);

                // Stamps the DomainExclusions column of the tsysupdate row Config=1 with the time
                // of this change.
                Database.ExecuteNonQuery("UPDATE tsysupdate SET DomainExclusions=getdate() WHERE Config=1");

                // The reply row holds the HTML-encoded new value as a single cell for the client
                // to display.
                jsreturnobject.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(context.Request["value"]) });
            }
            catch (Exception ex)
            {
                // The type is compared exactly, so only a plain CustomException skips the log
                // file; any other exception, including a subclass of CustomException, is logged.
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex, ""); }
                jsreturnobject.Error = true;
                jsreturnobject.Emsg = ex.Message;

                // On failure the reply carries the original value instead, so the client shows the
                // name that is still stored.
                jsreturnobject.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
            }

            // The JSON is written on both the success and the failure path.
            page.Response.Write(jsreturnobject.GetJson());
        }

        private static void DeleteAdObjects(HttpContext context)
        {
            string ou;

            // UniqueInfo is expected as "domain|||netbios": index 0 is the dotted domain name and
            // index 1 the NetBIOS name. Without a "|||" separator, index 1 is out of range and the
            // method throws.
            string[] inf = context.Request["UniqueInfo"].Split(new string[] { "|||" }, StringSplitOptions.None);

            string NetbiosName = context.Request["UniqueInfo"].Split(new string[] { "|||" }, StringSplitOptions.None)[1];
            string Servername = HttpUtility.UrlDecode(context.Request["servername"]);

            // Turns the dotted name into a DN suffix, for example "corp.example.com" becomes
            // "dc=corp,dc=example,dc=com".
            string[] domparts = inf[0].Split('.');
            ou = "";

            foreach (string dom in domparts)
            {
                if (ou != "") ou += ",";
                ou += "dc=" + dom;
            }                        

            // Sites, OUs and the domain row are deleted in turn, and each delete is followed by a
            // stamp of its own tsysupdate column.
            Database.ExecuteNonQuery("DELETE FROM tsysASSites WHERE NetbiosName=@p1 AND Servername=@p2", Database.NewDBParameter("@p1", NetbiosName), Database.NewDBParameter("@p2", Servername));
            Database.ExecuteDataset("UPDATE tsysupdate SET ASSites=getdate() WHERE Config=1");
            // The pattern "%," plus the suffix matches any OU whose DN ends in
            // ",dc=corp,dc=example,dc=com". That includes OUs of child domains such as
            // "ou=x,dc=sub,dc=corp,dc=example,dc=com", but not a row whose OU equals the bare
            // suffix.
            Database.ExecuteNonQuery("DELETE FROM tsysASOU WHERE OU like @p1 AND Servername=@p2", Database.NewDBParameter("@p1", "%," + ou), Database.NewDBParameter("@p2", Servername));
            Database.ExecuteDataset("UPDATE tsysupdate SET AsOU=getdate() WHERE Config=1");
            Database.ExecuteNonQuery("DELETE FROM tsysASDomains WHERE Domainname=@p1 AND Servername=@p2", Database.NewDBParameter("@p1", inf[0]), Database.NewDBParameter("@p2", Servername));
            Database.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");                 
        }

        /// <summary>
        /// The row is returned through the ref parameter; sender and e are not read. On postback,
        /// or when the type is not one of the five handled, LoadInformation keeps whatever the
        /// caller passed in.
        /// </summary>
        public static void LoadSchedule(object sender, EventArgs e, ref DataRow LoadInformation)
        {

            Page objPage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            objPage = (Page)HttpContext.Current.Handler;
            context = HttpContext.Current;

            // The schedule is loaded only on the first request for the page, so values posted back
            // by the form are not overwritten.
            if (!objPage.IsPostBack)
            {
                // EDIT mode
                string type = context.Request["type"];
                if (type == "IPrange")
                {
                    // int.Parse throws on a missing or non-numeric ID, and Rows[0] throws when no
                    // row has that ID. Neither is caught here, and the same holds for every branch
                    // below.
                    int itemsWithCurrentName = int.Parse(context.Request["IprangeID"]);
                    LoadInformation = Database.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID=@p1", Database.NewDBParameter("@p1", itemsWithCurrentName)).Rows[0];
                }
                else if (type == "Adsischedule")
                {
                    int itemsWithCurrentName = int.Parse(context.Request["ScheduleID"]);
                    LoadInformation = Database.ExecuteDataset("SELECT * FROM tsysAdsischedule WHERE ScheduleID=@p1", Database.NewDBParameter("@p1", itemsWithCurrentName)).Rows[0];
                }
                else if (type == "userschedule")
                {
                    int itemsWithCurrentName = int.Parse(context.Request["ScheduleID"]);
                    LoadInformation = Database.ExecuteDataset("SELECT * FROM tsysUserSchedule WHERE ScheduleID=@p1", Database.NewDBParameter("@p1", itemsWithCurrentName)).Rows[0];
                }
                else if (type == "AssetGroup")
                {
                    // Unlike the other branches, the asset group scan ID is passed through as a
                    // string without parsing.
                    string itemsWithCurrentName = context.Request["AssetGroupScanID"];
                    LoadInformation = Database.ExecuteDataset("SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID = @p1", Database.NewDBParameter("@p1", itemsWithCurrentName)).Rows[0];
                }
                else if (type == "EventlogScan")
                {
                    int itemsWithCurrentName = int.Parse(context.Request["ScheduleID"]);
                    LoadInformation = Database.ExecuteDataset("SELECT * FROM tsysLogSchedule WHERE ScheduleID = @p1", Database.NewDBParameter("@p1", itemsWithCurrentName)).Rows[0];
                }
            }
        }

        /// <summary>
        /// Code behind for actions performed on ShowSchedule.aspx
        /// </summary>
        public static void SaveSchedule()
        {
            HttpContext context = HttpContext.Current;

            // A checked box posts "on" and an unchecked one posts nothing, so each flag is 1 or 0.
            // Monday through Sunday map to Day1 through Day7.
            int LChkMon = context.Request["chMon"] == "on" ? 1 : 0;
            int LChkTue = context.Request["chTue"] == "on" ? 1 : 0;
            int LChkWed = context.Request["chWed"] == "on" ? 1 : 0;
            int LChkThu = context.Request["chThu"] == "on" ? 1 : 0;
            int LChkFri = context.Request["chFri"] == "on" ? 1 : 0;
            int LChkSat = context.Request["chSat"] == "on" ? 1 : 0;
            int LChkSun = context.Request["chSun"] == "on" ? 1 : 0;
            // A missing recurring field counts as unchecked.
            int LChkRecurring = (context.Request["chRecurring"] ?? "") == "on" ? 1 : 0;
            //Day times
            var LtxtMon = context.Request["txtMon"];
            var LtxtTue = context.Request["txtTue"];
            var LtxtWed = context.Request["txtWed"];
            var LtxtThu = context.Request["txtThu"];
            var LtxtFri = context.Request["txtFri"];
            var LtxtSat = context.Request["txtSat"];
            var LtxtSun = context.Request["txtSun"];
            // The field name "txtRecurringg" is read exactly as written. A missing value is stored
            // as an empty string in Waittime.
            var LtxtRecurring = context.Request["txtRecurringg"] ?? "";
            // Minutes is 1 only when the unit dropdown posts "Minutes"; any other value, or a
            // missing one, stores 0.
            int LDropMinHour = (context.Request["minhour"] ?? "") == "Minutes" ? 1 : 0;

            // Dispatch is on ttype. An unmatched ttype updates nothing and writes no response.
            if (context.Request["ttype"] == "IPrange")
            {
                // Edit IP scan range
                string Ipstart = context.Request["ipstart"];
                string Ipend = context.Request["ipend"];

                // IP ranges are identified by server, start and end rather than by an ID. This is
                // the only branch here whose server name is URL-decoded.
                Database.ExecuteNonQuery(@"UPDATE tsysIPScanRanges SET Day1=@p4,Day2=@p5,Day3=@p6,Day4=@p7,Day5=@p8,Day6=@p9,Day7=@p10,Day1time=@p11,Day2time=@p12,Day3time=@p13,Day4time=@p14,Day5time=@p15,Day6time=@p16,Day7time=@p17, Minutes=@minutes, Recurring=@recurring, Waittime=@waittime WHERE Servername=@p1 AND Ipstart=@p2 AND Ipend=@p3",
                new IDbDataParameter[] { 
                    Database.NewDBParameter("@p1", HttpUtility.UrlDecode(context.Request["servername"]))               
                    , Database.NewDBParameter("@p2", Ipstart),
                    Database.NewDBParameter("@p3", Ipend)
                    , Database.NewDBParameter("@p4", LChkMon)
                    , Database.NewDBParameter("@p5", LChkTue)
                    , Database.NewDBParameter("@p6", LChkWed)
                    , Database.NewDBParameter("@p7", LChkThu)
                    , Database.NewDBParameter("@p8", LChkFri)
                    , Database.NewDBParameter("@p9", LChkSat)
                    , Database.NewDBParameter("@p10", LChkSun)
                    , Database.NewDBParameter("@p11", LtxtMon)
                    , Database.NewDBParameter("@p12", LtxtTue)
                    , Database.NewDBParameter("@p13", LtxtWed)
                    , Database.NewDBParameter("@p14", LtxtThu)
                    , Database.NewDBParameter("@p15", LtxtFri)
                    , Database.NewDBParameter("@p16", LtxtSat)
                    , Database.NewDBParameter("@p17", LtxtSun)
                    , Database.NewDBParameter("@minutes", LDropMinHour)
                    , Database.NewDBParameter("@recurring", LChkRecurring)
                    , Database.NewDBParameter("@waittime", LtxtRecurring)
                });

                // Stamps IpScanRanges so the change time for IP ranges is recorded.
                Database.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
            }
            else if (context.Request["ttype"] == "Adsischedule")
            {
                // Edit ADSI scan schedule
                int ScheduleID = int.Parse(context.Request["ScheduleID"]);

                // ADSI schedules store only day flags and day times, so the posted Minutes,
                // Recurring and wait values are ignored for this type.
                Database.ExecuteNonQuery(@"UPDATE tsysAdsischedule SET Day1=@p4,Day2=@p5,Day3=@p6,Day4=@p7,Day5=@p8,Day6=@p9,Day7=@p10,Day1time=@p11,Day2time=@p12,Day3time=@p13,Day4time=@p14,Day5time=@p15,Day6time=@p16,Day7time=@p17 WHERE ScheduleID=@p1",
                new IDbDataParameter[] { 
                    Database.NewDBParameter("@p1", ScheduleID)                    
                    , Database.NewDBParameter("@p4", LChkMon)
                    , Database.NewDBParameter("@p5", LChkTue)
                    , Database.NewDBParameter("@p6", LChkWed)
                    , Database.NewDBParameter("@p7", LChkThu)
                    , Database.NewDBParameter("@p8", LChkFri)
                    , Database.NewDBParameter("@p9", LChkSat)
                    , Database.NewDBParameter("@p10", LChkSun)
                    , Database.NewDBParameter("@p11", LtxtMon)
                    , Database.NewDBParameter("@p12", LtxtTue)
                    , Database.NewDBParameter("@p13", LtxtWed)
                    , Database.NewDBParameter("@p14", LtxtThu)
                    , Database.NewDBParameter("@p15", LtxtFri)
                    , Database.NewDBParameter("@p16", LtxtSat)
                    , Database.NewDBParameter("@p17", LtxtSun)
                });

                // This branch calls TouchScheduledComputerScanning afterwards instead of writing a
                // tsysupdate stamp inline.
                TouchScheduledComputerScanning();
            }
            else if (context.Request["ttype"] == "userschedule")
            {
                // Edit Users Scan Schedule

                int ScheduleID = int.Parse(context.Request["ScheduleID"]);

                // User schedules have the same column set as ADSI schedules and also ignore the
                // recurrence fields.
                Database.ExecuteNonQuery(@"UPDATE tsysUserSchedule SET Day1=@p4,Day2=@p5,Day3=@p6,Day4=@p7,Day5=@p8,Day6=@p9,Day7=@p10,Day1time=@p11,Day2time=@p12,Day3time=@p13,Day4time=@p14,Day5time=@p15,Day6time=@p16,Day7time=@p17 WHERE ScheduleID=@p1",
                new IDbDataParameter[] { 
                    Database.NewDBParameter("@p1", ScheduleID)                    
                    , Database.NewDBParameter("@p4", LChkMon)
                    , Database.NewDBParameter("@p5", LChkTue)
                    , Database.NewDBParameter("@p6", LChkWed)
                    , Database.NewDBParameter("@p7", LChkThu)
                    , Database.NewDBParameter("@p8", LChkFri)
                    , Database.NewDBParameter("@p9", LChkSat)
                    , Database.NewDBParameter("@p10", LChkSun)
                    , Database.NewDBParameter("@p11", LtxtMon)
                    , Database.NewDBParameter("@p12", LtxtTue)
                    , Database.NewDBParameter("@p13", LtxtWed)
                    , Database.NewDBParameter("@p14", LtxtThu)
                    , Database.NewDBParameter("@p15", LtxtFri)
                    , Database.NewDBParameter("@p16", LtxtSat)
                    , Database.NewDBParameter("@p17", LtxtSun)
                });

                // The follow-up call here is TouchDomainUserScanning.
                TouchDomainUserScanning();
            }
            else if (context.Request["ttype"] == "AssetGroup")
            {
                // The ID is kept as a string and bound directly, matching how LoadSchedule reads
                // it for the AssetGroup type.
                string AssetGroupScanID = context.Request["AssetGroupScanID"];

                // Same column set as the IP range branch, but keyed by AssetGroupScanID instead of
                // server and address bounds.
                Database.ExecuteNonQuery(@"UPDATE tsysAssetGroupScan SET Day1=@p4,Day2=@p5,Day3=@p6,Day4=@p7,Day5=@p8,Day6=@p9,Day7=@p10,Day1time=@p11,Day2time=@p12,Day3time=@p13,Day4time=@p14,Day5time=@p15,Day6time=@p16,Day7time=@p17, Minutes=@minutes, Recurring=@recurring, Waittime=@waittime WHERE AssetGroupScanID=@p2",
                new IDbDataParameter[] { 
                    Database.NewDBParameter("@p2", AssetGroupScanID)                    
                    , Database.NewDBParameter("@p4", LChkMon)
                    , Database.NewDBParameter("@p5", LChkTue)
                    , Database.NewDBParameter("@p6", LChkWed)
                    , Database.NewDBParameter("@p7", LChkThu)
                    , Database.NewDBParameter("@p8", LChkFri)
                    , Database.NewDBParameter("@p9", LChkSat)
                    , Database.NewDBParameter("@p10", LChkSun)
                    , Database.NewDBParameter("@p11", LtxtMon)
                    , Database.NewDBParameter("@p12", LtxtTue)
                    , Database.NewDBParameter("@p13", LtxtWed)
                    , Database.NewDBParameter("@p14", LtxtThu)
                    , Database.NewDBParameter("@p15", LtxtFri)
                    , Database.NewDBParameter("@p16", LtxtSat)
                    , Database.NewDBParameter("@p17", LtxtSun)
                    , Database.NewDBParameter("@minutes", LDropMinHour)
                    , Database.NewDBParameter("@recurring", LChkRecurring)
                    , Database.NewDBParameter("@waittime", LtxtRecurring)
                }
                );

                // Stamps AssetGroupScan, the same column that AddScanTarget stamps after inserting
                // a target.
                Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
            }
        }


        private static void AddScanningTargets()
        {
            HttpContext context = HttpContext.Current;
            Page objPage = (Page)HttpContext.Current.Handler;

            // A missing scanningtext field leaves input null, and the Split below then throws;
            // that exception is not caught here.
            var scantxt = context.Request["scanningtext"];
            string input = scantxt;
            string targets;

            string[] target = input.Split(new string[] { "\r\n", "\n", ",", ";" }, StringSplitOptions.None);

            targets = "";

            string servername = context.Request["scanningserver"];
            // A ping value of "1" queues each target with Type 3, and any other number queues it
            // with Type 4; a non-numeric value throws before the loop.
            int pingscan = int.Parse(context.Request["ping"]);

            foreach (string t in target)
            {
                // Each target has its own try, so a failed insert only adds its message to the
                // output and the loop moves on to the next target.
                try
                {
                    // Empty entries, such as those between two adjacent separators, are skipped.
                    if (t != "")
                    {
                        // The parameters are listed in a different order from the SQL, so they are
                        // matched by name.
                        Database.ExecuteDataset("INSERT INTO tsysscanqueue (Servername, Type, Scantarget) VALUES (@servername, @ping, @target)",
                            Database.NewDBParameter("@servername", servername)
                            , Database.NewDBParameter("@target", t)
                            , Database.NewDBParameter("@ping", pingscan == 1 ? 3 : 4));
                    }
                }
                catch (Exception ex)
                {
                    // Error messages are joined by newlines, and each one is prefixed with "- "
                    // and HTML-encoded.
                    if (targets != "") targets += Environment.NewLine;
                    targets += "- " + HttpUtility.HtmlEncode(ex.Message);
                }

                // This runs once per split entry, including empty and failed ones, so one batch
                // writes as many audit entries as it has entries.
                AuditLog.nk(1, "Batch scanned targets. (Batch scanning)", User.Current());
            }

            if (targets != "") targets += Environment.NewLine;

            // The closing success line is appended even when some inserts failed.
            targets += "<span>- Added to the scanning queue</span>";

            // The reply is an HTML fragment, not JSON.
            objPage.Response.Write(targets);
        }

        //Fileupload for batchscanning    
        private static void ImportScanningTargets()
        {
            string targets = "";
            HttpContext context = HttpContext.Current;
            Page objPage = (Page)HttpContext.Current.Handler;
            // The upload comes from the page's FileUpload control with ID "FileText"; if that
            // control is missing, the check below throws.
            FileUpload FileText = (FileUpload)objPage.FindControl("FileText");
            JsReturnObject jsreturnobject = new JsReturnObject();

            // Clears any buffered output so the response holds only the script or the error
            // written below.
            context.Response.Clear();

            // A missing or zero-length file takes the else branch; nothing else about the size is
            // checked here.
            if (FileText.PostedFile != null && FileText.PostedFile.ContentLength > 0)
            {
                // The extension is lowercased, so ".TXT" and ".Csv" are accepted too.
                string fileExtension = Path.GetExtension(FileText.FileName).ToLower();
                // On success the response is a script that calls closeIframe on the parent window
                // with the JSON of the parsed rows.
                try
                {
                    if (fileExtension != ".txt" && fileExtension != ".csv")
                    {
                        targets += "Only file extensions .csv and .txt are allowed.";
                        // Throwing a CustomException here routes the message through the same
                        // catch block and redirect as any parse error.
                        throw new CustomException(targets);
                    }
                    else
                    {
                        // The using block disposes the upload stream once the reader or the CSV
                        // parser has finished with it.
                        using (var fileContents = FileText.PostedFile.InputStream)
                        {
                            if (fileExtension == ".txt")
                                using (var reader = new StreamReader(fileContents))
                                {
                                    String line;
                                    while ((line = reader.ReadLine()) != null)
                                    {
                                        // ReadLine already removes line breaks, so only commas and
                                        // semicolons split within a line. Each line becomes one
                                        // row, for example "a,b;c" becomes ["a","b","c"], and an
                                        // empty line becomes a row with one empty cell.
                                        string[] target = line.Split(new string[] { "\r\n", "\n", ",", ";" }, StringSplitOptions.None);
                                        jsreturnobject.AddedRows.Add(target);
                                    }
                                }
                            else
                            {
                                // The CSV rows are added exactly as General.ParseCSV returns them.
                                var CsvData = General.ParseCSV(fileContents);
                                if (CsvData.Count > 0)
                                {
                                    foreach (var row in CsvData)
                                    {
                                        jsreturnobject.AddedRows.Add(row);
                                    }
                                }
                            }
                        }
                    }

                    //embed javascript to close window
                    context.Response.Write("<script>window.parent.closeIframe(" + jsreturnobject.GetJson() + ");</script>");
                }
                catch (Exception exc)
                {
                    // The error is carried to the redirect target as the URL-encoded "error" query
                    // value.
                    context.Response.Write(HttpUtility.HtmlEncode(exc.Message));
                    context.Response.Redirect("ScanningServerActions.aspx?action=addscanningtext&error=" + HttpUtility.UrlEncode(exc.Message));
                }
            }
            else
            {
                // The leading space is kept, and this text is placed into the redirect URL as it
                // stands.
                targets += " Filesize has to be between 0Mb and 50MB.";
                context.Response.Write(targets);
                context.Response.Redirect("ScanningServerActions.aspx?action=addscanningtext&error=" + targets);
            }
        }

        /// <summary>
        /// actionNbr selects the target kind: 1 is an asset group, 2 an asset type and 3 a report.
        /// It is also stored as the Type column. The caller receives the JsReturnObject and writes
        /// it.
        /// </summary>
        private static JsReturnObject AddScanTarget(HttpContext context, int actionNbr)
        {
            //pass server name
            var servername = context.Request["servername"];
            var enabled = context.Request["enabledcheck"] == "on" ? 1 : 0;
            string type;

            int DNSEnabled = context.Request["DNSCheck"] == "on" ? 1 : 0;

            // Get the weekdays
            int LChkMon = context.Request["chMon"] == "on" ? 1 : 0;
            int LChkTue = context.Request["chTue"] == "on" ? 1 : 0;
            int LChkWed = context.Request["chWed"] == "on" ? 1 : 0;
            int LChkThu = context.Request["chThu"] == "on" ? 1 : 0;
            int LChkFri = context.Request["chFri"] == "on" ? 1 : 0;
            int LChkSat = context.Request["chSat"] == "on" ? 1 : 0;
            int LChkSun = context.Request["chSun"] == "on" ? 1 : 0;
            // The recurrence fields are read under the names "chRecur", "txtRecurr" and
            // "minhourip", which differ from the names SaveSchedule reads, so the add form must
            // post these.
            int LChkRecur = (context.Request["chRecur"] ?? "") == "on" ? 1 : 0;
            // Week days
            var LtxtMon = context.Request["txtMon"];
            var LtxtTue = context.Request["txtTue"];
            var LtxtWed = context.Request["txtWed"];
            var LtxtThu = context.Request["txtThu"];
            var LtxtFri = context.Request["txtFri"];
            var LtxtSat = context.Request["txtSat"];
            var LtxtSun = context.Request["txtSun"];
            var LtxtRecurr = context.Request["txtRecurr"] ?? "";
            int LDropMinHour = (context.Request["minhourip"] ?? "") == "Minutes" ? 1 : 0;
            var Description = context.Request["Description"];

            // TypeText is the display name, value is the key stored in the cname column, and
            // onmouseover is the icon file name used for the image in column 4.
            string TypeText = "";
            string value = "";
            string onmouseover = "";

            DataRow TypeRow;
            string cname = "";

            JsReturnObject jsreturnobject = new JsReturnObject();
            try
            {
                switch (actionNbr)
                {
                    case 1:
                        value = context.Request["assetGroupSelect"];
                        // Each server may have only one scan target per asset group. The
                        // CustomException is returned as a message without being logged.
                        if (Database.ExecuteDataset("SELECT Day1 FROM tsysAssetGroupScan WHERE Servername=@p1 AND AssetGroupID=@p2", Database.NewDBParameter("@p1", servername), Database.NewDBParameter("@p2", value)).Rows.Count > 0)
                        {
                            throw new CustomException("This Asset group is already used!");
                        }
                        cname = "AssetGroupID";
                        // Rows[0] throws when the group ID does not exist; only the AssetGroup
                        // name is used.
                        TypeRow = Database.ExecuteDataset("SELECT AssetGroup, Dynamic FROM tblAssetGroups WHERE AssetGroupID=@gr", Database.NewDBParameter("@gr", value)).Rows[0];
                        TypeText = TypeRow["AssetGroup"].ToString();
                        type = "Asset Group";
                        onmouseover = "tag_green.png";
                        AuditLog.nk(2, "Added Scanning target of type 'Asset group' for asset group '" + TypeText + "'. (Scanning targets)", User.Current());
                        break;
                    case 2:
                        value = context.Request["assetType"];
                        if (Database.ExecuteDataset("SELECT Day1 FROM tsysAssetGroupScan WHERE Servername=@p1 AND AssetType=@p2", Database.NewDBParameter("@p1", servername), Database.NewDBParameter("@p2", value)).Rows.Count > 0)
                        {
                            throw new CustomException("This Asset type is already used!");
                        }
                        cname = "AssetType";
                        // Two lookups on the same asset type: the first column of the first query
                        // gives the name and the second query gives the 16-pixel icon.
                        TypeText = Database.ExecuteDataset("SELECT AssetTypename,AssetTypeIcon16 FROM tsysAssetTypes WHERE AssetType=@gr", Database.NewDBParameter("@gr", value)).Rows[0][0].ToString();
                        onmouseover = Database.ExecuteDataset("SELECT AssetTypeIcon16 FROM tsysAssetTypes WHERE AssetType=@gr", Database.NewDBParameter("@gr", value)).Rows[0][0].ToString();
                        type = "Asset Type";

                        AuditLog.nk(2, "Added Scanning target of type 'Asset type' for asset type '" + TypeText + "'. (Scanning targets)", User.Current());
                        break;
                    case 3:
                        value = context.Request["report"];
                        // Reports are keyed by their Reportquery text, and the title shown is
                        // looked up from it.
                        if (Database.ExecuteDataset("SELECT Day1 FROM tsysAssetGroupScan WHERE Servername=@p1 AND Report=@p2", Database.NewDBParameter("@p1", servername), Database.NewDBParameter("@p2", value)).Rows.Count > 0)
                        {
                            throw new CustomException("This report is already used!");
                        }
                        cname = "Report";
                        TypeText = Database.ExecuteDataset("SELECT r.Reporttitle AS ReportName FROM tsysreports AS r WHERE Reportquery = @report", Database.NewDBParameter("@report", value)).Rows[0][0].ToString();
                        type = "Report";
                        onmouseover = "report.png";
                        AuditLog.nk(2, "Added Scanning target of type 'Report' for report '" + TypeText + "'. (Scanning targets)", User.Current());
                        break;
                    // Any other actionNbr also leaves cname empty, so the column list built below
                    // has no key column between Servername and Enabled, and onmouseover stays
                    // empty.
                    default:
                        TypeText = "";
                        value = "";
                        type = "";
                        break;
                }

                int lastID;

                // cname is spliced into the SQL and is only ever one of the three fixed column
                // names set above. lastID receives the ID of the new row, which the links below
                // use.
                Database.ExecuteInsert(@"INSERT INTO tsysAssetGroupScan (Servername," + cname + @",Enabled,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,
                        Day2time,Day3time,Day4time,Day5time,Day6time,Day7time,DNS,Type,Minutes,Recurring,Waittime,Description) 
                        VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@minutes,@recurring,@waittime,@Description)",
                out lastID
                , Database.NewDBParameter("@p1", servername)
                , Database.NewDBParameter("@p2", value)
                , Database.NewDBParameter("@p3", enabled)
                , Database.NewDBParameter("@p4", LChkMon)
                , Database.NewDBParameter("@p5", LChkTue)
                , Database.NewDBParameter("@p6", LChkWed)
                , Database.NewDBParameter("@p7", LChkThu)
                , Database.NewDBParameter("@p8", LChkFri)
                , Database.NewDBParameter("@p9", LChkSat)
                , Database.NewDBParameter("@p10", LChkSun)
                , Database.NewDBParameter("@p11", LtxtMon)
                , Database.NewDBParameter("@p12", LtxtTue)
                , Database.NewDBParameter("@p13", LtxtWed)
                , Database.NewDBParameter("@p14", LtxtThu)
                , Database.NewDBParameter("@p15", LtxtFri)
                , Database.NewDBParameter("@p16", LtxtSat)
                , Database.NewDBParameter("@p17", LtxtSun)
                , Database.NewDBParameter("@p18", DNSEnabled)
                , Database.NewDBParameter("@p19", actionNbr)
                , Database.NewDBParameter("@minutes", LDropMinHour)
                , Database.NewDBParameter("@recurring", LChkRecur)
                , Database.NewDBParameter("@waittime", LtxtRecurr)
                , Database.NewDBParameter("@Description", Description)
                );

                Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");

                // Maps 1, 2 and 3 to 4, 5 and 6, the type code that the scan-now and edit links
                // below pass back in their type parameter.
                int newType = actionNbr + 3;

                // The client table expects exactly 14 cells in this order; cells 10 and 13 stay
                // empty.
                string[] cols = new string[14];
                // When the target is added disabled, the scan-now link carries a disabled
                // attribute.
                cols[0] = "<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=" + newType + "&amp;UniqueInfo=" + (lastID) + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + "' " + (enabled == 0 ? "disabled='disabled'" : "") + @" class='btn scannow scanbtn'><img alt='' src='" + General.PathPrefix() + @"images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>";
                cols[1] = HttpUtility.HtmlEncode(servername);
                cols[2] = lastID.ToString();
                // The checkbox class follows the target kind: 2 is asset type, 1 is asset group
                // and anything else is report.
                cols[3] = "<input type='checkbox' class='checkenabled " + (actionNbr == 2 ? "assettypescanningenabled" : actionNbr == 1 ? "assetgroupscanningenabled" : "assetreportscanningenabled") + "' name='chkEnabled' " + CheckedAttribute(enabled) + " title='Enabled'/>";
                cols[4] = "<img src='" + General.PathPrefix() + "images/" + onmouseover + "' width='16' height='16'>";
                cols[5] = HttpUtility.HtmlEncode(type);
                cols[6] = HttpUtility.HtmlEncode(TypeText);
                cols[7] = HttpUtility.HtmlEncode(Description);
                // type=AssetGroup and AssetGroupScanID are the keys that LoadSchedule and
                // SaveSchedule read for asset group schedules.
                cols[8] = "<span class='lock'><a href='ShowSchedule.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=" + lastID + "' class='ShowAssetGroupSchedule showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show schedule</a></span>";
                cols[9] = "<span class='lock'><a href='ShowOptions.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=" + lastID + "' class='ShowAssetGroupOptions showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show options</a></span>";
                cols[10] = "";
                // The edit link carries the same type code and row ID as the scan-now link.
                cols[11] = "<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=" + newType + "&UniqueInfo=" + lastID + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='../../images/edit.png'/></a>";
                cols[12] = "<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>";
                cols[13] = "";
                jsreturnobject.AddedRows.Add(cols);
            }
            catch (Exception ex)
            {
                // As in UpdateDomainExclusion, only exceptions other than a plain CustomException
                // are written to the log file.
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex, ""); }
                jsreturnobject.Error = true;
                jsreturnobject.Emsg = ex.Message;

                // The error reply echoes originalvalue from the request in a single cell,
                // mirroring UpdateDomainExclusion.
                jsreturnobject.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
            }

            return jsreturnobject;
        }
    }
}
