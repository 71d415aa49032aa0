/*
 * Gates each request by permission, then hands the page event to
 * GARTATRO.CF.HelpdeskUsersActions.Load. The two public tables are passed by reference, so that
 * call can replace them.
 */
using System;
using System.Data.SqlTypes;
using GARTATRO;
using System.Data;
using System.Web.UI.HtmlControls;

public partial class configuration_HelpdeskUsers_HelpdeskUsersActions : GARTATRO.NoViewStatePage {

	protected HtmlForm frmaddteam;
	protected HtmlForm addclientfrm;
	protected HtmlForm selectuserfrm;
	protected HtmlForm frmchangeteams;
	protected HtmlForm frmaddpermission;
	protected HtmlForm frmchangepermission;
	protected HtmlForm frmchangetypes;
	protected HtmlForm copyfromagentfrm;
	protected HtmlForm transferfromagentfrm;
	protected HtmlForm frmeditclientdata;
	/// <summary>
	/// Both tables start empty, so they are never null before Load runs.
	/// </summary>
	public DataTable data = new DataTable();
    public DataTable userdoms = new DataTable();
    protected HtmlForm Form3;
	protected HtmlForm oldwebrolesfrm;
    protected HtmlForm changemembersfrm;

	/// <summary>
	/// The page is served straight from its class, so it names its own virtual path, which
	/// ResolveUrl("~/") in the popups goes by.
	/// </summary>
	public configuration_HelpdeskUsers_HelpdeskUsersActions() {
		AppRelativeVirtualPath = "~/configuration/HelpdeskUsers/HelpdeskUsersActions.aspx";
	}

	protected void Page_Load(object sender, EventArgs e) {
		// Only the two picture actions get a second route in; every other action needs
		// ConfigureHelpdeskUsers outright.
		if (Request["action"] != "uploadhduserimage" && Request["action"] != "tempuserpic") {
			GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ConfigureHelpdeskUsers);
		} else if (!GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ConfigureHelpdeskUsers)) {
			// Lacking any one of the three conditions (agent, EditHelpdeskUsers,
			// UploadUserPictures) falls back to the ConfigureHelpdeskUsers check.
			if (!GARTATRO.User.Current().IsAgent() || !GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.EditHelpdeskUsers) || !GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.UploadUserPictures)) {
				GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ConfigureHelpdeskUsers);
			}
		}
		// This runs after the role checks.
		GARTATRO.CF.HelpdeskUsersActions.Load(sender, e, ref data, ref userdoms);
	}

}
