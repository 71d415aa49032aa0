using System;

public partial class Scanning_ScanningMethods_ScanningServerActions
{
    /// <summary>The requested action ("action" from the query or the form), as RenderPage tests it.</summary>
    protected string Action
    {
        get { return Request["action"]; }
    }
}
