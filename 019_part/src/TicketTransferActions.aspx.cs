/*
 * Each request to this actions page runs only the same settings-permission check on the current
 * user as TicketTransfer does; nothing else is handled here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARTATRO;
using GARTATRO.Enums;
using System.Web.Script.Serialization;

public partial class configuration_TicketTransfer_TicketTransferActions : GARTATRO.NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e)
	{
		// Runs on every load, postbacks included, because nothing tests IsPostBack first.
		User.Current().CheckRoleRedirect(Permission.Can_Manage_Settings);
	}
}
