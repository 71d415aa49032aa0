/*
 * Writes a vendor-and-model browser straight into the response. After disabling caching and
 * checking the Reports permission, it queries vendor totals, then queries each vendor's models and
 * emits nested HTML for them. Vendors are laid out three to a table row, and each has a hidden
 * model table that the client script toggles. Every element id ends with TabControlID, so several
 * copies of the widget on one page address only their own elements. Links lead to report.aspx,
 * with URL-encoded vendor and model values as query parameters.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using GARTATRO;



public partial class Widgets_compmodel : GARTATRO.BaseControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        // Runs before any Response.Write, so whatever this check does to the response happens
        // ahead of the widget markup.
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Reports);

        // Counts vendors written so far; vendorIndex % 3 decides where each row of three starts and ends.
        int vendorIndex = 0;
        // Each vendor row must supply the Vendor and Total columns read in the loop below.
        DataTable vendors = DB.ExecuteObject("web50computervendortotal", true);
        DataTable models = new DataTable();
        // The expander click handler flips data-collapsed, swaps the arrow image and shows or
        // hides the model table in the expander's next cell. When the table is wider than its
        // parent, the ready handler appends extra rows built from four-cell rows. Show all and
        // Hide all click every expander not already in the wanted state, then swap the link's own
        // label.
        Response.Write(@"
<script type=""text/javascript"">
    $(document).on('click', '#compmodelwidget" + TabControlID + @" .compmodelwidgetexpander', function () {
        if ($(this).attr('data-collapsed') != '0') {
            $(this).attr('data-collapsed', '0');
            $(this).find('img:first-child').attr('src', '" + GARTATRO.General.PathPrefix() + @"images/collapse.gif');
            $(this).parent().next().find('> table').show();
        }
        else {
            $(this).attr('data-collapsed', '1');
            $(this).find('img:first-child').attr('src', '" + GARTATRO.General.PathPrefix() + @"images/expand.gif');
            $(this).parent().next().find('> table').hide();
        }
    });

    $(document).ready(function () {
        if ($('#compmodelwidget" + TabControlID + @"').width() > $('#compmodelwidget" + TabControlID + @"').parent().width()) {
            var rows = '';
            for(var i = 0; i <$('#compmodelwidget" + TabControlID + @" tr').length;i+=2){
                var row1 = $($('#compmodelwidget" + TabControlID + @" tr')[i]);
                var row2 = ($($('#compmodelwidget" + TabControlID + @" tr')[i]));
                var cols1 = row1.find(""td"").length;
                var cols2 = row2.find(""td"").length;

                rows += '<tr class=""compmodelwidgetrow"">';

                if (cols1 == 4) rows += $(row1.html()).first().next().next().next().html();
                else rows += '<td></td>';

                if (cols2 == 4) rows += $(row2.html()).first().next().next().next().html();
                else rows += '<td></td>';
                rows += '</tr>';
            }
            $('#compmodelwidget" + TabControlID + @" > tbody').append(rows);
        }
    });

    $(document).on('click', '#compmodelwidgetshow" + TabControlID + @"', function (e) {
        e.preventDefault();
        if ($(this).html() == 'Show all') {
            $('#compmodelwidget" + TabControlID + @" .compmodelwidgetexpander').each(function () {
                if ($(this).attr('data-collapsed') != '0') $(this).trigger('click');
            });
            $(this).html('Hide all');
        }
        else {
            $('#compmodelwidget" + TabControlID + @" .compmodelwidgetrow .compmodelwidgetexpander').each(function () {
                if ($(this).attr('data-collapsed') != '1') $(this).trigger('click');
            });
            $(this).html('Show all');
        }
    });
</script>
<a id=""compmodelwidgetshow" + TabControlID + @""" style=""float: right; margin-right: 5px;"">Show all</a>
    <table width=""100%"" border=""0"" cellpadding=""1"" cellspacing=""1"" id=""compmodelwidget" + TabControlID + @""" style=""margin-top: 5px;"">
      
        ");
        foreach (DataRow vendor in vendors.Rows)
        {
            // With vendorIndex 0, 1, 2, 3, a row opens before vendors 0 and 3, so vendors 0 to 2
            // share the first row, each using an expander cell and a name cell.
            if (vendorIndex % 3 == 0)
            {
                Response.Write(@"
            <tr class=""compmodelwidgetrow"">
                ");
            }
            Response.Write(@"
                <td width=""10"" align=""left"" valign=""top"">
                    <div class=""compmodelwidgetexpander"" style=""width: 35px;"">
                        <img height=""9"" width=""9"" style=""padding-top:4px"" src=""" + GARTATRO.General.PathPrefix() + @"images/expand.gif"" align=""top""> 
                        <img src=""" + GARTATRO.General.PathPrefix() + @"images/vendor.png"" width=""16"" height=""16"" />
                    </div> 
                </td>
                <td align=""left"" valign=""top""><span class=""bigt""><a href=""report.aspx?det=Web50findbyvendor&amp;title=Computer Manufacturer  " + Server.UrlEncode(vendor["Vendor"].ToString()) + @"&amp;@vendor=" + Server.UrlEncode(vendor["Vendor"].ToString()) + @"""" + @">
                                                                     ");
            // An empty vendor shows the text Blank vendor rather than an empty link, while its
            // link still carries the URL-encoded empty value; non-empty names are HTML-encoded for
            // display.
            if (vendor["Vendor"].ToString() == "")
            {
                Response.Write(@"
                                                                         Blank vendor
                                                                     ");
            }
            else
            {
                Response.Write(HttpUtility.HtmlEncode(vendor["Vendor"]));
                Response.Write(@"
                                                                     ");
            }
            Response.Write(@"
                                                                 </a> <span class=""lg"">(" + HttpUtility.HtmlEncode(vendor["Total"]) + @")</span></span><br />
                    ");
            // Clears the previous vendor's models so that, if the query below throws, the empty
            // catch leaves an empty table and no model rows are written for this vendor.
            models.Reset();
            try
            {
                // Models are looked up by the vendor value passed as @manufacturer; each row must
                // provide themodel and total columns.
                models = DB.ExecuteObject("web50Getmodels", true, DB.NewDBParameter("@manufacturer", vendor["Vendor"]));
            }
            catch
            {

            }



            // The model table starts hidden; the expander script reaches it as a direct child of
            // the cell next to the expander's cell.
            Response.Write(@"
                    <table border=""0"" cellspacing=""0"" cellpadding=""1"" style=""display: none;"">
                        ");
            foreach (DataRow model in models.Rows)
            {
                Response.Write(@"
                            <tr>
                                <td><img src=""" + GARTATRO.General.PathPrefix() + @"images/modelsm.png"" width=""10"" height=""10"" /></td>
                                <td><a href=""report.aspx?det=web50findbyvendorandmodel&amp;title=Computer model " + Server.UrlEncode(vendor["Vendor"].ToString()) + @" " + Server.UrlEncode(model["themodel"].ToString()) + @"&amp;@vendor=" + Server.UrlEncode(vendor["Vendor"].ToString()) + @"&amp;@model=" + Server.UrlEncode(model["themodel"].ToString()) + @""">
                                        ");
                // Model links carry both vendor and model, URL-encoded, while the visible text is
                // HTML-encoded; an empty model shows Blank model instead.
                if (model["themodel"].ToString() == "")
                {
                    Response.Write(@"
                                            Blank model
                                        ");
                }
                else
                {
                    Response.Write(HttpUtility.HtmlEncode(model["themodel"]));
                    Response.Write(@"
                                        ");
                }
                Response.Write(@"
                                    </a> <span class=""lg"">(" + HttpUtility.HtmlEncode(model["total"]) + @")</span></td>
                            </tr>
                        ");
            }
            Response.Write(@"
                    </table>
                    <br /></td>
                ");
            // Closes the row after the third vendor of each group (indexes 2, 5, 8), matching the
            // opening test above.
            if (vendorIndex % 3 == 2)
            {
                Response.Write(@"
                    </tr>
                ");
            }
            // Incremented only after the closing test, so both tests see this vendor's zero-based
            // position.
            vendorIndex++;
        }
        Response.Write(@"
    </table>
</div>
");
        // Drops the reference to the last vendor's model table once all output is written.
        models = null;
    }
}
