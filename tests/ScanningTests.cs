/*
 * Integration tests for a running console's scanning pages. They work over HTTP and check targets,
 * exclusions, imports, scan-now requests, option and schedule pages, credentials and scan status
 * by searching the text each page or action returns. Many form posts go through Act, and the
 * target list is read back through Targets, so a test usually adds something, reads the list or an
 * edit form, and then deletes what it added. NewRange and AddRange are internal so other test
 * classes can reuse them: NewRange picks a random 10.x.y block and AddRange stores it as an
 * enabled IP range target. Each test gets its own Site from Site.Admin() and builds its own names
 * or ranges, so tests do not depend on one another's data.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Console.Tests
{
    /// <summary>Scanning: targets, exclusions, scan now, options and schedules, credentials, scan status.</summary>
    public class ScanningTests
    {
        /// <summary>
        /// Ends in "action=", so callers append the action name and then any further query
        /// parameters joined with "&amp;".
        /// </summary>
        private const string Actions = "Scanning/ScanningMethods/ScanningServerActions.aspx?action=";
        /// <summary>
        /// Credential actions are posted with Site.Post directly rather than through Act, so those
        /// tests add the empty __EVENTTARGET field themselves.
        /// </summary>
        private const string Credentials = "Scanning/Credentials/credentialsactions.aspx?action=";
        /// <summary>
        /// The order Mon to Sun matters twice: it names the ch/txt form fields and it fixes the
        /// order of the seven times inside AddRange's checksum input.
        /// </summary>
        private static readonly string[] Days = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

        /// <summary>Posts a scanning form (a postback) to ScanningServerActions.aspx; the answer.</summary>
        private static string Act(Site site, string action, Dictionary<string, string> form)
        {
            // Act writes into the caller's dictionary rather than a copy. That is why
            // ExclusionsAreAddedAndDeleted hands it a fresh copy of its form for each post.
            form["__EVENTTARGET"] = "";
            return Site.Text(site.Post(Actions + action, form));
        }

        /// <summary>A range of its own: 10.a.b.1 to 10.a.b.200.</summary>
        internal static string[] NewRange()
        {
            var random = new Random();
            string net = "10." + random.Next(100, 250) + "." + random.Next(0, 255) + ".";
            return new[] { net + "1", net + "200" };
        }

        /// <summary>Adds the IP range target as its form does (scanned daily at 12:00, chksm filled in).</summary>
        internal static string AddRange(Site site, string[] range)
        {
            var form = new Dictionary<string, string>
            {
                ["ScanningTarget"] = "3", ["servername"] = "localhost", ["txtIpstart"] = range[0], ["txtIpend"] = range[1], ["txtPingTimeout"] = "2",
                ["SSHPort"] = "22", ["SIPPort"] = "5060", ["enabledcheck"] = "on", ["description"] = "office",
                ["chksm"] = AssetForm.Checksum(range[0] + range[1] + "2" + "22" + string.Concat(Array.ConvertAll(Days, d => "12:00")) + "5060")
            };
            // Every day is ticked with the same 12:00 time that went into the checksum; a
            // different time here would no longer match it.
            foreach (string day in Days)
            {
                form["ch" + day] = "on";
                form["txt" + day] = "12:00";
            }
            // The raw reply is returned so callers can check "Error" or pull IprangeID out of it.
            return Act(site, "actaddscanningtarget", form);
        }

        /// <summary>
        /// Lists the targets of server localhost; tests search the listing for their own unique
        /// keys.
        /// </summary>
        private static string Targets(Site site)
        {
            return Site.Text(site.Get(Actions + "scanmethodsstatus&server=localhost"));
        }

        [Fact]
        public void IpRangeTargetIsAddedEditedDisabledAndDeleted()
        {
            var site = Site.Admin();
            string[] range = NewRange();
            string added = AddRange(site, range);
            Assert.Contains("\"Error\":false", added);
            Assert.Contains("IP Range", added);

            // An IP range target is keyed as "start-end". Editing the end changes the key, which
            // is why unique is rebuilt after the edit.
            string unique = range[0] + "-" + range[1];
            string edited = range[0].Substring(0, range[0].LastIndexOf('.') + 1) + "100";
            // The edit form uses other field names than the add form (Ipstart versus txtIpstart,
            // Enabled versus enabledcheck) and sends no chksm. UniqueInfo carries the key from
            // before the edit.
            var edit = new Dictionary<string, string>
            {
                ["ScanningTarget"] = "3", ["servername"] = "localhost", ["UniqueInfo"] = unique, ["Ipstart"] = range[0], ["Ipend"] = edited, ["PingTimeout"] = "3",
                ["SSHport"] = "22", ["SIPport"] = "5060", ["Enabled"] = "on", ["Description"] = "office 2", ["chkDay1"] = "on"
            };
            foreach (string day in Days) edit["txt" + day] = "08:30";
            Assert.Contains("\"Error\":false", Act(site, "actEditScanTarget", edit));
            unique = range[0] + "-" + edited;
            // Opening the edit form under the new key and finding the new end in a value attribute
            // shows the edit was stored under that key.
            Assert.Contains("value=\"" + edited + "\"", Site.Text(site.Get(Actions + "actEditScanTarget&type=3&Servername=localhost&UniqueInfo=" + unique)));

            // Enabled=0 disables the target. The listing then renders its scan-now link with a
            // disabled attribute, and the HTML escapes "&" as "&amp;". The trailing "&" marks
            // where the UniqueInfo value ends.
            site.Get(Actions + "CHKactaddscanningtarget&ScanServer=localhost&Enabled=0&TargetName=IP Range&UniqueInfo=" + unique);
            Assert.Contains("disabled=disabled href='ScanningServerActions.aspx?action=scantargetnow&amp;type=3&amp;UniqueInfo=" + unique + "&", Targets(site));
            // Deletion is a plain GET; the key must then be gone from the listing.
            site.Get(Actions + "actDelScanTarget&TargetName=IP Range&servername=localhost&UniqueInfo=" + unique);
            Assert.DoesNotContain(unique, Targets(site));
        }

        [Fact]
        public void OtherTargetKindsAreAddedListedAndDeleted()
        {
            var site = Site.Admin();
            string workgroup = AssetForm.Unique("WG").ToUpperInvariant();
            string dns = AssetForm.Unique("corp").ToLowerInvariant() + ".example.com";
            // Kind 2 (workgroup) is posted with no chksm field; kind 1 and kind 10 below each
            // carry one.
            Assert.Contains("\"Error\":false", Act(site, "actaddscanningtarget", new Dictionary<string, string>
            {
                ["ScanningTarget"] = "2", ["Servername"] = "localhost", ["WorkgroupTxt"] = workgroup, ["Description"] = "wg", ["enabledcheck"] = "on"
            }));
            // For the domain kind the checksum covers the DNS name followed by the NetBIOS name.
            Assert.Contains("\"Error\":false", Act(site, "actaddscanningtarget", new Dictionary<string, string>
            {
                ["ScanningTarget"] = "1", ["Servername"] = "localhost", ["DomDNS"] = dns, ["DomNetbios"] = "CORP", ["Description"] = "dom", ["enabledcheck"] = "on", ["ous"] = "", ["sites"] = "",
                ["chksm"] = AssetForm.Checksum(dns + "CORP")
            }));
            // For kind 10 the checksum also takes the recurrence value: workgroup + "CORP" + "2".
            Assert.Contains("\"Error\":false", Act(site, "actaddscanningtarget", new Dictionary<string, string>
            {
                ["ScanningTarget"] = "10", ["servername"] = "localhost", ["target"] = workgroup, ["DomNetbios"] = "CORP", ["txtRecurr"] = "2", ["minhourip"] = "Hour",
                ["enabledcheck"] = "on", ["Description"] = "ev", ["chksm"] = AssetForm.Checksum(workgroup + "CORP2")
            }));
            string targets = Targets(site);
            Assert.Contains(workgroup, targets);
            // A domain target appears in the listing keyed as DNS name, "|||", NetBIOS name.
            Assert.Contains(dns + "|||CORP", targets);

            site.Get(Actions + "actDelScanTarget&TargetName=Workgroup&servername=localhost&UniqueInfo=" + workgroup);
            site.Get(Actions + "actDelScanTarget&TargetName=Active Directory Domain&servername=localhost&UniqueInfo=" + dns + "|||CORP");
            targets = Targets(site);
            // The kind 10 target above names the same workgroup and is not deleted, so the plain
            // name may still show. The check therefore looks for the name followed by a quote.
            Assert.DoesNotContain(workgroup + "\"", targets);
            Assert.DoesNotContain(dns, targets);
        }

        [Fact]
        public void ExclusionsAreAddedAndDeleted()
        {
            var site = Site.Admin();
            string computer = AssetForm.Unique("PC");
            // The checksum covers only the excluded computer name.
            var exclude = new Dictionary<string, string> { ["exclude"] = computer, ["comment"] = "lab", ["servername"] = "localhost", ["chksm"] = AssetForm.Checksum(computer) };
            Assert.Contains("\"Error\":false", Act(site, "frmaddexclusion", new Dictionary<string, string>(exclude)));
            // Adding the same exclusion twice is refused with this message.
            Assert.Contains("This computer is already excluded.", Act(site, "frmaddexclusion", new Dictionary<string, string>(exclude)));
            site.Get(Actions + "delExclude&typeexclusion=Windows Computer&Servername=localhost&Type=" + computer);
            // Succeeding again after the delete shows the delete really removed the exclusion.
            Assert.Contains("\"Error\":false", Act(site, "frmaddexclusion", new Dictionary<string, string>(exclude)));

            string[] range = NewRange();
            // Exclusion kind "4" takes an IP range as "start-end", and its checksum covers that
            // same string.
            Assert.Contains("\"Error\":false", Act(site, "acteditexclusion", new Dictionary<string, string>
            {
                ["exclusions"] = "4", ["IPaddress"] = range[0] + "-" + range[1], ["servername"] = "localhost", ["comment"] = "", ["excludedTypes"] = "",
                ["chksm"] = AssetForm.Checksum(range[0] + "-" + range[1])
            }));
            // The "66," list ends in a comma; the test only checks that the reply contains this
            // fragment.
            Assert.Contains(">\",\"Location\"]", Act(site, "addtypeexclusion", new Dictionary<string, string> { ["excludedTypes"] = "66,", ["Servername"] = "localhost" }));
        }

        [Fact]
        public void ScanningFormsRefuseWhatTheirRulesRefuse()
        {
            var site = Site.Admin();
            // The checksum is computed over the bad string itself, so the refusal comes from the
            // range rule and not from a checksum mismatch.
            Assert.Contains("Please enter a valid IP v4 range.", Act(site, "acteditexclusion", new Dictionary<string, string>
            {
                ["exclusions"] = "4", ["IPaddress"] = "10.0.0.300-10.0.0.1", ["servername"] = "localhost", ["comment"] = "", ["excludedTypes"] = "",
                ["chksm"] = AssetForm.Checksum("10.0.0.300-10.0.0.1")
            }));
            string[] range = NewRange();
            // The first add is not checked; the second, identical add must report an error because
            // the range already exists.
            AddRange(site, range);
            Assert.Contains("\"Error\":true", AddRange(site, range));

            string netbios = AssetForm.Unique("NB").ToUpperInvariant();
            // id "0" stands for a new controller. The same dictionary, already touched by Act, is
            // reused with only the DNS name changed, so the second post differs from the first
            // only in dns.
            var controller = new Dictionary<string, string> { ["id"] = "0", ["dns"] = "dc1." + netbios + ".example.com", ["netbios"] = netbios, ["servername"] = "localhost" };
            Assert.Contains("\"Error\":false", Act(site, "AddPreferredDomainController", controller));
            controller["dns"] = "dc2." + netbios + ".example.com";
            Assert.Contains("A Domain Controller with this netbios already exists.", Act(site, "AddPreferredDomainController", controller));

            string name = AssetForm.Unique("Cred");
            var credential = new Dictionary<string, string> { ["type"] = "3", ["name"] = name, ["login"] = "root", ["password"] = "x" };
            // The first add's reply is ignored; the identical second add must fail on the repeated
            // name.
            site.Post(Credentials + "addcred", new Dictionary<string, string>(credential) { ["__EVENTTARGET"] = "" });
            Assert.Contains("\"Error\":true", Site.Text(site.Post(Credentials + "addcred", new Dictionary<string, string>(credential) { ["__EVENTTARGET"] = "" })));
        }

        [Fact]
        public void PreferredDomainControllerIsEditedThroughItsForm()
        {
            var site = Site.Admin();
            string netbios = AssetForm.Unique("NB").ToUpperInvariant();
            string added = Act(site, "AddPreferredDomainController", new Dictionary<string, string> { ["id"] = "0", ["dns"] = "dc1." + netbios + ".example.com", ["netbios"] = netbios, ["servername"] = "localhost" });
            // Takes the digits right after the first [[" in the reply, the first cell of the first
            // row. If nothing matches, id is empty.
            string id = Regex.Match(added, "\\[\\[\"(\\d+)\"").Groups[1].Value;
            // The id for the save is read back from the edit form's own field, not reused from the
            // add reply.
            string form = Site.Text(site.Get(Actions + "EditPreferredDomainController&Servername=localhost&id=" + id));
            Assert.Contains("\"Error\":false", Act(site, "EditPreferredDomainController", new Dictionary<string, string>
            {
                ["id"] = Site.Field(form, "id"), ["dns"] = "dc2." + netbios + ".example.com", ["netbios"] = netbios, ["servername"] = "localhost"
            }));
        }

        [Fact]
        public void TargetsAreImportedFromCsvAndText()
        {
            var site = Site.Admin();
            string[] range = NewRange();
            // There are eleven columns: start, end, description, timeout 2, five flags set to 0,
            // SSH 22 and SIP 5060. Rows end with CRLF.
            string csv = "Start IP,End IP,Description,Ping timeout,Ignore windows,Dont ping,No SSH,Save pinged,Ignore known,SSH port,SIP port\r\n"
                + range[0] + "," + range[1] + ",lan,2,0,0,0,0,0,22,5060\r\n";
            var imported = site.Upload(Actions + "loadimportranges&servername=localhost", new Dictionary<string, string> { ["__EVENTTARGET"] = "" },
                "FileUpload", "ranges.csv", Encoding.UTF8.GetBytes(csv));
            Assert.Contains("\"Error\":false", Site.Text(imported));
            // The imported range is listed under the same "start-end" key a form-added range gets.
            Assert.Contains(range[0] + "-" + range[1], Targets(site));

            string computer = AssetForm.Unique("pc");
            // One target per line; the reply echoes the computer name in quotes.
            var text = site.Upload(Actions + "addscanningtext", new Dictionary<string, string> { ["__EVENTTARGET"] = "" }, "FileText", "targets.txt", Encoding.UTF8.GetBytes(computer + "\r\n"));
            Assert.Contains("\"" + computer + "\"", Site.Text(text));
        }

        [Fact]
        public void ScanNowQueuesTheRequestAndTimesAreEstimated()
        {
            var site = Site.Admin();
            // Assert.Equal compares the whole body, so any extra text in the reply fails the test.
            Assert.Equal("All IP ranges will be scanned", Site.Text(site.Get(Actions + "scanAllIpranges&servername=localhost")));
            string computer = AssetForm.Unique("pc");
            var queued = site.Post(Actions + "exectext", new Dictionary<string, string> { ["scanningtext"] = computer, ["scanningserver"] = "localhost", ["ping"] = "1" });
            Assert.Contains("Added to the scanning queue", Site.Text(queued));
            string[] range = NewRange();
            AddRange(site, range);
            // The estimate is only checked for its trailing ",#000", for a range that was just
            // added.
            Assert.EndsWith(",#000", Site.Text(site.Get(Actions + "getscantime&ipstart=" + range[0] + "&ipend=" + range[1] + "&servername=localhost")));
            Assert.Contains("10.0.0.0/16", Site.Text(site.Get(Actions + "getsubnettime&ip=10.0.0.0&range=16&servername=localhost")));
        }

        [Fact]
        public void OptionsShowAndScheduleIsSavedAndShown()
        {
            var site = Site.Admin();
            string[] range = NewRange();
            // The range id is taken from the add reply; an empty id would make the pages below
            // load for no range.
            string id = Regex.Match(AddRange(site, range), "IprangeID=(\\d+)").Groups[1].Value;
            string options = "Scanning/ScanningMethods/ShowOptions.aspx?type=IPrange&IprangeID=" + id;
            // The 2-second ping timeout comes from AddRange's form.
            Assert.Contains("Ping Timeout: 2 seconds", Site.Text(site.Get(options)));

            string schedule = "Scanning/ScanningMethods/ShowSchedule.aspx?type=IPrange&IprangeID=" + id;
            // Asks for recurrence every 30 minutes plus Tuesday at 07:15. The other days get 12:00
            // but stay unticked. txtRecurringg, with two g's, is also the name read back below.
            var form = new Dictionary<string, string>
            {
                ["__EVENTTARGET"] = "", ["ttype"] = "IPrange", ["servername"] = "localhost", ["ipstart"] = range[0], ["ipend"] = range[1],
                ["chRecurring"] = "on", ["txtRecurringg"] = "30", ["minhour"] = "Minutes", ["chTue"] = "on"
            };
            foreach (string day in Days) form["txt" + day] = day == "Tue" ? "07:15" : "12:00";
            // The post's reply is not checked; the saved schedule is verified by loading the page
            // again.
            site.Post(schedule, form);
            string shown = Site.Text(site.Get(schedule));
            Assert.Contains("name=\"chTue\" checked", shown);
            Assert.Contains("value=\"07:15\"", shown);
            Assert.Contains("name=\"txtRecurringg\" value=\"30\"", shown);
        }

        [Fact]
        public void CredentialsAreAddedListedEditedImportedAndDeleted()
        {
            var site = Site.Admin();
            string name = AssetForm.Unique("Linux");
            // The password embeds the name so the page check below can show it is not displayed.
            string added = Site.Text(site.Post(Credentials + "addcred", new Dictionary<string, string>
            {
                ["__EVENTTARGET"] = "", ["type"] = "3", ["name"] = name, ["login"] = "root", ["password"] = "s3cret-" + name
            }));
            // Takes the number just before the "SSH" cell, the new credential's id; type 3 is
            // shown as SSH.
            string id = Regex.Match(added, "\\[\"(\\d+)\",\"SSH\"").Groups[1].Value;
            string page = Site.Text(site.Get("Scanning/Credentials/Default.aspx"));
            Assert.Contains(">" + name + "<", page);
            Assert.DoesNotContain("s3cret-" + name, page);

            // The edit form names the type field credtype, where the add form uses type.
            Assert.Contains("\"Error\":false", Site.Text(site.Post(Credentials + "editcred&id=" + id, new Dictionary<string, string>
            {
                ["__EVENTTARGET"] = "", ["credtype"] = "3", ["name"] = name + "-admin", ["login"] = "admin", ["password"] = "*****"
            })));
            string vm = AssetForm.Unique("VM");
            // The import file has a header line and one VMware row.
            var import = site.Upload(Credentials + "importcredentials", new Dictionary<string, string> { ["__EVENTTARGET"] = "" }, "FileText", "creds.csv",
                Encoding.UTF8.GetBytes("Credential name,Username,Password,Type\r\n" + vm + ",vmadmin,vmpass,VMware\r\n"));
            Assert.Contains("\"Error\":false", Site.Text(import));
            page = Site.Text(site.Get("Scanning/Credentials/Default.aspx"));
            Assert.Contains(">" + name + "-admin<", page);
            Assert.Contains(">" + vm + "<", page);

            // Deletion by GET with the id; the renamed credential must then be gone from the list
            // page.
            site.Get(Credentials + "delcred&id=" + id);
            Assert.DoesNotContain(">" + name + "-admin<", Site.Text(site.Get("Scanning/Credentials/Default.aspx")));
        }

        [Fact]
        public void ScanStatusReportsTheQueue()
        {
            var site = Site.Admin();
            var badge = site.Get("scanstatus.aspx");
            Assert.Equal(HttpStatusCode.OK, badge.StatusCode);
            Assert.Contains("id=\"scanimage\"", Site.Text(badge));
            // serverdown must be false and queue any whole number.
            string data = Site.Text(site.Get("firstrunscan.aspx?action=getdata"));
            Assert.Contains("\"serverdown\":false", data);
            Assert.Matches("\"queue\":\\d+", data);
        }

        [Fact]
        public void CsvImportStoresIgnoreWindowsAndDontPingApart()
        {
            var site = Site.Admin();
            string[] range = NewRange();
            // Same file as the other import test except that Ignore windows (the fifth column) is
            // 1 and Dont ping stays 0. The form checks below show the two columns land in separate
            // settings.
            string csv = "Start IP,End IP,Description,Ping timeout,Ignore windows,Dont ping,No SSH,Save pinged,Ignore known,SSH port,SIP port\r\n"
                + range[0] + "," + range[1] + ",lan,2,1,0,0,0,0,22,5060\r\n";
            site.Upload(Actions + "loadimportranges&servername=localhost", new Dictionary<string, string> { ["__EVENTTARGET"] = "" }, "FileUpload", "ranges.csv", Encoding.UTF8.GetBytes(csv));
            string form = Site.Text(site.Get(Actions + "actEditScanTarget&type=3&Servername=localhost&UniqueInfo=" + range[0] + "-" + range[1]));
            // \s+ allows any whitespace between the name attribute and checked.
            Assert.Matches("name=\"chWindows\"\\s+checked", form);
            Assert.DoesNotMatch("name=\"chPing\"\\s+checked", form);
        }

        [Fact]
        public void UpdatingADomainKeepsTheOuFiltersOfAnother()
        {
            var site = Site.Admin();
            string name = AssetForm.Unique("ou").ToLowerInvariant();
            // Two domains share a name and differ in top-level domain, NetBIOS name and OU filter
            // (ou=Salescom, ou=Salesorg). The add replies are not checked.
            foreach (string top in new[] { "com", "org" })
                Act(site, "actaddscanningtarget", new Dictionary<string, string>
                {
                    ["ScanningTarget"] = "1", ["Servername"] = "localhost", ["DomDNS"] = name + ".example." + top, ["DomNetbios"] = "OU" + top, ["Description"] = "dom",
                    ["enabledcheck"] = "on", ["ous"] = "ou=Sales" + top, ["sites"] = "", ["chksm"] = AssetForm.Checksum(name + ".example." + top + "OU" + top)
                });
            // Only the .com domain is edited, keyed as "dns(netbios)" with a checksum over dns +
            // netbios. The assertion then reads the .org domain through its "dns|||netbios" key to
            // see its OU filter is still there.
            Act(site, "actEditScanTarget", new Dictionary<string, string>
            {
                ["ScanningTarget"] = "1", ["Servername"] = "localhost", ["DomDNS"] = name + ".example.com", ["Netbiosdomain"] = "OUcom", ["Description"] = "dom", ["enabled"] = "on",
                ["ous"] = "ou=Salescom", ["sites"] = "", ["UniqueInformation"] = name + ".example.com(OUcom)", ["chksm"] = AssetForm.Checksum(name + ".example.comOUcom")
            });
            Assert.Contains("ou=Salesorg", Site.Text(site.Get(Actions + "actEditScanTarget&type=1&Servername=localhost&UniqueInfo=" + name + ".example.org|||OUorg")));
        }

        [Fact]
        public void AddTargetFormListsGroupsAndHasASundayTime()
        {
            // The add form is read without creating anything.
            string form = Site.Text(Site.Admin().Get(Actions + "actaddscanningtarget"));
            Assert.Contains("<select id=\"assetType\" name=\"assetType\"", form);
            Assert.Contains("name=\"txtSun\"", form);
        }

        [Fact]
        public void EditTargetFormEndsItsScriptBeforeTheForm()
        {
            var site = Site.Admin();
            string[] range = NewRange();
            AddRange(site, range);
            string form = Site.Text(site.Get(Actions + "actEditScanTarget&type=3&Servername=localhost&UniqueInfo=" + range[0] + "-" + range[1]));
            // Cuts the page at the first "<form" and requires a closing script tag before it. If
            // there is no "<form", IndexOf gives -1 and Substring throws, which also fails the
            // test.
            Assert.Contains("</script>", form.Substring(0, form.IndexOf("<form")));
        }
    }
}
