/*
 * Renders a page for one asset that shows Linux hardware details, picked by the "subdet" query
 * value, inside the "assetdetail" region of the asset.master master page. The constructor sets up
 * shared static state once per type. FrameworkInitialize then builds the control tree, which
 * registers __RenderContent2 as the renderer of the detail region. At render time,
 * __RenderContent2 checks Read permission and loads the hardware rows and the asset's dmidecode
 * error flag. It writes a fixed navigation table and then the rows, either as one name/value block
 * per record or as one grid with a row per record.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class hardwarelinux_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Static fields are shared by every instance of the page; __initialized makes the resource
        /// read and the dependency wrapping below run only on the first construction.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public hardwarelinux_aspx() {
            this.AppRelativeVirtualPath = "~/hardwarelinux.aspx";
            if ((__initialized == false)) {
                __stringResource = this.ReadStringResource();
                // The page file and both master pages, each with its code file, are registered as
                // dependencies, so a change to any of the five invalidates this page.
                string[] fileDependencies = new string[5];
                fileDependencies[0] = "~/hardwarelinux.aspx";
                fileDependencies[1] = "~/asset.master";
                fileDependencies[2] = "~/asset.master.cs";
                fileDependencies[3] = "~/main.master";
                fileDependencies[4] = "~/main.master.cs";
                __fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                __initialized = true;
            }
            // ScriptTimeout is measured in seconds and applies to the current request.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Typed view of the request's profile, cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false means handlers such as Page_Load are not wired up automatically by name,
        /// so only explicitly attached handlers run.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Typed accessor that casts the context's application instance to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Hides the base Master property with one typed as asset_master, so callers get its
        /// members without a cast.
        /// </summary>
        public asset_master Master {
            get {
                return ((asset_master)(base.Master));
            }
        }

        /// <summary>
        /// Builder for the "assethead" content region; it adds nothing, so that region stays empty
        /// for this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            // The "assetdetail" container gets no child controls; its whole output comes from
            // __RenderContent2 through this delegate.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        /// <summary>
        /// Writes the detail region: navigation links, then either the hardware records or an
        /// empty-result message, all inside one outer table closed at the end.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            // Called with Permission.Read before any database query in this method runs.
            GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Read);

            // In the grid layout this variable holds a column caption, not SQL; see the header
            // loop.
            string strSql = "";

            // Everything except ASCII letters and digits is stripped before the value becomes part
            // of a procedure name. For example, "Memory devices!" becomes "Memorydevices" and
            // selects "Web50hwlinuxMemorydevices", while a missing subdet gives just
            // "Web50hwlinux".
            string hardwareClass = System.Text.RegularExpressions.Regex.Replace(Request["subdet"] ?? "", "[^A-Za-z0-9]", "");
            // The raw Assetid query value is passed as the @AssetID parameter, not concatenated
            // into the command text.
            System.Data.DataTable dt = GARTATRO.DB.ExecuteObject("Web50hwlinux" + hardwareClass, true, new System.Data.IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@AssetID", Request["Assetid"]) });

            System.Data.DataTable dtc;
            // Reads the asset's dmidecodeerror flag. It is used only later, to choose the message
            // shown when the hardware query returns no rows.
            dtc = GARTATRO.DB.ExecuteDataset("Select dmidecodeerror from tblassetcustom WHERE AssetID=@AssetID", true, new System.Data.IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@AssetID", Request["Assetid"]) });
            // Only the first returned row is read, and its value is unboxed directly to bool.
            bool DmiDecodeError = (bool)dtc.Rows[0]["dmidecodeerror"];

            // Navigation table: each link reloads this page with the same AssetID, a section name
            // in subdet, and long=1 for the per-record layout or long=0 for the grid. The Network
            // and Volumes links carry no long value, so they also get the grid.
            __w.Write("\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        " +
"<tr >\r\n          <td><table border=\"0\" cellpadding=\"2\" cellspacing=\"2\">\r\n     " +
"       <tr>\r\n              <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />" +
"<a href=\"hardwarelinux.aspx?AssetID=");
            // The asset id is URL-encoded so its characters cannot alter the link's query string.
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=System&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("System"));
            __w.Write("\">System</a></span></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/processor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=" +
"\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Processor&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Processor"));
            __w.Write("\">Processor</a></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardw" +
"arelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Video&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Video"));
            __w.Write("\">Video card</a></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a hr" +
"ef=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Diskpartition&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Diskpartition"));
            __w.Write("\">Partitions</a></td>\r\n              <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a h" +
"ref=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Network\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Network"));
            __w.Write("\">Network</a></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a hre" +
"f=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Memorydevices&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Memorydevices"));
            __w.Write("\">Memory devices</a></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/memory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"ha" +
"rdwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Memorycontroller&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Memorycontroller"));
            __w.Write("\">Memory controller</a></td>\r\n              \r\n            \r\n            </tr>\r\n" +
"            <tr>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/bios.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardw" +
"arelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Bios&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Bios"));
            __w.Write("\">Bios</a></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/baseboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=" +
"\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Baseboard&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Baseboard"));
            __w.Write("\">Baseboard</a></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/sound.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hard" +
"warelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Sound&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Sound"));
            __w.Write("\">Sound</a></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hard" +
"warelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Volumes\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Volumes"));
            __w.Write("\">Volumes</a></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/cdrom.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hard" +
"warelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Cdrom&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Cdrom"));
            __w.Write("\">CDrom</a></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a hre" +
"f=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Memorymodules&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Memorymodules"));
            __w.Write("\">Memory modules</a></td>\r\n              <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"" +
"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=pcicards&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("pcicards"));
            __w.Write("\">PCI-cards</a></td>\r\n          \r\n            </tr>\r\n\r\n            <tr>\r\n     " +
"         <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/chassis.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href" +
"=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["Assetid"]));
            __w.Write("&amp;subdet=Enclosure&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Enclosure"));
            __w.Write("\">Enclosure</a></td>\r\n            </tr>\r\n          </table></td>\r\n        </tr>" +
"\r\n\r\n\r\n        ");

            // When rows exist, the "long" query value chooses the layout; otherwise a message is
            // shown instead of data.
            if (dt.Rows.Count > 0) {
                int atCounter = 0;
                int colCounter;

                // Per-record layout: each record gets a heading line, then one line per column
                // with the caption on the left and the value on the right.
                if (Request["long"] == "1") {
                    __w.Write("\r\n        <tr>\r\n          <td><table width=\"100%\" border=\"0\" cellpadding=\"2\" cel" +
"lspacing=\"0\" >\r\n              ");
                    // atCounter numbers the records from 1 for their headings.
                    foreach (System.Data.DataRow dr in dt.Rows) {
                        atCounter += 1;
                        __w.Write("\r\n              <tr>\r\n                <td colspan=\"4\" class=\"mhead lijntje\" s" +
"tyle=\"border-top:1px solid #CCCCCC;\">\r\n                \r\n                &nbsp;<img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/");
                        // The heading uses the unfiltered subdet value, HTML-encoded, both as the
                        // icon file name and as the label.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
                        __w.Write(".png\" align=\"absbottom\" />&nbsp;");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
                        __w.Write(" ");
                        // Records are numbered only when there is more than one: two Bios rows
                        // give headings "Bios 1" and "Bios 2", while a single row gives just
                        // "Bios".
                        if (dt.Rows.Count > 1) {
                            __w.Write(atCounter);
                        }
                        __w.Write("</td>\r\n              </tr>\r\n            <tr>\r\n                ");
                        // colCounter restarts at 1 for each record, so the stripe pattern begins
                        // the same way in every block.
                        colCounter = 1;
                        foreach (System.Data.DataColumn dc in dt.Columns) {
                            // A column whose caption is "notscanned", in any letter case, is never
                            // shown as a line.
                            if (GARTATRO.Strings.LCase(dc.Caption) != "notscanned") {
                                __w.Write("\r\n              </tr>\r\n              ");
                                // Empty values produce no line and do not advance colCounter, so
                                // striping alternates over the lines actually shown.
                                if (dr[dc.Caption].ToString() != "") {
                                    // Captions are compared in lower case. Inside this switch,
                                    // continue applies to the enclosing column loop, so a matching
                                    // column is skipped entirely.
                                    switch (GARTATRO.Strings.LCase(dc.Caption)) {
                                        // Timestamp columns, in any of these six spellings, are
                                        // left out of the detail lines.
                                        case "lastseen":
                                        case "last scanned":
                                        case "last changed":
                                        case "lastchanged":
                                        case "last seen":
                                        case "lastscanned":
                                            continue;
                                        case "smbiosassettag":
                                            // The exact text "No Asset Tag" is treated as no
                                            // value, and the line is skipped.
                                            if (dr[dc.Caption].ToString() == "No Asset Tag") { // empty tag
                                                continue;
                                            }
                                            break;
                                        case "version":
                                            // A version of exactly "N/A" is treated as no value,
                                            // and the line is skipped.
                                            if (dr[dc.Caption].ToString() == "N/A") { // empty tag
                                                continue;
                                            }
                                            break;
                                    }

                                    __w.Write("<tr ");
                                    // Even-numbered lines get class "ne": the first shown line has
                                    // none, the second has it, the third has none, and so on.
                                    if (colCounter % 2 == 0) {
                                        __w.Write("class=\"ne\"");
                                    }
                                    __w.Write(">\r\n              <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" s" +
"tyle=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                <td align=\"right\" valign=" +
"\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
                                    // Both the caption and the value are HTML-encoded before
                                    // output.
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(dc.Caption));
                                    __w.Write(":&nbsp;</b></td>\r\n\t\t\t\t<td valign=\"top\" class=\"stippel\" style=\"white-space: no" +
"wrap\">");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr[dc.Caption]));
                                    __w.Write("</td> <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n            </t" +
"r>");

                                    colCounter += 1;
                                }
                            }
                        }
                    }
                    __w.Write("\r\n          </table></td>\r\n        </tr>\r\n        ");
                } else {
                    // Grid layout: one header row of column captions, then one row per record,
                    // with the same timestamp columns left out of both.
                    __w.Write("\r\n        <tr>\r\n          <td>");

                    colCounter = 1;

                    __w.Write("\r\n              <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"" +
"0\" style=\"border-top:1px solid #CCCCCC;\">\r\n                <tr>\r\n                  <td width=\"1" +
"0\" class=\"tblcell\">&nbsp;</td>\r\n                  \r\n                  ");
                    foreach (System.Data.DataColumn dcol in dt.Columns) {
                        // The caption is stored before the timestamp check, so after this loop the
                        // variable holds the caption of the last column in the table, whether or
                        // not that column was shown.
                        strSql = dcol.Caption;
                        switch (GARTATRO.Strings.LCase(dcol.Caption)) {
                            case "lastseen":
                            case "last scanned":
                            case "last changed":
                            case "lastchanged":
                            case "last seen":
                            case "lastscanned":
                                // Here continue moves to the next column, so a timestamp column
                                // gets no header cell.
                                continue;
                        }
                        __w.Write("\r\n                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: " +
"nowrap\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dcol.Caption));
                        __w.Write("</td>\r\n                  ");
                    }
                    __w.Write("\r\n                  <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                " +
"</tr>\r\n                \r\n                ");
                    // colCounter starts at 1 and counts written record rows, so the first data row
                    // has no "ne" class and the second has it.
                    foreach (System.Data.DataRow dr in dt.Rows) {
                        // The test uses the last column's caption from the header loop, not a
                        // value of the current row. The outcome is therefore the same for every
                        // record: all rows are written, or none are.
                        if (GARTATRO.Strings.LCase(strSql) != "notscanned") {
                            __w.Write("\r\n                <tr ");
                            if (colCounter % 2 == 0) {
                                __w.Write("class=\"ne\"");
                            }
                            __w.Write(">\r\n                  <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n           " +
"       <img src=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
                            __w.Write(".png\" /> ");
                            // counter numbers only the cells that are written in this row, so that
                            // the first visible cell can be styled differently.
                            int counter = 0;
                            __w.Write("                  </td>\r\n                  ");
                            foreach (System.Data.DataColumn dc in dt.Columns) {
                                // The same timestamp columns are skipped here as in the header,
                                // which keeps the data cells aligned with the header captions.
                                switch (GARTATRO.Strings.LCase(dc.Caption)) {
                                    case "lastseen":
                                    case "last scanned":
                                    case "last changed":
                                    case "lastchanged":
                                    case "last seen":
                                    case "lastscanned":
                                        continue;
                                }
                                counter += 1;
                                __w.Write("\r\n                  <td valign=\"top\" ");
                                // The first visible cell gets class "stippel" and the rest get
                                // "lef". For example, with columns LastSeen, Name, Size, the Name
                                // cell is number 1 and gets "stippel", and the Size cell is number
                                // 2 and gets "lef".
                                if (counter != 1) {
                                    __w.Write("class=\"lef\"");
                                } else {
                                    __w.Write("class=\"stippel\"");
                                }
                                __w.Write(" style=\"white-space: nowrap\">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dr[dc.Caption]));
                                __w.Write("</td>\r\n                  ");
                            }
                            __w.Write("<td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n                </tr>\r\n              " +
"  ");
                            colCounter += 1;
                        }
                    }
                    __w.Write("\r\n            </table></td>\r\n        </tr>");
                }
            } else { // no records
                __w.Write("<tr><td><br />\r\n        \r\n        ");

                // The "could not be retrieved" message appears only when the asset's
                // dmidecodeerror flag is true and subdet is neither "Diskpartition" nor "Network".
                // That comparison uses the raw, case-sensitive query value, not the filtered one.
                // In every other empty case, "No information found" is shown.
                if (Request["subdet"] != "Diskpartition" && Request["subdet"] != "Network" && DmiDecodeError != false) {
                    __w.Write("\r\n            &nbsp; &nbsp;<img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("\" width=\"17\" height=\"17\" align=\"absbottom\" /> \r\n            Hardware informa" +
"tion could not be retrieved.<br /><br/>\r\n               <a href=\"javascript:popWin(\'software" +
"usage.aspx\',450,420,\'\');\"><img align=\"absbottom\" src=\"images/info.png\"> &nbsp;<b>Click here for more information</b></a><br>\r\n\r\n            <" +
"br />\r\n\r\n        ");
                } else {
                    __w.Write("\r\n            &nbsp;No information found<br />\r\n            <br />              \r\n          ");
                }

                __w.Write("\r\n\r\n\r\n</td></tr>");
            }
            __w.Write("\r\n      </table>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(hardwarelinux_aspx __ctrl) {
            // The master page, response encoding, and disabled view state and event validation are
            // set before the content templates are added.
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Each template is bound to a content region of the master page by its id; the detail
            // region is filled through __BuildControlContent2.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // A literal line break is the only parsed child added directly to the page.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // HttpRequest.ValidateInput makes validation happen when request collections are read,
            // so the Request lookups done later during rendering are checked.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1239854746;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Delegates directly to the base Page handling, which runs the normal page life cycle
            // for this request.
            base.ProcessRequest(context);
        }
    }
}
