using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;

/// <summary>
/// The web note widget: a text kept in the widget's state (&lt;note&gt;). The page's script posts
/// the form a moment after the user stops typing, and the posted text is stored.
/// </summary>
public class Controls_note : BaseControl, System.Web.SessionState.IReadOnlySessionState
{
    protected TextBox txtnote;
    protected HtmlForm WidgetForm;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        if (IsPostBack)
        {
            GARTATRO.Widgets.WidgetState.Save(this, "note", txtnote.Text);
        }
        txtnote.Text = GARTATRO.Widgets.WidgetState.Get(this, "note", "");
    }
}
