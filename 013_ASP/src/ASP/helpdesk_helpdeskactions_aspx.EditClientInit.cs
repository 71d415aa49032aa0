/*
 * Builds the note history form and writes the ticket user edit popup as raw HTML. The lifecycle
 * overrides then hand control to the base page. FrameworkInitialize builds the control tree
 * between setting the string resource and adding the file dependencies.
 */
namespace ASP {
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        /// <summary>
        /// Shared by every instance of the page and passed to SetStringResourcePointer in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Shared by every instance and handed to AddWrappedFileDependencies once the control tree
        /// is built.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private HtmlForm __BuildControleditnotehistoryfrm() {
            // Stores the form in the editnotehistoryfrm field so the page's code can reach it.
            // multipart/form-data lets the post carry file uploads.
            HtmlForm @__ctrl = new HtmlForm();
            this.editnotehistoryfrm = @__ctrl;
            @__ctrl.ID = "editnotehistoryfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.Attributes.Add("style", "max-width:1165px; min-width:102%;");
            // The form's content is written by __Rendereditnotehistoryfrm instead of by child
            // controls.
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Rendereditnotehistoryfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the "edit user data" popup of the ticket in tid: the details of its user, each
        /// with a lock that keeps the value when the user's domain account holds another one.
        /// </summary>
        private void __Renderfrmedittickclient(HtmlTextWriter __w, Control parameterContainer) {
            // The user is found through the ticket's fromuserid. When tid matches no ticket,
            // nothing is written and the popup stays empty.
            DataTable user = GARTATRO.DB.ExecuteDataset(@"SELECT htblusers.* FROM htblusers INNER JOIN htblticket ON htblticket.fromuserid = htblusers.userid
                WHERE htblticket.ticketid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["tid"]));
            if (user.Rows.Count == 0) {
                return;
            }
            DataRow u = user.Rows[0];
            __w.Write("\r\n<table>\r\n");
            // Each entry holds the input id/name, the label text to translate, the htblusers
            // column for the value and the column for its lock.
            string[][] fields = {
                new[] { "displayname", "Name", "name", "nameLock" }, new[] { "email", "E-mail", "email", "emailLock" },
                new[] { "description", "Description", "description", "descriptionLock" }, new[] { "address", "Address", "address", "addressLock" },
                new[] { "telephone", "Telephone", "telephone", "telephoneLock" }, new[] { "mobile", "Mobile", "mobile", "mobileLock" },
                new[] { "fax", "Fax", "fax", "faxLock" }, new[] { "company", "Company", "company", "companyLock" },
                new[] { "department", "Department", "department", "departmentLock" } };
            foreach (string[] field in fields) {
                __w.Write("    <tr>\r\n        <td><label for=\"" + field[0] + "\">");
                __w.Write(GARTATRO.Tr.Do(field[1]));
                __w.Write(":</label></td>\r\n        <td><input type=\"text\" class=\"stylish\" id=\"" + field[0] + "\" name=\"" + field[0] + "\" value=\"");
                __w.Write(HttpUtility.HtmlAttributeEncode(u[field[2]].ToString()));
                // The checkbox name drops "display" and adds "lock". So "displayname" gives
                // "namelock" and "email" gives "emaillock".
                __w.Write("\" style=\"width: 250px;\" /></td>\r\n        <td><input type=\"checkbox\" name=\"" + field[0].Replace("display", "") + "lock\" title=\"");
                __w.Write(GARTATRO.Tr.Do("Lock"));
                // The box is checked when FixDbNull<bool> returns true for the field's lock
                // column.
                __w.Write("\" " + (GARTATRO.Utils.FixDbNull<bool>(u[field[3]]) ? "checked=\"checked\" " : "") + "/></td>\r\n    </tr>\r\n");
            }
            __w.Write("    <tr>\r\n        <td valign=\"top\"><label for=\"info\">");
            __w.Write(GARTATRO.Tr.Do("Info"));
            __w.Write(":</label></td>\r\n        <td colspan=\"2\"><textarea id=\"info\" name=\"info\" cols=\"40\" rows=\"4\">");
            __w.Write(HttpUtility.HtmlEncode(u["info"]));
            // The hidden fields carry the user id, the ticket id, the current picture file and a
            // delimg flag that starts at 0 back with the post.
            __w.Write("</textarea></td>\r\n    </tr>\r\n</table>\r\n<input type=\"hidden\" name=\"id\" value=\"");
            __w.Write(HttpUtility.HtmlAttributeEncode(u["userid"].ToString()));
            __w.Write("\" />\r\n<input type=\"hidden\" name=\"tid\" value=\"");
            __w.Write(HttpUtility.HtmlAttributeEncode(Request["tid"]));
            __w.Write("\" />\r\n<input type=\"hidden\" name=\"picture\" value=\"");
            __w.Write(HttpUtility.HtmlAttributeEncode(u["img"].ToString()));
            __w.Write("\" />\r\n<input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\" />\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, then the string resource, the control tree and the file
            // dependencies, in that order.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.helpdesk_helpdeskactions_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.helpdesk_helpdeskactions_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1930614728;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Handles the request entirely through the base page's processing.
            base.ProcessRequest(context);
        }
    }
}
