/*
 * Builds three multipart post forms in code during page set-up and routes all output through one
 * page-level render delegate, so a child form appears only when that delegate calls its
 * RenderControl. OnLoad runs first and hands the two save actions to the knowledgebase action
 * handlers. RenderPage then checks the action value against its branches in a fixed order, writes
 * the first match and returns. The two article forms fill themselves at render time from the
 * request values (id, catid, tick) and from the cached category, article, team and client
 * collections, which are also the only data this page reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Models;
using Utils = GARTATRO.Utils;

/// <summary>
/// This page returns popup fragments chosen by the "action" query value. Only first requests render
/// anything; a posted addkbcategory form and the posted category permissions (kbteampermissions)
/// are saved (answering JSON), and other postbacks or an unknown action produce an empty body.
/// </summary>
public class Knowledgebase_Knowledgebase_KnowledgebaseActions : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Category name form. Its single child is the literal added in FrameworkInitialize, which the
    /// editkbcategory branch of RenderPage casts and rewrites in place.
    /// </summary>
    protected HtmlForm Form1;
    /// <summary>
    /// New-article form. Its contents come from RenderAddArticleForm at render time, not from child
    /// controls.
    /// </summary>
    protected HtmlForm addkbfrm;
    /// <summary>
    /// Edit-article form. Its contents come from RenderEditArticleForm at render time.
    /// </summary>
    protected HtmlForm kbeditfrm;

    /// <summary>
    /// Builds the whole control tree on every request, so nothing set on these forms in one request
    /// carries over to the next. The page delegate is set last. It replaces the page's normal child
    /// rendering, so the three forms added here are written only where RenderPage renders them
    /// explicitly.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        // No view state is kept, so every request rebuilds its markup from the request and the
        // caches.
        EnableViewState = false;
        // Posted values are not checked against values the page rendered. This lets the popups
        // post fields that client script creates.
        EnableEventValidation = false;
        InitializeCulture();

        Form1 = BuildPopupForm("Form1");
        // This literal must stay at index 0 of Form1.Controls. RenderPage casts Controls[0] to
        // LiteralControl, and inserting another control ahead of it would break that cast.
        Form1.Controls.Add(new LiteralControl("\r\n        <table>\r\n            <tbody>\r\n                <tr>\r\n                    <td><label for=\"text\">Name:</label></td>\r\n                    <td><input name=\"name\" style=\"width: 260px;\"/></td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n    "));
        Controls.Add(Form1);

        addkbfrm = BuildPopupForm("addkbfrm");
        // With a render delegate, the form writes its own tag and then whatever
        // RenderAddArticleForm writes, using the request values current at render time.
        addkbfrm.SetRenderMethodDelegate(RenderAddArticleForm);
        Controls.Add(addkbfrm);

        kbeditfrm = BuildPopupForm("kbeditfrm");
        kbeditfrm.SetRenderMethodDelegate(RenderEditArticleForm);
        Controls.Add(kbeditfrm);

        SetRenderMethodDelegate(RenderPage);
    }

    /// <summary>
    /// Runs before rendering. addkbcategory saves only on a postback; on a first request the same
    /// action renders the empty form instead. kbteampermissions has no postback condition, and no
    /// RenderPage branch answers it, so for that action only the handler's own output can reach the
    /// response.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (Request["action"] == "addkbcategory" && IsPostBack)
        {
            GARTATRO.CF.KnowledgebaseActions.AddCategory();
        }
        else if (Request["action"] == "kbteampermissions")
        {
            GARTATRO.CF.KnowledgebaseActions.SaveTeamPermissions();
        }
    }

    /// <summary>
    /// Every popup form posts as multipart/form-data so that file inputs such as the attachment
    /// pickers can send files. The shared class gives all three forms the same popup hook.
    /// </summary>
    private static HtmlForm BuildPopupForm(string id)
    {
        HtmlForm form = new HtmlForm();
        form.ID = id;
        form.Method = "post";
        form.Attributes["class"] = "frmConfigPopup";
        form.Enctype = "multipart/form-data";
        return form;
    }

    /// <summary>
    /// Branches are tested in order, and each of the first three returns after writing. The
    /// edit-article branch is last, so it needs no return. Any other action, and any postback,
    /// falls through every condition and leaves the body empty.
    /// </summary>
    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        //Articles in a category
        if (Request["action"] == "getkbcategory" && Request["id"] != "" && !IsPostBack)
        {
            // The toolbar's kbmenuli item is the element that the permissions script reloads from
            // this same action after a save.
            writer.Write("\r\n            <menu class=\"toolbar btn\">\r\n            <li class=\"context\"><a class=\"down disabled\" style=\"float: left;\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("img/ContextMenu/arrow_down.png\" width=\"16\" height=\"16\"/></a><a href=\"#\" class=\"up\" style=\"float: left;\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("img/ContextMenu/arrow_up.png\" width=\"16\" height=\"16\"/></a></li>\r\n            <li class=\"filterinput\"><a href=\"#\"><input style=\"width: 100px; margin-left: 2px;\" value=\"type to filter\" class=\"listfilter ComboboxSearch\"></input></a></li>\r\n            <li><a href=\"#\" class=\"kbteampermissions\" data-type=\"articles\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/teams_enabled.png\" align=\"absbottom\" width=\"16\" height=\"16\">&nbsp;Manage category permissions</a></li>\r\n            <li id=\"kbmenuli\"><a href=\"#\" data-type=\"articles\" data-action=\"kbcategoryexport\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/icon-export.png\" align=\"absbottom\"/>&nbsp;Export to CSV</a></li>\r\n            <li><a href=\"#\" data-type=\"articles\" data-action=\"kbarticlebulkdelete\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/delete16.png\" align=\"absbottom\"/>&nbsp;Delete</a></li>\r\n            </menu>\r\n");
            // The permissions dialog's script: the menu opens the dialog, which saves its boxes as it closes;
            // its select-all buttons set every box, and edit is only offered with view.
            writer.Write("<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $('.kbteampermissions').click(function (e) {\r\n            e.preventDefault();\r\n            $('#kbteampermissions').show();\r\n        });\r\n        $('.teamaccess').change(function () {\r\n            $(this).closest('tr').find('.teameditaccess').prop('disabled', !this.checked).prop('checked', false);\r\n        });\r\n        $('#kbteampermissions .cboxClose').click(function (e) {\r\n            e.preventDefault();\r\n            $('#kbteampermissions').hide();\r\n            var permissions = [];\r\n            $('#kbteampermissions tbody tr').each(function () {\r\n                permissions.push({ id: parseInt($(this).attr('data-id'), 10), view: $(this).find('.teamaccess').is(':checked'), edit: $(this).find('.teameditaccess').is(':checked') });\r\n            });\r\n            $.post('");
            writer.Write(General.PathPrefix());
            writer.Write("Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=kbteampermissions', { id: '");
            // The id goes into the script as a JavaScript string literal, so it is encoded for
            // that context. Further down, the same id is written through int.Parse, which throws
            // on a non-numeric value.
            writer.Write(HttpUtility.JavaScriptStringEncode(Request["id"]));
            writer.Write("', teams: JSON.stringify(permissions) }, function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                else {\r\n                    $('#kbmenuli').load('");
            writer.Write(General.PathPrefix());
            writer.Write("Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=getkbcategory&id=");
            writer.Write(int.Parse(Request["id"]));
            // jQuery's load with a selector fetches this getkbcategory response again and keeps
            // only the children of its kbmenuli. Only the export menu item is refreshed; the rest
            // of the list stays as it is.
            writer.Write(" #kbmenuli > *');\r\n                }\r\n            });\r\n        });\r\n        $('#selectallteamaccess').click(function (e) {\r\n            e.preventDefault();\r\n            if ($(this).attr('data-selected') == '0') {\r\n                $('.teamaccess').prop('checked', true);\r\n                $('.teameditaccess').prop('disabled', false);\r\n                $(this).html('<img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/red_cross.png\" align=\"absbottom\" width=\"16\" height=\"16\">&nbspUnselect all');\r\n                $(this).attr('data-selected', '1');\r\n            } else {\r\n                $('.teamaccess, .teameditaccess').prop('checked', false);\r\n                $('.teameditaccess').prop('disabled', true);\r\n                $(this).html('<img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/tick.png\" align=\"absbottom\" width=\"16\" height=\"16\">&nbspSelect all');\r\n                $(this).attr('data-selected', '0');\r\n                $('#selectalleditpermissions').html('<img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/tick.png\" align=\"absbottom\" width=\"16\" height=\"16\">&nbspSelect all');\r\n                $('#selectalleditpermissions').attr('data-selected', '0');\r\n            }\r\n        });\r\n        $('#selectalleditpermissions').click(function (e) {\r\n            e.preventDefault();\r\n            if ($(this).attr('data-selected') == '0') {\r\n                $('.teamaccess, .teameditaccess').prop('checked', true);\r\n                $('.teameditaccess').prop('disabled', false);\r\n                $(this).html('<img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/red_cross.png\" align=\"absbottom\" width=\"16\" height=\"16\">&nbspUnselect all');\r\n                $(this).attr('data-selected', '1');\r\n                $('#selectallteamaccess').html('<img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/red_cross.png\" align=\"absbottom\" width=\"16\" height=\"16\">&nbspUnselect all');\r\n                $('#selectallteamaccess').attr('data-selected', '1');\r\n            } else {\r\n                $('.teameditaccess').prop('checked', false);\r\n                $(this).html('<img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/tick.png\" align=\"absbottom\" width=\"16\" height=\"16\">&nbspSelect all');\r\n                $(this).attr('data-selected', '0');\r\n            }\r\n        });\r\n    });\r\n</script>");
            // The dialog stays hidden until the toolbar link shows it. Its cboxClose link both
            // hides it and posts the checkbox state, so closing is the save step.
            writer.Write("\r\n            <div id=\"kbteampermissions\" style=\"position: absolute;display: none; z-index: 10; background: #fff; border: 1px solid #ccc; border-radius: 5px; width: 700px; height: 280px; padding: 10px;\">\r\n    <a href=\"#\" class=\"cboxClose\" style=\"float: right;\"></a>\r\n");

            // Teams maps a team id to its edit flag, and presence of the key alone means view
            // access. For example, Teams {3: true, 5: false} renders team 3 with both boxes
            // checked and team 5 with view checked and edit unchecked but enabled. Every other
            // team gets view unchecked and edit disabled. An id that is not a cached category
            // throws on this indexer.
            Dictionary<int, bool> teams = KBCategoryController.GetClonedCachedKbCategories()[int.Parse(Request["id"])].Teams;
            Dictionary<int, Team> lsTeams = TeamController.GetClonedCachedTeams();

            writer.Write("\r\n    <div style=\"height: 250px; width: 680px; overflow-y: auto; overflow-x: hidden;\">\r\n        <table>\r\n            <thead>\r\n                <tr>\r\n                    <th class=\"dummy\"></th>\r\n                    <th style=\"width: 500px;\">Name</th>\r\n                    <th>View</th>\r\n                    <th>Edit</th>\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n                ");
            // One row is written for every cached team, whether or not it has access. The script
            // reads each row's data-id to build the posted list.
            foreach (KeyValuePair<int, Team> team in lsTeams)
            {
                writer.Write("\r\n                    <tr data-id=\"");
                writer.Write(team.Value.TeamID);
                writer.Write("\">\r\n                        <td><img src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/group.png\" align=\"absbottom\" width=\"16\" height=\"16\"></td>\r\n                        <td><span style=\"color: ");
                writer.Write(HttpUtility.HtmlEncode(team.Value.Color));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(team.Value.Name));
                writer.Write("</span></td>\r\n                        <td><input class=\"teamaccess\" type=\"checkbox\" ");
                // A checked view box means the team id is a key in Teams; the edit flag does not
                // affect it.
                if (teams.ContainsKey(team.Value.TeamID))
                {
                    writer.Write("checked=\"checked\"");
                }
                writer.Write("/></td>\r\n                        <td><input class=\"teameditaccess\" type=\"checkbox\" ");
                // Edit is checked only when the team is present and its flag is true. An absent
                // team gets a disabled edit box, matching the script rule that edit is offered
                // only with view.
                if (teams.ContainsKey(team.Value.TeamID))
                {
                    if (teams[team.Value.TeamID])
                    {
                        writer.Write("checked=\"checked\"");
                    }
                }
                else
                {
                    writer.Write("disabled=\"disabled\"");
                }
                writer.Write("/></td>\r\n                    </tr>\r\n                ");
            }
            // The two select-all buttons both start at data-selected 0. The script toggles that
            // attribute and their labels, and clearing view also resets the edit button back to 0.
            writer.Write("\r\n            </tbody>\r\n        </table>           \r\n    </div><a data-selected=\"0\" id=\"selectallteamaccess\" class=\"btn\" href=\"#\" style=\"position: absolute; top: 10px; left: 35px;\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/tick.png\" align=\"absbottom\" width=\"16\" height=\"16\">&nbspSelect all</a>\r\n            <a data-selected=\"0\" id=\"selectalleditpermissions\" class=\"btn\" href=\"#\" style=\"position: absolute; top: 10px; left: 200px;\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/tick.png\" align=\"absbottom\" width=\"16\" height=\"16\">&nbsp;Select all</a>           \r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n\r\n    <a style=\"margin-left: 10px; margin-top: 10px;\" href=\"");
            writer.Write(General.PathPrefix());
            // The new-article link sends the category id as id. RenderAddArticleForm copies that
            // value into its hidden catid field.
            writer.Write("Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=addkbarticle&id=");
            writer.Write(int.Parse(Request["id"]));
            writer.Write("\" title=\"Add article\" class=\"AddForm btn\" rel=\"editarticles\"><img width=\"10\" height=\"10\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/plus_mini.gif\" align=\"absbottom\" alt=\"\"/>&nbsp;New article</a>\r\n           <br class=\"clear\"/>\r\n           <table class=\"header\" id=\"kbarticleview\" switchtable=\"kbarticleviewoptions\">\r\n               <thead>\r\n                   <tr>\r\n                       <th>&nbsp;</th>\r\n                       <th>");
            writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(Tr.Do("Title"))));
            writer.Write("</th>\r\n                <th class=\"dummy\"></th>\r\n                <th>");
            writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(Tr.Do("Created By"))));
            writer.Write("</th>\r\n                <th>");
            writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(Tr.Do("Created"))));
            writer.Write("</th>\r\n                <th>");
            writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(Tr.Do("Last changed by"))));
            writer.Write("</th>\r\n                <th>");
            writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(Tr.Do("Last changed"))));
            writer.Write("</th>\r\n                       <th>&nbsp;</th>\r\n                       <th>&nbsp;</th>\r\n                       <th>&nbsp;</th>\r\n                   </tr>\r\n               </thead>\r\n\r\n    <tbody>\r\n");

            // Keeps only the cached articles whose category id equals the request id. int.Parse
            // sits inside the where clause, so it runs once per cached article. The rows then
            // appear in the order the dictionary enumerates them.
            Dictionary<int, KBArticle> articles = (from row in KBArticleController.GetClonedCachedArticles()
                                                   where row.Value.Category.KBCatergoryID == int.Parse(Request["id"])
                                                   select row).ToDictionary(row => row.Key, row => row.Value);
            foreach (var articlesKvp in articles)
            {
                writer.Write("          \r\n            <tr>\r\n                <td><img src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/file.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td axis=\"name\" class=\"lock\">");
                writer.Write(HttpUtility.HtmlEncode(articlesKvp.Value.Name));
                writer.Write("</td>\r\n                <td axis=\"kbid\" class=\"dummy\">");
                // This hidden-class cell carries the article id under axis kbid, alongside the
                // name cell's axis name.
                writer.Write(HttpUtility.HtmlEncode(articlesKvp.Value.KBArticleID));
                writer.Write("</td>\r\n                <td class=\"lock\">\r\n                    ");
                // The Created By cell is left empty when the creator is not found among the cached
                // clients.
                Client client = ClientController.GetCachedClient(articlesKvp.Value.CreatedBy);
                if (client != null)
                {
                    writer.Write(HttpUtility.HtmlEncode(client.Name));
                }
                writer.Write("\r\n                </td>\r\n                <td class=\"lock\">");
                writer.Write(articlesKvp.Value.Added.ToString(GARTATRO.User.Current().DateFormatTime));
                writer.Write("</td>\r\n                <td class=\"lock\">");
                // An article counts as unchanged when Altered equals Added, or equals what
                // FixDbNull returns for null. In either case both "last changed" cells stay empty.
                // For example, an article whose Added and Altered are the same moment shows a
                // creator and date but no change columns.
                bool unchanged = articlesKvp.Value.Added.CompareTo(articlesKvp.Value.Altered) == 0 || articlesKvp.Value.Altered == Utils.FixDbNull<DateTime>(null);
                Client alteredBy = unchanged ? null : ClientController.GetCachedClient(articlesKvp.Value.AlteredBy);
                writer.Write(alteredBy == null ? "" : HttpUtility.HtmlEncode(alteredBy.Name));
                writer.Write("</td>\r\n                <td class=\"lock\">");
                writer.Write(unchanged ? "" : articlesKvp.Value.Altered.ToString(GARTATRO.User.Current().DateFormatTime));
                writer.Write("</td>\r\n                <td class=\"lock\">\r\n                    <a href=\"#\" class=\"down\" style=\"float: left;\"><img src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("img/ContextMenu/arrow_down.png\" width=\"16\" height=\"16\"/></a>\r\n                    <a href=\"#\" class=\"up\" style=\"float: left;\"><img src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("img/ContextMenu/arrow_up.png\" width=\"16\" height=\"16\"/></a>\r\n                </td>\r\n                <td><a href=\"#\" class=\"editarticle\" rel=\"");
                writer.Write(HttpUtility.HtmlEncode(articlesKvp.Value.KBArticleID));
                writer.Write("\" title=\"edit\"><img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/edit.png\" width=\"16\" height=\"16\"/></a></td>\r\n                <td class=\"lock\"><a href=\"#\" class=\"altertextlanguages\" data-type=\"kb\" data-id=\"");
                writer.Write(HttpUtility.HtmlEncode(articlesKvp.Value.KBArticleID));
                writer.Write("\"><img alt=\"lang\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n                <td style=\"text-align: center;\"><a href=\"#\" rel=\"delkbarticle\" class=\"table-action-deletelink\"><img src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n            </tr>\r\n                ");
            }
            // This placeholder row is written after the article rows every time, including when
            // the category has articles. It has a one-pixel image, a seven-column span and its own
            // delete link.
            writer.Write("\r\n            <tr class=\"dummy\">\r\n                <td style=\"width: 16px;\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/dummysmall.gif\" width=\"1\" height=\"1\"/></td>\r\n                <td colspan=\"7\">Nothing found</td>\r\n                <td style=\"text-align: center;\"><a href=\"#\" rel=\"delkbarticle\" class=\"table-action-deletelink\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n            </tr>\r\n\r\n        </tbody>\r\n    </table>\r\n  ");
            return;
        }

        // Add new category; edit one (the knowledgebase page's dialog): the same form, with its name
        if ((Request["action"] == "addkbcategory" || Request["action"] == "editkbcategory") && !IsPostBack)
        {
            if (Request["action"] == "editkbcategory")
            {
                LiteralControl fields = (LiteralControl)Form1.Controls[0];
                fields.Text = fields.Text.Replace("<input name=\"name\"", "<input name=\"name\" value=\"" + HttpUtility.HtmlAttributeEncode(KBCategoryController.GetCachedKbCategory(int.Parse(Request["id"])).Name) + "\"");
            }
            // Writes the form tag and its single literal, since the page delegate suppresses the
            // normal child rendering.
            Form1.RenderControl(writer);
            writer.Write("\r\n");
            return;
        }

        // New Article (addknowledge: the knowledgebase page's dialog, its category as catid;
        // addknowledgebytick: from the ticket tick)
        if ((Request["action"] == "addkbarticle" || Request["action"] == "addknowledge" || Request["action"] == "addknowledgebytick") && !IsPostBack)
        {
            // All three actions share one form. The add form's delegate chooses its prefills from
            // the id, catid and tick values.
            addkbfrm.RenderControl(writer);
            writer.Write("\r\n");
            return;
        }

        // Edit article (editkb: the knowledgebase page's dialog)
        if ((Request["action"] == "editkbarticle" || Request["action"] == "editkb") && !IsPostBack)
        {
            // This hidden id is written before kbeditfrm renders, so it lies outside that form
            // element.
            writer.Write("\r\n        <input type=\"hidden\" id=\"id\" name=\"id\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(Request["id"]));
            writer.Write("\"/>\r\n    ");
            // The edit form's delegate reads the same Request["id"] as the article id.
            kbeditfrm.RenderControl(writer);
            writer.Write("\r\n");
        }
    }

    /// <summary>
    /// Writes the new-article fields. Nothing here touches the cached article or category lists.
    /// </summary>
    private void RenderAddArticleForm(HtmlTextWriter writer, Control container)
    {
        // The category select starts with a single disabled placeholder and no real options. From
        // a ticket (tick), the title and text are its subject and description, for a user who may see it.
        int tick;
        // The prefill needs both a numeric tick and a true result from HasTicketAccess. Otherwise
        // ticket stays null and both fields render empty. The query is parameterized. The outer
        // join keeps the ticket row even without a type-3 note, in which case note is DBNull and
        // renders as an empty string. With several such notes, only the first row returned is
        // used.
        DataRow ticket = int.TryParse(Request["tick"], out tick) && TicketController.HasTicketAccess(tick, false) ? DB.ExecuteDataset("SELECT htblticket.subject, htblnotes.note FROM htblticket LEFT OUTER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid AND htblnotes.notetype = 3 WHERE htblticket.ticketid = @p1",
            DB.NewDBParameter("@p1", tick)).Rows.Cast<DataRow>().FirstOrDefault() : null;
        writer.Write("\r\n        <table>\r\n            <tbody>\r\n                <tr>\r\n                    <td><label for=\"name\">Title:</label></td>\r\n                    <td><input name=\"name\" class=\"required\" value=\"" + HttpUtility.HtmlEncode(ticket == null ? "" : ticket["subject"].ToString()) + "\" style=\"width: 260px;\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"text\">Text:</label></td>\r\n                    <td><textarea id=\"kbtext\" name=\"kbtext\" style=\"width: 260px;\" rows=\"10\">" + HttpUtility.HtmlEncode(ticket == null ? "" : ticket["note"].ToString()) + "</textarea></td>\r\n                </tr>\r\n                <tr>\r\n                    <td><label for=\"category\">Category:</label></td>\r\n                    <td>\r\n                        <select style=\"width: 260px;\" id=\"category\" name=\"category\">\r\n                            <option disabled=\"disabled\" selected=\"selected\">Choose category</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"dd\">");
        writer.Write(Tr.Do("Files"));
        writer.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"position: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title=\"");
        writer.Write(Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
        writer.Write(".\" class=\"btn infoIcon\" style=\"position: absolute; top: -2px; left: 0px; z-index: 2; min-width: 105px;\"><img alt=\"\" src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
        writer.Write(Tr.Do("Add attachment"));
        // catid carries the raw request id (the dialog's catid) back with the post, HTML-encoded but not parsed.
        writer.Write("</a>\r\n                            <input type=\"file\" id=\"attach\" class=\"multi\" />\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        <input type=\"hidden\" id=\"catid\" name=\"catid\" value=\"");
        // id comes from the category list's new-article link, and catid from the knowledgebase
        // page's addknowledge dialog. When both are present, id wins; when neither is, the value
        // is empty.
        writer.Write(HttpUtility.HtmlEncode(Request["id"] ?? Request["catid"]));
        // The inline attachment count is posted as 0 unless client script changes it.
        writer.Write("\"/>\r\n        <input type=\"hidden\" id=\"inlineattachments\" name=\"inlineattachments\" value=\"0\"/>\r\n    ");
    }

    /// <summary>
    /// Here Request["id"] is an article id. int.Parse throws on a non-numeric value before the
    /// article lookup runs.
    /// </summary>
    private void RenderEditArticleForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n        <table>\r\n            <tbody>\r\n            ");
        KBArticle article = KBArticleController.GetCachedArticle(Int32.Parse(Request["id"]));
        Dictionary<int, KBCategory> cat_list = KBCategoryController.GetClonedCachedKbCategories();
        writer.Write("\r\n                <tr>\r\n                    <td><label>");
        writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(Tr.Do("Title"))));
        writer.Write(":</label></td>\r\n                    <td><input name=\"name\" id=\"name\" class=\"required\" value=\"");
        writer.Write(HttpUtility.HtmlEncode(article.Name));
        writer.Write("\" style=\"width: 892px;\"/></td>\r\n                </tr>\r\n                ");

        // The Created row is written only when the creator is a cached client. When that client's
        // name is empty, the row shows just the date in parentheses.
        Client createdBy = ClientController.GetCachedClient(article.CreatedBy);
        if (createdBy != null)
        {
            writer.Write("\r\n                    <tr>\r\n                        <td><label>");
            writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(Tr.Do("Created"))));
            writer.Write(":</label></td>\r\n                        <td>\r\n                        \r\n                            ");
            writer.Write(createdBy.Name == "" ? "" : HttpUtility.HtmlEncode(createdBy.Name));
            writer.Write("&nbsp;(");
            writer.Write(article.Added.ToString(GARTATRO.User.Current().DateFormatTime));
            writer.Write(")\r\n                        </td>\r\n                    </tr>\r\n                ");
        }

        // This is the same unchanged test as the category list, inverted: the Last changed row is
        // written only when Altered differs from Added and is not the FixDbNull value for null.
        if (article.Added.CompareTo(article.Altered) != 0 && article.Altered != Utils.FixDbNull<DateTime>(null))
        {
            writer.Write("\r\n                    <tr>\r\n                        <td><label>");
            writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(Tr.Do("Last changed"))));
            writer.Write(":</label></td>\r\n                        <td>\r\n                            ");
            // The modifier row is still written when that client is not cached; it then shows only
            // the date.
            Client LastModifiedClient = ClientController.GetCachedClient(article.AlteredBy);
            writer.Write(LastModifiedClient == null || LastModifiedClient.Name == "" ? "" : HttpUtility.HtmlEncode(LastModifiedClient.Name));
            writer.Write("&nbsp;(");
            writer.Write(article.Altered.ToString(GARTATRO.User.Current().DateFormatTime));
            writer.Write(")\r\n                        </td>\r\n                    </tr>  \r\n                ");
        }

        writer.Write("\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"text\">");
        writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(Tr.Do("Text"))));
        writer.Write(":</label></td>\r\n                    <td><textarea id=\"kbtext\" name=\"kbtext\" cols=\"110\" rows=\"10\">");
        writer.Write(HttpUtility.HtmlEncode(article.Message));
        writer.Write("</textarea></td>\r\n                </tr>\r\n                <tr id=\"kbcattr\">\r\n                    <td><label for=\"category\">");
        writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(Tr.Do("Category"))));
        writer.Write(":</label></td>\r\n                    <td>\r\n                        <select id=\"category\" name=\"category\">\r\n                            ");
        // One option is written for every cached category, and the one matching the article's own
        // category is marked selected. If none matches, the browser's default selection applies.
        foreach (KeyValuePair<int, KBCategory> item in cat_list)
        {
            writer.Write("\r\n                                <option value=\"");
            writer.Write(HttpUtility.HtmlEncode(item.Value.KBCatergoryID));
            writer.Write("\" ");
            if (item.Value.KBCatergoryID == article.Category.KBCatergoryID)
            {
                writer.Write("selected=\"selected\"");
            }
            writer.Write(">");
            writer.Write(HttpUtility.HtmlEncode(item.Value.Name));
            writer.Write("</option>\r\n                            ");
        }
        writer.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"dd\">");
        writer.Write(Tr.Do("Files"));
        writer.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"position: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title=\"");
        writer.Write(Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
        writer.Write(".\" class=\"btn infoIcon\" style=\"position: absolute; top: -2px; left: 0px; z-index: 2; min-width: 105px;\"><img alt=\"\" src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
        writer.Write(Tr.Do("Add attachment"));
        writer.Write("</a>\r\n                            <input type=\"file\" id=\"attach\" class=\"multi\" />\r\n                        </div>\r\n                    </td>\r\n                    <td>\r\n                        <label for=\"dd\">");
        writer.Write(Tr.Do("Previously uploaded"));
        writer.Write(":</label></td>\r\n                    <td valign=\"top\" id=\"alreadyUploaded\">&nbsp;</td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        <br class=\"clear\"/>\r\n        <br class=\"clear\"/>\r\n\r\n        ");

        // Existing attachments are files in kbfiles named with the article id, an underscore and
        // the file name. The pattern with the underscore keeps id 4 from matching files of article
        // 42. Without the folder, no file list is written at all.
        if (Directory.Exists(Server.MapPath("~") + "/Knowledgebase/kbfiles/"))
        {
            var dir_list = new DirectoryInfo(Server.MapPath("~") + "/Knowledgebase/kbfiles/");
            var filelist = dir_list.GetFiles(Request["id"] + "_*");
            // The prefix length is the id's length plus one for the underscore. For id "42", the
            // file "42_report.pdf" gives a position of 3, leaving "report.pdf" for the title, icon
            // lookup and label.
            var subStringPos = Request["id"].Length + 1;
            writer.Write("\r\n            <ul id=\"currentfiles\" style=\"display: none;\">\r\n                ");
            foreach (FileInfo file in filelist)
            {
                // data-name keeps the full stored file name, prefix included, while the visible
                // label shows only the part after the prefix.
                writer.Write("\r\n                    <li><div class=\"MultiFile-label ExistingFile\" data-name=\"");
                writer.Write(HttpUtility.HtmlEncode(file.Name));
                writer.Write("\">\r\n                        <a href=\"#\">x</a>\r\n                        <span class=\"MultiFile-title\" title=\"File selected: ");
                writer.Write(HttpUtility.HtmlEncode(file.Name.Substring(subStringPos, file.Name.Length - subStringPos)));
                writer.Write("\">&nbsp;<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/");
                writer.Write(General.GetIcon(file.Name.Substring(subStringPos, file.Name.Length - subStringPos)));
                writer.Write("\" alt=\"\"/><b>");
                writer.Write(HttpUtility.HtmlEncode(file.Name.Substring(subStringPos, file.Name.Length - subStringPos)));
                writer.Write("</b></span>\r\n                    </div></li>  \r\n                ");
            }
            writer.Write("\r\n            </ul>\r\n        ");
        }

        // In this form catid carries the article id taken from the request, not a category id.
        writer.Write("\r\n\r\n        <input type=\"hidden\" id=\"catid\" name=\"catid\" value=\"");
        writer.Write(HttpUtility.HtmlEncode(Request["id"]));
        // filestodelete starts empty and inlineattachments starts at 0 when the edit form is first
        // rendered.
        writer.Write("\"/>\r\n        <input type=\"hidden\" id=\"filestodelete\" name=\"filestodelete\" value=\"\"/>\r\n        <input type=\"hidden\" id=\"inlineattachments\" name=\"inlineattachments\" value=\"0\"/>\r\n    ");
    }
}
