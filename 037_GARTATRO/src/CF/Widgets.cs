using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;

namespace GARTATRO.CF
{
    /// <summary>
    /// The widget settings page (configuration/Widgets): the standard widgets and the custom ones
    /// (tsysWebControls, Custom = 1: a page of the administrator's choice), and the icons a widget
    /// can have.
    /// </summary>
    public static class Widgets
    {
        public static void Load(ref List<string> Icons, ref DataTable StandardWidgets, ref DataTable Widgets)
        {
            Icons = WidgetIcons();
            StandardWidgets = DB.ExecuteDataset("SELECT ControlID, Controlname, Icon, Url FROM tsysWebControls WHERE Custom = 0 OR Custom IS NULL ORDER BY Controlname");
            Widgets = DB.ExecuteDataset("SELECT ControlID, Controlname, Icon, Url FROM tsysWebControls WHERE Custom = 1 ORDER BY Controlname");
        }

        /// <summary>The widget icons, as site paths: the images in images/widgets and the icons in use.</summary>
        internal static List<string> WidgetIcons()
        {
            List<string> icons = new List<string>();
            string folder = HttpContext.Current.Server.MapPath("~/images/widgets");
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    icons.Add("images/widgets/" + Path.GetFileName(file));
                }
            }
            foreach (DataRow row in DB.ExecuteDataset("SELECT DISTINCT Icon FROM tsysWebControls WHERE Icon IS NOT NULL AND Icon <> ''").Rows)
            {
                if (!icons.Contains(row["Icon"].ToString())) icons.Add(row["Icon"].ToString());
            }
            icons.Sort();
            return icons;
        }
    }
}
