using System;
using System.Web.UI;

namespace GARTATRO
{
    /// <summary>
    /// Base of the console's pages: they keep no view state, so a page's postback carries only its
    /// form fields.
    /// </summary>
    public class NoViewStatePage : Page
    {
        protected override void OnInit(EventArgs e)
        {
            EnableViewState = false;
            base.OnInit(e);
        }
    }
}
