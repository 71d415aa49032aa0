/*
 * Renders the HTML bodies of helpdesk popup forms straight to the response writer: an asset picker
 * with related, logged-on and all-assets tabs, a client picker with optional CC suggestions, and a
 * list of users linked to a ticket. Each __BuildControl method creates an HtmlForm, stores it in
 * the page field of the same name, sets its ID and attributes, and registers a __Render method
 * through SetRenderMethodDelegate, so the markup is written only when that form renders. The
 * render methods read query values (cid, uc, tid, action) from Request and run parameterized
 * queries through GARTATRO.DB.ExecuteDataset. They mix literal HTML, stored resource fragments and
 * HTML-encoded row values. The state they share is the request, the current user's roles and
 * permissions, and the application-level "hdsetup" table.
 */
namespace ASP {
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Collections.Generic;
using GARTATRO;
    
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Writes an asset chooser for the user whose id is in Request["cid"]. It can show a "User
        /// related assets" tab, a "User logged on assets" tab and an "All assets" tab. The "All
        /// assets" tab's list (selectagent) is left empty here and comes with Previous/Next links.
        /// Which list is visible first depends on which of the two queried tables came back
        /// non-empty.
        /// </summary>
        private void __Renderaddassetnewticketfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            // Joins asset-user relations to assets, relation types, users and asset types,
            // filtered to the cid user and capped at 200 distinct rows. When the hdsetup flag
            // selectunrelated is false, an extra join on htblshownclientrelations keeps only the
            // relation types listed there. The Application table must hold a row whose
            // selectunrelated value casts to bool, or this line throws.
            System.Data.DataTable relatedAssets = GARTATRO.DB.ExecuteDataset("SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon, tblAssets.Domain,\r\n                                                    tsysAssetRelationTypes.ReverseName, tsysAssetRelationTypes.RelationTypeIcon10 AS ricon FROM tblAssetUserRelations INNER JOIN\r\n                                                    tsysAssetRelationTypes ON tblAssetUserRelations.Type = tsysAssetRelationTypes.RelationTypeID INNER JOIN\r\n                                                    tblAssets ON tblAssetUserRelations.AssetID = tblAssets.AssetID INNER JOIN\r\n                                                    htblusers ON tblAssetUserRelations.Username = htblusers.username AND tblAssetUserRelations.Userdomain = htblusers.userdomain INNER JOIN\r\n                                                    tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType" +
                ((bool)((DataTable)Application["hdsetup"]).Rows[0]["selectunrelated"] ? "" : " INNER JOIN htblshownclientrelations ON tsysAssetRelationTypes.RelationTypeID = htblshownclientrelations.RelationTypeID") +
                " WHERE htblusers.userid = @p1 ", DB.NewDBParameter("@p1", Request["cid"]));

            // Only agents get logged-on assets: assets whose tblCPlogoninfo records match the cid
            // user's domain and username, up to 200, ordered by name. Non-agents get a new
            // DataTable with no columns and no rows. When uc is anything other than the empty
            // string, a WHERE clause excludes the asset whose concatenated domain and name equals
            // the URL-decoded uc.
            DataTable dtassets = GARTATRO.User.Current().IsAgent() ?
                GARTATRO.DB.ExecuteDataset("SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM\r\n                                                                            (SELECT DISTINCT tblCPlogoninfo.AssetID FROM tblCPlogoninfo\r\n                                                                            INNER JOIN htblusers ON htblusers.userdomain = tblCPlogoninfo.Domain AND htblusers.username = tblCPlogoninfo.Username\r\n                                                                            WHERE htblusers.userid = @p1) aaa\r\n                                                                            INNER JOIN tblAssets ON tblAssets.AssetID = aaa.AssetID\r\n                                                                            LEFT OUTER JOIN tsysOS ON tblAssets.OScode = tsysOS.OScode  \r\n                                                                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType " +
                (Request["uc"] == "" ? "" : "WHERE tblAssets.Domain + '' + tblAssets.AssetName <> @p2 ") +
                "GROUP BY tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10\r\n                                                                            ORDER BY tblAssets.AssetName ASC", DB.NewDBParameter("@p1", Request["cid"]), DB.NewDBParameter("@p2", HttpUtility.UrlDecode(Request["uc"]))) : new DataTable();

            // The uc asset is handled only when uc is not the empty string and the logged-in user
            // is the cid user, compared as strings of the user id.
            if (Request["uc"] != "" && GARTATRO.User.Current().UserID.ToString() == Request["cid"])
            {
                // Looks the uc asset up by its "domain\name" text. The selected columns (AssetID,
                // Domain, AssetName, icon) are in the same order as in dtassets, which lets its
                // ItemArray be copied into a dtassets row below.
                DataTable ucAsset = DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM tblAssets \r\n                                                INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType\r\n                                                WHERE tblAssets.Domain + '\\' + tblAssets.AssetName = @p1", DB.NewDBParameter("@p1", HttpUtility.UrlDecode(Request["uc"])));

                // If no asset matches uc, dtassets is kept exactly as queried.
                if (ucAsset.Rows.Count > 0)
                {
                    if (GARTATRO.User.Current().IsAgent())
                    {
                        // The uc asset is copied into a new dtassets row and inserted at index 0
                        // so it is listed first.
                        DataRow insertedRow = dtassets.NewRow();
                        insertedRow.ItemArray = (object[])ucAsset.Rows[0].ItemArray.Clone();
                        dtassets.Rows.InsertAt(insertedRow, 0);

                        // Removes repeated AssetIDs and keeps the first row of each group, so the
                        // inserted uc row wins over its queried copy. For example, ids 7,3 plus
                        // inserted 3 give 3,7,3, which becomes 3,7. The source is never empty here
                        // because the inserted row is always present, so CopyToDataTable has rows
                        // to copy.
                        dtassets = (dtassets.AsEnumerable())
                        .GroupBy(r => r.Field<int>("AssetID"))
                        .Select(g => g.First())
                        .CopyToDataTable();
                    }
                    else
                    {
                        // For non-agents the columnless empty table is replaced by the uc lookup
                        // result, so their logged-on list holds just the matching asset.
                        dtassets = ucAsset;
                    }
                }
            }

            // The tab strip and both lists are written only when at least one list has rows.
            // Otherwise only the allpossibleassets panel below is produced.
            if (relatedAssets.Rows.Count > 0 || dtassets.Rows.Count > 0)
            {
                WriteUTF8ResourceString(__w, 33803, 546, true);
                // The related tab is written first, with the tablw/tabrw images and a white bottom
                // border, the styling the logged-on tab also gets when it is the leading tab.
                if (relatedAssets.Rows.Count > 0)
                {
                    WriteUTF8ResourceString(__w, 34349, 257, true);
                    // Every image path is prefixed with General.PathPrefix() so the links resolve
                    // from this page's location.
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\" width=\"3\"></div>\r\n" +
                            "                                    <div style=\"float: left; height: 18px; background-image: url(");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n                                        <a href=\"#\"" +
                            "><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/assetuserrelation.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                    // Tab labels pass through Tr.Do and are HTML-encoded before output.
                    __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("User related assets")));
                    __w.Write("</a>\r\n                                    </div>\r\n                                    <div style=\"float: left;\">\r\n" +
                            "                                        <img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n                                " +
                            "</div>\r\n                            ");

                }
                if (dtassets.Rows.Count > 0)
                {
                    // With no related assets, the logged-on tab leads and uses the white-bordered
                    // tablw/tabrw images. Otherwise it uses the grey-bordered tabl/tabr images,
                    // like the All assets tab.
                    if (relatedAssets.Rows.Count == 0)
                    {
                        WriteUTF8ResourceString(__w, 34606, 266, true);
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n                                   " +
                                "             width=\"3\"></div>\r\n                                        <div style=\"float: left; height: 18p" +
                                "x; background-image: url(");
                        __w.Write(GARTATRO.General.PathPrefix());
                        WriteUTF8ResourceString(__w, 34872, 1567, true);
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/status_online.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                        __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("User logged on assets")));
                        __w.Write("</a>\r\n                                        </div>\r\n                                        <div style=\"f" +
                                "loat: left;\">\r\n                                            <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n                                  " +
                                "  </div>\r\n                                ");
                    }
                    else
                    {
                        WriteUTF8ResourceString(__w, 36439, 268, true);
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n                                     " +
                                "           width=\"3\"></div>\r\n                                        <div style=\"float: left; height: 18px;" +
                                " background-image: url(");
                        __w.Write(GARTATRO.General.PathPrefix());
                        WriteUTF8ResourceString(__w, 36707, 2039, true);
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/status_online.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                        __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("User logged on assets")));
                        __w.Write("</a>\r\n                                        </div>\r\n                                        <div style=\"fl" +
                                "oat: left;\">\r\n                                            <img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div> \r\n                              " +
                                "      </div>\r\n                                ");
                    }
                }
                // The All assets tab is written whenever this block runs, whatever the two counts
                // are.
                __w.Write("\r\n\r\n                            <div style=\"float: left; margin-bottom: 2px;\" id=\"allassets\" class=\"u" +
                        "nselectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n             " +
                        "                       <img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n                                   " +
                        "     width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; backg" +
                        "round-image: url(");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 38746, 2499, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/block.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("All assets")));
                __w.Write("</a>\r\n                                </div>\r\n                                <div style=\"float: left;\"" +
                        ">\r\n                                    <img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 41245, 386, true);
                // Hides the logged-on list when it is empty or when related assets exist, so the
                // related list takes precedence. For example, related 0 and logged-on 5 shows it,
                // while related 2 and logged-on 5 hides it.
                if (dtassets.Rows.Count == 0 || relatedAssets.Rows.Count > 0)
                {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n            <input id=\"logg" +
                        "edonassetfilter\" type=\"text\" style=\"width: 430px\" />\r\n        </div>\r\n        <dl id=\"selectloggedon\"" +
                        ">\r\n            ");

                // Each entry carries its AssetID in data-aid. Only users with the ViewAsset
                // permission also get the popup class and a rel holding the id.
                foreach (DataRow asset in dtassets.Rows)
                {
                    __w.Write("\r\n                <dd ");
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ViewAsset))
                    {
                        __w.Write("class=\"popup\" rel=\"");
                        __w.Write(asset["AssetID"]);
                        __w.Write("\"");
                    }
                    __w.Write(" data-aid=\"");
                    __w.Write(asset["AssetID"]);
                    __w.Write("\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/");
                    // The icon file name from the asset type row is HTML-encoded and appended
                    // under images/.
                    __w.Write(HttpUtility.HtmlEncode(asset["icon"]));
                    __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin" +
                            "-top: 15px;\">");
                    __w.Write(HttpUtility.HtmlEncode(asset["AssetName"]));
                    __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
                    __w.Write(HttpUtility.HtmlEncode(asset["Domain"]));
                    __w.Write(")</span>\r\n                </dd>\r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n    </div>\r\n    <div id=\"alluserassets\" style=\"width: 440px; float: left;");
                // This is the mirror of the check above. Whenever this block renders, exactly one
                // of the two lists is visible: the related list if it has rows, else the logged-on
                // list.
                if (relatedAssets.Rows.Count == 0)
                {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n            <input i" +
                        "d=\"userassetfilter\" type=\"text\" style=\"width: 430px\" />\r\n        </div>\r\n        <dl id=\"selectuserass" +
                        "et\">\r\n            ");

                // Related entries show the relation icon and the relation's ReverseName before the
                // asset's own icon, name and domain.
                foreach (DataRow asset in relatedAssets.Rows)
                {
                    __w.Write("\r\n                <dd ");
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ViewAsset))
                    {
                        __w.Write("class=\"popup\" rel=\"");
                        __w.Write(asset["AssetID"]);
                        __w.Write("\"");
                    }
                    __w.Write(" data-aid=\"");
                    __w.Write(asset["AssetID"]);
                    __w.Write("\">\r\n                    \r\n                    <img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(HttpUtility.HtmlEncode(asset["ricon"]));
                    __w.Write("\" alt=\"\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin-top: 1" +
                            "5px;\">");
                    __w.Write(HttpUtility.HtmlEncode(asset["ReverseName"]));
                    __w.Write("</span>\r\n                    <span style=\"margin-left: 5px;\">&nbsp;</span>\r\n            " +
                            "        <img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(HttpUtility.HtmlEncode(asset["icon"]));
                    __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span sty" +
                            "le=\"margin-top: 15px;\">");
                    __w.Write(HttpUtility.HtmlEncode(asset["AssetName"]));
                    __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
                    __w.Write(HttpUtility.HtmlEncode(asset["Domain"]));
                    __w.Write(")</span>\r\n                </dd>\r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n    </div>\r\n");
            }
            // The all-assets panel is hidden whenever either list had rows, so it is shown only
            // when both queries came back empty.
            __w.Write("\r\n<div id=\"allpossibleassets\" style=\"width: 440px; float: left;");
            if (relatedAssets.Rows.Count > 0 || dtassets.Rows.Count > 0)
            {
                __w.Write("display: none;");
            }
            // The remainder is written in every case: the pager with Previous/Next links, the
            // assetfrmtotals span, the empty selectagent list and the hidden agentid input.
            WriteUTF8ResourceString(__w, 41631, 384, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>&nbsp;");
            __w.Write(GARTATRO.Tr.Do("Previous"));
            __w.Write("</a>\r\n            <span id=\"assetfrmtotals\" style=\"position: absolute; left: 150px; top: 0px;\"" +
                    "></span>\r\n            <a href=\"#\" id=\"nextpa\" style=\"float: right;\" class=\"nextbtn\">");
            __w.Write(GARTATRO.Tr.Do("Next"));
            __w.Write("&nbsp;<img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("css/images/forward_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/></a>\r\n        <" +
                    "/div>\r\n    </div>\r\n    <dl id=\"selectagent\">\r\n    </dl>\r\n</div>\r\n<input type=\"hidden\" id=\"age" +
                    "ntid\" name=\"agentid\" />\r\n");
        }
        
        /// <summary>
        /// Creates the client picker form and assigns it to selectclientfrm before setting its ID,
        /// class and a fixed 500px width with horizontal overflow hidden. Its body comes from
        /// __Renderselectclientfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlselectclientfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.selectclientfrm = @__ctrl;
            @__ctrl.ID = "selectclientfrm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 500px; overflow-x: hidden;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderselectclientfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the client picker. It shows a notice for merge and transfer actions,
        /// Previous/Next links, an empty selectthclient list, an optional Add user link, and CC
        /// suggestions when the action is addccclient. It ends with hidden clientid, adclientid and
        /// ticketid inputs.
        /// </summary>
        private void __Renderselectclientfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
            // The two notice checks are separate ifs, but they test one action value against
            // different strings, so at most one notice is written.
            if (Request["action"] == "mergewithaduser")
            {
                __w.Write("\r\n        <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height:" +
                        " 20px; border-radius: 3px; margin: 0px 0px 5px 5px;\">\r\n            <tr>\r\n                <td valig" +
                        "n=\"top\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 42015, 538, true);
            }
            if (Request["action"] == "transferfromuser")
            {
                __w.Write("\r\n        <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height:" +
                        " 20px; border-radius: 3px; margin: 0px 0px 5px 5px;\">\r\n            <tr>\r\n                <td valig" +
                        "n=\"top\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 42553, 339, true);
            }
            WriteUTF8ResourceString(__w, 42892, 343, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("css\\images\\back_enabled.png\"/>&nbsp;");
            __w.Write(GARTATRO.Tr.Do("Previous"));
            __w.Write("</a>\r\n            <a href=\"#\" id=\"nextpa\" class=\"nextbtn\" style=\"float: right; margin-t" +
                    "op: 0px; margin-right: 15px;\">\r\n                ");
            __w.Write(GARTATRO.Tr.Do("Next"));
            __w.Write("&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left:" +
                    " 5px;\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("css\\images\\forward_enabled.png\"/></a>\r\n    </div>\r\n    <dl id=\"selectthclient\" style=\"" +
                    "height: 365px; margin: 0; overflow-x: hidden;overflow-y: auto; border-top: 1px s" +
                    "olid #E7E7E7;\">\r\n    </dl>\r\n    ");
            // The Add user link is left out during merge and transfer actions, and it needs the
            // AddUser permission.
            if (Request["action"] != "mergewithaduser" && Request["action"] != "transferfromuser" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AddUser))
            {
                __w.Write("\r\n    <div style=\"margin-top: 5px; width: 485px;\">\r\n        <a id=\"addclient\" href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=addclient\" class=\"btn\" title=\"");
                __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Add user")));
                __w.Write("\">\r\n            <img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;");
                __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Add user")));
                __w.Write("</a> \r\n    </div>\r\n    ");
            }
            __w.Write("\r\n</div>\r\n");
            // For addccclient, users who wrote notes on ticket tid are offered as suggestions
            // unless they are already excluded.
            if (Request["action"] == "addccclient")
            {
                // Gets the distinct users who have notes on the ticket, with their name and email.
                DataTable dtother = GARTATRO.DB.ExecuteDataset("SELECT userid, htblusers.name AS uname, htblusers.email uemail\r\n                                                    FROM htblusers \r\n                                                    WHERE htblusers.userid IN (SELECT userid FROM htblnotes WHERE ticketid = @p1)\r\n                                                    GROUP BY htblusers.userid, htblusers.name, htblusers.email", DB.NewDBParameter("@p1", Request["tid"]));

                // Collects the ids that must not be suggested: users already related to the
                // ticket, the ticket's fromuserid, and every agent. A UNION takes its column name
                // from the first SELECT, so the result column is userid, which the query below
                // reads.
                DataTable dtccrem = GARTATRO.DB.ExecuteDataset("SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1 UNION SELECT fromuserid FROM htblticket WHERE ticketid = @p1 UNION SELECT userid FROM htblagents", DB.NewDBParameter("@p1", Request["tid"]));
                // Maps each note writer's userid to its row so the loop can read name and email by
                // id. Dictionary.Add throws if a userid occurs twice.
                Dictionary<int, DataRow> dicotheremails = new Dictionary<int, DataRow>();
                foreach (DataRow noteWriter in dtother.Rows)
                {
                    dicotheremails.Add(int.Parse(noteWriter["userid"].ToString()), noteWriter);
                }

                var noteWriterIds = from c in dtother.AsEnumerable() select c.Field<int>("userid");
                var excludedIds = from c in dtccrem.AsEnumerable() select c.Field<int>("userid");
                // Except yields each remaining id once, in note-writer order. For example, writers
                // 4, 9 and 12 with 9 excluded give 4 and 12. The query is deferred, so Count() and
                // the loop below each evaluate it again over the in-memory tables.
                var suggestedIds = noteWriterIds.Except(excludedIds);
                // The Suggested section is written only when at least one id survives the
                // exclusion.
                if (suggestedIds.Count() > 0)
                {
                    WriteUTF8ResourceString(__w, 43235, 1580, true);
                    __w.Write(GARTATRO.Tr.Do("Suggested"));
                    __w.Write(":</b></p>\r\n            <ul style=\"list-style: none; width: 400px; padding-left: 10px;\" id=" +
                            "\"selectulclient\">\r\n                ");
                    foreach (int userId in suggestedIds)
                    {
                        __w.Write("\r\n                <li data-cid=\"");
                        // This lookup cannot miss, because every id in suggestedIds came from dtother.
                        __w.Write(dicotheremails[userId]["userid"]);
                        // The rel value is "hdu||" followed by the user id, the same form the CC
                        // removal list uses.
                        __w.Write("\" class=\"popup\" rel=\"hdu||");
                        __w.Write(dicotheremails[userId]["userid"]);
                        __w.Write("\" style=\"width: 400px;\">\r\n                    <span style=\"margin-top: 15px;\">\r\n         " +
                                "               ");
                        __w.Write(HttpUtility.HtmlEncode(dicotheremails[userId]["uname"]));
                        __w.Write("</span> \r\n                    <br />\r\n                    <span class=\"selectcli" +
                                "entemail\">\r\n                        ");
                        __w.Write(HttpUtility.HtmlEncode(dicotheremails[userId]["uemail"]));
                        __w.Write("</span> </li>\r\n                ");
                    }
                    __w.Write("\r\n            </ul>\r\n        </div>\r\n    ");
                }
            }
            __w.Write("\r\n<input type=\"hidden\" id=\"clientid\" name=\"clientid\" />\r\n<input type=\"hidden\" id=" +
                    "\"adclientid\" name=\"adclientid\" />\r\n<input type=\"hidden\" id=\"ticketid\" name=\"ticket" +
                    "id\" value=\"");
            // Echoes the ticket id, HTML-encoded, into a hidden field so the posted form carries
            // it.
            __w.Write(HttpUtility.HtmlEncode(Request["tid"]));
            __w.Write("\" />\r\n");
        }
        
        /// <summary>
        /// Creates the CC removal form, assigns it to removeccclientfrm and gives it the
        /// frmConfigPopup class. Its body is written by __Renderremoveccclientfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlremoveccclientfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.removeccclientfrm = @__ctrl;
            @__ctrl.ID = "removeccclientfrm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderremoveccclientfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Lists every user related to ticket tid as a popup item whose rel is "hdu||" plus the id,
        /// with the id also in data-id. It ends with a hidden clients input.
        /// </summary>
        private void __Renderremoveccclientfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            DataTable relatedUsers = GARTATRO.DB.ExecuteDataset("SELECT htblusers.userid, htblusers.email, htblusers.name, htblusers.userdomain FROM htblticketuserrelation INNER JOIN \r\n                                                htblusers ON htblticketuserrelation.userid = htblusers.userid WHERE htblticketuserrelation.ticketid = @p1", DB.NewDBParameter("@p1", Request["tid"]));
            __w.Write("\r\n<ul>\r\n    ");
            foreach (DataRow user in relatedUsers.Rows)
            {
                __w.Write("\r\n    <li class=\"popup\" rel=\"hdu||");
                __w.Write(HttpUtility.HtmlEncode(user["userid"]));
                __w.Write("\" data-id=\"");
                __w.Write(HttpUtility.HtmlEncode(user["userid"]));
                __w.Write("\"><span\r\n        style=\"margin-top: 15px;\">\r\n        ");
                __w.Write(HttpUtility.HtmlEncode(user["name"]));
                __w.Write("&nbsp;");
                // The domain is shown in parentheses only when it is non-empty. DBNull.ToString()
                // returns the empty string, so a NULL domain is omitted too.
                __w.Write(user["userdomain"].ToString() == "" ? "" : "<span style=\"font-size: 11px;\">(" + HttpUtility.HtmlEncode(user["userdomain"]) + ")</span>");
                __w.Write("</span><br />\r\n        <span class=\"clientemail\">\r\n            ");
                __w.Write(HttpUtility.HtmlEncode(user["email"]));
                __w.Write("</span> </li>\r\n    ");
            }
            __w.Write("\r\n</ul>\r\n<input type=\"hidden\" id=\"clients\" name=\"clients\" />\r\n");
        }
        
        /// <summary>
        /// Creates frmSelectSubscriber, assigns it to the page field, gives it the frmConfigPopup
        /// class and registers __RenderfrmSelectSubscriber to render its body.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmSelectSubscriber() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmSelectSubscriber = @__ctrl;
            @__ctrl.ID = "frmSelectSubscriber";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmSelectSubscriber));
            return @__ctrl;
        }
    }
}
