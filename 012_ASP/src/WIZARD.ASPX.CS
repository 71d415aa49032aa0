using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using System.Web.UI.WebControls;


    public partial class Wizard 
    {
        protected global::System.Web.UI.WebControls.TextBox IPstart;
        protected global::System.Web.UI.WebControls.TextBox IPend;
        protected global::System.Web.UI.WebControls.CheckBox ScanIP;
        protected global::System.Web.UI.WebControls.CheckBox ScanDom;
        protected global::System.Web.UI.WebControls.Label lblDomain;
        protected global::System.Web.UI.WebControls.TextBox WinPass;
        protected global::System.Web.UI.WebControls.TextBox SNMPcom;
        protected global::System.Web.UI.WebControls.TextBox SSHUsername;
        protected global::System.Web.UI.WebControls.TextBox SSHPass;
        protected global::System.Web.UI.WebControls.TextBox VMwareUsername;
        protected global::System.Web.UI.WebControls.TextBox VMwarePass;
        protected global::System.Web.UI.WebControls.RadioButtonList dateformat;
        protected global::System.Web.UI.HtmlControls.HtmlForm frmwizard;    
    }
