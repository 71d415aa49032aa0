/*
 * Dispatches the configuration/HelpdeskUsers actions on request["action"] in two passes. The first
 * switch fills data and userdoms for the popup a request renders; getagents and getlatestteam
 * return straight after their worker. The second pass runs only for a POST other than oldwebroles.
 * Named actions go to their own workers; any other action goes to Save, which changes the tables.
 * The rule checks in Save and SaveRole throw CustomException, which Load turns into an error
 * JsReturnObject. After a change, Save and SaveRole call CacheController for the items they
 * touched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Exceptions;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
    public partial class HelpdeskUsersActions
    {
        /// <summary>
        /// The actions of configuration/HelpdeskUsers/HelpdeskUsersActions.aspx. A GET fills data
        /// (and userdoms) for the popup the page renders; a POST saves the popup, or runs one of the
        /// agent and user changes of the users page, and answers with JSON (or the worker's reply).
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable data, ref DataTable userdoms)
        {
            // The handler is cast to Page because the reply is written through it and the
            // local-account popups read IsPostBack from it.
            Page page = (Page)HttpContext.Current.Handler;
            HttpRequest request = HttpContext.Current.Request;
            string action = request["action"];

            switch (action)
            {
                case "addadclients":
                    // Only AD accounts with no htblusers row of the same username and domain are
                    // offered. Displayname falls back to Username, both for showing and for
                    // sorting.
                    data = Database.ExecuteDataset(@"SELECT tblADusers.Username, tblADusers.Userdomain, COALESCE(tblADusers.Displayname, tblADusers.Username) AS Displayname FROM tblADusers
                                                    WHERE NOT EXISTS (SELECT userid FROM htblusers WHERE htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain)
                                                    ORDER BY Displayname");
                    // userdoms lists the distinct domains of all AD users, not only of the
                    // accounts offered.
                    userdoms = Database.ExecuteDataset("SELECT DISTINCT Userdomain FROM tblADusers ORDER BY Userdomain");
                    break;
                case "addlocalclients":
                case "addlocalagents":
                    // Local accounts are loaded only when the page is not a postback.
                    if (!page.IsPostBack)
                        LoadLocalWindowsAccounts(ref data);
                    break;
                case "oldwebroles":
                    data = Database.ExecuteDataset("SELECT AuthID, AuthDescription, AuthMembers, Info FROM tsysWebRoles ORDER BY AuthID");
                    break;
                case "changemembers":
                    // The members of role id, sorted by name, for the members popup.
                    data = Database.ExecuteDataset("SELECT member AS Member FROM tsysrolemembers WHERE roleid = @p1 ORDER BY member", Database.NewDBParameter("@p1", int.Parse(request["id"])));
                    break;
                case "getagents":
                    ListAgentUsers();
                    // Returning here skips both the POST check and the Response.End below.
                    return;
                case "getlatestteam":
                    GetLatestTeam();
                    return;
            }
            // A POST saves; the popups' own forms are posted without view state, so the method
            // tells, not IsPostBack. oldwebroles is a list that renders on a POST too.
            if (request.HttpMethod != "POST" || action == "oldwebroles")
                return;

            // result is passed only to Save; the worker branches above never receive it.
            JsReturnObject result = new JsReturnObject();
            switch (action)
            {
                case "changeteams":
                    SaveAgentTeams();
                    break;
                case "toggleagent":
                    ToggleAgentStatus();
                    break;
                case "deleteagent":
                    DeleteAgent();
                    break;
                case "setactive":
                    SetAgentActive();
                    break;
                case "changerole":
                    SetUserRole();
                    break;
                case "editclientdata":
                    UpdateUserProfile();
                    break;
                case "uploadhduserimage":
                    UploadUserPicture();
                    break;
                default:
                    try
                    {
                        Save(request, result);
                    }
                    catch (Exception ex)
                    {
                        // Only exceptions other than CustomException are logged. Both kinds become
                        // Error, with the exception's message as Emsg.
                        if (ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(ex);
                        result.Error = true;
                        result.Emsg = ex.Message;
                    }
                    // Clear drops whatever was already buffered, so the reply is the JSON alone.
                    page.Response.Clear();
                    page.Response.Write(result.GetJson());
                    break;
            }
            // The reply is complete; the page would otherwise add the popup of the action.
            page.Response.End();
        }

        /// <summary>
        /// Gives a user who has just become an agent his first saved ticket filters: the tickets
        /// assigned to him and the unassigned ones.
        /// </summary>
        private static void bhc(int userid)
        {
            // Two rows per user: "My tickets" with assigned set and "Unassigned tickets" with
            // unassigned set.
            Database.ExecuteNonQuery("INSERT INTO htblcustomticketfilters (title, userid, assigned, unassigned) VALUES (@p1, @p2, 1, 0)", Database.NewDBParameter("@p1", "My tickets"), Database.NewDBParameter("@p2", userid));
            Database.ExecuteNonQuery("INSERT INTO htblcustomticketfilters (title, userid, assigned, unassigned) VALUES (@p1, @p2, 0, 1)", Database.NewDBParameter("@p1", "Unassigned tickets"), Database.NewDBParameter("@p2", userid));
        }

        private static string[] List(string value, string separator = ",")
        {
            // Null becomes an empty list and empty entries are dropped, so "3,,5," gives "3" and
            // "5".
            return (value ?? "").Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>A stored password: salt and PBKDF2 hash, base64, separated by ':'.</summary>
        private static string HashPassword(string password)
        {
            // A random 16-byte salt and 10,000 iterations. The base64 salt comes before ':' and
            // the base64 32-byte hash after it. Checking a password means deriving again with the
            // stored salt and the same iteration count and length.
            using (Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(password, 16, 10000))
                return Convert.ToBase64String(derived.Salt) + ":" + Convert.ToBase64String(derived.GetBytes(32));
        }

        /// <summary>The POSTs of the popups that have no worker of their own.</summary>
        private static void Save(HttpRequest request, JsReturnObject result)
        {
            int id;
            WebUser user = User.Current();
            switch (request["action"])
            {
                case "addteam":
                    // Team names must be unique; a match throws CustomException, which Load
                    // answers as an error.
                    if (Database.ExecuteDataset("SELECT teamid FROM htblteams WHERE teamname = @p1", Database.NewDBParameter("@p1", request["teamname"])).Rows.Count > 0)
                        throw new CustomException("This team already exists.");
                    // Each checkbox field counts as set whenever it is posted at all, whatever its
                    // value. Missing text fields are stored as "".
                    Database.ExecuteInsert(@"INSERT INTO htblteams (teamname, color, sharedview, mail1, mail2, mail3, ccauto1, ccauto2, ccauto3, address)
                                            VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)", out id,
                        Database.NewDBParameter("@p1", request["teamname"]), Database.NewDBParameter("@p2", request["color"] ?? ""),
                        Database.NewDBParameter("@p3", request["sharedview"] != null), Database.NewDBParameter("@p4", request["mail1"] ?? ""),
                        Database.NewDBParameter("@p5", request["mail2"] ?? ""), Database.NewDBParameter("@p6", request["mail3"] ?? ""),
                        Database.NewDBParameter("@p7", request["ccauto1"] != null), Database.NewDBParameter("@p8", request["ccauto2"] != null),
                        Database.NewDBParameter("@p9", request["ccauto3"] != null), Database.NewDBParameter("@p10", request["address"] ?? ""));
                    // AddedRows gives the page the new team's id, name and colour.
                    result.AddedRows.Add(new[] { id.ToString(), request["teamname"], request["color"] ?? "" });
                    CacheController.FillCache(new List<CacheItem> { CacheItem.Team }, true);
                    AuditLog.nk(2, "Added team '" + request["teamname"] + "'. (Helpdesk teams)", user);
                    break;
                case "delteam":
                    id = int.Parse(request["id"]);
                    // A team is deleted only when no agent belongs to it and no ticket type uses
                    // it as its default team.
                    if (Database.ExecuteDataset("SELECT agentid FROM htblagentteam WHERE teamid = @p1", Database.NewDBParameter("@p1", id)).Rows.Count > 0)
                        throw new CustomException("This team still has agents.");
                    if (Database.ExecuteDataset("SELECT tickettypeid FROM htbltickettypes WHERE teamid = @p1", Database.NewDBParameter("@p1", id)).Rows.Count > 0)
                        throw new CustomException("This team is the default team of a ticket type.");
                    // Ticket-type links and translations are deleted before the team row itself.
                    foreach (string table in new[] { "htbltickettypeteams", "htblteamslang", "htblteams" })
                        Database.ExecuteNonQuery("DELETE FROM " + table + " WHERE teamid = @p1", Database.NewDBParameter("@p1", id));
                    CacheController.FillCache(new List<CacheItem> { CacheItem.Team }, true);
                    AuditLog.nk(3, "Deleted team. (Helpdesk teams)", user);
                    break;
                case "addclient":
                    // A given e-mail must be new across all users, and the username must be new
                    // among users without a domain.
                    if (!string.IsNullOrEmpty(request["email"]) && Database.ExecuteDataset("SELECT userid FROM htblusers WHERE email = @p1", Database.NewDBParameter("@p1", request["email"])).Rows.Count > 0)
                        throw new CustomException("This email is already in use!");
                    if (Database.ExecuteDataset("SELECT userid FROM htblusers WHERE username = @p1 AND (userdomain IS NULL OR userdomain = '')", Database.NewDBParameter("@p1", request["username"])).Rows.Count > 0)
                        throw new CustomException("This username is already in use!");
                    // userdomain is stored as '', which the username check above looks for. An
                    // empty password is stored as "" instead of being hashed.
                    Database.ExecuteInsert(@"INSERT INTO htblusers (name, username, userdomain, email, password, img, description, address, telephone, mobile, fax, company, department)
                                            VALUES (@p1, @p2, '', @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)", out id,
                        Database.NewDBParameter("@p1", request["fullname"]), Database.NewDBParameter("@p2", request["username"]),
                        Database.NewDBParameter("@p3", request["email"] ?? ""), Database.NewDBParameter("@p4", string.IsNullOrEmpty(request["password"]) ? "" : HashPassword(request["password"])),
                        Database.NewDBParameter("@p5", request["clientpicture"] ?? ""), Database.NewDBParameter("@p6", request["description"] ?? ""),
                        Database.NewDBParameter("@p7", request["address"] ?? ""), Database.NewDBParameter("@p8", request["telephone"] ?? ""),
                        Database.NewDBParameter("@p9", request["mobile"] ?? ""), Database.NewDBParameter("@p10", request["fax"] ?? ""),
                        Database.NewDBParameter("@p11", request["company"] ?? ""), Database.NewDBParameter("@p12", request["department"] ?? ""));
                    result.AddedRows.Add(new[] { id.ToString(), request["fullname"], request["email"] ?? "" });
                    CacheController.UpdateCacheItem(CacheItem.Client, id);
                    AuditLog.nk(2, "Added user '" + request["fullname"] + "'. (Users)", user);
                    break;
                case "addadclients":
                case "addlocalclients":
                    // Each selected option is "username|||domain".
                    foreach (string added in request.Form.GetValues("added") ?? new string[0])
                    {
                        // Splitting with StringSplitOptions.None keeps empty parts, so "name|||"
                        // gives the domain "".
                        string[] account = added.Split(new[] { "|||" }, StringSplitOptions.None);
                        DataTable ad = Database.ExecuteDataset("SELECT Displayname, Email FROM tblADusers WHERE Username = @p1 AND Userdomain = @p2", Database.NewDBParameter("@p1", account[0]), Database.NewDBParameter("@p2", account[1]));
                        // Accounts already in htblusers are skipped, so importing the same
                        // selection again adds only the new ones.
                        if (Database.ExecuteDataset("SELECT userid FROM htblusers WHERE username = @p1 AND userdomain = @p2", Database.NewDBParameter("@p1", account[0]), Database.NewDBParameter("@p2", account[1])).Rows.Count > 0)
                            continue;
                        // The name falls back to the username when AD has no display name. E-mail
                        // is "" when AD has no row for the account.
                        Database.ExecuteInsert("INSERT INTO htblusers (name, username, userdomain, email) VALUES (@p1, @p2, @p3, @p4)", out id,
                            Database.NewDBParameter("@p1", ad.Rows.Count > 0 && ad.Rows[0]["Displayname"].ToString() != "" ? ad.Rows[0]["Displayname"] : account[0]),
                            Database.NewDBParameter("@p2", account[0]), Database.NewDBParameter("@p3", account[1]),
                            Database.NewDBParameter("@p4", ad.Rows.Count > 0 ? ad.Rows[0]["Email"] : ""));
                        result.AddedRows.Add(new[] { id.ToString(), account[1] + "\\" + account[0] });
                        CacheController.UpdateCacheItem(CacheItem.Client, id);
                    }
                    // The count covers only added users, because skipped accounts add no row.
                    AuditLog.nk(2, "Imported " + result.AddedRows.Count + " users. (Users)", user);
                    break;
                case "addpermission":
                case "changepermission":
                    SaveRole(request, result);
                    break;
                case "delpermission":
                    id = int.Parse(request["id"]);
                    // Users holding the role lose it first. Then permissions and members are
                    // deleted, and the role row last.
                    Database.ExecuteNonQuery("UPDATE htblusers SET roleid = NULL WHERE roleid = @p1", Database.NewDBParameter("@p1", id));
                    foreach (string table in new[] { "tsysrolepermissions", "tsysrolemembers", "tsysroles" })
                        Database.ExecuteNonQuery("DELETE FROM " + table + " WHERE roleid = @p1", Database.NewDBParameter("@p1", id));
                    CacheController.FillCache(new List<CacheItem> { CacheItem.WebRoles, CacheItem.Client });
                    AuditLog.nk(3, "Deleted role. (Users)", user);
                    break;
                case "alterteamstypes":
                    id = int.Parse(request["id"]);
                    // The team's ticket types are replaced, not merged: the old links go first,
                    // then one row is added per id in typeids. An empty typeids leaves the team
                    // with no ticket types.
                    Database.ExecuteNonQuery("DELETE FROM htbltickettypeteams WHERE teamid = @p1", Database.NewDBParameter("@p1", id));
                    foreach (string type in List(request["typeids"]))
                        Database.ExecuteNonQuery("INSERT INTO htbltickettypeteams (teamid, tickettypeid) VALUES (@p1, @p2)", Database.NewDBParameter("@p1", id), Database.NewDBParameter("@p2", int.Parse(type)));
                    CacheController.FillCache(new List<CacheItem> { CacheItem.Team, CacheItem.TicketType });
                    AuditLog.nk(1, "Altered ticket types of a team. (Helpdesk teams)", user);
                    break;
                case "copyfromagent":
                    // The teams and mail settings of agentselect go to the agents of the users in id.
                    int source = int.Parse(request["agentselect"]);
                    foreach (string userid in List(request["id"]))
                    {
                        int agent = Convert.ToInt32(Database.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", Database.NewDBParameter("@p1", int.Parse(userid))));
                        // Teams and mail settings are replaced, not merged. The target agent's
                        // rows are deleted, then the source's rows are copied under the target's
                        // agentid. If the source has no config row, the target ends with none.
                        Database.ExecuteNonQuery("DELETE FROM htblagentteam WHERE agentid = @p1", Database.NewDBParameter("@p1", agent));
                        Database.ExecuteNonQuery("INSERT INTO htblagentteam (agentid, teamid, webroleid) SELECT @p1, teamid, webroleid FROM htblagentteam WHERE agentid = @p2", Database.NewDBParameter("@p1", agent), Database.NewDBParameter("@p2", source));
                        Database.ExecuteNonQuery("DELETE FROM htblagentconfig WHERE agentid = @p1", Database.NewDBParameter("@p1", agent));
                        Database.ExecuteNonQuery(@"INSERT INTO htblagentconfig (agentid, emailonassigned, emailonagentupdate, emailonclientupdate, emailonstatechange, emailonmyupdate, emailoncreation)
                                                SELECT @p1, emailonassigned, emailonagentupdate, emailonclientupdate, emailonstatechange, emailonmyupdate, emailoncreation FROM htblagentconfig WHERE agentid = @p2", Database.NewDBParameter("@p1", agent), Database.NewDBParameter("@p2", source));
                        CacheController.UpdateCacheItem(CacheItem.Agent, agent);
                    }
                    CacheController.FillCache(new List<CacheItem> { CacheItem.Team });
                    AuditLog.nk(1, "Copied agent configuration. (Users)", user);
                    break;
                case "transferfromagent":
                    // The tickets of agentselect go to the agent of the user in id; with "permanent"
                    // his history goes too, so the other agent can be removed.
                    int from = int.Parse(request["agentselect"]);
                    int to = Convert.ToInt32(Database.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", Database.NewDBParameter("@p1", int.Parse(request["id"]))));
                    // Emsg carries the count that the ticket update returns, so the page can show
                    // how many tickets moved.
                    result.Emsg = Database.ExecuteNonQuery("UPDATE htblticket SET agentid = @p1 WHERE agentid = @p2", Database.NewDBParameter("@p1", to), Database.NewDBParameter("@p2", from)).ToString();
                    if (request["permanent"] != null)
                    {
                        // Both agent columns of the history rows move to the new agent.
                        Database.ExecuteNonQuery("UPDATE htblhistory SET agentid = @p1 WHERE agentid = @p2", Database.NewDBParameter("@p1", to), Database.NewDBParameter("@p2", from));
                        Database.ExecuteNonQuery("UPDATE htblhistory SET agentid2 = @p1 WHERE agentid2 = @p2", Database.NewDBParameter("@p1", to), Database.NewDBParameter("@p2", from));
                    }
                    AuditLog.nk(1, "Transferred tickets to another agent. (Users)", user);
                    break;
                case "changemembers":
                    id = int.Parse(request["id"]);
                    // Deletes run before inserts, so a member listed in both delMembers and
                    // newMembers ends up in the role.
                    foreach (string member in List(request["delMembers"]))
                        Database.ExecuteNonQuery("DELETE FROM tsysrolemembers WHERE roleid = @p1 AND member = @p2", Database.NewDBParameter("@p1", id), Database.NewDBParameter("@p2", member));
                    foreach (string member in List(request["newMembers"]))
                        Database.ExecuteNonQuery("INSERT INTO tsysrolemembers (roleid, member) VALUES (@p1, @p2)", Database.NewDBParameter("@p1", id), Database.NewDBParameter("@p2", member));
                    CacheController.FillCache(new List<CacheItem> { CacheItem.WebRoles });
                    AuditLog.nk(1, "Altered members of a role. (Users)", user);
                    break;
                default:
                    // Any other action reaches the client as the error "Unknown action."
                    throw new CustomException("Unknown action.");
            }
        }

        /// <summary>
        /// Adds a role (addpermission: boxes permission{id}) or changes one (changepermission:
        /// role "id", boxes permission_{id}) with its name and granted permissions.
        /// </summary>
        private static void SaveRole(HttpRequest request, JsReturnObject result)
        {
            // The add and change forms name their boxes differently, permission12 and
            // permission_12; prefix selects which form is being read.
            bool add = request["action"] == "addpermission";
            string prefix = add ? "permission" : "permission_";
            int id;
            // The name must differ from every other role's name. On add, the excluded id 0 makes
            // the check run against all roles.
            if (Database.ExecuteDataset("SELECT roleid FROM tsysroles WHERE name = @p1 AND roleid <> @p2", Database.NewDBParameter("@p1", request["permissionname"]), Database.NewDBParameter("@p2", add ? 0 : int.Parse(request["id"]))).Rows.Count > 0)
                throw new CustomException("This role already exists.");
            if (add)
                Database.ExecuteInsert("INSERT INTO tsysroles (name) VALUES (@p1)", out id, Database.NewDBParameter("@p1", request["permissionname"]));
            else
            {
                id = int.Parse(request["id"]);
                Database.ExecuteNonQuery("UPDATE tsysroles SET name = @p1 WHERE roleid = @p2", Database.NewDBParameter("@p1", request["permissionname"]), Database.NewDBParameter("@p2", id));
                // Permissions are replaced: all are removed here, then the checked boxes below are
                // inserted again.
                Database.ExecuteNonQuery("DELETE FROM tsysrolepermissions WHERE roleid = @p1", Database.NewDBParameter("@p1", id));
            }
            // Only checked boxes are posted. The key's tail after the prefix must parse as an int,
            // so "permission_12" gives 12 when changing. When adding, the same key leaves "_12",
            // which fails TryParse and is skipped.
            foreach (string key in request.Form.AllKeys.Where(k => k != null && k.StartsWith(prefix)))
            {
                int permission;
                if (int.TryParse(key.Substring(prefix.Length), out permission))
                    Database.ExecuteNonQuery("INSERT INTO tsysrolepermissions (roleid, permissionid) VALUES (@p1, @p2)", Database.NewDBParameter("@p1", id), Database.NewDBParameter("@p2", permission));
            }
            // AddedRows gives the page the role's id and name, whether the role was added or
            // changed.
            result.AddedRows.Add(new[] { id.ToString(), request["permissionname"] });
            CacheController.FillCache(new List<CacheItem> { CacheItem.WebRoles });
            AuditLog.nk(add ? 2 : 1, (add ? "Added" : "Altered") + " role '" + request["permissionname"] + "'. (Users)", User.Current());
        }
    }
}
