/*
 * Renders the markup of several popup forms for the helpdesk actions page: an agent picker for
 * adding ticket subscribers, a welcome form asking for email and language, a ticket-number prompt,
 * a template chooser and a footer editor. Each __BuildControl method creates an HtmlForm, stores
 * it in the page field of the same name where there is one, and attaches a render delegate. At
 * render time the form's contents then come from the matching __Render method, which writes HTML
 * straight to the HtmlTextWriter rather than through child controls. While writing, the render
 * methods read shared state: the current user from User.Current(), cached agents, languages and
 * templates, the Application["runningSessions"] map, the Session's last template category and
 * direct database queries. Literal writes are interleaved with WriteUTF8ResourceString slices, and
 * together they make up the final HTML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Models;

namespace ASP
{
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Writes the subscriber picker in three parts: an optional "My teams" list of agents who
        /// share a team with the current agent, a list of all active agents, and then the three
        /// subscription kinds with the hidden fields the form posts. Each agent entry shows a
        /// thumbnail, an online or offline marker when the agent is cached, the name, and a count
        /// of that agent's tickets whose ticketstateid is not 1.
        /// </summary>
        private void __RenderfrmSelectSubscriber(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n");

            // Extra FROM/WHERE text spliced into the team-scoped query. Both branches end in a
            // predicate, so the fixed " AND htblagents.active = 1 ..." that follows still forms
            // valid SQL.
            var query = "";
            // Users with ViewAllTeams get no team filter. Their dt and dtall then select the same
            // rows, so the tab block below is skipped. Everyone else is limited through
            // htblagentteam to agents in any team the current agent belongs to, with @aid bound to
            // the current AgentID.
            if (GARTATRO.User.Current().IsInRole(Permission.ViewAllTeams))
                query = "WHERE htblusers.userid > 0 ";
            else
                query = "INNER JOIN htblagentteam ON htblagentteam.agentid = htblagents.agentid WHERE htblagentteam.teamid IN\r\n" +
                        "                                                                                  (SELECT DISTINCT teamid\r\n                                                                                    FROM          htblagentteam AS htblagentteam_1\r\n                                                                                    WHERE      (agentid = @aid)) AND htblusers.userid > 0 ";

            // Team-scoped agent list. The LEFT JOIN to htblticket adds a row per ticket, which
            // DISTINCT and GROUP BY collapse back to one row per agent, ordered by name.
            var dt =
                DB.ExecuteDataset(
                    "SELECT DISTINCT htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain FROM htblagents INNER JOIN\r\n" +
                    "                                                    htblusers ON htblagents.userid = htblusers.userid LEFT OUTER JOIN\r\n" +
                    "                                                    htblticket ON htblagents.agentid = htblticket.agentid " + query + " AND htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain ORDER BY htblusers.name ASC", DB.NewDBParameter("@aid", GARTATRO.User.Current().AgentID));

            // Same query without any team restriction. Its row count is compared with dt to decide
            // whether a separate team tab is shown at all.
            var dtall =
                DB.ExecuteDataset(
                    "SELECT DISTINCT htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain FROM htblagents INNER JOIN\r\n" +
                    "                                                    htblusers ON htblagents.userid = htblusers.userid LEFT OUTER JOIN\r\n" +
                    "                                                    htblticket ON htblagents.agentid = htblticket.agentid WHERE htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain ORDER BY htblusers.name ASC");
            // Cached agents keyed by agent id. Here they serve only to decide whether an entry
            // gets a status marker and which AgentID to look for among sessions.
            var agents = AgentController.GetClonedCachedAgents();
            // Application-wide map of running sessions. Its WebUser values are scanned for each
            // listed agent to decide online status.
            var usersActive = (Dictionary<string, WebUser>)Application["runningSessions"];

            // The tab pair and team list appear only when the team list is strictly shorter than
            // the full list. For example, 5 team agents out of 12 active agents renders both tabs,
            // while an agent whose teams cover all 12 sees only the full list.
            if (dt.Rows.Count < dtall.Rows.Count)
            {
                // Writes a fixed byte range (offset, length) of the page's stored UTF-8 markup.
                // The literal writes around it continue that markup, so edits on either side must
                // stay consistent with it.
                WriteUTF8ResourceString(__w, 44815, 731, true);
                // Every image and page URL in these methods is prefixed with General.PathPrefix().
                __w.Write(General.PathPrefix());
                __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n");

                __w.Write("                                        width=\"3\"></div>\r\n");
                __w.Write("                                <div style=\"float: left; height: 18px; background-image: url(");
                __w.Write(General.PathPrefix());
                WriteUTF8ResourceString(__w, 45546, 827, true);
                // The tab label is translated and then HTML-encoded before it enters the markup.
                __w.Write(HttpUtility.HtmlEncode(Tr.Do("My teams", new object[0])));
                __w.Write("</a>\r\n");
                __w.Write("                                </div>\r\n");
                __w.Write("                                <div style=\"float: left;\">\r\n");
                __w.Write("                                    <img src=\"");
                __w.Write(General.PathPrefix());
                WriteUTF8ResourceString(__w, 46373, 344, true);
                __w.Write(General.PathPrefix());
                __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n");

                __w.Write("                                        width=\"3\"></div>\r\n");
                __w.Write("                                <div style=\"float: left; height: 18px; background-image: url(");
                __w.Write(General.PathPrefix());
                WriteUTF8ResourceString(__w, 46717, 1297, true);
                __w.Write(HttpUtility.HtmlEncode(Tr.Do("All agents", new object[0])));
                __w.Write("</a>\r\n");
                __w.Write("                                </div>\r\n");
                __w.Write("                                <div style=\"float: left;\">\r\n");
                __w.Write("                                    <img src=\"");
                __w.Write(General.PathPrefix());
                WriteUTF8ResourceString(__w, 48014, 514, true);

                foreach (DataRow dr in dt.Rows)
                {
                    __w.Write("\r\n");
                    __w.Write("            <dd data-aid=\"");
                    __w.Write(HttpUtility.HtmlEncode(dr["agentid"]));
                    __w.Write("\" style=\"position: relative;\">\r\n");
                    __w.Write("                <span>\r\n");

                    __w.Write("                    <input type=\"checkbox\" /></span> <span>\r\n");
                    __w.Write("                        ");

                    // An empty img column selects the thumbnail by username and userdomain; a
                    // non-empty one selects it by display name. Both request size 25 and render at
                    // 25 by 25.
                    if (dr["img"].ToString() == "")
                    {
                        __w.Write("\r\n");
                        __w.Write("                        <img src=\"");
                        __w.Write(General.PathPrefix());
                        __w.Write("Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.HtmlEncode(dr["username"]));
                        __w.Write("&domain=");
                        __w.Write(HttpUtility.HtmlEncode(dr["userdomain"]));
                        __w.Write("&amp;size=25\"\r\n");
                        __w.Write("                            alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" class=\"picbox\" id=\"userPicture\" />\r\n");
                        __w.Write("                        ");
                    }
                    else
                    {
                        __w.Write("\r\n");
                        __w.Write("                        <img id=\"userPicture\" src=\"");
                        __w.Write(General.PathPrefix());
                        __w.Write("Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.HtmlEncode(dr["name"]));
                        __w.Write("&amp;size=25\"\r\n");
                        __w.Write("                            alt=\"\" hspace=\"6\" class=\"picbox\" width=\"25\" height=\"25\" />\r\n");
                        __w.Write("                        ");
                    }

                    // The row's agentid is parsed and looked up in the cache. A missing agent
                    // yields null, which drops the status marker entirely and also makes online
                    // false.
                    var curagent = agents.ContainsKey(int.Parse(dr["agentid"].ToString())) ? agents[int.Parse(dr["agentid"].ToString())] : null;

                    // Online means at least one running session has this AgentID. The test walks
                    // every session value for each listed agent.
                    var online = curagent != null && usersActive.Values.Any(z => z.AgentID == curagent.AgentID);
                    if (curagent != null)
                    {
                        __w.Write("\r\n");
                        __w.Write("                            <img alt=\"\" src=\"");
                        __w.Write(General.PathPrefix());
                        __w.Write("images/");
                        // s1.png marks an online agent and s2.png an offline one; the title
                        // attribute carries the matching translated word.
                        __w.Write(online ? "s1.png" : "s2.png");
                        __w.Write("\" style=\"position: absolute; left: 54px; top: 24px;\" title=\"");
                        __w.Write(online ? Tr.Do("Online", new object[0]) : Tr.Do("Offline", new object[0]));
                        __w.Write("\"/>\r\n");
                        __w.Write("                        ");
                    }

                    __w.Write("\r\n");
                    __w.Write("                    </span>\r\n");
                    __w.Write("                <span style=\"position: absolute; top: 5px; left: 70px; width: 175px;\">\r\n");

                    __w.Write("                    ");
                    __w.Write(HttpUtility.HtmlEncode(dr["name"]));
                    __w.Write("</span><span style=\"background-color: #aaa; position: absolute; right: 7px; bottom: 10px; border-radius: 5px; padding: 2px; font-size: 12px; color: white; box-shadow: 1px 3px 4px #777;\"><b>\r\n                            ");
                    // A separate scalar query per row counts this agent's tickets with
                    // ticketstateid other than 1, bound to the row's agentid.
                    __w.Write(DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", DB.NewDBParameter("@p1", dr["agentid"])).ToString());

                    __w.Write("</b>\r\n");
                    __w.Write("                </span>\r\n");
                    __w.Write("            </dd>\r\n");
                    __w.Write("            ");

                }
                __w.Write("\r\n");
                __w.Write("        </dl>\r\n");
                __w.Write("    </div>\r\n");
            }

            __w.Write("\r\n");
            __w.Write("<div id=\"allagentsselect\" style=\"");
            // The full list starts hidden only for a user without ViewAllTeams who also got the
            // team tabs, so the team list is what shows first. In every other case the full list
            // is visible on its own.
            if (!GARTATRO.User.Current().IsInRole(Permission.ViewAllTeams) && dt.Rows.Count < dtall.Rows.Count)
            {
                __w.Write("display: none;");
            }
            __w.Write("\">\r\n");
            __w.Write("    <div id=\"usersearch\">\r\n");
            __w.Write("        <input id=\"usertxt\" type=\"text\"/>\r\n");
            __w.Write("    </div>\r\n");

            __w.Write("    <dl id=\"selectsub\">\r\n");
            __w.Write("        ");

            // The full list repeats the team list's entry layout for every active agent, so a
            // change to one entry's markup usually belongs in both loops.
            foreach (DataRow dr in dtall.Rows)
            {
                __w.Write("\r\n");
                __w.Write("        <dd data-aid=\"");
                __w.Write(HttpUtility.HtmlEncode(dr["agentid"]));
                __w.Write("\" style=\"position: relative;\">\r\n");
                __w.Write("            <span>\r\n");
                __w.Write("                <input type=\"checkbox\" /></span> <span>\r\n");

                __w.Write("                    ");

                if (dr["img"].ToString() == "")
                {
                    __w.Write("\r\n");
                    __w.Write("                    <img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("Thumbnail.aspx?user=");
                    __w.Write(HttpUtility.HtmlEncode(dr["username"]));
                    __w.Write("&domain=");
                    __w.Write(HttpUtility.HtmlEncode(dr["userdomain"]));
                    __w.Write("&amp;size=25\"\r\n");

                    __w.Write("                        alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" class=\"picbox\" id=\"userPicture\" />\r\n");
                    __w.Write("                    ");
                }
                else
                {
                    __w.Write("\r\n");
                    __w.Write("                    <img id=\"userPicture\" src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("Thumbnail.aspx?user=");
                    __w.Write(HttpUtility.HtmlEncode(dr["name"]));

                    __w.Write("&amp;size=25\"\r\n");

                    __w.Write("                        alt=\"\" hspace=\"6\" class=\"picbox\" width=\"25\" height=\"25\" />\r\n");
                    __w.Write("                    ");
                }

                // Same cache lookup and online test as in the team list.
                var curagent = agents.ContainsKey(int.Parse(dr["agentid"].ToString())) ? agents[int.Parse(dr["agentid"].ToString())] : null;

                var online = curagent != null && usersActive.Values.Any(z => z.AgentID == curagent.AgentID);

                if (curagent != null)
                {
                    __w.Write("\r\n");
                    __w.Write("                        <img alt=\"\" src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(online ? "s1.png" : "s2.png");
                    __w.Write("\" style=\"position: absolute; left: 54px; top: 24px;\" title=\"");
                    __w.Write(online ? Tr.Do("Online", new object[0]) : Tr.Do("Offline", new object[0]));
                    __w.Write("\"/>\r\n");
                    __w.Write("                    ");
                }
                __w.Write("\r\n");
                __w.Write("                </span>\r\n");
                __w.Write("            <span style=\"position: absolute; top: 5px; left: 70px; width: 175px;\">\r\n");

                __w.Write("                ");
                __w.Write(HttpUtility.HtmlEncode(dr["name"]));

                __w.Write("</span><span style=\"background-color: #aaa; position: absolute; right: 7px; bottom: 10px; border-radius: 5px; padding: 2px; font-size: 12px; color: white; box-shadow: 1px 3px 4px #777;\"><b>\r\n");
                __w.Write("                        ");

                // Same per-agent ticket count as in the team list. With both lists shown, an agent
                // appearing in both is counted twice, once per list.
                __w.Write(DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", DB.NewDBParameter("@p1", dr["agentid"])).ToString());

                __w.Write("</b>\r\n");
                __w.Write("            </span>\r\n");
                __w.Write("        </dd>\r\n");
                __w.Write("        ");

            }
            __w.Write("\r\n");
            __w.Write("    </dl>   \r\n");
            __w.Write("</div>\r\n");
            // The panel of subscription kinds is written once after the lists, whether or not the
            // team list was shown.
            __w.Write("<div style=\"margin-top: 7px; margin-bottom: 3px; float: left;\">\r\n");
            __w.Write("    <table style=\"white-space: nowrap; margin-left: 25px;\">\r\n");
            __w.Write("        <tr>\r\n");
            // The rows carry data-type 1, 2 and 3 for secondary agent, internal notes only and
            // view only, all with class subscriptionitempop. Only the first row is drawn
            // highlighted.
            __w.Write("            <td title=\"");
            __w.Write(Tr.Do("Secondary agent", new object[0]));
            __w.Write("\" data-type=\"1\" class=\"subscriptionitempop\" style=\"color: #ffffff; background-color: #39f;\">\r\n");
            __w.Write("                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(Tr.Do("Secondary agent", new object[0]));
            __w.Write("\r\n");
            __w.Write("            </td>\r\n");
            __w.Write("        </tr>\r\n");
            __w.Write("        <tr>\r\n");
            __w.Write("            <td title=\"");
            __w.Write(Tr.Do("Limited to internal notes", new object[0]));
            __w.Write("\" style=\"color: #000000;\" data-type=\"2\" class=\"subscriptionitempop\">\r\n");
            __w.Write("                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(Tr.Do("Limited to internal notes", new object[0]));
            __w.Write("\r\n");
            __w.Write("            </td>\r\n");
            __w.Write("        </tr>\r\n");
            __w.Write("        <tr>\r\n");
            __w.Write("            <td title=\"");
            __w.Write(Tr.Do("Can only view ticket", new object[0]));
            __w.Write("\" style=\"color: #000000;\" data-type=\"3\" class=\"subscriptionitempop\">\r\n");
            __w.Write("                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(Tr.Do("Can only view ticket", new object[0]));
            __w.Write("\r\n");
            __w.Write("            </td>\r\n");
            __w.Write("        </tr>\r\n");
            __w.Write("    </table>\r\n");
            __w.Write("</div>\r\n");
            __w.Write("<input type=\"hidden\" id=\"agentid\" name=\"agentid\" />\r\n");
            // subscr starts at 1, matching the highlighted first row, while agentid starts empty.
            __w.Write("<input type=\"hidden\" id=\"subscr\" name=\"subscr\" value=\"1\" />\r\n");
        }

        /// <summary>
        /// Creates the email and language form and stores it in the submitemailfrm field. Its
        /// rendering goes to __Rendersubmitemailfrm, so the form's contents come only from that
        /// method.
        /// </summary>
        private HtmlForm __BuildControlsubmitemailfrm()
        {
            HtmlForm __ctrl;
            __ctrl =
            submitemailfrm =
            new System.Web.UI.HtmlControls.HtmlForm();
            __ctrl.ID = "submitemailfrm";
            __ctrl.Method = "post";
            __ctrl.Attributes.Add("class", "frmConfigPopup");
            // POST with multipart encoding; the other popup builders here use the same settings
            // except frmAddSubscription.
            __ctrl.Enctype = "multipart/form-data";
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Rendersubmitemailfrm));

            return __ctrl;
        }

        /// <summary>
        /// Writes a greeting with the current user's display name, followed by email and language
        /// fields. The language list holds each enabled language from the cache, and the default
        /// language is preselected.
        /// </summary>
        private void __Rendersubmitemailfrm(HtmlTextWriter __w, Control parameterContainer)
        {

            __w.Write("\r\n");
            __w.Write("<table>\r\n");
            __w.Write("    <tr>\r\n");
            __w.Write("        <td colspan=\"3\">\r\n");
            __w.Write("            <span>\r\n");
            __w.Write("                ");
            __w.Write(Tr.Do("Welcome", new object[0]));
            __w.Write("\r\n");
            __w.Write("                ");
            // The display name is HTML-encoded; the translated strings around it are written as
            // they are.
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().Displayname));
            __w.Write(".</span><br />\r\n");
            __w.Write("            <span>\r\n");
            __w.Write("                ");
            __w.Write(Tr.Do("Before you can proceed we need to know a few things of you", new object[0]));

            // Stored markup slices surround the translated Email and Language labels.
            WriteUTF8ResourceString(__w, 48528, 265, true);
            __w.Write(Tr.Do("Email", new object[0]));

            WriteUTF8ResourceString(__w, 48793, 309, true);
            __w.Write(Tr.Do("Language", new object[0]));
            __w.Write("\r\n");
            __w.Write("        </td>\r\n");
            __w.Write("        <td>\r\n");
            __w.Write("            <select id=\"language\" name=\"language\">                \r\n");
            __w.Write("                ");

            // The default language's Code decides which option is preselected.
            var defl = TranslationController.GetDefaultLanguage();

            // The languages cache is a dictionary keyed by int. Only entries with Enabled set
            // become options, in the dictionary's enumeration order, and each option's value is
            // the language Id.
            foreach (var l in ((Dictionary<int, LanguageModel>)CacheController.GetFromCache(CacheItem.Languages)).Where(x => x.Value.Enabled))
            {
                __w.Write("\r\n");
                __w.Write("                <option value=\"");
                __w.Write(l.Value.Id);
                __w.Write("\" ");
                // Selection matches on Code although the option value is the Id. If the default
                // language is not enabled, no option is marked selected.
                if (l.Value.Code == defl.Code)
                {
                    __w.Write("selected=\"selected\"\r\n");
                    __w.Write("                    ");
                }
                __w.Write(">\r\n");
                __w.Write("                    ");
                __w.Write(HttpUtility.HtmlEncode(l.Value.Name));
                __w.Write("</option>\r\n");
                __w.Write("                ");

            }
            __w.Write("\r\n");
            __w.Write("            </select>\r\n");
            __w.Write("        </td>\r\n");
            __w.Write("    </tr>\r\n");
            __w.Write("</table>\r\n");
        }

        /// <summary>
        /// Builds an unnamed POST form whose render delegate writes the ticket-number prompt.
        /// Unlike the other builders, it sets no ID and stores the form in no field, so only the
        /// returned reference reaches it.
        /// </summary>
        private HtmlForm __BuildControl__control2()
        {
            HtmlForm __ctrl;

            __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            __ctrl.Method = "post";
            __ctrl.Enctype = "multipart/form-data";
            __ctrl.Attributes.Add("class", "frmConfigPopup");
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Render__control2));

            return __ctrl;
        }

        /// <summary>
        /// Writes one labelled text field, ticknr, marked with the class required.
        /// </summary>
        private void __Render__control2(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n");
            __w.Write("<table>\r\n");
            __w.Write("    <tr>\r\n");
            __w.Write("        <td>\r\n");
            __w.Write("            <label for=\"ticknr\">\r\n");
            __w.Write("                ");
            __w.Write(Tr.Do("Ticket number", new object[0]));
            __w.Write(":</label>\r\n");
            __w.Write("        </td>\r\n");
            __w.Write("        <td>\r\n");
            __w.Write("            <input type=\"text\" class=\"required\" id=\"ticknr\" name=\"ticknr\" />\r\n");
            __w.Write("        </td>\r\n");
            __w.Write("    </tr>\r\n");
            __w.Write("</table>\r\n");
        }

        /// <summary>
        /// Creates the template chooser form and stores it in selecttemplatefrm. Besides the usual
        /// POST and multipart settings, an inline style fixes its width at 550px.
        /// </summary>
        private HtmlForm __BuildControlselecttemplatefrm()
        {
            HtmlForm __ctrl;
            __ctrl =
            selecttemplatefrm =
            new System.Web.UI.HtmlControls.HtmlForm();
            __ctrl.ID = "selecttemplatefrm";
            __ctrl.Method = "post";
            __ctrl.Attributes.Add("class", "frmConfigPopup");
            __ctrl.Enctype = "multipart/form-data";
            __ctrl.Attributes.Add("style", "width: 550px;");
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Renderselecttemplatefrm));

            return __ctrl;
        }

        /// <summary>
        /// Writes a category dropdown and an item for every cached template. For users allowed to
        /// manage templates it also writes edit, translate and delete links per item and an add
        /// button. Each template item starts with display: none and carries its category id in its
        /// class name.
        /// </summary>
        private void __Renderselecttemplatefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n");
            // frm_selecttemplatefrm
            __w.Write("<div>\r\n");
            __w.Write("    ");

            // Categories arrive as a cloned dictionary. The cached templates are copied into a new
            // dictionary before being sorted and listed.
            var cats = TemplateCategoryController.GetClonedCachedTemplateCategories();

            var templates = new Dictionary<int, GARTATRO.Models.Template>(GARTATRO.Controllers.TemplateController.GetCachedTemplates());

            __w.Write("\r\n");
            __w.Write("    <table style=\"width: 98%; border-bottom: 1px solid #ccc;\">\r\n");
            __w.Write("        <tr>\r\n");
            __w.Write("            <td valign=\"top\">\r\n");
            __w.Write("                <label for=\"templatecategoryselect\">\r\n");
            __w.Write("                    ");
            __w.Write(Tr.Do("Category", new object[0]));
            __w.Write(":</label>\r\n");
            __w.Write("            </td>\r\n");
            __w.Write("            <td valign=\"top\">\r\n");
            __w.Write("                <select id=\"templatecategoryselect\">\r\n");
            __w.Write("                    ");

            // The last chosen category comes from Session, or "0" when none is stored. It is
            // compared as a string with each category id, so "0" selects no option unless some
            // category has id 0.
            var lastcat = (Session["hdtemplatescategory"] == null ? "0" : Session["hdtemplatescategory"].ToString());

            foreach (var cat in cats)
            {
                __w.Write("\r\n");
                __w.Write("                    <option data-content=\"<div><img alt='' src='");
                __w.Write(General.PathPrefix());
                __w.Write("images/card-export.png' align='absbottom'/>&nbsp;");
                // The name is encoded twice because it sits inside HTML that is itself an
                // attribute value. For example, `<b>` is written as `&amp;lt;b&amp;gt;`, the
                // attribute yields `&lt;b&gt;`, and the rendered content shows `<b>` as text.
                __w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(cat.Value.Name)));
                __w.Write("</div>\"\r\n");
                __w.Write("                        value=\"");
                __w.Write(cat.Value.TemplateCatergoryID);
                __w.Write("\" ");
                // String comparison: category 7 is marked selected when the session holds "7".
                if (cat.Value.TemplateCatergoryID.ToString() == lastcat)
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">\r\n");
                __w.Write("                        ");
                __w.Write(HttpUtility.HtmlEncode(cat.Value.Name));
                __w.Write("</option>\r\n");
                __w.Write("                    ");
            }
            __w.Write("\r\n");
            __w.Write("                </select>\r\n");
            __w.Write("            </td>\r\n");
            __w.Write("        </tr>\r\n");
            __w.Write("        <tr>\r\n");
            __w.Write("            <td valign=\"top\">\r\n");
            __w.Write("                <label for=\"templatefilter\">\r\n");
            __w.Write("                    ");
            __w.Write(Tr.Do("Search", new object[0]));

            // Stored markup that follows the Search label and precedes the template items.
            WriteUTF8ResourceString(__w, 49102, 428, true);

            // Templates are sorted by their name in the current user's language when a translation
            // exists, otherwise by the base Name. User.Current() is read again for every sort key.
            foreach (var template in templates.OrderBy(x => x.Value.NameTranslations.ContainsKey(GARTATRO.User.Current().Lang) ? x.Value.NameTranslations[GARTATRO.User.Current().Lang] : x.Value.Name))
            {
                __w.Write("\r\n");
                __w.Write("    <li style=\"display: none;\" data-templateid=\"");
                __w.Write(template.Value.TemplateID);
                __w.Write("\" class=\"selectatemplate");
                // The class is "selectatemplate" followed directly by the category id; for
                // example, category 3 gives selectatemplate3.
                __w.Write(template.Value.Category.TemplateCatergoryID);
                __w.Write("\">\r\n");
                __w.Write("        <span style=\"width: 175px; text-overflow: ellipsis; overflow: hidden;\">");
                // The shown name comes from GetNameTranslation for the current language and is
                // HTML-encoded.
                __w.Write(HttpUtility.HtmlEncode(template.Value.GetNameTranslation(GARTATRO.User.Current().Lang)));
                __w.Write("</span>\r\n");
                __w.Write("        ");

                // Edit, translate and delete links appear for agents holding DeleteTickets and for
                // admins. Each link carries the template id in data-id.
                if ((GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(Permission.DeleteTickets)) || GARTATRO.User.Current().IsInRole(Permission.Admin))
                {
                    __w.Write("\r\n");
                    __w.Write("            <a style=\"float: right;\" class=\"deletetemplate\" data-id=\"");
                    __w.Write(template.Value.TemplateID);
                    __w.Write("\" href=\"#\">\r\n");
                    __w.Write("                <img width=\"16\" height=\"16\" src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/delete16.png\">\r\n");
                    __w.Write("            </a>\r\n");
                    __w.Write("            <a style=\"float: right; margin-right: 5px;\" class=\"altertextlanguages\" data-id=\"");
                    __w.Write(template.Value.TemplateID);
                    __w.Write("\" data-type=\"template\" href=\"#\">\r\n");
                    __w.Write("                <img width=\"16\" height=\"16\" src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/translate.png\" alt=\"lang\">\r\n");
                    __w.Write("            </a>\r\n");
                    __w.Write("            <a style=\"float: right; margin-right: 5px;\" class=\"edittemplate\" data-id=\"");
                    __w.Write(template.Value.TemplateID);
                    __w.Write("\">\r\n");
                    __w.Write("                <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/edit.png\" />\r\n");
                    __w.Write("            </a>\r\n");
                    __w.Write("        ");
                }
                __w.Write("\r\n");
                __w.Write("    </li>\r\n");
                __w.Write("    ");
            }

            __w.Write("\r\n");
            __w.Write("</ul>\r\n");
            // The same permission test gates the add-new button.
            if ((GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(Permission.DeleteTickets)) || GARTATRO.User.Current().IsInRole(Permission.Admin))
            {
                __w.Write("\r\n");
                __w.Write("    <div style=\"margin-left: 20px; margin-top: 10px; float: left;\">\r\n");
                __w.Write("        <a href=\"#\" class=\"btn\" id=\"newticktemplate\">\r\n");
                __w.Write("            <img src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;");
                __w.Write(HttpUtility.HtmlEncode(Tr.Do("Add new", new object[0])));
                __w.Write("</a>\r\n");
                __w.Write("    </div>\r\n");
            }
            __w.Write("\r\n");

            // templateid starts empty. clientid echoes the request's clientid value, HTML-encoded,
            // or an empty string when the request has none.
            __w.Write("<input type=\"hidden\" name=\"templateid\" id=\"templateid\" value=\"\" />\r\n");
            __w.Write("<input type=\"hidden\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(Request["clientid"] ?? ""));
            __w.Write("\" name=\"clientid\"/>\r\n");
        }

        /// <summary>
        /// Creates the footer editor form, stored in changefooterfrm, with __Renderchangefooterfrm
        /// as its render delegate.
        /// </summary>
        private HtmlForm __BuildControlchangefooterfrm()
        {
            HtmlForm __ctrl;
            __ctrl =
            changefooterfrm =
            new System.Web.UI.HtmlControls.HtmlForm();
            __ctrl.ID = "changefooterfrm";
            __ctrl.Method = "post";
            __ctrl.Attributes.Add("class", "frmConfigPopup");
            __ctrl.Enctype = "multipart/form-data";
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Renderchangefooterfrm));

            return __ctrl;
        }

        /// <summary>
        /// Loads the current agent's saved footer HTML and rewrites each src="cid:..." image
        /// reference into a URL on this page's getfooterattachement action, carrying the stored
        /// file uid. The result is written HTML-encoded into the footertext textarea.
        /// </summary>
        private void __Renderchangefooterfrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n");
            //frm_changefooterfrm
            var footer = DB.ExecuteScalar("SELECT footer FROM htblagents WHERE agentid = @p1", DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID)).ToString();
            // The footer is read from htblagents for the current AgentID. tmpres then accumulates
            // the rewritten footer, and cpos marks where the unconsumed remainder of the original
            // starts.
            var tmpres = "";
            var tmpsrc = "";
            var cpos = 0;
            int pos = 0;

            // Only the tail after cpos is searched, so IndexOf returns a position relative to that
            // tail. The loop ends when no further src="cid: remains.
            while ((pos = footer.Substring(cpos, footer.Length - cpos).IndexOf("src=\"cid:")) > -1)
            {
                // Converts the match to a position in the whole footer. The marker src="cid: is 9
                // characters long, so pos + 9 is the first character of the content id.
                pos = pos + cpos;

                // Index of the quote that closes the content id. For example, in <img
                // src="cid:logo1">, pos is 5, the id starts at 14 and referenceend is 19.
                var referenceend = footer.Substring(pos + 9).IndexOf('\"') + pos + 9;

                var imgendpos = footer.Substring(pos + 9).IndexOf(">") + pos + 9;

                var alttxt = footer.Substring(0, imgendpos).LastIndexOf("alt=\"");

                var alttxt2 = (alttxt == -1 ? "" : footer.Substring(alttxt + 5, footer.Substring(alttxt + 5).IndexOf('"')));

                if (alttxt2 == "")
                    alttxt2 = footer.Substring(pos + 9, (referenceend - (pos + 9)));

                tmpsrc = "";

                try
                {

                    // Looks up the file uid stored under this content id for the current UserID.
                    // When no row matches, Rows[0] throws and the empty catch swallows it, so
                    // tmpsrc stays empty and the URL gets an empty fileuid.
                    tmpsrc = DB.ExecuteDataset("select uid from htblfiles inner join htblfooterattachements on htblfooterattachements.fileid = htblfiles.fileid where htblfooterattachements.contentid = @p1 AND htblfooterattachements.userid = @p2", DB.NewDBParameter("@p1", footer.Substring(pos + 9, referenceend - (pos + 9))), DB.NewDBParameter("@p2", GARTATRO.User.Current().UserID)).Rows[0][0].ToString();
                }
                catch
                {
                }

                // Copies the original from cpos through src=" (up to pos + 5), then the prefixed
                // action URL, the uid and a new closing quote. In the example this appends <img
                // src=" plus the URL, replacing cid:logo1".
                tmpres += footer.Substring(cpos, (pos + 5) - cpos) + General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=" + tmpsrc + "\"";

                // Moves past the original closing quote. In the example cpos becomes 20, so the
                // trailing > is copied on the next match or after the loop.
                cpos = referenceend + 1;
            }
            // Appends the rest of the footer after the last reference, or the whole footer when
            // none was found.
            tmpres += footer.Substring(cpos, footer.Length - cpos);

            __w.Write("\r\n");
            __w.Write("<textarea id=\"footertext\" name=\"footertext\" cols=\"110\" rows=\"10\">");
            // Encoding keeps the footer's HTML as text inside the textarea, so a </textarea> in
            // the footer cannot end the element early.
            __w.Write(HttpUtility.HtmlEncode(tmpres));
            __w.Write("</textarea>\r\n");
        }

        /// <summary>
        /// Creates the add-subscription form, stores it in frmAddSubscription and renders it
        /// through __RenderfrmAddSubscription. Unlike the other builders it sets no Method or
        /// Enctype, leaving HtmlForm's defaults.
        /// </summary>
        private HtmlForm __BuildControlfrmAddSubscription()
        {
            HtmlForm __ctrl;
            frmAddSubscription = new System.Web.UI.HtmlControls.HtmlForm();
            __ctrl = frmAddSubscription;
            __ctrl.ID = "frmAddSubscription";
            __ctrl.Attributes.Add("class", "frmConfigPopup");
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__RenderfrmAddSubscription));

            return __ctrl;
        }
    }
}
