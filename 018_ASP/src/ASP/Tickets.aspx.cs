using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using GARTATRO;

namespace ASP
{
    public class widgets_tickets_aspx : global::Widgets_Tickets
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            save = new Button();
            save.ApplyStyleSheetSkin(this);
            save.CssClass = "widgetssavebutton";
            save.ID = "save";
            WidgetForm = new HtmlForm() { ID = "WidgetForm", Target = "frmwidget" };
            WidgetForm.Controls.Add(save);
            WidgetForm.SetRenderMethodDelegate(WidgetFormRender);
            Controls.Add(WidgetForm);
            SetRenderMethodDelegate(PageRender);
        }

        private void WidgetFormRender(HtmlTextWriter writer, Control container)
        {
            writer.Write(@"
    <div class=""editpanel"" style=""display: none; padding: 4px;"">
        <table width=""100%"" style=""margin-left: -3px;"" id=""widgettable" + TabControlID + @""">
            <tr>
                <td>
                    <select id=""type"" name=""type"">
                        <option value=""1"">
                            " + Tr.Do("My assigned tickets") + @"</option>
                        <option value=""2"">
                            " + Tr.Do("My teams' tickets") + @"</option>
                        
                    </select>
                </td>
            </tr>
        </table>
        <br />
        ");
            container.Controls[0].RenderControl(writer);
            writer.Write(@"
    </div>
    <table id=""tickettbl" + TabControlID + @""">
        <tbody>
            ");
            foreach (System.Data.DataRow row in data.Rows)
            {
                writer.Write(@"
            <tr>
                <td valign=""top"">
                    <a href=""" + General.PathPrefix() + @"helpdesk/Tickets.aspx?tst=" + row["ticketstateid"] + (type == "1" ? "&uid=" + User.Current().UserID : "") + @"""
                        style=""display: inline-block; width: 95%; padding: 5px;"">
                        <div>
                            <span class=""ticketstate"" style=""" + row["color"] + @" padding-top: 1px; padding-bottom: 1px; float: left;"">" + HttpUtility.HtmlEncode(row["statename"]) + @"</span>
                            <span style=""float: right; padding-right: 5px; font-weight: bold;"">" + row["amount"] + @"</span>
                        </div>
                    </a>
                </td>
            </tr>
            ");
            }
            if (data.Rows.Count == 0)
            {
                writer.Write(@"
            <tr>
                <td>
                    " + Tr.Do("No tickets") + @".
                </td>
            </tr>
            ");
            }
            writer.Write(@"
        </tbody>
    </table>
    ");
        }

        private void PageRender(HtmlTextWriter writer, Control container)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            writer.Write(@"
<style type=""text/css"">
    #tickettbl" + TabControlID + @"
    {
        width: 100%;   
    }
    #tickettbl" + TabControlID + @" a 
    {
        color: black; 
    }
    #tickettbl" + TabControlID + @" a > span:first-child
    {
        padding-top: 5px;
        padding-bottom: 10px;
        width: 140px;
    }
    #tickettbl" + TabControlID + @" a:hover
    {
        background-color: whitesmoke;   
    }
    #tickettbl" + TabControlID + @" tbody tr td:first-child img
    {
        margin-right: 6px;
    }
</style>
<script type=""text/javascript"">
    $(function () {
        $('#WTitle" + TabControlID + @"', window.top.document).text(""" + HttpUtility.JavaScriptStringEncode(title) + @""");
        $('#widgettable" + TabControlID + @" #type').val('" + HttpUtility.JavaScriptStringEncode(type) + @"');
        $('#widgettable" + TabControlID + @"').parent().find('input').attr('value', '" + Tr.Do("Save Settings", true) + @"');
    });
    
</script>
<div class=""dragbox-content"">
    <form>
    </form>
    ");
            container.Controls[0].RenderControl(writer);
            writer.Write(@"
    ");
            writer.Write(AutoRefresh(50));
            writer.Write(@"
</div>
");
        }
    }
}
