using System.Web.UI;

/// <summary>
/// Code-behind of api.aspx. What the page answers lives only in code the repo lacks; the page class
/// takes nothing from here but the page itself.
/// </summary>
public class api : Page
{
}
