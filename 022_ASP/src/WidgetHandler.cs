/*
 * Routes widget requests by the MethodName query value to the static method of the same name on
 * GARTATRO.WS.WidgetHandler, passing the whole context. The response type is set to text/plain
 * before dispatch.
 */
using System;
using System.Web;
using System.Web.SessionState;

/// <summary>
/// IReadOnlySessionState lets the called methods read session data but not write changes back.
/// </summary>
public class WidgetHandler : IHttpHandler, IReadOnlySessionState
{

    public void ProcessRequest(HttpContext context)
    {
        context.Response.ContentType = "text/plain";
        string methodName = context.Request.QueryString["MethodName"];

        // Matching is exact and case-sensitive. A missing or unknown name matches no case and
        // leaves the response body empty.
        switch (methodName)
        {
            case "DeleteWidgets":
                GARTATRO.WS.WidgetHandler.DeleteWidgets(context);
                break;
            case "GetWidgets":
                GARTATRO.WS.WidgetHandler.GetWidgets(context);
                break;
            case "Sort":
                GARTATRO.WS.WidgetHandler.Sort(context);
                break;
            case "AddTabs":
                GARTATRO.WS.WidgetHandler.AddTabs(context);
                break;
            case "SaveTemplate":
                GARTATRO.WS.WidgetHandler.SaveTemplate(context);
                break;
            case "DeleteTabs":
                GARTATRO.WS.WidgetHandler.DeleteTabs(context);
                break;
            case "ChangeTabOrder":
                GARTATRO.WS.WidgetHandler.ChangeTabOrder(context);
                break;
        }
    }

    public bool IsReusable
    {
        get
        {
            // Returning false means a new handler instance is used for each request.
            return false;
        }
    }
}
