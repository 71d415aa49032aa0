/// <summary>
/// Base of the self-rendering helpdesk pages that build their content into a master page.
/// </summary>
public class LsPage : System.Web.UI.Page
{
}
