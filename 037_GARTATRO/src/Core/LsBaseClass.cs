using System.Collections.Generic;
using System.Data;
using GARTATRO;

/// <summary>
/// Base of the asset software pages: the asset's software, features, product keys, antivirus and
/// SQL Server data for ?AssetID=, each read on first use from the procedure of that view (the
/// procedure its export links name, with the same parameter).
/// </summary>
public class LsBaseClass : System.Web.UI.Page
{
    private readonly Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>();

    protected DataTable DsSoftware
    {
        get { return AssetTable("web50softwarescreen", "@assetid"); }
    }

    protected DataTable DsFeatures
    {
        get { return AssetTable("web50hwfeatures", "@assetid"); }
    }

    protected DataTable DsSerials
    {
        get { return AssetTable("web50hwSerials", "@comp"); }
    }

    protected DataTable DsAntivirus
    {
        get { return AssetTable("web50hwantivirus", "@assetid"); }
    }

    protected DataTable DsAntivirusSoftware
    {
        get { return AssetTable("web50hwantivirussoftware", "@assetid"); }
    }

    protected DataTable DsSqlServer
    {
        get { return AssetTable("web50hwsqlserver", "@assetid"); }
    }

    private DataTable AssetTable(string procedure, string parameter)
    {
        DataTable table;
        if (!tables.TryGetValue(procedure, out table))
        {
            table = DB.ExecuteObject(procedure, DB.NewDBParameter(parameter, Request["AssetID"]));
            tables[procedure] = table;
        }
        return table;
    }
}
