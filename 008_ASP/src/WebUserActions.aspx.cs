namespace ASP
{
    using System;
    using GARTATRO;
    using GARTATRO.Enums;

    /// <summary>
    /// configuration/WebUsers/WebUserActions.aspx: the web server security page's changes;
    /// toggleHttps stores whether the site is forced to https (value true or false).
    /// </summary>
    public class configuration_webusers_webuseractions_aspx : NoViewStatePage
    {
        public configuration_webusers_webuseractions_aspx()
        {
            AppRelativeVirtualPath = "~/configuration/WebUsers/WebUserActions.aspx";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            GARTATRO.User.Current().CheckRoleRedirect(Permission.WebAdmin);
            if (Request["action"] == "toggleHttps")
            {
                bool value = Convert.ToBoolean(Request["value"]);
                DB.ExecuteNonQuery("UPDATE tsysconfig SET ForceHttps = @p1", DB.NewDBParameter("@p1", value));
                AuditLog.Write(1, "Altered 'Force https'. (Web server security)", !value, value, GARTATRO.User.Current(), "checkbox");
            }
        }
    }
}
