/*
 * Renders the deployment package screens as HTML fragments, chosen by the action value in the
 * request: the package list, one package's details with its steps, the add or edit step dialog,
 * the new-package dialog and the import dialog. When the page starts, it builds two forms: one for
 * the step dialog and one for the new-package dialog. It then replaces normal child rendering with
 * a single render method that writes each fragment by hand and draws a form only when its action
 * needs it. Steps, step types, conditions, packages and the current step or package come from
 * members of the base page and are read as DataTable rows. The first instance loads the stored
 * markup resource and file dependencies into static fields, and every later instance reuses them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace ASP
{
    /// <summary>
    /// Page handler for the deployment actions URL. It builds on the Deployment_DeploymentActions
    /// page, whose members (steps, stepTypes, CurrentStep, CurrentPackage, packages, condition
    /// tables and oss) it reads while writing markup.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class deployment_deploymentactions_aspx : global::Deployment_DeploymentActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Set by the first constructor run, so the resource and dependency lookups happen once per
        /// application domain rather than on every request.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the page's stored UTF-8 markup. Every WriteUTF8ResourceString call copies a slice
        /// of it, chosen by offset and length, to the output, so it must be set before anything
        /// renders.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped list of the page file and its code file. FrameworkInitialize hands it to the
        /// base page, which registers both files as dependencies of this page.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets the page's app-relative path, loads the shared static data on the first
        /// construction only, and sets the script timeout for every instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public deployment_deploymentactions_aspx()
        {
            this.AppRelativeVirtualPath = "~/deployment/DeploymentActions.aspx";
            if ((global::ASP.deployment_deploymentactions_aspx.@__initialized == false))
            {
                global::ASP.deployment_deploymentactions_aspx.@__stringResource = this.ReadStringResource();
                global::ASP.deployment_deploymentactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/deployment/DeploymentActions.aspx",
                            "~/deployment/DeploymentActions.aspx.cs"});
                // The flag is raised only after both static values are stored, so a later instance
                // never sees it set with the values still empty.
                global::ASP.deployment_deploymentactions_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds. The large value leaves long-running requests a very
            // wide margin before ASP.NET stops them. Unlike the static loading above, it is
            // applied on every construction.
            Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Creates the step dialog form, stores it in the stepFrm field and gives it
        /// __RenderstepFrm as its render method, so its body is written by that method rather than
        /// by child controls. __BuildControlTree adds it to the page first, which makes it
        /// Controls[0], the index the main render method uses to draw the step dialog.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlstepFrm()
        {

            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.stepFrm = @__ctrl;
            @__ctrl.ID = "stepFrm";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderstepFrm));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the add or edit step dialog body. In edit mode every field is filled from
        /// CurrentStep; in add mode each field keeps its default, so CurrentStep is read only when
        /// edit is true. Several sections repeat the same step name, exit code and success/failure
        /// fields, and each copy is filled by the same rules.
        /// </summary>
        private void @__RenderstepFrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n    ");


            // True only for editStep. Any other action, including addStep, renders the empty
            // add-mode defaults.
            bool edit = Request["action"] == "editStep";


            // The packageID and stepId query values are echoed, HTML-encoded, into hidden inputs
            // so that a form post carries them back to the server.
            __w.Write("\r\n<input type=\"hidden\" name=\"packageID\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["packageID"]));

            __w.Write("\" />\r\n<input type=\"hidden\" name=\"stepID\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["stepId"]));

            // Copies a fixed chunk of stored markup, by offset and length, from the shared string
            // resource. The final true flags the chunk as ASCII-only. Each dynamic value written
            // between two such calls lands at that point in the markup.
            this.WriteUTF8ResourceString(__w, 1979, 331, true);

            // One option per step type row, valued by StepType and labelled by StepTypeName. In
            // edit mode, the option whose StepType text equals the current step's StepType text is
            // marked selected.
            foreach (DataRow row in stepTypes.Rows)
            {
                __w.Write("\r\n                    <option value=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepType"]));

                __w.Write("\" ");

                if (edit)
                    if (CurrentStep["StepType"].ToString() == row["StepType"].ToString())
                        this.Response.Write("selected");


                __w.Write(">\r\n                        ");


                __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepTypeName"]));

                __w.Write("\r\n                    </option>\r\n                    ");

            }

            this.WriteUTF8ResourceString(__w, 2310, 3384, true);
            // The step name is encoded for use inside an attribute value. Add mode leaves the
            // value empty.
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["StepName"].ToString()));

            this.WriteUTF8ResourceString(__w, 5694, 310, true);

            // The stored Path is shown only when editing and the path is non-empty. Otherwise,
            // including every add, the field starts with the {PackageShare}\ placeholder. For
            // example, editing a step whose Path is DBNull gives an empty string from ToString, so
            // the placeholder is used.
            if (edit && !string.IsNullOrEmpty(CurrentStep["Path"].ToString()))
                this.Response.Write(System.Web.HttpUtility.HtmlEncode(CurrentStep["Path"].ToString()));
            else
                this.Response.Write("{PackageShare}\\");

            this.WriteUTF8ResourceString(__w, 6004, 270, true);

            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["Parameters"].ToString()));

            this.WriteUTF8ResourceString(__w, 6274, 296, true);
            // The hidden MSI operation field takes the first operation found in MSIParameters,
            // checked in the order /i, /f, /x. For example, '/x /qn' gives value='/x'. When
            // editing a step with none of the three, no value attribute is written; add mode
            // always starts with /i.
            if (edit)
            {
                if (CurrentStep["MSIParameters"].ToString().Contains("/i"))
                    this.Response.Write("value='/i'");
                else if (CurrentStep["MSIParameters"].ToString().Contains("/f"))
                    this.Response.Write("value='/f'");
                else if (CurrentStep["MSIParameters"].ToString().Contains("/x"))
                    this.Response.Write("value='/x'");
            }
            else
            {
                this.Response.Write("value='/i'");
            }
            __w.Write("/>\r\n                <table>\r\n                    <tr>\r\n                        <td>\r\n                            <input type=\"radio\" name=\"msiOp\" id=\"installRbtn\" value=\"/i\" ");

            // The install radio is checked on add, or on edit when MSIParameters contains /i. The
            // repair radio below is checked only on edit with /f present.
            if (!edit || CurrentStep["MSIParameters"].ToString().Contains("/i"))
                this.Response.Write("checked");
            this.WriteUTF8ResourceString(__w, 6570, 285, true);
            if (edit && CurrentStep["MSIParameters"].ToString().Contains("/f"))
                this.Response.Write("checked");
            this.WriteUTF8ResourceString(__w, 6855, 282, true);
            // The /norestart hidden value and its visible checkbox use the same test, so both
            // start in the same state. Both are on for a new step.
            if (!edit || CurrentStep["MSIParameters"].ToString().Contains("/norestart"))
                this.Response.Write("value='/norestart'");

            __w.Write(">\r\n                            <input type=\"checkbox\" id=\"noRestartChk\" ");

            if (!edit || CurrentStep["MSIParameters"].ToString().Contains("/norestart"))
                this.Response.Write("checked");
            this.WriteUTF8ResourceString(__w, 7137, 306, true);
            // /qn follows the same pattern as /norestart: the hidden value and the checkbox share
            // one test and default to on when adding.
            if (!edit || CurrentStep["MSIParameters"].ToString().Contains("/qn"))
                this.Response.Write("value='/qn'");

            __w.Write(">\r\n                            <input type=\"checkbox\" id=\"quietChk\" ");

            if (!edit || CurrentStep["MSIParameters"].ToString().Contains("/qn"))
                this.Response.Write("checked");
            this.WriteUTF8ResourceString(__w, 7443, 1421, true);
            // Success exit codes use the stored comma list when editing and the list 0,1641,3010
            // when adding. Each section's exit code field repeats this rule.
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["Exitcodes"].ToString()));
            else
                this.Response.Write("0,1641,3010");

            // In the success target select, -1, -2 and -3 are fixed options labelled Next,
            // Stop(Success) and Stop(Failure). Each is marked selected when the current step's
            // OnSuccess text equals its value.
            this.WriteUTF8ResourceString(__w, 8864, 335, true);
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Next</option>\r\n                    <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Success)</option>\r\n                    <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Failure)</option>\r\n                    ");

            // Adds one option per package step as a jump target, valued by StepNr and labelled by
            // StepName. When editing, the step whose PackageStepID matches the current step is
            // left out, so a step cannot be chosen as its own target; when adding, every step is
            // listed. An option is selected when the edited step's OnSuccess text equals that
            // row's StepNr text.
            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                    <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnSuccess"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                        ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("</option>\r\n                            ");

                }
            }
            // The failure target select mirrors the success select but compares against OnFailure.
            this.WriteUTF8ResourceString(__w, 9199, 307, true);
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Next</option>\r\n                    <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Success)</option>\r\n                    <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Failure)</option>\r\n                    ");

            // Failure jump targets follow the same inclusion rule as the success list, keyed on
            // OnFailure.
            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                    <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnFailure"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                        ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("</option>\r\n                    ");

                }
            }
            // Starts the next section, which has its own step name field filled by the same
            // edit-only rule.
            this.WriteUTF8ResourceString(__w, 9506, 591, true);
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["StepName"].ToString()));

            this.WriteUTF8ResourceString(__w, 10097, 299, true);
            // The stored command line goes into this section's textarea, attribute-encoded. The
            // closing textarea tag comes right after.
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["Commandline"].ToString()));

            __w.Write("</textarea>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <span class=\"bold\">Success Codes</span>\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"");

            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["Exitcodes"].ToString()));
            else
                this.Response.Write("0,1641,3010");

            this.WriteUTF8ResourceString(__w, 10396, 379, true);
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Next</option>\r\n                    <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Success)</option>\r\n                    <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Failure)</option>\r\n                    ");

            // This section's success targets use the same -1/-2/-3 options and the same exclusion
            // of the edited step.
            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                    <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnSuccess"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                        ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("</option>\r\n                         ");

                }
            }
            this.WriteUTF8ResourceString(__w, 10775, 307, true);
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Next</option>\r\n                    <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Success)</option>\r\n                    <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Failure)</option>\r\n                    ");

            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                    <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnFailure"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                        ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("</option>\r\n                    ");

                }
            }
            // Starts another section with its own step name field.
            this.WriteUTF8ResourceString(__w, 11082, 2618, true);
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["StepName"].ToString()));

            this.WriteUTF8ResourceString(__w, 13700, 285, true);
            // In this section the stored Path is written whenever editing, even when empty. Add
            // mode leaves the field blank instead of writing the {PackageShare}\ placeholder.
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["Path"].ToString()));

            __w.Write("\" spellcheck=\"false\"/>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <span class=\"bold\">Parameters</span>\r\n            </td>\r\n\r\n            <td>\r\n                <input type=\"hidden\" id=\"forceHdn\" name=\"forceParam\" ");
            // The kill parameters are split into two hidden fields: forceParam gets /f and
            // childKillParam gets /t when the stored Parameters contain them. The Kill Forcefully
            // checkbox and the child checkbox below use the same tests. For example, Parameters
            // '/f /t' sets both; a new step sets neither.
            if (edit)
                if (CurrentStep["Parameters"].ToString().Contains("/f"))
                    this.Response.Write("value='/f'");
            __w.Write("/>\r\n                <input type=\"hidden\" id=\"childKillHdn\" name=\"childKillParam\" ");
            if (edit)
                if (CurrentStep["Parameters"].ToString().Contains("/t"))
                    this.Response.Write("value='/t'");
            __w.Write("/>\r\n                <input type=\"checkbox\" id=\"forceCheck\" ");
            if (edit)
                if (CurrentStep["Parameters"].ToString().Contains("/f"))
                    this.Response.Write("checked");
            __w.Write("/> <label for=\"forceCheck\">Kill Forcefully</label>\r\n                <input type=\"checkbox\" id=\"childKillCheck\" ");
            if (edit)
                if (CurrentStep["Parameters"].ToString().Contains("/t"))
                    this.Response.Write("checked");
            this.WriteUTF8ResourceString(__w, 13985, 351, true);
            // HtmlEncode takes the column object itself. A DBNull command line converts to an
            // empty string, so nothing visible is written.
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlEncode(CurrentStep["Commandline"]));

            this.WriteUTF8ResourceString(__w, 14336, 408, true);
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["Exitcodes"].ToString()));
            else
                this.Response.Write("0,1641,3010");

            this.WriteUTF8ResourceString(__w, 14744, 379, true);
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Next</option>\r\n                    <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Success)</option>\r\n                    <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Failure)</option>\r\n                    ");

            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                    <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnSuccess"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                        ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("</option>\r\n                         ");

                }
            }
            this.WriteUTF8ResourceString(__w, 15123, 307, true);
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Next</option>\r\n                    <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Success)</option>\r\n                    <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Failure)</option>\r\n                    ");

            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                    <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnFailure"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                        ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("</option>\r\n                    ");

                }
            }
            // Starts another section with its own step name field.
            this.WriteUTF8ResourceString(__w, 15430, 1759, true);
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["StepName"].ToString()));

            this.WriteUTF8ResourceString(__w, 17189, 297, true);

            // This section uses the same rule as the first: the stored non-empty path when
            // editing, otherwise the {PackageShare}\ placeholder.
            if (edit && !string.IsNullOrEmpty(CurrentStep["Path"].ToString()))
                this.Response.Write(System.Web.HttpUtility.HtmlEncode(CurrentStep["Path"]));
            else
                this.Response.Write("{PackageShare}\\");

            this.WriteUTF8ResourceString(__w, 17486, 277, true);
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["Parameters"].ToString()));

            // The exit code rule again: the stored list on edit, the default list on add.
            this.WriteUTF8ResourceString(__w, 17763, 1248, true);
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["Exitcodes"].ToString()));
            else
                this.Response.Write("0,1641,3010");

            this.WriteUTF8ResourceString(__w, 19011, 334, true);
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Next</option>\r\n                    <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Success)</option>\r\n                    <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Failure)</option>\r\n                    ");

            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                    <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnSuccess"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                        ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("</option>\r\n                    ");

                }
            }
            this.WriteUTF8ResourceString(__w, 19345, 307, true);
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Next</option>\r\n                    <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Success)</option>\r\n                    <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Failure)</option>\r\n                    ");

            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                    <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnFailure"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                        ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("</option>\r\n                    ");

                }
            }
            // ResolveUrl("~/") gives the application root URL. Image and link paths written after
            // it therefore work whether the site runs at the server root or under a virtual
            // directory.
            this.WriteUTF8ResourceString(__w, 19652, 991, true);

            __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

            this.WriteUTF8ResourceString(__w, 20643, 670, true);

            __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

            this.WriteUTF8ResourceString(__w, 21313, 716, true);

            // Only for editStep, this seeds the client-side createdConditions map with one array
            // per stored condition, keyed by ConditionID. Text columns are wrapped in double
            // quotes after JavaScriptStringEncode. ConditionID and ConditionNameID are written as
            // bare script values.
            if (Request["action"] == "editStep")
            {
                foreach (DataRow row in StepConditions.Rows)
                {
                    __w.Write("\r\n                        var condition = [\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionTypeID"]));

                    __w.Write("\", ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionID"]));

                    __w.Write(", \"");

                    // The array order is: type id, condition id, first specification, second
                    // specification, name id, value, and a trailing empty string. Code that reads
                    // createdConditions must use these positions.
                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(row["SpecificationOne"].ToString()));

                    __w.Write("\", \"");

                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(row["SpecificationTwo"].ToString()));

                    __w.Write("\", ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionNameID"]));

                    __w.Write(", \"");

                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(row["Value"].ToString()));

                    __w.Write("\", ''];\r\n                        createdConditions[");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionID"]));

                    __w.Write("] = condition;\r\n                      ");

                }
            }

            this.WriteUTF8ResourceString(__w, 22029, 9399, true);

            // The packageID and stepId values are written again into this section's own hidden
            // inputs, HTML-encoded like the first pair.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["packageID"]));

            __w.Write("\" />\r\n    <input id=\"stepID\" type=\"hidden\" name=\"stepId\" value=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["stepId"]));

            __w.Write("\" />\r\n    <table class=\"contentTbl addStepTbl\">\r\n        <tr>\r\n            <td>\r\n                <span class=\"bold\">Step Name</span>\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" class=\"dialogTxt stylish\" name=\"stepName\" value=\"");

            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["StepName"].ToString()));

            this.WriteUTF8ResourceString(__w, 31428, 378, true);

            __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

            this.WriteUTF8ResourceString(__w, 31806, 634, true);

            __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

            this.WriteUTF8ResourceString(__w, 32440, 478, true);

            // One option per ConditionTypes row, valued by ConditionTypeID and labelled by
            // TypeName.
            foreach (DataRow row in ConditionTypes.Rows)
            {
                __w.Write("\r\n                                            <option  value=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionTypeID"]));

                __w.Write("\">");

                __w.Write(System.Web.HttpUtility.HtmlEncode(row["TypeName"]));

                __w.Write("</option>\r\n                                         ");

            }

            this.WriteUTF8ResourceString(__w, 32918, 1340, true);

            // ConditionNames is looked up with the keys 1, 2 and 3 in turn. Each entry fills its
            // own select with ConditionNameID values and ConditionName labels, so all three
            // entries must be present.
            foreach (DataRow row in ConditionNames[1].Rows)
            {
                __w.Write("\r\n                                                            <option value=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionNameID"]));

                __w.Write("\">");

                __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionName"]));

                __w.Write("</option>\r\n                                                        ");

            }

            this.WriteUTF8ResourceString(__w, 34258, 1878, true);

            foreach (DataRow row in ConditionNames[2].Rows)
            {
                __w.Write("\r\n                                                            <option value=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionNameID"]));

                __w.Write("\">");

                __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionName"]));

                __w.Write("</option>\r\n                                                        ");

            }

            this.WriteUTF8ResourceString(__w, 36136, 1249, true);

            foreach (DataRow row in ConditionNames[3].Rows)
            {
                __w.Write("\r\n                                                            <option value=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionNameID"]));

                __w.Write("\">");

                __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionName"]));

                __w.Write("</option>\r\n                                                        ");

            }

            this.WriteUTF8ResourceString(__w, 37385, 1037, true);

            // One option per entry in oss; the same string serves as both value and label,
            // HTML-encoded.
            foreach (string os in oss)
            {
                __w.Write("\r\n                                                            <option value=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(os));

                __w.Write("\">");

                __w.Write(System.Web.HttpUtility.HtmlEncode(os));

                __w.Write("</option>\r\n                                                        ");

            }

            this.WriteUTF8ResourceString(__w, 38422, 1962, true);

            // Stored conditions are also drawn as table rows. Each row's id is the ConditionID,
            // and each cell carries an axis name (conditionType, specificationOne, value and so
            // on) that client script can select by. The block is skipped when StepConditions is
            // null.
            if (StepConditions != null)
            {
                foreach (DataRow row in StepConditions.Rows)
                {
                    __w.Write("\r\n                        <tr id=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionID"]));

                    __w.Write("\">\r\n                            <td class=\"lock\" axis=\"conditionType\">");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionType"].ToString()));

                    __w.Write("</td>\r\n                            <td class=\"dummy\" axis=\"conditionID\">");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionID"]));

                    __w.Write("</td>\r\n                            <td class=\"lock shortendText bigTd\" style=\"max-width: 300px\" axis=\"specificationOne\">");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["SpecificationOne"].ToString()));

                    __w.Write("</td>\r\n                            <td class=\"lock shortendText mediumTd\" style=\"max-width: 150px\" axis=\"specificationTwo\">");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["SpecificationTwo"].ToString()));

                    __w.Write("</td>\r\n                            <td class=\"lock\" axis=\"condition\">");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["ConditionName"]));

                    __w.Write("</td>\r\n                            <td class=\"lock shortendText mediumTd\" axis=\"value\">");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["Value"].ToString()));

                    __w.Write("</td>\r\n                            <td>\r\n                            </td>\r\n                            <td> \r\n                            </td>\r\n                        </tr>\r\n                        ");

                }
            }
            // This section's success select follows the same -1/-2/-3 and step-number rules as the
            // earlier ones.
            this.WriteUTF8ResourceString(__w, 40384, 1015, true);
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Next</option>\r\n                    <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Success)</option>\r\n                    <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Failure)</option>\r\n                    ");

            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                    <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnSuccess"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                        ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("</option>\r\n                    ");

                }
            }
            // This section's failure select mirrors the success one against OnFailure.
            this.WriteUTF8ResourceString(__w, 41399, 307, true);
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Next</option>\r\n                    <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Success)</option>\r\n                    <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                        Stop(Failure)</option>\r\n                    ");

            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                    <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnFailure"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">                                                                      \r\n                        ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("\r\n                    </option>\r\n                    ");

                }
            }
            this.WriteUTF8ResourceString(__w, 41706, 674, true);
            // When editing, script marks as selected the row of the software table whose first
            // cell equals MSIName and whose second cell equals MSIVersion. Each value is
            // JavaScript-string encoded for its quoted literal and then HTML-encoded.
            if (edit)
            {
                __w.Write("\r\n                $(\"#softTable.selecttable tbody tr\").filter(function(){return ($(this).find(\"td:nth-child(2)\").text()==\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(CurrentStep["MSIVersion"].ToString())));

                __w.Write("\" && $(this).find(\"td:nth-child(1)\").text()==\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(CurrentStep["MSIName"].ToString())));

                __w.Write("\")}).addClass(\"selectedrow\");\r\n                ");

            }

            this.WriteUTF8ResourceString(__w, 42380, 1232, true);
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["StepName"].ToString()));

            this.WriteUTF8ResourceString(__w, 43612, 1568, true);
            // MSI name, and below it MSI version, fill this section's text fields when editing,
            // attribute-encoded.
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["MSIName"].ToString()));

            __w.Write("\"/>\r\n                    <img class=\"info\" style=\"position: relative;top: 3px;margin-left: 5px;\" src=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

            this.WriteUTF8ResourceString(__w, 45180, 463, true);
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["MSIVersion"].ToString()));

            this.WriteUTF8ResourceString(__w, 45643, 452, true);
            // The exit code rule again: the stored list on edit, the default list on add.
            if (edit)
                this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentStep["Exitcodes"].ToString()));
            else
                this.Response.Write("0,1641,3010");

            // Last section's success select. Its options use the same values and selection rule;
            // only the markup indentation differs.
            this.WriteUTF8ResourceString(__w, 46095, 370, true);
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                            Next</option>\r\n                        <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                            Stop(Success)</option>\r\n                        <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnSuccess"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                            Stop(Failure)</option>\r\n                        ");

            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                        <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnSuccess"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                            ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("</option>\r\n                        ");

                }
            }
            this.WriteUTF8ResourceString(__w, 46465, 347, true);
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-1")
                    this.Response.Write("selected");
            __w.Write(">\r\n                            Next</option>\r\n                        <option value=\"-2\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-2")
                    this.Response.Write("selected");
            __w.Write(">\r\n                            Stop(Success)</option>\r\n                        <option value=\"-3\" ");
            if (edit)
                if (CurrentStep["OnFailure"].ToString() == "-3")
                    this.Response.Write("selected");
            __w.Write(">\r\n                            Stop(Failure)</option>\r\n                        ");

            foreach (DataRow row in steps.Rows)
            {
                if ((edit && row["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString()) ||
                    Request["action"] == "addStep")
                {
                    __w.Write("\r\n                                <option value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                    __w.Write("\" ");

                    if ((edit && CurrentStep["OnFailure"].ToString() == row["StepNr"].ToString()))
                        this.Response.Write("selected");
                    __w.Write(">\r\n                                    ");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                    __w.Write("\r\n                                </option>\r\n                                ");

                }
            }
            // Closes the last select, its table and the dialog's outer div.
            __w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n</div>\r\n");
        }

        /// <summary>
        /// Creates the new-package dialog form without an ID and gives it __Render__control2 as its
        /// render method. It is added to the page second, making it Controls[1].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControl__control2()
        {

            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the new-package form body: two stored markup chunks around the application root
        /// URL. No request value reaches this output.
        /// </summary>
        private void @__Render__control2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            this.WriteUTF8ResourceString(__w, 46812, 2793, true);

            __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

            this.WriteUTF8ResourceString(__w, 49605, 1616, true);
        }

        /// <summary>
        /// Sets the page options and builds the control tree. The step form is added first and the
        /// package form second, giving them Controls indexes 0 and 1, which the main render method
        /// relies on; swapping the order would draw the wrong form for each action.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlTree(deployment_deploymentactions_aspx @__ctrl)
        {
            // Output is encoded as UTF-8. View state and event validation are turned off, so these
            // fragments carry no view state and posted values are not checked against rendered
            // controls.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.@__BuildControlstepFrm();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);

            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Giving the page its own render method means its child forms are drawn only where
            // __Render__control1 calls RenderControl on them.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Chooses the output by the action value. loadPackages writes the package list. Otherwise
        /// addStep/editStep, addPackage, getSteps and LoadImportPackage each write their own
        /// fragment. Any other action, or a postback for the dialog actions, gets only the cache
        /// headers.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            if (Request["action"] == "loadPackages")
            {

                this.WriteUTF8ResourceString(__w, 51221, 816, true);

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                __w.Write("images/package.png\"}).addClass(\"icon2\");\r\n                                }else {\r\n                                    img = $(\"<img />\", { src: \"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                this.WriteUTF8ResourceString(__w, 52037, 1075, true);

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                __w.Write("deployment/DeploymentActions.aspx?action=duplicatePackage&packageid=\"+data.aData[4], rel:\"packageTbl\"});\r\n                                var img = $(\"<img />\", { src: \"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                this.WriteUTF8ResourceString(__w, 53112, 1683, true);

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                this.WriteUTF8ResourceString(__w, 54795, 266, true);

                // With at least one package, script picks the package to highlight: the packageID
                // from the query if present, otherwise the first row's packageID. For example, no
                // packageID with rows 7 and 9 selects 7. With no packages, none of this selection
                // script is written.
                if (packages.Rows.Count != 0)
                {
                    if (Request["packageID"] == null)
                    {
                        __w.Write("\r\n                    id = \"");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(packages.Rows[0]["packageID"]));

                        __w.Write("\";\r\n                ");

                    }
                    else
                    {
                        __w.Write("\r\n                    id = \"");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(Request["packageID"]));

                        __w.Write("\";\r\n                ");

                    }

                    __w.Write("\r\n\r\n            $(\"#packageTbl td[axis='packageID']\").filter(function() {\r\n                return $(this).text() == id;\r\n            }).parent().addClass(\"selectedrow\");\r\n            \r\n            currentPackageID = id;\r\n            ");

                }

                this.WriteUTF8ResourceString(__w, 55061, 354, true);

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                __w.Write("images/package.png\");\r\n                }else {\r\n                    row.addClass(\"disabledRow\");\r\n                    img.attr(\"src\", \"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                this.WriteUTF8ResourceString(__w, 55415, 545, true);

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                this.WriteUTF8ResourceString(__w, 55960, 645, true);

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                this.WriteUTF8ResourceString(__w, 56605, 1147, true);

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                __w.Write("deployment/DeploymentActions.aspx?action=addPackage\">\r\n                        <img class=\"icon\" src=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                __w.Write("images/plus.png\" /><span> New Package</span>\r\n                    </a>\r\n                    <a class=\"btn\" title=\"Import Package\" href=\"#\" id=\"importBtn\" style=\"margin-left: 5px\">\r\n                        <img src=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                this.WriteUTF8ResourceString(__w, 57752, 279, true);

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                this.WriteUTF8ResourceString(__w, 58031, 961, true);

                // One table row per package, with its id as the row id. A disabled package gets
                // the disabledRow class and the greyed icon. Enabled is cast straight to bool, so
                // that column must hold a non-null boolean.
                foreach (DataRow row in packages.Rows)
                {
                    __w.Write("\r\n                            <tr id=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["packageID"]));

                    __w.Write("\" ");

                    if (!(bool)row["Enabled"])
                        this.Response.Write("class ='disabledRow'");

                    __w.Write(">\r\n                                <td>");

                    if ((bool)row["Enabled"])
                    {
                        __w.Write("<img src=\"");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                        __w.Write("images/package.png\" />");

                    }
                    else
                    {
                        __w.Write("<img src=\"");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                        __w.Write("images/package_disabled.png\" />");

                    }

                    __w.Write("</td>\r\n                                <td class=\"dummy\">");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["enabled"].ToString()));

                    __w.Write("</td>\r\n                                <td class=\"enabled\"></td>\r\n                                <td class=\"pName\" axis=\"packageName\" style=\"max-width: 200px; width: 200px\">");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["packageName"]));

                    __w.Write("</td>\r\n                                <td class=\"dummy\" axis=\"packageID\">");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["packageID"]));

                    this.WriteUTF8ResourceString(__w, 58992, 269, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    __w.Write("images/delete16.png\" class=\"left icon2\"/></a>\r\n                                </td>\r\n                            </tr>\r\n                            ");

                }

                // After all packages, one more row with class dummy is written, using the same
                // cell layout as the package rows.
                __w.Write("\r\n                            <tr class=\"dummy\">\r\n                                <td><img src=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                this.WriteUTF8ResourceString(__w, 59261, 583, true);

                __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                __w.Write("images/delete16.png\" class=\"left icon2\"/></a>\r\n                                </td>\r\n                            </tr>\r\n                        </tbody>\r\n                    </table>\r\n                </div>\r\n    ");

            }//End load packages
            else
            {
                // Step dialog, written for addStep or editStep on a first request only. It emits
                // start-up script for the form fields, then draws the step form inside the
                // StepDialogContent div.
                if ((Request["action"] == "addStep" || Request["action"] == "editStep") && !IsPostBack)
                {

                    // Local edit flag for the start-up script. It is computed by the same test as
                    // the one inside the step form.
                    var edit = Request["action"] == "editStep";

                    __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(\r\n            function () {\r\n                displayMsi($('#pathTxt'),$('#msiRow'));\r\n                $(\".spinner\").spinner();\r\n                $(\".spinner\").numeric();\r\n                ");

                    // With a stepId present, the form type is set from that step's StepType;
                    // without one, the form starts as installer.
                    if (Request["stepId"] != null)
                    {
                        __w.Write("\r\n                setTypeForm(\"");

                        // Rows.Find looks up the step by primary key, so steps must have a primary
                        // key that matches stepId values, and the requested step must be in the
                        // table.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(steps.Rows.Find(Request["stepId"])["StepType"]));

                        __w.Write("\",$(\".typeSection\"),\".conditionTypeSection\");   \r\n                ");

                    }
                    else
                    {
                        __w.Write("\r\n                setTypeForm(\"installer\", $(\".typeSection\"),\".conditionTypeSection\");   \r\n                ");

                    }

                    this.WriteUTF8ResourceString(__w, 59844, 437, true);

                    // When an edited step is flagged editmode, the custom command checkbox for its
                    // type is ticked and its text box filled with the stored command line,
                    // JavaScript-encoded. bool.Parse accepts True or False text, which is what a
                    // boolean column prints. Step types 1, 3 and 4 are handled; any other type
                    // writes nothing here.
                    if (edit && bool.Parse(CurrentStep["editmode"].ToString()))
                    {
                        // StepType must be whole-number text here; int.Parse throws on anything
                        // else.
                        int type = int.Parse(CurrentStep["StepType"].ToString());
                        switch (type)
                        {
                            case 1:
                                __w.Write("\r\n                $(\"#installCustomCheck\").prop(\"checked\",true);\r\n                $(\"#installCommandTxt\").val(\"");

                                __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(CurrentStep["Commandline"].ToString()));

                                this.WriteUTF8ResourceString(__w, 60281, 455, true);

                                break;
                            case 3:
                                __w.Write("\r\n                $(\"#killCustomCheck\").prop(\"checked\",true);\r\n                $(\"#killCommandTxt\").val(\"");

                                __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(CurrentStep["Commandline"].ToString()));

                                this.WriteUTF8ResourceString(__w, 60736, 371, true);

                                break;
                            // Type 4 fills the script command box, then still rebuilds the install
                            // and kill commands from their fields.
                            case 4:
                                __w.Write("\r\n                $(\"#scriptCustomCheck\").prop(\"checked\",true);\r\n                $(\"#scriptCommandTxt\").val(\"");

                                __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(CurrentStep["Commandline"].ToString()));

                                __w.Write("\");\r\n                enableField(true, $('#scriptCommandTxt'));\r\n                enableField(false, $('#scriptParamsTxt, #scriptParamTxt'));\r\n                createInstallCommand();\r\n                createKillCommand();\r\n                        ");

                                break;
                        }
                    }
                    else
                    {
                        // Every addStep, and every edit without editmode, runs all three command
                        // builders, so each command box starts from its fields.
                        __w.Write("\r\n                createInstallCommand();\r\n                createKillCommand();\r\n                createScriptCommand(); \r\n                ");
                    }

                    __w.Write("\r\n            }\r\n        ); \r\n    </script>\r\n<div id=\"StepDialogContent\" class=\"smallGeneralMargin\" style=\"font-size:12px;\">\r\n");

                    // Draws the step form at Controls[0]; its own render method writes the dialog
                    // body.
                    parameterContainer.Controls[0].RenderControl(__w);

                    __w.Write("\r\n</div>\r\n  ");

                }
                else if (Request["action"] == "addPackage" && !IsPostBack)
                {
                    // New-package dialog for a first request: a stored markup chunk, then the
                    // package form at Controls[1], closed by the div end.
                    this.WriteUTF8ResourceString(__w, 61107, 1267, true);

                    parameterContainer.Controls[1].RenderControl(__w);

                    __w.Write("\r\n</div>\r\n");

                }
                else if (Request["action"] == "getSteps" && Request["id"] != "" && CurrentPackage != null)
                {

                    // Package details fragment for getSteps. It requires an id other than the
                    // empty string and a non-null CurrentPackage; a missing id reads as null,
                    // which passes the empty-string test. The imagePaths map gives each step type
                    // label its icon under the application root.
                    __w.Write("\r\n<script type=\"text/javascript\">\r\n    var imagePaths = {\r\n        Installer: \"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    __w.Write("images/installer2.png\",\r\n        Command: \"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    __w.Write("images/terminal16.png\",\r\n        KillProcess: \"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    __w.Write("images/minus.png\",\r\n        Script: \"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    __w.Write("images/file.png\",\r\n        Condition: \"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    __w.Write("images/flag_green.png\",\r\n        MSIUninstaller : \"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    this.WriteUTF8ResourceString(__w, 62374, 1504, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    this.WriteUTF8ResourceString(__w, 63878, 310, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    this.WriteUTF8ResourceString(__w, 64188, 602, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    this.WriteUTF8ResourceString(__w, 64790, 574, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    this.WriteUTF8ResourceString(__w, 65364, 467, true);

                    // PathPrefix supplies the prefix for links back to this page. The id is
                    // appended as a script string literal, because JavaScriptStringEncode with
                    // true adds the surrounding double quotes: an id of 12 becomes "12".
                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=getSteps&id=\" + ");

                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["id"], true));

                    __w.Write(");\r\n                        $(this).attr('href', '");

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editStep&id=' + ");

                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["id"], true));

                    this.WriteUTF8ResourceString(__w, 65831, 850, true);

                    // The package name is JavaScript-encoded into the string shown as the details
                    // title.
                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(CurrentPackage["PackageName"].ToString()));

                    __w.Write("\";\r\n            $(\"#packageTitle\").text(title);\r\n            $(\".spinner\").numeric();\r\n            $(\".spinner\").spinner();\r\n            if(");

                    // ShutdownOption is written bare into a script if condition, so its value is
                    // read by the browser as a script expression.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentPackage["ShutdownOption"]));

                    this.WriteUTF8ResourceString(__w, 66681, 437, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentPackage["Enabled"]));

                    this.WriteUTF8ResourceString(__w, 67118, 498, true);

                    // A free edition, or an expired or invalid licence, writes one stored chunk.
                    // Any other licence writes script that tests the share setting, opens the
                    // schedule dialog for this package when it is filled in, and otherwise shows a
                    // warning pointing to the package shares page. The current user is looked up
                    // once per clause.
                    if (GARTATRO.User.Current().License.Edition == GARTATRO.LicenseType.Free
                        || GARTATRO.User.Current().License.Status == GARTATRO.LicenseStatus.Expired
                        || GARTATRO.User.Current().License.Status == GARTATRO.LicenseStatus.Invalid
                        )
                    {
                        this.WriteUTF8ResourceString(__w, 67616, 289, true);
                    }
                    else
                    {
                        __w.Write("\r\n                    if (\"");

                        // The value is printed as text and lowercased in the browser before being
                        // compared with true, so a printed True also matches.
                        __w.Write(GARTATRO.CF.DeploymentActions.IsShareFilledIn());

                        __w.Write("\".toLowerCase() == \"true\") {\r\n                        StandardDialog(\"");

                        __w.Write(GARTATRO.General.PathPrefix());

                        __w.Write("deployment/ScheduleActions.aspx?action=addConfig&source=package&packageID=");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                        this.WriteUTF8ResourceString(__w, 67905, 978, true);

                        __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                        __w.Write("deployment/packageshares.aspx'>here</a> to enter the details.\", \"Warning\", \"warning\");\r\n                    }\r\n                    ");

                    }

                    this.WriteUTF8ResourceString(__w, 68883, 338, true);

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editStep&id=\"+");

                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["id"], true));

                    this.WriteUTF8ResourceString(__w, 69221, 446, true);

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=getSteps&id=\" + ");

                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["id"], true));

                    this.WriteUTF8ResourceString(__w, 69667, 1151, true);

                    // The description, name, shutdown time, timeout, enabled, rescan, shutdown
                    // option and run mode handlers each post to this page with their own action
                    // value and the package id. Some URLs quote the id as a script literal; others
                    // HTML-encode it into the URL text.
                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editPackageDescription&id=\"+");

                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["id"], true));

                    this.WriteUTF8ResourceString(__w, 70818, 365, true);

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editPackageName&PackageID=\"+");

                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["id"], true));

                    __w.Write(", { value: value });\r\n            $(\"#packageTbl tr\").filter(function() {\r\n                if( $(this).find(\"td[axis=PackageID]\").html() == \"");

                    // The id is compared, HTML-encoded, with each row's PackageID cell to find the
                    // package row that shows the changed name.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    this.WriteUTF8ResourceString(__w, 71183, 720, true);

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editShutdownTime&id=");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    this.WriteUTF8ResourceString(__w, 71903, 422, true);

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editTimeout&id=");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    // The enabled toggle finds the package row by the id literal, swaps its icon
                    // and row class, then posts the new state.
                    __w.Write("', { mins: mins, hours: hours });\r\n            }\r\n        }, 500); \r\n    });\r\n   \r\n    \r\n    $(\"#enabledCheck\").on(\"change\", function() {\r\n        var enabled;\r\n        var row = $(\"#packageTbl tr#\" + ");

                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["id"], true));

                    this.WriteUTF8ResourceString(__w, 72325, 413, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    this.WriteUTF8ResourceString(__w, 72738, 291, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    __w.Write("images/package_disabled.png\");\r\n        }\r\n        $.post('");

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editEnabled&packageID=");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    __w.Write("', { enabled: enabled});\r\n    });\r\n    \r\n    $(\"#rescanChk\").on(\"change\", function() {\r\n        $.post('");

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editRescan&id=");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    __w.Write("', { value: $(this).is(\":checked\") });\r\n    });\r\n    \r\n\r\n    $(\".shutdownOption\").on(\"change\", function() {\r\n        if ($(this).is(\":checked\")) {\r\n            $(\".shutdownSpinner\").spinner(\"enable\");\r\n            $.post('");

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editShutdownOption&id=");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    __w.Write("', { value: $(this).val() });\r\n        } else {\r\n            $(\".shutdownSpinner\").spinner(\"disable\");\r\n            $.post('");

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editShutdownOption&id=");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    __w.Write("', { value: 0 });\r\n        }\r\n    });\r\n\r\n    $(\"[name='RunMode']\").on(\"change\", function() {\r\n            $.post('");

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=editRunMode&id=");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    this.WriteUTF8ResourceString(__w, 73029, 2155, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    // Reordering posts both swapped steps' ids and numbers to changeStepNr, then
                    // reloads the details fragment for the same package.
                    __w.Write("deployment/DeploymentActions.aspx?action=changeStepNr', \r\n                    { packageID: \"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    __w.Write("\", stepID: currentID, stepNr: currentNr,\r\n                        swapID: swapID, swapNr: swapNr}, function() {\r\n                            $(\"#packageDetails\").load(\"");

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=getSteps&id=\" + ");

                    __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["id"], true));

                    this.WriteUTF8ResourceString(__w, 75184, 1006, true);

                    __w.Write(GARTATRO.General.PathPrefix());

                    __w.Write("deployment/DeploymentActions.aspx?action=ExportPackage&PackageID=");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    this.WriteUTF8ResourceString(__w, 76190, 532, true);

                    // The package name and description fill the editable fields, encoded for an
                    // attribute and for text content respectively.
                    __w.Write(System.Web.HttpUtility.HtmlAttributeEncode((string)CurrentPackage["PackageName"].ToString()));

                    __w.Write("\" spellcheck=\"false\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td><label class=\"bold\">Package Description</label></td>\r\n        </tr>\r\n        <tr>\r\n<td colspan=\"4\"><textarea id=\"packageDescription\" class=\"stylish\" spellcheck=\"false\">");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentPackage["Description"].ToString()));

                    this.WriteUTF8ResourceString(__w, 76722, 415, true);

                    __w.Write(GARTATRO.General.PathPrefix());

                    // The Add Step link carries the package id to the addStep action, which opens
                    // the step dialog above.
                    __w.Write("deployment/DeploymentActions.aspx?action=addStep&id=");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));

                    __w.Write("\">\r\n                    <img width=\"10\" height=\"10\" style=\"padding-top: 2px\" src=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    this.WriteUTF8ResourceString(__w, 77137, 1592, true);

                    // One row per step. OnSuccess and OnFailure are shown as Next, Stop(Success),
                    // Stop(Failure) or 'Step n', coloured green for -2 and red for -3. For
                    // example, OnSuccess 4 prints Step 4 with no colour class, and OnFailure -3
                    // prints Stop(Failure) in red.
                    foreach (DataRow row in steps.Rows)
                    {
                        __w.Write("\r\n                            <tr id=\"");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["PackageStepID"]));

                        __w.Write("\">\r\n                                <td>\r\n                                </td>\r\n                                <td axis=\"nr\" class=\"lock\">");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepNr"]));

                        __w.Write("</td>\r\n                                <td axis=\"stepID\" class=\"dummy\">");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["PackageStepID"]));

                        __w.Write("</td><td axis=\"name\">");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepName"]));

                        __w.Write("</td>\r\n                                <td axis=\"type\" class=\"leftColumn lock\">");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["StepType"]));

                        __w.Write("</td>\r\n                                <td axis=\"succes\" nr=\"");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["OnSuccess"]));

                        __w.Write("\" class=\"lock ");

                        // Both target columns go through int.Parse, so they must hold integer
                        // text.
                        if (int.Parse(row["OnSuccess"].ToString()) == -2)
                            this.Response.Write("greenText");
                        else if (int.Parse(row["OnSuccess"].ToString()) == -3)
                            this.Response.Write("redText");

                        __w.Write("\">\r\n                                    ");

                        switch (int.Parse(row["OnSuccess"].ToString()))
                        {
                            case -1:
                                this.Response.Write("Next");
                                break;
                            case -2:
                                this.Response.Write("Stop(Success)");
                                break;
                            case -3:
                                this.Response.Write("Stop(Failure)");
                                break;
                            // Any other number is a jump target and is shown by its step number.
                            default:
                                this.Response.Write("Step " + row["OnSuccess"]);
                                break;
                        }

                        __w.Write("\r\n                                </td>\r\n                                <td axis=\"fail\" nr=\"");

                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["OnFailure"]));

                        __w.Write("\" class=\"lock ");

                        if (int.Parse(row["OnFailure"].ToString()) == -2)
                            this.Response.Write("greenText");
                        else if (int.Parse(row["OnFailure"].ToString()) == -3)
                            this.Response.Write("redText");

                        __w.Write("\">\r\n                                    ");

                        switch (int.Parse(row["OnFailure"].ToString()))
                        {
                            case -1:
                                this.Response.Write("Next");
                                break;
                            case -2:
                                this.Response.Write("Stop(Success)");
                                break;
                            case -3:
                                this.Response.Write("Stop(Failure)");
                                break;
                            default:
                                this.Response.Write("Step " + row["OnFailure"]);
                                break;
                        }

                        this.WriteUTF8ResourceString(__w, 78729, 335, true);

                    }

                    this.WriteUTF8ResourceString(__w, 79064, 1328, true);

                    // ShutdownTime is treated as whole seconds and split into hours, minutes and
                    // seconds for three spinners. For example, 3725 gives hour = floor(3725/3600)
                    // = 1, min = floor((3725 % 3600)/60) = floor(125/60) = 2, and sec = 125 % 60 =
                    // 5.
                    var shutdownTime = int.Parse(CurrentPackage["ShutdownTime"].ToString());
                    // sec needs no floor: the remainders of a whole number of seconds are already
                    // whole.
                    var sec = shutdownTime % 3600.00 % 60.00;
                    var min = Math.Floor(shutdownTime % 3600.00 / 60.00);
                    var hour = Math.Floor(shutdownTime / 3600.00);

                    __w.Write("\r\n                    <div id=\"shutdownOptions\">\r\n                        <input id=\"shutdownChk\" class=\"shutdownOption\" type=\"checkbox\" name=\"shutdownOption\" value=\"1\" style=\"margin: 0px; vertical-align: middle;\" ");

                    // ShutdownOption 1 ticks Shutdown and 2 ticks Reboot. Any other value, such as
                    // 0, leaves both clear.
                    if (int.Parse(CurrentPackage["ShutdownOption"].ToString()) == 1)
                        this.Response.Write("checked");

                    __w.Write("/> <label for=\"shutdownChk\" style=\"vertical-align: middle;\">Shutdown</label>\r\n                        <input id=\"rebootChk\" class=\"shutdownOption\" type=\"checkbox\" name=\"shutdownOption\" value=\"2\" style=\"margin: 0px; vertical-align: middle;\" ");

                    if (int.Parse(CurrentPackage["ShutdownOption"].ToString()) == 2)
                        this.Response.Write(
                            "checked");

                    this.WriteUTF8ResourceString(__w, 80392, 457, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(sec));

                    this.WriteUTF8ResourceString(__w, 80849, 323, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(min));

                    this.WriteUTF8ResourceString(__w, 81172, 321, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(hour));

                    this.WriteUTF8ResourceString(__w, 81493, 298, true);

                    // Timeout is split the same way but only into minutes and hours, so leftover
                    // seconds are not shown. For example, 5430 gives 1 hour and floor(1830/60) =
                    // 30 minutes, and the 30 seconds are dropped.
                    var timeout = int.Parse(CurrentPackage["Timeout"].ToString());
                    min = Math.Floor(timeout % 3600.00 / 60.00);
                    hour = Math.Floor(timeout / 3600.00);

                    __w.Write("\r\n                <span>\r\n                    <input class=\"spinner timeoutSpinner\" id=\"timeoutMinSpn\" name=\"timeOutMins\" min=\"0\" value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(min));

                    __w.Write("\"/>\r\n                    <span>Minutes</span>    \r\n                </span>\r\n                <span class=\"smallLeftMargin\">    \r\n                    <input class=\"spinner timeoutSpinner\" id=\"timeoutHourSpn\" name=\"timeOutHours\" min=\"0\" value=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(hour));

                    __w.Write("\"/>\r\n                    <span>Hours</span>\r\n                </span> \r\n                <img class=\"infoIcon\" src=\"");

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    this.WriteUTF8ResourceString(__w, 81791, 434, true);

                    // Rescan and Enabled are cast to bool, so these columns must hold booleans,
                    // not DBNull.
                    if ((bool)CurrentPackage["Rescan"])
                        this.Response.Write("checked");

                    __w.Write("/></td>\r\n        </tr>\r\n        <tr>\r\n            <td><label for=\"enabledCheck\">Enabled</label></td>\r\n            <td><input type=\"checkbox\" id=\"enabledCheck\" value=\"true\" ");

                    if ((bool)CurrentPackage["Enabled"])
                        this.Response.Write("checked");

                    this.WriteUTF8ResourceString(__w, 82225, 295, true);

                    // RunMode -1, 1, 2 and 3 each tick one radio, compared as text. Any other
                    // value ticks none.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentPackage["RunMode"].ToString() == "-1" ? "checked" : ""));

                    this.WriteUTF8ResourceString(__w, 82520, 348, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentPackage["RunMode"].ToString() == "1" ? "checked" : ""));

                    this.WriteUTF8ResourceString(__w, 82868, 287, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentPackage["RunMode"].ToString() == "2" ? "checked" : ""));

                    this.WriteUTF8ResourceString(__w, 83155, 295, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentPackage["RunMode"].ToString() == "3" ? "checked" : ""));

                    this.WriteUTF8ResourceString(__w, 83450, 420, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentPackage["Createdby"].ToString()));

                    __w.Write("</span></td>\r\n            <td style=\"padding: 0px 20px 0px 0px; vertical-align: top\"><span style=\"margin-left:20px;\">Last Changed By</span></td>\r\n            <td style=\"padding: 0px 20px 0px 0px; vertical-align: top\"><span class=\"italic\">");

                    // An empty ChangedBy shows Not Changed; DBNull prints as empty and counts as
                    // empty.
                    if (CurrentPackage["ChangedBy"].ToString() != "")
                        this.Response.Write(System.Web.HttpUtility.HtmlEncode(CurrentPackage["ChangedBy"]));
                    else
                        this.Response.Write("Not Changed");

                    this.WriteUTF8ResourceString(__w, 83870, 278, true);

                    // Created is cast to DateTime and formatted with the current user's
                    // DateFormatTime pattern, so it must not be DBNull.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)CurrentPackage["Created"]).ToString(GARTATRO.User.Current().DateFormatTime)));

                    __w.Write("</span></td>\r\n            <td><span style=\"margin-left:20px; padding-right: 20px !important\">Change Date</span></td>\r\n            <td><span class=\"italic\">");

                    // Lastchanged is formatted only when it prints non-empty; a DBNull date shows
                    // Not Changed.
                    if (CurrentPackage["Lastchanged"].ToString() != "")
                        this.Response.Write(((DateTime)CurrentPackage["Lastchanged"]).ToString(GARTATRO.User.Current().DateFormatTime));
                    else
                        this.Response.Write("Not Changed");

                    __w.Write("</span></td>\r\n        </tr>\r\n    </table>\r\n    </div>\r\n</div>\r\n\r\n");

                }
                else if (Request["action"] == "LoadImportPackage" && !IsPostBack)
                {

                    // Import dialog for a first request: two stored chunks around the application
                    // root URL.
                    this.WriteUTF8ResourceString(__w, 84148, 1281, true);

                    __w.Write(System.Web.HttpUtility.HtmlEncode(ResolveUrl("~/")));

                    this.WriteUTF8ResourceString(__w, 85429, 576, true);
                }
            }//End if packages
        }

        /// <summary>
        /// Runs the base setup, points the page at the shared string resource, builds the control
        /// tree and registers the file dependencies. The resource pointer is set here, before any
        /// render method runs, so every WriteUTF8ResourceString call reads loaded data.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::ASP.deployment_deploymentactions_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            base.AddWrappedFileDependencies(global::ASP.deployment_deploymentactions_aspx.@__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed value that identifies this page type to the framework. It is the same
        /// for every request and every instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override int GetTypeHashCode()
        {
            return -184979854;
        }

        /// <summary>
        /// Entry point as an IHttpHandler. It hands the request to the base page, which runs the
        /// page life cycle and reaches the render methods above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
