/// <summary>
/// The page shares session state read-only, so it can read the session but cannot keep changes to
/// it.
/// </summary>
public class ViewPage : global::GARTATRO.NoViewStatePage, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// TemplateID starts at 1 and is the only field given an initial value; the others keep their
    /// type defaults until set.
    /// </summary>
    public int TemplateID = 1;
    
    public string Loadertext;
    
    public int NumberOfWidgets;
    
    public int tabID;
    
    public bool isGlobal;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl body;
    
    protected global::System.Web.UI.WebControls.RadioButtonList template;
    
    protected global::System.Web.UI.WebControls.DataList listDiv;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageHeader;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl mainWidgets;
    
    /// <summary>
    /// The Profile, ApplicationInstance and Master properties return the context objects cast to
    /// their concrete types, so a different master or profile type would fail the cast.
    /// </summary>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected new global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    public new global::ASP.main_master Master {
        get {
            return ((global::ASP.main_master)(base.Master));
        }
    }
}
