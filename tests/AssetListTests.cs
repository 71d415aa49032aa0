/*
 * Integration tests drive the web console over HTTP through the Site helper, usually as the admin
 * and sometimes as the helpdesk account, and check page text, JSON answers and redirects for the
 * asset list, CSV import, asset action dialogs, hover cards and rescans. Form posts follow a
 * get-then-post order: each helper first fetches the page to copy its __VIEWSTATE field, then
 * sends the form with it. The import tests upload a CSV, then call validate and then import
 * through the Options query. Those two requests carry no file of their own, so they act on the
 * upload the same Site made just before. Assets made with AssetForm.Create supply the ids the
 * later requests use.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Console.Tests
{
    /// <summary>The asset list, the asset import, the asset actions, the hover card and the rescan.</summary>
    public class AssetListTests
    {
        /// <summary>
        /// Query prefix for the import steps; the tests append validate or import to pick one, so
        /// Options + "validate" ends in type=validate.
        /// </summary>
        private const string Options = "Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=";

        /// <summary>Uploads the CSV on AssetsImport.aspx, as its form does.</summary>
        private static void UploadCsv(Site site, string csv)
        {
            // The page is fetched first only to read its __VIEWSTATE, which goes back with the
            // file; ctl00$MainContent$FileImportAssets is the name of the file field in the page's
            // form.
            string page = Site.Text(site.Get("AssetsImport.aspx"));
            var response = site.Upload("AssetsImport.aspx", new Dictionary<string, string> { ["__VIEWSTATE"] = Site.Field(page, "__VIEWSTATE") },
                "ctl00$MainContent$FileImportAssets", "assets.csv", Encoding.UTF8.GetBytes(csv));
            // A non-OK status fails the calling test here, before any validate or import step
            // runs.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        }

        /// <summary>Posts an asset dialog of AssetActions.aspx back to itself; the answer's JSON.</summary>
        private static HttpResponseMessage SaveDialog(Site site, string query, Dictionary<string, string> form)
        {
            // The GET and the POST use the same query, so the view state comes from the dialog
            // being saved; the caller's dictionary gains __VIEWSTATE in place.
            form["__VIEWSTATE"] = Site.Field(Site.Text(site.Get("AssetActions.aspx?" + query)), "__VIEWSTATE");
            return site.Post("AssetActions.aspx?" + query, form);
        }

        [Fact]
        public void AssetListShowsTheActionsThePermissionsAllow()
        {
            // The admin sees the new-asset link and the rescan action; the third check matches a
            // literal fragment of inline script on the page.
            var admin = Site.Admin().Get("Assets.aspx");
            Assert.Equal(HttpStatusCode.OK, admin.StatusCode);
            string page = Site.Text(admin);
            Assert.Contains("editasset.aspx?new=1", page);
            Assert.Contains("AssetActions.aspx?action=rescans", page);
            Assert.Contains("<option value=\"66\" ' + (childElement.html() == 'Location'", page);

            // A fresh Site signed in as helpdesk gets the QR code action but neither the new-asset
            // link nor the rescan action, so the page shows actions by permission.
            var viewer = new Site();
            viewer.SignIn("helpdesk", "Helpdesk-1");
            string viewed = Site.Text(viewer.Get("Assets.aspx"));
            Assert.Contains("AssetActions.aspx?action=qrcodes", viewed);
            Assert.DoesNotContain("editasset.aspx?new=1", viewed);
            Assert.DoesNotContain("AssetActions.aspx?action=rescans", viewed);
        }

        [Fact]
        public void ImportedAssetsAreValidatedImportedAndListed()
        {
            var site = Site.Admin();
            string name = AssetForm.Unique("IMP");
            // Two data rows: a Windows asset with domain and IP, and a Location row whose Domain
            // and IPAddress are left empty, so those columns may be blank.
            UploadCsv(site, "AssetName,AssetType,Domain,IPAddress\r\n" + name + ",Windows,CORP,10.0.0.5\r\n" + name + "-HQ,Location,,\r\n");
            Assert.Equal("Everything checked out.", Site.Text(site.Get(Options + "validate")));
            // The count 2 matches the two data rows; the header row is not counted.
            Assert.Equal("Imported 2 asset(s).", Site.Text(site.Get(Options + "import")));
            string list = Site.Text(site.Get("AssetActions.aspx?action=getassets"));
            // The getassets answer lists each asset as quoted name, icon file and type, for
            // example "NAME","Windows16.png","Windows", so the icon follows from the type.
            Assert.Contains("\"" + name + "\",\"Windows16.png\",\"Windows\"", list);
            Assert.Contains("\"" + name + "-HQ\",\"map16.png\",\"Location\"", list);
        }

        [Fact]
        public void ImportRefusesAFileWithARowWithoutAName()
        {
            var site = Site.Admin();
            string name = AssetForm.Unique("IMP");
            UploadCsv(site, "AssetName,AssetType,Domain,IPAddress\r\n" + name + ",Windows,CORP,10.0.0.5\r\n,Windows,CORP,10.0.0.6\r\n");
            Assert.Equal("Line 3: AssetName is empty.", Site.Text(site.Get(Options + "validate")));
            // StartsWith allows text after the count; one bad row stops the whole file, so even
            // the valid first row is not imported, as the next check confirms.
            Assert.StartsWith("Imported 0 asset(s).", Site.Text(site.Get(Options + "import")));
            Assert.DoesNotContain(name, Site.Text(site.Get("AssetActions.aspx?action=getassets")));
        }

        [Fact]
        public void AboveTheUnlicensedAssetLimitTheListSaysSo()
        {
            var site = Site.Admin();
            var csv = new StringBuilder("AssetName,AssetType\r\n");
            string name = AssetForm.Unique("BULK");
            // i runs from 0 to 100, giving 101 rows named NAME-0 through NAME-100.
            for (int i = 0; i < 101; i++) csv.Append(name + "-" + i + ",Windows\r\n");
            UploadCsv(site, csv.ToString());
            Assert.Equal("Imported 101 asset(s).", Site.Text(site.Get(Options + "import")));
            // After this import the asset list page carries the 'Maximum asset count' text.
            Assert.Contains("'Maximum asset count'", Site.Text(site.Get("Assets.aspx")));
        }

        [Fact]
        public void EachAssetActionDialogRendersForAnAsset()
        {
            var site = Site.Admin();
            string id = AssetForm.Create(site, AssetForm.Unique("PC"));
            // Maps each action query, some with extra parameters such as id=1 or current=3x8, to
            // the id of the form its dialog must render.
            var dialogs = new Dictionary<string, string>
            {
                ["addcomment"] = "frmAddComment", ["addDoc"] = "adddocfrm", ["addtogroup"] = "addtogroupfrm", ["editcomment&id=1"] = "Form1",
                ["qrcodes"] = "getqrcodes", ["labeldocs&current=3x8"] = "Form2", ["qrcodesingle"] = "getqrcodessingle",
                ["assetfieldschange"] = "frmAssetfieldschange", ["selectasset&type=relation&multiple=1"] = "Form3", ["selectuser&multiple=1"] = "selectuserfrm",
                ["addrelation"] = "frmAddRelation", ["imgupload"] = "frmUploadImg", ["addtolocation"] = "frmaddtolocation", ["masseditinfo"] = "masseditinfoform"
            };
            foreach (var dialog in dialogs)
            {
                var response = site.Get("AssetActions.aspx?assetid=" + id + "&action=" + dialog.Key);
                // The action key is the assertion message, so a failing status names the dialog.
                Assert.True(response.StatusCode == HttpStatusCode.OK, dialog.Key);
                Assert.Contains("id=\"" + dialog.Value + "\"", Site.Text(response));
            }
        }

        [Fact]
        public void AssetActionSavesChangeTheAsset()
        {
            var site = Site.Admin();
            string id = AssetForm.Create(site, AssetForm.Unique("PC"));
            string model = AssetForm.Unique("Model");
            Assert.Contains("\"Error\":false", Site.Text(SaveDialog(site, "action=addcomment&assetid=" + id, new Dictionary<string, string> { ["txtcomment"] = "Replaced the disk" })));
            // The field0 and value0 pair names the field to change and its new value.
            Assert.Contains("\"Error\":false", Site.Text(SaveDialog(site, "action=assetfieldschange&assetid=" + id, new Dictionary<string, string> { ["field0"] = "Model", ["value0"] = model })));
            // The hover card reflects both saves: a comment count of 1 and the new model text.
            string card = Site.Text(site.Get("hoverasset.aspx?comp=" + id));
            Assert.Contains("Comments (1)", card);
            Assert.Contains(model, card);
        }

        [Fact]
        public void AssetActionsRefuseABadDateAndAUserWithoutTheRight()
        {
            var site = Site.Admin();
            string id = AssetForm.Create(site, AssetForm.Unique("PC"));
            // An unparsable date is not an HTTP error: the JSON answer names the field in Emsg as
            // not changed.
            string answer = Site.Text(SaveDialog(site, "action=assetfieldschange&assetid=" + id, new Dictionary<string, string> { ["field0"] = "PurchaseDate", ["value0"] = "not a date" }));
            Assert.Contains("\"Emsg\":\"Not changed: PurchaseDate\"", answer);

            var viewer = new Site();
            viewer.SignIn("helpdesk", "Helpdesk-1");
            var refused = SaveDialog(viewer, "action=addcomment&assetid=" + id, new Dictionary<string, string> { ["txtcomment"] = "Not mine" });
            // Without the right the post is redirected with 302 to noaccess.aspx instead of being
            // saved, and the admin's hover card then shows no comment section.
            Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
            Assert.StartsWith("/noaccess.aspx", refused.Headers.Location.ToString());
            Assert.DoesNotContain("Comments (", Site.Text(site.Get("hoverasset.aspx?comp=" + id)));
        }

        [Fact]
        public void HoverCardsOfAnAssetAUserATicketAndAnEvent()
        {
            var site = Site.Admin();
            string name = AssetForm.Unique("PC");
            string id = AssetForm.Create(site, name);
            Assert.Contains(name, Site.Text(site.Get("hoverasset.aspx?comp=" + id)));
            // comp takes a bare asset id or a prefix, then || and an id: hdu for a user, hdi for a
            // ticket, cal for a calendar event; an unknown id such as 999999 gives a card saying
            // it does not exist.
            Assert.Contains("does not exist", Site.Text(site.Get("hoverasset.aspx?comp=999999")));
            Assert.Contains("Built-in admin", Site.Text(site.Get("hoverasset.aspx?comp=hdu||0")));

            string subject = AssetForm.Unique("Printer jams");
            // The new ticket's number comes back as digits in the JSON Emsg field; the regex
            // captures them for the hdi|| card.
            string ticket = Regex.Match(Site.Text(site.Post("helpdesk/NewTicket.aspx", new Dictionary<string, string> { ["tsubject"] = subject, ["tdescription"] = "It jams" })), "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
            Assert.Contains(subject, Site.Text(site.Get("hoverasset.aspx?comp=hdi||" + ticket)));

            string title = AssetForm.Unique("Replace roller");
            // The schedule form is fetched first for its view state; the event is then posted from
            // 09:30 to 10:30 with agent 1 allowed to edit it.
            string form = Site.Text(site.Get("Calendar/CalendarActions.aspx?action=scheduleinfo&allday=0&date=2026-3-5%209%3A30"));
            site.Post("Calendar/CalendarActions.aspx?action=scheduleinfo", new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = Site.Field(form, "__VIEWSTATE"), ["title"] = title, ["description"] = "", ["startdate"] = "05/03/2026", ["txtStart"] = "09:30",
                ["enddate"] = "05/03/2026", ["txtEnd"] = "10:30", ["type"] = "1", ["reminder"] = "-1", ["agents"] = "{\"0\":{\"id\":1,\"editAllowed\":true}}", ["teams"] = "{}"
            });
            string events = Site.Text(site.Get("Calendar/CalendarActions.aspx?action=schedule&start=1772323200000&end=1772928000000&mode=month"));
            // The schedule query returns events as JSON; the regex takes the id that directly
            // precedes this event's title.
            string eventId = Regex.Match(events, "\"id\":(\\d+),\"title\":\"" + title + "\"").Groups[1].Value;
            Assert.Contains(title, Site.Text(site.Get("hoverasset.aspx?comp=cal||" + eventId)));
        }

        [Fact]
        public void RescanIsQueuedAndRefusedWithoutThePermission()
        {
            var site = Site.Admin();
            string id = AssetForm.Create(site, AssetForm.Unique("PC"));
            // One asset id as scantarget queues one rescan, reported in the plain text answer.
            Assert.Equal("Rescan requested for 1 asset(s).", Site.Text(site.Get("Rescan.aspx?scantarget=" + id)));

            var viewer = new Site();
            viewer.SignIn("helpdesk", "Helpdesk-1");
            var refused = viewer.Get("Rescan.aspx?scantarget=" + id);
            // The helpdesk user gets the same 302 to noaccess.aspx as for the refused dialog save.
            Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
            Assert.StartsWith("/noaccess.aspx", refused.Headers.Location.ToString());
        }
    }
}
