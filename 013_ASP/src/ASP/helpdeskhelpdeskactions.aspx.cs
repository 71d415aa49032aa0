/*
 * Builds three popup HtmlForm controls for the page and writes the body markup for two of them.
 * Each build method creates a form, stores it in the page field of the same name, sets post and
 * multipart attributes, and attaches a render method as the form's render delegate. That render
 * method writes the form's inner markup when the form renders. The knowledge form lists categories
 * and their articles, and the note form writes strdata and the request's id back into its inputs.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using GARTATRO.Models;
using GARTATRO.Controllers;

namespace ASP
{
public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler
{

    /// <summary>
    /// Stores the new form in selectknowledgefrm before returning it, so other page code can reach
    /// it through that field.
    /// </summary>
    private HtmlForm __BuildControlselectknowledgefrm() {
        HtmlForm __ctrl;
        __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        this.selectknowledgefrm = __ctrl;
        __ctrl.ID = "selectknowledgefrm";
        __ctrl.Method = "post";
        __ctrl.Attributes.Add("class", "frmConfigPopup");
        __ctrl.Enctype = "multipart/form-data";
        __ctrl.Attributes.Add("style", "width: 550px;");
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderselectknowledgefrm));
    return __ctrl;
    }

    private void __Renderselectknowledgefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        __w.Write(@"
<table>
    ");

    // Holds, in enumeration order, the keys of the categories the user may access. The same list
    // drives both the select options and the article lists below, so option values and
    // data-catlistid values stay in step.
    List<int> firstKBCategoryIDs = new List<int>();

    __w.Write(@"
    <tr>
        <td><label>");
        __w.Write(GARTATRO.Tr.Do("Category"));
        __w.Write(@":</label></td>
        <td>
            <select id=""selectkbcat"">
                ");

    var kbcategories = KBCategoryController.GetClonedCachedKbCategories();
    foreach (KeyValuePair<int, KBCategory> kbcategory in kbcategories) { 
        // A category whose UserAccess is false gets neither an option nor an article list.
        if (kbcategory.Value.UserAccess) { 
            firstKBCategoryIDs.Add(kbcategory.Key);

            __w.Write("\r\n                    <option value=\"");
            __w.Write(HttpUtility.HtmlEncode(kbcategory.Key));
            __w.Write("\">");
            __w.Write(HttpUtility.HtmlEncode(kbcategory.Value.Name));
            __w.Write("</option>\r\n                ");
        }
    } 

        __w.Write(@"

            </select>
        </td>
    </tr>
    <tr>
        <td><label>");
        __w.Write(GARTATRO.Tr.Do("Search"));
        __w.Write(@":</label></td>
        <td><input id=""kbfilter"" type=""text"" style=""width: 252px; margin-bottom: 7px; float: left;"" /></td>
    </tr>
</table>
<br />
<div style=""max-height: 350px; overflow-x: hidden; overflow-y: auto;"" id=""allcatslist"">
    ");
 
    var allKBArticles = KBArticleController.GetClonedCachedArticles();
    // For each kept category, filters the cached articles down to those whose KBCatergoryID equals
    // that category's key.
    foreach (int firstKBCategoryID in firstKBCategoryIDs) { 
        var kbList = allKBArticles.Where(
            row => row.Value.Category.KBCatergoryID == firstKBCategoryID).
            ToDictionary(row => row.Key, row => row.Value);

        __w.Write(@"
        <ul style=""float: left; width: 90%; max-width: 500px; *width: 500px; ");
        // Only the list for the first kept ID stays visible, since the IDs are compared by value.
        // For example, kept IDs 3 and 7 give a visible list for 3 and a hidden one for 7. If no
        // category is kept, the loop never runs, so index 0 is never read.
        if (firstKBCategoryID != firstKBCategoryIDs[0]) {__w.Write("display: none;");} 
        __w.Write("\" data-catlistid=\"");
        __w.Write(firstKBCategoryID);
        __w.Write("\">\r\n            ");
 

        foreach (var kb in kbList) { 
            __w.Write(@"
                <li data-kbid=""");
            __w.Write(HttpUtility.HtmlEncode(kb.Key));
            __w.Write("\">");
            __w.Write(HttpUtility.HtmlEncode(kb.Value.Name));
            __w.Write("</li>\r\n            ");
        } 

        __w.Write(@"
        </ul>
    ");
 
    }

        // Closes the scrolling list and adds a hidden kbid field that starts at 0. It is the only
        // named field in this form, because the select and the search box carry ids only.
        __w.Write(@"
</div>

<input type=""hidden"" name=""kbid"" id=""kbid"" value=""0"" />
");
    }

    private HtmlForm __BuildControleditnotefrm() {
        HtmlForm __ctrl;
        __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        this.editnotefrm = __ctrl;
        __ctrl.ID = "editnotefrm";
        __ctrl.Method = "post";
        __ctrl.Attributes.Add("class", "frmConfigPopup");
        __ctrl.Enctype = "multipart/form-data";
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendereditnotefrm));
    return __ctrl;
    }

    private void __Rendereditnotefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        __w.Write(@"
<table>
    <tr>
        <td valign=""top"">
            <label for=""text"">
                ");
        __w.Write(GARTATRO.Tr.Do("Text"));
        __w.Write(@":</label>
        </td>
        <td>
            <textarea id=""text"" name=""text"" cols=""110"" rows=""10"">");
        // Both strdata and the id taken from the request are HTML-encoded before they are placed
        // in the textarea and the hidden input.
        __w.Write(HttpUtility.HtmlEncode(strdata));
        __w.Write(@"</textarea>
        </td>
    </tr>
</table>
<input type=""hidden"" id=""id"" name=""id"" value=""");
        // Writes the incoming id back as a posted field named id, so submitting this form carries
        // the same id it was opened with.
        __w.Write(HttpUtility.HtmlEncode(Request["id"]));
        __w.Write("\" />\r\n");
    }

    /// <summary>
    /// Builds frmedittickclient like the other forms. Its inner markup comes from
    /// __Renderfrmedittickclient through the render delegate.
    /// </summary>
    private HtmlForm __BuildControlfrmedittickclient() {
        HtmlForm __ctrl;
        __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        this.frmedittickclient = __ctrl;
        __ctrl.ID = "frmedittickclient";
        __ctrl.Method = "post";
        __ctrl.Enctype = "multipart/form-data";
        __ctrl.Attributes.Add("class", "frmConfigPopup");
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmedittickclient));
    return __ctrl;
    }
}
}
