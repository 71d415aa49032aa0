/*
 * Adds, updates and removes workgroup and Active Directory domain scanning targets and domain
 * exclusions for a scanning server. Each handler reads its inputs from the current request, runs
 * parameterized SQL through Database, and after each table change sets a matching column of the
 * tsysupdate row where Config=1 to getdate(). The add and update handlers return a JsReturnObject
 * whose AddedRows carry HTML-encoded cells and links for the client table, and they set Error and
 * Emsg when an exception is caught. ExcludeDomain writes its JsReturnObject to the response as
 * JSON itself. DeleteWorkgroup and RemoveDomainExclusion return nothing and do not catch
 * exceptions.
 */
using LS.Exceptions;
using GARTATRO.WS.Exclude;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Profile;

namespace GARTATRO.CF
{
    public static partial class ScanningServerActions
    {
        /// <summary>
        /// Adds a workgroup to the scanningserver.
        /// </summary>
        /// <param name="context">The context of the incoming call.</param>
        /// <returns>A JsReturnObject containing the result of this operation.</returns>
        private static JsReturnObject AddWorkgroup(HttpContext context)
        {
            // Every path returns this object, including the catch blocks, so the caller gets a
            // result even when an insert fails.
            JsReturnObject returnObject = new JsReturnObject();
            // Servername goes through UrlDecode on top of the request's own decoding, so a value
            // that still arrives percent-encoded is stored decoded; the other fields are used as
            // received.
            string scanningServer = HttpUtility.UrlDecode(context.Request["Servername"]);
            string workgroupName = context.Request["WorkgroupTxt"];

            string description = context.Request["Description"];
            // The checkbox posts "on" when ticked; any other value, including a missing field,
            // gives 0, so Enabled only ever receives 0 or 1.
            int enabled = (context.Request["enabledcheck"] == "on" ? 1 : 0);
            try
            {
                // Insert workgroup.
                string insertQuery = "INSERT INTO tsysASWorkgroups(Servername, Workgroup, Description, Enabled) VALUES(@p1,@p2,@p3,@p4)";
                var parameters = new System.Data.IDbDataParameter[]{
                    Database.NewDBParameter("@p1", scanningServer),
                    Database.NewDBParameter("@p2", workgroupName),
                    Database.NewDBParameter("@p3", description), 
                    Database.NewDBParameter("@p4", enabled)};
                // If this insert throws, control jumps to a catch block, so the tsysupdate stamp,
                // the returned row and the audit call below are all skipped.
                Database.ExecuteNonQuery(insertQuery, parameters);

                // Stamps AsWorkgroups only after the insert has succeeded.
                Database.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");

                // Builds a 14-cell row: a scan-now link with type=2, the server, the workgroup,
                // the enabled checkbox, icon, type label, name, description, scan method, two
                // empty cells, an edit link, a delete link and a trailing empty cell. Names are
                // URL-encoded inside hrefs and HTML-encoded in rel and text cells, and the scan
                // link gets disabled='disabled' when enabled is 0.
                returnObject.AddedRows.Add(new string[] { "<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=2&amp;UniqueInfo=" + HttpUtility.UrlEncode(workgroupName) + "&amp;Servername=" + HttpUtility.UrlEncode(scanningServer) + "' rel='" + HttpUtility.HtmlEncode(workgroupName) + "' " + (enabled == 0 ? "disabled='disabled'" : "") + " class='btn scannow scanbtn'><img alt='' src='" + General.PathPrefix() + "images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>",
                                                                 HttpUtility.HtmlEncode(scanningServer), 
                                                                 HttpUtility.HtmlEncode(workgroupName), 
                                                                 "<input type='checkbox' class='checkenabled workgroupscanningenabled' name='chkEnabled' " + CheckedAttribute(enabled) + " title='Enabled'/>",
                    string.Format("<img src='{0}images/workgroup.png' width='16' height='16'>", General.PathPrefix()),
                                                                 "Workgroup",
                                                                 HttpUtility.HtmlEncode(workgroupName),
                                                                 HttpUtility.HtmlEncode(description),
                                                                 "Autoscan",
                                                                 "",
                                                                 "",
                    string.Format("<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=2&UniqueInfo={0}&amp;Servername={1}' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + General.PathPrefix() + "images/edit.png'/></a>", HttpUtility.UrlEncode(workgroupName), HttpUtility.UrlEncode(scanningServer)),
                                                                 "<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>",
                                                                 ""
			});
                AuditLog.nk(2, "Added Scanning target of type 'Workgroup' with name '" + workgroupName + "'. (Scanning targets)", User.Current());
            }
            catch (SqlException Ex)
            {
                // Only the first error in the collection is examined; 2601 and 2627 are the SQL
                // Server numbers for a duplicate key in a unique index and in a unique or primary
                // key constraint.
                returnObject.Error = true;
                if (Ex.Errors[0].Number == 2601 || Ex.Errors[0].Number == 2627)
                {
                    returnObject.Emsg = "This workgroup already exists! \n Please enter a unique workgroup.";
                }
                else
                {
                    // Any other SQL Server error is reported as its ErrorCode and Message joined
                    // by ": ", and no row is added.
                    returnObject.Emsg = string.Concat(Ex.ErrorCode, ": ", Ex.Message);
                }
            }
            catch (SqlCeException Ex)
            {
                returnObject.Error = true;
                // 25016 is the SQL Server Compact native error for a duplicate value in a unique
                // index, so both database engines yield the same duplicate message.
                if (Ex.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This workgroup already exists! \n Please enter a unique workgroup.";
                }
                else
                {
                    returnObject.Emsg = string.Concat(Ex.ErrorCode, ": ", Ex.Message);
                }
            }
            catch (Exception exception)
            {
                // GetType is compared for exact equality, so only exceptions of exactly
                // CustomException skip the file log; subclasses of it are still logged.
                if (exception.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(exception, "");
                returnObject.Error = true;
                returnObject.Emsg = exception.Message;
                // On a general failure the row holds a single cell, the HTML-encoded originalvalue
                // field, instead of the 14-cell layout built on success.
                returnObject.AddedRows.Add(new string[]{ 
						HttpUtility.HtmlEncode(context.Request["originalvalue"])
					});
            }
            return returnObject;
        }

        /// <summary>
        /// Adds A Active directory domain to the scanningserver. This is a combination of an OU and Netbios.
        /// </summary>
        /// <param name="context">The context of the incoming call.</param>
        /// <returns>A JsReturnObject containing the result of this operation.</returns>
        private static JsReturnObject AddActiveDirectoryDomain(HttpContext context)
        {
            // Unlike AddWorkgroup, every request read sits inside the try, so a missing field that
            // causes a NullReferenceException below ends in the general catch.
            JsReturnObject returnObject = new JsReturnObject();
            try
            {
                string scanningServer = HttpUtility.UrlDecode(context.Request["Servername"]);
                string domainDns = context.Request["DomDNS"];
                string netbiosDomain = context.Request["DomNetbios"];
                string description = context.Request["Description"];
                int enabled = (context.Request["enabledcheck"] == "on" ? 1 : 0);
                // "ous" is a '$'-separated list of OU paths; if the field is absent, Split throws
                // on null and the general handler reports it.
                string[] OUList = context.Request["ous"].Split('$');
                // The DNS name gives the domain components appended to each OU, e.g.
                // "corp.example" becomes ["corp", "example"].
                string[] domainLabels = domainDns.Split('.');
                // Reads the same DomNetbios field as netbiosDomain, so both hold the same value;
                // sites use this copy and the domain row uses the other.
                string netbios = context.Request["DomNetbios"];
                for (int i = 0; i < OUList.Length; i++)
                {
                    // Keeps only the text before the first ",dc", e.g. "ou=Sales,dc=old,dc=net"
                    // becomes "ou=Sales". The split is ordinal and case-sensitive, so an uppercase
                    // ",DC" is not cut and stays in the path.
                    OUList[i] = OUList[i].Split(new string[] { ",dc" }, StringSplitOptions.None)[0];
                }
                foreach (string OU in OUList)
                {
                    // Empty entries from a leading, trailing or doubled '$' are skipped.
                    if (OU != "")
                    {
                        string tempOU = OU;
                        foreach (string label in domainLabels)
                        {
                            // Rebuilds the suffix from DomDNS, so the stored path always ends in
                            // the new domain: "ou=Sales" with "corp.example" becomes
                            // "ou=Sales,dc=corp,dc=example".
                            tempOU = tempOU + ",dc=" + label;
                        }

                        string insertQuery = "INSERT INTO tsysASOU(OU, Servername) VALUES(@p1,@p2)";
                        var parameters = new System.Data.IDbDataParameter[] {
                            Database.NewDBParameter("@p1", tempOU),
                            Database.NewDBParameter("@p2", scanningServer)};
                        // Each OU is inserted by its own statement; if one throws, the remaining
                        // OUs, the sites and the domain row are not written.
                        Database.ExecuteNonQuery(insertQuery, parameters);
                    }
                }
                // Stamps AsOU even when every entry was empty and nothing was inserted.
                Database.ExecuteDataset("UPDATE tsysupdate SET AsOU=getdate() WHERE Config=1");

                // Sites are stored per server and NetBIOS name, the same pair UpdateDomain later
                // deletes by.
                string[] siteList = (context.Request["sites"]).Split('$');
                foreach (string site in siteList)
                {
                    if (site != "")
                    {
                        string insertQuery = "INSERT INTO tsysASSites(Servername, Sitename, NetbiosName) VALUES(@p1,@p2,@p3)";
                        var parameters = new System.Data.IDbDataParameter[] {
                            Database.NewDBParameter("@p1", scanningServer),
                            Database.NewDBParameter("@p2", site),
                            Database.NewDBParameter("@p3", netbios)};
                        Database.ExecuteNonQuery(insertQuery, parameters);
                    }
                }
                // Stamps ASSites whether or not any site row was inserted.
                Database.ExecuteDataset("UPDATE tsysupdate SET ASSites=getdate() WHERE Config=1");
                // OUs and sites have already been written and stamped before this check. When
                // ValidChecksum rejects chksm against domainDns followed by netbiosDomain, the
                // domain row, its stamp, the returned row and the audit call are skipped, and the
                // object goes back with no rows and Error left unset.
                if (General.ValidChecksum(context.Request["chksm"], domainDns + netbiosDomain))
                {
                    string insertQuery = "INSERT INTO tsysASDomains(Servername, Domainname, Netbiosname, Description, Enabled) VALUES(@p1,@p2,@p3,@Description,@p4)";
                    var parameters = new System.Data.IDbDataParameter[]
				{
					Database.NewDBParameter("@p1", scanningServer),
					Database.NewDBParameter("@p2", domainDns),
					Database.NewDBParameter("@p3", netbiosDomain),
					Database.NewDBParameter("@Description", description),
					Database.NewDBParameter("@p4", enabled)
				};
                    Database.ExecuteNonQuery(insertQuery, parameters);

                    Database.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");


                    // Runs only on the checksum-passing path, after the domain insert and its
                    // stamp.
                    TouchDomainUserScanning();
                    // Same 14-cell layout as AddWorkgroup, but with type=1 and the key
                    // "dns|||netbios" in the edit link and hidden cell. The display cell has the
                    // form "corp.example(CORP)" with NetBIOS upper-cased, the same shape
                    // UpdateDomain splits on '(' and ')'. ToUpper throws on a null NetBIOS name,
                    // which ends in the general catch after the inserts above have already run.
                    returnObject.AddedRows.Add(
                   new string[]{ 
                        "<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=1&amp;UniqueInfo=" + HttpUtility.UrlEncode(domainDns) + "&amp;Servername=" + HttpUtility.UrlEncode(scanningServer) + "' " + (enabled == 0 ? "disabled='disabled'" : "") + " class='btn scannow scanbtn'><img alt='' src='" + General.PathPrefix() + "images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>",
                        HttpUtility.HtmlEncode(scanningServer), 
                        HttpUtility.HtmlEncode(domainDns  + "|||" + netbiosDomain), 
                        "<input type='checkbox' class='checkenabled activescanningenabled' name='chkEnabled' " + CheckedAttribute(enabled) + " title='Enabled'/>",
                        "<img src='" + General.PathPrefix() + "images/domain.gif' width='16' height='16'>",
                        "Active Directory Domain",
                    HttpUtility.HtmlEncode(domainDns  + "(" + netbiosDomain.ToUpper() + ")"),
                    HttpUtility.HtmlEncode(description),
                    "Active scanning",
						"<span class='lock'><a href='ShowOptions.aspx?type=ActiveScanning&amp;at=1&amp;Domain=" + HttpUtility.UrlEncode(domainDns) + "|||" + HttpUtility.UrlEncode(netbiosDomain) +  "&amp;Servername=" + HttpUtility.UrlEncode(scanningServer) +  "' class='ShowAssetGroupOptions showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show options</a></span>",
                        "",
                        string.Format("<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=1&UniqueInfo={0}&amp;Servername={1}' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + General.PathPrefix() + "images/edit.png'/></a>", HttpUtility.UrlEncode(domainDns) + "|||" + HttpUtility.UrlEncode(netbiosDomain), HttpUtility.UrlEncode(scanningServer)),
                        "<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>",
                        ""
						});
                    AuditLog.nk(2, "Added Scanning target of type 'Active directory domain' with name '" + domainDns + "'. (Scanning targets)", User.Current());
                }
            }
            catch (SqlException Ex)
            {
                returnObject.Error = true;
                if (Ex.Errors[0].Number == 2601 || Ex.Errors[0].Number == 2627)
                {
                    // An exception can come from an OU, site or domain insert, but the duplicate
                    // message always names the DNS name.
                    returnObject.Emsg = "This DNS name already exists! \n Please enter a unique DNS name.";
                }
                else
                {
                    returnObject.Emsg = string.Concat(Ex.ErrorCode, ": ", Ex.Message);
                }
            }
            catch (SqlCeException Ex)
            {
                returnObject.Error = true;
                if (Ex.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This DNS name already exists! \n Please enter a unique DNS name.";
                }
                else
                {
                    returnObject.Emsg = string.Concat(Ex.ErrorCode, ": ", Ex.Message);
                }
            }
            catch (Exception Ex)
            {
                // Same exact-type check as in AddWorkgroup: only exactly CustomException skips the
                // file log.
                if (Ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(Ex, "");
                returnObject.Error = true;
                returnObject.Emsg = Ex.Message;
                returnObject.AddedRows.Add(new string[]{ 
						HttpUtility.HtmlEncode(context.Request["originalvalue"])
					});
            }
            return returnObject;
        }

        /// <summary>
        /// Removes a workgroup from the scanningserver.
        /// </summary>
        /// <param name="context">The context of the incoming call.</param>
        private static void DeleteWorkgroup(HttpContext context)
        {
            // UniqueInfo holds the workgroup name and is not passed through UrlDecode again,
            // unlike Servername.
            string uniqueInfo = context.Request["UniqueInfo"];
            string Servername = HttpUtility.UrlDecode(context.Request["Servername"]);
            // Matches on server and name together, so a workgroup with the same name under another
            // scanning server is left alone.
            string removeDomainQuery = "DELETE FROM tsysASWorkgroups WHERE Servername=@p1 AND Workgroup=@p2";
            var removeDomainParameters = new System.Data.IDbDataParameter[] { Database.NewDBParameter("@p1", Servername), Database.NewDBParameter("@p2", uniqueInfo) };
            Database.ExecuteNonQuery(removeDomainQuery, removeDomainParameters);

            // Stamps AsWorkgroups even when no row matched and nothing was deleted; any exception
            // here propagates to the caller.
            Database.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Updates a workgroup.
        /// </summary>
        /// <param name="context">The context of the incoming call.</param>
        /// <returns>A JsReturnObject containing the result of this operation.</returns>
        private static JsReturnObject UpdateWorkgroup(HttpContext context)
        {
            JsReturnObject returnObject = new JsReturnObject();
            try
            {
                // The new name comes from "workgroup", and the name of the row being edited comes
                // from "UniqueInformation".
                string workgroup = context.Request["workgroup"];
                string scanningServer = HttpUtility.UrlDecode(context.Request["Servername"]);
                string originalWorkgroup = context.Request["UniqueInformation"];
                string description = context.Request["Description"];
                // This handler reads the checkbox from "enabled", whereas AddWorkgroup reads
                // "enabledcheck".
                int enabled = (context.Request["enabled"] == "on" ? 1 : 0);

                // Servername is set to the same value it is matched on, so only the name,
                // description and enabled flag change. The row is located by its original name,
                // and zero matching rows raises no error, so the row below is still returned.
                string updateQuery = "UPDATE tsysASWorkgroups SET Servername=@p1, Workgroup=@p2, Description=@p4, enabled=@p5 WHERE Servername=@p1 AND Workgroup=@p3";
                var updateParameters = new System.Data.IDbDataParameter[] {
                    Database.NewDBParameter("@p1", scanningServer),
                    Database.NewDBParameter("@p2",workgroup),
                    Database.NewDBParameter("@p3", originalWorkgroup),
                    Database.NewDBParameter("@p4", description),
                    Database.NewDBParameter("@p5", enabled)};
                Database.ExecuteNonQuery(updateQuery, updateParameters);

                Database.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");

                // Five cells: the new name, the description, the name again, an edit link keyed on
                // the new name and server, and enabled as "0" or "1".
                returnObject.AddedRows.Add(new string[]{
                    HttpUtility.HtmlEncode(workgroup),
                    HttpUtility.HtmlEncode(description),
                    HttpUtility.HtmlEncode(workgroup),
                           string.Format("<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=2&UniqueInfo={0}&amp;Servername={1}' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + General.PathPrefix() + "images/edit.png'/></a>", HttpUtility.UrlEncode(workgroup), HttpUtility.UrlEncode(scanningServer)),
                            enabled.ToString()
                });
            }
            catch (Exception Ex)
            {
                if (Ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(Ex, "");
                returnObject.Error = true;
                returnObject.Emsg = Ex.Message;
                // On failure the single cell echoes UniqueInformation, the original name, instead
                // of originalvalue.
                returnObject.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(context.Request["UniqueInformation"]) });
            }
            return returnObject;
        }

        /// <summary>
        /// Updates an Active Directory domain.
        /// </summary>
        /// <param name="context">The context of the incoming call.</param>
        /// <returns>A JsReturnObject containing the result of this operation.</returns>
        private static JsReturnObject UpdateDomain(HttpContext context)
        {
            // Names the stage that is running so a duplicate-key error can say what clashed. It
            // moves from "OU Filter" to "Site Filter" to "DNS name"; a duplicate during the site
            // inserts, for example, reports "This Site Filter already exists!".
            string originalTarget = "OU Filter";
            JsReturnObject returnObject = new JsReturnObject();
            try
            {
                string scanningServer = HttpUtility.UrlDecode(context.Request["Servername"]);
                string domainDns = context.Request["DomDNS"];
                string netbiosDomain = context.Request["Netbiosdomain"];
                string description = context.Request["Description"];
                int enabled = (context.Request["enabled"] == "on" ? 1 : 0);
                // Stamps ASSites before any table has changed; the site steps below stamp it
                // again.
                Database.ExecuteDataset("UPDATE tsysupdate SET ASSites=getdate() WHERE Config=1");

                // Same '$' split and ",dc" trimming as in AddActiveDirectoryDomain.
                string[] OUList = (context.Request["ous"]).Split('$');
                for (int i = 0; i < OUList.Length; i++)
                {
                    OUList[i] = OUList[i].Split(new string[] { ",dc" }, StringSplitOptions.None)[0];
                }
                string[] domainLabels = domainDns.Split('.');

                //The OUs, sites and domain of the original target are removed before the new ones are inserted.
                string originalDot = context.Request["UniqueInformation"].Split('(')[0];
                // "corp.example(CORP)" gives originalDot "corp.example" and originalNetbios
                // "CORP". A value without '(' makes index 1 throw IndexOutOfRangeException, which
                // the general catch reports before any delete has run.
                string originalNetbios = context.Request["UniqueInformation"].Split('(')[1].Split(')')[0];

                // Remove OUS.
                string removeOUQuery = "DELETE FROM tsysASOU WHERE OU like @p1 AND Servername=@p2";
                // The pattern becomes "%,dc=corp,dc=example", so every OU on this server ending in
                // the original suffix is deleted, whichever OUs it starts with.
                var parameters = new System.Data.IDbDataParameter[] { 
                    Database.NewDBParameter("@p1",  "%,dc=" + string.Join(",dc=", originalDot.Split('.'))), 
                    Database.NewDBParameter("@p2", scanningServer) };
                Database.ExecuteNonQuery(removeOUQuery, parameters);
                Database.ExecuteDataset("UPDATE tsysupdate SET AsOU=getdate() WHERE Config=1");

                // The posted OUs are reinserted under the new DomDNS labels, so a changed DNS name
                // moves the OUs to the new suffix.
                foreach (string OU in OUList)
                {
                    if (OU != "")
                    {
                        string tempOU = OU;
                        foreach (string label in domainLabels)
                        {
                            tempOU = tempOU + ",dc=" + label;
                        }
                        string insertOUQuery = "INSERT INTO tsysASOU(OU, Servername) VALUES(@p1,@p2)";
                        var insertOUParameters = new System.Data.IDbDataParameter[]{
                            Database.NewDBParameter("@p1", tempOU),
                            Database.NewDBParameter("@p2", scanningServer)};
                        Database.ExecuteNonQuery(insertOUQuery, insertOUParameters);
                    }
                }
                Database.ExecuteDataset("UPDATE tsysupdate SET AsOU=getdate() WHERE Config=1");

                //Remove The sites from the database.
                originalTarget = "Site Filter";
                // Sites are deleted by the original NetBIOS name and server, then reinserted under
                // the new NetBIOS name from "Netbiosdomain".
                string removeSiteQuery = "DELETE FROM tsysASSites WHERE NetbiosName=@p1 AND Servername=@p2";
                var removeSiteParameters = new System.Data.IDbDataParameter[]{
                    Database.NewDBParameter("@p1", originalNetbios),
                    Database.NewDBParameter("@p2", scanningServer)};
                Database.ExecuteNonQuery(removeSiteQuery, removeSiteParameters);
                Database.ExecuteDataset("UPDATE tsysupdate SET ASSites=getdate() WHERE Config=1");

                string[] siteList = (context.Request["sites"]).Split('$');
                foreach (string site in siteList)
                {
                    if (site != "")
                    {
                        string insertQuery = "INSERT INTO tsysASSites(Servername, Sitename, NetbiosName) VALUES(@p1,@p2,@p3)";
                        var parameters2 = new System.Data.IDbDataParameter[] { 
                            Database.NewDBParameter("@p1", scanningServer), 
                            Database.NewDBParameter("@p2", site), 
                            Database.NewDBParameter("@p3", netbiosDomain) };
                        Database.ExecuteNonQuery(insertQuery, parameters2);
                    }
                }
                Database.ExecuteDataset("UPDATE tsysupdate SET ASSites=getdate() WHERE Config=1");

                //Remove the domain from the targets.
                originalTarget = "DNS name";
                // The domain row is deleted by the original DNS name and server only; the original
                // NetBIOS name plays no part in this delete.
                string removeDomainQuery = "DELETE FROM tsysASDomains WHERE Domainname=@p1 AND Servername=@p2";
                var removeDomainParameters = new System.Data.IDbDataParameter[] { Database.NewDBParameter("@p1", originalDot), Database.NewDBParameter("@p2", scanningServer) };
                Database.ExecuteNonQuery(removeDomainQuery, removeDomainParameters);
                Database.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");

                // The checksum is checked only after all deletes and reinserts. When it fails, the
                // old domain row stays deleted, no new one is written, and the object returns with
                // no rows and Error unset.
                if (General.ValidChecksum(context.Request["chksm"], domainDns + netbiosDomain))
                {
                    string insertDomainQuery = "INSERT INTO tsysASDomains(Servername, Domainname, Netbiosname, Description, Enabled) VALUES(@p1,@p2,@p3,@Description,@p4)";
                    var insertDomainParameters = new System.Data.IDbDataParameter[] {
                            Database.NewDBParameter("@p1", scanningServer), 
                            Database.NewDBParameter("@p2", domainDns),
                            Database.NewDBParameter("@p3", netbiosDomain),
                            Database.NewDBParameter("@Description", description),
                            Database.NewDBParameter("@p4", enabled) };
                    Database.ExecuteNonQuery(insertDomainQuery, insertDomainParameters);
                    Database.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");


                    TouchDomainUserScanning();
                    // Five cells: the "dns(NETBIOS)" display, the description, the "dns|||netbios"
                    // key, an edit link, and enabled as "0" or "1". The edit icon uses a fixed
                    // "../../images" path rather than General.PathPrefix.
                    returnObject.AddedRows.Add(new string[]{
                        HttpUtility.HtmlEncode(domainDns +  "(" + netbiosDomain.ToUpper()+ ")"),
                        HttpUtility.HtmlEncode(description),
                        HttpUtility.HtmlEncode(domainDns + "|||" + netbiosDomain),
					    string.Format("<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=1&UniqueInfo={0}&amp;Servername={1}' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='../../images/edit.png'/></a>", HttpUtility.UrlEncode(domainDns) + "|||" + HttpUtility.UrlEncode(netbiosDomain), HttpUtility.UrlEncode(scanningServer)),
                        enabled.ToString()
                            });
                }
            }
            catch (SqlException Ex)
            {
                returnObject.Error = true;
                if (Ex.Errors[0].Number == 2601 || Ex.Errors[0].Number == 2627)
                {
                    // The message includes the stage recorded in originalTarget when the exception
                    // was thrown.
                    returnObject.Emsg = "This " + originalTarget + " already exists! \n Please enter a unique DNS name.";
                }
                else
                {
                    returnObject.Emsg = string.Concat(Ex.ErrorCode, ": ", Ex.Message);
                }
            }
            catch (SqlCeException Ex)
            {
                returnObject.Error = true;
                if (Ex.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This " + originalTarget + " already exists! \n Please enter a unique DNS name.";
                }
                else
                {
                    returnObject.Emsg = string.Concat(Ex.ErrorCode, ": ", Ex.Message);
                }
            }
            catch (Exception Ex)
            {
                if (Ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(Ex, "");
                returnObject.Error = true;
                returnObject.Emsg = Ex.Message;
                returnObject.AddedRows.Add(new string[]
				{ 
						HttpUtility.HtmlEncode(context.Request["originalvalue"])
					});
            }
            return returnObject;
        }

        /// <summary>
        /// Adds a domain to the exclude table.
        /// </summary>
        private static void ExcludeDomain()
        {
            // The current handler must be a Page, because the cast runs before the try and the
            // JSON result is written through it.
            System.Web.UI.Page currentPage = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject returnObject = new JsReturnObject();
            try
            {
                string scanningServer = HttpUtility.UrlDecode(context.Request["Servername"]);
                string domainname = context.Request["domainToExclude"];

                // Only the exact string "true" selects the global branch; any other value, or a
                // missing field, excludes the domain on the named server alone.
                bool isGlobal = context.Request["isGlobal"] == "true";
                string error = "";
                // The checksum covers the domain name alone. If it fails, nothing is written and
                // the JSON sent has no rows and no error.
                if (General.ValidChecksum(context.Request["chksm"], domainname))
                {
                    //First see if this entry already exists.
                    string scanQuery = "SELECT DomainName FROM tsysDomainExclude WHERE Servername = @ServerName AND DomainName = @DomainName";
                    var scanParameters = new System.Data.IDbDataParameter[] { Database.NewDBParameter("@ServerName", scanningServer), 
                                                                               Database.NewDBParameter("@DomainName", domainname) };
                    // A non-null scalar means a row was found. This flag is for the requested
                    // server only and is used in both branches, later deciding whether a row is
                    // returned.
                    bool exists = Database.ExecuteScalar(scanQuery, scanParameters) != null;

                    if (isGlobal)
                    {
                        // Walks every row of tsysASServers, checking and inserting for each one
                        // separately.
                        DataTable scanServerData = Database.ExecuteDataset("SELECT ServerName FROM tsysASServers");
                        int alreadyExistingCount = 0;
                        //Add exclusion for all servers.
                        foreach (DataRow scanserver in scanServerData.Rows)
                        {
                            //Check if the domain is not already excluded in a particular server.
                            string scanQuery2 = "SELECT DomainName FROM tsysDomainExclude WHERE Servername = @ServerName AND DomainName = @DomainName";
                            var scanParameters2 = new System.Data.IDbDataParameter[] {
                                Database.NewDBParameter("@ServerName", scanserver["ServerName"].ToString()), 
                                Database.NewDBParameter("@DomainName", domainname) };
                            bool exists2 = Database.ExecuteScalar(scanQuery2, scanParameters2) != null;

                            if (!exists2)
                            {
                                string insertQuery = "INSERT INTO tsysDomainExclude(ServerName, DomainName) VALUES(@p1, @p2)";
                                var parameters2 = new System.Data.IDbDataParameter[] { Database.NewDBParameter("@p1", scanserver["ServerName"]), Database.NewDBParameter("@p2", domainname) };
                                Database.ExecuteNonQuery(insertQuery, parameters2);
                            }
                            else
                            {
                                // Counts the servers that already had the exclusion, for the
                                // message check below.
                                alreadyExistingCount++;
                            }
                        }

                        //Message handling:
                        if (alreadyExistingCount > 0)
                        {
                            // An error is set only when every server already had the exclusion:
                            // with one server when the count is 1, or with n servers when the
                            // count equals n. With 3 servers and 1 already excluded, the other 2
                            // get inserts and no error is set.
                            if (scanServerData.Rows.Count == 1)
                            {
                                error = "This domain is already excluded.";
                            }
                            else if (scanServerData.Rows.Count > 1)
                            {
                                if (scanServerData.Rows.Count == alreadyExistingCount)
                                {
                                    error = "This domain is already exluded in all scanservers.";
                                }
                            }
                        }

                    }
                    else
                    {
                        // The non-global path inserts only for the requested server, and only when
                        // the lookup above found no row.
                        if (!exists)
                        {
                            string insertQuery = "INSERT INTO tsysDomainExclude(ServerName, DomainName) VALUES(@p1, @p2)";
                            var parameters2 = new System.Data.IDbDataParameter[] { Database.NewDBParameter("@p1", scanningServer), Database.NewDBParameter("@p2", domainname) };
                            Database.ExecuteNonQuery(insertQuery, parameters2);
                        }
                        else
                        {
                            error = "This domain is already excluded.";
                        }
                    }

                    //All done succesfully, handle response to jQuery.
                    if (string.IsNullOrEmpty(error))
                    {
                        // The DomainExclusions stamp is set only when no error message was
                        // produced.
                        Database.ExecuteNonQuery("UPDATE tsysupdate SET DomainExclusions=getdate() WHERE Config=1");

                        // A row is returned only if the requested server lacked the exclusion. In
                        // the global case, if only that server already had it, inserts for the
                        // other servers still happen and are stamped, but the reply carries no row
                        // and no error.
                        if (!exists)
                        {
                            returnObject.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(domainname) });
                        }
                    }
                    else
                    {
                        returnObject.Error = true;
                        returnObject.Emsg = error;
                    }
                }
            }
            catch (Exception Ex)
            {
                if (Ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(Ex, "");
                returnObject.Error = true;
                returnObject.Emsg = Ex.Message;
                returnObject.AddedRows.Add(new string[]
				{ 
						HttpUtility.HtmlEncode(context.Request["originalvalue"])
					});
            }
            // Written after the try/catch, so both success and error results reach the response as
            // JSON.
            currentPage.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Remove a domain from the exclude table.
        /// </summary>
        internal static void RemoveDomainExclusion()
        {
            // There is no try here, so any exception propagates to the caller.
            HttpContext context = HttpContext.Current;

            string scanningServer = HttpUtility.UrlDecode(context.Request["Servername"]);

            string domain = context.Request["Domain"];
            // Deletes the exclusion for the given server only; exclusions added on other servers
            // by the global path remain.
            string removeDomainQuery = "DELETE FROM tsysDomainExclude WHERE DomainName = @p1 and ServerName = @p2";
            var removeDomainParameters = new System.Data.IDbDataParameter[] { Database.NewDBParameter("@p1", domain), Database.NewDBParameter("@p2", scanningServer) };
            Database.ExecuteNonQuery(removeDomainQuery, removeDomainParameters);
            // Stamps DomainExclusions even when no row matched and nothing was deleted.
            Database.ExecuteNonQuery("UPDATE tsysupdate SET DomainExclusions=getdate() WHERE Config=1");
        }
    }
}
