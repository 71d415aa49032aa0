public partial class Widgets_Tickets {
    
    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;
    
    protected global::System.Web.UI.WebControls.Button save;
}
