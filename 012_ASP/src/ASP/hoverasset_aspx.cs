/*
 * Renders the HTML fragment for a hover pop-up about one record, and picks the layout from the
 * inherited type field. Type 0 is an asset, 1 a user, 2 a person edited through hduser.aspx, 3 a
 * ticket and 4 a calendar event; 99 writes only a style rule. All data comes from base-class
 * members, chiefly the DsAsset table, whose first row each layout reads after one shared
 * empty-table check. Counters and side tables such as dsAssetRelations, subscribers and lastlogon
 * are read from the base class too. FrameworkInitialize builds two table rows, one for asset
 * relations and one holding a repeater of user relations, and installs __Render__control1 as the
 * page's render method. Those rows therefore appear only where that method renders Controls[0] or
 * Controls[1], and the fixed write order forms the document.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using GARTATRO;
    using GARTATRO.Enums;
    using GARTATRO.WS;

    /// <summary>
    /// Page handler derived from hoverasset. The base class holds every value the render methods
    /// read: type, subtype, DsAsset, the counters and the control fields. This class only builds
    /// the control tree and writes markup from those values.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class hoverasset_aspx : hoverasset, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the two static objects below are filled. Every later instance skips
        /// the first-time block in the constructor and reuses them.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Shared handle to the page's string resource. It is read on the first construction and
        /// attached to each instance in FrameworkInitialize, so WriteUTF8ResourceString can copy
        /// fixed markup blocks out of it.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped list of the markup file and its code-behind, built once and added to every
        /// instance in FrameworkInitialize as file dependencies.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets the app-relative path on each instance, and fills the static resource and
        /// dependency objects only when the static guard is still false. The string read and
        /// dependency wrapping therefore happen once per application domain rather than per
        /// request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public hoverasset_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/hoverasset.aspx";
            if ((global::ASP.hoverasset_aspx.@__initialized == false)) {
                global::ASP.hoverasset_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/hoverasset.aspx";
                dependencies[1] = "~/hoverasset.aspx.cs";
                global::ASP.hoverasset_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.hoverasset_aspx.@__initialized = true;
            }
            // Assigned on every instance, outside the first-time block, so the same ScriptTimeout
            // applies to each request whichever instance filled the statics.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Builds the left label cell of the asset relations row: a td 74 wide, aligned right and
        /// top, holding one literal. __BuildControl__control6 builds an identical cell for the user
        /// relations row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            @__ctrl.Width = "74";
            @__ctrl.Align = "right";
            @__ctrl.VAlign = "top";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The literal becomes the cell's only child, so the cell prints it through normal
            // child rendering with no render delegate.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"<strong>Relations:</strong>&nbsp;"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the right cell of the asset relations row with no children. Its content comes
        /// entirely from __Render__control4, so dsAssetRelations is read when the cell renders, not
        /// when the tree is built.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            // Installing a render delegate on a cell with no children makes the cell's inner
            // content whatever __Render__control4 writes.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control4));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes a scrolling div that holds one table row per row of dsAssetRelations; with zero
        /// rows it holds an empty table. Each row shows the relation type's icon and name, then
        /// either a user entry or a link to the related asset. The parameterContainer argument is
        /// not used here.
        /// </summary>
        private void @__Render__control4(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n                <div style=\"max-height: 83px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\r\n                    <table>\r\n                        ");
            // Every row is written, with no paging or limit. dsAssetRelations must be set before
            // this cell renders, which happens only in the asset layout.
            foreach (DataRow r in dsAssetRelations.Rows) {
                @__w.Write("\r\n                            <tr title=\"");
                // The row tooltip comes from Comments and is HTML-encoded, because it sits inside
                // a quoted title attribute.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(r["Comments"]));
                @__w.Write("\">\r\n                                <td><img alt=\"\" src=\"");
                // Image and page URLs in this file start with the text GARTATRO.General.PathPrefix
                // returns, followed by a folder or page name.
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/");
                // iconType is URL-encoded and appended to images/, so a value with spaces still
                // forms one path segment. The relation's Type name in the next cell is
                // HTML-encoded as text.
                @__w.Write(Server.UrlEncode(r["iconType"].ToString()));
                @__w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                                <td style=\"white-space: nowrap;\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(r["Type"]));
                @__w.Write("</td>\r\n                                \r\n                                ");
                // isuser is compared as text, so only the string "1" chooses the user entry. Any
                // other value, including DBNull (whose string form is empty), takes the asset
                // branch.
                if (r["isuser"].ToString() == "1") {
                    @__w.Write("\r\n                                    <td><img alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/users.png\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                                    <td>\r\n                                        ");
                    // Only the exact pair of domain ".." with name "Unauthenticated" counts as the
                    // built-in account; if either part differs, a user.aspx link is written. For
                    // example, domain ".." with name "svc" still gets a link, and so does domain
                    // "CORP" with name "Unauthenticated".
                    if (r["udom"].ToString() != ".." || r["uname"].ToString() != "Unauthenticated") {
                        @__w.Write("\r\n                                            <a title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(r["fullassetname"]));
                        @__w.Write("\" style=\"color: #0084B4;\" href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("user.aspx?username=");
                        // uname and udom are URL-encoded into separate query values. The &amp;
                        // between them keeps the href valid HTML, and user.aspx receives a plain
                        // ampersand.
                        @__w.Write(Server.UrlEncode(r["uname"].ToString()));
                        @__w.Write("&amp;userdomain=");
                        @__w.Write(Server.UrlEncode(r["udom"].ToString()));
                        @__w.Write("\">");
                        // The link text is assetname and the tooltip is fullassetname, both
                        // HTML-encoded.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(r["assetname"].ToString()));
                        @__w.Write("</a>\r\n                                        ");
                    } else {
                        // The built-in account has no user page, so a fixed label is written in
                        // place of a link.
                        @__w.Write("\r\n                                            <span>Built-in Admin</span>\r\n                                        ");
                    }
                    @__w.Write("\r\n                                    </td>\r\n                                ");
                } else {
                    @__w.Write("\r\n                                    <td><img alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/");
                    // Related assets take their icon from the icon column, while the relation
                    // type's image above used iconType.
                    @__w.Write(r["icon"]);
                    @__w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                                    <td>\r\n                                        <a title=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(r["fullassetname"]));
                    @__w.Write("\" href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("asset.aspx?assetid=");
                    // otherassetid is the related asset's ID, HTML-encoded into the asset.aspx
                    // query string. The link text is assetname and the tooltip is fullassetname.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(r["otherassetid"]));
                    @__w.Write("\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(r["assetname"]));
                    @__w.Write("</a>\r\n                                    </td>\r\n                                ");
                }
                @__w.Write("\r\n                            </tr>\r\n                        ");
            }
            @__w.Write("\r\n                    </table>\r\n                </div>\r\n            ");
        }

        /// <summary>
        /// Fills the asset relations row's cell collection: the label cell first, the data cell
        /// second. This sets their left-to-right order in the output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell @__control3 = this.@__BuildControl__control3();
            // Adding to HtmlTableCellCollection parents the cell to the row, so the row renders it
            // with its other cells.
            @__ctrl.Add(@__control3);
            System.Web.UI.HtmlControls.HtmlTableCell @__control4 = this.@__BuildControl__control4();
            @__ctrl.Add(@__control4);
        }

        /// <summary>
        /// Creates the asset relations row, stores it in the assetrelationsdiv field and sets its
        /// ID before adding cells. The row becomes page child 0 and is rendered only in the asset
        /// layout.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControlassetrelationsdiv() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            this.assetrelationsdiv = @__ctrl;
            @__ctrl.ID = "assetrelationsdiv";
            this.@__BuildControl__control2(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Label cell for the user relations row, built the same way as __BuildControl__control3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control6() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            @__ctrl.Width = "74";
            @__ctrl.Align = "right";
            @__ctrl.VAlign = "top";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"<strong>Relations:</strong>&nbsp;"));
            return @__ctrl;
        }
        
        /// <summary>
        /// First of four literal pieces in each repeater item. A DataBoundLiteralControl with 2
        /// static strings and 1 bound string renders static 0, bound 0, static 1. So this piece
        /// writes the opening tr with Comments as its title, then starts the first img src.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control9() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(2, 1);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, " \r\n                                    <tr title=\"");
            @__ctrl.SetStaticString(1, "\">\r\n                                        <td><img alt=\"\" src=\"");
            // The handler fills the bound slot when the item binds. Before that, the slot is empty
            // and only the static text would render.
            @__ctrl.DataBinding += this.@__DataBind__control9;
            return @__ctrl;
        }
        
        /// <summary>
        /// Runs when a repeater item binds. The control's BindingContainer is the RepeaterItem the
        /// template was created in, and DataBinder.Eval reads Comments from that item's DataItem.
        /// Convert.ToString then turns the value into text using the current culture.
        /// </summary>
        public void @__DataBind__control9(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.RepeaterItem Container;
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "Comments"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        /// <summary>
        /// Second piece, with 3 static and 2 bound strings, rendered alternately: images/,
        /// iconType, the end of the first image plus a nowrap cell, Type, then the start of the
        /// second img src. The path prefix in front of images/ is written by __Render__control8,
        /// not stored here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control10() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(3, 2);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "images/");
            @__ctrl.SetStaticString(1, "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                                        <td style=\"white-space: nowrap;\">");
            @__ctrl.SetStaticString(2, "</td>\r\n                                        <td><img alt=\"\" src=\"");
            @__ctrl.DataBinding += this.@__DataBind__control10;
            return @__ctrl;
        }
        
        /// <summary>
        /// Puts iconType in bound slot 0 and Type in slot 1. Slot numbers must match the gaps
        /// between the static strings set in __BuildControl__control10, or values land in the wrong
        /// place.
        /// </summary>
        public void @__DataBind__control10(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.RepeaterItem Container;
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "iconType"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "Type"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        /// <summary>
        /// Third piece: images/, the icon value, the close of the image and the opening of the link
        /// cell and anchor, assetnamefull as the anchor's title, then the start of href.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control11() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(3, 2);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "images/");
            @__ctrl.SetStaticString(1, "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                                        <td>\r\n                                            <a title=\"");
            @__ctrl.SetStaticString(2, "\" href=\"");
            @__ctrl.DataBinding += this.@__DataBind__control11;
            return @__ctrl;
        }
        
        /// <summary>
        /// Binds icon into slot 0 and assetnamefull into slot 1. The repeater's data items must
        /// offer both names, since DataBinder.Eval looks them up by name.
        /// </summary>
        public void @__DataBind__control11(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.RepeaterItem Container;
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "icon"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "assetnamefull"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        /// <summary>
        /// Last piece: asset.aspx?assetid=, the other asset's ID, the close of the href, the asset
        /// name as link text, then the closing anchor, cell and row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control12() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(3, 2);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "asset.aspx?assetid=");
            @__ctrl.SetStaticString(1, "\">");
            @__ctrl.SetStaticString(2, "</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
            @__ctrl.DataBinding += this.@__DataBind__control12;
            return @__ctrl;
        }
        
        /// <summary>
        /// Binds otherassetid as the query value and assetname as the visible link text.
        /// </summary>
        public void @__DataBind__control12(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.RepeaterItem Container;
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "otherassetid"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "assetname"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        /// <summary>
        /// Template body of relationsrepeateruser, run once per item. It adds the four literal
        /// pieces as children 0 to 3 and installs __Render__control8, so the pieces render by index
        /// with path prefixes between them rather than through default child rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control8(System.Web.UI.Control @__ctrl) {
            System.Web.UI.DataBoundLiteralControl @__control9 = this.@__BuildControl__control9();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__control9);
            System.Web.UI.DataBoundLiteralControl @__control10 = this.@__BuildControl__control10();
            @__parser.AddParsedSubObject(@__control10);
            System.Web.UI.DataBoundLiteralControl @__control11 = this.@__BuildControl__control11();
            @__parser.AddParsedSubObject(@__control11);
            System.Web.UI.DataBoundLiteralControl @__control12 = this.@__BuildControl__control12();
            @__parser.AddParsedSubObject(@__control12);
            // The delegate replaces default child rendering for the item, so the four pieces
            // appear only through __Render__control8.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control8));
        }
        
        /// <summary>
        /// Assembles one item in a fixed order: child 0, prefix, child 1, prefix, child 2, prefix,
        /// child 3. Each prefix lands right before the next piece's images/ or asset.aspx text. An
        /// item thus reads: tr and title, first src as prefix plus images/ plus iconType, second
        /// src as prefix plus images/ plus icon, href as prefix plus asset.aspx?assetid= plus the
        /// ID.
        /// </summary>
        private void @__Render__control8(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write(GARTATRO.General.PathPrefix());
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write(GARTATRO.General.PathPrefix());
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write(GARTATRO.General.PathPrefix());
            parameterContainer.Controls[3].RenderControl(@__w);
        }
        
        /// <summary>
        /// Creates the user relations repeater, stores it in relationsrepeateruser and gives it an
        /// ID. Its items come into being only when the repeater is data-bound; until then it
        /// renders nothing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Repeater @__BuildControlrelationsrepeateruser() {
            System.Web.UI.WebControls.Repeater @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Repeater();
            this.relationsrepeateruser = @__ctrl;
            // CompiledTemplateBuilder calls __BuildControl__control8 for each item, so every item
            // gets its own four pieces and its own binding handlers.
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control8));
            @__ctrl.ID = "relationsrepeateruser";
            return @__ctrl;
        }
        
        /// <summary>
        /// Right cell of the user relations row: a literal that opens a scrolling div and table,
        /// the repeater, then a closing literal. Added in this order, the repeater's rows sit
        /// inside that table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control7() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\r\n                        <table>\r\n                            "));
            System.Web.UI.WebControls.Repeater @__repeater = this.@__BuildControlrelationsrepeateruser();
            @__parser.AddParsedSubObject(@__repeater);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </table>\r\n                    </div>\r\n                "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the label cell, then the repeater cell, to the user relations row in left-to-right
        /// order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control5(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell @__control6 = this.@__BuildControl__control6();
            @__ctrl.Add(@__control6);
            System.Web.UI.HtmlControls.HtmlTableCell @__control7 = this.@__BuildControl__control7();
            @__ctrl.Add(@__control7);
        }
        
        /// <summary>
        /// Creates the user relations row, stores it in userrelationsdiv and fills its cells. It
        /// becomes page child 1 and is rendered only in the user layout.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControluserrelationsdiv() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            this.userrelationsdiv = @__ctrl;
            @__ctrl.ID = "userrelationsdiv";
            this.@__BuildControl__control5(@__ctrl.Cells);
            return @__ctrl;
        }

        /// <summary>
        /// Sets response type and encoding, turns off view state and event validation, applies
        /// culture, then adds the two relation rows as page children 0 and 1. The render method
        /// reaches them by those indexes, so the order of the two AddParsedSubObject calls must not
        /// change.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.hoverasset_aspx @__ctrl) {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, nothing built here carries over between requests; each hover is
            // rebuilt from data on every request.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlTableRow @__control2 = this.@__BuildControlassetrelationsdiv();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__control2);
            System.Web.UI.HtmlControls.HtmlTableRow @__control5 = this.@__BuildControluserrelationsdiv();
            @__parser.AddParsedSubObject(@__control5);
            // With a render delegate on the page, its children are not rendered in sequence on
            // their own. __Render__control1 decides where, and whether, each relation row appears.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole response body. Type 99 writes only a style rule that hides the element
        /// with id load. Any other type opens the hvr div and shows a not-found message when
        /// DsAsset is empty; otherwise it picks the layout for types 0 to 4, and any other value
        /// writes the same hiding rule inside the div.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The no-cache headers are set on every path, type 99 included, so clients request the
            // fragment again instead of reusing a stored copy.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            // type comes from the base class. The value 99 skips the hvr wrapper entirely and
            // falls through to the final style rule.
            if (this.type != 99) {
                @__w.Write("\r\n<div id=\"hvr\" style=\"background-color:#FFFFFF;\">\r\n");
                // This one check guards every layout below, since each indexes DsAsset.Rows[0].
                // Handling the empty table first keeps those reads from failing on a missing row.
                if (DsAsset.Rows.Count == 0) {
                    @__w.Write("\r\n    <table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <tr>\r\n        <td>\r\n            <div style=\"padding:30px\" class=\"rred\">This ");
                    // Maps type to a noun for the message: 3 gives ticket, 0 asset, 4 event, and
                    // every other value, including 1 and 2, gives user. For example, type 2 with
                    // no rows writes "This user does not exist or is deleted."
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(this.type == 3 ? "ticket" : this.type == 0 ? "asset" : this.type == 4 ? "event" : "user"));
                    @__w.Write(" does not exist or is deleted.</div>\r\n        </td>\r\n        </tr>\r\n    </table>\r\n");
                } else if (this.type == 0) {
                    // The edit link needs Edit permission. Asset type 66 opens Map.aspx and every
                    // other type opens editasset.aspx, each with the comp request value as the
                    // asset ID.
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Edit)) {
                        if (DsAsset.Rows[0]["Assettype"].ToString() == "66") {
                            @__w.Write("\r\n            <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("Map.aspx?assetid=");
                            // comp is read from the request on each use and URL-encoded into the
                            // query string. In this layout it is the asset's ID.
                            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("edit", new object[0]))));
                            @__w.Write("</a> \r\n        ");
                        } else {
                            @__w.Write("\r\n            <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("editasset.aspx?assetid=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("edit", new object[0]))));
                            @__w.Write("</a> \r\n        ");
                        }
                    }
                    @__w.Write("\r\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n  <tr>\r\n    <td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n      <tr>\r\n        ");
                    // A picture is used only when a .jpg named after the URL-encoded comp value
                    // exists under ~/assetpictures. The .jpg suffix is appended to the physical
                    // path that MapPath returns.
                    if (System.IO.File.Exists(Server.MapPath("~/assetpictures/" + System.Web.HttpUtility.UrlEncode(Request["comp"])) + ".jpg")) {
                        @__w.Write("\r\n            <td width=\"52\"><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("Thumbnail.aspx?assetid=");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(Request["comp"])));
                        } catch {
                        }
                        // The thumbnail always asks for size 100 and is drawn 100 by 100.
                        @__w.Write("&size=100");
                        // A version number is added when the application-wide dictionary exists
                        // and holds the asset's integer ID. int.Parse needs comp to be a plain
                        // integer to look it up.
                        if (Application["AssetThumbnailVersions"] != null && ((Dictionary<int, int>)Application["AssetThumbnailVersions"]).ContainsKey(int.Parse(Request["comp"]))) {
                            Response.Write("&imageversion=" + ((Dictionary<int, int>)Application["AssetThumbnailVersions"])[int.Parse(Request["comp"])]);
                        }
                        @__w.Write("\" alt=\"\"  hspace=\"6\" class=\"picbox\" width=\"100\" height=\"100\"/></td>\r\n        ");
                    } else {
                        // Without a picture, a 50 by 50 icon from the images folder is used.
                        @__w.Write("\r\n        <td width=\"52\" ><img width=\"50\" height=\"50\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/");
                        // For asset type -1 the icon follows state and OS. A state other than "1"
                        // gives computerbiggr.png; state "1" with an OS gives computerbig.png;
                        // state "1" with an empty OS gives computerbignok.png.
                        if (System.Convert.ToInt32(DsAsset.Rows[0]["assettype"]) == -1) {
                            if (DsAsset.Rows[0]["state"].ToString() != "1") {
                                @__w.Write("computerbiggr.png");
                            } else if (DsAsset.Rows[0]["OS"].ToString() != "") {
                                @__w.Write("computerbig.png");
                            } else {
                                @__w.Write("computerbignok.png");
                            }
                        } else {
                            // Every type other than -1 uses the 48-pixel icon named in its
                            // AssettypeIcon48 column.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssettypeIcon48"].ToString()));
                        }
                        @__w.Write("\" alt=\"\" hspace=\"14\" ");
                        // The vertical spacing differs by one pixel between type -1 and other
                        // types.
                        if (System.Convert.ToInt32(DsAsset.Rows[0]["assettype"]) != -1) {
                            @__w.Write("vspace=\"3\"");
                        } else {
                            @__w.Write("vspace=\"2\"");
                        }
                        @__w.Write(" /></td>\r\n        ");
                    }
                    @__w.Write("\r\n        <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n          <tr>\r\n            <td class=\"lijntje\"><span class=\"bigt\" >\r\n              ");
                    // The heading uses fqdn when it is non-empty, and Assetname otherwise.
                    if (DsAsset.Rows[0]["fqdn"].ToString() != "") {
                        // InStr's result splits the name. A result of -1 means no dot, and the
                        // whole fqdn is shown. Otherwise the part Left returns goes in the large
                        // heading, and the part Mid returns follows in small grey text.
                        int dotIndex = GARTATRO.Strings.InStr(DsAsset.Rows[0]["fqdn"].ToString(), ".");
                        if (dotIndex != -1) {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.Left(DsAsset.Rows[0]["fqdn"].ToString(), dotIndex)));
                            @__w.Write("<font color=\"#999999\" size=\"1\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.Mid(DsAsset.Rows[0]["fqdn"].ToString(), dotIndex)));
                            @__w.Write("</font>\r\n              ");
                        } else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["fqdn"].ToString()));
                            @__w.Write("\r\n              ");
                        }
                    } else {
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetname"].ToString()));
                        @__w.Write("\r\n              ");
                    }
                    @__w.Write("\r\n              </span>\r\n             \r\n              ");
                    // Any state other than "1" adds the state's name in red after the heading.
                    if (DsAsset.Rows[0]["state"].ToString() != "1") {
                        @__w.Write("\r\n              - <font color=\"#FF0000\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Statename"].ToString()));
                        @__w.Write("</font>\r\n              ");
                    }
                    @__w.Write("</td>\r\n            </tr>\r\n          <tr>\r\n            <td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\r\n            ");
                    // The second line depends on type. Types other than -1 show, for type 66, the
                    // children count as assets in this location, then the IP address, then the MAC
                    // when present. Type -1 shows IP address and domain, plus the description when
                    // present.
                    if (DsAsset.Rows[0]["Assettype"].ToString() != "-1") {
                        if (DsAsset.Rows[0]["Assettype"].ToString() == "66") {
                            // children is a count from the base class. In this layout type 66
                            // shows it as the number of assets in the location.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(children));
                            @__w.Write("&nbsp; assets in location \r\n                   ");
                        }
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["IP Address"]));
                        @__w.Write("\r\n                  ");
                        // Empty or DBNull MAC values add nothing, since both give an empty string.
                        if (DsAsset.Rows[0]["mac"].ToString() != "") {
                            @__w.Write("\r\n                    - ");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["mac"]));
                            @__w.Write("\r\n                  ");
                        }
                    } else {
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["IP Address"]));
                        @__w.Write(" - ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Domain"].ToString()));
                        @__w.Write("\r\n                  ");
                        if (DsAsset.Rows[0]["Description"].ToString() != "") {
                            @__w.Write("\r\n                    - <span style=\"word-wrap:break-word; width: 250px;\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Description"].ToString()));
                            @__w.Write("</span>\r\n                  ");
                        }
                    }
                    // Writes a fixed block of markup from the page's string resource, given by
                    // offset and length. The block ends inside an img src attribute, which the
                    // following writes complete with the prefix and the type's 16-pixel icon.
                    this.WriteUTF8ResourceString(@__w, 56937, 400, true);
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/");
                    @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["AssettypeIcon16"].ToString()));
                    @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    // The type link opens report.aspx with the Web50getdevicebytype report. It
                    // passes a title built around the URL-encoded type name and the numeric type
                    // as @devicetype.
                    @__w.Write("report.aspx?det=Web50getdevicebytype&title=All%20");
                    @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["assettypename"].ToString()));
                    @__w.Write("%20assets&@devicetype=");
                    @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["assettype"].ToString()));
                    @__w.Write("\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["assettypename"].ToString()));
                    @__w.Write("</a></td>\r\n        </tr>\r\n\r\n      ");
                    // Up to three OS rows can appear, one for each non-empty column among OS,
                    // SystemVersion and OSRelease. An asset with several of them filled gets
                    // several OS rows.
                    if (DsAsset.Rows[0]["OS"].ToString() != "") {
                        @__w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              <img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["AssettypeIcon16"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\r\n              <span>\r\n                  ");
                        // The OS name passes through five Replace calls that drop (R), (TM), ®, ™
                        // and microsoft, then through Trim. Spaces left at either end by the
                        // removals are cut off.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.Trim(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(DsAsset.Rows[0]["OS"].ToString(), "(R)", ""), "(TM)", ""), "®", ""), "™", ""), "microsoft", ""))));
                        @__w.Write("\r\n                  ");
                        // (x64) is added when the first three characters of systemtype,
                        // lower-cased, are x64.
                        if (GARTATRO.Strings.LCase(GARTATRO.Strings.Left(DsAsset.Rows[0]["systemtype"].ToString(), 3)) == "x64") {
                            @__w.Write("\r\n                  (x64)\r\n                  ");
                        }
                        // The service pack shows as SP plus the value, except when the value is
                        // "0" or empty; empty also covers DBNull.
                        if (DsAsset.Rows[0]["SP"].ToString() != "0" && DsAsset.Rows[0]["SP"].ToString() != "") {
                            @__w.Write("\r\n                    SP");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["SP"].ToString()));
                            @__w.Write("\r\n                  ");
                        }
                        @__w.Write("\r\n              </span>\r\n          </td>\r\n        </tr>\r\n    ");
                    }
                    // SystemVersion is shown as stored, HTML-encoded, in its own OS row.
                    if (DsAsset.Rows[0]["SystemVersion"].ToString() != "") {
                        @__w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              <img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["AssettypeIcon16"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\r\n              <span>");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["SystemVersion"].ToString()));
                        @__w.Write("</span>\r\n          </td>\r\n        </tr>\r\n    ");
                    }
                    if (DsAsset.Rows[0]["OSRelease"].ToString() != "") {
                        @__w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              <img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["AssettypeIcon16"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\r\n              <span>");
                        // The C# literal hands the regex engine two backslashes and a dot. That
                        // matches one literal backslash followed by any single character, and each
                        // such pair is removed. For example, a\b1 becomes a1, while a plain dot
                        // with no backslash stays.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Text.RegularExpressions.Regex.Replace(DsAsset.Rows[0]["OSRelease"].ToString(), "\\\\.", "")));
                        @__w.Write("</span>\r\n          </td>\r\n        </tr>\r\n    ");
                    }
                    // The domain row links to the Web50getdomain report with the URL-encoded
                    // domain as parameter and inside the title.
                    if (DsAsset.Rows[0]["domain"].ToString() != "") {
                        @__w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>Domain:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/domain.gif\" alt=\"\">&nbsp;\r\n              <a href=\"report.aspx?det=Web50getdomain&@domain=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["domain"].ToString()));
                        @__w.Write("&title=Computers%20in%20");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["domain"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["domain"].ToString()));
                        @__w.Write("</a>\r\n          </td>\r\n        </tr>\r\n      ");
                    }
                    // IP location is shown for every type except 66, and only when an IP address
                    // exists. An empty iplocation still gets a link, with the word Unknown as its
                    // text.
                    if (DsAsset.Rows[0]["Assettype"].ToString() != "66" && DsAsset.Rows[0]["IP Address"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>IP Location:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/network.gif\" alt=\"\">&nbsp;\r\n                  <a href=\"report.aspx?det=web50get1IPlocation&amp;@iplocation=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["iplocation"].ToString()));
                        @__w.Write("&amp;title=IP Location ");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["iplocation"].ToString()));
                        @__w.Write("\" >\r\n                ");
                        if (string.IsNullOrEmpty(DsAsset.Rows[0]["iplocation"].ToString())) {
                            @__w.Write("Unknown");
                        } else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["iplocation"].ToString()));
                        }
                        @__w.Write("\r\n              </a>\r\n              </td>\r\n            </tr>\r\n        ");
                    }
                    // Manufacturer and Model rows each link to a report filtered on that value and
                    // appear only when the value is non-empty.
                    if (DsAsset.Rows[0]["Manufacturer"].ToString() != "") {
                        @__w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/vendor.png\" alt=\"\">&nbsp;\r\n              <a href=\"/report.aspx?det=web50getbymanufacturer&title=Assets%20from%20");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["Manufacturer"].ToString()));
                        @__w.Write("&@manufacturer=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["Manufacturer"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Manufacturer"].ToString()));
                        @__w.Write("</a>\r\n          </td>\r\n        </tr>\r\n        ");
                    }
                    if (DsAsset.Rows[0]["Model"].ToString() != "") {
                        @__w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>Model:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/modeloverview.png\" alt=\"\">&nbsp;\r\n              <a href=\"report.aspx?det=web50findbymodel&title=Computer%20model%20");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["Model"].ToString()));
                        @__w.Write("&@model=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["Model"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Model"].ToString()));
                        @__w.Write("</a>\r\n          </td>\r\n        </tr>\r\n        ");
                    }
                    // The user row appears when Username is set. It starts with a resource block
                    // ending inside an img src, then a 16-pixel Thumbnail.aspx image for that user
                    // and domain.
                    if (DsAsset.Rows[0]["Username"].ToString() != "") {
                        this.WriteUTF8ResourceString(@__w, 57337, 259, true);
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("Thumbnail.aspx?user=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["Username"].ToString()));
                        @__w.Write("&domain=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["userdomain"].ToString()));
                        @__w.Write("&size=16\">&nbsp;\r\n              ");
                        // Uses the same built-in account test as the relations list: only domain
                        // ".." together with name "Unauthenticated" replaces the user.aspx link
                        // with a label.
                        if (DsAsset.Rows[0]["userdomain"].ToString() != ".." || DsAsset.Rows[0]["Username"].ToString() != "Unauthenticated") {
                            @__w.Write("\r\n                  <a href=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("user.aspx?username=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["Username"].ToString()));
                            @__w.Write("&amp;userdomain=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["userdomain"].ToString()));
                            @__w.Write("\">\r\n                      ");
                            // The link text is Displayname when present; otherwise it is domain, a
                            // backslash, then username, for example CORP\svc.
                            if (DsAsset.Rows[0]["Displayname"].ToString() != "") {
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Displayname"].ToString()));
                                @__w.Write("\r\n                      ");
                            } else {
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Userdomain"].ToString()));
                                @__w.Write("\\");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Username"].ToString()));
                                @__w.Write("\r\n                      ");
                            }
                            @__w.Write("\r\n                  </a>\r\n            ");
                        } else {
                            @__w.Write("\r\n                <span>Built-in Admin</span>\r\n            ");
                        }
                        @__w.Write("\r\n          </td>\r\n        </tr>\r\n        ");
                    }
                    @__w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>First seen:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">");
                    // The date is formatted with the current user's DateFormatTime pattern.
                    @__w.Write(((System.DateTime)DsAsset.Rows[0]["first seen"]).ToString(GARTATRO.User.Current().DateFormatTime));
                    @__w.Write("</td>\r\n        </tr>\r\n         ");
                    // Comparing ToString() with "" also catches DBNull, whose string form is
                    // empty. The DateTime cast below therefore runs only when a value is present.
                    if (DsAsset.Rows[0]["lastseen"].ToString() != "") {
                        @__w.Write("\r\n        <tr>\r\n          ");
                        // Location assets (type 66) label the same lastseen value as Last changed
                        // instead of Last seen.
                        if (DsAsset.Rows[0]["Assettype"].ToString() != "66") {
                            @__w.Write("  \r\n            <td width=\"74\" align=\"right\" valign=\"top\"><strong>Last seen:</strong>&nbsp;</td> \r\n          ");
                        } else {
                            @__w.Write("\r\n             <td width=\"74\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Last changed:</strong>&nbsp;</td>\r\n             ");
                        }
                        @__w.Write("\r\n\t\t<td class=\"stippel\">");
                        @__w.Write(((System.DateTime)DsAsset.Rows[0]["lastseen"]).ToString(GARTATRO.User.Current().DateFormatTime));
                        @__w.Write("</td>\r\n        </tr>\r\n        ");
                    }
                    // Last tried appears, in red, only when it is non-empty and its text differs
                    // from lastseen's. Equal values add no row, and a set Lasttried with an empty
                    // lastseen is shown.
                    if (DsAsset.Rows[0]["Lasttried"].ToString() != DsAsset.Rows[0]["lastseen"].ToString() && DsAsset.Rows[0]["Lasttried"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>Last tried:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stippel\"><span class=\"rred\">");
                        // Uses DateFormat with a fixed 24-hour time including seconds, instead of
                        // DateFormatTime.
                        @__w.Write(((System.DateTime)DsAsset.Rows[0]["Lasttried"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm:ss"));
                        @__w.Write("</span></td>\r\n            </tr>\r\n        ");
                    }
                    // Renders page child 0, the asset relations row, at this point in the detail
                    // table. Its data cell loops over dsAssetRelations.
                    parameterContainer.Controls[0].RenderControl(@__w);
                    // Resource block that ends inside the href of the Summary link; the next
                    // writes complete it with the prefix and asset.aspx?AssetID=.
                    this.WriteUTF8ResourceString(@__w, 57596, 324, true);
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("asset.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                    @__w.Write("\" ><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["AssettypeIcon16"].ToString()));
                    @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n              Summary</a></td>\r\n              ");
                    // The Config, Software and Uptime links are written only for asset type -1.
                    if (DsAsset.Rows[0]["assettype"].ToString() == "-1") {
                        @__w.Write("\r\n                <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("hardware.aspx?AssetID=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                        @__w.Write("&amp;maindet=hardware&amp;subdet=SystemProduct&amp;cfgname=COMPSYSPROD&amp;long=1&amp;title=Hardware : System product\" ><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/config.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />\r\n                    Config</a></td>\r\n                <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("softcomp.aspx?AssetID=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                        @__w.Write("&maindet=software&cfgname=Software&subdet=Pointing&long=1&Title=Software : Software\" ><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/software.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />\r\n                    Software</a></td>\r\n                <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("uptime.aspx?AssetID=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                        @__w.Write("\" ><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/book_open.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />Uptime</a></td>\r\n              ");
                    }
                    // inlocation is a base-class flag; when true, a Location link to location.aspx
                    // is added.
                    if (inlocation) {
                        @__w.Write("<td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("location.aspx?AssetID=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                        @__w.Write("\" ><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/map16.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />Location</a></td>");
                    }
                    // For type -1 the Events link is opened here. The resource block in the middle
                    // finishes that link and starts the History link's href.
                    if (DsAsset.Rows[0]["assettype"].ToString() == "-1") {
                        @__w.Write("\r\n                <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("events.aspx?AssetID=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                        @__w.Write("\" ><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 57920, 283, true);
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("hist.aspx?AssetID=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                        @__w.Write("\" ><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/history.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />History</a></td>\r\n              ");
                    }
                    // The Deployments link needs a positive deploym count, Deployment permission
                    // and asset type -1. The count is shown in brackets.
                    if (deploym > 0 && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Deployment) && DsAsset.Rows[0]["assettype"].ToString() == "-1") {
                        @__w.Write("\r\n              <td width=\"80\" align=\"center\" class=\"lef2\"><a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("AssetDeployments.aspx?AssetID=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                        @__w.Write("\" ><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/package.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n              Deployments (");
                        @__w.Write(deploym);
                        @__w.Write(")</a></td>\r\n              ");
                    }
                    @__w.Write("\r\n              <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("AssetDocs.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                    @__w.Write("\" ><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/page_attach.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n              Docs ");
                    // The Docs and Comments links are always written. Their counts are added only
                    // when above zero, so zero shows just the label.
                    if (docs > 0) {
                        @__w.Write("(");
                        @__w.Write(docs);
                        @__w.Write(")");
                    }
                    @__w.Write("</a></td>\r\n              <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("AssetComments.aspx?AssetID=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                    @__w.Write("\" ><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/comments.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n              Comments ");
                    if (comments > 0) {
                        @__w.Write("(");
                        @__w.Write(comments);
                        @__w.Write(")");
                    }
                    @__w.Write("</a></td>\r\n              ");
                    // The Tickets link appears only when tasks is positive, with the count in
                    // brackets.
                    if (tasks > 0) {
                        @__w.Write("<td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("AssetTickets.aspx?AssetID=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(Request["comp"]));
                        @__w.Write("\" ><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/layers-stack.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />Tickets (");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(tasks));
                        @__w.Write(")</a></td>");
                    }
                    @__w.Write("\r\n            </tr>\r\n        </table></td>\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n</table>\r\n");
                } else if (this.type == 1) {
                    // CheckWebsiteAccess is called before any user markup is written.
                    GARTATRO.General.CheckWebsiteAccess();
                    // When the document is ready, the script appends &ddd= and a random whole
                    // number from 0 to 10000 to the src of the element with id
                    // hoverassetthumbnail. The changed URL makes the browser fetch the picture
                    // again instead of reusing a cached copy.
                    @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function() {\r\n            $('#hoverassetthumbnail').attr('src', $('#hoverassetthumbnail').attr('src') + '&ddd=' + Math.round(Math.random() * 10000));\r\n        });\r\n    </script>\r\n    ");
                    // The edit link needs Edit permission and is skipped for the built-in account
                    // pair.
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Edit)) {
                        if (DsAsset.Rows[0]["Userdomain"].ToString() != ".." || DsAsset.Rows[0]["Username"].ToString() != "Unauthenticated") {
                            @__w.Write("\r\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("user.aspx?username=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["Username"].ToString()));
                            @__w.Write("&userdomain=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["Userdomain"].ToString()));
                            @__w.Write("&edit=1\">edit</a> ");
                        }
                    }
                    // Resource block that opens the user table and ends where either the picture
                    // link or the built-in label goes.
                    this.WriteUTF8ResourceString(@__w, 58203, 316, true);
                    if (DsAsset.Rows[0]["Userdomain"].ToString() != ".." || DsAsset.Rows[0]["Username"].ToString() != "Unauthenticated") {
                        @__w.Write("\r\n                    <a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("user.aspx?username=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["Username"].ToString()));
                        @__w.Write("&userdomain=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["Userdomain"].ToString()));
                        @__w.Write("\">\r\n                        <img id=\"hoverassetthumbnail\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("Thumbnail.aspx?user=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["Username"].ToString()));
                        @__w.Write("&amp;domain=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["Userdomain"].ToString()));
                        @__w.Write("&amp;size=80");
                        // GetUserImageVersion's result is appended directly after size=80, so
                        // whatever it returns becomes part of the thumbnail's query string.
                        @__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion("", DsAsset.Rows[0]["Userdomain"].ToString(), DsAsset.Rows[0]["Username"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\" class=\"picbox\"/>\r\n                    </a>\r\n                ");
                    } else {
                        @__w.Write("\r\n                    <span>Built-in Admin</span>\r\n                ");
                    }
                    // Resource block leading up to the display name, which is HTML-encoded into
                    // the heading.
                    this.WriteUTF8ResourceString(@__w, 58519, 269, true);
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Displayname"].ToString()));
                    @__w.Write("</span></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\r\n                                  ");
                    // The e-mail on the summary line is written even when empty; the separate
                    // E-mail row further down appears only when it is set.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["email"]));
                    @__w.Write("\r\n                                  ");
                    if (DsAsset.Rows[0]["Description"].ToString() != "") {
                        @__w.Write("\r\n                                  - <span style=\"word-wrap:break-word; width: 250px;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Description"].ToString()));
                        @__w.Write("</span>\r\n                                  ");
                    }
                    // Resource block ending inside a domain report link's query string. The
                    // following writes put the URL-encoded domain there, into the @domain
                    // parameter and into the link text.
                    this.WriteUTF8ResourceString(@__w, 58788, 583, true);
                    @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["Userdomain"].ToString()));
                    @__w.Write("&@domain=");
                    @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["Userdomain"].ToString()));
                    @__w.Write("\">");
                    @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["Userdomain"].ToString()));
                    @__w.Write("</a>\r\n              </td>\r\n            </tr>\r\n            ");
                    // Username, OU, Telephone and E-mail rows each appear only when their column
                    // is non-empty.
                    if (DsAsset.Rows[0]["Username"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Username:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Username"]));
                        @__w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    // The OU link goes to the web50findusersbyOU report, with the OU as both title
                    // and @OU value.
                    if (DsAsset.Rows[0]["OU"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>OU:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                <a style=\"white-space:normal\" href=\"report.aspx?det=web50findusersbyOU&amp;title=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["OU"].ToString()));
                        @__w.Write("&amp;@OU=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["OU"].ToString()));
                        @__w.Write("\">");
                        // Display form of the OU: every comma gains a following space, then each
                        // backslash-comma becomes a plain comma. Example: OU=A\,B,DC=x becomes
                        // OU=A\, B, DC=x, then OU=A, B, DC=x.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(DsAsset.Rows[0]["OU"].ToString(), ",", ", "), "\\,", ",")));
                        @__w.Write("</a>\r\n              </td>\r\n            </tr>\r\n            ");
                    }
                    if (DsAsset.Rows[0]["Telephone"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Telephone:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Telephone"].ToString()));
                        @__w.Write("\r\n              </td>\r\n            </tr>\r\n            ");
                    }
                    if (DsAsset.Rows[0]["email"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>E-mail:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["email"].ToString()));
                        @__w.Write("\r\n              </td>\r\n            </tr>\r\n            ");
                    }
                    // The last computer comes from the first row of the lastlogon table. The link
                    // uses AssetID, and its text is what GetAssetID returns for AssetUnique.
                    if (lastlogon.Rows.Count > 0) {
                        @__w.Write("\r\n             <tr>\r\n               <td width=\"100\" align=\"right\" valign=\"top\"><strong>Last Computer:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\"><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/Windows16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("asset.aspx?AssetID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(lastlogon.Rows[0]["AssetID"]));
                        @__w.Write("\" > ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetAssetID(lastlogon.Rows[0]["AssetUnique"].ToString())));
                        @__w.Write("</a></td>\r\n             </tr>\r\n             ");
                    }
                    // The whenCreated and whenChanged rows are skipped when the value is empty or
                    // DBNull, which keeps the DateTime casts on real values.
                    if (DsAsset.Rows[0]["whenCreated"].ToString() != "") {
                        @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\" width=\"95\"><strong>Created:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)DsAsset.Rows[0]["whenCreated"]).ToString(GARTATRO.User.Current().DateFormatTime)));
                        @__w.Write("</td>\r\n             </tr>\r\n            ");
                    }
                    if (DsAsset.Rows[0]["whenChanged"].ToString() != "") {
                        @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\" width=\"95\"><strong>Changed:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)DsAsset.Rows[0]["whenChanged"]).ToString(GARTATRO.User.Current().DateFormatTime)));
                        @__w.Write("</td>\r\n             </tr>\r\n            ");
                    }
                    // Renders page child 1, the user relations row with its repeater, at the end
                    // of the user details.
                    parameterContainer.Controls[1].RenderControl(@__w);
                    @__w.Write("\r\n          </table>\r\n        </div></td>\r\n      </tr>\r\n    </table>\r\n");
                } else if (this.type == 2) {
                    @__w.Write("\r\n   <script type=\"text/javascript\">\r\n       $(document).ready(function () {\r\n           $('#hoverassetthumbnail').attr('src', $('#hoverassetthumbnail').attr('src') + '&ddd=' + Math.round(Math.random() * 10000));\r\n       });\r\n    </script>\r\n    ");
                    // The edit link needs both Helpdesk and Edit permissions.
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk) && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Edit)) {
                        @__w.Write("\r\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("hduser.aspx?uid=");
                        // The ID is comp with its first five characters removed, so comp must be
                        // at least five characters long or Substring throws. For example, a comp
                        // seven characters long gives a uid of its last two characters.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["comp"].Substring(5)));
                        @__w.Write("&edit=1\">edit</a>\r\n    ");
                    }
                    this.WriteUTF8ResourceString(@__w, 59371, 270, true);
                    // With both username and userdomain set, the picture is looked up by account.
                    // Otherwise it is looked up by name with every # removed. Both forms pass img
                    // as file and userid as uid.
                    if (DsAsset.Rows[0]["username"].ToString() != "" && DsAsset.Rows[0]["userdomain"].ToString() != "") {
                        @__w.Write("\r\n                        <img id=\"hoverassetthumbnail\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("Thumbnail.aspx?user=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["username"].ToString()));
                        @__w.Write("&amp;domain=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["userdomain"].ToString()));
                        @__w.Write("&amp;size=80&amp;file=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["img"].ToString()));
                        @__w.Write("&amp;uid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["userid"]));
                        @__w.Write("\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\" class=\"picbox\"/>   \r\n                    ");
                    } else {
                        @__w.Write("\r\n                        <img id=\"hoverassetthumbnail\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("Thumbnail.aspx?user=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["name"].ToString().Replace("#", "")));
                        @__w.Write("&amp;uid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["userid"]));
                        @__w.Write("&amp;file=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["img"].ToString()));
                        @__w.Write("&amp;size=80\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\" class=\"picbox\"/>\r\n                    ");
                    }
                    // Resource block leading up to the name, which is HTML-encoded into the
                    // heading.
                    this.WriteUTF8ResourceString(@__w, 59641, 267, true);
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["name"].ToString()));
                    @__w.Write("</div></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\r\n                                  ");
                    // The test reads description and the write reads Description. DataRow lookup
                    // by name falls back to a case-insensitive match, so both reach the same
                    // column, as with the other mixed-case names in this file.
                    if (DsAsset.Rows[0]["description"].ToString() != "") {
                        @__w.Write("\r\n                                    <span style=\"word-wrap:break-word; width: 250px;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Description"].ToString()));
                        @__w.Write("</span>\r\n                                  ");
                    }
                    // Resource block between the header area and the field rows.
                    this.WriteUTF8ResourceString(@__w, 59908, 356, true);
                    // Each field row below follows one rule: it appears only when the column's
                    // text is non-empty, its label is translated by Tr.Do and its value is
                    // HTML-encoded.
                    if (DsAsset.Rows[0]["description"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Description", new object[0]));
                        @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["description"]));
                        @__w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (DsAsset.Rows[0]["address"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Address", new object[0]));
                        @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["address"]));
                        @__w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (DsAsset.Rows[0]["telephone"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Telephone", new object[0]));
                        @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["telephone"]));
                        @__w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (DsAsset.Rows[0]["email"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("E-mail", new object[0]));
                        @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["email"]));
                        @__w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (DsAsset.Rows[0]["mobile"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Mobile", new object[0]));
                        @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["mobile"]));
                        @__w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (DsAsset.Rows[0]["fax"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Fax", new object[0]));
                        @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["fax"]));
                        @__w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (DsAsset.Rows[0]["company"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Company", new object[0]));
                        @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["company"]));
                        @__w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (DsAsset.Rows[0]["info"].ToString() != "") {
                        @__w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Info", new object[0]));
                        @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["info"]));
                        @__w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    @__w.Write("\r\n          </table>\r\n        </div></td>\r\n      </tr>\r\n    </table>\r\n");
                } else if (this.type == 3) {
                    // Resource block written before the edit link, so it comes first in the ticket
                    // layout.
                    this.WriteUTF8ResourceString(@__w, 60264, 703, true);
                    // The edit link needs agent status, EditTickets permission and subtype below
                    // 2. The ticket ID is comp minus its first five characters.
                    if (GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.EditTickets) && subtype < 2) {
                        @__w.Write("\r\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("helpdesk/Ticket.aspx?tid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["comp"].Substring(5)));
                        @__w.Write("&edit=1\">");
                        @__w.Write(GARTATRO.Tr.Do("edit", new object[0]));
                        @__w.Write("</a> \r\n    ");
                    }
                    @__w.Write("\r\n    <table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" id=\"hovertickettbl\">\r\n      <tr>\r\n        <td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n          <tr>\r\n                ");
                    // When showpriority is set, a 6-pixel cell coloured with the ticket's
                    // prioritycolor is added at the left.
                    if (showpriority) {
                        @__w.Write("\r\n                    <td style=\"width: 6px; background-color: ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["prioritycolor"]));
                        @__w.Write(";\"></td>\r\n                ");
                    }
                    // Resource block ending inside the style attribute of the first image.
                    // metroimgs must hold at least four entries, with an empty string marking an
                    // unused slot.
                    this.WriteUTF8ResourceString(@__w, 60967, 279, true);
                    // Corner rounding for image 0. When slots 1, 2 and 3 are all empty, it is
                    // rounded on every corner. Otherwise it gets top-left, plus bottom-left when
                    // any of slots 1 to 3 is empty. Example: slots 1 and 2 filled and slot 3 empty
                    // gives top-left and bottom-left.
                    @__w.Write(metroimgs[1] == "" && metroimgs[2] == "" && metroimgs[3] == "" ? "border-radius: 3px;" : "border-top-left-radius: 3px;" + (metroimgs[1] == "" || metroimgs[2] == "" || metroimgs[3] == "" ? "border-bottom-left-radius: 3px;" : ""));
                    @__w.Write("\" src=\"");
                    @__w.Write(metroimgs[0]);
                    @__w.Write("\" alt=\"\"  hspace=\"6\"/></p>\r\n                        ");
                    // Image slot 1 gets top-right rounding, plus bottom-right when slots 2 and 3
                    // are both empty.
                    if (metroimgs[1] != "") {
                        @__w.Write("<p rel=\"2\" style=\"display:inline-block; padding-bottom: 1px; width: 25px;\"><img style=\"margin: 0px; border-top-right-radius: 3px; ");
                        @__w.Write(metroimgs[2] == "" && metroimgs[3] == "" ? "border-bottom-right-radius: 3px;" : "");
                        @__w.Write("\" src=\"");
                        @__w.Write(metroimgs[1]);
                        @__w.Write("\" alt=\"\"  hspace=\"6\"/></p>");
                    }
                    // Slot 2 gets bottom-left when slots 1 and 3 are both filled, bottom-right
                    // when only slot 1 is filled, and top-right when slot 1 is empty. With slots
                    // 0, 1 and 2 filled and 3 empty, slot 2 takes bottom-right.
                    if (metroimgs[2] != "") {
                        @__w.Write("<p rel=\"3\" style=\"display:inline-block; padding-right: 1px; padding-bottom: 1px; width: 25px;\"><img style=\"margin: 0px; ");
                        @__w.Write(metroimgs[1] != "" && metroimgs[3] != "" ? "border-bottom-left-radius: 3px;" : metroimgs[1] != "" ? "border-bottom-right-radius: 3px" : "border-top-right-radius: 3px;");
                        @__w.Write("\" src=\"");
                        @__w.Write(metroimgs[2]);
                        @__w.Write("\" alt=\"\"  hspace=\"6\"/></p>");
                    }
                    // Slot 3 is always rounded bottom-right.
                    if (metroimgs[3] != "") {
                        @__w.Write("<p rel=\"4\" style=\"display:inline-block; width: 25px;\"><img style=\"margin: 0px; border-bottom-right-radius: 3px;\" src=\"");
                        @__w.Write(metroimgs[3]);
                        @__w.Write("\" alt=\"\"  hspace=\"6\"/></p>");
                    }
                    // Resource block ending inside the state badge's style. GetTicketStateStyle
                    // supplies style text for ticketstateid, and the badge text is that state's
                    // name from the cache.
                    this.WriteUTF8ResourceString(@__w, 61246, 439, true);
                    @__w.Write(GARTATRO.WS.HelpdeskActions.GetTicketStateStyle(DsAsset.Rows[0]["ticketstateid"].ToString()));
                    @__w.Write("; margin-bottom: 0px; float: left;\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketState, GARTATRO.Enums.TranslationAttribute.Name, DsAsset.Rows[0]["ticketstateid"].ToString(), null)));
                    @__w.Write("</span>\r\n                                <span style=\"margin-top: 2px; float: left; font-size: 14px; margin-bottom: 6px;\">#");
                    // The ticket number follows a # sign.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["ticketid"]));
                    @__w.Write("</span>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>\r\n                                <b style=\"font-size: 14px;\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["subject"].ToString()));
                    // Resource block after the subject, ending inside the src of the source icon
                    // under helpdesk/icons/.
                    this.WriteUTF8ResourceString(@__w, 61685, 300, true);
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("helpdesk/icons/");
                    @__w.Write(DsAsset.Rows[0]["sourceicon"]);
                    @__w.Write("\" align=\"absbottom\"/>&nbsp;");
                    // The ticket date uses DateFormat plus a fixed HH:mm.
                    @__w.Write(((System.DateTime)DsAsset.Rows[0]["date"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm"));
                    @__w.Write("\r\n                                ");
                    // ispersonal is cast straight to bool, so the column must hold a boolean. A
                    // true value adds a red personal marker.
                    if ((bool)DsAsset.Rows[0]["ispersonal"]) {
                        @__w.Write("\r\n                                    &nbsp; - &nbsp;<img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/imessage-16.png\" align=\"absbottom\"/>&nbsp;<b style=\"color: #aa0000;\">personal</b>\r\n                                ");
                    }
                    // Resource block that closes the header and opens the detail rows.
                    this.WriteUTF8ResourceString(@__w, 61985, 342, true);
                    System.DateTime ticketDate = (System.DateTime)DsAsset.Rows[0]["date"];
                    // Last updated appears only when date and updated differ after formatting to
                    // the minute. For example, 10:15:20 and 10:15:55 both format as 10:15, so no
                    // row is written.
                    if (ticketDate.ToString(GARTATRO.User.Current().DateFormat + " HH:mm") != ((System.DateTime)DsAsset.Rows[0]["updated"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm")) {
                        @__w.Write("\r\n                <tr>\r\n                    <td width=\"80\" align=\"right\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Last updated", new object[0]));
                        @__w.Write(":</strong></td>\r\n                    <td class=\"stippel\">\r\n                        ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)DsAsset.Rows[0]["updated"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm")));
                        @__w.Write("\r\n                    </td>\r\n                </tr>\r\n            ");
                    }
                    @__w.Write("\r\n            <tr>\r\n                <td width=\"80\" align=\"right\"><strong>");
                    @__w.Write(GARTATRO.Tr.Do("User", new object[0]));
                    @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">\r\n                    <table>\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    // The requester's picture is looked up by account when fromusername and
                    // fromuserdomain are both set. Otherwise it is looked up by fromname with #
                    // removed, with fromuserid as uid.
                    if (DsAsset.Rows[0]["fromusername"].ToString() != "" && DsAsset.Rows[0]["fromuserdomain"].ToString() != "") {
                        @__w.Write("\r\n                                    <img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("thumbnail.aspx?user=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["fromusername"].ToString()));
                        @__w.Write("&domain=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["fromuserdomain"].ToString()));
                        @__w.Write("&size=20&name=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["fromname"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 3px;\"/>\r\n                                ");
                    } else {
                        @__w.Write("\r\n                                    <img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("thumbnail.aspx?user=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["fromname"].ToString().Replace("#", "")));
                        @__w.Write("&size=20&uid=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["fromuserid"].ToString()));
                        @__w.Write("&name=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["fromname"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 3px;\"/>\r\n                                ");
                    }
                    @__w.Write("\r\n                            </td>\r\n                            <td class=\"hovertickettblellipsis\" title=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["fromname"]));
                    @__w.Write("\">\r\n                                ");
                    // The requester's name has three outcomes. Helpdesk users get a user.aspx link
                    // when the account pair is set and is not the built-in pair. Other Helpdesk
                    // users get an hduser.aspx link by fromuserid. Everyone else sees plain text.
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk)
                        && DsAsset.Rows[0]["fromuserdomain"].ToString() != "" && DsAsset.Rows[0]["fromusername"].ToString() != ""
                        && (DsAsset.Rows[0]["fromuserdomain"].ToString() != ".." || DsAsset.Rows[0]["fromusername"].ToString() != "Unauthenticated")) {
                        @__w.Write("\r\n                                    <a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("user.aspx?username=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["fromusername"].ToString()));
                        @__w.Write("&userdomain=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["fromuserdomain"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["fromname"].ToString()));
                        @__w.Write("</a>\r\n                                ");
                    } else if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk)) {
                        @__w.Write("\r\n                                    <a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("hduser.aspx?uid=");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["fromuserid"].ToString()));
                        // The rel value is hdu|| followed by the URL-encoded user ID.
                        @__w.Write("\" rel=\"hdu||");
                        @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["fromuserid"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["fromname"]));
                        @__w.Write("</a>\r\n                                ");
                    } else {
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["fromname"]));
                        @__w.Write("\r\n                                ");
                    }
                    @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td width=\"80\" align=\"right\"><strong>");
                    @__w.Write(GARTATRO.Tr.Do("Agent", new object[0]));
                    @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">\r\n                    ");
                    // An empty agentname writes the translated word Unassigned in place of the
                    // agent block.
                    if (DsAsset.Rows[0]["agentname"].ToString() != "") {
                        @__w.Write("\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    ");
                        // The agent's picture follows the same account-or-name rule as the
                        // requester's.
                        if (DsAsset.Rows[0]["agentusername"].ToString() != "" && DsAsset.Rows[0]["agentuserdomain"].ToString() != "") {
                            @__w.Write("\r\n                                        <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("thumbnail.aspx?user=");
                            @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["agentusername"].ToString()));
                            @__w.Write("&domain=");
                            @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["agentuserdomain"].ToString()));
                            @__w.Write("&size=20&name=");
                            @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["agentname"].ToString()));
                            @__w.Write("\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 3px;\"/>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                        <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("thumbnail.aspx?user=");
                            @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["agentname"].ToString().Replace("#", "")));
                            @__w.Write("&size=20&uid=");
                            @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["agentuserid"].ToString()));
                            @__w.Write("&name=");
                            @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["agentname"].ToString()));
                            @__w.Write("\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 3px;\"/>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"hovertickettblellipsis\" title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["agentname"]));
                        @__w.Write("\">\r\n                                    ");
                        // The agent's name links to user.aspx under the same conditions as the
                        // requester's. Otherwise it stays plain text, with no hduser.aspx
                        // fallback.
                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk)
                            && DsAsset.Rows[0]["agentuserdomain"].ToString() != "" && DsAsset.Rows[0]["agentusername"].ToString() != ""
                            && (DsAsset.Rows[0]["agentuserdomain"].ToString() != ".." || DsAsset.Rows[0]["agentusername"].ToString() != "Unauthenticated")) {
                            @__w.Write("\r\n                                        <a href=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("user.aspx?username=");
                            @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["agentusername"].ToString()));
                            @__w.Write("&userdomain=");
                            @__w.Write(Server.UrlEncode(DsAsset.Rows[0]["agentuserdomain"].ToString()));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["agentname"].ToString()));
                            @__w.Write("</a>\r\n                                    ");
                        } else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["agentname"]));
                            @__w.Write("\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    ");
                    } else {
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Unassigned", new object[0])));
                        @__w.Write("\r\n                    ");
                    }
                    @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td width=\"80\" align=\"right\"><strong>");
                    @__w.Write(GARTATRO.Tr.Do("Type", new object[0]));
                    @__w.Write(":</strong></td>\r\n                <td class=\"stippel\">\r\n                    <span style=\"color: ");
                    // The ticket type's colour, icon and name all come from the cache keyed by
                    // tickettypeid. Only the name is HTML-encoded.
                    @__w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Color, DsAsset.Rows[0]["tickettypeid"].ToString(), null));
                    @__w.Write("; font-weight: bold;\"><img alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("helpdesk/icons/");
                    @__w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Icon, DsAsset.Rows[0]["tickettypeid"].ToString(), null));
                    @__w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Name, DsAsset.Rows[0]["tickettypeid"].ToString(), null)));
                    @__w.Write("</span>\r\n                </td>\r\n            </tr>\r\n            ");
                    // The Team row appears only when the cached team name for teamid is non-empty.
                    // Its colour comes from the row's teamcolor column.
                    if (GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Team, GARTATRO.Enums.TranslationAttribute.Name, DsAsset.Rows[0]["teamid"].ToString(), null) != "") {
                        @__w.Write("\r\n                <tr>\r\n                    <td width=\"80\" align=\"right\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Team", new object[0]));
                        @__w.Write(":</strong></td>\r\n                    <td class=\"stippel\">\r\n                        <img align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/group.png\" width=\"16\" height=\"16\" />\r\n                        <span style=\"color: ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["teamcolor"]));
                        @__w.Write(";\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Team, GARTATRO.Enums.TranslationAttribute.Name, DsAsset.Rows[0]["teamid"].ToString(), null)));
                        @__w.Write("</span>\r\n                    </td>\r\n                </tr>\r\n            ");
                    }
                    // The SLA row needs a non-empty SLA name and a ticket state other than "1".
                    if (DsAsset.Rows[0]["slaname"].ToString() != "" && DsAsset.Rows[0]["ticketstateid"].ToString() != "1") {
                        @__w.Write("\r\n                <tr>\r\n                    <td width=\"80\" align=\"right\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("SLA", new object[0]));
                        @__w.Write(":</strong></td>\r\n                    <td class=\"stippel\">\r\n                        ");
                        // slatime holds a duration as a date counted from 1900-01-01 midnight, so
                        // subtracting that base gives the time left, negative when overdue.
                        // Example: 1900-01-01 00:20 gives plus 20 minutes, and 1899-12-31 22:30
                        // gives minus 1 hour 30 minutes.
                        System.TimeSpan slaRemaining = (System.DateTime)DsAsset.Rows[0]["slatime"] - System.DateTime.Parse("1900-01-01 00:00:00.000");
                        // slaSign is -1 for an overdue span. Multiplying by it turns the span's
                        // negative parts positive for display, and the minus sign is written once
                        // in front.
                        int slaSign = slaRemaining.Ticks < 0L ? -1 : 1;
                        // Red when overdue, or when days and hours are zero and fewer than 31
                        // minutes remain; otherwise black. Examples: 0d 0h 20m is red, 0d 0h 31m
                        // is black, 0d 2h 5m is black.
                        string slaColor = slaRemaining.Days * slaSign == 0 && slaRemaining.Hours * slaSign == 0 && slaRemaining.Minutes * slaSign < 31 || slaSign == -1 ? "#ff0000" : "#000000";
                        @__w.Write("\r\n                        <span title=\"");
                        // slatype "0" labels the time as initial response time with a green clock
                        // icon. Any other value labels it resolve time with an alarm clock icon.
                        @__w.Write(DsAsset.Rows[0]["slatype"].ToString() == "0" ? GARTATRO.Tr.Do("Initial response time", new object[0]) : GARTATRO.Tr.Do("Resolve time", new object[0]));
                        @__w.Write("\" style=\"color: ");
                        @__w.Write(slaColor);
                        @__w.Write(";\"><img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(DsAsset.Rows[0]["slatype"].ToString() == "0" ? "clock_green" : "alarm-clock-select-remain");
                        @__w.Write(".png\" width=\"16\" height=\"16\"/><b style=\"margin-right: 2px;\">");
                        // For minus 1 hour 30 minutes, Days is 0, Hours -1 and Minutes -30.
                        // Multiplied by the sign of -1, the text is "- 0d 1h 30m".
                        @__w.Write((slaSign < 0 ? "- " : "") + slaRemaining.Days * slaSign + "d " + slaRemaining.Hours * slaSign + "h " + slaRemaining.Minutes * slaSign + "m");
                        @__w.Write("</b><b style=\"font-weight: normal; font-size: 10px;\">(");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["slaname"]));
                        @__w.Write(")</b></span>\r\n                    </td>\r\n                </tr>\r\n            ");
                    }
                    // flagged is parsed from its text, so it must read True or False in any letter
                    // case. Any other text, including DBNull's empty string, makes bool.Parse
                    // throw.
                    if (bool.Parse(DsAsset.Rows[0]["flagged"].ToString())) {
                        @__w.Write("\r\n                <tr>\r\n                    <td width=\"80\" align=\"right\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Follow up", new object[0]));
                        @__w.Write(":</strong></td>\r\n                    <td class=\"stippel\">\r\n                        <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["flagcolor"]));
                        @__w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                        ");
                        // A blue flag shows only its icon. Other colours also show fld, the day
                        // count: red when negative, the word today when "0", otherwise the number
                        // and the translated word days. Example: fld -2 gives a red -2 days.
                        if (DsAsset.Rows[0]["flagcolor"].ToString() != "blue") {
                            @__w.Write("\r\n                            <span><strong ");
                            if (int.Parse(DsAsset.Rows[0]["fld"].ToString()) < 0) {
                                @__w.Write("style=\"color: #ff0000;\"");
                            }
                            @__w.Write(">\r\n                                ");
                            if (DsAsset.Rows[0]["fld"].ToString() == "0") {
                                @__w.Write(GARTATRO.Tr.Do("today", new object[0]));
                            } else {
                                @__w.Write(DsAsset.Rows[0]["fld"]);
                                @__w.Write("&nbsp;");
                                @__w.Write(GARTATRO.Tr.Do("days", new object[0]));
                            }
                            @__w.Write("\r\n                            </strong></span>\r\n                        ");
                        }
                        @__w.Write("\r\n                    </td>\r\n                </tr>\r\n            ");
                    }
                    // The Subscribers list needs subtype below 2 and at least one row in
                    // subscribers.
                    if (subtype < 2 && subscribers.Rows.Count > 0) {
                        @__w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Subscribers", new object[0]))));
                        @__w.Write(":</strong>&nbsp;</td>\r\n                <td>\r\n                    <div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\r\n                        <table>\r\n                            ");
                        foreach (DataRow subscriber in subscribers.Rows) {
                            @__w.Write("\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                            // Icon by subscriber type: "2" gives note.gif, "3" gives eye.png, and
                            // anything else keeps the default agent.png.
                            string subscriberIcon = "agent.png";
                            switch (subscriber["type"].ToString()) {
                                case "2":
                                    subscriberIcon = "note.gif";
                                    break;
                                case "3":
                                    subscriberIcon = "eye.png";
                                    break;
                            }
                            @__w.Write("\r\n                                           <table>\r\n                                                <tr>\r\n                                                    <td><img align=\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/");
                            @__w.Write(Server.UrlEncode(subscriberIcon));
                            @__w.Write("\" width=\"16\" height=\"16\"/></td>\r\n                                                    <td><b>");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(subscriber["name"]));
                            @__w.Write("</b></td>\r\n                                                </tr>\r\n                                           </table>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
                        }
                        @__w.Write("\r\n                        </table>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n            ");
                    }
                    @__w.Write("\r\n          </table>\r\n        </div></td>\r\n      </tr>\r\n      ");
                    // The count footer is written when any of notes, agentnotes, children or tasks
                    // is positive. Notes show for everyone; agent notes, assets (children) and
                    // tasks show only to agents.
                    if (notes > 0 || agentnotes > 0 || children > 0 || tasks > 0) {
                        @__w.Write("\r\n      <tr>\r\n        <td height=\"30\" valign=\"top\" ><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n          <tr>\r\n            <td ><table border=\"0\" cellpadding=\"0\" cellspacing=\"2\">\r\n                <tr>\r\n                    ");
                        if (notes > 0) {
                            @__w.Write("\r\n                        <td width=\"100\" align=\"center\">\r\n                            <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/note3.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>");
                            @__w.Write(GARTATRO.Tr.Do("Notes", new object[0]));
                            @__w.Write(" (");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(notes));
                            @__w.Write(")\r\n                        </td>\r\n                    ");
                        }
                        if (GARTATRO.User.Current().IsAgent() && agentnotes > 0) {
                            @__w.Write("\r\n                        <td width=\"100\" align=\"center\" class=\"");
                            // A cell gets the lef2 class when an earlier count in the footer is
                            // positive. Example: notes 0, agentnotes 3 and children 1 put no class
                            // on agent notes and lef2 on assets.
                            @__w.Write(notes > 0 ? "lef2" : "");
                            @__w.Write("\">\r\n                            <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/note.gif\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>");
                            @__w.Write(GARTATRO.Tr.Do("Agent notes", new object[0]));
                            @__w.Write(" (");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(agentnotes));
                            @__w.Write(")\r\n                        </td>\r\n                    ");
                        }
                        if (GARTATRO.User.Current().IsAgent() && children > 0) {
                            @__w.Write("\r\n                        <td width=\"100\" align=\"center\" class=\"");
                            @__w.Write(notes > 0 || agentnotes > 0 ? "lef2" : "");
                            @__w.Write("\">\r\n                            <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/block.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>");
                            @__w.Write(GARTATRO.Tr.Do("Assets", new object[0]));
                            @__w.Write(" (");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(children));
                            @__w.Write(")\r\n                        </td>\r\n                    ");
                        }
                        if (GARTATRO.User.Current().IsAgent() && tasks > 0) {
                            @__w.Write("\r\n                        <td width=\"100\" align=\"center\" class=\"");
                            @__w.Write(notes > 0 || agentnotes > 0 || children > 0 ? "lef2" : "");
                            @__w.Write("\">\r\n                            <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/date.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>");
                            @__w.Write(GARTATRO.Tr.Do("Tasks", new object[0]));
                            @__w.Write(" (");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(tasks));
                            @__w.Write(")\r\n                        </td>\r\n                    ");
                        }
                        @__w.Write("                    \r\n                </tr>\r\n            </table></td>\r\n          </tr>\r\n        </table></td>\r\n        <td></td>\r\n      </tr>\r\n    ");
                    }
                    @__w.Write("\r\n    </table>\r\n");
                } else if (this.type == 4) {
                    // This layout uses inlocation to decide on the calendar edit link. eid is comp
                    // minus its first five characters.
                    if (inlocation) {
                        @__w.Write("\r\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("Calendar/Default.aspx?eid=");
                        @__w.Write(Server.UrlEncode(Request["comp"].Substring(5)));
                        @__w.Write("&edit=1\">");
                        @__w.Write(GARTATRO.Tr.Do("edit", new object[0]));
                        @__w.Write("</a> \r\n    ");
                    }
                    // Two resource blocks with the path prefix between them form the header up to
                    // the title text.
                    this.WriteUTF8ResourceString(@__w, 62327, 324, true);
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 62651, 295, true);
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["title"]));
                    @__w.Write("</span>\r\n                                    </td>\r\n                                </tr>\r\n                                ");
                    // The summary row appears only when summary is non-empty.
                    if (DsAsset.Rows[0]["summary"].ToString() != "") {
                        @__w.Write("\r\n                                    <tr>\r\n                                        <td>\r\n                                            <span>\r\n                                                <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/126.png\"/>&nbsp;");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["summary"]));
                        @__w.Write("\r\n                                            </span>\r\n                                        </td>\r\n                                    </tr>\r\n                                 ");
                    }
                    // Resource block that closes the header, opens the details table and ends
                    // inside the Type label.
                    this.WriteUTF8ResourceString(@__w, 62946, 444, true);
                    @__w.Write(GARTATRO.Tr.Do("Type", new object[0]));
                    @__w.Write(":</strong>&nbsp;</td>\r\n                            <td class=\"stippel\"><span style=\"color: ");
                    // The type's colour and name come from the row's color and name columns.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["color"]));
                    @__w.Write(";\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["name"]));
                    @__w.Write("</span></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td align=\"right\" valign=\"top\"><strong>");
                    @__w.Write(GARTATRO.Tr.Do("Agents", new object[0]));
                    @__w.Write(":</strong>&nbsp;</td>\r\n                            <td class=\"stippel\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["agents"]));
                    @__w.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                    @__w.Write(GARTATRO.Tr.Do("Start", new object[0]));
                    @__w.Write(":</strong>&nbsp;</td>\r\n                            <td class=\"stippel\">\r\n                                ");
                    // All-day events show the start as a date only; other events include the time.
                    System.DateTime startDate = (System.DateTime)DsAsset.Rows[0]["date"];
                    @__w.Write(startDate.ToString((bool)DsAsset.Rows[0]["allday"] ? GARTATRO.User.Current().DateFormat : GARTATRO.User.Current().DateFormatTime));
                    @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                    // The End row is skipped only for an all-day event whose ends value is "1";
                    // events that are not all-day always get it.
                    if (!(bool)DsAsset.Rows[0]["allday"] || DsAsset.Rows[0]["ends"].ToString() != "1") {
                        @__w.Write("\r\n                            <tr>\r\n                                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("End", new object[0]));
                        @__w.Write(":</strong>&nbsp;</td>\r\n                                <td class=\"stippel\">\r\n                                    ");
                        // The end value is enddate when there is no repeatid or ends is "1", and
                        // enddate2 otherwise. Format: date only for all-day, time with seconds
                        // when ends is "1", otherwise date and time.
                        System.DateTime endDate = DsAsset.Rows[0]["repeatid"].ToString() == "" || DsAsset.Rows[0]["ends"].ToString() == "1" ? (System.DateTime)DsAsset.Rows[0]["enddate"] : (System.DateTime)DsAsset.Rows[0]["enddate2"];
                        @__w.Write(endDate.ToString((bool)DsAsset.Rows[0]["allday"] ? GARTATRO.User.Current().DateFormat : DsAsset.Rows[0]["ends"].ToString() == "1" ? "HH:mm:ss" : GARTATRO.User.Current().DateFormatTime));
                        @__w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        ");
                    }
                    // The Stops repeating row appears for any non-empty ends. "1" gives Never; "2"
                    // gives After, the occurrence count and enddate2 in brackets; "3" gives the
                    // enddate2 date. Other values leave the cell empty.
                    if (DsAsset.Rows[0]["ends"].ToString() != "") {
                        @__w.Write("\r\n                            <tr>\r\n                                <td width=\"120\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Stops repeating", new object[0])));
                        @__w.Write(":</strong>&nbsp;</td>\r\n                                <td class=\"stippel\">\r\n                                    ");
                        switch (DsAsset.Rows[0]["ends"].ToString()) {
                            case "1":
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Never", new object[0]))));
                                break;
                            case "2":
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("After", new object[0]))));
                                @__w.Write(" ");
                                @__w.Write(DsAsset.Rows[0]["occurrences"].ToString());
                                @__w.Write(" ");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("occurrences", new object[0])));
                                @__w.Write(" (");
                                @__w.Write(((System.DateTime)DsAsset.Rows[0]["enddate2"]).ToString(GARTATRO.User.Current().DateFormatTime));
                                @__w.Write(")");
                                break;
                            case "3":
                                @__w.Write(((System.DateTime)DsAsset.Rows[0]["enddate2"]).ToString(GARTATRO.User.Current().DateFormatTime));
                                break;
                        }
                        @__w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        ");
                    }
                    if (DsAsset.Rows[0]["description"].ToString() != "") {
                        @__w.Write("\r\n                            <tr>\r\n                                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Description", new object[0]));
                        @__w.Write(":</strong>&nbsp;</td>\r\n                                <td class=\"stippel\">\r\n                                    ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["description"]));
                        @__w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        ");
                    }
                    // A non-empty subject marks the event as tied to a ticket. HasTicketAccess on
                    // ticketid chooses between a link to the ticket and just its number; the cast
                    // needs ticketid to hold an int.
                    if (DsAsset.Rows[0]["subject"].ToString() != "") {
                        @__w.Write("\r\n                            <tr>\r\n                                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        @__w.Write(GARTATRO.Tr.Do("Ticket", new object[0]));
                        @__w.Write(":</strong>&nbsp;</td>\r\n                                <td class=\"stippel\">\r\n                                    ");
                        if (GARTATRO.Controllers.TicketController.HasTicketAccess((int)DsAsset.Rows[0]["ticketid"], false, null, null, null)) {
                            @__w.Write("\r\n                                           <a  href=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("helpdesk/Ticket.aspx?tid=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["ticketid"]));
                            // The ticket link carries rel set to hdi|| followed by the ticket ID.
                            @__w.Write("\" style=\"white-space: normal; color: #0084B4;\" rel=\"hdi||");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["ticketid"]));
                            @__w.Write("\">#");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["ticketid"]));
                            @__w.Write("&nbsp;");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["subject"]));
                            @__w.Write("</a>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                           <span>#");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["ticketid"]));
                            @__w.Write("</span>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        ");
                    }
                    @__w.Write("\r\n                    </table>\r\n                </div>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n   ");
                } else {
                    @__w.Write("\r\n\r\n<style type=\"text/css\">\r\n    #load\r\n    {\r\n        display: none !important;\r\n    }\r\n</style>\r\n");
                }
                // Closes the hvr div and returns, so the trailing rule below is written only for
                // type 99.
                @__w.Write("\r\n</div>\r\n");
                return;
            }
            // Type 99 output: just a style rule that hides the element with id load, with no hvr
            // div around it.
            @__w.Write("\r\n<style type=\"text/css\">\r\n    #load\r\n    {\r\n        display: none !important;\r\n    }\r\n</style>    \r\n");
        }

        /// <summary>
        /// Per-instance setup in a fixed order: base setup, then the shared string resource
        /// attached at offset 0 so later WriteUTF8ResourceString calls can read it. The control
        /// tree is built next, then file dependencies are registered, then request validation is
        /// turned on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.hoverasset_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.hoverasset_aspx.@__fileDependencies);
            // ValidateInput turns on request validation for request collections read after this
            // point, such as Request["comp"] during rendering.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns the same fixed value for every instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -263818608;
        }

        /// <summary>
        /// Hands the request to the base Page pipeline, which runs FrameworkInitialize and the page
        /// lifecycle through rendering by __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
