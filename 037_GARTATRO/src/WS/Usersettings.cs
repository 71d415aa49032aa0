/*
 * Handles the personal settings page. Load first answers a savetemplate request by setting the
 * tab's dashboard template and ending the response. Otherwise, on a postback, Save stores the
 * posted form before Load fills its ref outputs from the current user, so the page shows the
 * values just saved. Save writes the week start and language to htblusers, the agent options to
 * htblagentconfig and the ticket sort to tsyswebusers, and sets them on the session's WebUser too;
 * the date format and ascending sort are set only on that user object. AgentConfig reads the
 * agent's htblagentconfig row and inserts one first when none exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;

namespace GARTATRO.WS
{
    /// <summary>
    /// The personal settings page (usersettings.aspx): saves what the settings form posts, then
    /// gives the page the current user's settings. It also saves the dashboard template of a tab
    /// (?action=savetemplate).
    /// </summary>
    public static class Usersettings
    {
        /// <summary>The date formats the form offers; it posts the 1-based position.</summary>
        private static readonly string[] DateFormats = { "dd/MM/yyyy", "MM/dd/yyyy", "yyyy-MM-dd" };

        /// <summary>The agent options the form shows as checkboxes, by htblagentconfig column.</summary>
        private static readonly string[] AgentOptions = { "emailoncreation", "emailonassigned", "emailonmyupdate", "emailonagentupdate", "emailonclientupdate", "emailonstatechange", "emailonteamchange", "shortcuts" };

        /// <summary>
        /// The ref parameters are the page's fields; each is assigned on every run that gets past
        /// the savetemplate branch.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref string dateformat, ref string webusername, ref Enums.Language language, ref DataTable agconf, ref Dictionary<int, int> templatetypes, ref DataTable hdSettings)
        {
            HttpContext context = HttpContext.Current;
            Page page = (Page)context.Handler;
            WebUser user = User.Current();

            if (context.Request["action"] == "savetemplate")
            {
                // The PageID condition limits the update to tabs of the current user's own page,
                // even when another tabID is posted.
                Database.ExecuteNonQuery("UPDATE tsysWebTabs SET TemplateID = @p1 WHERE TabID = @p2 AND PageID = @p3", Database.NewDBParameter("@p1", int.Parse(context.Request["template"])), Database.NewDBParameter("@p2", int.Parse(context.Request["tabID"])), Database.NewDBParameter("@p3", user.PageID));
                // Ends the request here, so a template save neither runs Save nor fills the form
                // fields.
                context.Response.End();
            }

            if (page.IsPostBack)
            {
                Save(context, user);
            }

            // Quote characters in the stored format are stripped before it goes to the form.
            dateformat = user.DateFormat.Replace("'", "");
            webusername = user.Displayname;
            language = user.Lang;
            // Non-agents get an empty table rather than null, so the page can still read it.
            agconf = user.IsAgent() ? AgentConfig(user) : new DataTable();
            templatetypes = new Dictionary<int, int>();
            // Counts the email templates of each reply type, skipping those without a type; a type
            // with no templates gets no entry in the dictionary.
            foreach (DataRow row in Database.ExecuteDataset("SELECT replytype, COUNT(templateid) AS total FROM htblemailtemplates WHERE replytype IS NOT NULL GROUP BY replytype").Rows)
            {
                templatetypes[Convert.ToInt32(row["replytype"])] = Convert.ToInt32(row["total"]);
            }
            hdSettings = (DataTable)context.Application["hdsetup"];
        }

        /// <summary>
        /// Stores the posted settings for the user (their htblusers row, found by domain and name,
        /// and tsysWebUsers) and in the session's user.
        /// </summary>
        private static void Save(HttpContext context, WebUser user)
        {
            HttpRequest request = context.Request;
            int value;
            // The form posts a 1-based position: 3 gives "yyyy-MM-dd", while 0, 4 or a non-number
            // leaves the format unchanged.
            if (int.TryParse(request.Form["dateformat"], out value) && value >= 1 && value <= DateFormats.Length)
            {
                user.DateFormat = DateFormats[value - 1];
            }
            if (int.TryParse(request.Form["firstdayoftheweek"], out value))
            {
                Database.ExecuteNonQuery("UPDATE htblusers SET firstdayofweek = @p1 WHERE userdomain = @p2 AND username = @p3", Database.NewDBParameter("@p1", value), Database.NewDBParameter("@p2", user.UserDomain), Database.NewDBParameter("@p3", user.UserName));
                user.Firstdayofweek = value;
            }
            if (int.TryParse(request.Form["language"], out value))
            {
                Database.ExecuteNonQuery("UPDATE htblusers SET language = @p1 WHERE userdomain = @p2 AND username = @p3", Database.NewDBParameter("@p1", value), Database.NewDBParameter("@p2", user.UserDomain), Database.NewDBParameter("@p3", user.UserName));
                user.Lang = (Enums.Language)value;
                // The culture string is cleared together with the language change.
                user.LanguageCulture = "";
            }
            if (request.Form["sortascending"] != null)
            {
                user.SortAscending = request.Form["sortascending"] == "1";
            }

            if (user.IsAgent())
            {
                // Called for its side effect: it makes sure the agent has a row, so the UPDATE
                // below has something to change.
                AgentConfig(user);
                string sql = "UPDATE htblagentconfig SET ";
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                for (int i = 0; i < AgentOptions.Length; i++)
                {
                    // Builds "emailoncreation = @p0, emailonassigned = @p1, ..." with one
                    // parameter per entry of AgentOptions, in the same order.
                    sql += (i > 0 ? ", " : "") + AgentOptions[i] + " = @p" + i;
                    // A checked HTML checkbox posts "on" and an unchecked one posts nothing, so
                    // every option missing from the form is saved as false.
                    parameters.Add(Database.NewDBParameter("@p" + i, request.Form[AgentOptions[i]] == "on"));
                }
                parameters.Add(Database.NewDBParameter("@agentid", user.AgentID));
                Database.ExecuteNonQuery(sql + " WHERE agentid = @agentid", parameters.ToArray());
                // Re-reads the row after the update so the session holds the saved values.
                context.Session["agentconfig"] = AgentConfig(user);

                if (request.Form["ticketssort"] != null)
                {
                    user.TicketsSort = request.Form["ticketssort"];
                    // This table is matched by WindowsName, while htblusers is matched by domain
                    // and user name.
                    Database.ExecuteNonQuery("UPDATE tsyswebusers SET ticketssort = @p1 WHERE username = @p2", Database.NewDBParameter("@p1", user.TicketsSort), Database.NewDBParameter("@p2", user.WindowsName));
                }
            }
        }

        /// <summary>
        /// The agent's htblagentconfig row; an agent without one gets one with every option off, as
        /// CF.HelpdeskUsersActions makes it when an agent is added.
        /// </summary>
        private static DataTable AgentConfig(WebUser user)
        {
            DataTable config = Database.ExecuteDataset("SELECT * FROM htblagentconfig WHERE agentid = @p1", Database.NewDBParameter("@p1", user.AgentID));
            // With no row yet, one is inserted and then read back, so the caller gets a table with
            // the stored defaults.
            if (config.Rows.Count == 0)
            {
                Database.ExecuteNonQuery("INSERT INTO htblagentconfig (agentid, emailonassigned, emailonagentupdate, emailonclientupdate, emailonstatechange, emailonmyupdate, emailoncreation) VALUES (@p1, 0, 0, 0, 0, 0, 0)", Database.NewDBParameter("@p1", user.AgentID));
                config = Database.ExecuteDataset("SELECT * FROM htblagentconfig WHERE agentid = @p1", Database.NewDBParameter("@p1", user.AgentID));
            }
            return config;
        }
    }
}
