/*
 * Renders the asset edit form as HTML and inline script inside the asset.master layout, both for
 * editing an existing asset and for creating a new one. FrameworkInitialize points the page at a
 * shared string resource, then __BuildControlTree registers two content templates whose build
 * methods attach __RenderContent1 (head includes and client script) and __RenderContent2 (the form
 * itself). Both render methods interleave fixed resource text, copied by offset and length, with
 * values from the master's DsAsset row and the page's lists. The request value "new" picks the
 * mode: unless it is "1", DsAsset.Rows[0] is read as the asset being edited. Static fields hold
 * the resource and file dependencies, filled by the first instance and reused by every later one.
 */
namespace ASP
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;

    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using global::GARTATRO;
        /// <summary>
        /// Page handler whose two render methods write the whole edit form. DsStatelist,
        /// DsAssetTypes, DsScanservers, DsGroups, DsAllGroups, DsRelationTypes, DsManufacturers,
        /// DsModels and Tel are used as members but not declared here, so they come from the base
        /// class editasset. DsAsset and the relation tables come from the master page cast to
        /// assetmaster. This class only reads that data and writes markup from it.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
        public  class editasset_aspx : global::editasset, global::System.Web.IHttpHandler {
            
            /// <summary>
            /// Becomes true once the first constructor has loaded the two static fields below;
            /// every later instance skips that work and reuses the stored values.
            /// </summary>
            private static bool @__initialized;
            
            /// <summary>
            /// Holds the result of ReadStringResource. FrameworkInitialize passes it to
            /// SetStringResourcePointer, and each WriteUTF8ResourceString call then copies one span
            /// of it by offset and length.
            /// </summary>
            private static object @__stringResource;
            
            /// <summary>
            /// Wrapped form of the six dependency paths listed in the constructor;
            /// FrameworkInitialize adds it to every instance, so each instance carries the same
            /// list of files the page depends on.
            /// </summary>
            private static object @__fileDependencies;
            
            /// <summary>
            /// Sets the page's virtual path, fills the shared static state on first use, and sets
            /// the script timeout for the request.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public editasset_aspx() {
                // Fixes the app-relative path of this page, the base against which relative paths
                // used by the page are resolved.
                this.AppRelativeVirtualPath = "~/editasset.aspx";
                // The one-time block runs only while the flag is false; the flag is set as the
                // last step, after both static fields already hold their values.
                if ((global::ASP.editasset_aspx.@__initialized == false)) {
                    global::ASP.editasset_aspx.@__stringResource = this.ReadStringResource();
                    string[] dependencies;
                    // Six paths: the page, both master pages with their class files, and this
                    // page's own class file; the array size must match the six assignments that
                    // follow.
                    dependencies = new string[6];
                    dependencies[0] = "~/editasset.aspx";
                    dependencies[1] = "~/asset.master";
                    dependencies[2] = "~/asset.master.cs";
                    dependencies[3] = "~/main.master";
                    dependencies[4] = "~/main.master.cs";
                    dependencies[5] = "~/editasset.aspx.cs";
                    global::ASP.editasset_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                    global::ASP.editasset_aspx.@__initialized = true;
                }
                // ScriptTimeout is measured in seconds; it is assigned on every construction,
                // outside the one-time block, so each request handled by a new instance gets this
                // limit.
                this.Server.ScriptTimeout = 30000000;
            }
            
            /// <summary>
            /// Attaches __RenderContent1 as the render delegate of the content control built for
            /// the "assethead" placeholder, so that control writes its output through that method.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
                @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(@__RenderContent1));
            }
            
            /// <summary>
            /// Writes the head content: no-cache headers, versioned script and stylesheet includes,
            /// then the page's client script. Pieces of that script depend on edit or new mode, on
            /// how many scanners exist, on the form's client id and on the current user's date
            /// settings. Fixed text comes from resource spans; only the dynamic values are written
            /// inline.
            /// </summary>
            private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
        @__w.Write("\r\n    ");

            // Headers are set during rendering; an Expires of -1 marks the response as already
            // expired, and together with the no-cache values it tells browsers not to reuse a
            // stored copy of the form.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
        
        @__w.Write("\r\n    <script src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("js/jquery.smooth-scroll.min.js?");

        // Each include URL ends in the HTML-encoded version text as its query, so the URL changes
        // whenever that value changes; the same pattern repeats for every script and stylesheet
        // below.
        @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
        @__w.Write("\"");
			@__w.Write(" type=\"text/javascript\"");

		@__w.Write("></script>\r\n    <script src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("js/lightbox.js?");

        @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
        @__w.Write("\"");
		
			@__w.Write(" type=\"text/javascript\"");

		@__w.Write("></script>\r\n    <link href=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("css/lightbox.css?");

        @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
        @__w.Write("\"");
			
                @__w.Write(" rel=\"stylesheet\" ");
                
                @__w.Write("/>\r\n    <script src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("js/globalize.js?");

        @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));

            // Resource spans form an unbroken chain: each starts where the previous one ends, e.g.
            // 1780 + 946 = 2726, the start of the next span. Moving or resizing one span shifts
            // every later offset.
            this.WriteUTF8ResourceString(@__w, 1780, 946, true);

            // Edit mode: unless new is "1", DsAsset must hold the asset in Rows[0], and its
            // encoded AssetID is written into the script as the value of tempid. In new mode
            // nothing is written here.
            if(Request["new"] != "1") {
        
        @__w.Write(" tempid = \'");

        @__w.Write(HttpUtility.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["AssetID"]));

        @__w.Write("\';");

            }

            this.WriteUTF8ResourceString(@__w, 2726, 332, true);

                // With exactly one scanner row there is nothing to choose, so the script hides the
                // table row that holds the scanserver select; zero or several rows leave it
                // visible.
                if(DsScanservers.Rows.Count == 1) {
            
        @__w.Write("\r\n            $(\"#scanserver\").closest(\"tr\").hide();\r\n            ");

                }
                // Edit mode writes script that uses this AssetID and the path prefix, including a
                // post that first shows a "Removing asset from database..." message with a loading
                // image. New mode instead appends tempid to the imgUpload link's href in the
                // browser.
                if(Request["new"] != "1") {
            
            this.WriteUTF8ResourceString(@__w, 3058, 576, true);

        @__w.Write(HttpUtility.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["AssetID"]));

            this.WriteUTF8ResourceString(@__w, 3634, 588, true);

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/loading.gif\' /><div style=\'float:left;\'>Removing asset from database...</div></div>\");\r\n                        $.post(\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 4222, 550, true);

        @__w.Write(GARTATRO.General.PathPrefix());
        
            this.WriteUTF8ResourceString(@__w, 4772, 454, true);
            
                }
                else {
            
        @__w.Write("\r\n            $(\'#imgUpload\').attr(\'href\', $(\'#imgUpload\').attr(\'href\') + tempid);   \r\n       ");

                }
        // The save handler is bound to the asave asset link and stops its default navigation
        // before validating the form found by its client id.
        @__w.Write("\r\n\r\n            //onclick Save\r\n            $(\"#asaveasset\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                //validation rules\r\n\r\n\r\n                //validate\r\n                var form = $(\"#");

        // The form's client id is written into the jQuery selector, so the script targets the form
        // under whatever id ASP.NET gives it.
        @__w.Write(this.Page.Form.ClientID);

            this.WriteUTF8ResourceString(@__w, 5226, 1265, true);

                // Edit mode checks uniqueness through AssetActions.aspx with action
                // checkAssetUniqueExisting, sending both the typed assetunique and the current
                // AssetID; new mode writes a separate server validation post instead.
                if(Request["new"] != "1") {
            
            this.WriteUTF8ResourceString(@__w, 6491, 669, true);

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("AssetActions.aspx?action=checkAssetUniqueExisting&assetunique=\" + assetunique + \"&assetid=");

        @__w.Write(HttpUtility.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["AssetID"]));

            this.WriteUTF8ResourceString(@__w, 7160, 762, true);

        // The edit branch also builds a link to asset.aspx for this AssetID.
        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("asset.aspx?assetid=");

        @__w.Write(((assetmaster)(Master)).DsAsset.Rows[0]["AssetID"]);

            this.WriteUTF8ResourceString(@__w, 7922, 1582, true);

                }
                else {
                
        // New-mode validation posts to a URL under the same path prefix; the rest of its script
        // comes from one resource span.
        @__w.Write("\r\n\r\n\r\n\r\n                             //Validate on server\r\n                    $.post(\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 9504, 2482, true);

                }
        @__w.Write("\r\n\r\n                \r\n\r\n\r\n            });\r\n\r\n            //onchange set checkboxes\r\n           $(\"#");

        // The same form client id is written three times into selectors for the change and focus
        // handlers; the focus handler stores each field's previous value in data-lastval.
        @__w.Write(this.Page.Form.ClientID);

            this.WriteUTF8ResourceString(@__w, 11986, 428, true);

        @__w.Write(this.Page.Form.ClientID);

            this.WriteUTF8ResourceString(@__w, 12414, 307, true);

        @__w.Write(this.Page.Form.ClientID);
         
        @__w.Write("\").find(\"input:text, textarea\").on(\"focus\", function (event) {\r\n                $(this).attr(\'data-lastval\', $(this).val());\r\n            });\r\n\r\n            //set datepickers\r\n            $(\".datepicker\").datepicker({ dateFormat: \'");

        // Date pickers take the user's JavaScript date format and first weekday from
        // User.Current(); the same pair is written again for each group of start date pickers
        // below.
        @__w.Write(GARTATRO.User.Current().JDateFormat);

        @__w.Write("\', firstDay: \'");

        @__w.Write(GARTATRO.User.Current().Firstdayofweek);

        // When a date picker changes, the script checks the inputs in the same parent element.
        @__w.Write("\' });\r\n            $(\".datepicker\").on(\"change\", function(event) {\r\n                $(this).parent().find(\"input\").prop(\"checked\", true);\r\n            });\r\n            \r\n\r\n              $(\".startdateinput\").datepicker({ \r\n                  dateFormat: \'");

        @__w.Write(GARTATRO.User.Current().JDateFormat);

        @__w.Write("\',\r\n                  firstDay: \'");

        @__w.Write(GARTATRO.User.Current().Firstdayofweek);

            this.WriteUTF8ResourceString(@__w, 12721, 4299, true);

        @__w.Write(GARTATRO.User.Current().JDateFormat);

            this.WriteUTF8ResourceString(@__w, 17020, 304, true);

        @__w.Write(GARTATRO.User.Current().JDateFormat);
         
        @__w.Write("\',\r\n                  firstDay: \'");

        @__w.Write(GARTATRO.User.Current().Firstdayofweek);
        
            this.WriteUTF8ResourceString(@__w, 17324, 1061, true);

        @__w.Write(GARTATRO.User.Current().JDateFormat);

        @__w.Write("\',\r\n                  firstDay: \'");

        @__w.Write(GARTATRO.User.Current().Firstdayofweek);
        
            this.WriteUTF8ResourceString(@__w, 18385, 1628, true);

        // Client-side relation rows are assembled with the same icons and images path that
        // __RenderContent2 uses for rows loaded from the server, so new and loaded rows share one
        // layout.
        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/hand-point.png\"/>\' : (\'<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 20013, 544, true);

        @__w.Write(GARTATRO.General.PathPrefix());
                
            this.WriteUTF8ResourceString(@__w, 20557, 487, true);

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 21044, 600, true);

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/\' + $(\'#addAssetRelationHiddenIcon\').val() + \'\"/>\') : \'<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());
        
        @__w.Write("images/hand-point.png\"/>\') + \'<\\/td>\';\r\n                tr += \'<td class=\"lef\">\' + (child ? (\'<a style=\"white-space: normal;\" class=\"popup\" rel=\"\' + $(\'#addAssetRelationParentSelect\').val() + \'\" href=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 21644, 666, true);

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 22310, 1386, true);

        // The user's JavaScript date format appears again for dates set on relations created in
        // the browser.
        @__w.Write(GARTATRO.User.Current().JDateFormat);

             
            this.WriteUTF8ResourceString(@__w, 23696, 565, true);

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 24261, 903, true);

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 25164, 471, true);

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 25635, 893, true);

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 26528, 1107, true);

        @__w.Write(GARTATRO.General.PathPrefix());
        
        // The select-asset dialog's callback compares the chosen asset with this AssetID.
        @__w.Write("AssetActions.aspx?action=selectasset&type=relation\', \'Select asset\', function(data) {\r\n                            var dat = JSON.parse(data);\r\n                            if(dat[0] == \'");

                        // In new mode DsAsset can have no row, so Rows[0] throws and the empty
                        // catch writes nothing; the script then compares the chosen asset with an
                        // empty string.
                        try {
            
        @__w.Write(((assetmaster)(Master)).DsAsset.Rows[0]["AssetID"]);

                    }
                    catch {
                        }
                        
            this.WriteUTF8ResourceString(@__w, 27635, 1130, true);

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("AssetActions.aspx?action=selectasset&type=relation\', \'Select asset\', function(data) {\r\n                            var dat = JSON.parse(data);\r\n                            if(dat[0] == \'");

                        // Same guard for the second select-asset dialog: a missing row leaves the
                        // compared value empty.
                        try {
            
        @__w.Write(((assetmaster)(Master)).DsAsset.Rows[0]["AssetID"]);

                    }
                    catch {
                        }
                        
            this.WriteUTF8ResourceString(@__w, 28765, 943, true);

        @__w.Write(GARTATRO.General.PathPrefix());
        
            this.WriteUTF8ResourceString(@__w, 29708, 4640, true);

        // The culture's short time pattern is encoded into a script string, and the script
        // replaces 'tt' with 'TT'; for en-US, 'h:mm tt' becomes 'h:mm TT'.
        @__w.Write(HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));

        @__w.Write("\'.replace(\'tt\', \'TT\')});\r\n            \r\n            setManufacturerSuggestions();\r\n            setModelSuggestions();\r\n        });\r\n        //END READY\r\n\r\n        function setManufacturerSuggestions() {\r\n            var list = new Array();\r\n            ");
 
                // Each manufacturer becomes a list.push('...') call; JavaScriptStringEncode
                // escapes quotes and backslashes, so a value like A'B stays inside the
                // single-quoted literal. An empty collection yields an empty suggestion list.
                foreach(string man in DsManufacturers) {
            
        @__w.Write("\r\n                list.push(\'");

        @__w.Write(HttpUtility.JavaScriptStringEncode(man));

        @__w.Write("\');\r\n            ");

                }
        @__w.Write("\r\n            $( \"#manufacturer\" ).autocomplete({\r\n              source: list\r\n            });\r\n        }\r\n        \r\n        function setModelSuggestions() {\r\n            var list = new Array();\r\n            ");

                // Same construction for models, feeding the model field's autocomplete.
                foreach(string model in DsModels) {
            
        @__w.Write("\r\n                list.push(\'");

        @__w.Write(HttpUtility.JavaScriptStringEncode(model));

        @__w.Write("\');\r\n            ");

                }
            
            this.WriteUTF8ResourceString(@__w, 34348, 317, true);

        // The user's JavaScript date format is written once more for a further date input handled
        // by the script.
        @__w.Write(GARTATRO.User.Current().JDateFormat);
        
            this.WriteUTF8ResourceString(@__w, 34665, 3986, true);

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/delete.png\"/></a>\');\r\n                $(\'#assetPicture\').attr(\'src\', \'");

        @__w.Write(GARTATRO.General.PathPrefix());

        // After an upload the script points assetPicture at a temporary thumbnail for tempid with
        // a random number appended, so each reload uses a new URL.
        @__w.Write("images/loading.gif\');\r\n                $(\'#assetPicture\').attr(\'src\', \'Thumbnail.aspx?assetid=\' + tempid + \'&size=100&temp=1&ddd=\' + Math.round(Math.random()*10000));\r\n                $(\'#assetPicture\').parent().attr(\'href\', \'");

        @__w.Write(GARTATRO.General.PathPrefix());
        
            this.WriteUTF8ResourceString(@__w, 38651, 593, true);

        @__w.Write(GARTATRO.General.PathPrefix());
        
            this.WriteUTF8ResourceString(@__w, 39244, 1486, true);

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 40730, 306, true);

        @__w.Write(GARTATRO.General.PathPrefix());
        
            this.WriteUTF8ResourceString(@__w, 41036, 3004, true);
            
            }
            
            /// <summary>
            /// Attaches __RenderContent2 to the content control built for the "assetdetail"
            /// placeholder.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
                @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(@__RenderContent2));
            }
            
            /// <summary>
            /// Writes the detail form: main fields with their lock checkboxes, scan details,
            /// scanner and group lists, asset and user relations, dates, location data, picture and
            /// twenty custom fields. Most DsAsset reads sit in empty catches, so a missing row,
            /// missing column or failed cast leaves that spot blank and rendering goes on.
            /// </summary>
            private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
        
            this.WriteUTF8ResourceString(@__w, 44040, 401, true);

                // The unique key row appears only when the asset table has a row, so a new asset
                // with an empty table skips it.
                if(((assetmaster)(Master)).DsAsset.Rows.Count != 0) {
            
        @__w.Write("\r\n                    <tr>\r\n                      <td height=\"18\" align=\"right\" valign=\"middle\"><strong>Unique key:</strong>&nbsp;</td>\r\n                      <td height=\"18\" align=\"left\" valign=\"middle\" class=\"stippel\"><span class=\"lgr\">");


            try{
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Assetunique"].ToString()));
            } catch (Exception ex){
            }
        @__w.Write("</span></td>\r\n                    </tr>\r\n                    ");

                }
        @__w.Write("\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>State:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\"><select name=\"state\" id=\"state\"  style=\"width: 220px;\">\r\n                        ");

                // This test looks for the absence of new, not for "1": only with no new value at
                // all is the stored state selected. Any present value, even new=0, takes the plain
                // branch with nothing selected, and the browser shows the first option.
                foreach(DataRow row in DsStatelist.Rows) {
                    if(Request["new"] == null) {
            
        @__w.Write("\r\n                        <option ");

                        // Rows[0] is read outside any try here, so the first branch needs an asset
                        // row with a state column. The option is selected when both states match
                        // as strings.
                        if(((assetmaster)(Master)).DsAsset.Rows[0]["state"].ToString() == row["state"].ToString()) {
            
        @__w.Write(" selected=\"selected\" ");

                        }
            
        @__w.Write(" value=\"");

        @__w.Write(HttpUtility.HtmlEncode(row["state"]));

        @__w.Write("\" >");
 
            @__w.Write(Server.HtmlEncode(row["statename"].ToString()));
         
        @__w.Write(" </option>\r\n                        ");

                    }
                    else{
            
        @__w.Write("\r\n                        <option value=\"");

        @__w.Write(HttpUtility.HtmlEncode(row["state"]));

        @__w.Write("\" >");
 
            @__w.Write(Server.HtmlEncode(row["statename"].ToString()));

        @__w.Write("</option>\r\n                        ");

                    }
                }
            
            this.WriteUTF8ResourceString(@__w, 44441, 375, true);

                // z counts options written in the plain branch; z++ == 0 is true only on the first
                // pass, so with types A, B and C only A is selected. The edit branch never changes
                // z.
                int z;
                z = 0;
                foreach (DataRow rowAsset in DsAssetTypes.Rows) {
                    if(Request["new"] == null) {
        
        @__w.Write("\r\n                  <option ");

                    // In edit mode the option whose assettype text equals the asset's assettype is
                    // selected.
                    if(((assetmaster)(Master)).DsAsset.Rows[0]["assettype"].ToString() == rowAsset["assettype"].ToString()) {
        
        @__w.Write(" selected=\"selected\" ");

                    }
        
        @__w.Write(" value=\"");

        @__w.Write(HttpUtility.HtmlEncode(rowAsset["assettype"]));

        @__w.Write("\" >");
 
            @__w.Write(Server.HtmlEncode(rowAsset["assettypename"].ToString()));
         
        @__w.Write("</option>\r\n                  ");

                    } else{
        
        @__w.Write("\r\n\r\n                  <option value=\"");

        @__w.Write(HttpUtility.HtmlEncode(rowAsset["assettype"]));

        @__w.Write("\" ");
 if(z++ == 0) { 
        @__w.Write(" selected=\"selected\" ");
 } 
        @__w.Write(" >");
 
            @__w.Write(Server.HtmlEncode(rowAsset["assettypename"].ToString()));

        @__w.Write("</option>\r\n                  ");

                    }
                }
        @__w.Write("\r\n                </select>\r\n                        <input name=\"assettypelock\" id=\"assettypelock\" type=\"checkbox\"  ");
 
                // Lock checkboxes compare the column's text with "True", the text a boolean true
                // prints as; false, DBNull or a missing row leave the box unchecked.
                try {
                    if(((assetmaster)(Master)).DsAsset.Rows[0]["assettypelock"].ToString() == "True"){
                     
        @__w.Write(" checked=\"checked\" ");

                    }
                }catch(Exception ex){}
            
        @__w.Write("  />\r\n                        <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 44816, 495, true);

                // The asset name goes into the name input, HTML-encoded; a missing row leaves it
                // empty.
                try{
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Assetname"].ToString()));
                }catch(Exception ex){}
            
        @__w.Write("\" />\r\n                        <input ");
 // In edit mode, an asset whose type is "-1" gets the name lock checkbox hidden. The new test
 // comes first, so in new mode && stops before Rows[0] is read.
 if (Request["new"] != "1" && ((assetmaster)Master).DsAsset.Rows[0]["assettype"].ToString() == "-1") {     
        @__w.Write("style=\"display: none;\"");
 }        
        @__w.Write(" name=\"assetnamelock\" id=\"assetnamelock\" type=\"checkbox\" ");
 
                    try {
                    if(((assetmaster)(Master)).DsAsset.Rows[0]["AssetNameLock"].ToString() == "True"){
                     
        @__w.Write(" checked=\"checked\" ");
 
                    }}catch(Exception ex){}
                
        @__w.Write(" />\r\n                        <img ");
 // Same rule hides the lock image next to the name for type "-1" in edit mode.
 if (Request["new"] != "1" && ((assetmaster)Master).DsAsset.Rows[0]["assettype"].ToString() == "-1") {     
        @__w.Write("style=\"display: none;\"");
 }        
        @__w.Write(" src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 45311, 385, true);

                try{
            // The IP column is parsed and written in IPAddress's own text form; empty or
            // unparsable text throws and the field stays blank.
            @__w.Write(IPAddress.Parse(((assetmaster)(Master)).DsAsset.Rows[0]["ip address"].ToString()));
                }catch(Exception ex){}
            
        @__w.Write("\" />\r\n                    </tr>\r\n                    <tr ");
 // The same type "-1" rule hides a whole table row in edit mode.
 if (Request["new"] != "1" && ((assetmaster)Master).DsAsset.Rows[0]["Assettype"].ToString() == "-1") {     
        @__w.Write("style=\"display: none;\"");
 }         
            this.WriteUTF8ResourceString(@__w, 45696, 288, true);

                try{
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Mac"].ToString()));
            }catch(Exception ex){}
        @__w.Write("\" />\r\n                            <input name=\"manualmac\" id=\"manualmac\" type=\"checkbox\" ");
 
                    try {
                    // ManualMAC is cast straight to bool, so DBNull or a non-boolean value throws
                    // and the box stays unchecked.
                    if((bool)((assetmaster)(Master)).DsAsset.Rows[0]["ManualMAC"]){
                     
        @__w.Write(" checked=\"checked\" ");

                    }
                    }catch(Exception ex){}
                
        @__w.Write(" />\r\n                            <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 45984, 459, true);

                try{
        // Manufacturer, model, domain and serial number follow the same pattern: encoded value in
        // the input, then a lock checkbox ticked when the lock column reads "True".
        @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Manufacturer"].ToString()));
                }catch(Exception ex){}
        @__w.Write("\" />\r\n                      <input name=\"manufacturerlock\" id=\"manufacturerlock\" type=\"checkbox\" ");
 

                    try {
                    if(((assetmaster)(Master)).DsAsset.Rows[0]["ManufacturerLock"].ToString() == "True"){
                        
        @__w.Write(" checked=\"checked\" ");

                    }
                    }catch(Exception ex){}
                
        @__w.Write(" />\r\n                      <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 46443, 413, true);

                try{
        @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Model"].ToString()));
                }catch(Exception ex){}
        @__w.Write("\" />\r\n                        <input name=\"modellock\" id=\"modellock\" type=\"checkbox\" ");


                    try {
                    if(((assetmaster)(Master)).DsAsset.Rows[0]["ModelLock"].ToString() == "True"){
                     
        @__w.Write(" checked=\"checked\" ");

                    }
                    }catch(Exception ex){}
                
        @__w.Write(" />\r\n                      <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 46856, 453, true);

                try{
        @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Domain"].ToString()));
                }catch(Exception ex){}
        
            this.WriteUTF8ResourceString(@__w, 47309, 352, true);

                try{
        @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["serialnumber"].ToString()));
                }catch(Exception ex){}
        @__w.Write("\" />\r\n                        <input name=\"SerialnumberLock\" type=\"checkbox\" ");
 
                        try {
                        if(((assetmaster)(Master)).DsAsset.Rows[0]["serialnumberLock"].ToString() == "True"){
                           
        @__w.Write(" checked=\"checked\" ");

                        }
                        }catch(Exception ex){}
                    
        @__w.Write(" />\r\n                        <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                      </td>\r\n                    </tr>\r\n    ");
 // Edit-only block holding DNS name, FQDN and the optional scan detail rows; its closing brace
 // shares a line with the ftpheader check.
 if(Request["new"] != "1") {
            
            this.WriteUTF8ResourceString(@__w, 47661, 303, true);

                        try {
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["DNSName"].ToString()));
                        }
                        catch (Exception ex) {
            
                        }
            
            this.WriteUTF8ResourceString(@__w, 47964, 331, true);

                        try {
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["FQDN"].ToString()));
                        }
                        catch (Exception ex) {
            
                        }
        @__w.Write("\" /></td>\r\n                    </tr>\r\n                     ");
 // Each scan detail row appears only when its column has text; DBNull prints as an empty string,
 // so null and empty both hide the row. These reads are outside any try, so in edit mode the
 // columns must exist.
 if(!String.IsNullOrEmpty(((assetmaster)(Master)).DsAsset.Rows[0]["sshserver"].ToString())) { 
        @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>SSH Server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
 @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["sshserver"].ToString()));
        @__w.Write("</td>\r\n                    </tr>");
 } 
                        if(!String.IsNullOrEmpty(((assetmaster)(Master)).DsAsset.Rows[0]["snmpoid"].ToString())) { 
        @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Snmp OID:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
 @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["snmpoid"].ToString()));
        @__w.Write("</td>\r\n                    </tr>");
 } 
                        if(!String.IsNullOrEmpty(((assetmaster)(Master)).DsAsset.Rows[0]["httpserver"].ToString())) { 
        @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Http server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
 @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["httpserver"].ToString()));
        @__w.Write("</td>\r\n                    </tr>");
 } 
                        if(!String.IsNullOrEmpty(((assetmaster)(Master)).DsAsset.Rows[0]["httptitle"].ToString())) { 
        @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Http title:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
 @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["httptitle"].ToString()));
        @__w.Write("</td>\r\n                    </tr>");
 } 
                        if(!String.IsNullOrEmpty(((assetmaster)(Master)).DsAsset.Rows[0]["httpsserver"].ToString())) { 
        @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Https server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
 @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["httpsserver"].ToString()));
        @__w.Write("</td>\r\n                    </tr>");
 } 
                        if(!String.IsNullOrEmpty(((assetmaster)(Master)).DsAsset.Rows[0]["smtpheader"].ToString())) { 
        @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Smtp header:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
 @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["smtpheader"].ToString()));
        @__w.Write("</td>\r\n                    </tr>");
 } 
                        if(!String.IsNullOrEmpty(((assetmaster)(Master)).DsAsset.Rows[0]["ftpheader"].ToString())) { 
        @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Ftp header:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
 @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["ftpheader"].ToString()));
        @__w.Write("</td>\r\n                    </tr>");
 } } 
        @__w.Write("\r\n\r\n                    <tr>\r\n                        <td align=\"right\" valign=\"top\"><input id=\"PreventCleanup\" name=\"PreventCleanup\" type=\"checkbox\" ");

                        try {
                            // PreventCleanup uses the same "True" text test as the lock
                            // checkboxes.
                            if(((assetmaster)(Master)).DsAsset.Rows[0]["PreventCleanup"].ToString() == "True") {
           
        @__w.Write(" checked=\"checked\" ");

                            }
                        }catch(Exception e) {

                        }
            
        this.WriteUTF8ResourceString(@__w, 48295, 621, true);

                try{
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["SystemSKU"].ToString()));
                }catch(Exception ex){}
            
        @__w.Write("\" />\r\n                            <input type=\"checkbox\" name=\"lockSystemSKU\" id=\"lockSystemSKU\" ");
 
                        try {
                            if(((assetmaster)(Master)).DsAsset.Rows[0]["LockSystemSKU"].ToString() == "True") {
           
        @__w.Write(" checked=\"checked\" ");

                            }
                        }catch(Exception e) {

                        }
            
        @__w.Write("/>&nbsp;\r\n                            <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 48916, 463, true);

                // Scanner options: the stored Scanserver and each Servername are lowered with the
                // invariant culture before comparing, so a stored 'SCAN1' selects option 'scan1'.
                // No stored server or no row leaves nothing selected.
                foreach (DataRow row in DsScanservers.Rows){
                
        @__w.Write("\r\n                                        <option ");
 
                                try{ if (((assetmaster)(Master)).DsAsset.Rows[0]["Scanserver"].ToString().ToLowerInvariant() == row["Servername"].ToString().ToLowerInvariant()){
                                 
        @__w.Write(" selected=\"selected\" ");
                                }
                                }catch {}
                             
        @__w.Write(" value=\"");

        // Servername serves as both value and label, encoded each time.
        @__w.Write(Server.HtmlEncode(row["Servername"].ToString()));

        @__w.Write("\">");

        @__w.Write(Server.HtmlEncode(row["Servername"].ToString()));
        @__w.Write("</option>\r\n                                 ");

                }
            
            this.WriteUTF8ResourceString(@__w, 49379, 418, true);

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/tag-label.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> Asset groups</strong><br />\r\n                      <select name=\"assetgroups\" id=\"assetgroups\" size=\"12\" multiple=\"multiple\">\r\n                        ");

                // Group id 0 is skipped; the id is cast to int, so the column must hold Int32
                // values or the loop throws. These options carry class notnew, which the
                // DsAllGroups list below does not.
                foreach(DataRow row in DsGroups.Rows) {
                    if((int)row["assetgroupid"] != 0) {
                
        @__w.Write("\r\n                        <option value=\"");

        // The group id is written as the option value without encoding, next to encoded group
        // names in title and text.
        @__w.Write(row["assetgroupid"]);

        @__w.Write("\" title=\"");

            @__w.Write(Server.HtmlEncode(row["assetgroup"].ToString()));

        @__w.Write("\" class=\"notnew\">");

            @__w.Write(Server.HtmlEncode(row["assetgroup"].ToString()));

        @__w.Write("</option>\r\n                        ");

                    }
                }
            
            this.WriteUTF8ResourceString(@__w, 49797, 353, true);

        @__w.Write(GARTATRO.General.PathPrefix());
        
            this.WriteUTF8ResourceString(@__w, 50150, 268, true);

                // Second group list from DsAllGroups, built with the same id 0 rule but without
                // the notnew class.
                foreach(DataRow row in DsAllGroups.Rows) {
                    if((int)row["assetgroupid"] != 0) {
                
        @__w.Write("\r\n                        <option title=\"");

            @__w.Write(Server.HtmlEncode(row["assetgroup"].ToString()));

        @__w.Write("\" value=\"");

        @__w.Write(row["assetgroupid"]);

        @__w.Write("\">");

            @__w.Write(Server.HtmlEncode(row["assetgroup"].ToString()));

        @__w.Write("</option>\r\n                        ");

                    }
                }
        @__w.Write("\r\n                      </select>\r\n                  \r\n                      <br/>");
 
                    // The link to group settings is shown only to users in the SiteConfiguration
                    // role.
                    if(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.SiteConfiguration)) {
                        
        @__w.Write("<div style=\"float:right\"><a href=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("configuration/AssetGroups/\" class=\"sml\">edit groups</a></div>");

                    }
                    
        @__w.Write("\r\n                      </td>\r\n                  </tr>\r\n                </table>\r\n           <div id=\"relationspacer\"style=\"float:left;\">\r\n             <strong id=\"assetRelationstitle\" style=\"margin-left: 10px;\"><img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());
       
            
            this.WriteUTF8ResourceString(@__w, 50418, 3956, true);

                 // A placeholder row appears only when there are neither child nor parent
                 // relations; otherwise child rows are written first, then parent rows.
                 if (((assetmaster)Master).DsAssetRelationsChildren.Rows.Count == 0 && ((assetmaster)Master).DsAssetRelationsParents.Rows.Count == 0){
            
        @__w.Write("\r\n                                        <tr id=\"noAssetRelations\" style=\"margin-left:20px\"><td></td><td>No asset relations yet.</td></tr>\r\n                                    ");
 
                                } else {
                foreach (DataRow rowChildren in ((assetmaster)Master).DsAssetRelationsChildren.Rows) {

                                                    
            
        @__w.Write("\r\n      \r\n                                                <tr ");
 // Tel drives row striping: a row gets class ne when Tel is even, and Tel grows by one per row, so
 // striping carries on from children into parents and then into user relations. This method only
 // increments it.
 if (Tel % 2 == 0) { 
        @__w.Write("class=\"ne\" ");
 } 
        @__w.Write(">\r\n                                                  <td");
 @__w.Write("><img");
 @__w.Write(" width=\"16\"");
 @__w.Write(" height=\"16\"");
 @__w.Write(" valign=\"top\"");
 @__w.Write(" style=\"margin-top:2px\"");
 @__w.Write(" src=\"");
 @__w.Write(GARTATRO.General.PathPrefix());
 @__w.Write("images/hand-point.png\"");
 // Input ids and names end in RelationID, e.g. startdateasset42 and comments42 for relation 42,
 // which ties each posted field to its relation.
 @__w.Write("/></td>\r\n                                                    <td class=\"editablefield startdate\">\r\n                                                        <input class=\"startdateinput stylish\" type=\"text\" id=\"startdateasset");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["RelationID"]));
 @__w.Write("\" name=\"startdateasset");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["RelationID"]));
 @__w.Write("\" value=\"");
 // The start date is cast to DateTime and formatted with the user's DateFormat; DBNull throws and
 // the value stays blank. It is written twice: as the input value and as visible text.
 try { @__w.Write(HttpUtility.HtmlEncode(((DateTime)rowChildren["startDate"]).ToString(GARTATRO.User.Current().DateFormat))); } catch { }
 @__w.Write("\" />\r\n                                                        ");
 try { @__w.Write(HttpUtility.HtmlEncode(((DateTime)rowChildren["startDate"]).ToString(GARTATRO.User.Current().DateFormat))); } catch { }
 @__w.Write("\r\n                                                    </td>\r\n                                                  <td");
 @__w.Write(">\r\n                                                    This asset\r\n                                                    <input id=\"comments");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["RelationID"]));
 @__w.Write("\" name=\"comments");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["RelationID"]));
 @__w.Write("\" value=\"");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["Comments"]));

             
            this.WriteUTF8ResourceString(@__w, 54374, 282, true);

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/");

        // Relation icons come from the iconType and iconChild columns, encoded into paths under
        // images/.
        @__w.Write(HttpUtility.HtmlEncode(rowChildren["iconType"]));

        @__w.Write("\"/></td>\r\n                                                  <td");
 @__w.Write(" class=\"lef\"");
 @__w.Write(">");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["Type"]));
 @__w.Write("</td>\r\n                                                  <td");
 @__w.Write(" width=\"20\"");
 @__w.Write(" align=\"center\"");
 @__w.Write(" class=\"stippel\"");
 @__w.Write(" style=\"border-left: 1px dotted #E1E1E1;\"");
 @__w.Write("><img");
 @__w.Write(" width=\"16\"");
 @__w.Write(" height=\"16\"");
 @__w.Write(" valign=\"top\"");
 @__w.Write(" style=\"margin-top:2px\"");
 @__w.Write(" src=\"");
 @__w.Write(GARTATRO.General.PathPrefix());
 @__w.Write("images/");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["iconChild"]));
 @__w.Write("\"");
 @__w.Write("/></td>\r\n                                                  <td");
 @__w.Write(" class=\"lef\"");
 @__w.Write("><a");
 @__w.Write(" style=\"white-space: normal;\"");
 @__w.Write(" class=\"popup\"");
 @__w.Write(" rel=\"");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["ChildAssetID"]));
 @__w.Write("\"");
 @__w.Write(" href=\"");
 @__w.Write(GARTATRO.General.PathPrefix());
 @__w.Write("asset.aspx?assetid=");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["ChildAssetID"]));
 @__w.Write("\"");
 @__w.Write(">");
 // Names longer than 22 characters are cut to 20 plus '...': a 25-character name shows as 23
 // characters, while a 22-character name stays whole.
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["ChildAssetName"].ToString().Length > 22 ? rowChildren["ChildAssetName"].ToString().Substring(0, 20) + "..." : rowChildren["ChildAssetName"].ToString()));
 @__w.Write("</a></td>\r\n                                                  <td");
 @__w.Write(" class=\"lef changeComment editablefield\"");
 @__w.Write(" title=\"click to alter\"");
 @__w.Write(">\r\n                                                    ");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["Comments"]));
 @__w.Write("\r\n                                                  </td>\r\n                                                  <td");
 @__w.Write(" class=\"lef\"");
 @__w.Write(" style=\"white-space: nowrap\"");
 @__w.Write("><a");
 @__w.Write(" style=\"white-space: normal;\"");
 @__w.Write(" class=\"deleteAssetRelation\"");
 @__w.Write(" href=\"");
 // The delete link carries RelationID in both href and rel.
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["RelationID"]));
 @__w.Write("\"");
 @__w.Write(" rel=\"");
 @__w.Write(HttpUtility.HtmlEncode(rowChildren["RelationID"]));
 @__w.Write("\"");
 @__w.Write("><img");
 @__w.Write(" width=\"16\"");
 @__w.Write(" height=\"16\"");
 @__w.Write(" alt=\"\"");
 @__w.Write(" src=\"");
 @__w.Write(GARTATRO.General.PathPrefix());
 @__w.Write("images/delete16.png\"");
 @__w.Write("></a></td>\r\n                                                </tr>\r\n     \r\n                                              ");
 
                        Tel += 1;
                    }
                    
                   
                    // Parent rows repeat the child row layout but show iconParent, link to
                    // ParentAssetID and truncate ParentAssetName by the same 22 and 20 character
                    // rule.
                    foreach (DataRow rowParents in ((assetmaster)Master).DsAssetRelationsParents.Rows) {

                                                    
            
        @__w.Write("\r\n      \r\n                                                <tr ");
 if (Tel % 2 == 0) { 
        @__w.Write("class=\"ne\" ");
 } 
        @__w.Write(">\r\n                                                  <td");
 @__w.Write(" width=\"20\"");
 @__w.Write(" align=\"center\"");
 @__w.Write(" class=\"stippel\"");
 @__w.Write("><img");
 @__w.Write(" width=\"16\"");
 @__w.Write(" height=\"16\"");
 @__w.Write(" valign=\"top\"");
 @__w.Write(" style=\"margin-top:2px\"");
 @__w.Write(" src=\"");
 @__w.Write(GARTATRO.General.PathPrefix());
 @__w.Write("images/hand-point.png\"");
 @__w.Write("/></td>\r\n                                                    <td class=\"editablefield startdate\">\r\n                                                         <input class=\"startdateinput stylish\" type=\"text\" id=\"startdateasset");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["RelationID"]));
 @__w.Write("\" name=\"startdateasset");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["RelationID"]));
 @__w.Write("\" value=\"");
 try { @__w.Write(HttpUtility.HtmlEncode(((DateTime)rowParents["startDate"]).ToString(GARTATRO.User.Current().DateFormat))); } catch { }
 @__w.Write("\" />\r\n                                                        ");
 try { @__w.Write(HttpUtility.HtmlEncode(((DateTime)rowParents["startDate"]).ToString(GARTATRO.User.Current().DateFormat))); } catch { }

             
            this.WriteUTF8ResourceString(@__w, 54656, 316, true);

                                                            // Comment input id and name for a parent relation
                                                            // end in its RelationID, as for children.
                                                            @__w.Write(HttpUtility.HtmlEncode(rowParents["RelationID"]));
 @__w.Write("\" name=\"comments");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["RelationID"]));
 @__w.Write("\" value=\"");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["Comments"]));

             
            this.WriteUTF8ResourceString(@__w, 54972, 282, true);

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/");

        @__w.Write(HttpUtility.HtmlEncode(rowParents["iconType"]));

        @__w.Write("\"/></td>\r\n                                                  <td");
 @__w.Write(" class=\"lef\"");
 @__w.Write(">");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["Type"]));
 @__w.Write("</td>\r\n                                                  <td");
 @__w.Write(" width=\"20\"");
 @__w.Write(" align=\"center\"");
 @__w.Write(" class=\"stippel\"");
 @__w.Write(" style=\"border-left: 1px dotted #E1E1E1;\"");
 @__w.Write("><img");
 @__w.Write(" width=\"16\"");
 @__w.Write(" height=\"16\"");
 @__w.Write(" valign=\"top\"");
 @__w.Write(" style=\"margin-top:2px\"");
 @__w.Write(" src=\"");
 @__w.Write(GARTATRO.General.PathPrefix());
 @__w.Write("images/");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["iconParent"]));
 @__w.Write("\"");
 @__w.Write("/></td>\r\n                                                  <td");
 @__w.Write(" class=\"lef\"");
 @__w.Write("><a");
 @__w.Write(" style=\"white-space: normal;\"");
 @__w.Write(" class=\"popup\"");
 @__w.Write(" rel=\"");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["ParentAssetID"]));
 @__w.Write("\"");
 @__w.Write(" href=\"");
 @__w.Write(GARTATRO.General.PathPrefix());
 @__w.Write("asset.aspx?assetid=");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["ParentAssetID"]));
 @__w.Write("\"");
 @__w.Write(">");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["ParentAssetName"].ToString().Length > 22 ? rowParents["ParentAssetName"].ToString().Substring(0, 20) + "..." : rowParents["ParentAssetName"].ToString()));
 @__w.Write("</a></td>\r\n                                                  <td");
 @__w.Write(" class=\"lef changeComment editablefield\"");
 @__w.Write(" title=\"click to alter\"");
 @__w.Write(">\r\n                                                    ");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["Comments"]));
 @__w.Write("\r\n                                                </td>\r\n                                                  <td");
 @__w.Write(" class=\"lef\"");
 @__w.Write(" style=\"white-space: nowrap\"");
 @__w.Write("><a");
 @__w.Write(" class=\"deleteAssetRelation\"");
 @__w.Write(" href=\"");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["RelationID"]));
 @__w.Write("\"");
 @__w.Write(" rel=\"");
 @__w.Write(HttpUtility.HtmlEncode(rowParents["RelationID"]));
 @__w.Write("\"");
 @__w.Write("><img");
 @__w.Write(" width=\"16\"");
 @__w.Write(" height=\"16\"");
 @__w.Write(" alt=\"\"");
 @__w.Write(" src=\"");
 @__w.Write(GARTATRO.General.PathPrefix());
 @__w.Write("images/delete16.png\"");
 @__w.Write("></a></td>\r\n                                                </tr>\r\n     \r\n                                              ");
 
                                                Tel += 1;
                                                }   }
            
            this.WriteUTF8ResourceString(@__w, 55254, 991, true);

                                        // Relation type options carry the type id as value and its
                                        // icon name in data-icon.
                                        foreach (DataRow row in DsRelationTypes.Rows){
                                    
        @__w.Write("\r\n                                    <option value=\"");

        @__w.Write(HttpUtility.HtmlEncode(row["RelationTypeID"]));

        @__w.Write("\" data-icon=\"");

        @__w.Write(HttpUtility.HtmlEncode(row["iconType"]));

        @__w.Write("\">");

        @__w.Write(HttpUtility.HtmlEncode(row["Name"]));

        @__w.Write("</option>\r\n                                ");

                                        }
            
            this.WriteUTF8ResourceString(@__w, 56245, 1098, true);

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 57343, 3190, true);

                // User relations: a placeholder row when there are none, otherwise one striped row
                // each, continuing the same Tel count.
                if (((assetmaster)Master).DsUserRelations.Rows.Count == 0){
            
        @__w.Write("\r\n                                        <tr id=\"noUserRelations\" style=\"margin-left:20px\"><td></td><td>No user relations yet.</td></tr>\r\n                                    ");

                        } else { 
                            foreach (DataRow userRelations in ((assetmaster)Master).DsUserRelations.Rows) {
                                
            
        @__w.Write("\r\n      \r\n                                                <tr ");

                                if (Tel % 2 == 0) {    
        @__w.Write("class=\"ne\" ");

                            }
        @__w.Write(">\r\n                                                    <td ");
        @__w.Write("width=\"20\"");
        @__w.Write(" ");
        @__w.Write("align=\"center\"");
        @__w.Write(" ");
        @__w.Write("class=\"stippel\"");
        @__w.Write("><img ");
        @__w.Write("width=\"16\"");
        @__w.Write(" ");
        @__w.Write("height=\"16\"");
        @__w.Write(" ");
        @__w.Write("valign=\"top\"");
        @__w.Write(" ");
        @__w.Write("style=\"margin-top:2px\"");
        @__w.Write(" ");
        @__w.Write("src=\"");
        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/");

        @__w.Write(HttpUtility.HtmlEncode(userRelations["iconType"]));
        
            this.WriteUTF8ResourceString(@__w, 60533, 311, true);

                                                                    @__w.Write(HttpUtility.HtmlEncode(userRelations["RelationID"]));
        @__w.Write("\" name=\"startdate");
        @__w.Write(HttpUtility.HtmlEncode(userRelations["RelationID"]));
        @__w.Write("\" value=\"");
        // Start dates for user relations use the same cast and DateFormat, with inputs named
        // startdate plus RelationID and the date repeated as visible text.
        try { @__w.Write(HttpUtility.HtmlEncode(((DateTime)userRelations["startDate"]).ToString(GARTATRO.User.Current().DateFormat))); } catch { }

        @__w.Write("\" />\r\n                                                                  ");
        try { @__w.Write(HttpUtility.HtmlEncode(((DateTime)userRelations["startDate"]).ToString(GARTATRO.User.Current().DateFormat))); } catch { }

        @__w.Write("\r\n                                                    </td>\r\n                                                    <td ");
        @__w.Write("class=\"lef\"");
        @__w.Write(">\r\n                                                        ");
        @__w.Write(HttpUtility.HtmlEncode(userRelations["Type"]));

        @__w.Write("\r\n                                                        <input id=\"usercomments");
        // Comment inputs for user relations are named usercomments plus RelationID, apart from the
        // comments fields of asset relations.
        @__w.Write(HttpUtility.HtmlEncode(userRelations["RelationID"]));
        @__w.Write("\" name=\"usercomments");
        @__w.Write(HttpUtility.HtmlEncode(userRelations["RelationID"]));
        @__w.Write("\" value=\"");
        @__w.Write(HttpUtility.HtmlEncode(userRelations["Comments"]));

            this.WriteUTF8ResourceString(@__w, 60844, 286, true);

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/users.png\"/></td>\r\n                                                    <td ");
        @__w.Write("class=\"lef\"");
        @__w.Write(">\r\n                                                    ");
 // Domain '..' with user name 'Unauthenticated' is shown as the plain text Built-in Admin instead
 // of a user link.
 if (!(userRelations["UserDomain"].ToString() == ".." && userRelations["UserName"].ToString() == "Unauthenticated")) { 

        @__w.Write("\r\n                                                    <a ");
        @__w.Write("style=\"color: #0084B4;\"");
        @__w.Write(" ");
        @__w.Write("class=\"popup\"");
        @__w.Write(" ");
        // rel reads 'u||domain||name' with each part URL-encoded; UrlEncode turns '|' into %7c, so
        // a bar inside a name cannot pass for a separator. Domain CORP with user 'a b' gives
        // u||CORP||a+b.
        @__w.Write("rel=\"u||");
        @__w.Write(HttpUtility.UrlEncode(userRelations["UserDomain"].ToString()));
        @__w.Write("||");
        @__w.Write(HttpUtility.UrlEncode(userRelations["UserName"].ToString()));
        @__w.Write("\"");
        @__w.Write(" ");
        @__w.Write("href=\"");
        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("user.aspx?username=");
        @__w.Write(HttpUtility.HtmlEncode(userRelations["UserName"]));
        @__w.Write("&amp;userdomain=");
        @__w.Write(HttpUtility.HtmlEncode(userRelations["UserDomain"]));
        @__w.Write("\"");
        @__w.Write(">");
        // The displayed user name is truncated by the same 22 and 20 character rule as asset
        // names.
        @__w.Write(HttpUtility.HtmlEncode(userRelations["User"].ToString().Length > 22 ? userRelations["User"].ToString().Substring(0, 20) + "..." : userRelations["User"].ToString()));

        @__w.Write("</a>\r\n                                                    ");
 } else { 

        @__w.Write("\r\n                                                        <span>Built-in Admin</span>\r\n                                                    ");
 } 

        @__w.Write("\r\n                                                    </td>\r\n                                                    <td ");
        @__w.Write("class=\"lef changeComment editablefield\"");
        @__w.Write(" ");
        @__w.Write("title=\"click to alter\"");
        @__w.Write(">\r\n                                                        ");
        @__w.Write(HttpUtility.HtmlEncode(userRelations["Comments"]));

        @__w.Write("\r\n                                                    </td>\r\n                                                    <td ");
        @__w.Write("class=\"lef\"");
        @__w.Write(" ");
        @__w.Write("style=\"white-space: nowrap\"");
        @__w.Write("><a ");
        @__w.Write("class=\"deleteUserRelation\"");
        @__w.Write(" ");
        @__w.Write("href=\"");
        @__w.Write(HttpUtility.HtmlEncode(userRelations["RelationID"]));
        @__w.Write("\"");
        @__w.Write(" ");
        @__w.Write("rel=\"");
        @__w.Write(HttpUtility.HtmlEncode(userRelations["RelationID"]));
        @__w.Write("\"");
        @__w.Write("><img ");
        @__w.Write("width=\"16\"");
        @__w.Write(" ");
        @__w.Write("height=\"16\"");
        @__w.Write(" ");
        @__w.Write("alt=\"\"");
        @__w.Write(" ");
        @__w.Write("src=\"");
        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("images/delete16.png\"");
        @__w.Write("></a></td>\r\n                                                </tr>  \r\n\r\n                                                ");

                            Tel += 1;
                        }   
                    }
            
            this.WriteUTF8ResourceString(@__w, 61130, 710, true);

                                            // The same relation types are listed again for the
                                            // user relation picker.
                                            foreach (DataRow row in DsRelationTypes.Rows){
            
        @__w.Write("\r\n                                    <option value=\"");

        @__w.Write(HttpUtility.HtmlEncode(row["RelationTypeID"]));

        @__w.Write("\" data-icon=\"");

        @__w.Write(HttpUtility.HtmlEncode(row["iconType"]));

        @__w.Write("\">");

        @__w.Write(HttpUtility.HtmlEncode(row["Name"]));

        @__w.Write("</option>\r\n                                ");

                                        }
            
            this.WriteUTF8ResourceString(@__w, 61840, 1508, true);

                        try{
            // Description and comments are written as encoded textarea content; a missing row
            // leaves them empty.
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Description"].ToString()));
            }catch(Exception ex){}
        @__w.Write("</textarea>\r\n                            <br/>\r\n                            <input id=\"descriptionlock\" name=\"descriptionlock\" type=\"checkbox\" ");
 

                        try {
                        if(((assetmaster)(Master)).DsAsset.Rows[0]["DescriptionLock"].ToString() == "True"){
                        
        @__w.Write(" checked=\"checked\" ");

                        }
                        }catch(Exception ex){}
                    
        @__w.Write(" />\r\n                            <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());
        
            this.WriteUTF8ResourceString(@__w, 63348, 444, true);

                        try{
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["comments"].ToString()));
                        }
                        catch(Exception ex){}
                    
            this.WriteUTF8ResourceString(@__w, 63792, 680, true);

                        try {
            // Purchase date text passes through FormatDateTime; a missing row or column throws and
            // leaves the input empty, and the lock checkbox follows.
            @__w.Write(GARTATRO.WS.EditAsset.FormatDateTime(((assetmaster)(Master)).DsAsset.Rows[0]["PurchaseDate"].ToString()));
                        }
                        catch (Exception ex) {
            
                        }
                    
        @__w.Write("\"/> \r\n                    <input name=\"PurchaseDateLock\" id=\"PurchaseDateLock\" type=\"checkbox\" ");
 

                    try {
                    if(((assetmaster)(Master)).DsAsset.Rows[0]["PurchaseDateLock"].ToString() == "True"){
                    
        @__w.Write(" checked=\"checked\" ");

                    }
                    }catch(Exception ex){}
                
        @__w.Write(" />\r\n                    <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 64472, 466, true);

                        try {
            // Warranty date follows the purchase date pattern, with its own lock column.
            @__w.Write(GARTATRO.WS.EditAsset.FormatDateTime(((assetmaster)(Master)).DsAsset.Rows[0]["Warrantydate"].ToString()));
                        }
                        catch(Exception ex){
                        }
                    
        @__w.Write("\"/>\r\n                    <input name=\"WarrantyDateLock\" id=\"WarrantyDateLock\" type=\"checkbox\" ");
 

                    try {
                    if(((assetmaster)(Master)).DsAsset.Rows[0]["WarrantyDateLock"].ToString() == "True"){
                        
        @__w.Write(" checked=\"checked\" ");

                    }
                    }catch(Exception ex){}
                
        @__w.Write(" />\r\n                    <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 64938, 455, true);

                        try
                        {
            // Contact and location inputs are each followed by a lock checkbox ticked when the
            // lock column reads "True".
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Contact"].ToString()));
                        } catch(Exception ex)
                        {}
        @__w.Write("\" />\r\n                        <input name=\"contactlock\" id=\"contactlock\" type=\"checkbox\" ");
 
                        try
                        {
                        if(((assetmaster)(Master)).DsAsset.Rows[0]["ContactLock"].ToString() == "True")
                        {
                        
        @__w.Write(" checked=\"checked\" ");

                        }
                        }catch(Exception ex){}
                    
        @__w.Write(" />\r\n                      <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 65393, 421, true);

                        try
                        {
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Location"].ToString()));
                        } catch(Exception ex)
                        {}
                    
        @__w.Write("\" />\r\n                    <input name=\"locationlock\" id=\"locationlock\" type=\"checkbox\" ");
 

                    try
                    {
                    if(((assetmaster)(Master)).DsAsset.Rows[0]["LocationLock"].ToString() == "True"){
                        
        @__w.Write(" checked=\"checked\" ");

                    }
                    }catch(Exception ex){}
                
        @__w.Write(" />\r\n                  <img src=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

            this.WriteUTF8ResourceString(@__w, 65814, 400, true);

                        try
                        {
                            
            // Building, department, branch office, bar code and order number are plain encoded
            // inputs without lock checkboxes.
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Building"].ToString()));
                        } catch(Exception ex)
                        {
                        }
                    
            this.WriteUTF8ResourceString(@__w, 66214, 347, true);

                        try
                        {
                            
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Department"].ToString()));
                        } catch(Exception ex)
                        {
                        }
                    
            this.WriteUTF8ResourceString(@__w, 66561, 356, true);

                        try
                        {
                            
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Branchoffice"].ToString()));
                        } catch(Exception ex)
                        {
                        }
                    
            this.WriteUTF8ResourceString(@__w, 66917, 338, true);

                        try
                        {
                            
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["BarCode"].ToString()));
                        } catch(Exception ex)
                        {
                        }
                    
            this.WriteUTF8ResourceString(@__w, 67255, 334, true);

                        try
                        {
                            
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["OrderNumber"].ToString()));
                        } catch(Exception ex)
                        {
                        }
                    
            this.WriteUTF8ResourceString(@__w, 67589, 380, true);

                        try
                        {
            // Last patched, last full backup and last full image dates all go through
            // FormatDateTime in the same way.
            @__w.Write(GARTATRO.WS.EditAsset.FormatDateTime(((assetmaster)(Master)).DsAsset.Rows[0]["LastPatched"].ToString()));
                        } catch (Exception ex)
                        {
                        }
                    
            this.WriteUTF8ResourceString(@__w, 67969, 380, true);

                        try
                        {
            @__w.Write(GARTATRO.WS.EditAsset.FormatDateTime(((assetmaster)(Master)).DsAsset.Rows[0]["LastFullbackup"].ToString()));
                        }catch(Exception ex)
                        {
                        }
                    
            this.WriteUTF8ResourceString(@__w, 68349, 377, true);

                        try
                        {
            @__w.Write(GARTATRO.WS.EditAsset.FormatDateTime(((assetmaster)(Master)).DsAsset.Rows[0]["LastFullimage"].ToString()));

                        } catch(Exception ex)
                        {
                        }
                    
        @__w.Write("\" /></td>\r\n                </tr>              \r\n               \r\n              </table>\r\n\r\n                <div align=\"center\" style=\"margin-top: 15px; position: relative\">\r\n                    ");
 
                        // Picture path: new mode keeps the fixed default; edit mode uses
                        // assetpictures\ plus AssetID and .jpg, e.g. assetpictures\42.jpg for
                        // asset 42. Both the lightbox link and the delete icon depend on that file
                        // existing at the mapped path.
                        string assetPicturePath = @"assetpictures\void";
                        if(Request["new"] != "1") { 
                            assetPicturePath = @"assetpictures\" + ((assetmaster)Master).DsAsset.Rows[0]["AssetID"] + ".jpg";
                        }
                    
        @__w.Write("\r\n                    <a ");
 // An existing file makes the thumbnail open the full picture in the lightbox; otherwise the link
 // goes to '#'.
 if(File.Exists(Server.MapPath(assetPicturePath))){ 
        @__w.Write("href=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("assetpictures/");

        @__w.Write(HttpUtility.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["AssetID"]));

        @__w.Write(".jpg\" rel=\"lightbox\" ");
 } 
        else {
        @__w.Write(" href=\"#\" ");
 }
        // The thumbnail URL uses AssetID, or -9999999 when no row can be read; ddd is a random
        // value from 0 to 9999, so the URL usually differs on each render.
        @__w.Write(">\r\n                        <img src=\"Thumbnail.aspx?assetid=");
 try{
        @__w.Write(HttpUtility.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["AssetID"]));
        }catch{
        @__w.Write("-9999999");
        }
        @__w.Write("&size=100&ddd=");

        @__w.Write(HttpUtility.HtmlEncode(new Random().Next(0, 10000)));

        @__w.Write("\" alt=\"\"  hspace=\"6\" class=\"picbox\" id=\"assetPicture\" ");
 @__w.Write("/>\r\n                    </a>\r\n                    <br />\r\n                    <div>\r\n                        <p id=\"imgInfo\" style=\"width: 16px;\">");
 // The delete icon is written only when the picture file exists, by the same test as the link
 // above.
 if(File.Exists(Server.MapPath(assetPicturePath))){ 
        @__w.Write("<a id=\"imgDel\" href=\"#\"><img alt=\"delete\" src=\"");
 @__w.Write(GARTATRO.General.PathPrefix()); 
        @__w.Write("images/delete16.png\"/></a>");
 } 
        // imgUpload ends in AssetID in edit mode and in nothing in new mode, where the head script
        // appends tempid in the browser.
        @__w.Write("</p>\r\n                        <a id=\"imgUpload\" href=\"");
 @__w.Write(GARTATRO.General.PathPrefix()); 
        @__w.Write("AssetActions.aspx?action=imgupload&assetid=");

        try{
        @__w.Write(HttpUtility.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["AssetID"]));
        }catch{
        }

            this.WriteUTF8ResourceString(@__w, 68726, 563, true);

            // values starts empty and is refilled from each field's Values column before the
            // switch reads it.
            String[] values = new String[] { };
            int i;
            
            // Twenty custom fields, i = 1 to 20; DsCustomNames must hold at least 20 rows, since
            // Rows[i-1] is read outside any try. Row i-1 supplies label, type, values and info,
            // while the asset's value comes from column Custom + i, e.g. Custom7.
            for (i = 1; i < 21; i++)
            {
            
        @__w.Write("\r\n              \r\n                <tr>\r\n                  <td width=\"84\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n                        ");
 
                        string customName = ((assetmaster)(Master)).DsCustomNames.Rows[i-1]["Displayname"].ToString();
                    
        @__w.Write("\r\n                        <strong>");

        // An empty display name falls back to a two-digit label: i = 7 gives Custom07, i = 12
        // gives Custom12. The column name read for the value is not padded.
        @__w.Write(Server.HtmlEncode(customName == "" ? "Custom" + (i > 9 ? "" : "0") + i.ToString() : customName));

        @__w.Write(":</strong>\r\n                  </td>\r\n                  <td align=\"left\" class=\"stippel\" style=\"white-space: nowrap;\">\r\n                    ");
 
                    // Values is split on commas: 'Red,Green,Blue' gives three choices, while an
                    // empty Values gives one empty string, so a radio or select field then shows
                    // one blank choice.
                    values = ((assetmaster)(Master)).DsCustomNames.Rows[i-1]["Values"].ToString().Split(new char[] { ',' }); 
                    // The type code picks the editor: 0 text, 1 textarea, 2 date, 3 checkbox, 4
                    // select, 5 radio, 7 number with currency symbol, 8 number, 9 time; any other
                    // code renders the link-style text box. Each case opens a div that the markup
                    // after the switch closes.
                    switch(((assetmaster)(Master)).DsCustomNames.Rows[i-1]["Type"].ToString()) {
                        case "0":
                        
        @__w.Write("<div><input name=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" type=\"text\" id=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" class=\"stylish\" style=\"width:175px;\" value=\"");

                        try
                        {
                            
        @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Custom" + i].ToString()));

                        } catch(Exception ex)
                        {
                        }
                        
        @__w.Write("\" />");

                        break;
                        case "1":
                        
        @__w.Write("<div><textarea name=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" multiple=\"true\" rows=\"5\" type=\"text\" class=\"stylish\" id=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" style=\"width:171px;\">");

                        try
                        {
                            
        @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Custom" + i].ToString()));

                        } catch(Exception ex)
                        {
                        }
                        
        @__w.Write("</textarea>");

                        break;
                        case "2":
                        
        @__w.Write("\r\n                                    <div style=\"width: 200px;\">\r\n                                        <input class=\"datepicker stylish\" type=\"text\" name=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" id=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" style=\"width:100px;\" value=\"");

                        try
                        {
            // Date fields pass the stored text through FormatDateTime and include a hidden Invalid
            // Date label for the client check.
            @__w.Write(GARTATRO.WS.EditAsset.FormatDateTime(((assetmaster)(Master)).DsAsset.Rows[0]["Custom" + i].ToString()));

                        }catch(Exception ex)
                        {
                            }
                        
        @__w.Write("\"/>\r\n                                        <label style=\"width: 65px; color:red;\" class=\"hide\">Invalid Date.</label>\r\n                                    \r\n                                    ");

                                break;
                        case "3":
                        
        @__w.Write("<div><input type=\"checkbox\" style=\"margin-left: 1px;\" name=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" id=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" ");
 
                        try
                        {
                        // A checkbox is ticked only for the exact text 'yes'; 'Yes' or 'true'
                        // leave it clear.
                        if(((assetmaster)(Master)).DsAsset.Rows[0]["Custom" + i].ToString() == "yes"){
                        
        @__w.Write("checked=\"checked\"");

                        }
                        }catch(Exception ex){}
                        
        @__w.Write("/>");

                        break;
                        case "5":
                        
        @__w.Write("\r\n                                    <div style=\"width:200px;\">\r\n                                       ");

                                        // One radio per value, with ids customfield{i}r{j} matched
                                        // by each label's for; both sides are trimmed before
                                        // comparing, so a stored ' Red' checks 'Red'.
                                        for(int j = 0; j < values.Length; j++) {
                                    
        @__w.Write("<div style=\"width:180px; float: left; margin-bottom: 5px; min-height: 15px;\"><input type=\"radio\" style=\"margin-left: 1px; float: left;\" name=\"customfield");

                                            @__w.Write(i);
        @__w.Write("\" value=\"");

                                            @__w.Write(HttpUtility.HtmlEncode(values[j]));
        @__w.Write("\" id=\"customfield");

                                            @__w.Write(i);
        @__w.Write("r");

                                            @__w.Write(j);
        @__w.Write("\" ");

                                        try
                                        {
                                            if(((assetmaster)(Master)).DsAsset.Rows[0]["Custom" + i].ToString().Trim() ==
                                                values[j].ToString(CultureInfo.InvariantCulture).Trim())
                                        {
                                                
        @__w.Write("checked=\"checked\"");

                                            }
                                        } catch(Exception ex)
                                        {}
                                        
        @__w.Write("/><label style=\"margin-right: 10px; margin-left:2px; clear:none; display:block;\" for=\"customfield");

                                            @__w.Write(i);
        @__w.Write("r");

                                            @__w.Write(j);
        @__w.Write("\">");

                                            @__w.Write(HttpUtility.HtmlEncode(values[j]));
        @__w.Write("</label></div>");

                                        }
                                    
                                        break;
                        case "4":
                        
        @__w.Write("<div>\r\n                                   <select id=\"customfield");

                                        @__w.Write(i);
        @__w.Write("\" name=\"customfield");

                                        @__w.Write(i);
        // The select begins with an empty 'None selected...' option, so an unset field posts an
        // empty value; a choice is selected when it equals the stored value after trimming.
        @__w.Write("\" style=\"max-width:177px;\">\r\n                                       <option value=\"\">None selected...</option>\r\n                                       ");

                                        for(int k = 0; k < values.Length; k++)
                                        {
                                        
        @__w.Write("\r\n                                              <option value=\"");

                                            @__w.Write(HttpUtility.HtmlEncode(values[k]));
        @__w.Write("\" ");

                                                try
                                                {
                                                    if(values[k].Trim() ==
                                                    ((assetmaster)(Master)).DsAsset.Rows[0]["Custom" + i].ToString().Trim())
                                                {
                                                
        @__w.Write(" selected='selected'");

                                                }
                                                }catch(Exception ex){}
                                                
        @__w.Write(">");

                                            @__w.Write(HttpUtility.HtmlEncode(values[k]));
        @__w.Write("</option>\r\n                                          ");

                                        }
                                    
        @__w.Write("\r\n                                   </select>\r\n                               ");

                                    break;
                        case "7":
                        
        @__w.Write("<div><input class=\"number stylish\" name=\"customfield");

                        @__w.Write(i);
        @__w.Write("\"  type=\"text\" id=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" style=\"width:71px;\" value=\"");

                        try
                        {
                            
        // The stored text is parsed as a double in the current culture and written back as a
        // number; empty or non-numeric text throws and the input stays blank. In a culture with
        // '.' as decimal point, '12.50' comes back as 12.5.
        @__w.Write(double.Parse(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Custom" + i].ToString())));

                        } catch(Exception ex)
                        {
                        }
                        
        @__w.Write("\" />");
 // The current culture's currency symbol follows the input as plain text.
 @__w.Write(HttpUtility.HtmlEncode(HttpContext.Current.Server.HtmlEncode(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol)));

                        break;
                        case "8":
                        
        @__w.Write("<div><input class=\"number numeric stylish\" name=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" type=\"text\" id=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" style=\"width:80px;\" value=\"");

                        try
                        {
                            
        // Type 8 parses and writes the value like type 7 but adds the numeric class and no
        // currency symbol.
        @__w.Write(double.Parse(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Custom" + i].ToString())));

                        } catch(Exception ex)
                        {
                        }

                        
        @__w.Write("\" />");

                        break;
                        case "9":
                        
        @__w.Write("\r\n                                    <div style=\"width: 200px;\">\r\n                                        <input class=\"time stylish\" name=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" id=\"customfield");

                        @__w.Write(i);
        @__w.Write("\" style=\"width: 80px;\" value=\"");

                        try
                        {
            // Time fields write the stored text unchanged apart from encoding and include a hidden
            // Invalid Time label.
            @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Custom" + i].ToString()));
                        }catch(Exception ex)
                        {
                            }
                        
        @__w.Write("\"/>\r\n                                        <label style=\"width: 65px; color:red;\" class=\"hide\">Invalid Time.</label>\r\n                                    \r\n                                    ");

                                break;
                        default:
                        
        @__w.Write("\r\n                                <div>\r\n                                    <input class=\"customLink stylish\" type=\"text\" style=\"color:#0084B4; width:175px;\" name=\"customfield");

                        @__w.Write(i);
        // The link-style box still posts under customfield plus i, like the other types.
        @__w.Write("\"id=\"Text1\" style=\"width:175px;\" value=\"");

                        try
                        {
                            
        @__w.Write(Server.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Custom" + i].ToString()));

                        } catch(Exception ex)
                        {
                        }
                        
        @__w.Write("\"/>\r\n                                \r\n                               ");

                                break;
        
                        }
                        
 // The info balloon appears only when the field's Info text is not empty; the text is encoded
 // twice and prefixed with '1' in rel, so an '&' reaches the markup as &amp;amp;.
 if(((assetmaster)(Master)).DsCustomNames.Rows[i-1]["Info"].ToString() != "") { 
        @__w.Write("\r\n                                <span><img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
 @__w.Write(GARTATRO.General.PathPrefix());
        @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");

        @__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(((assetmaster)(Master)).DsCustomNames.Rows[i-1]["Info"].ToString())));
        @__w.Write("\"/></span>\r\n                            ");
 } 
        @__w.Write("\r\n                    </div>\r\n                  </td>\r\n                </tr>\r\n                ");
 
            }
            
        @__w.Write("\r\n                \r\n              </table>");

                    // The link to display-name settings is shown only to SiteConfiguration users.
                    if(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.SiteConfiguration)) {
                        
        @__w.Write("<div style=\"float:right\"><a href=\"");

        @__w.Write(GARTATRO.General.PathPrefix());

        @__w.Write("Configuration/AssetPages/#customfields\" class=\"sml\">edit display names</a></div>");

                    }
                    
        // Hidden tempid and chksm inputs are written without a value.
        @__w.Write("\r\n              </td>\r\n      </tr>\r\n    </table>\r\n    </div>\r\n\r\n    </div>\r\n    <input type=\"hidden\" id=\"tempid\" name=\"tempid\"");
 @__w.Write("/>");
 
    @__w.Write("\r\n    <input type=\"hidden\" id=\"chksm\" name=\"chksm\"");
 @__w.Write("/>\r\n    ");
 
    // In edit mode the hidden au input carries the current Assetunique, encoded.
    if(Request["new"] != "1") {
    
    @__w.Write("\r\n    <input type=\"hidden\" id=\"au\" name=\"au\" value=\"");

    @__w.Write(HttpUtility.HtmlEncode(((assetmaster)(Master)).DsAsset.Rows[0]["Assetunique"].ToString()));

    @__w.Write("\"");
 @__w.Write("/>\r\n    ");
 
    }
    this.WriteUTF8ResourceString(@__w, 69289, 580, true);

            }
            
            /// <summary>
            /// Sets up the page before rendering: empty title, asset.master as master, UTF-8
            /// response, view state and event validation off, culture set, then the two content
            /// templates keyed by placeholder name. The names tie each template to a placeholder in
            /// the master page.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void @__BuildControlTree(global::ASP.editasset_aspx @__ctrl) {
                @__ctrl.Title = "";
                @__ctrl.MasterPageFile = "~/asset.master";
                @__ctrl.ResponseEncoding = "utf-8";
                @__ctrl.EnableViewState = false;
                @__ctrl.EnableEventValidation = false;
                // The culture is set here, and later reads of ShortTimePattern, CurrencySymbol and
                // double.Parse during rendering use the current culture.
                this.InitializeCulture();
                this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
                this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
                System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
                @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n  "));
                @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            }
            
            /// <summary>
            /// Order matters: the string resource pointer is set before any render method calls
            /// WriteUTF8ResourceString, the control tree is built next, and the file dependencies
            /// are added last.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void FrameworkInitialize() {
                base.FrameworkInitialize();
                base.SetStringResourcePointer(global::ASP.editasset_aspx.@__stringResource, 0);
                this.@__BuildControlTree(this);
                this.AddWrappedFileDependencies(global::ASP.editasset_aspx.@__fileDependencies);
            }
            
            /// <summary>
            /// Returns a fixed value for this page type; it depends on no input.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override int GetTypeHashCode() {
                return 303930009;
            }
            
            /// <summary>
            /// Passes the request straight to the base page, whose life cycle ends in the two
            /// render methods above.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override void ProcessRequest(global::System.Web.HttpContext context) {
                base.ProcessRequest(context);
            }
        }
}
