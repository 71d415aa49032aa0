/*
 * Renders a ticket's notes as hand-written HTML blocks, bypassing normal control rendering. Render
 * walks the rows of the notes table and decides per row, from ticketdata's first row and the
 * current user's agent status, roles and team membership, whether an internal note may be shown.
 * RenderInternalNote and RenderPublicNote build the same table skeleton and share the Write*
 * helpers for avatar, icons, author name, links, date and body. The subtype value limits which
 * edit and time links appear. Every helper reads the current user again instead of receiving it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using GARTATRO;
using GARTATRO.Enums;


public partial class helpdesk_TicketNotes : System.Web.UI.Page
{
    /// <summary>
    /// Output is UTF-8 and the page keeps no view state and skips event validation, because Render
    /// writes all markup itself and posts nothing back through controls.
    /// </summary>
    protected override void OnPreInit(EventArgs e)
    {
        base.OnPreInit(e);
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
    }

    /// <summary>
    /// Takes over rendering of the whole page, so only the note blocks written here reach the
    /// response.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        // isAgent is read once and passed to both note renderers, while the visibility checks
        // below query the current user again.
        bool isAgent = GARTATRO.User.Current().IsAgent();
        foreach (DataRow dr in notes.Rows)
        {
            // Visibility of internal notes is recomputed for every row but depends only on
            // ticketdata's first row and the current user, so every note gets the same result.
            bool showagentnotes = false;
            // If showagentnotes does not parse as a boolean, TryParse leaves the flag false.
            bool.TryParse(ticketdata.Rows[0]["showagentnotes"].ToString(), out showagentnotes);
            // The agent whose AgentID equals the ticket's agentid always sees internal notes.
            if (GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().AgentID.ToString() == ticketdata.Rows[0]["agentid"].ToString())
            { 
                showagentnotes = true;
            }

            if (!showagentnotes && GARTATRO.User.Current().IsAgent())
            {
                // Other agents see internal notes if they hold the ReadWriteAllHelpdeskagents role
                // or have at least one htblagentteam row for the ticket's teamid; the query result
                // is used only as a row count.
                if (GARTATRO.User.Current().IsInRole(Permission.ReadWriteAllHelpdeskagents) || DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE agentid = @p1 AND teamid = @p2", DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID), DB.NewDBParameter("@p2", ticketdata.Rows[0]["teamid"])).Rows.Count > 0)
                {
                    showagentnotes = true;
                }
            }

            // notetype 2 is rendered as an internal or system note and notetype 1 as a public
            // note; rows with any other notetype produce no output.
            if ((int)dr["notetype"] == 2)
            {
                // An internal note is also shown to whoever wrote it, by comparing the row's
                // userid with the current UserID as strings, even when showagentnotes is false.
                if (showagentnotes || dr["userid"].ToString() == GARTATRO.User.Current().UserID.ToString())
                {
                    RenderInternalNote(writer, dr, isAgent);
                }
            }
            else if ((int)dr["notetype"] == 1)
            {
                RenderPublicNote(writer, dr, isAgent);
            }
        }
    }

    private void RenderInternalNote(HtmlTextWriter writer, DataRow dr, bool isAgent)
    {
        // A userid of "-1" selects the system styling for the arrows and cell class; any other
        // author gets the internal styling.
        bool isSystem = dr["userid"].ToString() == "-1";

        // The wrapper div carries the noteid both in its id ("notenr" plus the id) and in
        // data-nid, so each block can be located by either.
        writer.WriteLine();
        writer.Write("<div id=\"notenr");
        writer.Write(dr["noteid"]);
        writer.Write("\" class='noteblock' data-nid=\"");
        writer.Write(dr["noteid"]);
        writer.WriteLine("\">");
        writer.WriteLine("<table>");
        writer.WriteLine("<tbody>");
        writer.WriteLine("<tr>");
        writer.WriteLine("<td width=\"45\" valign=\"top\" style=\"position: relative;\">");
        WriteAvatar(writer, dr);
        writer.Write("<div class=\"notearrow ");
        writer.Write(isSystem ? " notearrowsystem" : " notearrowinternal");
        writer.WriteLine("\"></div>");
        writer.Write("<div class=\"notearrow2 ");
        writer.Write(isSystem ? " notearrow2system" : " notearrow2internal");
        writer.WriteLine("\"></div>");
        WriteNoteIcons(writer, dr);
        writer.WriteLine("</td>");
        writer.Write("<td valign=\"top\" class=\"note");
        writer.Write(isSystem ? " systemnote" : " internalnote");
        writer.WriteLine("\">");
        writer.WriteLine("<div class=\"noteheader\">");
        writer.WriteLine("<span  style=\"float:left\" class=\"clientname\">");
        WriteClientName(writer, dr, "font-weight: bold;");
        writer.WriteLine("</span>");
        WriteTimeWorkedLink(writer, dr);

        // The edit-history icon needs the viewer to be an agent or the note's author, an edited
        // value that bool.Parse accepts (anything but "True" or "False" throws), and subtype below
        // 3.
        if (isAgent || dr["userid"].ToString() == GARTATRO.User.Current().UserID.ToString())
        {
            if (bool.Parse(dr["edited"].ToString()) && subtype < 3)
            {
                WriteEditHistoryLink(writer, dr, "float: right; margin-right: 5px; *margin-top: -20px;");
            }
        }
        // For internal notes the edit icon is offered while subtype is below 3, one step wider
        // than the below-2 limit used for public notes.
        if (CanEditNote(dr, isAgent) && subtype < 3)
        {
            WriteEditNoteLink(writer, dr);
        }
        WriteNoteDate(writer, dr, "float: right; margin-right: 5px; margin-left: 5px; *margin-top: -25px;");
        writer.WriteLine("</div>");

        WriteNoteBody(writer, dr);

        writer.WriteLine("</td>");
        writer.WriteLine("</tr>");
        writer.WriteLine("</tbody>");
        writer.WriteLine("</table>");
        writer.WriteLine("</div>");
    }

    private void RenderPublicNote(HtmlTextWriter writer, DataRow dr, bool isAgent)
    {
        // A dtype of "-2" switches arrows and cell class to the outside variant; every other dtype
        // renders as a plain public note.
        bool isOutside = dr["dtype"].ToString() == "-2";

        writer.WriteLine();
        writer.Write("<div id=\"notenr");
        writer.Write(dr["noteid"]);
        writer.Write("\" class='noteblock' data-nid=\"");
        writer.Write(dr["noteid"]);
        writer.WriteLine("\">");
        writer.WriteLine("<table>");
        writer.WriteLine("<tbody>");
        writer.WriteLine("<tr>");
        writer.WriteLine("<td width=\"45\" valign=\"top\" style=\"position: relative;\">");
        WriteAvatar(writer, dr);
        writer.Write("<div class=\"notearrow");
        if (isOutside)
        {
            writer.Write(" notearrowoutside");
        }
        writer.WriteLine("\"></div>");
        writer.Write("<div class=\"notearrow2");
        if (isOutside)
        {
            writer.Write(" notearrow2outside");
        }
        writer.WriteLine("\"></div>");
        WriteNoteIcons(writer, dr);
        writer.WriteLine("</td>");
        writer.Write("<td valign=\"top\" class=\"");
        writer.Write(isOutside ? "outsidenote" : "publicnote");
        writer.WriteLine("\">");
        writer.WriteLine("<div class=\"noteheader\">");
        // Unlike the internal layout, the author name is not wrapped in a floated clientname span
        // here.
        WriteClientName(writer, dr, "font-weight: bold");
        WriteTimeWorkedLink(writer, dr);

        if (isAgent || dr["userid"].ToString() == GARTATRO.User.Current().UserID.ToString())
        {
            // Public notes show the edit-history icon only while subtype is below 2, under the
            // same agent-or-author and edited conditions as internal notes.
            if (bool.Parse(dr["edited"].ToString()) && subtype < 2)
            {
                WriteEditHistoryLink(writer, dr, "float: right; margin-right: 5px; margin-top: 5px; margin-left: 5px; *margin-top: -20px;");
            }
        }
        if (CanEditNote(dr, isAgent))
        {
            if (subtype < 2)
            {
                WriteEditNoteLink(writer, dr);
            }
        }
        WriteNoteDate(writer, dr, "float: right; margin-right: 5px; *margin-top: -25px;");
        writer.WriteLine("</div>");

        WriteNoteBody(writer, dr);

        writer.WriteLine("</td>");
        writer.WriteLine("</tr>");
        writer.WriteLine("</tbody>");
        writer.WriteLine("</table>");
        writer.WriteLine("</div>");
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the result is true for an agent holding
    /// DeleteForeverAllHelpdesknotes on a note with empty agentid, an agent holding
    /// DeleteOwnHelpdesknotes on a note with an agentid, an agent whose AgentID matches the note's
    /// agentid, or any user whose UserID matches the note's userid.
    /// </summary>
    private bool CanEditNote(DataRow dr, bool isAgent)
    {
        return (isAgent && dr["agentid"].ToString() == "" && GARTATRO.User.Current().IsInRole(Permission.DeleteForeverAllHelpdesknotes)) ||
               (isAgent && dr["agentid"].ToString() != "" && GARTATRO.User.Current().IsInRole(Permission.DeleteOwnHelpdesknotes)) ||
               (isAgent && dr["agentid"].ToString() == GARTATRO.User.Current().AgentID.ToString() || dr["userid"].ToString() == GARTATRO.User.Current().UserID.ToString());
    }

    /// <summary>
    /// Builds a 32-pixel thumbnail.aspx URL keyed by username and domain when both are non-empty,
    /// otherwise by name plus uid; "#" and ":" are stripped from the user value before encoding.
    /// </summary>
    private void WriteAvatar(HtmlTextWriter writer, DataRow dr)
    {
        writer.Write("<img src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("thumbnail.aspx?user=");
        if (dr["username"].ToString() != "" && dr["userdomain"].ToString() != "")
        {
            writer.Write(HttpUtility.HtmlEncode(dr["username"].ToString().Replace("#", "").Replace(":", "")));
            writer.Write("&domain=");
            writer.Write(HttpUtility.HtmlEncode(dr["userdomain"]));
            writer.Write("&size=32");
        }
        else
        {
            writer.Write(HttpUtility.HtmlEncode(dr["name"].ToString().Replace("#", "").Replace(":", "")));
            writer.Write("&size=32&uid=");
            writer.Write(HttpUtility.HtmlEncode(dr["userid"]));
        }
        writer.Write("&name=");
        writer.Write(HttpUtility.HtmlEncode(dr["name"]));
        // Whatever GetUserImageVersion returns is appended unencoded straight after the name
        // parameter, still inside the src attribute.
        writer.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(dr["userid"].ToString(), dr["userdomain"].ToString(), dr["username"].ToString()));
        writer.WriteLine("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>");
    }

    /// <summary>
    /// The paperclip appears only when the row's files table has at least one row, while the
    /// personal-ticket icon is always written hidden with display: none.
    /// </summary>
    private void WriteNoteIcons(HtmlTextWriter writer, DataRow dr)
    {
        if (((DataTable)dr["files"]).Rows.Count > 0)
        {
            writer.Write("<img class=\"paperclip\" alt=\"\" src=\"");
            writer.Write(General.PathPrefix());
            writer.WriteLine("images/paper_clip_attachment.png\" width=\"25\" height=\"25\"/>");
        }
        writer.Write("<img class=\"ticketispersonal\" alt=\"\" src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("images/imessage-32.png\" width=\"32\" height=\"32\" style=\"display: none;\" title=\"");
        writer.Write(Tr.Do("Ticket is personal"));
        writer.WriteLine("\"/>");
    }

    /// <summary>
    /// Readers with ReadWriteAllHelpdeskclients get a link, to user.aspx with a rel of
    /// "u||domain||username" when both username and domain are set, else to hduser.aspx with
    /// "hdu||userid"; everyone else gets a non-link span carrying the "hdu||" rel.
    /// </summary>
    private void WriteClientName(HtmlTextWriter writer, DataRow dr, string boldStyle)
    {
        if (GARTATRO.User.Current().IsInRole(Permission.ReadWriteAllHelpdeskclients))
        {
            if (dr["username"].ToString() != "" && dr["userdomain"].ToString() != "")
            {
                writer.Write("<a style=\"");
                // boldStyle is applied only in this username-and-domain branch; the other two
                // branches hard-code their bold style.
                writer.Write(boldStyle);
                writer.Write("\" href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("user.aspx?username=");
                writer.Write(HttpUtility.HtmlEncode(dr["username"].ToString()));
                writer.Write("&userdomain=");
                writer.Write(HttpUtility.HtmlEncode(dr["userdomain"].ToString()));
                writer.Write("\" class=\"popup\" rel=\"u||");
                writer.Write(HttpUtility.HtmlEncode(dr["userdomain"].ToString()));
                writer.Write("||");
                writer.Write(HttpUtility.HtmlEncode(dr["username"].ToString()));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(dr["name"]));
                writer.WriteLine("</a>");
            }
            else
            {
                writer.Write("<a href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("hduser.aspx?uid=");
                writer.Write(HttpUtility.HtmlEncode(dr["userid"]));
                writer.Write("\" class=\"popup clientname\" href=\"#\" rel=\"hdu||");
                writer.Write(HttpUtility.HtmlEncode(dr["userid"]));
                writer.Write("\" style=\"font-weight: bold;\">");
                writer.Write(HttpUtility.HtmlEncode(dr["name"]));
                writer.WriteLine("</a>");
            }
        }
        else
        {
            writer.Write("<span class=\"popup\" href=\"#\" rel=\"hdu||");
            writer.Write(HttpUtility.HtmlEncode(dr["userid"]));
            writer.Write("\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">");
            writer.Write(HttpUtility.HtmlEncode(dr["name"]));
            writer.WriteLine("</span>");
        }
    }

    private void WriteTimeWorkedLink(HtmlTextWriter writer, DataRow dr)
    {
        // Only agents see the time-worked hammer, and only while subtype is below 3.
        if (GARTATRO.User.Current().IsAgent() && subtype < 3)
        {
            writer.Write("<a href=\"#\" class=\"settimeworked\" data-nid=\"");
            writer.Write(dr["noteid"]);
            writer.Write("\" style=\"");
            // The link is still written but hidden when the ticket's timeworked flag is false; the
            // cast throws if that column holds DBNull.
            if (!(bool)ticketdata.Rows[0]["timeworked"])
            {
                writer.Write("display: none;");
            }
            writer.Write("\" title=\"");
            writer.Write(Tr.Do("Set time worked on"));
            writer.Write("\"><img alt=\"\" src=\"");
            writer.Write(General.PathPrefix());
            writer.WriteLine("images/hammer.png\"/></a>");
        }
    }

    /// <summary>
    /// spanStyle comes from the caller, so internal and public notes can position the icon
    /// differently.
    /// </summary>
    private void WriteEditHistoryLink(HtmlTextWriter writer, DataRow dr, string spanStyle)
    {
        writer.Write("<span  style=\"");
        writer.Write(spanStyle);
        writer.Write("\"><a href=\"#\" class=\"editnotehistory\" data-id=\"");
        writer.Write(dr["noteid"]);
        writer.Write("\"><img alt=\"\" src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("images/user_edit_info.gif\" width=\"16\" height=\"16\"/></a></span>");
    }

    private void WriteEditNoteLink(HtmlTextWriter writer, DataRow dr)
    {
        writer.Write("<span  style=\"float: right; margin-right: 5px; margin-top: 5px; margin-left: 5px; *margin-top: -20px;\"><a href=\"#\" class=\"editnote\" title=\"");
        writer.Write(Tr.Do("Edit note"));
        writer.Write("\" data-id=\"");
        writer.Write(dr["noteid"]);
        writer.Write("\"><img alt=\"\" src=\"");
        writer.Write(General.PathPrefix());
        writer.WriteLine("images/user_edit.gif\" width=\"16\" height=\"16\"/></a></span>");
    }

    /// <summary>
    /// The caller passes the float and margin style of the span so the date lines up with the icons
    /// of each layout.
    /// </summary>
    private void WriteNoteDate(HtmlTextWriter writer, DataRow dr, string spanStyle)
    {
        writer.Write("<span style=\"");
        writer.Write(spanStyle);
        writer.Write("\">");
        try
        {
            // The date uses the user's DateFormat plus " HH:mm"; if the cast or formatting throws,
            // the exception is swallowed and an empty span is written.
            writer.Write(HttpUtility.HtmlEncode(((DateTime)dr["date"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm")));
        }
        catch
        {
        }
        writer.WriteLine("</span>");
    }

    private void WriteNoteBody(HtmlTextWriter writer, DataRow dr)
    {
        // A note whose status is "2" gets a resend button, shown only to agents.
        if (GARTATRO.User.Current().IsAgent() && dr["status"].ToString() == "2")
        {
            writer.Write("<a style=\"float: right; margin-right: 15px;\" href=\"#\" class=\"tryresendingnote btn\" data-nid=\"");
            writer.Write(dr["noteid"]);
            writer.Write("\">");
            writer.Write(Tr.Do("Try resending note"));
            writer.WriteLine("</a>");
        }

        if (GARTATRO.User.Current().IsAgent())
        {
            writer.Write("<div class=\"notetimeworked\" data-nid=\"");
            writer.Write(dr["noteid"]);
            writer.Write("\" style=\"float: right; margin-right: 10px; margin-top: 10px; ");
            // The time-worked box is always emitted for agents but hidden when the ticket's
            // timeworked flag is off or the note has no timeworked value.
            if (!(bool)ticketdata.Rows[0]["timeworked"] || dr["timeworked"].ToString() == "")
            {
                writer.Write("display: none;");
            }
            writer.WriteLine("\">");
            if (dr["timeworked"].ToString() != "")
            {
                // timeworked is read as whole minutes and int.Parse throws on anything else. For
                // example, 1500 gives d = floor(1500/1440) = 1, h = floor(25) - 24 = 1 and m =
                // 1500 - 60 - 1440 = 0, so only "1 days 1 hours" is written because zero parts are
                // skipped.
                Double tw = int.Parse(dr["timeworked"].ToString());
                int d = (int)Math.Floor(tw / 24 / 60);
                int h = (int)(Math.Floor(tw / 60) - d * 24);
                int m = (int)(tw - h * 60 - d * 60 * 24);
                writer.Write("<b>&nbsp;");
                writer.Write(Tr.Do("Worked on"));
                writer.WriteLine(":&nbsp;</b>");
                writer.Write("<span>");
                if (d != 0)
                {
                    writer.Write(d);
                    writer.Write("&nbsp;");
                    writer.Write(Tr.Do("days"));
                    writer.Write("&nbsp;");
                }
                if (h != 0)
                {
                    writer.Write(h);
                    writer.Write("&nbsp;");
                    writer.Write(Tr.Do("hours"));
                    writer.Write("&nbsp;");
                }
                if (m != 0)
                {
                    writer.Write(m);
                    writer.Write("&nbsp;");
                    writer.Write(Tr.Do("minutes"));
                    writer.Write("&nbsp;");
                }
                writer.WriteLine("</span>");
                writer.Write("<span style=\"color: #888;\">(");
                writer.Write(HttpUtility.HtmlEncode(dr["timeworkedname"]));
                writer.Write("&nbsp;-&nbsp;");
                // timeworkeddate is cast to DateTime without a check, so a DBNull value throws
                // here.
                writer.Write(((DateTime)dr["timeworkeddate"]).ToString(GARTATRO.User.Current().DateFormatTime));
                writer.WriteLine(")</span>");
            }
            writer.WriteLine("</div>");
        }

        writer.Write("<div class=\"notetext\" data-noteid=\"");
        writer.Write(dr["noteid"]);
        writer.Write("\">");
        // calendar, note and appendage are written without HtmlEncode, so they reach the page as
        // markup in that order.
        writer.Write(dr["calendar"]);
        writer.Write(dr["note"].ToString());
        writer.Write(dr["appendage"].ToString());
        writer.WriteLine("</div>");

        DataTable files = (DataTable)dr["files"];
        // The splitter line appears only when there are attachments, but the notefiles container
        // is written even when empty.
        if (files.Rows.Count > 0)
        {
            writer.Write("<hr class=\"notedatasplitter\"/>");
        }
        writer.WriteLine("<div class=\"notefiles\">");
        foreach (DataRow f in files.Rows)
        {
            writer.WriteLine("<div class=\"attach\">");
            writer.Write("<a data-fid=\"");
            writer.Write(f["fileid"]);
            // Each attachment link points to HelpdeskActions.aspx with the file uid and the note
            // id, and data-fid carries the file id.
            writer.Write("\" href=\"HelpdeskActions.aspx?action=getattachement&fileuid=");
            writer.Write(HttpUtility.HtmlEncode(f["uid"]));
            writer.Write("&nid=");
            writer.Write(dr["noteid"]);
            writer.Write("\" ");
            // A file counts as an image, and gets rel="lightbox", only when GetIcon returns
            // exactly "picture.png" for its filename.
            if (General.GetIcon(f["filename"].ToString()) == "picture.png")
            {
                writer.Write("rel=\"lightbox\"");
            }
            writer.WriteLine(">");
            writer.Write("<img align=\"absbottom\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(General.GetIcon(f["filename"].ToString())));
            writer.WriteLine("\" alt=\"\" width=\"16\" height=\"16\" />");
            writer.Write(HttpUtility.HtmlEncode(f["filename"]));
            writer.WriteLine("</a>");
            // The delete icon carries both attachmentid and fileid and appears only for users
            // holding EditDeleteAttachmentsTickets.
            if (GARTATRO.User.Current().IsInRole(Permission.EditDeleteAttachmentsTickets))
            {
                writer.Write("<a class=\"delAttachment\" href=\"#\" data-id=\"");
                writer.Write(HttpUtility.HtmlEncode(f["attachmentid"]));
                writer.Write("\"  data-fileid=\"");
                writer.Write(HttpUtility.HtmlEncode(f["fileid"]));
                writer.WriteLine("\">");
                writer.Write("<img align=\"absbottom\" src=\"");
                writer.Write(General.PathPrefix());
                writer.WriteLine("images/delete16.png\" alt=\"\" width=\"14\" height=\"14\" />");
                writer.WriteLine("</a>");
            }
            writer.WriteLine("</div>");
        }
        writer.WriteLine("</div>");
    }
}
