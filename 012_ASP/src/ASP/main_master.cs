namespace ASP
{
    /// <summary>
    /// main.master as a type that pages can name (ViewPage.Master). The view is the markup in
    /// main.master, which inherits this class, so a page's Master is always one of these.
    /// </summary>
    public class main_master : global::main
    {
    }
}
