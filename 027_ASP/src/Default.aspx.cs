/*
 * Renders the helpdesk e-mail configuration page as content inside a master page. The constructor
 * loads a shared string resource once. FrameworkInitialize sets the page options and registers two
 * content templates, and each template's build method attaches a render delegate that writes its
 * markup straight to the HtmlTextWriter. LoadPageContent1 emits the head: title, stylesheets and
 * client script. LoadPageContent2 emits the body: accounts, server and mail-handling options, four
 * filter lists, dispatching rules, automatic closing rules, signature options and reply templates.
 * The render methods read DsSetup, DsEmailAccounts, scanservers, DsFilters, DsRules,
 * DsAutomaticClose and DsTemplates but never fill them, so those must hold data before rendering
 * starts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;

namespace ASP
{
    /// <summary>
    /// Page class derived from configuration_HelpdeskEmail_Default. The members it reads but does
    /// not declare, such as DsSetup, scanservers and hasherror, come from that base.
    /// </summary>
    public class configuration_helpdeskemail_default_aspx : configuration_HelpdeskEmail_Default
    {
        /// <summary>
        /// Resource handle shared by every instance of this page. The first constructor run loads
        /// it, and each instance hands it to SetStringResourcePointer in FrameworkInitialize.
        /// </summary>
        private static object stringResource;

        public configuration_helpdeskemail_default_aspx()
        {
            // Records the page's app-relative virtual path, which ASP.NET uses as this page's
            // location within the application.
            AppRelativeVirtualPath = "~/configuration/HelpdeskEmail/Default.aspx";
            // ReadStringResource runs only while the static field is still null, so later
            // instances reuse the object already loaded.
            if (stringResource == null)
            {
                stringResource = ReadStringResource();
            }
        }

        protected override void FrameworkInitialize()
        {
            // Base initialization runs first. The page properties and content templates below are
            // set after it.
            base.FrameworkInitialize();
            // Every later WriteUTF8ResourceString call reads from this resource, so this must
            // happen before either render delegate runs.
            SetStringResourcePointer(stringResource, 0);
            Title = "";
            // The page renders inside Config.master. The two content templates registered below
            // fill that master's HeadContent and MainContent placeholders by name.
            MasterPageFile = "~/configuration/Config.master";
            ResponseEncoding = "utf-8";
            // No view state is written, so each render reads its values fresh from the data
            // members instead of from a previous round trip.
            EnableViewState = false;
            // With event validation off, posted values are not checked against values registered
            // by server controls. This page writes its form fields as literal HTML rather than as
            // server controls.
            EnableEventValidation = false;
            // InitializeCulture runs here, before either template is rendered, so any culture it
            // sets is in place for the render methods.
            InitializeCulture();
            // Each CompiledTemplateBuilder passes the placeholder's container to its build method.
            // The build methods only attach render delegates, so each placeholder's content is
            // written as one text stream rather than as a child control tree.
            AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildPageContent1));
            AddContentTemplate("MainContent", new CompiledTemplateBuilder(BuildPageContent2));
        }

        private void BuildPageContent1(Control container)
        {
            // Replaces the container's normal rendering with LoadPageContent1, which receives the
            // writer and this container.
            container.SetRenderMethodDelegate(LoadPageContent1);
        }

        private void BuildPageContent2(Control container)
        {
            // Same as above for the body placeholder, which is drawn by LoadPageContent2.
            container.SetRenderMethodDelegate(LoadPageContent2);
        }

        /// <summary>
        /// Writes the head content by alternating literal text, runtime values and resource chunks.
        /// Each chunk starts where the previous one ended: for example, 143935 + 1110 = 145045, the
        /// offset of the next chunk. The chunks therefore form one continuous sequence and must be
        /// written in this order.
        /// </summary>
        private void LoadPageContent1(HtmlTextWriter __w, Control parameterContainer)
        {
            // The script path is built from PathPrefix, while the stylesheet uses ResolveUrl. The
            // href attribute is left open here, and the resource chunk written next continues it.
            __w.Write(@"
    <title>Helpdesk E-mail Settings | Configuration</title>
    <script type=""text/javascript"" src=""" + GARTATRO.General.PathPrefix() + @"js/jquery.multi-select.js""></script>
    <link rel=""stylesheet"" type=""text/css"" href=""" + ResolveUrl("~/css/multi-select.css"));
            WriteUTF8ResourceString(__w, 143935, 1110, true);

            // When hasherror is false, this rule hides the seventh column of the e-mail accounts
            // table: first-child plus six adjacent-sibling steps selects cell 7. LoadPageContent2
            // fills that cell with the password status icon, so the icon column shows only when
            // hasherror is true.
            if (!hasherror)
            {
                __w.Write(@"
            #emailaccounts thead tr th:first-child + th + th + th + th + th + th, #emailaccounts tbody tr td:first-child + td + td + td + td + td + td {
                display: none;
            }
        ");
            }

            // Closes the style block and opens the script. emailprefix goes through
            // JavaScriptStringEncode because it lands inside a single-quoted JavaScript literal,
            // where a quote or backslash in the setting would otherwise end the string early. The
            // literal's closing quote comes from the next chunk.
            __w.Write(@"
        
        #tbltemplates tr td span {
            padding-bottom: 1px;
        }
    </style>

    <script type=""text/javascript"">
        var emailprefix = '" + HttpUtility.JavaScriptStringEncode(DsSetup["emailprefix"].ToString()));
            WriteUTF8ResourceString(__w, 145045, 2215, true);
            // The text returned by Tr.Do for this message is written as is, in the middle of the
            // script.
            __w.Write(GARTATRO.Tr.Do("This field is required", true, new object[0]));
            WriteUTF8ResourceString(__w, 147260, 1616, true);
            // PathPrefix is called again at each place the script needs an application URL; its
            // value is not kept in a local.
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 148876, 1161, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 150037, 1003, true);
            // Client script that puts spinner images into the cells three and four positions
            // before the element's cell and highlights the row for 2000 ms. When the first added
            // row's second value is '1', it also writes an image into the cell just before the
            // element's cell.
            __w.Write(GARTATRO.General.PathPrefix() + @"img/spinnerSmall.gif"" width=""16"" height=""16"" style=""float: left;""/>');
                    element.parent().prev().prev().prev().html('<img src=""" + GARTATRO.General.PathPrefix() + @"img/spinnerSmall.gif"" width=""16"" height=""16"" style=""float: left;""/>');
                    element.parent().prev().prev().prev().prev().html('<img src=""" + GARTATRO.General.PathPrefix() + @"img/spinnerSmall.gif"" width=""16"" height=""16"" style=""float: left;""/>');
                    element.parent().parent().effect(""highlight"", 2000);
                    if (data.AddedRows[0][1] == '1') element.parent().prev().html('<img src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 151040, 2608, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 153648, 383, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 154031, 420, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 154451, 668, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 155119, 479, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 155598, 3645, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 159243, 483, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 159726, 989, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 160715, 479, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 161194, 617, true);
            // Client script that writes red error spans into column 5 of a row: one for no
            // selected mail server, one for a scanserver that is down.
            __w.Write(GARTATRO.General.PathPrefix() + @"images/everror.png"" width=""16"" height=""16"" style=""float: left;""/>&nbsp;No mailing server selected.</span>');
                                        $(this).find('td:nth-child(5)').html('<span style=""color: red; float: left;""><img src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 161811, 454, true);
            __w.Write(GARTATRO.General.PathPrefix() + @"images/everror.png"" width=""16"" height=""16"" style=""float: left;""/>&nbsp;Scanserver down.</span>');
                                        $(this).find('td:nth-child(5)').html('<span style=""color: red; float: left;""><img src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 162265, 503, true);
            // Client script that puts spinner spans into columns 5 and 6, the columns
            // LoadPageContent2 initially fills with spinner placeholders.
            __w.Write(GARTATRO.General.PathPrefix() + @"img/spinnerSmall.gif"" width=""16"" height=""16"" style=""float: left;""/>&nbsp;</span>');
                                        $(this).find('td:nth-child(5)').html('<span style=""color: red; float: left;""><img src=""" + GARTATRO.General.PathPrefix() + @"img/spinnerSmall.gif"" width=""16"" height=""16"" style=""float: left;""/>&nbsp;</span>');
                                        $(this).find('td:nth-child(6)').html('<span style=""color: red; float: left;""><img src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 162768, 2701, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 165469, 2429, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 167898, 313, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 168211, 787, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 168998, 737, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 169735, 337, true);
        }

        /// <summary>
        /// Writes the body section by section. Most sections consist of a header, an Add button and
        /// a table whose rows come from one DataTable, followed by a dummy row written once
        /// regardless of how many rows there are. Data values placed in attributes, input values
        /// and textarea content pass through HtmlEncode first.
        /// </summary>
        private void LoadPageContent2(HtmlTextWriter __w, Control parameterContainer)
        {
            // The account toolbar: the Add link targets HelpdeskEmailActions.aspx with
            // action=addemailaccount. The test button is emitted with display:none, so it starts
            // hidden.
            __w.Write(@"

    <div class=""configbartop"">E-mail account</div>
    <a href=""" + GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addemailaccount"" rel=""emailaccounts"" class=""btn AddForm"" title=""Add E-mail account""><img src=""" + GARTATRO.General.PathPrefix() + @"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px""/>&nbsp;Add E-mail account</a>
    <a href=""#"" id=""testemailsettings"" class=""btn"" style=""width: 45px; display:none; margin-left: 10px;""><img alt="""" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 170072, 676, true);

            // One row per account, with ten cells: icon, accountid, display name, three spinner
            // placeholders in columns 4 to 6, password status, edit, languages and delete.
            // accountid is HTML-encoded wherever it appears, both as text and in the rel and
            // data-id attributes.
            foreach (DataRow account in DsEmailAccounts.Rows)
            {
                __w.Write(@"
                <tr>
                    <td><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/globe-green.png"" width=""16"" height=""16""/></td>
                    <td class=""dummy lock"" axis=""accountid"">" + HttpUtility.HtmlEncode(account["accountid"]) + @"</td>
                    <td axis=""displayname"">" + HttpUtility.HtmlEncode(account["displayname"]) + @"</td>
                    <td class=""lock""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"img/spinnerSmall.gif"" width=""16"" height=""16""/></td>
                    <td class=""lock""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"img/spinnerSmall.gif"" width=""16"" height=""16""/></td>
                    <td class=""lock""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"img/spinnerSmall.gif"" width=""16"" height=""16""/></td>
                    <td class=""lock"" style=""text-align: center"">");
                // An empty password shows the online icon; any other value shows the bug icon with
                // the hash mismatch tooltip. A DBNull value turns into "" through ToString, so it
                // counts as empty.
                if (account["password"].ToString() == "")
                {
                    __w.Write(@"<img src=""" + GARTATRO.General.PathPrefix() + @"images/online.png"" style=""margin: 0 auto;""/>");
                }
                else
                {
                    __w.Write(@"<img src=""" + GARTATRO.General.PathPrefix() + @"images/bugsmall.gif"" style=""margin: 0 auto;"" title=""E-mail account password and website hashes don't match.""/>");
                }
                __w.Write(@"</td>
                    <td><a href=""#"" class=""editemailaccount"" rel=""" + HttpUtility.HtmlEncode(account["accountid"]) + @"""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16""/></a></td>
                    <td class=""lock""><a href=""#"" class=""alteritemlanguages"" data-type=""emailaccount"" data-id=""" + HttpUtility.HtmlEncode(account["accountid"]) + @"""><img alt=""lang"" src=""" + GARTATRO.General.PathPrefix() + @"images/translate.png"" width=""16"" height=""16""/></a></td>
                    <td class=""lock"" style=""text-align: center;""><a href=""" + GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleteemailaccount"" rel=""deleteemailaccount"" class=""table-action-deletelink""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                </tr>   
            ");
            }

            // The dummy account row follows the data rows and is written even when DsEmailAccounts
            // has no rows.
            __w.Write(@"
            <tr class=""dummy"">
                <td class=""lock""><img alt="""" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 170748, 488, true);
            __w.Write(GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleteemailaccount"" rel=""deleteemailaccount"" class=""table-action-deletelink""><img alt="""" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 171236, 260, true);
            // Writes the warning text under the accounts table and then opens the e-mail settings
            // block.
            __w.Write(GARTATRO.General.PathPrefix() + @"images/warning.gif"">
        Do not use these E-mail accounts for other purposes.
    </span>
    
    
    <div class=""configbar"">E-mail settings</div>

    <div class=""hdemailsettings"">
        <table style=""margin-left: -3px; ");
            // Worked example: when scanservers has 0 or 1 rows, "display: none;" goes into the
            // table style and the mail server selector is hidden; with 2 or more rows it shows.
            // The options are written either way.
            if (scanservers.Rows.Count < 2)
            {
                __w.Write("display: none;");
            }
            __w.Write(@""">
            <tr>
                <td>Helpdesk mailserver:</td>
                <td>
                    <select id=""servername"" name=""servername"">
                        <option value=""0"">None selected...</option>
                        ");
            // Each server becomes one option, with the encoded Servername as both its value and
            // its text, after the fixed "0" option. mailserver is cast directly to bool, so it
            // must hold a boolean; a DBNull value would throw InvalidCastException. Every row
            // whose value is true gets the selected attribute.
            foreach (DataRow server in scanservers.Rows)
            {
                __w.Write(@"
                            <option value=""" + HttpUtility.HtmlEncode(server["Servername"]) + @""" ");
                if ((bool)server["mailserver"])
                {
                    __w.Write(@"selected=""selected""");
                }
                __w.Write(">" + HttpUtility.HtmlEncode(server["Servername"]) + @"</option>
                        ");
            }
            __w.Write(@"
                    </select>
                </td>
                <td>
                    <img align=""absbottom"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 171496, 436, true);
            // timeout is encoded into an input value attribute whose opening quote was written by
            // the preceding chunk.
            __w.Write(HttpUtility.HtmlEncode(DsSetup["timeout"]) + @"""/>&nbsp;seconds</label>
                </td>
                <td>
                    <img align=""absbottom"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 171932, 452, true);
            __w.Write(HttpUtility.HtmlEncode(DsSetup["emailprefix"]) + @"""/></label>
                </td>
                <td>
                    <img align=""absbottom"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 172384, 680, true);
            // The tooltip embeds the encoded emailprefix in a sample subject. For example, a
            // prefix of HD shows "[[HD Ticket #1]]".
            __w.Write(GARTATRO.General.PathPrefix() + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1Indicates whether E-mails with an unrecognized ticket ID in their subject are to be discarded or be used to create a new ticket.<br/>Current subject format is: [[" + HttpUtility.HtmlEncode(DsSetup["emailprefix"]) + @" Ticket #1]]""/>
        <br/>
        <table style=""margin-left: 15px;"">
            <tr>
                <td><input style=""margin: 0px;"" id=""rejectunknownid1"" value=""1"" name=""rejectunknownid"" type=""radio"" ");
            // bool.Parse accepts "True" or "False" in any letter case, but a value such as "1"
            // throws FormatException and stops rendering. This check and the opposite one below
            // mark exactly one of the two radios.
            if (bool.Parse(DsSetup["rejectunknownid"].ToString()))
            {
                __w.Write(@"checked=""checked""");
            }
            __w.Write(@"/></td>
                <td><label for=""rejectunknownid1"">Reject E-mail</label></td>
            </tr>
            <tr>
                <td><input style=""margin: 0px;"" id=""rejectunknownid0"" value=""0"" name=""rejectunknownid"" type=""radio"" ");
            if (!bool.Parse(DsSetup["rejectunknownid"].ToString()))
            {
                __w.Write(@"checked=""checked""");
            }
            WriteUTF8ResourceString(__w, 173064, 307, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 173371, 541, true);
            // addnewclient is compared as a string against "1", "2" and "3". Any other value,
            // including an empty one, leaves all three radios unchecked.
            if (DsSetup["addnewclient"].ToString() == "1")
            {
                __w.Write(@"checked=""checked""");
            }
            __w.Write(@"/></td>
                <td><label for=""addnewclient1"">Yes</label></td>
            </tr>
            <tr>
                <td><input style=""margin: 0px;"" id=""addnewclient2"" name=""addnewclient"" value=""2"" type=""radio"" ");
            if (DsSetup["addnewclient"].ToString() == "2")
            {
                __w.Write(@"checked=""checked""");
            }
            __w.Write(@"/></td>
                <td><label for=""addnewclient2"">No</label></td>
            </tr>
            <tr>
                <td><input style=""margin: 0px;"" id=""addnewclient3"" name=""addnewclient"" value=""3"" type=""radio"" ");
            if (DsSetup["addnewclient"].ToString() == "3")
            {
                __w.Write(@"checked=""checked""");
            }
            __w.Write(@"/></td>
                <td><label for=""addnewclient3"">For these domains (comma separated): </label></td>
            </tr>
        </table>
        <textarea cols=""60"" rows=""5"" style=""margin-left: 45px; margin-bottom: 15px; ");
            // The domain list textarea is visible only when addnewclient is "3". For example, "2"
            // hides it.
            if (DsSetup["addnewclient"].ToString() != "3")
            {
                __w.Write("display: none;");
            }
            __w.Write(@""" id=""accepteddomains"" name=""accepteddomains"">" + HttpUtility.HtmlEncode(DsSetup["accepteddomains"]) + @"</textarea>
        <div id=""cannotaddclientdiv"" style=""");
            // cannotaddclientdiv is hidden only for "1". It shows for "2", "3" or any unexpected
            // value.
            if (DsSetup["addnewclient"].ToString() == "1")
            {
                __w.Write("display: none;");
            }
            __w.Write(@""">
            <table style=""margin-left: 17px;"">
                <tr>
                    <td><input id=""cannotaddclient"" name=""cannotaddclient"" value=""3"" type=""checkbox"" ");
            // The checkbox and the reply textarea below both depend on cannotaddclient, so the
            // textarea is visible exactly when the box is checked. Both calls use bool.Parse and
            // need "True" or "False".
            if (bool.Parse(DsSetup["cannotaddclient"].ToString()))
            {
                __w.Write(@"checked=""checked""");
            }
            __w.Write(@"/></td>
                    <td><label for=""cannotaddclient"">Send reply E-mail:</label></td>
                </tr>
            </table>
            <textarea cols=""60"" rows=""5"" style=""margin-left: 45px; margin-bottom: 15px; ");
            if (!bool.Parse(DsSetup["cannotaddclient"].ToString()))
            {
                __w.Write("display: none;");
            }
            __w.Write(@""" id=""cannotaddclienttext"" name=""cannotaddclienttext"">" + HttpUtility.HtmlEncode(DsSetup["cannotaddclienttext"]) + @"</textarea>
        </div>
        <br class=""clear""/>

        ");

            // filterIndex is a cursor shared by the four filter loops. Each loop starts where the
            // previous one stopped and ends at the first row whose type differs, so DsFilters must
            // list type 1 rows first, then 2, 3 and 4. Example: types [1,1,2,4] give loop 1 rows 0
            // to 1, loop 2 row 2, loop 3 nothing and loop 4 row 3. A row out of this order, such
            // as a type 1 after a type 2, stops every later loop at that row, so it and the rows
            // after it are not written.
            int filterIndex = 0;
            __w.Write(@"
        <label>Ignored subject filters (regular expressions):</label>
        <img align=""absbottom"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + GARTATRO.General.PathPrefix() + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1All E-mails which subject matches one of these regular expressions will be ignored.""/>
        <br/>
        <table id=""filters1"">
            ");
            {
                // The enclosing braces scope i to this block, so each later block can declare its
                // own i. It is filterIndex, not i, that carries the position forward.
                int i;
                for (i = filterIndex; i < DsFilters.Rows.Count; i++)
                {
                    if (!(DsFilters.Rows[i]["type"].ToString() == "1")) break;
                    // The cursor advances for each row written, so the next loop resumes just
                    // after the last row of this type.
                    filterIndex++;
                    WriteFilterRow(__w, DsFilters.Rows[i]);
                    // WriteFilterRow leaves the row's markup open inside an attribute; this chunk
                    // completes the row.
                    WriteUTF8ResourceString(__w, 173912, 322, true);
                }
            }
            // Closes the first filter table and adds its Add button; data-type 1 matches the type
            // value the loop above selects.
            __w.Write(@"
        </table>
        <a class=""btn addfilter"" data-type=""1"" style=""margin-left: 30px; margin-bottom: 15px; margin-top: 7px;""><img alt="""" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 174234, 297, true);
            __w.Write(GARTATRO.General.PathPrefix() + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1All attachments in E-mails which match one of these regular expressions will not be saved to the web server.""/>
        <br/>
        <table id=""filters2"">
            ");
            {
                int i;
                for (i = filterIndex; i < DsFilters.Rows.Count; i++)
                {
                    // The same break-on-first-mismatch rule applies, here for type "2" rows, which
                    // must directly follow the type 1 rows.
                    if (!(DsFilters.Rows[i]["type"].ToString() == "2")) break;
                    filterIndex++;
                    WriteFilterRow(__w, DsFilters.Rows[i]);
                    WriteUTF8ResourceString(__w, 174531, 345, true);
                }
            }
            // Add button for the second list, with data-type 2 matching the rows selected above.
            __w.Write(@"
        </table>
        <a class=""btn addfilter"" data-type=""2"" style=""margin-left: 30px; margin-bottom: 15px; margin-top: 7px;""><img alt="""" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 174876, 294, true);
            __w.Write(GARTATRO.General.PathPrefix() + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1All E-mails which content matches one of these regular expressions will be ignored.""/>
        <br/>
        <table id=""filters3"">
            ");
            {
                int i;
                for (i = filterIndex; i < DsFilters.Rows.Count; i++)
                {
                    // Picks up the type "3" rows immediately after the type 2 rows.
                    if (!(DsFilters.Rows[i]["type"].ToString() == "3")) break;
                    filterIndex++;
                    WriteFilterRow(__w, DsFilters.Rows[i]);
                    WriteUTF8ResourceString(__w, 175170, 345, true);
                }
            }
            __w.Write(@"
        </table>
        <a class=""btn addfilter"" data-type=""3"" style=""margin-left: 30px; margin-bottom: 15px; margin-top: 7px;""><img alt="""" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 175515, 291, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The fourth list's heading and table opening come entirely from these resource
            // chunks, with PathPrefix written between them.
            WriteUTF8ResourceString(__w, 175806, 277, true);
            {
                int i;
                for (i = filterIndex; i < DsFilters.Rows.Count; i++)
                {
                    // The last loop takes the type "4" rows. Any rows after the first non-4 row at
                    // this point are not written by any loop.
                    if (!(DsFilters.Rows[i]["type"].ToString() == "4")) break;
                    filterIndex++;
                    WriteFilterRow(__w, DsFilters.Rows[i]);
                    WriteUTF8ResourceString(__w, 176083, 345, true);
                }
            }
            // Ends the filter section, then begins the dispatching rules header and its Add rule
            // button.
            __w.Write(@"
        </table>
        <a class=""btn addfilter"" data-type=""4"" style=""margin-left: 30px; margin-bottom: 15px; margin-top: 7px;""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/plusbl.png"" align=""absbottom"" width=""10"" height=""10"" style=""padding-top: 2px;""/>&nbsp;Add filter</a>
        <br class=""clear""/>

        <div style=""margin-left: -3px;"">
            <img src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 176428, 295, true);
            __w.Write(GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addrule"" rel=""tbldispatching"" class=""btn AddForm"" title=""Add rule""><img src=""" + GARTATRO.General.PathPrefix() + @"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px;""/>&nbsp;Add rule</a>
    <img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 176723, 1138, true);

            // Rules are written in DsRules row order. Each row has up and down links plus enabled
            // and stopdispatching checkboxes.
            foreach (DataRow rule in DsRules.Rows)
            {
                __w.Write(@"
                <tr>
                    <td><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/application--arrow.png"" width=""16"" height=""16""/></td>
                    <td class=""dummy lock"" axis=""ruleid"">" + HttpUtility.HtmlEncode(rule["ruleid"]) + @"</td>
                    <td axis=""name"">" + HttpUtility.HtmlEncode(rule["name"]) + @"</td>
                    <td axis=""description"">" + HttpUtility.HtmlEncode(rule["description"]) + @"</td>
                    <td class=""lock"">
                        <a href=""#"" class=""down""><img src=""" + GARTATRO.General.PathPrefix() + @"img/ContextMenu/arrow_down.png"" width=""16"" height=""16""/></a>
                        <a href=""#"" class=""up""><img src=""" + GARTATRO.General.PathPrefix() + @"img/ContextMenu/arrow_up.png"" width=""16"" height=""16""/></a>
                    </td>
                    <td><input type=""checkbox"" title=""enabled"" name=""enabled"" ");
                // Both rule flags go through bool.Parse, so a non-boolean string such as "1"
                // throws FormatException.
                if (bool.Parse(rule["enabled"].ToString()))
                {
                    __w.Write(@"checked=""checked""");
                }
                __w.Write(@"/></td>
                    <td><input type=""checkbox"" title=""stopdispatching"" name=""stopdispatching"" ");
                if (bool.Parse(rule["stopdispatching"].ToString()))
                {
                    __w.Write(@"checked=""checked""");
                }
                __w.Write(@"/></td>
                    <td><a href=""#"" class=""editdispatchingrule"" rel=""" + HttpUtility.HtmlEncode(rule["ruleid"]) + @"""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16""/></a></td>
                    <td class=""lock"" style=""text-align: center;""><a href=""" + GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleterule"" rel=""deleterule"" class=""table-action-deletelink""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                </tr>
            ");
            }

            // The dummy rule row and the table end are written once after the rules, followed by
            // the automatic ticket closing header.
            __w.Write(@"

                <tr class=""dummy"">
                    <td><img alt="""" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 177861, 443, true);
            __w.Write(GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleterule"" rel=""deleterule"" class=""table-action-deletelink""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                </tr>
        </tbody>
    </table>
    <br class=""clear"" />

    
    <div class=""configbar"">Automatic ticket closing</div>
    <a href=""" + GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addautomaticclose"" rel=""tblautomaticclose"" class=""btn AddForm"" title=""Add rule""><img src=""" + GARTATRO.General.PathPrefix() + @"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px;""/>&nbsp;Add rule</a>
    <img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 178304, 1039, true);

            // Each row has three time stages, each pairing a number input with an hours/days
            // select. Stages 1 and 2 also have a mail checkbox and a message link; stage 3 has
            // only a translate link. states and types are inserted into their cells as stored.
            foreach (DataRow autoClose in DsAutomaticClose.Rows)
            {
                __w.Write(@"
                <tr>
                    <td valign=""top""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/tick.png"" width=""16"" height=""16""/></td>
                    <td class=""dummy lock"" axis=""autocloseid"">" + HttpUtility.HtmlEncode(autoClose["autocloseid"]) + @"</td>
                    <td class=""lock"">" + autoClose["states"] + @"</td>
                    <td class=""lock"">" + autoClose["types"] + @"</td>
                    <td class=""lock""><input type=""text"" class=""actime1 stylish"" value=""" + HttpUtility.HtmlEncode(autoClose["time1"]) + @""" style=""width: 50px; float: left; margin-left: 5px;"" title=""time1a""/><select style=""width: 60px; float: left; margin-left: 5px;"" title=""time1b"" class=""acday1""><option value=""0"">hours</option><option value=""1"" ");
                // When dayN is true, the days option gets selected; otherwise hours, the first
                // option, applies by default. The same rule holds for day2 and day3 below.
                if (bool.Parse(autoClose["day1"].ToString()))
                {
                    __w.Write(@"selected=""selected""");
                }
                __w.Write(@">days</option></select></td>
                    <td class=""lock""><input type=""checkbox"" title=""mail1"" class=""acmail1"" ");
                // mail1 and mail2 control their checkboxes through bool.Parse, with the same
                // "True"/"False" requirement.
                if (bool.Parse(autoClose["mail1"].ToString()))
                {
                    __w.Write(@"checked=""checked""");
                }
                __w.Write(@"/></td>
                    <td class=""lock""><a class=""alteritemlanguages"" data-type=""autoclosemessage"" data-id=""" + HttpUtility.HtmlEncode(autoClose["autocloseid"]) + @""" href=""#""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16""/></a></td>
                    <td class=""lock""><input type=""text"" value=""" + HttpUtility.HtmlEncode(autoClose["time2"]) + @""" style=""width: 50px; float: left; margin-left: 5px;"" title=""time2a"" class=""actime2 stylish""/><select style=""width: 60px; float: left; margin-left: 5px;"" title=""time2b"" class=""acday2""><option value=""0"">hours</option><option value=""1"" ");
                if (bool.Parse(autoClose["day2"].ToString()))
                {
                    __w.Write(@"selected=""selected""");
                }
                __w.Write(@">days</option></select></td>
                    <td class=""lock""><input type=""checkbox"" title=""mail2"" class=""acmail2"" ");
                if (bool.Parse(autoClose["mail2"].ToString()))
                {
                    __w.Write(@"checked=""checked""");
                }
                __w.Write(@"/></td>
                    <td class=""lock""><a class=""alteritemlanguages"" data-type=""autoclosemessage"" data-id=""" + HttpUtility.HtmlEncode(autoClose["autocloseid"]) + @""" href=""#""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16""/></a></td>
                    <td class=""lock""><input type=""text"" value=""" + HttpUtility.HtmlEncode(autoClose["time3"]) + @""" style=""width: 50px; float: left; margin-left: 5px;"" title=""time3a"" class=""actime3 stylish""/><select style=""width: 60px; float: left; margin-left: 5px;"" title=""time3b"" class=""acday3""><option value=""0"">hours</option><option value=""1"" ");
                if (bool.Parse(autoClose["day3"].ToString()))
                {
                    __w.Write(@"selected=""selected""");
                }
                __w.Write(@">days</option></select></td>
                    <td class=""lock""><a class=""alteritemlanguages"" data-type=""autoclosemessage"" data-id=""" + HttpUtility.HtmlEncode(autoClose["autocloseid"]) + @""" href=""#""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/translate.png"" width=""16"" height=""16""/></a></td>
                    <td class=""lock"" style=""text-align: center;""><a href=""" + GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleteautomaticclose"" rel=""deleteautomaticclose"" class=""table-action-deletelink""><img alt="""" src=""" + GARTATRO.General.PathPrefix() + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                </tr>
            ");
            }

            // The dummy closing row and its delete link are written once after the
            // DsAutomaticClose rows.
            __w.Write(@"

                <tr class=""dummy"">
                    <td valign=""top""><img alt="""" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 179343, 787, true);
            __w.Write(GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleteautomaticclose"" rel=""deleteautomaticclose"" class=""table-action-deletelink""><img alt="""" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 180130, 498, true);
            // threshold is encoded into the value attribute that the preceding chunk opened.
            __w.Write(HttpUtility.HtmlEncode(DsSetup["threshold"]) + @"""/></label>
                </td>
                <td>
                    <img class=""infoImageBalloon"" style=""cursor: help; margin-top: -6px;"" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 180628, 521, true);
            // footer is written twice: once as markup inside a div, and once HTML-encoded as the
            // content of a hidden textarea named footer.
            __w.Write(DsSetup["footer"].ToString() + @"</div>
        <textarea style=""display: none;"" id=""footer"" name=""footer"" rows=""5"" cols=""100"">" + HttpUtility.HtmlEncode(DsSetup["footer"]));
            WriteUTF8ResourceString(__w, 181149, 440, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 181589, 339, true);
            // The footertype radios appear in the order 1, 3, 2, and each checks its own string
            // value. Any other value leaves all three unchecked.
            if (DsSetup["footertype"].ToString() == "1")
            {
                __w.Write(@"checked=""checked""");
            }
            __w.Write(@"/></td>
                <td><label for=""footertype1"">Global signature only</label></td>
            </tr>
            <tr>
                <td valign=""top""><input type=""radio"" id=""footertype3"" name=""footertype"" value=""3"" style=""margin: 0px;"" ");
            if (DsSetup["footertype"].ToString() == "3")
            {
                __w.Write(@"checked=""checked""");
            }
            WriteUTF8ResourceString(__w, 181928, 269, true);
            if (DsSetup["footertype"].ToString() == "2")
            {
                __w.Write(@"checked=""checked""");
            }
            WriteUTF8ResourceString(__w, 182197, 291, true);
            // The template section's Add link uses action=addtemplate, and its rel names the table
            // id tbltemplates, which the head styles refer to.
            __w.Write(GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addtemplate"" rel=""tbltemplates"" class=""btn AddForm"" title=""Add Template""><img src=""" + GARTATRO.General.PathPrefix() + @"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px""/>&nbsp;Add Template</a>
        <img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 182488, 958, true);

            // One row per template, in DsTemplates order. The replytype value is mapped through
            // HelpdeskEmailActions.GetReplyType, and the result is HTML-encoded. states, types and
            // priorities are inserted as stored.
            foreach (DataRow template in DsTemplates.Rows)
            {
                __w.Write(@"
                    <tr>
                        <td><img src=""" + GARTATRO.General.PathPrefix() + @"images/document-template.png"" width=""16"" height=""16"" /></td>
                        <td axis=""templateid"" class=""dummy lock"">" + HttpUtility.HtmlEncode(template["templateid"].ToString()) + @"</td>
                        <td axis=""name"">" + HttpUtility.HtmlEncode(template["name"].ToString()) + @"</td>
                        <td class=""lock"">" + HttpUtility.HtmlEncode(GARTATRO.CF.HelpdeskEmailActions.GetReplyType(template["replytype"].ToString())) + @"</td>
                        <td class=""lock"">" + template["states"] + @"</td>
                        <td class=""lock"">" + template["types"] + @"</td>
                        <td class=""lock"">" + template["priorities"] + @"</td>
                        <td><input type=""checkbox"" title=""addnotehistory"" ");
                // addnotehistory and enabled both go through bool.Parse. These checkboxes have
                // only a title, not a name attribute.
                if (bool.Parse(template["addnotehistory"].ToString()))
                {
                    __w.Write(@"checked=""checked""");
                }
                __w.Write(@"/></td>
                        <td><input type=""checkbox"" title=""enabled"" ");
                if (bool.Parse(template["enabled"].ToString()))
                {
                    __w.Write(@"checked=""checked""");
                }
                __w.Write(@"/></td>
                        <td><a href=""" + GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=changetemplatetext"" class=""changetemplate""><img src=""" + GARTATRO.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16""/></a></td>
                        <td class=""lock""><a href=""#"" class=""altertextlanguages"" data-type=""emailtemplate"" data-id=""" + HttpUtility.HtmlEncode(template["templateid"]) + @"""><img alt=""lang"" src=""" + GARTATRO.General.PathPrefix() + @"images/translate.png"" width=""16"" height=""16""/></a></td>
                        <td><a href=""" + GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx"" rel=""deltemplate"" class=""table-action-deletelink""><img src=""" + GARTATRO.General.PathPrefix() + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                    </tr>
                ");
            }

            // The dummy template row and the closing of the table and settings block follow the
            // data rows and are written even when there are no templates.
            __w.Write(@"
                    <tr class=""dummy"">
                        <td><img src=""" + GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 183446, 480, true);
            __w.Write(GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=changetemplatetext"" class=""changetemplate""><img src=""" + GARTATRO.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16""/></a></td>
                        <td class=""lock""></td>
                        <td><a href=""" + GARTATRO.General.PathPrefix() + @"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx"" rel=""deltemplate"" class=""table-action-deletelink""><img src=""" + GARTATRO.General.PathPrefix() + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                    </tr>
            </tbody>
        </table>
    </div>

    

");
        }

        /// <summary>
        /// Writes the opening of one filter row: a tr with the encoded filterid in data-id and a
        /// text input holding the encoded pattern. The markup ends inside the delete image's src
        /// right after PathPrefix, so each caller follows it with a resource chunk that completes
        /// the row.
        /// </summary>
        private void WriteFilterRow(HtmlTextWriter __w, DataRow filter)
        {
            __w.Write(@"
                        <tr data-id=""" + HttpUtility.HtmlEncode(filter["filterid"]) + @""">
                            <td class=""filterField""><input style=""margin-left: 30px; width: 250px;"" type=""text"" value=""" + HttpUtility.HtmlEncode(filter["filter"]) + @""" class=""filter stylish""></td>
                            <td><a href=""#"" class=""delfilter""><img alt="""" src=""" + GARTATRO.General.PathPrefix());
        }
    }
}
