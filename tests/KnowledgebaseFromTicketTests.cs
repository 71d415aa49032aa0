/*
 * Turns a ticket into a knowledgebase article: it makes a category and a ticket, opens the article
 * dialog for that ticket and checks that the dialog is filled from the ticket's subject and
 * description. It then posts those values back and finds the article on its pages and in its
 * category. Save, NewTicket and Page come from HelpdeskTests and TextArea from
 * KnowledgebaseDialogTests; the test ends by checking that a plain user is redirected away from
 * the dialog.
 */
using System;
using System.Net;
using Xunit;
using static Console.Tests.HelpdeskTests;
using static Console.Tests.KnowledgebaseDialogTests;

namespace Console.Tests
{
    /// <summary>A knowledgebase article from a ticket (the ticket page's link to Knowledgebase/Default.aspx?tickart=).</summary>
    public class KnowledgebaseFromTicketTests
    {
        private const string Dialog = "Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledgebytick&tick=";
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        [Fact]
        public void TicketsSubjectAndDescriptionBecomeAnArticle()
        {
            var site = Site.Admin();
            // For categories, the id is the second cell of the added row, not the first.
            string category = Save(site, "Knowledgebase/KnowledgebasePageActions.aspx?action=addkbcategory", "__VIEWSTATE", "", "name", "Solved " + Run).GetProperty("AddedRows")[0][1].GetString();
            string tid = NewTicket(site, "Paper jam " + Run);
            // The response of this visit is not checked; the dialog is opened after it.
            site.Get("Knowledgebase/Default.aspx?tickart=" + tid);
            string form = Page(site, Dialog + tid);
            Assert.Equal("Paper jam " + Run, Site.Field(form, "name"));
            Assert.Equal("<p>About Paper jam " + Run + "</p>", TextArea(form, "kbtext"));

            // The post sends back the dialog's own prefilled values, so the article's title and
            // text come from the ticket; the new id arrives as the integer ArticleID.
            string article = Save(site, Dialog + tid, "__VIEWSTATE", "", "name", Site.Field(form, "name"), "kbtext", TextArea(form, "kbtext"), "category", category, "catid", Site.Field(form, "catid"), "inlineattachments", "0")
                .GetProperty("ArticleID").GetInt32().ToString();
            Assert.Contains("id=\"kbheader\">Paper jam " + Run + "</h1>", Page(site, "Knowledgebase/Default.aspx?kbid=" + article));
            Assert.Contains("<p>About Paper jam " + Run + "</p>", Page(site, "Knowledgebase/KBArticle.aspx?kbid=" + article));
            Assert.Contains("kbid=" + article + "\"", Page(site, "Knowledgebase/Default.aspx?catid=" + category));

            var user = new Site();
            user.SignIn("enduser", "Enduser-1");
            var refused = user.Get(Dialog + tid);
            // A plain user gets a 302 to the refusal page instead of the dialog.
            Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
            Assert.StartsWith("/noaccess.aspx", refused.Headers.Location.ToString());
        }
    }
}
