/*
 * Renders a printable, read-only view of one helpdesk ticket by writing raw HTML.
 * FrameworkInitialize builds a small control tree and attaches render delegates, so no markup file
 * is used. RenderPage writes the page shell and ticket number and calls RenderHead and RenderForm
 * through the head and form controls. RenderForm writes the requester, any CC contacts and the
 * ticket fields, then the assets, events and notes sections only when their tables have rows.
 * Every method reads shared DataTable fields such as ticketdetails, user, notes and schedule,
 * mostly from the first row of ticketdetails, so these must be filled before rendering. Longer
 * fixed markup is copied from the page's string resource by offset and length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using GARTATRO;
using GARTATRO.WS;
using System.Data.SqlClient;

public partial class helpdesk_PrintPreview : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Appended to the user's own date pattern so every timestamp on the page also shows a 24-hour
    /// hour and minute.
    /// </summary>
    private const string TimeSuffix = " HH:mm";

    /// <summary>
    /// Builds the whole control tree by hand instead of parsing markup, and decides how the page is
    /// rendered and encoded.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        // The base setup must run first so the control collection and request exist before
        // anything is added to them.
        base.FrameworkInitialize();
        // Points the page at its embedded string resource, starting at offset 0; every later
        // WriteUTF8ResourceString(offset, length) call copies markup from this block.
        SetStringResourcePointer(ReadStringResource(), 0);
        ResponseEncoding = "utf-8";
        // The page is output-only, so it keeps no view state and skips event validation for
        // postbacks.
        EnableViewState = false;
        EnableEventValidation = false;
        // Runs before any control is built so the culture is already set when text is later
        // formatted.
        InitializeCulture();
        // The order of these two calls matters: RenderPage expects the head at Controls[0] and the
        // form at Controls[1].
        Controls.Add(BuildHead());
        Controls.Add(BuildForm());
        // From here on the page produces its output only through RenderPage; the added controls
        // render only when that method calls them.
        SetRenderMethodDelegate(RenderPage);
        // Turns on request validation, which ASP.NET applies when request collections such as the
        // query string or form are read later, not at this moment.
        Request.ValidateInput();
    }

    /// <summary>
    /// Builds the date/time pattern from the current user's setting each time it is called. For
    /// example, a DateFormat of "dd-MM-yyyy" gives "dd-MM-yyyy HH:mm".
    /// </summary>
    private static string DateTimeFormat()
    {
        return GARTATRO.User.Current().DateFormat + TimeSuffix;
    }

    /// <summary>
    /// The head gets exactly three child controls (title, then two meta tags) in a fixed order;
    /// RenderHead renders children 0 to 2, so adding or reordering children here changes what it
    /// writes.
    /// </summary>
    private HtmlHead BuildHead()
    {
        HtmlHead head = new HtmlHead("head");
        head.Controls.Add(new HtmlTitle());
        head.Controls.Add(CreateMeta("X-UA-Compatible", "IE=edge,chrome=1"));
        head.Controls.Add(CreateMeta("Content-Type", "text/html; charset=utf-8"));
        head.SetRenderMethodDelegate(RenderHead);
        return head;
    }

    /// <summary>
    /// Builds an http-equiv meta tag, such as the browser-compatibility and charset tags added to
    /// the head.
    /// </summary>
    private static HtmlMeta CreateMeta(string httpEquiv, string content)
    {
        HtmlMeta meta = new HtmlMeta();
        meta.HttpEquiv = httpEquiv;
        meta.Content = content;
        return meta;
    }

    /// <summary>
    /// Keeps the new form in the form1 field and gives it a fixed ID; its contents come only from
    /// RenderForm.
    /// </summary>
    private HtmlForm BuildForm()
    {
        form1 = new HtmlForm();
        form1.ID = "form1";
        form1.SetRenderMethodDelegate(RenderForm);
        return form1;
    }

    /// <summary>
    /// Writes the complete HTML document around the head and form controls. The ticket number badge
    /// and heading both read ticketdetails.Rows[0], so an empty ticketdetails table throws here
    /// before any body content is written.
    /// </summary>
    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
        // Controls[0] is the head added first in FrameworkInitialize; rendering it calls
        // RenderHead.
        container.Controls[0].RenderControl(writer);
        writer.Write("\r\n<body>\r\n    <div style=\"position: absolute; top: 5px; right: 5px; font-size: 20px; background-color: #f0f5fa; border-radius: 3px; padding: 3px; box-shadow: 1px 1px 6px #ddd; border: 1px solid #ccc;\"><b>#");
        writer.Write(HttpUtility.HtmlEncode(ticketdetails.Rows[0]["ticketid"]));
        writer.Write("</b></div>\r\n    <div style=\"height: 71px;\">\r\n        <a id=\"hdlogo\" href=\"");
        writer.Write(ResolveUrl("~/helpdesk/Default.aspx"));
        writer.Write("\">\r\n            ");
        // The logo sits inside a link back to the helpdesk start page.
        RenderLogo(writer);
        writer.Write("\r\n        </a>\r\n    </div>\r\n    <br/>\r\n    ");
        // When hasaccess is false, the heading and the whole form are left out, and only a fixed
        // refusal message follows the logo.
        if (hasaccess)
        {
            // Stored markup from the string resource opens the heading that holds the ticket
            // number and subject.
            WriteUTF8ResourceString(writer, 34701, 258, true);
            writer.Write(ticketdetails.Rows[0]["ticketid"]);
            writer.Write("&nbsp;</span><span>");
            writer.Write(HttpUtility.HtmlEncode(ticketdetails.Rows[0]["subject"]));
            writer.Write("</span></h2>\r\n        ");
            // Controls[1] is the form, so this is where RenderForm runs and writes all ticket
            // sections.
            container.Controls[1].RenderControl(writer);
            writer.Write("\r\n    ");
        }
        else
        {
            writer.Write("\r\n        <p style=\"color: #ff2222; margin-left: 15px;\">Access denied!</p>\r\n    ");
        }
        writer.Write("<br class=\"clear\"/>\r\n</body>\r\n</html>\r\n");
    }

    /// <summary>
    /// Chooses between the uploaded logo, the default logo, no image, and an optional name text,
    /// using the first hdheader row. Both flags are cast straight to bool, so those columns must
    /// hold booleans and not DBNull.
    /// </summary>
    private void RenderLogo(HtmlTextWriter writer)
    {
        DataRow header = hdheader.Rows[0];
        bool customHeader = (bool)header["customheader"];
        bool showName = (bool)header["showname"];

        // Traced cases: custom header with a logo file shows that file; no custom header shows the
        // default image; a custom header with no logo file and showName off also shows the
        // default; a custom header with no logo file and showName on shows no image at all, only
        // the name below.
        if (hdlogo != "" && customHeader)
        {
            writer.Write("\r\n                <img style=\"float: left; max-height: 70px; padding-left: 3px; padding-top: 3px;\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("helpdesk/logo/");
            writer.Write(HttpUtility.HtmlEncode(hdlogo));
            writer.Write("\" alt=\"\"/>\r\n            ");
        }
        else if (!customHeader || !showName)
        {
            writer.Write("\r\n                <img style=\"float: left; max-height: 70px; padding-left: 3px; padding-top: 3px;\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/logo_orange.png\" alt=\"\"/>\r\n            ");
        }

        // The name text is independent of the image branches, so a custom logo and the name can
        // appear together. The font column goes into an inline style after HTML encoding.
        if (showName && customHeader)
        {
            writer.Write("\r\n                <span style=\"font-family: ");
            writer.Write(HttpUtility.HtmlEncode(header["font"]));
            writer.Write("; text-decoration: none; float: left; font-size: 24px; color: #000000; margin-left: 10px; margin-top: 20px;\">");
            writer.Write(HttpUtility.HtmlEncode(header["name"]));
            writer.Write("</span>\r\n            ");
        }
    }

    /// <summary>
    /// Writes the head: first the three child controls from BuildHead, then links, scripts and an
    /// inline script block that mixes direct writes with stored resource markup.
    /// </summary>
    private void RenderHead(HtmlTextWriter writer, Control head)
    {
        // The fixed bound of 3 matches the title and the two meta tags added in BuildHead; a head
        // with fewer children would throw here.
        for (int index = 0; index < 3; index++)
        {
            head.Controls[index].RenderControl(writer);
        }

        writer.Write("\r\n    <link rel=\"shortcut icon\" href=\"");
        writer.Write(ResolveUrl("~/favicon.ico"));
        writer.Write("\" type=\"image/x-icon\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
        // The version string from General.GetWebversion(false) is added as a query string to the
        // stylesheet and script URLs.
        writer.Write(ResolveUrl("~/css/style.aspx?" + General.GetWebversion(false)));
        writer.Write("\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
        writer.Write(ResolveUrl("~/css/ralvorix/jquery-ui-1.10.1.custom.css?" + General.GetWebversion(false)));
        writer.Write("\" />\r\n    <script src=\"");
        writer.Write(ResolveUrl("~/js/jquery-1.9.1.min.js"));
        writer.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("js/jquery.browser.min.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
        writer.Write(ResolveUrl("~/js/ralvorix.js.aspx"));
        writer.Write("?");
        writer.Write(HttpUtility.HtmlEncode(General.GetWebversion(false)));
        writer.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
        writer.Write(ResolveUrl("~/js/jquery-ui-1.10.1.custom.min.js"));
        writer.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
        writer.Write(ResolveUrl("~/js/jquery.dataTables.js"));
        writer.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("js/jquery.form.min.js\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n        window.dateFormat = \"");
        // The user's date pattern is written into an inline script as window.dateFormat; the
        // closing of that script statement and further script come from the stored resource block
        // that follows.
        writer.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().DateFormat));
        WriteUTF8ResourceString(writer, 23636, 6698, true);

        // Agents get a script that loads extra requester data from a custom page, but only while
        // the session holds a "custompage.aspx" entry; everyone else gets a script that removes
        // the #extraUserData container's parent.
        if (GARTATRO.User.Current().IsAgent() && Session["custompage.aspx"] != null)
        {
            writer.Write("\r\n                $('#extraUserData').load('");
            writer.Write(General.PathPrefix());
            writer.Write("helpdesk/CustomPages/CustomPage.aspx?username=");
            // The username is URL-encoded for the query string and then JavaScript-string-encoded
            // because it sits inside a quoted script literal.
            writer.Write(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromusername"].ToString())));
            writer.Write("&email=");
            writer.Write(HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromemail"].ToString()));
            // Stored markup closes the load call begun above.
            WriteUTF8ResourceString(writer, 30334, 320, true);
        }
        else
        {
            writer.Write("\r\n                $('#extraUserData').parent().remove();   \r\n            ");
        }

        // Stored markup ends the head's inline script; it is written in both branches.
        WriteUTF8ResourceString(writer, 30654, 691, true);
    }

    /// <summary>
    /// Writes the form body in a fixed order: requester, one block per CC contact, ticket details,
    /// then each optional section only when its table has at least one row.
    /// </summary>
    private void RenderForm(HtmlTextWriter writer, Control form)
    {
        RenderRequester(writer);
        // Each CC contact is appended inside the requester fieldset, which RenderTicketInfo
        // closes; an empty ccusers table writes nothing here.
        foreach (DataRow ccUser in ccusers.Rows)
        {
            RenderCcUser(writer, ccUser);
        }
        RenderTicketInfo(writer);
        if (assets.Rows.Count > 0)
        {
            RenderAssets(writer);
        }
        if (schedule.Rows.Count > 0)
        {
            RenderEvents(writer);
        }
        if (notes.Rows.Count > 0)
        {
            RenderNotes(writer);
        }
    }

    /// <summary>
    /// Returns the tooltip text for a contact as the name, a space, then the email in angle
    /// brackets. For example, name "N" and email "e@x" give "N &lt;e@x&gt;", and an empty email
    /// gives "N " with a trailing space. Callers HTML-encode the result.
    /// </summary>
    private static string ContactTitle(DataRow contact)
    {
        return contact["name"] + " " + (contact["email"].ToString() == "" ? "" : "<" + contact["email"] + ">");
    }

    /// <summary>
    /// Opens the "User info" fieldset and writes the requester from user.Rows[0]. It leaves the
    /// fieldset open so CC contacts can follow inside it.
    /// </summary>
    private void RenderRequester(HtmlTextWriter writer)
    {
        DataRow requester = user.Rows[0];
        string prefix = General.PathPrefix();

        writer.Write("\r\n            <fieldset>\r\n                <legend>\r\n                    <img class=\"sort\" style=\"visibility: hidden; margin-right: 2px;\" width=\"12\" height=\"12\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/move.png\">\r\n                    <img class=\"removefieldset\" style=\"visibility: hidden; margin-right: 2px;\" width=\"12\" height=\"12\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/closesmall.png\">\r\n                    <span><img width=\"24\" height=\"24\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/usersbig.png\" align=\"absbottom\">&nbsp;");
        writer.Write(Tr.Do("User info"));
        writer.Write("</span>\r\n                </legend>\r\n                <div style=\"width: 100%; float: left;\">\r\n                    ");

        writer.Write("\r\n                        <img src=\"");
        writer.Write(prefix);
        writer.Write("thumbnail.aspx?user=");
        // The thumbnail URL takes the username and domain when both are set; otherwise it takes
        // the display name with every '#' removed plus the numeric user ID. Both forms end with a
        // name parameter written just below.
        if (requester["username"].ToString() != "" && requester["userdomain"].ToString() != "")
        {
            writer.Write(HttpUtility.HtmlEncode(requester["username"]));
            writer.Write("&domain=");
            writer.Write(HttpUtility.HtmlEncode(requester["userdomain"]));
            writer.Write("&size=32&name=");
        }
        else
        {
            writer.Write(HttpUtility.HtmlEncode(requester["name"].ToString().Replace("#", "")));
            writer.Write("&size=32&uid=");
            writer.Write(HttpUtility.HtmlEncode(requester["userid"]));
            writer.Write("&name=");
        }
        writer.Write(HttpUtility.HtmlEncode(requester["name"]));
        writer.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa;\"/>\r\n                    ");

        writer.Write("\r\n                    <span style=\"float: left; padding-left: 5px; white-space: nowrap;\" title=\"");
        writer.Write(HttpUtility.HtmlEncode(ContactTitle(requester)));
        writer.Write("\">\r\n                        <b>");
        writer.Write(HttpUtility.HtmlEncode(requester["name"]));
        writer.Write("</b>\r\n                        ");
        // The email line appears only when an address exists, so a contact without one shows just
        // the bold name.
        if (requester["email"].ToString() != "")
        {
            writer.Write("\r\n                            <br/>&lt;");
            writer.Write(HttpUtility.HtmlEncode(requester["email"]));
            writer.Write("&gt;\r\n                    ");
        }
        writer.Write("\r\n                    </span>\r\n                </div>\r\n                <table style=\"margin-top: 5px; float: left;\">\r\n                    ");

        // The company/address row appears when either value is set; the department is added after
        // the company, separated by " - ", only when a company exists.
        if (requester["address"].ToString() != "" || requester["company"].ToString() != "")
        {
            writer.Write("\r\n                        <tr>\r\n                            <td colspan=\"2\" valign=\"top\"> ");
            if (requester["company"].ToString() != "")
            {
                writer.Write("<b>");
                writer.Write(HttpUtility.HtmlEncode(requester["company"]));
                if (requester["department"].ToString() != "")
                {
                    writer.Write(" - ");
                    writer.Write(HttpUtility.HtmlEncode(requester["department"]));
                }
                writer.Write("</b><br />");
            }
            writer.Write(HttpUtility.HtmlEncode(requester["address"]));
            writer.Write("</td>\r\n                        </tr>\r\n                    ");
        }

        if (requester["telephone"].ToString() != "")
        {
            writer.Write("\r\n                        <tr>\r\n                            <td width=\"16\" align=\"right\" valign=\"top\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/tel2.gif\" width=\"18\" height=\"15\" hspace=\"4\" /></td>\r\n                            <td>");
            writer.Write(HttpUtility.HtmlEncode(requester["telephone"]));
            writer.Write("</td>\r\n                        </tr>\r\n                    ");
        }

        if (requester["mobile"].ToString() != "")
        {
            writer.Write("\r\n                        <tr>\r\n                            <td width=\"16\" align=\"right\" valign=\"top\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/mobile-phone.png\" width=\"16\" height=\"16\" hspace=\"4\" /></td>\r\n                            <td>");
            writer.Write(HttpUtility.HtmlEncode(requester["mobile"]));
            writer.Write("</td>\r\n                        </tr>\r\n                    ");
        }

        // The ticket count and the first and last ticket dates appear only when the requester has
        // more than one ticket, so a single ticket shows no history rows.
        if (nroftickets > 1)
        {
            writer.Write("\r\n                        <tr>\r\n                            <td align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><b>");
            writer.Write(Tr.Do("# tickets"));
            writer.Write(":</b>&nbsp;</td>\r\n                            <td>");
            writer.Write(nroftickets);
            writer.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td align=\"right\" valign=\"top\"><b>");
            writer.Write(Tr.Do("First"));
            writer.Write(":</b>&nbsp;</td>\r\n                            <td>");
            writer.Write(firstticket.ToString(DateTimeFormat()));
            writer.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td align=\"right\" valign=\"top\"><b>");
            writer.Write(Tr.Do("Last"));
            writer.Write(":</b>&nbsp;</td>\r\n                            <td>");
            writer.Write(lastticket.ToString(DateTimeFormat()));
            writer.Write("</td>\r\n                        </tr>\r\n                    ");
        }

        // The free-text info column is shown in its own narrow, wrapping cell only when it is not
        // empty.
        if (requester["info"].ToString() != "")
        {
            writer.Write("\r\n                        <tr>\r\n                            <td width=\"16\" align=\"right\" valign=\"top\" style=\"color: #2222bb;\"><b>");
            writer.Write(HttpUtility.HtmlEncode(Tr.Do("Info")));
            writer.Write(":</b>&nbsp;</td>\r\n                            <td><div style=\"width: 100px; word-wrap: break-word; color: #2222bb;\">");
            writer.Write(HttpUtility.HtmlEncode(requester["info"]));
            writer.Write("</div></td>\r\n                        </tr>\r\n                    ");
        }

        // The fieldset is still open when this method returns; RenderCcUser may add to it and
        // RenderTicketInfo closes it.
        writer.Write("\r\n                </table>\r\n                ");
    }

    /// <summary>
    /// Writes one CC contact inside the still-open requester fieldset, using a horizontal rule as a
    /// divider and a 30-pixel thumbnail instead of 32.
    /// </summary>
    private void RenderCcUser(HtmlTextWriter writer, DataRow ccUser)
    {
        string prefix = General.PathPrefix();

        writer.Write("\r\n                    <hr style=\"color: #fff; float: left; width: 100%; border-color: #fff; opacity: 0.35;\"/>\r\n                    <div style=\"width: 100%; float: left; margin-top: 10px; position: relative;\">\r\n                        ");
        writer.Write("\r\n                            <img src=\"");
        writer.Write(prefix);
        writer.Write("thumbnail.aspx?user=");
        // Uses the same thumbnail rule as the requester: username and domain when both are set,
        // otherwise the name without '#' plus the user ID.
        if (ccUser["username"].ToString() != "" && ccUser["userdomain"].ToString() != "")
        {
            writer.Write(HttpUtility.HtmlEncode(ccUser["username"]));
            writer.Write("&domain=");
            writer.Write(HttpUtility.HtmlEncode(ccUser["userdomain"]));
            writer.Write("&size=30&name=");
        }
        else
        {
            writer.Write(HttpUtility.HtmlEncode(ccUser["name"].ToString().Replace("#", "")));
            writer.Write("&size=30&uid=");
            writer.Write(HttpUtility.HtmlEncode(ccUser["userid"]));
            writer.Write("&name=");
        }
        writer.Write(HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"]));
        writer.Write("\" alt=\"\" width=\"30\" height=\"30\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa;\"/>\r\n                        ");

        writer.Write("\r\n                        <span style=\"float: left; padding-left: 5px; white-space: nowrap;\" title=\"");
        writer.Write(HttpUtility.HtmlEncode(ContactTitle(ccUser)));
        writer.Write("\">\r\n                            <b>");
        writer.Write(HttpUtility.HtmlEncode(ccUser["name"]));
        writer.Write("</b>\r\n                            ");
        if (ccUser["email"].ToString() != "")
        {
            writer.Write("\r\n                                <br/>&lt;");
            writer.Write(HttpUtility.HtmlEncode(ccUser["email"]));
            writer.Write("&gt;\r\n                            ");
        }
        writer.Write("\r\n                        </span>\r\n                    </div>\r\n                    <table style=\"margin-top: 5px; float: left;\">\r\n                        ");

        // Unlike the requester block, only the company is shown here, with no department.
        if (ccUser["address"].ToString() != "" || ccUser["company"].ToString() != "")
        {
            writer.Write("\r\n                            <tr>\r\n                                <td colspan=\"2\" valign=\"top\"> ");
            if (ccUser["company"].ToString() != "")
            {
                writer.Write("<b>");
                writer.Write(HttpUtility.HtmlEncode(ccUser["company"]));
                writer.Write("</b><br />");
            }
            writer.Write(HttpUtility.HtmlEncode(ccUser["address"]));
            writer.Write("\r\n                                </td>\r\n                            </tr>\r\n                        ");
        }

        if (ccUser["telephone"].ToString() != "")
        {
            writer.Write("\r\n                            <tr>\r\n                                <td width=\"16\" valign=\"top\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/tel2.gif\" width=\"18\" height=\"15\" /></td>\r\n                                <td>");
            writer.Write(HttpUtility.HtmlEncode(ccUser["telephone"]));
            writer.Write("</td>\r\n                            </tr>\r\n                        ");
        }

        if (ccUser["mobile"].ToString() != "")
        {
            writer.Write("\r\n                            <tr>\r\n                                <td width=\"16\" valign=\"top\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/mobile-phone.png\" width=\"16\" height=\"16\" /></td>\r\n                                <td>");
            writer.Write(HttpUtility.HtmlEncode(ccUser["mobile"]));
            writer.Write("</td>\r\n                            </tr>\r\n                        ");
        }

        writer.Write("\r\n                    </table>\r\n                ");
    }

    /// <summary>
    /// Looks up one cached attribute (such as name, color or icon) of a ticket lookup item, using
    /// the ID stored in the given ticketdetails column as a string key. The result is written to
    /// the page exactly as returned.
    /// </summary>
    private object FromCache(GARTATRO.Enums.CacheItem item, GARTATRO.Enums.TranslationAttribute attribute, string idColumn)
    {
        return GARTATRO.Controllers.CacheController.GetItemFromCache(item, attribute, ticketdetails.Rows[0][idColumn].ToString(), null);
    }

    /// <summary>
    /// Closes the requester fieldset, writes the "Extra info" legend, then opens the "Ticket info"
    /// fieldset with a table of the ticket's fields from ticketdetails.Rows[0].
    /// </summary>
    private void RenderTicketInfo(HtmlTextWriter writer)
    {
        DataRow ticket = ticketdetails.Rows[0];
        string prefix = General.PathPrefix();

        writer.Write("\r\n            </fieldset>\r\n            <fieldset>\r\n                <legend>\r\n                    <img class=\"sort\" style=\"visibility: hidden; margin-right: 2px;\" width=\"12\" height=\"12\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/move.png\">\r\n                    <img class=\"removefieldset\" style=\"visibility: hidden; margin-right: 2px;\" width=\"12\" height=\"12\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/closesmall.png\">\r\n                    <span><img width=\"24\" height=\"24\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/user-info24.png\" align=\"absbottom\">&nbsp;");
        writer.Write(Tr.Do("Extra info"));
        // Stored resource markup sits between the "Extra info" heading and the images of the next
        // legend.
        WriteUTF8ResourceString(writer, 31345, 328, true);
        writer.Write(prefix);
        writer.Write("images/move.png\">\r\n                    <img class=\"removefieldset\" style=\"visibility: hidden; margin-right: 2px;\" width=\"12\" height=\"12\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/closesmall.png\">\r\n                    <span><img width=\"24\" height=\"24\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/starnew.png\" align=\"absbottom\">&nbsp;");
        writer.Write(Tr.Do("Ticket info"));
        writer.Write("</span>\r\n                </legend>\r\n                <table width=\"100%\">\r\n                    <tr>\r\n                        <td valign=\"top\"><b>");
        writer.Write(Tr.Do("Subject"));
        writer.Write(":</b></td>\r\n                        <td><div style=\"width: 100%; white-space: wrap; word-break: break-word;\">");
        writer.Write(HttpUtility.HtmlEncode(ticket["subject"]));
        writer.Write("</div></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><b>");
        writer.Write(Tr.Do("Creation date"));
        writer.Write(":</b></td>\r\n                        <td>");
        // The date column is cast directly to DateTime, so a DBNull value there throws instead of
        // printing an empty cell.
        writer.Write(HttpUtility.HtmlEncode(((DateTime)ticket["date"]).ToString(DateTimeFormat())));
        writer.Write("&nbsp;");
        // The flag goes through ToString and bool.Parse, so the column must hold a value that
        // prints as "True" or "False"; an empty string throws a FormatException.
        writer.Write(bool.Parse(ticket["agentinitiated"].ToString()) ? "(" + Tr.Do("agent initiated") + ")" : "");
        writer.Write("</td>\r\n                    </tr>\r\n                    ");

        // The "Last updated" row appears only when lastupdater has a row, and uses only the first
        // one.
        if (lastupdater.Rows.Count > 0)
        {
            writer.Write("\r\n                        <tr>\r\n                            <td><b>");
            writer.Write(Tr.Do("Last updated"));
            writer.Write(":</b></td>\r\n                            <td>");
            writer.Write(HttpUtility.HtmlEncode(((DateTime)lastupdater.Rows[0]["date"]).ToString(DateTimeFormat())));
            writer.Write("&nbsp;<b>");
            writer.Write(Tr.Do("by"));
            writer.Write("</b>&nbsp;");
            writer.Write(HttpUtility.HtmlEncode(lastupdater.Rows[0]["name"]));
            writer.Write("</td>\r\n                        </tr>\r\n                    ");
        }

        writer.Write("\r\n                    <tr>\r\n                        <td><b>");
        writer.Write(Tr.Do("Source"));
        writer.Write(":</b></td>\r\n                        <td><img src=\"");
        writer.Write(prefix);
        writer.Write("images/");
        writer.Write(HttpUtility.HtmlEncode(ticket["sourceicon"]));
        writer.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
        writer.Write(Tr.Do(ticket["sourcename"].ToString()));
        writer.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><b>");
        writer.Write(Tr.Do("State"));
        writer.Write(":</b></td>\r\n                        <td><span class=\"Cstate\" style=\"border-radius: 6px; padding: 2px 5px; float: left; background-color: ");
        // The state badge color and label both come from the cache using ticketstateid, and the
        // color goes straight into an inline style.
        writer.Write(FromCache(GARTATRO.Enums.CacheItem.TicketState, GARTATRO.Enums.TranslationAttribute.Color, "ticketstateid"));
        writer.Write("; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px 6px 0px;\">");
        writer.Write(FromCache(GARTATRO.Enums.CacheItem.TicketState, GARTATRO.Enums.TranslationAttribute.Name, "ticketstateid"));
        writer.Write("</span></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><b>");
        writer.Write(Tr.Do("Agent"));
        writer.Write(":</b></td>\r\n                        <td>\r\n                            ");

        // When the ticket has an agent name, the agent's name and email are shown; otherwise a red
        // "Unassigned" label is written.
        if (ticket["agentname"].ToString() != "")
        {
            writer.Write("\r\n                                    <span>");
            writer.Write(HttpUtility.HtmlEncode(ticket["agentname"]));
            writer.Write("</span>\r\n                                    <span>&lt;");
            writer.Write(HttpUtility.HtmlEncode(ticket["agentemail"]));
            writer.Write("&gt;</span>\r\n                                ");
        }
        else
        {
            writer.Write("\r\n                                    <span style=\"color: red;\">");
            writer.Write(HttpUtility.HtmlEncode(Tr.Do("Unassigned")));
            writer.Write("</span>\r\n                                ");
        }

        writer.Write("\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><b>");
        writer.Write(Tr.Do("Ticket type"));
        writer.Write(":</b></td>\r\n                        <td>\r\n                            <img alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("helpdesk/icons/");
        // The ticket type icon file name comes from the cache and is placed after helpdesk/icons/
        // in the image path.
        writer.Write(FromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Icon, "tickettypeid"));
        writer.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                            <span style=\"font-weight: bold;\" class=\"Ctype\">");
        writer.Write(FromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Name, "tickettypeid"));
        writer.Write("</span>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><b>");
        writer.Write(Tr.Do("Team"));
        writer.Write(":</b></td>\r\n                        <td>\r\n                            <img align=\"absbottom\" src=\"");
        writer.Write(prefix);
        writer.Write("images/group.png\" width=\"16\" height=\"16\" />\r\n                            <span class=\"Cteam\" style=\"color: ");
        writer.Write(HttpUtility.HtmlEncode(ticket["teamcolor"]));
        writer.Write(";\">");
        writer.Write(FromCache(GARTATRO.Enums.CacheItem.Team, GARTATRO.Enums.TranslationAttribute.Name, "teamid"));
        writer.Write("</span>\r\n                        </td>\r\n                    </tr>\r\n                     ");

        // Custom fields are rendered only when the customfields table has rows, using the ticket
        // ID and type ID from the same ticket row.
        if (customfields.Rows.Count != 0)
        {
            Response.Write(GARTATRO.WS.HelpdeskActions.RenderTicketCustomFields((int)ticket["ticketid"], (int)ticket["tickettypeid"], false));
        }

        writer.Write(" \r\n                    <tr>\r\n                        <td valign=\"top\"><b>");
        writer.Write(Tr.Do("Description"));
        writer.Write(":</b></td>\r\n                        <td>\r\n                            <div style=\"word-wrap: normal;\" id=\"description\">\r\n                                ");
        // The description is written as stored, so any markup it contains is kept in the page.
        writer.Write(ticket["description"].ToString());
        writer.Write("\r\n                            </div>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </fieldset>\r\n            ");
    }

    /// <summary>
    /// Opens a fieldset and writes its legend with the move/close images, the section icon and the
    /// title, but leaves the span and legend open. Each caller must follow with the closing markup
    /// itself.
    /// </summary>
    private void WriteSectionLegend(HtmlTextWriter writer, string icon, string title)
    {
        string prefix = General.PathPrefix();
        writer.Write("\r\n                <fieldset>\r\n                    <legend>\r\n                        <img class=\"sort\" style=\"visibility: hidden; margin-right: 2px;\" width=\"10\" height=\"10\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/move.png\">\r\n                        <img class=\"removefieldset\" style=\"visibility: hidden; margin-right: 2px;\" width=\"10\" height=\"10\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/closesmall.png\">\r\n                        <span><img width=\"24\" height=\"24\" alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("images/");
        writer.Write(icon);
        writer.Write("\" align=\"absbottom\">&nbsp;");
        writer.Write(Tr.Do(title));
    }

    /// <summary>
    /// Lists each asset with a 10-pixel type icon and its name; it runs only when assets has rows.
    /// </summary>
    private void RenderAssets(HtmlTextWriter writer)
    {
        WriteSectionLegend(writer, "block48.png", "Assets");
        // Closes the span and legend that WriteSectionLegend left open, then starts the asset
        // table.
        writer.Write("</span>\r\n                    </legend>\r\n                    <table>\r\n                       ");
        foreach (DataRow asset in assets.Rows)
        {
            writer.Write("\r\n                            <tr>\r\n                                <td align=\"left\" valign=\"top\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(asset["AssetTypeIcon10"]));
            writer.Write("\" width=\"10\" height=\"10\" hspace=\"3\" vspace=\"2\" /></td>\r\n                                <td align=\"left\" valign=\"top\">\r\n                                        ");
            writer.Write(HttpUtility.HtmlEncode(asset["AssetName"]));
            writer.Write("\r\n                                </td>\r\n                            </tr>   \r\n                        ");
        }
        writer.Write("   \r\n                    </table>\r\n               </fieldset>     \r\n            ");
    }

    /// <summary>
    /// Writes one table row per schedule entry with a color swatch, start time, assigned agents,
    /// title and description.
    /// </summary>
    private void RenderEvents(HtmlTextWriter writer)
    {
        WriteSectionLegend(writer, "calendar24.png", "Events");
        writer.Write("</span>\r\n                    </legend>\r\n                    <table cellspacing=\"2\">\r\n                       ");
        foreach (DataRow scheduleRow in schedule.Rows)
        {
            // Stored markup opens the row and the swatch span, whose inline style gets the entry's
            // color twice just below.
            WriteUTF8ResourceString(writer, 31673, 271, true);
            writer.Write(HttpUtility.HtmlEncode(scheduleRow["color"]));
            writer.Write("; color:  ");
            writer.Write(HttpUtility.HtmlEncode(scheduleRow["color"]));
            writer.Write(";\"></span>\r\n                                    </div>\r\n                                </td>\r\n                                <td align=\"left\" valign=\"top\"><div style=\"width: 100px;\">");
            // If the cached event lookup or the cast of scheduleid fails, the exception is
            // swallowed and the start cell stays empty while the rest of the row is still written.
            try
            {
                writer.Write(HttpUtility.HtmlEncode(GARTATRO.Controllers.EventController.GetCachedEvent((int)scheduleRow["scheduleid"]).Start.ToString(DateTimeFormat())));
            }
            catch
            {
            }
            writer.Write("</div></td>\r\n                                <td valign=\"top\">\r\n                                    <span style=\"\">\r\n                                        ");

            // Collects the names of agents whose scheduleid matches this entry. For example, two
            // matching rows give "(A,B)", and no match gives "()".
            List<string> eventAgents = agents.AsEnumerable()
                .Where(agentRow => (int)agentRow["scheduleid"] == (int)scheduleRow["scheduleid"])
                .Select(agentRow => agentRow.Field<string>("agentname"))
                .ToList();

            writer.Write("\r\n                                        (");
            writer.Write(HttpUtility.HtmlEncode(string.Join(",", eventAgents)));
            writer.Write(")\r\n                                    </span>\r\n                                </td>\r\n                                <td valign=\"top\"><span style=\"font-weight: bold;\">");
            writer.Write(HttpUtility.HtmlEncode(scheduleRow["title"]));
            writer.Write("</span>&nbsp;:&nbsp;<span style=\"color: grey;\">");
            writer.Write(HttpUtility.HtmlEncode(scheduleRow["description"]));
            writer.Write("</span></td>\r\n                            </tr>   \r\n                        ");
        }
        writer.Write("   \r\n                    </table>\r\n               </fieldset>     \r\n            ");
    }

    /// <summary>
    /// Decides whether internal notes written by others are shown. It starts from the
    /// showagentnotes setting, which counts as false if it cannot be parsed, then lets agents in by
    /// assignment, subscription, the ViewAllTickets permission or team membership. Non-agents get
    /// only the setting's value.
    /// </summary>
    private bool CanSeeInternalNotes()
    {
        bool canSee = false;
        bool.TryParse(hdSettings["showagentnotes"].ToString(), out canSee);

        var currentUser = GARTATRO.User.Current();
        // IDs are compared as strings, so a ticket with no agent (empty or DBNull agentid) never
        // matches.
        if (currentUser.IsAgent() && currentUser.AgentID.ToString() == ticketdetails.Rows[0]["agentid"].ToString())
        {
            canSee = true;
        }

        if (!canSee && currentUser.IsAgent())
        {
            // These checks run only for agents who are not yet allowed. Because || short-circuits,
            // each database query runs only when the earlier checks are false.
            if (IsSubscribedToTicket()
                || currentUser.IsInRole(GARTATRO.Enums.Permission.ViewAllTickets)
                || IsMemberOfTicketTeam())
            {
                canSee = true;
            }
        }

        return canSee;
    }

    /// <summary>
    /// True when at least one subscriber row links the current agent to this ticket; both values
    /// are passed as query parameters.
    /// </summary>
    private bool IsSubscribedToTicket()
    {
        return DB.ExecuteDataset("SELECT subscriberid FROM htblticketsubscribers WHERE agentid = @p1 AND ticketid = @p2",
            new IDbDataParameter[]
            {
                DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID),
                DB.NewDBParameter("@p2", ticketdetails.Rows[0]["ticketid"])
            }).Rows.Count > 0;
    }

    /// <summary>
    /// True when the current agent has any row in the team table for the ticket's teamid.
    /// </summary>
    private bool IsMemberOfTicketTeam()
    {
        return DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE agentid = @p1 AND teamid = @p2",
            new IDbDataParameter[]
            {
                DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID),
                DB.NewDBParameter("@p2", ticketdetails.Rows[0]["teamid"])
            }).Rows.Count > 0;
    }

    /// <summary>
    /// Writes the Notes section. Type 2 notes are internal, type 1 are public, and any other note
    /// type is skipped.
    /// </summary>
    private void RenderNotes(HtmlTextWriter writer)
    {
        WriteSectionLegend(writer, "notes32.png", "Notes");
        // Stored markup closes the legend and opens the containers that the closing write at the
        // end of this method shuts.
        WriteUTF8ResourceString(writer, 31944, 383, true);

        // The permission is worked out once before the loop, so its database queries run at most
        // once per page, not once per note.
        bool showInternalNotes = CanSeeInternalNotes();

        foreach (DataRow note in notes.Rows)
        {
            int noteType = (int)note["notetype"];
            if (noteType == 2)
            {
                // A user always sees their own internal notes, even when internal notes from
                // others are hidden.
                if (showInternalNotes || note["userid"].ToString() == GARTATRO.User.Current().UserID.ToString())
                {
                    RenderInternalNote(writer, note);
                }
            }
            else if (noteType == 1)
            {
                RenderPublicNote(writer, note);
            }
        }

        writer.Write("\r\n                                </div>\r\n                            </div>  \r\n                        </div>\r\n                </fieldset>\r\n            ");
    }

    /// <summary>
    /// Picks the thumbnail user value from the username, or from the display name when the username
    /// is empty, with every '#' removed in both cases.
    /// </summary>
    private static string NoteThumbnailUser(DataRow note)
    {
        return note["username"].ToString() == ""
            ? note["name"].ToString().Replace("#", "")
            : note["username"].ToString().Replace("#", "");
    }

    /// <summary>
    /// Each note row holds its attachments as a nested DataTable in the "files" column; the cast
    /// throws if that column holds anything else.
    /// </summary>
    private static bool HasFiles(DataRow note)
    {
        return ((DataTable)note["files"]).Rows.Count > 0;
    }

    /// <summary>
    /// Writes the rest of a thumbnail src attribute and closes the img tag; the caller must already
    /// have written the opening img tag up to src=" (this happens in the stored resource block).
    /// </summary>
    private static void WriteNoteThumbnail(HtmlTextWriter writer, DataRow note)
    {
        writer.Write(General.PathPrefix());
        writer.Write("thumbnail.aspx?user=");
        writer.Write(HttpUtility.HtmlEncode(NoteThumbnailUser(note)));
        writer.Write("&domain=");
        writer.Write(HttpUtility.HtmlEncode(note["userdomain"]));
        writer.Write("&size=32&uid=");
        writer.Write(HttpUtility.HtmlEncode(note["userid"]));
        writer.Write("&name=");
        writer.Write(HttpUtility.HtmlEncode(note["name"]));
        writer.Write("\" style=\"float: left; margin-right: 5px; border-radius: 2px;\" alt=\"\" width=\"32\" height=\"32\"/>");
    }

    /// <summary>
    /// The paperclip image appears only for notes that have at least one attached file.
    /// </summary>
    private static void WritePaperclip(HtmlTextWriter writer, DataRow note)
    {
        if (HasFiles(note))
        {
            writer.Write("<img class=\"paperclip\" alt=\"\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/paper_clip_attachment.png\" width=\"25\" height=\"25\"/>");
        }
    }

    /// <summary>
    /// A file counts as a picture when General.GetIcon maps its name to the "picture.png" icon;
    /// such links get the lightbox rel attribute.
    /// </summary>
    private static bool IsPicture(DataRow file)
    {
        return General.GetIcon(file["filename"].ToString()) == "picture.png";
    }

    /// <summary>
    /// Writes one internal note as a table-based card with a thumbnail, header, text and attachment
    /// links. A userid of "-1" marks a system note, which switches the arrow and cell classes from
    /// internal to system styling.
    /// </summary>
    private void RenderInternalNote(HtmlTextWriter writer, DataRow note)
    {
        bool isSystemNote = note["userid"].ToString() == "-1";

        writer.Write("\r\n                                                    <div id=\"notenr");
        writer.Write(note["noteid"]);
        writer.Write("\" data-nid=\"");
        writer.Write(note["noteid"]);
        // Stored markup finishes the opening div and the table layout up to the start of the
        // thumbnail's src attribute.
        WriteUTF8ResourceString(writer, 32327, 564, true);
        WriteNoteThumbnail(writer, note);
        writer.Write("\r\n                                                                        <div class=\"notearrow ");
        writer.Write(isSystemNote ? " notearrowsystem" : " notearrowinternal");
        writer.Write("\"></div>\r\n                                                                        <div class=\"notearrow2 ");
        writer.Write(isSystemNote ? " notearrow2system" : " notearrow2internal");
        writer.Write("\"></div>\r\n                                                                        ");
        WritePaperclip(writer, note);
        writer.Write("\r\n                                                                    </td>\r\n                                                                    <td valign=\"top\" class=\"note");
        writer.Write(isSystemNote ? " systemnote" : " internalnote");
        WriteUTF8ResourceString(writer, 32891, 401, true);

        // For agents, the author name is a profile link when the note has both a username and
        // domain and the agent has the ViewUsers permission; otherwise it is a popup span keyed by
        // user ID. Non-agents see a plain bold name.
        if (GARTATRO.User.Current().IsAgent())
        {
            if (note["username"].ToString() != "" && note["userdomain"].ToString() != "" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ViewUsers))
            {
                writer.Write("\r\n                                                                                        <a style=\"font-weight: bold; color: #000000;\" href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("user.aspx?username=");
                writer.Write(HttpUtility.HtmlEncode(note["username"].ToString()));
                writer.Write("&userdomain=");
                writer.Write(HttpUtility.HtmlEncode(note["userdomain"].ToString()));
                writer.Write("\" class=\"popup\" rel=\"u||");
                writer.Write(HttpUtility.HtmlEncode(note["userdomain"].ToString()));
                writer.Write("||");
                writer.Write(HttpUtility.HtmlEncode(note["username"].ToString()));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(note["name"]));
                writer.Write("</a>\r\n                                                                                    ");
            }
            else
            {
                writer.Write("\r\n                                                                                        <span class=\"popup clientname\" href=\"#\" rel=\"hdu||");
                writer.Write(HttpUtility.HtmlEncode(note["userid"]));
                writer.Write("\" style=\"font-weight: bold;\">");
                writer.Write(HttpUtility.HtmlEncode(note["name"]));
                writer.Write("</span>\r\n                                                                                    ");
            }
        }
        else
        {
            writer.Write("\r\n                                                                                    <b>");
            writer.Write(HttpUtility.HtmlEncode(note["name"]));
            writer.Write("</b>\r\n                                                                                ");
        }

        writer.Write("\r\n                                                                            </span>\r\n                                                                            <span  style=\"float: right; margin-right: 5px; margin-left: 5px;\">");
        // A missing or non-DateTime date is swallowed here, so the header simply shows no time.
        try
        {
            writer.Write(HttpUtility.HtmlEncode(((DateTime)note["date"]).ToString(DateTimeFormat())));
        }
        catch
        {
        }
        writer.Write("</span>\r\n                                                                        </div>\r\n                                                                        <div class=\"notetext\" data-noteid=\"");
        writer.Write(note["noteid"]);
        writer.Write("\" style=\"overflow: hidden; float: left; width: 95%; margin-top: 5px; margin-left: 10px;font-size:13px;padding: 10px;\">");
        // The note text and its appendage are written one after the other as stored, without
        // encoding.
        writer.Write(note["note"].ToString());
        writer.Write(note["appendage"].ToString());
        writer.Write("</div>\r\n                                                                        ");
        // The splitter line appears only when the note has files, which keeps it out of notes with
        // nothing below it.
        if (HasFiles(note))
        {
            writer.Write("<hr class=\"notedatasplitter\"/>");
        }
        writer.Write("\r\n                                                                        <div class=\"notefiles\" style=\"float: right; margin-right: 5px; margin-bottom: 7px;\">\r\n                                                                            ");

        // Each attachment link carries the file uid and the note id; an empty files table writes
        // no links.
        foreach (DataRow file in ((DataTable)note["files"]).Rows)
        {
            writer.Write("\r\n                                                                                <div class=\"attach\">\r\n                                                                                    <a href=\"HelpdeskActions.aspx?action=getattachement&fileuid=");
            writer.Write(HttpUtility.HtmlEncode(file["uid"]));
            writer.Write("&nid=");
            writer.Write(note["noteid"]);
            writer.Write("\" ");
            if (IsPicture(file))
            {
                writer.Write("rel=\"lightbox\"");
            }
            writer.Write(">\r\n                                                                                    <img align=\"absbottom\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(General.GetIcon(file["filename"].ToString())));
            writer.Write("\" alt=\"\" width=\"16\" height=\"16\" />\r\n                                                                                    ");
            writer.Write(HttpUtility.HtmlEncode(file["filename"]));
            writer.Write("</a>\r\n                                                                                </div>\r\n                                                                            ");
        }

        // Stored markup closes the note card's table and containers.
        WriteUTF8ResourceString(writer, 33292, 472, true);
    }

    /// <summary>
    /// Writes one public note with the same layout as an internal note, but a dtype of "-2"
    /// switches it to the "outside" arrow and cell classes instead of the public ones.
    /// </summary>
    private void RenderPublicNote(HtmlTextWriter writer, DataRow note)
    {
        bool isOutsideNote = note["dtype"].ToString() == "-2";

        writer.Write("\r\n            \r\n                                            <div id=\"notenr");
        writer.Write(note["noteid"]);
        writer.Write("\" data-nid=\"");
        writer.Write(note["noteid"]);
        // Stored markup opens this card's layout up to the start of the thumbnail src attribute.
        WriteUTF8ResourceString(writer, 33764, 521, true);
        WriteNoteThumbnail(writer, note);
        writer.Write("\r\n                                                                <div class=\"notearrow");
        if (isOutsideNote)
        {
            writer.Write(" notearrowoutside");
        }
        writer.Write("\"></div>\r\n                                                                <div class=\"notearrow2");
        if (isOutsideNote)
        {
            writer.Write(" notearrow2outside");
        }
        writer.Write("\"></div>\r\n                                                                ");
        WritePaperclip(writer, note);
        writer.Write("\r\n                                                            </td>\r\n                                                            <td valign=\"top\" class=\"");
        writer.Write(isOutsideNote ? "outsidenote" : "publicnote");
        writer.Write("\">\r\n                                                                <div class=\"noteheader\">\r\n                                                                    ");

        // The author name follows the same rules as for internal notes: a profile link for agents
        // with ViewUsers when username and domain are set, a popup span for other agents, and
        // plain bold text for non-agents.
        if (GARTATRO.User.Current().IsAgent())
        {
            if (note["username"].ToString() != "" && note["userdomain"].ToString() != "" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ViewUsers))
            {
                writer.Write("\r\n                                                                                    <a style=\"font-weight: bold; color: #000000;\" href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("user.aspx?username=");
                writer.Write(HttpUtility.HtmlEncode(note["username"].ToString()));
                writer.Write("&userdomain=");
                writer.Write(HttpUtility.HtmlEncode(note["userdomain"].ToString()));
                writer.Write("\" class=\"popup\" rel=\"u||");
                writer.Write(HttpUtility.HtmlEncode(note["userdomain"].ToString()));
                writer.Write("||");
                writer.Write(HttpUtility.HtmlEncode(note["username"].ToString()));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(note["name"]));
                writer.Write("</a>\r\n                                                                                ");
            }
            else
            {
                writer.Write("\r\n                                                                                    <span class=\"popup clientname\" href=\"#\" rel=\"hdu||");
                writer.Write(HttpUtility.HtmlEncode(note["userid"]));
                writer.Write("\" style=\"font-weight: bold;\">");
                writer.Write(HttpUtility.HtmlEncode(note["name"]));
                writer.Write("</span>\r\n                                                                                ");
            }
        }
        else
        {
            writer.Write("\r\n                                                                                <b>");
            writer.Write(HttpUtility.HtmlEncode(note["name"]));
            writer.Write("</b>\r\n                                                                            ");
        }

        writer.Write("\r\n                                                                    <span style=\"float: right; margin-right: 5px;\">");
        // As with internal notes, a missing or non-DateTime date leaves the time span empty
        // instead of stopping the page.
        try
        {
            writer.Write(HttpUtility.HtmlEncode(((DateTime)note["date"]).ToString(DateTimeFormat())));
        }
        catch
        {
        }
        writer.Write("</span>\r\n                                                                </div>\r\n                                                                <div class=\"notetext\" data-noteid=\"");
        writer.Write(note["noteid"]);
        writer.Write("\" style=\"overflow: hidden; float: left; width: 95%; margin-top: 2px; margin-left: 2px;font-size:13px; padding: 10px;\">");
        writer.Write(note["note"].ToString());
        writer.Write(note["appendage"].ToString());
        writer.Write("</div>\r\n                                                                ");
        if (HasFiles(note))
        {
            writer.Write("<hr class=\"notedatasplitter\"/>");
        }
        writer.Write("\r\n                                                                <div class=\"notefiles\" style=\"float: right; margin-right: 5px; margin-bottom: 7px;\">\r\n                                                                    ");

        // Attachment links work as they do for internal notes: file uid plus note id, and lightbox
        // only for files whose icon is the picture icon.
        foreach (DataRow file in ((DataTable)note["files"]).Rows)
        {
            writer.Write("\r\n                                                                        <div class=\"attach\">\r\n                                                                            <a href=\"HelpdeskActions.aspx?action=getattachement&fileuid=");
            writer.Write(HttpUtility.HtmlEncode(file["uid"]));
            writer.Write("&nid=");
            writer.Write(note["noteid"]);
            writer.Write("\" ");
            if (IsPicture(file))
            {
                writer.Write("rel=\"lightbox\"");
            }
            writer.Write(">\r\n                                                                            <img align=\"absbottom\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(General.GetIcon(file["filename"].ToString())));
            writer.Write("\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                                            ");
            writer.Write(HttpUtility.HtmlEncode(file["filename"]));
            writer.Write("</a>\r\n                                                                        </div>\r\n                                                                    ");
        }

        // Stored markup closes this public note card.
        WriteUTF8ResourceString(writer, 34285, 416, true);
    }
}
