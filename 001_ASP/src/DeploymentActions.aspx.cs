using System;
using System.Collections.Generic;
using System.Data;
using GARTATRO;

/// <summary>
/// The package and step fragments of the deployment page. Page_Load fills the tables the markup
/// reads for the requested action; the other fields stay empty. A posted form is saved instead
/// (CF.DeploymentActions.Save answers JSON), and a package is exported or asked about.
/// </summary>
public class Deployment_DeploymentActions : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm stepFrm;
    public DataTable packages, steps, stepTypes, ConditionTypes, StepConditions;
    public DataRow CurrentPackage, CurrentStep;
    // Condition names by condition type id.
    public Dictionary<int, DataTable> ConditionNames = new Dictionary<int, DataTable>();
    public List<string> oss = new List<string>();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.deploy_viewsettings);
        if (Request.HttpMethod == "POST")
        {
            GARTATRO.CF.DeploymentActions.Save();
        }

        switch (Request["action"])
        {
            case "loadPackages":
                packages = DB.ExecuteDataset("SELECT PackageID, PackageName, Enabled FROM tsysPackages ORDER BY PackageName");
                break;
            case "getSteps":
                DataTable package = DB.ExecuteDataset("SELECT * FROM tsysPackages WHERE PackageID = @p1", DB.NewDBParameter("@p1", Request["id"]));
                if (package.Rows.Count != 0)
                {
                    CurrentPackage = package.Rows[0];
                }
                LoadSteps(Request["id"]);
                break;
            case "addStep":
            case "editStep":
                LoadStepForm();
                break;
            case "ExportPackage":
                DataSet export = GARTATRO.CF.DeploymentActions.Export(Request["PackageID"]);
                Response.ContentType = "application/xml";
                Response.AddHeader("Content-Disposition", "attachment; filename=\"" + export.Tables["tsysPackages"].Rows[0]["PackageName"].ToString().Replace("\"", "") + ".xml\"");
                export.WriteXml(Response.OutputStream, XmlWriteMode.WriteSchema);
                Response.End();
                break;
            case "IsShutDownPackage":
                Response.Write(GARTATRO.CF.DeploymentActions.IsShutDownPackage(Request["packageID"]));
                Response.End();
                break;
        }
    }

    /// <summary>
    /// The steps of a package in their order, with the name of their type as StepType; the
    /// primary key is PackageStepID.
    /// </summary>
    private void LoadSteps(string packageId)
    {
        steps = DB.ExecuteDataset("SELECT s.PackageStepID, s.StepNr, s.StepName, t.StepTypeName AS StepType, s.OnSuccess, s.OnFailure FROM tsysPackageSteps s INNER JOIN tsysPackageStepTypes t ON t.StepType = s.StepType WHERE s.PackageID = @p1 ORDER BY s.StepNr", DB.NewDBParameter("@p1", packageId));
        steps.PrimaryKey = new DataColumn[] { steps.Columns["PackageStepID"] };
    }

    /// <summary>
    /// The step dialog: the package's steps, the step types, the conditions to choose from, and
    /// for editStep the step with its conditions.
    /// </summary>
    private void LoadStepForm()
    {
        LoadSteps(Request["packageID"] ?? Request["id"]);
        stepTypes = DB.ExecuteDataset("SELECT StepType, StepTypeName FROM tsysPackageStepTypes ORDER BY StepType");
        ConditionTypes = DB.ExecuteDataset("SELECT ConditionTypeID, TypeName FROM tsysPackageConditionTypes ORDER BY ConditionTypeID");
        foreach (DataRow type in ConditionTypes.Rows)
        {
            ConditionNames[(int)type["ConditionTypeID"]] = DB.ExecuteDataset("SELECT ConditionNameID, ConditionName FROM tsysPackageConditionNames WHERE ConditionTypeID = @p1 ORDER BY ConditionNameID", DB.NewDBParameter("@p1", type["ConditionTypeID"]));
        }
        foreach (DataRow os in DB.ExecuteDataset("SELECT OSname FROM tsysOS ORDER BY Sortorder").Rows)
        {
            oss.Add(os["OSname"].ToString());
        }

        if (Request["action"] == "editStep")
        {
            DataTable step = DB.ExecuteDataset("SELECT * FROM tsysPackageSteps WHERE PackageStepID = @p1", DB.NewDBParameter("@p1", Request["stepId"]));
            if (step.Rows.Count != 0)
            {
                CurrentStep = step.Rows[0];
            }
            StepConditions = DB.ExecuteDataset("SELECT c.ConditionID, c.ConditionTypeID, t.TypeName AS ConditionType, c.SpecificationOne, c.SpecificationTwo, c.ConditionNameID, n.ConditionName, c.Value FROM tsysPackageStepConditions c INNER JOIN tsysPackageConditionTypes t ON t.ConditionTypeID = c.ConditionTypeID INNER JOIN tsysPackageConditionNames n ON n.ConditionNameID = c.ConditionNameID WHERE c.PackageStepID = @p1 ORDER BY c.ConditionID", DB.NewDBParameter("@p1", Request["stepId"]));
        }
    }
}
