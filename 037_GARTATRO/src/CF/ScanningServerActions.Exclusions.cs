/*
 * Handles three kinds of request from the scanning-server pages, each reading its inputs from
 * HttpContext.Current.Request and writing its reply straight to the response. One turns a CIDR
 * prefix length and a server's configured thread count into a text scan-time estimate. Another
 * reads an uploaded CSV and inserts one IP scan range per row. The third adds a scanning exclusion
 * (Windows computer, domain, asset type, IP address or event) for one server or for every row of
 * tsysASServers. The import and exclusion methods collect their outcome in a JsReturnObject and
 * write it as JSON once at the end, so errors are reported in that object rather than thrown to
 * the caller.
 */
using GARTATRO.WS.Exclude;
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using GARTATRO.Exceptions;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace GARTATRO.CF
{
    public static partial class ScanningServerActions
    {
        /// <summary>
        /// Estimates how long scanning an IP range takes and writes "duration,colour,ip/range" as
        /// plain comma-separated text. The address count comes from the prefix length, and the time
        /// assumes 4 seconds per address shared across the server's IPscanThreads.
        /// </summary>
        private static void GetScanEstimate()
        {
            // The handler is cast to Page only to reach its Response; the request values all come
            // from the context.
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            string serverName = context.Request["servername"];
            var threads = 0;
            long totalAddresses = 0;

            
            // A missing or non-numeric range leaves totalAddresses at 0, so the estimate comes out
            // as zero seconds rather than failing.
            try
            {
                var ipCount = int.Parse(context.Request["range"]);
                // Each step down in prefix length doubles the count; for example, range 24 gives
                // 2^(32-24) = 256 addresses.
                totalAddresses = (int)Math.Pow(2, (32 - ipCount));
            }
            catch
            {
                //no a correct iprange
            }

            const string sql = "SELECT IPscanThreads from tsysASServers WHERE servername = @servername";
            IDbDataParameter[] parameters =
            {
                Database.NewDBParameter("@servername", serverName),
            };

            // If several rows match the server name, the loop below keeps the thread count of the
            // last one; with no match, threads stays 0.
            var dt = Database.ExecuteDataset(sql, parameters);

            foreach (DataRow dataRow in dt.Rows)
            {
                threads = int.Parse(dataRow["IPscanThreads"].ToString());
            }
            
            // Worked example: 256 addresses * 4 / 8 threads = 128 seconds. The division is integer
            // division on longs, so any fraction of a second is dropped.
            var curSeconds = totalAddresses * 4 / threads;

            var timeInSeconds = curSeconds;

            var style = "#000";

            // 14400 seconds is four hours; longer estimates are coloured red for the client.
            if (timeInSeconds > 14400)
            {
                style = "#FF0000";
            }

            // TimeSpan splits the seconds into parts: 128 becomes "0 days 0 hours 2 minutes 8
            // second(s)".
            var t = TimeSpan.FromSeconds(timeInSeconds);
            var answer = string.Format("{0} days {1} hours {2} minutes {3} second(s)", t.Days, t.Hours, t.Minutes, t.Seconds);

            // Only the echoed ip/range part is HTML-encoded, because it comes straight from the
            // request; the duration and colour are built here.
            page.Response.Write(answer + "," + style + "," + HttpUtility.HtmlEncode(context.Request["ip"] + "/" + context.Request["range"]));
        }

        /// <summary>
        /// Imports IP scan ranges from an uploaded .csv into tsysIPScanRanges for the server named
        /// in the request. Rows that fail are skipped and listed in Emsg. The whole import is
        /// flagged as an error only when the file is rejected or no row at all was inserted.
        /// </summary>
        private static void ImportIpRangesFromCsv()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            // The upload control is looked up by the ID "FileUpload" on the current page, so the
            // posting form has to use that control ID.
            var fil = (FileUpload)page.FindControl("FileUpload");
            var ErrorText = "";
            var returnObject = new JsReturnObject();

            // Clearing the response first means the JSON written at the end is the only body the
            // client receives.
            context.Response.Clear();
            if (fil.PostedFile != null && fil.PostedFile.ContentLength > 0)
            {
                // The extension check compares lower case, so ".CSV" is accepted too.
                var fileExtension = Path.GetExtension(fil.FileName).ToLower();
                try
                {
                    if (fileExtension != ".csv")
                    {
                        ErrorText += "Only file extensions .csv are allowed.";
                        throw new CustomException(ErrorText);
                    }

                    using (var inputStream = fil.PostedFile.InputStream)
                    {
                        var addedValue = 0;
                        // Each element of the result is one row's fields as a string array; the -1
                        // argument is passed through to General.ParseCSV unchanged.
                        var csvValues = General.ParseCSV(inputStream, -1);

                        if (csvValues.Count > 0)
                        {
                            foreach (string[] csvFields in csvValues)
                            {
                                // A row is processed only if its first field is not "start ip" and
                                // its second is not "end ip" (both must differ, compared
                                // case-insensitively) and it has more than nine fields. This skips
                                // a header row with either column title.
                                if ((csvFields[0].ToLower() != "start ip" && csvFields[1].ToLower() != "end ip") && csvFields.Length > 9)
                                {
                                    // Only the CSV-driven columns are parameters. All seven days
                                    // are enabled, every day time gets the same @p9 value,
                                    // Recurring is 0 and Minutes and Waittime are 1, so imported
                                    // ranges share one fixed schedule.
                                    const string sqlQuery = "INSERT INTO tsysIPScanRanges(Servername,Ipstart, Ipend, Enabled, PingTimeout, IPIgnoreWindows, DontPing, Day1, Day2, Day3, Day4, Day5, Day6, Day7, Day1time, Day2time, Day3time, Day4time, Day5time, Day6time, Day7time, NoSSH, Recurring, Minutes, Waittime, SSHport, SIPport, SavePingedIP, Description, IPIgnoreKnownWindows) "
                                    + "VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,1,1,1,1,1,1,1,@p9, @p9, @p9, @p9, @p9, @p9, @p9,@p8,0,1,1,@p10,@p14,@p11, @p12,@p13)";

                                    // The server name is URL-decoded here, unlike in the other
                                    // methods, which read servername as sent.
                                    var serverName = HttpUtility.UrlDecode(context.Request["servername"]);
                                    try
                                    {
                                        //Strips off the leading zero's
                                        var startIp = Regex.Replace(csvFields[0], "0*([0-9]+)", "${1}").Trim();
                                        var endIp = Regex.Replace(csvFields[1], "0*([0-9]+)", "${1}").Trim();
                                        
                                        // Column layout: 0 start IP, 1 end IP, 2 description, 3
                                        // ping timeout, 4 ignore Windows, 5 don't ping, 6 no SSH,
                                        // 7 save pinged IP, 8 ignore known Windows, 9 SSH port, 10
                                        // SIP port. Every numeric field goes through int.Parse, so
                                        // a non-number fails the row.
                                        var description = csvFields[2];
                                        var enabled = 1;
                                        var pingtimeout = int.Parse(csvFields[3]);
                                        var ignoreKnownWindows = int.Parse(csvFields[8]);
                                        var donotping = int.Parse(csvFields[5]);
                                        var noSSH = int.Parse(csvFields[6]);
                                        var savepingedip = int.Parse(csvFields[7]);
                                        var ignoredWindows = int.Parse(csvFields[4]);
                                        var sshPort = int.Parse(csvFields[9]);
                                        var sipPort = int.Parse(csvFields[10]);
                                        // Every imported range gets this fixed time of day; the
                                        // time is not read from the file.
                                        const string sshTime = "12:00";

                                        // The blank check runs after the integer parsing, so a row
                                        // that is blank and also has bad numbers reports the parse
                                        // error instead of "no range specified".
                                        if (startIp == "" || endIp == "")
                                        {
                                            throw new CustomException("no range specified");
                                        }

                                        IDbDataParameter[] parameters =
                                        {
                                            Database.NewDBParameter("@p1", serverName),
                                            Database.NewDBParameter("@p2", startIp),
                                            Database.NewDBParameter("@p3", endIp),
                                            Database.NewDBParameter("@p4", enabled),
                                            Database.NewDBParameter("@p5", pingtimeout),
                                            Database.NewDBParameter("@p6", ignoredWindows),
                                            Database.NewDBParameter("@p7", donotping),
                                            Database.NewDBParameter("@p8", noSSH),
                                            Database.NewDBParameter("@p9", sshTime),
                                            Database.NewDBParameter("@p10", sshPort),
                                            Database.NewDBParameter("@p11", savepingedip),
                                            Database.NewDBParameter("@p12", description),
                                            Database.NewDBParameter("@p13", ignoreKnownWindows),
                                            Database.NewDBParameter("@p14", sipPort)
                                        };           

                                        int sqlResult;
                                        // addedValue counts only rows whose insert returned
                                        // without throwing; the id handed back in sqlResult is not
                                        // used here.
                                        Database.ExecuteInsert(sqlQuery, out sqlResult, parameters);

                                        addedValue++;
                                    }
                                    catch (Exception ee)
                                    {
                                        // A failing row whose first field reads "start ip" is
                                        // treated as a header and left out of the error list.
                                        if (csvFields[0].ToLower() != "start ip")
                                        {
                                            // The explanatory heading is added once, before the
                                            // first failed row. Later failures only append "<br>"
                                            // lines beneath it.
                                            if (ErrorText == "")
                                            {
                                                ErrorText += " Some of the rows in the csv could not be imported! Could be that the key has already been imported, or some information is missing. <br><br> Not imported Ranges";
                                            }
                                            // Rows with at least one IP field show "start-end"
                                            // plus the error. Fully blank IP fields show only the
                                            // error. Each part is HTML-encoded because the text is
                                            // shown as HTML.
                                            if (csvFields[0] != "" || csvFields[1] != "")
                                            {
                                                ErrorText = ErrorText + "<br>" + HttpUtility.HtmlEncode(csvFields[0]) + "-" + HttpUtility.HtmlEncode(csvFields[1]) + "      " + HttpUtility.HtmlEncode(ee.Message);
                                            }
                                            else
                                            {
                                                ErrorText = ErrorText + "<br>" + HttpUtility.HtmlEncode(ee.Message);
                                            }
                                            // Emsg is set while Error stays false, so a partly
                                            // successful import still reaches the client with the
                                            // list of skipped ranges.
                                            returnObject.Emsg = ErrorText;
                                        }
                                    }
                                }
                            }

                            // When nothing was inserted, the collected row errors are carried into
                            // this exception. The outer catch then wraps it and sets Error.
                            if (addedValue == 0)
                            {
                                throw new Exception("There are no valid entries in this file, or the file does not have the correct format. <br><br>" + returnObject.Emsg);
                            }
                        }
                    }

                    // The audit entry is written only when the import got this far, that is, when
                    // the extension was .csv and either rows were added or the parsed file was
                    // empty.
                    AuditLog.CreateLog(1, "Imported IP Ranges from file '" + fil.FileName + "'. (Scanning targets)", User.Current());
                }
                catch (Exception ees)
                {
                    // Any failure (wrong extension, parse failure, no valid rows) replaces the row
                    // error list with this prefix plus the exception message.
                    returnObject.Error = true;
                    returnObject.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries. <br><br>" + ees.Message;
                }
            }
            else
            {
                // This branch covers a missing upload or a zero-length file.
                returnObject.Error = true;
                returnObject.Emsg = " Filesize has to be between 0Mb and 50MB.";
            }

            context.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Adds one scanning exclusion, with the kind chosen by the "exclusions" value from 1 to 5.
        /// When isGlobal is "true", the exclusion is written for every server in tsysASServers;
        /// otherwise only for the requested server. New rows are returned in AddedRows as five
        /// strings: icon HTML, type label, value, encoded comment and a last column. SQL
        /// duplicate-key errors and CustomException messages become Emsg. Any other exception is
        /// logged to file as well.
        /// </summary>
        internal static void AddScanExclusion()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();

            try
            {
                var errorText = "";

                var comment = context.Request["comment"];
                // Only the exact lowercase string "true" makes the exclusion global.
                bool isGlobal = context.Request["isGlobal"] == "true";
                var Servername = context.Request["servername"];
                var assetname = context.Request["excludewindows"];
                var domainName = context.Request["domainName"];
                // The split runs before the branch on the exclusion kind, so every request needs
                // an excludedTypes value. Without one, the general catch below reports the
                // exception.
                var split = context.Request["excludedTypes"].Split(',');

                if (context.Request["exclusions"] == "1")
                {
                    //windowscomputers
                    const string chkForDupCompEx = "SELECT AssetName FROM TsysDonotscan WHERE Servername = @ServerName AND Assetname=@Assetname";
                    // This duplicate check always looks only at the requested server, even when
                    // the exclusion is global. Its result later decides whether a row is returned
                    // to the client.
                    IDbDataParameter[] windCompParameters =
                    {
                        Database.NewDBParameter("@ServerName", Servername),
                        Database.NewDBParameter("@Assetname", assetname)
                    };

                    var duplicateCompEx = Database.ExecuteScalar(chkForDupCompEx, windCompParameters) != null;

                    // Nothing is written unless the checksum check passes for the asset name.
                    // Otherwise this branch does nothing and an empty result object is returned.
                    if (General.ValidChecksum(context.Request["chksm"], assetname))
                    {
                        if (isGlobal)
                        {

                            // In the global case each server is checked and inserted separately,
                            // so servers that already hold the asset are skipped while the others
                            // still get it.
                            var scanServers = Database.ExecuteDataset("SELECT ServerName FROM tsysASServers", new IDbDataParameter[0]);
                            var countDuplicates = 0;
                            foreach (DataRow dataRow in scanServers.Rows)
                            {
                                const string chkforduplicates = "SELECT AssetName FROM TsysDonotscan WHERE Servername = @ServerName AND Assetname=@Assetname";
                                IDbDataParameter[] windCompParametersInGlobal =
                                {
                                    Database.NewDBParameter("@ServerName", dataRow["ServerName"].ToString()),
                                    Database.NewDBParameter("@Assetname", assetname)
                                };

                                var wind = Database.ExecuteScalar(chkforduplicates, windCompParametersInGlobal) != null;

                                if (!wind)
                                {
                                    const string sqlQuery = "INSERT INTO TsysDonotscan(AssetName, Comment, ServerName) VALUES(@p1, @p2,@p3)";
                                    IDbDataParameter[] windowsParameterqs =
                                    {
                                        Database.NewDBParameter("@p1", assetname),
                                        Database.NewDBParameter("@p2", comment),
                                        Database.NewDBParameter("@p3", dataRow["ServerName"]),
                                    };

                                    Database.ExecuteNonQuery(sqlQuery, windowsParameterqs);
                                }
                                else
                                {
                                    countDuplicates = countDuplicates + 1;
                                }
                            }
                            // A duplicate is reported as an error only when there is a single
                            // server, or when every server already had the asset. A partial
                            // overlap counts as success.
                            if (countDuplicates > 0)
                            {
                                if (scanServers.Rows.Count == 1)
                                {
                                    errorText = "This computer is already excluded.";
                                }
                                else if (scanServers.Rows.Count > 1 && scanServers.Rows.Count == countDuplicates)
                                {
                                    errorText = "This computer is already exluded in all scanservers.";
                                }
                            }
                        }
                        else
                        {
                            // In the per-server case a duplicate means nothing is inserted and the
                            // error is set.
                            if (!duplicateCompEx)
                            {
                                const string sqlQuery = "INSERT INTO TsysDonotscan(AssetName, Comment, ServerName) VALUES(@p1, @p2,@p3)";
                                IDbDataParameter[] windowsParameterqs =
                                {
                                    Database.NewDBParameter("@p1", assetname),
                                    Database.NewDBParameter("@p2", comment),
                                    Database.NewDBParameter("@p3", Servername),
                                };

                                Database.ExecuteNonQuery(sqlQuery, windowsParameterqs);
                            }
                            else
                            {
                                errorText = "This computer is already excluded.";
                            }
                        }
                        if (string.IsNullOrEmpty(errorText))
                        {
                            // The DoNotScan timestamp on the Config=1 row is refreshed after any
                            // successful add.
                            Database.ExecuteNonQuery("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1", new IDbDataParameter[0]);

                            // The asset name goes into the row unencoded, unlike the comment. The
                            // row is sent only when the requested server did not already have the
                            // exclusion.
                            if (!duplicateCompEx)
                            {
                                var dat = new[]
                            {
                                "<img src='../../images/cok.gif' width='16' height='16' />",
                                "Windows Computer",
                                assetname,
                                HttpUtility.HtmlEncode(comment),
                                ""
                            };

                                returnObject.AddedRows.Add(dat);
                            }
                        }
                        else
                        {
                            returnObject.Error = true;
                            returnObject.Emsg = errorText;
                        }

                        // This audit entry is written whenever the checksum passed, including when
                        // a duplicate error was returned.
                        AuditLog.CreateLog(2, "Added Exclusion of type 'Windows computer'. (Scanning exclusions)", User.Current());
                    }
                }

                else if (context.Request["exclusions"] == "2")
                {
                    //domains
                    if (General.ValidChecksum(context.Request["chksm"], domainName))
                    {

                        // Domains follow the same steps as computers: a duplicate check against
                        // the requested server, then either a per-server loop or a single insert.
                        const string chkforduplicates = "SELECT DomainName FROM tsysDomainExclude WHERE Servername = @ServerName AND DomainName = @DomainName";
                            IDbDataParameter[] windowsDomainParametersGlobal = 
                            {
                                Database.NewDBParameter("@ServerName", Servername),
                                Database.NewDBParameter("@DomainName", domainName)
                            };
                        var duplicateDomain = Database.ExecuteScalar(chkforduplicates, windowsDomainParametersGlobal) != null;
                        

                        // For a global add, servers that already exclude the domain are counted
                        // and skipped. The error is raised only if there is one server or all
                        // servers are duplicates.
                        if (isGlobal)
                        {
                            var scanServers = Database.ExecuteDataset("SELECT ServerName FROM tsysASServers", new IDbDataParameter[0]);
                            var countDuplicates = 0;
                            foreach (DataRow dataRow in scanServers.Rows)
                            {
                                const string chkforduplicates2 = "SELECT DomainName FROM tsysDomainExclude WHERE Servername = @ServerName AND DomainName = @DomainName";
                                IDbDataParameter[] windowsDomainParametersGlobal2 = 
                                {
                                    Database.NewDBParameter("@ServerName", dataRow["ServerName"].ToString()),
                                    Database.NewDBParameter("@DomainName", domainName)
                                };

                                var samba = Database.ExecuteScalar(chkforduplicates2, windowsDomainParametersGlobal2) != null;

                                if (!samba)
                                {
                                    const string sqlQuery = "INSERT INTO tsysDomainExclude(ServerName, DomainName, Comment) VALUES(@p1, @p2, @p3)";
                                    IDbDataParameter[] domainExParameters =
                                    {
                                        Database.NewDBParameter("@p1", dataRow["ServerName"]),
                                        Database.NewDBParameter("@p2", domainName),
                                        Database.NewDBParameter("@p3", comment)
                                    };

                                    Database.ExecuteNonQuery(sqlQuery, domainExParameters);
                                }
                                else
                                {
                                    countDuplicates++;
                                }
                            }
                            if (countDuplicates > 0)
                            {
                                if (scanServers.Rows.Count == 1)
                                {
                                    errorText = "This domain is already excluded.";
                                }
                                else if (scanServers.Rows.Count > 1 && scanServers.Rows.Count == countDuplicates)
                                {
                                    errorText = "This domain is already exluded in all scanservers.";
                                }
                            }
                        }
                        else
                        {
                            if (!duplicateDomain)
                            {
                                const string sqlQuery = "INSERT INTO tsysDomainExclude(ServerName, DomainName, Comment) VALUES(@p1, @p2, @p3)";
                                IDbDataParameter[] domainExParameters =
                                {
                                    Database.NewDBParameter("@p1", Servername),
                                    Database.NewDBParameter("@p2", domainName),
                                    Database.NewDBParameter("@p3", comment)
                                };

                                Database.ExecuteNonQuery(sqlQuery, domainExParameters);
                            }
                            else
                            {
                                errorText = "This domain is already excluded.";
                            }
                        }

                        // On success the DomainExclusions timestamp is refreshed. The returned row
                        // is added only if the requested server had no entry before.
                        if (string.IsNullOrEmpty(errorText))
                        {
                            Database.ExecuteNonQuery("UPDATE tsysupdate SET DomainExclusions=getdate() WHERE Config=1", new IDbDataParameter[0]);
                            if (!duplicateDomain)
                            {
                                var dat = new[]
                            {
                                "<img src='../../images/domain.gif' width='16' height='16' />",
                                "Domain",
                                domainName,
                                HttpUtility.HtmlEncode(comment),
                                ""
                            };

                                returnObject.AddedRows.Add(dat);
                            }
                        }
                        else
                        {
                            returnObject.Error = true;
                            returnObject.Emsg = errorText;
                        }

                        // As with computers, the audit entry is written once the checksum passes,
                        // whatever the duplicate outcome.
                        AuditLog.CreateLog(2, "Added Exclusion of type 'Domain exclusion'. (Scanning exclusions)",
                                           User.Current());
                    }
                }
                else if (context.Request["exclusions"] == "3")
                {
                    //assettypes
                    var iconPath = "";
                    // countadded counts non-empty type IDs, so input like "," or "" ends up at
                    // zero and triggers the required-field error below.
                    var countadded = 0;
                    for (var i = 0; i < split.Length; i++)
                    {
                        if (!split[i].Equals(""))
                        {
                            // Asset types are inserted without a duplicate check. An existing pair
                            // fails at the database, and the SqlException or SqlCeException catch
                            // reports it.
                            if (isGlobal)
                            {
                                var scanServers = Database.ExecuteDataset("SELECT ServerName FROM tsysASServers", new IDbDataParameter[0]);
                                foreach (DataRow dataRow in scanServers.Rows)
                                {
                                    const string sqlQuery = "insert into tsysAssetTypeExclude(AssetType, ServerName, Comment) VALUES(@assettype,@ScanServer, @Comment)";
                                    IDbDataParameter[] assetTypeParameters =
                                    {
                                        Database.NewDBParameter("@assettype", split[i]),
                                        Database.NewDBParameter("@ScanServer", dataRow["ServerName"]),
                                        Database.NewDBParameter("@Comment", comment),
                                    };

                                    Database.ExecuteNonQuery(sqlQuery, assetTypeParameters);
                                }
                            }
                            else
                            {
                                const string sqlQuery = "insert into tsysAssetTypeExclude(AssetType, ServerName, Comment) VALUES(@assettype,@ScanServer, @Comment)";
                                IDbDataParameter[] assetTypeParameters =
                                {
                                    Database.NewDBParameter("@assettype", split[i]),
                                    Database.NewDBParameter("@ScanServer", Servername),
                                    Database.NewDBParameter("@Comment", comment),
                                };

                                Database.ExecuteNonQuery(sqlQuery, assetTypeParameters);
                            }
                            // The timestamp is refreshed once per type in the list, inside the
                            // loop.
                            Database.ExecuteNonQuery(
                            "UPDATE tsysupdate SET AssetTypeExclusions=getdate() WHERE Config=1", new IDbDataParameter[0]);

                            // The display name and icon are looked up after the insert. A type ID
                            // with no matching tsysAssetTypes row is still inserted and counted
                            // but adds no row to AddedRows.
                            const string getAssetType = "select AssetTypename, AssetTypeIcon16 from tsysAssetTypes where AssetType = @assettype";
                            IDbDataParameter[] assetTypeGetnameParameters =
                            {
                                Database.NewDBParameter("@assettype", split[i])
                            };

                            var assetTypeRows = Database.ExecuteDataset(getAssetType, assetTypeGetnameParameters);

                            foreach (DataRow row in assetTypeRows.Rows)
                            {
                                // The icon file name is URL-encoded so that it cannot break out of
                                // the src attribute.
                                iconPath = "../../images/" + HttpUtility.UrlEncode(row["AssetTypeIcon16"].ToString());
                                returnObject.AddedRows.Add(new[]
                                {
                                    "<img src='" + iconPath + "' width='16' height='16' />",
                                    "Assettype",
                                    HttpUtility.HtmlEncode(row["AssetTypename"].ToString()),
                                    HttpUtility.HtmlEncode(comment),
                                    ""
                                });
                            }
                            countadded++;
                        }
                    }
                    if (countadded == 0)
                    {
                        // The message text is passed through Tr.Do before it is sent.
                        throw new CustomException("* " + Tr.Do("This field is required", new object[0]));
                    }

                    AuditLog.CreateLog(2, "Added Exclusion of type 'Assettype exclusion'. (Scanning exclusions)",
                                    User.Current());
                }
                else if (context.Request["exclusions"] == "4")
                {
                    // The checksum is checked against the raw IPaddress value. If it fails,
                    // nothing is written and an empty result object is returned.
                    if (General.ValidChecksum(context.Request["chksm"], context.Request["IPaddress"]))
                    {
                        // This statement serves the per-server path below; the global loop sets
                        // the same text again for each server.
                        string sqlQuery = "INSERT INTO tsysIPExclude(Servername, IPaddress, Comment) VALUES(@p1,@p2,@p3)";

                        var ipAddress = context.Request["IPaddress"];

                        var ipval = "";

                        // A value containing '-' is treated as a range "start-end". Any text after
                        // a second '-' is ignored, since only the first two parts are used.
                        var splitip = ipAddress.Split('-');
                        if (splitip.Length > 1)
                        {
                            // Leading zeros are stripped from the stored form only; the checks
                            // below run on the raw octets, which int.Parse reads the same way.
                            var startip = Regex.Replace(splitip[0], "0*([0-9]+)", "${1}");
                            var endip = Regex.Replace(splitip[1], "0*([0-9]+)", "${1}");

                            if (splitip[0].Split('.').Length == 4 && splitip[1].Split('.').Length == 4)
                            {
                                int fd;
                                var ipoctet = splitip[0].Split('.');

                                //Check if the IP address is a valid v4 IP
                                for (var i = 0; i < 4; i++)
                                {
                                    var isValidIp = Int32.TryParse(ipoctet[i], out fd);
                                    if (!isValidIp)
                                    {
                                        throw new CustomException("Please enter a valid IP v4 range.");
                                    }
                                    if (ipoctet[i].Length > 4)
                                    {
                                        throw new CustomException("Please enter a valid IP v4 range.");
                                    }
                                    if (int.Parse(ipoctet[i]) > 255)
                                    {
                                        throw new CustomException("Please enter a valid IP v4 range.");
                                    }
                                }

                                // The end address is validated with the same three checks as the
                                // start.
                                var ipoct = splitip[1].Split('.');

                                for (var i = 0; i < 4; i++)
                                {
                                    var isValidIp = Int32.TryParse(ipoct[i], out fd);
                                    if (!isValidIp)
                                    {
                                        throw new CustomException("Please enter a valid IP v4 range.");
                                    }
                                    if (ipoct[i].Length > 4)
                                    {
                                        throw new CustomException("Please enter a valid IP v4 range.");
                                    }
                                    if (int.Parse(ipoct[i]) > 255)
                                    {
                                        throw new CustomException("Please enter a valid IP v4 range.");
                                    }
                                }

                            }
                            else
                            {
                                throw new CustomException("Please enter a valid IP v4 range.");
                            }

                            if (int.Parse(splitip[0].Split('.')[0]) > int.Parse(splitip[1].Split('.')[0]))
                            {
                                throw new CustomException("The end IP should be bigger than the start IP of the range");
                            }

                            // This check applies only when the first octets match. For example,
                            // 10.3.x.x-10.2.x.x is rejected here.
                            if (int.Parse(splitip[0].Split('.')[0]) == int.Parse(splitip[1].Split('.')[0]))
                            {
                                if (int.Parse(splitip[0].Split('.')[1]) > int.Parse(splitip[1].Split('.')[1]))
                                {
                                    throw new CustomException("The end IP should be bigger than the start IP of the range");
                                }
                            }

                            // This check on the third octet runs only when the first two octets
                            // match.
                            if (int.Parse(splitip[0].Split('.')[0]) == int.Parse(splitip[1].Split('.')[0]))
                            {
                                if (int.Parse(splitip[0].Split('.')[1]) == int.Parse(splitip[1].Split('.')[1])) 
                                {
                                    if (int.Parse(splitip[0].Split('.')[2]) > int.Parse(splitip[1].Split('.')[2]))
                                    {
                                        throw new CustomException("The end IP should be bigger than the start IP of the range");
                                    }
                                }
                            }
                            

                            // This check on the last octet runs only when the first three match,
                            // so equal start and end addresses are accepted.
                            if (int.Parse(splitip[0].Split('.')[0]) == int.Parse(splitip[1].Split('.')[0]))
                            {
                                if (int.Parse(splitip[0].Split('.')[1]) == int.Parse(splitip[1].Split('.')[1]))
                                {
                                    if (int.Parse(splitip[0].Split('.')[2]) == int.Parse(splitip[1].Split('.')[2]))
                                    {
                                        if (int.Parse(splitip[0].Split('.')[3]) > int.Parse(splitip[1].Split('.')[3]))
                                        {
                                            throw new CustomException("The end IP should be bigger than the start IP of the range");
                                        }
                                    }
                                }
                            }

                            ipval = startip + "-" + endip;
                        }
                        else
                        {
                            // A single address is stored zero-stripped after the same four-octet
                            // validation as a range end.
                            ipval = Regex.Replace(splitip[0], "0*([0-9]+)", "${1}");

                            if (splitip[0].Split('.').Length == 4)
                            {
                                int fd;
                                var ipoctet = splitip[0].Split('.');

                                //Check if the IP address is a valid v4 IP
                                for (var i = 0; i < 4; i++)
                                {
                                    var isValidIp = Int32.TryParse(ipoctet[i], out fd);
                                    if (!isValidIp)
                                    {
                                        throw new CustomException("Please enter a valid IP v4 range.");
                                    }
                                    if (ipoctet[i].Length > 4)
                                    {
                                        throw new CustomException("Please enter a valid IP v4 range.");
                                    }
                                    if (int.Parse(ipoctet[i]) > 255)
                                    {
                                        throw new CustomException("Please enter a valid IP v4 range.");
                                    }
                                }
                            }
                            else
                            {
                                throw new CustomException("Please enter a valid IP v4 range.");
                            }
                        }

                        // IP exclusions have no duplicate query. A repeated address is caught
                        // through the database error codes handled below.
                        if (isGlobal)
                        {
                            var scanServers = Database.ExecuteDataset("SELECT ServerName FROM tsysASServers", new IDbDataParameter[0]);
                            foreach (DataRow dataRow in scanServers.Rows)
                            {
                                sqlQuery = "INSERT INTO tsysIPExclude(Servername, IPaddress, Comment) VALUES(@p1,@p2,@p3)";
                                IDbDataParameter[] paramsA =
                                {
                                    Database.NewDBParameter("@p1", dataRow["ServerName"]),
                                    Database.NewDBParameter("@p2", ipval),
                                    Database.NewDBParameter("@p3", comment)
                                };

                                Database.ExecuteNonQuery(sqlQuery, paramsA);
                            }

                            // A single row is returned for a global add, even though one database
                            // row is inserted per server.
                            var dataRow1 = new[]
                            {
                                "<img src='../../images/network.gif' width='16' height='16' />",
                                "IP Address",
                                HttpUtility.HtmlEncode(ipval),
                                HttpUtility.HtmlEncode(comment),
                                ""
                            };

                            returnObject.AddedRows.Add(dataRow1);
                        }
                        else
                        {
                            // This path reuses the sqlQuery text set above, with the requested
                            // server name.
                            IDbDataParameter[] paramss =
                            {
                                Database.NewDBParameter("@p1", Servername),
                                Database.NewDBParameter("@p2", ipval),
                                Database.NewDBParameter("@p3", comment)
                            };

                            Database.ExecuteNonQuery(sqlQuery, paramss);
                            var dataRow = new[]
                            {
                                "<img src='../../images/network.gif' width='16' height='16' />",
                                "IP Address",
                                HttpUtility.HtmlEncode(ipval),
                                HttpUtility.HtmlEncode(comment),
                                ""
                            };

                            returnObject.AddedRows.Add(dataRow);
                        }

                        // This UPDATE has no WHERE clause, so IpExcluxions is set on every row of
                        // TsysUpdate.
                        Database.ExecuteNonQuery("UPDATE TsysUpdate SET IpExcluxions = GETDATE()", new IDbDataParameter[0]);

                        AuditLog.CreateLog(2, "Added Exclusion of type 'IP Address exclusion'. (Scanning exclusions)",
                                           User.Current());
                    }
                }
                else if (context.Request["exclusions"] == "5")
                {
                    //Events
                    int outptu;
                    // The TryParse result is checked only after the empty test. An empty EventID
                    // gets the format message, and any other non-integer gets the numeric message.
                    var eventCodeResult = int.TryParse(context.Request["EventID"], out outptu);
                    if (string.IsNullOrEmpty(context.Request["EventID"].ToString()))
                    {
                        throw new CustomException("The event ID was not in a correct format");
                    }
                    else if (!eventCodeResult)
                    {
                        throw new CustomException("The event ID must be a numeric value.");
                    }

                    // Despite the variable name, this holds the event source name, not the ID.
                    var eventID = context.Request["Sourcename"];
                    if (string.IsNullOrEmpty(eventID))
                    {
                        throw new CustomException("The event name was empty");
                    }

                    const string sqlQuery = "INSERT INTO tsyseventignore(Sourcename, Eventcode, Comment) VALUES(@source,@code, @Comment)";
                    IDbDataParameter[] eventExParameters =
                    {
                        Database.NewDBParameter("@source", eventID),
                        Database.NewDBParameter("@code", outptu),
                        Database.NewDBParameter("@Comment", comment),
                    };
                    // sqlResult receives the value ExecuteInsert hands back and becomes the fifth
                    // column of the returned row. This is the only exclusion kind that fills that
                    // column.
                    int sqlResult;
                    Database.ExecuteInsert(sqlQuery, out sqlResult, eventExParameters);
                    Database.ExecuteNonQuery("UPDATE tsysupdate SET EventsIgnore=getdate() WHERE Config=1", new IDbDataParameter[0]);

                    // Source and code are joined with spaces into one display value, for example
                    // "Application     1000".
                    var dataRow = new[]
                        {
                            "<img src='../../images/bugsmall.png' width='16' height='16' />",
                            "Eventsource - Eventid",
                            HttpUtility.HtmlEncode(eventID + "     " + outptu),
                            HttpUtility.HtmlEncode(comment),
                            sqlResult.ToString()
                        };

                    returnObject.AddedRows.Add(dataRow);

                    AuditLog.CreateLog(2, "Added Exclusion of type 'Eventsource - Event ID exclusion'. (Scanning exclusions)",
                                           User.Current());
                }
            }
            catch (SqlException exception)
            {
                // SQL Server errors 2601 and 2627 are unique index and unique constraint
                // violations. Every duplicate, whatever its exclusion kind, is reported with the
                // same IP address message.
                returnObject.Error = true;
                if (exception.Errors[0].Number == 2601 || exception.Errors[0].Number == 2627)
                {
                    returnObject.Emsg = "This IP address already exists! \n Please enter a unique IP address.";
                }
                else
                {
                    returnObject.Emsg = exception.ErrorCode + ": " + exception.Message;
                }
            }
            catch (SqlCeException exception)
            {
                returnObject.Error = true;
                // The compact-database error 25016 is mapped to the same already-exists message as
                // the SQL Server duplicate codes.
                if (exception.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This IP address already exists! \n Please enter a unique IP address.";
                }
                else
                {
                    returnObject.Emsg = exception.ErrorCode + ": " + exception.Message;
                }
            }
            catch (Exception exception)
            {
                // CustomException carries validation messages meant for the user, so only other
                // exception types are written to the error log.
                if (exception.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(exception, "");
                }

                returnObject.Error = true;
                returnObject.Emsg = exception.Message;

                // The failure row holds just the encoded originalvalue, a single column instead of
                // the usual five.
                returnObject.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
            }

            // Each branch and catch falls through to this single write, so the client always
            // receives one JSON object.
            page.Response.Write(returnObject.GetJson());
        }
    }
}
