/*
 * Serves the user settings page: Page_Load checks the current user's website access, then
 * Usersettings.Load fills the date format, user name, language, agconf, template types and
 * helpdesk settings.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;


public partial class usersettings : GARTATRO.NoViewStatePage
{
    public DataTable agconf = new DataTable();
    public string dateformat;
    public string webusername;
    public GARTATRO.Enums.Language language;
    public Dictionary<int, int> templatetypes;
    public DataTable hdSettings;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckUserWebsiteAccess();
        GARTATRO.WS.Usersettings.Load(sender, e, ref dateformat, ref webusername, ref language, ref agconf, ref templatetypes, ref hdSettings);
    }
}
