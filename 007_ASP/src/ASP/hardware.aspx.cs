/*
 * Renders the hardware detail page for one asset inside the asset master page, after checking that
 * the current user may view assets. The main tab comes from the "maindet" query value and picks
 * which sub-menu of links is drawn. The sub-tab comes from "subdet" and names the stored procedure
 * that loads the detail rows. Those rows are shown as a per-item long list when "long=1", as a
 * grid otherwise, or as a score panel for "Performanceinfo". Every link the page writes points
 * back to hardware.aspx with the same AssetID, so each click re-enters this same path with new
 * query values.
 */
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;

    /// <summary>
    /// Implements IReadOnlySessionState, so the page can read session state but does not take a
    /// write lock on it; all output is produced by the two render delegates wired up in
    /// FrameworkInitialize.
    /// </summary>
    public class hardware_aspx : Page, IReadOnlySessionState
    {
        /// <summary>
        /// Captions of timestamp columns that are never shown in the long list or the grid. The
        /// keys are lowercase because every lookup first passes the caption through LCase.
        /// </summary>
        private static readonly HashSet<string> ScanDateColumns = new HashSet<string> { "lastseen", "last scanned", "last changed", "lastchanged", "last seen", "lastscanned" };
        /// <summary>
        /// Permission columns left out of the nested share-permission table. Caption, name and path
        /// are still read by IsPermissionOfShare to match permission rows to their share.
        /// </summary>
        private static readonly HashSet<string> HiddenPermissionColumns = new HashSet<string> { "last changed", "lastchanged", "caption", "name", "path" };
        /// <summary>
        /// Permission columns drawn as a yes/no image instead of their text value.
        /// </summary>
        private static readonly HashSet<string> PermissionFlagColumns = new HashSet<string> { "read", "write", "full access", "deny" };

        /// <summary>
        /// Static, so the string resource is read once for the first page instance and then shared
        /// by all later instances in the same application domain.
        /// </summary>
        private static bool stringResourceLoaded;
        private static object stringResource;

        /// <summary>
        /// Sets the virtual path the page answers to and loads the shared string resource on first
        /// use; FrameworkInitialize later needs that resource to be set.
        /// </summary>
        public hardware_aspx()
        {
            AppRelativeVirtualPath = "~/hardware.aspx";
            if (!stringResourceLoaded)
            {
                stringResource = ReadStringResource();
                stringResourceLoaded = true;
            }
        }

        /// <summary>
        /// Wires the page to its master page and its two content placeholders. The base call comes
        /// first, and the resource pointer is set before any render delegate can call
        /// WriteUTF8ResourceString.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(stringResource, 0);
            MasterPageFile = "~/asset.master";
            ResponseEncoding = "utf-8";
            // View state and event validation are off; the page posts nothing back and is driven
            // entirely by query-string values.
            EnableViewState = false;
            EnableEventValidation = false;
            // The placeholder IDs must match the content placeholders in ~/asset.master; each
            // builder only installs a render delegate, so no child controls are created.
            AddContentTemplate("assethead", new CompiledTemplateBuilder(BuildAssetHead));
            AddContentTemplate("assetdetail", new CompiledTemplateBuilder(BuildAssetDetail));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\r\n"));
        }

        /// <summary>
        /// Builds the "assethead" placeholder by replacing its rendering with RenderAssetHead.
        /// </summary>
        private void BuildAssetHead(Control container)
        {
            container.SetRenderMethodDelegate(RenderAssetHead);
        }

        /// <summary>
        /// Builds the "assetdetail" placeholder by replacing its rendering with RenderAssetDetail.
        /// </summary>
        private void BuildAssetDetail(Control container)
        {
            container.SetRenderMethodDelegate(RenderAssetDetail);
        }

        /// <summary>
        /// Runs the role check before any head markup is written, so a user without ViewAssets is
        /// redirected before the stored head chunk reaches the response.
        /// </summary>
        private void RenderAssetHead(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n    ");
            GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ViewAssets);
            // Writes a fixed chunk of the compiled string resource, chosen by offset and length,
            // as UTF-8.
            WriteUTF8ResourceString(writer, 70453, 286, true);
        }

        /// <summary>
        /// Drives the whole detail area: it loads the data first, then writes the tab bar, the
        /// sub-menu for the current main tab, the optional last-scan line and finally the data
        /// view. The data view is chosen from the row count of the detail table, the "subdet" value
        /// and the "long" flag.
        /// </summary>
        private void RenderAssetDetail(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n    ");
            DataTable scanTime = null;
            DataTable waitTime = null;
            // Scan timing and wait days are only looked up when a "cfgname" is present. Without it
            // both tables stay null, which later suppresses the scan line and makes
            // RenderNoInformation print the plain "No information found" text.
            if (Request["cfgname"] != null)
            {
                scanTime = GARTATRO.DB.ExecuteObject("web50getScantime", true, new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@comp", Request["assetid"]), GARTATRO.DB.NewDBParameter("@CFGNAME", Request["cfgname"]) });
                // Wait days are read on their own so that RenderNoInformation can tell an item
                // with scanning disabled (a negative value) from one that simply has no data.
                waitTime = GARTATRO.DB.ExecuteDataset("SELECT Waitdays FROM TsysWaittime WHERE (CFGname = @CFGNAME)", true, new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@CFGNAME", Request["cfgname"]) });
            }

            // The "subdet" value is used in three ways: as the procedure suffix, as the image name
            // and caption of each item, and as the selector for the shares and performance cases.
            string subDetail = Request["subdet"];
            DataTable details = new DataTable();
            try
            {
                // The suffix is appended to a procedure name, so it is only used when
                // IsProcedureSuffix accepts it. For example, "Processor" runs Web50hwProcessor,
                // while "Processor;x" fails the check and details stays empty.
                if (IsProcedureSuffix(subDetail))
                {
                    // Any exception from the load is swallowed by the catch below. The table then
                    // keeps zero rows and the page falls through to the "No information found"
                    // branch.
                    details = GARTATRO.DB.ExecuteObject("Web50hw" + subDetail, true, new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@AssetID", Request["assetid"]) });
                }
            }
            catch
            {
            }

            // Starts as an empty table so RenderGrid can read its row count even when the sub-tab
            // is not "shares". Zero rows there means no nested permission tables are drawn.
            DataTable sharePermissions = new DataTable();
            if (subDetail == "shares")
            {
                try
                {
                    // The match is exact and case-sensitive, so only "subdet=shares" loads
                    // permissions; the Shares menu link produces exactly that value.
                    sharePermissions = GARTATRO.DB.ExecuteObject("Web50hwSharePermissions", true, new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@AssetID", Request["assetid"]) });
                }
                catch
                {
                }
            }

            // The stored chunk opens the page layout. RenderTabs continues straight after it, in
            // the middle of an img tag.
            WriteUTF8ResourceString(writer, 70739, 342, true);
            RenderTabs(writer);

            // An empty "maindet" falls back to the user-info menu. A missing "maindet" stays null,
            // matches no case and writes only a non-breaking space.
            string mainDetail = Request["maindet"] == "" ? "userinfo" : Request["maindet"];
            switch (mainDetail)
            {
                case "userinfo":
                    RenderUserInfoMenu(writer);
                    break;
                case "devices":
                    RenderDevicesMenu(writer);
                    break;
                case "disk":
                    RenderDiskMenu(writer);
                    break;
                case "hardware":
                    RenderHardwareMenu(writer);
                    break;
                case "display":
                    RenderDisplayMenu(writer);
                    break;
                case "network":
                    RenderNetworkMenu(writer);
                    break;
                case "scanned":
                    RenderScannedMenu(writer);
                    break;
                case "windows":
                    RenderWindowsMenu(writer);
                    break;
                case "ie":
                    RenderInternetExplorerMenu(writer);
                    break;
                default:
                    writer.Write("&nbsp;\r\n  ");
                    break;
            }
            // Closes the table that the tab bar and the sub-menu were written into, then opens the
            // rows for the scan line and the data view.
            writer.Write("\r\n</table>\r\n\r\n</td>\r\n        </tr>\r\n        ");

            // Only the first row of the scan-time result is used.
            if (scanTime != null && scanTime.Rows.Count > 0)
            {
                RenderScanTime(writer, scanTime.Rows[0]);
            }

            // A normal sub-tab with data goes to the long list or the grid; Performanceinfo is
            // kept out of this branch because it needs its own layout.
            if (details.Rows.Count > 0 && subDetail != "Performanceinfo")
            {
                if (Request["long"] == "1")
                {
                    RenderLongList(writer, details);
                }
                else
                {
                    RenderGrid(writer, details, sharePermissions);
                }
            }
            else if (details.Rows.Count == 0 || subDetail != "Performanceinfo")
            {
                // Reached only when details has no rows, whatever the sub-tab. Both earlier
                // conditions fail together only in that case.
                RenderNoInformation(writer, waitTime);
            }
            else
            {
                // Reached only when there are rows and the sub-tab is "Performanceinfo"; only the
                // first row holds the scores that are shown.
                RenderPerformance(writer, details.Rows[0]);
            }
            writer.Write("\r\n      </table>\r\n        \r\n");
        }

        /// <summary>
        /// Writes the top tab bar. Each tab link carries a full query that selects a main tab
        /// together with a default sub-tab and title, so clicking a tab opens its first detail view
        /// directly.
        /// </summary>
        private void RenderTabs(HtmlTextWriter writer)
        {
            // Continues an img src attribute left open by the markup written before this method,
            // which is why the path prefix comes before the closing quote.
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/os.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />");
            WriteLink(writer, "maindet=windows&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Windows : Operating system", "windows", "Windows");
            writer.Write("</td>\r\n        <td valign=\"middle\"><span class=\"small\">");
            WriteIcon(writer, "hardware.png");
            writer.Write("</span>");
            WriteLink(writer, "maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product", "hardware", "Hardware");
            writer.Write("</td>\r\n       \r\n        ");
            WriteTab(writer, "devices.png", "maindet=devices&amp;cfgname=Pointing&amp;subdet=Pointing&amp;long=1&amp;Title=Devices : Mouse", "devices", "Devices");
            WriteTab(writer, "extra.png", "maindet=scanned&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files", "scanned", "Scanned info");
            WriteTab(writer, "display.png", "maindet=display&amp;cfgname=Desktopmonitor&amp;subdet=Desktopmonitor&amp;long=1&amp;title=Monitor", "display", "Display");
            WriteTab(writer, "networkclient.png", "maindet=network&amp;cfgname=Network&amp;subdet=Network&amp;Title=Network", "network", "Network");
            WriteTab(writer, "diskpartition.png", "maindet=disk&amp;cfgname=HARDDISK&amp;subdet=Drives&amp;Title=Configuration : Harddisk", "disk", "Disk");
            WriteTab(writer, "users.png", "maindet=userinfo&amp;subdet=logoninfo&amp;Title=User info : Last logon", "userinfo", "User info");
            // The last tab is written by hand instead of through WriteTab because both its image
            // and its link carry a float style.
            writer.Write("<td valign=\"middle\"><img style=\"float: left;\" src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/ie.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a style=\"float: left;\" href=\"hardware.aspx?AssetID=");
            // The asset id is URL-encoded here because it comes straight from the request.
            writer.Write(HttpUtility.UrlEncode(Request["assetid"]));
            writer.Write("&amp;maindet=ie&amp;cfgname=IEACTIVEX&amp;subdet=activex&amp;Title=Internet explorer : Active-X\" class=\"");
            writer.Write(GARTATRO.General.getSubclass("ie"));
            writer.Write("\">Internet Explorer </a></td>\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n</table>\r\n<table width=\"100%\"  border=\"0\" cellpadding=\"0\" cellspacing=\"1\" class=\"lijntje\">\r\n");
        }

        /// <summary>
        /// Draws the user-info sub-menu. Apart from the first cell, each cell also writes a link
        /// with empty text pointing at another main tab, so those links render without a visible
        /// label.
        /// </summary>
        private void RenderUserInfoMenu(HtmlTextWriter writer)
        {
            BeginMenu(writer);
            WriteMenuCell(writer, "logoninfo.png", "subdet=logoninfo&amp;Title=User info : Last logon", "logoninfo", "Last logon");

            writer.Write("<td><span class=\"small\">");
            WriteIcon(writer, "user.png");
            // MenuQuery keeps the current "maindet" at the front of the query, so these links stay
            // on the same main tab and only change the sub-tab.
            WriteLink(writer, MenuQuery("cfgname=users&amp;subdet=users&amp;Title=User info : Defined users"), "users", "Users");
            writer.Write("</span>");
            WriteLink(writer, "maindet=hardware&amp;item=hardware", "hardware", "");
            writer.Write("</td>\r\n        ");

            writer.Write("<td><span class=\"small\">");
            WriteIcon(writer, "groups.png");
            writer.Write("</span>");
            WriteLink(writer, MenuQuery("cfgname=groups&amp;subdet=groups&amp;Title=User info : Defined groups"), "groups", "Groups");
            WriteLink(writer, "maindet=installation&amp;item=hardware", "installation", "");
            writer.Write("</td>\r\n        ");

            writer.Write("<td><span class=\"small\">");
            WriteIcon(writer, "users.png");
            writer.Write("</span>");
            WriteLink(writer, MenuQuery("cfgname=usersingroup&amp;subdet=useringroups&amp;Title=User info : Users in windows groups"), "useringroups", "Users in Groups");
            WriteLink(writer, "maindet=configuration&amp;item=hardware", "configuration", "");
            writer.Write("</td>\r\n        ");
            EndMenu(writer);
        }

        /// <summary>
        /// Draws the devices sub-menu. The cell helpers differ only in markup: WriteSmallMenuCell
        /// puts both icon and link inside the small span.
        /// </summary>
        private void RenderDevicesMenu(HtmlTextWriter writer)
        {
            BeginMenu(writer);
            WriteMenuCell(writer, "pointing.png", "cfgname=pointing&amp;subdet=Pointing&amp;long=1&amp;title=Hardware : Pointing device", "Pointing", "Mouse");
            WriteMenuCell(writer, "keyboard.png", "cfgname=Keyboard&amp;subdet=Keyboard&amp;long=1&amp;title=Hardware : Keyboard", "Keyboard", "Keyboard");
            WriteSmallMenuCell(writer, "printers.png", "cfgname=Printers&amp;subdet=Printers&amp;title=Hardware : Printer", "Printers", "Printer");
            WriteSmallMenuCell(writer, "tape.png", "cfgname=Tape&amp;subdet=Tape&amp;long=1&amp;title=Hardware : Tape", "Tape", "Tape");
            WriteMenuCell(writer, "modem.png", "cfgname=potsmodem&amp;subdet=Modem&amp;long=1&amp;title=Hardware : Modem", "Modem", "Modem");
            EndMenu(writer);
        }

        /// <summary>
        /// Draws the disk sub-menu; the Floppy entry is the one case that RenderLongList captions
        /// as "Diskdrive" with the drives image.
        /// </summary>
        private void RenderDiskMenu(HtmlTextWriter writer)
        {
            BeginMenu(writer);
            WriteMenuCell(writer, "drives.png", "cfgname=harddisk&amp;subdet=Drives&amp;Title=Windows : Harddisk", "Drives", "Harddisk");
            WriteMenuCell(writer, "diskpartition.png", "cfgname=Diskpartition&amp;subdet=Diskpartition&amp;long=1&amp;Title=Configuration : Disk partition", "Diskpartition", "Partitions");
            WriteMenuCell(writer, "ide.png", "cfgname=IDECONTROLLER&amp;subdet=IDE&amp;long=1&amp;title=Hardware : IDE", "IDE", "IDE");
            WriteMenuCell(writer, "drives.png", "cfgname=Floppy&amp;subdet=Floppy&amp;long=1&amp;title=Hardware : Diskdrive", "Floppy", "Diskdrive");
            WriteMenuCell(writer, "cdrom.png", "cfgname=Cdrom&amp;subdet=Cdrom&amp;long=1&amp;title=Hardware : CDrom", "Cdrom", "CDrom");
            EndMenu(writer);
        }

        /// <summary>
        /// Draws the hardware sub-menu as three table rows, each ended with an explicit row break
        /// between BeginMenu and EndMenu.
        /// </summary>
        private void RenderHardwareMenu(HtmlTextWriter writer)
        {
            BeginMenu(writer);
            WriteMenuCell(writer, "systemproduct.png", "cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product", "SystemProduct", "System product");
            WriteMenuCell(writer, "processor.png", "cfgname=Processor&amp;subdet=Processor&amp;long=1&amp;title=Hardware : Processor", "Processor", "Processor");
            WriteMenuCell(writer, "baseboard.png", "cfgname=Baseboard&amp;subdet=Baseboard&amp;long=1&amp;title=Hardware : Baseboard", "Baseboard", "Baseboard");
            WriteMenuCell(writer, "scsi.png", "cfgname=Scsi&amp;subdet=Scsi&amp;long=1&amp;title=Hardware : SCSI", "Scsi", "Scsi");
            WriteMenuCell(writer, "pcmcia.png", "cfgname=Pcmcia&amp;subdet=Pcmcia&amp;long=1&amp;title=Hardware : PCMCIA", "Pcmcia", "Pcmcia");
            WriteMenuCell(writer, "PortableBattery.png", "cfgname=PortableBattery&amp;subdet=PortableBattery&amp;long=1&amp;title=Hardware : Portable battery", "PortableBattery", "Port. battery");
            WriteSmallMenuCell(writer, "serialport.png", "cfgname=Serialport&amp;subdet=Serialport&amp;long=1&amp;title=Hardware : Serial port", "Serialport", "Serial port");
            WriteMenuCell(writer, "bios.png", "cfgname=Bios&amp;subdet=Bios&amp;long=1&amp;title=Hardware : Bios", "Bios", "Bios");
            WriteMenuCell(writer, "memory.png", "cfgname=Memory&amp;subdet=Memory&amp;long=1&amp;title=Hardware : Memory", "Memory", "Memory");
            writer.Write("</tr>\r\n      <tr>\r\n        ");

            // The chassis and onboard cells are written by hand so that an empty small span
            // follows the link.
            writer.Write("<td>");
            WriteIcon(writer, "chassis.png");
            WriteLink(writer, MenuQuery("cfgname=SYSTEMENCLOSURE&amp;subdet=Chassis&amp;long=1&amp;title=Hardware : System chassis"), "Chassis", "System chassis");
            writer.Write("<span class=\"small\"></span></td>\r\n        <td>");
            WriteIcon(writer, "onboard.png");
            WriteLink(writer, MenuQuery("cfgname=ONBOARDDEVICE&amp;subdet=Onboard&amp;long=1&amp;title=Hardware : Onboard"), "Onboard", "Onboard");
            writer.Write("<span class=\"small\"></span></td>\r\n        ");
            WriteMenuCell(writer, "sound.png", "cfgname=Sound&amp;subdet=Sound&amp;long=1&amp;title=Hardware : Sound", "Sound", "Sound");
            WriteMenuCell(writer, "usb.png", "cfgname=USBCONTROLLER&amp;subdet=Usb&amp;long=1&amp;title=Hardware : USB", "Usb", "Usb");
            WriteMenuCell(writer, "infrared.png", "cfgname=Infrared&amp;subdet=Infrared&amp;long=1&amp;title=Hardware : Infrared", "Infrared", "Infrared");
            WriteMenuCell(writer, "battery.png", "cfgname=Battery&amp;subdet=Battery&amp;long=1&amp;title=Hardware : Battery", "Battery", "Battery");
            WriteSmallMenuCell(writer, "parallelport.png", "cfgname=Parallelport&amp;subdet=Parallelport&amp;long=1&amp;title=Hardware : Parallel port", "Parallelport", "Par. port");
            WriteMenuCell(writer, "bus.png", "cfgname=Bus&amp;subdet=Bus&amp;title=Hardware : Bus", "Bus", "Bus");
            WriteMenuCell(writer, "memoryarray.png", "cfgname=MemoryArray&amp;subdet=MemoryArray&amp;long=1&amp;title=Hardware : MemoryArray", "MemoryArray", "Mem. Array");
            writer.Write("</tr>\r\n      <tr>\r\n        ");

            WriteMenuCell(writer, "tpm.png", "cfgname=TPM&amp;subdet=tpm&amp;Title=Hardware : Trusted platform modules", "tpm", "Trusted platform modules");
            WriteSmallMenuCell(writer, "portconnector.png", "cfgname=Portconnector&amp;subdet=Portconnector&amp;title=Hardware : Port connector", "Portconnector", "Ports");
            writer.Write("<td> ");
            // Master is cast to assetmaster, the type behind ~/asset.master set in
            // FrameworkInitialize. The USB devices link appears only when that master reports a
            // later system, but the cell itself is always written so the row keeps its width.
            if (((global::assetmaster)Master).IsVistaOrLater)
            {
                WriteIcon(writer, "usb.png");
                WriteLink(writer, MenuQuery("cfgname=USBDevices&amp;subdet=USBDevices&amp;Title=Hardware : USB Devices"), "USBDevices", "USB Devices");
            }
            // Pads the last row with empty cells.
            writer.Write("</td>\r\n        <td>&nbsp;</td>\r\n        <td>&nbsp;</td>\r\n        <td>&nbsp;</td>\r\n        <td>&nbsp;</td>\r\n        <td>&nbsp;</td>\r\n        <td>&nbsp;</td>\r\n        ");
            EndMenu(writer);
        }

        /// <summary>
        /// Draws the display sub-menu; the desktop cell wraps only its icon in the small span.
        /// </summary>
        private void RenderDisplayMenu(HtmlTextWriter writer)
        {
            BeginMenu(writer);
            WriteMenuCell(writer, "desktopmonitor.png", "cfgname=DESKTOPMON&amp;subdet=Desktopmonitor&amp;long=1&amp;Title=Configuration : Desktop monitor", "Desktopmonitor", "Monitor");
            WriteMenuCell(writer, "display.png", "cfgname=DISPLAYCONF&amp;subdet=Display&amp;long=1&amp;Title=Configuration : Display", "Display", "Display");
            WriteMenuCell(writer, "video.png", "cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;title=Hardware : Video", "Video", "Video card");
            WriteMenuCell(writer, "displaycontroller.png", "cfgname=DISPLAYCONTRCONF&amp;subdet=Displaycontroller&amp;long=1&amp;Title=Configuration : Display controller", "Displaycontroller", "Display controller");
            WriteSmallIconMenuCell(writer, "desktop.png", "cfgname=Desktop&amp;subdet=Desktop&amp;long=1&amp;Title=Configuration : Desktop", "Desktop", "Desktop");
            EndMenu(writer);
        }

        /// <summary>
        /// Draws the network sub-menu with two entries.
        /// </summary>
        private void RenderNetworkMenu(HtmlTextWriter writer)
        {
            BeginMenu(writer);
            WriteSmallIconMenuCell(writer, "network.png", "cfgname=Network&amp;subdet=Network&amp;title=Hardware : Network", "Network", "Network");
            WriteMenuCell(writer, "networkclient.png", "cfgname=networkclient&amp;subdet=networkclient&amp;Title=Windows : Network client", "networkclient", "Network client");
            EndMenu(writer);
        }

        /// <summary>
        /// Draws the scanned-info sub-menu for scanned files and registry keys.
        /// </summary>
        private void RenderScannedMenu(HtmlTextWriter writer)
        {
            BeginMenu(writer);
            WriteMenuCell(writer, "file.png", "cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files", "File", "File info");
            WriteMenuCell(writer, "registry.png", "cfgname=Registry&amp;subdet=Registry&amp;long=1&amp;Title=Extra : Scanned registry keys", "Registry", "Registry keys");
            EndMenu(writer);
        }

        /// <summary>
        /// Draws the Windows sub-menu in two rows.
        /// </summary>
        private void RenderWindowsMenu(HtmlTextWriter writer)
        {
            BeginMenu(writer);
            WriteMenuCell(writer, "os.png", "cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Configuration : Operating system", "OS", "OS ");
            WriteSmallIconMenuCell(writer, "processes.png", "cfgname=process&amp;subdet=processes&amp;Title=Windows : Processes", "processes", "Processes");
            WriteMenuCell(writer, "quickfix.png", "cfgname=quickfix&amp;subdet=quickfix&amp;Title=Windows : Quick fix", "quickfix", "Quickfix");
            WriteMenuCell(writer, "autorun.png", "cfgname=autorun&amp;subdet=autorun&amp;Title=Windows : Autorun", "autorun", "Autorun");
            WriteMenuCell(writer, "pagefile.png", "cfgname=pagefile&amp;subdet=pagefile&amp;long=1&amp;Title=Windows : Page file", "pagefile", "Page file");
            WriteMenuCell(writer, "recovery.png", "cfgname=OSRecovery&amp;subdet=Recovery&amp;long=1&amp;Title=Configuration : Recovery", "Recovery", "Recovery");
            // The performance entry is only offered on a later system. Its
            // "subdet=Performanceinfo" is the value that sends RenderAssetDetail to
            // RenderPerformance.
            if (((global::assetmaster)Master).IsVistaOrLater)
            {
                WriteMenuCell(writer, "Performanceinfo.png", "cfgname=WINSAT&amp;subdet=Performanceinfo&amp;long=1&amp;Title=Configuration : Performance Information", "Performanceinfo", "Performance Information");
            }
            WriteMenuCell(writer, "environment.png", "cfgname=environment&amp;subdet=environment&amp;Title=Configuration : Environment", "environment", "Environment");
            WriteMenuCell(writer, "componentcategory.png", "cfgname=COMAPPLICATION&amp;subdet=Com&amp;title=Installation : COM", "Com", "COM");
            writer.Write("</tr>\r\n     <tr>\r\n        ");

            // The cfgname value here contains a space before "&amp;", and it is passed on to the
            // link exactly as written.
            WriteMenuCell(writer, "system.png", "cfgname=COMPSYSTEM &amp;subdet=System&amp;long=1&amp;Title=Configuration : System", "System", "System");
            WriteMenuCell(writer, "services.png", "cfgname=services&amp;subdet=services&amp;Title=Windows : Services", "services", "Services");
            WriteMenuCell(writer, "shares.png", "cfgname=shares&amp;subdet=shares&amp;Title=Windows : Shares", "shares", "Shares");
            WriteMenuCell(writer, "codecs.png", "cfgname=codec&amp;subdet=codecs&amp;title=Installation : Codecs", "codecs", "Codecs");
            WriteMenuCell(writer, "boot.png", "cfgname=BOOTCONFIG&amp;subdet=Boot&amp;long=1&amp;Title=Configuration : Boot", "Boot", "Boot");
            WriteMenuCell(writer, "shares.png", "cfgname=mappeddrives&amp;subdet=mappeddrives&amp;Title=Windows : User mapped drives", "mappeddrives", "Mapped drives");
            WriteMenuCell(writer, "encryptablevolumes.png", "cfgname=ENCRYPTABLEVOLUME&amp;subdet=encryptablevolumes&amp;Title=Windows : Encryptable volumes", "encryptablevolumes", "Encryptable volumes");
            // The cfgname value here contains a literal tab before "&amp;", and it is passed on to
            // the link exactly as written.
            WriteMenuCell(writer, "componentcategory.png", "cfgname=COMPONENTCAT\t&amp;subdet=componentcategory&amp;title=Installation : Component category", "componentcategory", "Components");
            WriteMenuCell(writer, "componentcategory.png", "cfgname=DCOMAPP&amp;subdet=dcom&amp;title=Installation : DCOM", "dcom", "DCOM");
            EndMenu(writer);
        }

        /// <summary>
        /// Draws the browser sub-menu; all four entries share the same icon and differ only in
        /// cfgname and subdet.
        /// </summary>
        private void RenderInternetExplorerMenu(HtmlTextWriter writer)
        {
            BeginMenu(writer);
            WriteSmallIconMenuCell(writer, "activex.png", "cfgname=IEActiveX&amp;subdet=activex&amp;Title=Internet explorer : Active-X", "activex", "ActiveX");
            WriteSmallIconMenuCell(writer, "activex.png", "cfgname=IEBARS&amp;subdet=bars&amp;Title=Internet explorer : Browser Bars", "bars", "Browser Bars");
            WriteSmallIconMenuCell(writer, "activex.png", "cfgname=IEbho&amp;subdet=bho&amp;Title=Internet explorer : Browser helper objects", "bho", "Browser Helper Objects");
            WriteSmallIconMenuCell(writer, "activex.png", "cfgname=IEEXT&amp;subdet=ieextensions&amp;Title=Internet explorer : Browser Extensions", "ieextensions", "Browser Extensions");
            EndMenu(writer);
        }

        /// <summary>
        /// Writes the "Last scan at … took … seconds" line from the first scan-time row, formatting
        /// the date with the current user's date-time format.
        /// </summary>
        private void RenderScanTime(HtmlTextWriter writer, DataRow scan)
        {
            writer.Write("\r\n          <tr>\r\n          <td class=\"mhead\"><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n  <tr>\r\n    <td>Last scan at ");
            // The cast assumes Lasttime holds a DateTime; a different value would throw out of the
            // render.
            writer.Write(((DateTime)scan["Lasttime"]).ToString(GARTATRO.User.Current().DateFormatTime));
            writer.Write(" took ");
            try
            {
                // The duration is shown with two decimals, so 3.456 becomes "3.46" in the current
                // culture. Any conversion failure writes a non-breaking space in its place.
                writer.Write(Convert.ToDouble(scan["Scantime"]).ToString("N2"));
                writer.Write("\r\n        ");
            }
            catch
            {
                writer.Write("\r\n      &nbsp;\r\n        ");
            }
            writer.Write(" \r\n        seconds, ");
            // A wait of -1 is shown as the item being excluded from scanning; any other value is
            // printed as a number of days.
            if (scan["Waitdays"].ToString() == "-1")
            {
                writer.Write("<span class=\"rred\">item is disabled from scanning.</span>");
            }
            else
            {
                writer.Write("waittime is ");
                writer.Write(scan["Waitdays"]);
                writer.Write(" days.");
            }
            writer.Write("<br /></td>\r\n  </tr>\r\n</table>\r\n</td>\r\n        </tr>");
        }

        /// <summary>
        /// Shows each detail row as its own block: a header with the sub-tab image and name, then
        /// one "caption: value" line per column. It is used when the request carries "long=1".
        /// </summary>
        private void RenderLongList(HtmlTextWriter writer, DataTable details)
        {
            string subDetail = Request["subdet"];
            int itemNumber = 0;
            writer.Write("\r\n        <tr>\r\n          <td><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n              ");
            foreach (DataRow row in details.Rows)
            {
                itemNumber++;
                writer.Write("\r\n              <tr>\r\n                <td colspan=\"4\" class=\"mhead lijntje\" >\r\n                \r\n                &nbsp;<img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                // Floppy is the one sub-tab whose image and caption differ from its name. All
                // other names are HTML-encoded and used both as the image file and as the caption.
                if (subDetail.ToLowerInvariant() == "floppy")
                {
                    writer.Write("images/drives.png\" align=\"absbottom\" />&nbsp;Diskdrive ");
                }
                else
                {
                    writer.Write("images/");
                    writer.Write(HttpUtility.HtmlEncode(subDetail));
                    writer.Write(".png\" align=\"absbottom\" />&nbsp;");
                    writer.Write(HttpUtility.HtmlEncode(subDetail));
                    writer.Write(" ");
                }
                // The item number is only appended when there is more than one row, so a single
                // item reads "Processor" and the second of three reads "Processor 2".
                if (details.Rows.Count > 1)
                {
                    writer.Write(itemNumber);
                }
                writer.Write("</td>\r\n              </tr>\r\n            <tr>\r\n                ");

                // Counts the lines actually shown so that shading alternates: the first shown line
                // is plain, the second gets class "ne", and so on, whatever columns were skipped.
                int lineNumber = 1;
                foreach (DataColumn column in details.Columns)
                {
                    // A "notscanned" column is never shown as a line.
                    if (GARTATRO.Strings.LCase(column.Caption) == "notscanned")
                    {
                        continue;
                    }
                    writer.Write("\r\n              </tr>\r\n              ");
                    // Empty values and scan-date columns are skipped, so an item only lists
                    // columns that hold data.
                    if (row[column.Caption].ToString() == "" || IsScanDateColumn(column.Caption))
                    {
                        continue;
                    }
                    writer.Write("<tr ");
                    if (lineNumber % 2 == 0)
                    {
                        writer.Write("class=\"ne\"");
                    }
                    writer.Write(">\r\n              <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
                    writer.Write(HttpUtility.HtmlEncode(column.Caption));
                    writer.Write(":&nbsp;</b></td>\r\n\t\t\t\t<td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">");
                    WriteValue(writer, row, column);
                    writer.Write("</td> <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n            </tr>");
                    lineNumber++;
                }
            }
            writer.Write("\r\n          </table></td>\r\n        </tr>\r\n        ");
        }

        /// <summary>
        /// Shows all detail rows as one table, with one header cell per visible column. On the
        /// shares sub-tab a nested permission table is attached to the first cell of each share
        /// row.
        /// </summary>
        private void RenderGrid(HtmlTextWriter writer, DataTable details, DataTable sharePermissions)
        {
            string subDetail = Request["subdet"];
            string lastCaption = "";
            int rowNumber = 1;
            writer.Write("\r\n        <tr>\r\n          <td>");
            writer.Write("\r\n              <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                <tr>\r\n                  <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n                  \r\n                  ");
            // After this loop lastCaption holds the caption of the last column, visible or not.
            // The row loop checks it, and RenderSharePermissions receives it by reference.
            foreach (DataColumn column in details.Columns)
            {
                lastCaption = column.Caption;
                if (IsScanDateColumn(column.Caption))
                {
                    continue;
                }
                writer.Write("\r\n                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
                writer.Write(column.Caption);
                writer.Write("</td>\r\n                  ");
            }
            writer.Write("\r\n                  <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                </tr>\r\n                \r\n                ");

            foreach (DataRow row in details.Rows)
            {
                // When the last column's caption is "notscanned", every row is skipped and only
                // the header is drawn.
                if (GARTATRO.Strings.LCase(lastCaption) == "notscanned")
                {
                    continue;
                }
                writer.Write("\r\n                <tr ");
                if (rowNumber % 2 == 0)
                {
                    writer.Write("class=\"ne\"");
                }
                // Unlike the long list, this image path is written without PathPrefix.
                writer.Write(">\r\n                  <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                  <img src=\"images/");
                writer.Write(HttpUtility.HtmlEncode(subDetail));
                writer.Write(".png\" /> </td>\r\n                  ");

                // cellCount counts visible cells and gives only the first one class "stippel".
                // columnNumber counts every column, skipped or not.
                int cellCount = 0;
                int columnNumber = 0;
                foreach (DataColumn column in details.Columns)
                {
                    columnNumber++;
                    if (IsScanDateColumn(column.Caption))
                    {
                        continue;
                    }
                    cellCount++;
                    writer.Write("\r\n                  <td valign=\"top\" ");
                    writer.Write(cellCount != 1 ? "class=\"lef\"" : "class=\"stippel\"");
                    writer.Write(" style=\"white-space: nowrap\">");
                    WriteValue(writer, row, column);
                    // The permission table is nested only after the very first column's value. If
                    // that first column is a scan-date column, it is skipped before this point and
                    // no permissions are drawn for the row.
                    if (columnNumber == 1 && sharePermissions.Rows.Count > 0)
                    {
                        RenderSharePermissions(writer, row, sharePermissions, ref lastCaption, rowNumber);
                    }
                    writer.Write("\r\n                    </td>\r\n                  ");
                }
                writer.Write("\r\n                     <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n                </tr>\r\n                ");
                rowNumber++;
            }
            writer.Write("\r\n            </table></td>\r\n        </tr>");
        }

        /// <summary>
        /// Writes a nested table of the permission rows that belong to one share, or nothing when
        /// none match. lastCaption is passed by reference, and the header loop replaces it with the
        /// caption of the last permission column, which the caller then sees for the following
        /// rows.
        /// </summary>
        private void RenderSharePermissions(HtmlTextWriter writer, DataRow share, DataTable permissions, ref string lastCaption, int rowNumber)
        {
            bool hasPermissions = false;
            // First pass only finds out whether any permission matches, so that an empty nested
            // table is never opened.
            foreach (DataRow permission in permissions.Rows)
            {
                if (IsPermissionOfShare(permission, share, lastCaption))
                {
                    hasPermissions = true;
                    break;
                }
            }
            if (!hasPermissions)
            {
                return;
            }

            // Starting one past the parent row flips the shading: under share row 1 the first
            // permission row is 2 and gets class "ne".
            int permissionNumber = rowNumber + 1;
            // The stored chunk opens the nested table and its header row before the header cells
            // below.
            WriteUTF8ResourceString(writer, 71081, 336, true);
            foreach (DataColumn column in permissions.Columns)
            {
                // Set for every column, hidden or not, so it ends on the last permission column
                // before the matching pass below.
                lastCaption = column.Caption;
                if (HiddenPermissionColumns.Contains(GARTATRO.Strings.LCase(column.Caption)))
                {
                    continue;
                }
                writer.Write("\r\n                                                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(column.Caption));
                writer.Write("</td>\r\n                                                    ");
            }
            writer.Write("\r\n                                    </tr>\r\n                \r\n                                    ");

            foreach (DataRow permission in permissions.Rows)
            {
                if (!IsPermissionOfShare(permission, share, lastCaption))
                {
                    continue;
                }
                writer.Write("\r\n                                    <tr ");
                // Odd rows get an explicit white background, so they do not inherit the shading of
                // the surrounding grid row.
                writer.Write(permissionNumber % 2 == 0 ? "class=\"ne\"" : "style=\"background-color: white;\"");
                writer.Write(">\r\n                                        <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                                        <img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/user.png\" /> </td>\r\n                                        ");

                int cellCount = 0;
                foreach (DataColumn column in permissions.Columns)
                {
                    string key = GARTATRO.Strings.LCase(column.Caption);
                    if (HiddenPermissionColumns.Contains(key))
                    {
                        continue;
                    }
                    cellCount++;
                    writer.Write("\r\n                                                    <td valign=\"top\" ");
                    if (PermissionFlagColumns.Contains(key))
                    {
                        writer.Write(cellCount != 1 ? "class=\"lef\"" : "class=\"stippel\"");
                        writer.Write(" style=\"white-space: nowrap;\">");
                        // Only the exact text "True" counts as granted. Any other value, including
                        // an empty one, shows the "no" image.
                        bool granted = permission[column.Caption].ToString() == "True";
                        writer.Write(granted ? "<img alt=\"yes\" title=\"yes\"" : "<img alt=\"no\" title=\"no\"");
                        writer.Write(" style=\"margin: auto; display: block; padding-top: 3px;\" src=\"");
                        writer.Write(GARTATRO.General.PathPrefix());
                        writer.Write(granted ? "images/s1.png\"/>" : "images/s2.png\"/>");
                        writer.Write("\r\n                                                    </td>\r\n                                                ");
                    }
                    else
                    {
                        // Non-flag cells use a fixed width and the same first-cell class rule as
                        // the grid.
                        writer.Write(cellCount == 1 ? "class=\"stippel\"" : "class=\"lef\"");
                        writer.Write(" style=\"white-space: nowrap; width: 250px;\">");
                        WriteValue(writer, permission, column);
                        writer.Write("</td>\r\n                                        ");
                    }
                }
                writer.Write("\r\n                                    </tr>\r\n                                    ");
                permissionNumber++;
            }
            writer.Write("\r\n\r\n                                </table>\r\n                        ");
        }

        /// <summary>
        /// Explains an empty result. A null or empty wait-time table, or a wait of zero or more
        /// days, gives "No information found". A negative wait shows that scanning is disabled,
        /// with an edit link for users who hold EditScanning.
        /// </summary>
        private void RenderNoInformation(HtmlTextWriter writer, DataTable waitTime)
        {
            writer.Write("<tr><td>");
            if (waitTime == null || waitTime.Rows.Count == 0 || Convert.ToInt32(waitTime.Rows[0]["waitdays"]) >= 0)
            {
                writer.Write("<br />\r\n&nbsp;No information found<br />\r\n<br />");
            }
            else
            {
                writer.Write("<br />\r\n&nbsp;<span style=\"color:#FF0000\">Scanning of this item is disabled</span><br />\r\n");
                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.EditScanning))
                {
                    writer.Write("<br />\r\n&nbsp;<a class=\"btn\" href=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("Scanning/Itemwaittime/\" style=\"color:#000000\"><img src=\"");
                    writer.Write(GARTATRO.General.PathPrefix());
                    writer.Write("images/lastseen.png\" alt=\"\" width=\"16\" height=\"16\"  align=\"absbottom\"/>&nbsp;Edit scanned items</a>\r\n");
                }
            }
            writer.Write("\r\n\r\n</td></tr>");
        }

        /// <summary>
        /// Draws the performance panel from one score row. The base score sets the big badge and
        /// decides which component scores are highlighted.
        /// </summary>
        private void RenderPerformance(HtmlTextWriter writer, DataRow scores)
        {
            string baseScore = scores["WinSPRLevel"].ToString();
            writer.Write("\r\n    <tr>\r\n        <td>\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n                <tr>\r\n                    <td colspan=\"4\" class=\"mhead lijntje\" >\r\n                        &nbsp;<img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(Request["subdet"]));
            writer.Write(".png\" align=\"absbottom\" />&nbsp;");
            writer.Write(HttpUtility.HtmlEncode(Request["Title"]));
            writer.Write(" \r\n                    </td>\r\n                </tr>\r\n            </table>\r\n            <div style=\"position: relative;\">\r\n                ");
            // The base score is compared as text, so only the exact string "0,0" gives the
            // not-established message.
            if (baseScore == "0,0")
            {
                writer.Write("\r\n                   Windows Experience Index has not yet been established.\r\n                ");
            }
            else
            {
                writer.Write("\r\n                    <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"float: left; background: url('");
                writer.Write(GARTATRO.General.PathPrefix());
                // The stored chunks written between the WriteScore calls hold the fixed table
                // markup. Each chunk must end inside an open td tag, because WriteScore writes
                // that tag's closing bracket.
                WriteUTF8ResourceString(writer, 71417, 770, true);
                WriteScore(writer, scores, "CPUScore", baseScore);
                writer.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td><strong>Memory (RAM):</strong></td>\r\n                            <td>Memory operations per second</td>\r\n                            <td align=\"center\" ");
                WriteScore(writer, scores, "MemoryScore", baseScore);
                writer.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td><strong>Graphics:</strong></td>\r\n                            <td>Desktop performance for Windows Aero</td>\r\n                            <td align=\"center\" ");
                WriteScore(writer, scores, "GraphicsScore", baseScore);
                WriteUTF8ResourceString(writer, 72187, 269, true);
                WriteScore(writer, scores, "D3DScore", baseScore);
                writer.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td><strong>Primary hard disk:</strong></td>\r\n                            <td>Disk data transfer rate</td>\r\n                            <td align=\"center\" ");
                WriteScore(writer, scores, "DiskScore", baseScore);
                WriteUTF8ResourceString(writer, 72456, 296, true);
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/performanceBG.png'); width: 50px; height: 66px; margin-top: 12px; border-radius: 10px; box-shadow: 4px 4px 5px #aaa;\"></div>\r\n                        <p style=\"color: white; font-size: 20px; margin-top: -45px; margin-left: ");
                // Picks the badge text offset from the text length: "5,9" has three characters and
                // gets 31px, while a single character such as "7" gets 37px.
                writer.Write(HttpUtility.HtmlEncode(baseScore.Length > 1 ? "31" : "37"));
                writer.Write("px;\">");
                writer.Write(HttpUtility.HtmlEncode(baseScore));
                writer.Write("</p>\r\n                    </div>\r\n                ");
            }
            writer.Write("\r\n            </div>\r\n        </td>\r\n    </tr>\r\n");
        }

        /// <summary>
        /// Finishes a td tag opened by the caller: it adds a grey background when the component
        /// score text equals the base score, then closes the tag and writes the encoded score.
        /// </summary>
        private static void WriteScore(HtmlTextWriter writer, DataRow scores, string column, string baseScore)
        {
            if (scores[column].ToString() == baseScore)
            {
                writer.Write("style=\"background-color: #eeeeee;\"");
            }
            writer.Write(">");
            writer.Write(HttpUtility.HtmlEncode(scores[column]));
        }

        /// <summary>
        /// DateTime columns are formatted with the current user's date-time format; every other
        /// value is HTML-encoded from its object form.
        /// </summary>
        private static void WriteValue(HtmlTextWriter writer, DataRow row, DataColumn column)
        {
            if (column.DataType == typeof(DateTime))
            {
                writer.Write(((DateTime)row[column.Caption]).ToString(GARTATRO.User.Current().DateFormatTime));
            }
            else
            {
                writer.Write(HttpUtility.HtmlEncode(row[column.Caption]));
            }
        }

        /// <summary>
        /// Case-insensitive check against ScanDateColumns, done by lowercasing the caption first.
        /// </summary>
        private static bool IsScanDateColumn(string caption)
        {
            return ScanDateColumns.Contains(GARTATRO.Strings.LCase(caption));
        }

        /// <summary>
        /// A permission row belongs to a share when Caption, Name and Path match as strings.
        /// Nothing matches while lastCaption lowercases to "notscanned".
        /// </summary>
        private static bool IsPermissionOfShare(DataRow permission, DataRow share, string lastCaption)
        {
            return GARTATRO.Strings.LCase(lastCaption) != "notscanned"
                && permission["Caption"].ToString() == share["Caption"].ToString()
                && permission["Name"].ToString() == share["Name"].ToString()
                && permission["Path"].ToString() == share["Path"].ToString();
        }

        /// <summary>
        /// Accepts a value only when every character is a letter or digit. Null is accepted, and so
        /// is the empty string, since its loop never runs.
        /// </summary>
        private static bool IsProcedureSuffix(string value)
        {
            if (value == null)
            {
                return true;
            }
            foreach (char character in value)
            {
                if (!char.IsLetterOrDigit(character))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a sub-menu query that keeps the current main tab. With maindet=disk and rest
        /// "cfgname=Floppy&amp;amp;subdet=Floppy", the result is
        /// "maindet=disk&amp;amp;cfgname=Floppy&amp;amp;subdet=Floppy".
        /// </summary>
        private string MenuQuery(string rest)
        {
            return "maindet=" + HttpUtility.HtmlEncode(Request["maindet"]) + "&amp;" + rest;
        }

        /// <summary>
        /// Opens the row and inner table that hold a sub-menu; it must be paired with EndMenu.
        /// </summary>
        private void BeginMenu(HtmlTextWriter writer)
        {
            writer.Write("\r\n  <tr>\r\n    <td align=\"left\" valign=\"top\" ><table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n      <tr>\r\n        ");
        }

        /// <summary>
        /// Closes what BeginMenu opened.
        /// </summary>
        private void EndMenu(HtmlTextWriter writer)
        {
            writer.Write("</tr>\r\n    </table></td>\r\n  </tr>\r\n  ");
        }

        /// <summary>
        /// Writes a 16 by 16 icon from the images folder under the path prefix. The icon name is
        /// written as given.
        /// </summary>
        private void WriteIcon(HtmlTextWriter writer, string icon)
        {
            writer.Write("<img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/");
            writer.Write(icon);
            writer.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />");
        }

        /// <summary>
        /// Writes a link back to this page for the same asset. The text and the subclass are
        /// written without encoding, and the class comes from getSubclass for the given name.
        /// </summary>
        private void WriteLink(HtmlTextWriter writer, string query, string subclass, string text)
        {
            writer.Write("<a href=\"hardware.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(Request["assetid"]));
            writer.Write("&amp;");
            // The query is written as is and must already use "&amp;" separators, with any
            // request-derived parts encoded by the caller.
            writer.Write(query);
            writer.Write("\" class=\"");
            writer.Write(GARTATRO.General.getSubclass(subclass));
            writer.Write("\">");
            writer.Write(text);
            writer.Write("</a>");
        }

        /// <summary>
        /// One top-bar cell: icon and link, with the query taken as given.
        /// </summary>
        private void WriteTab(HtmlTextWriter writer, string icon, string query, string subclass, string text)
        {
            writer.Write("<td valign=\"middle\">");
            WriteIcon(writer, icon);
            WriteLink(writer, query, subclass, text);
            writer.Write("</td>\r\n        ");
        }

        /// <summary>
        /// One sub-menu cell whose query is prefixed with the current main tab by MenuQuery.
        /// </summary>
        private void WriteMenuCell(HtmlTextWriter writer, string icon, string rest, string subclass, string text)
        {
            writer.Write("<td>");
            WriteIcon(writer, icon);
            WriteLink(writer, MenuQuery(rest), subclass, text);
            writer.Write("</td>\r\n        ");
        }

        /// <summary>
        /// Like WriteMenuCell, but only the icon sits inside the small span.
        /// </summary>
        private void WriteSmallIconMenuCell(HtmlTextWriter writer, string icon, string rest, string subclass, string text)
        {
            writer.Write("<td><span class=\"small\">");
            WriteIcon(writer, icon);
            writer.Write("</span>");
            WriteLink(writer, MenuQuery(rest), subclass, text);
            writer.Write("</td>\r\n        ");
        }

        /// <summary>
        /// Like WriteMenuCell, but both the icon and the link sit inside the small span.
        /// </summary>
        private void WriteSmallMenuCell(HtmlTextWriter writer, string icon, string rest, string subclass, string text)
        {
            writer.Write("<td><span class=\"small\">");
            WriteIcon(writer, icon);
            WriteLink(writer, MenuQuery(rest), subclass, text);
            writer.Write("</span></td>\r\n        ");
        }
    }
}
