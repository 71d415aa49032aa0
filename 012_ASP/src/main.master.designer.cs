using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class main
{
    
    protected global::System.Web.UI.HtmlControls.HtmlMeta master_xuaCompatibleMeta;

    protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

    protected global::System.Web.UI.HtmlControls.HtmlHead master_Head;

    protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;

    protected global::System.Web.UI.HtmlControls.HtmlForm serverform;
}
