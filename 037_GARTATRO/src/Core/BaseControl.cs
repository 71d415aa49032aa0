using System.Xml.Linq;
using System.Web.UI;

namespace GARTATRO
{
    /// <summary>
    /// Base of the dashboard widgets: each is a page of its own, loaded for one widget of a tab
    /// (a tsysWebTabControls row) whose id comes as ?TabControlID= and whose settings are kept in
    /// that row's state XML.
    /// </summary>
    public class BaseControl : Page, System.Web.SessionState.IReadOnlySessionState
    {
        private XElement state;

        /// <summary>The widget's tsysWebTabControls id, which the widget's element ids carry.</summary>
        public string TabControlID
        {
            get { return Request["TabControlID"] ?? ""; }
        }

        /// <summary>A script that reloads the widget after the given seconds (through the dashboard when it hosts the widget).</summary>
        public string AutoRefresh(int seconds)
        {
            return "<script>setTimeout(function(){ if (window.top.RefreshWidget) window.top.RefreshWidget(\"" + System.Web.HttpUtility.JavaScriptStringEncode(TabControlID) + "\"); else location.reload(); }, " + seconds * 1000 + ");</script>";
        }

        /// <summary>The widget's saved settings, e.g. &lt;state&gt;&lt;SelectPage&gt;2&lt;/SelectPage&gt;&lt;/state&gt;.</summary>
        public XElement State
        {
            get
            {
                if (state == null)
                {
                    int id;
                    object saved = int.TryParse(TabControlID, out id) ? DB.ExecuteScalar("SELECT state FROM tsysWebTabControls WHERE TabControlID = @p1", DB.NewDBParameter("@p1", id)) : null;
                    string xml = saved == null ? "" : saved.ToString().Trim();
                    state = xml == "" ? new XElement("state") : XElement.Parse(xml);
                }
                return state;
            }
        }
    }
}
