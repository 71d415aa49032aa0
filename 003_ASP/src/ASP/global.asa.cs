/*
 * Renders the master page for the asset detail screens, nested inside ~/main.master and filling
 * that parent's HeadContent and MainContent slots. The constructor registers the assethead and
 * assetdetail placeholders and loads a shared block of stored markup once per application domain.
 * FrameworkInitialize then points the instance at that block and builds the control tree, whose
 * two template builders attach render delegates. At render time __RenderContent1 writes the page
 * scripts, and __RenderContent2 writes the side menu, asset header, tab strip and footer; each
 * renders the content page's placeholder at a fixed point. Both delegates read the same inherited
 * state: DsAsset row 0, location, Editing, Currentpage, the permissions of GARTATRO.User.Current()
 * and request values.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASP {
    using System.Web.Security;
    using GARTATRO;
    
    
    /// <summary>
    /// Master page class for ~/asset.master. DsAsset, location, Editing, Currentpage, the counters
    /// such as DocCount and tickets, and the placeholder fields assethead and assetdetail are not
    /// declared here; they come from the assetmaster base class. Every visible part of the page is
    /// written as text by the two render delegates, so changing the layout means editing those
    /// delegates and the stored markup blocks they copy from.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class asset_master : global::assetmaster {
        
        /// <summary>
        /// Template the content page supplies for the assethead placeholder.
        /// __BuildControlassethead overwrites it from ContentTemplates before use, so a value set
        /// through Template_assethead is kept only when ContentTemplates is null.
        /// </summary>
        private System.Web.UI.ITemplate __Template_assethead;
        
        /// <summary>
        /// Same role as __Template_assethead, for the assetdetail placeholder;
        /// __BuildControlassetdetail fills and reads it in the same way.
        /// </summary>
        private System.Web.UI.ITemplate __Template_assetdetail;
        
        /// <summary>
        /// Static, so one flag serves every instance in the application domain: the first
        /// constructor call reads the string resource and sets the flag, and later instances skip
        /// the read.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Shared handle to the stored UTF-8 markup. It is read once in the constructor and handed
        /// to each instance in FrameworkInitialize. Every WriteUTF8ResourceString call below copies
        /// one slice of it by offset and byte length, so those offsets only make sense against this
        /// resource and must not be changed on their own.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Runs once for each request that uses this master. It sets the virtual path, loads the
        /// shared resource on first use and registers the two placeholder names.
        /// FrameworkInitialize runs later on the same instance and depends on __stringResource
        /// having been set here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_master() {
            // Ties the instance to ~/asset.master, the path against which app-relative URLs inside
            // this master are resolved.
            this.AppRelativeVirtualPath = "~/asset.master";
            // Only the first instance reads the resource; after that the static flag
            // short-circuits this block for every new instance, and all of them share the one
            // stored object.
            if ((global::ASP.asset_master.__initialized == false)) {
                global::ASP.asset_master.__stringResource = this.ReadStringResource();
                global::ASP.asset_master.__initialized = true;
            }
            // Declares which placeholder IDs content pages may target. A content template keyed by
            // a name missing from this list is rejected by the MasterPage base class, so these two
            // names have to match the IDs set in __BuildControlassethead and
            // __BuildControlassetdetail.
            this.ContentPlaceHolders.Add("assethead");
            this.ContentPlaceHolders.Add("assetdetail");
        }

        /// <summary>
        /// Settable template for assethead. The attributes name MasterPage as the container type
        /// and mark the template as single-instance, so controls declared inside the content are
        /// created once per request.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_assethead {
            get {
                return this.__Template_assethead;
            }
            set {
                this.__Template_assethead = value;
            }
        }
        
        /// <summary>
        /// Counterpart of Template_assethead for assetdetail, with the same container type and
        /// single-instance setting.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_assetdetail {
            get {
                return this.__Template_assetdetail;
            }
            set {
                this.__Template_assetdetail = value;
            }
        }
        
        /// <summary>
        /// Creates the assethead placeholder, stores it in the inherited assethead field, and fills
        /// it with the content page's template if there is one. It returns the placeholder either
        /// way, so the head render delegate always has a Controls[0] to render, whether empty or
        /// not.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlassethead() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            // Exposes this placeholder object through the inherited assethead field, so other code
            // in the page can reach the same instance that gets rendered.
            this.assethead = @__ctrl;
            // Makes this master the owning template control of the placeholder, so URLs and
            // resources used inside it resolve relative to asset.master.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "assethead";
            // ContentTemplates is null when no content page supplied templates, and then the field
            // keeps whatever Template_assethead was set to. When the dictionary exists, a missing
            // key looks up as null, so a page that fills only assetdetail leaves assethead empty.
            if ((this.ContentTemplates != null)) {
                this.__Template_assethead = ((System.Web.UI.ITemplate)(this.ContentTemplates["assethead"]));
            }
            // A template is instantiated only when it is not null; otherwise the placeholder
            // renders nothing but still exists as a child.
            if ((this.__Template_assethead != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_assethead);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Body of the HeadContent template registered in __BuildControlTree. It puts the assethead
        /// placeholder into the container as the container's only parsed child, then replaces the
        /// container's normal rendering with __RenderContent1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            @__ctrl1 = this.__BuildControlassethead();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The placeholder becomes Controls[0] of the container, which is the index
            // __RenderContent1 renders at its end.
            __parser.AddParsedSubObject(@__ctrl1);
            // Once a render delegate is set, the container no longer renders its children by
            // itself. __RenderContent1 therefore has to call RenderControl on Controls[0], or the
            // content page's head content would never reach the output.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head section: script and link tags, then one script block whose handlers
        /// depend on the request, the asset and the licence, then the content page's own head
        /// content. The branches run on the server, so the browser receives only the handlers that
        /// apply to this asset and user, already filled with ids and URLs.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The HTML-encoded result of GetWebversion(false) becomes the script URL's query
            // string, so the URL changes whenever that value does and browsers fetch the new file.
            __w.Write("\r\n        <script src=\"js/ConfigTable.js.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n\t    <link href=\"images/");
            // assetimage is written unencoded into an images/ URL. The stored block written next
            // picks up from this point in the markup.
            __w.Write(assetimage);
            // Copies 5668 bytes of stored markup starting at offset 8471 of the shared resource.
            // Every WriteUTF8ResourceString call in this class works the same way: the literal
            // text around it and the stored slice together make up the output, so their order must
            // be kept.
            this.WriteUTF8ResourceString(__w, 8471, 5668, true);
            // Site URLs in this class are prefixed with the value of
            // GARTATRO.General.PathPrefix(), which is fetched again at each use rather than cached
            // in a local.
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("js/JSON2.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script type=\"text/javascript\">\r\n            \r\n            ");
            
      // Runs only when the request has no value named new. Request searches the query string,
      // form, cookies and server variables, so ?new=0 also skips this block, while later checks
      // compare against "1" and let ?new=0 through.
      if (Request["new"] == null){
        
            // Start of the #qrcode click handler. The request's AssetID is HTML-encoded and placed
            // inside a quoted JavaScript string as the single entry of the row array.
            __w.Write("\r\n            $(document).on(\'click\', \'#qrcode\', function (e) {\r\n                e.preventDefault();\r\n                var tmprow = new Array();\r\n                tmprow.push(\'");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
            this.WriteUTF8ResourceString(__w, 14139, 343, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 14482, 355, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
            this.WriteUTF8ResourceString(__w, 14837, 339, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 15176, 453, true);
            
                // Counts assets of type 66 other than the current one. The count decides which
                // add-to-location handler the browser gets, and the query runs on every render of
                // a request without new.
                string assetSql = "SELECT count(AssetID) FROM tblAssets WHERE Assettype=66 AND AssetID <> @thisid";
                // The request's assetid value is passed as the @thisid parameter instead of being
                // joined into the SQL text. Request lookups ignore case, so this reads the same
                // value as Request["AssetID"] elsewhere.
                IDbDataParameter[] selectParams = new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@thisid", Request["assetid"]) };

                // The scalar result is turned into text and parsed, so the query has to return a
                // non-null numeric value. A count of 0 makes the handler redirect to
                // Map.aspx?new=1&aid=<asset id>, which starts a new type-66 asset; any other count
                // makes it open the addtolocation dialog instead.
                if (int.Parse(GARTATRO.DB.ExecuteScalar(assetSql, selectParams).ToString())==0){
            
            __w.Write("\r\n                window.location = \'");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("Map.aspx?new=1&aid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
            __w.Write("\';\r\n                ");
 } else

        {
        
            // With other type-66 assets present, StandardDialog opens AssetActions.aspx with
            // action=addtolocation for this asset. The stored block after the id completes the
            // call, and the callback text written after it sends the browser to location.aspx for
            // the same asset.
            __w.Write("\r\n                StandardDialog(\'");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
            this.WriteUTF8ResourceString(__w, 15629, 286, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("location.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
            __w.Write("\';\r\n                    }  \r\n                });\r\n                ");
}
            // Starts the remove-from-location handler. Its request URL uses action=removelocation
            // with the asset id joined on as a JavaScript expression, and the callback written
            // below runs when that request completes.
            this.WriteUTF8ResourceString(__w, 15915, 315, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=removelocation&assetid=\' + ");
            __w.Write(DsAsset.Rows[0]["Assetid"]);
            __w.Write(",\'\', function() {\r\n                            ");
            
                            // Currentpage holds the current page's type name, such as
                            // asp.location_aspx. On the location page the callback first assigns
                            // window.location to asset.aspx for the same AssetID; on every page it
                            // also runs the in-place menu update that follows.
                            if (Currentpage == "asp.location_aspx") {
                            
            __w.Write("\r\n                                window.location = \'");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("asset.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
            __w.Write("\';\r\n                            ");
 }
            
            // Shows the grandparent row of #addtolocation, which in the popup table is the
            // hasnolocation row that was hidden while a location existed. It then rewrites
            // #assetlocation as an Undefined link to the assets-without-location report, followed
            // by a new add link carrying the asset id and its 16 px icon name.
            __w.Write("\r\n                            $(\'#addtolocation\').parent().parent().show();\r\n                            $(\'#assetlocation\').html(\'<a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\">Undefined</a>&nbsp;<a id=\"addtolocation\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
            __w.Write("&icon=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetTypeIcon16"]));
            __w.Write("\"><img class=\"addlocation\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 16230, 347, true);
}
            
            // Forces a white page background from script on every request, whatever the asset or
            // mode.
            __w.Write("\r\n\r\n            $(\'html\').css({\'background-color\':\'white\'});\r\n\r\n            ");
            
      // The resize handler is written only outside editing. It keeps #assetMenuLeft as tall as the
      // window minus a fixed offset: 54 px normally, 44 px for type 66. For example, a 900 px
      // window gives 846 px, or 856 px for a type-66 asset.
      if (!Editing){
      
            if (DsAsset.Rows[0]["assettype"].ToString() != "66"){
            
            __w.Write("\r\n            $(window).resize(function() {\r\n                $(\'#assetMenuLeft\').css(\'height\', $(window).height() - 54 + \'px\');\r\n            });\r\n            ");
 } else {
            
            __w.Write("\r\n\r\n            $(window).resize(function() {\r\n                $(\'#assetMenuLeft\').css(\'height\', $(window).height() - 44 + \'px\');\r\n            });\r\n            ");
} 
       }
            
            // Stored script written on every request, between the layout handler and the
            // asset-specific handlers.
            this.WriteUTF8ResourceString(__w, 16577, 3609, true);


      // The execute-now handler embeds the asset id, so it is written only when DsAsset has a row.
      // In the browser, clicks on elements that carry disabledBtn do nothing.
      if (DsAsset.Rows.Count!=0){

            
            __w.Write("\r\n\r\n            $(document).on(\'click\', \'.executeNow\', function(event) {\r\n                event.preventDefault();\r\n                if(!$(this).is(\".disabledBtn\")) {\r\n                    ");
            
                        // Core edition, or an Expired or Grace licence status, gets the stored
                        // block instead of the deployment dialog. The current user is fetched
                        // three times for this one test.
                        if (GARTATRO.User.Current().License.Edition == GARTATRO.LicenseType.Core || GARTATRO.User.Current().License.Status == GARTATRO.LicenseStatus.Expired || GARTATRO.User.Current().License.Status == GARTATRO.LicenseStatus.Grace) {
                    
            WriteUTF8ResourceString(__w, 20186, 304, true);
            
                    } else {
                    
            __w.Write("\r\n                    if (\"");
            // The share check runs now on the server and its result is printed inside a string
            // literal. The script lowercases that text and compares it with "true": True or true
            // opens the addConfig schedule dialog for this asset, and anything else shows a
            // warning that links to packageshares.aspx.
            __w.Write(GARTATRO.CF.DeploymentActions.IsShareFilledIn());
            __w.Write("\".toLowerCase() == \"true\") {\r\n                        StandardDialog(\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=addConfig&source=asset&AssetID=");
            __w.Write(DsAsset.Rows[0]["Assetid"]);
            this.WriteUTF8ResourceString(__w, 20490, 932, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("deployment/packageshares.aspx\'>here</a> to enter the details.\", \"Warning\", \"warning\");\r\n                    }\r\n                    ");
 } 
            
            __w.Write("\r\n                }\r\n            });\r\n\r\n            ");
}
            
            // Rescan click handler. Its body is chosen here on the server from the licence state,
            // not in the browser.
            __w.Write("\r\n\r\n\r\n            \r\n            $(document).on(\'click\',\'.rescan\',function(event){\r\n                event.preventDefault();\r\n                ");
            
                        // When AboveAssetLimit(licensedAssets) is true, every rescan click shows a
                        // maximum-asset-count message linking to configuration/Default.aspx. When
                        // it is false, the handler returns whatever askrescan returns for the
                        // clicked element.
                        if (GARTATRO.User.Current().License.AboveAssetLimit(licensedAssets)) {
                        
            WriteUTF8ResourceString(__w, 21422, 298, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("configuration/Default.aspx\'> here </a></div>\" , \'Maximum asset count\', \'\');    \r\n                ");
} else {
            
            __w.Write("\r\n                    return askrescan($(this));\r\n                ");

                        }
                    
            // Stored script written on every request, followed by the end of a handler that calls
            // action=removeDisconnected for the request's AssetID and reloads the page when the
            // call completes.
            this.WriteUTF8ResourceString(__w, 21720, 1515, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=removeDisconnected&assetid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
            __w.Write("\", function() {\r\n                            location.reload();\r\n                        });\r\n                    }\r\n                });\r\n            });      \r\n            \r\n            ");
            
                // The print-location handler reads DsAsset row 0, so it is written only when that
                // row exists.
                if(DsAsset.Rows.Count>0){
            
            __w.Write("\r\n                $(document).on(\'click\', \'.printlocation\', function(e)\r\n                {\r\n                    e.preventDefault();\r\n                    ");
            
                        // A type-66 asset outside the location page names the popup window after
                        // its own AssetName. Otherwise the first row of location supplies the
                        // name. The name is escaped for a JavaScript string, its spaces become
                        // &nbsp;, and the result is HTML-encoded.
                        if(DsAsset.Rows[0]["assettype"].ToString() == "66" && Currentpage != "asp.location_aspx"){
                    
            __w.Write("\r\n                        window.open($(this).attr(\'href\'), \'Location&nbsp;-&nbsp;");
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(DsAsset.Rows[0]["AssetName"].ToString()).Replace(" ", "&nbsp;")));
            __w.Write("\', \"toolbar=yes, scrollbars=yes, resizable=yes,height=768,width=1024\");    \r\n                    ");
} else if(location.Rows.Count>0){
            
            // Location-based window name. When neither case applies, the handler only cancels the
            // default click and opens no window.
            __w.Write("\r\n                        window.open($(this).attr(\'href\'), \'Location&nbsp;-&nbsp;");
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(location.Rows[0]["AssetName"].ToString()).Replace(" ", "&nbsp;")));
            __w.Write("\', \"toolbar=yes, scrollbars=yes, resizable=yes,height=768,width=1024\");\r\n                    ");
}
            
            __w.Write("\r\n                });\r\n            ");

                }
            
            // Last stored block of the head, then the content page's assethead content, so
            // page-specific head markup always follows this master's scripts.
            this.WriteUTF8ResourceString(__w, 23235, 699, true);
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    ");
        }
        
        /// <summary>
        /// Same steps as __BuildControlassethead, for the assetdetail placeholder and the
        /// assetdetail field. The result becomes Controls[0] of the MainContent container, and
        /// __RenderContent2 renders it between the tab strip and the footer.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlassetdetail() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.assetdetail = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "assetdetail";
            // Whenever ContentTemplates exists, this replaces any template set through
            // Template_assetdetail. A missing key leaves the field null and the placeholder empty.
            if ((this.ContentTemplates != null)) {
                this.__Template_assetdetail = ((System.Web.UI.ITemplate)(this.ContentTemplates["assetdetail"]));
            }
            if ((this.__Template_assetdetail != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_assetdetail);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Body of the MainContent template. It adds the assetdetail placeholder as the only parsed
        /// child and hands rendering to __RenderContent2, which has to render Controls[0] itself.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            @__ctrl1 = this.__BuildControlassetdetail();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(@__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main layout as one table: a fixed left menu cell, then a content cell holding
        /// the asset header, the tab strip, the content page's detail and the footer, followed by
        /// status scripts. Editing, Currentpage, the asset type code in DsAsset row 0 and the
        /// user's permissions decide which rows and links appear.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n          <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n          <tr>\r\n            ");
            
      // The menu cell is 175 px wide when viewing and 100 px when editing. The content cell's left
      // margin is chosen by the same flag, so both widths have to change together.
      if (!Editing){
 
            __w.Write("\r\n                <td id=\"assetMenuLeft\" width=\"175\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"border-right:1px solid #b6b6b6; height: 100%; width: 175px; position: fixed; z-index: 55; overflow-y: auto; overflow-x: hidden;\"> \r\n            ");
 } else { 
            
            __w.Write("\r\n                <td id=\"assetMenuLeft\" width=\"100\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"border-right:1px solid #b6b6b6; position: fixed; height: 100%; z-index: 55;\">\r\n            ");
} 
            
            __w.Write("\r\n                <table  border=\"0\" cellspacing=\"0\" cellpadding=\"1\" ");
       // The inner menu table repeats the width choice: 100 px when editing, 175 px plus a bottom
       // margin otherwise.
       if (Editing){ 
            __w.Write(" width=\"100\"");
}else{
            __w.Write("width=\"175\" style=\"margin-bottom: 10px;\"");
 }
            this.WriteUTF8ResourceString(__w, 23934, 292, true);
       // Viewing mode: the menu lists create, edit, scan, wake, warranty, QR and ticket links. The
       // editing branch further down shows only Save asset and Go back.
       if (!Editing){
             // WebAdministration users get New asset and New Location links. When an asset row
             // exists, they also get Edit location for type 66 or Edit asset for any other type.
             if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WebAdministration)){
            
            __w.Write("\r\n                                    <tr>\r\n                                        <td width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/addtab.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                        <td align=\"left\" class=\"stippel\"><a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("editasset.aspx?new=1\" class=\"clicklink\">New asset</a></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td width=\"16\" align=\"left\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/addloc.png\" width=\"16\" height=\"16\" alt=\"\" hspace=\"1\"/></td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("Map.aspx?new=1\">New Location</a></td>\r\n                                    </tr>\r\n                                ");
            // Only when DsAsset has a row. Type 66 gets the stored block followed by the raw asset
            // id and the Edit location text; every other type gets editasset.aspx?assetid=<id>.
            if (DsAsset.Rows.Count != 0){ 
                if (DsAsset.Rows[0]["assettype"].ToString() == "66"){
                 
            this.WriteUTF8ResourceString(__w, 24226, 312, true);
            __w.Write(DsAsset.Rows[0]["Assetid"]);
            __w.Write("\">Edit location</a></td>\r\n                                    </tr>\r\n                                    ");
 } else{ 
                
            this.WriteUTF8ResourceString(__w, 24538, 302, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("editasset.aspx?assetid=");
            __w.Write(DsAsset.Rows[0]["Assetid"]);
            __w.Write("\" class=\"clicklink\">Edit asset</a></td>\r\n                                        </tr>\r\n                                    ");
}
            }} 
            // Rescan needs the RescanSingleComputers permission, an asset row and a non-empty
            // scanserver. Types other than -1 and 66 also need an IP address. Type -1 falls to the
            // else branch and gets its link without that check, and type 66 gets none. For
            // example, type -1 with no IP shows Rescan Asset, but type 5 with no IP does not.
            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RescanSingleComputers) && DsAsset.Rows.Count != 0  && DsAsset.Rows[0]["scanserver"].ToString() != ""){
                if (DsAsset.Rows[0]["assettype"].ToString() != "-1" && DsAsset.Rows[0]["assettype"].ToString() != "66"){
                    if (DsAsset.Rows[0]["ipaddress"].ToString()!=""){
            this.WriteUTF8ResourceString(__w, 24840, 370, true);
            // The asset id is HTML-encoded and the scan server URL-encoded, so a server name with
            // spaces stays one query value. The link opens in the frame named frm.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
            __w.Write("&amp;scanserver=");
            __w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()));
            __w.Write("\" target=\"frm\">Rescan Asset</a></td>\r\n                                        </tr>\r\n                                    ");
}} else 
            if (DsAsset.Rows[0]["assettype"].ToString() != "66"){
            // Rescan link for type -1, built like the one above but from its own stored block.
            this.WriteUTF8ResourceString(__w, 25210, 345, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
            __w.Write("&amp;scanserver=");
            __w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()));
            __w.Write("\" target=\"frm\">Rescan Asset</a></td>\r\n                                        </tr>\r\n                                ");
 }}
 // Wake on Lan appears for every type except 66 when the user holds WakeOnLAN. A click first asks
 // askwol, whose return value decides whether rescan.aspx?type=5 is followed with the asset id and
 // the encoded scan server.
 if (DsAsset.Rows[0]["assettype"].ToString() != "66"  && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WakeOnLAN)){
            
            __w.Write("\r\n                            <tr>\r\n                                <td width=\"16\" align=\"left\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/action.png\" width=\"16\" height=\"16\" /></td>\r\n                                <td width=\"100%\" class=\"stippel\"><a id=\"wolcode\" class=\"clicklink\" href=\"rescan.aspx?type=5&amp;scantarget=");
            __w.Write(DsAsset.Rows[0]["Assetid"]);
            __w.Write("&amp;scanserver=");
            __w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()));
            __w.Write("\" onclick=\"return askwol(this);\">Wake on Lan</a></td>\r\n                            </tr>\r\n                            ");
}
            // Refresh Warranty needs a serial number, the RescanSingleComputers permission and a
            // manufacturer that ValidManufacturer accepts. The asset id is URL-encoded into the
            // rescanwarranty action link.
            if (DsAsset.Rows[0]["Serialnumber"].ToString() != "" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RescanSingleComputers) && GARTATRO.General.ValidManufacturer(DsAsset.Rows[0]["Manufacturer"].ToString())){
            
            __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/warranty.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"rescanwarranty\" class=\"clicklink\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=rescanwarranty&id=");
            __w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["AssetID"].ToString()));
            __w.Write("\">Refresh Warranty</a></td>\r\n                                </tr>\r\n                            ");
            }
            // Non-66 assets get two QR code links: #qrcode, whose click the head script takes
            // over, and #qrcodepdf, which points at action=qrcodes.
            if (DsAsset.Rows[0]["assettype"].ToString() != "66"){
            
            __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/qrcode.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"qrcode\" class=\"clicklink qrprevent\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=qrcodesingle\">QR Code (JPG)</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/qrcode.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"qrcodepdf\" class=\"clicklink qrprevent\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=qrcodes\">QR Code (PDF)</a></td>\r\n                                </tr>\r\n                            ");
            // Create new ticket is shown only when createticket is true. It opens
            // helpdesk/NewTicket.aspx with tid=-10 and this asset's id.
            if (createticket){
            
            __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/startnew16.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a class=\"clicklink\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/NewTicket.aspx?tid=-10&aid=");
            __w.Write(DsAsset.Rows[0]["AssetID"]);
            __w.Write("\">Create new ticket</a></td>\r\n                                </tr>\r\n                            ");
}}
            // The deployment row needs type -1, an OSCode outside the five listed values and the
            // CreateDeployments permission. The (int) cast means the assettype column must hold an
            // Int32 for this test to run.
            if ((int)DsAsset.Rows[0]["assettype"] == -1 && DsAsset.Rows[0]["OSCode"].ToString() != "0" && DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381" && DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381S" && DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195" && DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195S" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.CreateDeployments)){
            
            __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 25555, 262, true);
            }
            // Type-6 assets get one more menu row, taken from a stored block.
            if ((int)DsAsset.Rows[0]["assettype"] == 6){
            
            __w.Write("\r\n                                  \r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 25817, 308, true);
}} else{
            
            // Editing mode: Save asset is a bare # link with id asaveasset, so whatever saving
            // happens is triggered by script bound to that id.
            __w.Write("\r\n                            <tr>\r\n                                <td width=\"16\" align=\"center\" valign=\"middle\">\r\n                                    <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/save.png\" width=\"16\" height=\"16\" hspace=\"1\" /></td>\r\n                                <td align=\"left\" class=\"stippel\"><a href=\"#\" id=\"asaveasset\">Save asset</a></td>\r\n                            </tr>\r\n                            ");
            
                // Go back is offered to WebAdministration users unless new is exactly "1"; a
                // missing new value counts as not new. The link returns to asset.aspx for DsAsset
                // row 0's id.
                if (Request["new"] != "1" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WebAdministration)) {
                
            __w.Write("  \r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 26125, 349, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/return.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a id=\"goback\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("asset.aspx?AssetID=");
            __w.Write(DsAsset.Rows[0]["Assetid"]);
            __w.Write("\">Go back</a></td>\r\n                                </tr>  \r\n                            ");
 } }
            
            // Closes the menu table and its cell in both viewing and editing modes.
            __w.Write("\r\n                </table></td>\r\n                  </tr>\r\n                ");
            
    // On the location page, the menu adds full and basic print links for location row 0. For
    // WebAdministration users it also adds a remove link carrying that row's AssetID and
    // RelationID. On this page location is expected to hold at least one row.
    if(Currentpage == "asp.location_aspx"){
    
            this.WriteUTF8ResourceString(__w, 26474, 635, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("PrintPreview.aspx?assetid=");
            __w.Write(location.Rows[0]["AssetID"]);
            this.WriteUTF8ResourceString(__w, 27109, 390, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("PrintPreview.aspx?assetid=");
            __w.Write(location.Rows[0]["AssetID"]);
            __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\r\n                                </tr>\r\n                                ");
            if(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WebAdministration)){
            
            __w.Write("\r\n                                    <tr>\r\n                                        <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/delete16.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /></td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" id=\"removelocation\" title=\"remove from location\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("asset.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["AssetID"]));
            __w.Write("&rid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["RelationID"]));
            this.WriteUTF8ResourceString(__w, 27499, 260, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 27759, 471, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 28230, 482, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 28712, 565, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 29277, 483, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 29760, 344, true);
}            
            // Stored block written for every visitor of the location page, after the optional
            // admin rows.
            __w.Write("\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\">\r\n                                        <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 30104, 1175, true);
}
            
        // On the asset page itself, a type-66 asset viewed by a BasicActions user outside editing
        // gets the same print links, built from its own asset id rather than from location.
        if(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.BasicActions) && !Editing && DsAsset.Rows[0]["assettype"].ToString() == "66" && Currentpage == "asp.asset_aspx") {
      
            this.WriteUTF8ResourceString(__w, 31279, 619, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("PrintPreview.aspx?assetid=");
            __w.Write(DsAsset.Rows[0]["Assetid"]);
            this.WriteUTF8ResourceString(__w, 31898, 390, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("PrintPreview.aspx?assetid=");
            __w.Write(DsAsset.Rows[0]["Assetid"]);
            __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 32288, 1174, true);
}


            // Viewing mode only. Two action lists follow: basic actions from DsBasic and advanced
            // actions from DsAdvanced, each behind its own permission.
            if(!Editing){


             // Basic actions are listed for BasicActions users on every asset type except 66. The
             // stored block opens the list's table.
             if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.BasicActions) && (DsAsset.Rows[0]["assettype"].ToString() != "66" && DsAsset.Rows.Count != 0)  ){
            

            this.WriteUTF8ResourceString(__w, 33462, 387, true);

                // One menu row per DsBasic row: its icon from the actions folder, then a link
                // whose behaviour depends on ishyperlink.
                foreach(DataRow r in DsBasic.Rows){
            
            __w.Write("\r\n                                        <tr>\r\n                                        <td align=\"center\" valign=\"top\"><img src=\"actions/");
            __w.Write(this.Server.HtmlEncode(r["icon"].ToString()));
            __w.Write("\" hspace=\"1\" alt=\"\" width=\"16\" height=\"16\"/></td>\r\n                                        <td width=\"100%\" align=\"left\" class=\"stippel\" style=\"white-space: normal;\"><a class=\"clicklink");
                // Hyperlink actions get the extra class bactionlink. ishyperlink is read through
                // FixDbNull<bool>, both here and in the href test below.
                if (GARTATRO.Utils.FixDbNull<bool>(r["ishyperlink"])){
             
            __w.Write(" bactionlink");
 }
            
            __w.Write("\" style=\"white-space: normal;word-break: break-word;\" href=\"\r\n                                            ");
                // Non-hyperlink actions run in the page. The href is a javascript: call to runApp
                // with 1, the action id, the asset id, two empty strings and the quoted
                // confirmation flag.
                if (!GARTATRO.Utils.FixDbNull<bool>(r["ishyperlink"])){
                  
            __w.Write("\r\n                                                javascript:runApp(1, ");
            __w.Write(System.Web.HttpUtility.HtmlEncode( r["ActionID"]));
            __w.Write(", ");
            __w.Write(System.Web.HttpUtility.HtmlEncode( DsAsset.Rows[0]["assetid"]));
            __w.Write(", \'\', \'\', ");
            // The flag's text goes through LCase and is wrapped in single quotes, so runApp
            // receives it as a string literal. HtmlEncode keeps the attribute well formed, and the
            // browser decodes the attribute before it runs the javascript: URL.
            __w.Write(System.Web.HttpUtility.HtmlEncode("\'" + GARTATRO.Strings.LCase(r["confirmation"].ToString()) + "\'"));
            __w.Write(");\"\r\n                                            ");
} else {
         
            // Hyperlink actions take their URL from Getaction. It receives the action text and the
            // asset's name, domain, user, user domain, serial, IP address, FQDN, scan server, MAC,
            // DNS name and type, plus Actionpath, the asset id and true. The result is trimmed and
            // HTML-encoded for the href attribute.
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.Getaction(r["action"].ToString(), DsAsset.Rows[0]["assetname"].ToString(),
                                                    DsAsset.Rows[0]["domain"].ToString(), DsAsset.Rows[0]["username"].ToString(),
                                                    DsAsset.Rows[0]["userdomain"].ToString(), DsAsset.Rows[0]["serialnumber"].ToString(),
                                                    DsAsset.Rows[0]["ip address"].ToString(), DsAsset.Rows[0]["fqdn"].ToString(),
                                                    DsAsset.Rows[0]["scanserver"].ToString(), DsAsset.Rows[0]["mac"].ToString(),
                                                    DsAsset.Rows[0]["dnsname"].ToString(), DsAsset.Rows[0]["assettype"].ToString(),
                                                    Actionpath, DsAsset.Rows[0]["assetid"].ToString(), true).Trim()));
            __w.Write("\" ");
 // Hyperlinks whose confirmation flag is set carry data-confirm="1". Every hyperlink action opens
 // in a new window through target="_blank".
 if (GARTATRO.Utils.FixDbNull<bool>(r["confirmation"])){ 
            __w.Write("data-confirm=\"1\"");
}
            __w.Write(" target=\"_blank\"\r\n                                            ");
} // end else
            
            __w.Write("\r\n                                            > ");
            // The action's Description is HTML-encoded as the visible link text.
            __w.Write(System.Web.HttpUtility.HtmlEncode(r["Description"].ToString()));
            __w.Write("</a>&nbsp; </td>\r\n                                        </tr>\r\n                                    ");
}
            
            __w.Write("\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
} 
            // Advanced actions mirror the basic list for AdvancedActions users on every type
            // except 66, using DsAdvanced and its own stored opening block.
            if(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AdvancedActions) && DsAsset.Rows[0]["assettype"].ToString() != "66" && DsAsset.Rows.Count != 0 ){
            

            this.WriteUTF8ResourceString(__w, 33849, 402, true);


                Tel = 0;
                // Each DsAdvanced row is rendered like a basic action, except that the icon file
                // name is URL-encoded rather than HTML-encoded.
                foreach(DataRow r in DsAdvanced.Rows){
            
            __w.Write("\r\n                                        <tr>\r\n                                        <td align=\"center\" valign=\"top\"><img src=\"actions/");
            __w.Write(System.Web.HttpUtility.UrlEncode(r["icon"].ToString()));
            __w.Write("\" hspace=\"1\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                                        <td width=\"100%\" align=\"left\" class=\"stippel\" style=\"white-space: normal;\"><a class=\"clicklink");
                if (GARTATRO.Utils.FixDbNull<bool>(r["ishyperlink"])){
             
            __w.Write(" bactionlink");
 }
            
            __w.Write("\" style=\"white-space: normal;word-break: break-word;\" href=\"\r\n                                        ");
                if (!GARTATRO.Utils.FixDbNull<bool>(r["ishyperlink"])){
                 
            __w.Write("\r\n                                                javascript:runApp(1, ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(r["ActionID"]));
            __w.Write(", ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["assetid"]));
            __w.Write(", \'\', \'\',");
            __w.Write(System.Web.HttpUtility.HtmlEncode("\'" + GARTATRO.Strings.LCase(r["confirmation"].ToString()) + "\'"));
            __w.Write(");\"\r\n                                            ");
} else {

            // Same Getaction call, trimming and encoding as in the basic list.
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.Getaction(r["action"].ToString(), DsAsset.Rows[0]["assetname"].ToString(),
                                                    DsAsset.Rows[0]["domain"].ToString(), DsAsset.Rows[0]["username"].ToString(),
                                                    DsAsset.Rows[0]["userdomain"].ToString(), DsAsset.Rows[0]["serialnumber"].ToString(),
                                                    DsAsset.Rows[0]["ip address"].ToString(), DsAsset.Rows[0]["fqdn"].ToString(),
                                                    DsAsset.Rows[0]["scanserver"].ToString(), DsAsset.Rows[0]["mac"].ToString(),
                                                    DsAsset.Rows[0]["dnsname"].ToString(), DsAsset.Rows[0]["assettype"].ToString(),
                                                    Actionpath, DsAsset.Rows[0]["assetid"].ToString(), true).Trim()));
            __w.Write("\" ");
 if (GARTATRO.Utils.FixDbNull<bool>(r["confirmation"])){ 
            __w.Write("data-confirm=\"1\"");
}
            __w.Write(" target=\"_blank\"\r\n                                            ");
} // end else
            
            __w.Write("\r\n                                            > ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(r["Description"].ToString()));
            __w.Write("</a>&nbsp; </td>\r\n                                        </tr>\r\n                                        </tr>\r\n                                    ");
}
            
            __w.Write("\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
} 
            } // End Not Editing.
            
            __w.Write("\r\n                </table>\r\n                ");
            // Browser types containing the text Firefox get an invisible zero-size embed element.
            // Other browsers receive nothing at this point.
            if(this.Request.Browser.Type.Contains("Firefox")){
            
            __w.Write("\r\n                    <embed type=\"application/ralvorix-shellexec-plugin\" pluginspage=\"http://www.vendor.example/firefox/npshellexecplugin.xpi\" width=\"0\" height=\"0\" style=\"visibility: hidden;\" />\r\n                ");
}
            
            // The content cell starts to the right of the fixed menu. Its left margin is 100 px
            // next to the 100 px editing menu, or 176 px next to the 175 px viewing menu, which
            // adds 1 px for the menu's right border.
            __w.Write("\r\n                \r\n            </td>\r\n            <td id=\"assetcontent\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"float: left; width: 100%; ");
            if (Editing){
             
            __w.Write("margin-left: 100px;");
 }else{ 
           
            __w.Write("margin-left: 176px;");
 }
            
            __w.Write("\">\r\n                 ");
          // The header box and tab strip read DsAsset row 0, so both sit under this row check.
          if (DsAsset.Rows.Count != 0){ 
      
                  // The asset header box is skipped for new assets (new=1). Any other value, or
                  // none, shows it.
                  if (Request["new"] != "1"){ 
            this.WriteUTF8ResourceString(__w, 34251, 265, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/");
            // Picks the 48 px icon. For type -1: state other than "1" gives computerbiggr;
            // otherwise a known OS gives computerbig and an empty OS gives computerbignok. Other
            // types use their AssettypeIcon48 file. For example, type -1 with state "1" and an
            // empty OS shows computerbignok.png.
            if(Convert.ToInt32(DsAsset.Rows[0]["assettype"])==-1){if (DsAsset.Rows[0]["state"].ToString() != "1"){
            __w.Write("computerbiggr.png");
}else if((DsAsset.Rows[0]["OS"].ToString()) != ""){
            __w.Write("computerbig.png");
}else{
            __w.Write("computerbignok.png");}}else{
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssettypeIcon48"].ToString()));
            __w.Write("\r\n                                                                                     ");
}
            __w.Write("\" alt=\"\" hspace=\"14\" ");
            // The vertical spacing differs by one pixel: 3 for types other than -1, 2 for type -1.
            if(Convert.ToInt32(DsAsset.Rows[0]["assettype"])!=-1){
            __w.Write("vspace=\"3\"");
}else{
            __w.Write("vspace=\"2\"\r\n                                                                                                                    ");
}
            this.WriteUTF8ResourceString(__w, 34516, 289, true);
            // The title uses the FQDN when present. InStr finds the first dot; the part Left takes
            // is shown normally and the part Mid takes is shown in small grey font. If InStr
            // returns -1, the whole FQDN is shown; with no FQDN, the asset name is shown.
            if(DsAsset.Rows[0]["fqdn"].ToString()!=""){
                                 int idx = GARTATRO.Strings.InStr(DsAsset.Rows[0]["fqdn"].ToString(),".");
                                 if(idx!=-1){
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.Left(DsAsset.Rows[0]["fqdn"].ToString(), idx)));
            __w.Write("<font color=\"#999999\" size=\"1\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.Mid(DsAsset.Rows[0]["fqdn"].ToString(),idx)));
            __w.Write("</font>\r\n                                   ");
} else {
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["fqdn"].ToString()));
            __w.Write("\r\n                                   ");
}} else {
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetname"].ToString()));
            __w.Write("\r\n                                   ");
      } 
            __w.Write("</span>");
      // Type -1 with a known OS appends the OS name after six Replace calls strip (R), (TM), the
      // two trademark symbols and the vendor name in two capitalisations, followed by Trim.
      if (DsAsset.Rows[0]["Assettype"].ToString() == "-1" && DsAsset.Rows[0]["OS"].ToString() != ""){
            
            __w.Write("\r\n                                    - ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.Trim(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(DsAsset.Rows[0]["OS"].ToString(), "(R)", ""), "(TM)", ""),"®",""),"™",""),"microsoft",""),"Microsoft",""))));
            __w.Write("\r\n                                ");
                                // Only the first three characters of systemtype are checked. If
                                // they lowercase to "x64", "(64 bit)" is added, so "X64-based PC"
                                // qualifies and "x86-based PC" does not.
                                if(GARTATRO.Strings.LCase(GARTATRO.Strings.Left(DsAsset.Rows[0]["systemtype"].ToString(),3))=="x64"){
            __w.Write("\r\n                                (64 bit)\r\n                                ");
}
                    // A service pack of "0" or empty is hidden; any other value prints as SP
                    // followed by that value.
                    if (DsAsset.Rows[0]["SP"].ToString() != "0" && DsAsset.Rows[0]["SP"].ToString() != "") {
            __w.Write("SP");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["SP"].ToString()));
            __w.Write("\r\n                                ");
} }
              // Any state other than "1" appends the state name in red.
              if (DsAsset.Rows[0]["state"].ToString() != "1") { 
            __w.Write(" - <font color=\"#FF0000\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Statename"].ToString()));
            __w.Write("</font>\r\n                                ");
} 
            __w.Write("\r\n                                </td>\r\n                              </tr>\r\n                           ");
      // Assets other than type 66 get a second header line with network details and scan exclusion
      // notices.
      if (DsAsset.Rows[0]["Assettype"].ToString() != "66"){
                                            
            __w.Write(" \r\n                            <tr>\r\n                              <td valign=\"middle\" >\r\n                              ");
            // The #pingimg image is rendered only when an IP exists. The ping request at the end
            // of this method checks the same condition, so the image and its updater appear
            // together.
            if (!string.IsNullOrEmpty(DsAsset.Rows[0]["IP Address"].ToString())) { 
            __w.Write("\r\n                                    <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/neutral.png\" alt=\"\" width=\"10\" height=\"10\" id=\"pingimg\" title=\"Ping status\"/> \r\n                                ");
}if(DsAsset.Rows[0]["Assettype"].ToString() != "-1"){
            // Types other than -1 show the IP, then the MAC when known. Type -1 shows the IP, the
            // Domain and, if present, the Description, each separated by " - ".
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["IP Address"].ToString()));
if(DsAsset.Rows[0]["mac"].ToString()!=""){
            __w.Write(" - ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["mac"]));
}}else{
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["IP Address"].ToString()));
            __w.Write(" - ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Domain"].ToString()));
            __w.Write("\r\n                                    ");
                                            if (DsAsset.Rows[0]["Description"].ToString() != ""){
            __w.Write(" - ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Description"].ToString()));
            } }
                                        
                                            // Only the first matching exclusion is reported: a
                                            // DsDoNotScan row comes before a domain exclusion,
                                            // which comes before a type exclusion, which comes
                                            // before IP ranges. IncludedType counts matching IP
                                            // ranges.
                                            int IncludedType = 0;
                                            if (DsDoNotScan.Rows.Count > 0)
            {
            __w.Write("\r\n                                    &nbsp;<span class=\"rred\">This computer is excluded from scanning!</span>\r\n                                ");
} else if (DsDomainExclude.Rows.Count > 0){
            __w.Write("\r\n                                    &nbsp;<span class=\"rred\">This asset\'s domain is excluded from scanning!</span>\r\n                                ");
} else if (DsTypeExclude.Rows.Count > 0){
            __w.Write("\r\n                                    &nbsp;<span class=\"rred\">This asset\'s type is excluded from scanning!</span>\r\n                                ");
} else 
            if (dsIPExclude.Rows.Count > 0){
                                            // Each row in dsIPExclude is parsed as an interval and
                                            // tested against the end address of the asset's own
                                            // IP, which is also parsed as an interval (inside the
                                            // loop, so once per range row).
                                            foreach (DataRow dr in dsIPExclude.Rows)
                                            {
                                                //checking if excluded
                                                GARTATRO.IPInterval Interval1 = GARTATRO.IPInterval.Parse(DsAsset.Rows[0]["IP Address"].ToString());
                                                GARTATRO.IPInterval Interval2 = GARTATRO.IPInterval.Parse(dr["IPAddress"].ToString());

                                                // Both parse results are checked for null before In
                                                // is called, so an unparsable asset IP or range row
                                                // is skipped instead of counted.
                                                if (Interval2 != null && Interval1 != null && Interval2.In(Interval1.EndIP))
                                                {
                                                    IncludedType += 1;
                                                }
                                            }
                                            // One notice however many ranges match. For example,
                                            // two overlapping ranges make IncludedType 2 but still
                                            // print a single line.
                                            if (IncludedType > 0)
                                            {
            __w.Write("&nbsp;<span class=\"rred\">This IP address is excluded from scanning!</span> ");
                                            }
                                        }
                                        
                                          
            __w.Write("\r\n                                </td>\r\n                              </tr>\r\n                            ");
} 
            // The vendor logo file name comes from the vendorlogo column and is HTML-encoded into
            // the vendors/ folder URL.
            __w.Write("\r\n                        </table>\r\n                        </td>\r\n                        <td align=\"right\"><img src=\"vendors/");
            __w.Write(this.Server.HtmlEncode(DsAsset.Rows[0]["vendorlogo"].ToString()));
            __w.Write("\" alt=\"\"  hspace=\"4\" border=\"0\" align=\"middle\" /></td>\r\n                    </tr>\r\n              </table>\r\n            </div>\r\n            ");
            } 
            
            // Tab strip, shown only when viewing. A tab gets class seltext when Currentpage names
            // its page type, which marks the current tab.
            if(!Editing){
            this.WriteUTF8ResourceString(__w, 34805, 468, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/");
            __w.Write(this.Server.UrlEncode(DsAsset.Rows[0]["AssettypeIcon16"].ToString()));
            // Summary links back to asset.aspx with the URL-encoded AssetID from the request.
            __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/> \r\n                                        <a href=\"asset.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
            if (Currentpage == "asp.asset_aspx"){
            __w.Write("class=\"seltext\"");
            }
            __w.Write(">\r\n                                            Summary\r\n                                        </a>&nbsp; \r\n                                    </td>\r\n                                    ");
            // Assets that are not type -1 with an OS get SSH-based tabs when sshserver and memory
            // are filled. Every type except 13 gets hardwarelinux and softlinux here; type 13 gets
            // hardwaremac and softmac in the block after this one.
            if(!(DsAsset.Rows[0]["assettype"].ToString() == "-1" && (DsAsset.Rows[0]["OS"].ToString()) != "")){
                                        if (DsAsset.Rows[0]["sshserver"].ToString() != "" && DsAsset.Rows[0]["assettype"].ToString() != "13" && DsAsset.Rows[0]["memory"].ToString() != ""){
                                        
            __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            // Every hardwarelinux link passes the request's AssetID. Request["AssetID"] and
            // Request["assetid"] are looked up without regard to case and return the same value.
            __w.Write("images/config.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("&amp;subdet=System&amp;long=1\" ");
            if (Currentpage == "asp.hardwarelinux_aspx"){
            __w.Write("class=\"seltext\"");
            }
            this.WriteUTF8ResourceString(__w, 35273, 418, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=System&amp;long=1\" class=\"");
            // Each sub-link's class comes from getSubclass with the section name, called once per
            // link while rendering.
            __w.Write(GARTATRO.General.getSubclass("System"));
            __w.Write("\">System</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/processor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Processor&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Processor"));
            __w.Write("\">Processor</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Video&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Video"));
            __w.Write("\">Video card</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Diskpartition&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Diskpartition"));
            // Stored block between the partition row and the network row of the hardwarelinux
            // submenu.
            this.WriteUTF8ResourceString(__w, 35691, 261, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Network\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Network"));
            __w.Write("\">Network</a></td>\r\n                                                    </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Memorydevices&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Memorydevices"));
            __w.Write("\">Memory devices</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/memory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Memorycontroller&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Memorycontroller"));
            __w.Write("\">Memory controller</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/bios.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Bios&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Bios"));
            __w.Write("\">Bios</a></td>\r\n                                                    </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/baseboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Baseboard&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Baseboard"));
            __w.Write("\">Baseboard</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/sound.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Sound&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Sound"));
            __w.Write("\">Sound</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Volumes\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Volumes"));
            __w.Write("\">Volumes</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/cdrom.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Cdrom&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Cdrom"));
            __w.Write("\">CDrom</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Memorymodules&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Memorymodules"));
            __w.Write("\">Memory modules</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=pcicards&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("pcicards"));
            __w.Write("\">PCI-cards</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/chassis.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwarelinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Enclosure&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Enclosure"));
            // Stored block that closes the hardwarelinux submenu before the Software tab.
            this.WriteUTF8ResourceString(__w, 35952, 297, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The softlinux tab uses the URL-encoded request AssetID, and is marked selected on
            // the softlinux page.
            __w.Write("images/software.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"softlinux.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
            if (Currentpage == "asp.softlinux_aspx"){
            __w.Write("class=\"seltext\"");
            }
            __w.Write(">\r\n                                                Software\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
}
            }
            // SSH assets of type 13 with memory data get the hardwaremac tab and its submenu, then
            // the softmac tab.
            if(DsAsset.Rows[0]["sshserver"].ToString()!="" && DsAsset.Rows[0]["assettype"].ToString()=="13" && DsAsset.Rows[0]["memory"].ToString()!=""){
            
            __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/config.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("&amp;subdet=System&amp;long=1\" ");
            if (Currentpage == "asp.hardwaremac_aspx"){
            __w.Write("class=\"seltext\"");
            }
            // Stored block between the hardwaremac tab link and its submenu rows.
            this.WriteUTF8ResourceString(__w, 36249, 414, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=System&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("System"));
            __w.Write("\">System hardware</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Display&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Display"));
            __w.Write("\">Display</a></td>\r\n                                                    </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Diskpartition&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Diskpartition"));
            __w.Write("\">Partitions</a></td>\r\n                                                    </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/firewire.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Firewire&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Firewire"));
            __w.Write("\">Firewire</a></td>\r\n                                                    </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Network\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Network"));
            __w.Write("\">Network</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/macos.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=MacOS&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("MacOS"));
            __w.Write("\">Operating system</a></td>\r\n                                                    </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/cdrom.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Cdrom&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Cdrom"));
            __w.Write("\">CDrom</a></td>\r\n                                                    </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Memorydevices&amp;long=0\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Memorydevices"));
            __w.Write("\">Memory</a></td>\r\n                                                    </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/modem.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=Modem&amp;long=1\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Modem"));
            __w.Write("\">Modem</a></td>\r\n                                                    </tr>\r\n                                                <tr>\r\n                                                    <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;subdet=NetworkVolumes\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("NetworkVolumes"));
            // Stored block that closes the hardwaremac submenu before the softmac tab.
            this.WriteUTF8ResourceString(__w, 36663, 303, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/software.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"softmac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
            if (Currentpage == "asp.softmac_aspx"){
            __w.Write("class=\"seltext\"");
            }
            __w.Write(">\r\n                                            Software\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
}
            // Type -1 assets with a known OS get the hardware.aspx tabs. Each tab opens a submenu
            // of sections selected by the maindet, cfgname and subdet query values, plus a Title
            // shown by that page.
            if(DsAsset.Rows[0]["assettype"].ToString()=="-1" && DsAsset.Rows[0]["OS"].ToString()!=""){
            
            __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/config.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Windows : Operating system\" ");
            if (Currentpage == "asp.hardware_aspx"){
            __w.Write("class=\"seltext\"");
            }
            // Stored block between the first Windows-titled tab link and its submenu rows.
            this.WriteUTF8ResourceString(__w, 36966, 414, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/os.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Windows : Operating system\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("windows"));
            __w.Write("\">Windows</a></td>\r\n                                                <td style=\"position: relative;\">\r\n                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 37380, 275, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/os.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Configuration : Operating system\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("OS"));
            __w.Write("\">OS </a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/processes.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=process&amp;subdet=processes&amp;Title=Windows : Processes\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("processes"));
            __w.Write("\">Processes</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/quickfix.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=quickfix&amp;subdet=quickfix&amp;Title=Windows : Quick fix\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("quickfix"));
            __w.Write("\">Quickfix</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/autorun.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=autorun&amp;subdet=autorun&amp;Title=Windows : Autorun\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("autorun"));
            __w.Write("\">Autorun</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/pagefile.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=pagefile&amp;subdet=pagefile&amp;long=1&amp;Title=Windows : Page file\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("pagefile"));
            __w.Write("\">Page file</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/recovery.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=OSRecovery&amp;subdet=Recovery&amp;long=1&amp;Title=Configuration : Recovery\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Recovery"));
            __w.Write("\">Recovery</a></td>\r\n                                                        </tr>\r\n                                                        ");
            // Performance Information is listed only when IsVistaOrLater is true. The same flag
            // controls USB Devices in the hardware submenu and Features in the software submenu.
            if (IsVistaOrLater){ 
            __w.Write("\r\n                                                            <tr>\r\n                                                                <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/Performanceinfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                                <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=WINSAT&amp;subdet=Performanceinfo&amp;long=1&amp;Title=Configuration : Performance Information\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Performanceinfo"));
            __w.Write("\">Performance Information</a></td>\r\n                                                            </tr>\r\n                                                        ");
 } 
            __w.Write("\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/environment.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=environment&amp;subdet=environment&amp;Title=Configuration : Environment\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("environment"));
            __w.Write("\">Environment</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/componentcategory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=COMAPPLICATION&amp;subdet=Com&amp;title=Installation : COM\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Com"));
            __w.Write("\">COM</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/system.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=COMPSYSTEM &amp;subdet=System&amp;long=1&amp;Title=Configuration : System\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("System"));
            __w.Write("\">System</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/services.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=services&amp;subdet=services&amp;Title=Windows : Services\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("services"));
            __w.Write("\">Services</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/shares.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=shares&amp;subdet=shares&amp;Title=Windows : Shares\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("shares"));
            __w.Write("\">Shares</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/codecs.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=codec&amp;subdet=codecs&amp;title=Installation : Codecs\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("codecs"));
            __w.Write("\">Codecs</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/boot.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=BOOTCONFIG&amp;subdet=Boot&amp;long=1&amp;Title=Configuration : Boot\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Boot"));
            __w.Write("\">Boot</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/shares.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=mappeddrives&amp;subdet=mappeddrives&amp;Title=Windows : User mapped drives\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("mappeddrives"));
            __w.Write("\">Mapped drives</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/encryptablevolumes.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=ENCRYPTABLEVOLUME&amp;subdet=encryptablevolumes&amp;Title=Windows : Encryptable volumes\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("encryptablevolumes"));
            __w.Write("\">Encryptable volumes</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/componentcategory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=COMPONENTCAT\t&amp;subdet=componentcategory&amp;title=Installation : Component category\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("componentcategory"));
            __w.Write("\">Components</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/componentcategory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=windows&amp;cfgname=DCOMAPP&amp;subdet=dcom&amp;title=Installation : DCOM\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("dcom"));
            // Stored block that ends the Windows-titled submenu and opens the Hardware tab.
            this.WriteUTF8ResourceString(__w, 37655, 431, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("hardware"));
            __w.Write("\">Hardware</a></td>\r\n                                                    <td style=\"position: relative;\">\r\n                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            // Stored block between the Hardware tab link and its System product row.
            this.WriteUTF8ResourceString(__w, 38086, 275, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("SystemProduct"));
            __w.Write("\">System product</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/processor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Processor&amp;subdet=Processor&amp;long=1&amp;title=Hardware : Processor\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Processor"));
            __w.Write("\">Processor</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/baseboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Baseboard&amp;subdet=Baseboard&amp;long=1&amp;title=Hardware : Baseboard\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Baseboard"));
            __w.Write("\">Baseboard</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/scsi.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Scsi&amp;subdet=Scsi&amp;long=1&amp;title=Hardware : SCSI\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Scsi"));
            __w.Write("\">Scsi</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/pcmcia.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Pcmcia&amp;subdet=Pcmcia&amp;long=1&amp;title=Hardware : PCMCIA\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Pcmcia"));
            __w.Write("\">Pcmcia</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/PortableBattery.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=PortableBattery&amp;subdet=PortableBattery&amp;long=1&amp;title=Hardware : Portable battery\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("PortableBattery"));
            __w.Write("\">Port. battery</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/serialport.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Serialport&amp;subdet=Serialport&amp;long=1&amp;title=Hardware : Serial port\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Serialport"));
            __w.Write("\">Serial port</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/bios.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Bios&amp;subdet=Bios&amp;long=1&amp;title=Hardware : Bios\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Bios"));
            __w.Write("\">Bios</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/memory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Memory&amp;subdet=Memory&amp;long=1&amp;title=Hardware : Memory\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Memory"));
            __w.Write("\">Memory</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/chassis.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=SYSTEMENCLOSURE&amp;subdet=Chassis&amp;long=1&amp;title=Hardware : System chassis\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Chassis"));
            __w.Write("\">System chassis</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/onboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=ONBOARDDEVICE&amp;subdet=Onboard&amp;long=1&amp;title=Hardware : Onboard\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Onboard"));
            __w.Write("\">Onboard</a><span class=\"small\"></span></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/sound.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Sound&amp;subdet=Sound&amp;long=1&amp;title=Hardware : Sound\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Sound"));
            __w.Write("\">Sound</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/usb.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=USBCONTROLLER&amp;subdet=Usb&amp;long=1&amp;title=Hardware : USB\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Usb"));
            __w.Write("\">Usb</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/infrared.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Infrared&amp;subdet=Infrared&amp;long=1&amp;title=Hardware : Infrared\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Infrared"));
            __w.Write("\">Infrared</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/battery.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Battery&amp;subdet=Battery&amp;long=1&amp;title=Hardware : Battery\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Battery"));
            __w.Write("\">Battery</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/parallelport.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Parallelport&amp;subdet=Parallelport&amp;long=1&amp;title=Hardware : Parallel port\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Parallelport"));
            __w.Write("\">Par. port</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/bus.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Bus&amp;subdet=Bus&amp;title=Hardware : Bus\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Bus"));
            __w.Write("\">Bus</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=MemoryArray&amp;subdet=MemoryArray&amp;long=1&amp;title=Hardware : MemoryArray\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("MemoryArray"));
            __w.Write("\">Mem. Array</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tpm.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=TPM&amp;subdet=tpm&amp;Title=Windows : Trusted platform modules\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("tpm"));
            // Stored block between the TPM row and the Port connector row.
            this.WriteUTF8ResourceString(__w, 38361, 256, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/portconnector.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=Portconnector&amp;subdet=Portconnector&amp;title=Hardware : Port connector\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Portconnector"));
            // Stored block after the Port connector row, before the optional USB Devices row.
            this.WriteUTF8ResourceString(__w, 38617, 273, true);
            // USB Devices, gated by IsVistaOrLater like Performance Information.
            if (IsVistaOrLater){ 
            __w.Write("\r\n<tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/usb.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=USBDevices&amp;subdet=USBDevices&amp;Title=Hardware : USB Devices\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("USBDevices"));
            __w.Write("\">USB Devices</a></td>\r\n                                                        </tr>\r\n           \r\n       \r\n");
}
            // Stored block that closes the Hardware submenu and opens the Devices tab, whose main
            // link goes to the pointing device section.
            this.WriteUTF8ResourceString(__w, 38890, 333, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/devices.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=devices&amp;cfgname=Pointing&amp;subdet=Pointing&amp;long=1&amp;Title=Devices : Mouse\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("devices"));
            __w.Write("\">Devices</a></td>\r\n                                                <td style=\"position: relative;\">\r\n                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 39223, 275, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/pointing.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=devices&amp;cfgname=pointing&amp;subdet=Pointing&amp;long=1&amp;title=Hardware : Pointing device\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Pointing"));
            __w.Write("\">Mouse</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/keyboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=devices&amp;cfgname=Keyboard&amp;subdet=Keyboard&amp;long=1&amp;title=Hardware : Keyboard\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Keyboard"));
            __w.Write("\">Keyboard</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/printers.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=devices&amp;cfgname=Printers&amp;subdet=Printers&amp;title=Hardware : Printer\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Printers"));
            __w.Write("\">Printer</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tape.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=devices&amp;cfgname=Tape&amp;subdet=Tape&amp;long=1&amp;title=Hardware : Tape\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Tape"));
            __w.Write("\">Tape</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/modem.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=devices&amp;cfgname=potsmodem&amp;subdet=Modem&amp;long=1&amp;title=Hardware : Modem\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Modem"));
            // Stored block that closes the Devices submenu and opens the Scanned info tab for
            // scanned files and registry keys.
            this.WriteUTF8ResourceString(__w, 39498, 412, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/extra.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=scanned&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("scanned"));
            __w.Write("\">Scanned info</a></td>\r\n                                                <td style=\"position: relative;\">\r\n                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 39910, 275, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/file.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=fileinfo&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("File"));
            __w.Write("\">File info</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/registry.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=fileinfo&amp;cfgname=Registry&amp;subdet=Registry&amp;long=1&amp;Title=Extra : Scanned registry keys\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Registry"));
            // Stored block that closes the scanned info submenu and opens the Display tab.
            this.WriteUTF8ResourceString(__w, 40185, 420, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/display.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=display&amp;cfgname=Desktopmonitor&amp;subdet=Desktopmonitor&amp;long=1&amp;title=Monitor\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("display"));
            __w.Write("\">Display</a></td>\r\n                                                <td style=\"position: relative;\">\r\n                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 40605, 275, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/desktopmonitor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Desktopmonitor&amp;long=1&amp;Title=Configuration : Desktop monitor\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Desktopmonitor"));
            __w.Write("\">Monitor</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/display.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=display&amp;cfgname=DISPLAYCONF&amp;subdet=Display&amp;long=1&amp;Title=Configuration : Display\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Display"));
            __w.Write("\">Display</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=display&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;title=Hardware : Video\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Video"));
            __w.Write("\">Video card</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/displaycontroller.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=display&amp;cfgname=DISPLAYCONTRCONF&amp;subdet=Displaycontroller&amp;long=1&amp;Title=Configuration : Display controller\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Displaycontroller"));
            __w.Write("\">Display controller</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/desktop.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=display&amp;cfgname=Desktop&amp;subdet=Desktop&amp;long=1&amp;Title=Configuration : Desktop\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Desktop"));
            // Stored block that closes the Display submenu and opens the Network tab.
            this.WriteUTF8ResourceString(__w, 40880, 414, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=network&amp;cfgname=Network&amp;subdet=Network&amp;Title=Network\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("network"));
            __w.Write("\">Network</a></td>\r\n                                                <td style=\"position: relative;\">\r\n                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 41294, 295, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=network&amp;cfgname=Network&amp;subdet=Network&amp;title=Hardware : Network\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Network"));
            __w.Write("\">Network</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=network&amp;cfgname=networkclient&amp;subdet=networkclient&amp;Title=Windows : Network client\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("networkclient"));
            // Stored block that closes the Network submenu and opens the Disk tab.
            this.WriteUTF8ResourceString(__w, 41589, 421, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=disk&amp;cfgname=HARDDISK&amp;subdet=Drives&amp;Title=Configuration : Harddisk\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("disk"));
            __w.Write("\">Disk</a></td>\r\n                                                <td style=\"position: relative;\">\r\n                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 42010, 275, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=disk&amp;cfgname=harddisk&amp;subdet=Drives&amp;Title=Windows : Harddisk\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Drives"));
            __w.Write("\">Harddisk</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=disk&amp;cfgname=Diskpartition&amp;subdet=Diskpartition&amp;long=1&amp;Title=Configuration : Disk partition\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Diskpartition"));
            __w.Write("\">Partitions</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/ide.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=disk&amp;cfgname=IDECONTROLLER&amp;subdet=IDE&amp;long=1&amp;title=Hardware : IDE\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("IDE"));
            __w.Write("\">IDE</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=disk&amp;cfgname=Floppy&amp;subdet=Floppy&amp;long=1&amp;title=Hardware : Diskdrive\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Floppy"));
            __w.Write("\">Diskdrive</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/cdrom.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=disk&amp;cfgname=Cdrom&amp;subdet=Cdrom&amp;long=1&amp;title=Hardware : CDrom\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("Cdrom"));
            // Stored block that closes the Disk submenu and opens the User info tab.
            this.WriteUTF8ResourceString(__w, 42285, 413, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/users.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=userinfo&amp;subdet=logoninfo&amp;Title=User info : Last logon\" ");
            // Every tab here links to hardware.aspx, so Currentpage is the same for all of them.
            // User info is instead marked selected when the request's maindet is userinfo.
            if (Request["maindet"] != null && Request["maindet"] == "userinfo"){
            __w.Write("class=\"seltext\"");
            }
            __w.Write(">User info</a></td>\r\n                                                <td style=\"position: relative;\">\r\n                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 42698, 275, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/logoninfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=userinfo&amp;subdet=logoninfo&amp;Title=User info : Last logon\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("logoninfo"));
            __w.Write("\">Last logon</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/user.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=userinfo&amp;cfgname=users&amp;subdet=users&amp;Title=User info : Defined users\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("users"));
            // After Users, Groups and Users in Groups come empty anchors pointing at hardware.aspx
            // with item=hardware. Their classes come from getSubclass for hardware, installation
            // and configuration, and they show no text.
            __w.Write("\">Users</a><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;item=hardware\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("hardware"));
            __w.Write("\"></a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/groups.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=userinfo&amp;cfgname=groups&amp;subdet=groups&amp;Title=User info : Defined groups\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("groups"));
            __w.Write("\">Groups</a><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=installation&amp;item=hardware\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("installation"));
            __w.Write("\"></a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/users.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=userinfo&amp;cfgname=usersingroup&amp;subdet=useringroups&amp;Title=User info : Users in windows groups\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("useringroups"));
            __w.Write("\">Users in Groups</a><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=configuration&amp;item=hardware\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("configuration"));
            // Stored block that closes the User info submenu and opens the browser add-ons tab.
            this.WriteUTF8ResourceString(__w, 42973, 428, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/ie.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a style=\"float: left;\" href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=ie&amp;cfgname=IEACTIVEX&amp;subdet=activex&amp;Title=Internet explorer : Active-X\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("ie"));
            __w.Write("\">Internet Explorer </a></td>\r\n                                                <td style=\"position: relative;\">\r\n                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 43401, 295, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/activex.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=ie&amp;cfgname=IEActiveX&amp;subdet=activex&amp;Title=Internet explorer : Active-X\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("activex"));
            __w.Write("\">ActiveX</a></td>\r\n                                                            </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/activex.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=ie&amp;cfgname=IEBARS&amp;subdet=bars&amp;Title=Internet explorer : Browser Bars\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("bars"));
            __w.Write("\">Browser Bars</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/activex.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=ie&amp;cfgname=IEbho&amp;subdet=bho&amp;Title=Internet explorer : Browser helper objects\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("bho"));
            __w.Write("\">Browser Helper Objects</a></td>\r\n                                                        </tr>\r\n                                                        <tr>\r\n                                                            <td><span class=\"small\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/activex.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span></td>\r\n                                                            <td><a href=\"hardware.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=ie&amp;cfgname=IEEXT&amp;subdet=ieextensions&amp;Title=Internet explorer : Browser Extensions\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("ieextensions"));
            // Stored block that closes the browser add-ons submenu and opens the Software tab on
            // softcomp.aspx.
            this.WriteUTF8ResourceString(__w, 43696, 537, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/software.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"softcomp.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("&amp;maindet=software&amp;Title=Software : Software\" ");
            if (Currentpage == "asp.softcomp_aspx"){
            __w.Write("class=\"seltext\"");
            }
            // Stored block between the Software tab link and its first submenu row.
            this.WriteUTF8ResourceString(__w, 44233, 429, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/software.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"softcomp.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=software&amp;cfgname=Software&amp;subdet=Pointing&amp;long=1&amp;Title=Software : Software\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("software"));
            __w.Write("\">Software</a></td>\r\n                                                </tr>\r\n                                                ");
            
                        // Features is listed only when IsVistaOrLater is true.
                        if (IsVistaOrLater) { 
            
            __w.Write("\r\n                                                    <tr>\r\n                                                        <td style=\"padding-left: 5px;\" align=\"left\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/features.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                        <td><a href=\"softcomp.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=features&amp;cfgname=Features&amp;subdet=Pointing&amp;long=1&amp;Title=Features : Features\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("features"));
            __w.Write("\">Features</a></td>\r\n                                                    </tr>\r\n                                                ");
 }
            
                            // License Keys is listed only for users with DetectLicenses. The
                            // Antivirus and SQL Server Information rows after it are listed for
                            // everyone who sees this tab.
                            if(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.DetectLicenses)){
            
            __w.Write("\r\n                                                    <tr>\r\n                                                        <td style=\"padding-left: 5px;\" align=\"left\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/key.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                        <td><a href=\"softcomp.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=licenses&amp;cfgname=Licenses&amp;subdet=Pointing&amp;long=1&amp;Title=Licenses : Licenses\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("licenses"));
            __w.Write("\">License Keys</a></td>\r\n                                                    </tr>\r\n                                                ");
} 
            __w.Write("\r\n                                                <tr>\r\n                                                <td style=\"padding-left: 5px;\" align=\"left\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/bug16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"softcomp.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=antivirus&amp;cfgname=Antivirus&amp;subdet=Pointing&amp;long=1&amp;Title=Antivirus : Antivirus\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("antivirus"));
            __w.Write("\">Antivirus</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                <td style=\"padding-left: 5px;\" align=\"left\" valign=\"middle\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/sqlserver16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"softcomp.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=sqlserverinfo&amp;cfgname=Sqlserverinfo&amp;subdet=Pointing&amp;long=1&amp;Title=SQL Server Info : SQL Server Info\" class=\"");
            __w.Write(GARTATRO.General.getSubclass("sqlserverinfo"));
            __w.Write("\">SQL Server Information</a></td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </td>\r\n                                        ");
            
                                        // The Uptime tab, with its week and month calendars,
                                        // appears only for users with UptimeStats.
                                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.UptimeStats))
                                        {
            
            __w.Write("\r\n                                            <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/book_open.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"uptime.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("&amp;maindet=week&amp;Title=Uptime : Week\" ");
                                            if (Currentpage == "asp.uptime_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            this.WriteUTF8ResourceString(__w, 44662, 427, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/book_open.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("uptime.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=week&amp;Title=Uptime : Week\" class=\"");
            // The calendar sub-links mark themselves selected from the request's maindet: "week"
            // or "month".
            if (Request["maindet"] == "week")
            {
            __w.Write("seltext");
            }
            __w.Write("\">Week Calendar</a></td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/book.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                <td><a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("uptime.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=month&amp;Title=Uptime : Month\" class=\"");
            if (Request["maindet"] == "month")
            {
            __w.Write("seltext");
            }
            __w.Write("\">Month Calendar</a></td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </td>\r\n                                    ");
} 
            } __w.Write("\r\n                                    <td class=\"lef2\">&nbsp;\r\n                                        <img src=\"");
            // The Location tab is written for every asset row in viewing mode, not only for type
            // -1.
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/map16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                        ");
            
                                            // Three versions of the Location tab: a link to
                                            // location.aspx when location has rows; for
                                            // WebAdministration users without a location, the add
                                            // link with id addtolocation; for everyone else, the
                                            // report of assets without a location.
                                            if (location.Rows.Count > 0)
                                            {
            
            __w.Write("\r\n                                            <a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("location.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
            __w.Write("\" ");
                                            if (Currentpage == "asp.location_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            __w.Write(">Location</a>\r\n                                        ");
 
                            }
                                            else if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WebAdministration))
                                            {
            
            __w.Write("\r\n                                            <a title=\"Add to location\" id=\"addtolocation\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
            __w.Write("&icon=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetTypeIcon16"]));
            __w.Write("\" ");
                                            if (Currentpage == "asp.location_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            __w.Write(">Location</a>\r\n                                        ");
 
                                            }
                                            else
                                            {
            
            __w.Write("\r\n                                            <a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\" ");
                                            if (Currentpage == "asp.location_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            __w.Write(">Location</a>\r\n                                        ");
} 
            // Popup menu table, hidden by default. Its rows are classed haslocation or
            // hasnolocation, so script can show or hide each group as a whole.
            __w.Write("\r\n                                        &nbsp;\r\n                                        <table border=\"0\" cellpadding=\"3\" cellspacing=\"0\" class=\"menupopuptbl\" style=\"display: none;\">\r\n                                            ");
 
                                            // With a location, the popup offers Location, Print
                                            // location and Print location (basic), all built from
                                            // location row 0. WebAdministration users also get
                                            // Remove from location, carrying that row's AssetID
                                            // and RelationID.
                                            if (location.Rows.Count > 0)
                                            {
            
            __w.Write("\r\n                                                <tr class=\"haslocation\" ");
                                                if (location.Rows.Count == 0)
                                                {
            __w.Write("style=\"display: none;\"");
                                                }
            __w.Write(">\r\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/map16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("location.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetID"]));
            __w.Write("\" ");
                                                if (Currentpage == "asp.location_aspx")
                                                {
            __w.Write("class=\"seltext\"");
                                                }
            __w.Write(">Location</a></td>\r\n                                                </tr>\r\n                                                <tr class=\"haslocation\" ");
                                                if (location.Rows.Count == 0)
                                                {
            __w.Write("style=\"display: none;\"");
                                                }
            // Stored block between the Location row and the Print location link.
            this.WriteUTF8ResourceString(__w, 45089, 282, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("PrintPreview.aspx?assetid=");
            __w.Write(location.Rows[0]["AssetID"]);
            __w.Write("&type=location\">Print location</a></td>\r\n                                                </tr>\r\n                                                <tr class=\"haslocation\" ");
                                                if (location.Rows.Count == 0)
                                                {
            __w.Write("style=\"display: none;\"");
                                                }
            this.WriteUTF8ResourceString(__w, 45371, 282, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("PrintPreview.aspx?assetid=");
            __w.Write(location.Rows[0]["AssetID"]);
            __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\r\n                                                </tr>\r\n                                                ");
            
                                                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WebAdministration))
                                                    {
            
            __w.Write("\r\n                                                    <tr class=\"haslocation\" ");
                                                        if (location.Rows.Count == 0)
                                                        {
            __w.Write("style=\"display: none;\"");
                                                        }
            __w.Write(">\r\n                                                        <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/delete16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                        <td><a id=\"removelocation\" title=\"remove from location\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("asset.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["AssetID"]));
            __w.Write("&rid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["RelationID"]));
            __w.Write("\">Remove from location</a></td>\r\n                                                    </tr>\r\n                                                ");
 
                                                    }
                                                }
                                                
                                                // The add row is written for every WebAdministration
                                                // user but hidden with display:none while a location
                                                // exists. The removal handler in the head script
                                                // shows it again after a successful removal.
                                                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WebAdministration))
                                                {
            
            __w.Write("\r\n                                                <tr class=\"hasnolocation\" ");
                                                    if (location.Rows.Count > 0)
                                                    {
            __w.Write("style=\"display: none;\"");
                                                    }
            __w.Write(">\r\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/gpin16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a title=\"Add to location\" id=\"addtolocation\" href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
            __w.Write("&icon=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetTypeIcon16"]));
            __w.Write("\">Add to location</a> </td>\r\n                                                </tr> \r\n                                            ");
 
                                                } __w.Write("   \r\n                                        </table>\r\n                                    </td>\r\n                                    ");
 
                                        // Type -1 assets with a known OS get the Event log,
                                        // comprep.aspx and History tabs, each marked selected on
                                        // its own page.
                                        if (DsAsset.Rows[0]["assettype"].ToString() == "-1" && DsAsset.Rows[0]["OS"].ToString() != "")
                                        {
            
            __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/event.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"events.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
                                            if (Currentpage == "asp.events_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            __w.Write(">\r\n                                                Event log\r\n                                            </a>&nbsp; </td>\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/report.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"comprep.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
                                            if (Currentpage == "asp.comprep_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            this.WriteUTF8ResourceString(__w, 45653, 282, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/history.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"hist.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
                                            if (Currentpage == "asp.hist_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            __w.Write(">\r\n                                                History\r\n                                            </a>&nbsp; \r\n                                        </td>\r\n                                    ");
 
                                        }
                                        // Deployments tab: the same type, OSCode and permission
                                        // conditions as the menu's deployment row, plus a non-zero
                                        // DeploymentCount, which is printed in parentheses, e.g.
                                        // Deployments(3).
                                        if (DsAsset.Rows[0]["assettype"].ToString() == "-1" && DsAsset.Rows[0]["OSCode"].ToString() != "0" && DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381" && DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381S" && DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195" && DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195S" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.CreateDeployments) && DeploymentCount != 0)
                                        {
            
            __w.Write("\r\n                                    <td class=\"lef2\">&nbsp;\r\n                                        <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/package.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                        <a href=\"assetDeployments.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
                                        if (Currentpage == "asp.assetdeployments_aspx")
                                        {
            __w.Write("class=\"seltext\"");
                                        }
            __w.Write(">\r\n                                        Deployments(");
            __w.Write(DeploymentCount);
            __w.Write(")\r\n                                        </a>&nbsp;\r\n                                    </td>\r\n                                    ");
 
                                        }
                                        // The Docs tab appears when the user may add or remove
                                        // documentation, or when documents exist. A non-zero
                                        // DocCount is appended in parentheses, e.g. Docs(2); zero
                                        // shows plain Docs.
                                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.DocumentationAddRemove) || DocCount > 0)
                                        {
            
            __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/page_attach.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"AssetDocs.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
                                            if (Currentpage == "asp.assetdocs_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            __w.Write(">\r\n                                            <span id=\"docsTitle\">\r\n                                                Docs");
                                                if (DocCount != 0)
                                                {
            this.Response.Write("(" + DocCount + ")");
                                                }
            __w.Write("\r\n                                            </span>\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
 
                                        
                                        }
                                        // The Comments tab follows the same rule, using
                                        // AssetCommentsAdd and CommentCount.
                                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AssetCommentsAdd) || CommentCount > 0)
                                        { 
            
            __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/comments.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"AssetComments.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
                                            if (Currentpage == "asp.assetcomments_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            __w.Write(">\r\n                                                <span id=\"commentsTitle\">\r\n                                                    Comments");
                                                    if (CommentCount != 0)
                                                    {
            this.Response.Write("(" + CommentCount + ")");
                                                    }
            __w.Write("\r\n                                                </span>\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
 
                                        }
                                            // The Tickets tab appears only when tickets is
                                            // positive. The number in parentheses is
                                            // unclosedtickets and is left out when it is zero;
                                            // e.g. 5 tickets with 2 open shows Tickets (2).
                                            if (tickets > 0)
                                            {
            
            __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/layers-stack.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"AssetTickets.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
                                            if (Currentpage == "asp.assettickets_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            __w.Write(">Tickets");
                                            if (unclosedtickets > 0)
                                            {
            __w.Write("&nbsp;(");
            __w.Write(unclosedtickets);
            __w.Write(")");
                                            }
            __w.Write("</a>&nbsp;</td>\r\n                                    ");
 
                                            }
                                        // The Scan time tab appears for every type -1 asset, with
                                        // or without an OS.
                                        if (DsAsset.Rows[0]["assettype"].ToString() == "-1")
                                        {
            
            __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/scantime.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"AssetScanTime.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
                                            if (Currentpage == "asp.assetscantime_aspx")
                                            {
            __w.Write("class=\"seltext\"");
                                            }
            __w.Write(">\r\n                                                Scan time\r\n                                            </a> &nbsp;\r\n                                        </td>\r\n                                    ");
 
                                        }
                                        // The Errors tab, styled with class error, appears only
                                        // when HasErrors is true.
                                        if (HasErrors)
                                        {
            
            __w.Write("\r\n                                    <td class=\"error\">&nbsp;\r\n                                        <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/everror.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                        <a href=\"errors.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            __w.Write("\" ");
                                        if (Currentpage == "asp.errors_aspx")
                                        {
            __w.Write("class=\"seltext\"");
                                        }
            __w.Write(">\r\n                                            Errors\r\n                                        </a>&nbsp;\r\n                                    </td>\r\n                                    ");
 
                                        }
            __w.Write("\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            ");
}}

                // The content page's assetdetail content renders here, after the header and tab
                // strip and before the footer. This line is outside the row check, so it runs even
                // when DsAsset is empty.
                parameterContainer.Controls[0].RenderControl(__w);
                
            __w.Write(" \r\n    </td>\r\n        </tr>\r\n        ");
   
            
        // The footer row needs an asset row, a request that is not for a new asset, and a type
        // other than 66.
        if (DsAsset.Rows.Count != 0) {
            
        if (Request["new"] != "1" && DsAsset.Rows[0]["assettype"].ToString() != "66") {
        
            __w.Write("\r\n              <tr style=\"height: 25px; background-color: white; width: 100%;\"><td>&nbsp;</td></tr>\r\n              ");
        // Tested as a substring of the URL path, so any path containing asset.aspx qualifies; both
        // /asset.aspx and /editasset.aspx contain it.
        if (System.Web.HttpContext.Current.Request.Url.AbsolutePath.Contains("asset.aspx")) {
            this.WriteUTF8ResourceString(__w, 45935, 269, true);
// The scan line sits in a try with an empty catch. The DateTime casts throw for DBNull or non-date
// values; the catch absorbs that, so the closing markup after it is still written and the line is
// left part-filled.
try {
            __w.Write("\r\n                            <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/dashboardsm.gif\" width=\"10\" height=\"10\" /> Scanned by ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["scanserver"]));
            __w.Write(" at \r\n                            ");
            // Choosing the timestamp: with no lasttried, lastseen is used; a lasttried equal to
            // lastseen (compared as text) also uses lastseen; otherwise lasttried is used. The
            // format is the user's DateFormat followed by " HH:mm:ss", e.g. dd-MM-yyyy HH:mm:ss.
            if (DsAsset.Rows[0]["lasttried"].ToString() == "") {
            __w.Write(((System.DateTime)(DsAsset.Rows[0]["lastseen"])).ToString(GARTATRO.User.Current().DateFormat + " HH:mm:ss"));
            __w.Write("\r\n                            ");
            } else if (DsAsset.Rows[0]["lastseen"].ToString() == DsAsset.Rows[0]["lasttried"].ToString()) {
            __w.Write(((System.DateTime)(DsAsset.Rows[0]["lastseen"])).ToString(GARTATRO.User.Current().DateFormat + " HH:mm:ss"));
            __w.Write("\r\n                                ");
            } else {
            __w.Write(((System.DateTime)(DsAsset.Rows[0]["lasttried"])).ToString(GARTATRO.User.Current().DateFormat + " HH:mm:ss"));
            __w.Write("\r\n                                ");
}
}catch{}
            __w.Write("\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n            ");
}
}
            __w.Write("\r\n      </table>\r\n      ");
    // Status scripts are written for existing non-66 assets. ajaxSetup turns off caching, so each
    // status request reaches the server instead of being answered from the browser cache.
    if (Request["new"] != "1" && DsAsset.Rows[0]["assettype"].ToString() != "66") {
            __w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function () {\r\n                $.ajaxSetup(({ cache: false }));\r\n                ");
    // Ping status is requested from ping.aspx with the unencoded asset id, only when the asset has
    // an IP, which is also the condition for rendering #pingimg.
    if(!string.IsNullOrEmpty(DsAsset.Rows[0]["IP Address"].ToString())){
            __w.Write("\r\n                $.getJSON(\'");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("ping.aspx\', { assetid: ");
            __w.Write(DsAsset.Rows[0]["assetid"].ToString());
            this.WriteUTF8ResourceString(__w, 46204, 701, true);
}
            __w.Write("\r\n            \r\n                var oldstatus;\r\n\r\n                $(\"#scanstatus\").load(\'");
        // Builds the scanstatus.aspx URL once from the asset type, the URL-encoded scan server and
        // a key: assetunique for type -1, the IP address otherwise. For example, type -1, server
        // SRV 1 and unique PC01 give the prefix followed by
        // scanstatus.aspx?assettype=-1&scanserver=SRV+1&assetunique=PC01.
        string param = string.Concat(GARTATRO.General.PathPrefix(), "scanstatus.aspx?assettype=", DsAsset.Rows[0]["assettype"], "&scanserver=", System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()), "&assetunique=");
        if(DsAsset.Rows[0]["assettype"].ToString() == "-1"){
            param += System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["assetunique"].ToString());
        }else{
            param += System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["ip address"].ToString());
        }
            // The same URL is written twice: first as the address loaded into #scanstatus, then
            // again after the stored block that follows.
            __w.Write(param);
            this.WriteUTF8ResourceString(__w, 46905, 308, true);
            __w.Write(param);
            this.WriteUTF8ResourceString(__w, 47213, 469, true);
}
}
            
            
        }
        
        /// <summary>
        /// Sets up the master before any request work: nests it in ~/main.master, turns view state
        /// off, and registers the two content templates for the parent's placeholders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(asset_master __ctrl) {
            __ctrl.MasterPageFile = "~/main.master";
            // With view state off here, controls inside this master's content cannot save view
            // state either.
            __ctrl.EnableViewState = false;
            // HeadContent and MainContent have to match placeholder IDs in ~/main.master. Each
            // builder runs its method when the parent instantiates that template.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // A whitespace literal is the master's only direct child; all visible output comes
            // through the two content templates.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n      "));
        }
        
        /// <summary>
        /// The order matters. Base initialization runs first, then the shared resource pointer is
        /// set so the render delegates' WriteUTF8ResourceString calls have data to copy, then the
        /// control tree is built.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.asset_master.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
