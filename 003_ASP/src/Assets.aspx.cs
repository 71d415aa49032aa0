/*
 * Prepares data for the asset list page. Page_Load first calls CheckRoleRedirect with ViewAssets,
 * then passes seven fields by ref to WS.Assets.Load, which can fill or replace each of them for
 * the markup to read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARTATRO;
using WS = GARTATRO.WS;
using Enums = GARTATRO.Enums;

public class Assets : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    
    /// <summary>
    /// The tables start out empty rather than null, so they are usable even if Load leaves them
    /// unchanged.
    /// </summary>
    public DataTable CustomTypesTable = new DataTable();
    public DataTable states = new DataTable();
    public DataTable assettypes = new DataTable();
    public DataTable scanservers = new DataTable();
    public bool showMassEditInfo;
    public bool multipleScanservers;
    public int licensedAssets;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Enums.Permission.ViewAssets);
        WS.Assets.Load(ref CustomTypesTable, ref states, ref showMassEditInfo, ref multipleScanservers, ref assettypes, ref scanservers, ref licensedAssets);
    }
}
