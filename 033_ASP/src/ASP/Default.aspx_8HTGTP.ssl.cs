/*
 * Renders the scanning Credentials page as HTML by writing markup straight to the response from
 * the DataTables and the hasherror flag that the base class fills in Page_Load. On the first
 * construction only, the constructor reads a shared string resource and a list of dependencies
 * into static fields. FrameworkInitialize then points each instance at that resource and registers
 * two content templates, HeadContent and MainContent, whose render delegates run inside the
 * Scanning.master layout. The head part writes script and styles that embed the IP-range
 * credential IDs and hide the hash column unless a hash mismatch was found. The main part writes
 * the global, custom and mapping credential tables, calling the base class helpers GetType, InUse
 * and CheckLoginAssigned for per-row text.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace ASP
{
    
    
    /// <summary>
    ///scanning_credentials_default_aspx
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class scanning_credentials_default_aspx : global::scanning_Credentials_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the first constructor call has filled the two static fields below, so later
        /// page instances skip reading the resource and building the dependencies.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the page's string resource; each WriteUTF8ResourceString call below copies a slice
        /// of it by offset and length.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the six dependency paths, which FrameworkInitialize adds to every
        /// instance.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        ///scanning_credentials_default_aspx Constructor
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_credentials_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Scanning/Credentials/Default.aspx";
            if ((global::ASP.scanning_credentials_default_aspx.@__initialized == false)) {
                // The resource must be loaded before FrameworkInitialize passes it to
                // SetStringResourcePointer, because the render methods read from it by offset.
                global::ASP.scanning_credentials_default_aspx.@__stringResource = this.ReadStringResource();
                // The list holds the page itself, both master pages and their code files.
                dependencies = new string[6];
                dependencies[0] = "~/Scanning/Credentials/Default.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Scanning/Scanning.master";
                dependencies[4] = "~/Scanning/Scanning.master.cs";
                dependencies[5] = "~/Scanning/Credentials/Default.aspx.cs";
                global::ASP.scanning_credentials_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.scanning_credentials_default_aspx.@__initialized = true;
            }
            // Runs for every instance, outside the one-time block; ScriptTimeout is measured in
            // seconds.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        ///Control Tree Builder - Builds control tree for control
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            // Defers HeadContent output to __RenderContent1, which runs when the placeholder
            // renders, after Page_Load has filled the data tables.
            __ctrl.SetRenderMethodDelegate(this.__RenderContent1);
        }
        
        /// <summary>
        ///Render Method - HeadContent
        ///</summary>
        private void __RenderContent1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            // The resource slices are consecutive, and each one starts where the previous one
            // ended. For example, 0 + 276 gives 276 for the next call and 276 + 1109 gives 1385
            // after that, so a change in length to one slice shifts every later offset.
            this.WriteUTF8ResourceString(__w, 0, 276, true);
            // Each IP-range CredID is written with a leading comma, and the literal that follows
            // closes the list with "];". The IDs therefore extend array text written just before
            // them; with no rows, only that preceding text remains.
            foreach (DataRow dr in tsysIPRangeCredentials.Rows)
            {
                __w.Write(",");
                __w.Write(dr["CredID"]);
            }
            // From here on, the PathPrefix result is interleaved between consecutive resource
            // slices, so each pair writes the prefix and then the text that continues after it.
            __w.Write("];\r\n\r\n            window.table = MakeConfigtablesArray(\"#mapcredentials\", \"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 276, 1109, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 1385, 1427, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 2812, 2699, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 5511, 5033, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 10544, 838, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 11382, 2012, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 13394, 439, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 13833, 1533, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 15366, 2310, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 17676, 2278, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 19954, 3380, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 23334, 2752, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 26086, 1654, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 27740, 1465, true);
            // When there is no hash mismatch, the sixth column (first-child plus five siblings) is
            // hidden in both header and body; this is the checkhash column of the credential rows.
            // When hasherror is true, the column stays visible.
            if (!hasherror) {
                __w.Write("\r\n            #CredentialsTable thead tr th:first-child + th + th + th + th + th, #CredentialsTable tbody tr td:first-child + td + td + td + td + td {\r\n                display: none;\r\n            }\r\n        ");
            }
            // Odd body rows get the grey background; this rule and the closing style tag are
            // written whatever the value of hasherror.
            __w.Write("\r\n        \r\n        #CredentialsTable tbody tr:nth-child(2n + 1) {\r\n            background: #f0f0f0 none repeat scroll 0 0;\r\n        }\r\n    </style>\r\n\r\n\r\n");
        }
        
        /// <summary>
        ///Control Tree Builder - Builds control tree for control
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            // Defers MainContent output to __RenderContent2, which __BuildControlTree registers
            // under that placeholder name.
            __ctrl.SetRenderMethodDelegate(this.__RenderContent2);
        }
        
        /// <summary>
        ///Render Method - MainContent
        ///</summary>
        private void __RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            // The header, the action buttons and the template download links come first; each
            // image and action URL is formed by writing the PathPrefix result followed by the
            // relative path.
            __w.Write("\r\n    <div class=\"configbartop\"> Credentials <a href=\"http://www.vendor-help.example/kb/108/creating-and-mapping-scanning-credentials.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\r\n\r\n    <a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("Scanning/Credentials/credentialsactions.aspx?action=addcred\" rel=\"CredentialsTable\" title=\"Add new Credential\" class=\"btn addcred\" ><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add new Credential</a>            \r\n        <a class=\"btn\" title=\"Import Credentials\" href=\"#\" id=\"importBtn\" style=\"margin-left: 5px\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/import.png\" style=\"width: 13px\"/><span>&nbsp;Import</span></a>\r\n               &nbsp;&nbsp; <a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("templates/Credential Import.xls\" target=\"_blank\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/page_excel.png\" align=\"absmiddle\"/>&nbsp;Download template (Excel 95+)</a>\r\n    &nbsp;&nbsp;<a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("templates/Credential Import.xlsx\" target=\"_blank\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            // A fixed table row is completed by these slices and literals and closed at the </tr>
            // below; its edit and delete links use the same credentialsactions.aspx URLs as the
            // custom rows.
            this.WriteUTF8ResourceString(__w, 29205, 708, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 29913, 392, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/online.png\" style=\"margin: 0 auto;\"/></td>\r\n                    <td style=\"text-align: center;\" class=\"lock\"><a class=\"editcred\" title=\"Edit credential\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("Scanning/Credentials/credentialsactions.aspx?action=editcred\"><img src=\"../../images/edit.png\" /></a></td>\r\n                    <td style=\"text-align: center;\" class=\"lock\"><a class=\"table-action-deletelink\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("Scanning/Credentials/credentialsactions.aspx?action=delcred\" title=\"Delete credential\"><img src=\"../../images/delete16.png\" /></a></td>\r\n            </tr>\r\n            ");
            // Each global row is matched by exact Credname. A row whose name matches none of the
            // four strings writes nothing, and duplicate names write duplicate rows.
            foreach (DataRow dr in Globalcredentials.Rows)
            {
                // Windows and SNMP rows end with an empty cell; SSH and VMware rows end with a
                // clear link instead, using action clearsshcred or clearvmwarecred.
                if (dr["Credname"].ToString() == "Global Windows")
                {
                    __w.Write("\r\n            <tr class=\"gbcreduneven ");
                    // An empty Username adds the problemrow class, and CheckLoginAssigned then
                    // fills the login cell with a red "no login assigned" note.
                    if (dr["Username"].ToString() == "") {
                        __w.Write(" problemrow");
                    }
                    __w.Write("\">\r\n                <td class=\"credentialType lock\" title=\"Windows\">Windows</td>\r\n                <td width=\"120\" class=\"lock\">Windows</td>\r\n  \t            <td width=\"120\" class=\"lock\">Global Windows</td>\r\n                <td class=\"login lock\">");
                    __w.Write(CheckLoginAssigned(dr["Username"].ToString()));
                    __w.Write("</td>\r\n                <td width=\"80\" style=\"text-align: center\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/online.png\" style=\"margin: 0 auto;\"/></td>\r\n                <td style=\"text-align: center\" class=\"lock\">");
                    // A checkhash of exactly "0" shows the online icon; any other value shows the
                    // bug icon with the hash-mismatch title.
                    __w.Write((dr["checkhash"].ToString() == "0") ? "<img src=\"" + GARTATRO.General.PathPrefix() + "images/online.png\" style=\"margin: 0 auto;\"/>" : "<img src=\"" + GARTATRO.General.PathPrefix() + "images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Credential and website hashes don't match.\"/>");
                    __w.Write("</td>\r\n                <td style=\"text-align: center;\"><a title=\"Edit Global Windows Credentials\" class=\"editGlobalCred\" href=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("Scanning/Credentials/credentialsactions.aspx?action=editglobal&id=windows\"><img alt=\"edit\" src=\"../../images/edit.png\" /></a></td>\r\n                <td></td>\r\n                </tr>\r\n            ");
                }
                if (dr["Credname"].ToString() == "Global SNMP")
                {
                    // The SNMP row's opening markup comes from a resource slice, so, unlike the
                    // other three, this block does not read Username for problemrow or login text.
                    this.WriteUTF8ResourceString(__w, 30305, 364, true);
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/online.png\" style=\"margin: 0 auto;\"/></td>\r\n                <td style=\"text-align: center\" class=\"lock\">");
                    __w.Write((dr["checkhash"].ToString() == "0") ? "<img src=\"" + GARTATRO.General.PathPrefix() + "images/online.png\" style=\"margin: 0 auto;\"/>" : "<img src=\"" + GARTATRO.General.PathPrefix() + "images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Credential and website hashes don't match.\"/>");
                    __w.Write("</td>\r\n                <td style=\"text-align: center;\"><a title=\"Edit Global SNMP Credentials\" class=\"editGlobalCred\" href=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("Scanning/Credentials/credentialsactions.aspx?action=editglobal&id=SNMP\"><img alt=\"edit\" src=\"../../images/edit.png\" /></a></td>\r\n                <td></td>\r\n                </tr>\r\n            ");
                }
                if (dr["Credname"].ToString() == "Global SSH")
                {
                    __w.Write("\r\n                <tr class=\"gbcreduneven ");
                    if (dr["Username"].ToString() == "") {
                        __w.Write(" problemrow");
                    }
                    __w.Write("\">\r\n                <td class=\"credentialType  lock\" title=\"SSH\">SSH</td>\r\n                <td width=\"120\" class=\"lock\">SSH</td>\r\n                <td width=\"120\" class=\"lock\">Global SSH</td>\r\n                <td class=\"login lock\">");
                    __w.Write(CheckLoginAssigned(dr["Username"].ToString()));
                    __w.Write("</td>\r\n                <td width=\"80\" style=\"text-align: center\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/online.png\" style=\"margin: 0 auto;\"/></td>\r\n                <td style=\"text-align: center\" class=\"lock\">");
                    __w.Write((dr["checkhash"].ToString() == "0") ? "<img src=\"" + GARTATRO.General.PathPrefix() + "images/online.png\" style=\"margin: 0 auto;\"/>" : "<img src=\"" + GARTATRO.General.PathPrefix() + "images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Credential and website hashes don't match.\"/>");
                    __w.Write("</td>\r\n                <td style=\"text-align: center;\"><a title=\"Edit Global SSH Credentials\" class=\"editGlobalCred\" href=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("Scanning/Credentials/credentialsactions.aspx?action=editglobal&id=SSH\"><img alt=\"edit\" src=\"../../images/edit.png\" /></a></td>\r\n                <td><a class=\"clearglob\" title=\"Clear credential\" href=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("Scanning/Credentials/credentialsactions.aspx?action=clearsshcred\"><img src=\"../../images/delete16.png\" /></a></td>\r\n                </tr>\r\n              ");
                }
                if (dr["Credname"].ToString() == "Global VMWare")
                {
                    // VMware uses the gbcredeven class, while the Windows and SSH rows built here
                    // use gbcreduneven.
                    __w.Write("\r\n                <tr class=\"gbcredeven ");
                    if (dr["Username"].ToString() == "") {
                        __w.Write(" problemrow");
                    }
                    __w.Write("\">\r\n                <td  class=\"credentialType lock\" title=\"VMware\">VMware</td>\r\n                <td width=\"120\" class=\"lock\">VMware</td>\r\n                <td width=\"120\" class=\"lock\">Global VMware</td>\r\n                <td class=\"login lock\">");
                    __w.Write(CheckLoginAssigned(dr["Username"].ToString()));
                    __w.Write("</td>\r\n                <td width=\"80\" style=\"text-align: center\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/online.png\" style=\"margin: 0 auto;\"/></td>\r\n                <td style=\"text-align: center\" class=\"lock\">");
                    __w.Write((dr["checkhash"].ToString() == "0") ? "<img src=\"" + GARTATRO.General.PathPrefix() + "images/online.png\" style=\"margin: 0 auto;\"/>" : "<img src=\"" + GARTATRO.General.PathPrefix() + "images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Credential and website hashes don't match.\"/>");
                    __w.Write("</td>\r\n                <td style=\"text-align: center;\"><a title=\"Edit Global VMware Credentials\" class=\"editGlobalCred\" href=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("Scanning/Credentials/credentialsactions.aspx?action=editglobal&id=VMware\"><img alt=\"edit\" src=\"../../images/edit.png\" /></a></td>\r\n                <td><a class=\"clearglob\" title=\"Clear credential\" href=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("Scanning/Credentials/credentialsactions.aspx?action=clearvmwarecred\"><img src=\"../../images/delete16.png\" /></a></td>\r\n            </tr>   \r\n            ");
                }
            }

            // Custom credentials follow the global rows, with one table row per DataRow and the tr
            // id set to its CredID.
            foreach (DataRow dr in Credentials.Rows)
            {
                __w.Write("\r\n  \r\n                <tr id=\"");
                __w.Write(dr["CredID"]);
                __w.Write("\">\r\n  \t                    <td><img src=\"../../images/");
                // Picks the icon file name: any type whose GetType text contains SNMP collapses to
                // SNMP. For example, Credtype 5 gives SNMP(v3) and so SNMP16.png, Credtype 3 gives
                // SSH16.png, and an unknown type gives error16.png.
                __w.Write(GetType(dr["Credtype"], dr["Flags"].ToString()).IndexOf("SNMP") > -1 ? "SNMP" : GetType(dr["Credtype"], dr["Flags"].ToString()));
                __w.Write("16.png\" /></td>\r\n                        <td width=\"120\" class=\"lock\">");
                // Type, name and username text pass through HtmlEncode before output.
                __w.Write(HttpUtility.HtmlEncode(GetType(dr["Credtype"], dr["Flags"].ToString())));
                __w.Write("</td>\r\n                        <td width=\"120\" class=\"lock\">");
                __w.Write(HttpUtility.HtmlEncode(dr["Credname"]));
                __w.Write("</td>\r\n                        <td width=\"120\" class=\"lock\">");
                __w.Write(HttpUtility.HtmlEncode(dr["Username"]));
                __w.Write("</td>\r\n                        <td width=\"80\" style=\"text-align: center\" class=\"lock\">\r\n                            ");
                // The (int) cast expects CredID to be boxed as an int, and any other value throws
                // InvalidCastException. InUse reports whether any of the four mapping tables
                // references the ID; otherwise the red "Not mapped" label is written.
                if (InUse((int)dr["CredID"]))
                {
                    __w.Write("\r\n                            <img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/online.png\" style=\"margin: 0 auto;\"/>\r\n                            ");
                }
                else
                {
                    __w.Write("\r\n                                    <span class=\"rred\">Not mapped</span>\r\n                            ");
                }
                __w.Write("\r\n               \r\n                        </td>\r\n                        <td style=\"text-align: center\" class=\"lock\">");
                // Uses the same checkhash rule as the global rows: only "0" gives the online icon.
                __w.Write((dr["checkhash"].ToString() == "0") ? "<img src=\"" + GARTATRO.General.PathPrefix() + "images/online.png\" style=\"margin: 0 auto;\"/>" : "<img src=\"" + GARTATRO.General.PathPrefix() + "images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Credential and website hashes don't match.\"/>");
                __w.Write("</td>\r\n                        <td style=\"text-align: center;\"><a class=\"editcred\" title=\"Edit credential\" href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("Scanning/Credentials/credentialsactions.aspx?action=editcred\"><img src=\"../../images/edit.png\" /></a></td>\r\n                        <td style=\"text-align: center;\"><a class=\"table-action-deletelink\" href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("Scanning/Credentials/credentialsactions.aspx?action=delcred\" title=\"Delete credential\"><img src=\"../../images/delete16.png\" /></a></td>\r\n                </tr>\r\n           ");
            }

            // The hidden hasherror input carries the same flag that controls the head CSS, written
            // as "1" or "0" into the page.
            __w.Write("\r\n        </tbody>\r\n    </table>\r\n    <input id=\"hasherror\" type=\"hidden\" value=\"");
            __w.Write(hasherror ? "1" : "0");
            __w.Write("\"/>\r\n    <br class=\"clear\"/><br />\r\n\r\n\r\n<div class=\"configbar\">Credential Mapping <a href=\"http://www.vendor-help.example/kb/108/creating-and-mapping-scanning-credentials.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\r\n  <div class=\"content\">\r\n   <a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping&new=1\" title=\"Map Credential\" class=\"btn addmapping\" rel=\"mapcredentials\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 30669, 503, true);

            // Collects the credentials of the current mapping group; they are written as one table
            // row when the group ends, and then the list is replaced with an empty one.
            var creds = new List<Tuple<int, string, string>>();
            // Grouping assumes that rows with equal mapping and type are adjacent; if they are
            // interleaved, one mapping appears as several table rows.
            for (int i = 0; i < CredentialMappings.Rows.Count; i++)
            {
                creds.Add(new Tuple<int, string, string>(Int32.Parse(CredentialMappings.Rows[i]["CredID"].ToString()), CredentialMappings.Rows[i]["Credname"].ToString(), CredentialMappings.Rows[i]["Credtype"].ToString()));
                // A group ends at the last row, or when the next row differs in mapping or type.
                // For example, rows (mapping A, type T, cred 5), (A, T, cred 7) and (B, T, cred 9)
                // give one table row listing 5 and 7 after i = 1, and one listing 9 after i = 2.
                if (i + 1 >= CredentialMappings.Rows.Count
                    || CredentialMappings.Rows[i]["mapping"].ToString() != CredentialMappings.Rows[i + 1]["mapping"].ToString()
                    || CredentialMappings.Rows[i]["type"].ToString() != CredentialMappings.Rows[i + 1]["type"].ToString())
                {
                    __w.Write("\r\n                <tr>\r\n                    <td valign=\"top\"><img src=\"../../images/");
                    // The icon, itemID, type and mapping cells all come from the group's last row,
                    // i, not its first.
                    __w.Write(HttpUtility.HtmlEncode(CredentialMappings.Rows[i]["icon"]));
                    __w.Write("\" width=\"16\" height=\"16\" /></td>\r\n                    <td axis=\"id\" class=\"lock nodisplay\">");
                    __w.Write(HttpUtility.HtmlEncode(CredentialMappings.Rows[i]["itemID"]));
                    __w.Write("</td>\r\n                    <td valign=\"top\" class=\"lock\" axis=\"type\">");
                    __w.Write(HttpUtility.HtmlEncode(CredentialMappings.Rows[i]["type"]));
                    __w.Write("  </td>\r\n                    <td valign=\"top\" class=\"lock\" axis=\"DomainName\">");
                    __w.Write(HttpUtility.HtmlEncode(CredentialMappings.Rows[i]["mapping"]));
                    __w.Write("</td>\r\n                    <td valign=\"top\" class=\"lock\" width=\"240\" valign=\"top\">\r\n                        <div class=\"CredentialBlock\">\r\n                            <div class=\"SortWrap\">\r\n                                <ul ");
                    // Only groups that are not Windows Computer get the sortable list class,
                    // per-item remove links and the trailing Global Credentials item; Windows
                    // Computer groups also switch the add button icon from plus to arrow_refresh.
                    if (CredentialMappings.Rows[i]["type"].ToString() != "Windows Computer")
                    {
                        __w.Write("class=\"SortCredentialList\"");
                    }
                    __w.Write(">\r\n                                   ");
                    // j counts only listed credentials, so a CredID of 0 is skipped without
                    // leaving a gap. For example, IDs 5, 0 and 7 yield li ids 1_5 and 2_7.
                    int j = 0;
                    foreach (var credential in creds)
                    {
                        if (credential.Item1 != 0)
                        {
                            j++;
                            __w.Write("\r\n\r\n                                    <li id=\"");
                            __w.Write(j);
                            __w.Write("_");
                            __w.Write(credential.Item1);
                            __w.Write("\" title=\"drag to change scan priority\">\r\n                                        <img width=\"10\" height=\"10\" class=\"litypeimg\" src=\"../../images/");
                            // GetType is called with empty flags, so Credtype 2 gives SNMP(v1/v2);
                            // the Replace chain strips that suffix, as it does for SNMP(v3), which
                            // leaves SNMP16.png.
                            __w.Write(GetType(credential.Item3, "").Replace("(v3)", "").Replace("(v1)", "").Replace("(v2)", "").Replace("(v1/v2)", ""));
                            __w.Write("16.png\"/>\r\n                                        <div style=\"display: inline; \" class=\"liText credname");
                            __w.Write(credential.Item1);
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(credential.Item2));
                            __w.Write("</div>\r\n                                        ");
                            if (CredentialMappings.Rows[i]["type"].ToString() != "Windows Computer")
                            {
                                __w.Write("\r\n                                            <a href=\"#\" class=\"liDelete\" rel=\"");
                                __w.Write(credential.Item1.ToString());
                                __w.Write("\" title=\"Remove credential\"><img width=\"10\" height=\"10\" src=\"../../images/delete16.png\"/></a>\r\n                                        ");
                            }
                            __w.Write(" \r\n                                    </li>\r\n                                    ");
                        }
                    }
                    if (CredentialMappings.Rows[i]["type"].ToString() != "Windows Computer")
                    {
                        // This item stands for the global credentials: it has the
                        // ui-state-disabled class, and its remove link has an empty rel, so it
                        // carries no CredID.
                        __w.Write("\r\n                                        <li class=\"ui-state-disabled\"  title=\"drag to change scan priority\">\r\n                                            <img width=\"10\" height=\"10\" class=\"litypeimg\" src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/evsuccess.png\"/>\r\n                                            <div class=\"liText\">Global Credentials</div>\r\n                                            <a href=\"#\" class=\"liDelete\" rel=\"\" title=\"Remove credential\"><img width=\"10\" height=\"10\" src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/delete16.png\"/></a>\r\n                                        </li>\r\n                                    ");
                    }
                    this.WriteUTF8ResourceString(__w, 31172, 314, true);
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(CredentialMappings.Rows[i]["type"].ToString() != "Windows Computer" ? "plus" : "arrow_refresh");
                    __w.Write(".png\" width=\"10\" height=\"10\"/>&nbsp;Credential</a>\r\n                    </td>\r\n                    ");
                    // IP Range groups get an empty locked cell in place of the mapping delete
                    // link.
                    if (CredentialMappings.Rows[i]["type"].ToString() != "IP Range")
                    {
                        __w.Write("\r\n                        <td valign=\"top\" style=\"text-align: center;\">\r\n                            <a href=\"#\" rel=\"delMapping\" class=\"table-action-deletelink\"><img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/delete16.png\" /></a>\r\n                        </td>\r\n                    ");
                    }
                    else
                    {
                        __w.Write("\r\n                        <td class=\"lock\"></td>\r\n                    ");
                    }
                    __w.Write("\r\n                </tr> \r\n                ");
                    // Reset after each group is written, so the next group starts empty; the last
                    // row always closes a group, so no collected credentials are left unwritten.
                    creds = new List<Tuple<int, string, string>>();
                }
            }

            // After all the groups, a row with class dummy is written. It holds the same Global
            // Credentials item, add button and delete link as a group that is not Windows
            // Computer, but no credential data.
            __w.Write("\r\n        \r\n        <tr class=\"dummy\">\r\n            <td valign=\"top\" ><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 31486, 607, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/evsuccess.png\"/>\r\n                            <div class=\"liText\">Global Credentials</div>                  \r\n                           <a href=\"#\" class=\"liDelete\" rel=\"\" title=\"Remove credential\"><img width=\"10\" height=\"10\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 32093, 311, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/plus.png\" width=\"10\" height=\"10\"/>&nbsp;Credential</a>\r\n            </td>\r\n            <td valign=\"top\" style=\"text-align: center;\"><a href=\"#\" rel=\"delMapping\" class=\"table-action-deletelink\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/delete16.png\" /></a></td>\r\n\r\n        </tr>\r\n\r\n     </tbody>\r\n   </table>\r\n  </div>      \r\n  <br class=\"clear\"/>          \r\n\r\n");
        }
        
        /// <summary>
        ///Control Tree Builder - Builds declared control tree for control
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.scanning_credentials_default_aspx __ctrl) {
            // Applies the page settings before the content templates are registered:
            // Scanning.master as the master page, UTF-8 output, and both view state and event
            // validation off.
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "~/Scanning/Scanning.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Registers the two template builders by placeholder name; instantiating them calls
            // the __BuildControlContent methods, which attach the render delegates.
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));
            // Whitespace literals added to the page's own control collection.
            @__ctrl.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__ctrl.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        ///FrameworkInitialize Method
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first. The string resource pointer is then set before the control
            // tree is built, so every later WriteUTF8ResourceString offset refers to the shared
            // resource.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.scanning_credentials_default_aspx.@__stringResource, 0);
            this.__BuildControlTree(this);
            // Adds the static wrapped dependency list that the first constructor call built.
            this.AddWrappedFileDependencies(global::ASP.scanning_credentials_default_aspx.@__fileDependencies);
            // ValidateInput marks the request collections for validation, which takes place when
            // they are read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        ///GetTypeHashCode Method
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant for this page type.
            return -1173859776;
        }
        
        /// <summary>
        ///ProcessRequest Method
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Request handling is passed entirely to the base page.
            base.ProcessRequest(context);
        }
    }
}
