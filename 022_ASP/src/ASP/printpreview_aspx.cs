/*
 * Renders a floor-map print preview of an asset when the type query value is "location". Output
 * includes a head whose title names the asset, a stylesheet and jQuery, and script that places
 * each positioned child asset as an absolutely positioned pin on #map, optionally showing its user
 * and related users. The body shows the asset's own picture, or a default floor map if it has
 * none. The data comes from the PrintPreview base class, whose Page_Load fills childassets and
 * assetdata before rendering. Fixed blocks of markup are written from the class string resource by
 * offset and length, interleaved with dynamic writes, so those offsets must stay in step with the
 * resource. For any other type, only the doctype and the html tags are written.
 */
namespace ASP
{
    using System;
    using System.Data;
    using System.IO;
    using System.Resources;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;
    using System.Runtime.CompilerServices;
    
    
    [CompilerGlobalScopeAttribute()]
    public class printpreview_aspx : global::PrintPreview, System.Web.IHttpHandler {
        private static bool @__initialized;
        private static object @__stringResource;
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public printpreview_aspx() {
            this.AppRelativeVirtualPath = "~/PrintPreview.aspx";
            if ((global::ASP.printpreview_aspx.@__initialized == false)) {
                // Only the first instance reads the string resource. All later instances point at
                // this shared copy.
                global::ASP.printpreview_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/PrintPreview.aspx";
                dependencies[1] = "~/PrintPreview.aspx.cs";
                global::ASP.printpreview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.printpreview_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Builds the title element. Its text comes from __Render__control3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control3));
            return @__ctrl;
        }

        private void @__Render__control3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            @__w.Write("Location - ");
            
            // Reads the first row of assetdata, so the asset lookup must have returned at least
            // one row; an empty table throws here. The asset name is HTML-encoded before being
            // written.
            @__w.Write(HttpUtility.HtmlEncode(assetdata.Rows[0]["AssetName"]));
            
        }

        /// <summary>
        /// Builds the head with the title as its only child. __Render__control2 relies on this when
        /// it renders Controls[0] ahead of its own markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
            return @__ctrl;
        }

        private void @__Render__control2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Controls[0] is the title added in __BuildControl__control2, so the title is written
            // first inside the head.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n            <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            // The web version is appended as a query string to the stylesheet and script URLs, so
            // a changed version makes browsers fetch fresh copies.
            @__w.Write(ResolveUrl("~/css/style.aspx?" + GARTATRO.General.GetWebversion(false)));
            @__w.Write("\" />\r\n            <script src=\"");
            @__w.Write(ResolveUrl("~/js/jquery-1.9.1.min.js?" + GARTATRO.General.GetWebversion(false)));
            // Writes 3483 characters of the resource starting at offset 0. The next resource write
            // starts at 3483 and the last one continues from 4101, so these spans follow one
            // another without gaps.
            this.WriteUTF8ResourceString(@__w, 0, 3483, true);
            // With print=1, the emitted script replaces the whole body with a copy of #map,
            // leaving only the map on the printed page.
            if (Request["print"] != null && Request["print"] == "1")
            {
                @__w.Write("\r\n                        var temp = $('#map').clone();\r\n                        $('body').html(temp);\r\n                    ");
            }
            this.WriteUTF8ResourceString(@__w, 3483, 618, true);
            // Each qualifying child row becomes one pin, appended to #map by the emitted script.
            foreach (DataRow childAsset in childassets.Rows)
            {
                int tmp;
                // A row is drawn only if posX and posY both parse as integers and posX is at least
                // 0. For example, posX "-1" or an empty posY skips the row. The value parsed into
                // tmp is discarded, and posX is parsed again for the comparison.
                if (int.TryParse(childAsset["posX"].ToString(), out tmp) && int.TryParse(childAsset["posY"].ToString(), out tmp) && int.Parse(childAsset["posX"].ToString()) > -1)
                {
                    @__w.Write("\r\n                                var selectedclass = '");
                    // Marks the pin whose AssetID matches the AssetID query value. Any exception
                    // in the comparison is swallowed, leaving the class text empty.
                    try { @__w.Write(childAsset["AssetID"].ToString() == Request["AssetID"] ? "positionedasset" : ""); } catch { }
                    @__w.Write("';\r\n                                selectedclass = '");
                    // Same check against the rid query value, comparing the row's RelationID.
                    try { @__w.Write(childAsset["RelationID"].ToString() == Request["rid"] ? "positionedasset" : ""); } catch { }
                    @__w.Write("';\r\n                                var childhtml = '<div data-left=\"");
                    // posX and posY are each written twice: once as data attributes and once as
                    // inline left and top pixel offsets.
                    @__w.Write(HttpUtility.HtmlEncode(childAsset["posX"]));
                    @__w.Write("\" data-top=\"");
                    @__w.Write(HttpUtility.HtmlEncode(childAsset["posY"]));
                    @__w.Write("\" style=\"position: absolute; left: ");
                    @__w.Write(HttpUtility.HtmlEncode(childAsset["posX"]));
                    @__w.Write("px; top: ");
                    @__w.Write(HttpUtility.HtmlEncode(childAsset["posY"]));
                    // The single quotes close and reopen the JavaScript string literal, so the
                    // script concatenates selectedclass into the class list.
                    @__w.Write("px;\" class=\"ui-draggable ui-widget-content draggable stippel assetpin ' + selectedclass + '\" data-relation=\"");
                    @__w.Write(HttpUtility.HtmlEncode(childAsset["RelationID"]));
                    @__w.Write("\" title=\"");
                    @__w.Write(HttpUtility.HtmlEncode(childAsset["AssetName"]));
                    @__w.Write("\"><img src=\"");
                    // The path prefix is written as returned, while the icon file name is
                    // HTML-encoded.
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/");
                    @__w.Write(HttpUtility.HtmlEncode(childAsset["Icon"]));
                    // The pin links to asset.aspx for this asset, and rel carries the same id.
                    @__w.Write("\" width=\"16\" height=\"16\"/><span><a class=\"popup\" href=\"asset.aspx?AssetID=");
                    @__w.Write(HttpUtility.HtmlEncode(childAsset["AssetID"]));
                    @__w.Write("\" rel=\"");
                    @__w.Write(HttpUtility.HtmlEncode(childAsset["AssetID"]));
                    @__w.Write("\">");
                    @__w.Write(HttpUtility.HtmlEncode(childAsset["AssetName"]));
                    @__w.Write("</a></span>';\r\n                                ");
                    // Unless basic=1 is passed, each pin also lists the asset's logged user and
                    // its related users.
                    if (Request["basic"] == null || Request["basic"] != "1")
                    {
                        // The user line is added only when both the domain and the user name are
                        // non-empty.
                        if (childAsset["userdomain"].ToString() != "" && childAsset["username"].ToString() != "")
                        {
                            @__w.Write("\r\n                                        childhtml += '<br class=\"clear\"/><div class=\"lastlogon\" style=\"margin-top: 2px;\"><img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("thumbnail.aspx?user=");
                            // Characters '#' and ':' are removed from the user name before it goes
                            // into the thumbnail query. The unaltered name is used in rel below.
                            @__w.Write(HttpUtility.HtmlEncode(childAsset["username"].ToString().Replace("#", "").Replace(":", "")));
                            @__w.Write("&domain=");
                            @__w.Write(HttpUtility.HtmlEncode(childAsset["userdomain"]));
                            // rel holds "u||domain||name", with the parts joined by double pipes.
                            @__w.Write("&size=16\" alt=\"\" width=\"16\" height=\"16\" style=\"float: left; border-radius: 2px;\"/>';\r\n                                        childhtml += '<a style=\"float: left;\" href=\"#\" class=\"popup\" rel=\"u||");
                            @__w.Write(HttpUtility.HtmlEncode(childAsset["userdomain"].ToString()));
                            @__w.Write("||");
                            @__w.Write(HttpUtility.HtmlEncode(childAsset["username"].ToString()));
                            @__w.Write("\">");
                            @__w.Write(HttpUtility.HtmlEncode(childAsset["Displayname"]));
                            @__w.Write("</a></div>';\r\n                                    ");
                        }
                        // The relations value of each row is the DataTable that Page_Load stored
                        // for that child.
                        foreach (DataRow relation in ((DataTable)childAsset["relations"]).Rows)
                        {
                            @__w.Write("\r\n                                        childhtml += '<br class=\"clear\"/><div class=\"locrelation\" style=\"margin-top: 2px;\"><img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("thumbnail.aspx?user=");
                            @__w.Write(HttpUtility.HtmlEncode(relation["username"].ToString().Replace("#", "").Replace(":", "")));
                            @__w.Write("&domain=");
                            @__w.Write(HttpUtility.HtmlEncode(relation["userdomain"]));
                            @__w.Write("&size=16\" alt=\"\" width=\"16\" height=\"16\" style=\"float: left; border-radius: 2px;\"/>';\r\n                                        childhtml += '<a style=\"float: left;\" href=\"#\" class=\"popup\" rel=\"u||");
                            @__w.Write(HttpUtility.HtmlEncode(relation["userdomain"].ToString()));
                            @__w.Write("||");
                            @__w.Write(HttpUtility.HtmlEncode(relation["username"].ToString()));
                            @__w.Write("\">");
                            @__w.Write(HttpUtility.HtmlEncode(relation["Displayname"]));
                            @__w.Write("</a></div>';  \r\n                                    ");
                        }
                    }
                    // Closes the pin div and appends the finished markup to #map.
                    @__w.Write("\r\n                                childhtml += '</div>';\r\n                                $('#map').append(childhtml);\r\n                            ");
                }
            }
            // The extra resource block at offset 4101 is written only when relationoffset differs
            // from its default "0;0".
            if (relationoffset != "0;0")
            {
                this.WriteUTF8ResourceString(@__w, 4101, 376, true);
            }
            // Triggering resize at the end lets resize handlers run once all pins have been
            // appended.
            @__w.Write("\r\n                     \r\n                 $(window).trigger('resize');\r\n                });\r\n            </script>\r\n        ");
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.printpreview_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The head becomes the page's first child, which __Render__control1 renders as
            // Controls[0].
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n\r\n    ");
            if (Request["type"] == "location")
            {
                // The head, title and scripts are rendered only for location requests.
                parameterContainer.Controls[0].RenderControl(@__w);
                this.WriteUTF8ResourceString(@__w, 4477, 280, true);
                string assetid = "";
                try { assetid = Request["AssetID"]; } catch (Exception) { }
                // The asset's own picture is used as the map image when one exists. Otherwise the
                // default floor map image is used.
                if (AssetPictureExists(assetid))
                {
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("assetpictures/");
                    @__w.Write(HttpUtility.HtmlEncode(assetid));
                    @__w.Write(".jpg?ddd=");
                    // A random number from 0 to 9999 is appended as a query value so the browser
                    // does not reuse a cached copy of a replaced picture.
                    @__w.Write(HttpUtility.HtmlEncode(new Random().Next(0, 10000)));
                }
                else
                {
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/floormap.png");
                }
                @__w.Write("\r\n                \"/>\r\n                    \r\n            </div>\r\n        </body>\r\n    ");
            }
            @__w.Write("\r\n</html>\r\n");
        }

        /// <summary>
        /// Resolves both the picture folder and the candidate file to full paths. Returns true only
        /// if the file lies under that folder and exists. An id such as "..\x" resolves outside the
        /// folder and gives false. Any exception, such as one caused by characters not allowed in a
        /// path, also gives false.
        /// </summary>
        private bool AssetPictureExists(string assetid) {
            try {
                string folder = Path.GetFullPath(Server.MapPath("~/ ") + "assetpictures/");
                string file = Path.GetFullPath(folder + assetid + ".jpg");
                return file.StartsWith(folder, StringComparison.OrdinalIgnoreCase) && File.Exists(file);
            } catch (Exception) {
                return false;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points this instance at the shared resource before the tree is built, because the
            // render methods read from it by offset.
            this.SetStringResourcePointer(global::ASP.printpreview_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.printpreview_aspx.@__fileDependencies);
            // Request values read during rendering, such as AssetID, print and basic, are subject
            // to request validation from here on.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -495958968;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
