using System.Web.UI;

/// <summary>
/// Code-behind of totalreport.aspx. What the page computes lives only in code the repo lacks; the
/// page class takes nothing from here but the page itself.
/// </summary>
public class Totalreport : Page
{
}
