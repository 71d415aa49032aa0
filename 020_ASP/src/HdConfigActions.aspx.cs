using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Models;

/// <summary>
/// The translations popup (configuration/HdConfigActions.aspx?type=…&amp;id=…): an item's texts
/// in every language (CF.HdConfigActions). A GET shows one row per language, with the inputs
/// lang{n} (first column), lang{n}x (second) and lang{n}xx (third); posting them (with the form's
/// __EVENTTARGET, which makes the post a postback) saves the texts and answers with JSON.
/// </summary>
public class configuration_HdConfigActions : NoViewStatePage
{
    protected Dictionary<int, string[]> langdata = new Dictionary<int, string[]>();
    protected List<string> cols = new List<string>();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Knowledgebase articles belong to their editors; every other item to the configuration.
        GARTATRO.User.Current().CheckRoleRedirect(Request["type"] == "kb" ? Permission.AlterKnowledgebaseArticles : Permission.EditConfiguration);
        ResponseEncoding = "utf-8";
        GARTATRO.CF.HdConfigActions.Load(sender, e, ref langdata, ref cols);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        if (IsPostBack)
            return;
        // The enabled languages, and any other that has a text. Translation keys are positions,
        // not languages, so they are shown as they are.
        bool positions = Request["type"] == "translations";
        Dictionary<int, LanguageModel> languages = (Dictionary<int, LanguageModel>)CacheController.GetFromCache(CacheItem.Languages);
        IEnumerable<int> rows = positions ? langdata.Keys : languages.Values.Where(l => l.Enabled || l.Id == (int)Language.Eng).Select(l => l.Id).Union(langdata.Where(d => d.Value.Any(t => !string.IsNullOrEmpty(t))).Select(d => d.Key)).OrderBy(l => l);
        string[] suffixes = { "", "x", "xx" };
        writer.Write("<form method=\"post\" class=\"frmConfigPopup\" id=\"frmlanguages\"><table id=\"tbllanguages\"><thead><tr><th>" + Tr.Do("Language") + "</th>");
        foreach (string col in cols)
            writer.Write("<th>" + (col == "dummy" ? "" : HttpUtility.HtmlEncode(Tr.Do(col))) + "</th>");
        writer.Write("</tr></thead><tbody>");
        foreach (int lang in rows)
        {
            string[] texts;
            langdata.TryGetValue(lang, out texts);
            LanguageModel model;
            string name = positions ? lang.ToString() : languages.TryGetValue(lang, out model) && !string.IsNullOrEmpty(model.Name) ? model.Name : ((Language)lang).ToString();
            writer.Write("<tr><td>" + HttpUtility.HtmlEncode(name) + "</td>");
            for (int i = 0; i < cols.Count; i++)
            {
                string input = "lang" + lang + suffixes[i];
                string text = texts != null && i < texts.Length ? texts[i] ?? "" : "";
                if (cols[i] == "dummy")
                    writer.Write("<td><input type=\"hidden\" name=\"" + input + "\" value=\"\"/></td>");
                else if (i > 0 && (cols[i].Contains("Text") || cols[i].Contains("message")))
                    writer.Write("<td><textarea name=\"" + input + "\" rows=\"4\" cols=\"60\">" + HttpUtility.HtmlEncode(text) + "</textarea></td>");
                else
                    writer.Write("<td><input type=\"text\" name=\"" + input + "\" value=\"" + HttpUtility.HtmlAttributeEncode(text) + "\" class=\"stylish\"/></td>");
            }
            writer.Write("</tr>");
        }
        writer.Write("</tbody></table><input type=\"hidden\" name=\"__EVENTTARGET\" value=\"\"/><input type=\"hidden\" name=\"type\" value=\"" + HttpUtility.HtmlAttributeEncode(Request["type"]) + "\"/><input type=\"hidden\" name=\"id\" value=\"" + HttpUtility.HtmlAttributeEncode(Request["id"]) + "\"/></form>");
    }
}
