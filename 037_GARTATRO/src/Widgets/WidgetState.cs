using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace GARTATRO.Widgets
{
    /// <summary>
    /// A widget's settings: the state XML of its tsysWebTabControls row (BaseControl.State), which
    /// the widget's edit panel changes by posting its form back to the widget page.
    /// </summary>
    internal static class WidgetState
    {
        /// <summary>The widget page that a control of it belongs to.</summary>
        internal static BaseControl Of(Control control)
        {
            return (BaseControl)control.Page;
        }

        /// <summary>A setting, or defaultValue when the widget has none.</summary>
        internal static string Get(BaseControl page, string name, string defaultValue)
        {
            XElement element = page.State.Element(name);
            return element == null ? defaultValue : element.Value;
        }

        /// <summary>Sets the settings (name, value, name, value …) and stores the state.</summary>
        internal static void Save(BaseControl page, params string[] settings)
        {
            for (int i = 0; i + 1 < settings.Length; i += 2)
            {
                page.State.SetElementValue(settings[i], settings[i + 1] ?? "");
            }
            DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET state = @p1 WHERE TabControlID = @p2", DB.NewDBParameter("@p1", page.State.ToString(SaveOptions.DisableFormatting)), DB.NewDBParameter("@p2", int.Parse(page.TabControlID)));
        }

        /// <summary>
        /// The value posted for a list. The widgets add their list items in Page_Load, after the
        /// framework has read the form, so the posted choice is taken from the form here.
        /// </summary>
        internal static string Posted(ListControl list)
        {
            return list.Page.Request.Form[list.UniqueID];
        }

        /// <summary>Selects the item with the value, or the first item when there is none.</summary>
        internal static void Select(ListControl list, string value)
        {
            ListItem item = list.Items.FindByValue(value ?? "");
            list.ClearSelection();
            if (item != null) item.Selected = true;
            else if (list.Items.Count > 0) list.Items[0].Selected = true;
        }
    }
}
