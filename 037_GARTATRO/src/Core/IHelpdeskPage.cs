/// <summary>
/// Base of the helpdesk's self-rendering pages that build their whole output themselves (print
/// preview).
/// </summary>
public class IHelpdeskPage : System.Web.UI.Page
{
}
