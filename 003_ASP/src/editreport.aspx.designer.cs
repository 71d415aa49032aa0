/// <summary>
/// The controls of the report editor page that its generated class fills in.
/// </summary>
public partial class editreport
{

    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.HtmlControls.HtmlForm serverform;

    protected global::QueryBuilderReport QueryBuilder1;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Body1;
}
