using System;
using System.Data;
using System.Web.UI;

namespace GARTATRO
{
    /// <summary>
    /// Base of the scanning methods action page, which renders plain HTML forms for the dialogs:
    /// CF.ScanningServerActions.Load carries out the requested action and fills what the forms show.
    /// </summary>
    public class JavaScriptless : Page, System.Web.SessionState.IRequiresSessionState
    {
        protected DataTable AssetTypes;
        protected DataTable assetGroups;
        protected DataTable Reports;
        protected DataRow CurrentInformation;
        protected DataTable OUFilters;
        protected DataTable SiteFilters;
        protected DataRow CurrentDomainController;

        protected override void OnLoad(EventArgs e)
        {
            CF.ScanningServerActions.Load(ref AssetTypes, ref assetGroups, ref Reports, ref CurrentInformation, ref OUFilters, ref SiteFilters, ref CurrentDomainController);
            base.OnLoad(e);
        }
    }
}
