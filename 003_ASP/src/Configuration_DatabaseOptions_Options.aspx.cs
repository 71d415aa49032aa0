using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Enums;

/// <summary>
/// Configuration/DatabaseOptions/Options.aspx: the actions of the database options and of the
/// asset import (CF.Databaseoptions.Load). The asset import answers in litData; getsizes lists
/// the tables with their sizes.
/// </summary>
public class Configuration_DatabaseOptions_Options : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected Literal litData;
    public DataTable dsTableSpace = new DataTable();
    public Dictionary<string, long> size = new Dictionary<string, long>();

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        litData = new Literal();
        litData.ID = "litData";
        Controls.Add(litData);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Importing assets is for the asset managers, as on the import page.
        if (Request["action"] == "assetimports") GARTATRO.User.Current().CheckRoleRedirect(Permission.ManageAssets);
        GARTATRO.CF.Databaseoptions.Load(ref dsTableSpace, ref size);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        litData.RenderControl(writer);
        if (Request["action"] != "getsizes")
            return;
        writer.Write("<table>");
        foreach (DataRow row in dsTableSpace.Rows)
        {
            writer.Write("<tr>");
            foreach (object cell in row.ItemArray)
                writer.Write("<td>" + HttpUtility.HtmlEncode(cell) + "</td>");
            writer.Write("</tr>");
        }
        foreach (KeyValuePair<string, long> table in size)
            writer.Write("<tr><td>" + HttpUtility.HtmlEncode(table.Key) + "</td><td>" + table.Value + "</td></tr>");
        writer.Write("</table>");
    }
}
