/*
 * Renders parts of the helpdesk actions page as raw HTML written straight to an HtmlTextWriter: a
 * prompt to rename a custom ticket filter, and a popup form for linking assets to a ticket. The
 * asset form reads request values (cid for the contact user, tid for the ticket, aid for one
 * asset), queries the database for asset lists and builds tabs from them, hiding or selecting
 * parts according to which lists have rows. The form builders create HtmlForm controls, store them
 * in page fields and attach a render method, so a form body is produced only when ASP.NET renders
 * that control. Visible labels go through GARTATRO.Tr.Do, and database text is HTML-encoded before
 * output.
 */
using System.Data;
using System.Linq;

namespace ASP {
    
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        /// <summary>
        /// Writes the body of the rename-filter prompt. It expects the fid request value to match a
        /// row in htblcustomticketfilters, because the old title is read from the first row and
        /// first column of the result with no row check.
        /// </summary>
        private void __Renderfrmrenamefilter(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<p>\r\n    ");
            
            __w.Write(GARTATRO.Tr.Do("This appears to be already a filter. Do you want to rename it?"));
            
            __w.Write("</p>\r\n");
            

// The filter id goes in as a parameter rather than as part of the SQL text.
System.Data.DataTable filterdt = GARTATRO.DB.ExecuteDataset("SELECT title FROM htblcustomticketfilters WHERE filterid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["fid"]));

            
            __w.Write("\r\n<table>\r\n    <tr>\r\n        <td>\r\n            <label>\r\n                ");
            
            __w.Write(GARTATRO.Tr.Do("Old title"));
            
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            ");
            
            // The stored title is HTML-encoded, so any markup in it shows as text in the table
            // cell.
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(filterdt.Rows[0][0])));
            
            __w.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            <label for=\"newtitle\">\r\n                ");
            
            __w.Write(GARTATRO.Tr.Do("New title"));
            
            // The input posts under the name newtitle and starts empty; nothing here fills it with
            // the old title.
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <input id=\"newtitle\" name=\"newtitle\" style=\"width: 309px;\" class=\"required\"/>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdassetfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.addassetfrm = @__ctrl;
            
            @__ctrl.ID = "addassetfrm";
@__ctrl.Attributes["class"] = "frmConfigPopup";
@__ctrl.Attributes["style"] = "width: 440px;";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddassetfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the asset picker. Agents get up to two personal lists: assets related to the user
        /// in cid, and assets that user has logged on to. Both lists skip assets already linked to
        /// ticket tid. Non-agents start with empty tables, so for them only an aid request can
        /// produce a list. The row counts of these tables drive every choice of tab, visibility and
        /// selection further down.
        /// </summary>
        private void __Renderaddassetfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            

            // Each row holds the asset and its relation type's reverse name and icon, capped at
            // 200 distinct rows. A missing cid falls back to -1.
            System.Data.DataTable userrelations = GARTATRO.User.Current().IsAgent() ? GARTATRO.DB.ExecuteDataset(
@"SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon, tblAssets.Domain,
                                                    tsysAssetRelationTypes.ReverseName, tsysAssetRelationTypes.RelationTypeIcon10 AS ricon FROM tblAssetUserRelations INNER JOIN
                                                    tsysAssetRelationTypes ON tblAssetUserRelations.Type = tsysAssetRelationTypes.RelationTypeID INNER JOIN
                                                    tblAssets ON tblAssetUserRelations.AssetID = tblAssets.AssetID INNER JOIN
                                                    htblusers ON tblAssetUserRelations.Username = htblusers.username AND tblAssetUserRelations.Userdomain = htblusers.userdomain INNER JOIN
                                                    tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE htblusers.userid = @p1 AND tblAssets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @tid)",
GARTATRO.DB.NewDBParameter("@p1", Request["cid"] ?? "-1"),GARTATRO.DB.NewDBParameter("@tid",Request["tid"])) : new System.Data.DataTable();

// Distinct asset ids are taken from tblCPlogoninfo for the user's domain and name, then joined to
// asset type for the icon, sorted by name and capped at 200. The column order AssetID, Domain,
// AssetName, icon is the same as in the single-asset query below, and the positional row copy
// there depends on it. A missing cid falls back to -5.
System.Data.DataTable loggedonassets = GARTATRO.User.Current().IsAgent() ?
                GARTATRO.DB.ExecuteDataset(@"SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM
                                                                            (SELECT DISTINCT tblCPlogoninfo.AssetID FROM tblCPlogoninfo
                                                                            INNER JOIN htblusers ON htblusers.userdomain = tblCPlogoninfo.Domain AND htblusers.username = tblCPlogoninfo.Username
                                                                            WHERE htblusers.userid = @p1) aaa
                                                                            INNER JOIN tblAssets ON tblAssets.AssetID = aaa.AssetID
                                                                            LEFT OUTER JOIN tsysOS ON tblAssets.OScode = tsysOS.OScode  
                                                                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType
                                                                            WHERE tblAssets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @tid)                                                                      
                                                                            GROUP BY tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10
                                                                            ORDER BY tblAssets.AssetName ASC",
GARTATRO.DB.NewDBParameter("@p1", Request["cid"] ?? "-5"), GARTATRO.DB.NewDBParameter("@tid", Request["tid"])) : new System.Data.DataTable();


// An aid request adds one specific asset, but only if it is not already linked to the ticket. If
// it is linked, the query returns no rows and the lists stay as they are.
if (Request["aid"] != null)
{
    System.Data.DataTable singleasset = GARTATRO.DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM tblAssets 
                                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType
                                            WHERE tblAssets.AssetID = @p1 AND tblAssets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @tid)",
        GARTATRO.DB.NewDBParameter("@p1", Request["aid"]), GARTATRO.DB.NewDBParameter("@tid",Request["tid"]));

    if (singleasset.Rows.Count > 0)
    {
        // Agents merge the asset into their logged-on list. Everyone else gets a list holding only
        // that asset, which replaces the empty table they started with.
        if (GARTATRO.User.Current().IsAgent())
        {
            // Copies the asset's values by position into a new row of the logged-on table and
            // inserts it first, so the requested asset heads the list.
            System.Data.DataRow dr = loggedonassets.NewRow();
            dr.ItemArray = singleasset.Rows[0].ItemArray.Clone() as object[];
            loggedonassets.Rows.InsertAt(dr, 0);
            // Removes the duplicate if the asset was already in the logged-on list, keeping the
            // first copy, which is the inserted one. Example: ids 7 and 3 plus aid 3 give 3, 7, 3
            // before this step and 3, 7 after it. The table can't be empty here because a row was
            // just inserted, and CopyToDataTable needs at least one row. AssetID must read as int
            // for Field<int>.
            loggedonassets = loggedonassets.AsEnumerable().GroupBy(r => r.Field<int>("AssetID")).Select(g => g.First()).CopyToDataTable();
        }
        else
            loggedonassets = singleasset;
    }
}

// The tab bar and the personal lists are written only when at least one list has rows. Otherwise
// only the all-assets section below is output, and it is left visible.
if (userrelations.Rows.Count > 0 || loggedonassets.Rows.Count > 0)
{
    
            
WriteUTF8ResourceString(__w,14973,511,true);

            
 // The user-related tab comes first and is written only when relations exist. Stored resource text
 // surrounds the path prefixes written here.
 if (userrelations.Rows.Count > 0) { 
            
WriteUTF8ResourceString(__w,15484,257,true);

            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n                                            width=\"3\"></div>\r\n                                    <div style=\"float: left; height: 18px; background-image: url(");
            
__w.Write(GARTATRO.General.PathPrefix());

            
WriteUTF8ResourceString(__w,15741,916,true);

            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/assetuserrelation.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
            
__w.Write(GARTATRO.Tr.Do("User related assets"));
            
            __w.Write("</a>\r\n                                    </div>\r\n                                    <div style=\"float: left;\">\r\n                                        <img src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n                                </div>\r\n                            ");
            
 }
                            if (loggedonassets.Rows.Count > 0) { 
            
            __w.Write("\r\n                                <div style=\"float: left; margin-bottom: 2px;\" id=\"loggedonassets\" class=\"");
            
// The logged-on tab gets the selected class only when there is no user-related tab.
__w.Write( userrelations.Rows.Count == 0 ? "selectedtab" : "unselectedtab" );
            
            __w.Write("\">\r\n                                    ");
            
 // The two branches differ in edge images and bottom border colour. The white-bordered tablw/tabrw
 // pair goes with the selected state, and the grey-bordered tabl/tabr pair goes with the
 // unselected one.
 if (userrelations.Rows.Count == 0) { 
            
            __w.Write("\r\n                                            <div style=\"float: left; margin-left: 4px;\">\r\n                                                <img src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n                                                    width=\"3\"></div>\r\n                                            <div style=\"float: left; height: 18px; background-image: url(");
            
__w.Write(GARTATRO.General.PathPrefix());

            
WriteUTF8ResourceString(__w,16657,1383,true);

            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/status_online.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("User logged on assets")));
            
            __w.Write("</a>\r\n                                            </div>\r\n                                            <div style=\"float: left;\">\r\n                                                <img src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n                                    ");
            
}
                                    else
                                    { 
            
            __w.Write("\r\n                                        <div style=\"float: left; margin-left: 4px;\">\r\n                                            <img src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n                                                width=\"3\"></div>\r\n                                        <div style=\"float: left; height: 18px; background-image: url(");
            
__w.Write(GARTATRO.General.PathPrefix());

            
WriteUTF8ResourceString(__w,18040,1749,true);

            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/status_online.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("User logged on assets")));
            
            __w.Write("</a>\r\n                                        </div>\r\n                                        <div style=\"float: left;\">\r\n                                            <img src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div> \r\n                                    ");
            
}
                                     
            
            __w.Write("\r\n                                </div>\r\n                            ");
            
}
            
            // The all-assets tab is always written unselected in this block, after whichever
            // personal tabs exist.
            __w.Write("\r\n\r\n                            <div style=\"float: left; margin-bottom: 2px;\" id=\"allassets\" class=\"unselectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n                                    <img src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n                                        width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
            
__w.Write(GARTATRO.General.PathPrefix());

            
WriteUTF8ResourceString(__w,19789,2209,true);

            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/block.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("All assets")));
            
            __w.Write("</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
WriteUTF8ResourceString(__w,21998,386,true);

            
 // The logged-on list is shown only when it has rows and there are no user relations, which
 // matches the rule that selected its tab above. Example: 0 relations and 4 logged-on assets shows
 // it; 2 relations and 4 logged-on assets hides it behind the user-related list.
 if (loggedonassets.Rows.Count == 0 || userrelations.Rows.Count > 0) { 
            
            __w.Write("display: none;");
            
 } 
            
            __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n            <input id=\"loggedonassetfilter\" type=\"text\" style=\"width: 430px\" />\r\n        </div>\r\n        <dl id=\"selectloggedon\">\r\n            ");
            
 foreach (System.Data.DataRow dr in loggedonassets.Rows) { 
            
            __w.Write("\r\n                <dd ");
            
 // Entries get the popup class and a rel id only for users with ViewAssetInfo. The data-aid
 // attribute is written on every entry regardless of that permission.
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ViewAssetInfo)) { 
            
            __w.Write("class=\"popup\" rel=\"");
            
__w.Write(dr["AssetID"]);
            
            __w.Write("\"");
            
 } 
            
            __w.Write(" data-aid=\"");
            
__w.Write(dr["AssetID"]);
            
            __w.Write("\"><img src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/");
            
// Icon file names, asset names and domains are HTML-encoded, and the icon name is appended after
// images/ under the site path prefix.
__w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(dr["icon"])));
            
            __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin-top: 15px;\">");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(dr["AssetName"])));
            
            __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(dr["Domain"])));
            
            __w.Write(")</span>\r\n                </dd>\r\n            ");
            
 } 
            
            __w.Write("\r\n        </dl>\r\n    </div>\r\n    <div id=\"alluserassets\" style=\"width: 440px; float: left;");
            
 // The user-related list is hidden when it is empty and shown otherwise, which mirrors the rule
 // for the logged-on list.
 if (userrelations.Rows.Count == 0) { 
            
            __w.Write("display: none;");
            
 } 
            
            __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n            <input id=\"userassetfilter\" type=\"text\" style=\"width: 430px\" />\r\n        </div>\r\n        <dl id=\"selectuserasset\">\r\n            ");
            
 // User-related entries show the relation's icon and reverse name ahead of the asset icon, name
 // and domain. Because DISTINCT covers the relation columns, an asset can appear once for each
 // relation type it has with the user.
 foreach (System.Data.DataRow dr in userrelations.Rows) { 
            
            __w.Write("\r\n                <dd ");
            
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ViewAssetInfo)) { 
            
            __w.Write("class=\"popup\" rel=\"");
            
__w.Write(dr["AssetID"]);
            
            __w.Write("\"");
            
 } 
            
            __w.Write(" data-aid=\"");
            
__w.Write(dr["AssetID"]);
            
            __w.Write("\">\r\n                    <img src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(dr["ricon"])));
            
            __w.Write("\" alt=\"\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin-top: 15px;\">");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(dr["ReverseName"])));
            
            __w.Write("</span>\r\n                    <span style=\"margin-left: 5px;\">&nbsp;</span>\r\n                    <img src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("images/");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(dr["icon"])));
            
            __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin-top: 15px;\">");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(dr["AssetName"])));
            
            __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(dr["Domain"])));
            
            __w.Write(")</span>\r\n                </dd>\r\n            ");
            
 } 
            
            __w.Write("\r\n        </dl>\r\n    </div>\r\n");
            
}

            
            __w.Write("\r\n<div id=\"allpossibleassets\" style=\"width: 440px; float: left;");
            
 // The all-assets section starts hidden whenever a personal list exists, and it is the only
 // visible list when both are empty. No rows are written into its selectagent list here.
 if (userrelations.Rows.Count > 0 || loggedonassets.Rows.Count > 0) { 
            
            __w.Write("display: none;");
            
 } 
            
WriteUTF8ResourceString(__w,22384,385,true);

            
__w.Write(GARTATRO.General.PathPrefix());

            
            __w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>&nbsp;");
            
__w.Write(GARTATRO.Tr.Do("Previous"));
            
            __w.Write("</a>\r\n            <span id=\"assetfrmtotals\" style=\"position: absolute; left: 150px; top: 0px;\"></span>\r\n            <a href=\"#\" id=\"nextpa\" style=\"float: right;\" class=\"nextbtn\">");
            
__w.Write(GARTATRO.Tr.Do("Next"));
            
            __w.Write("&nbsp;<img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
            
__w.Write(GARTATRO.General.PathPrefix());

            
            // The form ends with an empty hidden agentid input.
            __w.Write("css/images/forward_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/></a>\r\n        </div>\r\n    </div>\r\n    <dl id=\"selectagent\">\r\n    </dl>\r\n</div>\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" />\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControledittickfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.edittickfrm = @__ctrl;
            
            @__ctrl.ID = "edittickfrm";
@__ctrl.Method = "post";
@__ctrl.Attributes["class"] = "frmConfigPopup";
@__ctrl.Enctype = "multipart/form-data";
@__ctrl.Attributes["style"] = "padding: 10px; width: 100%; white-space: nowrap";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderedittickfrm));
            return @__ctrl;
        }
    }
}
