/*
 * Renders one of two small popup forms, or logs out, depending on the action value of a
 * non-postback request. The constructor caches the string resource and dependency list in static
 * fields once. FrameworkInitialize builds two forms sharing the frmConfigPopup class:
 * frmDeleteUser with a confirmation message, and frmUploadImg with a file input and an Upload
 * button. The page's render delegate picks which form, if any, to write. The upload form has its
 * own render delegate that mixes resource markup with its controls, an encoded error message and a
 * loading indicator.
 */
namespace ASP
{
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;


    /// <summary>
    /// ASP.useractions_aspx: Тип Page ASP.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class useractions_aspx : global::UserActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Flips to true after the first instance loads the shared resource and dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public useractions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/UserActions.aspx";
            if ((global::ASP.useractions_aspx.@__initialized == false)) {
                global::ASP.useractions_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/UserActions.aspx";
                dependencies[1] = "~/UserActions.aspx.cs";
                global::ASP.useractions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.useractions_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmDeleteUser() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmDeleteUser = @__ctrl;
            @__ctrl.ID = "frmDeleteUser";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The confirmation text is this form's only child; with no render delegate on the
            // form, it renders as added.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <p>Are you sure you want to delete this user?</p> \r\n    "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.FileUpload @__BuildControlFileText() {
            System.Web.UI.WebControls.FileUpload @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.FileUpload();
            this.FileText = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FileText";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("size", "35");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "FileText");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnOK() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.btnOK = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnOK";
            @__ctrl.Text = "Upload";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmUploadImg() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmUploadImg = @__ctrl;
            @__ctrl.ID = "frmUploadImg";
            @__ctrl.Method = "post";
            @__ctrl.Name = "frmUploadImg";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // The browser only sends the chosen file's contents under multipart/form-data; with
            // the default encoding just the file name would be posted.
            @__ctrl.Enctype = "multipart/form-data";
            System.Web.UI.WebControls.FileUpload FileText1;
            FileText1 = this.@__BuildControlFileText();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(FileText1);
            System.Web.UI.WebControls.Button btnOK1;
            btnOK1 = this.@__BuildControlbtnOK();
            @__parser.AddParsedSubObject(btnOK1);
            // This delegate replaces default child rendering, so FileText and btnOK appear only
            // where __RenderfrmUploadImg places them, as Controls[0] and Controls[1].
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderfrmUploadImg));
            return @__ctrl;
        }
        
        /// <summary>
        /// The Upload button sits in a div hidden with visibility, so it still takes layout space
        /// while not shown. The loading panel starts hidden the same way.
        /// </summary>
        private void @__RenderfrmUploadImg(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The two numbers select a block of markup within the string resource set by
            // SetStringResourcePointer; that block comes before the file input and is closed by
            // the </td> written after it.
            this.WriteUTF8ResourceString(@__w, 56514, 423, true);
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("</td>\r\n           \r\n             </tr>\r\n        </table>\r\n        \r\n      "+
                    "  <span style=\"color: red;\">");
            // Request["error"] is looked up across query string, form, cookies and server
            // variables. When the key is absent, nothing is written between the span tags.
            @__w.Write(this.Server.HtmlEncode(this.Request["error"]));
            @__w.Write("</span>\r\n   \r\n        <div style=\"visibility: hidden\">\r\n            ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n        </div>\r\n\r\n        <div style=\"visibility:hidden; text-align: cent" +
                    "er; vertical-align: central\" id=\"loading\" >\r\n            <img src=\"");
            // The image URL is PathPrefix() followed directly by images/loading.gif, so any
            // separator has to come from the prefix.
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/loading.gif\" />\r\n            <br class=\"clear\"/>\r\n            <span style" +
                    "=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">Processing File ..." +
                    ".</span>\r\n        </div>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.useractions_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm frmDeleteUser1;
            frmDeleteUser1 = this.@__BuildControlfrmDeleteUser();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // frmDeleteUser is added first and frmUploadImg second, which makes them Controls[0]
            // and Controls[1] in __Render__control1.
            @__parser.AddParsedSubObject(frmDeleteUser1);
            System.Web.UI.HtmlControls.HtmlForm frmUploadImg1;
            frmUploadImg1 = this.@__BuildControlfrmUploadImg();
            @__parser.AddParsedSubObject(frmUploadImg1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Only non-postback requests do anything. With ?action=imgupload the deleteuser test fails
        /// and the second passes, so frmUploadImg is rendered. With ?action=logout nothing is
        /// rendered, but the session is abandoned. Any other value, a missing action or a postback
        /// (including the Upload post itself) writes no markup here.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "deleteuser"))) {
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n");
            }
            else {
                if (((this.IsPostBack == false) 
                            && (this.Request["action"] == "imgupload"))) {
                    parameterContainer.Controls[1].RenderControl(@__w);
                    @__w.Write("\r\n    \r\n    ");
                }
                else {
                    if (((this.IsPostBack == false) 
                                && (this.Request["action"] == "logout"))) {
                        // Abandon ends the session once the current request completes; this branch
                        // writes no markup.
                        this.Session.Abandon();
                    }
                }
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.useractions_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.useractions_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Constant value shared by every instance of this page.
            return -833558835;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
