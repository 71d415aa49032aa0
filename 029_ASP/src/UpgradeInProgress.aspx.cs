/*
 * Answers polling requests made while a schema upgrade runs, choosing the branch by the "action"
 * request value compared case-insensitively. The "checkready" branch places a new credential
 * encryption object in application state once the service is ready. It then writes three
 * comma-separated fields: the schema-up-to-date flag, the readiness flag and the current schema
 * number. The "schema" branch reads the stored schema version into CurrentSchema, or sets -1 when
 * no usable row comes back.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;

public partial class UpgradeInProgress : GARTATRO.NoViewStatePage
{
    public int CurrentSchema;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["action"] != null && Request["action"].ToLower() == "checkready")
        {
            if (GARTATRO.General.ServiceReady()) Application["CredentialEncryption"] = new GARTATRO.CredentialEncryption();
            // ServiceReady is called again here, so the second field comes from a fresh check
            // rather than from the one above.
            Response.Write(GARTATRO.General.SchemaVersionUpToDate(out CurrentSchema) + "," + GARTATRO.General.ServiceReady() + "," + CurrentSchema);
        }
        else if(Request["action"] != null && Request["action"].ToLower() == "schema")
        {
            DataTable dtb = new DataTable();
            try
            {
                dtb = GARTATRO.DB.ExecuteDataset("select schemaversion from tsysconfig");
            }
            catch (Exception ex)
            {
                // Code stays 0 when the exception is not the provider's type or the flag lookup
                // fails. The error is then swallowed, dtb stays empty and CurrentSchema falls back
                // to -1.
                int Code = 0;
                try
                {
                    if ((bool)HttpContext.Current.Application["IsSqlServer"])
                    {
                        SqlException Exc = ex as SqlException;
                        if (Exc != null) Code = Exc.Number;
                    }
                    else
                    {
                        SqlCeException Exc = ex as SqlCeException;
                        if (Exc != null) Code = Exc.NativeError;
                    }
                }
                catch { }

                //Invalid username or password OR Server Does not exist or access denied. OR Cannot open database "Lansweeper" requested by the login OR system busy
                if (Code == 18456 || Code == -1 || Code == 25104 || Code == 25017) throw;
            }

            if (dtb.Rows.Count > 0 && dtb.Columns.Contains("schemaversion") && dtb.Rows[0]["schemaversion"] != null) CurrentSchema = (int)dtb.Rows[0]["schemaversion"];
            else CurrentSchema = -1;
        }
    }
}
