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
    /// The widgets of the shown tab (TabControlID, ColumnID, RowID, Controlname, Icon, Url), in
    /// column and row order.
    /// </summary>
    public global::System.Data.DataTable widgets;
    
    /// <summary>
    /// Shows the tab asked for as ?tabID= when it is one of the user's tabs (the master's dsTabs),
    /// else the first of them, with its template and widgets, and the widgets that can be added.
    /// </summary>
    protected void Page_Load(object sender, global::System.EventArgs e)
    {
        foreach (global::System.Data.DataRow tab in this.Master.dsTabs.Rows)
        {
            if (this.tabID == 0 || tab["TabID"].ToString() == this.Request["tabID"]) this.tabID = global::System.Convert.ToInt32(tab["TabID"]);
        }
        global::System.Data.DataTable settings = global::GARTATRO.DB.ExecuteDataset("SELECT TemplateID, GlobalTabs FROM tsysWebTabs WHERE TabID = @p1", global::GARTATRO.DB.NewDBParameter("@p1", this.tabID));
        if (settings.Rows.Count > 0)
        {
            this.TemplateID = global::GARTATRO.Utils.FixDbNull<int>(settings.Rows[0]["TemplateID"]);
            this.isGlobal = global::GARTATRO.Utils.FixDbNull<bool>(settings.Rows[0]["GlobalTabs"]);
        }
        this.template.SelectedValue = this.TemplateID.ToString();
        this.widgets = global::GARTATRO.WS.WidgetHandler.TabWidgets(this.tabID, 0);
        this.NumberOfWidgets = this.widgets.Rows.Count;
        this.Loadertext = global::GARTATRO.Tr.Do("Loading", true) + "...";
        this.listDiv.DataSource = global::GARTATRO.DB.ExecuteDataset("SELECT ControlID, Controlname, Icon FROM tsysWebControls ORDER BY Controlname");
        this.listDiv.DataBind();
    }
    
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
