/*
 * Replaces the page's rendering with a delegate that only sets no-cache headers, so rendering adds
 * no markup after the base class's initialization.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;

namespace ASP
{
    public class widgets_widgetactions_aspx : global::Widgets_widgetactions
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(PageRender);
        }

        private void PageRender(HtmlTextWriter writer, Control container)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
        }
    }
}
