using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using System.Web.UI.WebControls;

    public partial class usersettings 
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm frmusersettings;    
    }
