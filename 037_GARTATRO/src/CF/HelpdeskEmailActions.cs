/*
 * Serves the AJAX requests of the helpdesk e-mail configuration pages. Load checks the
 * EditConfiguration permission and then dispatches on the "action" request value to a handler.
 * Most handlers read form fields from HttpContext.Current, change the database through the
 * Database helper, write an AuditLog entry and send a JsReturnObject back as JSON, with Error and
 * Emsg set when something failed. The areas covered are mail accounts, global mail settings with
 * the HTML signature, incoming filters, outgoing templates, dispatching rules and automatic-close
 * rules. Inline Base64 images in the signature and in templates are moved into files under
 * helpdesk/files, recorded in htblfiles and referenced by cid links, while Application holds the
 * shared hdsetup, filtermailregex, personalfooter and CredentialEncryption entries.
 */
using GARTATRO.Controllers;
using GARTATRO.Enums;
using LS.Exceptions;
using GARTATRO.WS;
using GARTATRO.WS.Exclude;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using Utils = GARTATRO.Controllers.Utils;
using Rebex.Net;
using System.Net.Sockets;

namespace GARTATRO.CF
{
    /// <summary>
    /// All members are static and there are no fields, so nothing is kept between requests inside
    /// the class; every call works on HttpContext.Current, and lasting state lives in the database,
    /// in files under helpdesk/files and in Application entries that other code also reads.
    /// </summary>
    public class HelpdeskEmailActions
    {
        /// <summary>
        /// Has the (sender, EventArgs) shape of an event handler. The permission check runs before
        /// any dispatch. Handlers that save a submitted form (adding or editing accounts,
        /// templates, rules and the automatic-close types) run only when the page is a postback, so
        /// a plain GET carrying such an action does nothing. Every other action runs on any
        /// request. An unknown or missing action matches no case and writes nothing to the
        /// response.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            // The current handler is cast to Page so that IsPostBack can be read; the handlers
            // repeat this cast to write their JSON through page.Response.
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            // If the user doesn't have edit permissions, redirect.
            User.Current().CheckRoleRedirect(Enums.Permission.EditConfiguration);

            // Action names are matched case-sensitively, so "testEmailSettings", "CHKtbltemplates"
            // and "CHKtbldispatching" must be sent with exactly these capitals.
            switch (context.Request["action"])
            {
                case "addemailaccount":
                    if(!page.IsPostBack) break;
                    AddEmailAccount();
                    // RefreshEmailAccounts runs after the account handler returns, whether or not
                    // that handler caught an error, because each handler swallows its exceptions
                    // into the JSON response.
                    HelpdeskActions.RefreshEmailAccounts();
                    break;
                case "deleteemailaccount":
                    DeleteEmailAccount();
                    HelpdeskActions.RefreshEmailAccounts();
                    break;
                case "editemailaccount":
                    if (!page.IsPostBack) break;
                    EditEmailAccount();
                    HelpdeskActions.RefreshEmailAccounts();
                    break;
                case "emailaccounts":
                    // "emailaccounts" is the inline rename of an account's display name in the
                    // accounts table, not the full edit form.
                    EditEmailAccounts();
                    break;
                case "editsetting":
                    EditSetting();
                    break;

                case "addfilter":
                    AddFilter();
                    break;
                case "deletefilter":
                    DeleteFilter();
                    break;
                case "editfilter":
                    EditFilter();
                    break;

                case "testemailaccounts":
                    TestEmailAccounts();
                    break;
                case "testEmailSettings":
                    TestEmailSettings();
                    break;

                case "tbltemplates":
                // Both table names rename a template inline through EditTemplates.
                case "tbltemplates2":
                    EditTemplates();
                    break;
                case "changetemplatetext":
                    if (!page.IsPostBack) break;
                    ChangeTemplateText();
                    break;
                case "changetemplatetextin":
                    if (!page.IsPostBack) break;
                    ChangeTemplateTextIn();
                    break;
                case "addtemplate":
                    if (!page.IsPostBack) break;
                    AddTemplate();
                    break;
                case "deltemplate":
                    DelTemplate();
                    break;
                case "typesnotinstate":
                    TypesNotInState();
                    break;
                case "unfilledstates":
                    TypesFilledStates();
                    break;
                // The checkbox toggles in the templates table (add note history or enabled) arrive
                // under this action.
                case "CHKtbltemplates":
                    CheckEstimatedJQUERY();
                    break;
                case "prioritynotused":
                    PriorityNotUsedStates();
                    break;
                case "getemailtemplateattachment":
                    GetEmailTemplateAttachment();
                    break;
                case "testemailaccount":
                    TestEmailAccount();
                    break;
                case "addrule":
                    if (!page.IsPostBack) break;
                    AddRule();
                    break;
                case "getdata":
                    GetData();
                    break;
                case "deleterule":
                    DeleteRule();
                    break;
                // The inline edit of a rule's name or description in the dispatching table arrives
                // here, while the full rule form uses "editrule".
                case "tbldispatching":
                    DispatchingEdit();
                    break;
                case "editrule":
                    if (!page.IsPostBack) break;
                    DispatchingEditRule();
                    break;
                case "dispatchingsort":
                    DispatchingSort();
                    break;
                // The enabled and stop-dispatching checkboxes of a rule in the dispatching table
                // arrive under this action.
                case "CHKtbldispatching":
                    DispatchingEditChecks();
                    break;
                case "addautomaticclose":
                    if (!page.IsPostBack) break;
                    AutomaticCloseAdd();
                    break;
                // Inline changes to the step numbers, units or mail flags of an automatic-close
                // rule arrive here; the type and state lists have their own action,
                // "alterautoclosetypes".
                case "autoclosechange":
                    AutomaticCloseChange();
                    break;
                case "alterautoclosetypes":
                    if (!page.IsPostBack) break;
                    AutomaticCloseAlterTypes();
                    break;
                case "deleteautomaticclose":
                    AutomaticCloseDelete();
                    break;
                case "actypesnotinstate":
                    AutomaticCloseTypesNotInState();
                    break;
                case "acunfilledstates":
                    AutomaticCloseFilledStates();
                    break;
            }
        }

        /// <summary>
        /// Creates a mail account from the add form. The fields are read, checked against the
        /// no-incoming and no-outgoing switches, the passwords are encrypted, the row is inserted,
        /// the default flag is made unique and the mail configuration change time is stamped. On
        /// success the response carries one table row for the new account. A CustomException from
        /// validation comes back as the message without being written to the error log file.
        /// </summary>
        private static void AddEmailAccount()
        {
            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            // JsReturnObject gathers AddedRows, Error and Emsg during the call and is serialised
            // once at the end, so every exit path produces exactly one JSON body.
            var returnObject = new JsReturnObject();
            try
            {
                // The cipher and the key hash come from the same CredentialEncryption object in
                // Application. The hash is stored with the row as PasswordKeyHash, and a null hash
                // is written as DBNull.
                CredentialCipher mc = ((CredentialEncryption)context.Application["CredentialEncryption"]).GetCipher();
                int? CredentialEncryptionHash = (context.Application["CredentialEncryption"] as CredentialEncryption).credentialEncryptionHash;

                string SMTPserver = context.Request["SMTPserver"];
                string IncomingServer = context.Request["mailserver"];

                string address = context.Request["address"];
                string displayname = context.Request["displayname"];

                // ssl, protocol, protocol2 and ssl2 go through int.Parse, so a missing or
                // non-numeric value throws and returns as the error message. The two ports use
                // TryParse and fall back to 0, which the checks below treat as "not filled in".
                int incomingSSL = int.Parse(context.Request["ssl"]);
                // Checkbox fields arrive as "on" when ticked and are absent otherwise; the ?? ""
                // turns an absent field into 0 instead of a null comparison.
                int incomingAuthentication = (context.Request["authentication"] ?? "") == "on" ? 1 : 0;
                string incomingUsername = context.Request["username"] ?? "";
                string incomingPassword = context.Request["password"] ?? "";

                int SMTPport = 0;
                int.TryParse(context.Request["SMTPport"], out SMTPport);
                int port = 0;
                int.TryParse(context.Request["serverport"], out port);

                // The default checkbox is honoured here, but it is forced to 1 further down when
                // no account is default yet.
                int isdefault = (context.Request["default"] ?? "") == "on" ? 1 : 0;

                int incomingProtocol = int.Parse(context.Request["protocol"]);
                int outgoingProtocol = int.Parse(context.Request["protocol2"]);

                // The three folder fields default to empty strings, so a missing field fails the
                // incoming check below instead of being stored as NULL.
                string inboxfolders = context.Request["inboxfolders"] ?? "";
                string archivefolder = context.Request["archivefolder"] ?? "";
                string ignoredfolder = context.Request["ignoredfolder"] ?? "";

                string Aliases = context.Request["aliases"] ?? "";
                Aliases = string.Join(";", Aliases.Split(new string[] { Environment.NewLine, ";" }, StringSplitOptions.RemoveEmptyEntries));

                // outgoing
                int outgoingSSL = int.Parse(context.Request["ssl2"]);
                int outgoingAuthentication = (context.Request["authentication2"] ?? "") == "on" ? 1 : 0;
                string outgoingUsername = context.Request["username2"] ?? "";
                string outgoingPassword = context.Request["password2"] ?? "";

                // These two switches turn off the checks for their side and are stored as the
                // noincoming and nooutgoing columns.
                int noincomingmail = (context.Request["noincomingmail"] ?? "") == "on" ? 1 : 0;
                int nooutgoingmail = (context.Request["nooutgoingmail"] ?? "") == "on" ? 1 : 0;

                // && binds tighter than ||, so the port is required only when the incoming
                // protocol is not 3: protocol 3 with port 0 passes, protocol 1 with port 0 fails.
                // The server name and all three folder fields are required whenever incoming mail
                // is on.
                if (noincomingmail == 0)
                    if (IncomingServer == "" || incomingProtocol != 3 && port == 0 || inboxfolders == "" || archivefolder == "" || ignoredfolder == "")
                        throw new CustomException("Not all <u>incoming</u> mail fields are filled in.");

                // Same pattern for outgoing mail: SMTPport may stay 0 only when protocol2 is 2,
                // and the SMTP server name is always required while outgoing mail is on.
                if (nooutgoingmail == 0)
                    if (SMTPserver == "" || outgoingProtocol != 2 && SMTPport == 0)
                        throw new CustomException("Not all <u>outgoing</u> mail fields are filled in.");

                // Rejects an account that would have no usable side, either because both server
                // names are empty or because both sides are switched off.
                if ((IncomingServer == "" && SMTPserver == "") || (noincomingmail == 1 && nooutgoingmail == 1))
                    throw new CustomException("Incoming <u>or</u> outgoing E-mail settings need to be filled in.");

                // When no account is default yet, for example when this is the first account, the
                // new one becomes default whatever the checkbox said.
                if (Database.ExecuteDataset("SELECT accountid FROM htblemailaccounts WHERE [default] = 1").Rows.Count == 0)
                    isdefault = 1;

                // The column list and the VALUES list are positional. @hash sits between @p16 and
                // @p17 to line up with PasswordKeyHash, so a new column has to be added at the
                // same position in both lists.
                const string insquery = @"INSERT INTO htblemailaccounts(SMTPserver, incomingmailserver, address,displayname,sslincoming, authenticationincoming, usernameincoming, passwordincoming, SMTPport, 
                                    serverport, [default], protocol, inboxfolders, archivefolder, trashfolder, aliases, PasswordKeyHash, ssloutgoing, authenticationoutgoing, usernameoutgoing, 
                                    passwordoutgoing, noincoming, nooutgoing, protocoloutgoing ) 
                                    VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@hash,@p17,@p18,@p19,@p20,@p21,@p22, @protocolOutgoing)";

                // An empty password is stored as an empty string rather than being encrypted, so a
                // blank field leaves no ciphertext in the row; the ignored-folder field is stored
                // in the trashfolder column.
                List<IDbDataParameter> parameters = new List<IDbDataParameter>()
                {
                    Database.NewDBParameter("@p1", SMTPserver),
                    Database.NewDBParameter("@p2", IncomingServer),
                    Database.NewDBParameter("@p3", address),
                    Database.NewDBParameter("@p4", displayname),
                    Database.NewDBParameter("@p5", incomingSSL),
                    Database.NewDBParameter("@p6", incomingAuthentication),
                    Database.NewDBParameter("@p7", incomingUsername),
                    Database.NewDBParameter("@p8", incomingPassword == "" ? "" :  mc.Encrypt(incomingPassword)),
                    Database.NewDBParameter("@p9", SMTPport),
                    Database.NewDBParameter("@p10", port),
                    Database.NewDBParameter("@p11", isdefault),
                    Database.NewDBParameter("@p12", incomingProtocol),
                    Database.NewDBParameter("@p13", inboxfolders),
                    Database.NewDBParameter("@p14", archivefolder),
                    Database.NewDBParameter("@p15", ignoredfolder),
                    Database.NewDBParameter("@p16", Aliases),
                    Database.NewDBParameter("@hash", (object)CredentialEncryptionHash ?? DBNull.Value),
                    Database.NewDBParameter("@p17", outgoingSSL),
                    Database.NewDBParameter("@p18", outgoingAuthentication),
                    Database.NewDBParameter("@p19", outgoingUsername),
                    Database.NewDBParameter("@p20", outgoingPassword == "" ? "" : mc.Encrypt(outgoingPassword)),
                    Database.NewDBParameter("@p21", noincomingmail),
                    Database.NewDBParameter("@p22", nooutgoingmail),
                    Database.NewDBParameter("@protocolOutgoing", outgoingProtocol)
                };

                int accountId;
                // ExecuteInsert hands back the new accountid, which the default reset, the
                // returned row and the link attributes all use.
                Database.ExecuteInsert(insquery, out accountId, parameters.ToArray());

                if (isdefault == 1)
                {
                    // Clearing the flag on every other row leaves this account as the only
                    // default.
                    Database.ExecuteNonQuery("UPDATE htblemailaccounts SET [default] = 0 WHERE accountid <> @p1", Database.NewDBParameter("@p1", accountId));
                }

                // Audit entries in this class use 2 for additions, 1 for changes and 3 for
                // deletions.
                AuditLog.Log(2, "Added new 'E-mail account' with displayname '" + displayname + "'. (E-mail account)", displayname, User.Current());

                // HelpDeskMailConfig in tsysUpdate is stamped with the current time; the add,
                // delete, edit and rename handlers and TestEmailSettings all stamp it after
                // changing accounts.
                Database.ExecuteNonQuery("UPDATE tsysUpdate SET HelpDeskMailConfig = getDate()");

                // Row shape for the accounts table: id, display name, three spinner images for the
                // status columns, an online icon, an edit link and a translate link, with both
                // links carrying the new accountid.
                var returnRow = new string[] { 
                    accountId.ToString(),
                    displayname,
                    "<img alt=\"\" src=\"" + General.PathPrefix() + "img/spinnerSmall.gif\"/>", // Retrieval
                    "<img alt=\"\" src=\"" + General.PathPrefix() + "img/spinnerSmall.gif\"/>", // Outgoing
                    "<img alt=\"\" src=\"" + General.PathPrefix() + "img/spinnerSmall.gif\"/>", // Actual
                    "<img src=\"" + General.PathPrefix() + "images/online.png\" style=\"margin: 0 auto;\"/>",
                    "<a href=\"#\" class=\"editemailaccount\" rel=\"" + accountId + "\"><img alt=\"\" src=\"" + General.PathPrefix() + "images/edit.png\"/></a>",
                    "<a href=\"#\" class=\"alteritemlanguages\" data-type=\"emailaccount\" data-id=\"" + accountId + "\"><img alt=\"lang\" src=\"" + General.PathPrefix() + "images/translate.png\" /></a>"
                };


                // firstrun is set before hdsetup is reloaded, so the setup data put into
                // Application already contains this change.
                Database.ExecuteNonQuery("UPDATE htblsetup SET firstrun = 1");

                // hdsetup is the whole htblsetup row joined with allowkblinks from htblemailsetup
                // and is kept in Application; EditSetting reloads it with the same query.
                context.Application["hdsetup"] = Database.ExecuteDataset("SELECT htblsetup.*, htblemailsetup.allowkblinks FROM htblsetup, htblemailsetup");



                returnObject.AddedRows.Add(returnRow);
                // filtermailregex in Application is reset to null here, in the other account
                // handlers and when emailprefix changes.
                context.Application["filtermailregex"] = null;
            }
            catch (Exception ex)
            {
                // Only exceptions of other types go to the file log, while CustomException carries
                // a message meant for the user. The test compares exact types, so a subclass of
                // CustomException is logged as well.
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            // The JSON is written whether or not an error occurred; Error and Emsg mark a failure.
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Deletes one account by accountid and logs its display name. If that removed the default,
        /// the first remaining account is promoted, so a default exists while any account is left.
        /// </summary>
        private static void DeleteEmailAccount()
        {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();

            try
            {
                var accountId = int.Parse(context.Request["accountid"]);
                // The name has to be read before the DELETE, because afterwards the row is gone
                // and the audit entry would have no name.
                string username = (string)Database.ExecuteScalar("SELECT displayname FROM htblemailaccounts where accountid=@p1", Database.NewDBParameter("@p1", accountId));

                const string sql = "DELETE FROM htblemailaccounts WHERE accountid=@p1";
                Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", accountId));

                AuditLog.Log(3, "Deleted E-mail account with display name: '" + username + "'.(E-mail account)", username, User.Current());

                // TOP 1 without ORDER BY leaves the choice of the new default to the database.
                // Nothing is promoted when the last account was deleted.
                if (Database.ExecuteDataset("SELECT accountid FROM htblemailaccounts WHERE [default] = 1").Rows.Count == 0)
                {
                    DataTable dt = Database.ExecuteDataset("SELECT TOP 1 accountid FROM htblemailaccounts");
                    if (dt.Rows.Count > 0)
                    {
                        Database.ExecuteDataset("UPDATE htblemailaccounts SET [default] = 1 WHERE accountid = @p1", Database.NewDBParameter("@p1", dt.Rows[0][0]));
                    }
                }

                Database.ExecuteNonQuery("UPDATE tsysUpdate SET HelpDeskMailConfig = getDate()");

                // Cleared on success only, because an exception jumps past this line.
                context.Application["filtermailregex"] = null;
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Saves the edit form of an existing account. It follows AddEmailAccount, but builds the
        /// UPDATE from pieces so that a password field still showing "*****" leaves the stored
        /// password alone. It also sets lasttried to NULL, so TestEmailAccounts reports the account
        /// as not yet tried, and it removes the account's team links. The response row carries the
        /// display name and the pass flag.
        /// </summary>
        private static void EditEmailAccount()
        {
            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var returnObject = new JsReturnObject();

            try
            {
                // Same cipher and key hash as in AddEmailAccount: a newly typed password is
                // encrypted with the current key, and PasswordKeyHash is updated together with it.
                CredentialCipher mc = ((CredentialEncryption)context.Application["CredentialEncryption"]).GetCipher();
                int? CredentialEncryptionHash = (context.Application["CredentialEncryption"] as CredentialEncryption).credentialEncryptionHash;

                // The edit form uses address2, ssl3, ssl4, username4 and so on, matching address,
                // ssl, ssl2 and username2 on the add form; the accountid arrives as "id".
                int accountId = int.Parse(context.Request["id"]);
                string SMTPserver = context.Request["SMTPserver2"];
                string IncomingServer = context.Request["mailserver2"];

                string address = context.Request["address2"];
                string displayname = context.Request["displayname2"];

                int incomingSSL = int.Parse(context.Request["ssl3"]);
                int incomingAuthentication = (context.Request["authentication3"] ?? "") == "on" ? 1 : 0;
                string incomingUsername = context.Request["username3"] ?? "";
                string incomingPassword = context.Request["password3"] ?? "";
                // Unlike the add form, both ports go through int.Parse here, so an empty port
                // field throws and returns as an error instead of becoming 0.
                int SMTPport = int.Parse(context.Request["SMTPport2"]);
                int port = int.Parse(context.Request["serverport2"]);
                // The default checkbox on this form is named "defaulte".
                int isdefault = (context.Request["defaulte"] ?? "") == "on" ? 1 : 0;
                int incomingProtocol = int.Parse(context.Request["protocol3"]);
                int outgoingProtocol = int.Parse(context.Request["protocol4"]);
                string inboxfolders = context.Request["inboxfolders2"] ?? "";
                string archivefolder = context.Request["archivefolder2"] ?? "";
                string ignoredfolder = context.Request["ignoredfolder2"] ?? "";

                string Aliases = context.Request["aliases"] ?? "";
                Aliases = string.Join(";", Aliases.Split(new string[] { Environment.NewLine, ";" }, StringSplitOptions.RemoveEmptyEntries));

                // outgoing
                int outgoingSSL = int.Parse(context.Request["ssl4"]);
                int outgoingAuthentication = (context.Request["authentication4"] ?? "") == "on" ? 1 : 0;
                string outgoingUsername = context.Request["username4"] ?? "";
                string outgoingPassword = context.Request["password4"] ?? "";

                string pass = outgoingPassword == "*****" || incomingPassword == "*****" ? "0" : "1"; // Let it know the password was changed so they get a message to retype them if that is the case.

                int noincomingmail = (context.Request["noincomingmail"] ?? "") == "on" ? 1 : 0;
                int nooutgoingmail = (context.Request["nooutgoingmail"] ?? "") == "on" ? 1 : 0;

                // Same three validations as in AddEmailAccount, applied to the edit form's values.
                if (noincomingmail == 0)
                    if (IncomingServer == "" || incomingProtocol != 3 && port == 0 || inboxfolders == "" || archivefolder == "" || ignoredfolder == "")
                        throw new CustomException("Not all <u>incoming</u> mail fields are filled in.");

                if (nooutgoingmail == 0)
                    if (SMTPserver == "" || outgoingProtocol != 2 && SMTPport == 0)
                        throw new CustomException("Not all <u>outgoing</u> mail fields are filled in.");

                if ((IncomingServer == "" && SMTPserver == "") || (noincomingmail == 1 && nooutgoingmail == 1))
                    throw new CustomException("Incoming <u>or</u> outgoing E-mail settings need to be filled in.");

                // This check runs before the UPDATE and so sees the old flags: only when no
                // account at all was default is this one forced to default.
                if (Database.ExecuteDataset("SELECT accountid FROM htblemailaccounts WHERE [default] = 1").Rows.Count == 0)
                    isdefault = 1;

                // The query is joined from fixed and optional pieces by string.Concat. With both
                // passwords left as "*****" it reads "...usernameincoming=@p7, SMTPport=@p9, ...
                // usernameoutgoing=@p20 , noincoming=@p22 ...". With new passwords it also
                // contains "passwordincoming=@p8, PasswordKeyHash = @hash," and
                // ",passwordoutgoing=@p21". The commas sit inside the optional pieces, so changing
                // a piece means keeping the commas balanced. PasswordKeyHash is updated only
                // together with the incoming password.
                string[] updquery = {
                    @"UPDATE htblemailaccounts SET lasttried = NULL, SMTPserver=@p1, incomingmailserver=@p2, address=@p3, displayname=@p4, sslincoming=@p5, authenticationincoming=@p6, 
                                    usernameincoming=@p7, ",
                                    incomingPassword == "*****" ? "" : "passwordincoming=@p8, PasswordKeyHash = @hash,",
                                    @"SMTPport=@p9, serverport=@p10, [default]=@p12, 
                                    protocol=@p13, inboxfolders=@p14, archivefolder=@p15, lastchanged = getdate(), trashfolder=@p16, aliases=@p17, ssloutgoing=@p18, authenticationoutgoing=@p19, 
                                    usernameoutgoing=@p20 ",
                                    outgoingPassword == "*****" ? "" : ",passwordoutgoing=@p21",
                                    @", noincoming=@p22, nooutgoing=@p23, protocoloutgoing=@protocolOutgoing WHERE accountid=@p11",
                };
                // Every parameter is supplied, including @p8, @p21 and @hash when their pieces are
                // left out of the SQL. @p11 is the accountid used only in the WHERE clause.
                List<IDbDataParameter> parameters = new List<IDbDataParameter>()
                {
                    Database.NewDBParameter("@p1", SMTPserver),
                    Database.NewDBParameter("@p2", IncomingServer),
                    Database.NewDBParameter("@p3", address),
                    Database.NewDBParameter("@p4", displayname),
                    Database.NewDBParameter("@p5", incomingSSL),
                    Database.NewDBParameter("@p6", incomingAuthentication),
                    Database.NewDBParameter("@p7", incomingUsername),
                    Database.NewDBParameter("@p8", incomingPassword == "" ? "" : mc.Encrypt(incomingPassword)),
                    Database.NewDBParameter("@p9", SMTPport),
                    Database.NewDBParameter("@p10", port),
                    Database.NewDBParameter("@p11", accountId),
                    Database.NewDBParameter("@p12", isdefault),
                    Database.NewDBParameter("@p13", incomingProtocol),
                    Database.NewDBParameter("@p14", inboxfolders),
                    Database.NewDBParameter("@p15", archivefolder),
                    Database.NewDBParameter("@p16", ignoredfolder),
                    Database.NewDBParameter("@p17", Aliases),
                    Database.NewDBParameter("@hash", (object)CredentialEncryptionHash ?? DBNull.Value),
                    Database.NewDBParameter("@p18", outgoingSSL),
                    Database.NewDBParameter("@p19", outgoingAuthentication),
                    Database.NewDBParameter("@p20", outgoingUsername),
                    Database.NewDBParameter("@p21", outgoingPassword == "" ? "" : mc.Encrypt(outgoingPassword)),
                    Database.NewDBParameter("@p22", noincomingmail),
                    Database.NewDBParameter("@p23", nooutgoingmail),
                    Database.NewDBParameter("@protocolOutgoing", outgoingProtocol)
                };
                // string.Concat adds no separators; the spaces and commas inside the pieces alone
                // form valid SQL.
                Database.ExecuteNonQuery(string.Concat(updquery), parameters.ToArray());

                if (isdefault == 1)
                {
                    // As in AddEmailAccount, marking this account default clears the flag on all
                    // other rows.
                    Database.ExecuteNonQuery("UPDATE htblemailaccounts SET [default] = 0 WHERE accountid <> @p1", Database.NewDBParameter("@p1", accountId));
                }

                // Every saved edit deletes the account's rows in htblemailaccountsteams, and this
                // handler inserts none.
                Database.ExecuteNonQuery("DELETE FROM htblemailaccountsteams WHERE accountid=@p1", Database.NewDBParameter("@p1", accountId));

                Database.ExecuteNonQuery("UPDATE tsysUpdate SET HelpDeskMailConfig = getDate()");

                var returnRow = new[] { displayname, pass };
                returnObject.AddedRows.Add(returnRow);

                // The audit text reads displayname2 from the request again; it is the same value
                // as displayname.
                AuditLog.Log(1, "Altered an 'E-mail accounts' table row: '" + context.Request["displayname2"] + "'. (E-mail account)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());

            // This reset comes after the response is written and runs whether or not the edit
            // succeeded.
            context.Application["filtermailregex"] = null;
        }

        /// <summary>
        /// Inline rename of an account from the accounts table: only displayname changes. On
        /// failure originalvalue is returned as the row, so the client gets the old name back
        /// together with the error.
        /// </summary>
        private static void EditEmailAccounts()
        {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();

            try
            {
                var accountId = int.Parse(context.Request["accountid"]);
                string value = context.Request["value"];

                const string sql = "UPDATE htblemailaccounts SET displayname=@p1 WHERE accountid=@p2";
                // Only the display name is updated; the server, credential and flag columns are
                // untouched, yet the configuration change time is still stamped below.
                Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", value), Database.NewDBParameter("@p2", accountId));

                Database.ExecuteNonQuery("UPDATE tsysUpdate SET HelpDeskMailConfig = getDate()");

                returnObject.AddedRows.Add(new[] { context.Request["value"] });
                AuditLog.Log(1, "Altered 'e-mail accounts' table row: '" + context.Request["originalvalue"] + "'. (E-mail account)", context.Request["originalvalue"], value, User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message; 
                returnObject.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Saves one global mail setting named by "field". The signature ("footer") is HTML: its
        /// inline Base64 images are extracted, links to stored images become cid references, global
        /// image rows that are no longer used are deleted, and the new images are saved as files
        /// and rows. Other fields arrive as a small JSON object. For type 1 fields the old value is
        /// read for the audit entry; type 2 fields are checkboxes. The value is then written to
        /// htblsetup, tsysASServers or htblemailsetup, and hdsetup is reloaded.
        /// </summary>
        private static void EditSetting()
        {
            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var returnObject = new JsReturnObject();

            try
            {
                // The field name is concatenated into SQL as a column name further down, so only
                // word characters are accepted; anything else stops with "Invalid setting." before
                // any query runs.
                if (!Regex.IsMatch(context.Request["field"] ?? "", @"^\w+$"))
                    throw new CustomException("Invalid setting.");

                // value starts as the raw request string and ends up as a string, bool or int
                // before it is passed as @p1.
                object value = context.Request["value"];

                // For the radio fields prevBouncePost receives the old label and prevReplyAddrName
                // the new one; prevValue holds the old raw value for the timeout and emailprefix
                // entries.
                string prevBouncePost = "";
                string prevReplyAddrName = "";
                bool prevCanAddClient = false;
                bool bCanAddClient = false;
                int prevRegAllAddr = 0;
                object prevValue = null;

                if (context.Request["field"] == "footer")
                {
                    // The signature arrives URL-encoded: "%3Cp%3E" decodes to "<p>" and '+' to a
                    // space.
                    value = HttpUtility.UrlDecode(value.ToString());
                    // The first row returned is the decoded HTML with bare URLs linked, built
                    // before any image rewriting, so it still has the editor's original image
                    // sources. The pattern wraps http, https, ftp, news and file URLs in <a href>,
                    // skips URLs directly after =" (already an attribute value) and does not end a
                    // match on trailing punctuation.
                    returnObject.AddedRows.Add(new[]
                    {
                        Regex.Replace(value.ToString(),
                                      @"(?<!\w?="")(((http|https|ftp|news|file)+://)[_.a-z0-9-]+\.[a-z0-9\/_:@=.+?,##%&\u200C\u200Bamp;~-]*[^.|\'|\# |!|\(|?|,| |>|<|;|\)])",
                                      "<a href=\"$&\">$&</a>", RegexOptions.IgnoreCase)
                    });

                    string html = value.ToString();
                    // The attachments folder is the site root plus /helpdesk/files/ with doubled
                    // slashes collapsed. It is created on first use, and a failure becomes a
                    // CustomException, so it is reported to the user and not written to the file
                    // log.
                    string attachFolderPath = (context.Server.MapPath("~") + "/helpdesk/files/").Replace("//", "/");
                    if (!Directory.Exists(attachFolderPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(attachFolderPath);
                        }
                        catch (Exception e)
                        {
                            throw new CustomException("Error creating attachments directory. <br/>" + e.Message);
                        }
                    }

                    // Replace embedded Base64 images with images from attachment
                    int m, n;
                    string txthtml = html;
                    string resulthtml = "";
                    n = 0;
                    // Keys are "cid:<filename>@<id>" and values are the decoded image bytes; the
                    // same key is written into the HTML and later replaced by the stored content
                    // id.
                    var md5Attachs = new Dictionary<string, byte[]>();
                    // Each loop finds the next src="data:image/ after position n. For
                    // src="data:image/png;base64,iVBOR..." found at m, the 16-character marker
                    // ends at m+16, so imgout is "png". The Base64 data starts 8 characters after
                    // the ';' (";base64," is 8 long), and bin64 is the closing quote. The src is
                    // replaced by the cid key, the decoded bytes are kept under that key, and n
                    // moves past the closing quote.
                    while ((m = txthtml.Substring(n, txthtml.Length - n).IndexOf("src=\"data:image/")) > -1)
                    {
                        m += n;
                        var imgout = txthtml.Substring(m + 16, txthtml.Substring(m + 16).IndexOf(';'));
                        var bin64 = txthtml.Substring(m + 15).IndexOf('"') + m + 15;
                        var imageendstringpos = txthtml.Substring(m + 15).IndexOf(">") + m + 15;
                        // The file name comes from the last alt=" before the tag's closing '>',
                        // normally the alt of this same img tag. Without one, a GUID plus the
                        // image subtype is used, with "jpeg" shortened to "jpg".
                        var altpos = txthtml.Substring(0, imageendstringpos).LastIndexOf("alt=\"");
                        var filename = altpos == -1
                                           ? ""
                                           : txthtml.Substring(altpos + 5,
                                                               txthtml.Substring(altpos + 5).IndexOf('"'));
                        if (filename == "")
                            filename = Guid.NewGuid() + "." + (imgout == "jpeg" ? "jpg" : imgout);
                        // The id part is two 8-hex-digit slices of fresh GUIDs, such as
                        // "1a2b3c4d.5e6f7a8b", so two images with the same file name still get
                        // different keys.
                        string currfooterrendercontentid =
                            Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8) + "." +
                            Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8);

                        // Spaces are stripped, so "my logo.png" becomes "mylogo.png" both in the
                        // key and in the filename column stored later, which is cut back out of
                        // the key.
                        filename = filename.Replace(" ",
                                                    "");

                        // Invalid Base64, or a key already in the dictionary, is swallowed. The
                        // src is still rewritten to the cid key, but without stored bytes that key
                        // never gets a content id later.
                        try
                        {
                            md5Attachs.Add("cid:" + filename + "@" + currfooterrendercontentid,
                                           Convert.FromBase64String(
                                               txthtml.Substring(
                                                   txthtml.Substring(m).IndexOf(';') + m + 8,
                                                   bin64 - (txthtml.Substring(m).IndexOf(';') + m + 8))));
                        }
                        catch { }
                       
                        // Copies everything from n up to and including src=" (m+5), then the cid
                        // key and a closing quote.
                        resulthtml = resulthtml + txthtml.Substring(n, m + 5 - n) + "cid:" +
                                     filename + "@" + currfooterrendercontentid + '"';

                        n = bin64 + 1;
                    }
                    // The text after the last match is appended unchanged.
                    resulthtml += txthtml.Substring(n, txthtml.Length - n);
                    html = resulthtml;


                    // Starts the cleanup query. Each stored image still referenced below adds "AND
                    // contentid <> @keepN", so only global rows (userid NULL) that the new
                    // signature no longer uses are deleted. With two images kept it reads "...
                    // userid IS NULL AND contentid <> @keep0 AND contentid <> @keep1".
                    string existingImages = "DELETE FROM htblfooterattachements WHERE userid IS NULL";
                    // The parameters of the keep list are numbered in the order found, across all
                    // four link passes.
                    var keptContentIds = new List<IDbDataParameter>();
                    // replace img tags
                    string txthtml2 = html;
                    string resulthtml2 = "";
                    int n2 = 0;
                    int m2;

                    // Rewrites links to already stored signature images into cid references. This
                    // pass handles the relative URL with an HTML-escaped "&amp;". The following
                    // passes cover the unescaped '&' and the prefixed and absolute forms, so every
                    // form the editor may produce is caught.
                    while ((m2 = txthtml2.Substring(n2, txthtml2.Length - n2).IndexOf("src=\"../../helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid=")) > -1)
                    {
                        // tmp keeps the absolute start of src=" so that copying can stop right
                        // after it. Adding the URL length, n2 and 5 (the length of src=") moves m2
                        // to the first character of the uid; the uid ends at the first '"' found
                        // from 15 characters further on.
                        int tmp = m2 + n2;
                        // get file hash
                        m2 += ("../../helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid=").Length + n2 + 5;
                        // end of file hash
                        var endoffilehash2 = txthtml2.Substring(m2 + 15).IndexOf('"') + m2 + 15;
                        // The uid from the link is looked up in htblfiles and joined to the
                        // signature's attachment row to get its contentid. When no row is found,
                        // the src becomes an empty "cid:" and nothing is added to the keep list.
                        var getcontentuid =
                            Database.ExecuteDataset("SELECT htblfooterattachements.contentid FROM htblfooterattachements INNER JOIN htblfiles ON htblfooterattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1",
                                              Database.NewDBParameter("@p1", txthtml2.Substring(m2, endoffilehash2 - m2)));
                        if (getcontentuid.Rows.Count > 0)
                        {
                            // The count is read before Add, so the SQL name and the parameter name
                            // match: the first kept id is @keep0.
                            existingImages = existingImages + " AND contentid <> @keep" + keptContentIds.Count;
                            keptContentIds.Add(Database.NewDBParameter("@keep" + keptContentIds.Count, getcontentuid.Rows[0]["contentid"]));
                        }
                        resulthtml2 += txthtml2.Substring(n2,
                                                        tmp + 5 - n2) + "cid:" +
                                     (getcontentuid.Rows.Count > 0 ? getcontentuid.Rows[0]["contentid"] : "") + '"';
                        // Copying resumes after the closing quote of the old src.
                        n2 = endoffilehash2 + 1;
                    }
                    resulthtml2 += txthtml2.Substring(n2, txthtml2.Length - n2);
                    html = resulthtml2;


                    // Same rewrite for the relative URL with a plain '&'. It reads html, the
                    // output of the &amp; pass, so links already turned into cid references are
                    // not seen again.
                    string txthtml3 = "";
                    int n3 = 0;
                    int m3;
                    while ((m3 = html.Substring(n3, html.Length - n3).IndexOf("src=\"../../helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=")) > -1)
                    {
                        int tmp = m3 + n3;
                        // get file hash
                        m3 += ("../../helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=").Length + n3 + 5;
                        // end of file hash
                        var endoffilehash3 = html.Substring(m3 + 15).IndexOf('"') + m3 + 15;
                        var getcontentuid =
                            Database.ExecuteDataset("SELECT htblfooterattachements.contentid FROM htblfooterattachements INNER JOIN htblfiles ON htblfooterattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1",
                                              Database.NewDBParameter("@p1", html.Substring(m3, endoffilehash3 - m3)));
                        if (getcontentuid.Rows.Count > 0)
                        {
                            existingImages = existingImages + " AND contentid <> @keep" + keptContentIds.Count;
                            keptContentIds.Add(Database.NewDBParameter("@keep" + keptContentIds.Count, getcontentuid.Rows[0]["contentid"]));
                        }
        
                        txthtml3 += html.Substring(n3, tmp + 5 - n3) + "cid:" +
                                    (getcontentuid.Rows.Count > 0 ? getcontentuid.Rows[0]["contentid"] : "") + '"';
                        n3 = endoffilehash3 + 1;
                    }
                    txthtml3 += html.Substring(n3, html.Length - n3);

                    string txthtml5 = "";
                    int n5 = 0;
                    int m5;
                    // This pass matches the URL prefixed by General.PathPrefix(), escaped with
                    // "&amp;".
                    while ((m5 = txthtml3.Substring(n5, txthtml3.Length - n5).IndexOf("src=\"" + General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid=")) > -1)
                    {
                        // Same offset arithmetic, with the PathPrefix form of the URL. Unlike the
                        // relative passes, the query also returns fileid, mediatype, filename and
                        // userid, which the copy below needs.
                        int tmp = m5 + n5;
                        // get file hash
                        m5 += (General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid=").Length + n5 + 5;
                        // end of file hash
                        var endoffilehash5 = txthtml3.Substring(m5 + 15).IndexOf('"') + m5 + 15;
                        var getcontentuid =
                            Database.ExecuteDataset("SELECT htblfooterattachements.contentid, htblfooterattachements.fileid, htblfooterattachements.contentid, htblfooterattachements.mediatype, htblfooterattachements.filename, htblfooterattachements.userid FROM htblfooterattachements INNER JOIN htblfiles ON htblfooterattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1",
                                              Database.NewDBParameter("@p1", txthtml3.Substring(m5, endoffilehash5 - m5)));

                        if (getcontentuid.Rows.Count > 0)
                        {
                            existingImages = existingImages + " AND contentid <> @keep" + keptContentIds.Count;
                            keptContentIds.Add(Database.NewDBParameter("@keep" + keptContentIds.Count, getcontentuid.Rows[0]["contentid"]));
                        }
                        txthtml5 += txthtml3.Substring(n5,
                                                       tmp + 5 - n5) + "cid:" +
                                    (getcontentuid.Rows.Count > 0 ? getcontentuid.Rows[0]["contentid"] : "") + '"';
                        // A stored image that belongs to a user (userid set) gets a global copy:
                        // the same fileid, contentid, mediatype and filename with userid NULL. Its
                        // contentid is already on the keep list, so the cleanup DELETE leaves that
                        // copy in place.
                        if (getcontentuid.Rows.Count > 0 && getcontentuid.Rows[0]["userid"].ToString() != "")
                            Database.ExecuteDataset("INSERT INTO htblfooterattachements(userid,fileid,contentid,mediatype,filename) VALUES(@userid,@fileid,@contentid,@mediatype,@filename)",
                                Database.NewDBParameter("@userid", DBNull.Value), Database.NewDBParameter("@fileid", getcontentuid.Rows[0]["fileid"]), Database.NewDBParameter("@contentid", getcontentuid.Rows[0]["contentid"]),
                                Database.NewDBParameter("@mediatype", getcontentuid.Rows[0]["mediatype"]),Database.NewDBParameter("@filename", getcontentuid.Rows[0]["filename"]));
                        n5 = endoffilehash5 + 1;
                    }
                    txthtml5 += txthtml3.Substring(n5, txthtml3.Length - n5);


                    string txthtml6 = "";
                    int n6 = 0;
                    int m6;
                    // Prefixed URL with a plain '&', reading the output of the &amp; pass.
                    while ((m6 = txthtml5.Substring(n6, txthtml5.Length - n6).IndexOf("src=\"" + General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=")) > -1)
                    {
                        int tmp = m6 + n6;
                        // get file hash
                        m6 += (General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=").Length + n6 + 5;
                        // end of file hash
                        var endoffilehash6 = txthtml5.Substring(m6 + 15).IndexOf('"') + m6 + 15;
                        var getcontentuid =
                            Database.ExecuteDataset("SELECT htblfooterattachements.contentid, htblfooterattachements.fileid, htblfooterattachements.contentid, htblfooterattachements.mediatype, htblfooterattachements.filename, htblfooterattachements.userid FROM htblfooterattachements INNER JOIN htblfiles ON htblfooterattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1",
                                              Database.NewDBParameter("@p1", txthtml5.Substring(m6, endoffilehash6 - m6)));
                        if (getcontentuid.Rows.Count > 0)
                        {
                            existingImages = existingImages + " AND contentid <> @keep" + keptContentIds.Count;
                            keptContentIds.Add(Database.NewDBParameter("@keep" + keptContentIds.Count, getcontentuid.Rows[0]["contentid"]));
                        }
                        txthtml6 += txthtml5.Substring(n6,
                                                       tmp + 5 - n6) + "cid:" +
                                    (getcontentuid.Rows.Count > 0 ? getcontentuid.Rows[0]["contentid"] : "") + '"';
                        if (getcontentuid.Rows.Count > 0 && getcontentuid.Rows[0]["userid"].ToString() != "")
                            Database.ExecuteDataset("INSERT INTO htblfooterattachements(userid,fileid,contentid,mediatype,filename) VALUES(@userid,@fileid,@contentid,@mediatype,@filename)",
                                Database.NewDBParameter("@userid", DBNull.Value), Database.NewDBParameter("@fileid", getcontentuid.Rows[0]["fileid"]), Database.NewDBParameter("@contentid", getcontentuid.Rows[0]["contentid"]),
                                Database.NewDBParameter("@mediatype", getcontentuid.Rows[0]["mediatype"]), Database.NewDBParameter("@filename", getcontentuid.Rows[0]["filename"]));
                        n6 = endoffilehash6 + 1;
                    }
                    txthtml6 += txthtml5.Substring(n6, txthtml5.Length - n6);


                    string txthtml7 = "";
                    int n7 = 0;
                    int m7;
                    // This pass matches the absolute URL including scheme and host of the current
                    // request, with "&amp;".
                    while ((m7 = txthtml6.Substring(n7, txthtml6.Length - n7).IndexOf("src=\"" + context.Request.Url.GetLeftPart(UriPartial.Authority) + General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid=")) > -1)
                    {
                        int tmp = m7 + n7;
                        // get file hash
                        m7 += (context.Request.Url.GetLeftPart(UriPartial.Authority) + General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid=").Length + n7 + 5;
                        // end of file hash
                        var endoffilehash7 = txthtml6.Substring(m7 + 15).IndexOf('"') + m7 + 15;
                        var getcontentuid =
                            Database.ExecuteDataset("SELECT htblfooterattachements.contentid, htblfooterattachements.fileid, htblfooterattachements.contentid, htblfooterattachements.mediatype, htblfooterattachements.filename, htblfooterattachements.userid FROM htblfooterattachements INNER JOIN htblfiles ON htblfooterattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1",
                                              Database.NewDBParameter("@p1", txthtml6.Substring(m7, endoffilehash7 - m7)));
                        if (getcontentuid.Rows.Count > 0)
                        {
                            existingImages = existingImages + " AND contentid <> @keep" + keptContentIds.Count;
                            keptContentIds.Add(Database.NewDBParameter("@keep" + keptContentIds.Count, getcontentuid.Rows[0]["contentid"]));
                        }
                        txthtml7 += txthtml6.Substring(n7,
                                                       tmp + 5 - n7) + "cid:" +
                                    (getcontentuid.Rows.Count > 0 ? getcontentuid.Rows[0]["contentid"] : "") + '"';
                        if (getcontentuid.Rows.Count > 0 && getcontentuid.Rows[0]["userid"].ToString() != "")
                            Database.ExecuteDataset("INSERT INTO htblfooterattachements(userid,fileid,contentid,mediatype,filename) VALUES(@userid,@fileid,@contentid,@mediatype,@filename)",
                                Database.NewDBParameter("@userid", DBNull.Value), Database.NewDBParameter("@fileid", getcontentuid.Rows[0]["fileid"]), Database.NewDBParameter("@contentid", getcontentuid.Rows[0]["contentid"]),
                                Database.NewDBParameter("@mediatype", getcontentuid.Rows[0]["mediatype"]), Database.NewDBParameter("@filename", getcontentuid.Rows[0]["filename"]));
                        n7 = endoffilehash7 + 1;
                    }
                    txthtml7 += txthtml6.Substring(n7, txthtml6.Length - n7);


                    string txthtml8 = "";
                    int n8 = 0;
                    int m8;
                    // Absolute URL with a plain '&', the last of the four link forms.
                    while ((m8 = txthtml7.Substring(n8, txthtml7.Length - n8).IndexOf("src=\"" + context.Request.Url.GetLeftPart(UriPartial.Authority) + General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=")) > -1)
                    {
                        int tmp = m8 + n8;
                        // get file hash
                        m8 += (context.Request.Url.GetLeftPart(UriPartial.Authority) + General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=").Length + n8 + 5;
                        // end of file hash
                        var endoffilehash8 = txthtml7.Substring(m8 + 15).IndexOf('"') + m8 + 15;
                        var getcontentuid =
                            Database.ExecuteDataset("SELECT htblfooterattachements.contentid, htblfooterattachements.fileid, htblfooterattachements.contentid, htblfooterattachements.mediatype, htblfooterattachements.filename, htblfooterattachements.userid FROM htblfooterattachements INNER JOIN htblfiles ON htblfooterattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1",
                                              Database.NewDBParameter("@p1", txthtml7.Substring(m8, endoffilehash8 - m8)));
                        if (getcontentuid.Rows.Count > 0)
                        {
                            existingImages = existingImages + " AND contentid <> @keep" + keptContentIds.Count;
                            keptContentIds.Add(Database.NewDBParameter("@keep" + keptContentIds.Count, getcontentuid.Rows[0]["contentid"]));
                        }
                        txthtml8 += txthtml7.Substring(n8,
                                                       tmp + 5 - n8) + "cid:" +
                                    (getcontentuid.Rows.Count > 0 ? getcontentuid.Rows[0]["contentid"] : "") + '"';

                        if (getcontentuid.Rows.Count > 0 && getcontentuid.Rows[0]["userid"].ToString() != "")
                            Database.ExecuteDataset("INSERT INTO htblfooterattachements(userid,fileid,contentid,mediatype,filename) VALUES(@userid,@fileid,@contentid,@mediatype,@filename)",
                                Database.NewDBParameter("@userid", DBNull.Value), Database.NewDBParameter("@fileid", getcontentuid.Rows[0]["fileid"]), Database.NewDBParameter("@contentid", getcontentuid.Rows[0]["contentid"]),
                                Database.NewDBParameter("@mediatype", getcontentuid.Rows[0]["mediatype"]), Database.NewDBParameter("@filename", getcontentuid.Rows[0]["filename"]));
                        n8 = endoffilehash8 + 1;
                    }
                    txthtml8 += txthtml7.Substring(n8, txthtml7.Length - n8);
                    // html now holds the signature with every recognised image link turned into a
                    // cid reference.
                    html = txthtml8;

                    // The DELETE runs after all link passes and before the new Base64 images are
                    // inserted, so rows added below are never matched by it. Moving it after the
                    // insert loop would delete the images just saved.
                    Database.ExecuteNonQuery(existingImages, keptContentIds.ToArray());

                    // Write images to attachment folder, and insert into attachment table.
                    var md5ContentIDRef = new Dictionary<string, string>();
                    if (md5Attachs.Count > 0)
                    {
                        foreach (var attach in md5Attachs)
                        {
                            // For each extracted image the bytes are loaded as an image, hashed
                            // with SHA1 into lowercase hex and matched against htblfiles.bithash
                            // so that an existing file can be reused. Bytes that are not a picture
                            // make Image.FromStream throw outside any inner catch, so the request
                            // ends with an error message.
                            using (var crypt = new SHA1CryptoServiceProvider())
                            using (MemoryStream ms = new MemoryStream(attach.Value))
                            {
                                System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
                                // Image.FromStream has read the stream, so the position goes back
                                // to 0 for ComputeHash to hash the whole image.
                                ms.Position = 0;
                                StringBuilder md5sum = new StringBuilder();
                                foreach (byte b in crypt.ComputeHash(ms))
                                {
                                    // Two lowercase hex digits per byte give a 40-character string
                                    // for a SHA1 hash; htblfiles.bithash is compared against this
                                    // string.
                                    md5sum.Append(b.ToString("x2").ToLower());
                                }
                                string md5 = md5sum.ToString();

                                // Signatures and templates share htblfiles, so the same picture
                                // stored earlier for either one is found here.
                                var dtChk = Database.ExecuteDataset("SELECT fileid, uid from htblfiles WHERE bithash=@bithash", Database.NewDBParameter("@bithash", md5));

                                string fileuid = Guid.NewGuid().ToString();
                                string newFilePath = attachFolderPath;
                                bool fileNotExist = true;
                                // A known hash reuses that file's uid. The file is written again
                                // only when it is missing on disk, and then its uploaded time is
                                // refreshed. A new hash keeps the fresh GUID as uid and file name.
                                if (dtChk.Rows.Count > 0)
                                {
                                    fileuid = dtChk.Rows[0]["uid"].ToString();
                                    if (File.Exists(newFilePath + fileuid))
                                        fileNotExist = false;

                                }
                                string cidInnerfileliststring = attach.Key.Substring(4, attach.Key.LastIndexOf("@") - 4);

                                if (fileNotExist)
                                {
                                    // Saved through System.Drawing without a format argument,
                                    // under the uid and with no extension.
                                    img.Save(newFilePath + fileuid);

                                    if (dtChk.Rows.Count > 0)
                                    {
                                        Database.ExecuteNonQuery("UPDATE htblfiles SET uploaded = getdate() WHERE fileid = @p1", Database.NewDBParameter("@p1",dtChk.Rows[0]["fileid"]));
                                    }
                                }

                                int iCurrFileId;
                                // Only a new hash gets an htblfiles row; ExecuteInsert returns its
                                // fileid, while a known hash reuses the fileid read above.
                                if (dtChk.Rows.Count == 0)
                                {
                                    Database.ExecuteInsert("INSERT INTO htblfiles(uid, bithash, uploaded) VALUES(@uid, @bithash, getdate())", out iCurrFileId,
                                        Database.NewDBParameter("@uid", fileuid), Database.NewDBParameter("@bithash", md5));
                                }
                                else
                                {
                                    iCurrFileId = int.Parse(dtChk.Rows[0]["fileid"].ToString());
                                }


                                try
                                {
                                    Database.ExecuteDataset("INSERT INTO htblfooterattachements(userid,fileid,contentid,mediatype,filename) VALUES(@userid,@fileid,@contentid,@mediatype,@filename)",
                                        Database.NewDBParameter("@userid", DBNull.Value), Database.NewDBParameter("@fileid", iCurrFileId),
                                        Database.NewDBParameter("@contentid", iCurrFileId + "." + iCurrFileId + attach.Key.Substring(4 + cidInnerfileliststring.Length)),
                                        Database.NewDBParameter("@mediatype", General.GetImageContentType(img)),Database.NewDBParameter("@filename", ((cidInnerfileliststring.Length>256)?cidInnerfileliststring.Substring(0,256): cidInnerfileliststring)) );

                                    // Added only after the insert succeeded. An insert failure is
                                    // swallowed and leaves the temporary key in the HTML.
                                    md5ContentIDRef.Add(attach.Key, "cid:" + iCurrFileId + "." + iCurrFileId + attach.Key.Substring(4 + cidInnerfileliststring.Length));
                                }
                                catch { }


                            }
                        }
                    }
                    // Swaps every temporary cid key in the HTML for its stored content id.
                    foreach (var item in md5ContentIDRef)
                    {
                        html = html.ToString().Replace(item.Key, item.Value);
                    }


                    // Bare URLs are linked again on the rewritten HTML, and the result goes
                    // through Vereyon's SanitizeHtml before it becomes the saved value.
                    value = Vereyon.Web.HtmlSanitizer.SanitizeHtml(Regex.Replace(html,
                                  @"(?<!\w?="")(((http|https|ftp|news|file)+://)[_.a-z0-9-]+\.[a-z0-9\/_:@=.+?,##%&\u200C\u200Bamp;~-]*[^.|\'|\# |!|\(|?|,| |>|<|;|\)])",
                                  "<a href=\"$&\">$&</a>", RegexOptions.IgnoreCase), new string[0]);
                }
                else
                {
                    // value is a JSON object keyed by field name, for example {"timeout":"30"};
                    // only the entry for the requested field is used, and a missing key throws.
                    var deserializer = new JavaScriptSerializer();

                    // deserialize the value (json/checkbox)
                    var incomingValues = deserializer.Deserialize<Dictionary<string, string>>(context.Request["value"]);

                    // place the value in a real variable
                    value = incomingValues[context.Request["field"]];

                    // Type 2 is a checkbox: "on" becomes true and anything else false. For type 2
                    // the old cannotaddclient flag is read here whichever field is being saved.
                    if (context.Request["type"] == "2")
                    {
                        value = (value.ToString() == "on");
                        prevCanAddClient = (bool)Database.ExecuteScalar("Select cannotaddclient from htblemailsetup");
                        bCanAddClient = (bool)value;
                    }
                    int incomingValue;
                    // A numeric string turns value into an int, so "30" is saved as 30. For a
                    // checkbox the raw "on" does not parse and value stays a bool. incomingValue
                    // is 0 when parsing fails.
                    if (int.TryParse(incomingValues[context.Request["field"]], out incomingValue)) value = incomingValue;

                    // The raw JSON string is echoed back as the single cell.
                    returnObject.AddedRows.Add(new[] { context.Request["value"] });

                    // For type 1 fields other than servername, the old value is read before the
                    // update. The three radio fields map old and new numbers to labels, so a
                    // footertype change from 1 to 3 is logged as "Global signature only" to
                    // "Personal signature for personal tickets only".
                    if (context.Request["type"] == "1" && context.Request["field"] != "servername")
                    {
                        prevValue = Database.ExecuteScalar("Select " + context.Request["field"] + " from htblemailsetup");

                        switch (context.Request["field"])
                        {
                            case "rejectunknownid":
                                prevRegAllAddr = Convert.ToInt32(Database.ExecuteScalar("Select " + context.Request["field"] + " from htblemailsetup"));
                                prevBouncePost = LogMessage_IncomingMail_rejectunknownid(prevRegAllAddr);
                                prevReplyAddrName = LogMessage_IncomingMail_rejectunknownid(incomingValue);
                                break;

                            case "addnewclient":
                                prevRegAllAddr = Convert.ToInt32(Database.ExecuteScalar("Select " + context.Request["field"] + " from htblemailsetup"));
                                prevBouncePost = LogMessage_IncomingMail_addnewclient(prevRegAllAddr);
                                prevReplyAddrName = LogMessage_IncomingMail_addnewclient(incomingValue);
                                break;

                            case "footertype":
                                prevRegAllAddr = Convert.ToInt32(Database.ExecuteScalar("Select " + context.Request["field"] + " from htblemailsetup"));
                                prevBouncePost = LogMessage_OutgoingMail_footertype(prevRegAllAddr);
                                prevReplyAddrName = LogMessage_OutgoingMail_footertype(incomingValue);
                                break;
                        }
                    }

                }

                // personalfooter is false only when footertype is 1, which
                // LogMessage_OutgoingMail_footertype labels "Global signature only"; any other
                // value turns it on.
                if (context.Request["field"] == "footertype")
                {
                    context.Application["personalfooter"] = value.ToString() != "1" ? true : false;
                }

                // Spaces around commas are removed: "a.com , b.com" becomes "a.com ,b.com" and
                // then "a.com,b.com".
                if (context.Request["field"] == "accepteddomains")
                    value = value.ToString().Replace(", ", ",").Replace(" ,", ",");

                // There are three destinations: emailtickets is a column of htblsetup, servername
                // picks the mail server row in tsysASServers, and every other field is a column of
                // htblemailsetup.
                if (context.Request["field"] == "emailtickets")
                {
                    Database.ExecuteNonQuery("UPDATE htblsetup SET " + context.Request["field"] + "=@p1", Database.NewDBParameter("@p1", value));
                }
                else if (context.Request["field"] == "servername")
                {
                    Database.ExecuteNonQuery("UPDATE tsysASServers SET mailserver = 0");
                    // All flags are cleared first, so exactly one server is marked when the name
                    // matches and none when it does not.
                    Database.ExecuteNonQuery("UPDATE tsysASServers SET mailserver = 1 WHERE Servername = @p1", Database.NewDBParameter("@p1", value));
                }
                else {
                    // No WHERE clause: htblemailsetup is read and written as a single-row table
                    // here, as in the unfiltered SELECTs above.
                    Database.ExecuteNonQuery("UPDATE htblemailsetup SET " + context.Request["field"] + "=@p1", Database.NewDBParameter("@p1", value));

                    // Audit entries exist only for the listed fields. Other type 1 fields, and
                    // type 2 fields other than cannotaddclient, are saved without one.
                    if (context.Request["type"] == "1")
                    {
                        switch (context.Request["field"])
                        {
                            case "rejectunknownid":
                                AuditLog.Log(1, "Altered 'When the ID in the subject is not recognized' radiobutton. (Incoming mail)", prevBouncePost, prevReplyAddrName, User.Current(), "radiobutton");
                                break;
                            case "addnewclient":
                                AuditLog.Log(1, "Altered 'Allow user when E-mail address not found' radiobutton. (Incoming mail)", prevBouncePost, prevReplyAddrName, User.Current(), "radiobutton");
                                break;
                            case "footertype":
                                AuditLog.Log(1, "Altered 'Signature to show' radiobutton. (Outgoing mail)", prevBouncePost, prevReplyAddrName, User.Current(), "radiobutton");
                                break;
                            case "timeout":
                                AuditLog.Log(1, "Altered 'Connection timeout: x seconds' textbox. (E-mail settings)", (int)prevValue, value, User.Current());
                                break;
                            case "emailprefix":
                                AuditLog.Log(1, "Altered 'E-mail prefix' textbox. (E-mail settings)", prevValue, value, User.Current());
                                break;
                            case "accepteddomains":
                                AuditLog.Log(1, "Altered 'For these domains' textbox. (Incoming mail)", User.Current());
                                break;
                            case "cannotaddclienttext":
                                AuditLog.Log(1, "Altered 'Send reply e-mail' textbox. (Incoming mail)", User.Current());
                                break;
                            case "footer":
                                AuditLog.Log(1, "Altered 'Global e-mail signature'. (Outgoing mail)", User.Current());
                                break;
                        }
                    }
                    else if (context.Request["type"] == "2" && context.Request["field"] == "cannotaddclient")
                        AuditLog.Log(1, "Altered 'Send reply e-mail' checkbox. (Incoming mail)", prevCanAddClient, bCanAddClient, User.Current(), "checkbox");
                }

                // Reloaded after every saved setting, so Application holds the current setup row.
                context.Application["hdsetup"] = Database.ExecuteDataset("SELECT htblsetup.*, htblemailsetup.allowkblinks FROM htblsetup, htblemailsetup");

                // Among the settings, only emailprefix resets filtermailregex.
                if (context.Request["field"] == "emailprefix")
                    context.Application["filtermailregex"] = null;
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Turns the stored rejectunknownid number into its audit label: 0 and 1 have labels, any
        /// other number gives an empty string.
        /// </summary>
        private static string LogMessage_IncomingMail_rejectunknownid(int state)
        {
            string value = "";

            // mEnumOpt is the number of the first option; the cases are written as offsets from
            // it.
            const int mEnumOpt = 0;
            switch (state)
            {
                case mEnumOpt + 0:
                    value = "Make new ticket";
                    break;

                case mEnumOpt + 1:
                    value = "Reject e-mail";
                    break;
            }

            return value;
        }

        /// <summary>
        /// Numbering starts at 1 here: 1 is "Yes", 2 is "No", 3 is "For these domains."; other
        /// values give "".
        /// </summary>
        private static string LogMessage_IncomingMail_addnewclient(int state)
        {
            string value = "";

            const int mEnumOpt = 1;
            switch (state)
            {
                case mEnumOpt + 0:
                    value = "Yes";
                    break;

                case mEnumOpt + 1:
                    value = "No";
                    break;

                case mEnumOpt + 2:
                    value = "For these domains.";
                    break;
            }

            return value;
        }

        /// <summary>
        /// footertype numbering starts at 1: 1 global only, 2 personal, 3 personal for personal
        /// tickets only; other values give "".
        /// </summary>
        private static string LogMessage_OutgoingMail_footertype(int state)
        {
            string value = "";

            const int mEnumOpt = 1;
            switch (state)
            {
                case mEnumOpt + 0:
                    value = "Global signature only";
                    break;

                case mEnumOpt + 1:
                    value = "Personal signature";
                    break;

                case mEnumOpt + 2:
                    value = "Personal signature for personal tickets only";
                    break;
            }

            return value;
        }


        /// <summary>
        /// Label for the filter type passed to AddFilter: types 1 to 4 name the subject,
        /// attachment, content and sender filters, and any other type gives an empty label in the
        /// audit text.
        /// </summary>
        private static string LogMessage_IncomingMail_filter(int state)
        {
            string value = "";

            const int mEnumOpt = 1;
            switch (state)
            {
                case mEnumOpt + 0:
                    value = "Ignored subject filter";
                    break;

                case mEnumOpt + 1:
                    value = "Ignored attachment filter";
                    break;

                case mEnumOpt + 2:
                    value = "Ignored content filter";
                    break;

                case mEnumOpt + 3:
                    value = "Ignored these senders filter";
                    break;
            }

            return value;
        }

        /// <summary>
        /// Creates a filter row holding only its type; the filter text is filled in later through
        /// EditFilter. The new filterid is returned as the only cell.
        /// </summary>
        private static void AddFilter()
        {
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            try
            {
                // type must parse as an int; it is stored as the filter's type and mapped to a
                // label for the audit text.
                int type = int.Parse(context.Request["type"]);

                const string query = "INSERT htblemailfilters (type) VALUES (@p1)";

                int insertIndex;

                Database.ExecuteInsert(query, out insertIndex, Database.NewDBParameter("@p1", type));
                returnObject.AddedRows.Add(new[] { insertIndex.ToString() });

                var message = LogMessage_IncomingMail_filter(type);
                AuditLog.Log(2, "Added Filter of type: '" + message + "'. (Incoming mail)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);


                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Reads the filter text for the audit entry and then deletes the row. When reading throws
        /// InvalidCastException, because the stored value is not a string, the catch still deletes
        /// the row and writes the audit entry with an empty name.
        /// </summary>
        private static void DeleteFilter()
        {
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            var filter = "";

            try
            {
                var filterid = int.Parse(context.Request["id"]);

                const string query = "Select filter from htblemailfilters where filterid=@filterid";
                filter = (string) Database.ExecuteScalar(query, Database.NewDBParameter("@filterid", filterid));

                const string sql = "DELETE FROM htblemailfilters WHERE filterid=@p1";
                Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", filterid));

                // "ok" is the single cell of the success row.
                returnObject.AddedRows.Add(new[] { "ok" });
                AuditLog.Log(3, "Deleted Filter '" + filter + "'. (Incoming mail)", filter, User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(InvalidCastException))
                {
                    const string sql = "DELETE FROM htblemailfilters WHERE filterid=@p1";
                    Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", int.Parse(context.Request["id"])));

                    returnObject.AddedRows.Add(new[] { "ok" });
                    AuditLog.Log(3, "Deleted Filter '" + filter + "'. (Incoming mail)", filter, User.Current());
                }

                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);


                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Saves a filter's text from a JSON object such as {"filter":"spam"}. The old text is read
        /// through Utils.FixDbNull for the audit entry. An InvalidCastException makes the catch
        /// repeat the update and the audit entry, and it is the one failure not reported to the
        /// client as an error.
        /// </summary>
        private static void EditFilter()
        {
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            string names = "";

            string val = "";
            var id = 0;

            try
            {
                id = int.Parse(context.Request["id"]);
                var deserializer = new JavaScriptSerializer();
                // Only the "filter" key of the posted object is stored; a missing key throws
                // KeyNotFoundException.
                var incomingValues = deserializer.Deserialize<Dictionary<string, string>>(context.Request["filter"]);
                val = incomingValues["filter"];

               const string oquery = "Select filter from htblemailfilters where filterid=@filterid";
               names = Utils.FixDbNull<string>(Database.ExecuteScalar(oquery, Database.NewDBParameter("@filterid", id)));

                const string sql = "UPDATE htblemailfilters SET filter=@p1 WHERE filterid=@p2";
                Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", val), Database.NewDBParameter("@p2", id));

                // The posted JSON itself is echoed, not the extracted text.
                returnObject.AddedRows.Add(new[] { context.Request["filter"] });
                AuditLog.Log(1, "Altered 'Filters' : " + names + ". (Incoming mail)", names, val, User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(InvalidCastException))
                {
                    const string sql = "UPDATE htblemailfilters SET filter=@p1 WHERE filterid=@p2";
                    Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", val), Database.NewDBParameter("@p2", id));

                    returnObject.AddedRows.Add(new[] {context.Request["filter"]});
                    AuditLog.Log(1, "Altered 'Filters'. (Incoming mail)", names, val, User.Current());
                }

                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                if (ex.GetType() != typeof(InvalidCastException))
                {
                    returnObject.Error = true;
                    returnObject.Emsg = ex.Message;
                }
            }
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Inline rename of a template: reads the old name for the audit entry, updates it and
        /// echoes the new value. On failure the original value is returned as the row. It writes
        /// through context.Response rather than through the page.
        /// </summary>
        private static void EditTemplates()
        {
            var returnObject = new JsReturnObject();
            var context = HttpContext.Current;
            int templateId = int.Parse(context.Request["templateid"]);
            string value = context.Request["value"];

            try
            {
                string query = "Select name from htblemailtemplates where templateid=@p2";
                string name = (string)Database.ExecuteScalar(query, Database.NewDBParameter("@p2", templateId));

                const string sql = "UPDATE htblemailtemplates SET name=@p1 WHERE templateid=@p2";
                Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", value), Database.NewDBParameter("@p2", templateId));

                returnObject.AddedRows.Add(new[] { context.Request["value"] });
                AuditLog.Log(1, "Altered 'Outgoing e-mail' template: '" + name + "'. (Outgoing e-mail templates)", name, value, User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }

            context.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Saves the full edit form of an outgoing template. It first checks that every posted
        /// type, state and priority id still exists. Then, for a non-empty name with a valid
        /// checksum, it updates the row, replaces the type, state and priority links, moves inline
        /// images into attachments, stores the rewritten text, builds the summary cells and calls
        /// TemplateController.UpdateTemplate. With an empty name or a failed checksum nothing is
        /// saved and an empty success comes back.
        /// </summary>
        private static void ChangeTemplateText()
        {
            var returnObject = new JsReturnObject();
            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            int templateId = int.Parse(context.Request["id"]);
            string templateText = context.Request["templatetext"];
            string templateName = context.Request["name"];

            string t2 = context.Request["shownstates"];
            // The id lists are comma-separated; an empty field splits into one empty string, which
            // the [0] != "" tests below treat as nothing selected.
            string[] shownstates = t2.Split(',');

            string t3 = context.Request["showntypes"];
            string[] showntypes = t3.Split(',');

            string t4 = context.Request["shownpriorities"];
            string[] shownpriorities = t4.Split(',');

            // addnotehistory and enabled arrive as "on" when ticked. autoreplyoptions is the reply
            // type number, stored as replytype and shown through GetReplyType.
            int noothermsgreceived = context.Request["addnotehistory"] == "on" ? 1 : 0;
            int selectedReplyOption = int.Parse(context.Request["autoreplyoptions"]);
            int enabled = context.Request["enabled"] == "on" ? 1 : 0;

            try
            {
                // These checks throw a plain Exception, so apart from reaching the client the
                // message is also written to the error log file.
                foreach (string id in showntypes)
                {
                    if (Database.ExecuteDataset("SELECT tickettypeid FROM htbltickettypes WHERE tickettypeid = @p1", Database.NewDBParameter("@p1", id)).Rows.Count == 0)
                        throw new Exception("One or more tickete types have been removed.");
                }
                foreach (string id in shownstates)
                {
                    if (Database.ExecuteDataset("SELECT ticketstateid FROM htblticketstates WHERE ticketstateid = @p1", Database.NewDBParameter("@p1", id)).Rows.Count == 0)
                        throw new Exception("One or more tickete states have been removed.");
                }
                foreach (string id in shownpriorities)
                {
                    if (Database.ExecuteDataset("SELECT priority FROM htblpriorities WHERE priority = @p1", Database.NewDBParameter("@p1", id)).Rows.Count == 0)
                        throw new Exception("One or more tickete priorities have been removed.");
                }

                // The posted chksm must match the name under General.ValidChecksum, otherwise the
                // whole save is skipped.
                if (templateName != "" && General.ValidChecksum(context.Request["chksm"], templateName))
                {
                    // The old name is read before the rename so the audit entry names the template
                    // as it was.
                    string querytname = "Select name from htblemailtemplates where templateid=@p2";
                    string names = (string)Database.ExecuteScalar(querytname, Database.NewDBParameter("@p2", templateId));

                    // The raw text is saved here and replaced by the cid-rewritten version further
                    // down. A failure in between leaves the editor's text with its data: and URL
                    // image sources.
                    const string query = "UPDATE htblemailtemplates SET text=@p1, name=@p3, replytype=@p6, addnotehistory=@p7, enabled = @p8 WHERE templateid=@p5";
                    Database.ExecuteNonQuery(query,
                        Database.NewDBParameter("@p1", templateText),
                        Database.NewDBParameter("@p3", templateName),
                           Database.NewDBParameter("@p5", templateId),
                           Database.NewDBParameter("@p6", selectedReplyOption),
                            Database.NewDBParameter("@p7", noothermsgreceived),
                        Database.NewDBParameter("@p8", enabled));
                    AuditLog.Log(1, "Altered 'Outgoing e-mail' template: '" + names + "'. (Outgoing e-mail templates)", User.Current());

                    //types
                    Database.ExecuteNonQuery("DELETE FROM htblemailtemplatestickettypes WHERE templateid=@p1",
                        Database.NewDBParameter("@p1", templateId));
                    // Links are replaced as a whole: all rows of the template are deleted first,
                    // then one row per posted id is inserted.
                    if (showntypes[0] != "")
                    {
                        foreach (string shownt in showntypes)
                        {
                            Database.ExecuteNonQuery("INSERT htblemailtemplatestickettypes (templateid,tickettypeid) VALUES (@p1,@p2)",
                               Database.NewDBParameter("@p1", templateId),
                               Database.NewDBParameter("@p2", shownt));
                        }
                    }

                    //states
                    Database.ExecuteNonQuery("DELETE FROM htblemailtemplatesticketstates WHERE templateid=@p1",
                        Database.NewDBParameter("@p1", templateId));
                    if (shownstates[0] != "")
                    {
                        foreach (string shown in shownstates)
                        {
                            Database.ExecuteNonQuery("INSERT htblemailtemplatesticketstates (templateid,ticketstateid) VALUES (@p1,@p2)",
                               Database.NewDBParameter("@p1", templateId),
                               Database.NewDBParameter("@p2", shown));
                        }
                    }
                    //priority
                    Database.ExecuteNonQuery("DELETE FROM htblemailtemplatespriorities WHERE templateid=@p1",
                        Database.NewDBParameter("@p1", templateId));
                    if (shownstates[0] != "")
                    {
                        foreach (string shown in shownpriorities)
                        {
                            Database.ExecuteNonQuery("INSERT htblemailtemplatespriorities (templateid,priority) VALUES (@p1,@p2)",
                               Database.NewDBParameter("@p1", templateId),
                               Database.NewDBParameter("@p2", shown));
                        }
                    }

                    // Same attachments folder and creation rule as for the signature in
                    // EditSetting.
                    string attachFolderPath = (context.Server.MapPath("~") + "/helpdesk/files/").Replace("//", "/");
                    if (!Directory.Exists(attachFolderPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(attachFolderPath);
                        }
                        catch (Exception e)
                        {
                            throw new CustomException("Error creating attachments directory. <br/>" + e.Message);
                        }
                    }

                    string html = templateText;

                    // Replace embedded Base64 images with images from attachment
                    int m, n;
                    string txthtml = html;
                    string resulthtml = "";
                    n = 0;
                    var md5Attachs = new Dictionary<string, byte[]>();
                    // Same Base64 extraction as in EditSetting's footer branch:
                    // src="data:image/..." becomes cid:<name>@<id>, and the bytes are kept under
                    // that key.
                    while ((m = txthtml.Substring(n, txthtml.Length - n).IndexOf("src=\"data:image/")) > -1)
                    {
                        m += n;
                        var imgout = txthtml.Substring(m + 16, txthtml.Substring(m + 16).IndexOf(';'));
                        var bin64 = txthtml.Substring(m + 15).IndexOf('"') + m + 15;
                        var imageendstringpos = txthtml.Substring(m + 15).IndexOf(">") + m + 15;
                        var altpos = txthtml.Substring(0, imageendstringpos).LastIndexOf("alt=\"");
                        var filename = altpos == -1
                                           ? ""
                                           : txthtml.Substring(altpos + 5,
                                                               txthtml.Substring(altpos + 5).IndexOf('"'));
                        if (filename == "")
                            filename = Guid.NewGuid() + "." + (imgout == "jpeg" ? "jpg" : imgout);
                        string currfooterrendercontentid =
                            Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8) + "." +
                            Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8);

                        filename = filename.Replace(" ",
                                                    "");

                        try
                        {
                            md5Attachs.Add("cid:" + filename + "@" + currfooterrendercontentid,
                                           Convert.FromBase64String(
                                               txthtml.Substring(
                                                   txthtml.Substring(m).IndexOf(';') + m + 8,
                                                   bin64 - (txthtml.Substring(m).IndexOf(';') + m + 8))));
                        }
                        catch { }

                        resulthtml = resulthtml + txthtml.Substring(n, m + 5 - n) + "cid:" +
                                     filename + "@" + currfooterrendercontentid + '"';

                        n = bin64 + 1;
                    }
                    resulthtml += txthtml.Substring(n, txthtml.Length - n);
                    html = resulthtml;


                    string txthtml3 = "";
                    int n3 = 0;
                    int m3;
                    // Template image links carry the uid followed by "&templateid=...", so the uid
                    // ends at the first '&' after it, while the whole src ends at the '"'. This
                    // pass handles the absolute URL with "&amp;". The following passes cover '&'
                    // and the relative page URL.
                    while ((m3 = html.Substring(n3, html.Length - n3).IndexOf("src=\"" + context.Request.Url.GetLeftPart(UriPartial.Authority) + "/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=getemailtemplateattachment&amp;fileuid=")) > -1)
                    {
                        // m3 is moved past the URL and src=" to the uid start. endofemailhash3,
                        // the first '&', bounds the uid for the lookup. endoffilehash3, the first
                        // '"', is where copying resumes, so "&templateid=..." is dropped from the
                        // output together with the rest of the old src.
                        int tmp = m3 + n3;
                        // get file hash
                        m3 += (context.Request.Url.GetLeftPart(UriPartial.Authority) + "/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=getemailtemplateattachment&amp;fileuid=").Length + n3 + 5;
                        // end of file hash
                        var endoffilehash3 = html.Substring(m3 + 15).IndexOf('"') + m3 + 15;
                        var endofemailhash3 = html.Substring(m3 + 15).IndexOf('&') + m3 + 15;
                        // The uid is looked up among this class of template attachments; a uid
                        // with no row leaves an empty "cid:".
                        var getcontentuid3 =
                            Database.ExecuteDataset("SELECT htblemailtemplatesattachements.contentid FROM htblemailtemplatesattachements INNER JOIN htblfiles ON htblemailtemplatesattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1",
                                              Database.NewDBParameter("@p1", html.Substring(m3, endofemailhash3 - m3)));
                        txthtml3 += html.Substring(n3, tmp + 5 - n3) + "cid:" +
                                    (getcontentuid3.Rows.Count > 0 ? getcontentuid3.Rows[0]["contentid"] : "") + '"';
                        n3 = endoffilehash3 + 1;
                    }
                    txthtml3 += html.Substring(n3, html.Length - n3);


                    string txthtml4 = "";
                    int n4 = 0;
                    int m4;
                    // The absolute URL with a plain '&', reading the output of the &amp; pass.
                    while ((m4 = txthtml3.Substring(n4, txthtml3.Length - n4).IndexOf("src=\"" + context.Request.Url.GetLeftPart(UriPartial.Authority) + "/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=")) > -1)
                    {
                        int tmp = m4 + n4;
                        // get file hash
                        m4 += (context.Request.Url.GetLeftPart(UriPartial.Authority) + "/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=").Length + n4 + 5;
                        // end of file hash
                        var endoffilehash4 = txthtml3.Substring(m4 + 15).IndexOf('"') + m4 + 15;
                        var endofemailhash4 = txthtml3.Substring(m4 + 15).IndexOf('&') + m4 + 15;
                        var getcontentuid4 =
                            Database.ExecuteDataset("SELECT htblemailtemplatesattachements.contentid FROM htblemailtemplatesattachements INNER JOIN htblfiles ON htblemailtemplatesattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1",
                                              Database.NewDBParameter("@p1", txthtml3.Substring(m4, endofemailhash4 - m4)));
                        txthtml4 += txthtml3.Substring(n4,
                                                       tmp + 5 - n4) + "cid:" +
                                    (getcontentuid4.Rows.Count > 0 ? getcontentuid4.Rows[0]["contentid"] : "") + '"';
                        n4 = endoffilehash4 + 1;
                    }
                    txthtml4 += txthtml3.Substring(n4, txthtml3.Length - n4);

                    string txthtml5 = "";
                    int n5 = 0;
                    int m5;
                    // The relative page URL with "&amp;".
                    while ((m5 = txthtml4.Substring(n5, txthtml4.Length - n5).IndexOf("src=\"HelpdeskEmailActions.aspx?action=getemailtemplateattachment&amp;fileuid=")) > -1)
                    {
                        int tmp = m5 + n5;
                        // get file hash
                        m5 += ("HelpdeskEmailActions.aspx?action=getemailtemplateattachment&amp;fileuid=").Length + n5 + 5;
                        // end of file hash
                        var endoffilehash5 = txthtml4.Substring(m5 + 15).IndexOf('"') + m5 + 15;
                        var endofemailhash5 = txthtml4.Substring(m5 + 15).IndexOf('&') + m5 + 15;
                        var getcontentuid5 =
                            Database.ExecuteDataset("SELECT htblemailtemplatesattachements.contentid FROM htblemailtemplatesattachements INNER JOIN htblfiles ON htblemailtemplatesattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1",
                                              Database.NewDBParameter("@p1", txthtml4.Substring(m5, endofemailhash5 - m5)));
                        txthtml5 += txthtml4.Substring(n5,
                                                       tmp + 5 - n5) + "cid:" +
                                    (getcontentuid5.Rows.Count > 0 ? getcontentuid5.Rows[0]["contentid"] : "") + '"';
                        n5 = endoffilehash5 + 1;
                    }
                    txthtml5 += txthtml4.Substring(n5, txthtml4.Length - n5);


                    string txthtml6 = "";
                    int n6 = 0;
                    int m6;
                    // The relative page URL with a plain '&', the last of the four forms.
                    while ((m6 = txthtml5.Substring(n6, txthtml5.Length - n6).IndexOf("src=\"HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=")) > -1)
                    {
                        int tmp = m6 + n6;
                        // get file hash
                        m6 += ("HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=").Length + n6 + 5;
                        // end of file hash
                        var endoffilehash6 = txthtml5.Substring(m6 + 15).IndexOf('"') + m6 + 15;
                        var endofemailhash6 = txthtml5.Substring(m6 + 15).IndexOf('&') + m6 + 15;
                        var getcontentuid6 =
                            Database.ExecuteDataset("SELECT htblemailtemplatesattachements.contentid FROM htblemailtemplatesattachements INNER JOIN htblfiles ON htblemailtemplatesattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1",
                                              Database.NewDBParameter("@p1", txthtml5.Substring(m6, endofemailhash6 - m6)));
                        txthtml6 += txthtml5.Substring(n6,
                                                       tmp + 5 - n6) + "cid:" +
                                    (getcontentuid6.Rows.Count > 0 ? getcontentuid6.Rows[0]["contentid"] : "") + '"';
                        n6 = endoffilehash6 + 1;
                    }
                    txthtml6 += txthtml5.Substring(n6, txthtml5.Length - n6);
                    // html now holds cid references for both the new data: images and the existing
                    // attachment links.
                    html = txthtml6;


                    // Stores each extracted image as EditSetting does, but links it to this
                    // template in htblemailtemplatesattachements. Existing attachment rows of the
                    // template are not removed here.
                    var md5ContentIDRef = new Dictionary<string, string>();
                    if (md5Attachs.Count > 0)
                    {
                        foreach (var attach in md5Attachs)
                        {
                            using (var crypt = new SHA1CryptoServiceProvider())
                            using (MemoryStream ms = new MemoryStream(attach.Value))
                            {
                                System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
                                ms.Position = 0;
                                StringBuilder md5sum = new StringBuilder();
                                foreach (byte b in crypt.ComputeHash(ms))
                                {
                                    md5sum.Append(b.ToString("x2").ToLower());
                                }
                                string md5 = md5sum.ToString();

                                // A match on bithash reuses a file that any signature or template
                                // stored before.
                                var dtChk = Database.ExecuteDataset("SELECT fileid, uid from htblfiles WHERE bithash=@bithash", Database.NewDBParameter("@bithash", md5));

                                string fileuid = Guid.NewGuid().ToString();
                                string newFilePath = attachFolderPath;
                                bool fileNotExist = true;
                                if (dtChk.Rows.Count > 0)
                                {
                                    fileuid = dtChk.Rows[0]["uid"].ToString();
                                    if (File.Exists(newFilePath + fileuid))
                                        fileNotExist = false;

                                }
                                string cidInnerfileliststring = attach.Key.Substring(4, attach.Key.LastIndexOf("@") - 4);

                                if (fileNotExist)
                                {
                                    // Written only when the file does not exist on disk; the
                                    // uploaded time of a known file is refreshed in that case.
                                    img.Save(newFilePath + fileuid);

                                    if (dtChk.Rows.Count > 0)
                                    {
                                        Database.ExecuteNonQuery("UPDATE htblfiles SET uploaded = getdate() WHERE fileid = @p1", Database.NewDBParameter("@p1", dtChk.Rows[0]["fileid"]));
                                    }
                                }

                                int iCurrFileId;
                                if (dtChk.Rows.Count == 0)
                                {
                                    Database.ExecuteInsert("INSERT INTO htblfiles(uid, bithash, uploaded) VALUES(@uid, @bithash, getdate())", out iCurrFileId,
                                        Database.NewDBParameter("@uid", fileuid), Database.NewDBParameter("@bithash", md5));
                                }
                                else
                                {
                                    iCurrFileId = int.Parse(dtChk.Rows[0]["fileid"].ToString());
                                }


                                try
                                {
                                    // The content id has the same form as for the signature:
                                    // "<fileid>.<fileid>@<id>". Insert errors are swallowed and
                                    // leave the temporary cid key in the HTML.
                                    Database.ExecuteDataset("INSERT INTO htblemailtemplatesattachements(templateid,fileid,contentid,mediatype,filename) VALUES(@templateid,@fileid,@contentid,@mediatype,@filename)",
                                       Database.NewDBParameter("@templateid", templateId), Database.NewDBParameter("@fileid", iCurrFileId),
                                       Database.NewDBParameter("@contentid", iCurrFileId + "." + iCurrFileId + attach.Key.Substring(4 + cidInnerfileliststring.Length)),
                                       Database.NewDBParameter("@mediatype", General.GetImageContentType((img))), Database.NewDBParameter("@filename", ( (cidInnerfileliststring.Length>256)? cidInnerfileliststring.Substring(0,256): cidInnerfileliststring)));

                                    md5ContentIDRef.Add(attach.Key, "cid:" + iCurrFileId + "." + iCurrFileId + attach.Key.Substring(4 + cidInnerfileliststring.Length));

                                }
                                catch { }


                            }
                        }
                    }

                    //images-htmlreplacement
                    foreach (var item in md5ContentIDRef)
                    {
                        html = html.Replace(item.Key, item.Value);
                    }

                    // Second write of the text, now with cid references in place of data: sources
                    // and attachment links.
                    Database.ExecuteNonQuery("UPDATE htblemailtemplates SET text = @text WHERE templateid = @templateid",
                                       Database.NewDBParameter("@text", html), Database.NewDBParameter("@templateid", templateId));



                    // Builds the states cell: the title lists every linked state name, and the
                    // visible part shows the first three names in their colours followed by ",
                    // ...". With states A, B, C and D the title is "A, B, C, D" and the body shows
                    // A, B, C and then ", ...".
                    string states = "SELECT htblticketstates.ticketstateid, htblticketstates.statename, htblticketstates.color FROM htblticketstates INNER JOIN htblemailtemplatesticketstates ON htblticketstates.ticketstateid = htblemailtemplatesticketstates.ticketstateid\r\n                                                        WHERE htblemailtemplatesticketstates.templateid = @p1";
                    DataTable stateRowList = Database.ExecuteDataset(states, Database.NewDBParameter("@p1", templateId));
                    string statesHiddenValue = "";
                    foreach (DataRow row in stateRowList.Rows)
                    {
                        if (statesHiddenValue != "") statesHiddenValue += ", ";
                        statesHiddenValue += row["statename"];
                    }
                    string statesHtmlValue = "";
                    int iRow = 0;
                    foreach (DataRow row in stateRowList.Rows)
                    {
                        // The break fires when the fourth row comes up, so ", ..." appears only
                        // when there are more than three rows.
                        if (iRow == 3)
                        {
                            statesHtmlValue += "<span>, ...</span>";
                            break;
                        }
                        iRow++;
                            
                        if (statesHtmlValue != "") statesHtmlValue += "<span>, </span>";
                        // Colours and names go into the HTML as stored.
                        statesHtmlValue = statesHtmlValue + "<span><span style=\"color: " + row["color"] + ";\">" +
                                      row["statename"] +
                                        "</span></span>";
                    }

                    string types = "SELECT htbltickettypes.tickettypeid, htbltickettypes.typename, htbltickettypes.icon FROM htbltickettypes INNER JOIN htblemailtemplatestickettypes ON htbltickettypes.tickettypeid = htblemailtemplatestickettypes.tickettypeid\r\n                                                        WHERE htblemailtemplatestickettypes.templateid = @p1";
                    DataTable typesRowList = Database.ExecuteDataset(types, Database.NewDBParameter("@p1", templateId));
                    string typesHiddenValue = "";
                    foreach (DataRow row in typesRowList.Rows)
                    {
                        if (typesHiddenValue != "") typesHiddenValue += ", ";
                        typesHiddenValue += row["typename"];
                    }
                    string typesHtmlValue = "";
                    iRow = 0;
                    foreach (DataRow row in typesRowList.Rows)
                    {
                        if (iRow == 3)
                        {
                            typesHtmlValue += "<span>, ...</span>";
                            break;
                        }
                        iRow++;

                        if (typesHtmlValue != "") typesHtmlValue += "<span>, </span>";
                        // Each type name gets its icon from helpdesk/icons and a colour from
                        // CacheController for the type id.
                        typesHtmlValue = typesHtmlValue + "<span><span style=\"background: url('" + General.PathPrefix() + "helpdesk/icons/" + row["icon"]
                                    + "') 0px 0px no-repeat; padding-left: 18px; color: "
                                    + CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Color, row["tickettypeid"].ToString(), null)
                                    + ";\">" + row["typename"] + "</span></span>";
                    }

                    // Priorities follow the same title-plus-first-three pattern, coloured by
                    // htblpriorities.color.
                    string priority =
                            "SELECT htblpriorities.name, htblpriorities.color FROM htblpriorities INNER JOIN htblemailtemplatespriorities ON htblemailtemplatespriorities.priority = htblpriorities.priority\r\n                                                        WHERE htblemailtemplatespriorities.templateid = @p1";
                    DataTable priorityList = Database.ExecuteDataset(priority, Database.NewDBParameter("@p1", templateId));
                    string priorityHidden = "";
                    foreach (DataRow row in priorityList.Rows)
                    {
                        if (priorityHidden != "") priorityHidden += ", ";
                        priorityHidden += row["name"];
                    }
                    string priorityHtml = "";
                    iRow = 0;
                    foreach (DataRow row in priorityList.Rows)
                    {
                        if (iRow == 3)
                        {
                            priorityHtml += "<span>, ...</span>";
                            break;
                        }
                        iRow++;

                        if (priorityHtml != "") priorityHtml += "<span>, </span>";
                        priorityHtml = priorityHtml + "<span><span style=\"color: " + row["color"] + ";\">" +
                                    row["name"] +
                                       "</span></span>";
                    }


                    // Row shape for an edited template: name, reply type label, the states, types
                    // and priorities cells, and "1" or "0" for add note history and enabled.
                    var returnRow = new[] { templateName,
                                            GetReplyType(selectedReplyOption.ToString()),
                                            "<div title=\"" + statesHiddenValue + "\">" + statesHtmlValue + "</div>", 
                                            "<div title=\"" + typesHiddenValue + "\">" + typesHtmlValue + "</div>",
                                            "<div title=\"" + priorityHidden + "\">" + priorityHtml + "</div>",
                                            (noothermsgreceived==1)?"1":"0", 
                                            (enabled==1)?"1":"0"
                                      };

                    returnObject.AddedRows.Add(returnRow);
                    // Called last, once the text, links and attachments are saved.
                    TemplateController.UpdateTemplate(templateId);
                    
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Creates an outgoing template from the same form as ChangeTemplateText, but without the
        /// checksum test. The id is MAX(templateid) + 1, the row is inserted with outgoing = 1,
        /// links to states, types and priorities are added, and inline images are stored as
        /// attachments of the new id before the text is rewritten. The response row has the id, the
        /// cells, checkboxes and edit and translate links. An empty name saves nothing.
        /// </summary>
        private static void AddTemplate()
        {
            var returnObject = new JsReturnObject();
            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            string templateText = context.Request["templatetext"];
            string templateName = context.Request["name"];

            string t2 = context.Request["shownstates"];
            string[] shownstates = t2.Split(',');

            string t3 = context.Request["showntypes"];
            string[] showntypes = t3.Split(',');

            string t4 = context.Request["shownpriorities"];
            string[] shownpriorities = t4.Split(',');

            int noothermsgreceived = context.Request["addnotehistory"] == "on" ? 1 : 0;
            int selectedReplyOption = int.Parse(context.Request["autoreplyoptions"]);
            int enabled = context.Request["enabled"] == "on" ? 1 : 0;

            try
            {
                foreach (string id in showntypes)
                {
                    if (Database.ExecuteDataset("SELECT tickettypeid FROM htbltickettypes WHERE tickettypeid = @p1", Database.NewDBParameter("@p1", id)).Rows.Count == 0)
                        throw new Exception("One or more tickete types have been removed.");
                }
                foreach (string id in shownstates)
                {
                    if (Database.ExecuteDataset("SELECT ticketstateid FROM htblticketstates WHERE ticketstateid = @p1", Database.NewDBParameter("@p1", id)).Rows.Count == 0)
                        throw new Exception("One or more ticket states have been removed.");
                }
                foreach (string id in shownpriorities)
                {
                    if (Database.ExecuteDataset("SELECT priority FROM htblpriorities WHERE priority = @p1", Database.NewDBParameter("@p1", id)).Rows.Count == 0)
                        throw new Exception("One or more ticket priorities have been removed.");
                }
                
                if (templateName != "")
                {
                    int templateId = 0;
                    // MAX over an empty table is NULL, whose string form does not parse, so
                    // templateId stays 0 and the first template gets 1; with 7 as the highest id
                    // the new one gets 8.
                    int.TryParse(Database.ExecuteDataset("SELECT MAX(templateid) FROM htblemailtemplates").Rows[0][0].ToString(), out templateId);
                    templateId++;


                    // templateid is supplied explicitly rather than generated by the database;
                    // outgoing is fixed at 1.
                    Database.ExecuteNonQuery("INSERT htblemailtemplates (name,text,outgoing,templateid,replytype,addnotehistory,enabled) VALUES(@p1,@p2,1,@p5,@p6,@p7,@p8)",
                        Database.NewDBParameter("@p1", templateName),
                    Database.NewDBParameter("@p2", templateText),
                    Database.NewDBParameter("@p5", templateId),
                    Database.NewDBParameter("@p6", selectedReplyOption),
                    Database.NewDBParameter("@p7", noothermsgreceived),
                        Database.NewDBParameter("@p8", enabled)
                        );
                    // An empty posted list (a single "" after Split) inserts no links for that
                    // kind.
                    if (shownstates[0] != "")
                    {
                        foreach (string shown in shownstates)
                        {
                            
                            Database.ExecuteNonQuery("INSERT htblemailtemplatesticketstates (templateid,ticketstateid) VALUES (@p1,@p2)",
                                Database.NewDBParameter("@p1", templateId),
                                Database.NewDBParameter("@p2", shown));
                        }
                    }
                    if (showntypes[0] != "")
                    {
                        foreach (string shownt in showntypes)
                        {
                            Database.ExecuteNonQuery("INSERT htblemailtemplatestickettypes (templateid,tickettypeid) VALUES (@p1,@p2)",
                               Database.NewDBParameter("@p1", templateId),
                               Database.NewDBParameter("@p2", shownt));
                        }
                    }

                    if (shownpriorities[0] != "")
                    {
                        foreach (string shownp in shownpriorities)
                        {
                            Database.ExecuteNonQuery("INSERT htblemailtemplatespriorities (templateid,priority) VALUES (@p1,@p2)",
                               Database.NewDBParameter("@p1", templateId),
                               Database.NewDBParameter("@p2", shownp));
                        }
                    }

                    string attachFolderPath = (context.Server.MapPath("~") + "/helpdesk/files/").Replace("//", "/");
                    if (!Directory.Exists(attachFolderPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(attachFolderPath);
                        }
                        catch (Exception e)
                        {
                            throw new CustomException("Error creating attachments directory. <br/>" + e.Message);
                        }
                    }

                    // Image handling follows ChangeTemplateText, but only data: images are
                    // processed; there are no passes for existing attachment links here.
                    string html = templateText;


                    // Replace embedded Base64 images with images from attachment
                    int m, n;
                    string txthtml = html;
                    string resulthtml = "";
                    n = 0;
                    var md5Attachs = new Dictionary<string, byte[]>();
                    while ((m = txthtml.Substring(n, txthtml.Length - n).IndexOf("src=\"data:image/")) > -1)
                    {
                        m += n;
                        var imgout = txthtml.Substring(m + 16, txthtml.Substring(m + 16).IndexOf(';'));
                        var bin64 = txthtml.Substring(m + 15).IndexOf('"') + m + 15;
                        var imageendstringpos = txthtml.Substring(m + 15).IndexOf(">") + m + 15;
                        var altpos = txthtml.Substring(0, imageendstringpos).LastIndexOf("alt=\"");
                        var filename = altpos == -1
                                           ? ""
                                           : txthtml.Substring(altpos + 5,
                                                               txthtml.Substring(altpos + 5).IndexOf('"'));
                        if (filename == "")
                            filename = Guid.NewGuid() + "." + (imgout == "jpeg" ? "jpg" : imgout);
                        string currfooterrendercontentid =
                            Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8) + "." +
                            Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8);

                        filename = filename.Replace(" ",
                                                    "");

                        try
                        {
                            md5Attachs.Add("cid:" + filename + "@" + currfooterrendercontentid,
                                           Convert.FromBase64String(
                                               txthtml.Substring(
                                                   txthtml.Substring(m).IndexOf(';') + m + 8,
                                                   bin64 - (txthtml.Substring(m).IndexOf(';') + m + 8))));
                        }
                        catch { }

                        resulthtml = resulthtml + txthtml.Substring(n, m + 5 - n) + "cid:" +
                                     filename + "@" + currfooterrendercontentid + '"';

                        n = bin64 + 1;
                    }
                    resulthtml += txthtml.Substring(n, txthtml.Length - n);
                    html = resulthtml;

                    // The id is MAX + 1, so it can repeat the id of a deleted template; attachment
                    // rows still under it are removed before the new ones are added.
                    Database.ExecuteNonQuery("DELETE FROM htblemailtemplatesattachements WHERE templateid = @templateid",
                        Database.NewDBParameter("@templateid", templateId));

                    var md5ContentIDRef = new Dictionary<string, string>();
                    if (md5Attachs.Count > 0)
                    {
                        foreach (var attach in md5Attachs)
                        {
                            using (var crypt = new SHA1CryptoServiceProvider())
                            using (MemoryStream ms = new MemoryStream(attach.Value))
                            {
                                System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
                                ms.Position = 0;
                                StringBuilder md5sum = new StringBuilder();
                                foreach (byte b in crypt.ComputeHash(ms))
                                {
                                    md5sum.Append(b.ToString("x2").ToLower());
                                }
                                string md5 = md5sum.ToString();

                                var dtChk = Database.ExecuteDataset("SELECT fileid, uid from htblfiles WHERE bithash=@bithash", Database.NewDBParameter("@bithash", md5));

                                string fileuid = Guid.NewGuid().ToString();
                                string newFilePath = attachFolderPath;
                                bool fileNotExist = true;
                                if (dtChk.Rows.Count > 0)
                                {
                                    fileuid = dtChk.Rows[0]["uid"].ToString();
                                    if (File.Exists(newFilePath + fileuid))
                                        fileNotExist = false;

                                }
                                string cidInnerfileliststring = attach.Key.Substring(4, attach.Key.LastIndexOf("@") - 4);

                                if (fileNotExist)
                                {
                                    img.Save(newFilePath + fileuid);

                                    if (dtChk.Rows.Count > 0)
                                    {
                                        Database.ExecuteNonQuery("UPDATE htblfiles SET uploaded = getdate() WHERE fileid = @p1", Database.NewDBParameter("@p1", dtChk.Rows[0]["fileid"]));
                                    }
                                }

                                int iCurrFileId;
                                if (dtChk.Rows.Count == 0)
                                {
                                    Database.ExecuteInsert("INSERT INTO htblfiles(uid, bithash, uploaded) VALUES(@uid, @bithash, getdate())", out iCurrFileId,
                                        Database.NewDBParameter("@uid", fileuid), Database.NewDBParameter("@bithash", md5));
                                }
                                else
                                {
                                    iCurrFileId = int.Parse(dtChk.Rows[0]["fileid"].ToString());
                                }


                                try
                                {
                                    // Same content id form, "<fileid>.<fileid>@<id>", linked to
                                    // the new template id.
                                    Database.ExecuteDataset("INSERT INTO [htblemailtemplatesattachements](templateid,fileid,contentid,mediatype,filename) VALUES(@templateid,@fileid,@contentid,@mediatype,@filename)",
                                        Database.NewDBParameter("@templateid", templateId), Database.NewDBParameter("@fileid", iCurrFileId),
                                        Database.NewDBParameter("@contentid", iCurrFileId + "." + iCurrFileId + attach.Key.Substring(4 + cidInnerfileliststring.Length)),
                                        Database.NewDBParameter("@mediatype", General.GetImageContentType((img))), Database.NewDBParameter("@filename", ((cidInnerfileliststring.Length > 256) ?cidInnerfileliststring.Substring(0, 256) : cidInnerfileliststring)));

                                    md5ContentIDRef.Add(attach.Key, "cid:" + iCurrFileId + "." + iCurrFileId + attach.Key.Substring(4 + cidInnerfileliststring.Length));

                                }
                                catch { }
                            }
                        }
                    }

                    //images-htmlreplacement
                    foreach (var item in md5ContentIDRef)
                    {
                        html = html.Replace(item.Key, item.Value);
                    }

                    // Replaces the text inserted above with the cid-rewritten version.
                    Database.ExecuteNonQuery("UPDATE htblemailtemplates SET text = @text WHERE templateid = @templateid",
                                       Database.NewDBParameter("@text", html), Database.NewDBParameter("@templateid", templateId));



                    string states = "SELECT htblticketstates.ticketstateid, htblticketstates.statename, htblticketstates.color FROM htblticketstates INNER JOIN htblemailtemplatesticketstates ON htblticketstates.ticketstateid = htblemailtemplatesticketstates.ticketstateid\r\n                                                        WHERE htblemailtemplatesticketstates.templateid = @p1";
                    DataTable stateRowList = Database.ExecuteDataset(states, Database.NewDBParameter("@p1", templateId));
                    string statesHiddenValue = "";
                    foreach (DataRow row in stateRowList.Rows)
                    {
                        if (statesHiddenValue != "") statesHiddenValue += ", ";
                        statesHiddenValue += row["statename"];
                    }
                    string statesHtmlValue = "";
                    int iRow = 0;
                    foreach (DataRow row in stateRowList.Rows)
                    {
                        if (iRow == 3)
                        {
                            statesHtmlValue += "<span>, ...</span>";
                            break;
                        }
                        iRow++;

                        if (statesHtmlValue != "") statesHtmlValue += "<span>, </span>";
                        statesHtmlValue = statesHtmlValue + "<span><span style=\"color: " + row["color"] + ";\">" +
                                      row["statename"] +
                                        "</span></span>";
                    }

                    var types = "SELECT htbltickettypes.tickettypeid, htbltickettypes.typename, htbltickettypes.icon FROM htbltickettypes INNER JOIN htblemailtemplatestickettypes ON htbltickettypes.tickettypeid = htblemailtemplatestickettypes.tickettypeid\r\n                                                        WHERE htblemailtemplatestickettypes.templateid = @p1";
                    DataTable typesRowList = Database.ExecuteDataset(types, Database.NewDBParameter("@p1", templateId));
                    string typesHiddenValue = "";
                    foreach (DataRow row in typesRowList.Rows)
                    {
                        if (typesHiddenValue != "") typesHiddenValue += ", ";
                        typesHiddenValue += row["typename"];
                    }
                    string typesHtmlValue = "";
                    iRow = 0;
                    foreach (DataRow row in typesRowList.Rows)
                    {
                        if (iRow == 3)
                        {
                            typesHtmlValue += "<span>, ...</span>";
                            break;
                        }
                        iRow++;

                        if (typesHtmlValue != "") typesHtmlValue += "<span>, </span>";
                        typesHtmlValue = typesHtmlValue + "<span><span style=\"background: url('" + General.PathPrefix() + "helpdesk/icons/" + row["icon"]
                                    + "') 0px 0px no-repeat; padding-left: 18px; color: "
                                    + CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Color, row["tickettypeid"].ToString(), null)
                                    + ";\">" + row["typename"] + "</span></span>";
                    }

                    string priority =
                            "SELECT htblpriorities.name, htblpriorities.color FROM htblpriorities INNER JOIN htblemailtemplatespriorities ON htblemailtemplatespriorities.priority = htblpriorities.priority\r\n                                                        WHERE htblemailtemplatespriorities.templateid = @p1";
                    DataTable priorityList = Database.ExecuteDataset(priority, Database.NewDBParameter("@p1", templateId));
                    string priorityHidden = "";
                    foreach (DataRow row in priorityList.Rows)
                    {
                        if (priorityHidden != "") priorityHidden += ", ";
                        priorityHidden += row["name"];
                    }
                    string priorityHtml = "";
                    iRow = 0;
                    foreach (DataRow row in priorityList.Rows)
                    {
                        if (iRow == 3)
                        {
                            priorityHtml += "<span>, ...</span>";
                            break;
                        }
                        iRow++;

                        if (priorityHtml != "") priorityHtml += "<span>, </span>";
                        priorityHtml = priorityHtml + "<span><span style=\"color: " + row["color"] + ";\">" +
                                    row["name"] +
                                       "</span></span>";
                    }
                    // Besides the cells of ChangeTemplateText's row, this one starts with the id,
                    // shows the two flags as checkboxes and ends with an edit link to
                    // changetemplatetext and a translate link carrying the id.
                    var returnRow = new[] { templateId.ToString(), templateName,
                                            GetReplyType(selectedReplyOption.ToString()),
                                            "<div title=\"" + statesHiddenValue + "\">"+statesHtmlValue + "</div>", 
                                            "<div title=\"" + typesHiddenValue + "\">" +typesHtmlValue+ "</div>",
                                             "<div title=\"" + priorityHidden + "\">" +priorityHtml+ "</div>",
                                            "<input type=\"checkbox\" title=\"addnotehistory\" " + (noothermsgreceived == 1 ? "checked=\"checked\"" : "") + "/>", 
                                            "<input type=\"checkbox\" title=\"enabled\" " + (enabled == 1 ? "checked=\"checked\"" : "") + "/>",
                                            "<a href=\"" + General.PathPrefix() + "configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=changetemplatetext\" class=\"changetemplate\"><img src=\"" + General.PathPrefix() + "images/edit.png\" /></a>",
                            "<a href=\"#\" class=\"altertextlanguages\" data-type=\"emailtemplate\" data-id=\"" + templateId + "\"><img alt=\"lang\" src=\"" + General.PathPrefix() + "images/translate.png\" /></a>"
                                      };
                    returnObject.AddedRows.Add(returnRow);

                    // Logged only after everything above succeeded; a failure earlier leaves no
                    // audit entry even if some rows were inserted.
                    AuditLog.Log(2, "Added 'Outgoing e-mail' template: '" + templateName + "'. (Outgoing e-mail templates)", templateName, User.Current());
                }


            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Deletes a template row by id; the name in the audit entry comes from the request, not
        /// from the database. "ok" is written first, but Response.Clear discards buffered output
        /// before the JSON is written, so with buffering on the body is only the JSON.
        /// </summary>
        private static void DelTemplate()
        {
            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            int templateId = int.Parse(context.Request["templateid"]);

            var returnObject = new JsReturnObject();

            try
            {
                const string query = "DELETE FROM htblemailtemplates WHERE templateid=@p1";
                Database.ExecuteDataset(query, Database.NewDBParameter("@p1", templateId));

                page.Response.Write("ok");
                AuditLog.Log(3, "Deleted 'Outgoing e-mail' template: '" + context.Request["name"] + "'. (Outgoing e-mail templates)", context.Request["name"], User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Clear();
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Lists ticket types that still have at least one priority not covered by another template
        /// with the same reply type ("art") and one of the given states. Each type and priority
        /// pair is compared as the string "typeid-priority", such as "3-2". The template being
        /// edited ("origid") is left out of the used set, so its own choices stay in the list.
        /// </summary>
        private static void TypesNotInState()
        {
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            string st = context.Request["stateid"];
            string[] arr = st.Split(',');

            try
            {
                // origid is the template to leave out; it defaults to an empty string when not
                // posted, which drops the exclusion clause.
                string origTemplateId = context.Request["origid"] ?? "";
                string stateVal = "";

                foreach (string state in arr)
                {
                    if (state == "") continue;
                    if (stateVal != "") stateVal += " OR ";
                    // Each state id goes through int.Parse before it is concatenated into the SQL,
                    // so a non-numeric id throws instead of reaching the query. "4,7" becomes "
                    // AND (htblemailtemplatesticketstates.ticketstateid = 4 OR
                    // htblemailtemplatesticketstates.ticketstateid = 7)".
                    stateVal += "htblemailtemplatesticketstates.ticketstateid = " + int.Parse(state);
                }
                if (stateVal != "")
                {
                    stateVal = " AND (" + stateVal + ")";
                }

                // The CROSS JOIN yields every type and priority pair, and DISTINCT keeps one row
                // per type that has at least one unused pair. The used pairs come from the type
                // and priority links of templates with reply type @p2, narrowed to the given
                // states.
                string query = "SELECT DISTINCT tickettypeid, typename, icon FROM htbltickettypes CROSS JOIN htblpriorities\r\n                                                        WHERE     (CONVERT(nvarchar(255), htbltickettypes.tickettypeid) + '-' + CONVERT(nvarchar(255), htblpriorities.priority) NOT IN\r\n                                                        (SELECT     CONVERT(nvarchar(255), htblemailtemplatestickettypes.tickettypeid) + '-' + CONVERT(nvarchar(255), htblpriorities_1.priority) AS Expr1\r\n                                                        FROM          htblemailtemplatestickettypes INNER JOIN\r\n                                                                        htblemailtemplates ON htblemailtemplates.templateid = htblemailtemplatestickettypes.templateid INNER JOIN\r\n                                                                        htblemailtemplatesticketstates ON htblemailtemplatesticketstates.templateid = htblemailtemplates.templateid RIGHT OUTER JOIN \r\n                                                                        htblemailtemplatespriorities LEFT OUTER JOIN\r\n                                                                        htblpriorities AS htblpriorities_1 ON htblemailtemplatespriorities.priority = htblpriorities_1.priority ON\r\n                                                                        htblemailtemplates.templateid = htblemailtemplatespriorities.templateid\r\n                                                        WHERE (htblemailtemplates.replytype = @p2) " + stateVal + (origTemplateId=="" ? "" : " AND htblemailtemplates.templateid <> @orig") + ")) ORDER BY typename";

                IDbDataParameter[] parameters = new IDbDataParameter[2];
                parameters[0] = Database.NewDBParameter("@p2", context.Request["art"]);
                // @orig is always supplied, even when the query does not reference it because
                // origid is empty.
                parameters[1] = Database.NewDBParameter("@orig", origTemplateId);

                var dt = Database.ExecuteDataset(query, parameters);

                foreach (DataRow row in dt.Rows)
                {
                    returnObject.AddedRows.Add(new[] { row["tickettypeid"].ToString(), row["typename"].ToString(), row["icon"].ToString() });
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Lists states for which some type, state and priority combination, compared as
        /// "typeid-stateid-priority" such as "3-1-2", is not yet used by an outgoing template of
        /// reply type "art". The template being edited is again left out.
        /// </summary>
        private static void TypesFilledStates()
        {
            var returnObject = new JsReturnObject();
            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            try
            {
                string origTemplateId = context.Request["origid"] ?? "";

                // The outer CROSS JOINs build every type × state × priority combination; a state
                // is listed when at least one of its combinations is missing from those used by
                // the other templates.
                string query = @"SELECT DISTINCT htblticketstates.ticketstateid, htblticketstates.statename, htblticketstates.color
                                                        FROM htbltickettypes CROSS JOIN htblticketstates CROSS JOIN htblpriorities
                                                        WHERE     ((CONVERT(nvarchar(255), htbltickettypes.tickettypeid) + '-' + CONVERT(nvarchar(255), htblticketstates.ticketstateid) + '-' + CONVERT(nvarchar(255), htblpriorities.priority)) NOT IN
                                                        (SELECT     CONVERT(nvarchar(255), htbltickettypes_1.tickettypeid) + '-' + CONVERT(nvarchar(255), htblticketstates_1.ticketstateid) + '-' + CONVERT(nvarchar(255), htblpriorities_1.priority) AS Expr1
                                                        FROM          htblticketstates AS htblticketstates_1 INNER JOIN
                                                                        htblemailtemplatesticketstates ON htblemailtemplatesticketstates.ticketstateid = htblticketstates_1.ticketstateid INNER JOIN
                                                                        htblemailtemplates ON htblemailtemplatesticketstates.templateid = htblemailtemplates.templateid RIGHT OUTER JOIN
                                                                        htblemailtemplatestickettypes LEFT OUTER JOIN
                                                                        htbltickettypes AS htbltickettypes_1 ON htblemailtemplatestickettypes.tickettypeid = htbltickettypes_1.tickettypeid ON 
                                                                        htblemailtemplates.templateid = htblemailtemplatestickettypes.templateid RIGHT OUTER JOIN 
                                                                        htblemailtemplatespriorities LEFT OUTER JOIN
                                                                        htblpriorities AS htblpriorities_1 ON htblemailtemplatespriorities.priority = htblpriorities_1.priority ON
                                                                        htblemailtemplates.templateid = htblemailtemplatespriorities.templateid
                                                        WHERE      (htblemailtemplates.outgoing = 1) AND (htblemailtemplates.replytype = @p1)" +
                    (origTemplateId == "" ? "" : " AND htblemailtemplates.templateid <> @orig") + ")) " +
                                 "ORDER BY htblticketstates.statename";
                IDbDataParameter[] parameters = new IDbDataParameter[2];
                parameters[0] = Database.NewDBParameter("@p1", context.Request["art"]);
                parameters[1] = Database.NewDBParameter("@orig", origTemplateId);
                var dt = Database.ExecuteDataset(query, parameters);
                foreach (DataRow row in dt.Rows)
                {
                    returnObject.AddedRows.Add(new[] { row["ticketstateid"].ToString(), row["statename"].ToString(), row["color"].ToString() });
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Lists priorities not used by any other template of reply type "art" that has one of the
        /// given states and one of the given types. Both id lists are parsed with int.Parse and
        /// turned into OR groups, as in TypesNotInState.
        /// </summary>
        private static void PriorityNotUsedStates()
        {
            string stateVal, typeVal;

            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            try
            {
                string origTemplateId = context.Request["origid"] ?? "";

                string ids = context.Request["stateid"];
                string[] arr = ids.Split(',');

                string idt = context.Request["typeid"];
                string[] arr2 = idt.Split(',');

                // Empty entries are skipped, so a blank list adds no state filter at all, and the
                // query then considers templates with any state.
                stateVal = "";

                foreach (string state in arr)
                {
                    if (state == "") continue;
                    if (stateVal != "") stateVal += " OR ";
                    stateVal += "htblemailtemplatesticketstates.ticketstateid = " + int.Parse(state);
                }
                if (stateVal != "")
                {
                    stateVal = " AND (" + stateVal + ")";
                }

                typeVal = "";

                foreach (string type in arr2)
                {
                    if (type == "") continue;
                    if (typeVal != "") typeVal += " OR ";
                    typeVal += "htblemailtemplatestickettypes.tickettypeid = " + int.Parse(type);
                }
                if (typeVal != "")
                {
                    typeVal = " AND (" + typeVal + ")";
                }

                string query = @"SELECT DISTINCT priority, name, color FROM htblpriorities
                                                        WHERE     (priority NOT IN
                                                        (SELECT     htblemailtemplatespriorities.priority
                                                        FROM          htblemailtemplatespriorities INNER JOIN
                                                                        htblemailtemplatestickettypes ON htblemailtemplatestickettypes.templateid = htblemailtemplatespriorities.templateid INNER JOIN
                                                                        htblemailtemplates ON htblemailtemplates.templateid = htblemailtemplatestickettypes.templateid INNER JOIN
                                                                        htblemailtemplatesticketstates ON htblemailtemplatesticketstates.templateid = htblemailtemplates.templateid
                                                        WHERE (htblemailtemplates.replytype = @p2) "
                                                         + stateVal
                                                         + typeVal
                                                         + (origTemplateId == "" ? "" : " AND htblemailtemplates.templateid <> @orig")
                                                         + ")) ORDER BY htblpriorities.name";

                var parameters = new IDbDataParameter[2];
                parameters[0] = Database.NewDBParameter("@p2", context.Request["art"]);
                parameters[1] = Database.NewDBParameter("@orig", origTemplateId);
                var dt = Database.ExecuteDataset(query, parameters);


                foreach (DataRow row in dt.Rows)
                {
                    returnObject.AddedRows.Add(new[] { row["priority"].ToString(), row["name"].ToString(), row["color"].ToString() });
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Saves a template's text and subject directly, without image handling, link changes or an
        /// audit entry.
        /// </summary>
        private static void ChangeTemplateTextIn()
        {
            var returnObject = new JsReturnObject();
            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            int id = int.Parse(context.Request["id"]);
            string text = context.Request["text"];
            string subject = context.Request["subject"];

            try
            {
                string query = "UPDATE htblemailtemplates SET text=@p1, subject=@p2 WHERE templateid=@p3";
                Database.ExecuteNonQuery(query, Database.NewDBParameter("@p1", text), Database.NewDBParameter("@p2", subject), Database.NewDBParameter("@p3", id));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }
        
        /// <summary>
        /// Reports the last test result of every account as rows of [accountid, status, address,
        /// display name, incoming message, outgoing message, last tried]. Status "2" means no
        /// server is marked as mail server, "3" that General.ServiceDown reports that server down,
        /// "4" that lasttried is empty, "0" that neither error code maps to a message, and "1"
        /// otherwise. With method = true the result is only returned; otherwise it is also written
        /// as JSON.
        /// </summary>
        public static JsReturnObject TestEmailAccounts(bool method = false, string dateformattime = "")
        {
            var returnObject = new JsReturnObject();
            // An empty dateformattime uses the user's DateFormatTime, "-1" selects the fixed
            // pattern "yyyy,MM,dd,HH,mm", and any other string is used as given.
            dateformattime = dateformattime == "" ? User.Current().DateFormatTime : dateformattime == "-1" ? "yyyy,MM,dd,HH,mm" : dateformattime;

            try
            {
                // TOP 1 picks one server marked mailserver = 1; null means none is marked, and
                // every account then gets status "2".
                object asName = Database.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers WHERE mailserver = 1");
                bool serviceDown = General.ServiceDown(asName == null ? "" : asName.ToString() );
                var dt = Database.ExecuteDataset("SELECT * FROM htblemailaccounts");

                // Two string columns are added to the in-memory table to carry the message texts
                // per row; the database is not changed.
                dt.Columns.Add("emsgincoming", typeof(string));
                dt.Columns.Add("emsgoutgoing", typeof(string));

                foreach (DataRow row in dt.Rows)
                {
                    if (asName == null)
                    {
                        returnObject.AddedRows.Add(new [] { row["accountid"].ToString(), "2", row["address"].ToString(), row["displayname"].ToString(), "", "", "" });
                        continue;
                    }
                    if (serviceDown)
                    {
                        returnObject.AddedRows.Add(new [] { row["accountid"].ToString(), "3", row["address"].ToString(), row["displayname"].ToString(), "", "", "" });
                        continue;
                    }
                    // lasttried is set to NULL by EditEmailAccount and TestEmailSettings, so an
                    // account shows status "4" until it has been tried again.
                    if (row["lasttried"].ToString() == "")
                    {
                        returnObject.AddedRows.Add(new [] { row["accountid"].ToString(),  "4",  row["address"].ToString(), row["displayname"].ToString(), "", "", "" });
                        continue;
                    }
                    // errorincoming and erroroutgoing use different numbers for the same texts:
                    // connection and login errors are 2 and 6 for incoming mail but 8 and 9 for
                    // outgoing. Outgoing codes without a case, such as 2 and 6, fall to "Unknown
                    // error.".
                    switch (int.Parse(row["errorincoming"].ToString()))
                    {
                        case 0:
                            row["emsgincoming"] = "";
                            break;
                        case 1:
                            row["emsgincoming"] = "Unknown error.";
                            break;
                        case 2:
                            row["emsgincoming"] = "Connection error.";
                            break;
                        case 3:
                            row["emsgincoming"] = "Inbox folder not found.";
                            break;
                        case 4:
                            row["emsgincoming"] = "Archive folder not found.";
                            break;
                        case 5:
                            row["emsgincoming"] = "Trash folder not found.";
                            break;
                        case 6:
                            row["emsgincoming"] = "Login error.";
                            break;
                        case 7:
                            row["emsgincoming"] = "Wrong encryption key.";
                            break;
                        default:
                            row["emsgincoming"] = "Unknown error.";
                            break;
                    }
                    switch (int.Parse(row["erroroutgoing"].ToString()))
                    {
                        case 0:
                            row["emsgoutgoing"] = "";
                            break;

                        case 1:
                            row["emsgoutgoing"] = "Unknown error.";
                            break;

                        case 3:
                            row["emsgoutgoing"] = "Inbox folder not found.";
                            break;

                        case 4:
                            row["emsgoutgoing"] = "Archive folder not found.";
                            break;

                        case 5:
                            row["emsgoutgoing"] = "Trash folder not found.";
                            break;

                        case 7:
                            row["emsgoutgoing"] = "Wrong encryption key.";
                            break;

                        case 8:
                            row["emsgoutgoing"] = "Connection error.";
                            break;

                        case 9:
                            row["emsgoutgoing"] = "Login error.";
                            break;

                        case 10:
                            row["emsgoutgoing"] = "Security error";
                            break;

                        case 11:
                            row["emsgoutgoing"] = "User password or/and SSL error.";
                            break;

                        default:
                            row["emsgoutgoing"] = "Unknown error.";
                            break;
                    }

                    // If there is no error in in or outgoing respons it's ok
                    if (row["emsgincoming"].ToString() == "" && row["emsgoutgoing"].ToString() == "")
                        returnObject.AddedRows.Add(new[] { row["accountid"].ToString(), "0", row["address"].ToString(), row["displayname"].ToString(), "", "",
                                                           ((DateTime) row["lasttried"]).ToString(dateformattime) });
                    else
                        returnObject.AddedRows.Add(new[] { row["accountid"].ToString(), "1", row["address"].ToString(), row["displayname"].ToString(),
                                                           row["emsgincoming"].ToString(), row["emsgoutgoing"].ToString(),
                                                           ((DateTime) row["lasttried"]).ToString(dateformattime) });
                }
            }
            catch (Exception ex)
            {
                // This catch does not write to the error log file, unlike the other handlers.
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            // method = true is for callers that want the object; the JSON is then not written to
            // the page.
            if (!method)
            {
                var page = (System.Web.UI.Page)HttpContext.Current.Handler;
                page.Response.Write(returnObject.GetJson());
            }

            return returnObject;
        }
        

        /// <summary>
        /// Tests an account with the posted values: logs in over IMAP with the configured timeout,
        /// checks the archive, inbox and trash folders (creating missing ones), then opens a TCP
        /// connection to the SMTP server and expects a greeting containing "220". It returns
        /// ["1","ok"] on success or ["0", message] at the first failure. Errors while reading the
        /// folder list are not caught here and reach the caller.
        /// </summary>
        private static string[] testIncomingSPOP3(string incomingServer, bool ssl, string username, string password, int receivingPort, string inboxfolders, string archivefolder, string SMTPserver, int SMTPport, string trashFolder, string encoded)
        {
            var context = HttpContext.Current;
            string psswrd;
            CredentialCipher mc = ((CredentialEncryption)context.Application["CredentialEncryption"]).GetCipher();
            int? CredentialEncryptionHash = (context.Application["CredentialEncryption"] as CredentialEncryption).credentialEncryptionHash;

            // encoded "1" means the password field holds the stored ciphertext, which is decrypted
            // with the current key hash; otherwise it is the plain text just typed.
            if (encoded == "1")
            {
                psswrd = mc.Decrypt(password, CredentialEncryptionHash);
            }
            else
            {
                psswrd = password;
            }

            using (Imap imap = new Imap())
            {
                #region Connecting and getting folder list
                string folderlist;
                try
                {
                    // timeout in htblemailsetup is in seconds, so 30 becomes 30000 for Rebex's
                    // millisecond Timeout.
                    imap.Timeout = int.Parse(Database.ExecuteScalar("SELECT timeout FROM htblemailsetup").ToString()) * 1000;
                    // ssl true selects implicit TLS on the given port; false connects without
                    // encryption.
                    imap.Connect(incomingServer, receivingPort, ssl ? SslMode.Implicit : SslMode.None);
                    imap.Login(username, psswrd);
                }
                catch (Exception ex)
                {
                    // Connect and login errors return the exception message as the result instead
                    // of throwing.
                    return new[] { "0", ex.Message };
                }
                // The folder names are joined with ", " and appended to each folder error message.
                var folders = imap.GetFolderList();
                folderlist = "";
                foreach (ImapFolder folder in folders)
                {
                    if (folderlist != "") folderlist += ", ";
                    folderlist += folder.Name;
                }
                #endregion

                #region Checking if folders exist and if they can be created on the server
                // archivefolder and inboxfolders may hold several comma-separated names. A missing
                // folder is created, and only a failed create reports an error, listing the
                // existing folder names.
                foreach (string iff in archivefolder.Split(','))
                {
                    if (!imap.FolderExists(iff))
                        try
                        {
                            imap.CreateFolder(iff);
                        }
                        catch
                        {
                            return new[] { "0", "Archive folder '" + iff + "' not found. Possible foldernames are: " + folderlist };
                        }
                }
                foreach (string iff in inboxfolders.Split(','))
                {
                    if (!imap.FolderExists(iff))
                        try
                        {
                            imap.CreateFolder(iff);
                        }
                        catch
                        {
                            return new[] { "0", "Inbox folder '" + iff + "' not found. Possible foldernames are: " + folderlist };
                        }
                }
                // The trash folder is a single name, not a list.
                if (!imap.FolderExists(trashFolder))
                    try
                    {
                        imap.CreateFolder(trashFolder);
                    }
                    catch
                    {
                        return new[] { "0", "The folder '" + trashFolder + "' not found. Possible foldernames are: " + folderlist };
                    }
                #endregion

                // The SMTP check is a bare TCP connect: no SMTP commands are sent, and the
                // connection closes when the using block ends.
                using (TcpClient client = new TcpClient())
                {
                    try
                    {
                        client.Connect(SMTPserver, SMTPport);
                        if (client.Connected)
                        {
                            var stream = client.GetStream();
                            var reader = new StreamReader(stream);
                            // Only the first line from the server is read; a reply without "220"
                            // is reported as a connection failure. When Connected is false nothing
                            // is checked and the test goes on to success.
                            if (!reader.ReadLine().Contains("220"))
                                return new[] { "0", "Cannot connect to the SMTP server '" + SMTPserver + "' on port " + SMTPport + "." };
                        }
                    }
                    catch (Exception ex)
                    {
                        return new[] { "0", "Cannot connect to the SMTP server '" + SMTPserver + "' on port " + SMTPport + ". " + ex.Message };
                    }
                }
            }

            return new[] { "1", "ok" };
        }

        /// <summary>
        /// Runs testIncomingSPOP3 with the form values and returns only its message ("ok" or the
        /// failure text) as one row; the success flag itself is not sent. The ports go through
        /// int.Parse, so an empty port field becomes an error response.
        /// </summary>
        private static void TestEmailAccount()
        {
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            try
            {

                var return2 = testIncomingSPOP3(context.Request["mailserver"], context.Request["ssl"] == "1", context.Request["username"], context.Request["password"], int.Parse(context.Request["serverport"].ToString()), context.Request["inboxfolders"], context.Request["archivefolder"], context.Request["SMTPserver"], int.Parse(context.Request["SMTPport"].ToString()), context.Request["trashfolder"], context.Request["encoded"]);

                returnObject.AddedRows.Add(new[] { return2[1] });
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Creates a dispatching rule with conditions and actions from a form whose rows are
        /// numbered 1..nrofconditions and 1..nrofactions; numbers without a type field in the
        /// request are skipped. The rule goes last in sort order and starts enabled. Action type 6
        /// creates a task with its agents, 7 stores a follow-up value, 8 stores a fixed 1, and any
        /// other type stores the posted actionaction value.
        /// </summary>
        private static void AddRule()
        {
            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var returnObject = new JsReturnObject();

            try
            {
                string name = context.Request["name"];
                string desc = context.Request["description"];
                int nrconditions = int.Parse(context.Request["nrofconditions"]);
                int nractions = int.Parse(context.Request["nrofactions"]);
                bool stopDisp = (context.Request["stopdispatching"] ?? "") == "on";

                // Nothing is saved unless the name is not empty and chksm checks out against the
                // name joined with the first condition's text; otherwise the response is an empty
                // success.
                if (name != "" && General.ValidChecksum(context.Request["chksm"], name + context.Request["conditiontext1"]))
                {

                    int sortOrder = 0;
                    try
                    {
                        // MAX(sortorder) + 1 puts the rule last. On an empty table the scalar does
                        // not parse, or ToString throws and the empty catch swallows it; either
                        // way sortOrder stays 0 and the first rule gets 1.
                        int.TryParse(Database.ExecuteScalar("SELECT MAX(sortorder) FROM htblspecialrules").ToString(), out sortOrder);
                    }
                    catch { }

                    const string query = "INSERT INTO htblspecialrules (name, description, sortorder, stopdispatching, enabled) VALUES (@p1, @p2, @p3, @p4, 1)";
                    int insertedIndex;
                    // ++sortOrder increments before the value is passed, so the stored order is
                    // the maximum plus one.
                    Database.ExecuteInsert(query, out insertedIndex, Database.NewDBParameter("@p1", name), Database.NewDBParameter("@p2", desc), Database.NewDBParameter("@p3", ++sortOrder), Database.NewDBParameter("@p4", stopDisp ? 1 : 0));

                    AuditLog.Log(2, "Added new ticket dispatching rule: '" + name + "'. (Ticket dispatching)", name, User.Current());


                    // i runs from 1 up to and including the posted count.
                    for (int i = 1; i <= nrconditions; i++)
                    {
                        if (context.Request["conditiontype" + i.ToString()] != null)
                        {
                            const string condQuery = "INSERT INTO htblspecialrulesconditions (ruleid, type, condition, text) VALUES (@p1,@p2,@p3,@p4)";
                            Database.ExecuteDataset(condQuery, Database.NewDBParameter("@p1", insertedIndex), Database.NewDBParameter("@p2", context.Request["conditiontype" + i.ToString()]), Database.NewDBParameter("@p3", context.Request["conditioncondition" + i.ToString()]), Database.NewDBParameter("@p4", context.Request["conditiontext" + i.ToString()]));
                        }
                    }
                    for (int i = 1; i <= nractions; i++)
                    {
                        if (context.Request["actiontype" + i.ToString()] != null)
                        {
                            // A task action needs an event type, otherwise a CustomException stops
                            // the loop; the rule row and the rows inserted before that point
                            // remain in the database.
                            if (context.Request["actiontype" + i.ToString()] == "6")
                            {
                                if (context.Request["tasktypeselect" + i.ToString()] == null)
                                    throw new CustomException("No event type selected. If there are none, please create one at 'Configuration > General Settings'");
                                const string taskQuery = "INSERT INTO htblspecialrulestasks (ruleid, typeid, minutesdelay, minutesrequired, title, description, allday, showtoteam) VALUES (@p1,@p3,@p4,@p5,@p6,@p7,@p8,@p9)";
                                int tasktypeid;
                                // ExecuteInsert puts the new task row's id into tasktypeid, and
                                // the agent rows below use it as ruletaskid.
                                Database.ExecuteInsert(taskQuery, out tasktypeid, Database.NewDBParameter("@p1", insertedIndex),
                                                                Database.NewDBParameter("@p3", context.Request["tasktypeselect" + i.ToString()]),
                                                                Database.NewDBParameter("@p4", context.Request["taskdelay" + i.ToString()]),
                                                                Database.NewDBParameter("@p5", context.Request["taskrequired" + i.ToString()]),
                                                                Database.NewDBParameter("@p6", context.Request["tasktitle" + i.ToString()]),
                                                                Database.NewDBParameter("@p7", context.Request["taskdescription" + i.ToString()]),
                                                                Database.NewDBParameter("@p8", context.Request["allday" + i.ToString()] == "on" ? 1 : 0),
                                                                Database.NewDBParameter("@p9", context.Request["showtoteam" + i.ToString()] == "on" ? 1 : 0)
                                  );
                                // assigned agents
                                string as_agents = context.Request["agents" + i.ToString()];
                                // agentsN is a comma list of "agentid;teamid" pairs: "12;3,15;4"
                                // gives two htblspecialrulestaskagents rows, (12, 3) and (15, 4),
                                // for the new task.
                                string[] agents = as_agents.Split(',');
                                foreach (string aa in agents)
                                {
                                    string[] ava1 = aa.Split(';');
                                    int aid = int.Parse(ava1[0]);
                                    int tid = int.Parse(ava1[1]);
                                    const string agQuery = "INSERT INTO htblspecialrulestaskagents (ruletaskid,agentid,agentteamid) VALUES (@taskid, @agentid, @teamid)";
                                    Database.ExecuteNonQuery(agQuery, Database.NewDBParameter("@taskid", tasktypeid),
                                                                Database.NewDBParameter("@agentid", aid),
                                                                Database.NewDBParameter("@teamid", tid));
                                }
                            }
                            else if (context.Request["actiontype" + i.ToString()] == "7")
                            {
                                const string actQuery = "INSERT INTO htblspecialrulesactions (ruleid, type, typeid) VALUES (@p1,@p2,@p3)";
                                Database.ExecuteDataset(actQuery, Database.NewDBParameter("@p1", insertedIndex),
                                                                  Database.NewDBParameter("@p2", 7),
                                                                  Database.NewDBParameter("@p3", context.Request["followuptype" + i.ToString()] == "0" ? "-99999" : context.Request["followupdays" + i.ToString()] )
                                  );
                            }
                            else if (context.Request["actiontype" + i.ToString()] == "8")
                            {
                                const string actQuery = "INSERT INTO htblspecialrulesactions (ruleid, type, typeid) VALUES (@p1,@p2,@p3)";
                                Database.ExecuteDataset(actQuery, Database.NewDBParameter("@p1", insertedIndex),
                                                                  Database.NewDBParameter("@p2", 8),
                                                                  Database.NewDBParameter("@p3",  1)
                                  );
                            }
                            else
                            {
                                const string actQuery = "INSERT INTO htblspecialrulesactions (ruleid, type, typeid) VALUES (@p1,@p2,@p3)";
                                Database.ExecuteDataset(actQuery, Database.NewDBParameter("@p1", insertedIndex),
                                                                  Database.NewDBParameter("@p2", context.Request["actiontype" + i.ToString()]),
                                                                  Database.NewDBParameter("@p3", context.Request["actionaction" + i.ToString()])
                                  );
                            }

                        }
                    }

                    // Row for the rules table: id, name, description, move arrows, an enabled
                    // checkbox already ticked (the rule was inserted enabled), the
                    // stop-dispatching checkbox, then the edit link.
                    var returnRow = new[] { insertedIndex.ToString(), name, desc, "<a href=\"#\" class=\"down\"><img src=\"" + General.PathPrefix() + "img/ContextMenu/arrow_down.png\" /></a><a href=\"#\" class=\"up\"><img src=\"" + General.PathPrefix() + "img/ContextMenu/arrow_up.png\" /></a>",
                                            "<input type=\"checkbox\" title=\"enabled\" name=\"enabled\" checked=\"checked\"/>",
                                            "<input type=\"checkbox\" title=\"stopdispatching\" name=\"stopdispatching\" " + (stopDisp ? "checked=\"checked\"" : "") + "/>", "<a href=\"#\" class=\"editdispatchingrule\" rel=\"" + insertedIndex + "\"><img alt=\"\" src=\"" + General.PathPrefix() + "images/edit.png\"/></a>"
                        };

                    returnObject.AddedRows.Add(returnRow);
                }



            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }



            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Returns a lookup list chosen by type: 1 ticket types, 2 states, 3 priorities, 4 teams, 5
        /// agents (users with userid above 0, with their active flag). ReturnValues maps each id
        /// string to {id, name} plus active for agents; any other type returns no ReturnValues.
        /// </summary>
        private static void GetData()
        {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();

            string query = "";

            int type = int.Parse(context.Request["type"]);

            try
            {
                switch (type)
                {
                    case 1:							// type
                        query = "SELECT tickettypeid AS id, typename AS name FROM htbltickettypes ORDER BY name";
                        break;

                    case 2:							// state
                        query = "SELECT ticketstateid AS id, statename AS name FROM htblticketstates ORDER BY name";
                        break;

                    case 3:							// priority
                        query = "SELECT priority AS id, name AS name FROM htblpriorities ORDER BY name";
                        break;

                    case 4:							// team
                        query = "SELECT teamid AS id, teamname AS name FROM htblteams ORDER BY name";
                        break;

                    case 5:							// agent
                        query = @"SELECT htblagents.agentid AS id, htblusers.name, htblagents.active
                                    FROM htblagents JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 ORDER BY htblusers.name";
                        break;
                }

                if (query != "")
                {
                    DataTable dt = Database.ExecuteDataset(query);

                    Dictionary<string, object> returnValues = new Dictionary<string, object>();

                    foreach (DataRow row in dt.Rows)
                    {
                        Dictionary<string, object> fields = new Dictionary<string, object>();

                        fields.Add("id", row["id"].ToString());
                        // (string)row["name"] throws for a NULL name, and a duplicate id would
                        // throw on Add; either ends as an error response with no list.
                        fields.Add("name", (string)row["name"]);

                        if (type == 5)
                            fields.Add("active", (bool)row["active"]);

                        returnValues.Add(row["id"].ToString(), fields);
                    }

                    returnObject.ReturnValues = returnValues;
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Reads the rule name, deletes the rule by id and logs the deletion with that name.
        /// </summary>
        private static void DeleteRule()
        {
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            try
            {
                int ruleid = int.Parse(context.Request["ruleid"]);
                string name = (string)Database.ExecuteScalar("Select name from htblspecialrules where ruleid=@p1", Database.NewDBParameter("@p1", ruleid));

                const string sql = "DELETE FROM htblspecialrules WHERE ruleid=@p1";
                Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", ruleid));

                AuditLog.Log(3, "Deleted ticket dispatching rule: '" + name + "'. (E-mail account)", name, User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Inline edit from the rules table. Name and description are taken from their own fields
        /// when posted, otherwise both fall back to "value", so a request carrying only value
        /// writes it into both columns. On failure originalvalue is returned as the row.
        /// </summary>
        private static void DispatchingEdit()
        {
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            try
            {
                int ruleid = int.Parse(context.Request["ruleid"]);
                string name = context.Request["name"] ?? context.Request["value"];
                string description = context.Request["description"] ?? context.Request["value"];

                string oquery = "Select name from htblspecialrules where ruleid=@p1";
                string onames = (string)Database.ExecuteScalar(oquery, Database.NewDBParameter("@p1", ruleid));

                const string sql = "UPDATE htblspecialrules SET name=@p1, description=@p2 WHERE ruleid=@p3";
                Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", name), Database.NewDBParameter("@p2", description), Database.NewDBParameter("@p3", ruleid));

                returnObject.AddedRows.Add(new[] { context.Request["value"] });
                AuditLog.Log(1, "Altered ticket dispatching rule: '" + onames + "'. (Ticket dispatching)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Saves the full rule form. After the same name and checksum test as AddRule it updates
        /// name, description and stop-dispatching, deletes all conditions, actions and tasks of the
        /// rule and inserts them again from the form, as AddRule does. The response has three
        /// one-cell rows: name, description, and "1" or "0" for stop dispatching.
        /// </summary>
        private static void DispatchingEditRule()
        {
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            try
            {
                string name = context.Request["name"];
                string description = context.Request["description"];
                int nrconditions = int.Parse(context.Request["nrofconditions"]);
                int nractions = int.Parse(context.Request["nrofactions"]);
                int id = int.Parse(context.Request["id"]);
                bool stopDispatching = (context.Request["stopdispatching"] ?? "") == "on";


                if (name != "" && General.ValidChecksum(context.Request["chksm"], name + context.Request["conditiontext1"]))
                {
                    string oquery = "Select name from htblspecialrules where ruleid=@p1";
                    string onames = (string)Database.ExecuteScalar(oquery, Database.NewDBParameter("@p1", id));

                    const string query = "UPDATE htblspecialrules SET name=@p1, description=@p2, stopdispatching=@p5 WHERE ruleid=@p4";
                    Database.ExecuteNonQuery(query, Database.NewDBParameter("@p1", name), Database.NewDBParameter("@p2", description), Database.NewDBParameter("@p4", id), Database.NewDBParameter("@p5", stopDispatching ? 1 : 0));
                    // Conditions, actions and tasks are rebuilt from scratch, so the form must
                    // post every row of the rule, not only the changed ones.
                    const string condQuery = "DELETE FROM htblspecialrulesconditions WHERE ruleid=@p1";
                    Database.ExecuteNonQuery(condQuery, Database.NewDBParameter("@p1", id));
                    const string actQuery = "DELETE FROM htblspecialrulesactions WHERE ruleid=@p1";
                    Database.ExecuteNonQuery(actQuery, Database.NewDBParameter("@p1", id));
                    const string taskQuery = "DELETE FROM htblspecialrulestasks WHERE ruleid=@p1";
                    Database.ExecuteNonQuery(taskQuery, Database.NewDBParameter("@p1", id));
                    

                    AuditLog.Log(1, "Altered ticket dispatching rule: '" + onames + "'. (Ticket dispatching)", User.Current());

                    var cquery = "INSERT INTO htblspecialrulesconditions (ruleid, type, condition, text) VALUES (@p1,@p2,@p3,@p4)";
                    for (int i = 1; i <= nrconditions; i++)
                    {
                        if (context.Request["conditiontype" + i.ToString()] != null)
                        {
                            Database.ExecuteDataset(cquery, Database.NewDBParameter("@p1", id), Database.NewDBParameter("@p2", context.Request["conditiontype" + i.ToString()]), Database.NewDBParameter("@p3", context.Request["conditioncondition" + i.ToString()]), Database.NewDBParameter("@p4", context.Request["conditiontext" + i.ToString()]));
                        }
                    }
                    for (int i = 1; i <= nractions; i++)
                    {
                        if (context.Request["actiontype" + i.ToString()] != null)
                        {
                            if (context.Request["actiontype" + i.ToString()] == "6")
                            {
                                const string taskQuerys = "INSERT INTO htblspecialrulestasks (ruleid, typeid, minutesdelay, minutesrequired, title, description, allday, showtoteam) VALUES (@p1,@p3,@p4,@p5,@p6,@p7,@p8,@p9)";
                                int tasktypeid;
                                Database.ExecuteInsert(taskQuerys, out tasktypeid, Database.NewDBParameter("@p1", id),
                                                                Database.NewDBParameter("@p3", context.Request["tasktypeselect" + i.ToString()]),
                                                                Database.NewDBParameter("@p4", context.Request["taskdelay" + i.ToString()]),
                                                                Database.NewDBParameter("@p5", context.Request["taskrequired" + i.ToString()]),
                                                                Database.NewDBParameter("@p6", context.Request["tasktitle" + i.ToString()]),
                                                                Database.NewDBParameter("@p7", context.Request["taskdescription" + i.ToString()]),
                                                                Database.NewDBParameter("@p8", context.Request["allday" + i.ToString()] == "on" ? 1 : 0),
                                                                Database.NewDBParameter("@p9", context.Request["showtoteam" + i.ToString()] == "on" ? 1 : 0)
                                  );

                                // assigned agents
                                string as_agents = context.Request["agents" + i.ToString()];
                                string[] agents = as_agents.Split(',');
                                foreach (string aa in agents)
                                {
                                    string[] ava1 = aa.Split(';');
                                    int aid = int.Parse(ava1[0]);
                                    int tid = int.Parse(ava1[1]);
                                    const string agQuery = "INSERT INTO htblspecialrulestaskagents (ruletaskid,agentid,agentteamid) VALUES (@taskid, @agentid, @teamid)";
                                    Database.ExecuteNonQuery(agQuery, Database.NewDBParameter("@taskid", tasktypeid),
                                                                Database.NewDBParameter("@agentid", aid),
                                                                Database.NewDBParameter("@teamid", tid));
                                }
                            }
                            else if (context.Request["actiontype" + i.ToString()] == "7")
                            {
                                const string actQuerys = "INSERT INTO htblspecialrulesactions (ruleid, type, typeid) VALUES (@p1,@p2,@p3)";
                                // The type comes from the request here, and in this branch it is
                                // "7".
                                Database.ExecuteDataset(actQuerys, Database.NewDBParameter("@p1", id),
                                                                  Database.NewDBParameter("@p2", context.Request["actiontype" + i.ToString()]),
                                                                  Database.NewDBParameter("@p3", context.Request["followuptype" + i.ToString()] == "0" ? "-99999" : context.Request["followupdays" + i.ToString()]));
                            }
                            else if (context.Request["actiontype" + i.ToString()] == "8")
                            {
                                const string actQuerys = "INSERT INTO htblspecialrulesactions (ruleid, type, typeid) VALUES (@p1,@p2,@p3)";
                                Database.ExecuteDataset(actQuerys, Database.NewDBParameter("@p1", id),
                                                                  Database.NewDBParameter("@p2", 8),
                                                                  Database.NewDBParameter("@p3", 1));
                            }
                            else
                            {
                                const string actQuerys = "INSERT INTO htblspecialrulesactions (ruleid, type, typeid) VALUES (@p1,@p2,@p3)";
                                Database.ExecuteDataset(actQuerys, Database.NewDBParameter("@p1", id),
                                                                  Database.NewDBParameter("@p2", context.Request["actiontype" + i.ToString()]),
                                                                  Database.NewDBParameter("@p3", context.Request["actionaction" + i.ToString()]));
                            }

                        }
                    }

                    returnObject.AddedRows.Add(new[] { name });
                    returnObject.AddedRows.Add(new[] { description });
                    returnObject.AddedRows.Add(new[] { stopDispatching ? "1" : "0" });
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Renumbers sortorder from the posted order: ids "5,2,9" give rule 5 the value 1, rule 2
        /// the value 2 and rule 9 the value 3. Rules not in the list keep their old numbers.
        /// </summary>
        private static void DispatchingSort()
        {
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            string ts = context.Request["ids"];
            string[] arr = ts.Split(',');

            try
            {
                int id = 1;
                foreach (string sid in arr)
                {
                    const string query = "UPDATE htblspecialrules SET sortorder = @p1 WHERE ruleid = @p2";
                    Database.ExecuteNonQuery(query, Database.NewDBParameter("@p1", id), Database.NewDBParameter("@p2", sid));
                    id++;
                }

                AuditLog.Log(1, "Altered 'dispatching rules' positions. (Ticket dispatching)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// One checkbox toggle per request: when "enabled" is present that column is set, otherwise
        /// stopdispatching. "1" stores true and anything else false; the audit entry records the
        /// old and the new value.
        /// </summary>
        private static void DispatchingEditChecks()
        {
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            try
            {
                if (context.Request["enabled"] != null)
                {
                    const string enabledQuery = "Select enabled from htblspecialrules where ruleid = @ruleid";
                    bool prev = (bool)Database.ExecuteScalar(enabledQuery, Database.NewDBParameter("@ruleid", context.Request["ruleid"]));
                    const string nameQuery = "Select name from htblspecialrules where ruleid = @ruleid" ;
                    string name = (string)Database.ExecuteScalar(nameQuery, Database.NewDBParameter("@ruleid", context.Request["ruleid"]));

                    const string query = "UPDATE htblspecialrules SET enabled = @p1 WHERE ruleid = @p2";
                    Database.ExecuteNonQuery(query, Database.NewDBParameter("@p1", context.Request["enabled"] == "1"), Database.NewDBParameter("@p2", context.Request["ruleid"]));

                    AuditLog.Log(1, "Altered 'Enabled' checkbox in rules table, row '" + name + "'.", prev, Convert.ToBoolean(int.Parse(context.Request["enabled"])), User.Current(), "checkbox");
                }
                else
                {
                    const string stopdispatchingBeforeQuery = "Select stopdispatching from htblspecialrules WHERE ruleid = @ruleid";
                    bool prev = (bool)Database.ExecuteScalar(stopdispatchingBeforeQuery, Database.NewDBParameter("@ruleid", context.Request["ruleid"]));
                    const string nameQuery = "Select name from htblspecialrules where ruleid = @ruleid";
                    string name = (string)Database.ExecuteScalar(nameQuery, Database.NewDBParameter("@ruleid", context.Request["ruleid"]));

                    const string query = "UPDATE htblspecialrules SET stopdispatching = @p1 WHERE ruleid = @p2";
                    Database.ExecuteNonQuery(query, Database.NewDBParameter("@p1", context.Request["stopdispatching"] == "1"), Database.NewDBParameter("@p2", context.Request["ruleid"]));

                    AuditLog.Log(1, "Altered 'Stop processing' checkbox in rules table, row '" + name + "'.", prev, Convert.ToBoolean(int.Parse(context.Request["stopdispatching"])), User.Current(), "checkbox");
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Label for a template's replytype, used in the template table rows; any value outside "1"
        /// to "8" gives "Undefined".
        /// </summary>
        public static string GetReplyType(string type)
        {
            switch(type)
            {
                case "1":
                    return "Ticket creation (Sent to user)";
                case "2":
                    return "Agent assigned (sent to user)";
                case "3":
                    return "Agent assigned / subscribed (sent to agent)";
                case "4":
                    return "User update (sent to agent and user)";
                case "5":
                    return "Agent update (sent to agent and user)";
                case "6":
                    return "State change (sent to agent and user)";
                case "7":
                    return "Ticket creation (sent to all agents of team, if unassigned)";
                case "8":
                    return "Team change (sent to all agents of team, if unassigned)";
                default:
                    return "Undefined";
            }
        }

        /// <summary>
        /// Creates an automatic-close rule with three time steps, each a number plus a unit flag (1
        /// means days, anything else hours), two mail flags and two messages, linked to the posted
        /// types and states. Driver1 runs first on the posted values to set the autoclose stage of
        /// the matching tickets. An empty type or state list makes its int.Parse throw, so such a
        /// rule is rejected before anything is stored.
        /// </summary>
        private static void AutomaticCloseAdd()
        {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();

            try
            {
                // time1a to time3a are the step numbers, time1b to time3b the unit flags.
                int t1 = int.Parse(context.Request["time1a"]);
                int t2 = int.Parse(context.Request["time2a"]);
                int t3 = int.Parse(context.Request["time3a"]);

                int d1 = int.Parse(context.Request["time1b"]);
                int d2 = int.Parse(context.Request["time2b"]);
                int d3 = int.Parse(context.Request["time3b"]);

                // The mail checkboxes arrive as "on" when ticked; the inline change handler sends
                // 0 or 1 instead.
                int m1 = (context.Request["mail1"] ?? "") == "on" ? 1 : 0;
                int m2 = (context.Request["mail2"] ?? "") == "on" ? 1 : 0;

                string msg1 = context.Request["message1"];
                string msg2 = context.Request["message2"];

                string t4 = context.Request["showntypes"];
                string[] showntypes = t4.Split(',');

                string t5 = context.Request["shownstates"];
                string[] shownstates = t5.Split(',');

                // Driver1 updates tickets, not the new rule, and takes the posted lists because
                // the link rows for this rule do not exist yet.
                Driver1(t1, t2, t3, d1, d2, d3, showntypes, shownstates);

                int id = 0;

                // lastedited is filled by the database with GETDATE().
                const string query = "INSERT htblautomaticclose (time1,time2,time3,day1,day2,day3,mail1,mail2,message1,message2,lastedited) VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,GETDATE())";
                Database.ExecuteInsert(query, out id, 
                                 Database.NewDBParameter("@p1", t1),
                                 Database.NewDBParameter("@p2", t2),
                                 Database.NewDBParameter("@p3", t3),
                                 Database.NewDBParameter("@p4", d1),
                                 Database.NewDBParameter("@p5", d2),
                                 Database.NewDBParameter("@p6", d3),
                                 Database.NewDBParameter("@p7", m1),
                                 Database.NewDBParameter("@p8", m2),
                                 Database.NewDBParameter("@p9", msg1),
                                 Database.NewDBParameter("@p10", msg2)
                    );


                AuditLog.Log(2, "Added new automatic ticket closing rule. (Automatic ticket closing)", User.Current());


                // Ad the enabled types and states
                foreach (string showttype in showntypes)
                {
                    // No empty-list test is needed here, since Driver1 has already thrown for an
                    // empty entry.
                    string typequery = "INSERT htblautomaticclosetickettypes (autocloseid, tickettypeid) VALUES (@p1, @p2)";
                    Database.ExecuteNonQuery(typequery, Database.NewDBParameter("@p1", id), Database.NewDBParameter("@p2", showttype));
                }
                foreach (string showstat in shownstates)
                {
                    string statquery = "INSERT htblautomaticcloseticketstates (autocloseid, ticketstateid) VALUES (@p1, @p2)";
                    Database.ExecuteNonQuery(statquery, Database.NewDBParameter("@p1", id), Database.NewDBParameter("@p2", showstat));
                }

                const string squery = "SELECT htbltickettypes.tickettypeid, htbltickettypes.typename, htbltickettypes.icon FROM htbltickettypes INNER JOIN htblautomaticclosetickettypes ON \r\n                         htbltickettypes.tickettypeid = htblautomaticclosetickettypes.tickettypeid WHERE htblautomaticclosetickettypes.autocloseid = @p1";
                DataTable content = Database.ExecuteDataset(squery, Database.NewDBParameter("@p1", id));

                string typestring = "";
                foreach (DataRow row in content.Rows)
                {
                    if (typestring != "") typestring += ", ";
                    typestring += row["typename"];
                }

                string ltypestring = "";
                int count = 0;
                foreach (DataRow row in content.Rows)
                {
                    // Same first-three-then-", ..." summary as the template cells, built with div
                    // elements.
                    if (count == 3)
                    {
                        ltypestring += "<div>, ...</div>";
                        break;

                    }
                    else
                    {
                        count++;
                    }

                    if (ltypestring != "") ltypestring += "<div>, </div>";
                    ltypestring = ltypestring + "<div><div style=\"background: url('" + General.PathPrefix() + "helpdesk/icons/" + row["icon"]
                                    + "') 0px 0px no-repeat; padding-left: 18px; color: "
                                    + CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Color, row["tickettypeid"].ToString(), null)
                                    + ";\">" + row["typename"] + "</div></div>";
                }
                // The title holds the full comma list and the body the shortened coloured list.
                string typehtml = "<div title=\"" + typestring + "\">" + ltypestring + "</div>";


                const string tquery = "SELECT htblticketstates.ticketstateid, htblticketstates.statename, htblticketstates.color FROM htblticketstates INNER JOIN htblautomaticcloseticketstates ON \r\n                         htblticketstates.ticketstateid = htblautomaticcloseticketstates.ticketstateid WHERE htblautomaticcloseticketstates.autocloseid = @p1";
                DataTable totto = Database.ExecuteDataset(tquery, Database.NewDBParameter("@p1", id));

                string statestring = "";
                foreach (DataRow row in totto.Rows)
                {
                    if (statestring != "") statestring += ", ";
                    statestring += row["statename"];
                }

                string lstatestring = "";
                count = 0;
                foreach (DataRow row in totto.Rows)
                {
                    if (count == 3)
                    {
                        lstatestring += "<div>, ...</div>";
                        break;

                    }
                    else
                    {
                        count++;
                    }

                    if (lstatestring != "") lstatestring += "<div>, </div>";
                    lstatestring = lstatestring + "<div><div style=\"color: " + row["color"] + ";\">" +
                                      row["statename"]  +
                                       "</div></div>";
                }
                string statehtml = "<div title=\"" + statestring + "\">" + lstatestring + "</div>";

                // Row shape: id, states cell, types cell, then for each step a number box with an
                // hours/days select, with mail checkboxes after steps one and two and a message
                // link after each step; the third link uses the translate icon.
                var returnRow = new[] { id.ToString(), statehtml, typehtml, 
                                        "<input type=\"text\" value=\"" + t1 + "\" style=\"width: 50px; float: left; margin-left: 5px;\" title=\"time1a\" class=\"actime1 stylish\"/>" +
                                        "<select style=\"width: 60px; float: left; margin-left: 5px;\" title=\"time1b\" class=\"acday1\"><option value=\"0\">hours</option><option value=\"1\" " + (d1 == 1 ? "selected=\"selected\"" : "")  + ">days</option></select>",
                                        "<input type=\"checkbox\" title=\"mail1\" class=\"acmail1\" " + (m1 == 1 ? "checked=\"checked\"" : "") + "/>",
                                        "<a class=\"alteritemlanguages\" data-type=\"autoclosemessage\" data-id=\"" + id + "\" href=\"#\"><img alt=\"\" src=\"" + General.PathPrefix() + "images/edit.png\" width=\"16\" height=\"16\"/></a>",
                                        "<input type=\"text\" value=\"" + t2 + "\" style=\"width: 50px; float: left; margin-left: 5px;\" title=\"time2a\" class=\"actime2 stylish\"/>" +
                                        "<select style=\"width: 60px; float: left; margin-left: 5px;\" title=\"time2b\" class=\"acday2\"><option value=\"0\">hours</option><option value=\"1\" " + (d2 == 1 ? "selected=\"selected\"" : "")  + ">days</option></select>",
                                        "<input type=\"checkbox\" title=\"mail2\" class=\"acmail2\" " + (m2 == 1 ? "checked=\"checked\"" : "") + "/>",
                                        "<a class=\"alteritemlanguages\" data-type=\"autoclosemessage\" data-id=\"" + id + "\" href=\"#\"><img alt=\"\" src=\"" + General.PathPrefix() + "images/edit.png\" width=\"16\" height=\"16\"/></a>",
                                        "<input type=\"text\" value=\"" + t3 + "\" style=\"width: 50px; float: left; margin-left: 5px;\" title=\"time3a\" class=\"actime3 stylish\"/>" +
                                        "<select style=\"width: 60px; float: left; margin-left: 5px;\" title=\"time3b\" class=\"acday3\"><option value=\"0\">hours</option><option value=\"1\" " + (d3 == 1 ? "selected=\"selected\"" : "")  + ">days</option></select>",
                                        "<a class=\"alteritemlanguages\" data-type=\"autoclosemessage\" data-id=\"" + id + "\" href=\"#\"><img alt=\"\" src=\"" + General.PathPrefix() + "images/translate.png\" width=\"16\" height=\"16\"/></a>"
                                      };

                returnObject.AddedRows.Add(returnRow);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Saves the step numbers, units and mail flags of an existing rule. Its current types and
        /// states are read from the link tables and passed to Driver1 with the new times, so the
        /// ticket stages are recalculated before the update. The old mail flags are compared
        /// afterwards for the audit log.
        /// </summary>
        private static void AutomaticCloseChange()
        {
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            try
            {
                // The inline edit sends plain numbers: times, units, and mail1 and mail2 as 0 or
                // 1.
                int t1 = int.Parse(context.Request["time1"]);
                int t2 = int.Parse(context.Request["time2"]);
                int t3 = int.Parse(context.Request["time3"]);

                int d1 = int.Parse(context.Request["day1"]);
                int d2 = int.Parse(context.Request["day2"]);
                int d3 = int.Parse(context.Request["day3"]);

                int m1 = int.Parse(context.Request["mail1"]);
                int m2 = int.Parse(context.Request["mail2"]);

                int id = int.Parse(context.Request["id"]);

                const string query = @"SELECT htblautomaticcloseticketstates.ticketstateid FROM htblautomaticclose INNER JOIN htblautomaticcloseticketstates 
                                                            ON htblautomaticclose.autocloseid = htblautomaticcloseticketstates.autocloseid WHERE htblautomaticclose.autocloseid = @p1";
                // Field<int> requires the id columns to be int; each id is turned back into a
                // string for Driver1.
                string[] states = Database.ExecuteDataset(query, Database.NewDBParameter("@p1", id)).AsEnumerable().Select(s => s.Field<int>("ticketstateid").ToString()).ToArray();
                const string tquery = @"SELECT htblautomaticclosetickettypes.tickettypeid FROM htblautomaticclose INNER JOIN htblautomaticclosetickettypes 
                                                            ON htblautomaticclose.autocloseid = htblautomaticclosetickettypes.autocloseid WHERE htblautomaticclose.autocloseid = @p1";
                string[] types = Database.ExecuteDataset(tquery, Database.NewDBParameter("@p1", id)).AsEnumerable().Select(s => s.Field<int>("tickettypeid").ToString()).ToArray();


                Driver1(t1, t2, t3, d1, d2, d3, types, states);

                const string oquery = "Select mail1 from htblautomaticclose where autocloseid = @p9";
                // The old mail flags are read before the UPDATE so they can be compared with the
                // new ones below.
                bool bo1 = (bool)Database.ExecuteScalar(oquery, Database.NewDBParameter("@p9", id));
                const string cquery = "Select mail2 from htblautomaticclose where autocloseid = @p9";
                bool bo2 = (bool)Database.ExecuteScalar(cquery, Database.NewDBParameter("@p9", id));

                const string query1 = "UPDATE htblautomaticclose SET time1 = @p1, time2 = @p2,time3 = @p3, day1 = @p4, day2 = @p5, day3 = @p6, mail1 = @p7, mail2 = @p8, lastedited = GETDATE() WHERE autocloseid = @p9";
                Database.ExecuteNonQuery(query1, Database.NewDBParameter("@p1", t1),
                                          Database.NewDBParameter("@p2", t2),
                            Database.NewDBParameter("@p3", t3),
                            Database.NewDBParameter("@p4", d1),
                            Database.NewDBParameter("@p5", d2),
                            Database.NewDBParameter("@p6", d3),
                            Database.NewDBParameter("@p7", m1),
                            Database.NewDBParameter("@p8", m2),
                            Database.NewDBParameter("@p9", id));

                // fail is set when a checkbox entry was written; the generic entry is logged only
                // when neither mail flag changed.
                bool fail = false;
                if (Convert.ToBoolean(m1) != bo1)
                {
                    AuditLog.Log(1, "Altered 'Send mail' checkbox in Rules table. (Automatic ticket closing)", bo1, Convert.ToBoolean(m1), User.Current(), "checkbox");
                    fail = true;
                }
                if (Convert.ToBoolean(m2) != bo2)
                {
                    AuditLog.Log(1, "Altered 'Send close pending mail' checkbox in Rules table. (Automatic ticket closing)", bo2, Convert.ToBoolean(m2), User.Current(), "checkbox");
                    fail = true;
                }

                if (!fail) AuditLog.Log(1, "Altered an 'Automatic ticket closing' rule. (Automatic ticket closing)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Replaces the type and state links of a rule. The stored times go to Driver1 with the new
        /// lists; the CASE expressions turn each day column into 1 or 0, so the (int) casts read an
        /// int. Then the links are deleted and inserted again, the summary cells rebuilt and
        /// lastedited stamped. The response is the states cell row, then the types cell row.
        /// </summary>
        private static void AutomaticCloseAlterTypes()
        {
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            try
            {
                string t4 = context.Request["showntypes"];
                string[] types = t4.Split(',');

                string t5 = context.Request["shownstates"];
                string[] states = t5.Split(',');

                int aid = int.Parse(context.Request["id"]);

                const string query = "SELECT time1, time2, time3, CASE WHEN day1 = 1 THEN 1 ELSE 0 END AS d1, CASE WHEN day2 = 1 THEN 1 ELSE 0 END AS d2, CASE WHEN day3 = 1 THEN 1 ELSE 0 END AS d3\r\n                                                    FROM htblautomaticclose WHERE autocloseid = @p1";
                DataTable dt = Database.ExecuteDataset(query, Database.NewDBParameter("@p1", aid));

                // Rows[0] throws for an unknown id, before any link is deleted.
                Driver1((int)dt.Rows[0]["time1"], (int)dt.Rows[0]["time2"], (int)dt.Rows[0]["time3"], (int)dt.Rows[0]["d1"], (int)dt.Rows[0]["d2"], (int)dt.Rows[0]["d3"], types, states);

                // The old links are removed only after Driver1 has accepted the new lists.
                const string query1 = "DELETE FROM htblautomaticclosetickettypes WHERE autocloseid = @p1";
                Database.ExecuteNonQuery(query1, Database.NewDBParameter("@p1", aid));
                const string query2 = "DELETE FROM htblautomaticcloseticketstates WHERE autocloseid = @p1";
                Database.ExecuteNonQuery(query2, Database.NewDBParameter("@p1", aid));

                foreach (string showttype in types)
                {
                    string typequery = "INSERT htblautomaticclosetickettypes (autocloseid, tickettypeid) VALUES (@p1, @p2)";
                    Database.ExecuteNonQuery(typequery, Database.NewDBParameter("@p1", aid), Database.NewDBParameter("@p2", showttype));
                }
                foreach (string showstat in states)
                {
                    string statquery = "INSERT htblautomaticcloseticketstates (autocloseid, ticketstateid) VALUES (@p1, @p2)";
                    Database.ExecuteNonQuery(statquery, Database.NewDBParameter("@p1", aid), Database.NewDBParameter("@p2", showstat));
                }


                const string squery = "SELECT htbltickettypes.tickettypeid, htbltickettypes.typename, htbltickettypes.icon FROM htbltickettypes INNER JOIN htblautomaticclosetickettypes ON \r\n                         htbltickettypes.tickettypeid = htblautomaticclosetickettypes.tickettypeid WHERE htblautomaticclosetickettypes.autocloseid = @p1";
                DataTable content = Database.ExecuteDataset(squery, Database.NewDBParameter("@p1", aid));

                string typestring = "";
                foreach (DataRow row in content.Rows)
                {
                    if (typestring != "") typestring += ", ";
                    typestring += row["typename"];
                }

                string ltypestring = "";
                int count = 0;
                foreach (DataRow row in content.Rows)
                {
                    if (count == 3)
                    {
                        ltypestring += "<div>, ...</div>";
                        break;
                        
                    }
                    else
                    {
                        count++;
                    }
                     
                    if (ltypestring != "") ltypestring += "<div>, </div>";
                    ltypestring = ltypestring + "<div><div style=\"background: url('" + General.PathPrefix() + "helpdesk/icons/" + row["icon"]
                                    + "') 0px 0px no-repeat; padding-left: 18px; color: "
                                    + CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Color, row["tickettypeid"].ToString(), null)
                                    + ";\">" + row["typename"] + "</div></div>";
                }
                string typehtml = "<div title=\"" + typestring + "\">" + ltypestring + "</div>";


                //states

                const string tquery = "SELECT htblticketstates.ticketstateid, htblticketstates.statename, htblticketstates.color FROM htblticketstates INNER JOIN htblautomaticcloseticketstates ON \r\n                         htblticketstates.ticketstateid = htblautomaticcloseticketstates.ticketstateid WHERE htblautomaticcloseticketstates.autocloseid = @p1";
                DataTable totto = Database.ExecuteDataset(tquery, Database.NewDBParameter("@p1", aid));

                string statestring = "";
                foreach (DataRow row in totto.Rows)
                {
                    if (statestring != "") statestring += ", ";
                    statestring += row["statename"];
                }

                string lstatestring = "";
                count = 0;
                foreach (DataRow row in totto.Rows)
                {
                    if (count == 3)
                    {
                        lstatestring += "<div>, ...</div>";
                        break;

                    }
                    else
                    {
                        count++;
                    } 
                    
                    if (lstatestring != "") lstatestring += "<div>, </div>";
                    lstatestring = lstatestring + "<div><div style=\"color: " + row["color"] + ";\">" +
                                      row["statename"]  + 
                                       "</div></div>";
                }
                string statehtml = "<div title=\"" + statestring + "\">" + lstatestring + "</div>";

                // lastedited is stamped explicitly because only the link tables changed.
                const string query3 = "UPDATE htblautomaticclose SET lastedited = GETDATE() WHERE autocloseid = @p1";
                Database.ExecuteNonQuery(query3, Database.NewDBParameter("@p1", aid));

                returnObject.AddedRows.Add(new[] { statehtml });
                returnObject.AddedRows.Add(new[] { typehtml });

                AuditLog.Log(1, "Altered 'Automatic ticket closing' rule. (Automatic ticket closing)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Deletes the rule row by the raw autocloseid string; its type and state link rows are not
        /// touched here.
        /// </summary>
        private static void AutomaticCloseDelete()
        {
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            try
            {
                string query1 = "DELETE FROM htblautomaticclose WHERE autocloseid = @p1";

                Database.ExecuteNonQuery(query1, Database.NewDBParameter("@p1", context.Request["autocloseid"]));

                AuditLog.Log(3, "Deleted automatic ticket closing rule.(Automatic ticket closing)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Lists ticket types not used by any other automatic-close rule that shares one of the
        /// given states; origid leaves the rule being edited out.
        /// </summary>
        private static void AutomaticCloseTypesNotInState()
        {
            string stateVal;

            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            string ids = context.Request["stateid"];

            string[] arr = ids.Split(',');
            try
            {
                string origTemplateId = context.Request["origid"] ?? "";

                stateVal = "";

                foreach (string state in arr)
                {
                    if (state == "") continue;
                    if (stateVal != "") stateVal += " OR ";
                    // State ids are parsed as int before concatenation, as in TypesNotInState.
                    stateVal += "htblautomaticcloseticketstates.ticketstateid = " + int.Parse(state);
                }
                if (stateVal != "")
                {
                    stateVal = " AND (" + stateVal + ")";
                }

                string query = @"SELECT tickettypeid, typename, icon FROM htbltickettypes
                                                        WHERE     (tickettypeid NOT IN
                                                        (SELECT     htblautomaticclosetickettypes.tickettypeid
                                                        FROM          htblautomaticclosetickettypes INNER JOIN
                                                                        htblautomaticclose ON htblautomaticclose.autocloseid = htblautomaticclosetickettypes.autocloseid
                                                                        INNER JOIN htblautomaticcloseticketstates ON htblautomaticcloseticketstates.autocloseid = htblautomaticclose.autocloseid
                                                        WHERE htblautomaticclosetickettypes.tickettypeid IS NOT NULL " + stateVal + (origTemplateId == "" ? "" : " AND htblautomaticclose.autocloseid <> @orig") + ")) ORDER BY typename";

                // Only @orig is needed, because these rules have no reply type.
                IDbDataParameter[] parameters = new IDbDataParameter[1];
                parameters[0] = Database.NewDBParameter("@orig", origTemplateId);

                DataTable dt = Database.ExecuteDataset(query, parameters);

                foreach (DataRow row in dt.Rows)
                {
                    returnObject.AddedRows.Add(new[] { row["tickettypeid"].ToString(), row["typename"].ToString(), row["icon"].ToString() });
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Lists the states, except state 1, for which some type and state pair, compared as
        /// "typeid-stateid", is not yet covered by an automatic-close rule other than origid.
        /// Driver1 also skips tickets in state 1.
        /// </summary>
        private static void AutomaticCloseFilledStates()
        {
            var returnObject = new JsReturnObject();
            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            try
            {
                string origTemplateId = context.Request["origid"] ?? "";

                string query = @"SELECT DISTINCT htblticketstates.ticketstateid, htblticketstates.statename, htblticketstates.color
                                                        FROM htbltickettypes CROSS JOIN htblticketstates
                                                        WHERE htblticketstates.ticketstateid <> 1 AND ((CONVERT(nvarchar(255), htbltickettypes.tickettypeid) + '-' + CONVERT(nvarchar(255), htblticketstates.ticketstateid)) NOT IN
                                                        (SELECT     CONVERT(nvarchar(255), htbltickettypes_1.tickettypeid) + '-' + CONVERT(nvarchar(255), htblticketstates_1.ticketstateid) AS Expr1
                                                        FROM          htblticketstates AS htblticketstates_1 INNER JOIN
                                                                        htblautomaticcloseticketstates ON htblautomaticcloseticketstates.ticketstateid = htblticketstates_1.ticketstateid INNER JOIN
                                                                        htblautomaticclose ON htblautomaticcloseticketstates.autocloseid = htblautomaticclose.autocloseid RIGHT OUTER JOIN
                                                                        htblautomaticclosetickettypes LEFT OUTER JOIN
                                                                        htbltickettypes AS htbltickettypes_1 ON htblautomaticclosetickettypes.tickettypeid = htbltickettypes_1.tickettypeid ON 
                                                                        htblautomaticclose.autocloseid = htblautomaticclosetickettypes.autocloseid WHERE htblticketstates_1.ticketstateid IS NOT NULL
                                                        " +
                                 (origTemplateId == ""
                                     ? ""
                                     : " AND htblautomaticclose.autocloseid <> @orig") + ")) " +
                                 "ORDER BY htblticketstates.statename";
                IDbDataParameter[] parameters = new IDbDataParameter[1];
                parameters[0] = Database.NewDBParameter("@orig", origTemplateId);
                DataTable dt = Database.ExecuteDataset(query, parameters);
                foreach (DataRow row in dt.Rows)
                {
                    returnObject.AddedRows.Add(new[] { row["ticketstateid"].ToString(), row["statename"].ToString(), row["color"].ToString() });
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Recomputes htblticket.autoclose for tickets of the given types and states that are not
        /// in state 1. Each step is turned into hours and the steps add up: with 2 days, 12 hours
        /// and 1 day the thresholds are 48, 60 and 84 hours after a ticket's latest note. A ticket
        /// whose last note is 50 hours old gets 1, one at 70 hours gets 2, one at 90 hours gets 3,
        /// and one under 48 hours gets 0.
        /// </summary>
        private static void Driver1(int time1, int time2, int time3, int day1, int day2, int day3, string[] types, string[] states)
        {
            time1 = time1 * (day1 == 1 ? 24 : 1);
            time2 = time2 * (day2 == 1 ? 24 : 1);
            time3 = time3 * (day3 == 1 ? 24 : 1);

            // The summed hours go into the SQL as numbers. date is the latest htblnotes.date per
            // ticket from the inner GROUP BY, so a ticket without notes drops out through the
            // inner join.
            string query = "SELECT ticketid, CASE WHEN GETDATE() > DATEADD(hour, " + (time3 + time2 + time1) + ", date) THEN 3 " +
                                            "WHEN GETDATE() > DATEADD(hour, " + (time2 + time1) + ", date) THEN 2 " +
                                            "WHEN GETDATE() > DATEADD(hour, " + (time1) + ", date) THEN 1 ELSE 0 END AS autoclose\r\n                            FROM (SELECT htblticket.ticketid, max(htblnotes.date) AS date FROM htblticket inner join htblnotes on htblnotes.ticketid = htblticket.ticketid WHERE htblticket.ticketstateid <> 1";

            string typeVal = "";
            foreach (string type in types)
            {
                if (typeVal != "") typeVal += " OR ";
                // Each type id must parse as an int; an empty entry throws FormatException, which
                // the calling handlers turn into an error response.
                typeVal += "htblticket.tickettypeid = " + int.Parse(type);
            }
            // The OR groups are always appended; Split never returns an empty array, so each list
            // has at least one entry to parse.
            query += " AND (" + typeVal + ")";

            string stateVal = "";
            foreach (string state in states)
            {
                if (stateVal != "") stateVal += " OR ";
                stateVal += "ticketstateid = " + int.Parse(state);
            }
            query += " AND (" + stateVal + ")";

            DataTable dt = Database.ExecuteDataset(query + " GROUP BY htblticket.ticketid) AS prechange");

            // One UPDATE per ticket, sending the computed stage as a parameter.
            foreach (DataRow row in dt.Rows)
            {
                string uquery = "UPDATE htblticket SET autoclose = @autoClose WHERE ticketid = @ticketid";

                Database.ExecuteNonQuery(uquery, Database.NewDBParameter("@autoClose", row["autoclose"]), Database.NewDBParameter("@ticketid", row["ticketid"]));
            }
        }

        /// <summary>
        /// Toggles one template checkbox: addnotehistory when posted, otherwise enabled. Only the
        /// enabled change logs the old and new values.
        /// </summary>
        private static void CheckEstimatedJQUERY()
        {
            var context = HttpContext.Current;
            var returnObject = new JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;

            try
            {
                string name = (string)Database.ExecuteScalar("Select name from htblemailtemplates where templateid = @templateid", Database.NewDBParameter("@templateid", context.Request["templateid"]));

                if (context.Request["addnotehistory"] != null)
                {
                    Database.ExecuteNonQuery("UPDATE htblemailtemplates SET addnotehistory = @p1 WHERE templateid = @p2", Database.NewDBParameter("@p1", int.Parse(context.Request["addnotehistory"])), Database.NewDBParameter("@p2", context.Request["templateid"]));
                    AuditLog.Log(1, "Altered 'Add note history' checkbox in Templates table, row '" + name + "'. (Outgoing e-mail templates)", User.Current());
                }
                else
                {
                    bool prevEnabled = (bool) Database.ExecuteScalar("Select enabled from htblemailtemplates where templateid = @templateid", Database.NewDBParameter("@templateid", context.Request["templateid"]));

                    Database.ExecuteNonQuery("UPDATE htblemailtemplates SET enabled = @p1 WHERE templateid = @p2", Database.NewDBParameter("@p1", int.Parse(context.Request["enabled"])), Database.NewDBParameter("@p2", context.Request["templateid"]));
                    AuditLog.Log(1, "Altered 'Enabled' checkbox in Templates table, row '" + name + "'. (Outgoing e-mail templates)", prevEnabled, Convert.ToBoolean(int.Parse(context.Request["enabled"])), User.Current(), "checkbox");
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);

                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }        
        
        /// <summary>
        /// Sets lasttried to NULL on every account and stamps HelpDeskMailConfig; it writes no
        /// response body. TestEmailAccounts then reports each account as "4" until its lasttried is
        /// set again.
        /// </summary>
        private static void TestEmailSettings()
        {
            Database.ExecuteNonQuery("UPDATE htblemailaccounts SET lasttried = NULL");
            Database.ExecuteNonQuery("UPDATE tsysUpdate SET HelpDeskMailConfig = getDate()");
        }     
        
        /// <summary>
        /// Streams a stored template image as a download. The Content-Disposition name is the
        /// attachment's stored filename for this uid and template, or the uid itself when no row is
        /// found or the lookup fails. Any failure, including a missing fileuid or templateid,
        /// clears the response and answers 404.
        /// </summary>
        private static void GetEmailTemplateAttachment()
        {
            HttpContext context = HttpContext.Current;
            try
            {
                string uid = context.Request["fileuid"].Trim();
                int templateId = int.Parse(context.Request["templateid"]);
                object orgFilename;

                try
                {
                    string fnquery = @"SELECT TOP 1 htblemailtemplatesattachements.filename FROM htblfiles INNER JOIN
                                            htblemailtemplatesattachements ON htblfiles.fileid = htblemailtemplatesattachements.fileid
                                            WHERE (htblfiles.uid = @p2) AND (htblemailtemplatesattachements.templateid = @p1)";
                    orgFilename = Database.ExecuteScalar(fnquery, true, Database.NewDBParameter("@p1", templateId), Database.NewDBParameter("@p2", uid));
                    // A null scalar means no attachment row matches this uid and template.
                    if (orgFilename == null) orgFilename = uid;
                }
                catch
                {
                    orgFilename = uid;
                }

                string attachFolderPath = (context.Server.MapPath("~") + "/helpdesk/files/").Replace("//", "/");

                // Both paths go through Path.GetFullPath. A uid with ".." segments that resolves
                // outside helpdesk/files no longer starts with baseFolder and is answered as not
                // found, the same as a uid with no file.
                string baseFolder = Path.GetFullPath(attachFolderPath.TrimEnd('/') + "/");
                string fileName = Path.GetFullPath(attachFolderPath.TrimEnd('/') + "/" + uid);
                if (!fileName.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase)) throw new CustomException("file not found on fileserver...");
                if (!File.Exists(fileName)) throw new CustomException("file not found on fileserver...");
                // Clearing first keeps anything already buffered out of the file download.
                context.Response.Clear();
                context.Response.AddHeader("Content-Disposition",
                                               "attachment; filename=\"" + orgFilename + "\"");
                context.Response.ContentType = "application/octet-stream";
                // TransmitFile sends the file without reading it into memory first, and Flush
                // pushes it out before the method returns.
                context.Response.TransmitFile(fileName);
                context.Response.Flush();
            }
            catch
            {
                // The status is set to 404 and the request ends whatever failed, so the client
                // cannot tell a lookup error from a missing file.
                context.Response.Clear();
                context.Response.StatusCode = 404;
                context.Response.End();
            }
        }

    }
}
