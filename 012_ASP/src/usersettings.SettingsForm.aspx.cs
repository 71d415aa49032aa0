/*
 * Builds the user settings page by hand from raw HTML strings, with no server controls. At
 * framework initialization it creates a single POST form and registers two render delegates. The
 * page delegate writes the surrounding markup and script, then renders the form, whose delegate
 * writes the settings fields. Both read the current web user, cached data and string resources,
 * and agents get extra sections that other users never see: email options, a shortcut toggle, a
 * default ticket sort and a signature button. Small helpers read boolean flags from the first row
 * of two data tables and produce the selected attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Models;

public partial class usersettings
{
    /// <summary>
    /// The option value is index + 1, so "yyyy-MM-dd" posts as 3. The current format is matched by
    /// exact string comparison, so a stored format outside this list leaves no option marked
    /// selected.
    /// </summary>
    private static readonly string[] DateFormats = { "dd/MM/yyyy", "MM/dd/yyyy", "yyyy-MM-dd" };

    /// <summary>
    /// Indexed by day number with Sunday at 0, the same numbering compared against Firstdayofweek.
    /// </summary>
    private static readonly string[] WeekDays = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };

    /// <summary>
    /// Sets the display order of the first-day list: Monday through Saturday, then Sunday last.
    /// Each entry is both the option value and the index into WeekDays, so 0 renders "Sunday" with
    /// value 0.
    /// </summary>
    private static readonly int[] WeekDayOrder = { 1, 2, 3, 4, 5, 6, 0 };

    /// <summary>
    /// Position i yields sort codes (i + 1) * 10 for ascending and that plus one for descending.
    /// Reordering or inserting entries therefore changes which code matches a stored TicketsSort.
    /// </summary>
    private static readonly string[] TicketSortFields =
    {
        "Ticket number", "Subject", "User name", "Last updated", "Type", "Agent name",
        "State", "Priority", "SLA time left", "Follow up", "Last user reply"
    };

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // The resource pointer is set before the tree is built and rendered, because the render
        // methods write page chunks read from it by offset and length.
        SetStringResourcePointer(ReadStringResource(), 0);
        BuildControlTree();
        // Request validation is switched on here for the request collections, and it applies when
        // they are next read.
        Request.ValidateInput();
    }

    private void BuildControlTree()
    {
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();

        HtmlForm form = new HtmlForm();
        frmusersettings = form;
        form.ID = "frmusersettings";
        form.Method = "POST";
        form.Enctype = "multipart/form-data";
        // The HtmlForm still writes its own tag and attributes, but everything inside it comes
        // from RenderSettingsForm.
        form.SetRenderMethodDelegate(RenderSettingsForm);

        ((IParserAccessor)this).AddParsedSubObject(form);
        // RenderPage replaces the page's default rendering, so the form appears only where
        // RenderPage explicitly renders it.
        SetRenderMethodDelegate(RenderPage);
    }

    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        WriteUTF8ResourceString(writer, 82690, 551, true);
        writer.Write(General.PathPrefix());
        WriteUTF8ResourceString(writer, 83241, 408, true);
        writer.Write(General.PathPrefix());
        WriteUTF8ResourceString(writer, 83649, 300, true);
        writer.Write(General.PathPrefix());
        // The closing quote of the URL and the opening quote of the next script argument are part
        // of this literal, so the text written next becomes that second argument.
        writer.Write("helpdesk/HelpdeskActions.aspx?action=changefooter', '");
        writer.Write(Tr.Do("Change personal signature", true));
        WriteUTF8ResourceString(writer, 83949, 403, true);
        writer.Write(General.PathPrefix());
        writer.Write("helpdesk/HelpdeskActions.aspx?action=userconfig', '");
        writer.Write(Tr.Do("Configured user info", true));
        WriteUTF8ResourceString(writer, 84352, 264, true);
        writer.Write(Tr.Do("Keyboard shortcuts", true));
        // From here on, the output forms a JavaScript string that is accumulated in the shortcuts
        // variable and later passed to CustomAlert.
        writer.Write(":</b></br><table class=\"configtable\" style=\"margin-left: 50px;\"><thead><tr><th>");
        writer.Write(Tr.Do("Key", true));
        writer.Write("</th><th>");
        writer.Write(Tr.Do("Purpose", true));
        writer.Write("</th></tr></thead><tbody>';\r\n");

        bool isAgent = GARTATRO.User.Current().IsAgent();
        // The loop runs under a lock on the object the cache returns for the shortcuts item, so
        // other code locking that same object waits until the enumeration ends.
        lock (CacheController.GetFromCache(CacheItem.HDShortcuts))
        {
            foreach (HDShortcut shortcut in HDShortcutController.GetClonedCachedShortcuts().Values)
            {
                // Shortcuts with IDs 3 and 10 are listed only for agents; every other shortcut is
                // listed for all users.
                if ((shortcut.ShortcutID != 3 && shortcut.ShortcutID != 10) || isAgent)
                {
                    writer.Write("        shortcuts += '<tr><td style=\"text-align: center;\">");
                    writer.Write(shortcut.Key);
                    writer.Write("</td><td>");
                    writer.Write(HttpUtility.HtmlEncode(shortcut.GetEffectTranslation(null)));
                    // IDs 9 and 10 get an asterisk that ties them to the footnote written after
                    // the table.
                    if (shortcut.ShortcutID == 9 || shortcut.ShortcutID == 10)
                    {
                        writer.Write(" *");
                    }
                    writer.Write("</td></tr>';\r\n");
                }
            }
        }

        // The Ctrl + Enter row is always appended after the cached shortcuts, also with an
        // asterisk. The rows are then closed into a table and handed to CustomAlert together with
        // the footnote.
        writer.Write("        shortcuts += '<tr><td style=\"text-align: center;\">Ctrl + Enter</td><td>");
        writer.Write(Tr.Do("Send note", true));
        writer.Write("*</td></tr>';\r\n        CustomAlert(shortcuts + '</tbody></table><br class=\"clear\"/><i style=\"font-size: 11px; margin-left: 50px;\">* ");
        writer.Write(Tr.Do("Only work on single ticket page", true));
        WriteUTF8ResourceString(writer, 84616, 404, true);
        writer.Write(General.PathPrefix());
        writer.Write("images/tarrow.png); width: 16px; height: 16px; display: block;\r\n     position: absolute; top:-16px; right: 16px;\"></span>\r\n");

        // Controls[0] is the form added in BuildControlTree, the page's only parsed child.
        // Rendering it here places the form tag and RenderSettingsForm's output at this point in
        // the page.
        container.Controls[0].RenderControl(writer);
        writer.Write("\r\n\r\n");

        // The logout link is written only for users with CustomAuth set.
        if (GARTATRO.User.Current().CustomAuth)
        {
            writer.Write("<a class=\"btn\" href=\"");
            writer.Write(General.PathPrefix());
            writer.Write("login.aspx?lo=1\" id=\"custlogout\" style=\"float: right;margin-top: 15px;\"><img alt=\"\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/exit.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;");
            writer.Write(Tr.Do("Log out"));
            writer.Write("</a>\r\n");
        }
    }

    private void RenderSettingsForm(HtmlTextWriter writer, Control container)
    {
        GARTATRO.WebUser current = GARTATRO.User.Current();
        bool isAgent = current.IsAgent();

        writer.Write("<table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"padding-bottom:5px;\"><tr><td valign=\"middle\"><img src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("Thumbnail.aspx?user=");
        // User name and domain are encoded before being placed in the image URL attribute, where
        // "&amp;" separates the parameters.
        writer.Write(HttpUtility.HtmlEncode(current.UserName));
        writer.Write("&amp;domain=");
        writer.Write(HttpUtility.HtmlEncode(current.UserDomain));
        writer.Write("&amp;size=36");
        writer.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(current.UserID.ToString(), current.UserName, current.UserDomain));
        writer.Write("\" width=\"36\" height=\"36\" class=\"rimage\" /></td><td width=\"100%\" valign=\"middle\" style=\"max-width: 130px;\"><strong>");
        // The display name is HTML-encoded because it goes straight into element content.
        writer.Write(HttpUtility.HtmlEncode(webusername));
        writer.Write("</strong></td></tr></table>");

        writer.Write("<table><tr><td><label>");
        writer.Write(Tr.Do("Date format"));
        writer.Write(":&nbsp; </label></td><td><select name=\"dateformat\" id=\"dateformat\" style=\"width: 125px;\">");
        for (int i = 0; i < DateFormats.Length; i++)
        {
            writer.Write("<option value=\"" + (i + 1) + "\" " + Selected(dateformat == DateFormats[i]) + ">");
            writer.Write(DateFormats[i]);
            writer.Write("</option>");
        }
        writer.Write("</select></td></tr>");

        writer.Write("<tr><td><label>");
        writer.Write(Tr.Do("First day of the week"));
        writer.Write(":&nbsp; </label></td><td><select name=\"firstdayoftheweek\" id=\"firstdayoftheweek\" style=\"width: 125px;\">");
        foreach (int day in WeekDayOrder)
        {
            writer.Write("<option value=\"" + day + "\" " + Selected(current.Firstdayofweek == day) + ">");
            writer.Write(Tr.Do(WeekDays[day]));
            writer.Write("</option>");
        }
        writer.Write("</select></td></tr>");

        writer.Write("<tr ");
        // With fewer than two Language names the row is hidden, but the select is still rendered
        // inside the form.
        if (Enum.GetNames(typeof(Language)).Length < 2)
        {
            writer.Write("style=\"display: none;\"");
        }
        writer.Write("><td><label>");
        writer.Write(Tr.Do("Language"));
        writer.Write(":&nbsp; </label></td><td><select name=\"language\" id=\"language\" style=\"width: 125px;\">");
        // The cast throws InvalidCastException if the cache holds another type for this item. Only
        // enabled languages are listed, so a user whose language is disabled gets no selected
        // option.
        Dictionary<int, LanguageModel> languages = (Dictionary<int, LanguageModel>)CacheController.GetFromCache(CacheItem.Languages);
        foreach (KeyValuePair<int, LanguageModel> lang in languages.Where(x => x.Value.Enabled))
        {
            writer.Write("<option value=\"");
            writer.Write(lang.Key);
            writer.Write("\" " + Selected(lang.Key == (int)language) + ">");
            // Falls back to EnglishName when the native name is null or empty.
            writer.Write(string.IsNullOrEmpty(lang.Value.Name) ? lang.Value.EnglishName : lang.Value.Name);
            writer.Write("</option>");
        }
        writer.Write("</select></td></tr>");

        writer.Write("<tr><td><label>");
        writer.Write(isAgent ? Tr.Do("Note/history sorting") : Tr.Do("Note sorting"));
        writer.Write(":&nbsp; </label></td><td><select name=\"sortascending\" id=\"sortascending\" style=\"width: 125px;\">");
        // Ascending posts as 1 and descending as 0, and exactly one of the two is marked selected.
        writer.Write("<option value=\"1\" " + Selected(current.SortAscending) + ">");
        writer.Write(Tr.Do("Ascending"));
        writer.Write("</option><option value=\"0\" " + Selected(!current.SortAscending) + ">");
        writer.Write(Tr.Do("Descending"));
        writer.Write("</option></select></td></tr></table>");

        if (isAgent)
        {
            writer.Write("<br/><label style=\"float: left; margin-bottom: 5px;\"><strong>");
            writer.Write(Tr.Do("Agent options"));
            writer.Write(":</strong></label><table style=\"float: left; width: 100%;\" id=\"agentoptionstbl\">");

            // Options given a template type get a third cell that can hold a warning icon; options
            // passed null get only the checkbox and label cells.
            RenderAgentOption(writer, "emailoncreation", "Don't email on ticket creation", 7,
                "WARNING: There are no templates for E-mails informing agents of ticket creation yet");
            RenderAgentOption(writer, "emailonassigned", "Don't email when ticket assigned", 3,
                "WARNING: There are no templates for E-mails informing agents of ticket assignments yet");
            RenderAgentOption(writer, "emailonmyupdate", "Don't email on my updates", null, null);
            RenderAgentOption(writer, "emailonagentupdate", "Don't email on another agent ticket update", null, null);
            RenderAgentOption(writer, "emailonclientupdate", "Don't email on user ticket update", null, null);
            RenderAgentOption(writer, "emailonstatechange", "Don't email on status change", 6,
                "WARNING: There are no templates for this option, so E-mails will never be sent on status changes");
            RenderAgentOption(writer, "emailonteamchange", "Don't email on ticket team change", null, null);

            // The per-agent shortcut checkbox appears only when shortcuts are enabled in the
            // helpdesk settings. The trailing span fills the third column to match the rows above.
            if (HelpdeskShortcutsEnabled())
            {
                writer.Write("<tr><td><input type=\"checkbox\" id=\"shortcuts\" name=\"shortcuts\" ");
                if (AgentOption("shortcuts"))
                {
                    writer.Write("checked=\"checked\"");
                }
                writer.Write("/></td><td><label for=\"shortcuts\">");
                writer.Write(Tr.Do("Use shortcuts"));
                writer.Write("</label></td><td><span style=\"width: 16px; color: #fff;\">...</span></td></tr>");
            }
            writer.Write("</table>");
        }

        if (isAgent)
        {
            writer.Write("<table style=\"float: left; width: 100%; margin-top: 10px;\"><tr><td><label>");
            writer.Write(Tr.Do("Default tickets sort"));
            writer.Write(":</label></td></tr><tr><td><select id=\"ticketssort\" name=\"ticketssort\" style=\"margin-left: 15px; max-width: 230px;\">");
            for (int i = 0; i < TicketSortFields.Length; i++)
            {
                for (int descending = 0; descending < 2; descending++)
                {
                    // Example: "Agent name" sits at i = 5, so it yields "60" for ascending and
                    // "61" for descending.
                    string value = ((i + 1) * 10 + descending).ToString();
                    writer.Write("<option value=\"" + value + "\" " + Selected(current.TicketsSort == value) + ">");
                    writer.Write(Tr.Do(TicketSortFields[i]));
                    writer.Write(" - ");
                    writer.Write(descending == 0 ? Tr.Do("ASC") : Tr.Do("DESC"));
                    writer.Write("</option>");
                }
            }
            writer.Write("</select></td></table>");
        }

        writer.Write("<table style=\"float: left; width: 100%;\">");
        if (isAgent)
        {
            writer.Write("<tr><td>&nbsp;</td>");
            // The unboxing cast requires the application value to be a bool; a missing entry
            // throws NullReferenceException.
            if ((bool)Application["personalfooter"])
            {
                writer.Write("<td><a style=\"margin-top: 5px;\" class=\"btn\" href=\"#\" id=\"changefooter\"><img align=\"absbottom\" alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/footer_blue.png\"/>&nbsp;<span>");
                writer.Write(Tr.Do("Change signature"));
                writer.Write("</span></a></td>");
            }
            writer.Write("</tr>");
        }

        writer.Write("<tr><td>&nbsp;</td><td><a class=\"btn\" title=\"");
        writer.Write(Tr.Do("Configured user info"));
        writer.Write("\" id=\"userconfiglnk\" href=\"#\" style=\"float: left;\"><img width=\"16\" height=\"16\" style=\"float: left;\" align=\"absbottom\" src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("images/gearb24.png\" alt=\"\">&nbsp;");
        writer.Write(Tr.Do("Configured user info"));
        writer.Write("</a></td></tr>");

        // Non-agents see the info button when helpdesk shortcuts are on. Agents see it only when
        // their own shortcuts option is set, and for them the helpdesk setting is not consulted
        // here.
        if ((!isAgent && HelpdeskShortcutsEnabled()) || (isAgent && AgentOption("shortcuts")))
        {
            writer.Write("<tr><td>&nbsp;</td><td><a class=\"btn\" title=\"");
            writer.Write(Tr.Do("Helpdesk shortcuts info"));
            writer.Write("\" id=\"shortcutsinfo\" href=\"#\" style=\"float: left;\"><img width=\"16\" height=\"16\" style=\"float: left;\" align=\"absbottom\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/keyboard.png\" alt=\"\">&nbsp;");
            writer.Write(Tr.Do("Helpdesk shortcuts info"));
            writer.Write("</a></td></tr>");
        }
        writer.Write("</table>");
    }

    /// <summary>
    /// Writes one checkbox row named after an agconf column. It is checked when that flag is true,
    /// and when templateType is given it adds a cell that may carry the warning text.
    /// </summary>
    private void RenderAgentOption(HtmlTextWriter writer, string name, string label, int? templateType, string warning)
    {
        writer.Write("<tr><td><input type=\"checkbox\" id=\"" + name + "\" name=\"" + name + "\" ");
        if (AgentOption(name))
        {
            writer.Write("checked=\"checked\"");
        }
        writer.Write("/></td><td><label for=\"" + name + "\">");
        writer.Write(Tr.Do(label));
        writer.Write("</label></td>");

        if (templateType.HasValue)
        {
            writer.Write("<td>");
            // The warning icon is written only when templatetypes has no entry for this type. When
            // the option is already checked, the icon stays in the markup but is hidden with
            // display: none.
            if (!templatetypes.ContainsKey(templateType.Value))
            {
                writer.Write("<img align=\"absmiddle\" class=\"infoIcon\" style=\"cursor: help; top: -2px; ");
                if (AgentOption(name))
                {
                    writer.Write("display: none;");
                }
                writer.Write("\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/warning.gif\" width=\"16\" height=\"16\" title=\"");
                writer.Write(Tr.Do(warning));
                writer.Write(".\"/>");
            }
            writer.Write("</td>");
        }
        writer.Write("</tr>");
    }

    private bool AgentOption(string name)
    {
        // Reads the flag from the first agconf row. A missing column throws ArgumentException, an
        // empty table throws IndexOutOfRangeException, and a value other than "true" or "false"
        // (case-insensitive) throws FormatException.
        return bool.Parse(agconf.Rows[0][name].ToString());
    }

    private bool HelpdeskShortcutsEnabled()
    {
        // Follows the same rules as AgentOption, applied to the "shortcuts" column of the first
        // hdSettings row.
        return bool.Parse(hdSettings.Rows[0]["shortcuts"].ToString());
    }

    private static string Selected(bool selected)
    {
        // Returns an empty string when false, leaving only the surrounding spaces in the option
        // tag.
        return selected ? "selected=\"selected\"" : "";
    }
}
