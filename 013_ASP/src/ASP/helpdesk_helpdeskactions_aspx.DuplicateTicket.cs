/*
 * Builds and renders two popup forms for the helpdesk actions page, both keyed by the ticket id in
 * Request["id"]. The duplicate-ticket form loads the ticket with its description note. It rewrites
 * inline "cid:" image sources in that description into attachment download URLs, then writes
 * subject, description, user, CC, agent, type, state, priority, team, follow-up and attachment
 * fields, each preselected from the ticket. The outside-users form splits note authors into
 * current users and unrecognized ones, offered as checked boxes. Builder methods create HtmlForm
 * controls, store them in page fields and register render delegates that write the markup straight
 * to the HtmlTextWriter.
 */
namespace ASP {
    
    
    /// <summary>
    /// helpdesk_helpdeskactions_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        #region Generated Designer Code
        
        /// <summary>
        /// Writes the duplicate-ticket form body. All reads of the ticket go through Rows[0] of the
        /// first query, so the description and agentid changes made here are what the later markup
        /// shows. Hidden inputs at the end carry the requester id and empty slots for the chosen
        /// attachments and CC users.
        /// </summary>
        private void __Renderduplicateticketfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            
            // Joins the ticket to its requesting user, to the note with notetype = 3 (which
            // supplies description and noteid) and, through a LEFT OUTER JOIN, to its team. A
            // ticket without a team still returns a row, with teamid as DBNull. Only the first
            // returned row is used below.
            System.Data.DataTable ticket = GARTATRO.DB.ExecuteDataset("SELECT htblticket.ticketid, htblticket.tickettypeid, htblticket.ticketstateid, htblticket.subject, htblnotes.note AS description, htblnotes.noteid, htblticket.fromuserid, htblusers.name,\r\n                                                    htblticket.agentid, htblusers.userdomain, htblticketteam.teamid, htblticket.priority FROM htblticket INNER JOIN htblusers ON htblusers.userid = htblticket.fromuserid LEFT OUTER JOIN \r\n                                                    htblticketteam ON htblticket.ticketid = htblticketteam.ticketid INNER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid \r\n                                                    WHERE htblticket.ticketid = @p1 AND htblnotes.notetype = 3",
                                                                                                GARTATRO.DB.NewDBParameter("@p1", Request["id"]));
            // An unassigned ticket has a DBNull agentid, whose ToString() is "". Filling in the
            // current user's AgentID makes the agent dropdown preselect the viewer instead of
            // "None selected".
            if (ticket.Rows[0]["agentid"].ToString() == "")
            {
                ticket.Rows[0]["agentid"] = GARTATRO.User.Current().AgentID;
            }
            // Lists active agents with a positive userid, sorted by name; these fill the agent
            // dropdown.
            System.Data.DataTable agents = GARTATRO.DB.ExecuteDataset("SELECT * FROM (SELECT htblagents.agentid, htblusers.name FROM htblagents\r\n                                                    INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblusers.userid > 0 AND active = 1 ) as results ORDER BY results.name");
            // Users linked to the ticket through htblticketuserrelation; when this is empty, the
            // CC row is not written at all.
            System.Data.DataTable ccUsers = GARTATRO.DB.ExecuteDataset("SELECT htblusers.name, htblusers.userid FROM htblticketuserrelation INNER JOIN htblusers ON htblticketuserrelation.userid = htblusers.userid WHERE htblticketuserrelation.ticketid = @ticketid", GARTATRO.DB.NewDBParameter("@ticketid", Request["id"]));
            {
            	
            	// imageContent accumulates the rewritten description. n marks the start of the
            	// text not yet copied, and uid holds the file uid found for the current image.
            	string imageContent = "";
            	string ticketDescription = ticket.Rows[0]["description"].ToString();
            	string uid = "";
            	int n = 0;
            	while(true)
            	{
            		int i = 0;
            		int length = (ticketDescription.Length - n);
            		// The search runs only on the text from n onward, so i is relative to n and -1
            		// means no further "src=\"cid:" occurs.
            		i = ticketDescription.Substring(n, length).IndexOf("src=\"cid:");
            		if(i <= -1)
            		{
            			break;
            		}
            		else
            		{
            			// Converts i to an absolute index in ticketDescription.
            			i = (i + n);
            			// i + 9 is the first character after the 9-character marker src="cid:, and
            			// j is the index of the next double quote. The content id is therefore the
            			// j - i - 9 characters between them. Example: for <img src="cid:abc"> with
            			// n = 0, i = 5, the id starts at 14, j = 17, and the id is "abc", 3
            			// characters long.
            			int j = (ticketDescription.Substring((i + 9)).IndexOf('\"') + (i + 9));
            			try
            			{
            				// Looks up the stored file uid for an attachment with this content id
            				// on the same description note. Any exception, such as no matching
            				// row, is caught so the rewrite carries on.
            				uid = GARTATRO.DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", GARTATRO.DB.NewDBParameter("@p1", ticketDescription.Substring((i + 9), (j - i - 9))), GARTATRO.DB.NewDBParameter("@p2", ticket.Rows[0]["noteid"])).Rows[0][0].ToString();
            			}
            			catch (System.Exception)
            			{
            				// image not found
            			}
            			
            			// Copies the text from n up to and including src=" (i + 5 - n characters).
            			// It then appends the download URL with the file uid and note id, followed
            			// by a closing quote, so the original cid:... value is replaced. In the
            			// example above this copies <img src=" and then the URL.
            			imageContent = (imageContent 
            						+ (ticketDescription.Substring(n, (i + 5 - n)) + ("HelpdeskActions.aspx?action=getattachement&fileuid=" + (uid + ("&nid=" + (ticket.Rows[0]["noteid"] + "\""))))));
            			
            			// Moves past the original closing quote at j, so the next search starts
            			// after this image and the old quote is not copied twice.
            			n = (j + 1);
            		}
            	}
            	// Appends whatever follows the last match. When the description has no cid:
            	// images, the loop breaks at once and this copies the whole description unchanged.
            	imageContent = (imageContent + ticketDescription.Substring(n, (ticketDescription.Length - n)));
            	// Writes the rewritten HTML back into the row, so the textarea below shows the
            	// download URLs.
            	ticket.Rows[0]["description"] = imageContent;
            }
            // Collects attachments from every note of the ticket, excluding files listed in
            // htblfooterattachements. Grouping by fileid shows each file once, using its highest
            // attachment id and MAX filename, ordered by that id.
            System.Data.DataTable attachements = GARTATRO.DB.ExecuteDataset("SELECT MAX(htblattachements.attachmentid) AS attachmentid, MAX(htblattachements.filename) AS filename FROM htblnotes INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid WHERE (htblnotes.ticketid = @tid) AND htblfiles.fileid NOT IN (SELECT fileid FROM htblfooterattachements) GROUP BY htblattachements.fileid ORDER BY attachmentid ASC", GARTATRO.DB.NewDBParameter("@tid", Request["id"]));
            __w.Write("\r\n<table cellpadding=\"1\">\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
            __w.Write(GARTATRO.Tr.Do("Subject"));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <input type=\"text\" style=\"width: 350px; padding: 3px 10px;\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(ticket.Rows[0]["subject"]));
            __w.Write("\"\r\n                id=\"subject\" name=\"subject\" class=\"type stylish\" />\r\n        </td>\r\n    </tr>\r\n    <tr id=\"duplicatedescriptiontr\">\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
            __w.Write(GARTATRO.Tr.Do("Description"));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <textarea id=\"duplicatedescription\" name=\"duplicatedescription\">");
            // The description is HTML-encoded, so its markup appears as editable text inside the
            // textarea rather than being parsed into the page.
            __w.Write(System.Web.HttpUtility.HtmlEncode(ticket.Rows[0]["description"]));
            __w.Write("</textarea>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label style=\"margin-top: 5px;\">\r\n                ");
            __w.Write(GARTATRO.Tr.Do("User for ticket copy"));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <div id=\"clientforcopy\" style=\"float: left; margin-top: 5px; margin-bottom: 15px;\">\r\n                ");
            // Shows the requester's name and domain as text. The id actually posted is the
            // fromuserid in the hidden clientforcopydata input written at the end.
            __w.Write(System.Web.HttpUtility.HtmlEncode(ticket.Rows[0]["name"]));
            __w.Write("<span style=\"font-size: 11px; margin-left: 3px;\">(");
            __w.Write(System.Web.HttpUtility.HtmlEncode(ticket.Rows[0]["userdomain"]));
            __w.Write(")</span></div>\r\n            <a href=\"#\" id=\"changeclientforcopy\" class=\"btn\" style=\"float: left; margin-left: 5px\">\r\n                <img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/edit.png\" align=\"absbottom\" />&nbsp;");
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Change user")));
            __w.Write("</a>\r\n        </td>\r\n    </tr>\r\n    ");
            // The CC block, including its "Unselect all" link, is written only when the ticket has
            // at least one related user.
            if ((ccUsers.Rows.Count > 0))
            {
                __w.Write("\r\n        <tr>\r\n            <td valign=\"top\"><label>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("CC users")));
                __w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <a style=\"margin-left: 5px;\" href=\"#\" id=\"unselectdupccusers\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Unselect all")));
                __w.Write("</a>\r\n                <br />\r\n                <ul style=\"list-style: none; margin: 0px; padding: 0px;\" id=\"dupccuserslist\">\r\n                    ");
                foreach (System.Data.DataRow ccuser in ccUsers.Rows)
                {
                    // Each CC user gets a checkbox with the id dupccuser plus the userid, checked
                    // by default, with the userid repeated in data-uid. The hidden dupccusers
                    // input stays empty on render.
                    __w.Write("\r\n                    <li style=\"float: left; margin-right: 10px;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input id=\"dupccuser");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ccuser["userid"]));
                    __w.Write("\" type=\"checkbox\" checked=\"checked\" data-uid=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ccuser["userid"]));
                    __w.Write("\"/></td>\r\n                                <td><label for=\"dupccuser");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ccuser["userid"]));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ccuser["name"]));
                    __w.Write("</label></td>\r\n                            </tr> \r\n                        </table>\r\n                    </li>\r\n                    ");
                }
                __w.Write("\r\n                </ul>\r\n            </td>\r\n        </tr>\r\n    ");
            }
            __w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"agentforcopy\">\r\n                ");
            __w.Write(GARTATRO.Tr.Do("Agent for ticket copy"));
            // Value 0 stands for no agent and is the option the browser shows when no agent id
            // matches.
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"agentforcopy\" name=\"agentforcopy\" class=\"selectp\">\r\n                <option value=\"0\">");
            __w.Write(GARTATRO.Tr.Do("None selected"));
            __w.Write("...</option>\r\n                ");
            foreach (System.Data.DataRow agent in agents.Rows)
            {
                __w.Write("\r\n                <option value=\"");
                __w.Write(agent["agentid"]);
                __w.Write("\" ");
                // Compared as strings because agentid may be either the database value or the
                // AgentID set above for unassigned tickets.
                if ((ticket.Rows[0]["agentid"].ToString() == agent["agentid"].ToString()))
                {
                    __w.Write("selected=\"selected\"\r\n                    ");
                    
                }
                __w.Write(">\r\n                    ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(agent["name"]));
                __w.Write("</option>\r\n                ");
            }
            __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"type\">\r\n                ");
            __w.Write(GARTATRO.Tr.Do("Type"));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"type\" name=\"type\" class=\"selectp\">\r\n                ");
            // Each ticket type option carries, in data-content, HTML for its icon and translated
            // name in the current user's language, next to the plain encoded name used as the
            // option text.
            foreach (GARTATRO.Models.TicketType ticketType in GARTATRO.Controllers.TicketTypeController.GetClonedCachedTicketTypes().Values)
            {
                __w.Write("\r\n                <option data-content=\"<img align='absbottom' src='");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                __w.Write(ticketType.Icon);
                __w.Write("'>  ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(ticketType.GetNameTranslation(GARTATRO.User.Current().Lang)));
                __w.Write("\"\r\n                    value=\"");
                __w.Write(ticketType.TicketTypeID);
                __w.Write("\" ");
                // The ticket's tickettypeid is unboxed to int and compared with each cached type,
                // so the ticket's own type is preselected.
                if ((ticketType.TicketTypeID == ((int)(ticket.Rows[0]["tickettypeid"]))))
                {
                    __w.Write("selected=\"selected\" ");
                    
                }
                __w.Write(">\r\n                    ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(ticketType.GetNameTranslation(GARTATRO.User.Current().Lang)));
                __w.Write("</option>\r\n                ");
            }
            __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"state\">\r\n                ");
            __w.Write(GARTATRO.Tr.Do("State"));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"state\" name=\"state\" class=\"selectp\">\r\n                ");
            foreach (GARTATRO.Models.State s in GARTATRO.Controllers.StateController.GetClonedCachedStates().Values)
            {
                __w.Write("\r\n                <option data-content=\"<div style=\'color: ");
                // The state colour and translated name are HTML-encoded twice inside data-content.
                // The visible option text further down is encoded once.
                __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(s.Color)));
                __w.Write(";\'>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(s.GetNameTranslation(GARTATRO.User.Current().Lang))));
                __w.Write("</div>\"\r\n                    value=\"");
                __w.Write(s.StateID);
                __w.Write("\" ");
                // Preselects the state matching the ticket's ticketstateid.
                if ((s.StateID == ((int)(ticket.Rows[0]["ticketstateid"]))))
                {
                    __w.Write("selected=\"selected\"\r\n                    ");
                    
                }
                __w.Write(">\r\n                    ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(s.GetNameTranslation(GARTATRO.User.Current().Lang)));
                __w.Write("</option>\r\n                ");
            }
            __w.Write("\r\n\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"priority\">\r\n                ");
            __w.Write(GARTATRO.Tr.Do("Priority"));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"priority\" name=\"priority\" class=\"selectp\">\r\n                ");
            foreach (GARTATRO.Models.Priority p in GARTATRO.Controllers.PriorityController.GetClonedCachedPriorities().Values)
            {
                __w.Write("\r\n                <option value=\"");
                __w.Write(p.PriorityID);
                __w.Write("\" data-content=\"<div style=\'color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(p.Color));
                __w.Write(";\'>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(p.GetNameTranslation(GARTATRO.User.Current().Lang)));
                __w.Write("</div>\"\r\n                    ");
                // Preselects the priority matching the ticket's priority column, unboxed to int.
                if ((p.PriorityID == ((int)(ticket.Rows[0]["priority"]))))
                {
                    __w.Write("selected=\"selected\"");
                    
                }
                __w.Write(">\r\n                    ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(p.GetNameTranslation(GARTATRO.User.Current().Lang)));
                __w.Write("</option>\r\n                ");
            }
            __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"team\">\r\n                ");
            __w.Write(GARTATRO.Tr.Do("Team"));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"team\" name=\"team\" class=\"selectp\">\r\n                ");
            foreach (GARTATRO.Models.Team t in GARTATRO.Controllers.TeamController.GetClonedCachedTeams().Values)
            {
                __w.Write("\r\n                <option value=\"");
                __w.Write(t.TeamID);
                __w.Write("\" data-content=\"<div style=\'color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(t.Color));
                __w.Write(";\'>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(t.GetNameTranslation(GARTATRO.User.Current().Lang)));
                __w.Write("</div>\"\r\n                    ");
                // Checking for DBNull first avoids an invalid cast when the ticket has no team. In
                // that case no option is marked selected and the browser shows the first team.
                if ((!(ticket.Rows[0]["teamid"] is System.DBNull) && t.TeamID == ((int)(ticket.Rows[0]["teamid"]))))
                {
                    __w.Write("selected=\"selected\"\r\n                    ");
                    
                }
                __w.Write(">\r\n                    ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(t.GetNameTranslation(GARTATRO.User.Current().Lang)));
                __w.Write("</option>\r\n                ");
            }
            __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    ");
            // The follow-up row is written only for users holding the FollowupTickets permission.
            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.FollowupTickets))
            {
                __w.Write("\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"followup\">");
                __w.Write(GARTATRO.Tr.Do("Follow up"));
                // Option values are -3 for None, 0 for Today, 7, 15 and 30 for those day counts,
                // -1 for No date and -2 for Custom. The custom-days box defaults to 5, and the
                // date picker div starts hidden.
                __w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <select id=\"followuptype\" name=\"followuptype\" class=\"selectp\" style=\"float: left;\">\r\n                    <option value=\"-3\">");
                __w.Write(GARTATRO.Tr.Do("None"));
                __w.Write("</option>\r\n                    <option value=\"0\" data-content=\"<img align=\'absbottom\' src=\'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/flag_red.png\'> ");
                __w.Write(GARTATRO.Tr.Do("Today"));
                __w.Write("\">");
                __w.Write(GARTATRO.Tr.Do("Today"));
                __w.Write("</option>\r\n                    <option value=\"7\" data-content=\"<img align=\'absbottom\' src=\'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/flag_orange.png\'> 7 ");
                __w.Write(GARTATRO.Tr.Do("days"));
                __w.Write("\">7 ");
                __w.Write(GARTATRO.Tr.Do("days"));
                __w.Write("</option>\r\n                    <option value=\"15\" data-content=\"<img align=\'absbottom\' src=\'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/flag_yellow.png\'> 15 ");
                __w.Write(GARTATRO.Tr.Do("days"));
                __w.Write("\">15 ");
                __w.Write(GARTATRO.Tr.Do("days"));
                __w.Write("</option>\r\n                    <option value=\"30\" data-content=\"<img align=\'absbottom\' src=\'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/flag_yellow.png\'> 30 ");
                __w.Write(GARTATRO.Tr.Do("days"));
                __w.Write("\">30 ");
                __w.Write(GARTATRO.Tr.Do("days"));
                __w.Write("</option>\r\n                    <option value=\"-1\" data-content=\"<img align=\'absbottom\' src=\'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/flag_blue.png\'> ");
                __w.Write(GARTATRO.Tr.Do("No date"));
                __w.Write("\">");
                __w.Write(GARTATRO.Tr.Do("No date"));
                __w.Write("</option>\r\n                    <option value=\"-2\" data-content=\"<img align=\'absbottom\' src=\'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/flag_purple.png\'> ");
                __w.Write(GARTATRO.Tr.Do("Custom..."));
                __w.Write("\">");
                __w.Write(GARTATRO.Tr.Do("Custom..."));
                __w.Write("</option>\r\n                </select>\r\n                <div id=\"addfolder_controls\" style=\"float: left;\">\r\n                    <span style=\"float: left; padding-top: 3px; margin: 0px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Follow up within"));
                __w.Write(":</span>\r\n                    <input style=\"float: left; width: 30px;\" type=\"text\" value=\"5\"\r\n                        id=\"customnroffollowupdays\" name=\"customnroffollowupdays\" class=\"type stylish\" /><span\r\n                            style=\"float: left; padding-top: 3px; margin-left: 3px;\">");
                __w.Write(GARTATRO.Tr.Do("days"));
                __w.Write("</span></div>\r\n                <div id=\"addfolder_controls_date\" style=\"display: none; float: left; margin-left:6px;\"\r\n                    class=\"btn\">\r\n                    <img align=\"absbottom\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/calendar1.png\" alt=\"\" />\r\n                    <input type=\"hidden\" id=\"clearVal\" value=\"true\">\r\n                    <input type=\"text\" id=\"customfollowupdatedup\" name=\"customfollowupdatedup\"\r\n                        onchange=\"clearVal()\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n    ");
            }
            __w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"team\">\r\n                ");
            __w.Write(GARTATRO.Tr.Do("Included attachments"));
            // The attachment list always has an "Unselect all" link, even when the attachements
            // query returned no rows and the list is empty.
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <a style=\"margin-left: 5px;\" href=\"#\" id=\"unselectdupattach\">");
            __w.Write(GARTATRO.Tr.Do("Unselect all"));
            __w.Write("</a>\r\n            <br />\r\n            <ul id=\"dupattachtbl\" style=\"list-style: none; margin: 0px; padding: 0px;\">\r\n                ");
            foreach (System.Data.DataRow attachment in attachements.Rows)
            {
                // Each attachment checkbox is checked by default and carries its attachmentid in
                // data-id and in its id, dupattachid plus the id, which its label targets.
                __w.Write("\r\n                    <li style=\"float: left; margin-right: 10px;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" data-id=\"");
                __w.Write(attachment["attachmentid"]);
                __w.Write("\" id=\"dupattachid");
                __w.Write(attachment["attachmentid"]);
                __w.Write("\" checked=\"checked\" />\r\n                                </td>\r\n                                <td>\r\n                                    <label for=\"dupattachid");
                __w.Write(attachment["attachmentid"]);
                __w.Write("\">\r\n                                        <img align=\"absbottom\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/");
                // The icon file name is chosen by GetIcon from the attachment's file name and
                // HTML-encoded before it goes into the src path.
                __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetIcon(attachment["filename"].ToString())));
                __w.Write("\" alt=\"\" width=\"16\" height=\"16\" />&nbsp;");
                __w.Write(System.Web.HttpUtility.HtmlEncode(attachment["filename"]));
                __w.Write("\r\n                                    </label>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </li>\r\n                ");
            }
            // clientforcopydata is prefilled with the requester's fromuserid. dupattach and
            // dupccusers are written empty; the render adds nothing to them.
            __w.Write("\r\n            </ul>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<input type=\"hidden\" id=\"clientforcopydata\" name=\"clientforcopydata\" value=\"");
            __w.Write(ticket.Rows[0]["fromuserid"]);
            __w.Write("\" />\r\n<input type=\"hidden\" id=\"dupattach\" name=\"dupattach\" />\r\n<input type=\"hidden\" id=\"dupccusers\" name=\"dupccusers\" />\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdfromoutsidefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.addfromoutsidefrm = @__ctrl;
            
            @__ctrl.ID = "addfromoutsidefrm";
            
            @__ctrl.Method = "post";
            
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            
            @__ctrl.Enctype = "multipart/form-data";
            
            @__ctrl.Attributes["style"] = "max-width: 500px;";
            
            // SetRenderMethodDelegate hands rendering of the form's children to the delegate,
            // which writes its markup directly to the writer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddfromoutsidefrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the outside-users popup: current users as a plain list, then unrecognized note
        /// authors as checked checkboxes, plus an empty hidden cctoadd input.
        /// </summary>
        private void __Renderaddfromoutsidefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            
            // Distinct authors of notes on the ticket who are either the ticket's requester or a
            // related user from htblticketuserrelation. Despite the variable name, these are the
            // users listed under "Current users".
            System.Data.DataTable unrecognizedcc = GARTATRO.DB.ExecuteDataset("SELECT DISTINCT htblnotes.userid, htblusers.name, htblusers.email FROM htblnotes INNER JOIN \r\n                                                        htblusers ON htblusers.userid = htblnotes.userid INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid \r\n                                                        WHERE htblnotes.ticketid = @p1 AND (htblticket.fromuserid = htblnotes.userid OR htblusers.userid IN (SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1))",
                                                                                                 GARTATRO.DB.NewDBParameter("@p1", Request["id"]));
            // Distinct note authors who are not the requester, not in htblticketuserrelation for
            // this ticket and not in htblagents. The @p1 parameter is used in both the WHERE
            // clause and the subquery.
            System.Data.DataTable unrecogniseduseraction = GARTATRO.DB.ExecuteDataset("SELECT DISTINCT htblnotes.userid, htblusers.name, htblusers.email\r\n                                                        FROM htblnotes INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid INNER JOIN \r\n                                                        htblusers ON htblusers.userid = htblnotes.userid \r\n                                                        WHERE htblticket.ticketid = @p1 AND htblticket.fromuserid <> htblnotes.userid AND htblnotes.userid NOT IN \r\n                                                        (SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1)\r\n                                                        AND htblnotes.userid NOT IN (SELECT userid FROM htblagents)",
                                                                                                        GARTATRO.DB.NewDBParameter("@p1", Request["id"]));
            __w.Write("\r\n<p>\r\n    <b>\r\n        ");
            __w.Write(GARTATRO.Tr.Do("Current users"));
            __w.Write(":</b></p>\r\n<ul style=\"margin: 0px;\">\r\n    ");
            foreach (System.Data.DataRow u in unrecognizedcc.Rows)
            {
                // Each current user becomes a popup list item whose rel value is hdu|| followed by
                // the userid, with name and email HTML-encoded.
                __w.Write("\r\n        <li style=\"padding-top: 3px;\" class=\"popup\" rel=\"hdu||");
                __w.Write(u["userid"]);
                __w.Write("\">\r\n            <span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(u["name"]));
                __w.Write("</span>\r\n            <br />\r\n            <span style=\"color: #888;\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(u["email"]));
                __w.Write("</span>\r\n        </li>\r\n    ");
            }
            __w.Write("\r\n</ul>\r\n<br />\r\n<p>\r\n    <b>\r\n        ");
            // Picks the plural heading only when more than one unrecognized user exists. With
            // exactly one, or with none, the singular wording is shown; with none, the table below
            // stays empty.
            __w.Write((unrecogniseduseraction.Rows.Count > 1) ? GARTATRO.Tr.Do("Add these unrecognized users to the ticket") : GARTATRO.Tr.Do("Add this unrecognized user to the ticket"));
            __w.Write("?</b></p>\r\n<table style=\"margin-left: 20px; width: 480px;\">\r\n    <tbody>\r\n        ");
            foreach (System.Data.DataRow ur in unrecogniseduseraction.Rows)
            {
                __w.Write("\r\n        <tr class=\"popup\" rel=\"hdu||");
                __w.Write(ur["userid"]);
                // Each unrecognized user gets a checkbox with the id outsideuser plus the userid,
                // checked by default, with the userid also in data-uid and in the row's rel value.
                __w.Write("\">\r\n            <td valign=\"top\">\r\n                <input checked=\"checked\" type=\"checkbox\" id=\"outsideuser");
                __w.Write(ur["userid"]);
                __w.Write("\" data-uid=\"");
                __w.Write(ur["userid"]);
                __w.Write("\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <label for=\"outsideuser");
                __w.Write(ur["userid"]);
                __w.Write("\">\r\n                    <span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(ur["name"]));
                __w.Write("</span>\r\n                    <br />\r\n                    <span style=\"color: #888;\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(ur["email"]));
                __w.Write("</span>\r\n                </label>\r\n            </td>\r\n        </tr>\r\n        ");
            }
            // Closes the table and writes the hidden cctoadd input, empty on render.
            __w.Write("\r\n    </tbody>\r\n</table>\r\n<input type=\"hidden\" id=\"cctoadd\" name=\"cctoadd\" />\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdassetnewticketfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.addassetnewticketfrm = @__ctrl;
            
            @__ctrl.ID = "addassetnewticketfrm";
            
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            
            // The style sets a 350px minimum height, a *height rule for the same 350px and a fixed
            // 440px width.
            @__ctrl.Attributes["style"] = "min-height: 350px; *height: 350px; width: 440px;";
            
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddassetnewticketfrm));
            return @__ctrl;
        }
        #endregion
    }
}
