/*
 * Runs the user-pages popup. On a first request it either deletes an admin or user action by id
 * and audits it, or hides the unused form and, for an edit, fills the shown one from the stored
 * row. On a postback it checks and inserts or updates the row, audits it and writes JsReturnObject
 * JSON. The admin flag picks both the table and the form all the way through.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARTATRO.Exceptions;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
    /// <summary>
    /// The popups of configuration/UserPages/UserpagesActions.aspx. A GET shows Form1 (addaction, or
    /// editaction with id: a user action) or Form2 (addadmin, or editadmin with id: an admin), or
    /// deletes (deleteaction, deleteadmin with id); a postback saves the form and answers with JSON
    /// (AddedRows holds the saved row).
    /// </summary>
    public static class UserpagesActions
    {
        public static void Load(object sender, EventArgs e)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string action = context.Request["action"];
            // Only the three admin actions set this; every other action value, null included, uses
            // the user-action table and form.
            bool admin = action == "addadmin" || action == "editadmin" || action == "deleteadmin";
            if (!page.IsPostBack)
            {
                if (action == "deleteaction" || action == "deleteadmin")
                {
                    // A delete writes no response, and audit type 3 matches ActivityType.DELETE.
                    Database.ExecuteNonQuery(admin ? "DELETE FROM tsysadmins WHERE AdminID = @id" : "DELETE FROM tsysuseractions WHERE ActionID = @id", Database.NewDBParameter("@id", int.Parse(context.Request["id"])));
                    AuditLog.Write(3, "Deleted " + (admin ? "admin" : "user action") + ". (User pages)", User.Current());
                    return;
                }
                // Hiding Form1 for an admin leaves Form2 (admin fields) visible, and the reverse
                // for a user action.
                page.FindControl(admin ? "Form1" : "Form2").Visible = false;
                if (action == "editaction" || action == "editadmin")
                {
                    // Rows[0] throws when no row has the id, and nothing on this GET path catches
                    // it.
                    DataRow row = Database.ExecuteDataset(admin ? "SELECT * FROM tsysadmins WHERE AdminID = @id" : "SELECT * FROM tsysuseractions WHERE ActionID = @id", Database.NewDBParameter("@id", int.Parse(context.Request["id"]))).Rows[0];
                    foreach (string name in admin ? new[] { "Domain", "AdminName" } : new[] { "Description", "Action", "Sortorder", "Enabled", "Confirmation", "Advanced" })
                    {
                        // Column names equal the control ids, except the Action column, whose
                        // textbox is aAction. Checkbox columns pass through FixDbNull<bool>.
                        Control control = page.FindControl(name == "Action" ? "aAction" : name);
                        if (control is CheckBox)
                            ((CheckBox)control).Checked = Utils.FixDbNull<bool>(row[name]);
                        else
                            ((TextBox)control).Text = row[name].ToString();
                    }
                }
                return;
            }

            JsReturnObject result = new JsReturnObject();
            try
            {
                // An add posts no id, so id starts at 0, and ExecuteInsert overwrites it through
                // out. The returned row therefore carries the new key.
                int id = context.Request["id"] == null ? 0 : int.Parse(context.Request["id"]);
                IDbDataParameter[] parameters;
                string[] row;
                if (admin)
                {
                    string domain = ((TextBox)page.FindControl("Domain")).Text, name = ((TextBox)page.FindControl("AdminName")).Text;
                    if (name.Trim() == "")
                        throw new CustomException("Enter the admin's name.");
                    parameters = new[] { Database.NewDBParameter("@id", id), Database.NewDBParameter("@p1", domain), Database.NewDBParameter("@p2", name) };
                    // Any admin action other than addadmin updates the row with the posted id.
                    if (action == "addadmin")
                        Database.ExecuteInsert("INSERT INTO tsysadmins (Domain, AdminName) VALUES (@p1, @p2)", out id, parameters);
                    else
                        Database.ExecuteNonQuery("UPDATE tsysadmins SET Domain = @p1, AdminName = @p2 WHERE AdminID = @id", parameters);
                    row = new[] { id.ToString(), domain, name };
                }
                else
                {
                    string description = ((TextBox)page.FindControl("Description")).Text, command = ((TextBox)page.FindControl("aAction")).Text;
                    if (description.Trim() == "" || command.Trim() == "")
                        throw new CustomException("Enter a description and an action.");
                    // A sort order that is not a number throws FormatException. That is no
                    // CustomException, so it is logged and its message is returned.
                    int sortorder = int.Parse(((TextBox)page.FindControl("Sortorder")).Text);
                    bool enabled = ((CheckBox)page.FindControl("Enabled")).Checked, confirmation = ((CheckBox)page.FindControl("Confirmation")).Checked, advanced = ((CheckBox)page.FindControl("Advanced")).Checked;
                    string icon = context.Request["icon"] ?? "";
                    parameters = new[] { Database.NewDBParameter("@id", id), Database.NewDBParameter("@p1", description), Database.NewDBParameter("@p2", command), Database.NewDBParameter("@p3", icon), Database.NewDBParameter("@p4", sortorder), Database.NewDBParameter("@p5", enabled), Database.NewDBParameter("@p6", confirmation), Database.NewDBParameter("@p7", advanced) };
                    if (action == "addaction")
                        Database.ExecuteInsert("INSERT INTO tsysuseractions (Description, Action, Icon, Sortorder, Enabled, Confirmation, Advanced) VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p7)", out id, parameters);
                    else
                        Database.ExecuteNonQuery("UPDATE tsysuseractions SET Description = @p1, Action = @p2, Icon = @p3, Sortorder = @p4, Enabled = @p5, Confirmation = @p6, Advanced = @p7 WHERE ActionID = @id", parameters);
                    // The row's order is id, description, action, icon, sort order, then the three
                    // flags as "True"/"False".
                    row = new[] { id.ToString(), description, command, icon, sortorder.ToString(), enabled.ToString(), confirmation.ToString(), advanced.ToString() };
                }
                result.AddedRows.Add(row);
                // Index 2 is the admin name and index 1 the description. For example, adding admin
                // "ops" writes type 2, "Added admin 'ops'. (User pages)"; an edit writes type 1
                // with "Altered".
                AuditLog.Write(action.StartsWith("add") ? 2 : 1, (action.StartsWith("add") ? "Added " : "Altered ") + (admin ? "admin '" : "user action '") + row[admin ? 2 : 1] + "'. (User pages)", User.Current());
            }
            catch (Exception ex)
            {
                // CustomException carries the validation messages shown to the user, so only other
                // exceptions go to the log file.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                result.Error = true;
                result.Emsg = ex.Message;
            }
            context.Response.Write(result.GetJson());
            // Ending the response stops the page from rendering, so the JSON is the whole answer
            // to the postback.
            context.Response.End();
        }
    }
}
