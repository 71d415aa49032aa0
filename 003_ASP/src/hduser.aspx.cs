/*
 * Shows one helpdesk user's profile with their picture and ticket list, and handles a request to
 * delete that picture. `Page_Load` loads the user row by `uid` and picks a picture path. It then
 * enforces location scope for non-administrators and either performs the picture deletion and ends
 * the response, or records the picture in the row and loads the tickets. The ticket query pieces
 * and the edit flag are computed when the page instance is constructed, before `Page_Load` runs.
 */
using GARTATRO;
using System;
using System.Net.Mail;
using System.Linq;
using System.Web;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;

public partial class hduser : System.Web.UI.Page
{
    /// <summary>
    /// Built per page instance; the filter keeps only this user's non-hidden tickets, newest first,
    /// and its three elements are reused when the tickets are loaded.
    /// </summary>
    private string[] tickettabledata = HelpdeskController.GetTicketTableData(0, @"Tickets.Hidden = 0 AND Tickets.UserID = @user", null, "ID DESC");
    protected DataTable tickets;

    protected override void OnInit(EventArgs e)
    {
        this.Form.ID = "hdUser";
        base.OnInit(e);
    }

    protected bool editing = General.CheckRequest("edit");

    protected DataTable hduserdata;

    protected void Page_Load(object sender, EventArgs e)
    {
        // An unknown or missing `uid` yields no row, so the visitor is sent back to the all-users
        // report.
        hduserdata = DB.GetRow<HelpdeskUsers>(HelpdeskUsers.UserID == DB.Parameter.String(Request["uid"]));
        if (hduserdata.Rows.Count == 0)
        {
            Response.Redirect("report.aspx?name=allusers");
            return;
        }
        string imagepath = Server.MapPath("userpictures/" + hduserdata.Rows[0]["userdomain"] + "/" + hduserdata.Rows[0]["username"] + ".jpg");
        string img;
        // Picture precedence: a stored `img` value first, then a
        // `userpictures/{domain}/{username}.jpg` file on disk, then the default icon.
        if (hduserdata.Rows[0]["img"].ToString() != "")
        {
            img = hduserdata.Rows[0]["img"].ToString();
        }
        else if (System.IO.File.Exists(imagepath))
        {
            img = "userpictures/" + hduserdata.Rows[0]["userdomain"] + "/" + hduserdata.Rows[0]["username"] + ".jpg";
        }
        else
        {
            img = "images/user.png";
        }
        if (!GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Administration))
        {
            // Non-administrators with a location scope may view only users in those locations; an
            // empty location list places no limit.
            if (hduserdata.Rows.Count == 0 || (GARTATRO.User.Current().Scope.Locations.Count > 0 && !GARTATRO.User.Current().Scope.Locations.Contains((int)hduserdata.Rows[0]["locationid"])))
                Response.Redirect("report.aspx?name=allusers");
        }
        // The delete request ends the response right after deleting, so nothing below runs or
        // renders for it.
        if (Request["action"] == "picdelete")
        {
            DeletePicture();
            Response.End();
        }
        // Changes only the in-memory row used for display; the database is not updated here.
        hduserdata.Rows[0]["img"] = img;

        Response.Cache.SetNoStore();

        // tickets
        tickets = HelpdeskController.GetTableData(0, tickettabledata[0]+"&filter=user:"+Request["uid"], tickettabledata[1], tickettabledata[2]);
    }

    /// <summary>
    /// Removes the user's picture: the one uploaded for them (helpdesk/pictures, img) and the one in
    /// userpictures/{domain}/{username}.jpg; the page then shows the default picture.
    /// </summary>
    private void DeletePicture()
    {
        // Checked here because the page-level check limits viewers by location only, not by role.
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Administration);
        DataRow row = hduserdata.Rows[0];
        // Both possible picture locations are tried, and any that does not exist is skipped.
        foreach (string file in new[] { "~/userpictures/" + row["userdomain"] + "/" + row["username"] + ".jpg", "~/helpdesk/pictures/" + row["userid"] + ".jpg" })
            if (System.IO.File.Exists(Server.MapPath(file)))
                System.IO.File.Delete(Server.MapPath(file));
        // Clearing `img` means the next load falls past the stored-path branch, and with the files
        // gone, it shows the default icon.
        DB.ExecuteNonQuery("UPDATE htblusers SET img = '' WHERE userid = @userid", DB.NewDBParameter("@userid", row["userid"]));
    }
}
