/*
 * After the license-information permission check, this fills a public table from the named
 * operating system license database object and sets the page title.
 */
using System;
using System.Data;

public partial class licensecalcos : GARTATRO.NoViewStatePage {
    public DataTable dscomputers;
    protected void Page_Load(object sender, EventArgs e) {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.LicenseInformation);
        dscomputers = GARTATRO.DB.ExecuteObject("web50OSlicenses");
        Page.Header.Title = "Operating system license compliance | Software";
    }
}
