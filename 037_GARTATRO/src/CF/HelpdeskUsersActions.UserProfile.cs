/*
 * Two handlers of a partial class serve helpdesk user editing. UploadUserPicture stores an
 * uploaded image as a temporary file named after the logged-in user. UpdateUserProfile reads the
 * posted profile form, checks the e-mail, and either deletes the user's picture or moves that
 * temporary file into place. It then writes the user row and, for active agents, rebuilds their
 * team memberships, and always ends by writing a JSON result. Because the temporary file is keyed
 * by the caller's own UserID and not by the edited user's id, an update with picture "1" needs an
 * earlier upload by the same logged-in user. Both handlers share application-wide state:
 * Hashtables of cached pictures guarded by lock objects, the UserThumbnailVersions counter
 * dictionary and the ticketmozaiek dictionary.
 */
using System;
using System.Data;
using System.Web;

namespace GARTATRO.CF
{
public partial class HelpdeskUsersActions
{

	#region CF

	/// <summary>
	/// For each profile field, a set lock flag means the posted value is stored. Otherwise the
	/// value already in the joined row wins unless it is empty. For example, with telephoneLock 0,
	/// a stored Telephone "123" and a posted "456", "123" is kept; with the lock set, "456" is
	/// stored. Every failure is caught and returned in the JSON result rather than thrown to the
	/// caller.
	/// </summary>
	private static void UpdateUserProfile()
	{
		// The Page is used only to write the JSON at the end; the cast throws if the current
		// handler is not a Page.
		System.Web.UI.Page p=(System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
		System.Web.HttpContext hc=System.Web.HttpContext.Current;
        // The first entry of AddedRows is [name, email, picture]; agents get a second entry
        // holding the team list HTML. Error and Emsg are filled only on failure.
        GARTATRO.WS.Exclude.JsReturnObject rd = new GARTATRO.WS.Exclude.JsReturnObject();
        try
        {
            // A missing or non-numeric id throws here; this is not a CustomException, so the catch
            // block also logs it to file.
            int id = int.Parse(hc.Request["id"]);
            string description = hc.Request["description"];
            string address = hc.Request["address"];
            string telephone = hc.Request["telephone"];
            string mobile = hc.Request["mobile"];
            string fax = hc.Request["fax"];
            string company = hc.Request["company"];
            string department = hc.Request["department"];
            // The value "1" means a new upload is waiting in the temporary file; any other value
            // is passed through as the stored img value.
            string picture = hc.Request["picture"];

            string displayname = hc.Request["displayname"];
            string email = hc.Request["email"];
            string info = hc.Request["info"];

            // The current name is read only for the audit log message at the end.
            string newname = Utils.FixDbNull<string>(Database.ExecuteScalar("select name from htblusers where userid = @userid", Database.NewDBParameter("@userid", id)));


            // Each lock flag is 1 whenever its key is present at all, even with an empty value, as
            // with an unchecked checkbox that is simply not posted.
            int nameLock = hc.Request["namelock"] == null ? 0 : 1;
            int descriptionLock = hc.Request["descriptionlock"] == null ? 0 : 1;
            int addressLock = hc.Request["addresslock"] == null ? 0 : 1;
            int telephoneLock = hc.Request["telephonelock"] == null ? 0 : 1;
            int mobileLock = hc.Request["mobilelock"] == null ? 0 : 1;
            int faxLock = hc.Request["faxlock"] == null ? 0 : 1;
            int companyLock = hc.Request["companylock"] == null ? 0 : 1;
            int departmentLock = hc.Request["departmentlock"] == null ? 0 : 1;
            int emailLock = hc.Request["emaillock"] == null ? 0 : 1;

            // An absent delimg counts as 0; a non-numeric value throws.
            int delimg = int.Parse(hc.Request["delimg"] ?? "0");

            // Only an empty string triggers the fallback. A missing email key gives null, which
            // also skips the uniqueness checks below.
            if (email == "")
            {
                // The fallback address comes from the directory table, joined on the username and
                // domain pair.
                DataTable dt = Database.ExecuteDataset(@"SELECT tblADusers.Email FROM tblADusers JOIN htblusers ON htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain
                                                        WHERE htblusers.userid = @p1", Database.NewDBParameter("@p1", id));

                if (dt.Rows.Count > 0)
                {
                    // The directory e-mail can itself be empty or DBNull, which ToString turns
                    // into "", so the uniqueness checks are then skipped.
                    email = dt.Rows[0][0].ToString();
                }
                else
                {
                    // This is a plain Exception, so besides being returned as the message it is
                    // logged to file.
                    throw new Exception("E-mail must be filled in.");
                }
            }
            // Another user counts as a conflict if either their helpdesk email or their directory
            // Email equals the value being saved.
            if (email != "" &&
                Database.ExecuteDataset(@"SELECT * FROM htblusers LEFT JOIN tblADusers ON htblusers.userdomain = tblADusers.Userdomain AND htblusers.username = tblADusers.username WHERE htblusers.userid <> @p1 AND (htblusers.email = @email OR tblADusers.Email = @email)", Database.NewDBParameter("@p1", id), Database.NewDBParameter("@email", email)).Rows.Count > 0)
            {
                throw new GARTATRO.Exceptions.CustomException("This email is already in use!");
            }

            // The LEFT JOIN yields one row whose directory columns are DBNull, and so read as "",
            // for users without a directory match. Rows[0] is read below without a count check, so
            // an unknown id fails there.
            DataTable dtCur = Database.ExecuteDataset(@"SELECT htblusers.userdomain, htblusers.username, tblADusers.Displayname, htblusers.Email, tblADusers.Description, tblADusers.Telephone, tblADusers.Fax, tblADusers.Mobile, tblADusers.Company, tblADusers.Department, tblADusers.Street, tblADusers.Zip, tblADusers.City, tblADusers.Country FROM htblusers LEFT JOIN tblADusers ON htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain WHERE htblusers.userid = @p1", Database.NewDBParameter("@p1", id));

            if (email != "" && Database.ExecuteDataset("SELECT userid FROM htblusers WHERE userid <> @p1 AND email = @p2", Database.NewDBParameter("@p1", id), Database.NewDBParameter("@p2", email)).Rows.Count > 0)
            {
                throw new GARTATRO.Exceptions.CustomException("This email is already in use!");
            }

            // The counter dictionary is created on first use and lives in Application state for
            // all requests.
            if (hc.Application["UserThumbnailVersions"] == null)
            {
                hc.Application["UserThumbnailVersions"] = new System.Collections.Generic.Dictionary<string, int>();
            }
            // A picture deletion takes precedence; a pending upload is only handled when delimg is
            // not 1.
            if (delimg == 1)
            {
                // Users with both domain and username keep their picture at
                // userpictures/domain/username.jpg; all others use helpdesk/pictures/{id}.jpg.
                if (dtCur.Rows[0]["userdomain"].ToString() != "" && dtCur.Rows[0]["username"].ToString() != "")
                {
                    string dp = hc.Server.MapPath("~/userpictures/" + dtCur.Rows[0]["userdomain"] + "/" + dtCur.Rows[0]["username"] + ".jpg");
                    // File.Delete ignores a missing file but throws DirectoryNotFoundException if
                    // the domain folder does not exist, which ends the update in the catch.
                    System.IO.File.Delete(dp);


                    // The lock object is read from Application state; if that key were absent,
                    // lock would throw ArgumentNullException.
                    lock (HttpContext.Current.Application["lock_userpictures"])
                    {
                        System.Collections.Hashtable userpictures = (System.Collections.Hashtable)HttpContext.Current.Application["userpictures"];
                        System.Collections.Generic.List<string> strl = new System.Collections.Generic.List<string>();
                        // Matching keys are collected first and removed afterwards, because
                        // removing entries from a Hashtable while enumerating it throws
                        // InvalidOperationException.
                        foreach (System.Collections.DictionaryEntry de in userpictures)
                        {
                            // A cache key matches if it contains the lower-cased physical path or
                            // username followed by domain, for example "jdoe" and "CORP" give
                            // "jdoeCORP". IndexOf here is case-sensitive.
                            if (de.Key.ToString().IndexOf(dp.ToLowerInvariant()) > -1 || de.Key.ToString().IndexOf(dtCur.Rows[0]["username"] + dtCur.Rows[0]["userdomain"].ToString()) > -1)
                            {
                                strl.Add(de.Key.ToString());
                            }
                        }
                        foreach (string x in strl)
                        {
                            userpictures.Remove(x);
                        }
                        // The same Hashtable instance is stored back, so this assignment does not
                        // replace the object other requests lock against.
                        HttpContext.Current.Application["userpictures"] = userpictures;
                        if (((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"]).ContainsKey(dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"]))
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"])[dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"]] = ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"])[dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"]] + 1;
                        }
                        else
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"]).Add(dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"], 1);
                        }
                    }

                }
                else
                {
                    // Users without a domain and username keep their picture named by their
                    // numeric id.
                    string dp = hc.Server.MapPath("~/helpdesk/pictures/" + id.ToString() + ".jpg");
                    System.IO.File.Delete(dp);



                    lock (HttpContext.Current.Application["lock_hduserpictures"])
                    {
                        System.Collections.Hashtable userpictures = (System.Collections.Hashtable)HttpContext.Current.Application["hduserpictures"];
                        System.Collections.Generic.List<string> strl = new System.Collections.Generic.List<string>();
                        foreach (System.Collections.DictionaryEntry de in userpictures)
                        {
                            // Keys are matched by the posted picture value. An empty value matches
                            // every key, since IndexOf("") returns 0, and a null value makes
                            // IndexOf throw.
                            if (de.Key.ToString().IndexOf(picture) > -1)
                            {
                                strl.Add(de.Key.ToString());
                            }
                        }
                        foreach (string x in strl)
                        {
                            userpictures.Remove(x);
                        }
                        if (((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"]).ContainsKey(id.ToString()))
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"])[id.ToString()] = ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"])[id.ToString()] + 1;
                        }
                        else
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"]).Add(id.ToString(), 1);
                        }
                        HttpContext.Current.Application["hduserpictures"] = userpictures;
                    }
                }
            }
            else if (picture == "1")
            {
                // The same domain and username test as in the delete branch decides where the new
                // picture goes.
                if (dtCur.Rows[0]["userdomain"].ToString() != "" && dtCur.Rows[0]["username"].ToString() != "")
                {
                    // The domain folder is created on demand because File.Copy does not create
                    // missing directories.
                    string dptest = "~/userpictures/" + dtCur.Rows[0]["userdomain"];
                    if (!System.IO.Directory.Exists(hc.Server.MapPath(dptest)))
                    {
                        System.IO.Directory.CreateDirectory(hc.Server.MapPath(dptest));
                    }

                    string dp = hc.Server.MapPath("~/userpictures/" + dtCur.Rows[0]["userdomain"] + "/" + dtCur.Rows[0]["username"] + ".jpg");
                    // This is the temporary file written by UploadUserPicture, named after the
                    // logged-in user and not after the user being edited.
                    string dpdel = hc.Server.MapPath("~/helpdesk/pictures/" + User.Current().UserID + "(temp).jpg");
                    // Copy overwrites an existing picture and throws FileNotFoundException if no
                    // upload is waiting.
                    System.IO.File.Copy(dpdel, dp, true);
                    // The temporary file is removed only after the copy succeeds, so a failed copy
                    // leaves it in place.
                    System.IO.File.Delete(dpdel);

                    lock (HttpContext.Current.Application["lock_userpictures"])
                    {
                        System.Collections.Hashtable userpictures = (System.Collections.Hashtable)HttpContext.Current.Application["userpictures"];
                        System.Collections.Generic.List<string> strl = new System.Collections.Generic.List<string>();
                        foreach (System.Collections.DictionaryEntry de in userpictures)
                        {
                            if (de.Key.ToString().IndexOf(dp.ToLowerInvariant()) > -1 || de.Key.ToString().IndexOf(dtCur.Rows[0]["username"] + dtCur.Rows[0]["userdomain"].ToString()) > -1)
                            {
                                strl.Add(de.Key.ToString());
                            }
                        }
                        // The counter for this directory user is advanced under the same lock that
                        // guards the picture cache.
                        if (((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"]).ContainsKey(dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"]))
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"])[dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"]] = ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"])[dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"]] + 1;
                        }
                        else
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"]).Add(dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"], 1);
                        }
                        foreach (string x in strl)
                        {
                            userpictures.Remove(x);
                        }
                        HttpContext.Current.Application["userpictures"] = userpictures;
                        if (((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"]).ContainsKey(dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"]))
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"])[dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"]] = ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"])[dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"]] + 1;
                        }
                        else
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"]).Add(dtCur.Rows[0]["userdomain"] + "\\" + dtCur.Rows[0]["username"], 1);
                        }
                    }
                    // For directory users the img column is cleared, since their picture is
                    // located by domain and username rather than by the stored name.
                    picture = "";
                }
                else
                {
                    string dp = hc.Server.MapPath("~/helpdesk/pictures/" + id.ToString() + ".jpg");
                    string dpdel = hc.Server.MapPath("~/helpdesk/pictures/" + User.Current().UserID + "(temp).jpg");
                    System.IO.File.Copy(dpdel, dp, true);
                    System.IO.File.Delete(dpdel);
                    // The stored img becomes "{id}.jpg", for example id 42 gives "42.jpg", and the
                    // cache keys below are matched against this value.
                    picture = id.ToString() + ".jpg";

                    lock (HttpContext.Current.Application["lock_hduserpictures"])
                    {
                        System.Collections.Hashtable userpictures = (System.Collections.Hashtable)HttpContext.Current.Application["hduserpictures"];
                        System.Collections.Generic.List<string> strl = new System.Collections.Generic.List<string>();
                        foreach (System.Collections.DictionaryEntry de in userpictures)
                        {
                            if (de.Key.ToString().IndexOf(picture) > -1)
                            {
                                strl.Add(de.Key.ToString());
                            }
                        }
                        foreach (string x in strl)
                        {
                            userpictures.Remove(x);
                        }
                        if (((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"]).ContainsKey(id.ToString()))
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"])[id.ToString()] = ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"])[id.ToString()] + 1;
                        }
                        else
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)hc.Application["UserThumbnailVersions"]).Add(id.ToString(), 1);
                        }
                        HttpContext.Current.Application["hduserpictures"] = userpictures;
                    }
                }
                // After any upload, in either branch, the whole ticketmozaiek dictionary is
                // replaced with an empty one under its own lock; a deletion does not do this.
                lock (hc.Application["lock_ticketmozaiek"])
                {
                    hc.Application["ticketmozaiek"] = new System.Collections.Generic.Dictionary<int, string[]>();
                }
            }

            // @p6 is the WHERE key. The parameters are named, so their order in the call below
            // does not matter.
            string qc = @"UPDATE htblusers SET description = @p1, address = @p2, telephone = @p3, mobile = @p4, fax = @p5, img = @p7, company = @p8, name=@p9, email=@p10, 
                                    department = @p11, info = @p12, nameLock = @p13, descriptionLock = @p14, addressLock = @p15, telephoneLock = @p16, mobileLock = @p17, faxLock = @p18, 
                                    companyLock = @p19, departmentLock = @p20, emailLock = @p21 WHERE userid = @p6";
            // A directory address is built as Street, Zip and City joined by single spaces and is
            // used unless all three are empty; Street "Main 1", Zip "" and City "Town" give "Main
            // 1  Town". The Email column in this row is htblusers.Email. An empty info is stored
            // as NULL.
            Database.ExecuteNonQuery(qc, Database.NewDBParameter("@p1", descriptionLock == 1 ? description : (dtCur.Rows[0]["Description"].ToString() == "" ? description : dtCur.Rows[0]["Description"].ToString())),
                                    Database.NewDBParameter("@p2", addressLock == 1 ? address : (dtCur.Rows[0]["Street"].ToString() == "" && dtCur.Rows[0]["Zip"].ToString() == "" && dtCur.Rows[0]["City"].ToString() == "" ? address : dtCur.Rows[0]["Street"] + " " + dtCur.Rows[0]["Zip"] + " " + dtCur.Rows[0]["City"])),
                                    Database.NewDBParameter("@p3", telephoneLock == 1 ? telephone : (dtCur.Rows[0]["Telephone"].ToString() == "" ? telephone : dtCur.Rows[0]["Telephone"].ToString())),
                                    Database.NewDBParameter("@p4", mobileLock == 1 ? mobile : (dtCur.Rows[0]["Mobile"].ToString() == "" ? mobile : dtCur.Rows[0]["Mobile"].ToString())),
                                    Database.NewDBParameter("@p5", faxLock == 1 ? fax : (dtCur.Rows[0]["Fax"].ToString() == "" ? fax : dtCur.Rows[0]["Fax"].ToString())),
                                    Database.NewDBParameter("@p6", id),
                                    Database.NewDBParameter("@p7", picture),
                                    Database.NewDBParameter("@p8", companyLock == 1 ? company : (dtCur.Rows[0]["Company"].ToString() == "" ? company : dtCur.Rows[0]["Company"].ToString())),
                                    Database.NewDBParameter("@p9", nameLock == 1 ? displayname : (dtCur.Rows[0]["Displayname"].ToString() == "" ? displayname : dtCur.Rows[0]["Displayname"].ToString())),
                                    Database.NewDBParameter("@p10", emailLock == 1 ? email : (dtCur.Rows[0]["Email"].ToString() == "" ? email : dtCur.Rows[0]["Email"].ToString())),
                                    Database.NewDBParameter("@p11", departmentLock == 1 ? department : (dtCur.Rows[0]["Department"].ToString() == "" ? department : dtCur.Rows[0]["Department"].ToString())),
                                    Database.NewDBParameter("@p12", info == "" ? (object)System.DBNull.Value : info),
                                    Database.NewDBParameter("@p13", nameLock),
                                    Database.NewDBParameter("@p14", descriptionLock),
                                    Database.NewDBParameter("@p15", addressLock),
                                    Database.NewDBParameter("@p16", telephoneLock),
                                    Database.NewDBParameter("@p17", mobileLock),
                                    Database.NewDBParameter("@p18", faxLock),
                                    Database.NewDBParameter("@p19", companyLock),
                                    Database.NewDBParameter("@p20", departmentLock),
                                    Database.NewDBParameter("@p21", emailLock));
            // The display name falls back to the stored Displayname when the posted one is empty.
            // The posted email is echoed only when it is non-empty and its lock is set; otherwise
            // the stored Email is returned.
            rd.AddedRows.Add(new string[] { (displayname == "" ? dtCur.Rows[0]["Displayname"].ToString() : displayname), (email == "" || emailLock != 1 ? dtCur.Rows[0]["Email"].ToString() : email), picture });


            // Because of the LEFT JOIN, users without an agent row or with an inactive one get 0,
            // so only active agents enter the block below.
            string isagent = Database.ExecuteScalar(@"SELECT TOP 1 CASE WHEN htblagents.active = 1 THEN 1 ELSE 0 END AS isagent FROM htblusers LEFT JOIN htblagents ON htblagents.userid = htblusers.userid WHERE htblusers.userid = @p1", Database.NewDBParameter("@p1", id)).ToString();
            if (isagent == "1")
            {
                string od = "";
                // ExecuteScalar returns the first agentid if the user has more than one agent row.
                int agentid = int.Parse(Database.ExecuteScalar(@"SELECT agentid FROM htblagents WHERE userid = @p1", Database.NewDBParameter("@p1", id)).ToString());
                // Agents must post both teams and leaders; a missing key makes Split run on null,
                // which throws and is reported as an error. Empty entries are dropped, so "3,,5,"
                // gives ["3","5"].
                string[] allteams = hc.Request["teams"].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                string[] leaderteams = hc.Request["leaders"].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                // The update stops here before any membership row is deleted.
                if (allteams.Length == 0)
                {
                    throw new GARTATRO.Exceptions.CustomException("Agents need to belong to at least one team.");
	                }
                if (allteams.Length == 0)
                {
                    throw new GARTATRO.Exceptions.CustomException("Agents need to belong to at least one team.");
	                }
                // Memberships are rebuilt from scratch: every existing row for the agent is
                // deleted and the posted set is then inserted.
                Database.ExecuteNonQuery(@"DELETE FROM htblagentteam WHERE agentid=@p1", Database.NewDBParameter("@p1", agentid));
                foreach (string item in allteams)
                {
                    // Teams also listed as leader teams are skipped here and inserted once, as
                    // TeamLeader, in the next loop. Teams "1,2,3" with leaders "2" give 1 and 3 as
                    // Agent and 2 as TeamLeader.
                    if (!System.Linq.Enumerable.Contains(leaderteams, item))
                    {
                        Database.ExecuteNonQuery(@"INSERT INTO htblagentteam (agentid,teamid,webroleid) VALUES (@p1,@p2,@p3)", Database.NewDBParameter("@p1", agentid), Database.NewDBParameter("@p2", item), Database.NewDBParameter("@p3", (int)Enums.Webroles.Agent));
                    }
                }
                // Leader teams are inserted even if they are not listed in teams.
                foreach (string item in leaderteams)
                {
                    Database.ExecuteNonQuery(@"INSERT INTO htblagentteam (agentid,teamid,webroleid) VALUES (@p1,@p2,@p3)", Database.NewDBParameter("@p1", agentid), Database.NewDBParameter("@p2", item), Database.NewDBParameter("@p3", (int)Enums.Webroles.TeamLeader));
                }
                // Grouping by team with MAX(webroleid) gives one row per team carrying its highest
                // role id.
                DataTable tables = Database.ExecuteDataset(@"SELECT htblagentteam.agentid, htblagentteam.teamid, MAX(htblagentteam.webroleid) AS WRI, htblteams.teamname, htblteams.color
                                                    FROM htblagentteam JOIN htblteams ON htblagentteam.teamid = htblteams.teamid
                                                    WHERE (htblagentteam.agentid = @p1) GROUP BY htblagentteam.teamid, htblteams.teamname, htblteams.color, htblagentteam.agentid", Database.NewDBParameter("@p1", agentid));
                foreach (DataRow row in tables.Rows)
                {
                    // A comma separator item is placed between team entries but not before the
                    // first one.
                    if (od != "")
                    {
                        od += "<li style=\"float: left; color: black;\">,&nbsp;</li>";
                    }
                    // Each team becomes a coloured square, followed by the team name. A crown
                    // image is shown when the highest role id is "2"; otherwise the square holds
                    // ".." drawn in the team colour.
                    od += "<li style=\"float: left; font-size: 6px; width: 12px; height: 12px; border-radius: 1px; background-color: " + row["color"] + "; color: " + row["color"] + "; margin-top: 1px;\">" + (row["WRI"].ToString() == "2" ? "<img style=\"float: left; margin-left: -1px;\" src=\"" + General.PathPrefix() + "images/crown.png\" alt=\"\" align=\"absbottom\"/>&nbsp;" : "..") + "</li>" +
                            "<li style=\"float: left; color: black; margin-left: 2px;\">" + row["teamname"].ToString() + "</li>";
                }
                // An agent with no joined team rows gets "None" instead of an empty list.
                if (tables.Rows.Count == 0)
                {
                    od = "<span>None</span>";
                }
                od += "<br/>";
                // This is the second entry of AddedRows, sent only for active agents.
                rd.AddedRows.Add(new string[] { "<ul style=\"list-style: none; padding: 0px; margin: 0px;\">" + od + "</ul>" });
            }


            // The cache entry of the edited user is refreshed after the database writes succeed.
            GARTATRO.Controllers.CacheController.UpdateCacheItem(Enums.CacheItem.Client, id, true);

            //Insert log
            AuditLog.nk(1, "Altered user: '" + newname + "'. (Users)", User.Current());
        }
        catch (Exception f)
        {
            // Only errors whose exact type is CustomException skip the file log; their message is
            // meant for display. Subclasses and all other exceptions are logged.
            if(f.GetType() != typeof(GARTATRO.Exceptions.CustomException)) { ErrorLogging.LogToFile(f, ""); }
            // Setting Error lets the caller tell a failure from a success, since both paths end in
            // the same JSON write.
            rd.Error = true;
            rd.Emsg = f.Message;
        }
		// The JSON is written on both success and failure.
		p.Response.Write(rd.GetJson());

    }
	/// <summary>
	/// A non-empty upload with one of four extensions is saved byte for byte as
	/// ~/helpdesk/pictures/{UserID}(temp).jpg, whatever its real format. The page then answers with
	/// a script that calls closeIframex('1') on the parent window. UpdateUserProfile later consumes
	/// this file.
	/// </summary>
	private static void UploadUserPicture()
	{

		System.Web.HttpContext hc=System.Web.HttpContext.Current;
		// The upload control is looked up by the ID "FileText" on the current Page.
		System.Web.UI.WebControls.FileUpload fud=(System.Web.UI.WebControls.FileUpload)((System.Web.UI.Page)System.Web.HttpContext.Current.Handler).FindControl("FileText");
        string failureText = "";
		string extension;
		
		// The response is cleared so that only the script or the error text reaches the iframe.
		hc.Response.Clear();
		//fud is een FileUpload control
		if (fud.PostedFile != null)
		{
			// If no file or an empty file is posted, nothing is written and no error is raised.
			if (fud.PostedFile.ContentLength > 0)
			{
				//huidige extensie

				extension = System.IO.Path.GetExtension(fud.FileName).ToLower();
				try
				{
					// Only the lower-cased file name extension is checked; the content itself is
					// not inspected.
					if (extension != ".jpg" && extension != ".png" && extension != ".gif" && extension != ".bmp")
					{
						// The message becomes the text of the exception, which the catch writes
						// out and puts in the redirect.
						failureText += "Only file extension .jpg, .png, .gif and .bmp are allowed.";
						throw new GARTATRO.Exceptions.CustomException(failureText);
					}


					//Maak pad naar locatie waar bestand moet opgeslagen worden
					string path = General.PathPrefix() + "helpdesk/pictures";
					// The pictures folder is created if it does not exist, so that the file stream
					// below can be opened.
					if (!System.IO.Directory.Exists(hc.Server.MapPath(path)))
					{
						System.IO.Directory.CreateDirectory(hc.Server.MapPath(path));
					}

					// There is one temporary slot per logged-in user, and each upload overwrites
					// the previous one.
					string saveLocation = hc.Server.MapPath("~/helpdesk/pictures/" + User.Current().UserID + "(temp).jpg");

					//remove temp file
					if (System.IO.File.Exists(saveLocation))
					{
						// Any earlier temporary file is deleted before the new one is written.
						System.IO.File.Delete(saveLocation);
					}


					//copy file to temporary path
					int filelen = fud.PostedFile.ContentLength;
					// The buffer is sized from the posted ContentLength, which the check above
					// guarantees is greater than zero.
					byte[] input = new byte[filelen];
					fud.PostedFile.InputStream.Read(input, 0, filelen);

					//Save everything in a file.
					System.IO.FileStream fs = new System.IO.FileStream(saveLocation, System.IO.FileMode.Create);
                    try
                    {
					    fs.Write(input, 0, input.Length);
					    fs.Flush();
                    }
                    finally{
                        // Dispose runs in finally so the file handle is released even if the write
                        // fails.
                        fs.Dispose();
                    }

					// The argument '1' tells the parent page that the upload was saved.
					hc.Response.Write("<script>window.parent.closeIframex('1');</script>");

					// The cache entry refreshed here is the uploader's own, not that of the user
					// whose profile is being edited.
					GARTATRO.Controllers.CacheController.UpdateCacheItem(Enums.CacheItem.Client, int.Parse(User.Current().UserID.ToString()), true);
				}
				catch (Exception ex)
				{
					// On failure the message is written and the browser is then redirected to the
					// uploadhduserimage action, with the message in the error parameter.
					hc.Response.Write(ex.Message);
					hc.Response.Redirect("HelpdeskUsersActions.aspx?action=uploadhduserimage&error=" + ex.Message);
				}

			}
		}
	}
	#endregion

}
}
