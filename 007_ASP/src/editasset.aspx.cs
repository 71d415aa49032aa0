using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using GARTATRO;
using GARTATRO.Enums;
using GARTATRO.WS.Exclude;

/// <summary>
/// The asset form (editasset.aspx?AssetID=, or ?new=1 for a new asset): the choices it offers,
/// and the save. The form posts back to this page; the save answers with a JsReturnObject whose
/// Emsg is the asset's ID. It stores nothing unless chksm is the checksum of the posted asset
/// name, and refuses a name (domain\name) that another asset already has.
/// </summary>
public class editasset : NoViewStatePage
{
    public int Tel;
    public DataTable DsStatelist = new DataTable();
    public DataTable DsAssetTypes = new DataTable();
    public DataTable DsScanservers = new DataTable();
    public DataTable DsGroups = new DataTable();
    public DataTable DsAllGroups = new DataTable();
    public DataTable DsRelationTypes = new DataTable();
    public List<string> DsManufacturers = new List<string>();
    public List<string> DsModels = new List<string>();

    /// <summary>Fields of tblAssets and tblAssetCustom, each edited in the form field of its own name.</summary>
    private static readonly string[] AssetText = { "AssetName", "Domain", "IPAddress", "Mac", "DNSName", "FQDN", "Description", "Scanserver" };
    private static readonly string[] AssetChecks = { "AssetNameLock", "AssettypeLock", "ManualMAC", "DescriptionLock", "PreventCleanup" };
    private static readonly string[] CustomText = { "Manufacturer", "Model", "Serialnumber", "SystemSKU", "Contact", "Location", "Building", "Department", "Branchoffice", "BarCode", "OrderNumber", "Comments" };
    private static readonly string[] CustomDates = { "PurchaseDate", "Warrantydate", "LastPatched", "LastFullbackup", "LastFullimage" };
    private static readonly string[] CustomChecks = { "ManufacturerLock", "ModelLock", "SerialnumberLock", "LockSystemSKU", "ContactLock", "LocationLock", "PurchaseDateLock", "WarrantyDateLock" };

    /// <summary>The save's answer; while set, the page writes it instead of the form.</summary>
    private string answer;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.EditAssets);
        if (Request.HttpMethod == "POST")
        {
            answer = Save().GetJson();
            Response.ContentType = "application/json";
            return;
        }
        IDbDataParameter[] asset = { DB.NewDBParameter("@assetid", Request["AssetID"]) };
        DsStatelist = DB.ExecuteDataset("SELECT State, Statename FROM tblState ORDER BY State", true);
        DsAssetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename", true);
        DsScanservers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername", true);
        DsGroups = DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup FROM tblAssetGroupLink INNER JOIN tblAssetGroups ON tblAssetGroups.AssetGroupID = tblAssetGroupLink.AssetGroupID
            WHERE tblAssetGroupLink.AssetID = @assetid ORDER BY tblAssetGroups.AssetGroup", true, asset);
        // Dynamic groups fill themselves, and the asset's own groups are listed apart.
        DsAllGroups = DB.ExecuteDataset(@"SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE ISNULL(Dynamic, 0) = 0
            AND AssetGroupID NOT IN (SELECT AssetGroupID FROM tblAssetGroupLink WHERE AssetID = @assetid) ORDER BY AssetGroup", true, asset);
        DsRelationTypes = DB.ExecuteDataset("SELECT RelationTypeID, RelationTypeIcon16 AS iconType, Name FROM tsysAssetRelationTypes WHERE RelationTypeID <> 14 ORDER BY Name", true);
        DsManufacturers = Column("SELECT DISTINCT Manufacturer FROM tblAssetCustom WHERE Manufacturer <> '' ORDER BY Manufacturer");
        DsModels = Column("SELECT DISTINCT Model FROM tblAssetCustom WHERE Model <> '' ORDER BY Model");
    }

    private static List<string> Column(string sql)
    {
        return DB.ExecuteDataset(sql, true).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
    }

    protected override void Render(HtmlTextWriter writer)
    {
        if (answer == null)
            base.Render(writer);
        else
            writer.Write(answer);
    }

    private JsReturnObject Save()
    {
        JsReturnObject r = new JsReturnObject { ErrorType = "known" };
        NameValueCollection form = Request.Form;
        string name = (form["AssetName"] ?? "").Trim();
        string domain = (form["Domain"] ?? "").Trim();
        string unique = (domain == "" ? "" : domain + "\\") + name;
        int assetId, type, state;
        bool isNew = !int.TryParse(Request["AssetID"], out assetId);
        if (!General.ValidChecksum(form["chksm"], form["AssetName"]))
            r.Emsg = "The form was not sent whole; nothing is saved.";
        else if (name == "")
            r.Emsg = "Fill in the asset name.";
        else if (!int.TryParse(form["assettype"], out type))
            r.Emsg = "Choose an asset type.";
        else if ((r.Emsg = UniqueRefusal(unique, assetId)) == "")
        {
            if (isNew)
            {
                DB.ExecuteInsert("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Firstseen, Lastseen) VALUES (@name, @unique, @type, GETDATE(), GETDATE())", out assetId,
                    DB.NewDBParameter("@name", name), DB.NewDBParameter("@unique", unique), DB.NewDBParameter("@type", type));
                DB.ExecuteNonQuery("INSERT INTO tblAssetCustom (AssetID, State) VALUES (@assetid, 1)", DB.NewDBParameter("@assetid", assetId));
                MoveTempPicture(form["tempid"], assetId);
            }
            List<IDbDataParameter> asset = Fields(form, AssetText, AssetChecks, new string[0]);
            asset.Add(DB.NewDBParameter("@AssetUnique", unique));
            asset.Add(DB.NewDBParameter("@Assettype", type));
            Update("tblAssets", asset, assetId);
            List<IDbDataParameter> custom = Fields(form, CustomText, CustomChecks, CustomDates);
            custom.Add(DB.NewDBParameter("@State", int.TryParse(form["state"], out state) ? state : 1));
            DataTable customNames = ((assetmaster)Master).DsCustomNames;
            for (int i = 1; i <= 20 && i <= customNames.Rows.Count; i++)
                custom.Add(DB.NewDBParameter("@Custom" + i, CustomValue(customNames.Rows[i - 1]["Type"].ToString(), form["customfield" + i])));
            Update("tblAssetCustom", custom, assetId);
            SaveGroups(form.GetValues("assetgroups"), assetId);
            SaveRelations(form, assetId);
            if (type == 66)
                Asset.PlaceLocation(assetId);
            r.Emsg = assetId.ToString();
            return r;
        }
        r.Error = true;
        return r;
    }

    /// <summary>Why the name (domain\name) may not be given to the asset: another asset has it; else "".</summary>
    public static string UniqueRefusal(string unique, int assetId)
    {
        return Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetUnique = @unique AND AssetID <> @assetid",
            DB.NewDBParameter("@unique", unique), DB.NewDBParameter("@assetid", assetId))) > 0 ? "Asset '" + unique + "' already exists." : "";
    }

    /// <summary>The parameters (@column) of the posted fields: text trimmed, dates in the user's format, checkboxes ticked or not.</summary>
    private static List<IDbDataParameter> Fields(NameValueCollection form, string[] text, string[] checks, string[] dates)
    {
        List<IDbDataParameter> parameters = new List<IDbDataParameter>();
        foreach (string column in text)
            parameters.Add(DB.NewDBParameter("@" + column, (form[column] ?? "").Trim()));
        foreach (string column in checks)
            parameters.Add(DB.NewDBParameter("@" + column, !string.IsNullOrEmpty(form[column])));
        foreach (string column in dates)
            parameters.Add(DB.NewDBParameter("@" + column, General.GetSaveDate((form[column] ?? "").Trim())));
        return parameters;
    }

    /// <summary>Sets each parameter's column (its name without @) of the asset's row.</summary>
    private static void Update(string table, List<IDbDataParameter> parameters, int assetId)
    {
        string sql = "UPDATE " + table + " SET " + string.Join(", ", parameters.Select(p => p.ParameterName.Substring(1) + " = " + p.ParameterName)) + " WHERE AssetID = @assetid";
        parameters.Add(DB.NewDBParameter("@assetid", assetId));
        DB.ExecuteNonQuery(sql, parameters.ToArray());
    }

    /// <summary>A custom field as stored: a ticked checkbox (type 3) is "yes", a date (type 2) yyyy-MM-dd, anything else its text.</summary>
    private static string CustomValue(string type, string value)
    {
        value = (value ?? "").Trim();
        if (type == "3")
            return value == "" ? "" : "yes";
        if (type == "2")
        {
            object date = General.GetSaveDate(value);
            return date is DateTime ? ((DateTime)date).ToString("yyyy-MM-dd") : "";
        }
        return value;
    }

    /// <summary>The asset's static groups become the posted ones.</summary>
    private static void SaveGroups(string[] groups, int assetId)
    {
        DB.ExecuteNonQuery("DELETE FROM tblAssetGroupLink WHERE AssetID = @assetid", DB.NewDBParameter("@assetid", assetId));
        int group;
        foreach (string value in (groups ?? new string[0]).Distinct())
            if (int.TryParse(value, out group))
                DB.ExecuteNonQuery("INSERT INTO tblAssetGroupLink (AssetGroupID, AssetID) VALUES (@group, @assetid)", DB.NewDBParameter("@group", group), DB.NewDBParameter("@assetid", assetId));
    }

    /// <summary>
    /// The comments and start dates of the asset's relations: comments{id} and startdateasset{id}
    /// for relations to assets, usercomments{id} and startdate{id} for relations to users.
    /// </summary>
    private static void SaveRelations(NameValueCollection form, int assetId)
    {
        foreach (string key in form.AllKeys)
        {
            Match field = Regex.Match(key ?? "", "^(comments|startdateasset|usercomments|startdate)([0-9]{1,9})$");
            if (!field.Success)
                continue;
            bool comments = field.Groups[1].Value.EndsWith("comments");
            string sql = field.Groups[1].Value == "comments" || field.Groups[1].Value == "startdateasset"
                ? "UPDATE tblAssetRelations SET {0} = @value WHERE RelationID = @relation AND (ParentAssetID = @assetid OR ChildAssetID = @assetid)"
                : "UPDATE tblAssetUserRelations SET {0} = @value WHERE RelationID = @relation AND AssetID = @assetid";
            DB.ExecuteNonQuery(string.Format(sql, comments ? "Comments" : "StartDate"), DB.NewDBParameter("@value", comments ? (object)form[key].Trim() : General.GetSaveDate(form[key].Trim())),
                DB.NewDBParameter("@relation", int.Parse(field.Groups[2].Value)), DB.NewDBParameter("@assetid", assetId));
        }
    }

    /// <summary>A picture uploaded for a new asset is kept under the form's tempid until the asset has its ID.</summary>
    private void MoveTempPicture(string tempId, int assetId)
    {
        int temp;
        if (!int.TryParse(tempId, out temp))
            return;
        string picture = Server.MapPath("~/assetpictures/" + temp + ".jpg");
        if (File.Exists(picture))
            File.Move(picture, Server.MapPath("~/assetpictures/" + assetId + ".jpg"));
    }
}
