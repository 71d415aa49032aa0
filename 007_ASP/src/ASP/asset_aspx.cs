/*
 * Builds the HTML detail view of one asset by writing markup straight to an HtmlTextWriter, taking
 * its data from DataTables on the master page (DsAsset, DsDiskspace, DsErrors and others) and on
 * this page (DsAntivirus, DsUps, DsWarranty and others). __RenderContent2 reads the asset row and
 * chooses one of three outcomes: a not-found message, a floor-map layout, or the full summary. The
 * full summary calls section renderers in a fixed order, because each section closes tables or
 * cells that an earlier one opened, or opens some that a later one closes. The Tel field is a row
 * counter shared by all sections for alternating row shading; some sections reset it and others
 * carry on from the value the previous section left. Fixed chunks of markup come from
 * WriteUTF8ResourceString at given offsets and lengths, so these calls must stay paired with the
 * literal markup written around them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;

namespace ASP
{
    public partial class asset_aspx : global::asset, IHttpHandler
    {
        /// <summary>
        /// Renders this content area. The cast of Master to assetmaster throws InvalidCastException
        /// if the page runs under any other master type. Only the first row of master.DsAsset is
        /// used. The closing resource block at the end is written on every path, so the page markup
        /// stays complete even for a missing asset.
        /// </summary>
        private void __RenderContent2(HtmlTextWriter writer, Control container)
        {
            global::assetmaster master = (global::assetmaster)Master;
            writer.Write("\r\n    ");
            // An empty DsAsset table means no asset row was loaded for the request, so only the
            // message is shown and none of the section renderers run.
            if (master.DsAsset.Rows.Count == 0)
            {
                writer.Write("<div style=\"padding:80px\">\r\n        <span class=\"rred\">This asset does not exist or is deleted.</span></div>\r\n    ");
            }
            else
            {
                DataRow assetRow = master.DsAsset.Rows[0];
                // The type is compared as a string, so the comparison works whatever numeric
                // column type holds assettype. "66" selects the floor-map layout. Every other
                // value, including "-1", goes to the full summary.
                if (assetRow["assettype"].ToString() != "66")
                {
                    RenderAssetSummary(writer, master, assetRow);
                }
                else
                {
                    RenderFloorMap(writer, assetRow);
                }
            }
            // Written after both branches of the if above, so the trailing markup is present
            // whichever layout, or the not-found message, was rendered.
            WriteUTF8ResourceString(writer, 167437, 604, true);
        }

        /// <summary>
        /// Calls the section renderers in an order that must not change. RenderGeneralRows starts
        /// the left table. RenderHardwareRows ends it with "&lt;/table&gt;&lt;/div&gt;".
        /// RenderScanDetails ends by opening the right-hand cell's table, and RenderCustomFields
        /// closes that table and its outer table. If these calls are reordered, the HTML nesting
        /// breaks.
        /// </summary>
        private void RenderAssetSummary(HtmlTextWriter writer, global::assetmaster master, DataRow assetRow)
        {
            // Starts the left-hand property table; the resource block inside it opens the table
            // and the first row.
            RenderGeneralRows(writer, master, assetRow);
            // Adds hardware, network, disk, toner, directory and UPS rows to the same table, then
            // closes it.
            RenderHardwareRows(writer, master, assetRow);
            RenderScanErrors(writer, master, assetRow);
            // Writes the second block of properties and leaves the right-hand cell's table open
            // for the custom fields.
            RenderScanDetails(writer, master, assetRow);
            RenderCustomFields(writer, master, assetRow);
            RenderGroupsAndPicture(writer, assetRow);

            // "-1" with a non-empty OS is the test this page uses for a scanned Windows computer.
            // The placeholder written here is filled by the script written at the end of this
            // method under exactly the same condition, so the two guards must stay identical.
            if (assetRow["assettype"].ToString() == "-1" && assetRow["OS"].ToString() != "" && AssetDashboard)
            {
                WriteUTF8ResourceString(writer, 152193, 257, true);
                writer.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(writer, 152450, 313, true);
            }
            // Warranty is skipped only for a type "-1" asset with no OS, that is, an unscanned
            // Windows computer. Trace: type "-1" with OS "" makes both tests false, so nothing is
            // shown; type "5" with OS "" makes the second test true, so the warranty is shown.
            if (assetRow["OS"].ToString() != "" || assetRow["Assettype"].ToString() != "-1")
            {
                RenderWarranty(writer);
            }
            // Always called; RenderRelations returns at once when there are no asset or user
            // relations.
            RenderRelations(writer, master);

            // Scanned Windows computers get the event log and Hyper-V guest sections. Every other
            // asset, including an unscanned "-1" computer, goes to the else branch: volume tables,
            // the Linux/Mac/IP network tables and the SNMP interface table.
            if (assetRow["assettype"].ToString() == "-1" && assetRow["OS"].ToString() != "")
            {
                RenderEventLog(writer);
                RenderHyperVGuests(writer);
            }
            else
            {
                // SSH volumes and Mac partitions share RenderVolumeTable. Each call passes its own
                // resource offsets for the header, the column heads and the bar markup, so the two
                // tables look alike but have different headings.
                if (DsSSHvolumes.Rows.Count > 0)
                {
                    RenderVolumeTable(writer, DsSSHvolumes, 155926, 156184, 157321);
                }
                if (DsMacPartition.Rows.Count > 0)
                {
                    RenderVolumeTable(writer, DsMacPartition, 157642, 157900, 159037);
                }
                RenderNetworks(writer, master);
                RenderNetworkInterfaces(writer, master, assetRow);
            }

            // The (int) cast unboxes Assettype directly, so it throws InvalidCastException if that
            // column holds anything other than Int32. The datastore and network host section is
            // written only for the VMware server type and only when datastore rows exist.
            if (master.DsVmwareDisk.Rows.Count > 0 && (int)assetRow["Assettype"] == GARTATRO.AssetType.Vmwareserver)
            {
                RenderVmwareHost(writer, master);
            }
            // Guest rows are shown for any asset type that has rows in DsVmwareGuest, not only for
            // the server type tested above.
            if (master.DsVmwareGuest.Rows.Count > 0)
            {
                RenderVmwareGuests(writer, master);
            }
            if (assetRow["assettype"].ToString() == "-1" && assetRow["OS"].ToString() != "" && AssetDashboard)
            {
                // The script turns off jQuery's AJAX caching, so the compliance fragment is
                // fetched fresh each time, and loads AssetInDashboard.aspx into the #compliance
                // placeholder written earlier in this method. The asset id is HTML-encoded because
                // it sits inside a quoted script string.
                writer.Write("\r\n <script type=\"text/javascript\">\r\n     $(document).ready(function () {\r\n         $.ajaxSetup(({ cache: false }));\r\n         $('#compliance').load('AssetInDashboard.aspx?AssetID=");
                writer.Write(HttpUtility.HtmlEncode(assetRow["assetid"].ToString()));
                writer.Write("');\r\n     });\r\n    </script>\r\n");
            }
        }

        /// <summary>
        /// Writes the rows of the left-hand property table. Almost every row appears only when its
        /// source field is non-empty, so the table grows or shrinks with the data scanned for the
        /// asset. The first resource block opens the table and its first row, which this method
        /// completes with the asset type icon and a link to the report listing all assets of that
        /// type.
        /// </summary>
        private void RenderGeneralRows(HtmlTextWriter writer, global::assetmaster master, DataRow assetRow)
        {
            WriteUTF8ResourceString(writer, 142360, 508, true);
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(assetRow["AssettypeIcon16"].ToString()));
            writer.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n<a href=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            // The report link passes the type name in the title and the numeric type as
            // @devicetype. Both are HTML-encoded here, not URL-encoded.
            writer.Write("report.aspx?det=Web50getdevicebytype&title=All%20");
            writer.Write(HttpUtility.HtmlEncode(assetRow["assettypename"]));
            writer.Write("%20assets&@devicetype=");
            writer.Write(HttpUtility.HtmlEncode(assetRow["Assettype"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(assetRow["assettypename"]));
            writer.Write("</a>\r\n</td>\r\n</tr>\r\n");

            // The Last user row is written only when a username is stored. The thumbnail URL takes
            // the user and domain plus whatever string GetUserImageVersion returns, appended
            // without encoding.
            if (assetRow["username"].ToString() != "")
            {
                writer.Write("\r\n<tr>\r\n<td width=\"90\" align=\"right\" valign=\"middle\"><strong>Last user:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">\r\n<img src=\"Thumbnail.aspx?user=");
                writer.Write(HttpUtility.HtmlEncode(assetRow["Username"]));
                writer.Write("&amp;domain=");
                writer.Write(HttpUtility.HtmlEncode(assetRow["Userdomain"]));
                writer.Write("&amp;size=16");
                writer.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion("", assetRow["Userdomain"].ToString(), assetRow["Username"].ToString()));
                writer.Write("\" alt=\"\" border=\"0\" class=\"rimage\" style=\"border: 0px;\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n");
                // The link is shown unless the domain is ".." and the user is "Unauthenticated" at
                // the same time; only that pair shows the "Built-in Admin" label. Trace: domain
                // ".." with user "bob" still gets a link.
                if (assetRow["userdomain"].ToString() != ".." || assetRow["Username"].ToString() != "Unauthenticated")
                {
                    writer.Write("\r\n<a href=\"user.aspx?username=");
                    writer.Write(HttpUtility.UrlEncode(assetRow["Username"].ToString()));
                    writer.Write("&amp;userdomain=");
                    writer.Write(HttpUtility.UrlEncode(assetRow["userdomain"].ToString()));
                    // The rel attribute carries "u||domain||user", which the popup script reads.
                    // Its parts are URL-encoded, as in the href.
                    writer.Write("\" class=\"popup\" rel=\"u||");
                    writer.Write(HttpUtility.UrlEncode(assetRow["userdomain"].ToString()));
                    writer.Write("||");
                    writer.Write(HttpUtility.UrlEncode(assetRow["Username"].ToString()));
                    writer.Write("\" style=\"color: #0084B4;\">\r\n");
                    if (assetRow["Displayname"].ToString() != "")
                    {
                        writer.Write(HttpUtility.HtmlEncode(assetRow["Displayname"]));
                    }
                    else
                    {
                        writer.Write(HttpUtility.HtmlEncode(assetRow["Userdomain"]));
                        writer.Write("\\");
                        writer.Write(HttpUtility.HtmlEncode(assetRow["Username"].ToString()));
                    }
                    writer.Write("\r\n</a>\r\n");
                }
                else
                {
                    writer.Write("\r\n<span>Built-in Admin</span>\r\n");
                }
                writer.Write("\r\n</td>\r\n</tr>");
            }

            // The DNS row uses a fixed icon, and the name is HTML-encoded.
            if (assetRow["dnsname"].ToString() != "")
            {
                writer.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\"><strong>DNS Name:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/DNS1_16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(HttpUtility.HtmlEncode(assetRow["dnsname"]));
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // OSRelease, OS and SystemVersion are each tested on their own, so one asset can show
            // up to three OS rows. OSRelease and SystemVersion always use WriteOsRow, with the
            // asset type icon.
            if (assetRow["OSRelease"].ToString() != "")
            {
                WriteOsRow(writer, assetRow, assetRow["OSRelease"].ToString());
            }

            // Windows computers get an OS row cleaned of trademark marks and of the words
            // "microsoft" and "Microsoft", then trimmed. Trace: "Microsoft(R) Windows(R) Server
            // Standard" becomes "Microsoft Windows Server Standard", then " Windows Server
            // Standard", then "Windows Server Standard".
            if (assetRow["OS"].ToString() != "" && assetRow["Assettype"].ToString() == "-1")
            {
                writer.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/os.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n");
                writer.Write(HttpUtility.HtmlEncode(GARTATRO.Strings.Trim(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(assetRow["OS"].ToString(), "(R)", ""), "(TM)", ""), "®", ""), "™", ""), "microsoft", ""), "Microsoft", ""))));
                writer.Write("\r\n\r\n");
                // "(64 bit)" is added when the first three characters of systemtype, lowercased,
                // are "x64". For example "x64-based PC" qualifies; an empty systemtype does not.
                if (GARTATRO.Strings.LCase(GARTATRO.Strings.Left(assetRow["systemtype"].ToString(), 3)) == "x64")
                {
                    writer.Write("\r\n(64 bit)\r\n");
                }
                // A service pack suffix is written only when SP is neither "0" nor empty. For
                // example SP "1" gives " SP1".
                if (assetRow["SP"].ToString() != "0" && assetRow["SP"].ToString() != "")
                {
                    writer.Write(" SP");
                    writer.Write(HttpUtility.HtmlEncode(assetRow["SP"].ToString()));
                }
                writer.Write("\r\n\r\n</td>\r\n</tr>\r\n");
            }
            else if (assetRow["OS"].ToString() != "")
            {
                // Non-Windows assets, or type "-1" rows that fail the test above, show the raw OS
                // text through WriteOsRow.
                WriteOsRow(writer, assetRow, assetRow["OS"].ToString());
            }

            if (assetRow["SystemVersion"].ToString() != "")
            {
                WriteOsRow(writer, assetRow, assetRow["SystemVersion"].ToString());
            }

            // The domain row is written only for type "-1" assets. The resource block starts the
            // row and the icon tag that the following writes complete.
            if (assetRow["Domain"].ToString() != "" && assetRow["assettype"].ToString() == "-1")
            {
                WriteUTF8ResourceString(writer, 142868, 265, true);
                writer.Write(GARTATRO.General.PathPrefix());
                // The domain is URL-encoded both as the @domain parameter and inside the report
                // title, and HTML-encoded for the link text.
                writer.Write("images/domain.gif' \r\nwidth=\"16\" /> <a href=\"report.aspx?det=Web50getdomain&amp;@domain=");
                writer.Write(HttpUtility.UrlEncode(assetRow["Domain"].ToString()));
                writer.Write("&amp;title=Computers in ");
                writer.Write(HttpUtility.UrlEncode(assetRow["Domain"].ToString()));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(assetRow["Domain"]));
                writer.Write("</a></td>\r\n</tr>\r\n");
            }

            // The Printed and Status rows both come from the asset row, so they appear for any
            // asset type that has these fields filled.
            if (assetRow["Printedpages"].ToString() != "")
            {
                writer.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\"><strong>Printed:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/document-text.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(HttpUtility.HtmlEncode(assetRow["Printedpages"]));
                writer.Write(" pages</td>\r\n</tr>\r\n");
            }

            if (assetRow["Printerstatus"].ToString() != "")
            {
                writer.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\"><strong>Status:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/printer16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(HttpUtility.HtmlEncode(assetRow["Printerstatus"]));
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // The manufacturer is URL-encoded twice: once in the report title and once as the
            // @manufacturer filter.
            if (assetRow["Manufacturer"].ToString() != "")
            {
                WriteUTF8ResourceString(writer, 143133, 258, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/vendor.png' \r\nwidth=\"16\" /> <a href=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("report.aspx?det=web50getbymanufacturer&title=Assets%20from%20");
                writer.Write(HttpUtility.UrlEncode(assetRow["Manufacturer"].ToString()));
                writer.Write("&@manufacturer=");
                writer.Write(HttpUtility.UrlEncode(assetRow["Manufacturer"].ToString()));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(assetRow["Manufacturer"]));
                writer.Write("</a>\r\n</td>\r\n</tr>\r\n");
            }

            // The model becomes a link to the model report only when a manufacturer is also known.
            // Otherwise it is plain encoded text.
            if (assetRow["Model"].ToString() != "")
            {
                WriteUTF8ResourceString(writer, 143391, 257, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/modeloverview.png' \r\nwidth=\"16\" />\r\n");
                if (assetRow["Manufacturer"].ToString() != "")
                {
                    writer.Write("\r\n<a href=\"report.aspx?det=web50findbymodel&amp;title=Computer%20model%20");
                    writer.Write(HttpUtility.UrlEncode(assetRow["Model"].ToString()));
                    writer.Write("&amp;@model=");
                    writer.Write(HttpUtility.UrlEncode(assetRow["Model"].ToString()));
                    writer.Write("\">\r\n");
                    writer.Write(HttpUtility.HtmlEncode(assetRow["Model"]));
                    writer.Write("\r\n</a>\r\n");
                }
                else
                {
                    writer.Write(HttpUtility.HtmlEncode(assetRow["Model"]));
                    writer.Write("\r\n");
                }
                writer.Write("\r\n</td>\r\n</tr>\r\n");
            }

            // The SKU row is skipped when it is empty or identical to the model, so the same text
            // is not shown twice.
            if (assetRow["SystemSKU"].ToString() != "" && assetRow["SystemSKU"].ToString() != assetRow["model"].ToString())
            {
                writer.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\"><strong>SKU:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\"><img align=\"absbottom\" alt=\"\" height=\"16\" \r\nsrc='");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/modeloverview.png' \r\nwidth=\"16\" /> ");
                writer.Write(HttpUtility.HtmlEncode(assetRow["SystemSKU"]));
                writer.Write("\r\n</td>\r\n</tr>\r\n");
            }

            // Memory is skipped when it is empty or "0". FormatMemory is called with false, and
            // the unit label comes from master.Memoryname.
            if (assetRow["Memory"].ToString() != "" && assetRow["Memory"].ToString() != "0")
            {
                WriteUTF8ResourceString(writer, 143648, 265, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/memory.png' \r\nwidth=\"16\" /> ");
                writer.Write(HttpUtility.HtmlEncode(GARTATRO.General.FormatMemory(assetRow["Memory"].ToString(), false)));
                writer.Write(" ");
                writer.Write(HttpUtility.HtmlEncode(master.Memoryname));
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // The count prefix is written only when Processors is not "1". Trace: Processors "2"
            // and type "Foo(R) Bar(TM) 3GHz" give "2 * Foo Bar 3GHz".
            if (assetRow["Processors"].ToString() != "")
            {
                WriteUTF8ResourceString(writer, 143913, 268, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/processor.png' \r\nwidth=\"16\" /> ");
                if (assetRow["Processors"].ToString() != "1")
                {
                    writer.Write(HttpUtility.HtmlEncode(assetRow["Processors"]));
                    writer.Write(" * ");
                }
                writer.Write(HttpUtility.HtmlEncode(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(assetRow["Processor type"].ToString(), "(R)", ""), "(TM)", "")));
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // The loop breaks after its first pass, so only the first motherboard row is ever
            // shown, even if DsMotherboard holds several.
            if (master.DsMotherboard.Rows.Count > 0)
            {
                writer.Write("\r\n<tr>\r\n<td width=\"90\" align=\"right\" valign=\"top\"><strong>Motherboard:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
                foreach (DataRow board in master.DsMotherboard.Rows)
                {
                    writer.Write("<img align=\"absbottom\" alt=\"\" height=\"16\" \r\nsrc='");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/baseboard.png' \r\nwidth=\"16\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(board["Manufacturer"].ToString()));
                    writer.Write(" ");
                    writer.Write(HttpUtility.HtmlEncode(board["Product"].ToString()));
                    writer.Write("<br />");
                    break;
                }
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // Every graphics row is listed on its own line, each with its caption and the MaxRam
            // value formatted by FormatMemoryVideo.
            if (master.DsGraphics.Rows.Count > 0)
            {
                writer.Write("\r\n<tr>\r\n<td width=\"90\" align=\"right\" valign=\"top\"><strong>Graphics:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
                foreach (DataRow graphics in master.DsGraphics.Rows)
                {
                    writer.Write("<img align=\"absbottom\" alt=\"\" height=\"16\" \r\nsrc='");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/video.png' \r\nwidth=\"16\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(graphics["caption"].ToString()));
                    writer.Write(" ");
                    writer.Write(HttpUtility.HtmlEncode(GARTATRO.General.FormatMemoryVideo(graphics["MaxRam"].ToString())));
                    writer.Write("<br />");
                }
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // Audio and optical drive rows list every row of their tables, one line each.
            if (master.DsSound.Rows.Count > 0)
            {
                writer.Write("\r\n<tr>\r\n<td width=\"90\" align=\"right\" valign=\"top\"><strong>Audio:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
                foreach (DataRow sound in master.DsSound.Rows)
                {
                    writer.Write("<img align=\"absbottom\" alt=\"\" height=\"16\" \r\nsrc='");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/sound.png' \r\nwidth=\"16\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(sound["caption"].ToString()));
                    writer.Write("<br />");
                }
                writer.Write("</td>\r\n</tr>\r\n");
            }

            if (master.DsOptical.Rows.Count > 0)
            {
                writer.Write("\r\n<tr>\r\n<td width=\"90\" align=\"right\" valign=\"top\"><strong>Optical:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
                foreach (DataRow optical in master.DsOptical.Rows)
                {
                    writer.Write("<img align=\"absbottom\" alt=\"\" height=\"16\" \r\nsrc='");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/cdrom.png' \r\nwidth=\"16\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(optical["drive"].ToString()));
                    writer.Write(" ");
                    writer.Write(HttpUtility.HtmlEncode(optical["caption"].ToString()));
                    writer.Write("<br />");
                }
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // The Antivirus row has its own conditions, handled in RenderAntivirusRow.
            RenderAntivirusRow(writer, assetRow);

            // The HTTP, HTTPS and web-title rows are shown only when model or manufacturer is
            // missing. Assets whose model and manufacturer are known never show them.
            bool modelIncomplete = string.IsNullOrEmpty(assetRow["model"].ToString()) || string.IsNullOrEmpty(assetRow["manufacturer"].ToString());
            // The title is skipped for type "18" and when it equals the model. It is HTML-decoded
            // and then encoded again, so entities already stored show as characters rather than
            // double-escaped. Trace: "A &amp; B" decodes to "A & B" and is written as "A &amp; B",
            // which displays "A & B".
            if (modelIncomplete && assetRow["httptitle"].ToString() != "" && assetRow["httptitle"].ToString() != assetRow["model"].ToString() && assetRow["assettype"].ToString() != "18")
            {
                WriteUTF8ResourceString(writer, 144181, 264, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/web.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(HttpUtility.HtmlEncode(Server.HtmlDecode(assetRow["httptitle"].ToString())));
                writer.Write("</td>\r\n</tr>\r\n");
            }
            if (modelIncomplete && assetRow["httpserver"].ToString() != "" && assetRow["httpserver"].ToString() != assetRow["model"].ToString())
            {
                WriteUTF8ResourceString(writer, 144445, 265, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/webserver16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(HttpUtility.HtmlEncode(assetRow["httpserver"]));
                writer.Write("</td>\r\n</tr>\r\n");
            }
            // The HTTPS server row is suppressed when its text is the same as the HTTP server
            // text.
            if (modelIncomplete && assetRow["httpsserver"].ToString() != "" && assetRow["httpsserver"].ToString() != assetRow["httpserver"].ToString())
            {
                WriteUTF8ResourceString(writer, 144710, 266, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/webserver16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(HttpUtility.HtmlEncode(assetRow["httpsserver"]));
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // The OID, FTP, SMTP and SSH rows each appear only when their field is non-empty. The
            // SMTP cell wraps at 320px because that header text can be long.
            if (assetRow["snmpoid"].ToString() != "")
            {
                writer.Write("\r\n<tr>\r\n<td width=\"90\" align=\"right\" valign=\"top\"><strong>OID:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/SNMP16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(HttpUtility.HtmlEncode(assetRow["snmpoid"]));
                writer.Write("</td>\r\n</tr>\r\n");
            }

            if (assetRow["ftpheader"].ToString() != "")
            {
                WriteUTF8ResourceString(writer, 144976, 257, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/FTP2_16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(HttpUtility.HtmlEncode(assetRow["ftpheader"]));
                writer.Write("</td>\r\n</tr>\r\n");
            }

            if (assetRow["smtpheader"].ToString() != "")
            {
                writer.Write("\r\n<tr>\r\n<td width=\"90\" align=\"right\" valign=\"top\"><strong>SMTP:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:320px\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/mailserver1_16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(HttpUtility.HtmlEncode(assetRow["smtpheader"]));
                writer.Write("</td>\r\n</tr>\r\n");
            }

            if (assetRow["sshserver"].ToString() != "")
            {
                WriteUTF8ResourceString(writer, 145233, 264, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/SSH16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(HttpUtility.HtmlEncode(assetRow["sshserver"]));
                writer.Write("</td>\r\n</tr>\r\n");
            }

            if (assetRow["description"].ToString() != "" && assetRow["assettype"].ToString() != "-1")
            {
                writer.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\"><strong>Description: </strong></td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap; max-width:340px; word-wrap: break-word;\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/pencil.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(GARTATRO.General.FixMessage(HttpUtility.HtmlEncode(assetRow["Description"])));
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // Comments are shown for every asset type, processed the same way as Description.
            if (assetRow["Comments"].ToString() != "")
            {
                WriteUTF8ResourceString(writer, 145497, 262, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/pencil.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                writer.Write(GARTATRO.General.FixMessage(HttpUtility.HtmlEncode(assetRow["Comments"])));
                writer.Write("</td>\r\n</tr>\r\n");
            }
        }

        /// <summary>
        /// Writes one OS row with the asset type icon. The regex pattern is a literal backslash
        /// followed by any one character, so each backslash is removed together with the character
        /// after it. Trace: the text "a\tb" (a real backslash then t) becomes "ab".
        /// </summary>
        private static void WriteOsRow(HtmlTextWriter writer, DataRow assetRow, string value)
        {
            writer.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\"><img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(assetRow["AssettypeIcon16"].ToString()));
            writer.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
            writer.Write(HttpUtility.HtmlEncode(Regex.Replace(value, "\\\\.", "")));
            writer.Write("</td>\r\n</tr>\r\n");
        }

        /// <summary>
        /// IsTrue and IsFalse both return false for DBNull, so a null flag counts as neither true
        /// nor false; WriteAntivirusState relies on this to show "Unknown". Convert.ToBoolean
        /// throws on values it cannot convert, such as the string "yes".
        /// </summary>
        private static bool IsTrue(object value)
        {
            return value != DBNull.Value && Convert.ToBoolean(value);
        }

        private static bool IsFalse(object value)
        {
            return value != DBNull.Value && !Convert.ToBoolean(value);
        }

        /// <summary>
        /// Writes the product icon and name. The name appears both as a title and as the text, so
        /// the full name is still available on hover when the span is cut short.
        /// </summary>
        private static void WriteAntivirusName(HtmlTextWriter writer, DataRow antivirus)
        {
            writer.Write("\r\n<img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/bug16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/> <span style=\"white-space: pre; text-overflow: '...';\" title=\"");
            writer.Write(HttpUtility.HtmlEncode(antivirus["DisplayName"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(antivirus["DisplayName"]));
            writer.Write("</span> ");
        }

        /// <summary>
        /// The scanning state is green "Enabled" when true. With onlyEnabled false it is red
        /// "Disabled" when false and black "Unknown" when null. With onlyEnabled true, only the
        /// enabled state can appear. The up-to-date part is independent: green when true, red
        /// "Outdated" when false, nothing when null.
        /// </summary>
        private static void WriteAntivirusState(HtmlTextWriter writer, DataRow antivirus, bool onlyEnabled)
        {
            if (IsTrue(antivirus["onAccessScanningEnabled"]))
            {
                writer.Write("\r\n<span style=\"color: green;\"> Enabled </span>");
            }
            else if (!onlyEnabled && IsFalse(antivirus["onAccessScanningEnabled"]))
            {
                writer.Write("\r\n<span style=\"color: red;\"> Disabled </span> ");
            }
            else if (!onlyEnabled)
            {
                writer.Write("\r\n<span style=\"color: black;\"> Unknown </span>\r\n");
            }
            if (IsTrue(antivirus["productUpToDate"]))
            {
                writer.Write("\r\n<span style=\"color: green;\"> Up To Date  </span>");
            }
            else if (IsFalse(antivirus["productUpToDate"]))
            {
                writer.Write(" \r\n<span style=\"color: red;\"> Outdated </span> ");
            }
        }

        /// <summary>
        /// The row is built only when detected products exist or the antivirus software table is
        /// empty, and only for scanned Windows computers. When DsAntivirus is empty but
        /// DsAntivirusSoftware has rows, the outer test is false and no Antivirus row is written at
        /// all.
        /// </summary>
        private void RenderAntivirusRow(HtmlTextWriter writer, DataRow assetRow)
        {
            if (DsAntivirus.Rows.Count > 0 || DsAntivirusSoftware.Rows.Count == 0)
            {
                if (assetRow["Assettype"].ToString() == "-1" && assetRow["OS"].ToString() != "")
                {
                    writer.Write("\r\n<tr>\r\n<td width=\"90\" align=\"right\" valign=\"top\"><strong>Antivirus:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">\r\n");
                    // With detected products, each row of DsAntivirus is considered in turn.
                    // Without any, the "No antivirus installed." message is written; by the outer
                    // test, DsAntivirusSoftware is then empty too.
                    if (DsAntivirus.Rows.Count > 0)
                    {
                        Tel = 1;
                        foreach (DataRow antivirus in DsAntivirus.Rows)
                        {
                            // A single detected product is always shown with its full state,
                            // whether enabled, disabled or unknown.
                            if (DsAntivirus.Rows.Count == 1)
                            {
                                WriteAntivirusName(writer, antivirus);
                                WriteAntivirusState(writer, antivirus, false);
                            }
                            // With several products, the number without on-access scanning enabled
                            // (false or null) is counted. This count is recomputed for each outer
                            // row and gives the same result each time. If all are disabled, every
                            // product is listed with its full state. Otherwise only enabled
                            // products are listed. Trace: three products with one enabled give a
                            // count of 2, not 3, so only the enabled one is printed.
                            if (DsAntivirus.Rows.Count > 1)
                            {
                                int disabledCount = 0;
                                foreach (DataRow other in DsAntivirus.Rows)
                                {
                                    if (!IsTrue(other["onAccessScanningEnabled"]))
                                    {
                                        disabledCount++;
                                    }
                                }
                                if (DsAntivirus.Rows.Count == disabledCount)
                                {
                                    WriteAntivirusName(writer, antivirus);
                                    WriteAntivirusState(writer, antivirus, false);
                                    writer.Write("\r\n\r\n<br/>");
                                }
                                else if (IsTrue(antivirus["onAccessScanningEnabled"]))
                                {
                                    WriteAntivirusName(writer, antivirus);
                                    WriteAntivirusState(writer, antivirus, true);
                                    writer.Write("\r\n\r\n<br/>");
                                }
                            }
                            Tel++;
                        }
                    }
                    else
                    {
                        writer.Write("\r\n\r\n<img src=\"");
                        writer.Write(GARTATRO.General.PathPrefix());
                        writer.Write("images/everror.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <span style=\"color:red\">No antivirus installed.</span>\r\n\r\n");
                    }
                    writer.Write("\r\n</td>\r\n</tr>\r\n");
                }
            }
        }

        /// <summary>
        /// Adds hardware-related rows to the left table: host version and BIOS details, Windows
        /// network adapters, disks, toner levels, directory details and UPS data. It then closes
        /// the table and the div that enclose the rows written since RenderGeneralRows began.
        /// </summary>
        private void RenderHardwareRows(HtmlTextWriter writer, global::assetmaster master, DataRow assetRow)
        {
            if (master.DsVmwareInfo.Rows.Count > 0)
            {
                // Only the first DsVmwareInfo row is read. A Biosdate that is not empty must hold
                // a DateTime, because it is cast directly; DBNull turns into "" and is skipped.
                DataRow vmwareInfo = master.DsVmwareInfo.Rows[0];
                if (vmwareInfo["Version"].ToString() != "")
                {
                    writer.Write("\r\n<tr >\r\n<td align=\"right\" valign=\"top\" ><b>Version:</b>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px; word-break: break-all;\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/vmware16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(vmwareInfo["Version"].ToString()));
                    writer.Write("</td>\r\n</tr>\r\n");
                }
                if (vmwareInfo["Biosversion"].ToString() != "")
                {
                    writer.Write("\r\n<tr >\r\n<td align=\"right\" valign=\"top\" ><b>Bios:</b>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px; word-break: break-all;\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/bios.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(vmwareInfo["Biosversion"].ToString()));
                    writer.Write("</td>\r\n</tr>\r\n");
                }
                if (vmwareInfo["Biosdate"].ToString() != "")
                {
                    writer.Write("\r\n<tr >\r\n<td align=\"right\" valign=\"top\" ><b>Bios date:</b>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px; word-break: break-all;\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/bios.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                    writer.Write(((DateTime)vmwareInfo["Biosdate"]).ToString(GARTATRO.User.Current().DateFormat));
                    writer.Write("</td>\r\n</tr>\r\n\r\n");
                }
            }

            DataTable windowsNetwork = master.DsWindowsNetwork;
            if (windowsNetwork.Rows.Count > 0)
            {
                writer.Write("\r\n<tr>\r\n<td width=\"90\" align=\"right\" valign=\"top\"><strong>Network:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
                for (int index = 0; index < windowsNetwork.Rows.Count; index++)
                {
                    DataRow adapter = windowsNetwork.Rows[index];
                    // Skips an adapter row only when it has a LastSeen value and the same
                    // description and IP address as the row before it. The index <= 1 clause
                    // always shows the first two rows, and short-circuit evaluation means
                    // Rows[index - 1] is never read at index 0. Trace: three identical rows with
                    // LastSeen set show rows 0 and 1 and skip row 2.
                    if (index <= 1
                        || adapter["LastSeen"].ToString() == ""
                        || adapter["description"].ToString() != windowsNetwork.Rows[index - 1]["description"].ToString()
                        || adapter["ipaddress"].ToString() != windowsNetwork.Rows[index - 1]["ipaddress"].ToString())
                    {
                        writer.Write("<img align=\"absbottom\" alt=\"\" height=\"16\" \r\nsrc='");
                        writer.Write(GARTATRO.General.PathPrefix());
                        writer.Write("images/network.png' \r\nwidth=\"16\" /> <span style=\"white-space: pre; max-width: 180px; overflow: hidden;text-overflow: '...';\" title=\"");
                        writer.Write(HttpUtility.HtmlEncode(adapter["description"]));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(adapter["description"]));
                        writer.Write("</span>&nbsp;");
                        // The MAC address and its " - " separator are written only when a MAC is
                        // stored.
                        writer.Write(adapter["macaddress"].ToString() != "" ? " - " + HttpUtility.HtmlEncode(adapter["macaddress"].ToString()) : "");
                        writer.Write("<br /> <span style=\"margin-left:18px\">");
                        // FirstIPAddress reduces the stored ipaddress value before it is encoded
                        // and shown.
                        writer.Write(HttpUtility.HtmlEncode(GARTATRO.General.FirstIPAddress(adapter["ipaddress"].ToString())));
                        writer.Write("</span>");
                        // The switch link and port details appear only when the adapter was
                        // matched to a switch.
                        if (adapter["switchassetid"].ToString() != "")
                        {
                            WriteSwitchPort(writer, adapter, "ifIndex", "IfDescription");
                        }
                        writer.Write("\r\n<br/>\r\n");
                        if (adapter["LastSeen"].ToString() != "")
                        {
                            writer.Write("\r\n<span style=\"margin-left: 18px;\">");
                            writer.Write(((DateTime)adapter["LastSeen"]).ToString(GARTATRO.User.Current().DateFormatTime));
                            writer.Write("</span>\r\n<br />\r\n");
                        }
                        Tel++;
                    }
                }
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // Each disk is written as a caption and volume name, followed by a nested usage-bar
            // table. The resource block opens the nested table, and the literal markup after the
            // image closes it.
            if (master.DsDiskspace.Rows.Count != 0)
            {
                writer.Write("<tr >\r\n<td align=\"right\" valign=\"top\" ><b>Harddisk:</b>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px; word-break: break-all;\">");
                foreach (DataRow disk in master.DsDiskspace.Rows)
                {
                    writer.Write("\r\n<img align=\"absbottom\" alt=\"\" height=\"16\" \r\nsrc='");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/drives.png' \r\nwidth=\"16\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(disk["caption"]));
                    writer.Write(" \r\n");
                    if (disk["volumename"].ToString() != "")
                    {
                        writer.Write(HttpUtility.HtmlEncode(disk["volumename"]));
                        writer.Write(" ");
                    }
                    WriteUTF8ResourceString(writer, 145759, 418, true);
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/");
                    // The bar is red when free space is under 10% of the size. Trace: a size of
                    // 100 GB with 8 GB free gives 8 < 10, so "diskred"; 20 GB free gives
                    // "diskblue".
                    if (Convert.ToDouble(disk["freespace"]) < Convert.ToDouble(disk["size"]) * 0.1)
                    {
                        writer.Write("diskred");
                    }
                    else
                    {
                        writer.Write("diskblue");
                    }
                    writer.Write(".png\" width=\"");
                    // The bar width is the used fraction times 140 px, rounded. Trace: size 200
                    // and free 50 give 150 / 200 * 140 = 105 px.
                    writer.Write(Math.Round((Convert.ToDouble(disk["size"]) - Convert.ToDouble(disk["freespace"])) / Convert.ToDouble(disk["size"]) * 140d, 0));
                    writer.Write("\" height=\"9\" title=\"");
                    // The lastchanged value is placed in the bar image title, so it shows on
                    // hover.
                    writer.Write(HttpUtility.HtmlEncode(disk["lastchanged"]));
                    writer.Write("\"/></td>\r\n</tr>\r\n</table></td>\r\n");
                    writer.Write("\r\n<td><span class=\"sml\">&nbsp;");
                    // FormatMemory is called with true for the free and total figures, so their
                    // format can differ from the Memory row, which passes false.
                    writer.Write(GARTATRO.General.FormatMemory(disk["freespace"].ToString(), true));
                    writer.Write(" free of ");
                    writer.Write(GARTATRO.General.FormatMemory(disk["size"].ToString(), true));
                    writer.Write("</span></td>\r\n</tr>\r\n</table>\r\n");
                }
                writer.Write("</td>\r\n</tr>\r\n");
            }

            // Each toner adds one row: a level label, the toner name and a bar. The three resource
            // blocks supply the row and bar-table markup around these values.
            foreach (DataRow toner in master.DsToners.Rows)
            {
                double barWidth = 0d;
                double percentage = 0d;
                bool unknownLevel = false;
                // The values are converted with Convert.ToInt32 before being stored as doubles. A
                // negative remaining or maximum marks the level as unknown, and the label then
                // shows "OK" for -3 or "Unknown" otherwise.
                double remaining = Convert.ToInt32(toner["tonerremaining"]);
                double maximum = Convert.ToInt32(toner["tonermaximum"]);
                if (remaining < 0d || maximum < 0d)
                {
                    unknownLevel = true;
                }
                // The percentage is truncated, and the bar width scales the ratio to 220 px.
                // Trace: remaining 30 and maximum 120 give 25 % and a 55 px bar. When the maximum
                // is not positive the bar width stays 0, and the percentage is only printed when
                // the level is known.
                percentage = Math.Truncate(remaining / maximum * 100d);
                if (maximum > 0d)
                {
                    barWidth = remaining / maximum * 220d;
                }
                writer.Write("\r\n<tr >\r\n<td align=\"right\" valign=\"bottom\" ><span class=\"sml\"><b>");
                if (!unknownLevel)
                {
                    writer.Write(percentage);
                    writer.Write(" %");
                }
                else if (remaining == -3d)
                {
                    writer.Write("OK");
                }
                else
                {
                    writer.Write("Unknown");
                }
                WriteUTF8ResourceString(writer, 146177, 261, true);
                writer.Write(HttpUtility.HtmlEncode(toner["Tonername"]));
                WriteUTF8ResourceString(writer, 146438, 317, true);
                // A remaining value of -3 draws the fixed 7.png image at 100% width instead of a
                // coloured bar sized from the ratio.
                if (unknownLevel && remaining == -3d)
                {
                    writer.Write("\r\n<img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/7.png\" width=\"100%\" height=\"9\" />\r\n");
                }
                else
                {
                    writer.Write("\r\n<img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/");
                    // GetTonerImg maps the tonercolornr value to an image name, and ".png" is
                    // appended here.
                    writer.Write(HttpUtility.HtmlEncode(GARTATRO.WS.Asset.GetTonerImg(toner["tonercolornr"])));
                    writer.Write(".png\" width=\"");
                    writer.Write(Math.Truncate(barWidth).ToString());
                    writer.Write("\" height=\"9\" /> \r\n");
                }
                WriteUTF8ResourceString(writer, 146755, 300, true);
            }

            if (master.DsActiveDirectory.Rows.Count > 0)
            {
                // Only the first DsActiveDirectory row is read. Each of its OU, Description,
                // Location, Company and Comment fields adds a row only when it is non-empty.
                DataRow directory = master.DsActiveDirectory.Rows[0];
                if (directory["OU"].ToString() != "")
                {
                    writer.Write("\r\n<tr >\r\n<td align=\"right\" valign=\"top\" ><b>OU:</b>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px; word-break: break-all;\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    // The OU report link filters on both the OU and the asset's Domain. In the
                    // displayed OU a space is put after each comma: "OU=PCs,DC=corp" shows as
                    // "OU=PCs, DC=corp".
                    writer.Write("images/ou.gif\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a style=\"white-space:normal;\" href=\"report.aspx?det=web50FindbyDomainandOU&amp;title=");
                    writer.Write(HttpUtility.UrlEncode(directory["OU"].ToString()));
                    writer.Write("&amp;@ou=");
                    writer.Write(HttpUtility.UrlEncode(directory["OU"].ToString()));
                    writer.Write("&amp;@domain=");
                    writer.Write(HttpUtility.UrlEncode(assetRow["Domain"].ToString()));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(GARTATRO.Strings.Replace(directory["OU"].ToString(), ",", ", ")));
                    writer.Write("</a></td>\r\n</tr>\r\n");
                }
                if (directory["Description"].ToString() != "")
                {
                    writer.Write("\r\n<tr >\r\n<td width=\"90\" align=\"right\" valign=\"top\" ><b>AD Description:</b></td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px; word-break: break-all;\" ><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/activedirectory.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(directory["Description"]));
                    writer.Write("</td>\r\n</tr>\r\n");
                }
                if (directory["Location"].ToString() != "")
                {
                    writer.Write("\r\n<tr >\r\n<td align=\"right\" valign=\"top\"><b>AD Location:</b></td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px; word-break: break-all;\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/activedirectory.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(directory["Location"]));
                    writer.Write("</td>\r\n</tr>\r\n");
                }
                if (directory["Company"].ToString() != "")
                {
                    writer.Write("\r\n<tr  >\r\n<td align=\"right\" valign=\"top\" ><b>AD Company:</b>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px; word-break: break-all;\" ><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/activedirectory.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(directory["Company"]));
                    writer.Write("</td>\r\n</tr>\r\n");
                }
                if (directory["Comment"].ToString() != "")
                {
                    writer.Write("\r\n<tr >\r\n<td align=\"right\" valign=\"top\" ><b>AD Comments:</b>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px; word-break: break-all;\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/activedirectory.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                    writer.Write(HttpUtility.HtmlEncode(directory["Comment"]));
                    writer.Write("</td>\r\n</tr>\r\n");
                }
            }

            // The UPS rows go inside the same table, so they must be written before the closing
            // markup on the next line.
            RenderUpsRows(writer);
            writer.Write("\r\n\r\n</table>\r\n</div>\r\n");
        }

        /// <summary>
        /// Writes one row per column of the first DsUps row, skipping empty values, with the column
        /// caption as the label. BatteryStatus, LastChanged and EstimatedChargeRemaining get their
        /// own formatting. Other captions get a unit suffix where one is listed.
        /// </summary>
        private void RenderUpsRows(HtmlTextWriter writer)
        {
            if (DsUps.Rows.Count == 0)
            {
                return;
            }
            foreach (DataColumn column in DsUps.Columns)
            {
                if (DsUps.Rows[0][column].ToString() == "")
                {
                    continue;
                }
                writer.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\" ><b>");
                writer.Write(HttpUtility.HtmlEncode(column.Caption + ":"));
                writer.Write("</b></td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap; max-width:300px; word-break: break-all;\">\r\n");
                if (column.Caption.ToString() == "BatteryStatus")
                {
                    string statusText = "Unknown";
                    string statusColor = "grey";
                    // Maps status "2" to a green Normal, "3" to an orange Low and "4" to a red
                    // Depleted. Any other value keeps the grey "Unknown" set before the switch.
                    switch (DsUps.Rows[0][column].ToString())
                    {
                        case "2":
                            statusColor = "green";
                            statusText = "Normal";
                            break;
                        case "3":
                            statusColor = "orange";
                            statusText = "Low";
                            break;
                        case "4":
                            statusColor = "red";
                            statusText = "Depleted";
                            break;
                    }
                    writer.Write("<span style=\"color: ");
                    writer.Write(HttpUtility.HtmlEncode(statusColor));
                    writer.Write(";\">");
                    writer.Write(HttpUtility.HtmlEncode(statusText));
                    writer.Write("</span>");
                }
                else if (column.Caption == "LastChanged")
                {
                    // LastChanged is cast directly to DateTime and formatted as the user's date
                    // format plus a 24-hour time.
                    writer.Write(HttpUtility.HtmlEncode(((DateTime)DsUps.Rows[0][column]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm:ss")));
                    writer.Write("\r\n");
                }
                else if (column.Caption == "EstimatedChargeRemaining")
                {
                    // double.Parse uses the current culture and throws if the text is not a
                    // number. The bar is red below 25, orange below 55 and green otherwise, 1.4 px
                    // per percent. Trace: 80 gives a green bar of 112 px and the label "80 %".
                    double charge = double.Parse(DsUps.Rows[0][column].ToString());
                    WriteUTF8ResourceString(writer, 147055, 734, true);
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/");
                    writer.Write(HttpUtility.HtmlEncode(charge < 25d ? "diskred" : charge < 55d ? "diskorange" : "diskgreen"));
                    writer.Write(".png\" width=\"");
                    writer.Write(Math.Round(charge * 1.4, 0));
                    writer.Write("\" height=\"9\" title=\"");
                    writer.Write(HttpUtility.HtmlEncode(charge));
                    WriteUTF8ResourceString(writer, 147789, 362, true);
                    writer.Write(Math.Round(charge, 1));
                    writer.Write(" %</span></td>\r\n</tr>\r\n</table>\r\n");
                }
                else
                {
                    // Only the five listed captions get a unit. Any other column is shown as its
                    // raw value.
                    string unit = "";
                    switch (column.Caption)
                    {
                        case "EstimatedMinutesRemaining":
                            unit = " min";
                            break;
                        case "BatteryVoltage":
                            unit = " V";
                            break;
                        case "BatteryTemperature":
                            unit = " °C";
                            break;
                        case "SecondsOnBattery":
                            unit = " s";
                            break;
                        case "BatteryCurrent":
                            unit = " Amp";
                            break;
                    }
                    writer.Write(HttpUtility.HtmlEncode(DsUps.Rows[0][column] + unit));
                    writer.Write("\r\n");
                }
                writer.Write("\r\n</td>\r\n</tr>\r\n");
            }
        }

        /// <summary>
        /// Renders two independent error boxes. The first is for a Windows computer (type "-1")
        /// with no OS yet. The second is for an asset with no memory data that has an SSH server or
        /// is type "18" or "11" and has scan errors. A type "-1" asset with an SSH server can show
        /// both boxes.
        /// </summary>
        private void RenderScanErrors(HtmlTextWriter writer, global::assetmaster master, DataRow assetRow)
        {
            if (assetRow["OS"].ToString() == "" && assetRow["Assettype"].ToString() == "-1")
            {
                if (master.HasErrors)
                {
                    bool offline = false;
                    bool firewalled = false;
                    bool accessDenied = false;
                    bool unresolved = false;
                    bool wmiDisabled = false;
                    // Turns the error rows into flags. Only one message is then shown, in this
                    // order of priority: WMI disabled, name not resolved, access denied,
                    // firewalled, and finally a generic table of every error. Error types outside
                    // 1 to 5 set no flag. The (int) cast requires errortype to be Int32.
                    foreach (DataRow error in master.DsErrors.Rows)
                    {
                        switch ((int)error["errortype"])
                        {
                            case 4:
                                offline = true;
                                break;
                            case 2:
                                firewalled = true;
                                break;
                            case 1:
                                accessDenied = true;
                                break;
                            case 3:
                                unresolved = true;
                                break;
                            case 5:
                                wmiDisabled = true;
                                break;
                        }
                    }
                    writer.Write("\r\n<div style=\"margin:4px;padding: 6px;\" class=\"ui-state-error ui-corner-all\">  \r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n<tr>\r\n<td width=\"16\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    WriteUTF8ResourceString(writer, 148151, 323, true);
                    if (wmiDisabled)
                    {
                        writer.Write("\r\nWMI service is disabled on this machine.");
                    }
                    else if (unresolved)
                    {
                        writer.Write("Computer name <b>");
                        writer.Write(HttpUtility.HtmlEncode(assetRow["assetname"]));
                        writer.Write("</b> does not resolve to an IP address.<br />\r\nPlease check your <strong>DNS settings</strong>.\r\n");
                    }
                    else if (accessDenied)
                    {
                        writer.Write("\r\n<b><u>Scanning Access denied</u></b> - possible causes:</p>\r\n<ul>\r\n\r\n<li>Scanning credential is <strong>missing  administrative privileges</strong> on <b>");
                        writer.Write(HttpUtility.HtmlEncode(assetRow["assetname"]));
                        writer.Write("</b>.</li>\r\n<li>Username/password incorrect for:  ");
                        // Lists the Errortext of every type-1 row, each in bold, one after another
                        // without separators.
                        foreach (DataRow error in master.DsErrors.Rows)
                        {
                            if ((int)error["errortype"] == 1)
                            {
                                writer.Write("<b>");
                                writer.Write(HttpUtility.HtmlEncode(error["Errortext"]));
                                writer.Write("</b>");
                            }
                        }
                        writer.Write("</li>\r\n</ul>\r\n\r\n");
                        // The Edit credentials button is written only for users with the Scanning
                        // permission.
                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Scanning))
                        {
                            writer.Write("\r\n<a class=\"btn\" href=\"");
                            writer.Write(GARTATRO.General.PathPrefix());
                            writer.Write("Scanning/Credentials/\" style=\"color:#000000\"><img src=\"");
                            writer.Write(GARTATRO.General.PathPrefix());
                            writer.Write("images/key.png\" alt=\"\" width=\"16\" height=\"16\"  align=\"absbottom\"/>&nbsp;Edit credentials</a>\r\n");
                        }
                        // The help link for configuring workgroup machines appears only when
                        // IsWorkgroupName accepts the asset's Domain.
                        if (GARTATRO.General.IsWorkgroupName(assetRow["Domain"].ToString()))
                        {
                            writer.Write("<br /><br />\r\n<img src=\"");
                            writer.Write(GARTATRO.General.PathPrefix());
                            writer.Write("images/lookup.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"http://kb.example/kb/5/workgroup-scanning-requirements.html\" target=\"_blank\" class=\"redlink\">Learn how to configure workgroup computers for remote scanning</a>");
                        }
                    }
                    else if (firewalled)
                    {
                        // The offline flag only matters together with firewalled. A list holding
                        // only type 4 errors sets no earlier flag and falls through to the generic
                        // table in the else branch.
                        if (offline)
                        {
                            writer.Write("Computer is <b>offline</b> or <b>firewalled</b>.");
                        }
                        else
                        {
                            writer.Write("Computer is <span style=\"color:#0066FF\"><b>online</b></span> but <b>firewalled</b>.");
                        }
                    }
                    else
                    {
                        writer.Write("\r\n<table  border=\"0\" cellpadding=\"2\" cellspacing=\"0\"   >\r\n");
                        foreach (DataRow error in master.DsErrors.Rows)
                        {
                            writer.Write("\r\n<tr >\r\n<td ><strong>");
                            writer.Write(HttpUtility.HtmlEncode(error["cfgname"]));
                            writer.Write("</strong></td>\r\n<td ><strong>");
                            writer.Write(HttpUtility.HtmlEncode(error["Errortext"]));
                            writer.Write("</strong></td>\r\n</tr>\r\n");
                        }
                        writer.Write("\r\n</table>\r\n");
                    }
                    // Closes the error box, then opens a new table whose first cell the resource
                    // block completes.
                    writer.Write(" </td>\r\n</tr>\r\n</table>\r\n</div>\r\n<table border=\"0\" align=\"left\" cellpadding=\"4\" cellspacing=\"4\">\r\n<tr>\r\n<td><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    WriteUTF8ResourceString(writer, 148474, 303, true);
                }
                else
                {
                    // A type "-1" asset with no OS and no errors is reported as not yet scanned.
                    writer.Write("\r\n<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"6\" class=\"errorbox\">\r\n<tr>\r\n<td>Computer is not yet scanned.</td>\r\n</tr>\r\n</table>\r\n");
                }
            }

            bool noMemory = assetRow["memory"].ToString() == "";
            // All three alternatives require noMemory and HasErrors, so this amounts to: no
            // memory, errors present, and either an SSH server or type "18" or "11".
            if ((noMemory && assetRow["sshserver"].ToString() != "" && master.HasErrors)
                || (noMemory && assetRow["assettype"].ToString() == "18" && master.HasErrors)
                || (noMemory && assetRow["assettype"].ToString() == "11" && master.HasErrors))
            {
                writer.Write("\r\n<div style=\"margin:4px;padding: 6px;\" class=\"ui-state-error ui-corner-all\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n<tr>\r\n<td width=\"16\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(writer, 148777, 389, true);
                foreach (DataRow error in master.DsErrors.Rows)
                {
                    // Credential errors, whether recognised by errormsg or by a phrase in
                    // errortext, show their text plus the Edit credentials button for permitted
                    // users. All other errors show errormsg and Errortext in two cells.
                    if (error["errormsg"].ToString() == "VmwareUndefinedCredentials"
                        || error["errormsg"].ToString() == "SSHUndefinedCredentials"
                        || error["errortext"].ToString().Contains("Could not connect to SSH with credentials")
                        || error["errortext"].ToString().Contains("Could not scan VMware with credentials"))
                    {
                        writer.Write("\r\n<tr >\r\n<td ><strong>");
                        writer.Write(HttpUtility.HtmlEncode(error["Errortext"]));
                        writer.Write("</strong>");
                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Scanning))
                        {
                            writer.Write("<br /><br />\r\n<a class=\"btn\" href=\"");
                            writer.Write(GARTATRO.General.PathPrefix());
                            writer.Write("Scanning/Credentials/\" style=\"color:#000000\"><img src=\"");
                            writer.Write(GARTATRO.General.PathPrefix());
                            writer.Write("images/key.png\" alt=\"\" width=\"16\" height=\"16\"  align=\"absbottom\"/>&nbsp;Edit credentials</a>\r\n");
                        }
                        writer.Write("</td>\r\n</tr>\r\n");
                    }
                    else
                    {
                        writer.Write("\r\n<tr >\r\n<td ><strong>");
                        writer.Write(HttpUtility.HtmlEncode(error["errormsg"]));
                        writer.Write("</strong></td>\r\n<td ><strong>");
                        writer.Write(HttpUtility.HtmlEncode(error["Errortext"]));
                        writer.Write("</strong></td>\r\n</tr>");
                    }
                }
                writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table>\r\n</div>\r\n");
            }
        }

        /// <summary>
        /// The label and value are written without encoding, so callers must pass encoded or fixed
        /// text. Every caller in this page passes a literal label and an encoded value or a
        /// formatted date.
        /// </summary>
        private static void WriteDetailRow(HtmlTextWriter writer, string label, string encodedValue)
        {
            writer.Write("<tr>\r\n<td width=\"84\" align=\"right\" valign=\"top\"><strong>");
            writer.Write(label);
            writer.Write(":</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
            writer.Write(encodedValue);
            writer.Write("</td>\r\n</tr>\r\n");
        }

        /// <summary>
        /// Writes the second property block: scan server, state, IP location, location, host links,
        /// serial, vPro, uptime, seen dates, purchase and warranty, contact and the free-form
        /// fields. It ends by closing this table and opening the right-hand cell's table that
        /// RenderCustomFields fills.
        /// </summary>
        private void RenderScanDetails(HtmlTextWriter writer, global::assetmaster master, DataRow assetRow)
        {
            WriteUTF8ResourceString(writer, 149166, 426, true);
            writer.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(writer, 149592, 316, true);
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("report.aspx?det=web50serverassets&title=Assets%20linked%20to%20Scanserver%20");
            // The scan server name is HTML-encoded in the report URL and in the link text. The
            // asset state link that follows works the same way, using statename and state.
            writer.Write(HttpUtility.HtmlEncode(assetRow["scanserver"]));
            writer.Write("&@scanserver=");
            writer.Write(HttpUtility.HtmlEncode(assetRow["scanserver"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(assetRow["scanserver"]));
            WriteUTF8ResourceString(writer, 149908, 256, true);
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("report.aspx?det=Web50getdevicebystate&title=All%20");
            writer.Write(HttpUtility.HtmlEncode(assetRow["statename"]));
            writer.Write("%20assets&@state=");
            writer.Write(HttpUtility.HtmlEncode(assetRow["state"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(assetRow["statename"]));
            writer.Write("</a>\r\n</td>\r\n</tr>\r\n\r\n");

            // The IP location link is started by the resource block, which ends just before the
            // parameter value written next.
            if (!string.IsNullOrEmpty(assetRow["iplocation"].ToString()))
            {
                WriteUTF8ResourceString(writer, 150164, 296, true);
                writer.Write(HttpUtility.UrlEncode(assetRow["iplocation"].ToString()));
                writer.Write("&amp;title=IP Location ");
                writer.Write(HttpUtility.UrlEncode(assetRow["iplocation"].ToString()));
                writer.Write("\" >");
                writer.Write(HttpUtility.HtmlEncode(assetRow["iplocation"]));
                writer.Write("</a>\r\n</td>\r\n</tr>\r\n");
            }

            WriteUTF8ResourceString(writer, 150460, 277, true);
            // When a location relation exists, its first row links to the location asset, passing
            // its RelationID as rid. Users with EditAssets also get an anchor with id
            // removelocation, which the page script hooks.
            if (master.location.Rows.Count > 0)
            {
                DataRow location = master.location.Rows[0];
                writer.Write("\r\n<img alt=\"\" width=\"16\" height=\"16\"src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/map16.png\" align=\"absbottom\"/>\r\n<a class=\"popup\" rel=\"");
                writer.Write(HttpUtility.HtmlEncode(location["AssetID"]));
                writer.Write("\" href=\"asset.aspx?AssetID=");
                writer.Write(HttpUtility.HtmlEncode(location["AssetID"]));
                writer.Write("&rid=");
                writer.Write(HttpUtility.HtmlEncode(location["RelationID"]));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(location["AssetName"]));
                writer.Write("</a>\r\n");
                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.EditAssets))
                {
                    writer.Write("<a style=\"float: right;\" href=\"#\" id=\"removelocation\" title=\"remove from location\"><img alt=\"\" src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/delete.png\" align=\"absbottom\"/></a>");
                }
            }
            else
            {
                // Without a location, "Undefined" links to the report of assets that have no
                // location, and an add link passes this asset's id and icon to AssetActions.aspx.
                writer.Write("\r\n<a href=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\">Undefined</a>\r\n&nbsp;\r\n<a title=\"Add to location\" id=\"addtolocation\" href=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("AssetActions.aspx?action=addtolocation&assetid=");
                writer.Write(HttpUtility.HtmlEncode(assetRow["Assetid"]));
                writer.Write("&icon=");
                writer.Write(HttpUtility.HtmlEncode(assetRow["AssetTypeIcon16"]));
                writer.Write("\"><img class=\"addlocation\" src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/gpin16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\"/></a>\r\n");
            }
            writer.Write("\r\n</td>\r\n</tr>\r\n");

            // The Hyper-V and VMware host links each use only the first row of their table, when
            // one exists.
            if (DsWhichHyperVHost.Rows.Count > 0)
            {
                WriteUTF8ResourceString(writer, 150737, 273, true);
                writer.Write(HttpUtility.HtmlEncode(DsWhichHyperVHost.Rows[0]["hyperid"]));
                writer.Write("\" href=\"asset.aspx?assetid=");
                writer.Write(HttpUtility.HtmlEncode(DsWhichHyperVHost.Rows[0]["hyperid"]));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(DsWhichHyperVHost.Rows[0]["hypername"]));
                writer.Write("</a></td>\r\n</tr>\r\n");
            }
            if (DsWhichVmwareHost.Rows.Count > 0)
            {
                WriteUTF8ResourceString(writer, 151010, 273, true);
                writer.Write(HttpUtility.HtmlEncode(DsWhichVmwareHost.Rows[0]["vmassetid"]));
                writer.Write("\" href=\"asset.aspx?assetid=");
                writer.Write(HttpUtility.HtmlEncode(DsWhichVmwareHost.Rows[0]["vmassetid"]));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(DsWhichVmwareHost.Rows[0]["vmname"]));
                writer.Write("</a></td>\r\n</tr>\r\n");
            }

            // The serial number takes one of three paths. A normal serial gets a vendor link when
            // a vendor row exists. A serial starting with the prefix tested by Left(serial, 7) is
            // shown as plain text. An empty serial writes nothing.
            string serial = assetRow["serialnumber"].ToString();
            if (serial != "" && GARTATRO.Strings.Left(serial, 7) != "VMware-")
            {
                // fixlink builds the vendor URL from the vendor's assetlink template, the serial,
                // the model and the SKU, and its result is written as the href without encoding.
                // Type "208" shows the serial without a link.
                if (master.DsAssetVendor.Rows.Count > 0)
                {
                    writer.Write(" <tr>\r\n<td width=\"84\" align=\"right\" valign=\"top\"><strong>Serial:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:320px; word-break: break-all;\">\r\n");
                    if (assetRow["assettype"].ToString() != "208")
                    {
                        writer.Write("\r\n<a href=\"");
                        writer.Write(GARTATRO.General.fixlink(master.DsAssetVendor.Rows[0]["assetlink"].ToString(), serial, assetRow["Model"].ToString(), assetRow["SystemSKU"].ToString()));
                        writer.Write("\" target=\"_blank\">");
                        writer.Write(HttpUtility.HtmlEncode(serial));
                        writer.Write("</a>\r\n");
                    }
                    else
                    {
                        writer.Write(HttpUtility.HtmlEncode(serial));
                        writer.Write("\r\n");
                    }
                    writer.Write("\r\n</td>\r\n</tr>\r\n");
                }
                else
                {
                    writer.Write("\r\n<tr>\r\n<td width=\"84\" align=\"right\" valign=\"top\"><strong>Serial:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:320px; word-break: break-all;\">");
                    writer.Write(HttpUtility.HtmlEncode(assetRow["serialnumber"]));
                    writer.Write("</td>\r\n</tr>\r\n");
                }
                // When the lowercased Manufacturer contains the tested substring, an extra row is
                // added from the express-code helper applied to the serial.
                if (assetRow["Manufacturer"].ToString().ToLowerInvariant().IndexOf("dell") != -1)
                {
                    WriteUTF8ResourceString(writer, 151283, 258, true);
                    writer.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetDellExpressCode(serial)));
                    writer.Write("</td>\r\n</tr>");
                }
            }
            else if (GARTATRO.Strings.Left(serial, 7) == "VMware-")
            {
                writer.Write("\r\n<tr>\r\n<td width=\"84\" align=\"right\" valign=\"top\"><strong>Serial:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:320px; word-break: break-all;\">");
                writer.Write(HttpUtility.HtmlEncode(assetRow["serialnumber"]));
                writer.Write("</td>\r\n</tr>\r\n\r\n");
            }

            // The vPro row needs the master's Vproenabled flag and a non-null IP Address. Vprourl
            // is written as the href unencoded, and the version text is encoded.
            if (master.Vproenabled && assetRow["IP Address"] != DBNull.Value)
            {
                writer.Write("\r\n<tr>\r\n<td width=\"84\" align=\"right\" valign=\"top\"><strong>vPro AMT:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\"><a href=\"");
                writer.Write(master.Vprourl);
                writer.Write("\" target=\"_blank\">");
                writer.Write(HttpUtility.HtmlEncode(master.Vproversion));
                writer.Write("</a></td>\r\n</tr> ");
            }

            if (assetRow["uptime"].ToString() != "")
            {
                writer.Write("\r\n<tr>\r\n<td width=\"84\" align=\"right\" valign=\"top\"><strong>Uptime:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
                // uptime holds seconds and is shown as whole days, hours and minutes; leftover
                // seconds are dropped. Trace: 90061 seconds give "1 days 1 h 1 m".
                TimeSpan uptime = new TimeSpan(0, 0, 0, (int)Convert.ToInt64(assetRow["uptime"]));
                writer.Write(uptime.Days);
                writer.Write(" days ");
                writer.Write(uptime.Hours);
                writer.Write(" h ");
                writer.Write(uptime.Minutes);
                writer.Write(" m</td>\r\n</tr> ");
            }

            if (assetRow["First seen"].ToString() != "")
            {
                writer.Write("\r\n");
                WriteDetailRow(writer, "First seen", ((DateTime)assetRow["First seen"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm:ss"));
            }
            if (assetRow["Lastseen"].ToString() != "")
            {
                writer.Write("\r\n");
                WriteDetailRow(writer, "Last seen", ((DateTime)assetRow["Lastseen"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm:ss"));
            }
            // Last tried is shown in red only when it is non-empty and its text differs from
            // Lastseen.
            if (assetRow["Lasttried"].ToString() != assetRow["lastseen"].ToString() && assetRow["Lasttried"].ToString() != "")
            {
                writer.Write("\r\n");
                WriteDetailRow(writer, "Last tried", "<span class=\"rred\">" + ((DateTime)assetRow["Lasttried"]).ToString(GARTATRO.User.Current().DateFormat.ToString() + " HH:mm:ss") + "</span>");
            }

            // Purchased and Warranty rows are always written, showing a grey "unknown" when the
            // date is empty.
            writer.Write("\r\n<tr>\r\n<td width=\"84\" align=\"right\" valign=\"top\"><strong>Purchased:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\"> ");
            if (assetRow["Purchasedate"].ToString() != "")
            {
                writer.Write(((DateTime)assetRow["Purchasedate"]).ToString(GARTATRO.User.Current().DateFormat));
            }
            else
            {
                writer.Write("<span class=\"lgr\">unknown</span>");
            }
            writer.Write("</td>\r\n</tr>\r\n<tr>\r\n<td width=\"84\" align=\"right\" valign=\"top\"><strong>Warranty:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\"> ");
            if (assetRow["Warrantydate"].ToString() != "")
            {
                writer.Write("<span ");
                // The warranty date turns red when it falls before now plus 30 days, which covers
                // both expired warranties and those ending within 30 days.
                if ((DateTime)assetRow["Warrantydate"] < DateTime.Now.AddDays(30d))
                {
                    writer.Write("class=\"rred\"");
                }
                writer.Write(">");
                writer.Write(((DateTime)assetRow["Warrantydate"]).ToString(GARTATRO.User.Current().DateFormat));
                writer.Write("</span>");
            }
            else
            {
                writer.Write("<span class=\"lgr\">unknown</span>");
            }
            writer.Write("</td>\r\n</tr>\r\n");

            if (assetRow["Contact"].ToString() != "")
            {
                writer.Write("\r\n<tr>\r\n<td width=\"84\" align=\"right\" valign=\"top\"><strong>Contact:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">\r\n");
                // Contact becomes a mailto link only when RegexValidation.Email accepts it.
                // Otherwise it is plain encoded text.
                if (GARTATRO.RegexValidation.Email(assetRow["Contact"].ToString()))
                {
                    writer.Write("\r\n<a href=\"mailto:");
                    writer.Write(HttpUtility.HtmlEncode(assetRow["Contact"]));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(assetRow["Contact"]));
                    writer.Write("</a>\r\n");
                }
                else
                {
                    writer.Write(HttpUtility.HtmlEncode(assetRow["Contact"]));
                    writer.Write("\r\n");
                }
                writer.Write("\r\n</td>\r\n</tr>\r\n");
            }

            // The Location through Order rows use WriteDetailRow with encoded values. The patch,
            // backup and image dates are formatted first and then encoded.
            if (assetRow["Location"].ToString() != "")
            {
                WriteDetailRow(writer, "Location", HttpUtility.HtmlEncode(assetRow["Location"]));
            }
            if (assetRow["Building"].ToString() != "")
            {
                WriteDetailRow(writer, "Building", HttpUtility.HtmlEncode(assetRow["Building"]));
            }
            if (assetRow["Department"].ToString() != "")
            {
                WriteDetailRow(writer, "Department", HttpUtility.HtmlEncode(assetRow["Department"]));
            }
            if (assetRow["Branchoffice"].ToString() != "")
            {
                WriteDetailRow(writer, "Branch Office", HttpUtility.HtmlEncode(assetRow["Branchoffice"]));
            }
            if (assetRow["BarCode"].ToString() != "")
            {
                WriteDetailRow(writer, "Barcode", HttpUtility.HtmlEncode(assetRow["BarCode"]));
            }
            if (assetRow["OrderNumber"].ToString() != "")
            {
                WriteDetailRow(writer, "Order", HttpUtility.HtmlEncode(assetRow["OrderNumber"]));
            }
            if (assetRow["LastPatched"].ToString() != "")
            {
                WriteDetailRow(writer, "Last patched", HttpUtility.HtmlEncode(((DateTime)assetRow["LastPatched"]).ToString(GARTATRO.User.Current().DateFormat)));
            }
            if (assetRow["LastFullbackup"].ToString() != "")
            {
                WriteDetailRow(writer, "Last backup", HttpUtility.HtmlEncode(((DateTime)assetRow["LastFullbackup"]).ToString(GARTATRO.User.Current().DateFormat)));
            }
            if (assetRow["LastFullimage"].ToString() != "")
            {
                WriteDetailRow(writer, "Last image", HttpUtility.HtmlEncode(((DateTime)assetRow["LastFullimage"]).ToString(GARTATRO.User.Current().DateFormat)));
            }
            // Closes the left property table and its cell, then opens the right-hand cell and its
            // table, which RenderCustomFields fills and closes.
            writer.Write("\r\n\r\n</table></td>\r\n<td align=\"center\" valign=\"top\" bgcolor=\"#FFFFFF\" class=\"stipleft\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"2\" >\r\n");
        }

        /// <summary>
        /// Walks custom fields 1 to 20, pairing assetRow "customN" with DsCustomNames row N-1.
        /// DsCustomNames must therefore hold at least 20 rows, or the indexer throws. Empty values
        /// are skipped. Values of type "2" that cannot be parsed as dates, and values of types "7"
        /// or "8" that cannot be parsed as numbers, are skipped silently rather than shown.
        /// </summary>
        private void RenderCustomFields(HtmlTextWriter writer, global::assetmaster master, DataRow assetRow)
        {
            for (int number = 1; number < 21; number++)
            {
                DataRow customName = master.DsCustomNames.Rows[number - 1];
                string fieldType = customName["Type"].ToString();
                if (assetRow["custom" + number.ToString()].ToString() == "")
                {
                    continue;
                }
                string fieldValue = assetRow["Custom" + number].ToString();
                string check = "";
                if (fieldType == "2")
                {
                    try
                    {
                        // DateTime.Parse uses the current culture. Any failure marks the field as
                        // "err", which skips the whole row.
                        check = DateTime.Parse(fieldValue).ToString(GARTATRO.User.Current().DateFormat);
                    }
                    catch
                    {
                        check = "err";
                    }
                }
                if (fieldType == "7" || fieldType == "8")
                {
                    double parsed;
                    // Numeric types are checked with the numberStyle styles and the invariant
                    // culture, so "1234.5" passes and "1.234,5" fails and is skipped.
                    if (!double.TryParse(fieldValue, numberStyle, CultureInfo.InvariantCulture, out parsed))
                    {
                        check = "err";
                    }
                }
                if (check == "err")
                {
                    continue;
                }

                writer.Write("\r\n<tr>\r\n<td width=\"84\" align=\"right\" valign=\"top\">\r\n");
                string displayName = customName["Displayname"].ToString();
                writer.Write("\r\n<strong style=\"white-space: nowrap;\">");
                // Without a display name the label falls back to "Custom" plus a two-digit number.
                // Trace: field 7 gives "Custom07" and field 12 gives "Custom12".
                writer.Write(Server.HtmlEncode(displayName == "" ? "Custom" + (number > 9 ? "" : "0") + number.ToString() : displayName));
                writer.Write(":</strong>\r\n</td>\r\n<td align=\"left\" class=\"stippel\">\r\n");
                // Type "3" is plain text, "2" is the parsed date, "6" uses the value as both href
                // and text, and "7" adds the currency symbol. Every other type, including "8",
                // falls to the default plain text.
                switch (fieldType)
                {
                    case "3":
                        writer.Write(HttpUtility.HtmlEncode(fieldValue));
                        writer.Write("\r\n");
                        break;
                    case "2":
                        writer.Write(HttpUtility.HtmlEncode(DateTime.Parse(fieldValue).ToString(GARTATRO.User.Current().DateFormat)));
                        writer.Write("\r\n\r\n");
                        break;
                    case "6":
                        writer.Write("\r\n<a target=\"_blank\" href=\"");
                        writer.Write(HttpUtility.HtmlEncode(fieldValue));
                        writer.Write("\">\r\n");
                        writer.Write(HttpUtility.HtmlEncode(fieldValue));
                        writer.Write("</a>\r\n");
                        break;
                    case "7":
                        try
                        {
                            NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
                            // CurrencyPositivePattern 0 and 2 put the symbol before the number, as
                            // in "$n" and "$ n". Every other pattern puts it after the value.
                            switch (format.CurrencyPositivePattern)
                            {
                                case 0:
                                case 2:
                                    writer.Write(format.CurrencySymbol);
                                    writer.Write("\r\n");
                                    writer.Write(HttpUtility.HtmlEncode(fieldValue));
                                    writer.Write("   \r\n");
                                    break;
                                default:
                                    writer.Write(HttpUtility.HtmlEncode(fieldValue));
                                    writer.Write("   \r\n");
                                    writer.Write(format.CurrencySymbol);
                                    writer.Write("\r\n");
                                    break;
                            }
                        }
                        catch
                        {
                        }
                        break;
                    default:
                        writer.Write(HttpUtility.HtmlEncode(fieldValue));
                        writer.Write(" \r\n");
                        break;
                }
                writer.Write(" \r\n</td>\r\n");
                // The help icon is written only when the field has Info text. That text is
                // HTML-encoded twice and prefixed with "1" in the rel attribute, which the balloon
                // script reads.
                if (customName["Info"].ToString() != "")
                {
                    writer.Write("\r\n<td>\r\n<span><img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");
                    writer.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(customName["Info"].ToString())));
                    writer.Write("\"/></span>\r\n</td>\r\n");
                }
                writer.Write("\r\n</tr>\r\n");
            }
            // Closes the custom field table, the right-hand cell and the outer two-column table
            // opened in RenderScanDetails.
            writer.Write("\r\n<tr><td colspan=\"2\"></td></tr> \r\n</table></td>\r\n</tr>\r\n</table>    ");
        }

        /// <summary>
        /// Writes the asset-group and picture header row and the matching content row. The picture
        /// column appears only when assetpictures\&lt;AssetID&gt;.jpg exists under the application
        /// path, and File.Exists is checked again each time the layout depends on it. The groups
        /// cell takes 50% width when a picture exists and 100% otherwise.
        /// </summary>
        private void RenderGroupsAndPicture(HtmlTextWriter writer, DataRow assetRow)
        {
            string picturePath = "assetpictures\\" + assetRow["AssetID"] + ".jpg";
            writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>\r\n<td ");
            if (File.Exists(Server.MapPath(picturePath)))
            {
                writer.Write("width=\"50%\"");
            }
            else
            {
                writer.Write("width=\"100%\"");
            }
            writer.Write(" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;\"><img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/tag-label.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> <strong>Asset groups</strong></td>\r\n");
            if (File.Exists(Server.MapPath(picturePath)))
            {
                writer.Write("<td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/image.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> <strong>Asset image</strong></td>");
            }
            writer.Write("\r\n</tr>\r\n<tr>\r\n<td valign=\"top\">");
            // Each group is a chip linking to the report of assets in that group. The group name
            // is URL-encoded in the title and HTML-encoded as text.
            if (DsGroups.Rows.Count > 0)
            {
                writer.Write("\r\n<div style=\"padding:4px;\">\r\n<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >\r\n<tr>");
                foreach (DataRow group in DsGroups.Rows)
                {
                    writer.Write("\r\n<td><div class=\"assetgroup\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/assetgroup.png\" alt=\"\" width=\"10\" height=\"10\" /> <a href=\"report.aspx?det=web50getassetgroups&amp;@assetgroupid=");
                    writer.Write(HttpUtility.HtmlEncode(group["Assetgroupid"]));
                    writer.Write("&amp;title=Assets in ");
                    writer.Write(HttpUtility.UrlEncode(group["Assetgroup"].ToString()));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(group["Assetgroup"]));
                    writer.Write("</a></div></td>\r\n");
                }
                writer.Write("\r\n</tr>\r\n</table>\r\n</div>\r\n");
            }
            writer.Write("</td>\r\n");
            if (File.Exists(Server.MapPath(picturePath)))
            {
                // The full-size picture opens in a lightbox. The inline image comes from
                // Thumbnail.aspx at size 100.
                WriteUTF8ResourceString(writer, 151541, 366, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("assetpictures/");
                writer.Write(HttpUtility.HtmlEncode(assetRow["AssetID"]));
                writer.Write(".jpg\" rel=\"lightbox\">\r\n<img id=\"assetPicture\" src=\"Thumbnail.aspx?assetid=");
                writer.Write(HttpUtility.HtmlEncode(assetRow["AssetID"]));
                writer.Write("&size=100");
                // When the application-wide dictionary has an entry for the request's assetid, an
                // imageversion parameter is added to the thumbnail URL. int.Parse on
                // Request["assetid"] throws if that parameter is missing or not a number.
                Dictionary<int, int> thumbnailVersions = Application["AssetThumbnailVersions"] as Dictionary<int, int>;
                if (Application["AssetThumbnailVersions"] != null && thumbnailVersions.ContainsKey(int.Parse(Request["assetid"])))
                {
                    Response.Write("&imageversion=" + thumbnailVersions[int.Parse(Request["assetid"])]);
                }
                WriteUTF8ResourceString(writer, 151907, 286, true);
            }
            writer.Write("\r\n</tr>\r\n</table>\r\n");
        }

        /// <summary>
        /// Writes the warranty service section from DsWarranty. Ship date and purchase country come
        /// only from the first row. The service table has a Start date column only when some row
        /// has a start date. Date cells that cannot be cast to DateTime stay empty instead of
        /// stopping the page.
        /// </summary>
        private void RenderWarranty(HtmlTextWriter writer)
        {
            if (DsWarranty.Rows.Count == 0)
            {
                return;
            }
            WriteUTF8ResourceString(writer, 152763, 266, true);
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/warranty.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> Warranty Service</strong></td>\r\n</tr>\r\n<tr>\r\n<td valign=\"top\">\r\n");
            // hasShipInfo controls both the small ship-info table and the top border of the
            // services table below it.
            bool hasShipInfo = !string.IsNullOrEmpty(DsWarranty.Rows[0]["shipdate"].ToString()) || !string.IsNullOrEmpty(DsWarranty.Rows[0]["purchasecountry"].ToString());
            if (hasShipInfo)
            {
                writer.Write("\r\n<div style=\"margin:4px;\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"2\">");
                if (!string.IsNullOrEmpty(DsWarranty.Rows[0]["shipdate"].ToString()))
                {
                    writer.Write("\r\n<tr>\r\n<td  align=\"right\"><strong>Ship date:&nbsp;</strong></td>\r\n<td class=\"stippel\">");
                    writer.Write(((DateTime)DsWarranty.Rows[0]["shipdate"]).ToString(GARTATRO.User.Current().DateFormat));
                    writer.Write("</td>\r\n</tr>");
                }
                if (!string.IsNullOrEmpty(DsWarranty.Rows[0]["purchasecountry"].ToString()))
                {
                    writer.Write("\r\n<tr>\r\n<td align=\"right\"><strong>Purchase country:&nbsp;</strong></td>\r\n<td class=\"stippel\">");
                    writer.Write(HttpUtility.HtmlEncode(DsWarranty.Rows[0]["purchasecountry"]));
                    writer.Write("</td>\r\n</tr>\r\n");
                }
                writer.Write("\r\n</table></div>\r\n");
            }
            writer.Write("\r\n\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" ");
            if (hasShipInfo)
            {
                writer.Write("style=\"border-top:1px solid #CCCCCC\"");
            }
            writer.Write(">\r\n<thead>\r\n<tr class=\"sml\">\r\n<td valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n");
            // Stops at the first row with a start date. One such row is enough to add the column
            // to every row.
            bool hasStartDate = false;
            foreach (DataRow warranty in DsWarranty.Rows)
            {
                if (!string.IsNullOrEmpty(warranty["Warrantystartdate"].ToString()))
                {
                    hasStartDate = true;
                    break;
                }
            }
            if (hasStartDate)
            {
                writer.Write("<td width=\"40\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Start date</td>");
            }
            WriteUTF8ResourceString(writer, 153029, 370, true);
            // Tel restarts at 1, so the first service row is unshaded and the second gets class
            // "ne".
            Tel = 1;
            foreach (DataRow warranty in DsWarranty.Rows)
            {
                writer.Write("\r\n<tr ");
                if (Tel % 2 == 0)
                {
                    writer.Write("class=\"ne\" ");
                }
                writer.Write(">\r\n<td width=\"20\" align=\"center\" valign=\"top\" class=\"stippel\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/warranty.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n");
                if (hasStartDate)
                {
                    writer.Write("\r\n<td valign=\"top\" class=\"lef\" style=\"white-space: nowrap\"> ");
                    if (!string.IsNullOrEmpty(warranty["Warrantystartdate"].ToString()))
                    {
                        try
                        {
                            writer.Write(((DateTime)warranty["Warrantystartdate"]).ToString(GARTATRO.User.Current().DateFormat));
                        }
                        catch
                        {
                        }
                    }
                    writer.Write("</td>\r\n");
                }
                writer.Write("\r\n<td valign=\"top\" class=\"lef\" style=\"white-space: nowrap\">");
                // A null end date makes the cast throw InvalidCastException, which is caught, so
                // the cell stays empty.
                try
                {
                    writer.Write(((DateTime)warranty["Warrantyenddate"]).ToString(GARTATRO.User.Current().DateFormat));
                }
                catch
                {
                }
                writer.Write("</td>\r\n<td width=\"400\" valign=\"top\" class=\"lef\" style=\"white-space: wrap;\">");
                writer.Write(HttpUtility.HtmlEncode(warranty["Servicetype"]));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n</tr>\r\n");
                Tel++;
            }
            writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table>");
        }

        /// <summary>
        /// The section appears when any of the three relation tables has rows, but the rows listed
        /// come from master.combinedrelations. Tel is not reset here, so shading continues from the
        /// value the previous section left.
        /// </summary>
        private void RenderRelations(HtmlTextWriter writer, global::assetmaster master)
        {
            if (master.DsAssetRelationsChildren.Rows.Count == 0 && master.DsAssetRelationsParents.Rows.Count == 0 && master.DsUserRelations.Rows.Count == 0)
            {
                return;
            }
            WriteUTF8ResourceString(writer, 153399, 269, true);
            writer.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(writer, 153668, 1099, true);
            foreach (DataRow relation in master.combinedrelations.Rows)
            {
                writer.Write("\r\n<tr ");
                if (Tel % 2 == 0)
                {
                    writer.Write("class=\"ne\" ");
                }
                writer.Write(">\r\n<td align=\"left\" class=\"lef\" style=\"white-space: nowrap; padding-right: 30px;\">\r\n");
                // A start date that cannot be cast to DateTime leaves the cell empty instead of
                // stopping the page.
                try
                {
                    writer.Write(HttpUtility.HtmlEncode(((DateTime)relation["startDate"]).ToString(GARTATRO.User.Current().DateFormat)));
                }
                catch
                {
                }
                writer.Write("\r\n</td>\r\n<td width=\"20\" height=\"16\" align=\"center\" class=\"stippel\">\r\n<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/");
                writer.Write(HttpUtility.HtmlEncode(relation["iconType"]));
                writer.Write("\" />\r\n</td>\r\n<td align=\"left\" class=\"lef\" style=\"white-space: nowrap; padding-right: 30px;\">\r\n");
                writer.Write(HttpUtility.HtmlEncode(relation["Type"]));
                writer.Write("\r\n</td>\r\n");
                // When isuser is "1", the relation points to a user and follows the same Built-in
                // Admin rule as the Last user row. Otherwise it links to the other asset by
                // otherassetid.
                if (relation["isuser"].ToString() == "1")
                {
                    writer.Write("\r\n<td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\">\r\n<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/users.png\" />\r\n</td>\r\n<td class=\"lef\" style=\"white-space: nowrap; padding-right: 30px;\">\r\n");
                    if (relation["udom"].ToString() != ".." || relation["uname"].ToString() != "Unauthenticated")
                    {
                        writer.Write("\r\n<a style=\"color: #0084B4;\" class=\"popup\" rel=\"u||");
                        // The rel values are URL-encoded first and then HTML-encoded, so they are
                        // safe inside the attribute and still match the "u||domain||user" format.
                        writer.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(relation["udom"].ToString())));
                        writer.Write("||");
                        writer.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(relation["uname"].ToString())));
                        writer.Write("\" href=\"");
                        writer.Write(GARTATRO.General.PathPrefix());
                        writer.Write("user.aspx?username=");
                        writer.Write(HttpUtility.HtmlEncode(relation["uname"]));
                        writer.Write("&amp;userdomain=");
                        writer.Write(HttpUtility.HtmlEncode(relation["udom"]));
                        writer.Write("\">\r\n");
                        writer.Write(HttpUtility.HtmlEncode(relation["assetname"]));
                        writer.Write("</a>\r\n");
                    }
                    else
                    {
                        writer.Write("\r\n<span>Built-in Admin</span>\r\n");
                    }
                    writer.Write("\r\n</td>\r\n");
                }
                else
                {
                    writer.Write("\r\n<td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\">\r\n<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/");
                    writer.Write(HttpUtility.HtmlEncode(relation["icon"]));
                    writer.Write("\" />\r\n</td>\r\n<td class=\"lef\">\r\n<a class=\"popup\" style=\"padding-right: 30px;\" rel=\"");
                    writer.Write(HttpUtility.HtmlEncode(relation["otherassetid"]));
                    writer.Write("\" href=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("asset.aspx?assetid=");
                    writer.Write(HttpUtility.HtmlEncode(relation["otherassetid"]));
                    writer.Write("\">\r\n");
                    writer.Write(HttpUtility.HtmlEncode(relation["assetname"]));
                    writer.Write("</a>\r\n</td>\r\n");
                }
                writer.Write("\r\n<td class=\"lef\" style=\"width: 100%;\">\r\n");
                writer.Write(HttpUtility.HtmlEncode(relation["Comments"]));
                writer.Write("\r\n</td>\r\n<td style=\"width: 100%;\">&nbsp;</td>\r\n</tr>\r\n");
                Tel++;
            }
            writer.Write("\r\n</table>\r\n");
        }

        /// <summary>
        /// Maps event types "1" to "5" to their icon files. Any other value, including empty, gets
        /// space.gif.
        /// </summary>
        private static string GetEventIcon(string eventType)
        {
            switch (eventType)
            {
                case "1":
                    return "everrorsm.png";
                case "2":
                    return "evwarningsm.png";
                case "3":
                    return "evinformationsm.png";
                case "4":
                    return "evsuccesssm.png";
                case "5":
                    return "evfailuresm.png";
                default:
                    return "space.gif";
            }
        }

        /// <summary>
        /// Writes a two-column event section. The left column lists recent events from
        /// DsEvents1comp, and the right column lists per-source totals from DsEvents. Every link
        /// goes to events.aspx with the AssetID taken from the request and the event source.
        /// </summary>
        private void RenderEventLog(HtmlTextWriter writer)
        {
            writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>\r\n<td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;\"><img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(writer, 154767, 270, true);
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/event.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> <strong>Event summary of last week</strong></td>\r\n</tr>\r\n<tr>\r\n<td valign=\"top\">");
            if (DsEvents1comp.Rows.Count > 0)
            {
                writer.Write("\r\n<div style=\"padding:4px;overflow-y:scroll;height:199px;\">\r\n<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >\r\n");
                foreach (DataRow logEvent in DsEvents1comp.Rows)
                {
                    writer.Write("\r\n<tr>\r\n<td valign=\"top\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/");
                    writer.Write(GetEventIcon(logEvent["Eventtype"].ToString()));
                    writer.Write("\" alt=\"\" width=\"10\" height=\"10\" hspace=\"2\" vspace=\"2\"  /></td>\r\n<td valign=\"top\"  style=\"white-space: nowrap;\" >");
                    writer.Write(((DateTime)logEvent["Timegenerated"]).ToString(GARTATRO.User.Current().DateFormatTime));
                    writer.Write(" - <a href=\"events.aspx?AssetID=");
                    writer.Write(HttpUtility.UrlEncode(Request["AssetID"].ToString()));
                    writer.Write("&amp;source=");
                    writer.Write(HttpUtility.UrlEncode(logEvent["Sourcename"].ToString()));
                    writer.Write("\">");
                    // The "Microsoft-Windows-" prefix is removed only from the displayed source
                    // name; the link keeps the full name. Trace: "Microsoft-Windows-Kernel-Power"
                    // shows as "Kernel-Power".
                    writer.Write(HttpUtility.HtmlEncode(GARTATRO.Strings.Replace(logEvent["Sourcename"].ToString(), "Microsoft-Windows-", "")));
                    writer.Write("</a></td>\r\n</tr>\r\n<tr>\r\n<td valign=\"top\">&nbsp;</td>\r\n<td colspan=\"2\" valign=\"top\" style=\"white-space: nowrap;\" class=\"evstippel sml\">");
                    // Messages longer than 115 characters are cut to their first 113 characters
                    // plus "...". Trace: a 200-character message is shown as 116 characters.
                    if (logEvent["Message"].ToString().Length > 115)
                    {
                        writer.Write(HttpUtility.HtmlEncode(GARTATRO.Strings.Left(logEvent["Message"].ToString(), 113) + "..."));
                    }
                    else
                    {
                        writer.Write(HttpUtility.HtmlEncode(logEvent["Message"]));
                    }
                    writer.Write("\r\n</td>\r\n</tr>\r\n");
                }
                writer.Write("\r\n</table>\r\n</div>\r\n");
            }
            else
            {
                writer.Write("\r\n<div style=\"margin:4px\">No event log information scanned</div>\r\n");
            }
            writer.Write("</td>\r\n<td valign=\"top\" class=\"stipleft\"> ");
            // Each source row has two links to the same events URL. The second has no text.
            if (DsEvents.Rows.Count > 0)
            {
                writer.Write("\r\n<div style=\"padding:4px;overflow-y:scroll;height:199px;\">\r\n<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >\r\n");
                foreach (DataRow source in DsEvents.Rows)
                {
                    writer.Write("\r\n<tr>\r\n<td valign=\"top\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/");
                    writer.Write(GetEventIcon(source["Eventtype"].ToString()));
                    writer.Write("\" alt=\"\" width=\"10\" height=\"10\" hspace=\"2\" vspace=\"4\"  /></td>\r\n<td class=\"evstippel\"><a href=\"events.aspx?AssetID=");
                    writer.Write(HttpUtility.UrlEncode(Request["AssetID"].ToString()));
                    writer.Write("&amp;source=");
                    writer.Write(HttpUtility.UrlEncode(source["Sourcename"].ToString()));
                    writer.Write("\" class=\"clicklink\">");
                    writer.Write(HttpUtility.HtmlEncode(GARTATRO.Strings.Replace(source["Sourcename"].ToString(), "Microsoft-Windows-", "")));
                    writer.Write("</a><a href=\"events.aspx?AssetID=");
                    writer.Write(HttpUtility.UrlEncode(Request["AssetID"].ToString()));
                    writer.Write("&amp;source=");
                    writer.Write(HttpUtility.UrlEncode(source["Sourcename"].ToString()));
                    writer.Write("\"></a>&nbsp;</td>\r\n<td align=\"right\" class=\"evstippel stipleft\">");
                    writer.Write(HttpUtility.HtmlEncode(source["Total"]));
                    writer.Write("</td>\r\n</tr>\r\n");
                }
                writer.Write("\r\n</table></div>");
            }
            else
            {
                writer.Write("\r\n<div style=\"margin:4px\">No event log information scanned</div>");
            }
            writer.Write("</td>\r\n</tr>\r\n</table>\r\n");
        }

        /// <summary>
        /// The image name is written without encoding. Every caller passes a fixed file name.
        /// </summary>
        private static void WriteStateImage(HtmlTextWriter writer, string imageName)
        {
            writer.Write("<img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/");
            writer.Write(imageName);
            writer.Write("\" alt=\"\" width=\"10\" height=\"10\" />");
        }

        /// <summary>
        /// Falls back to unknown16.png when the guest has no type icon. The name becomes a popup
        /// link only when the column named by assetIdColumn is set, meaning the guest is matched to
        /// a known asset.
        /// </summary>
        private static void WriteGuestName(HtmlTextWriter writer, DataRow guest, string assetIdColumn)
        {
            if (guest["AssetTypeIcon16"].ToString() == "")
            {
                writer.Write("<img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/unknown16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />");
            }
            else
            {
                writer.Write("<img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/");
                writer.Write(HttpUtility.HtmlEncode(guest["AssetTypeIcon16"]));
                writer.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/>");
            }
            writer.Write("&nbsp;");
            if (guest[assetIdColumn].ToString() == "")
            {
                writer.Write(HttpUtility.HtmlEncode(guest["name"].ToString()));
            }
            else
            {
                writer.Write("<a class=\"popup\" rel=\"");
                writer.Write(HttpUtility.HtmlEncode(guest[assetIdColumn]));
                writer.Write("\" href=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("asset.aspx?assetid=");
                writer.Write(HttpUtility.HtmlEncode(guest[assetIdColumn]));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(guest["name"].ToString()));
                writer.Write("</a>       ");
            }
        }

        /// <summary>
        /// Lists Hyper-V guests. Tel is not reset, so shading continues from the previous section.
        /// An enabledstate of "2" shows ok and "3" shows nok, and anything else is neutral. A
        /// healthstate of "5" prints OK, and every other value prints a red Failure.
        /// </summary>
        private void RenderHyperVGuests(HtmlTextWriter writer)
        {
            if (DsHyperVGuest.Rows.Count == 0)
            {
                return;
            }
            writer.Write("\r\n\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>\r\n<td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;\"><strong><img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(writer, 155037, 889, true);
            foreach (DataRow guest in DsHyperVGuest.Rows)
            {
                writer.Write("\r\n\r\n<tr ");
                if (Tel % 2 == 0)
                {
                    writer.Write("class=\"ne\" ");
                }
                writer.Write(">\r\n<td width=\"20\" align=\"center\" class=\"stippel\">");
                switch (guest["enabledstate"].ToString())
                {
                    case "2":
                        WriteStateImage(writer, "ok.png");
                        break;
                    case "3":
                        writer.Write("\r\n");
                        WriteStateImage(writer, "nok.png");
                        writer.Write("\r\n");
                        break;
                    default:
                        writer.Write("\r\n");
                        WriteStateImage(writer, "neutral.png");
                        writer.Write("\r\n");
                        break;
                }
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                WriteGuestName(writer, guest, "guestassetid");
                writer.Write("</td>\r\n<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                if (guest["healthstate"].ToString() == "5")
                {
                    writer.Write("OK");
                }
                else
                {
                    writer.Write("<span class=\"rred\">Failure</span>");
                }
                writer.Write("</td>\r\n<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(guest["memory"]));
                // The domain is URL-encoded in the report title and in the visible link text, and
                // HTML-encoded as the @domain parameter.
                writer.Write(" MB</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\"><a href=\"report.aspx?det=Web50getdomain&amp;title=Computers in domain ");
                writer.Write(HttpUtility.UrlEncode(guest["domain"].ToString()));
                writer.Write("&amp;@domain=");
                writer.Write(HttpUtility.HtmlEncode(guest["domain"]));
                writer.Write("\">");
                writer.Write(HttpUtility.UrlEncode(guest["domain"].ToString()));
                writer.Write("</a></td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(guest["description"]));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n</tr>\r\n\r\n");
                Tel++;
            }
            writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table><br />\r\n");
        }

        /// <summary>
        /// Shared by the SSH volume and Mac partition tables. The three offsets choose the resource
        /// blocks for the header, the column heads and the usage bar, whose lengths are fixed at
        /// 258, 1137 and 321. Tel restarts at 1, so the first volume row is unshaded.
        /// </summary>
        private void RenderVolumeTable(HtmlTextWriter writer, DataTable volumes, int headerOffset, int columnsOffset, int barOffset)
        {
            WriteUTF8ResourceString(writer, headerOffset, 258, true);
            writer.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(writer, columnsOffset, 1137, true);
            Tel = 1;
            foreach (DataRow volume in volumes.Rows)
            {
                writer.Write("\r\n\r\n<tr ");
                if (Tel % 2 == 0)
                {
                    writer.Write("class=\"ne\" ");
                }
                writer.Write(">\r\n<td class=\"lef\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/diskpartition.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(volume["filesystem"]));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(volume["Size"]));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(volume["Available"]));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(volume["used"]));
                writer.Write("</td>\r\n");
                try
                {
                    // The percentage text loses its "%" and is trimmed before conversion. Trace:
                    // "92%" gives 92 used and 8 free, which is below 11, so the bar is red and 92
                    // px wide; "85%" gives a blue bar. If the conversion throws, the whole bar
                    // cell is skipped and the row goes on with the percentage cell.
                    int usedPercentage = Convert.ToInt32(GARTATRO.Strings.Replace(volume["percentage"].ToString(), "%", "").Trim());
                    int freePercentage = 100 - usedPercentage;
                    WriteUTF8ResourceString(writer, barOffset, 321, true);
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/");
                    if (freePercentage < 11)
                    {
                        writer.Write("diskred");
                    }
                    else
                    {
                        writer.Write("diskblue");
                    }
                    writer.Write(".png\" width=\"");
                    writer.Write(HttpUtility.HtmlEncode(usedPercentage));
                    writer.Write("\" height=\"9\" /></td>\r\n</tr>\r\n</table></td>");
                }
                catch
                {
                }
                writer.Write("\r\n<td align=\"right\" class=\"cll\" style=\"white-space: nowrap\">&nbsp;");
                writer.Write(HttpUtility.HtmlEncode(volume["percentage"]));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(volume["mountedon"]));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n</tr>\r\n\r\n");
                Tel++;
            }
            writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table><br />");
        }

        /// <summary>
        /// Writes the switch link and the port it maps to. When IfDescription is empty and Portname
        /// is set, it writes "port &lt;Portname&gt;". Otherwise it writes the index and description
        /// from the columns named by the parameters, plus ifName and ifAlias in brackets when
        /// ifName is set. The port-name test always reads IfDescription, whatever descriptionColumn
        /// names.
        /// </summary>
        private static void WriteSwitchPort(HtmlTextWriter writer, DataRow row, string indexColumn, string descriptionColumn)
        {
            writer.Write("\r\n<img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/switch16.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n<a class=\"popup\" rel=\"");
            writer.Write(HttpUtility.HtmlEncode(row["switchassetid"]));
            writer.Write("\" href=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("asset.aspx?assetid=");
            writer.Write(HttpUtility.HtmlEncode(row["switchassetid"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(row["switchassetname"]));
            writer.Write("</a> \r\n<img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/ethernet-connected.png\" height=\"12\" align=\"textbottom\" />\r\n\r\n");
            if (string.IsNullOrEmpty(row["IfDescription"].ToString()) && !string.IsNullOrEmpty(row["Portname"].ToString()))
            {
                writer.Write("\r\nport ");
                writer.Write(HttpUtility.HtmlEncode(row["Portname"]));
                writer.Write("\r\n");
            }
            else
            {
                writer.Write(HttpUtility.HtmlEncode(row[indexColumn]));
                writer.Write(" | ");
                writer.Write(HttpUtility.HtmlEncode(row[descriptionColumn]));
                writer.Write(" ");
                if (!string.IsNullOrEmpty(row["ifName"].ToString()))
                {
                    writer.Write("(");
                    writer.Write(HttpUtility.HtmlEncode(row["ifName"]));
                    if (!string.IsNullOrEmpty(row["ifAlias"].ToString()))
                    {
                        writer.Write(" - ");
                        writer.Write(HttpUtility.HtmlEncode(row["ifAlias"]));
                    }
                    writer.Write(")");
                }
            }
        }

        /// <summary>
        /// Writes the last-seen cell, a filler cell and the row's closing tag, so callers must not
        /// close the row themselves.
        /// </summary>
        private static void WriteLastSeenCell(HtmlTextWriter writer, DataRow row)
        {
            writer.Write("<td class=\"lef\" style=\"white-space: nowrap;\">\r\n");
            if (row["LastSeen"].ToString() != "")
            {
                writer.Write("\r\n<span>");
                writer.Write(((DateTime)row["LastSeen"]).ToString(GARTATRO.User.Current().DateFormatTime));
                writer.Write("</span>\r\n");
            }
            writer.Write("\r\n</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n</tr>\r\n");
        }

        /// <summary>
        /// Only one network table is rendered, chosen in priority order: Linux rows, then Mac rows,
        /// then IP and MAC only. A lower table is ignored whenever a higher one has rows.
        /// </summary>
        private void RenderNetworks(HtmlTextWriter writer, global::assetmaster master)
        {
            if (master.DsLinuxNetwork.Rows.Count > 0)
            {
                DataTable linuxNetwork = master.DsLinuxNetwork;
                writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>\r\n<td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><strong><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/network.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> Network</strong></td>\r\n</tr>\r\n<tr>\r\n");
                // The Name and Mask columns appear only when at least one adapter has a value, and
                // the header and each row test the same flags so the columns stay aligned.
                bool hasName = false;
                bool hasMask = false;
                foreach (DataRow adapter in linuxNetwork.Rows)
                {
                    if (!string.IsNullOrEmpty(adapter["name"].ToString()))
                    {
                        hasName = true;
                    }
                    if (!string.IsNullOrEmpty(adapter["subnetmask"].ToString()))
                    {
                        hasMask = true;
                    }
                }
                writer.Write("\r\n<td valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n<thead>\r\n<tr class=\"sml\">\r\n<td valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n");
                if (hasName)
                {
                    writer.Write("<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Name</td>");
                }
                writer.Write("\r\n<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">IP Address</td>\r\n");
                if (hasMask)
                {
                    writer.Write("<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Mask</td>");
                }
                WriteUTF8ResourceString(writer, 159358, 412, true);
                for (int index = 0; index < linuxNetwork.Rows.Count; index++)
                {
                    DataRow adapter = linuxNetwork.Rows[index];
                    // Skips a row only when it has LastSeen and the same name and IP as the row
                    // before. Here only index 0 is always shown, so two identical leading rows
                    // collapse to one.
                    if (index <= 0
                        || adapter["LastSeen"].ToString() == ""
                        || adapter["name"].ToString() != linuxNetwork.Rows[index - 1]["name"].ToString()
                        || adapter["ipaddress"].ToString() != linuxNetwork.Rows[index - 1]["ipaddress"].ToString())
                    {
                        writer.Write("\r\n<tr ");
                        // Shading follows the position in the table, not the count of rows shown.
                        // Trace: if row 1 is skipped, rows 0 and 2 both have odd (index + 1), so
                        // both stay unshaded.
                        if ((index + 1) % 2 == 0)
                        {
                            writer.Write("class=\"ne\" ");
                        }
                        writer.Write(">\r\n<td width=\"20\" align=\"center\" class=\"stippel\"><img src=\"");
                        writer.Write(GARTATRO.General.PathPrefix());
                        writer.Write("images/hardware.gif\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n");
                        if (hasName)
                        {
                            writer.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
                            writer.Write(HttpUtility.HtmlEncode(adapter["name"]));
                            writer.Write("</td>");
                        }
                        writer.Write("\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(adapter["ipaddress"]));
                        writer.Write("</td>\r\n");
                        if (hasMask)
                        {
                            writer.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
                            writer.Write(HttpUtility.HtmlEncode(adapter["subnetmask"]));
                            writer.Write("</td>");
                        }
                        writer.Write("\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(adapter["mac"]));
                        writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">\r\n");
                        if (adapter["switchassetid"].ToString() != "")
                        {
                            WriteSwitchPort(writer, adapter, "ifIndex", "IfDescription");
                        }
                        writer.Write("\r\n</td>\r\n");
                        WriteLastSeenCell(writer, adapter);
                    }
                }
                writer.Write("\r\n</table></td>\r\n</tr>\r\n</table>\r\n");
            }
            else if (master.DsMacintoshNetwork.Rows.Count > 0)
            {
                DataTable macNetwork = master.DsMacintoshNetwork;
                // Mac adapters have fixed columns, including gateway. The resource block completes
                // the header and the column heads.
                writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>\r\n<td width=\"100%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><strong><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(writer, 159770, 1317, true);
                for (int index = 0; index < macNetwork.Rows.Count; index++)
                {
                    DataRow adapter = macNetwork.Rows[index];
                    if (index <= 0
                        || adapter["LastSeen"].ToString() == ""
                        || adapter["name"].ToString() != macNetwork.Rows[index - 1]["name"].ToString()
                        || adapter["ipaddress"].ToString() != macNetwork.Rows[index - 1]["ipaddress"].ToString())
                    {
                        writer.Write("\r\n<tr ");
                        if ((index + 1) % 2 == 0)
                        {
                            writer.Write("class=\"ne\" ");
                        }
                        writer.Write(">\r\n<td width=\"20\" align=\"center\" class=\"stippel\"><img src=\"");
                        writer.Write(GARTATRO.General.PathPrefix());
                        writer.Write("images/hardware.gif\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n<td class=\"lef\" style=\"max-width: 180px; text-overflow: ellipsis; overflow: hidden;\"><span style=\"white-space: pre; text-overflow: '...';\" title=\"");
                        writer.Write(HttpUtility.HtmlEncode(adapter["Name"]));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(adapter["Name"]));
                        writer.Write("</span></td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(adapter["ipaddress"]));
                        writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(adapter["Subnetmask"]));
                        writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(adapter["gateway"]));
                        writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(adapter["Mac"]));
                        writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                        if (adapter["Switchassetid"].ToString() != "")
                        {
                            WriteSwitchPort(writer, adapter, "ifIndex", "IfDescription");
                        }
                        writer.Write("</td>\r\n");
                        WriteLastSeenCell(writer, adapter);
                    }
                }
                writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table>\r\n");
            }
            else if (master.DsOnlyIpAndMac.Rows.Count > 0)
            {
                // This is the IP-and-MAC-only table. It shades by the Tel counter and compares
                // IfDescription, where the Linux and Mac tables compare name.
                DataTable addresses = master.DsOnlyIpAndMac;
                writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>\r\n<td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><strong><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(writer, 161087, 786, true);
                Tel = 1;
                foreach (DataRow address in addresses.Rows)
                {
                    // Tel starts at 1 and goes up only for rows that are shown. It serves as the
                    // shading counter. Each row is compared with the row just before it in the
                    // table.
                    int index = addresses.Rows.IndexOf(address);
                    if (index <= 0
                        || address["LastSeen"].ToString() == ""
                        || address["IfDescription"].ToString() != addresses.Rows[index - 1]["IfDescription"].ToString()
                        || address["ipaddress"].ToString() != addresses.Rows[index - 1]["ipaddress"].ToString())
                    {
                        writer.Write("\r\n<tr ");
                        if (Tel % 2 == 0)
                        {
                            writer.Write("class=\"ne\" ");
                        }
                        writer.Write(">\r\n<td width=\"20\" align=\"center\" class=\"stippel\"><img src=\"");
                        writer.Write(GARTATRO.General.PathPrefix());
                        writer.Write("images/hardware.gif\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(address["ipaddress"]));
                        writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(address["mac"]));
                        writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">\r\n");
                        if (address["switchassetid"].ToString() != "")
                        {
                            WriteSwitchPort(writer, address, "ifIndex", "IfDescription");
                        }
                        writer.Write("\r\n\r\n\r\n</td>\r\n");
                        WriteLastSeenCell(writer, address);
                        Tel++;
                    }
                }
                writer.Write("\r\n</table></td>\r\n</tr>\r\n</table>");
            }
        }

        /// <summary>
        /// Writes the SNMP interface table. Asset type "6" or "4" counts as a switch and adds Name,
        /// Alias, Last Seen and Port name columns, plus Vlan when any port has one. Consecutive
        /// rows with the same ifindex are treated as one port: after the first, port details are
        /// left blank and only the asset and connection cells are filled. This relies on the rows
        /// being ordered by ifindex, and the asset lookup relies on DsSNMPInterfaces2 being ordered
        /// by IfIndex too.
        /// </summary>
        private void RenderNetworkInterfaces(HtmlTextWriter writer, global::assetmaster master, DataRow assetRow)
        {
            DataTable interfaces = master.DsSNMPInterfaces;
            if (interfaces.Rows.Count == 0)
            {
                return;
            }
            bool isSwitch = assetRow["Assettype"].ToString() == "6" || assetRow["Assettype"].ToString() == "4";
            writer.Write("\r\n<table id=\"networkinterfaces\" width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>\r\n<td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;\"><strong><img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/network.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /></strong> <strong>Network interfaces</strong></td>\r\n</tr>\r\n<tr>\r\n<td valign=\"top\">\r\n");

            bool hasAssetColumn = false;
            foreach (DataRow port in interfaces.Rows)
            {
                bool uplink = false;
                // bool.TryParse accepts only "True" or "False" in any letter case. A value such as
                // "1" leaves uplink false.
                bool.TryParse(port["Uplink"].ToString(), out uplink);
                if (port["AssetMacAddress"].ToString() != "" || uplink)
                {
                    hasAssetColumn = true;
                    break;
                }
            }
            bool hasVlan = false;
            foreach (DataRow port in interfaces.Rows)
            {
                if (port["Vlan"].ToString() != "")
                {
                    hasVlan = true;
                    break;
                }
            }
            // A switch gets a Connection column only when some port links to another switch.
            // Non-switch assets always get one.
            bool hasConnection = false;
            if (isSwitch)
            {
                foreach (DataRow port in interfaces.Rows)
                {
                    if (port["switchassetid"].ToString() != "")
                    {
                        hasConnection = true;
                        break;
                    }
                }
            }

            WriteUTF8ResourceString(writer, 161873, 292, true);
            // The sentinel "*****" starts previousIndex, so the first row is never treated as a
            // repeat.
            string previousIndex = "*****";
            if (isSwitch)
            {
                writer.Write("      \r\n<th valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Name</th>\r\n<th valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Alias</th>\r\n");
            }
            WriteUTF8ResourceString(writer, 162165, 730, true);
            if (hasAssetColumn)
            {
                writer.Write("\r\n<th valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Asset</th>\r\n");
            }
            if (!isSwitch || hasConnection)
            {
                writer.Write("\r\n<th valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Connection</th>\r\n");
            }
            if (isSwitch)
            {
                writer.Write("\r\n<th valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last Seen</th>\r\n");
                writer.Write(" \r\n<th valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">\r\nPort name\r\n</th>\r\n");
            }
            if (hasVlan && isSwitch)
            {
                writer.Write("\r\n<th valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Vlan</th>\r\n");
            }
            writer.Write("\r\n<th valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</th>\r\n</tr>\r\n</thead>\r\n");

            DataTable devices = master.DsSNMPInterfaces2;
            // deviceStart is a forward-only cursor into DsSNMPInterfaces2, shared by all ports, so
            // each port continues the device scan where earlier ports stopped.
            int deviceStart = 0;
            // Tel goes up only when a new ifindex starts, so all rows of one port share a shade.
            // The first port gets Tel 1 and stays unshaded.
            Tel = 0;
            bool repeated = false;
            foreach (DataRow port in interfaces.Rows)
            {
                if (port["ifindex"].ToString() == previousIndex)
                {
                    repeated = true;
                }
                else
                {
                    repeated = false;
                    Tel++;
                }
                writer.Write("\r\n\r\n<tr ");
                if (Tel % 2 == 0)
                {
                    writer.Write("class=\"ne\" ");
                }
                writer.Write(">\r\n<td width=\"20\" align=\"center\" class=\"stippel\">");
                if (!repeated)
                {
                    // An ifoperstatus of "1" shows ok and "2" shows nok, and anything else shows
                    // neutral. The admin status below maps "1" to Up and "2" to Down, and any
                    // other value, including empty, prints "Testing".
                    switch (port["ifoperstatus"].ToString())
                    {
                        case "1":
                            WriteStateImage(writer, "ok.png");
                            break;
                        case "2":
                            writer.Write("\r\n");
                            WriteStateImage(writer, "nok.png");
                            writer.Write("\r\n");
                            break;
                        default:
                            writer.Write("\r\n");
                            WriteStateImage(writer, "neutral.png");
                            writer.Write("\r\n");
                            break;
                    }
                }
                writer.Write("\r\n</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                if (!repeated)
                {
                    writer.Write(HttpUtility.HtmlEncode(port["ifindex"]));
                }
                writer.Write("</td>\r\n");
                if (isSwitch)
                {
                    // The title attribute is written even on repeated rows, so hovering still
                    // shows the name; the visible text is written only on the port's first row.
                    writer.Write("    \r\n<td class=\"lef\" style=\"max-width: 180px; text-overflow: ellipsis; overflow: hidden;\"><span style=\"white-space: pre; text-overflow: '...';\" title=\"");
                    writer.Write(HttpUtility.HtmlEncode(port["ifName"]));
                    writer.Write("\">");
                    if (!repeated)
                    {
                        writer.Write(HttpUtility.HtmlEncode(port["ifName"]));
                    }
                    writer.Write("</span></td>\r\n<td class=\"lef\" style=\"max-width: 180px; text-overflow: ellipsis; overflow: hidden;\"><span style=\"white-space: pre; text-overflow: '...';\" title=\"");
                    writer.Write(HttpUtility.HtmlEncode(port["ifAlias"]));
                    writer.Write("\">");
                    if (!repeated)
                    {
                        writer.Write(HttpUtility.HtmlEncode(port["ifAlias"]));
                    }
                    writer.Write("</span></td>\r\n");
                }
                writer.Write("\r\n\r\n<td class=\"lef\" style=\"max-width: 180px; text-overflow: ellipsis; overflow: hidden;\"><span style=\"white-space: pre; text-overflow: '...';\" title=\"");
                writer.Write(HttpUtility.HtmlEncode(port["ifdescription"]));
                writer.Write("\">");
                if (!repeated)
                {
                    writer.Write(HttpUtility.HtmlEncode(port["ifdescription"]));
                }
                writer.Write("</span></td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                if (!repeated)
                {
                    // Falls back to the numeric iftype when no type name is stored.
                    if (port["iftypename"].ToString() == "")
                    {
                        writer.Write(HttpUtility.HtmlEncode(port["iftype"]));
                    }
                    else
                    {
                        writer.Write(HttpUtility.HtmlEncode(port["iftypename"]));
                    }
                }
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                if (!repeated)
                {
                    switch (port["ifadminstatus"].ToString())
                    {
                        case "1":
                            writer.Write("\r\nUp\r\n");
                            break;
                        case "2":
                            writer.Write("\r\nDown\r\n");
                            break;
                        default:
                            writer.Write("\r\nTesting\r\n");
                            break;
                    }
                }
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                if (!repeated)
                {
                    writer.Write(HttpUtility.HtmlEncode(port["ifmtu"]));
                }
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                if (!repeated)
                {
                    writer.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetSpeed(port["ifspeed"])));
                }
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                if (!repeated)
                {
                    writer.Write(HttpUtility.HtmlEncode(port["ifipaddress"]));
                }
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                if (!repeated)
                {
                    writer.Write(HttpUtility.HtmlEncode(port["ifmask"]));
                }
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                if (!repeated)
                {
                    writer.Write(HttpUtility.HtmlEncode(port["IfMacaddress"]));
                }
                writer.Write("</td>\r\n");

                if (hasAssetColumn)
                {
                    writer.Write("\r\n<td class=\"lef\" style=\"white-space: nowrap\">\r\n");
                    bool uplink = false;
                    bool.TryParse(port["Uplink"].ToString(), out uplink);
                    if (uplink)
                    {
                        writer.Write("<img src=\"");
                        writer.Write(GARTATRO.General.PathPrefix());
                        writer.Write("images/networkclient.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/> Uplink");
                    }
                    else
                    {
                        if (port["AssetMacAddress"].ToString() != "")
                        {
                            bool found = false;
                            // Scans devices from deviceStart and stops at the first device whose
                            // IfIndex is above this port's. A matching AssetMacAddress links to
                            // that device. Devices with a lower IfIndex move deviceStart forward,
                            // so later ports skip them. Trace: device IfIndexes 1, 1, 3 and port 3
                            // move deviceStart to 2 and then match at index 2. int.Parse throws on
                            // a non-numeric IfIndex.
                            for (int deviceIndex = deviceStart; deviceIndex < devices.Rows.Count; deviceIndex++)
                            {
                                DataRow device = devices.Rows[deviceIndex];
                                if (int.Parse(device["IfIndex"].ToString()) > int.Parse(port["IfIndex"].ToString()))
                                {
                                    break;
                                }
                                if (device["AssetMacAddress"].ToString() == port["AssetMacAddress"].ToString())
                                {
                                    writer.Write("\r\n<img src=\"");
                                    writer.Write(GARTATRO.General.PathPrefix());
                                    writer.Write("images/");
                                    writer.Write(HttpUtility.HtmlEncode(device["deviceAssetTypeIcon16"]));
                                    writer.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/> <a class=\"popup\" rel=\"");
                                    writer.Write(HttpUtility.HtmlEncode(device["deviceassetid"]));
                                    writer.Write("\" href=\"asset.aspx?assetid=");
                                    writer.Write(HttpUtility.HtmlEncode(device["deviceassetid"]));
                                    writer.Write("\">");
                                    writer.Write(HttpUtility.HtmlEncode(device["deviceassetname"]));
                                    writer.Write("</a>\r\n");
                                    found = true;
                                    break;
                                }
                                if (int.Parse(device["IfIndex"].ToString()) < int.Parse(port["IfIndex"].ToString()))
                                {
                                    deviceStart++;
                                }
                            }
                            // A MAC with no matching device is shown as raw text with the generic
                            // client icon.
                            if (!found)
                            {
                                writer.Write("\r\n<img src=\"");
                                writer.Write(GARTATRO.General.PathPrefix());
                                writer.Write("images/networkclient.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/> ");
                                writer.Write(HttpUtility.HtmlEncode(port["AssetMacAddress"]));
                                writer.Write("\r\n");
                            }
                        }
                        writer.Write("\r\n</td>\r\n");
                    }
                }

                // Switches use ifIndex and IfDescription for the connection, and add a Last Seen
                // cell with the user's date format plus 24-hour time. Other assets always get a
                // connection cell built from the SwitchIfIndex and descriptionpn columns.
                if (isSwitch)
                {
                    if (hasConnection)
                    {
                        writer.Write("  \r\n<td class=\"lef\" style=\"white-space: nowrap\">\r\n\r\n");
                        if (port["switchassetid"].ToString() != "")
                        {
                            WriteSwitchPort(writer, port, "ifIndex", "IfDescription");
                        }
                        else
                        {
                            writer.Write("&nbsp;");
                        }
                        writer.Write("\r\n\r\n</td>\r\n");
                    }
                    writer.Write(" \r\n<td class=\"lef\" style=\"white-space: nowrap\">\r\n");
                    string lastSeen = port["LastSeen"].ToString() != ""
                        ? ((DateTime)port["LastSeen"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm:ss")
                        : "";
                    writer.Write(HttpUtility.HtmlEncode(lastSeen));
                    writer.Write("\r\n</td>\r\n");
                }
                else
                {
                    writer.Write("\r\n<td class=\"lef\" style=\"white-space: nowrap\">\r\n\r\n");
                    if (port["switchassetid"].ToString() != "")
                    {
                        WriteSwitchPort(writer, port, "SwitchIfIndex", "descriptionpn");
                    }
                    writer.Write("\r\n\r\n\r\n</td>\r\n");
                }

                if (isSwitch)
                {
                    // Only a port's first row gets the "portname" class, together with
                    // data-ifindex, which the edit script uses. The edit-arrow background is added
                    // only for users with EditAssets, so repeated rows cannot be edited.
                    writer.Write(" \r\n\r\n<td class=\"lef ");
                    if (!repeated)
                    {
                        writer.Write("portname");
                    }
                    writer.Write("\" data-ifindex=\"");
                    writer.Write(HttpUtility.HtmlEncode(port["ifindex"]));
                    writer.Write("\" style=\"white-space: nowrap; ");
                    if (!repeated && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.EditAssets))
                    {
                        writer.Write("background: url('/images/editArrow.png') no-repeat scroll right bottom transparent;");
                    }
                    writer.Write("\" title=\"Click to edit\">");
                    if (!repeated)
                    {
                        writer.Write(HttpUtility.HtmlEncode(port["Portname"]));
                    }
                    writer.Write("</td>\r\n\r\n");
                }
                if (hasVlan && isSwitch)
                {
                    writer.Write("\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                    if (!repeated)
                    {
                        writer.Write(HttpUtility.HtmlEncode(port["Vlan"]));
                    }
                    writer.Write("</td>\r\n");
                }
                writer.Write("\r\n<td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n</tr>\r\n\r\n");
                // Saved at the end of each iteration, so the next row's repeat test compares with
                // this row.
                previousIndex = port["ifindex"].ToString();
            }
            writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table><br />\r\n");
        }

        /// <summary>
        /// Writes the datastore table and then the network table. Sizes are bytes divided by 1024
        /// three times, using integer division. Trace: 536870912000 bytes show as 500 GB, and 1.5
        /// GB shows as 1 GB.
        /// </summary>
        private void RenderVmwareHost(HtmlTextWriter writer, global::assetmaster master)
        {
            WriteUTF8ResourceString(writer, 162895, 258, true);
            writer.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(writer, 163153, 909, true);
            Tel = 1;
            foreach (DataRow datastore in master.DsVmwareDisk.Rows)
            {
                writer.Write("\r\n\r\n<tr ");
                if (Tel % 2 == 0)
                {
                    writer.Write("class=\"ne\" ");
                }
                writer.Write(">\r\n<td class=\"lef\"><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/diskpartition.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(datastore["name"]));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(datastore["url"]));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(Convert.ToInt64(datastore["totalspace"]) / 1024L / 1024L / 1024L);
                writer.Write(" GB</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(Convert.ToInt64(datastore["freespace"]) / 1024L / 1024L / 1024L);
                writer.Write(" GB</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n</tr>\r\n\r\n");
                Tel++;
            }
            WriteUTF8ResourceString(writer, 164062, 322, true);
            writer.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(writer, 164384, 1069, true);
            Tel = 1;
            DataTable vmwareNetwork = master.DsVmwareNetwork;
            for (int index = 0; index < vmwareNetwork.Rows.Count; index++)
            {
                DataRow adapter = vmwareNetwork.Rows[index];
                // Uses the same skip rule as the Linux table. Shading follows index % 2 == 0, so
                // here the first row is shaded, unlike the other tables.
                if (index <= 0
                    || adapter["LastSeen"].ToString() == ""
                    || adapter["name"].ToString() != vmwareNetwork.Rows[index - 1]["name"].ToString()
                    || adapter["ipaddress"].ToString() != vmwareNetwork.Rows[index - 1]["ipaddress"].ToString())
                {
                    writer.Write("\r\n\r\n<tr ");
                    if (index % 2 == 0)
                    {
                        writer.Write("class=\"ne\" ");
                    }
                    writer.Write(">\r\n<td class=\"lef\" ><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/hardware.gif\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                    writer.Write(HttpUtility.HtmlEncode(adapter["name"]));
                    writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                    writer.Write(HttpUtility.HtmlEncode(adapter["ipaddress"]));
                    writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                    writer.Write(HttpUtility.HtmlEncode(adapter["subnet"]));
                    writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                    writer.Write(HttpUtility.HtmlEncode(adapter["mac"]));
                    writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">\r\n");
                    // The switch port is written only when the adapter has both a switch link and
                    // an IP address.
                    if (adapter["switchassetid"].ToString() != "" && adapter["ipaddress"].ToString() != "")
                    {
                        WriteSwitchPort(writer, adapter, "ifIndex", "IfDescription");
                    }
                    writer.Write("\r\n\r\n</td>\r\n");
                    WriteLastSeenCell(writer, adapter);
                    Tel++;
                }
            }
            writer.Write("\r\n</table></td>\r\n</tr>\r\n</table>");
        }

        /// <summary>
        /// Lists only guests whose show column is "1". Tel carries on from the previous section.
        /// poweredOn shows ok and poweredOff shows nok, and any other state is neutral. The domain
        /// link appears only for guests with the os.png icon. The ToolsRunningStatus and
        /// ToolsVersionStatus helpers return text that is written without encoding.
        /// </summary>
        private void RenderVmwareGuests(HtmlTextWriter writer, global::assetmaster master)
        {
            writer.Write("<br />\r\n\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>\r\n<td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;\"><strong><img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(writer, 165453, 1090, true);
            foreach (DataRow guest in master.DsVmwareGuest.Rows)
            {
                if (guest["show"].ToString() != "1")
                {
                    continue;
                }
                writer.Write("\r\n\r\n<tr ");
                if (Tel % 2 == 0)
                {
                    writer.Write("class=\"ne\" ");
                }
                writer.Write(">\r\n<td width=\"20\" align=\"center\" class=\"stippel\">");
                switch (guest["isrunning"].ToString())
                {
                    case "poweredOn":
                        WriteStateImage(writer, "ok.png");
                        break;
                    case "poweredOff":
                        writer.Write("\r\n");
                        WriteStateImage(writer, "nok.png");
                        writer.Write("\r\n");
                        break;
                    default:
                        writer.Write("\r\n");
                        WriteStateImage(writer, "neutral.png");
                        writer.Write("\r\n");
                        break;
                }
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                WriteGuestName(writer, guest, "GuestAssetID");
                writer.Write("</td>\r\n<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(guest["memory"]));
                writer.Write(" MB</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                if (guest["AssetTypeIcon16"].ToString() == "os.png")
                {
                    writer.Write("<a href=\"report.aspx?det=Web50getdomain&amp;title=Computers in domain ");
                    writer.Write(HttpUtility.UrlEncode(guest["domain"].ToString()));
                    writer.Write("&amp;@domain=");
                    writer.Write(HttpUtility.HtmlEncode(guest["domain"]));
                    writer.Write("\">");
                    writer.Write(HttpUtility.UrlEncode(guest["domain"].ToString()));
                    writer.Write("</a>");
                }
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(guest["description"]));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(GARTATRO.VmwareTools.ToolsRunningStatus(guest["ToolsRunningStatus"].ToString()));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(GARTATRO.VmwareTools.ToolsVersionStatus(guest["ToolsVersionStatus"].ToString()));
                writer.Write("</td>\r\n<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(guest["CpuCount"].ToString()));
                writer.Write("</td>\r\n<td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n</tr>\r\n\r\n");
                Tel++;
            }
            writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table><br />\r\n");
        }

        /// <summary>
        /// Floor-map layout: type, description and last changed rows, then an image. Lastseen is
        /// written as its raw string, not in the user's date format. The resource blocks supply the
        /// row and image markup that these writes complete.
        /// </summary>
        private void RenderFloorMap(HtmlTextWriter writer, DataRow assetRow)
        {
            WriteUTF8ResourceString(writer, 166543, 264, true);
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(assetRow["AssettypeIcon16"].ToString()));
            writer.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n<a href=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("report.aspx?det=Web50getdevicebytype&title=All%20");
            writer.Write(HttpUtility.HtmlEncode(assetRow["assettypename"]));
            writer.Write("%20assets&@devicetype=");
            writer.Write(HttpUtility.HtmlEncode(assetRow["Assettype"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(assetRow["assettypename"]));
            WriteUTF8ResourceString(writer, 166807, 287, true);
            writer.Write(HttpUtility.HtmlEncode(assetRow["Description"].ToString()));
            writer.Write("</td>\r\n</tr>\r\n<tr>\r\n<td align=\"right\" valign=\"top\"><b>Last changed:</b></td>\r\n<td align=\"left\" class=\"stippel\">");
            writer.Write(HttpUtility.HtmlEncode(assetRow["Lastseen"].ToString()));
            WriteUTF8ResourceString(writer, 167094, 343, true);
            string assetId = "";
            // If reading AssetID throws, for example because the column is missing, assetId keeps
            // its initial value and the default image path is used unless a matching file exists.
            try
            {
                assetId = assetRow["AssetID"].ToString();
            }
            catch (Exception)
            {
            }
            // The file is looked up under the application root's assetpictures folder. When it is
            // missing, the default floormap.png is shown instead.
            if (File.Exists(Server.MapPath("~/ ") + "assetpictures/" + assetId + ".jpg"))
            {
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("assetpictures/");
                writer.Write(HttpUtility.HtmlEncode(assetId));
                writer.Write(".jpg?ddd=");
                // A random number from 0 to 9999 is added as the ddd parameter, so the picture URL
                // usually differs between requests and browsers fetch the image again instead of
                // using a cached copy.
                writer.Write(HttpUtility.HtmlEncode(new Random().Next(0, 10000)));
            }
            else
            {
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/floormap.png");
            }
            writer.Write("\r\n\"/>\r\n\r\n</div>\r\n");
        }
    }
}
