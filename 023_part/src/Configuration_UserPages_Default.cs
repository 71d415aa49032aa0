/*
 * After a role check for Permission.WebAdmin, the page loads every row of tsysadmins and
 * tsysuseractions and the files of the ~/actions folder into public fields. ConvertChecked turns a
 * stored boolean string into a checkbox attribute.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;

using GARTATRO;
using GARTATRO.Enums;

public class Configuration_UserPages_Default : NoViewStatePage
{
    public FileInfo[] Iconlist;
    public DataTable Tsysadmins;
    public DataTable Tsysuseractions;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Permission.WebAdmin);

        Tsysadmins = DB.ExecuteDataset("SELECT * FROM tsysadmins");
        Tsysuseractions = DB.ExecuteDataset("SELECT * FROM tsysuseractions");

        DirectoryInfo dir = new DirectoryInfo(Server.MapPath("~/actions"));
        this.Iconlist = dir.GetFiles();
    }

    public string ConvertChecked(string s)
    {
        Boolean b = false;
        // TryParse accepts "true" in any case, so "True" gives checked='checked'; null or
        // unparsable text such as "yes" leaves b false and gives an empty string.
        Boolean.TryParse(s, out b);

        if (b)
        {
            return "checked='checked'";
        }
        else return "";
    }
}
