using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace GARTATRO.UI
{
    public static class Css
    {
        /// <summary>Links a style sheet (a path under the site's root) into the current page's head.</summary>
        public static void Add(string path)
        {
            Page page = HttpContext.Current.Handler as Page;
            if (page == null || page.Header == null) return;
            HtmlLink link = new HtmlLink { Href = General.PathPrefix() + path };
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            page.Header.Controls.Add(link);
        }
    }
}
