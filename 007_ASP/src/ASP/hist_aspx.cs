/*
 * Renders the change history of one asset as an HTML table inside the "assetdetail" region of
 * asset.master. The first instance loads a string resource and the page's file dependencies into
 * static fields. FrameworkInitialize then attaches those fields to each instance, builds the
 * content templates and turns on request validation. At render time, __RenderContent2 checks the
 * user's permission and fetches history rows for the AssetID request value. It writes an hour
 * header whenever byhour changes, runs a per-category query by trackercode, and formats that
 * query's first row into one table line with help from WriteActionIcon.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Web;

namespace ASP {
    
    
    /// <summary>
    ///hist_aspx 的源代码
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class hist_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the first instance has filled the two static fields below, so later
        /// instances skip that work and reuse the stored values.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// String resource read by the first instance and handed to every instance in
        /// FrameworkInitialize through SetStringResourcePointer.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped list of the five files this page depends on: the page, both master pages and
        /// their code files. It is attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Fills the shared static fields on first construction and sets the virtual path and
        /// script timeout on every instance. The fields must hold values before FrameworkInitialize
        /// reads them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public hist_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/hist.aspx";
            // Only an instance that finds the flag still false reads the resource and builds the
            // dependency list. The flag is set last, after both fields hold their values.
            if ((global::ASP.hist_aspx.__initialized == false)) {
                global::ASP.hist_aspx.__stringResource = this.ReadStringResource();
                // Index 0 is this page, followed by asset.master and its code file, then
                // main.master and its code file.
                dependencies = new string[5];
                dependencies[0] = "~/hist.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                global::ASP.hist_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.hist_aspx.__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30000000 is about 347 days (30000000 /
            // 86400 ≈ 347.2). A render that runs one query per history row is therefore not cut
            // off by the request timeout.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Returns the request's profile cast to DefaultProfile; the cast throws if the context
        /// holds a profile of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false means handlers such as Page_Load are not bound to page events by name.
        /// The page's output comes only from the render delegate registered in
        /// __BuildControlContent2.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Returns this request's HttpApplication typed as global_asax; the cast throws if the
        /// application instance is of another type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Body of the "assethead" content region: a single newline literal, so that region renders
        /// no markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Body of the "assetdetail" region: rather than adding child controls, it registers
        /// __RenderContent2 as the render delegate, so the history table is written while the page
        /// renders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes an img tag showing add.png when the first row's "action" column reads "1", and
        /// delete.png for any other value, including DBNull, whose ToString is empty. Callers must
        /// pass a table with at least one row, and each call site checks Rows.Count first. Looking
        /// up "action" also finds a column named "Action", because DataTable falls back to a
        /// case-insensitive name match.
        /// </summary>
        private void WriteActionIcon(global::System.Web.UI.HtmlTextWriter __w, System.Data.DataTable sw) {
            __w.Write("\r\n      <img src=\"");
            // PathPrefix is written directly before the image path, so the final src is the prefix
            // followed by images/add.png or images/delete.png.
            __w.Write(GARTATRO.General.PathPrefix());
            if (sw.Rows[0]["action"].ToString()=="1") {
                __w.Write("images/add.png\" />\r\n      ");
            } else {
                __w.Write("images/delete.png\" />\r\n      ");
            }
        }
        
        /// <summary>
        /// Builds the whole history table in one pass over the rows from web50comphistory. Every
        /// category except firstseen and unknown items costs one extra database query per row, and
        /// only the first row of each such query is shown.
        /// </summary>
        private void __RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n ");
            // The permission check runs at render time, after "\r\n " has already been written and
            // before any database access.
            GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.AssetPage);
            System.Data.DataTable dt;
            // The AssetID request value is passed as @comp. Each returned row is read below for
            // its byhour, item, trackercode and lastchanged columns.
            dt=GARTATRO.DB.ExecuteObject("web50comphistory",true,GARTATRO.DB.NewDBParameter("@comp", Request["AssetID"]));
            // Holds the detail rows for the current history row; the querying branches replace it
            // with their own result.
            System.Data.DataTable sw=new System.Data.DataTable();
            // Seed value of 50 years before now, so the first row gets an hour header unless its
            // byhour equals this exact instant.
            DateTime lastdate=DateTime.Now.AddYears(-50);
            __w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n  ");
            foreach (DataRow dr in dt.Rows) {
               // A header is written only when byhour differs from the immediately previous row.
               // For byhour values 10:00, 10:00, 11:00, 10:00, headers appear before the first,
               // third and fourth rows. The cast throws if byhour is DBNull.
               if (lastdate!=(DateTime)dr["byhour"]) {
                  __w.Write("\r\n  <tr>\r\n    <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;margin-bottom:2px;\">\r\n      <tr>\r\n        <td><img src=\"");
                  __w.Write(GARTATRO.General.PathPrefix());
                  __w.Write("images/history10.png\" width=\"10\" height=\"10\" vspace=\"2\"  align=\"absbottom\"/> ");
                  // A format failure inside this try, for instance from the user's DateFormat
                  // pattern, is swallowed and leaves any text already written. The closing tags
                  // after it are still emitted.
                  try {
                     __w.Write(((DateTime)dr["byhour"]).ToString(GARTATRO.User.Current().DateFormat));
                     __w.Write(" ");
                     // The hour is printed on a 24-hour clock with an "h" suffix, so a byhour of
                     // 14:00 shows as 14h after the date.
                     __w.Write(((DateTime)dr["byhour"]).ToString("HH"));
                     __w.Write("h");
                  } catch{}
                  __w.Write("</td>\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n  ");
               }
               __w.Write("\r\n  <tr>\r\n    <td>   \r\n      ");
               // Reset removes the table's columns and rows and Clear removes any rows, so sw is
               // empty before this row's branch runs.
               sw.Reset(); sw.Clear();
               // The item text is lower-cased with the invariant culture, so "Software" and
               // "SOFTWARE" both reach the software branch. Any item not listed falls to default.
               switch(dr["item"].ToString().ToLowerInvariant()) {
                  // firstseen rows need no detail query; they show lastchanged formatted with the
                  // user's DateFormatTime pattern.
                  case "firstseen":
                     __w.Write("\r\n      <img src=\"");
                     __w.Write(GARTATRO.General.PathPrefix());
                     __w.Write("images/history.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /> First added computer at ");
                     __w.Write(((DateTime)dr["lastchanged"]).ToString(GARTATRO.User.Current().DateFormatTime));
                     __w.Write("\r\n      ");
                     break;
                  case "software":
                     // Software history is joined to tblSoftwareuni by softid and filtered by this
                     // row's trackercode; only the first result row is displayed.
                     sw= GARTATRO.DB.ExecuteDataset("SELECT tblSoftwareHist.AssetID, tblSoftwareHist.softwareVersion, tblSoftwareHist.Installdate, tblSoftwareHist.Action,tblSoftwareuni.softwarename, tblSoftwareuni.SoftwarePublisher FROM tblSoftwareHist INNER JOIN         tblSoftwareuni ON tblSoftwareHist.softid = tblSoftwareuni.SoftID WHERE(tblSoftwareHist.Trackercode = @trackercode)", true, GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     // In every querying branch, an empty result writes nothing, leaving an empty
                     // table cell for this history row.
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/software.png\" hspace=\"2\"  align=\"absbottom\" title=\"software\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        // Database text is HTML-encoded before output. Version, publisher and
                        // install date are each appended after " - " only when their text is
                        // non-empty.
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["Softwarename"].ToString()));
                        __w.Write("\r\n      ");
                        if (sw.Rows[0]["softwareversion"].ToString()!="") {
                           __w.Write("\r\n      - ");
                           __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["softwareversion"].ToString()));
                           __w.Write("\r\n      ");
                        }
                        if (sw.Rows[0]["softwarepublisher"].ToString()!="") {
                           __w.Write("\r\n      - ");
                           __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["softwarepublisher"].ToString()));
                           __w.Write("\r\n      ");
                        }
                        // DBNull gives an empty string here, so a null install date is skipped.
                        // The try swallows a failed DateTime cast, leaving " - " already written.
                        if (sw.Rows[0]["installdate"].ToString()!="") {
                           try {
                              __w.Write("\r\n      - ");
                              __w.Write(((DateTime)sw.Rows[0]["installdate"]).ToString(GARTATRO.User.Current().DateFormat));
                              __w.Write("\r\n        ");
                           } catch{}
                        }
                     }
                     break;
                  case "usersingroup":
                     sw= GARTATRO.DB.ExecuteDataset("select * from tblusersingrouphist where trackercode=@trackercode", true,  GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/useringroups.png\" hspace=\"2\"  align=\"absbottom\" title=\"users in groups\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["domainname"].ToString()));
                        __w.Write("\\");
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["username"].ToString()));
                        __w.Write(" from group ");
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["groupname"].ToString()));
                        __w.Write("\r\n      ");
                     }
                     break;
                  case "quickfixengineering":
                     sw= GARTATRO.DB.ExecuteDataset("Select tblQuickFixEngineeringhist.AssetID,   tblQuickFixEngineeringuni.Description, tblQuickFixEngineeringuni.HotFixID,   tblQuickFixEngineeringhist.Action From tblQuickFixEngineeringhist Inner Join   tblQuickFixEngineeringuni On tblQuickFixEngineeringhist.QFEID =     tblQuickFixEngineeringuni.QFEID Where tblQuickFixEngineeringhist.Trackercode = @trackercode",true, GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/quickfix.png\" hspace=\"2\"  align=\"absbottom\" title=\"Updates\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["description"].ToString()));
                        __w.Write("\r\n      ");
                        // The hotfix id is written only when InStr returns -1 for it within the
                        // description, so a description that already contains the id is not
                        // followed by it again.
                        if (GARTATRO.Strings.InStr(sw.Rows[0]["description"].ToString(),sw.Rows[0]["hotfixid"].ToString())==-1) {
                           __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["hotfixid"].ToString()));
                           __w.Write("\r\n      ");
                        }
                     }
                     break;
                  case "ieactivex":
                     sw=GARTATRO.DB.ExecuteDataset("select * from tblieactivexhist where trackercode=@trackercode", true,  GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/ieextensions.png\" hspace=\"2\"  align=\"absbottom\" title=\"Active-x controls\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        // ActiveX history rows show only their codebase column.
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["codebase"].ToString()));
                        __w.Write("\r\n      ");
                     }
                     break;
                  case "ieextensions":
                     sw=GARTATRO.DB.ExecuteDataset("select * from tblIEExtensionshist where trackercode=@trackercode", true,  GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/ieextensions.png\" hspace=\"2\"  align=\"absbottom\" title=\"IE Extensions\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        // The control and Buttontext values are separated by one space.
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["control"].ToString()));
                        __w.Write(" ");
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["Buttontext"].ToString()));
                        __w.Write("\r\n      ");
                     }
                     break;
                  case "autorun":
                     // Autorun history is joined to tblAutorunUni on AutorunUNI to get caption and
                     // command for the matching trackercode.
                     sw= GARTATRO.DB.ExecuteDataset("SELECT tblAutorunhist.AssetID, tblAutorunhist.Lastchanged, tblAutorunhist.Action,tblAutorunUni.Caption,tblAutorunUni.Command FROM tblAutorunhist INNER JOIN tblAutorunUni ON tblAutorunhist.AutorunUNI = tblAutorunUni.AutorunUNI WHERE  (tblAutorunhist.Trackercode = @trackercode)", true, GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/autorun.png\" hspace=\"2\"  align=\"absbottom\" title=\"Autorun\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["caption"].ToString()));
                        __w.Write(" ");
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["Command"].ToString()));
                        __w.Write("\r\n      ");
                     }
                     break;
                  case "shares":
                     // Share history is joined to tblSharesUni on ShareUniqueID; name and path are
                     // shown, separated by a space.
                     sw=GARTATRO.DB.ExecuteDataset("SELECT      tblSharesHist.AssetID, tblSharesHist.Lastchanged, tblSharesHist.Action, tblSharesUni.Caption, tblSharesUni.Name,tblSharesUni.Path, tblSharesUni.Type FROM tblSharesHist INNER JOIN tblSharesUni ON tblSharesHist.ShareUniqueID = tblSharesUni.ShareUniqueID WHERE (tblSharesHist.Trackercode = @trackercode)", true, GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/shares.png\" hspace=\"2\"  align=\"absbottom\" title=\"Shares\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["name"].ToString()));
                        __w.Write(" ");
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["path"].ToString()));
                        __w.Write("\r\n      ");
                     }
                     break;
                  case "groups":
                     // The group name is aliased as Username, which is the column name read a few
                     // lines below.
                     sw=GARTATRO.DB.ExecuteDataset("SELECT tblGroupUni.Name AS Username, tblGroupsHist.Lastchanged, tblGroupsHist.Action FROM tblGroupsHist INNER JOIN tblGroupUni ON tblGroupsHist.GroupID = tblGroupUni.GroupID WHERE (tblGroupsHist.Trackercode = @trackercode)", true, GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/groups.png\" hspace=\"2\"  align=\"absbottom\" title=\"Groups\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["Username"].ToString()));
                        __w.Write("\r\n      ");
                     }
                     break;
                  case "monitor":
                     sw=GARTATRO.DB.ExecuteDataset("select * from tblmonitorhist where trackercode=@trackercode", true,  GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/monitor.png\" hspace=\"2\"  align=\"absbottom\" title=\"Monitor\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        // Model is written first, then manufacturer, separated by a space.
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["monitormodel"].ToString()));
                        __w.Write(" ");
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["monitormanufacturer"].ToString()));
                        __w.Write("\r\n      ");
                     }
                     break;
                  case "idecontroller":
                     sw=GARTATRO.DB.ExecuteDataset("select * from tblidecontrollerhist where trackercode=@trackercode", true,  GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/ide.png\" hspace=\"2\"  align=\"absbottom\" title=\"IDE Controller\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["caption"].ToString()));
                        __w.Write("\r\n      ");
                     }
                     break;
                  case "physicalmemory":
                     sw=GARTATRO.DB.ExecuteDataset("select * from tblphysicalmemoryhist where trackercode=@trackercode", true,  GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/memory.png\" hspace=\"2\"  align=\"absbottom\" title=\"Memory\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["DeviceLocator"].ToString()));
                        __w.Write(" ");
                        try {
                           // Capacity must hold a double for this cast. It is divided by 1024
                           // twice and truncated, so 4294967296 gives 4096 followed by " MB". If
                           // the cast fails, the exception is swallowed after DeviceLocator and a
                           // space have already been written.
                           __w.Write(Math.Truncate((double)sw.Rows[0]["Capacity"]/1024/1024));
                           __w.Write(" MB");
                        } catch{}
                     }
                     break;
                  case "physicalmemoryarray":
                     sw=GARTATRO.DB.ExecuteDataset("select * from tblphysicalmemoryarrayhist where trackercode=@trackercode", true,  GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/memory.png\" hspace=\"2\"  align=\"absbottom\" title=\"Memory array\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        __w.Write("\r\n       Devices: ");
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["Memorydevices"].ToString()));
                        __w.Write(" ");
                        try {
                           // DBNull has a single instance, so this reference comparison detects a
                           // null MaxCapacity exactly, and nothing more is written in that case.
                           if (sw.Rows[0]["MaxCapacity"]!= (object)DBNull.Value) {
                              __w.Write("- MaxCapacity: ");
                              // MaxCapacity is cast to decimal, unlike Capacity above; 3221225472
                              // / 1024 / 1024 truncates to 3072.
                              __w.Write(Math.Truncate((decimal)sw.Rows[0]["MaxCapacity"]/1024/1024));
                              __w.Write(" MB");
                           }
                        } catch{}
                     }
                     break;
                  case "iebho":
                     sw=GARTATRO.DB.ExecuteDataset("select * from tblIEbhohist where trackercode=@trackercode", true,  GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        // BHO and IE bar rows both use activex.png and both show the control
                        // column; only the title text differs.
                        __w.Write("images/activex.png\" hspace=\"2\"  align=\"absbottom\" title=\"BHO\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["control"].ToString()));
                        __w.Write("\r\n      ");
                     }
                     break;
                  case "iebars":
                     sw=GARTATRO.DB.ExecuteDataset("select * from tblIEbarshist where trackercode=@trackercode", true,  GARTATRO.DB.NewDBParameter("@trackercode",  dr["trackercode"]));
                     if (sw.Rows.Count > 0) {
                        __w.Write("\r\n      <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/activex.png\" hspace=\"2\"  align=\"absbottom\" title=\"IEBAR\"/>\r\n      ");
                        WriteActionIcon(__w, sw);
                        __w.Write(HttpUtility.HtmlEncode(sw.Rows[0]["control"].ToString()));
                        __w.Write("\r\n      ");
                     }
                     break;
                  default:
                     // Unrecognised items print the literal word ELSE, then the raw item,
                     // trackercode and lastchanged values, each HTML-encoded and separated by
                     // spaces.
                     __w.Write("\r\n      ELSE ");
                     __w.Write(HttpUtility.HtmlEncode(dr["item"]));
                     __w.Write(" ");
                     __w.Write(HttpUtility.HtmlEncode(dr["trackercode"]));
                     __w.Write(" ");
                     __w.Write(HttpUtility.HtmlEncode(dr["lastchanged"]));
                     __w.Write("\r\n      ");
                     break;
               }
               __w.Write("</td>\r\n  </tr>\r\n  ");
               // Updated after the row is written, so the next iteration compares its byhour
               // against this row's.
               lastdate=(DateTime)dr["byhour"];
            }
            // With no history rows, only the opening and closing table tags are written.
            __w.Write("\r\n</table>\r\n");
        }
        
        /// <summary>
        /// Sets the master page and UTF-8 response encoding, turns off view state and event
        /// validation, then registers both content templates by placeholder id. Those ids must
        /// match the placeholders in asset.master.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.hist_aspx __ctrl) {
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // Only whitespace literals are added to the page itself; all visible output comes from
            // the content templates inside the master page.
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Order matters: base initialization, then the shared string resource pointer, then the
        /// control tree, then the dependencies. The static fields filled by the constructor must
        /// already be set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.hist_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.hist_aspx.__fileDependencies);
            // Turns on request validation, so reading Request["AssetID"] during render checks the
            // submitted values.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same fixed number for every instance, identifying this page type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1258448894;
        }
        
        /// <summary>
        /// Hands the request straight to the Page pipeline, which builds the control tree, runs the
        /// page events and renders the output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
