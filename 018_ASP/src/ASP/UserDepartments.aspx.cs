/*
 * Renders a two-column widget of companies, each with its user total and a collapsible list of its
 * departments. Page_Load sets no-cache headers and checks the view-assets permission.
 * Page_LoadComplete runs after it and writes the inline script, then one cell per company, each
 * holding a hidden department table filled by a separate query for that company. The script's
 * selectors include TabControlID so that several instances of the widget on one page do not clash,
 * and it toggles each nested table or all of them at once.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using GARTATRO;
using Enums = GARTATRO.Enums;
using System.Data;

namespace ASP
{
    public class widgets_userdepartments_aspx : BaseControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            User.Current().CheckRoleRedirect(Enums.Permission.ViewAssets);
        }

        protected void Page_LoadComplete(object sender, System.EventArgs e)
        {
            // i counts the companies written so far, and its parity decides where table rows open
            // and close.
            int i = 0;
            DataTable dt = new DataTable();
            DataTable companies = DB.ExecuteObject("web50companytotal", true);
        
            // The expander handler reaches the department table through the expander's cell and
            // the cell after it. Show all only triggers clicks on expanders whose data-collapsed
            // state differs from the target, so panels already in that state are left alone.
            this.Response.Write(@"
<script type=""text/javascript"">
    $(document).on('click', '#userdepwidget" + this.TabControlID + @" .userdepwidgetexpander', function () {
        if ($(this).attr('data-collapsed') != '0') {
            $(this).attr('data-collapsed', '0');
            $(this).find('img:first-child').attr('src', '" + General.PathPrefix() + @"images/collapse.gif');
            $(this).parent().next().find('> table').show();
        }
        else {
            $(this).attr('data-collapsed', '1');
            $(this).find('img:first-child').attr('src', '" + General.PathPrefix() + @"images/expand.gif');
            $(this).parent().next().find('> table').hide();
        }
    });

    $(document).ready(function () {
        if ($('#userdepwidget" + this.TabControlID + @"').width() > $('#userdepwidget" + this.TabControlID + @"').parent().width()) {
            var rows = '';

            $('#userdepwidget" + this.TabControlID + @" > tbody').append(rows);
        }
    });

    $(document).on('click', '#userdepwidgetshow" + this.TabControlID + @"', function (e) {
        e.preventDefault();
        if ($(this).html() == 'Show all') {
            $('#userdepwidget" + this.TabControlID + @" .userdepwidgetexpander').each(function () {
                if ($(this).attr('data-collapsed') != '0') $(this).trigger('click');
            });
            $(this).html('Hide all');
        }
        else {
            $('#userdepwidget" + this.TabControlID + @" .userdepwidgetexpander').each(function () {
                if ($(this).attr('data-collapsed') != '1') $(this).trigger('click');
            });
            $(this).html('Show all');
        }
    });
</script>
<div class=""dragbox-content"">
    <a href=""#"" class=""bigt"" id=""userdepwidgetshow" + this.TabControlID + @""" style=""float: right; margin-right: 5px;"">Show all</a>
    <table width=""100%"" border=""0"" cellpadding=""1"" cellspacing=""1""  id=""userdepwidget" + this.TabControlID + @""" style=""margin-top: 5px;"">
        ");
           
            foreach (DataRow row in companies.Rows)
            {
                // Even positions open a row and odd ones close it, so companies 0 and 1 share a
                // row, companies 2 and 3 share the next, and so on.
                if (i % 2 == 0)
                {
                    this.Response.Write(@"
        <tr class=""userdepwidgetrow"">
            ");
                }

                // The title and @company query parameters both take the URL-encoded company name.
                // The visible label is HTML-encoded and falls back to Blank company when the name
                // is empty.
                this.Response.Write(@"
            <td width=""10"" align=""left"" valign=""top"">
                <div class=""userdepwidgetexpander"" style=""width: 35px;"">
                    <img height=""9"" width=""9"" style=""padding-top:4px"" src=""" + General.PathPrefix() + @"images/expand.gif"" align=""top""> 
                    <img src=""" + General.PathPrefix() + @"images/company.png"" width=""16"" height=""16"" />
                </div> 
            </td>
            <td align=""left"" valign=""top"">
                <span class=""bigt""><a href=""report.aspx?det=web50findbycompany&amp;title=Users in company " + HttpUtility.UrlEncode(row["company"].ToString()) + @"&amp;@company=" + HttpUtility.UrlEncode(row["company"].ToString()) + @""">
                    " + (row["company"].ToString() == "" ? "Blank company" : HttpUtility.HtmlEncode(row["company"])) + @"
                </a><span class=""lg"">(" + row["total"] + @")</span></span><br />
                ");
                // Reset clears the previous company's rows and columns. If the query below throws,
                // the exception is swallowed and dt stays empty, so this company gets an empty
                // department table instead of the last company's departments.
                dt.Reset();
                try
                {
                    dt = DB.ExecuteObject("web50getdepartments", true, DB.NewDBParameter("@company", row["company"].ToString()));   
                }
                catch
                {
                }

                // The nested table starts hidden, and the expander script shows it.
                this.Response.Write(@"
                <table border=""0"" cellspacing=""0"" cellpadding=""1""  style=""display: none;"">
                    ");
                // Each department link carries both the company and the department, each
                // URL-encoded. A blank name shows a placeholder label but keeps its empty value in
                // the query string.
                foreach (DataRow dep in dt.Rows)
                {
                    this.Response.Write(@"
                    <tr>
                        <td>
                            <img src=""" + General.PathPrefix() + @"images/department.png"" width=""16"" height=""16"" />
                        </td>
                        <td>
                            <a href=""report.aspx?det=web50findbycompanyanddepartment&amp;title=Users in " + HttpUtility.UrlEncode(row["company"].ToString()) + " " + HttpUtility.UrlEncode(dep["department"].ToString()) + @"&amp;@company=" + HttpUtility.UrlEncode(row["company"].ToString()) + @"&amp;@department=" + HttpUtility.UrlEncode(dep["department"].ToString()) + @""">
                                " + (dep["department"].ToString() == "" ? "Blank department" : HttpUtility.HtmlEncode(dep["department"])) + @"
                            </a><span class=""lg"">(" + HttpUtility.HtmlEncode(dep["total"]) + @")</span>
                        </td>
                    </tr>
                    ");
                }
                this.Response.Write(@"
                </table>
                <br />
            </td>
            ");
                if (i % 2 == 1)
                {
                    this.Response.Write(@"
        </tr>
        ");

                }

                i++;
            }

            this.Response.Write(@"
    </table>
</div>
");
            dt = null;
            companies = null;
        }
    }
}
