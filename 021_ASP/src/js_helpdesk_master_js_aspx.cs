/*
 * Builds the main JavaScript for ~/js/helpdesk.master.js.aspx from stored blocks, request values
 * and settings of the current user. Three request values shape the output: aa sets the webaccess
 * flag and, together with customheader, the height offsets; agent moves the open-ticket tab and
 * adds agent-only blocks. The current user's language and date formats are written into the
 * translation lookups and date/time picker setup. The constructor loads the shared resource and
 * dependency list into static fields once, and FrameworkInitialize wires them up before rendering.
 */
using System;
using System.Web;

namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class js_helpdesk_master_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Set after the first constructor run so the static resource and dependencies are loaded
        /// once for all instances.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_helpdesk_master_js_aspx() {
            this.AppRelativeVirtualPath = "~/js/helpdesk.master.js.aspx";
            if ((__initialized == false)) {
                __stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/js/helpdesk.master.js.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
            // Timeout in seconds, set again on every construction.
            base.Server.ScriptTimeout = 30000000;
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Page events are not auto-wired; output comes only from __Render__control1.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(js_helpdesk_master_js_aspx __ctrl) {
            // UTF-8 JavaScript with view state and event validation off.
            __ctrl.ContentType = "text/javascript";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Output is a strict interleaving of stored blocks and dynamic values; adding or removing
        /// a write shifts the script text and breaks it.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // 0x2760 minutes is seven days, and no no-cache policy is set here, yet the output
            // varies by request values and by user.
            base.Response.Expires = 0x2760;
            __w.Write("\r\n\r\nvar customFieldTypes = {Textbox : 0, Textarea : 1, Date : 2, Checkbox : 3, Combobox : 4, Radiobuttons : 5, Hyperlink : 6, Currency : 7, Numeric : 8, Time : 9, ColorCombobox : 10, DateTime : 11, MultiSelect : 12};\r\nvar webaccess = \'");
            // The aa value is HTML-encoded inside quotes; the script sets webaccess true only when
            // the encoded text equals '1'.
            __w.Write(HttpUtility.HtmlEncode(base.Request["aa"]));
            __w.Write("\' == \'1\' ? true : false;\r\nvar nrjump = \'\';\r\nvar shorcutignore = false;\r\nvar shuvtabs = 0;\r\n\r\n$(document).ready(function() {\r\n\r\n    if(window.askforemail) \r\n    {\r\n        StandardDialog(\'");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=submitemail','");
            __w.Write(GARTATRO.Tr.Do("Getting Started", true));
            __w.Write("',function(data){\r\n            data = JSON.parse(data);\r\n            if (data.AddedRows[0][0] == '-1') {\r\n                var test;\r\n                CustomConfirmdialog('");
            // This call passes an empty object array instead of true, unlike the other Tr.Do calls
            // here.
            __w.Write(GARTATRO.Tr.Do("This email-address is already found in the database", new object[0]));
            __w.Write(". ");
            __w.Write(GARTATRO.Tr.Do("Do you want to ask an administrator to assign it to you", true));
            __w.Write("?', function(conf2) {\r\n                    test = conf2;\r\n                    if (conf2) {\r\n                        $.post('");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=asksubmitemail', { email: data.AddedRows[0][1] }, function() {\r\n                            CustomAlert('");
            __w.Write(GARTATRO.Tr.Do("A request has been sent", true));
            __w.Write(".\', \'");
            __w.Write(GARTATRO.Tr.Do("Info", true));
            this.WriteUTF8ResourceString(__w, 39947, 347, true);
            __w.Write(GARTATRO.Tr.Do("This email-address is already assigned to another user! Please enter another email-address", new object[0]));
            __w.Write("!\', \'");
            __w.Write(GARTATRO.Tr.Do("Info", true));
            __w.Write("', 'info');\r\n                return false;\r\n            }\r\n            else window.location.reload();\r\n        });\r\n    }\r\n\r\n    $('#hdMenuLeft').css('height', $(window).height() - '");
            // Example: with aa=1 or customheader=1 and a 900 px window, the script computes 900 -
            // '136' = 764 and sets the height to '764px'; otherwise it subtracts 104.
            __w.Write((((base.Request["aa"] == "1") || (base.Request["customheader"] == "1")) ? "136" : "104"));
            __w.Write("' + 'px');\r\n                \r\n    ");
            // Agents get the open-ticket tab moved before the last tab; everyone else gets it
            // moved after it.
            if ((base.Request["agent"] == "1")) {
                __w.Write("\r\n        $('#tickettabs > li:last').before($('.opentickettab').parent().parent());\r\n    ");
            }
            else {
                __w.Write("\r\n        $('#tickettabs > li:last').after($('.opentickettab').parent().parent());\r\n    ");
            }
            __w.Write("\r\n    $('.opentickettab').parent().parent().find('div').show();\r\n\r\n                \r\n    $(window).trigger('resize');\r\n                \r\n    if($.browser.chrome) $('#tickstonewtab').remove();\r\n            \r\n    ");
            if ((base.Request["agent"] == "1")) {
                // An extra agent-only block with the path prefix; it ends by setting
                // window.isActive = true inside the emitted handler.
                this.WriteUTF8ResourceString(__w, 40294, 1017, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 41311, 567, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/Tickets.aspx?fid=' + (teller++));\r\n\t                    });\r\n\t                }\r\n\t            });\r\n                window.isActive = true;\r\n\t        }\r\n        });\r\n    ");
            }
            this.WriteUTF8ResourceString(__w, 41878, 598, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 42476, 774, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 43250, 286, true);
            __w.Write((((base.Request["aa"] == "1") || (base.Request["customheader"] == "1")) ? "136" : "104"));
            __w.Write("' + 'px');\r\n    $('#filtersdiv').css('height', $(window).height() - '");
            // Filter panel height: subtracts 197 or 167 on the same aa/customheader test, then a
            // parseInt('…') value that starts with 50 for agents or 6 otherwise.
            __w.Write((((base.Request["aa"] == "1") || (base.Request["customheader"] == "1")) ? "197" : "167"));
            __w.Write("' - parseInt('");
            __w.Write(((base.Request["agent"] == "1") ? "50" : "6"));
            this.WriteUTF8ResourceString(__w, 43536, 682, true);
            // The HTML-encoded user language is the key into NameTranslations and
            // LabelTextTranslations; when there is no entry, the script falls back to field.Name
            // (and likewise for the label text).
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().Lang));
            __w.Write("\"]) {\r\n        fieldName = field.NameTranslations[\"");
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().Lang));
            __w.Write("\"];\r\n    } else {\r\n        fieldName = field.Name;\r\n    }\r\n\r\n    var labelText;\r\n\r\n    if (field.LabelTextTranslations[\"");
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().Lang));
            __w.Write("\"]) {\r\n        labelText = field.LabelTextTranslations[\"");
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().Lang));
            this.WriteUTF8ResourceString(__w, 44218, 3146, true);
            __w.Write(GARTATRO.Tr.Do("None selected", true));
            this.WriteUTF8ResourceString(__w, 47364, 1186, true);
            __w.Write(GARTATRO.Tr.Do("None selected", true));
            this.WriteUTF8ResourceString(__w, 48550, 442, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 48992, 1485, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 50477, 3422, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 53899, 493, true);
            // JDateFormat is written unencoded as the datepicker dateFormat, while the datetime
            // picker below receives it HTML-encoded.
            __w.Write(GARTATRO.User.Current().JDateFormat);
            __w.Write("',\r\n        firstDay: window.firstDayOfWeek\r\n    });\r\n}\r\n\r\nfunction setTimePickers() {\r\n    $(\".timepicker\").timepicker({\r\n        timeFormat: '");
            // The time picker uses the short time pattern of the thread's current culture, not a
            // user setting.
            __w.Write(HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
            __w.Write("'\r\n    });\r\n}\r\n            \r\nfunction setDateTimePickers() {\r\n    $(\".datetimepicker\").datetimepicker({\r\n        dateFormat: '");
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().JDateFormat));
            this.WriteUTF8ResourceString(__w, 54392, 1030, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 55422, 9923, true);
            // A C# bool writes as True or False with a capital letter, not as the JavaScript
            // literals true or false.
            __w.Write(GARTATRO.User.Current().IsAgent());
            this.WriteUTF8ResourceString(__w, 65345, 578, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 65923, 7503, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 73426, 3215, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 76641, 16618, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Hover handlers swap the close icon between closesmall.png and close.png through the
            // path prefix.
            __w.Write("images/closesmall.png'); \r\n});\r\n$(document).on('mouseout', '.closefiltertab, .closetab, .closingtab', function() {\r\n    $(this).find('img').attr('src', '");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/close.png'); \r\n});\r\n            \r\n");
            // Another block sent only when agent=1.
            if ((base.Request["agent"] == "1")) {
                this.WriteUTF8ResourceString(__w, 93259, 1185, true);
            }
            this.WriteUTF8ResourceString(__w, 94444, 560, true);
            // The "No notifications" row is written raw, followed by an escaped closing tag for
            // the script string.
            __w.Write(GARTATRO.Tr.Do("No notifications", true));
            __w.Write(".<\\/td><\\/tr>');\r\n    $('#notifications a img').attr('src', '");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 95004, 800, true);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Resource pointer first, because the render delegate reads every block through it.
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Enables validation for the later reads of aa, customheader and agent.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 491313547;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
