/*
 * Handles the asset import upload. Page_Load requires the ManageAssets permission and turns off
 * caching. On a postback with a non-empty file it parses the file as CSV and stores the rows in
 * the IACSV session entry; any other request clears that entry.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using GARTATRO;
using Enums = GARTATRO.Enums;


public class AssetsImport : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.TextBox TextbrowseOverlap;
    protected System.Web.UI.HtmlControls.HtmlInputFile FileImportAssets;
    protected System.Web.UI.HtmlControls.HtmlGenericControl assetImportResults;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Enums.Permission.ManageAssets);
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        // Together with the no-cache headers above, Expires = -1 marks the response as already
        // expired.
        Response.Expires = -1;
        if (IsPostBack && FileImportAssets.PostedFile.ContentLength > 0)
        {
            FileImportAssets.Disabled = true;


            // The entry is cleared first, so a parse that returns no rows leaves it null rather
            // than holding rows from an earlier upload.
            Session["IACSV"] = null;

            // An empty result from ParseCSV takes the else branch and is reported with the
            // too-many-lines message. For example, an input with no lines leaves IACSV null and
            // shows that red text.
            List<string[]> CSV = General.ParseCSV(FileImportAssets.PostedFile.InputStream, 10001);

            if (CSV.Count > 0)
            {
                Session["IACSV"] = CSV;

                TextbrowseOverlap.Text = FileImportAssets.PostedFile.FileName;
                assetImportResults.InnerHtml = "";

            }
            else
                assetImportResults.InnerHtml = "<span style=\"color:red;\">Too many lines in the imported file, maximum is 10000.</span>";

            FileImportAssets.Disabled = false;
        }
        else
        {
            Session["IACSV"] = null;
        }

    }
    public DataTable Dsname;
    public DataTable Dsspace;
    public DataTable Dssql;
    public Dictionary<string, long> Size;
    public int Schemaversion;
    public int TotalAssets;
    public bool DefaultPassword;
    public bool ShrinkLog;
}
