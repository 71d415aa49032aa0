/*
 * Renders the software-related detail view of one asset as raw HTML: a tab strip first, then one
 * section chosen by the maindet request value. FrameworkInitialize binds the page to its master
 * and registers two content templates. The detail template renders nothing through child controls;
 * its container is redirected to RenderAssetDetail, so all markup is written at render time. Each
 * section walks one or two DataTables (DsSoftware, DsFeatures, DsSerials, DsAntivirus,
 * DsAntivirusSoftware, DsSqlServer) and emits table rows through small shared helpers. The current
 * user's roles, date format and license decide which tabs, links and data appear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class softcomp : LsBaseClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Page settings and both content templates are set up here, before the page's controls are
    /// built. The template names assethead and assetdetail are matched against content placeholders
    /// of the master page.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        MasterPageFile = "~/asset.master";
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        AddContentTemplate("assethead", new CompiledTemplateBuilder(BuildAssetHead));
        AddContentTemplate("assetdetail", new CompiledTemplateBuilder(BuildAssetDetail));
    }

    /// <summary>
    /// The head template adds nothing, so the assethead placeholder stays empty on this page.
    /// </summary>
    private void BuildAssetHead(Control container)
    {
    }

    /// <summary>
    /// No child controls are added here. Setting the render delegate means the container's output
    /// comes entirely from RenderAssetDetail when the page renders.
    /// </summary>
    private void BuildAssetDetail(Control container)
    {
        container.SetRenderMethodDelegate(RenderAssetDetail);
    }

    /// <summary>
    /// The Software, Antivirus and SQL Server tabs are always written. Features appears only when
    /// the master reports Vista or later, and Licenses only for users with the ViewLicenseKeys
    /// permission. Exactly one section, or none, follows the tabs.
    /// </summary>
    private void RenderAssetDetail(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n<table width=\"100%\" >\r\n    <tr><td>\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n  <tr>\r\n    <td><table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n      <tr>");
        WriteTab(writer, "software.png", "software", "Software", "Software", "Software");
        // Master is cast directly to assetmaster, so this page only works under a master page of
        // that type; any other master throws here.
        if (((assetmaster)Master).IsVistaOrLater)
        {
            WriteTab(writer, "features.png", "features", "Features", "Features", "Features");
        }
        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ViewLicenseKeys))
        {
            WriteTab(writer, "key.png", "licenses", "Licenses", "Licenses", "License Keys");
        }
        WriteTab(writer, "bug16.png", "antivirus", "Antivirus", "Antivirus", "Antivirus");
        WriteTab(writer, "sqlserver16.png", "sqlserverinfo", "Sqlserverinfo", "SQL Server Info", "SQL Server Information");
        writer.Write("\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n</table>\r\n</td></tr>\r\n</table>\r\n\r\n");

        // The comparisons are exact and case-sensitive. A missing maindet gives null, and an
        // unknown value or a different casing such as "Software" matches no branch, so only the
        // tab strip is rendered.
        string maindet = HttpUtility.UrlDecode(Request["maindet"]);
        if (maindet == "software")
        {
            RenderSoftware(writer);
            return;
        }
        if (maindet == "features")
        {
            RenderFeatures(writer);
            return;
        }
        if (maindet == "licenses")
        {
            RenderLicenses(writer);
            return;
        }
        if (maindet == "antivirus")
        {
            RenderAntivirus(writer);
            return;
        }
        if (maindet == "sqlserverinfo")
        {
            RenderSqlServer(writer);
        }
    }

    /// <summary>
    /// Each tab is a table cell with a 16px icon and a link back to softcomp.aspx that carries the
    /// url-encoded asset id plus fixed maindet, cfgname, subdet=Pointing and long=1 values. Title
    /// is the title repeated around a colon, for example "SQL Server Info : SQL Server Info". The
    /// link's CSS class comes from getSubclass for that maindet.
    /// </summary>
    private void WriteTab(HtmlTextWriter writer, string icon, string maindet, string cfgname, string title, string label)
    {
        writer.Write("\r\n        <td align=\"left\" valign=\"middle\"><img src=\"" + GARTATRO.General.PathPrefix() + "images/" + icon
            + "\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"softcomp.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"])
            + "&amp;maindet=" + maindet + "&amp;cfgname=" + cfgname + "&amp;subdet=Pointing&amp;long=1&amp;Title=" + title + " : " + title
            + "\" class=\"" + GARTATRO.General.getSubclass(maindet) + "\">" + label + "</a></td>");
    }

    /// <summary>
    /// The first write is the html-encoded asset id followed by a closing quote, so the output just
    /// before this call must leave an href open at its parameter value. After the Excel image, the
    /// CSV and XML links point to export.aspx with export set to csv or xml, the given det, and "@"
    /// plus parameter equal to the asset id. When titled is true, the ExportFeaturesXLS/CSV/XML
    /// titles are added for every caller, not only the features section. The closing td ends the
    /// cell.
    /// </summary>
    private void WriteExportLinks(HtmlTextWriter writer, string det, string parameter, bool titled)
    {
        string prefix = GARTATRO.General.PathPrefix();
        string assetId = HttpUtility.HtmlEncode(Request["assetid"]);
        writer.Write(assetId);
        writer.Write((titled ? "&amp;title=ExportFeaturesXLS" : "") + "\"><img src=\"" + prefix
            + "images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" /></a>&nbsp;<a href=\"export.aspx?export=csv&amp;det=" + det + "&amp;@" + parameter + "=" + assetId
            + (titled ? "&amp;title=ExportFeaturesCSV" : "") + "\"><img src=\"" + prefix
            + "images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" /></a>&nbsp;<a href=\"export.aspx?export=xml&amp;det=" + det + "&amp;@" + parameter + "=" + assetId
            + (titled ? "&amp;title=ExportFeaturesXML" : "") + "\" ><img src=\"" + prefix
            + "images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" /></a>&nbsp;&nbsp;</td>");
    }

    /// <summary>
    /// Any value that is not a DateTime, such as DBNull, makes the cast throw. The empty catch
    /// swallows it, leaving the cell blank instead of failing the whole render.
    /// </summary>
    private static void WriteDate(HtmlTextWriter writer, object value)
    {
        try
        {
            writer.Write(((DateTime)value).ToString(GARTATRO.User.Current().DateFormat));
        }
        catch
        {
        }
    }

    /// <summary>
    /// Callers start their counters at 1, so row 1 gets no class and row 2 gets class="ne"; shading
    /// alternates from the second row on.
    /// </summary>
    private static string RowClass(int row)
    {
        return row % 2 == 0 ? "class=\"ne\"" : "";
    }

    /// <summary>
    /// Writes one table row per DsSoftware row: a Google search link, an approval icon, an
    /// installer-type icon, then report links for name, version and publisher, the install date and
    /// a per-user marker. A row counter drives the alternate shading.
    /// </summary>
    private void RenderSoftware(HtmlTextWriter writer)
    {
        string prefix = GARTATRO.General.PathPrefix();
        writer.Write(prefix);
        WriteExportLinks(writer, "web50softwarescreen", "assetid", false);
        writer.Write("\r\n    </tr>\r\n      ");

        int row = 1;
        foreach (DataRow software in DsSoftware.Rows)
        {
            // The url-encoded name is reused in the Google query, the report parameters and the
            // report title text. The visible link text is html-encoded separately from the raw
            // column value.
            string name = HttpUtility.UrlEncode(software["software"].ToString());
            writer.Write("\r\n      <tr " + RowClass(row) + ">");
            writer.Write("\r\n          <td class=\"lef\" style=\"white-space: nowrap\"><span class=\"stippel\"><a href=\"http://www.google.com/search?q=" + name
                + "\" target=\"_blank\"><img src=\"" + prefix + "images/google10.png\" title=\"Google software\" border=\"0\" /></a></span></td>");
            writer.Write("\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
            // Approval is compared as text. "0" is unrated and "1" is approved. Anything else is
            // shown as not approved, including DBNull, whose ToString is the empty string.
            string approved = software["approved"].ToString();
            if (approved == "0")
            {
                writer.Write("\r\n          <img src=\"" + prefix + "images/neutral.png\" title=\"Unrated\" hspace=\"1\" vspace=\"2\" />\r\n          ");
            }
            else if (approved == "1")
            {
                writer.Write("\r\n          <img src=\"" + prefix + "images/ok.png\" title=\"Approved\" hspace=\"1\" vspace=\"2\" />\r\n          ");
            }
            else
            {
                writer.Write("\r\n          <img src=\"" + prefix + "images/nok.png\" title=\"Not approved\"  hspace=\"1\" vspace=\"2\"/>\r\n          ");
            }
            writer.Write("\r\n        </td>\r\n        <td width=\"16\" align=\"center\" valign=\"middle\" class=\"stippel\">");
            // The DBNull test must come first because casting DBNull to bool throws. A null msi
            // value therefore shows the custom-installer icon.
            if (software["msi"] != DBNull.Value && (bool)software["msi"])
            {
                writer.Write("\r\n            <img src=\"" + prefix + "images/msi.png\" title=\"Windows (MSI) installer\" hspace=\"1\" />\r\n          ");
            }
            else
            {
                writer.Write("\r\n            <img src=\"" + prefix + "images/software.png\" title=\"Custom (non-MSI) installer\" hspace=\"1\" />\r\n          ");
            }
            writer.Write("\r\n        </td>\r\n        <td class=\"stippel\" style=\"white-space: nowrap\"><a href=\"report.aspx?det=Web50FindsoftwareFull&amp;@soft=" + name
                + "&amp;title=Software report for " + name + "\" class=\"clicklink\">" + HttpUtility.HtmlEncode(software["Software"]) + "</a></td>");

            // The version report link carries both the encoded name and the encoded version, for
            // example @soft=Foo&@v=1.2, and its title joins them with a space.
            string version = HttpUtility.UrlEncode(software["version"].ToString());
            writer.Write("\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"report.aspx?det=Web50FindsoftwareFullVersion&amp;@soft=" + name
                + "&amp;@v=" + version + "&amp;title=Software report for " + name + " " + version
                + "\" class=\"clicklink\">" + HttpUtility.HtmlEncode(software["Version"]) + "</a></td>");

            string publisher = HttpUtility.UrlEncode(software["Publisher"].ToString());
            writer.Write("\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher=" + publisher
                + "&amp;title=Software by publisher " + publisher + "\" class=\"clicklink\">" + HttpUtility.HtmlEncode(software["Publisher"]) + "</a></td>");

            writer.Write("\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
            WriteDate(writer, software["install date"]);
            writer.Write("</td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
            // The empty catch covers a value that cannot be cast to bool, or a CurrentUser column
            // that the table lacks. The cell then stays empty, as it does for false or null.
            try
            {
                if (software["CurrentUser"] != DBNull.Value && (bool)software["CurrentUser"])
                {
                    writer.Write("\r\n          <img src=\"" + prefix + "images/user.png\" title=\"User specific software\" hspace=\"1\" />\r\n          ");
                }
            }
            catch
            {
            }
            writer.Write("\r\n        </td>\r\n        <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n      </tr>\r\n      ");
            row++;
        }
        writer.Write("</table></td>\r\n  </table><br />\r\n\r\n");
    }

    private void RenderFeatures(HtmlTextWriter writer)
    {
        string prefix = GARTATRO.General.PathPrefix();
        writer.Write(prefix);
        WriteExportLinks(writer, "web50hwfeatures", "assetid", true);
        writer.Write("\r\n        </tr>\r\n                ");

        // An empty table yields a single "No information found" row instead. The closing markup
        // differs between the two branches: only the non-empty branch writes the inner closing
        // table and cell.
        if (DsFeatures.Rows.Count > 0)
        {
            foreach (DataRow feature in DsFeatures.Rows)
            {
                string name = HttpUtility.UrlEncode(feature["featurename"].ToString());
                string caption = HttpUtility.UrlEncode(feature["featureCaption"].ToString());
                writer.Write("\r\n             <tr>\r\n                 <td class=\"lef\" style=\"white-space: nowrap\"><img src=\"" + prefix
                    + "images/feature.png\" alt=\"feature\" width=\"16px\" height=\"16px\"/></td>");
                writer.Write("\r\n                 <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"report.aspx?det=web50FeaturesRep&amp;@feat=" + name
                    + "&amp;title=Feature report for " + caption + "\" class=\"clicklink\">" + HttpUtility.HtmlEncode(feature["featureCaption"]) + "</a></td>");
                writer.Write("\r\n                 <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"report.aspx?det=web50FeaturesRepCapt&amp;@feat=" + caption
                    + "&amp;title=Feature report for " + name + "\" class=\"clicklink\">" + HttpUtility.HtmlEncode(feature["featureName"]) + "</a></td>");
                writer.Write("\r\n                 <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n             </tr>\r\n         \r\n            ");
            }
            writer.Write("\r\n            </table></td>\r\n        ");
        }
        else
        {
            writer.Write("<tr><td><br /> &nbsp;<b>No information found</b><br /></td></tr>\r\n        ");
        }
        writer.Write("\r\n    </table>  \r\n\r\n    ");
    }

    /// <summary>
    /// Lists each DsSerials row with product, product id, key and last-changed date. The export
    /// links pass the asset id under the parameter name comp rather than assetid.
    /// </summary>
    private void RenderLicenses(HtmlTextWriter writer)
    {
        string prefix = GARTATRO.General.PathPrefix();
        writer.Write(prefix);
        WriteExportLinks(writer, "web50hwSerials", "comp", true);
        writer.Write("\r\n      </tr>\r\n      ");

        int row = 1;
        foreach (DataRow serial in DsSerials.Rows)
        {
            writer.Write("\r\n      <tr " + RowClass(row) + ">");
            writer.Write("\r\n        <td width=\"16\" align=\"center\" valign=\"middle\" class=\"stippel\"><img src=\"" + prefix + "images/key.png\" align=\"absbottom\" /></td>");
            writer.Write("\r\n        <td class=\"stippel\" style=\"white-space: nowrap\">" + HttpUtility.HtmlEncode(serial["Product"]) + "&nbsp;</td>");
            writer.Write("\r\n        <td class=\"lef\" style=\"white-space: nowrap\">" + HttpUtility.HtmlEncode(serial["ProductID"]) + "&nbsp;</td>");
            writer.Write("\r\n        <td class=\"lef\" style=\"white-space: nowrap\">" + HttpUtility.HtmlEncode(serial["Productkey"]) + "&nbsp;</td>");
            writer.Write("\r\n        <td align=\"right\" class=\"lef\">");
            WriteDate(writer, serial["lastchanged"]);
            writer.Write("</td>\r\n        <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n      </tr>\r\n      ");
            row++;
        }
        writer.Write("\r\n    </table></td>\r\n  </tr>\r\n</table>\r\n<span style=\"font-style: italic;display:inline-block; margin-top:10px;color:rgb(0, 90, 255)\"><img src=\"" + prefix
            + "images/evinformation.png\" style=\"margin: 0 3px;  vertical-align: bottom;\"/>Only a limited number of keys are scanned by default. You can manually enable scanning of additional keys </span>\r\n");
        // The scanning note is always shown, but the "here" link to Software/ProductKeys is only
        // written for users with the ConfigureScanning permission.
        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ConfigureScanning))
        {
            writer.Write("\r\n      <a href=\"" + prefix + "Software/ProductKeys\" style=\"color:orange; text-decoration: underline;font-style: italic;\">here</a>\r\n");
        }
        writer.Write("\r\n<br/>\r\n<br/>\r\n");
    }

    private void RenderAntivirus(HtmlTextWriter writer)
    {
        string prefix = GARTATRO.General.PathPrefix();
        writer.Write(prefix);
        writer.Write("images/bug16.png\" hspace=\"1\" align=\"absbottom\" /></span> Antivirus</strong></td>\r\n  </tr>\r\n  ");

        // The section counts as empty only when both antivirus tables are empty. One non-empty
        // table is enough to show the export links and rows.
        if (DsAntivirus.Rows.Count == 0 && DsAntivirusSoftware.Rows.Count == 0)
        {
            writer.Write("\r\n    <tr><td style=\"padding-left: 15px;\">No antivirus software found.</td></tr>\r\n    ");
        }
        else
        {
            WriteExportLinks(writer, "web50hwantivirus", "assetid", true);
            writer.Write("\r\n              </tr>\r\n              ");
            // Both loops share one counter, so shading continues across the two lists. With two
            // DsAntivirus rows numbered 1 and 2, the first software row is number 3 and gets the
            // "ne" class only if its number is even.
            int row = 1;
            foreach (DataRow antivirus in DsAntivirus.Rows)
            {
                WriteAntivirusRow(writer, row, "bug16.png", antivirus["DisplayName"], antivirus["LastChanged"]);
                row++;
            }
            foreach (DataRow software in DsAntivirusSoftware.Rows)
            {
                WriteAntivirusRow(writer, row, "software.png", software["SoftwareName"], software["Lastchanged"]);
                row++;
            }
            writer.Write(" \r\n              \r\n            </table></td>\r\n          </tr>\r\n     ");
        }
        writer.Write("\r\n</table>\r\n       \r\n");
    }

    /// <summary>
    /// Writes one antivirus row with the given icon, the html-encoded name and the last-changed
    /// date formatted by WriteDate. Blank dates follow WriteDate's rules.
    /// </summary>
    private static void WriteAntivirusRow(HtmlTextWriter writer, int row, string icon, object name, object lastChanged)
    {
        writer.Write("\r\n                <tr " + RowClass(row) + ">");
        writer.Write("\r\n                    <td width=\"16\" align=\"center\" valign=\"middle\" class=\"stippel\"><img src=\"" + GARTATRO.General.PathPrefix() + "images/" + icon + "\" align=\"absbottom\" /></td>");
        writer.Write("\r\n                    <td class=\"stippel\" style=\"white-space: nowrap\">" + HttpUtility.HtmlEncode(name) + "&nbsp;</td>");
        writer.Write("\r\n                    <td align=\"right\" class=\"lef\">");
        WriteDate(writer, lastChanged);
        writer.Write("</td>\r\n                    <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n                </tr>\r\n              ");
    }

    private void RenderSqlServer(HtmlTextWriter writer)
    {
        string prefix = GARTATRO.General.PathPrefix();
        writer.Write(prefix);
        writer.Write("images/sqlserver16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> SQL Server Information</strong></td>\r\n            </tr>\r\n            <tr>\r\n              <td valign=\"top\">");

        // A freeware edition, or a license whose status is expired or invalid, replaces the SQL
        // Server data with the output of incfreeware.aspx run through Server.Execute.
        var license = GARTATRO.User.Current().License;
        if (license.Edition == GARTATRO.LicenseType.Freeware || license.Status == GARTATRO.LicenseStatus.Expired || license.Status == GARTATRO.LicenseStatus.Invalid)
        {
            Server.Execute(prefix + "incfreeware.aspx");
        }
        else
        {
            if (DsSqlServer.Rows.Count == 0)
            {
                // The message covers an empty table. The loop below then runs zero times, and the
                // closing table markup is still written.
                writer.Write("<br />&nbsp; No SQL server information found");
            }
            // DsSqlServer can hold several rows per sqlserverid, one for each database. Only the
            // first row of each id is passed on, so ids 5, 5, 7 render two instances.
            // RenderSqlServerInstance then gathers all of that server's rows again itself.
            List<string> shownServers = new List<string>();
            for (int i = 0; i <= DsSqlServer.Rows.Count - 1; i++)
            {
                DataRow server = DsSqlServer.Rows[i];
                string serverId = server["sqlserverid"].ToString();
                if (shownServers.Contains(serverId))
                {
                    continue;
                }
                shownServers.Add(serverId);
                RenderSqlServerInstance(writer, server);
            }
            writer.Write("\r\n              </table>");
        }
        writer.Write("</td>\r\n            </tr>\r\n    </table>\r\n\r\n");
    }

    /// <summary>
    /// Writes the heading (display version and SKU) and the label/value rows for one instance, then
    /// a row for each of its databases. Optional fields are shown only when non-empty, and DBNull
    /// also counts as empty because its ToString is "".
    /// </summary>
    private void RenderSqlServerInstance(HtmlTextWriter writer, DataRow server)
    {
        string prefix = GARTATRO.General.PathPrefix();
        writer.Write(prefix);
        writer.Write(HttpUtility.HtmlEncode(server["displayversion"]) + " " + HttpUtility.HtmlEncode(server["skuname"]) + "</td>\r\n                    </tr>");

        WriteInfoRow(writer, "License", HttpUtility.HtmlEncode(server["skuname"]));
        WriteInfoRow(writer, "Service name", HttpUtility.HtmlEncode(server["servicename"]));
        WriteInfoRow(writer, "Version", HttpUtility.HtmlEncode(server["Version"]));
        if (!string.IsNullOrEmpty(server["fileversion"].ToString()))
        {
            WriteInfoRow(writer, "File version", HttpUtility.HtmlEncode(server["fileversion"]));
        }
        WriteInfoRow(writer, "Service Pack", HttpUtility.HtmlEncode(server["splevel"]));
        if (!string.IsNullOrEmpty(server["iswow64"].ToString()))
        {
            // Wow64 is written as fixed text: "1" becomes True, and any other non-empty value
            // becomes False.
            WriteInfoRow(writer, "Wow64", server["iswow64"].ToString() == "1" ? "True" : "False");
        }
        if (!string.IsNullOrEmpty(server["language"].ToString()))
        {
            WriteInfoRow(writer, "Language", HttpUtility.HtmlEncode(server["language"]));
        }
        if (!string.IsNullOrEmpty(server["installpath"].ToString()))
        {
            WriteInfoRow(writer, "Install path", HttpUtility.HtmlEncode(server["installpath"]));
        }
        if (!string.IsNullOrEmpty(server["datapath"].ToString()))
        {
            WriteInfoRow(writer, "Data path", HttpUtility.HtmlEncode(server["datapath"]));
        }

        // Select returns every row with this server's id, including the one passed in. Rows with a
        // null or empty database name are skipped, so a server whose rows carry no databases gets
        // no database lines.
        foreach (DataRow database in DsSqlServer.Select("sqlserverid=" + server["sqlserverid"]))
        {
            if (GARTATRO.Strings.IsDBNullOrEmpty(database["name"]))
            {
                continue;
            }
            writer.Write("\r\n                      <tr>\r\n                        <td><img src=\"" + prefix + "images/database_SQL.png\" alt=\"\" width=\"16\" height=\"16\" /></td>");
            writer.Write("\r\n                        <td class=\"stippel\">" + HttpUtility.HtmlEncode(database["name"]) + "</td>");
            WriteSizeCell(writer, database["dataFilesSizeKb"]);
            WriteSizeCell(writer, database["logFilesSizeKb"]);
            WriteSizeCell(writer, database["logFilesUsedSizeKb"]);
            writer.Write("\r\n                        <td width=\"100%\">&nbsp;</td>\r\n                      </tr>\r\n     ");
        }
        writer.Write("\r\n    \r\n\r\n                    </table></td>\r\n                </tr>\r\n                ");
    }

    /// <summary>
    /// The value is inserted as given. Callers html-encode column values before passing them, and
    /// only the fixed True/False text for Wow64 goes in unencoded.
    /// </summary>
    private static void WriteInfoRow(HtmlTextWriter writer, string label, string value)
    {
        writer.Write("\r\n                    <tr>\r\n                      <td  align=\"right\"><strong>" + label + ":&nbsp;</strong></td>\r\n                      <td class=\"stippel\">"
            + value + "</td>\r\n                    </tr>");
    }

    private static void WriteSizeCell(HtmlTextWriter writer, object sizeKb)
    {
        writer.Write("\r\n                        <td class=\"stippel\" align=\"right\">");
        try
        {
            writer.Write(HttpUtility.HtmlEncode(Convert.ToDouble(sizeKb).ToString("##,#")));
        }
        catch
        {
        }
        writer.Write("</td>");
    }
}
