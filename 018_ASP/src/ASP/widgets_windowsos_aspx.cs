/*
 * Renders a dashboard widget listing assets grouped by operating system and service pack, each
 * entry showing an icon, a link to a detail report and a count. The page has no server controls:
 * FrameworkInitialize sets page options and a render delegate. __Render__control1 then checks the
 * user's permission, runs one SQL query and writes one entry per returned row. Session state is
 * available to the page read-only.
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

namespace ASP
{
    [System.Runtime.CompilerServices.CompilerGlobalScope]
    public class widgets_windowsos_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, 
        System.Web.SessionState.IRequiresSessionState, IHttpHandler

    {
        /// <summary>
        /// These statics are filled on the first construction and shared by all later instances.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;

        public widgets_windowsos_aspx()
        {
            AppRelativeVirtualPath = "~/Widgets/WindowsOS.aspx";
            if (!__initialized)
            {
                __stringResource = ReadStringResource();
                string[] dependencies = new string[1];
                dependencies[0] = "~/Widgets/WindowsOS.aspx";
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
            Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Typed shortcuts over Context.Profile and Context.ApplicationInstance; each cast throws
        /// InvalidCastException if the runtime object is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false means methods named like Page_Load are not hooked up to page events
        /// automatically.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        #region Control Tree Construction

        /// <summary>
        /// No child controls are added, so the whole output comes from the render delegate.
        /// </summary>
        private void __BuildControlTree(widgets_windowsos_aspx __ctrl)
        {
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();

            // Render method for __ctrl
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
  // The permission check is called before the query, so whatever it does for a user without
  // Permission.All happens before any data is read.
  GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.All);
    // The inner query counts assets with Assettype -1 and State 1, grouped per service pack and
    // per OS name; a missing SP counts as 0. Assets whose code has no tsysOS row fall into one
    // group per SP, labelled with the largest code among them. The outer join adds the display
    // name and icon, falling back to 'Win ' plus the code and seven10.png, and sorts by Sortorder,
    // placing rows without one last (treated as 9999).
    System.Data.DataTable dt = GARTATRO.DB.ExecuteDataset(@"SELECT OSCount.OS, OSCount.Servicepack, OSCount.Total, COALESCE (tsysOS.OSname, 'Win ' + OSCount.OS) AS Osname, COALESCE (tsysOS.Image, 'seven10.png') AS image 
                                        FROM (SELECT COALESCE (tblAssets.SP, 0) AS Servicepack, MAX(COALESCE (tblAssets.OScode, '0')) AS OS, COUNT(tblAssets.AssetID) AS Total FROM tblAssets 
                                        INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblassets.OScode WHERE (tblAssets.Assettype = - 1) 
                                        AND (tblAssetCustom.State = 1) GROUP BY COALESCE (tblAssets.SP, 0), COALESCE (tsysOS.OSname, '0')) OSCount 
                                        LEFT OUTER JOIN tsysOS ON OSCount.OS = tsysOS.OScode ORDER BY COALESCE (tsysOS.Sortorder, 9999)", new System.Data.IDbDataParameter[0]);
    // An empty result writes nothing at all, not even the style block.
    if (dt.Rows.Count > 0)
    {

          __w.Write(@"<style type=""text/css"">
                        #result li {float:left;width:175px;}    
                        #result ul {width:180px;}
                        
                        #result div {font-weight:normal;float:left;width:130px;white-space:nowrap;overflow:hidden;}
                        #result span {text-align:right;font-weight:normal;float:right;width:60px;display:block;}
                    </style>
                    <div style=""padding:20px 5px 10px 15px;"">
                            <div id=""result"">
                                ");
                        foreach (System.Data.DataRow r in dt.Rows)

                        {
          __w.Write(@"
                                    <div style=""width: 160px; float:left; white-space: nowrap; margin-right: 10px;"">
                                         <img src=""");
__w.Write(GARTATRO.General.PathPrefix());
__w.Write("images/");
__w.Write(HttpUtility.HtmlEncode(r["image"]));
__w.Write(@""" width=""10"" height=""10"" hspace=""2"" vspace=""2"" style=""float: left;"" />
                                                  ");

                                                      // The column alias is Osname, and DataRow name
                                                      // lookup falls back to a case-insensitive match, so
                                                      // OSName finds it. Rows named not scanned, in any
                                                      // letter case, get the fixed link in the else
                                                      // branch.
                                                      if (r["OSName"].ToString().ToLowerInvariant() != "not scanned")
                                                      {
          // This link uses PathPrefix, like the not-scanned link, so it resolves
          // against the site root.
          __w.Write("<a style=\"float: left;\" href=\"");
__w.Write(GARTATRO.General.PathPrefix());
__w.Write("report.aspx?det=Web50GetOSSP&amp;title=Computers with operating system ");
// The OS name and service pack are URL-encoded into the @OS and @SP query values, with &amp;
// standing for & inside the href attribute.
__w.Write(HttpUtility.UrlEncode(r["OSName"].ToString()));
__w.Write("&amp;@OS=");
__w.Write(HttpUtility.UrlEncode(r["OSName"].ToString()));
__w.Write("&amp;@SP=");
__w.Write(HttpUtility.UrlEncode(r["Servicepack"].ToString()));
__w.Write("\">");
}
                                                      else
                                                      {
          __w.Write("<a style=\"float: left;\" href=\"");
__w.Write(GARTATRO.General.PathPrefix());
__w.Write("report.aspx?det=Web50GetOSSP&amp;title=Computers with operating system not scanned&amp;@OS=Not%20scanned&amp;@SP=0\">\r\n                                            ");
}

 __w.Write(HttpUtility.HtmlEncode(r["OSName"]));
                                                    // The SP suffix appears only for a non-zero,
                                                    // non-empty service pack: a service pack of 2 adds "
                                                    // SP2", while 0 adds nothing.
                                                    if (r["Servicepack"].ToString() != "0" && r["Servicepack"].ToString()!="")
                                                    {
__w.Write(" SP");
__w.Write(HttpUtility.HtmlEncode(r["Servicepack"]));
 }
 __w.Write(" :</a> <b style=\"float: right;\">\r\n                                                ");
// The group's asset count is HTML-encoded and shown in bold at the right of the entry.
__w.Write(HttpUtility.HtmlEncode(r["Total"]));
__w.Write("</b>&nbsp;\r\n\r\n                                    </div>\r\n                                ");
 }

                    __w.Write("</div></div>");

            }


        }

        #endregion

        #region Initialize Method

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        #endregion

        #region Hash Validator

        public override int GetTypeHashCode()
        {
            return -1225848638;
        }

        #endregion

        public override void ProcessRequest(HttpContext context) { base.ProcessRequest(context); }
    }
}
