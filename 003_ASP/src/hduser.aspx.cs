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
        hduserdata = DB.GetRow<HelpdeskUsers>(HelpdeskUsers.UserID == DB.Parameter.String(Request["uid"]));
        if (hduserdata.Rows.Count == 0)
        {
            Response.Redirect("report.aspx?name=allusers");
            return;
        }
        string imagepath = Server.MapPath("userpictures/" + hduserdata.Rows[0]["userdomain"] + "/" + hduserdata.Rows[0]["username"] + ".jpg");
        string img;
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
        if (!GARTATRO.User.Current().IsInRole(Enums.Permission.Administration))
        {
            if (hduserdata.Rows.Count == 0 || (GARTATRO.User.Current().Scope.Locations.Count > 0 && !GARTATRO.User.Current().Scope.Locations.Contains((int)hduserdata.Rows[0]["locationid"])))
                Response.Redirect("report.aspx?name=allusers");
        }
        hduserdata.Rows[0]["img"] = img;

        Response.Cache.SetNoStore();

        // tickets
        tickets = HelpdeskController.GetTableData(0, tickettabledata[0]+"&filter=user:"+Request["uid"], tickettabledata[1], tickettabledata[2]);
    }
}
