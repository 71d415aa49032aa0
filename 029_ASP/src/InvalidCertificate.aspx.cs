/*
 * Serves a fixed XHTML page that reads "Invalid Certificate!", rendering the head control built
 * during initialization between hand-written markup, then abandons the session and ends the
 * response.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class invalidcertificate : System.Web.UI.Page, IRequiresSessionState
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;

        HtmlHead head = new HtmlHead("head");
        head.Controls.Add(new HtmlTitle());
        Controls.Add(head);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        writer.Write("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
        // Controls[0] is the head added in FrameworkInitialize, so that head must stay the first
        // control for this index to render it.
        Controls[0].RenderControl(writer);
        writer.Write("\r\n<body>\r\n    Invalid Certificate!\r\n</body>\r\n</html>\r\n");
        Session.Abandon();
        Response.End();
    }
}
