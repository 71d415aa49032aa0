using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web;
using GARTATRO;
using GARTATRO.Enums;
using GARTATRO.WS.Exclude;

/// <summary>
/// The data behind the asset dialogs: what a dialog shows before Render writes it, the lists the
/// pickers load (getassets, showusers) and the saves; also the menus' rescans, wol, rescanwarranty,
/// removelocation and remove, and the asset form's checkAssetUniqueExisting. A dialog's form posts
/// back to its own action; "assetid" names the asset, or the assets separated by commas. A save
/// answers with a JsReturnObject; a refused upload comes back as the dialog with its error.
/// </summary>
public partial class AssetActions : System.Web.SessionState.IRequiresSessionState
{
    protected string comment = "";
    protected DataTable CustomFieldValues = new DataTable();

    /// <summary>The asset fields (tblAssetCustom) that a mass change may set, besides Custom1 to Custom20.</summary>
    private static readonly string[] ChangeableFields = { "State", "Manufacturer", "Model", "Serialnumber", "Contact", "Location", "Building", "Department", "Branchoffice", "BarCode", "OrderNumber", "PurchaseDate", "Warrantydate", "Comments" };

    /// <summary>The page has no markup file; its path is the one ResolveUrl works from.</summary>
    public AssetActions()
    {
        AppRelativeVirtualPath = "~/AssetActions.aspx";
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        string action = Request["action"];
        // The asset menus' actions, sent for the chosen assets.
        if (action == "rescans" || action == "wol")
        {
            GARTATRO.WS.Rescan.Load(this, e);
            return;
        }
        if (action == "removelocation")
        {
            GARTATRO.User.Current().CheckRoleRedirect(Permission.EditAssets);
            foreach (int asset in AssetIDs())
                DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE ChildAssetID = @asset AND Type = 14", DB.NewDBParameter("@asset", asset));
            return;
        }
        if (action == "rescanwarranty")
        {
            GARTATRO.User.Current().CheckRoleRedirect(Permission.RescanSingleComputers);
            // The scanning server takes the asset from its warranty queue.
            int queued = DB.ExecuteNonQuery("INSERT INTO tsysWarrantyQueue (AssetID, Queued) SELECT AssetID, GETDATE() FROM tblAssets WHERE AssetID = @asset", DB.NewDBParameter("@asset", Request["id"]));
            Response.Write(queued == 0 ? "No asset to rescan." : "Warranty rescan requested.");
            return;
        }
        if (action == "remove" || action == "checkAssetUniqueExisting")
        {
            GARTATRO.User.Current().CheckRoleRedirect(Permission.EditAssets);
            JsReturnObject answer = new JsReturnObject { ErrorType = "known" };
            int asset;
            if (action == "remove")
                RemoveAssets(AssetIDs());
            else if (int.TryParse(Request["assetid"], out asset))
                answer.Error = (answer.Emsg = editasset.UniqueRefusal(Request["assetunique"] ?? "", asset)) != "";
            Response.ContentType = "application/json";
            Response.Write(answer.GetJson());
            return;
        }
        if (!IsPostBack)
        {
            if (action == "editcomment")
                comment = Convert.ToString(DB.ExecuteScalar("SELECT Comment FROM tblAssetComments WHERE CommentID = @id", DB.NewDBParameter("@id", Request["id"])));
            else if (action == "assetfieldschange")
                CustomFieldValues = DB.ExecuteDataset("SELECT Customname, Displayname, Type, [Values], Info FROM tsysCustomNames ORDER BY Customname ASC");
            else if (action == "getassets")
                GetAssets();
            else if (action == "showusers")
                ShowUsers();
            return;
        }

        JsReturnObject r = new JsReturnObject();
        WebUser user = GARTATRO.User.Current();
        List<int> assets = AssetIDs();
        switch (action)
        {
            case "addcomment":
                user.CheckRoleRedirect(Permission.AssetCommentsAdd);
                foreach (int asset in assets)
                    DB.ExecuteNonQuery("INSERT INTO tblAssetComments (AssetID, Comment, AddedBy, AddedDate) VALUES (@asset, @comment, @by, GETDATE())",
                        DB.NewDBParameter("@asset", asset), DB.NewDBParameter("@comment", Request["txtcomment"]), DB.NewDBParameter("@by", user.WindowsName));
                break;
            case "editcomment":
                user.CheckRoleRedirect(Permission.AssetCommentsAdd);
                DB.ExecuteNonQuery("UPDATE tblAssetComments SET Comment = @comment WHERE CommentID = @id",
                    DB.NewDBParameter("@comment", Request["txtcomment"]), DB.NewDBParameter("@id", Request["id"]));
                break;
            case "addDoc":
                user.CheckRoleRedirect(Permission.DocumentationAddRemove);
                AddDoc(assets, user);
                break;
            case "addtogroup":
                user.CheckRoleRedirect(Permission.EditAssets);
                foreach (string group in (Request.Form.GetValues("AddToGroupSelect") ?? new string[0]))
                    foreach (int asset in assets)
                        DB.ExecuteNonQuery("INSERT INTO tblAssetGroupLink (AssetGroupID, AssetID) SELECT @group, @asset WHERE NOT EXISTS (SELECT 1 FROM tblAssetGroupLink WHERE AssetGroupID = @group AND AssetID = @asset)",
                            DB.NewDBParameter("@group", int.Parse(group)), DB.NewDBParameter("@asset", asset));
                break;
            case "assetfieldschange":
                user.CheckRoleRedirect(Permission.EditAssets);
                r.Emsg = ChangeFields(assets);
                r.Error = r.Emsg != "";
                break;
            case "addrelation":
                user.CheckRoleRedirect(Permission.EditAssets);
                AddRelation(assets);
                break;
            case "imgupload":
                user.CheckRoleRedirect(Permission.EditAssets);
                UploadImage(assets);
                break;
            case "addtolocation":
                user.CheckRoleRedirect(Permission.EditAssets);
                foreach (int asset in assets)
                {
                    IDbDataParameter[] p = { DB.NewDBParameter("@asset", asset), DB.NewDBParameter("@location", int.Parse(Request["locationSelect"])) };
                    // An asset is in one location at a time.
                    DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE ChildAssetID = @asset AND Type = 14", p);
                    DB.ExecuteNonQuery("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, KeyField, AssetID, posX, posY, rootasset) VALUES (@location, @asset, 14, @location, @asset, 0, 0, 0)", p);
                    // What the location map (location.aspx) reads of a placed asset.
                    DB.ExecuteNonQuery("UPDATE tblAssets SET Name = 'Location', State = 0, Icon = (SELECT AssetTypeIcon16 FROM tsysAssetTypes WHERE AssetType = tblAssets.Assettype) WHERE AssetID = @asset", p);
                }
                break;
            case "masseditinfo":
                user.CheckRoleRedirect(Permission.EditAssets);
                if (Request["seenit"] != null)
                    DB.ExecuteNonQuery("UPDATE TsysConfig SET MassEditInfo = 0");
                break;
            default:
                return;
        }
        Response.ContentType = "application/json";
        Response.Write(r.GetJson());
    }

    /// <summary>The assets named by "assetid" (one, or several separated by commas).</summary>
    private List<int> AssetIDs()
    {
        List<int> ids = new List<int>();
        int id;
        foreach (string part in (Request["assetid"] ?? "").Split(','))
            if (int.TryParse(part.Trim(), out id))
                ids.Add(id);
        return ids;
    }

    /// <summary>
    /// Deletes the assets with what hangs on them: the rows of every table with an AssetID column
    /// (the asset's own among them), its relations either side, its documents and its picture.
    /// </summary>
    private void RemoveAssets(List<int> assets)
    {
        DataTable tables = DB.ExecuteDataset(@"SELECT c.TABLE_NAME FROM INFORMATION_SCHEMA.COLUMNS c INNER JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME
            WHERE c.COLUMN_NAME = 'AssetID' AND t.TABLE_TYPE = 'BASE TABLE'");
        foreach (int asset in assets)
        {
            IDbDataParameter[] p = { DB.NewDBParameter("@asset", asset) };
            foreach (DataRow doc in DB.ExecuteDataset("SELECT DocID, Filename FROM tblAssetDocs WHERE AssetID = @asset", p).Rows)
                File.Delete(Server.MapPath("~/App_Data/assetdocs/" + doc["DocID"] + Path.GetExtension(doc["Filename"].ToString()).ToLowerInvariant()));
            File.Delete(Server.MapPath("~/assetpictures/" + asset + ".jpg"));
            DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE ChildAssetID = @asset OR ParentAssetID = @asset OR KeyField = @asset", p);
            foreach (DataRow table in tables.Rows)
                DB.ExecuteNonQuery("DELETE FROM " + table[0] + " WHERE AssetID = @asset", p);
        }
    }

    /// <summary>Sends the dialog back with the reason an upload was refused.</summary>
    private void Refuse(string error)
    {
        Response.Redirect(General.PathPrefix() + "AssetActions.aspx?action=" + HttpUtility.UrlEncode(Request["action"]) + "&assetid=" + HttpUtility.UrlEncode(Request["assetid"]) + "&error=" + HttpUtility.UrlEncode(error));
    }

    /// <summary>
    /// Keeps the uploaded document in App_Data/assetdocs under its DocID, one row in tblAssetDocs
    /// per asset; the display name is the file name when none is typed.
    /// </summary>
    private void AddDoc(List<int> assets, WebUser user)
    {
        string file = Path.GetFileName(fileup.PostedFile == null ? "" : fileup.PostedFile.FileName);
        if (file == "" || !General.AllowedExtensions.Contains(Path.GetExtension(file)))
        {
            Refuse("Select a document of an allowed type.");
            return;
        }
        string folder = Server.MapPath("~/App_Data/assetdocs/");
        Directory.CreateDirectory(folder);
        foreach (int asset in assets)
        {
            int docId;
            DB.ExecuteInsert("INSERT INTO tblAssetDocs (AssetID, Name, Filename, AddedBy, AddedDate) VALUES (@asset, @name, @file, @by, GETDATE())", out docId,
                DB.NewDBParameter("@asset", asset), DB.NewDBParameter("@name", txtdocname.Text.Trim() == "" ? file : txtdocname.Text.Trim()),
                DB.NewDBParameter("@file", file), DB.NewDBParameter("@by", user.WindowsName));
            fileup.PostedFile.SaveAs(folder + docId + Path.GetExtension(file).ToLowerInvariant());
        }
    }

    /// <summary>Stores the uploaded picture as assetpictures/{AssetID}.jpg and bumps its thumbnail version.</summary>
    private void UploadImage(List<int> assets)
    {
        Image image;
        try
        {
            image = Image.FromStream(FileText.PostedFile.InputStream);
        }
        catch (Exception)
        {
            Refuse("The file is no picture.");
            return;
        }
        using (image)
        {
            Directory.CreateDirectory(Server.MapPath("~/assetpictures/"));
            Dictionary<int, int> versions = (Dictionary<int, int>)Application["AssetThumbnailVersions"];
            foreach (int asset in assets)
            {
                image.Save(Server.MapPath("~/assetpictures/" + asset + ".jpg"), ImageFormat.Jpeg);
                lock (versions)
                    versions[asset] = versions.ContainsKey(asset) ? versions[asset] + 1 : 1;
            }
        }
    }

    /// <summary>
    /// Relates the assets to an asset ("relationasset", an AssetID) or a user ("relationuser",
    /// domain\username) with the relation type "typeSelect", from "startdate" with "comments".
    /// </summary>
    private void AddRelation(List<int> assets)
    {
        int other;
        string userName = Request["relationuser"] ?? "";
        foreach (int asset in assets)
        {
            IDbDataParameter[] p = { DB.NewDBParameter("@asset", asset), DB.NewDBParameter("@type", int.Parse(Request["typeSelect"])),
                DB.NewDBParameter("@start", General.GetSaveDate(Request["startdate"] ?? "")), DB.NewDBParameter("@comments", Request["comments"] ?? "") };
            if (int.TryParse(Request["relationasset"], out other))
                DB.ExecuteNonQuery("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, StartDate, Comments) VALUES (@asset, @other, @type, @start, @comments)",
                    p.Concat(new[] { DB.NewDBParameter("@other", other) }).ToArray());
            else if (userName.Contains("\\"))
                DB.ExecuteNonQuery("INSERT INTO tblAssetUserRelations (AssetID, Userdomain, Username, Type, StartDate, Comments) VALUES (@asset, @domain, @user, @type, @start, @comments)",
                    p.Concat(new[] { DB.NewDBParameter("@domain", userName.Substring(0, userName.IndexOf('\\'))), DB.NewDBParameter("@user", userName.Substring(userName.IndexOf('\\') + 1)) }).ToArray());
        }
    }

    /// <summary>
    /// Sets the posted fields on every asset: "field0", "value0", "field1", "value1" ... name a
    /// field (one of ChangeableFields or Custom1 to Custom20) and its new value; dates are typed in
    /// the user's date format. Returns the fields refused, or "".
    /// </summary>
    private string ChangeFields(List<int> assets)
    {
        List<string> refused = new List<string>();
        for (int i = 0; Request["field" + i] != null; i++)
        {
            string field = ChangeableFields.FirstOrDefault(f => f.Equals(Request["field" + i], StringComparison.OrdinalIgnoreCase));
            int custom;
            if (field == null && Request["field" + i].StartsWith("Custom", StringComparison.OrdinalIgnoreCase) && int.TryParse(Request["field" + i].Substring(6), out custom) && custom >= 1 && custom <= 20)
                field = "Custom" + custom;
            string text = Request["value" + i] ?? "";
            object value = field == "PurchaseDate" || field == "Warrantydate" ? (text == "" ? DBNull.Value : General.GetSaveDate(text)) : (object)text;
            if (field == null || value == DBNull.Value && text != "")
            {
                refused.Add(HttpUtility.HtmlEncode(Request["field" + i]));
                continue;
            }
            foreach (int asset in assets)
                DB.ExecuteNonQuery("UPDATE tblAssetCustom SET " + field + " = @value WHERE AssetID = @asset", DB.NewDBParameter("@value", value), DB.NewDBParameter("@asset", asset));
        }
        return refused.Count == 0 ? "" : "Not changed: " + string.Join(", ", refused);
    }

    /// <summary>The asset picker's rows: AssetID, name, type icon, type name, state, domain, IP address.</summary>
    private void GetAssets()
    {
        GARTATRO.User.Current().CheckRoleRedirect(Permission.ViewAssets);
        JsReturnObject r = new JsReturnObject();
        foreach (DataRow row in DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16, tsysAssetTypes.AssetTypename, tblAssetCustom.State, tblAssets.Domain, tblAssets.IPAddress
                FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                ORDER BY tblAssets.AssetName", true).Rows)
            r.AddedRows.Add(row.ItemArray.Select(v => HttpUtility.HtmlEncode(v.ToString())).ToArray());
        Response.ContentType = "application/json";
        Response.Write(r.GetJson());
    }

    /// <summary>
    /// The user picker's page: users of domain "dom" whose name holds "username", "display" per
    /// page, page "page" (from 1); rows of domain, username and display name. Emsg is the number of pages.
    /// </summary>
    private void ShowUsers()
    {
        GARTATRO.User.Current().CheckRoleRedirect(Permission.ViewUsers);
        int page, display;
        if (!int.TryParse(Request["page"], out page) || page < 1) page = 1;
        if (!int.TryParse(Request["display"], out display) || display < 1) display = 20;
        DataTable users = DB.ExecuteDataset(@"SELECT Userdomain, Username, Displayname FROM tblADusers
            WHERE (@dom = '' OR Userdomain = @dom) AND (Username LIKE @name OR Displayname LIKE @name) ORDER BY Username", true,
            DB.NewDBParameter("@dom", Request["dom"] ?? ""), DB.NewDBParameter("@name", "%" + (Request["username"] ?? "") + "%"));
        JsReturnObject r = new JsReturnObject();
        foreach (DataRow row in users.AsEnumerable().Skip((page - 1) * display).Take(display))
            r.AddedRows.Add(row.ItemArray.Select(v => HttpUtility.HtmlEncode(v.ToString())).ToArray());
        r.Emsg = ((users.Rows.Count + display - 1) / display).ToString();
        Response.ContentType = "application/json";
        Response.Write(r.GetJson());
    }
}
