/*
 * Gathers scan status for a widget: the scan queue, joined to client records, is read when the
 * page object is built, before Page_Load runs. Page_Load then checks permission, counts servers
 * with work in progress, refreshes queue counts for servers that are up, derives a disk bar colour
 * and width, and sets license-size and asset-recommendation flags.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARTATRO;

public partial class Widgets_scanstatus : System.Web.UI.Page
{
    protected bool Serverdown;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!User.Current().IsInRole(GARTATRO.Enums.Permission.ViewScanstatus) && !User.Current().IsAgent())
        {
            Response.Redirect("noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(GARTATRO.Enums.Permission.ViewScanstatus));
        }

        GARTATRO.UI.Css.Add("css/scanstatus.css?v2");

        int scancnt = 0;

        //Scanstatus
        if (DsScanqueue.Rows.Count > 0)
        {
            foreach (DataRow dr in DsScanqueue.Rows)
            {
                // Overwritten for every row, so after the loop Serverdown reflects only the last
                // server.
                Serverdown = General.ServiceDown(dr["servername"].ToString());
                if (Convert.ToInt32(dr["cpuInprocess"]) > 0 ||
                    Convert.ToInt32(dr["IPInprocess"]) > 0)
                {
                    scancnt = scancnt + 1;
                }

                if (!Serverdown)
                {
                    Codeshare.updateinqueuecnt(dr["servername"].ToString());
                }
            }
        }
        else
        {
            GARTATRO.MsSql.Update("UPDATE dbo.tblProperties SET value='' WHERE scanname='Diskfull'");
        }

        if (Used > 0)
        {
            Barcolor = "G";
            // Free space at or below 20% of the total turns the bar O and at or below 10% turns it
            // R, with the later check winning. Example: Totalsize 1000 and Free 150 give O, and
            // Barsize is 85 + 0.5 rounded to 86.
            if (Free <= (Totalsize * 0.2))
            {
                Barcolor = "O";
            }
            if (Free <= (Totalsize * 0.1))
            {
                Barcolor = "R";
            }
            Barsize = Convert.ToInt32(0.5 + (100 * (1 - (double)Free / Totalsize)));
        }

        if ((int)User.Current().License.Edition == 1)
        {
            // Headroom is the largest licensed asset count minus the assets already stored, and
            // 1000 or more sets the size warning.
            long assetimport = GARTATRO.MsSql.ExecuteScalar<long>("SELECT ISNULL(MAX(Nr_assets), 0) FROM tblLicenses_Online",88) 
                - GARTATRO.MsSql.ExecuteScalar<long>("SELECT COUNT(*) FROM dbo.tblAssets");
            ShowSizeWarning = (assetimport >= 1000);
        }

        // Skipped when it is morning and this session has already shown the recommendation, and
        // also unless Diskfull reads 0. The session flag is set before the query runs.
        if (!(DateTime.Now.ToString("tt") == "AM" && (Session["assetreccshown"] as string) == "yes") && MsSql.ExecuteScalar<long>("SELECT Value FROM tblProperties WHERE scanname='Diskfull'") == 0)
        {
            Session["assetreccshown"] = "yes";
            AssetRecommedation = GARTATRO.MsSql.ExecuteScalar<long>("SELECT COUNT(0) FROM tblAssets WHERE AssetType=16 AND IPaddressString!='127.0.0.1'") > 0;
        }
    }


    protected long Used;
    protected DataTable DsScanqueue = MsSql.GetTable("SELECT q.*, c.AssetType FROM tblScanqueue q JOIN tblClients c ON c.clientname=q.servername");
    protected long Totalsize;
    protected long Free;
    protected string Barcolor = "G";
    protected int Barsize;
    protected bool ShowSizeWarning;
    protected bool AssetRecommedation;
}
