using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// The "add dashboard tab" dialog: the tab name and, for users who may alter global tabs, the
/// choice to make the tab global (on every user's dashboard). The dashboard sends both to
/// WidgetHandler.ashx?MethodName=AddTabs.
/// </summary>
public class AddTabs : GARTATRO.NoViewStatePage
{
    protected HtmlForm form1;
    protected TextBox txtTabs;
    protected Panel globalConfig;
    protected CheckBox isGlobal;

    protected void Page_Load(object sender, EventArgs e)
    {
        globalConfig.Visible = GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.GlobalTabs);
    }
}
