using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Enums;
using GARTATRO.WS.Exclude;

/// <summary>
/// The user popups, which the page writes (deleteuser, imgupload, logout), the saves of the user
/// pages and the resize of hduser.aspx's picture (resizeimage). A popup's form posts back to its
/// own action; saveuser comes from user.aspx in edit mode, savehduser from hduser.aspx. "username"
/// and "userdomain" name a directory user, "uid" a helpdesk user. A save answers with a
/// JsReturnObject; a refused upload comes back as the popup with its error.
/// </summary>
public class UserActions : NoViewStatePage
{
    protected HtmlForm frmDeleteUser;
    protected FileUpload FileText;
    protected Button btnOK;
    protected HtmlForm frmUploadImg;

    /// <summary>The helpdesk user's fields the edit pages post; all but info have a lock ("{field}lock") against scanning.</summary>
    private static readonly string[] HelpdeskFields = { "name", "description", "company", "department", "info", "email", "address", "telephone", "mobile", "fax" };

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        string action = Request["action"];
        WebUser user = GARTATRO.User.Current();
        string domain = Request["userdomain"] ?? "";
        string name = Request["username"] ?? "";
        switch (action)
        {
            case "saveuser":
                user.CheckRoleRedirect(Permission.User_view_edit);
                SaveUser(domain, name);
                break;
            case "savehduser":
                user.CheckRoleRedirect(Permission.Administration);
                SaveHelpdeskFields(Request["uid"], false);
                break;
            case "deleteuser":
                if (!IsPostBack)
                    return;
                user.CheckRoleRedirect(Permission.User_view_edit);
                foreach (string table in new[] { "tblADusers", "tblADMembership", "tblAssetUserRelations" })
                    DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE Userdomain = @domain AND Username = @username", DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@username", name));
                break;
            case "imgupload":
                if (!IsPostBack)
                    return;
                user.CheckRoleRedirect(Permission.UploadUserPictures);
                if (!UploadImage(domain, name))
                    return;
                break;
            case "resizeimage":
                user.CheckRoleRedirect(Permission.UploadUserPictures);
                Response.Write(ResizeImage(Request["uid"]));
                return;
            default:
                return;
        }
        Response.ContentType = "application/json";
        Response.Write(new JsReturnObject().GetJson());
    }

    /// <summary>
    /// Saves user.aspx's edit form: the helpdesk user's fields and locks (a helpdesk user of the
    /// same name is made when there is none and a name or e-mail is given), and the start dates
    /// (startdate{id}) and comments (usercomments{id}) of the user's asset relations.
    /// </summary>
    private void SaveUser(string domain, string name)
    {
        IDbDataParameter[] user = { DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@username", name) };
        object userid = DB.ExecuteScalar("SELECT userid FROM htblusers WHERE userdomain = @domain AND username = @username", user);
        if (userid == null && ((Request["name"] ?? "") != "" || (Request["email"] ?? "") != ""))
        {
            int id;
            DB.ExecuteInsert("INSERT INTO htblusers (userdomain, username) VALUES (@domain, @username)", out id, user);
            userid = id;
        }
        if (userid != null)
            SaveHelpdeskFields(userid, true);
        foreach (string key in Request.Form.AllKeys)
        {
            Match field = Regex.Match(key ?? "", "^(usercomments|startdate)([0-9]{1,9})$");
            if (!field.Success || (field.Groups[1].Value == "startdate" && General.GetSaveDate(Request.Form[key].Trim()) == DBNull.Value))
                continue;
            bool comments = field.Groups[1].Value == "usercomments";
            DB.ExecuteNonQuery("UPDATE tblAssetUserRelations SET " + (comments ? "Comments" : "StartDate") + " = @value WHERE RelationID = @relation AND Userdomain = @domain AND Username = @username",
                DB.NewDBParameter("@value", comments ? (object)Request.Form[key].Trim() : General.GetSaveDate(Request.Form[key].Trim())),
                DB.NewDBParameter("@relation", int.Parse(field.Groups[2].Value)), DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@username", name));
        }
    }

    /// <summary>Sets the posted fields of the helpdesk user (one not posted keeps its value); with locks, also each field's lock from its checkbox.</summary>
    private void SaveHelpdeskFields(object userid, bool locks)
    {
        List<string> set = new List<string>();
        List<IDbDataParameter> values = new List<IDbDataParameter> { DB.NewDBParameter("@userid", userid) };
        foreach (string field in HelpdeskFields)
        {
            if (Request[field] == null)
                continue;
            set.Add(field + " = @" + field);
            values.Add(DB.NewDBParameter("@" + field, Request[field].Trim()));
            if (locks && field != "info")
                set.Add(field + "Lock = " + (Request[field + "lock"] == null ? "0" : "1"));
        }
        if (set.Count > 0)
            DB.ExecuteNonQuery("UPDATE htblusers SET " + string.Join(", ", set) + " WHERE userid = @userid", values.ToArray());
    }

    /// <summary>
    /// Stores the uploaded picture as userpictures/{domain}/{username}.jpg, the picture the console
    /// shows for the user, and bumps its thumbnail version; false when it was refused.
    /// </summary>
    private bool UploadImage(string domain, string name)
    {
        System.Drawing.Image image = null;
        try
        {
            if (PathName(domain) && PathName(name))
                image = System.Drawing.Image.FromStream(FileText.PostedFile.InputStream);
        }
        catch (Exception)
        {
        }
        if (image == null)
        {
            Response.Redirect(General.PathPrefix() + "UserActions.aspx?action=imgupload&username=" + HttpUtility.UrlEncode(name) + "&userdomain=" + HttpUtility.UrlEncode(domain) + "&error=" + HttpUtility.UrlEncode("The file is no picture."));
            return false;
        }
        using (image)
        {
            Directory.CreateDirectory(Server.MapPath("~/userpictures/" + domain));
            image.Save(Server.MapPath("~/userpictures/" + domain + "/" + name + ".jpg"), ImageFormat.Jpeg);
        }
        NewVersion(domain + "\\" + name);
        return true;
    }

    /// <summary>Bumps the thumbnail version of a user's picture (domain\username, or the userid of a helpdesk user).</summary>
    private void NewVersion(string key)
    {
        Dictionary<string, int> versions = (Dictionary<string, int>)Application["UserThumbnailVersions"];
        lock (versions)
            versions[key] = versions.ContainsKey(key) ? versions[key] + 1 : 1;
    }

    /// <summary>
    /// Resizes the helpdesk user's stored picture to "width" by "height" pixels: the directory user's
    /// userpictures/{domain}/{username}.jpg, else helpdesk/pictures/{userid}.jpg. Returns the text the page shows.
    /// </summary>
    private string ResizeImage(string uid)
    {
        int width, height;
        DataTable users = DB.ExecuteDataset("SELECT userid, userdomain, username FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", uid));
        if (users.Rows.Count == 0 || !int.TryParse(Request["width"], out width) || !int.TryParse(Request["height"], out height) || width < 1 || height < 1)
            return "Name the user and the size.";
        DataRow row = users.Rows[0];
        bool directory = PathName(row["userdomain"].ToString()) && PathName(row["username"].ToString());
        string file = Server.MapPath(directory ? "~/userpictures/" + row["userdomain"] + "/" + row["username"] + ".jpg" : "~/helpdesk/pictures/" + row["userid"] + ".jpg");
        if (!File.Exists(file))
            return "No picture is stored for this user.";
        using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(file))))
        using (System.Drawing.Bitmap resized = new System.Drawing.Bitmap(image, width, height))
            resized.Save(file, ImageFormat.Jpeg);
        NewVersion(directory ? row["userdomain"] + "\\" + row["username"] : row["userid"].ToString());
        return "The picture is resized to " + width + " x " + height + ".";
    }

    /// <summary>True when the name can be a folder or file name of its own (no separators, not "." or "..").</summary>
    internal static bool PathName(string name)
    {
        return name != "" && name != "." && name != ".." && name.IndexOfAny(new[] { '/', '\\', ':' }) < 0;
    }
}
