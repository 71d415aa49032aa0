using System;
using System.Web.SessionState;
using System.Web.UI;

namespace GARTATRO
{
    /// <summary>
    /// Base of the console's pages: they keep no view state, so a page's postback carries only its
    /// form fields. Each works with the session (pages are served straight from their handler class).
    /// </summary>
    public class NoViewStatePage : Page, IRequiresSessionState
    {
        protected override void OnInit(EventArgs e)
        {
            EnableViewState = false;
            base.OnInit(e);
        }
    }
}
