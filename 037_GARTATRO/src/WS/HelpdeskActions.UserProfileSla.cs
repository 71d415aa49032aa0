/*
 * Saves a helpdesk client's profile from request fields and computes SLA due dates and business
 * minutes for tickets. SaveUserProfile fills a blank email from the directory-user table and
 * rejects an email held by another user. It then deletes or installs the profile picture, purges
 * matching picture-cache keys and bumps a per-user thumbnail version under application-level
 * locks. Next it updates htblusers, writes a history row for the ticket and points the ticket at
 * that row; failures go into the JSON reply instead. The two SLA methods share one businesshours
 * row holding, per weekday abbreviation, a start time, an end time (suffix "2") and an exclusion
 * flag (suffix "not").
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;

using GARTATRO.Controllers;
using GARTATRO.Enums;
using LS.Exceptions;

using Newtonsoft.Json;

namespace GARTATRO.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Modifies a specific user's information.
        /// </summary>
        private static void SaveUserProfile()
        {
            // The cast throws if the current handler is not a Page; because this sits outside the
            // try block, such a failure is not turned into a JSON error reply.
            Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext ctx = HttpContext.Current;

            // Collects either the result row or the error fields; it is serialized and written at
            // the end whatever happens inside the try block.
            var jobj = new Exclude.JsReturnObject();
            try
            {
                // int.Parse throws on a missing or non-numeric id or tid, which the catch block
                // turns into an error reply before anything is written.
                int userid = int.Parse(ctx.Request["id"]);
                int ticketid = int.Parse(ctx.Request["tid"]);

                string description = ctx.Request["description"];
                string address = ctx.Request["address"];
                string telephone = ctx.Request["telephone"];
                string mobile = ctx.Request["mobile"];
                string fax = ctx.Request["fax"];
                string picture = ctx.Request["picture"];
                string company = ctx.Request["company"];
                string department = ctx.Request["department"];
                string displayname = ctx.Request["displayname"];
                string email = ctx.Request["email"];
                string info = ctx.Request["info"];
                int oldid = 0;
                // Each lock flag depends only on whether its key is present in the request, not on
                // its value: an empty value still gives 1 and an absent key gives 0.
                int name_lock = ctx.Request["namelock"] == null ? 0 : 1;
                int description_lock = ctx.Request["descriptionlock"] == null ? 0 : 1;
                int address_lock = ctx.Request["addresslock"] == null ? 0 : 1;
                int telephone_lock = ctx.Request["telephonelock"] == null ? 0 : 1;
                int mobile_lock = ctx.Request["mobilelock"] == null ? 0 : 1;
                int fax_lock = ctx.Request["faxlock"] == null ? 0 : 1;
                int company_lock = ctx.Request["companylock"] == null ? 0 : 1;
                int department_lock = ctx.Request["departmentlock"] == null ? 0 : 1;
                int email_lock = ctx.Request["emaillock"] == null ? 0 : 1;
                // A missing delimg counts as 0; a non-numeric value throws and ends in the catch
                // block.
                int delimg = int.Parse(ctx.Request["delimg"] ?? "0");

                // Only an exactly empty email triggers the directory lookup; a missing field
                // (null) skips this block.
                if (email == "")
                {
                    // Finds the directory email through the username and domain pair. If no joined
                    // row exists, the request fails with the message below.
                    string sql = @"SELECT tblADusers.Email FROM tblADusers INNER JOIN htblusers ON htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain
                                                        WHERE htblusers.userid = @p1";
                    var parameters = new IDbDataParameter[]{
                        Database.NewDBParameter("@p1", userid)
                    };
                    DataTable dt = Database.ExecuteDataset(sql, parameters);
                    if (dt.Rows.Count > 0)
                        email = dt.Rows[0][0].ToString();
                    else
                    {
                        throw new Exception("E-mail must be filled in.");
                    }
                }

                // The LEFT OUTER JOIN still returns a row for a user without a directory record,
                // with empty directory columns (DBNull gives "" through ToString). From here on,
                // Rows[0] is read directly, so an id with no htblusers row ends in the catch
                // block.
                string sql2 = @"SELECT tblADusers.Displayname, tblADusers.Email, htblusers.userdomain, htblusers.username, tblADusers.Description, tblADusers.Telephone, tblADusers.Fax, 
                                                    tblADusers.Mobile, tblADusers.Company, tblADusers.Department, tblADusers.Street, tblADusers.Zip, tblADusers.City, tblADusers.Country 
                                                    FROM htblusers LEFT OUTER JOIN tblADusers ON tblADusers.Userdomain = htblusers.userdomain AND tblADusers.Username = htblusers.username 
                                                    WHERE userid = @p1";
                var parameters2 = new IDbDataParameter[]{
                    Database.NewDBParameter("@p1", userid)
                };
                DataTable olditems = Database.ExecuteDataset(sql2, parameters2);

                if (email != "")
                {
                    // The email must be unique among other users; the user's own row is excluded
                    // by the <> condition.
                    string sql3 = "SELECT * FROM htblusers WHERE (htblusers.email = @email) AND htblusers.userid <> @p2";
                    var parameters3 = new IDbDataParameter[]{
                        Database.NewDBParameter("@email", email),
                        Database.NewDBParameter("@p2", userid)
                    };
                    DataTable ex = Database.ExecuteDataset(sql3, parameters3);
                    if (ex.Rows.Count != 0)
                    {
                        // ErrorType is set before the throw so the catch block, which sets only
                        // Error and Emsg, keeps it.
                        jobj.ErrorType = "known";
                        throw new GARTATRO.Exceptions.CustomException("This email is already in use!");
                    }
                }

                if (HttpContext.Current.Application["UserThumbnailVersions"] == null)
                {
                    HttpContext.Current.Application["UserThumbnailVersions"] = new System.Collections.Generic.Dictionary<string, int>();
                }

                // Deleting takes precedence: with delimg 1, a picture value of "1" is not treated
                // as an upload.
                if (delimg == 1)
                {
                    // A user with both a domain and a username keeps the picture at
                    // userpictures/<domain>/<username>.jpg; other users keep it at
                    // helpdesk/pictures/<userid>.jpg.
                    if (olditems.Rows[0]["userdomain"].ToString() != "" && olditems.Rows[0]["username"].ToString() != "")
                    {
                        string imagename = ctx.Server.MapPath("~/userpictures/\\" + olditems.Rows[0]["userdomain"] + "\\" + olditems.Rows[0]["username"] + ".jpg");
                        // File.Delete does not throw when the file itself is absent, so deleting a
                        // picture that was never set still completes.
                        File.Delete(imagename);
                        // delete from hashtable
                        lock (System.Web.HttpContext.Current.Application["lock_userpictures"])
                        {
                            // Removes cached entries whose key contains the lowercased full image
                            // path or the username directly followed by the domain.
                            System.Collections.Hashtable ht = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["userpictures"];
                            // Keys are collected first and removed afterwards, because removing
                            // entries while enumerating a Hashtable throws.
                            List<string> removekeys = new List<string>();
                            foreach (DictionaryEntry entry in ht)
                            {
                                if (entry.Key.ToString().IndexOf(imagename.ToLowerInvariant()) > -1 || entry.Key.ToString().IndexOf(olditems.Rows[0]["username"] + olditems.Rows[0]["userdomain"].ToString()) > -1)
                                {
                                    removekeys.Add(entry.Key.ToString());
                                }
                            }
                            foreach (string removekey in removekeys)
                            {
                                ht.Remove(removekey);
                            }
                            // Stores the same table instance back while the lock_userpictures
                            // object is still held.
                            HttpContext.Current.Application["userpictures"] = ht;

                            // For example, an existing version 3 for "DOMAIN\name" becomes 4, and
                            // an absent key is added with 1.
                            if (((Dictionary<string, int>)ctx.Application["UserThumbnailVersions"]).ContainsKey(olditems.Rows[0]["userdomain"] + @"\" + olditems.Rows[0]["username"]))
                            {
                                var dict = (Dictionary<string, int>)ctx.Application["UserThumbnailVersions"];
                                dict[olditems.Rows[0]["userdomain"] + @"\" + olditems.Rows[0]["username"]] = dict[olditems.Rows[0]["userdomain"] + @"\" + olditems.Rows[0]["username"]] + 1;
                            }
                            else
                            {
                                ((Dictionary<string, int>)ctx.Application["UserThumbnailVersions"]).Add(olditems.Rows[0]["userdomain"] + @"\" + olditems.Rows[0]["username"], 1);
                            }
                        }
                    }
                    else
                    {
                        // A user without directory identity uses a file named after the userid;
                        // for example, userid 42 gives 42.jpg.
                        string imagename = ctx.Server.MapPath("~/helpdesk/pictures/\\" + userid.ToString() + ".jpg");
                        File.Delete(imagename);
                        lock (System.Web.HttpContext.Current.Application["lock_hduserpictures"])
                        {
                            System.Collections.Hashtable ht = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["hduserpictures"];
                            List<string> removekeys = new List<string>();
                            foreach (DictionaryEntry entry in ht)
                            {
                                // Matches on the posted picture value, not on the userid, so which
                                // entries are purged depends on what the client sent.
                                if (entry.Key.ToString().IndexOf(picture) > -1)
                                {
                                    removekeys.Add(entry.Key.ToString());
                                }
                            }
                            foreach (string removekey in removekeys)
                            {
                                ht.Remove(removekey);
                            }
                            // Bumps the version under the plain userid string, such as "42", using
                            // the same increment-or-add-1 rule as directory users.
                            if (((Dictionary<string, int>)ctx.Application["UserThumbnailVersions"]).ContainsKey(userid.ToString()))
                            {
                                var dict = (Dictionary<string, int>)ctx.Application["UserThumbnailVersions"];
                                dict[userid.ToString()] = dict[userid.ToString()] + 1;
                            }
                            else
                            {
                                ((Dictionary<string, int>)ctx.Application["UserThumbnailVersions"]).Add(userid.ToString(), 1);
                            }
                            // Stores the table back while lock_hduserpictures is still held.
                            HttpContext.Current.Application["hduserpictures"] = ht;
                        }
                    }
                }
                else if (picture == "1")
                {
                    // A picture value of "1" means an upload waits at helpdesk/pictures/<acting
                    // user's UserID>(temp).jpg. It is copied over the target with overwrite on,
                    // and the temporary file is then deleted.
                    if (olditems.Rows[0]["userdomain"].ToString() != "" && olditems.Rows[0]["username"].ToString() != "")
                    {
                        string path;
                        // Ensures the domain folder exists first, because File.Copy does not
                        // create missing directories.
                        path = General.PathPrefix() + "userpictures/\\" + olditems.Rows[0]["userdomain"];
                        if (!Directory.Exists(ctx.Server.MapPath(path)))
                        {
                            Directory.CreateDirectory(ctx.Server.MapPath(path));
                        }
                        string name = ctx.Server.MapPath("~/userpictures/\\" + olditems.Rows[0]["userdomain"] + "\\" + olditems.Rows[0]["username"] + ".jpg");
                        // The temporary file is named after the user performing the edit, not the
                        // user being edited.
                        string temp = ctx.Server.MapPath("~/helpdesk/pictures/\\" + User.Current().UserID + "(temp).jpg");
                        // If the temporary file is missing, File.Copy throws, and the catch block
                        // reports it before the profile UPDATE runs.
                        File.Copy(temp, name, true);
                        File.Delete(temp);
                        // delete from hashtable
                        lock (System.Web.HttpContext.Current.Application["lock_userpictures"])
                        {
                            System.Collections.Hashtable ht = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["userpictures"];
                            List<string> removekeys = new List<string>();
                            foreach (DictionaryEntry entry in ht)
                            {
                                // Uses the same purge criteria as the delete path: the lowercased
                                // full path, or the username followed by the domain.
                                if (entry.Key.ToString().IndexOf(name.ToLowerInvariant()) > -1 || entry.Key.ToString().IndexOf(olditems.Rows[0]["username"] + olditems.Rows[0]["userdomain"].ToString()) > -1)
                                {
                                    removekeys.Add(entry.Key.ToString());
                                }
                            }
                            foreach (string removekey in removekeys)
                            {
                                ht.Remove(removekey);
                            }
                            HttpContext.Current.Application["userpictures"] = ht;

                            if (((Dictionary<string, int>)ctx.Application["UserThumbnailVersions"]).ContainsKey(olditems.Rows[0]["userdomain"] + @"\" + olditems.Rows[0]["username"]))
                            {
                                var dict = (Dictionary<string, int>)ctx.Application["UserThumbnailVersions"];
                                dict[olditems.Rows[0]["userdomain"] + @"\" + olditems.Rows[0]["username"]] = dict[olditems.Rows[0]["userdomain"] + @"\" + olditems.Rows[0]["username"]] + 1;
                            }
                            else
                            {
                                ((Dictionary<string, int>)ctx.Application["UserThumbnailVersions"]).Add(olditems.Rows[0]["userdomain"] + @"\" + olditems.Rows[0]["username"], 1);
                            }
                        }
                        // Directory users get an empty img column, because their picture is found
                        // from the domain and username path instead.
                        picture = "";
                    }
                    else
                    {
                        string name = ctx.Server.MapPath("~/helpdesk/pictures/\\" + userid.ToString() + ".jpg");
                        string temp = ctx.Server.MapPath("~/helpdesk/pictures/\\" + User.Current().UserID + "(temp).jpg");
                        File.Copy(temp, name, true);
                        File.Delete(temp);
                        // Users without directory identity store the file name, such as "42.jpg",
                        // in img. The same string is then used to match cache keys for purging.
                        picture = userid + ".jpg";
                        lock (System.Web.HttpContext.Current.Application["lock_hduserpictures"])
                        {
                            System.Collections.Hashtable ht = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["hduserpictures"];
                            List<string> removekeys = new List<string>();
                            foreach (DictionaryEntry entry in ht)
                            {
                                if (entry.Key.ToString().IndexOf(picture) > -1)
                                {
                                    removekeys.Add(entry.Key.ToString());
                                }
                            }
                            foreach (string removekey in removekeys)
                            {
                                ht.Remove(removekey);
                            }
                            if (((Dictionary<string, int>)ctx.Application["UserThumbnailVersions"]).ContainsKey(userid.ToString()))
                            {
                                var dict = (Dictionary<string, int>)ctx.Application["UserThumbnailVersions"];
                                dict[userid.ToString()] = dict[userid.ToString()] + 1;
                            }
                            else
                            {
                                ((Dictionary<string, int>)ctx.Application["UserThumbnailVersions"]).Add(userid.ToString(), 1);
                            }
                            HttpContext.Current.Application["hduserpictures"] = ht;
                        }
                    }
                }

                // Writes every profile field together with its lock flag. A field keeps its
                // directory value unless its lock is set or the directory value is empty.
                string sql4 = @"UPDATE htblusers SET description = @p1, address = @p2, telephone = @p3, mobile = @p4, fax = @p5, img = @p7, company = @p8, name=@p9, email=@p10, 
                                    department = @p11, info = @p12, nameLock = @p13, descriptionLock = @p14, addressLock = @p15, telephoneLock = @p16, mobileLock = @p17, faxLock = @p18, 
                                    companyLock = @p19, departmentLock = @p20, emailLock = @p21 WHERE userid = @p6";
                // Example: with telephonelock absent and a directory Telephone of "555", the
                // posted telephone is ignored and "555" is kept; with the lock present, the posted
                // value wins. The address rule is inverted: when unlocked and any of Street, Zip
                // or City is non-empty, it becomes "Street Zip City" joined by spaces. An empty
                // info is stored as DBNull, and img receives the picture value left by the
                // branches above.
                var parameters4 = new IDbDataParameter[]{
                    Database.NewDBParameter("@p1", description_lock == 1 || olditems.Rows[0]["Description"].ToString() == "" ? description : olditems.Rows[0]["Description"].ToString()),
                    Database.NewDBParameter("@p2", address_lock != 1 && (olditems.Rows[0]["Street"].ToString() != "" || olditems.Rows[0]["Zip"].ToString() != "" || olditems.Rows[0]["City"].ToString() != "") ? olditems.Rows[0]["Street"] + " " + olditems.Rows[0]["Zip"] + " " + olditems.Rows[0]["City"] : address),
                    Database.NewDBParameter("@p3", telephone_lock == 1 || olditems.Rows[0]["Telephone"].ToString() == "" ? telephone : olditems.Rows[0]["Telephone"].ToString()),
                    Database.NewDBParameter("@p4", mobile_lock == 1 || olditems.Rows[0]["Mobile"].ToString() == "" ? mobile : olditems.Rows[0]["Mobile"].ToString()),
                    Database.NewDBParameter("@p5", fax_lock == 1 || olditems.Rows[0]["Fax"].ToString() == "" ? fax : olditems.Rows[0]["Fax"].ToString()),
                    Database.NewDBParameter("@p6", userid),
                    Database.NewDBParameter("@p7", picture),
                    Database.NewDBParameter("@p8", company_lock == 1 || olditems.Rows[0]["Company"].ToString() == "" ? company : olditems.Rows[0]["Company"].ToString()),
                    Database.NewDBParameter("@p9", name_lock == 1 || olditems.Rows[0]["Displayname"].ToString() == "" ? displayname : olditems.Rows[0]["Displayname"].ToString()),
                    Database.NewDBParameter("@p10", email_lock == 1 || olditems.Rows[0]["Email"].ToString() == "" ? email : olditems.Rows[0]["Email"].ToString()),
                    Database.NewDBParameter("@p11", department_lock == 1 || olditems.Rows[0]["Department"].ToString() == "" ? department : olditems.Rows[0]["Department"].ToString()),
                    Database.NewDBParameter("@p12", (info == "" ? (object)DBNull.Value : info)),
                    Database.NewDBParameter("@p13", name_lock),
                    Database.NewDBParameter("@p14", description_lock),
                    Database.NewDBParameter("@p15", address_lock),
                    Database.NewDBParameter("@p16", telephone_lock),
                    Database.NewDBParameter("@p17", mobile_lock),
                    Database.NewDBParameter("@p18", fax_lock),
                    Database.NewDBParameter("@p19", company_lock),
                    Database.NewDBParameter("@p20", department_lock),
                    Database.NewDBParameter("@p21", email_lock)
                };
                // The profile UPDATE has run by this point and is not undone if the history steps
                // below fail.
                Database.ExecuteNonQuery(sql4, parameters4);

                // values for history
                string sql5 = @"SELECT TOP 1 htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, 
                                                htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1";
                var parameters5 = new IDbDataParameter[]{
                    Database.NewDBParameter("@p1", ticketid)
                };
                // TOP 1 with an INNER JOIN on htblticketteam: if a ticket has no team row, this
                // returns nothing and reading values.Rows[0] below throws, after the profile was
                // already saved.
                DataTable values = Database.ExecuteDataset(sql5, parameters5);

                // history
                string sql6 = "INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,1)";
                var parameters6 = new IDbDataParameter[]{
                    Database.NewDBParameter("@p1", User.Current().UserID),
                    Database.NewDBParameter("@p2", ticketid),
                    Database.NewDBParameter("@p3", 24), // edit client info type id
                    Database.NewDBParameter("@p4", values.Rows[0]["ticketstateid"]),
                    Database.NewDBParameter("@p5", values.Rows[0]["tickettypeid"]),
                    Database.NewDBParameter("@p6", values.Rows[0]["priority"]),
                    Database.NewDBParameter("@p7", values.Rows[0]["teamid"]),
                    Database.NewDBParameter("@p8", User.Current().AgentID),
                    Database.NewDBParameter("@p9", values.Rows[0]["fromuserid"])
                };
                // The new history id is returned through oldid and then stamped on the ticket as
                // histid.
                Database.ExecuteInsert(sql6, out oldid, parameters6);

                // The reply row holds display name, email and picture. Empty posted values fall
                // back to the directory values; email may already have been filled by the lookup
                // above.
                jobj.AddedRows.Add(new string[] { (displayname == "") ? olditems.Rows[0]["Displayname"].ToString() : displayname, (email == "") ? olditems.Rows[0]["Email"].ToString() : email, picture });
                string sql7 = "UPDATE htblticket SET updated = GETDATE(), histid = @p1 WHERE ticketid = @tid";
                var parameters7 = new IDbDataParameter[]{
                    Database.NewDBParameter("@tid", ticketid),
                    Database.NewDBParameter("@p1", oldid)
                };
                // Refreshes the ticket's updated time from the database clock and points it at the
                // history row just inserted.
                Database.ExecuteNonQuery(sql7, parameters7);

                // Refreshes the cached client entry after the database write.
                CacheController.UpdateCacheItem(CacheItem.Client, userid, true);
            }
            catch (Exception err)
            {
                // Every failure is logged to file, including the duplicate-email rejection, and
                // its message is returned to the caller in Emsg.
                ErrorLogging.LogToFile(err, "");
                jobj.Error = true;
                jobj.Emsg = err.Message;
            }
            // Writes the JSON reply on both success and failure; on failure, Error and Emsg are
            // set.
            page.Response.Write(jobj.GetJson());
        }

        /// <summary>
        /// Checks the SLA.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="createCalc">if set to <c>true</c> [create calc].</param>
        internal static void ApplySlaToTickets(DataTable values, bool createCalc)
        {
            // Reads the businesshours row from application state. Its seven "not" columns are
            // parsed from their string form here.
            DataRow businesshours = (DataRow)HttpContext.Current.Application["businesshours"];
            // checkTime is true only when all seven days are flagged as excluded. In that case the
            // loop below is skipped and no ticket gets SLA values.
            bool checkTime = bool.Parse(businesshours["sunnot"].ToString()) && bool.Parse(businesshours["monnot"].ToString()) && bool.Parse(businesshours["tuenot"].ToString()) &&
                                bool.Parse(businesshours["wednot"].ToString()) && bool.Parse(businesshours["thunot"].ToString()) && bool.Parse(businesshours["frinot"].ToString()) && bool.Parse(businesshours["satnot"].ToString());

            DateTime dt;
            string day;
            if (!checkTime)
            {
                // Each row must provide ticketstateid, sourceid, priority, fromuserid, company,
                // department, tickettypeid, ticketid and date, and must accept writes to
                // slainitial, slaresolved and slaname.
                foreach (DataRow row in values.Rows)
                {
                    // Rows whose ticketstateid is "1" are left untouched.
                    if (row["ticketstateid"].ToString() == "1")
                    {
                        continue;
                    }
                    // For each criteria table, an SLA qualifies when a linked row equals the
                    // ticket's value or when no row is linked, which the LEFT JOIN yields as NULL.
                    // Company and department use LIKE, so stored patterns apply. Only the enabled
                    // SLA with the lowest sortorder is taken, and datenow comes from the database
                    // clock.
                    string sql = @"SELECT TOP 1 htblsla.slaid, htblsla.name, htblsla.hours, htblsla.initial, htblsla.resolved, GETDATE() AS datenow                                   
                                        FROM htblsla 
                                        LEFT JOIN htblslatickettypes ON htblsla.slaid = htblslatickettypes.slaid 
                                        LEFT JOIN htblsladepartments ON htblsla.slaid = htblsladepartments.slaid 
                                        LEFT JOIN htblslacompanies ON htblsla.slaid = htblslacompanies.slaid 
                                        LEFT JOIN htblslausers ON htblsla.slaid = htblslausers.slaid 
                                        LEFT JOIN htblslapriorities ON htblsla.slaid = htblslapriorities.slaid 
                                        LEFT JOIN htblslasource ON htblsla.slaid = htblslasource.slaid 
                                        WHERE (htblslasource.sourceid = @p1 OR htblslasource.sourceid IS NULL) AND (htblslapriorities.priority = @p2 OR htblslapriorities.priority IS NULL) AND 
                                        (htblslausers.userid = @p3 OR htblslausers.userid IS NULL) AND (htblslacompanies.company LIKE @p4 OR htblslacompanies.company IS NULL) AND 
                                        (htblsladepartments.department LIKE @p5 OR htblsladepartments.department IS NULL) AND (htblslatickettypes.tickettypeid = @p6 OR htblslatickettypes.tickettypeid IS NULL)
                                        AND htblsla.enabled = 1 ORDER BY sortorder ASC";
                    var parameters = new IDbDataParameter[]{
                        Database.NewDBParameter("@p1", row["sourceid"]),
                        Database.NewDBParameter("@p2", row["priority"]),
                        Database.NewDBParameter("@p3", row["fromuserid"]),
                        Database.NewDBParameter("@p4", row["company"]),
                        Database.NewDBParameter("@p5", row["department"]),
                        Database.NewDBParameter("@p6", row["tickettypeid"])
                    };
                    DataTable row2 = Database.ExecuteDataset(sql, parameters);

                    // check if there is a measure action done by the company
                    string sql2 = @"SELECT TOP 1 htblnotes.date FROM htblnotes JOIN htblticket ON htblnotes.ticketid = htblticket.ticketid AND 
                                                            htblnotes.userid <> htblticket.fromuserid WHERE (htblnotes.notetype = 1) AND htblnotes.ticketid = @p1";
                    var parameters2 = new IDbDataParameter[]{
                        Database.NewDBParameter("@p1", row["ticketid"])
                    };
                    // row3 has a row when the ticket has a notetype 1 note written by anyone other
                    // than its fromuserid. This switches the target from the initial deadline to
                    // the resolved deadline.
                    DataTable row3 = Database.ExecuteDataset(sql2, parameters2);

                    if (row2.Rows.Count > 0)
                    {
                        // SLA durations are stored as datetimes measured from 1900-01-01. For
                        // example, 1900-01-01 04:00 gives 4 hours, and 1900-01-02 00:00 gives 24
                        // hours.
                        TimeSpan ts = (row3.Rows.Count == 0 ? (DateTime)row2.Rows[0]["initial"] : (DateTime)row2.Rows[0]["resolved"]) - DateTime.Parse("1900-01-01 00:00:00.000");
                        // The start point is the database's current time when createCalc is set.
                        // Otherwise it is the ticket date, or the qualifying note's date once such
                        // a note exists.
                        dt = createCalc ? (DateTime)row2.Rows[0]["datenow"] : (row3.Rows.Count == 0 ? (DateTime)row["date"] : (DateTime)row3.Rows[0]["date"]);

                        // Business hours calculation
                        if (row2.Rows[0]["hours"].ToString() == "0")
                        {
                            // The array is indexed by DayOfWeek, where Sunday is 0, matching the
                            // sun..sat order of the flags.
                            bool[] weekend = { bool.Parse(businesshours["sunnot"].ToString()), bool.Parse(businesshours["monnot"].ToString()), bool.Parse(businesshours["tuenot"].ToString()), 
                                            bool.Parse(businesshours["wednot"].ToString()), bool.Parse(businesshours["thunot"].ToString()), bool.Parse(businesshours["frinot"].ToString()), bool.Parse(businesshours["satnot"].ToString()) };
                            // The first excluded day met moves dt just past that day's end; any
                            // later excluded day adds a whole day. skipped also becomes true after
                            // any counted step.
                            bool skipped = false;
                            while (ts.Ticks > 0)
                            {
                                if (weekend[(int)dt.DayOfWeek]) // If day not included in SLA hours -> skip time
                                {
                                    if (skipped == false)
                                    {
                                        // Advances dt by the minutes up to General.EndOfDay(dt),
                                        // plus two seconds.
                                        dt = dt.AddMinutes(General.EndOfDay(dt).Subtract(dt).TotalMinutes).AddSeconds(2);
                                        skipped = true;
                                    }
                                    else
                                    {
                                        dt = dt.AddDays(1.0);
                                    }
                                    continue;
                                }
                                if (ts.TotalHours > dt.Hour + dt.Minute / 60 + dt.Second / 60 / 60) // if ts days can fit into 1 day, do so
                                {
                                    // Example: with ts of 30 hours and dt on Monday at 10:00, 30 >
                                    // 10, so ts becomes 6 hours and dt becomes Tuesday 10:00. On
                                    // the next pass 6 > 10 is false, so dt becomes Tuesday 16:00.
                                    ts = ts.Add(new TimeSpan(-1, 0, 0, 0));
                                    dt = dt.AddDays(1);
                                }
                                else
                                {
                                    // The remainder is added in one step and ends the loop.
                                    dt = dt.Add(ts);
                                    ts = new TimeSpan(0, 0, 0, 0);
                                }
                                skipped = true;
                            }
                            // If the result falls on an excluded day, it moves forward whole days
                            // and keeps the time of day.
                            while (weekend[(int)dt.DayOfWeek])
                            {
                                dt = dt.AddDays(1.0);
                            }
                            // value for insert part
                            if (row3.Rows.Count > 0)
                            {
                                // With a qualifying note, the computed date is the resolved
                                // deadline and slainitial gets the database now. Otherwise the
                                // initial deadline is computed, and slaresolved receives htblsla's
                                // raw resolved value.
                                row["slaresolved"] = dt;
                                row["slainitial"] = (DateTime)row2.Rows[0]["datenow"];
                            }
                            else
                            {
                                row["slainitial"] = dt;
                                row["slaresolved"] = (DateTime)row2.Rows[0]["resolved"];
                            }
                        }
                        else
                        {
                            // Walks forward one day at a time, spending ts only inside each day's
                            // begin and end window.
                            while (ts.Ticks > 0)
                            {
                                // Monday has no case in the switch, so the "mon" default covers
                                // it.
                                day = "mon";
                                switch (dt.DayOfWeek)
                                {
                                    case DayOfWeek.Tuesday:
                                        day = "tue";
                                        break;
                                    case DayOfWeek.Wednesday:
                                        day = "wed";
                                        break;
                                    case DayOfWeek.Thursday:
                                        day = "thu";
                                        break;
                                    case DayOfWeek.Friday:
                                        day = "fri";
                                        break;
                                    case DayOfWeek.Saturday:
                                        day = "sat";
                                        break;
                                    case DayOfWeek.Sunday:
                                        day = "sun";
                                        break;
                                }
                                // Only the hour and minute of these stored values are used; their
                                // date part is ignored.
                                DateTime begintime = (DateTime)businesshours[day];
                                DateTime endtime = (DateTime)businesshours[day + "2"];
                                // This direct cast requires the column to be typed bool, unlike
                                // the string parsing used above. Excluded days spend no time.
                                if (!(bool)businesshours[day + "not"])
                                {
                                    // Take min hour or set to minimum
                                    int hour = dt.Hour < begintime.Hour ? begintime.Hour : dt.Hour;
                                    // Moves dt up to the opening time and drops the seconds. For
                                    // example, with an 08:30 start, 08:10 and 07:50 both become
                                    // 08:30, while 09:05 stays 09:05.
                                    int minute = dt.Hour < begintime.Hour ? begintime.Minute : (dt.Hour == begintime.Hour && dt.Minute < begintime.Minute) ? begintime.Minute : dt.Minute;
                                    dt = new DateTime(dt.Year, dt.Month, dt.Day, hour, minute, 0);
                                    // Take max hour or set to maximum
                                    DateTime tempMax = new DateTime(dt.Year, dt.Month, dt.Day, endtime.Hour, endtime.Minute, 0);
                                    // A dt at or after closing spends nothing that day.
                                    if (dt < tempMax)
                                    {
                                        // Enough time left in day?
                                        TimeSpan sub = tempMax - dt;
                                        // Example: the window closes at 17:00, dt is 15:00 and ts
                                        // is 3 hours. sub is 2 hours, so ts drops to 1 hour; the
                                        // next day starts at midnight, is raised to an 08:00
                                        // opening and ends at 09:00.
                                        if (sub >= ts)
                                        {
                                            dt = dt.AddMinutes(ts.TotalMinutes);
                                            ts = new TimeSpan(0);
                                        }
                                        else
                                        {
                                            ts -= sub;
                                        }
                                    }
                                }
                                // Next day & midnight
                                if (ts.Ticks > 0)
                                {
                                    // Resetting to midnight lets the clamp above raise dt to the
                                    // next day's opening time.
                                    dt = dt.AddDays(1);
                                    dt = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // value for insert part
                            if (row3.Rows.Count > 0)
                            {
                                row["slaresolved"] = dt;
                                row["slainitial"] = (DateTime)row2.Rows[0]["datenow"];
                            }
                            else
                            {
                                row["slainitial"] = dt;
                                row["slaresolved"] = (DateTime)row2.Rows[0]["resolved"];
                            }
                        }
                        // Rows with no matching SLA never reach this point and keep their existing
                        // SLA fields.
                        row["slaname"] = row2.Rows[0]["name"];
                        // slabusiness is 0 when the SLA has hours "0" and 1 otherwise. resolvecalc
                        // is 1 when a qualifying note exists.
                        string sql3 = "UPDATE htblticket SET slainitial = @p1, slaresolved = @p2, slaname = @p3, resolvecalc = @p5, slabusiness = @p4 WHERE ticketid = @px";
                        var parameters3 = new IDbDataParameter[]{
                            Database.NewDBParameter("@p1", row["slainitial"]),
                            Database.NewDBParameter("@p2", row["slaresolved"]),
                            Database.NewDBParameter("@p3", row["slaname"]),
                            Database.NewDBParameter("@p4", row2.Rows[0]["hours"].ToString() == "0" ? 0 : 1),
                            Database.NewDBParameter("@px", row["ticketid"]),
                            Database.NewDBParameter("@p5", row3.Rows.Count > 0 ? 1 : 0)
                        };
                        Database.ExecuteNonQuery(sql3, parameters3);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the business minutes between two times.
        /// </summary>
        /// <param name="t1">The t1.</param>
        /// <param name="t2">The t2.</param>
        /// <param name="businesshours">The businesshours.</param>
        /// <returns></returns>
        internal static double CalculateBusinessMinutes(DateTime t1, DateTime t2, DataRow businesshours)
        {
            string day;
            // Accumulates minutes; a t2 at or before t1 returns 0.
            double time = 0;
            while (t1 < t2) // loop as long as tatal time is not made up
            {
                // Monday has no case in the switch, so the "mon" default covers it.
                day = "mon";
                switch (t1.DayOfWeek)
                {
                    case DayOfWeek.Tuesday:
                        day = "tue";
                        break;
                    case DayOfWeek.Wednesday:
                        day = "wed";
                        break;
                    case DayOfWeek.Thursday:
                        day = "thu";
                        break;
                    case DayOfWeek.Friday:
                        day = "fri";
                        break;
                    case DayOfWeek.Saturday:
                        day = "sat";
                        break;
                    case DayOfWeek.Sunday:
                        day = "sun";
                        break;
                }
                DateTime begintime = (DateTime)businesshours[day];
                DateTime endtime = (DateTime)businesshours[day + "2"];
                // Excluded days add nothing; the loop simply moves to the next midnight.
                if (!bool.Parse(businesshours[day + "not"].ToString()))
                {
                    // Raises t1 to the day's opening time and drops the seconds, using the same
                    // rule as the SLA walk.
                    if (t1.Hour < begintime.Hour)
                        t1 = new DateTime(t1.Year, t1.Month, t1.Day, begintime.Hour, begintime.Minute, 0);
                    else
                        t1 = new DateTime(t1.Year, t1.Month, t1.Day, t1.Hour, t1.Hour == begintime.Hour && t1.Minute < begintime.Minute ? begintime.Minute : t1.Minute, 0);
                    // On t2's own day, the closing time is lowered to t2 when t2 falls earlier.
                    if (t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day)
                    {
                        if (t2.Hour < endtime.Hour)
                            endtime = new DateTime(endtime.Year, endtime.Month, endtime.Day, t2.Hour, t2.Minute, 0);
                        else
                            endtime = new DateTime(endtime.Year, endtime.Month, endtime.Day, endtime.Hour, t2.Hour == endtime.Hour && t2.Minute < endtime.Minute ? t2.Minute : endtime.Minute, 0);
                    }
                    // Example: with a 09:00–17:00 window, Monday 10:15 to 12:00 gives 105 minutes.
                    // Monday 16:00 to Tuesday 10:00 gives 60 + 60 = 120 minutes.
                    TimeSpan dayBusinessTime = new DateTime(t1.Year, t1.Month, t1.Day, endtime.Hour, endtime.Minute, 0) - t1;
                    // Math.Max drops negative spans, which occur when t1 is already past closing.
                    time += Math.Max(0, dayBusinessTime.TotalMinutes);
                }
                // Moves t1 to the next midnight; the loop ends once t1 reaches or passes t2.
                t1 = t1.AddDays(1);
                t1 = new DateTime(t1.Year, t1.Month, t1.Day, 0, 0, 0);
            }
            return time;
        }
    }
}
