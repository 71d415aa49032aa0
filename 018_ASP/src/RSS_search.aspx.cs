/*
 * Handles the RSS search widget form. After the permission check, a postback echoes the posted
 * selectedrss value back as JSON.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;
using Enums = GARTATRO.Enums;
using System.Web.SessionState;
using GARTATRO.WS.Exclude;

public class Widgets_RSS_search : GARTATRO.NoViewStatePage
{
    protected HtmlForm frmrsssearch;
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.ViewAssets);

        if (IsPostBack)
        {
            JsReturnObject obj = new JsReturnObject();
            obj.AddedRows.Add(new string[1] { Request["selectedrss"].ToString() });
            // An empty selection is still added to AddedRows, but it flags the result as an error.
            if (Request["selectedrss"] == "") obj.Error = true;

            Response.Write(obj.GetJson());
        }
    }
}
