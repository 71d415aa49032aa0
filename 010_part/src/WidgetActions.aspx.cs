/*
 * Checks the Customization permission on each load, then creates a fresh Icons list and lets the
 * by-ref load call fill it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

public partial class configuration_Widgets_WidgetActions : GARTATRO.NoViewStatePage
{
    public List<string> Icons;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Customization);
        
        // Icons has no initializer, so it is created here on each request.
        Icons = new List<string>();
        
        GARTATRO.CF.WidgetActions.Load(ref Icons);

    }
    
}
