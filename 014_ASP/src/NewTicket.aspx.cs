/*
 * Renders the helpdesk page for creating a new ticket by filling two content placeholders of the
 * helpdesk master page with hand-written output rather than server controls. FrameworkInitialize
 * sets the page options and the string resource, then registers RenderHead and RenderContent as
 * the render delegates for the head and content placeholders. RenderHead emits styles and a large
 * client script that embeds ticket type data as JSON and per-type lookup objects, with permission
 * checks choosing which markup fragments that script later inserts. RenderContent emits the form
 * itself: the type and priority selects, optional rows and hidden fields. Both methods read shared
 * state from the master page (tickettypes, priorities, hdsource, hdSettings, usercomputer), from
 * Application tables and from the current user, and every catch block logs a numbered label before
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using GARTATRO;
using GARTATRO.Models;
using GARTATRO.Controllers;
using Newtonsoft.Json;
using Enums = GARTATRO.Enums;
using Utils = GARTATRO.Utils;

public partial class helpdesk_NewTicket : System.Web.UI.Page
{
    /// <summary>
    /// Runs before any content is built, so the title, master page file, encoding and the view
    /// state and event validation switches are all in place before the master and the two templates
    /// are created and rendered.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // Points the page at its embedded string resource; this must happen before rendering,
        // because every WriteUTF8ResourceString call below copies a block of stored static text
        // out of that resource by offset and length.
        SetStringResourcePointer(ReadStringResource(), 0);
        Title = "New ticket - Ralvorix";
        // The master must define placeholders named helpdeskhead and helpdeskcontent, and both
        // render methods cast Master to helpdesk_helpdesk, so a master of any other type makes
        // those casts throw.
        MasterPageFile = "~/helpdesk/helpdesk.master";
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        // Each template's container draws itself by calling the given method instead of holding
        // child controls, so RenderHead's output lands where the master's helpdeskhead placeholder
        // sits and RenderContent's where helpdeskcontent sits.
        AddContentTemplate("helpdeskhead", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderHead)));
        AddContentTemplate("helpdeskcontent", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderContent)));
    }

    /// <summary>
    /// Writes the head content: title, icon, script and stylesheet links, an inline style block
    /// whose offsets depend on whether the taller header applies, and one long script block. The
    /// script is stitched together from literal strings, stored text blocks and values computed
    /// here, so a JavaScript statement opened in one write is often closed several writes later;
    /// changing one piece means keeping its partner pieces intact.
    /// </summary>
    private void RenderHead(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n    <title>");
        writer.Write(Tr.Do("New ticket"));
        writer.Write("</title>\r\n    <link rel=\"shortcut icon\" href=\"");
        writer.Write(General.PathPrefix());
        writer.Write("images/startnew16.png\" type=\"image/png\" />\r\n    \r\n    <script src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("js/jquery.form.min.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("js/jquery.blockUI.js.aspx?");
        // The web version is appended as a query string, so the script URL changes whenever the
        // version changes and browsers fetch a fresh copy instead of a cached one.
        writer.Write(HttpUtility.HtmlEncode(General.GetWebversion(false)));
        writer.Write("\" type=\"text/javascript\"></script>\r\n    <link href=\"");
        writer.Write(General.PathPrefix());
        writer.Write("css/NewTicket.css.aspx?");
        writer.Write(HttpUtility.HtmlEncode(General.GetWebversion(false)));
        writer.Write("\" type=\"text/css\" rel=\"stylesheet\"/>\r\n<style type=\"text/css\">\r\n    #hdcontent \r\n    {\r\n        ");
        // Every try block in this file logs the exception with its own numbered label and then
        // rethrows, so the request still fails but the log shows which block failed.
        try
        {
            // The 70px branch is taken only when the user lacks CanEditHelpdeskClients and the
            // customheader flag in the first row of the hdlook application table is false. The two
            // tests below are the exact negation of this one, so the three rules agree: for
            // example a user who may edit helpdesk clients gets 100px here, top 99px for the
            // actions bar and 105px for the text. An empty hdlook table makes Rows[0] throw.
            if (!GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients) && !Utils.FixDbNull<bool>(((DataTable)Application["hdlook"]).Rows[0]["customheader"]))
            {
                writer.Write("\r\n                margin-top: 70px;\r\n            ");
            }
            else
            {
                writer.Write("\r\n                margin-top: 100px; \r\n            ");
            }
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 1");
            throw;
        }
        writer.Write("\r\n    }\r\n    \r\n    #fastactionsbar \r\n    {\r\n        ");
        if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients) || Utils.FixDbNull<bool>(((DataTable)Application["hdlook"]).Rows[0]["customheader"]))
        {
            writer.Write("\r\n            top: 99px;\r\n        ");
        }
        writer.Write("\r\n    }\r\n    \r\n    #newticktext \r\n    {\r\n        ");
        if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients) || Utils.FixDbNull<bool>(((DataTable)Application["hdlook"]).Rows[0]["customheader"]))
        {
            writer.Write("\r\n            top: 105px;\r\n        ");
        }
        else
        {
            writer.Write("\r\n            top: 73px;\r\n        ");
        }
        writer.Write("\r\n    }\r\n    \r\n    .fixed {\r\n        ");
        // This rule reads the rendercustomheader value instead of repeating the
        // permission-and-flag test above: true gives top 101px, false gives 68px.
        if (rendercustomheader)
        {
            writer.Write("\r\n            top:101px;\r\n        ");
        }
        else
        {
            writer.Write("\r\n            top:68px;\r\n        ");
        }
        // Opens the page script; the window-level counters start at zero on every page load.
        writer.Write("\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n\r\n    var d = $(document);\r\n    window.inlineattachmentteller = 0;\r\n    window.templateattachmentteller = 0;\r\n    ");
        try
        {
            // Every cached type is cloned again before EncodeTicketType runs, so the encoding is
            // applied to the object returned by Clone and not to the object held in the
            // dictionary; the dictionary of encoded copies then replaces the original reference
            // for serialization.
            Dictionary<int, TicketType> originalTypes = TicketTypeController.GetClonedCachedTicketTypes();
            Dictionary<int, TicketType> clonedTypes = new Dictionary<int, TicketType>();

            foreach (var item in originalTypes)
            {
                var encodedItem = TicketTypeController.EncodeTicketType(item.Value.Clone());
                clonedTypes[item.Key] = encodedItem;
            }
            originalTypes = clonedTypes;

            // The JSON is escaped as a JavaScript string body because it is written between double
            // quotes and handed to JSON.parse; for example {"1":…} is written as {\"1\":…}, and
            // the browser's string parsing restores the original JSON text before JSON.parse reads
            // it.
            string json = HttpUtility.JavaScriptStringEncode(JsonConvert.SerializeObject(originalTypes));

            writer.Write("\r\n    \r\n    var customFieldCollection = JSON.parse(\"");
            writer.Write(json);
            writer.Write("\");    // inladen van alle customfields (ook geneste)\r\n    var typedescriptions = new Object();\r\n    var extraticketoptions = new Object();\r\n    var initialpriority = new Object();\r\n    var addccusers = new Object();\r\n    ");

            // Fills four lookup objects keyed by type ID from the master's tickettypes, not from
            // the encoded copies above. Initialdescription and Extraticketoptions are written
            // without quotes, so they reach the script as whatever text their values produce,
            // typically numbers that the stored script compares.
            foreach (TicketType ttype in ((helpdesk_helpdesk)Master).tickettypes.Values)
            {
                writer.Write("\r\n         typedescriptions[");
                writer.Write(HttpUtility.HtmlEncode(ttype.TicketTypeID));
                writer.Write("] = ");
                writer.Write(ttype.Initialdescription);
                writer.Write(";\r\n         extraticketoptions[");
                writer.Write(HttpUtility.HtmlEncode(ttype.TicketTypeID));
                writer.Write("] = ");
                writer.Write(ttype.Extraticketoptions);
                writer.Write(";\r\n         initialpriority[");
                writer.Write(HttpUtility.HtmlEncode(ttype.TicketTypeID));
                writer.Write("] = ");
                // Agents get 1 for every type; anyone else gets the type's own flag. For example,
                // a non-agent and a type whose Initialpriority is false gives initialpriority[id]
                // = 0. The addccusers entry below follows the same rule with Addccusers.
                writer.Write(GARTATRO.User.Current().IsAgent() || ttype.Initialpriority ? 1 : 0);
                writer.Write(";\r\n         addccusers[");
                writer.Write(HttpUtility.HtmlEncode(ttype.TicketTypeID));
                writer.Write("] = ");
                writer.Write(GARTATRO.User.Current().IsAgent() || ttype.Addccusers ? 1 : 0);
                writer.Write(";\r\n    ");
            }
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 2");
            throw;
        }
        // The date picker takes its date format and first day of the week from the current user's
        // settings, so dates entered here match that user's locale.
        writer.Write("\r\n    window.sendfileteller = 0;\r\n    window.sendfiles = undefined;\r\n    window.fileErrors = '';\r\n\r\n    d.ready(function () {\r\n\r\n        $(\".datepicker\").datetimepicker({\r\n            dateFormat: '");
        writer.Write(GARTATRO.User.Current().JDateFormat);
        writer.Write("',\r\n            timeFormat: \"HH:mm\",\r\n            firstDay: '");
        writer.Write(GARTATRO.User.Current().Firstdayofweek);
        // Writes a block of static script text stored in the page resource; the offset and length
        // pick the block, and the values written between these calls fill the gaps it leaves open.
        WriteUTF8ResourceString(writer, 36488, 1685, true);
        // The master's default ticket type is written into the script unquoted, right after the
        // stored text that precedes it.
        writer.Write(((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"]);
        WriteUTF8ResourceString(writer, 38173, 314, true);
        // The toolbar link that opens the template dialog is added only for agents; the click
        // handler for #inserttemplate further down is written for every user but has nothing to
        // act on without this link.
        if (GARTATRO.User.Current().IsAgent())
        {
            writer.Write("\r\n            $('.cleditorToolbar').append('<div class=\"cleditorGroup\"><span id=\"insertemplatespan\"><a style=\"margin-left: 5px; margin-top: 1px;\" href=\"#\" id=\"inserttemplate\">");
            writer.Write(Tr.Do("Template", true));
            writer.Write("</a></span></div>');\r\n        ");
        }
        WriteUTF8ResourceString(writer, 38487, 2098, true);
        writer.Write(Tr.Do("These files can no longer be found:", true));
        writer.Write(" ' + window.fileErrors + '.', 'File error', 'error');\r\n        }\r\n        else {\r\n            var errorImg = $(\"<img src='");
        writer.Write(General.PathPrefix());
        writer.Write("images/everror.png' title='");
        writer.Write(Tr.Do("Required", true));
        WriteUTF8ResourceString(writer, 40585, 1076, true);
        writer.Write(General.PathPrefix());
        writer.Write("images/everror.png' title='");
        writer.Write(Tr.Do("Required", true));
        WriteUTF8ResourceString(writer, 41661, 3515, true);
        writer.Write(General.PathPrefix());
        writer.Write("helpdesk/ticket.aspx?nonew=");
        // The request's tid value is carried into the ticket link after HTML encoding, with nonew
        // set to it and the new ticket's ID taken from json.Emsg on the client.
        writer.Write(HttpUtility.HtmlEncode(Request["tid"]));
        writer.Write("&tid=' + json.Emsg;\r\n                            }\r\n                        }\r\n                        catch(ex) {\r\n                            console.info(xhr);\r\n                            if(xhr.responseText == '') CustomAlert('");
        writer.Write(Tr.Do("Unexpected error occurred", true));
        WriteUTF8ResourceString(writer, 45176, 1232, true);
        try
        {
            // Opens the asset picker for the user concerning: the client ID comes from the hidden
            // clientconcerning field at click time, and usercomputer is URL-encoded because it is
            // placed in a query string.
            writer.Write("\r\n    d.on('click', '#selectconcerning', function (e) {\r\n        e.preventDefault();\r\n\r\n        StandardDialog('");
            writer.Write(General.PathPrefix());
            writer.Write("helpdesk/HelpdeskActions.aspx?action=addassetnewticket&tid=0&cid=' + $('#clientconcerning').val() + '&uc=");
            writer.Write(HttpUtility.UrlEncode(((helpdesk_helpdesk)Master).usercomputer));
            writer.Write("', '");
            writer.Write(Tr.Do("Add asset", true));
            WriteUTF8ResourceString(writer, 46408, 415, true);
            // Users who may edit helpdesk clients get the picked asset as a link to its asset
            // page; others get plain text with an optional domain prefix. In both,
            // $('<div/>').text(x).html() escapes the picked name on the client before it is put
            // into markup.
            if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients))
            {
                writer.Write("\r\n                        $('#selectedclientassets').append('<li data-assetid=\"' + dat[0] + '\"><table class=\"clientassetitem\"><tr><td><a class=\"delclientasset\" href=\"#\">x</a></td><td><span><img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/' + dat[2] + '\" width=\"10\" height=\"10\"/></td><td><a class=\"popup\" rel=\"' + dat[0] + '\" href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("asset.aspx?AssetID=' + dat[0] + '\">' + $('<div/>').text(dat[1]).html() + '</a></td></tr></table></li>');\r\n                    ");
            }
            else
            {
                writer.Write("\r\n                        $('#selectedclientassets').append('<li data-assetid=\"' + dat[0] + '\"><table class=\"clientassetitem\"><tr><td><a class=\"delclientasset\" href=\"#\">x</a></td><td><span><img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                // On the client, an empty dat[3] gives just the asset name, while dat[3] = "CORP"
                // and dat[1] = "PC01" give CORP\PC01; the backslash is written escaped so it
                // survives both the C# and the JavaScript string literals.
                writer.Write("images/' + dat[2] + '\" width=\"10\" height=\"10\"/></td><td><span>' + (dat[3] === '' ? '' : $('<div/>').text(dat[3]).html() + '\\\\') + $('<div/>').text(dat[1]).html() + '</span></td></tr></table></li>');\r\n                    ");
            }
            writer.Write(" \r\n                }\r\n                setAssetsConcerning();\r\n            }\r\n        }, '");
            // The dialog's confirm button label is the translated "Add" with its first letter
            // upper-cased.
            writer.Write(Strings.UCaseFirst(Tr.Do("Add", true)));
            writer.Write("');\r\n    });\r\n    ");
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 3");
            throw;
        }
        // Clicking a related knowledge base entry navigates the window to a page under the path
        // prefix; the rest of that URL is in the stored text that follows.
        writer.Write("\r\n    $(document).on('click', '#relatedkb li', function() {\r\n        window.location = '");
        writer.Write(General.PathPrefix());
        WriteUTF8ResourceString(writer, 46823, 405, true);
        writer.Write(General.PathPrefix());
        writer.Write("helpdesk/HelpdeskActions.aspx?action=selectclient&single=1', '");
        writer.Write(Tr.Do("Select user", true));
        WriteUTF8ResourceString(writer, 47228, 284, true);
        // For the single-user picker, editors of helpdesk clients get the stored fragment that
        // links to the user page, while others get a span carrying the helpdesk user ID from
        // column 0 of the picked row.
        if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients))
        {
            WriteUTF8ResourceString(writer, 47512, 335, true);
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 47847, 416, true);
        }
        else
        {
            writer.Write("\r\n                    $('#selectclient').prev().find('tbody').append('<tr><td><span class=\"popup clientname\" rel=\"hdu||' + data.AddedRows[0][0] + '\" href=\"#\">' + $('<div/>').text(data.AddedRows[0][1]).html() + '</span></td></tr>');\r\n                ");
        }
        writer.Write("\r\n\r\n                $('#clientconcerning').val(data.AddedRows[0][0]);\r\n                if (data.AddedRows[0][3] == '') CustomAlert('");
        // The warning fires when column 3 of the picked row is an empty string, the case of a user
        // with no e-mail address.
        writer.Write(HttpUtility.HtmlEncode(Tr.Do("Warning: one of these users has no E-mail address assigned and will not be able to receive any E-mail notifications.")));
        writer.Write("', 'Info', 'info');\r\n            }\r\n        });\r\n    });\r\n\r\n    ");
        try
        {
            writer.Write("\r\n    $(document).on('click', '#selectclient2', function (e) {\r\n        e.preventDefault();\r\n        $('#selectclient').prev().find('tr').remove();\r\n        ");
            // The cached client record for the login is preferred; when none exists, the domain,
            // user name and display name come from the login itself.
            Client client = ClientController.GetCachedClient(GARTATRO.User.Current().UserID);
            var userdomain = client == null ? GARTATRO.User.Current().UserDomain : client.Userdomain;
            var username = client == null ? GARTATRO.User.Current().UserName : client.Username;
            // Backslashes in the display name are doubled and the result is URL-encoded before
            // being placed into the script below.
            var displayname = HttpUtility.UrlEncode((client == null ? GARTATRO.User.Current().Displayname : client.Name).Replace("\\", "\\\\"));

            // Editors of helpdesk clients get a bold link to the login's user page with domain and
            // user name in both the rel attribute and the query string; others get a span carrying
            // a helpdesk ID.
            if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients))
            {
                writer.Write("            $('#selectclient').prev().find('tbody').append('<tr><td><a class=\"popup\" rel=\"u||");
                writer.Write(HttpUtility.HtmlEncode(userdomain));
                writer.Write("||");
                writer.Write(HttpUtility.HtmlEncode(username));
                writer.Write("\" href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("user.aspx?username=");
                writer.Write(HttpUtility.UrlEncode(username));
                writer.Write("&userdomain=");
                writer.Write(HttpUtility.UrlEncode(userdomain));
                writer.Write("\" style=\"font-weight: bold;\">");
                writer.Write(HttpUtility.HtmlEncode(displayname));
                writer.Write("</a></td></tr>');\r\n        ");
            }
            else
            {
                writer.Write("\r\n            $('#selectclient').prev().find('tbody').append('<tr><td><span class=\"popup clientname\" rel=\"hdu||");
                // This branch uses the login's user ID when no client record exists for the
                // current user.
                writer.Write(HttpUtility.HtmlEncode(client == null ? (object)GARTATRO.User.Current().UserID : client.ClientID));
                writer.Write("\" href=\"#\">");
                writer.Write(HttpUtility.HtmlEncode(displayname));
                writer.Write("</span></td></tr>');\r\n        ");
            }
            // Whichever branch ran, the hidden clientconcerning field is set to the login's UserID
            // when "Set self" is clicked.
            writer.Write("\r\n        $('#clientconcerning').val('");
            writer.Write(GARTATRO.User.Current().UserID);
            writer.Write("');\r\n    });\r\n    ");
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 4");
            throw;
        }
        // The template dialog receives the current user concerning through the clientid query
        // value read from the hidden field at click time.
        writer.Write("\r\n    $(document).on('click', '#inserttemplate', function (e) {\r\n        e.preventDefault();\r\n        StandardDialog('");
        writer.Write(General.PathPrefix());
        writer.Write("helpdesk/HelpdeskActions.aspx?action=selecttemplate&new=1&clientid='+$(\"#clientconcerning\").val(), '");
        writer.Write(Tr.Do("Insert template", true));
        WriteUTF8ResourceString(writer, 48263, 993, true);
        writer.Write(General.PathPrefix());
        WriteUTF8ResourceString(writer, 49256, 2633, true);
        writer.Write(General.PathPrefix());
        WriteUTF8ResourceString(writer, 51889, 361, true);
        writer.Write(General.PathPrefix());
        // The subscriber picker's callback chooses an icon and title per picked row; the default
        // title is the translated "Secondary agent".
        writer.Write("helpdesk/HelpdeskActions.aspx?action=selectsubscriber', '");
        writer.Write(Tr.Do("Select subscriber", true));
        WriteUTF8ResourceString(writer, 52250, 335, true);
        writer.Write(Tr.Do("Secondary agent", true));
        // Column 4 of each picked row selects the kind: '2' switches to the internal-notes icon
        // and title, '3' to the view-only icon and title.
        writer.Write("';\r\n                    switch (data.AddedRows[i][4]) {\r\n                    case '2':\r\n                        subimg = 'note.gif';\r\n                        subtitle = '");
        writer.Write(Tr.Do("Limited to internal notes", true));
        writer.Write("';\r\n                        break;\r\n                    case '3':\r\n                        subimg = 'eye.png';\r\n                        subtitle = '");
        writer.Write(Tr.Do("Can only view ticket", true));
        // Any list item already holding this subscriber's ID is removed before the new one is
        // appended, so picking the same subscriber twice leaves one entry.
        writer.Write("';\r\n                    }\r\n                    $('#selectedsubscribers li[data-id=\"' + data.AddedRows[i][0] + '\"]').remove();\r\n\r\n                    ");
        // Editors of helpdesk clients get subscriber entries that link to the user page; others
        // get the shorter stored fragment without that link.
        if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients))
        {
            WriteUTF8ResourceString(writer, 52585, 470, true);
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 53055, 701, true);
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 53756, 263, true);
        }
        else
        {
            WriteUTF8ResourceString(writer, 54019, 300, true);
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 54319, 263, true);
        }
        // Opens the multi-user picker for CC users; the permission branch below decides whether
        // each CC entry links to a user page.
        WriteUTF8ResourceString(writer, 54582, 682, true);
        writer.Write(General.PathPrefix());
        writer.Write("helpdesk/HelpdeskActions.aspx?action=selectclient', '");
        writer.Write(Tr.Do("Select user", true));
        WriteUTF8ResourceString(writer, 55264, 294, true);
        if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients))
        {
            WriteUTF8ResourceString(writer, 55558, 377, true);
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 55935, 602, true);
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 56537, 257, true);
        }
        else
        {
            writer.Write("\r\n                        $('#selectedccclients').append('<li data-id=\"' + data.AddedRows[i][0] + '\" style=\"position: relative;\"><table><tr><td><a href=\"#\" class=\"delccclient\">x</a></td><td><img alt=\"\" src=\"");
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 56794, 257, true);
        }
        // The same missing-e-mail warning as the single-user picker, checked per picked row
        // through column 3.
        writer.Write("\r\n\r\n                    if (data.AddedRows[i][3] == '') CustomAlert('");
        writer.Write(HttpUtility.HtmlEncode(Tr.Do("Warning: One of these users has no E-mail address assigned and will not be able to receive any E-mail notifications.")));
        WriteUTF8ResourceString(writer, 57051, 532, true);
        try
        {
            // When Agent initiated is ticked while the user concerning is still the login's own
            // UserID, the user picker opens so another user can be chosen; if no agent is assigned
            // yet (value '0'), the login's AgentID is filled in.
            writer.Write("\r\n\r\n    $(document).on('change', '#agentinit', function() {\r\n        if($(this).prop('checked') && $('#clientconcerning').val() == '");
            writer.Write(GARTATRO.User.Current().UserID);
            writer.Write("') $('#selectclient').trigger('click');\r\n        if($(this).prop('checked') && $('#agentassign').val() === '0') {\r\n            $('#agentassign').val('");
            writer.Write(GARTATRO.User.Current().AgentID);
            WriteUTF8ResourceString(writer, 57583, 277, true);
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 5");
            throw;
        }
        WriteUTF8ResourceString(writer, 57860, 748, true);
        // The agent flag is written as 1 or 0 and compared to '1' on the client, together with the
        // per-type addccusers and extra-options values, to decide whether the CC row is shown.
        writer.Write(GARTATRO.User.Current().IsAgent() ? 1 : 0);
        WriteUTF8ResourceString(writer, 58608, 326, true);
        writer.Write(GARTATRO.User.Current().IsAgent() ? 1 : 0);
        writer.Write("' != '1') || !showExtraOptions) $('#addccclientrow').hide();\r\n        else $('#addccclientrow').show();\r\n    });\r\n     ");
        try
        {
            // Assigns the ticket to the current agent and shows that agent's name. The login's own
            // fields are used when no cached client record exists.
            writer.Write("\r\n    $(document).on('click', '#assigntoself', function(e) {\r\n        e.preventDefault();\r\n        $('#agentassign').val('");
            writer.Write(GARTATRO.User.Current().AgentID);
            writer.Write("');\r\n        $('#agentselectdiv').hide();\r\n        ");
            // Same cached-client lookup with fallback to the login's fields as in the "Set self"
            // handler above.
            Client client = ClientController.GetCachedClient(GARTATRO.User.Current().UserID);
            var userdomain = client == null ? GARTATRO.User.Current().UserDomain : client.Userdomain;
            var username = client == null ? GARTATRO.User.Current().UserName : client.Username;
            var name = client == null ? GARTATRO.User.Current().Displayname : client.Name;

            // Editors of helpdesk clients see the assigned agent as a link with the agent icon;
            // others see a span with a different icon carrying the helpdesk client or user ID.
            if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients))
            {
                writer.Write("\r\n            $('#agentselecteddiv').html('<a class=\"delassigned\" href=\"#\">x</a><img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/agent.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-left: 10px;\"/>&nbsp;<a class=\"popup\" rel=\"u||");
                writer.Write(HttpUtility.HtmlEncode(userdomain));
                writer.Write("||");
                writer.Write(HttpUtility.HtmlEncode(username));
                writer.Write("\" href=\"/user.aspx?username=");
                writer.Write(HttpUtility.UrlEncode(username));
                writer.Write("&userdomain=");
                writer.Write(HttpUtility.UrlEncode(userdomain));
                writer.Write("\" style=\"font-weight: bold;\">");
                // Backslashes are doubled because the name sits inside a single-quoted JavaScript
                // string: a name such as DOM\jan is written as DOM\\jan, which the browser reads
                // back as DOM\jan before inserting it with html().
                writer.Write(HttpUtility.HtmlEncode(name.Replace("\\", "\\\\")));
                writer.Write("</a>');\r\n        ");
            }
            else
            {
                writer.Write("\r\n            $('#agentselecteddiv').html('<a class=\"delassigned\" href=\"#\">x</a><img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/user--arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-left: 10px;\"/>&nbsp;<span class=\"popup clientname\" rel=\"hdu||");
                writer.Write(HttpUtility.HtmlEncode(client == null ? (object)GARTATRO.User.Current().UserID : client.ClientID));
                writer.Write("\" href=\"#\">");
                writer.Write(HttpUtility.HtmlEncode(name.Replace("\\", "\\\\")));
                writer.Write("');\r\n        ");
            }
            writer.Write("\r\n    });\r\n\r\n    ");
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 6");
            throw;
        }
        // Opens the agent picker; the callback fills agentselecteddiv from the first picked row,
        // with an agent link for editors of helpdesk clients and a span using column 4 for
        // everyone else.
        WriteUTF8ResourceString(writer, 58934, 337, true);
        writer.Write(General.PathPrefix());
        writer.Write("helpdesk/HelpdeskActions.aspx?action=assignnewticket', '");
        writer.Write(Tr.Do("Select agent", true));
        WriteUTF8ResourceString(writer, 59271, 308, true);
        if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients))
        {
            writer.Write("\r\n                    $('#agentselecteddiv').html('<a class=\"delassigned\" href=\"#\">x</a><img alt=\"\" src=\"");
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 59579, 354, true);
        }
        else
        {
            writer.Write("\r\n                    $('#agentselecteddiv').html('<a class=\"delassigned\" href=\"#\">x</a><img alt=\"\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/user--arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-left: 10px;\"/>&nbsp;<span class=\"popup clientname\" rel=\"hdu||' + data.AddedRows[0][4] + '\" href=\"#\">' + $('<div/>').text(data.AddedRows[0][1]).html() + '</span>');\r\n                ");
        }
        writer.Write("\r\n            }\r\n        }, '");
        writer.Write(HttpUtility.HtmlEncode(Tr.Do("Assign", true)));
        // Returning false for key code 13 cancels the Enter keypress inside any form, so pressing
        // Enter in a field does not submit the ticket.
        writer.Write("');\r\n    });\r\n\r\n    $(document).on(\"keypress\", \"form\", function(event) { \r\n        return event.keyCode != 13;\r\n    });\r\n</script>\r\n");
    }

    /// <summary>
    /// Writes the new ticket form: subject, type and priority selects, the custom fields for the
    /// default type, the optional extra-option rows, the description area, and hidden fields for
    /// the asset, user concerning, computer and IP. The initial state of many rows follows the
    /// master's default ticket type, and the head script then switches them on the client when the
    /// type changes.
    /// </summary>
    private void RenderContent(HtmlTextWriter writer, Control container)
    {
        // The form's action URL begins with the path prefix; the rest of the opening markup, up to
        // the Subject label, is stored text.
        writer.Write("\r\n    <form id=\"newticketfrm\" name=\"newticketfrm\" class=\"frmConfigPopup\" action=\"");
        writer.Write(General.PathPrefix());
        WriteUTF8ResourceString(writer, 59933, 335, true);
        writer.Write(Tr.Do("Subject"));
        WriteUTF8ResourceString(writer, 60268, 701, true);
        writer.Write(Tr.Do("Type"));
        writer.Write(":</label></td>\r\n                                <td>\r\n                                    <select id=\"ttype\" name=\"ttype\" class=\"selectp\">\r\n                                        ");
        try
        {
            // Only enabled types are listed; for each, the option carries an icon and a translated
            // name, with the master's default type preselected.
            foreach (TicketType ttype in ((helpdesk_helpdesk)Master).tickettypes.Values)
            {
                if (ttype.Enabled)
                {
                    // A type appears when its ReplacementID is 0 or equal to its own ID; agents
                    // see every enabled type regardless of ReplacementID.
                    if (ttype.ReplacementID == 0 || ttype.TicketTypeID == ttype.ReplacementID || GARTATRO.User.Current().IsAgent())
                    {
                        writer.Write("\r\n                                                <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(ttype.TicketTypeID));
                        writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                        // The icon path is built from the application root resolved by ResolveUrl
                        // plus the helpdesk icons folder.
                        writer.Write(ResolveUrl("~/") + "helpdesk/icons/" + ttype.Icon);
                        writer.Write("'>  ");
                        // The name is encoded twice because it sits inside data-content, whose
                        // value is itself markup: the browser decodes the attribute once, and the
                        // second encoding keeps the name as text when that markup is then
                        // rendered. A name like A&B is written as A&amp;amp;B.
                        writer.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(ttype.GetNameTranslation(GARTATRO.User.Current().Lang))));
                        writer.Write("\" ");
                        // The defaulttickettype setting is unboxed to int, so it must hold an int;
                        // any other stored type throws here and is logged as Error 7.
                        if ((int)((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"] == ttype.TicketTypeID)
                        {
                            writer.Write("selected=\"selected\"");
                        }
                        writer.Write(">");
                        writer.Write(HttpUtility.HtmlEncode(ttype.GetNameTranslation(GARTATRO.User.Current().Lang)));
                        writer.Write("</option>\r\n                                            ");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 7");
            throw;
        }
        writer.Write("\r\n                                    </select>\r\n                                </td>\r\n                                <td></td>\r\n                                <td style=\"visibility: hidden; color: white;\">");
        writer.Write(HttpUtility.HtmlEncode(Tr.Do("Required")));
        writer.Write("</td>\r\n                            </tr>\r\n                            <tr id=\"setinitialpriority\" ");
        // Hides the priority row when the default type does not allow setting the initial priority
        // and the user is not an agent; the default type must exist in tickettypes or the lookup
        // throws outside any try block.
        if (!((helpdesk_helpdesk)Master).tickettypes[(int)((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"]].Initialpriority && !GARTATRO.User.Current().IsAgent())
        {
            writer.Write("style=\"display: none;\"");
        }
        writer.Write(">\r\n                                <td valign=\"top\" style=\"width: 47px\"><label for=\"tpriority\">");
        writer.Write(Tr.Do("Priority"));
        writer.Write(":</label></td>\r\n                                <td>\r\n                                    <select id=\"tpriority\" name=\"tpriority\" class=\"selectp\">\r\n                                        ");
        try
        {
            // Lists every priority of the master with its colour in the data-content markup,
            // preselecting the one matching the defaultpriority setting, which must also hold an
            // int.
            foreach (Priority priority in ((helpdesk_helpdesk)Master).priorities.Values)
            {
                writer.Write("\r\n                                            <option value=\"");
                writer.Write(HttpUtility.HtmlEncode(priority.PriorityID));
                writer.Write("\" ");
                if ((int)((helpdesk_helpdesk)Master).hdSettings["defaultpriority"] == priority.PriorityID)
                {
                    writer.Write("selected=\"selected\"");
                }
                writer.Write(" data-content=\"<div style='color: ");
                writer.Write(HttpUtility.HtmlEncode(priority.Color));
                writer.Write(";'>");
                writer.Write(HttpUtility.HtmlEncode(priority.GetNameTranslation(GARTATRO.User.Current().Lang)));
                writer.Write("</div>\" >");
                writer.Write(HttpUtility.HtmlEncode(priority.GetNameTranslation(GARTATRO.User.Current().Lang)));
                writer.Write("</option>\r\n                                        ");
            }
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 8");
            throw;
        }
        WriteUTF8ResourceString(writer, 60969, 389, true);
        try
        {
            // Runs the custom-fields action for the default type with ticket ID 0, and its output
            // is written into the response at this point in the form, between the surrounding
            // table markup.
            Server.Execute(ResolveUrl("~/") + "helpdesk/HelpdeskActions.aspx?action=getcustfields&typeid=" + ((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"] + "&ticketid=" + 0);
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 9");
            throw;
        }
        writer.Write("\r\n                        </table>\r\n                    </td>\r\n                    <td valign=\"top\" id=\"extraticketoptions\">\r\n                        <table cellpadding=\"4\" cellspacing=\"1\">\r\n                            ");
        try
        {
            // Extra options are shown when the default type's Extraticketoptions is 1, or when it
            // is 2 and the user is an agent; any other value hides them. For example, value 2
            // shows them to an agent and hides them from a non-agent. The result only sets
            // display: none on each row, so hidden rows are still written.
            bool showextraoptions = ((helpdesk_helpdesk)Master).tickettypes[(int)((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"]].Extraticketoptions == 1
                || (((helpdesk_helpdesk)Master).tickettypes[(int)((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"]].Extraticketoptions == 2 && GARTATRO.User.Current().IsAgent());

            // Agent-only rows: assigning an agent needs CanChangeTicketAgent or
            // CanHaveTicketsAssigned, and "Set self" is offered only with CanHaveTicketsAssigned,
            // because it assigns the ticket to the login's own AgentID.
            if (GARTATRO.User.Current().IsAgent())
            {
                if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanChangeTicketAgent) || GARTATRO.User.Current().IsInRole(Enums.Permission.CanHaveTicketsAssigned))
                {
                    writer.Write("\r\n                                        <tr style=\"");
                    if (!showextraoptions)
                    {
                        writer.Write("display: none;");
                    }
                    writer.Write("\">\r\n                                            <td valign=\"top\"><label for=\"agentassign\">");
                    writer.Write(HttpUtility.HtmlEncode(Tr.Do("Assign to agent")));
                    WriteUTF8ResourceString(writer, 61358, 351, true);
                    writer.Write(General.PathPrefix());
                    writer.Write("images/agent.png\" align=\"absbottom\"/>&nbsp;");
                    writer.Write(HttpUtility.HtmlEncode(Tr.Do("Select agent")));
                    writer.Write("</a>&nbsp;\r\n                                                    ");
                    if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanHaveTicketsAssigned))
                    {
                        writer.Write("\r\n                                                        <a id=\"assigntoself\" class=\"btn\"><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                        writer.Write(General.PathPrefix());
                        writer.Write("images/user--arrow.png\" align=\"absbottom\"/>&nbsp;");
                        writer.Write(HttpUtility.HtmlEncode(Tr.Do("Set self")));
                        writer.Write("</a>\r\n                                                    ");
                    }
                    writer.Write("\r\n                                                </div>\r\n                                            </td>\r\n                                        </tr>\r\n                                    ");
                }
                // The subscriber row needs CanAddSubscribers in addition to being an agent.
                if (GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(Enums.Permission.CanAddSubscribers))
                {
                    writer.Write("\r\n                                        <tr style=\"");
                    if (!showextraoptions)
                    {
                        writer.Write("display: none;");
                    }
                    writer.Write("\">\r\n                                            <td valign=\"top\"><label for=\"addsubscriber\">");
                    writer.Write(Tr.Do("Add subscribers"));
                    WriteUTF8ResourceString(writer, 61709, 257, true);
                    writer.Write(General.PathPrefix());
                    writer.Write("images/layer--plus.png\">&nbsp;");
                    writer.Write(Tr.Do("Subscriber"));
                    WriteUTF8ResourceString(writer, 61966, 307, true);
                }
            }
            writer.Write("\r\n                            \r\n                            <tr style=\"");
            if (!showextraoptions)
            {
                writer.Write("display: none;");
            }
            writer.Write("\">\r\n                                <td valign=\"top\"><label>");
            writer.Write(Tr.Do("Assets concerning"));
            writer.Write(":</label></td>\r\n                                <td>\r\n                                    <a href=\"#\" id=\"selectconcerning\" class=\"btn\"><img width=\"16\" height=\"16\" style=\"padding-top:0px\" align=\"absmiddle\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/block--plus.png\">&nbsp;");
            writer.Write(Tr.Do("Asset"));
            writer.Write("</a>\r\n                                    <ul style=\"width: 100%; margin: 0px; list-style: none; padding: 0px; margin-top: 2px;\" id=\"selectedclientassets\">\r\n                                        ");
            // When the asset table has rows, its first row is written as a preselected asset
            // entry; the same AssetID is written again into the hidden asset input further down.
            if (asset.Rows.Count > 0)
            {
                writer.Write("\r\n                                            <li data-assetid=\"");
                writer.Write(asset.Rows[0]["AssetID"]);
                writer.Write("\"><a class=\"delclientasset\" href=\"#\">x</a>&nbsp;<span><img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/");
                writer.Write(HttpUtility.UrlEncode(asset.Rows[0]["AssetTypeIcon10"].ToString()));
                writer.Write("\" width=\"10\" height=\"10\" />");
                // A non-empty Domain is written with a trailing backslash before the asset name,
                // so Domain "CORP" and AssetName "PC01" show as CORP\PC01, while an empty Domain
                // shows just PC01.
                writer.Write(HttpUtility.HtmlEncode(asset.Rows[0]["Domain"].ToString() == "" ? "" : asset.Rows[0]["Domain"].ToString() + "\\"));
                writer.Write(HttpUtility.HtmlEncode(asset.Rows[0]["AssetName"]));
                writer.Write("</span></li>\r\n                                        ");
            }
            writer.Write("\r\n                                    </ul>\r\n                                </td>\r\n                            </tr>\r\n\r\n                            ");
            // The user-concerning row is written for agents, or for anyone when
            // allowselectotheruser in the first row of the hdsetup application table is true; that
            // value is unboxed to bool, so it must hold one.
            if (GARTATRO.User.Current().IsAgent() || (bool)((DataTable)Application["hdsetup"]).Rows[0]["allowselectotheruser"])
            {
                writer.Write("\r\n                                <tr style=\"");
                if (!showextraoptions)
                {
                    writer.Write("display: none;");
                }
                writer.Write("\">\r\n                                    <td valign=\"top\"><label>");
                writer.Write(Tr.Do("User concerning"));
                writer.Write(":</label></td>\r\n                                    <td>\r\n                                        <table><tbody><tr><td>\r\n                                            ");
                // With a preset user in foruser, its first row is shown; otherwise the login
                // itself is shown as the user concerning.
                if (foruser.Rows.Count > 0)
                {
                    // A user-page link is written only for editors of helpdesk clients, when both
                    // domain and user name are non-empty and the pair is not Unauthenticated with
                    // domain "..". Any other case falls back to a span carrying the helpdesk user
                    // ID.
                    if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients)
                        && foruser.Rows[0]["userdomain"].ToString() != ""
                        && foruser.Rows[0]["username"].ToString() != ""
                        && !(foruser.Rows[0]["username"].ToString() == "Unauthenticated" && foruser.Rows[0]["userdomain"].ToString() == ".."))
                    {
                        writer.Write("\r\n                                                   <a class=\"popup\" rel=\"u||");
                        writer.Write(HttpUtility.HtmlEncode(foruser.Rows[0]["userdomain"]));
                        writer.Write("||");
                        writer.Write(HttpUtility.HtmlEncode(foruser.Rows[0]["username"]));
                        writer.Write("\" href=\"/user.aspx?username=");
                        writer.Write(HttpUtility.UrlEncode(foruser.Rows[0]["username"].ToString()));
                        writer.Write("&userdomain=");
                        writer.Write(HttpUtility.UrlEncode(foruser.Rows[0]["userdomain"].ToString()));
                        writer.Write("\" style=\"font-weight: bold;\">");
                        writer.Write(HttpUtility.HtmlEncode(foruser.Rows[0]["name"]));
                        writer.Write("</a> \r\n                                                ");
                    }
                    else
                    {
                        writer.Write("\r\n                                                        <span class=\"popup clientname\" rel=\"hdu||");
                        writer.Write(HttpUtility.HtmlEncode(foruser.Rows[0]["userid"]));
                        writer.Write("\" href=\"#\">");
                        writer.Write(HttpUtility.HtmlEncode(foruser.Rows[0]["name"]));
                        writer.Write("</span>  \r\n                                                ");
                    }
                }
                else
                {
                    // For the login itself, the link needs CanEditHelpdeskClients and a login
                    // other than Unauthenticated with domain ".."; the other case looks up the
                    // helpdesk user ID by user name and domain.
                    if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanEditHelpdeskClients)
                        && !(GARTATRO.User.Current().UserName == "Unauthenticated" && GARTATRO.User.Current().UserDomain == ".."))
                    {
                        writer.Write("\r\n                                                   <a class=\"popup\" rel=\"u||");
                        writer.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().UserDomain));
                        writer.Write("||");
                        writer.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().UserName));
                        writer.Write("\" href=\"/user.aspx?username=");
                        writer.Write(HttpUtility.UrlEncode(GARTATRO.User.Current().UserName));
                        writer.Write("&userdomain=");
                        writer.Write(HttpUtility.UrlEncode(GARTATRO.User.Current().UserDomain));
                        writer.Write("\" style=\"font-weight: bold;\">");
                        writer.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().Displayname));
                        writer.Write("</a> \r\n                                                ");
                    }
                    else
                    {
                        // Uses parameters for the user name and domain, and takes the single
                        // userid value as text for the span's rel attribute.
                        string userid = DB.ExecuteScalar("SELECT userid FROM htblusers WHERE username = @p1 AND userdomain = @p2",
                                            DB.NewDBParameter("@p1", GARTATRO.User.Current().UserName),
                                            DB.NewDBParameter("@p2", GARTATRO.User.Current().UserDomain)).ToString();
                        writer.Write("\r\n                                                    <span class=\"popup clientname\" rel=\"hdu||");
                        writer.Write(userid);
                        writer.Write("\" href=\"#\">");
                        writer.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().Displayname));
                        writer.Write("</span>  \r\n                                                ");
                    }
                }
                writer.Write("\r\n                                        </td></tr></tbody></table>\r\n                                        <a href=\"");
                writer.Write(General.PathPrefix());
                // These two buttons are the targets of the #selectclient and #selectclient2 click
                // handlers written in the head script: one opens the user picker, the other resets
                // the user concerning to the login.
                writer.Write("helpdesk\\helpdeskactions.aspx?action=selectclient\" id=\"selectclient\" class=\"btn\"><img width=\"16\" height=\"16\" style=\"padding-top:0px\" align=\"absmiddle\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/user.png\">&nbsp;");
                writer.Write(Tr.Do("Change user"));
                writer.Write("</a>\r\n                                        <a href=\"\" id=\"selectclient2\" class=\"btn\"><img width=\"16\" height=\"16\" style=\"padding-top:0px\" align=\"absmiddle\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/user--arrow.png\">&nbsp;");
                writer.Write(Tr.Do("Set self"));
                writer.Write("</a>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
            }
            writer.Write("\r\n                            <tr id=\"sourceRow\" style=\"");
            if (!showextraoptions)
            {
                writer.Write("display: none;");
            }
            writer.Write("\">\r\n                                <td valign=\"top\"><label>");
            writer.Write(Tr.Do("Source"));
            writer.Write(":</label></td>\r\n                                <td>\r\n                                    <select id=\"sourceselect\" name=\"sourceselect\" style=\"width: 282px\" class=\"selectp\">\r\n                                        ");
            // Lists the master's helpdesk sources with icon and translated name, leaving out the
            // sources whose SourceID is 2 or 3.
            foreach (HDSource source in ((helpdesk_helpdesk)Master).hdsource.Values)
            {
                if (source.SourceID != 2 && source.SourceID != 3)
                {
                    writer.Write("\r\n                                            <option value=\"");
                    writer.Write(source.SourceID);
                    writer.Write("\" data-content=\"<img src='");
                    writer.Write(General.PathPrefix());
                    writer.Write("helpdesk/icons/");
                    writer.Write(HttpUtility.UrlEncode(source.Icon));
                    writer.Write("' align='absbottom' width='16' height='16'/>&nbsp;");
                    // default(Enums.Language?) is null, so the source name is requested without a
                    // language, unlike ticket types and priorities, which pass the user's Lang.
                    // The name is encoded twice for the same reason as the type option.
                    writer.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(source.GetNameTranslation(default(Enums.Language?)))));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(source.GetNameTranslation(default(Enums.Language?))));
                    writer.Write("</option>\r\n                                        ");
                }
            }
            writer.Write("\r\n                                    </select>\r\n                                </td>\r\n                            </tr>\r\n                            ");
            // Agent-only rows: Agent initiated, and Set personal for users who also have
            // CanSetPersonal; both are hidden along with the other extra options when
            // showextraoptions is false.
            if (GARTATRO.User.Current().IsAgent())
            {
                writer.Write("\r\n                                <tr id=\"agentinitiated\" style=\"");
                if (!showextraoptions)
                {
                    writer.Write("display: none;");
                }
                writer.Write("\">\r\n                                    <td valign=\"top\"><label for=\"agentinit\">");
                writer.Write(Tr.Do("Agent initiated"));
                WriteUTF8ResourceString(writer, 62273, 321, true);
                writer.Write(HttpUtility.HtmlEncode(Tr.Do("If selected, the user concerning will be mailed the initial ticket description")));
                writer.Write(".\" src=\"");
                writer.Write(General.PathPrefix());
                WriteUTF8ResourceString(writer, 62594, 334, true);
                if (GARTATRO.User.Current().IsInRole(Enums.Permission.CanSetPersonal))
                {
                    writer.Write("\r\n                                    <tr style=\"");
                    if (!showextraoptions)
                    {
                        writer.Write("display: none;");
                    }
                    writer.Write("\">\r\n                                        <td valign=\"top\"><label for=\"setpersonal\">");
                    writer.Write(Tr.Do("Set personal"));
                    WriteUTF8ResourceString(writer, 62928, 341, true);
                    writer.Write(HttpUtility.HtmlEncode(Tr.Do("If selected, users will be able to see agent's names in E-mails")));
                    writer.Write(".\" src=\"");
                    writer.Write(General.PathPrefix());
                    WriteUTF8ResourceString(writer, 63269, 354, true);
                }
            }
            writer.Write("\r\n                            <tr id=\"addccclientrow\" style=\"");
            // The CC row is hidden when the default type disallows CC users and the user is not an
            // agent, or when extra options are hidden; the head script re-evaluates the same rule
            // when the type changes.
            if ((!((helpdesk_helpdesk)Master).tickettypes[(int)((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"]].Addccusers && !GARTATRO.User.Current().IsAgent()) || !showextraoptions)
            {
                writer.Write("display: none;");
            }
            writer.Write("\">\r\n                                <td valign=\"top\"><label for=\"addccclient\">");
            writer.Write(Tr.Do("Add CC user"));
            writer.Write(":</label></td>\r\n                                <td>\r\n                                    <a href=\"#\" id=\"selectccclient\" class=\"btn\"><img width=\"16\" height=\"16\" style=\"padding-top:0px\" align=\"absmiddle\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/users--plus.png\">&nbsp;");
            writer.Write(Tr.Do("CC User"));
            WriteUTF8ResourceString(writer, 63623, 261, true);
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 10");
            throw;
        }
        writer.Write("\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        </div>\r\n        ");
        try
        {
            writer.Write("\r\n        <div id=\"savebtnreplace\" style=\"");
            // The default type's Initialdescription decides the layout: value 3 shows this
            // separate Send button and hides the description line and table below, value 1 marks
            // the description textarea required, and other values show the description unrequired.
            if (((helpdesk_helpdesk)Master).tickettypes[(int)((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"]].Initialdescription != 3)
            {
                writer.Write("display: none;");
            }
            writer.Write(" float: left; margin-left: 870px;\">\r\n            <a href=\"#\" id=\"savenewticket\" style=\"\" class=\"knop ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only\"><span><img align=\"absbottom\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/mail.png\" style=\"margin-right: 2px;\" width=\"16\" height=\"16\"/>");
            writer.Write(Tr.Do("Send"));
            writer.Write("</span></a>\r\n            <br class=\"clear\"/>\r\n        </div>\r\n        <br/>\r\n        <div id=\"descriptionline\" style=\" box-shadow: 1px 1px 1px rgb(233, 233, 233);margin: 15px 44px 0px 24px;border-bottom: #E1E1E1 1px solid;");
            if (((helpdesk_helpdesk)Master).tickettypes[(int)((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"]].Initialdescription == 3)
            {
                writer.Write("display: none;");
            }
            writer.Write("\"></div>\r\n        <br class=\"clear\"/>\r\n        \r\n        <table id=\"descriptiontable\" cellpadding=\"0\" cellspacing=\"0\" class=\"newtickettable\" style=\"border-spacing: 0px; float: left; margin-bottom: 15px; ");
            if (((helpdesk_helpdesk)Master).tickettypes[(int)((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"]].Initialdescription == 3)
            {
                writer.Write("display: none;");
            }
            writer.Write("\">\r\n            <tbody>\r\n                <tr>\r\n                    <td><textarea id=\"tdescription\" name=\"tdescription\" style=\"width: 919px; height: 455px;\" ");
            if (((helpdesk_helpdesk)Master).tickettypes[(int)((helpdesk_helpdesk)Master).hdSettings["defaulttickettype"]].Initialdescription == 1)
            {
                writer.Write("class=\"required\"");
            }
            WriteUTF8ResourceString(writer, 63884, 550, true);
            // The allowattachments setting is read through its text form with bool.Parse, so it
            // must be "True" or "False" in any letter case, or a FormatException is logged as
            // Error 11.
            if (bool.Parse(((helpdesk_helpdesk)Master).hdSettings["allowattachments"].ToString()))
            {
                writer.Write("\r\n                                        <div style=\"display: inline-block;height:0px;\">\r\n                                            <a id=\"ButtonBrowseOverlap\" title=\"");
                writer.Write(Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
                writer.Write(".\" class=\"btn\" style=\"z-index: 2;margin-left:20px;\"><img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
                writer.Write(Tr.Do("Add attachment"));
                WriteUTF8ResourceString(writer, 64434, 327, true);
            }
            WriteUTF8ResourceString(writer, 64761, 327, true);
            writer.Write(General.PathPrefix());
            writer.Write("images/mail.png\" style=\"margin-right: 2px;\" width=\"16\" height=\"16\"/>");
            writer.Write(Tr.Do("Send"));
            WriteUTF8ResourceString(writer, 65088, 286, true);
            // The hidden asset field gets a value only when an asset row was preset; otherwise it
            // is written without a value attribute.
            if (asset.Rows.Count > 0)
            {
                writer.Write("value=\"");
                writer.Write(HttpUtility.HtmlEncode(asset.Rows[0]["AssetID"]));
                writer.Write("\"");
            }
            writer.Write(" />\r\n        <input type=\"hidden\" id=\"clientconcerning\" name=\"clientconcerning\" value=\"");
            // The user concerning starts as the preset user's userid when foruser has rows, and
            // otherwise as the login's UserID, matching the name shown in the user-concerning row.
            writer.Write(foruser.Rows.Count > 0 ? foruser.Rows[0]["userid"] : (object)GARTATRO.User.Current().UserID);
            writer.Write("\"/>\r\n        <input type=\"hidden\" id=\"usercomputer\" name=\"usercomputer\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(((helpdesk_helpdesk)Master).usercomputer));
            writer.Write("\"/>\r\n        <input type=\"hidden\" id=\"userip\" name=\"userip\" value=\"");
            // The login's IP is posted along with the ticket in a hidden field; the progress
            // overlay markup follows in stored text.
            writer.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().IP));
            WriteUTF8ResourceString(writer, 65374, 588, true);
            writer.Write(Tr.Do("Please wait"));
            writer.Write(" ...</div>\r\n            <div class=\"barbg\"></div>         \r\n            <div class=\"bar\"></div>\r\n            <div class=\"percent\">0%</div >\r\n        </div>\r\n    \r\n        <div id=\"status\"></div>\r\n        ");
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Error 11");
            throw;
        }
        // The upload iframe is written after the form closes, so it is not part of the posted
        // ticket form.
        writer.Write("\r\n    </form>\r\n    <div id=\"editclientdatafileupload\">\r\n        <iframe marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\"></iframe>\r\n    </div>\r\n");
    }
}
