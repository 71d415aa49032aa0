using System;
using System.Web.UI;

/// <summary>
/// Code-behind of Compilecheck.aspx: the page writes only its literal "OK", which shows that the site
/// compiled and loads.
/// </summary>
public partial class Compilecheck : Page
{
}
