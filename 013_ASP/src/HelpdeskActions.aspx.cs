/*
 * Builds the HTML for the popup forms on a helpdesk ticket action page by writing markup straight
 * to an HtmlTextWriter. Each __BuildControl method creates an HtmlForm, stores it in the page's
 * matching field, sets its ID and CSS class (and for some a multipart post), and registers the
 * matching __Render method as its render delegate, so the form's inner markup is produced only
 * when the page renders. The render methods read the request values id, tid and action, query the
 * database through GARTATRO.DB, read the cached agents and teams and the current user, and then
 * write markup with labels translated by Tr.Do. The only state they share is the request, the
 * Application-level session map and the page fields that the build methods assign.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Models;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;

#endregion

// ReSharper disable once CheckNamespace

public partial class helpdesk_HelpdeskActions : System.Web.UI.Page
{
    #region Agents

    /// <summary>
    /// Writes the agent picker. It runs two queries: every active agent (agents), and only the
    /// active agents who share at least one team with the current agent (agents2). When the team
    /// list is shorter, it writes a "My teams" / "All agents" tab strip followed by the team list,
    /// and it hides the full list. For example, with 10 agents in total and 4 in the user's teams,
    /// it shows the tabs and the 4-agent list, with the 10-agent list hidden. When the counts are
    /// equal, it writes only the full list, visible and with no tabs.
    /// </summary>
    protected void __RenderfrmAddSubscription(System.Web.UI.HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write("\r\n");
        // The optional filter is one of two fixed strings, chosen by the action, and the ticket id
        // goes in only as the @p1 parameter. With action=addsubscription, agents already assigned
        // to the ticket or already subscribed to it are excluded. The "agentid IS NOT NULL" guards
        // matter because in SQL, a NOT IN against a set that holds a NULL matches no rows, which
        // would empty the list. The outer SELECT sorts by display name.
        var agents =
        GARTATRO.DB.ExecuteDataset(
        "SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name AS dname, htblusers.img, htblusers.username, htblusers.userdomain\r\n" +
        "                                                FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid\r\n" +
        "                                                WHERE htblusers.userid > 0 AND htblagents.active = 1 " + (Request["action"] == "addsubscription" ? ("AND htblagents.agentid NOT IN (SELECT agentid FROM htblticket WHERE ticketid = @p1 AND agentid IS NOT NULL) AND htblagents.agentid NOT IN (SELECT agentid FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid IS NOT NULL) ") : "") +
        "GROUP BY htblagents.agentid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img) as results ORDER BY results.dname",
        GARTATRO.DB.NewDBParameter("@p1", Request["id"]));

        // The extra join to htblagentteam returns one row per shared team, so an agent who is in
        // two of the current agent's teams would show up twice without the DISTINCT/GROUP BY. The
        // team set comes from the current user's AgentID, bound as @agentid. The same
        // addsubscription exclusions apply here as in the full list.
        var agents2 =
       GARTATRO.DB.ExecuteDataset(
       "SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name AS dname, htblusers.img, htblusers.username, htblusers.userdomain\r\n" +
       "                                                FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid INNER JOIN htblagentteam ON htblagents.agentid = htblagentteam.agentid\r\n" +
       "                                                WHERE htblusers.userid > 0 AND htblagents.active = 1 AND htblagentteam.teamid IN (SELECT teamid FROM htblagentteam WHERE agentid = @agentid)" + (Request["action"] == "addsubscription" ? "AND htblagents.agentid NOT IN (SELECT agentid FROM htblticket WHERE ticketid = @p1 AND agentid IS NOT NULL) AND htblagents.agentid NOT IN (SELECT agentid FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid IS NOT NULL) " : "") +
       "GROUP BY htblagents.agentid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img) as results ORDER BY results.dname",
       GARTATRO.DB.NewDBParameter("@p1", Request["id"]), GARTATRO.DB.NewDBParameter("@agentid", GARTATRO.User.Current().AgentID));
        
        // get a cached copy of agents
        var agentsCached = AgentController.GetClonedCachedAgents();
        // Maps session keys to logged-in WebUser objects and is read from Application state. It is
        // only touched when a row's agent is found in the cache, because the && in isonline
        // short-circuits. When that happens, the entry must already be present.
        var runningSessions = (Dictionary<string, WebUser>)Application["runningSessions"];

        // Shows the tabbed team view only when the team-restricted list is strictly smaller than
        // the full one. Equal counts mean the team filter removes nobody, so the tabs would add
        // nothing.
        if (agents2.Rows.Count < agents.Rows.Count)
        {
            // The numeric arguments select stored blocks of static markup. The PathPrefix calls
            // written between the blocks complete the image and background URLs that each block
            // leaves open.
            this.WriteUTF8ResourceString(__w, 49530, 280, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n                    width=\"3\"></div>\r\n            <div style=\"float: left; height: 18px; background-image: url(");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 49810, 742, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/group.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            // Tab labels are translated and then HTML-encoded, so a translation containing markup
            // characters cannot break the tab HTML.
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("My teams")));
            __w.Write("</a>\r\n            </div>\r\n            <div style=\"float: left;\">\r\n                <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 50552, 275, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n                    width=\"3\"></div>\r\n            <div style=\"float: left; height: 18px; background-image: url(");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 50827, 1723, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/agent.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("All agents")));
            __w.Write("</a>\r\n            </div>\r\n            <div style=\"float: left;\">\r\n                <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 52550, 305, true);
            

            // Team-list rows, each a dd carrying data-aid with the agent id, a checkbox, a
            // thumbnail, an optional status dot, the name and an open-ticket badge.
            foreach (DataRow dr in agents2.Rows)
            {
                // Looks up the agent in the cloned cache by id, and yields null when the agent is
                // absent. A null agent gets no online/offline icon and skips the session scan.
                Agent curagent = agentsCached.ContainsKey(int.Parse(dr["agentid"].ToString())) ? agentsCached[int.Parse(dr["agentid"].ToString())] : null;
                // Online means that some running session belongs to this agent. This is a linear
                // scan of every session for each row, so with 50 sessions and 20 agents there are
                // up to 1000 comparisons.
                bool isonline = curagent != null && runningSessions.Values.Any(z => z.AgentID == curagent.AgentID);

                __w.Write("\r\n                <dd data-aid=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["agentid"]));
                __w.Write("\" style=\"position: relative;\">\r\n                    <input type=\"checkbox\"/>\r\n                    <span>\r\n                        ");
                // With no stored image, the thumbnail is requested by username and domain. With a
                // stored image, it is requested by display name instead, and no domain is sent.
                if (dr["img"].ToString() == "")
                {
                    __w.Write("\r\n                        <img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("Thumbnail.aspx?user=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["username"]));
                    __w.Write("&domain=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["userdomain"]));
                    __w.Write("&amp;size=25\"\r\n                            alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" class=\"picbox\" id=\"userPicture\" />\r\n                        ");
                }
                else
                {
                    __w.Write("\r\n                        <img id=\"userPicture\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("Thumbnail.aspx?user=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["dname"]));
                    __w.Write("&amp;size=25\"\r\n                            alt=\"\" hspace=\"6\" class=\"picbox\" width=\"25\" height=\"25\" />\r\n                        ");
                }
                // The status dot is drawn only for agents found in the cache. s1.png with the
                // title "Online" is used for online agents, and s2.png with "Offline" for offline
                // ones. The dot is absolutely positioned over the thumbnail's lower-right corner.
                if (curagent != null)
                {
                    __w.Write("\r\n                            <img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(isonline ? "s1.png" : "s2.png");
                    __w.Write("\" style=\"position: absolute; left: 53px; top: 24px;\" title=\"");
                    __w.Write(isonline ? GARTATRO.Tr.Do("Online") : GARTATRO.Tr.Do("Offline"));
                    __w.Write("\"/>\r\n                        ");
                }
                __w.Write("\r\n                    </span>\r\n                    <span style=\"position: absolute; top: 5px; left: 70px; width: 190px;\">\r\n                        ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["dname"]));
                __w.Write("</span><span style=\"background-color: #aaa; position: absolute; right: 7px; bottom: 10px; border-radius: 5px; padding: 2px; font-size: 12px; color: white; box-shadow: 1px 3px 4px #777;\"><b>\r\n                                ");
                // The badge is a live count of this agent's tickets whose ticketstateid is not 1.
                // It costs one extra database query for each rendered row, so a 30-agent list adds
                // 30 queries.
                __w.Write(GARTATRO.DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", GARTATRO.DB.NewDBParameter("@p1", dr["agentid"])).ToString());
                __w.Write("</b>\r\n                    </span>\r\n                </dd>\r\n            ");
            }
            __w.Write("\r\n        </dl>\r\n    </div>\r\n");
        }
        // The full list is hidden when the team tab exists, so the team list is the first view the
        // user sees. Client script can switch the two lists through these element ids.
        __w.Write("\r\n<div id=\"agentslist2\" ");
        if(agents2.Rows.Count < agents.Rows.Count)
        {
            __w.Write("style=\"display: none;\"");
        }
        // Writes a text box (usertxt) above the full list, and the full agents are rendered inside
        // the selectagent list.
        __w.Write(">\r\n    <div id=\"usersearch\">\r\n        <input id=\"usertxt\" type=\"text\" />\r\n    </div>\r\n    <br/>\r\n    <dl id=\"selectagent\">\r\n        ");
        
        
        // Full-list rows, with the same per-row lookups, thumbnail choice, status dot and ticket
        // count as the team list above.
        foreach (DataRow dr in agents.Rows)
        {
            Agent curagent = agentsCached.ContainsKey(int.Parse(dr["agentid"].ToString())) ? agentsCached[int.Parse(dr["agentid"].ToString())] : null;
            bool isonline = curagent != null && runningSessions.Values.Any(z => z.AgentID == curagent.AgentID);

            __w.Write("\r\n            <dd data-aid=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["agentid"]));
            __w.Write("\" style=\"position: relative;\">\r\n                <input type=\"checkbox\"/>\r\n                <span>\r\n                    ");
            if (dr["img"].ToString() == "")
            {
                __w.Write("\r\n                    <img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("Thumbnail.aspx?user=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["username"]));
                __w.Write("&domain=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["userdomain"]));
                __w.Write("&amp;size=25\"\r\n                        alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" class=\"picbox\" id=\"userPicture\" />\r\n                    ");
            }
            else {
                __w.Write("\r\n                    <img id=\"userPicture\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("Thumbnail.aspx?user=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["dname"]));
                __w.Write("&amp;size=25\"\r\n                        alt=\"\" hspace=\"6\" class=\"picbox\" width=\"25\" height=\"25\" />\r\n                    ");
            }

            if (curagent != null)
            {
                __w.Write("\r\n                            <img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/");
                __w.Write(isonline ? "s1.png" : "s2.png");
                __w.Write("\" style=\"position: absolute; left: 53px; top: 24px;\" title=\"");
                __w.Write(isonline ? GARTATRO.Tr.Do("Online") : GARTATRO.Tr.Do("Offline"));
                __w.Write("\"/>\r\n                        ");
            }
            __w.Write("\r\n                </span>\r\n                <span style=\"position: absolute; top: 5px; left: 70px; width: 190px;\">\r\n                    ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["dname"]));
            __w.Write("</span><span style=\"background-color: #aaa; position: absolute; right: 7px; bottom: 10px; border-radius: 5px; padding: 2px; font-size: 12px; color: white; box-shadow: 1px 3px 4px #777;\"><b>\r\n                            ");
            __w.Write(GARTATRO.DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", GARTATRO.DB.NewDBParameter("@p1", dr["agentid"])).ToString());
            __w.Write("</b>\r\n                </span>\r\n            </dd>\r\n        ");
        }
        // The hidden agentid input has no server-side value. The form posts whatever is placed in
        // it on the client.
        __w.Write("\r\n    </dl>\r\n</div>\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" />\r\n");
    }

    #endregion

    #region Followup

    /// <summary>
    /// Creates the follow-up popup form and assigns it to the page's frmAddCustomFollowup field, so
    /// other page code can reach it. No method or enctype is set, so HtmlForm's default post method
    /// applies.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmAddCustomFollowup()
    {
        var __ctrl = new System.Web.UI.HtmlControls.HtmlForm();

        this.frmAddCustomFollowup = __ctrl;

        __ctrl.ID = "frmAddCustomFollowup";
        __ctrl.Attributes.Add("class", "frmConfigPopup");

        __ctrl.SetRenderMethodDelegate(__RenderfrmAddCustomFollowup);

        return __ctrl;
    }

    /// <summary>
    /// Asks for a number of days. The digits and required classes mark the input for validation by
    /// those class names. The hidden followupdate input has no name attribute, so it is not
    /// submitted with the form; only custfol is posted.
    /// </summary>
    protected void __RenderfrmAddCustomFollowup(System.Web.UI.HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write("\r\n<table>\r\n    <tr>\r\n        <td>\r\n            <label>\r\n                ");
        __w.Write(GARTATRO.Tr.Do("Follow up within"));
        __w.Write("</label>\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" class=\"digits stylish required\" id=\"custfol\" name=\"custfol\" style=\"width: 50px;\" />\r\n        </td>\r\n        <td>\r\n            <label>\r\n                ");
        __w.Write(GARTATRO.Tr.Do("days"));
        __w.Write("</label>\r\n        </td>\r\n        <td>\r\n            <input type=\"hidden\" id=\"followupdate\" />\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
    }

    #endregion
    #region Template

    /// <summary>
    /// Creates the template popup form as a multipart/form-data post, an encoding that lets the
    /// form carry uploaded attachment files along with the text fields.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlForm __BuildControladdtemplatefrm()
    {
        var __ctrl = new System.Web.UI.HtmlControls.HtmlForm();

        this.addtemplatefrm = __ctrl;

        __ctrl.ID = "addtemplatefrm";
        __ctrl.Method = "post";
        __ctrl.Enctype = "multipart/form-data";
        __ctrl.Attributes.Add("class", "frmConfigPopup");

        __ctrl.SetRenderMethodDelegate(__Renderaddtemplatefrm);

        return __ctrl;
    }

    /// <summary>
    /// Renders the template editor: a required name and text, a hint listing the placeholder
    /// variables, a category dropdown and an attachment button. The template categories are read
    /// from the database on every render. If the category table is empty, the select has no
    /// options.
    /// </summary>
    protected void __Renderaddtemplatefrm(System.Web.UI.HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write("\r\n");
        DataTable dbcategories = GARTATRO.DB.ExecuteDataset("SELECT * FROM htbltemplatecategories");
        __w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px\">\r\n    <tr>\r\n        <td>\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Name"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"name\" name=\"name\" style=\"width: 300px;\" class=\"required\" />\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Text"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" id=\"text\" name=\"text\" class=\"text required\"></textarea>\r\n        </td>\r\n    </tr>\r\n    <tr><td></td><td><img src=\"");
        __w.Write(GARTATRO.General.PathPrefix());
        __w.Write("images/lightbulb.png\"/><span style=\"color: blue\"> &nbsp;");
        // Only the translated hint sentence is HTML-encoded. The %USERNAME%-style placeholder list
        // after it is fixed markup written as is.
        __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Hint: You can add following variables to automaticly insert user and/or agent information")));
        __w.Write(" : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USEREMAIL% , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>\r\n    <tr>\r\n        <td>\r\n            <label for=\"category\">\r\n                ");
        __w.Write(GARTATRO.Tr.Do("Category"));
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"category\" name=\"category\">\r\n                ");
        // Each category becomes an option whose value is the encoded categoryid and whose text is
        // the encoded name, shown in database order.
        foreach (DataRow row in dbcategories.Rows)
        {
            __w.Write("\r\n                <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["categoryid"]));
            __w.Write("\">\r\n                    ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["name"]));
            __w.Write("</option>\r\n                ");
        }
        __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<table>\r\n    <tbody>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"templatefilesy\" style=\"width: 55px;\">\r\n                    ");
        __w.Write(GARTATRO.Tr.Do(  "Files"));
        __w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <a id=\"ButtonBrowseOverlap\" title=\"");
        __w.Write(GARTATRO.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
        __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-left:0px;margin-bottom: 5px;\"><img alt=\"\" src=\"");
        __w.Write(GARTATRO.General.PathPrefix());
        __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
        __w.Write(GARTATRO.Tr.Do("Add attachment"));
        // Closes the attachment button and the rest of the form from a stored markup block,
        // starting right after the translated "Add attachment" label.
        this.WriteUTF8ResourceString(__w, 52855, 291, true);
    }

    #endregion

    #region Client

    /// <summary>
    /// Creates the client popup form as a multipart/form-data post, so a picture file can be
    /// uploaded along with the contact fields.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlForm __BuildControladdclientfrm()
    {
        var __ctrl = new System.Web.UI.HtmlControls.HtmlForm();

        this.addclientfrm = __ctrl;

        __ctrl.ID = "addclientfrm";
        __ctrl.Method = "post";
        __ctrl.Enctype = "multipart/form-data";
        __ctrl.Attributes.Add("class", "frmConfigPopup");

        __ctrl.SetRenderMethodDelegate(__Renderaddclientfrm);

        return __ctrl;
    }

    /// <summary>
    /// Renders empty client contact fields. Only name and email carry the required class, and email
    /// also has the email class. Every field is tagged nospecialsigns.
    /// </summary>
    protected void __Renderaddclientfrm(System.Web.UI.HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px\">\r\n    <tr>\r\n        <td>\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Name"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"name\" name=\"name\" class=\"required nospecialsigns\" />\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            ");
        __w.Write(GARTATRO.Tr.Do("E-mail"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"email\" name=\"email\" class=\"required email nospecialsigns\" style=\"width: 240px;\" />\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Picture"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <img width=\"100\" height=\"100\" class=\"picbox\" alt=\"\" src=\"");
        __w.Write(GARTATRO.General.PathPrefix());
        // A stored markup block completes the 100x100 placeholder picture and opens the "New
        // picture" link. The following PathPrefix supplies the start of that link's icon URL.
        this.WriteUTF8ResourceString(__w, 53146, 317, true);
        __w.Write(GARTATRO.General.PathPrefix());
        __w.Write("images/108.png\" border=\"0\" style=\"margin-left: -3px;\" align=\"absbottom\"/>&nbsp;");
        __w.Write(GARTATRO.Tr.Do("New picture"));
        __w.Write("</a>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Description"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <textarea id=\"description\" name=\"description\" rows=\"3\" cols=\"40\" class=\"nospecialsigns\"></textarea>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Address"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <textarea id=\"address\" name=\"address\" rows=\"3\" cols=\"40\" class=\"nospecialsigns\"></textarea>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Telephone"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"telephone\" name=\"telephone\" class=\"nospecialsigns\"/>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Mobile"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"mobile\" name=\"mobile\" class=\"nospecialsigns\"/>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Fax"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"fax\" name=\"fax\" class=\"nospecialsigns\" />\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Company"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" id=\"company\" name=\"company\" class=\"nospecialsigns\"/>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            ");
        __w.Write(GARTATRO.Tr.Do("Department"));
        __w.Write(":\r\n        </td>\r\n        <td>\r\n            <textarea id=\"department\" name=\"department\" rows=\"2\" cols=\"40\" class=\"nospecialsigns\"></textarea>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
    }

    #endregion

    #region Ticket team

    /// <summary>
    /// Creates the team-change popup form. No method or enctype is set, so it posts with HtmlForm's
    /// default settings.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmChangeteams()
    {
        var __ctrl = new System.Web.UI.HtmlControls.HtmlForm();

        this.frmChangeteams = __ctrl;

        __ctrl.ID = "frmChangeteams";
        __ctrl.Attributes.Add("class", "frmConfigPopup");

        __ctrl.SetRenderMethodDelegate(__RenderfrmChangeteams);

        return __ctrl;
    }

    /// <summary>
    /// Lists every cached team and highlights the one currently assigned to ticket Request["tid"].
    /// Users with the TicketHandle permission also get a choice of subscriber type for themselves.
    /// The chosen team and type go into hidden inputs teamid and subscr.
    /// </summary>
    protected void __RenderfrmChangeteams(System.Web.UI.HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write("\r\n<p style=\"margin-top: -10px; font-weight: bold; margin-bottom: 5px;\">");
        __w.Write(GARTATRO.Tr.Do("Select new ticket team"));
        __w.Write("</p>\r\n");
        // Stays 0 when tid is absent or when the lookup or integer parse throws, because the empty
        // catch swallows the error. In that case no team is highlighted, unless some team has
        // TeamID 0.
        int ticketTeamID = 0;

        if (Request["tid"] != null)
        {
            try
            {
                ticketTeamID = int.Parse(GARTATRO.DB.ExecuteScalar("SELECT teamid FROM htblticketteam WHERE ticketid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["tid"])).ToString());
            }
            catch { }
        }

        __w.Write("\r\n<ul id=\"selectteam\">\r\n    ");
        // Iterates over a cloned copy of the team cache, so the displayed order is the
        // dictionary's enumeration order, not a sorted order.
        foreach (var team in GARTATRO.Controllers.TeamController.GetClonedCachedTeams().Values)
        {
            __w.Write("\r\n        <li data-tid=\"");
            __w.Write(team.TeamID);
            __w.Write("\" style=\"color: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(team.Color));
            __w.Write("\" ");
            // The class selectedteam marks the team already on the ticket, so the current
            // assignment is shown pre-selected.
            if (ticketTeamID == team.TeamID)
            {
                __w.Write("class=\"selectedteam\"");
            }
            __w.Write(">\r\n            <span>");
            // Team names use the translation for the current user's language and are HTML-encoded.
            // Team colors are encoded too before going into the style attribute.
            __w.Write(System.Web.HttpUtility.HtmlEncode(team.GetNameTranslation(GARTATRO.User.Current().Lang)));
            __w.Write("</span>\r\n        </li>\r\n    ");
        }
        __w.Write("\r\n</ul>\r\n<br class=\"clear\"/>\r\n");
        // Only users who hold Permission.TicketHandle see the subscriber-type choices. The
        // data-type values are 1 for secondary agent, 2 for internal notes only, 3 for view only
        // and 0 for don't subscribe.
        if (GARTATRO.User.Current().IsInRole(Permission.TicketHandle))
        {
            __w.Write("\r\n<div style=\" margin-top: 7px; margin-bottom: 3px;\">\r\n    <p style=\"margin-bottom: 5px; margin-top: 0px; font-weight: bold; padding-right: 5px;\">\r\n       ");
            __w.Write(GARTATRO.Tr.Do("Set self as subscriber type"));
            __w.Write("</p>\r\n    <table style=\"white-space: nowrap; margin-left: 10px;\">\r\n        <tr>\r\n            <td title=\"");
            __w.Write(GARTATRO.Tr.Do("Secondary agent"));
            __w.Write("\" data-type=\"1\"  class=\"subscriptionitempop\" style=\"color: #fff; background-color: #39F;\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(GARTATRO.Tr.Do("Secondary agent"));
            __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
            __w.Write(GARTATRO.Tr.Do("Limited to internal notes"));
            __w.Write("\" style=\"color: #000000;\" data-type=\"2\" class=\"subscriptionitempop\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(GARTATRO.Tr.Do("Limited to internal notes"));
            __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
            __w.Write(GARTATRO.Tr.Do("Can only view ticket"));
            __w.Write("\" style=\"color: #000000;\" data-type=\"3\" class=\"subscriptionitempop\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(GARTATRO.Tr.Do("Can only view ticket"));
            __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
            __w.Write(GARTATRO.Tr.Do("Don't subscribe"));
            __w.Write("\" style=\"color: #000000;\" data-type=\"0\" class=\"subscriptionitempop\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/delete16.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(GARTATRO.Tr.Do("Don't subscribe"));
            __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n\r\n");
        }
        // Writes teamid with no value, and subscr with 1, which matches the "Secondary agent"
        // option (data-type 1). Users without TicketHandle never see the choices but still post
        // subscr=1.
        __w.Write("\r\n<input type=\"hidden\" id=\"teamid\" name=\"teamid\" />\r\n<input type=\"hidden\" id=\"subscr\" name=\"subscr\" value=\"1\" />\r\n");
    }

    #endregion

    #region Edit description

    /// <summary>
    /// Creates the edit-description popup as a multipart/form-data post.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmEditDescription()
    {
        var __ctrl = new System.Web.UI.HtmlControls.HtmlForm();

        this.frmEditDescription = __ctrl;

        __ctrl.ID = "frmEditDescription";
        __ctrl.Method = "post";
        __ctrl.Attributes.Add("class", "frmConfigPopup");
        __ctrl.Enctype = "multipart/form-data";

        __ctrl.SetRenderMethodDelegate(__RenderfrmEditDescription);

        return __ctrl;
    }

    /// <summary>
    /// Prefills the ticket's subject and description for editing, and echoes the ticket id into a
    /// hidden field so the post identifies which ticket to update.
    /// </summary>
    protected void __RenderfrmEditDescription(System.Web.UI.HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write("\r\n");
        // Reads the subject of ticket Request["id"], with the id passed as the @p1 parameter. The
        // ToString call requires the query to return a value.
        string subject = GARTATRO.DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["id"])).ToString();
        __w.Write("\r\n<table>\r\n    <tr>\r\n        <td><label>");
        __w.Write(GARTATRO.Tr.Do("Subject"));
        __w.Write(":</label></td>\r\n        <td>\r\n            <input type=\"text\" value=\"");
        // The subject is HTML-encoded because it sits inside a value attribute. A quote in the
        // subject would otherwise end the attribute early.
        __w.Write(System.Web.HttpUtility.HtmlEncode(subject));
        __w.Write("\" id=\"subject\" name=\"subject\" style=\"width: 894px;\"/>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"text\">");
        __w.Write(GARTATRO.Tr.Do("Description"));
        __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <textarea id=\"text\" name=\"text\" cols=\"110\" rows=\"10\">");
        // The textarea body is the page's strdata field, HTML-encoded, so tags in the description
        // appear as text for editing instead of being parsed as markup.
        __w.Write(System.Web.HttpUtility.HtmlEncode(strdata));
        __w.Write("</textarea>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<input type=\"hidden\" id=\"id\" name=\"id\" value=\"");
        // Request["id"] is written back HTML-encoded into the hidden id field. The form then posts
        // the same ticket id the popup was opened with.
        __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
        __w.Write("\" />\r\n");
    }

    #endregion

}
