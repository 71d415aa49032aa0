/*
 * Builds the HTML for a set of popup forms that manage helpdesk users, agents, teams, roles and
 * directory groups, and picks one by the request's action value. Render runs a chain of action
 * tests, and the first match writes its markup. Most branches write only when the request is not a
 * postback, and most write straight to Response. The image-upload popup is the one built from
 * server controls: FrameworkInitialize creates the form and its two children, and RenderUploadForm
 * lays them out when Render asks for that form. Data comes from parameterized GARTATRO.DB queries,
 * from Application-state caches and from the page's data and userdoms tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class configuration_HelpdeskUsers_HelpdeskUsersActions : GARTATRO.NoViewStatePage
{
    /// <summary>
    /// Server-side form that carries the upload popup. It is the only form this page builds as a
    /// control. Only the uploadhduserimage branch of Render writes it out.
    /// </summary>
    protected HtmlForm frmUploadImg;
    /// <summary>
    /// File picker added to frmUploadImg first, so RenderUploadForm reaches it as Controls[0]. Its
    /// ID and name attribute are both FileText.
    /// </summary>
    protected FileUpload FileText;
    /// <summary>
    /// Submit button added to frmUploadImg second, so it is Controls[1]. RenderUploadForm places it
    /// inside a div with visibility hidden, so it keeps its layout space but does not show.
    /// </summary>
    protected Button btnOK2;

    /// <summary>
    /// Builds page settings and the upload form before the page uses its control tree, so the form
    /// already exists when Render may need it. Settings come first: UTF-8 output, no view state, no
    /// event validation, then culture initialization. The two upload controls are then added to
    /// frmUploadImg in a fixed order, FileText then btnOK2. RenderUploadForm finds them by index,
    /// so reordering the two Add calls would swap them in the layout. The form's child rendering is
    /// handed to RenderUploadForm before the form joins the page.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // With view state off, no view state field is produced for this page, and the hand-written
        // popup forms carry only the inputs they write themselves.
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        // Event validation is off, so postbacks are not checked against values registered during
        // rendering. The inputs written through Response.Write register none.
        EnableEventValidation = false;
        InitializeCulture();

        FileText = new FileUpload();
        // A control created in code gets no stylesheet theme skin by itself, so the page's skin is
        // applied here by hand before the explicit settings that follow.
        FileText.ApplyStyleSheetSkin(this);
        FileText.ID = "FileText";
        // The size and name attributes are written straight into the tag; size 35 sets the width
        // of the picker's text box in characters.
        FileText.Attributes["size"] = "35";
        FileText.Attributes["name"] = "FileText";

        btnOK2 = new Button();
        // Same skin step as for FileText, done before the ID and text are set.
        btnOK2.ApplyStyleSheetSkin(this);
        btnOK2.ID = "btnOK2";
        btnOK2.Text = "Upload";
        btnOK2.Attributes["class"] = "btn";

        frmUploadImg = new HtmlForm();
        frmUploadImg.ID = "frmUploadImg";
        frmUploadImg.Method = "post";
        frmUploadImg.Attributes["class"] = "frmConfigPopup";
        // Multipart encoding is what lets a file input post the file's contents; with the default
        // encoding the browser sends only the file name.
        frmUploadImg.Enctype = "multipart/form-data";
        frmUploadImg.Controls.Add(FileText);
        frmUploadImg.Controls.Add(btnOK2);
        // From here on, rendering the form's children calls RenderUploadForm with the writer and
        // the form as container, instead of the default child rendering. The delegate decides
        // where each child sits.
        frmUploadImg.SetRenderMethodDelegate(RenderUploadForm);
        // Adds the form to the page's controls. It reaches the output only through the explicit
        // RenderControl call in Render, because Render does not call base.Render.
        Controls.Add(frmUploadImg);
    }

    private string ThumbnailVersion(DataRow user)
    {
        // The columns are joined through string concatenation, so a DBNull column turns into an
        // empty string. A user with no domain gives a key that starts with the backslash.
        string key = user["userdomain"] + "\\" + user["username"];
        // The Application entry is read and cast twice. The null test keeps ContainsKey from
        // running on a dictionary that was never stored.
        if (Application["UserThumbnailVersions"] != null && ((Dictionary<string, int>)Application["UserThumbnailVersions"]).ContainsKey(key))
            return "&imageversion=" + ((Dictionary<string, int>)Application["UserThumbnailVersions"])[key];
        return "";
    }

    /// <summary>
    /// Gives the checked attribute for a lock checkbox when the named column of row holds true. The
    /// cast to bool throws for DBNull and for a non-bool value. The indexer throws for a column the
    /// row does not have. Every exception is caught, so each of those cases gives an empty string,
    /// the same as false. The returned text carries its own surrounding spaces so it can sit
    /// between other attributes.
    /// </summary>
    private static string LockChecked(DataRow row, string column)
    {
        try
        {
            if ((bool)row[column])
                return " checked=\"checked\" ";
        }
        catch (Exception)
        {
        }
        return "";
    }

    /// <summary>
    /// Writes the body of the upload form: a line of accepted extensions, a labelled row holding
    /// the file picker, an error line, the hidden submit button and a hidden loading block.
    /// Children are taken by position, so Controls[0] must be FileText and Controls[1] must be
    /// btnOK2, as FrameworkInitialize adds them. The labels come from GARTATRO.Tr.Do with an empty
    /// argument array.
    /// </summary>
    private void RenderUploadForm(HtmlTextWriter writer, Control container)
    {
        writer.Write(@"
        <table style=""font-family:Arial, Helvetica, sans-serif;font-size: 12px;"">
            <tr>
                <td>" + GARTATRO.Tr.Do("Accepted file extensions", new object[] { }) + @": .jpg, .png, .gif and .bmp</td>
            </tr>
        </table>
        <table width=""100%"" style=""font-family:Arial, Helvetica, sans-serif;font-size: 12px;"">
             <tr>
                 <td>" + GARTATRO.Tr.Do("File location", new object[] { }) + @": </td>
                 <td style=""text-align: right"">");
        // Renders the file picker in place, inside the right-aligned cell after the File location
        // label.
        container.Controls[0].RenderControl(writer);
        // The error text is read from the error request value and HTML-encoded, so any markup in
        // it shows as plain text. With no error value, HtmlEncode returns null, the concatenation
        // adds nothing, and the red span stays empty.
        writer.Write(@"</td>
           
             </tr>
        </table>
        
        <span style=""color: red;"">" + Server.HtmlEncode(Request["error"]) + @"</span>
   
        <div style=""visibility: hidden"">
            ");
        // The submit button is rendered inside the hidden div, so it is part of the form but not
        // visible.
        container.Controls[1].RenderControl(writer);
        // The loading block starts with visibility hidden and carries the id loading, which is how
        // it can be found and made visible. Its image path starts with PathPrefix, like the other
        // image links on this page.
        writer.Write(@"
        </div>

        <div style=""visibility:hidden; text-align: center; vertical-align: central"" id=""loading"" >
            <img src=""" + GARTATRO.General.PathPrefix() + @"images/loading.gif"" width=""24"" height=""24""/>
            <br class=""clear""/>
            <span style=""font-family:Arial, Helvetica, sans-serif;font-size: 12px;"">" + GARTATRO.Tr.Do("Processing File", new object[] { }) + @" ...</span>
        </div>
    ");
    }

    /// <summary>
    /// Picks one popup by the action request value and writes it. The else-if chain stops at the
    /// first match. An action that matches nothing writes nothing, and neither does a postback for
    /// any action except oldwebroles. base.Render is never called, so the page's own controls, the
    /// upload form included, appear only when a branch renders them. Request["action"] searches the
    /// query string, then posted form fields, cookies and server variables, so the action can come
    /// from the URL or from a posted field.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        // Empty form for a new team. The posted values arrive under teamname, sharedview, mail1 to
        // mail3, ccauto1 to ccauto3 and address. sharedview starts checked, so it is sent unless
        // it is cleared. An unchecked box sends nothing at all, which is how the ccauto boxes
        // report false.
        if (Request["action"] == "addteam" && !IsPostBack)
        {
            Response.Write(@"
            <style type=""text/css"">
            #frmaddteam table tr td:first-of-type { vertical-align: text-top; whitespace: nowrap; }
            </style>

            ");

            // Once the DOM is ready, jQuery clicks the first element with class color in the
            // document. No element in this form has that class, so the click goes to the page the
            // popup is shown in. If no such element exists, the click does nothing.
            Response.Write(@"<script type='text/javascript'>
            $(function() {
                $('.color:eq(0)').click();
            });
            </script>");

            Response.Write(@"
            <form method=""post"" class=""frmConfigPopup"" id=""frmaddteam"" enctype=""multipart/form-data"">
            <table cellpadding='2' style='font-family:Arial, Helvetica, sans-serif; font-size: 12px'>
                <tr>
                    <td >Team name:</td>
                    <td><input name=""teamname"" id='teamname' style='width: 240px' class=""required"" onkeyup=""alphanumericandspaces(event, 64);""/></td>
                </tr>
                <tr>
                    <td >Options:</td>
                    <td ><label><input type=""checkbox"" name=""sharedview"" id=""sharedview"" checked=""checked""/> Share tickets</label></td>
                </tr>
                <tr>
                    <td>Primary email:</td>
                    <td>
                        <input name=""mail1"" id='mail1' class=""email"" style='width: 240px'/>
                        <label style=""float: right; width: 120px; margin-top: 1px; margin-left: 25px;""><input name='ccauto1' id='ccauto1' type='checkbox'/> Always cc this</label>
                    </td>
                </tr>
                <tr>
                    <td>Secondary email:</td>
                    <td>
                        <input name=""mail2"" id='mail2' style='width: 240px' class=""email""/>
                        <label style=""float: right; width: 120px; margin-top: 1px; margin-left: 25px;""><input name='ccauto2' id='ccauto2' type='checkbox'/> Always cc this</label>
                    </td>
                </tr>
                <tr>
                    <td>Additional email:</td>
                    <td>
                        <input name=""mail3"" id='mail3' style='width: 240px' class=""email""/>
                        <label style=""float: right; width: 120px; margin-top: 1px; margin-left: 25px;""><input name='ccauto3' id='ccauto3' type='checkbox'/> Always cc this</label>
                    </td>
                </tr>
                <tr>
                    <td>Address:</td>
                    <td><input name=""address"" id='address' /></td>
                </tr>
            </table>
            </form>    
");
        }

        else if (Request["action"] == "addclient" && !IsPostBack)
        {
            // Empty form for a new client. The picture is not a file input: clientpicture is a
            // hidden text field next to a placeholder image. The Upload link opens this page with
            // action uploadhduserimage, the branch that writes frmUploadImg. Full name is
            // required, and username is marked required upperalphanumeric. The autogenerate box
            // has no name, so its state is never posted. notifyclient starts checked and posts the
            // value notify only while checked.
            Response.Write(@"
            <form method=""post"" class=""frmConfigPopup"" id=""addclientfrm"" enctype=""multipart/form-data"">
                <table width=""100%"" 
                style='font-family:Arial, Helvetica, sans-serif; font-size: 12px'>        
                    <tr>
                        <td >Full name:</td>
                        <td style=""text-align: right""><input name=""fullname"" id=""fullname"" class=""required"" style=""width: 270px; direction:ltr;""/></td></tr>
                    <tr>
                        <td>Username: </td>
                        <td style=""padding-top: 3px; text-align: right""><input name=""username"" id=""username"" class=""required upperalphanumeric"" style=""width: 270px; direction:ltr;""/></td>
                    </tr>
                    <tr>
                        <td>E-mail: </td>
                        <td style=""padding-top: 3px; text-align: right""><input name=""email"" id=""email"" class=""email"" style=""width: 270px; direction:ltr;""/></td>
                    </tr>
                    <tr>
                        <td>Password: </td>
                        <td style=""padding-top: 3px; text-align: right;"">
                           <input name='password' id='password' style='width: 270px; margin-top: 3px; direction:ltr;' type='password' autocomplete='new-password'/>
                           <label><input id='autogenerate' type='checkbox'/> Autogenerate password</label>
                        </td>
                    </tr>
                    <tr>
                        <td>Picture: </td>
                        <td style=""padding-top: 3px; text-align: right"">
                                <input id='clientpicture' name='clientpicture' type='text' style='display:none; width: 250px;'/>
                                <img width='128' height='128' id='imgInfo2img' src='" + GARTATRO.General.PathPrefix() + @"images/dummy128.png' alt=''/>
                                <a id='uploadimage' href=""" + GARTATRO.General.PathPrefix() + @"configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage""><img width=""16"" height=""16"" src=""" + GARTATRO.General.PathPrefix() + @"images/arrow.png"" alt=""""/> Upload</a>
                        </td>
                    </tr>
                    <tr>
                        <td >Description: </td>
                        <td style=""padding-top: 3px; text-align: right""><textarea name=""description"" id=""description"" rows=""3"" cols=""20"" style=""width: 270px; direction:ltr;""></textarea></td>
                    </tr>
                    <tr>
                        <td style=""vertical-align: text-top;"">Address: </td>
                        <td style=""padding-top: 3px; text-align: right""><textarea name=""address"" id=""address"" rows=""3"" cols=""20"" style=""width: 270px; direction:ltr;""></textarea></td>
                    </tr>
                    <tr>
                        <td>Telephone: </td>
                        <td style=""padding-top: 3px; text-align: right""><input name=""telephone"" id=""telephone"" style=""width: 270px; direction:ltr;""/></td>
                    </tr>
                    <tr>
                        <td>Mobile: </td>
                        <td style=""padding-top: 3px; text-align: right""><input name=""mobile"" id=""mobile"" style=""width: 270px; direction:ltr;""/></td>
                    </tr>
                    <tr>
                        <td>Fax: </td>
                        <td style=""padding-top: 3px; text-align: right""><input name=""fax"" id=""fax"" style=""width: 270px; direction:ltr;""/></td>
                    </tr>
                    <tr>
                        <td>Company: </td>
                        <td style=""padding-top: 3px; text-align: right""><input name=""company"" id=""company"" style=""width: 270px; direction:ltr;""/></td>
                    </tr>
                    <tr>
                        <td>Department: </td>
                        <td style=""padding-top: 3px; text-align: right""><textarea name=""department"" id=""department"" rows=""3"" cols=""20"" style=""width: 270px; direction:ltr;""></textarea></td>
                    </tr>
                    <tr>
                        <td>Notifications: </td>
                        <td style=""padding: 3px 0px 3px 36px; text-align: left"">
                            <input name=""notifyclient"" id=""notifyclient"" type=""checkbox"" value=""notify"" style=""margin-left: 5px;"" checked=""checked"" />
                            <label for=""notifyclient"">Notify automatically</label>
                        </td>
                    </tr>
                </table>
            </form>    
");
        }

        else if (Request["action"] == "addadclients" && !IsPostBack)
        {
            // Lists users from the page's data table for picking, and writes only the first 250
            // rows. The header shows the shown range over the total, using the smaller of the row
            // count and 250. With 600 rows it reads (1-250/600); with 120 rows it reads
            // (1-120/120). The int counts go through HtmlEncode's object overload, which formats
            // them as text first.
            Response.Write(@"
    <form method=""post"" class=""frmConfigPopup"" id=""selectuserfrm"" enctype=""multipart/form-data"" style=""position: relative;"">
        <div style=""width: 360px; float: left;"">
            <div style=""width: 210px; float: left;"">
                All Users 
                <span id=""totalusers"">(1-" + (data.Rows.Count < 250 ? HttpUtility.HtmlEncode(data.Rows.Count) : "250") + "/" + HttpUtility.HtmlEncode(data.Rows.Count) + @")</span> |
                <a href=""#"" id=""selectall"">all</a>
                <a href=""#"" id=""selectnone"">none</a>
            </div>
            <div style=""float: right;"">");
            // The page count is rows over 250, rounded up. The 250d literal forces floating
            // division; integer division would drop the remainder before Ceiling could round it.
            // 600 rows give 2.4 and then 3, and 500 rows give exactly 2.
            double pages = Math.Ceiling(data.Rows.Count / 250d);
            // Only page one is written. The position reads 1 over the page count, and previous is
            // plain text. next page is a changeuserpage link with href 2 only when there is more
            // than one page; otherwise it is plain text too.
            Response.Write(@"
                previous - <b>1/" + pages + "</b> - " + (pages > 1d ? "<a class='changeuserpage' href='2'>next page</a>" : "next page") + @"
            </div>
            <div style=""margin-left: 35px;"">
                <label for=""domselect"">User domain: </label>
                <select id=""domselect"" style=""margin-left: 5px; width: 220px;"">
                    ");
            // One domain option per row of userdoms. The HTML-encoded Userdomain value serves as
            // both the option value and its text.
            foreach (DataRow row in userdoms.Rows)
            {
                Response.Write(@"
                            <option value=""" + HttpUtility.HtmlEncode(row["Userdomain"]) + @""">" + HttpUtility.HtmlEncode(row["Userdomain"]) + @"</option>
                    ");
            }
            Response.Write(@"
                </select>
            </div>
            <select alt=""select"" name=""added"" id=""added"" multiple=""multiple"" size=""15"" style=""float: left; margin-right: 20px; max-height: 200px;  margin-bottom: 5px; width: 234px;"">");
            // i2 counts the options written, and the loop stops at 250 so the list matches the
            // first page shown in the header.
            int i2 = 0;
            foreach (DataRow row in data.Rows)
            {
                if (i2 == 250)
                    break;
                Response.Write(@"
                        <option value=""" + HttpUtility.HtmlEncode(row["Username"].ToString()) + "|||" + HttpUtility.HtmlEncode(row["Userdomain"].ToString()) + "\" title=\"" + HttpUtility.HtmlEncode(row["Displayname"].ToString()) + " (" + HttpUtility.HtmlEncode(row["Userdomain"].ToString()) + "\\" + HttpUtility.HtmlEncode(row["Username"].ToString()) + ")\">"
                    + HttpUtility.HtmlEncode(row["Displayname"].ToString()) + " (" + HttpUtility.HtmlEncode(row["Userdomain"].ToString()) + "\\" + HttpUtility.HtmlEncode(row["Username"].ToString()) + @")</option>
                    ");
                i2++;
            }
            Response.Write(@"
            </select>
        </div>
    </form>
    
");
        }

        else if (!IsPostBack && (Request["action"] == "changeteams" || Request["action"] == "selectteams"))
        {
            // Team picker shared by the changeteams and selectteams actions. For a promote request
            // that has a uid, it also shows a licence warning when agent seats are used up, a web
            // role selector and, if the user has no email, an email field. The form ends with the
            // hidden teams and leaders fields, written empty.
            Response.Write(@"
    <form method=""post"" class=""frmConfigPopup"" id=""frmchangeteams"" name=""frmchangeteams"" enctype=""multipart/form-data"">
        ");
            if (Request["type"] != null && Request["type"].ToString() == "promote" && Request["uid"] != null)
            {
                // The licensed agent count and the trial flag come from the current user's
                // License; count starts at 0.
                int licensedagents = GARTATRO.User.Current().License.LicensedAgents, count = 0;
                // Counts agents whose user id is above 0 and whose active flag is 1. If the
                // scalar's text is not a number, TryParse leaves count at 0, which keeps the
                // warning from showing.
                int.TryParse(GARTATRO.DB.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 AND (active = 1)").ToString(), out count);
                bool agenttrial = GARTATRO.User.Current().License.AgentTrial;

                // The warning shows only outside an agent trial, and only when active agents
                // already reach the licensed number. With 10 licensed and 10 counted it shows;
                // with 9 counted it does not. It is only a notice, and the rest of the form is
                // still written below it.
                if (!agenttrial && count >= licensedagents)
                {
                    Response.Write(@"
                <table style=""background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 5px;"">
                    <tr>
                        <td valign=""top""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/exclamation.png"" width=""16"" hspace=""5"" height=""16"" align=""absbottom""/></td>
                        <td>
                            You have already used the maximum amount of agent accounts allowed for your license.<br />To use more agents your license has to be upgraded.
                        </td>
                    </tr>
                </table>");
                }
            }

            Response.Write(@"
        <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
            <tr>
                <td style=""vertical-align: text-top;"">Teams:</td>
                <td style=""max-width: 350px;"">
                    ");
            // agentid is the agent row that belongs to the user id given in id. With no id it is
            // 0, and that 0 goes to the team query unchanged.
            int agentid = Request["id"] == null ? 0 : int.Parse(GARTATRO.DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["id"])).ToString());
            // Returns every team once. The left join keeps teams the agent is not in, with agentid
            // and webroleid null. GROUP BY with MAX folds several memberships of one team into a
            // single row that holds the highest webroleid. For an agent in team A with webroleid 2
            // and not in team B, A comes back with agentid set and 2, and B comes back with both
            // null.
            DataTable teams = GARTATRO.DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid, MAX(AT.webroleid) AS webroleid
                                                            FROM htblteams LEFT OUTER JOIN (SELECT htblagentteam.agentid, htblagentteam.teamid, htblagentteam.webroleid
                                                            FROM htblagentteam INNER JOIN htblagents ON htblagentteam.agentid = htblagents.agentid
                                                            WHERE (htblagentteam.agentid = @p1)) AS AT ON htblteams.teamid = AT.teamid
                                                            GROUP BY htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid", GARTATRO.DB.NewDBParameter("@p1", agentid));

            Response.Write(@"
                    <table style=""float: left; min-width: 300px;"" id=""agentteamstbl"">
                        ");
            // unlockall becomes true as soon as one team has the agent as a non-member, or with a
            // webroleid other than 2. It stays false only when every team has the agent with
            // webroleid 2. It also stays false when there are no teams at all.
            bool unlockall = false;
            foreach (DataRow row in teams.Rows)
            {
                if (row["webroleid"].ToString() != "2" || row["agentid"].ToString() == "")
                    unlockall = true;

                // The team box is checked when agentid is non-empty, which means the left join
                // found a membership; DBNull.ToString gives an empty string. The leader box is
                // checked when webroleid is 2, and its label turns grey when the agent is not in
                // the team. The team colour is HTML-encoded into the background and text colour of
                // a small swatch.
                Response.Write(@"
                            <tr>
                                <td>
                                    <label><input type=""checkbox"" value=""" + HttpUtility.HtmlEncode(row["teamid"]) + @""" class=""team"" style=""margin-top: 1px;"" "
                                    + (row["agentid"].ToString() != "" ? "checked=\"checked\"" : "")
                                    + @" /><span style=""float: left; font-size: 6px; width: 12px; height: 12px; border-radius: 1px; background-color: " + HttpUtility.HtmlEncode(row["color"])
                                    + "; color:  " + HttpUtility.HtmlEncode(row["color"])
                                    + @"; margin-top: 1px;"">..</span>&nbsp;"
                                    + HttpUtility.HtmlEncode(row["teamname"])
                                    + @"</label>
                                </td>
                                <td>
                                    <label style=""margin-left: 7px; "
                                    + (row["agentid"].ToString() == "" ? "color: #aaa;" : "")
                                    + @"""><input type=""checkbox"" class=""leader"" value=""" + HttpUtility.HtmlEncode(row["teamid"]) + @""" "
                                    + (row["webroleid"].ToString() == "2" ? "checked=\"checked\"" : "")
                                    + HttpUtility.HtmlEncode(row["agentid"].ToString() != "" ? "" : "disabled=\"disabled\"")
                                    + @" style=""margin-top: 1px;""/>Is a teamleader</label>
                                </td>
                            </tr>
                        ");
            }
            // Both links follow unlockall. When it is false they read Deselect all teams and
            // Deselect all leaders, with data-all 1. Otherwise they read Select all and carry
            // data-all 0. These image paths come from ResolveUrl of the application root, not from
            // PathPrefix.
            Response.Write(@"
                    </table>
                    <div><a style=""float: left; color: #0084B4;"" class=""btn"" href=""#"" id=""selectallteams"" data-all=""" + (!unlockall ? "1" : "0") + @""">"
                        + (!unlockall ? "<img src='" + ResolveUrl("~/") + @"images/red_cross.png' width='16' height='16'/>&nbsp; Deselect all teams" : "<img src='" + ResolveUrl("~/") + @"images/tick.png' />&nbsp; Select all teams")
                    + @"</a></div>
                    <div style=""margin-left:5px;""><a style=""float: right;"" class=""btn"" href=""#"" id=""selectallleader"" data-all=""" + (!unlockall ? "1" : "0") + @""">"
                    + (!unlockall ? "<img src='" + ResolveUrl("~/") + @"images/red_cross.png' width='16' height='16'/>&nbsp; Deselect all leaders" : "<img src='" + ResolveUrl("~/") + @"images/tick.png' />&nbsp; Select all leaders")
                    + @"</a></div>
                </td>
            </tr>
            <tr>
                <td>&nbsp;</td>
                <td>&nbsp;</td>
            </tr>
            ");
            // Same promote test as the licence check above; the web role row and the email row
            // appear only for a promote request that has a uid.
            if (Request["type"] != null && Request["type"].ToString() == "promote" && Request["uid"] != null)
            {
                // Reads the user named by uid. The Rows[0] reads below expect that user to exist.
                DataTable userData = GARTATRO.DB.ExecuteDataset("SELECT Roleid, email, username, userdomain FROM htblusers WHERE userid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["uid"]));
                // The role list comes from WebroleController's cached dictionary, keyed by int,
                // and is walked in the dictionary's enumeration order.
                Dictionary<int, GARTATRO.Models.WebRole> webroles = GARTATRO.Controllers.WebroleController.GetCachedWebRoles();

                Response.Write(@"
                <tr>
                    <td style=""vertical-align: text-top;"">Webrole:</td>
                    <td>
                        <select id=""selectwebrole"" style=""width: 250px;"">
                            ");

                foreach (KeyValuePair<int, GARTATRO.Models.WebRole> kpair in webroles)
                {
                    // One option per cached web role. An option is selected when its RoleID
                    // matches the user's role as text. The code reads the column as RoleID while
                    // the query returns Roleid; DataRow column lookup ignores case when there is
                    // no exact match, so the read finds it.
                    Response.Write(@"
                                <option value=""" + kpair.Value.RoleID + "\" " + (userData.Rows[0]["RoleID"].ToString() == kpair.Value.RoleID.ToString() ? "selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(kpair.Value.Name) + @"</option>   
                            ");
                }
                Response.Write(@"
                        </select>
                    </td>
                </tr>
                ");

                // The email row appears only when the stored email is empty; DBNull reads as empty
                // too. The value is prefilled from the tblAdusers row with the same username and
                // domain, or left blank when there is none. The input is marked required.
                if (userData.Rows[0]["email"].ToString() == "")
                {
                    Response.Write(@"
                    <tr>
                        <td style=""vertical-align: text-top;"">E-mail:</td>
                        <td>
                            ");
                    DataTable directoryUser = GARTATRO.DB.ExecuteDataset("SELECT Email FROM tblAdusers WHERE Username = @p1 AND Userdomain = @p2", GARTATRO.DB.NewDBParameter("@p1", userData.Rows[0]["username"]), GARTATRO.DB.NewDBParameter("@p2", userData.Rows[0]["userdomain"]));
                    Response.Write(@"
                            <input id=""email"" name=""email"" class=""required stylish email"" value=""" + HttpUtility.HtmlEncode(directoryUser.Rows.Count > 0 ? directoryUser.Rows[0]["Email"].ToString() : "") + @""" style=""width: 250px;""/>
                        </td>
                    </tr>
                ");
                }
            }
            Response.Write(@"
        </table>
        <input type=""hidden"" id=""teams"" name=""teams""/>
        <input type=""hidden"" id=""leaders"" name=""leaders""/>
    </form>
");
        }

        else if (!IsPostBack && Request["action"] == "addpermission")
        {
            // Static form for a new role. Every checkbox except permission5 and permission44 is
            // written disabled. Browsers post no disabled control, so as rendered only those two
            // boxes and the name can be sent. permission47 starts checked, but because it is
            // disabled it is not posted either. The ids here are permission plus a number, without
            // the underscore that changepermission uses.
            Response.Write(@"
        <form method=""post"" class=""frmConfigPopup"" id=""frmaddpermission"" name=""frmaddpermission"" enctype=""multipart/form-data"" style=""width: 400px;"">
            <table width=""100%"" style='font-family:Arial, Helvetica, sans-serif;font-size:12px;' id=""permissionsTable"">
                <tr>
                    <td>Permission name:</td>
                    <td><input name=""permissionname"" id=""permissionname"" style='width: 300px;' class=""required stylish"" /></td>
                </tr>
                <tr>
                    <td valign=""top"">Permissions:</td>
                    <td>
                        <table cellpadding=""2"">
                            <tr>
                                <td valign=""top""><input type=""checkbox"" id=""permission5"" name=""permission5""/></td>
                                <td title=""Access domain users for awnsering tickets.""><label for=""permission5""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/group.png"" alt="""">&nbsp;Domain users</label></td>
                            </tr>
                            <tr>
                                <td valign=""top""><input type=""checkbox"" id=""permission6"" name=""permission6"" disabled=""disabled""/></td>
                                <td title=""Create a ticket on behalve of a domain user."">
                                    <label for=""permission6""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/user_red.png"" alt="""">&nbsp;Create tickets</label>
                                </td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission2"" name=""permission2"" disabled=""disabled""/></td>
                                <td title=""Can add, remove or rename targets.""><label for=""permission2""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/magnifier.png"" alt="""">&nbsp;Access Scanning Targets</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission3"" name=""permission3"" disabled=""disabled""/></td>
                                <td title=""Can alter the credential groups and add or remove credentials to groups.""><label for=""permission3""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/key.png"" alt="""">&nbsp;Access Scanning Credentials</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission4"" name=""permission4"" disabled=""disabled""/></td>
                                <td title=""Allows for the creation of views.""><label for=""permission4""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/binary.png"" alt="""">&nbsp;Access Data Selection</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission7"" name=""permission7"" disabled=""disabled""/></td>
                                <td title=""Change who can see assets. Can alter data imported by a scanner and/or add attributes."">
                                    <label for=""permission7""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/edit.png"" alt="""">&nbsp;Edit Asset Data</label>
                                </td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission8"" name=""permission8"" disabled=""disabled""/></td>
                                <td title=""Can access the asset screen."">
                                    <label for=""permission8""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/lightning.png"" alt="""">&nbsp;View Basic Actions</label>
                                </td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission9"" name=""permission9"" disabled=""disabled""/></td>
                                <td title=""Can access the notes and logs tab and can create content.""><label for=""permission9""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/action_plus.png"" alt="""">&nbsp;View Advanced Actions</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission10"" name=""permission10"" disabled=""disabled""/></td>
                                <td title=""Can activate the Wake On Lan action. Note that this right has effect for every Action that uses the protocol."">
                                    <label for=""permission10""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/action.png"" alt="""">&nbsp;Wake On Lan</label>
                                </td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission11"" name=""permission11"" disabled=""disabled""/></td>
                                <td title=""Can rescan all computers for selected credentials.""><label for=""permission11""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/fullscan.png"" alt="""">&nbsp;Rescan Computers</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission12"" name=""permission12"" disabled=""disabled""/></td>
                                <td title=""Agents can comment on assets.""><label for=""permission12""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/comments.png"" alt="""">&nbsp;Add Asset Comments</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission13"" name=""permission13"" disabled=""disabled""/></td>
                                <td title=""Can attach documents to assets.""><label for=""permission13""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/page_attach.png"" alt="""">&nbsp;Add Asset Docs</label></td>
                            </tr>
                            <tr>
                                <td valign=""top""><input type=""checkbox"" id=""permission14"" name=""permission14"" disabled=""disabled""/></td>
                                <td title=""Can delete attachments from assets."">
                                    <label for=""permission14""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/page_error.png"" alt="""">&nbsp;Delete Asset Docs</label>
                                            <div style=""height:20px; width: 300px; color: #00aeff; font-size: 10px;""><input type=""checkbox"" id=""permission44"" name=""permission44""/><label for=""permission44"" style=""color: #00aeff;"">  <img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/User-key-2-16x16.png"" hspace=""2"" alt=""""/>&nbsp;Create tickets from email</label></div>
                                </td>
                            </tr>
                            <tr>
                                <td valign=""top""><input type=""checkbox"" id=""permission15"" name=""permission15"" disabled=""disabled""/></td>
                                <td title=""Create and edit sharable data grids."">
                                    <label for=""permission15""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/report.png"" alt="""">&nbsp;Edit Reports</label>
                                </td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission43"" name=""permission43"" disabled=""disabled""/></td>
                                <td title=""Load reports and export reports."">
                                    <label for=""permission43""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/report_page.png"" alt="""">&nbsp;Access Reports</label>
                                </td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission16"" name=""permission16"" disabled=""disabled""/></td>
                                <td title=""Allows for the addition and removal of tabs from the global dashboard."">
                                    <label for=""permission16""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/bookmark_global.png"" alt="""">&nbsp;Alter Global Dashboard Tabs</label>
                                </td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission17"" name=""permission17"" disabled=""disabled""/></td>
                                <td title=""Can create deployment nodes."">
                                    <label for=""permission17""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/package.png"" alt="""">&nbsp;Access Deployment</label>
                                </td>
                            </tr>
                            <tr>
                                <td valign=""top""><input type=""checkbox"" id=""permission18"" name=""permission18"" disabled=""disabled""/></td>
                                <td>
                                    <label for=""permission18""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/user--arrow.png"" alt="""">&nbsp;Assign To Other Agents</label><br />
                                    <table cellpadding=""2"" cellspacing=""2"" style=""font-size: 10px; "" >
                                        <tr>
                                            <td valign=""top""><input type=""checkbox"" id=""permission25"" name=""permission25"" disabled=""disabled""/></td>
                                            <td><label for=""permission25""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/teams-.png"" alt="""">&nbsp;Edit Teams</label></td>
                                        </tr>
                                        <tr>
                                            <td><input type=""checkbox"" id=""permission48"" name=""permission48"" disabled=""disabled"" /></td>
                                            <td><label for=""permission48""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/User-headset-2-16x16.png"" alt="""">&nbsp;Tickettype specific login</label></td>
                                        </tr>
                                    </table>
                                </td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission19"" name=""permission19"" disabled=""disabled""/></td>
                                <td title=""Can pick up unassigned tasks.""><label for=""permission19""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/user--arrow--reverse.png"" alt="""">&nbsp;Assign To Self</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission20"" name=""permission20"" disabled=""disabled""/></td>
                                <td title=""Can move tasks from one agent to another.""><label for=""permission20""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/arrow_right.png"" alt="""">&nbsp;Move To Other Agents</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission21"" name=""permission21"" disabled=""disabled""/></td>
                                <td title=""Edit individual notes in the shared notes list.""><label for=""permission21""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/note3_edit.png"" alt="""">&nbsp;Edit User Notes</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission22"" name=""permission22"" disabled=""disabled""/></td>
                                <td title=""Allows for the editing of genera notes in the note log with no limitations.""><label for=""permission22""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/note_edit.png"" alt="""">&nbsp;Edit Other Agent's Notes</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission23"" name=""permission23"" disabled=""disabled""/></td>
                                <td title=""Can add notes in the shared notes list when invoked by triggers or tasks.""><label for=""permission23""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/note.gif"" alt="""">&nbsp;Create Internal Notes</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission24"" name=""permission24"" disabled=""disabled""/></td>
                                <td title=""Create notes marked as public: can be entered through portals and will be mailed automatically through the internal notes modifier.""><label for=""permission24""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/note3.png"" alt="""">&nbsp;Make Public Notes</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission26"" name=""permission26"" disabled=""disabled""/></td>
                                <td title=""Access the articles and flags for tickets, assets and general articles.""><label for=""permission26""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/info_regestered.png"" alt="""">&nbsp;Alter Knowledgebase Articles</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission27"" name=""permission27"" disabled=""disabled""/></td>
                                <td title=""Access the Calendar and view your and other agent's events."">
                                    <label for=""permission27""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/calendar.png"" alt="""">&nbsp;Access Calendar</label>
                                </td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission28"" name=""permission28"" disabled=""disabled""/></td>
                                <td title=""Create, modify and delete events in the Calendar, ALso show, create and modify shared events""><label for=""permission28""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/calendar.png"" alt="""">&nbsp;Alter Calendar Events</label></td>
                            </tr>
                            <tr>
                                <td><input type=""checkbox"" id=""permission49"" name=""permission49"" disabled=""disabled""/></td>
                                <td title=""Can edit templates e.g. e-mail and printer templates.""><label for=""permission49""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/card--pencil.png"" alt="""">&nbsp;Edit templates</label></td>
                            </tr>
                            <tr valign=""top"">
                                <td><input type=""checkbox"" id=""permission29"" name=""permission29"" disabled=""disabled""/></td>
                                <td>
                                    <label for=""permission29""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/admin3.png"" alt="""">&nbsp;Alter Configuration Settings</label>
                                    <table style='font-size: 10px;' cellpadding='2'>
                                        <tr><td valign=""top""><input type=""checkbox"" id=""permission30"" name=""permission30"" disabled=""disabled""/></td><td><label for=""permission30""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/upf16.png"" alt="""">&nbsp;Alter Looks</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission31"" name=""permission31"" disabled=""disabled""/></td><td><label for=""permission31""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/ct16.png"" alt="""">&nbsp;Alter SLA</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission32"" name=""permission32"" disabled=""disabled""/></td><td><label for=""permission32""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/th-list.png"" alt="""">&nbsp;Alter Monitoring Hours</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission33"" name=""permission33"" disabled=""disabled""/></td><td><label for=""permission33""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/funnel.png"" alt="""">&nbsp;Alter Filters</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission34"" name=""permission34"" disabled=""disabled""/></td><td><label for=""permission34""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/upf16.png"" alt="""">&nbsp;Alter portal</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission35"" name=""permission35"" disabled=""disabled""/></td><td><label for=""permission35""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/layers.png"" alt="""">&nbsp;Edit Insight Tasks</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission36"" name=""permission36"" disabled=""disabled""/></td><td><label for=""permission36""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/layers.png"" alt="""">&nbsp;Trigger Insight Tasks</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission37"" name=""permission37"" disabled=""disabled""/></td><td><label for=""permission37""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/chart-up-color.png"" alt="""">&nbsp;View Charts</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission38"" name=""permission38"" disabled=""disabled""/></td><td><label for=""permission38""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/chart-down-color.png"" alt="""">&nbsp;Edit Charts</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission39"" name=""permission39"" disabled=""disabled""/></td><td><label for=""permission39""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/chart-down-color.png"" alt="""">&nbsp;Edit Ticket session Permissions</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission40"" name=""permission40"" disabled=""disabled""/></td><td><label for=""permission40""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/layout-3.png"" alt="""">&nbsp;Alter Session Layout</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission41"" name=""permission41"" disabled=""disabled""/></td><td><label for=""permission41""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/monitor_application.png"" alt="""">&nbsp;Alternate Temporary Link Status</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission42"" name=""permission42"" disabled=""disabled""/></td><td><label for=""permission42""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/lock_keyhole.png"" alt="""">&nbsp;Alter Valid Fixed Filters</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission45"" name=""permission45"" disabled=""disabled""/></td><td><label for=""permission45""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/information.png"" alt="""">&nbsp;Alter System Information</label></td></tr>
                                        <tr><td><input type=""checkbox"" id=""permission46"" name=""permission46"" disabled=""disabled""/></td><td><label for=""permission46""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/question-small-white.png"" alt="""">&nbsp;Alter Public/Agent Questions</label></td></tr>
                                    </table>
                                </td>
                            </tr>
                            <tr>
                                <td valign=""top""><input type=""checkbox"" id=""permission47"" name=""permission47"" checked=""checked"" disabled=""disabled""/></td>
                                <td title=""Allow full access to all tickets regardless of team or type""><label for=""permission47""><img width=""16"" height=""16"" align=""absbottom"" src=""" + GARTATRO.General.PathPrefix() + @"images/group.png"" alt="""">&nbsp;Allow full access to all tickets regardless of team or type</label></td>
                            </tr>
                        </table>
                    </td>
                </tr>
        </table>
    </form>
");
        }

        else if (!IsPostBack && Request["action"] == "changepermission")
        {
            // Edit form for an existing role, filled from its row in tsysroles and its rows in
            // tsysRolePermissions. Each checkbox is named permission_ plus its id. A box is
            // checked when the role already holds that id, and it is enabled only when its parent
            // permission is already granted.
            Response.Write(@"
    <form method=""post"" class=""frmConfigPopup"" id=""frmchangepermission"" name=""frmchangepermission"" enctype=""multipart/form-data"" style=""width: 400px;"">
    ");
            // The role must exist: Rows[0] on an empty result throws, after the opening form tag
            // has already been written.
            DataRow role = GARTATRO.DB.ExecuteDataset("SELECT * FROM tsysroles WHERE roleid = @roleid", GARTATRO.DB.NewDBParameter("@roleid", Request["id"])).Rows[0];
            DataTable grantedPermissions = GARTATRO.DB.ExecuteDataset("SELECT * FROM tsysRolePermissions WHERE roleid = @roleid", GARTATRO.DB.NewDBParameter("@roleid", Request["id"]));

            // has scans every granted row for a permissionID equal to id, and the cast needs that
            // column to hold an int. Each call is a full scan, and it runs once or more per
            // checkbox.
            Func<int, bool> has = id => grantedPermissions.AsEnumerable().Any((DataRow row) => (int)row["permissionID"] == id);
            // box writes one checkbox, marked checked when has finds the id and disabled when
            // enabled is false.
            Func<int, bool, string> box = (id, enabled) => "<input type=\"checkbox\" id=\"permission_" + id + "\" name=\"permission_" + id + "\" " + (has(id) ? "checked=\"checked\"" : "") + (enabled ? "" : "disabled") + "/>";
            // label links the text and an icon from the images folder to the checkbox with the
            // same id through the for attribute.
            Func<int, string, string, string> label = (id, image, text) => "<label for=\"permission_" + id + "\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"" + GARTATRO.General.PathPrefix() + "images/" + image + "\" alt=\"\">&nbsp;" + text + "</label>";

            // Three stored grants gate the other boxes. Permission 1 enables boxes 2 to 4, 7 to
            // 17, 43, 5 and 47. Permission 5 enables 6, and 29 enables 30 to 42, 45, 46 and 48.
            // Box 44 follows 14 through has(14). For a role holding 1 and 29 but not 5, box 6 is
            // disabled and boxes 30 onward are enabled. All of this comes from stored grants at
            // render time, not from what is ticked in the browser.
            bool configuration = has(1);
            bool assign = has(5);
            bool settings = has(29);

            Response.Write(@"
        <table width=""100%"" style='font-family:Arial, Helvetica, sans-serif;font-size:12px;' id=""permissionsTable"">
                <tr>
                    <td width=""35%"">Permission/role name:</td>
                    <td><input name=""permissionname"" id=""permissionname"" class=""required stylish"" value=""" + HttpUtility.HtmlEncode(role["name"]) + @""" style=""width: 250px;""/></td>
                    <td width=""1%""></td>
                </tr>
                <tr>
                    <td valign=""top"">Permissions:</td>
                    <td>
                        <table cellpadding=""2"">
                            <tr>
                                <td valign=""top"">" + box(1, true) + @"</td>
                                <td>" + label(1, "user--arrow.png", "Alter Configuration rights") + @"</td>
                            </tr>
                            <tr><td>" + box(2, configuration) + "</td><td>" + label(2, "magnifier.png", "Access Scanning Targets") + @"</td></tr>
                            <tr><td>" + box(3, configuration) + "</td><td>" + label(3, "key.png", "Access Scanning Credentials") + @"</td></tr>
                            <tr><td>" + box(4, configuration) + "</td><td>" + label(4, "binary.png", "Access Data Selection") + @"</td></tr>
                            <tr><td>" + box(7, configuration) + "</td><td>" + label(7, "edit.png", "Edit Asset Data") + @"</td></tr>
                            <tr><td>" + box(8, configuration) + "</td><td>" + label(8, "lightning.png", "View Basic Actions") + @"</td></tr>
                            <tr><td>" + box(9, configuration) + "</td><td>" + label(9, "action_plus.png", "View Advanced Actions") + @"</td></tr>
                            <tr><td>" + box(10, configuration) + "</td><td>" + label(10, "action.png", "Wake On Lan") + @"</td></tr>
                            <tr><td>" + box(11, configuration) + "</td><td>" + label(11, "fullscan.png", "Rescan Computers") + @"</td></tr>
                            <tr><td>" + box(12, configuration) + "</td><td>" + label(12, "comments.png", "Add Asset Comments") + @"</td></tr>
                            <tr><td>" + box(13, configuration) + "</td><td>" + label(13, "page_attach.png", "Add Asset Docs") + @"</td></tr>
                            <tr>
                                <td valign=""top"">" + box(14, configuration) + @"</td>
                                <td>" + label(14, "page_error.png", "Delete Asset Docs") + @"
                                    <table cellpadding=""2"" style=""font-size: 10px;"">
                                        <tr>
                                            <td>" + box(44, has(14)) + @"</td>
                                            <td>" + label(44, "User-key-2-16x16.png", "Create tickets from email") + @"</td>
                                        </tr>
                                    </table>
                                </td>
                            </tr>
                            <tr><td valign=""top"">" + box(15, configuration) + "</td><td>" + label(15, "report.png", "Edit Reports") + @"</td></tr>
                            <tr><td>" + box(43, configuration) + "</td><td>" + label(43, "report_page.png", "Access Reports") + @"</td></tr>
                            <tr><td>" + box(16, configuration) + "</td><td>" + label(16, "bookmark_global.png", "Alter Global Dashboard Tabs") + @"</td></tr>
                            <tr><td>" + box(17, configuration) + "</td><td>" + label(17, "package.png", "Access Deployment") + @"</td></tr>
                            <tr>
                                <td valign=""top"">" + box(5, configuration) + @"</td>
                                <td>
                                    " + label(5, "user--arrow.png", "Assign To Agents") + @"<br />
                                    <table cellpadding=""2"" style=""font-size: 10px;"">
                                        <tr>
                                            <td>" + box(6, assign) + @"</td>
                                            <td>" + label(6, "user_red.png", "Create tickets") + @"</td>
                                        </tr>
                                    </table>
                                </td>
                            </tr>
                            <tr><td>" + box(47, configuration) + "</td><td>" + label(47, "teams-.png", "Edit Teams") + @"</td></tr>
                            <tr><td>" + box(19, true) + "</td><td>" + label(19, "user--arrow--reverse.png", "Assign To Self") + @"</td></tr>
                            <tr><td>" + box(20, true) + "</td><td>" + label(20, "arrow_right.png", "Move To Agents") + @"</td></tr>
                            <tr><td>" + box(21, true) + "</td><td>" + label(21, "note3_edit.png", "Edit User Notes") + @"</td></tr>
                            <tr><td>" + box(22, true) + "</td><td>" + label(22, "note_edit.png", "Edit Other Agent's Notes") + @"</td></tr>
                            <tr><td>" + box(23, true) + "</td><td>" + label(23, "note.gif", "Create Internal Notes") + @"</td></tr>
                            <tr><td>" + box(24, true) + "</td><td>" + label(24, "note3.png", "Make Public Notes") + @"</td></tr>
                            <tr><td>" + box(26, true) + "</td><td>" + label(26, "card--plus.png", "Alter Knowledgebase Articles") + @"</td></tr>
                            <tr><td>" + box(27, true) + "</td><td>" + label(27, "cal.png", "Access Calendar") + @"</td></tr>
                            <tr><td>" + box(28, true) + "</td><td>" + label(28, "cal.png", "Alter Calendar Events") + @"</td></tr>
                            <tr><td>" + box(49, true) + "</td><td>" + label(49, "card--pencil.png", "Edit templates") + @"</td></tr>
                            <tr valign=""top"">
                                <td>" + box(29, true) + @"</td>
                                <td>
                                    " + label(29, "admin3.png", "Alter Configuration Settings") + @"
                                    <table style=""font-size: 10px;"" cellpadding=""2"">
                                        <tr><td valign=""top"">" + box(30, settings) + "</td><td>" + label(30, "upf16.png", "Alter Looks") + @"</td></tr>
                                        <tr><td>" + box(31, settings) + "</td><td>" + label(31, "ct16.png", "Alter SLA") + @"</td></tr>
                                        <tr><td>" + box(32, settings) + "</td><td>" + label(32, "th-list.png", "Alter Monitoring Hours") + @"</td></tr>
                                        <tr><td>" + box(33, settings) + "</td><td>" + label(33, "funnel.png", "Alter Filters") + @"</td></tr>
                                        <tr><td>" + box(34, settings) + "</td><td>" + label(34, "upf16.png", "Alter portal") + @"</td></tr>
                                        <tr><td>" + box(35, settings) + "</td><td>" + label(35, "layers.png", "Edit Insight Tasks") + @"</td></tr>
                                        <tr><td>" + box(36, settings) + "</td><td>" + label(36, "layers.png", "Trigger Insight Tasks") + @"</td></tr>
                                        <tr><td>" + box(37, settings) + "</td><td>" + label(37, "chart-up-color.png", "View Charts") + @"</td></tr>
                                        <tr><td>" + box(38, settings) + "</td><td>" + label(38, "chart-down-color.png", "Edit Charts") + @"</td></tr>
                                        <tr><td>" + box(39, settings) + "</td><td>" + label(39, "chart-down-color.png", "Edit Ticket session Permissions") + @"</td></tr>
                                        <tr><td>" + box(40, settings) + "</td><td>" + label(40, "layout-3.png", "Alter Session Layout") + @"</td></tr>
                                        <tr><td>" + box(41, settings) + "</td><td>" + label(41, "monitor_application.png", "Alternate Temporary Link Status") + @"</td></tr>
                                        <tr><td>" + box(42, settings) + "</td><td>" + label(42, "lock_keyhole.png", "Alter Valid Fixed Filters") + @"</td></tr>
                                        <tr><td>" + box(45, settings) + "</td><td>" + label(45, "information.png", "Alter System Information") + @"</td></tr>
                                        <tr><td>" + box(46, settings) + "</td><td>" + label(46, "question-small-white.png", "Alter Public/Agent Questions") + @"</td></tr>
                                        <tr><td>" + box(48, settings) + "</td><td>" + label(48, "User-headset-2-16x16.png", "Tickettype specific login") + @"</td></tr>
                                    </table>
                                </td>
                            </tr>
                            <tr><td>" + box(18, true) + "</td><td>" + label(18, "group.png", "Allow full access to all tickets regardless of team or type") + @"</td></tr>
                        </table>
                    </td>
                </tr>
        </table>
    </form>
");
        }

        else if (!IsPostBack && Request["action"] == "alterteamstypes")
        {
            // Keeps the hidden typeids field in step with the checkboxes. On any change inside
            // #ttypes, it collects the data-tid of every checked box in document order and joins
            // them with commas, then drops the trailing comma. Checked types 3 and 7 give 3,7, and
            // with none checked the field becomes empty.
            Response.Write(@"
        <script type=""text/javascript"">
            $(function() {
                $(""#ttypes input"").change(function() {
                    var t = """";

                    $(""#ttypes input[type=checkbox]:checked"").each(function() {
                        t += $(this).attr(""data-tid"") + "","";                        
                    });

                    if (t.length > 0) t = t.substr(0, t.length - 1);

                    $(""#typeids"").val(t);

                });
            });
            </script>  
        ");
            Response.Write(@"
        <form method=""post"" class=""frmConfigPopup"" id=""frmchangetypes"" enctype=""multipart/form-data""> 
        ");
            // The union holds two kinds of type. Types linked to no team come with checked 0, and
            // types linked to this team, the id value, come with checked 1. Types linked only to
            // other teams are left out, so they cannot be offered here. UNION removes duplicate
            // rows, and the result is ordered by type name.
            DataTable ticketTypes = GARTATRO.DB.ExecuteDataset("SELECT tickettypeid, typename, icon, checked FROM " +
                                                @"(SELECT tickettypeid, typename, icon, 0 AS checked
                                                FROM htbltickettypes WHERE (tickettypeid NOT IN (SELECT tickettypeid FROM htbltickettypeteams))
                                                UNION
                                                SELECT htbltickettypes_1.tickettypeid, htbltickettypes_1.typename, htbltickettypes_1.icon, 1 AS checked
                                                FROM htbltickettypes AS htbltickettypes_1 INNER JOIN
                                                htbltickettypeteams AS htbltickettypeteams_1 ON htbltickettypes_1.tickettypeid = htbltickettypeteams_1.tickettypeid
                                                WHERE     (htbltickettypeteams_1.teamid = @p1)) AS P
                                            ORDER BY typename", GARTATRO.DB.NewDBParameter("@p1", Request["id"]));
            Response.Write(@" 
        <p>Select ticket types:</p>
        <table id=""ttypes"" style=""display: block; margin-left: 120px; max-height: 250px; overflow-y: auto; margin-top: -32px;"">
            ");
            // Each checkbox carries the type id twice: in its element id, type plus the id, which
            // its label targets, and in data-tid, which the script above reads. checked is 1 for
            // types already on this team. Icons load from helpdesk/icons under PathPrefix.
            foreach (DataRow ticketType in ticketTypes.Rows)
            {
                Response.Write(@"
                <tr>
                    <td><input type=""checkbox"" " + (ticketType["checked"].ToString() == "1" ? "checked=\"checked\"" : "") + " id=\"type" + HttpUtility.HtmlEncode(ticketType["tickettypeid"]) + "\" data-tid=\"" + HttpUtility.HtmlEncode(ticketType["tickettypeid"]) + @"""/></td>
                    <td><label for=""type" + HttpUtility.HtmlEncode(ticketType["tickettypeid"]) + "\"><img alt=\"\" src=\""
                        + GARTATRO.General.PathPrefix() + "helpdesk/icons/" + HttpUtility.HtmlEncode(ticketType["icon"])
                        + @""" align=""absbottom"" width=""16"" height=""16""/>&nbsp;<span>" + HttpUtility.HtmlEncode(ticketType["typename"]) + @"</span></label></td>
                </tr>  
            ");
            }

            Response.Write(@"
        </table>
        <input type=""hidden"" id=""typeids"" name=""typeids""/>
    </form>    
");
        }

        else if (!IsPostBack && Request["action"] == "copyfromagent")
        {
            // Asks for one agent whose setup is copied. The text reads these agents only when
            // senddata is exactly 1; any other value, or none, reads this agent.
            Response.Write(@"
        <form method=""post"" class=""frmConfigPopup"" id=""copyfromagentfrm"" enctype=""multipart/form-data"">
        <p style=""margin-left: 5px;"">
            Select the agent whose configuration you want to copy to " + HttpUtility.HtmlEncode(Request["senddata"] == null || Request["senddata"] != "1" ? "this agent" : "these agents") + @".
        </p>
        <div id=""agentsearch"">
            <input id=""agentsearchtxt"" type=""text""/>
        </div>
        ");
            // Lists agents other than the user given in id, keeping only user ids above 0, in name
            // order. With no id the parameter is -1, which excludes nobody, because ids above 0
            // are already the only ones kept.
            DataTable agents = GARTATRO.DB.ExecuteDataset("SELECT htblagents.agentid, htblusers.name FROM htblagents INNER JOIN " +
                                                @"htblusers ON htblagents.userid = htblusers.userid " +
                                                @"WHERE htblusers.userid <> @p1 AND htblusers.userid > 0 ORDER BY name", GARTATRO.DB.NewDBParameter("@p1", Request["id"] == null ? "-1" : Request["id"].ToString()));
            Response.Write(@"
        <select class=""required"" name=""agentselect"" id=""agentselect"" size=""15"" style=""float: left; margin-right: 20px; max-height: 160px; margin-left: 35px; width: 230px; position: relative; margin-bottom: 5px;"">
            ");
            // Option values are raw agent ids, and the names are HTML-encoded. The select is
            // marked required, so one agent is expected to be chosen.
            foreach (DataRow agent in agents.Rows)
            {
                Response.Write(@"
                <option value=""" + agent["agentid"] + @""">
                    " + HttpUtility.HtmlEncode(agent["name"]) + @"
                </option>
            ");
            }
            // id and senddata are echoed back as hidden fields, HTML-encoded, so the post carries
            // the same target and mode as the request that opened the popup.
            Response.Write(@"
        </select>
        <input type=""hidden"" id=""id"" name=""id"" value=""" + HttpUtility.HtmlEncode(Request["id"]) + @"""/>
        <input type=""hidden"" id=""senddata"" name=""senddata"" value=""" + HttpUtility.HtmlEncode(Request["senddata"]) + @""" />
    </form>
");
        }

        else if (!IsPostBack && Request["action"] == "transferfromagent")
        {
            // Asks for the agent whose tickets are taken over. The list is built like
            // copyfromagent's, except that id goes to the query as received, with no -1 default,
            // and no senddata is echoed.
            Response.Write(@"
        <form method=""post"" class=""frmConfigPopup"" id=""transferfromagentfrm"" enctype=""multipart/form-data"">
            <div>
                You may extend another agent's tickets due to him/her being unable to fufill that agents current ticket load.
                This is commonly the case when offsite, ill or on holiday. The helpdesk differentiates between temporary and permanent transfers.
            </div>
        ");
            // Same agent query as copyfromagent: every agent except the user in id, user ids above
            // 0, ordered by name.
            DataTable agents = GARTATRO.DB.ExecuteDataset("SELECT htblagents.agentid, htblusers.name FROM htblagents INNER JOIN " +
                                                @"htblusers ON htblagents.userid = htblusers.userid  " +
                                                @"WHERE htblusers.userid <> @p1 AND htblusers.userid > 0 ORDER BY name", GARTATRO.DB.NewDBParameter("@p1", Request["id"]));
            Response.Write(@"
        <select class=""required"" name=""agentselect"" id=""agentselect"" size=""15"" style=""float: left; margin-right: 20px; max-height: 225px; margin-left: 35px; width: 230px; position: relative; margin-bottom: 5px;"">
            ");
            foreach (DataRow agent in agents.Rows)
            {
                Response.Write(@"
                <option value=""" + agent["agentid"] + @""">
                    " + HttpUtility.HtmlEncode(agent["name"]) + @"
                </option>
            ");
            }
            // The select here may grow to 225 pixels, against 160 for copyfromagent, since no
            // search box sits above it; only id returns as a hidden field.
            Response.Write(@"
        </select>
        <input type=""hidden"" id=""id"" name=""id"" value=""" + HttpUtility.HtmlEncode(Request["id"]) + @"""/>
    </form>
");
        }

        else if (!IsPostBack && Request["action"] == "editclientdata")
        {
            // Edit form for one user, in two columns. The left column is the helpdesk record, and
            // its named inputs post. The right column is a directory record shown for comparison,
            // present only when a match exists. Each editable field has a lock checkbox read from
            // the user's matching Lock column through LockChecked.
            Response.Write(@"
        <form method=""post"" class=""frmConfigPopup"" id=""frmeditclientdata"" enctype=""multipart/form-data""> 
        ");
            // isagent folds the agent state into one number. It is 1 for an active agent, 0 for an
            // agent row that is not active, and -1 when the left join found no agent row. It
            // chooses the header icon and label and decides whether the team section appears.
            DataTable userData = GARTATRO.DB.ExecuteDataset("SELECT htblusers.*, CASE WHEN htblagents.active = 1 THEN 1 WHEN htblagents.active IS NULL THEN -1 ELSE 0 END AS isagent FROM htblusers LEFT OUTER JOIN htblagents " +
                                                @"ON htblagents.userid = htblusers.userid WHERE htblusers.userid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["id"]));
            // Rows[0] requires the user to exist. directoryUser holds the directory record with the same
            // username and domain, and it may be empty.
            DataTable directoryUser = GARTATRO.DB.ExecuteDataset("SELECT * FROM tblADusers WHERE Username=@p1 AND Userdomain=@p2", GARTATRO.DB.NewDBParameter("@p1", userData.Rows[0]["username"]), GARTATRO.DB.NewDBParameter("@p2", userData.Rows[0]["userdomain"]));
            // The temporary picture file is named after the signed-in user's id, not the edited
            // user's id. It is deleted before the form is built, and the Exists check skips the
            // delete when there is no file.
            string path = Server.MapPath("~/helpdesk/pictures/" + GARTATRO.User.Current().UserID + "(temp).jpg");
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            // user is the single row found. The required markers on displayname and email appear
            // only when no directory user matched. The Username field is disabled and has no name,
            // so it never posts.
            DataRow user = userData.Rows[0];
            string prefix = GARTATRO.General.PathPrefix();

            // isagent 1 shows the agent icon and the text (agent). 0 shows the agent_disabled icon
            // and a red (inactive agent). -1 shows the user icon and no label.
            Response.Write(@"
        <div style=""float: left;"">
            <div style=""font-weight: bold; width: 250px; height: 30px;"">
                <img alt="""" align=""absbottom"" width=""16"" height=""16"" src=""" + prefix + @"images/" + (user["isagent"].ToString() == "1" ? "agent" : user["isagent"].ToString() == "-1" ? "user" : "agent_disabled") + @".png""/>&nbsp;Helpdesk info " + (user["isagent"].ToString() == "1" ? "(agent)" : user["isagent"].ToString() == "0" ? "<span style=\"color: #ff0000;\">(inactive agent)</span>" : "")
                    + @"
            </div>
            <table cellpadding=""2"" style='font-family:Arial, Helvetica, sans-serif;font-size:12px' width=""450"" id=""clientdatatable"">
                <tr>
                    <td valign=""top"">Displayname:</td>
                    <td width=""280""><input style=""width: 280px;"" value=""" + HttpUtility.HtmlEncode(user["name"]) + @""" " + (directoryUser.Rows.Count == 0 ? "class=\"required\"" : "") + @" id=""displayname"" name=""displayname""/></td>
                    <td valign=""top"">
                        <div style=""width: 50px;"">
                            <input name=""namelock"" id=""namelock"" type=""checkbox"" style=""float: left;"" " + LockChecked(user, "nameLock") + @"  />
                            <img src=""" + prefix + @"images/user--pencil.png"" width=""16"" height=""16"" align=""absbottom""/>
                        </div>
                    </td>
                </tr>
                <tr>
                    <td valign=""top"">E-mail:</td>
                    <td><input style=""width: 280px;"" value=""" + HttpUtility.HtmlEncode(user["email"]) + @""" class=""" + (directoryUser.Rows.Count == 0 ? "required " : "") + @"email"" id=""email"" name=""email""/></td>
                    <td valign=""top"">
                        <div style=""width: 50px;"">
                            <input name=""emaillock"" id=""emaillock"" type=""checkbox"" style=""float: left;"" " + LockChecked(user, "emailLock") + @"  />
                            <img src=""" + prefix + @"images/user--pencil.png"" width=""16"" height=""16"" align=""absbottom""/>
                        </div>
                    </td>
                </tr>
                <tr>
                    <td valign=""top"">Username:</td>
                    <td><input style=""width: 280px;"" disabled=""disabled"" value=""" + HttpUtility.HtmlEncode(user["userdomain"] + "\\" + user["username"]) + @""" /></td>
                </tr>
                <tr>
                    <td valign=""top"">Picture:</td>
                    <td>
                        <div style=""width: 255px; float: left;"">
                            ");
            // With a directory match, the thumbnail is requested by username, domain and size 100.
            // data-oldsrc holds the same request with adforce=1 added. Both URLs end with the
            // ThumbnailVersion fragment.
            if (directoryUser.Rows.Count > 0)
            {
                Response.Write(@"
                                <img id=""clientdatapic"" style=""float: left;"" width=""100"" height=""100"" data-oldsrc=""" + prefix + "Thumbnail.aspx?adforce=1&user=" + HttpUtility.HtmlEncode(user["username"]) + "&amp;domain=" + HttpUtility.HtmlEncode(user["userdomain"]) + "&amp;size=100" + ThumbnailVersion(user)
                                    + @""" class=""picbox"" alt="""" src=""" + prefix + "Thumbnail.aspx?user=" + HttpUtility.HtmlEncode(user["username"]) + "&amp;domain=" + HttpUtility.HtmlEncode(user["userdomain"]) + "&amp;size=100" + ThumbnailVersion(user)
                                    + @"""/>
                            ");
            }
            else
            {
                // Without a directory match, the thumbnail request also carries the display name
                // and the user id. The # and double-quote characters are stripped from the
                // username and the name before they are encoded.
                Response.Write(@"
                                <img id=""clientdatapic"" style=""float: left;"" width=""100"" height=""100"" data-oldsrc=""" + prefix + "Thumbnail.aspx?adforce=1&user=" + HttpUtility.HtmlEncode(user["username"]) + "&amp;domain=" + HttpUtility.HtmlEncode(user["userdomain"]) + "&amp;size=100" + ThumbnailVersion(user)
                                    + @""" class=""picbox"" alt="""" src=""" + prefix + "Thumbnail.aspx?user=" + HttpUtility.HtmlEncode(user["username"].ToString().Replace("#", "").Replace("\"", ""))
                                    + "&domain=" + HttpUtility.HtmlEncode(user["userdomain"]) + "&name=" + HttpUtility.HtmlEncode(user["name"].ToString().Replace("#", "").Replace("\"", "")) + "&size=100&uid=" + HttpUtility.HtmlEncode(user["userid"]) + ThumbnailVersion(user)
                                    + @"""/>
                            ");
            }
            Response.Write(@"
                            <input type=""text"" id=""picture"" name=""picture"" value="""" style=""display: none;""/>
                            <table style=""float: left;"">
                                ");
            string picpath = (directoryUser.Rows.Count > 0 ? "userpictures\\" + directoryUser.Rows[0]["userdomain"] + "\\" + directoryUser.Rows[0]["username"] : "helpdesk\\pictures\\" + user["userid"]) + ".jpg";
            Response.Write(@"
                                <tr>
                                    <td align=""top""><img alt="""" src=""" + prefix + @"images/evwarning.png""/>&nbsp;</td>
                                    <td align=""top""><div style=""width: 120px;"">This image will be used on the website.</div></td>
                                </tr>
                                <tr id=""imgInfo"" " + (!File.Exists(Server.MapPath("../../" + picpath)) ? "style=\"display: none;\"" : "") + @">
                                    <td align=""top""><a id=""imgDel"" href=""#""><img alt=""delete"" src=""" + prefix + @"images/cross_small.png"" width=""16"" height=""16""/>&nbsp;</a></td>
                                </tr>
                                <tr>
                                    <td align=""top""><img alt="""" src=""" + prefix + @"images/evwarning.png""/>&nbsp;</td>
                                    <td align=""top""><div style=""width: 120px;"">Maximum height/width is 256. Image ratio will stay intact.</div></td>
                                </tr>
                            </table>
                        </div>
                    </td>
                </tr>
                <tr>
                    <td valign=""top"">Description:</td>
                    <td width=""280""><textarea rows=""3"" cols=""40"" style=""width: 280px;"" id=""description"" name=""description"">" + HttpUtility.HtmlEncode(user["description"]) + @"</textarea></td>
                    <td valign=""top"">
                        <div style=""width: 50px;"">
                            <input name=""descriptionlock"" id=""descriptionlock"" type=""checkbox"" style=""float: left;"" " + LockChecked(user, "descriptionLock") + @"  />
                            <img src=""" + prefix + @"images/user--pencil.png"" width=""16"" height=""16"" align=""absbottom""/>
                        </div>
                    </td>
                </tr>
                <tr>
                    <td valign=""top"">Address:</td>
                    <td width=""280""><textarea rows=""3"" cols=""40"" style=""width: 280px;"" id=""address"" name=""address"">" + HttpUtility.HtmlEncode(user["address"]) + @"</textarea></td>
                    <td valign=""top"">
                        <div style=""width: 50px;"">
                            <input name=""addresslock"" id=""addresslock"" type=""checkbox"" style=""float: left;"" " + LockChecked(user, "addressLock") + @"  />
                            <img src=""" + prefix + @"images/user--pencil.png"" width=""16"" height=""16"" align=""absbottom""/>
                        </div>
                    </td>
                </tr>
                <tr>
                    <td>Telephone:</td>
                    <td><input class=""stylish simplenumeric"" style=""width: 280px;"" id=""telephone"" name=""telephone"" value=""" + HttpUtility.HtmlEncode(user["telephone"]) + @"""/></td>
                    <td valign=""top"">
                        <div style=""width: 50px;"">
                            <input name=""telephonelock"" id=""telephonelock"" type=""checkbox"" style=""float: left;"" " + LockChecked(user, "telephoneLock") + @"  />
                            <img src=""" + prefix + @"images/user--pencil.png"" width=""16"" height=""16"" align=""absbottom""/>
                        </div>
                    </td>
                </tr>
                <tr>
                    <td>Mobile:</td>
                    <td><input class=""stylish simplenumeric"" style=""width: 280px;"" id=""mobile"" name=""mobile"" value=""" + HttpUtility.HtmlEncode(user["mobile"]) + @"""/></td>
                    <td valign=""top"">
                        <div style=""width: 50px;"">
                            <input name=""mobilelock"" id=""mobilelock"" type=""checkbox"" style=""float: left;"" " + LockChecked(user, "mobileLock") + @"  />
                            <img src=""" + prefix + @"images/user--pencil.png"" width=""16"" height=""16"" align=""absbottom""/>
                        </div>
                    </td>
                </tr>
                <tr>
                    <td>Fax:</td>
                    <td><input class=""stylish simplenumeric"" style=""width: 280px;"" id=""fax"" name=""fax"" value=""" + HttpUtility.HtmlEncode(user["fax"]) + @"""/></td>
                    <td valign=""top"">
                        <div style=""width: 50px;"">
                            <input name=""faxlock"" id=""faxlock"" type=""checkbox"" style=""float: left;"" " + LockChecked(user, "faxLock") + @"  />
                            <img src=""" + prefix + @"images/user--pencil.png"" width=""16"" height=""16"" align=""absbottom""/>
                        </div>
                    </td>
                </tr>
                <tr>
                    <td>Company:</td>
                    <td><input class=""stylish"" style=""width: 280px;"" id=""company"" name=""company"" value=""" + HttpUtility.HtmlEncode(user["company"]) + @"""/></td>
                    <td valign=""top"">
                        <div style=""width: 50px;"">
                            <input name=""companylock"" id=""companylock"" type=""checkbox"" style=""float: left;"" " + LockChecked(user, "companyLock") + @"  />
                            <img src=""" + prefix + @"images/user--pencil.png"" width=""16"" height=""16"" align=""absbottom""/>
                        </div>
                    </td>
                </tr>
                <tr>
                    <td valign=""top"">Department:</td>
                    <td><textarea rows=""2"" cols=""40"" style=""width: 280px;"" id=""department"" name=""department"">" + HttpUtility.HtmlEncode(user["department"]) + @"</textarea></td>
                    <td valign=""top"">
                        <div style=""width: 50px;"">
                            <input name=""departmentlock"" id=""departmentlock"" type=""checkbox"" style=""float: left;"" " + LockChecked(user, "departmentLock") + @"  />
                            <img src=""" + prefix + @"images/user--pencil.png"" width=""16"" height=""16"" align=""absbottom""/>
                        </div>
                    </td>
                </tr>
                <tr>
                    <td valign=""top"">Info:</td>
                    <td colspan=""2""><textarea class=""stylish simplealphanumeric"" rows=""2"" cols=""40"" style=""width: 350px;"" id=""info"" name=""info"">" + HttpUtility.HtmlEncode(user["info"]) + @"</textarea></td>
                </tr>
                ");
            // Teams appear only for an active agent. The block repeats the changeteams list with
            // the same query, the same unlockall rule and the same select-all links.
            if (user["isagent"].ToString() == "1")
            {
                Response.Write(@"
                    <tr>
                        <td style=""vertical-align: text-top;"">Teams:</td>
                        <td style=""max-width: 350px;"">
                            ");
                // id is the edited user's id here, so the agent row found is that user's own.
                int agentid = Request["id"] == null ? 0 : int.Parse(GARTATRO.DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["id"])).ToString());
                // Same left join and MAX grouping as in changeteams: every team once, with agentid
                // and webroleid null where the agent is not a member.
                DataTable teams = GARTATRO.DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid, MAX(AT.webroleid) AS webroleid
                                                                    FROM htblteams LEFT OUTER JOIN (SELECT htblagentteam.agentid, htblagentteam.teamid, htblagentteam.webroleid
                                                                    FROM htblagentteam INNER JOIN htblagents ON htblagentteam.agentid = htblagents.agentid
                                                                    WHERE (htblagentteam.agentid = @p1)) AS AT ON htblteams.teamid = AT.teamid
                                                                    GROUP BY htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid", GARTATRO.DB.NewDBParameter("@p1", agentid));

                Response.Write(@"
                            <table style=""float: left; min-width: 300px;"" id=""agentteamstbl"">
                                ");
                // As in changeteams, one non-member team or one webroleid other than 2 turns both
                // links to Select all.
                bool unlockall = false;
                foreach (DataRow team in teams.Rows)
                {
                    if (team["webroleid"].ToString() != "2" || team["agentid"].ToString() == "")
                        unlockall = true;

                    Response.Write(@"
                                    <tr>
                                        <td>
                                            <label><input type=""checkbox"" value=""" + HttpUtility.HtmlEncode(team["teamid"]) + @""" class=""team"" style=""margin-top: 1px;"" "
                           + (team["agentid"].ToString() != "" ? "checked=\"checked\"" : "")
                           + @" /><span style=""float: left; font-size: 6px; width: 12px; height: 12px; border-radius: 1px; background-color: "
                           + HttpUtility.HtmlEncode(team["color"])
                           + "; color:  "
                           + HttpUtility.HtmlEncode(team["color"])
                           + @"; margin-top: 1px;"">..</span>&nbsp;" + HttpUtility.HtmlEncode(team["teamname"]) + @"</label>
                                        </td>
                                        <td>
                                            <label style=""margin-left: 7px; " + (team["agentid"].ToString() == "" ? "color: #aaa;" : "")
                                   + @"""><input type=""checkbox"" class=""leader"" value=""" + HttpUtility.HtmlEncode(team["teamid"]) + "\" "
                                       + (team["webroleid"].ToString() == "2" ? "checked=\"checked\"" : "")
                                    + HttpUtility.HtmlEncode(team["agentid"].ToString() != "" ? "" : "disabled=\"disabled\"") + @" style=""margin-top: 1px;""/>Is a teamleader</label>
                                        </td>
                                    </tr>
                                ");
                }
                // The link text and data-all values follow unlockall exactly as in changeteams,
                // with images resolved from the application root.
                Response.Write(@"
                            </table>
                            <div><a style=""float: left; color: #0084B4;"" class=""btn"" href=""#"" id=""selectallteams"" data-all=""" + (!unlockall ? "1" : "0") + @""">"
                                + (!unlockall ? "<img src='" + ResolveUrl("~/") + @"images/red_cross.png' width='16' height='16'/>&nbsp; Deselect all teams" : "<img src='" + ResolveUrl("~/") + @"images/tick.png' />&nbsp; Select all teams")
                            + @"</a></div>
                            <div style=""margin-left:5px;""><a style=""float: right;"" class=""btn"" href=""#"" id=""selectallleader"" data-all=""" + (!unlockall ? "1" : "0") + @""">"
                            + (!unlockall ? "<img src='" + ResolveUrl("~/") + @"images/red_cross.png' width='16' height='16'/>&nbsp; Deselect all leaders" : "<img src='" + ResolveUrl("~/") + @"images/tick.png' />&nbsp; Select all leaders")
                            + @"</a></div>
                        </td>
                    </tr>
                ");
            }
            Response.Write(@"
            </table>
        </div>
        ");
            // The directory column is filled from directoryUser for display only. Its inputs have no name,
            // so nothing in them is posted.
            if (directoryUser.Rows.Count > 0)
            {
                Response.Write(@"
            <div style=""float: left; margin-left: 20px; margin-top: 25px; width: 300px;"">
                <div style=""font-weight: bold; width: 250px; height: 30px;"">
                    <img alt="""" align=""absbottom"" width=""16"" height=""16"" src=""" + prefix + @"images/user.png""/>&nbsp;Domain info
                </div>
                <table cellpadding=""2"" style='font-family:Arial, Helvetica, sans-serif;font-size:12px' width=""300"">
                    <tr>
                        <td valign=""top"">Displayname:</td>
                        <td><input type=""text"" value=""" + HttpUtility.HtmlEncode(directoryUser.Rows[0]["Displayname"]) + @"""/></td>
                    </tr>
                    <tr>
                        <td valign=""top"">E-mail:</td>
                        <td><input type=""text"" value=""" + HttpUtility.HtmlEncode(directoryUser.Rows[0]["email"]) + @"""/></td>
                    </tr>
                    <tr>
                        <td valign=""top"">Username:</td>
                        <td><input type=""text"" disabled=""disabled"" value=""" + HttpUtility.HtmlEncode(user["userdomain"] + "\\" + user["username"]) + @""" /></td>
                    </tr>
                    <tr>
                        <td valign=""top"">Picture:</td>
                        <td>
                            ");
                // The directory picture shows only when its picture column is non-empty. It is
                // requested with adforce=1 and the version fragment, and otherwise the text None
                // fills the same height.
                if (directoryUser.Rows[0]["picture"].ToString() != "")
                {
                    Response.Write(@"
                                <img width=""100"" height=""100"" class=""picbox"" alt="""" src=""" + prefix + "Thumbnail.aspx?adforce=1&amp;user=" + HttpUtility.HtmlEncode(user["username"]) + "&amp;domain=" + HttpUtility.HtmlEncode(user["userdomain"]) + "&amp;size=100" + ThumbnailVersion(user) + @"""/>
                            ");
                }
                else
                {
                    Response.Write(@"
                                <div style=""height: 105px;"">None</div>
                            ");
                }

                // The directory address is Street, Zip and City joined by single spaces, and null
                // parts read as empty. Street Main 1, Zip 1000 and a null City give Main 1 1000
                // followed by a trailing space.
                Response.Write(@"
                        </td>
                    </tr>
                    <tr>
                        <td valign=""top"">Description:</td>
                        <td><textarea rows=""3"" cols=""40"">" + HttpUtility.HtmlEncode(directoryUser.Rows[0]["Description"]) + @"</textarea></td>
                    </tr>
                    <tr>
                        <td valign=""top"">Address:</td>
                        <td><textarea rows=""3"" cols=""40"">" + HttpUtility.HtmlEncode(directoryUser.Rows[0]["Street"] + " " + directoryUser.Rows[0]["Zip"] + " " + directoryUser.Rows[0]["City"]) + @"</textarea></td>
                    </tr>
                    <tr>
                        <td>Telephone:</td>
                        <td><input type=""text"" value=""" + HttpUtility.HtmlEncode(directoryUser.Rows[0]["Telephone"]) + @"""/></td>
                    </tr>
                    <tr>
                        <td>Mobile:</td>
                        <td><input type=""text"" value=""" + HttpUtility.HtmlEncode(directoryUser.Rows[0]["Mobile"]) + @"""/></td>
                    </tr>
                    <tr>
                        <td>Fax:</td>
                        <td><input type=""text"" value=""" + HttpUtility.HtmlEncode(directoryUser.Rows[0]["Fax"]) + @"""/></td>
                    </tr>
                    <tr>
                        <td>Company:</td>
                        <td><input type=""text"" value=""" + HttpUtility.HtmlEncode(directoryUser.Rows[0]["Company"]) + @"""/></td>
                    </tr>
                    <tr>
                        <td valign=""top"">Department:</td>
                        <td><textarea rows=""2"" cols=""40"">" + HttpUtility.HtmlEncode(directoryUser.Rows[0]["Department"]) + @"</textarea></td>
                    </tr>
                </table>
            </div>
        ");
            }
            // teams and leaders close the form empty, as in changeteams. delimg starts at 0.
            Response.Write(@"
        <input type=""hidden"" id=""teams"" name=""teams""/>
        <input type=""hidden"" id=""leaders"" name=""leaders""/>
        <input type=""hidden"" id=""delimg"" name=""delimg"" value=""0""/>
    </form>
");
        }

        else if (!IsPostBack && Request["action"] == "uploadhduserimage")
        {
            // The upload form is the one popup written through writer. Its children are laid out
            // by RenderUploadForm through the delegate set in FrameworkInitialize.
            frmUploadImg.RenderControl(writer);
            // A line break and spaces follow the rendered form directly in the response.
            Response.Write("\r\n    \r\n");
        }

        else if (!IsPostBack && Request["action"] == "userinfo")
        {
            DataRow userinfo = GARTATRO.DB.ExecuteDataset(@"SELECT htblusers.email, htblusers.img, htblusers.name, htblusers.metrocolor, htblusers.description, htblusers.address, htblusers.telephone, htblusers.mobile, htblusers.fax, 
                    htblusers.company, htblagents.active, htblagents.footer, tblADusers.Username AS ADusername, tblADusers.Userdomain AS ADuserdomain,
                    htblusers.userdomain, htblusers.username
                    FROM         htblusers LEFT OUTER JOIN
                    htblagents ON htblusers.userid = htblagents.userid LEFT OUTER JOIN
                    tblADusers ON htblusers.username = tblADusers.Username
                    WHERE htblusers.userid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["id"])).Rows[0];
            Response.Write(@"
    <h2>User data</h2>
    <table style=""font-family:Arial, Helvetica, sans-serif;font-size: 12px;"">
        
        <tr>
            <td></td>
        </tr>
    </table>
");
        }

        else if (Request["action"] == "addlocalclients" && !IsPostBack)
        {
            // Lists every row of the page's data table, with no 250 cap and no paging, and the
            // header count is the full total. Option values use the same username|||domain form as
            // addadclients, with Name as the text and the title.
            Response.Write(@"
<style type=""text/css"">
            
    #selectuserfrm a {
        color: #0084B4;
    }
            
</style>

    <form method=""post"" class=""frmConfigPopup"" id=""Form3"" enctype=""multipart/form-data"" style=""position: relative;"">
        <div style=""width: 360px; float: left;"">
            <div style=""width: 210px; float: left;"">
                All Users 
                <span id=""totalusers"">(" + HttpUtility.HtmlEncode(data.Rows.Count) + @")</span> |
                <a href=""#"" id=""selectall"">all</a>
                <a href=""#"" id=""selectnone"">none</a>
            </div>
            <select alt=""select"" name=""added"" id=""added"" multiple=""multiple"" size=""15"" style=""float: left; margin-right: 20px; max-height: 200px;  margin-bottom: 5px; width: 234px;"">");
            // One option per row, each part HTML-encoded separately. The ||| separator lets the
            // posted added values be split back into username and domain.
            foreach (DataRow user in data.Rows)
            {
                Response.Write(@"
                        <option value=""" + HttpUtility.HtmlEncode(user["Username"].ToString()) + "|||" + HttpUtility.HtmlEncode(user["Userdomain"].ToString()) + "\" title=\"" + HttpUtility.HtmlEncode(user["Name"].ToString()) + "\">" + HttpUtility.HtmlEncode(user["Name"].ToString()) + @"</option>
                ");
            }
            Response.Write(@"
            </select>
        </div>
    </form>
    
");
        }

        else if (Request["action"] == "oldwebroles")
        {
            // This branch has no IsPostBack test, so it writes its table on a postback as well as
            // on the first request. It writes one table row per row of data, showing AuthID,
            // AuthDescription and AuthMembers.
            Response.Write(@"
    <form method=""post"" class=""frmConfigPopup"" id=""oldwebrolesfrm"" enctype=""multipart/form-data"" style=""position: relative;"">
        <table cellspacing=""0"" cellpadding=""0"" width=""100%"" style=""margin-top: 5px;"">
            <tbody>");
            foreach (DataRow webrole in data.Rows)
            {
                // An empty AuthMembers shows Access to everyone in grey. The help image's rel
                // attribute is the character 1 followed by the encoded Info text.
                Response.Write(@"
              <tr>
                <td axis=""AuthID"" class=""dummy"">" + HttpUtility.HtmlEncode(webrole["AuthID"].ToString()) + @"</td>
                <td class=""lock"" axis=""AuthDescription""><img src=""../../images/page_white_world.png"" width=""16"" height=""16"" /></td>
                <td class=""lock"" axis=""AuthDescription"">" + HttpUtility.HtmlEncode(webrole["AuthDescription"].ToString()) + @"</td>
                <td style=""width:400px;"" class=""webrol"">" + HttpUtility.HtmlEncode(webrole["AuthMembers"].ToString())
                    + (webrole["AuthMembers"].ToString() == "" ? "<span style='color:grey;'>Access to everyone</span>" : "") + @"</td>
                <td class=""lock""><img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + GARTATRO.General.PathPrefix() + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1" + HttpUtility.HtmlEncode(webrole["Info"].ToString()) + @"""/></td>
              </tr>
              ");
            }
            Response.Write(@"
            </tbody>
        </table>
    </form>
");
        }

        else if (Request["action"] == "changemembers" && !IsPostBack)
        {
            // Two multi-selects: unused groups from the Application cache and current groups from
            // the Member column of data. Each option carries data-uac 1 when the group is on the
            // problem list. The hidden newMembers and delMembers fields close the form empty.
            Response.Write(@"
            <style type=""text/css"">

                #computer
                {
                    background-repeat:no-repeat;
                    background-position:center;
                    width: 54px;
                    height: 16px;
                }

                .domain
                {
                    margin-top: 5px;
                } 

                .checkboxtable tr td {
                    padding-bottom: 5px;
                    width: 33px;
                }
     
                .checkboxtable tr td input {
                    float: left;
                    margin-right: 10px;
                }

                .checkboxtable tr td label:first-of-type {
                    display: inline-block; 
                    height: 20px; 
                    vertical-align: middle; 
                    padding-top: 5px;
                }

                .disablednotclassic {
                    cursor: none;
                    text-decoration: line-through;
                }
            </style>

            <form method='post' class=""frmConfigPopup"" id='changemembersfrm' enctype='multipart/form-data' style='position: relative;'>
        ");
            List<string> groups = new List<string>();
            List<string> problems = new List<string>();
            // Both Application lists must be present. If either is missing, both stay empty and
            // the warning below is shown. OrderBy builds a new sorted list with the default string
            // comparer, so the cached group list keeps its own order, while problems is used as
            // stored.
            if (Application["foundADgroups"] != null && Application["foundADgroupsproblems"] != null)
            {
                groups = ((List<string>)Application["foundADgroups"]).OrderBy(group => group).ToList();
                problems = (List<string>)Application["foundADgroupsproblems"];
            }
            Response.Write(@"
            
        <table>
            <tr>
                <td valign=""top"">
                    <b><img width=""16"" hspace=""1"" align=""absbottom"" height=""16"" alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/group.png"">&nbsp;Unused groups:</b>
                    <br />
                    <select multiple=""multiple"" id=""possiblegroups"">
                        ");
            foreach (string group in groups)
            {
                // data-uac is 1 when problems holds exactly this group name; List.Contains on
                // strings is an exact, case-sensitive match.
                Response.Write(@"
                            <option title=""" + HttpUtility.HtmlEncode(group) + @""" value=""" + HttpUtility.HtmlEncode(group) + @""" data-uac=""" + (problems.Contains(group) ? 1 : 0) + @""">" + HttpUtility.HtmlEncode(group) + @"</option>    
                        ");
            }
            Response.Write(@"
                    </select>
                    ");
            // Same test as above, inverted. The message names Active Directory when
            // NetUtil.IsInDomain is true and Windows otherwise.
            if (Application["foundADgroups"] == null || Application["foundADgroupsproblems"] == null)
            {
                Response.Write(@"
                        <br class=""clear""/>
                        <span style=""color: #ff0000; margin-top: 5px; width: 290px; float: left;"">The website either has insufficient permissions to scan " + (GARTATRO.NetUtil.IsInDomain() ? "Active Directory" : "Windows") + @" groups or there are too many groups to be scanned.</span>
                    ");
            }
            Response.Write(@"
                </td>
                <td valign=""top"">
                    <b><img width=""16"" hspace=""1"" align=""absbottom"" height=""16"" alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/group.png"">&nbsp;Current groups:</b>
                    <br />
                    <select multiple=""multiple"" id=""currentgroups"">
                        ");
            foreach (DataRow row in data.Rows)
            {
                // The cast lets Contains take the DataRow value as an object. Matching goes
                // through Equals, so a string Member matches by content, and a DBNull Member
                // matches nothing and gets data-uac 0.
                Response.Write(@"
                            <option title=""" + HttpUtility.HtmlEncode(row["Member"]) + @""" value=""" + HttpUtility.HtmlEncode(row["Member"]) + @""" data-uac=""" + (((IEnumerable<object>)problems).Contains(row["Member"]) ? 1 : 0) + @""">" + HttpUtility.HtmlEncode(row["Member"]) + @"</option>    
                        ");
            }
            Response.Write(@"
                    </select>
                </td>
            </tr>
        </table>
        <input type=""hidden"" id=""newMembers"" name=""newMembers"" />
        <input type=""hidden"" id=""delMembers"" name=""delMembers"" />
    </form>
");
        }
    }
}
