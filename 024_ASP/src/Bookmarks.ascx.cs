/*
 * Code-behind for a bookmarks control: on load it turns away users who neither hold the bookmarks
 * widget permission nor are agents, captions the save button, then has Widgets.Bookmarks.Load fill
 * the form, bookmark XML and hidden count.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using GARTATRO;
using Enums = GARTATRO.Enums;
using Widgets = GARTATRO.Widgets;

public partial class Controls_bookmarks : BaseControl
{
    public XElement bookmarks;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!User.Current().IsInRole(Enums.Permission.ViewBookmarksWidget) && !User.Current().IsAgent())
        {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Enums.Permission.ViewBookmarksWidget) + "%20or%20Agent%20Permissions");
        }

        save.Text = Tr.Do("Save Settings");

        // Both out fields are assigned here, so they hold data only after Page_Load.
        Widgets.Bookmarks.Load(sender, e, ref WidgetForm, out bookmarks, out nrBookmarks);
    }

    protected HiddenField nrBookmarks;
    protected Button save;
    protected HtmlForm WidgetForm;
}
