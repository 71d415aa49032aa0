namespace ASP
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using GARTATRO.Enums;

    /// <summary>
    /// Credential picker pop-up (Scanning/Credentials/SelectCredential.aspx). On the first GET it
    /// lists the credentials that CF.Credentialsactions.SelectLoad offers for the mapping in the
    /// query ("type", "mtype", "id", "new"); the posted choice is saved by SelectLoad, which
    /// answers with JSON.
    /// </summary>
    public class scanning_credentials_selectcredential_aspx : GARTATRO.NoViewStatePage
    {
        protected HtmlForm frmSelectCredential;

        /// <summary>The credentials to choose from, filled by SelectLoad.</summary>
        public DataTable Credentials = new DataTable();

        public scanning_credentials_selectcredential_aspx()
        {
            AppRelativeVirtualPath = "~/Scanning/Credentials/SelectCredential.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            frmSelectCredential = new HtmlForm();
            frmSelectCredential.ID = "frmSelectCredential";
            frmSelectCredential.Attributes["class"] = "frmConfigPopup";
            frmSelectCredential.SetRenderMethodDelegate(RenderSelectForm);
            Controls.Add(frmSelectCredential);
            SetRenderMethodDelegate(RenderPage);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            GARTATRO.User.Current().CheckRoleRedirect(Permission.Credentials);
            Credentials = GARTATRO.CF.Credentialsactions.SelectLoad(this, e);
        }

        /// <summary>A postback writes only SelectLoad's JSON, so nothing is rendered then.</summary>
        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            if (!IsPostBack)
            {
                container.Controls[0].RenderControl(writer);
            }
        }

        /// <summary>
        /// One checkbox per credential; "selected" carries the ticked CredIDs back as a JSON array.
        /// </summary>
        private void RenderSelectForm(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n<table id=\"SelectCredentialTable\">\r\n");
            foreach (DataRow row in Credentials.Rows)
            {
                writer.Write("<tr><td><input type=\"checkbox\" class=\"selectcredential\" name=\"credential\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(row["CredID"]));
                writer.Write("\"/></td><td><img src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/");
                writer.Write(HttpUtility.HtmlEncode(GARTATRO.CF.Credentialsactions.GetType(row["Credtype"]).StartsWith("SNMP") ? "SNMP" : GARTATRO.CF.Credentialsactions.GetType(row["Credtype"]).Replace(" ", "")));
                writer.Write("16.png\" width=\"16\" height=\"16\"/></td><td>");
                writer.Write(HttpUtility.HtmlEncode(row["Credname"]));
                writer.Write("</td><td>");
                writer.Write(HttpUtility.HtmlEncode(row["Username"]));
                writer.Write("</td></tr>\r\n");
            }
            writer.Write("</table>\r\n<input type=\"hidden\" name=\"selected\" value=\"\"/>\r\n");
        }
    }
}
