using System;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace GARTATRO.Widgets
{
    /// <summary>
    /// The bookmarks widget: links kept in the state as &lt;bookmarks&gt;&lt;b&gt;&lt;title/&gt;&lt;link/&gt;&lt;/b&gt;…&lt;/bookmarks&gt;. The edit
    /// panel posts title1, link1 … up to the number in the hidden field nrBookmarks; a bookmark
    /// without a link is left out.
    /// </summary>
    public static class Bookmarks
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, out XElement bookmarks, out HiddenField nrBookmarks)
        {
            BaseControl page = WidgetState.Of(WidgetForm);
            nrBookmarks = (HiddenField)WidgetForm.FindControl("nrBookmarks");
            int posted;
            if (page.IsPostBack && int.TryParse(nrBookmarks.Value, out posted))
            {
                XElement list = new XElement("bookmarks");
                for (int i = 1; i <= posted; i++)
                {
                    string link = (page.Request.Form["link" + i] ?? "").Trim();
                    if (link != "") list.Add(new XElement("b", new XElement("title", (page.Request.Form["title" + i] ?? "").Trim()), new XElement("link", link)));
                }
                if (page.State.Element("bookmarks") != null) page.State.Element("bookmarks").Remove();
                page.State.Add(list);
                WidgetState.Save(page);
            }
            bookmarks = page.State.Element("bookmarks") ?? new XElement("bookmarks");
            nrBookmarks.Value = bookmarks.Elements("b").Count().ToString();
        }
    }
}
