/*
 * After the license-information permission check, this fills a public table from the named
 * software license database object and sets the page title.
 */
using System;
using System.Data;

public partial class licensecalc : GARTATRO.NoViewStatePage {
    public DataTable dscomputers;
    protected void Page_Load(object sender, EventArgs e) {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.LicenseInformation);
        dscomputers = GARTATRO.DB.ExecuteObject("web50softwarelicenses");
        Page.Header.Title = "Software license compliance | Software";
    }
}
