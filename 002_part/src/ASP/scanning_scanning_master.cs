/*
 * Builds the control tree of a nested master page and passes a content page's two regions through
 * to the outer master. Initialization sets the outer master file and registers one content
 * template per region. When the outer master instantiates those templates, each builder creates a
 * ContentPlaceHolder and stores it in the matching field. It then takes the content page's
 * template of the same name from ContentTemplates and instantiates it inside that placeholder. The
 * template fields are therefore filled only while the outer master builds its regions, not in the
 * constructor.
 */
namespace ASP
{
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Master page of the scanning section (~/Scanning/Scanning.master). It sits inside the
    /// console's main master and hands the page's HeadContent and MainContent on to it.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class scanning_scanning_master : global::Scanning_Scanning
    {
        private ITemplate __Template_HeadContent;

        private ITemplate __Template_MainContent;

        protected ContentPlaceHolder HeadContent;

        protected ContentPlaceHolder MainContent;

        public scanning_scanning_master()
        {
            this.AppRelativeVirtualPath = "~/Scanning/Scanning.master";
            // These lowercase names are the regions a content page may fill; the Content controls
            // of a page are matched against this list.
            ContentPlaceHolders.Add("headcontent");
            ContentPlaceHolders.Add("maincontent");
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_HeadContent
        {
            get { return this.__Template_HeadContent; }
            set { this.__Template_HeadContent = value; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_MainContent
        {
            get { return this.__Template_MainContent; }
            set { this.__Template_MainContent = value; }
        }

        private ContentPlaceHolder __BuildControlHeadContent()
        {
            ContentPlaceHolder @__ctrl = new ContentPlaceHolder();
            this.HeadContent = @__ctrl;
            @__ctrl.ID = "HeadContent";
            if ((this.ContentTemplates != null))
            {
                // ContentTemplates holds what the content page supplied; a page without a
                // HeadContent region leaves the field null, so the next check skips instantiation
                // and the placeholder stays empty.
                this.__Template_HeadContent = ((ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            if ((this.__Template_HeadContent != null))
            {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_HeadContent);
            }
            return @__ctrl;
        }

        private ContentPlaceHolder __BuildControlMainContent()
        {
            ContentPlaceHolder @__ctrl = new ContentPlaceHolder();
            this.MainContent = @__ctrl;
            @__ctrl.ID = "MainContent";
            if ((this.ContentTemplates != null))
            {
                this.__Template_MainContent = ((ITemplate)(this.ContentTemplates["MainContent"]));
            }
            if ((this.__Template_MainContent != null))
            {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MainContent);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Body of the outer master's HeadContent region: it adds this page's own HeadContent
        /// placeholder, which in turn holds the content page's template.
        /// </summary>
        private void __BuildControlContent1(Control @__ctrl)
        {
            ((IParserAccessor)(@__ctrl)).AddParsedSubObject(this.__BuildControlHeadContent());
        }

        private void __BuildControlContent2(Control @__ctrl)
        {
            ((IParserAccessor)(@__ctrl)).AddParsedSubObject(this.__BuildControlMainContent());
        }

        private void __BuildControlTree(scanning_scanning_master @__ctrl)
        {
            // The two templates registered next are what the outer master instantiates into its
            // own regions, which is how the nested placeholders end up inside it.
            @__ctrl.MasterPageFile = "~/main.master";
            this.AddContentTemplate("HeadContent", new CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("MainContent", new CompiledTemplateBuilder(this.__BuildControlContent2));
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The tree is built right after base initialization, so the outer master file and both
            // content templates exist before the master chain is applied.
            this.__BuildControlTree(this);
        }
    }
}
