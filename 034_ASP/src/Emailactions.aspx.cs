using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;

/// <summary>
/// configuration/Emailalerts/Emailactions.aspx: the e-mail alert actions (GARTATRO.CF.Emailactions.Load).
/// Most actions answer with JSON; the popups addeventalert (the logged events to alert on),
/// getalertdetails (an alert's filters, lstAlertDetails) and addmailreport (the reports not mailed
/// yet, lstreports) render their list in a form whose posts come back here.
/// </summary>
public partial class Configuration_Emailalerts_Emailactions : GARTATRO.NoViewStatePage
{
    /// <summary>The logged events by source and code, for addeventalert.</summary>
    protected DataTable result;
    protected int AlertID;
    protected HtmlForm form1;
    protected ListView lstAlertDetails;
    protected ListView lstreports;

    private static readonly string[] compares = { "computer", "EventID", "Eventtype", "Logfile", "Source", "User", "Domain", "Message" };
    private static readonly string[] operators = { "Equal", "Not Equal", "Like", "Not Like" };

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        form1 = new HtmlForm();
        form1.ID = "form1";
        lstAlertDetails = NewList("lstAlertDetails", "tblAlertDetails", FilterRow);
        lstreports = NewList("lstreports", "tblreports", ReportRow);
        form1.Controls.Add(lstAlertDetails);
        form1.Controls.Add(lstreports);
        form1.SetRenderMethodDelegate(RenderForm);
        Controls.Add(form1);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ProductAdd);
        GARTATRO.CF.Emailactions.Load(ref result, ref AlertID);
        // Only the popups render; every other action has written its answer already.
        form1.Visible = !IsPostBack && (Request["action"] == "addeventalert" || Request["action"] == "getalertdetails" || Request["action"] == "addmailreport");
    }

    private void RenderForm(HtmlTextWriter w, Control container)
    {
        switch (Request["action"])
        {
            case "addeventalert":
                w.Write("<table id=\"tbleventlogalert\">");
                foreach (DataRow row in result.Rows)
                {
                    w.Write("<tr><td class=\"dummy\" axis=\"SourcenameID\">" + row["SourcenameID"] + "</td><td axis=\"Sourcename\">"
                        + HttpUtility.HtmlEncode(row["Sourcename"]) + "</td><td axis=\"EventID\">" + HttpUtility.HtmlEncode(row["Eventcode"]) + "</td><td>"
                        + HttpUtility.HtmlEncode(row["Eventtype"]) + "</td><td>" + HttpUtility.HtmlEncode(row["total"]) + "</td></tr>");
                }
                w.Write("</table>");
                break;
            case "getalertdetails":
                w.Write("<input type=\"hidden\" id=\"AlertID\" name=\"AlertID\" value=\"" + HttpUtility.HtmlAttributeEncode(Request["AlertID"]) + "\"/>");
                lstAlertDetails.RenderControl(w);
                break;
            case "addmailreport":
                lstreports.RenderControl(w);
                break;
        }
    }

    /// <summary>One filter of the alert: what is compared, how, and the value (an event type as a list).</summary>
    private static string FilterRow(DataRow row)
    {
        string compare = row["Compare"].ToString();
        string value = row["Comparevalue"].ToString();
        return "<tr><td>" + Options("Compare", compares, compare) + "</td><td>" + Options("Operator", operators, row["Operator"].ToString()) + "</td><td class=\"dummy\" axis=\"FilterID\">" + row["FilterID"]
            + "</td><td axis=\"Comparevalue\">" + GARTATRO.CF.Emailactions.Selectortext(compare == "3" ? value : HttpUtility.HtmlEncode(value), compare) + "</td><td><a href=\"Emailactions.aspx\" rel=\"delalertdetails\" class=\"table-action-deletelink\"><img src=\"" + General.PathPrefix() + "images/delete16.png\"/></a></td></tr>";
    }

    /// <summary>A report that is not mailed yet, to tick.</summary>
    private static string ReportRow(DataRow row)
    {
        return "<tr><td><input type=\"checkbox\" value=\"" + HttpUtility.HtmlAttributeEncode(row["Reportquery"].ToString()) + "\"/></td><td>" + HttpUtility.HtmlEncode(row["Reporttitle"]) + "</td></tr>";
    }

    private static string Options(string title, string[] names, string selected)
    {
        string html = "<select title=\"" + title + "\">";
        for (int i = 0; i < names.Length; i++)
            html += "<option value=\"" + (i + 1) + "\" " + GARTATRO.CF.Emailactions.CompareSelected((i + 1).ToString(), selected) + ">" + names[i] + "</option>";
        return html + "</select>";
    }

    /// <summary>A list as a table with the given id, one row per data item.</summary>
    private static ListView NewList(string id, string tableId, Func<DataRow, string> row)
    {
        ListView list = new ListView();
        list.ID = id;
        list.LayoutTemplate = new Template(c =>
        {
            c.Controls.Add(new LiteralControl("<table id=\"" + tableId + "\">"));
            c.Controls.Add(new PlaceHolder { ID = "itemPlaceholder" });
            c.Controls.Add(new LiteralControl("</table>"));
        });
        list.ItemTemplate = new Template(c =>
        {
            Literal literal = new Literal();
            literal.DataBinding += (sender, e) => literal.Text = row(((DataRowView)DataBinder.GetDataItem(c)).Row);
            c.Controls.Add(literal);
        });
        return list;
    }

    private class Template : ITemplate
    {
        private readonly Action<Control> build;

        public Template(Action<Control> build)
        {
            this.build = build;
        }

        public void InstantiateIn(Control container)
        {
            build(container);
        }
    }
}
