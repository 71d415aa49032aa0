using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class configuration_TicketContent_Default : System.Web.UI.Page
{
    /// <summary>
    /// Text colour for each swatch in Metrocolors2, paired by index; the page reads
    /// Metrocolors[index - 1], so both arrays must keep the same length and order.
    /// </summary>
    public static string[] Metrocolors = new string[] { "#FFFFFF", "#FFFFFF", "#FFFFFF", "#000000", "#000000", "#000000", "#000000", "#FFFFFF", "#FFFFFF", "#000000", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#000000", "#000000", "#000000", "#000000", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#FFFFFF" };
    public static string[] Metrocolors2 = new string[] { "#1E90FF", "#27ae60", "#C0E2B4", "#FFD383", "#00CC36", "#D1E8FD", "#FFC0B5", "#BD00BD", "#AB8BF4", "#FF7F50", "#B30047", "#8DDBF6", "#EFD4F3", "#C8E9C1", "#A7F07A", "#F9AB49", "#5B5B91", "#C6BDC8", "#B384BB", "#BDD1EE", "#A4C400", "#8A2BE2", "#FF9DB5", "#C6B4F7", "#B0E57C",  };

    /// <summary>
    /// Returns the item's name for a locale from its "localerows" children, falling back to the
    /// item's own name.
    /// </summary>
    protected string getLocalisationValue(string locale, DataRow item)
    {
        if (locale == "en")
        {
            // A base row with no locale already holds the English name.
            if (item["locale"] == DBNull.Value)
            {
                return item["name"].ToString();
            }
        }
        // The first child that matches wins, so a two-letter prefix match ("en-GB" against
        // "en-US") on an earlier row beats an exact match on a later one.
        foreach (DataRow row in item.GetChildRows("localerows"))
        {
            if (row["locale"].ToString() == locale)
            {
                return row["name"].ToString();
            }
            else if (string.Compare(locale, 0, row["locale"].ToString(), 0, 2, false) == 0)
            {
                return row["name"].ToString();
            }
        }

        return item["name"].ToString();
    }
}
