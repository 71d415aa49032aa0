/*
 * Drives the console's asset pages through a signed-in admin session and checks what they answer.
 * Each test creates its own assets through the form helper. The helper fills in the checksum that
 * the server compares against the posted name, posts the form, and reads the new AssetID from the
 * JSON answer's Emsg field. Names carry a random suffix, so tests can share one database without
 * clashing. Later requests use the returned id to open the asset's page, inventory tabs, history,
 * location preview or switch-port listing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Console.Tests
{
    /// <summary>Makes assets the way the asset form does (editasset.aspx, its chksm filled in).</summary>
    internal static class AssetForm
    {
        /// <summary>The checksum the console's forms send (General.ValidChecksum's hash of the value).</summary>
        public static string Checksum(string value)
        {
            // The hash is a 32-bit multiply-by-31 running sum of the UTF-16 code units, left to
            // wrap on overflow by unchecked. For "ab" it is 0*31+97 = 97, then 97*31+98 = 3105, so
            // "3105" is sent; an empty name gives "0".
            uint hash = 0;
            foreach (char c in value) hash = unchecked(hash * 31 + c);
            return hash.ToString();
        }

        /// <summary>Posts the asset form with the checksum of its AssetName; the answer's JSON.</summary>
        public static string Save(Site site, string path, Dictionary<string, string> form)
        {
            // This is set after the caller's fields, so any chksm they passed is replaced, and a
            // missing AssetName is hashed as the empty string. That is why the refused-checksum
            // test posts directly instead of calling this.
            form["chksm"] = Checksum(form.GetValueOrDefault("AssetName", ""));
            return Site.Text(site.Post(path, form));
        }

        /// <summary>A name no other test uses.</summary>
        public static string Unique(string prefix)
        {
            // Format "N" gives 32 hex digits with no hyphens, and the first 8 form the suffix, as
            // in "PC-3f9a0c12".
            return prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>A new asset of the type (-1 Windows, 66 location); its AssetID.</summary>
        public static string Create(Site site, string name, string type = "-1", Dictionary<string, string> fields = null)
        {
            // The caller's dictionary is used as it is, so it comes back also holding AssetName,
            // assettype and chksm.
            var form = fields ?? new Dictionary<string, string>();
            form["AssetName"] = name;
            form["assettype"] = type;
            string answer = Save(site, "editasset.aspx?new=1", form);
            // The answer carries the new id as a digit string in Emsg. When the pattern does not
            // match, Groups[1].Value is the empty string, which the create-then-edit test catches
            // with its digits-only check.
            return Regex.Match(answer, "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
        }
    }

    /// <summary>One asset: its page, the asset form, the inventory tabs, history and the print preview.</summary>
    public class AssetPageTests
    {
        [Fact]
        public void AssetPageShowsItsSummaryAndCustomFields()
        {
            var site = Site.Admin();
            // The hex suffix keeps the serial free of regex metacharacters, so it can go straight
            // into the pattern below.
            string serial = "SN" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string id = AssetForm.Create(site, AssetForm.Unique("PC"), "-1", new Dictionary<string, string>
            {
                ["Domain"] = "CORP", ["Manufacturer"] = "Dell", ["Serialnumber"] = serial, ["customfield1"] = "Rack " + serial
            });
            var response = site.Get("asset.aspx?AssetID=" + id);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Site.Text(response);
            Assert.Contains(serial, page);
            // Tags and runs of whitespace become single spaces, so a label and its value in
            // separate cells end up on one line, and ".*" can span from "Custom01:" to the value
            // without a newline stopping it.
            Assert.Matches("Custom01:.*Rack " + serial, Regex.Replace(page, "<[^>]+>|\\s+", " "));
        }

        [Fact]
        public void AssetFormCreatesThenEditsAnAsset()
        {
            var site = Site.Admin();
            string name = AssetForm.Unique("PC");
            string id = AssetForm.Create(site, name, "-1", new Dictionary<string, string> { ["Model"] = "OptiPlex 7010" });
            Assert.Matches("^\\d+$", id);
            // Posting to the asset's own URL edits it rather than creating one; the name is
            // unchanged, so the duplicate-name rule does not fire.
            string answer = AssetForm.Save(site, "editasset.aspx?AssetID=" + id, new Dictionary<string, string>
            {
                ["AssetName"] = name, ["assettype"] = "-1", ["state"] = "2", ["Model"] = "Model of " + name
            });
            // An edit answers with the same id it was given.
            Assert.Contains("\"Emsg\":\"" + id + "\"", answer);
            // The field's static part (value=") is blank; its value is written by the code.
            Assert.Contains("Model of " + name + "\" />", Site.Text(site.Get("editasset.aspx?AssetID=" + id)));
        }

        [Fact]
        public void AssetFormRefusesABadChecksumNoNameAndANameInUse()
        {
            var site = Site.Admin();
            // This is posted without Save so the checksum stays "1", which differs from the hash
            // of "PC-x" (2449182), and the server must refuse the form as incomplete.
            var bad = new Dictionary<string, string> { ["AssetName"] = "PC-x", ["assettype"] = "-1", ["chksm"] = "1" };
            Assert.Contains("The form was not sent whole", Site.Text(site.Post("editasset.aspx?new=1", bad)));
            // The empty name hashes to "0", which matches, so this answer comes from the name
            // check rather than the checksum check.
            Assert.Contains("Fill in the asset name.", AssetForm.Save(site, "editasset.aspx?new=1", new Dictionary<string, string> { ["AssetName"] = "", ["assettype"] = "-1" }));
            string name = AssetForm.Unique("PC");
            AssetForm.Create(site, name);
            string other = AssetForm.Create(site, AssetForm.Unique("PC"));
            // Renaming the second asset to the first one's name must be refused, with both the
            // error flag and the text in the JSON.
            string answer = AssetForm.Save(site, "editasset.aspx?AssetID=" + other, new Dictionary<string, string> { ["AssetName"] = name, ["assettype"] = "-1" });
            Assert.Contains("\"Error\":true", answer);
            Assert.Contains("already exists", answer);
        }

        [Fact]
        public void InventoryTabsShowTheAssetsSections()
        {
            var site = Site.Admin();
            string id = AssetForm.Create(site, AssetForm.Unique("PC"));
            var hardware = site.Get("hardware.aspx?AssetID=" + id + "&maindet=hardware&subdet=bios");
            Assert.Equal(HttpStatusCode.OK, hardware.StatusCode);
            // The bios section's page must link to the other hardware subsections, Processor among
            // them.
            Assert.Contains("subdet=Processor", Site.Text(hardware));
            Assert.Equal(HttpStatusCode.OK, site.Get("softcomp.aspx?AssetID=" + id).StatusCode);
            Assert.Equal(HttpStatusCode.OK, site.Get("hardwarelinux.aspx?AssetID=" + id + "&subdet=System&long=1").StatusCode);
        }

        [Fact]
        public void HistoryPagesAnswer()
        {
            var site = Site.Admin();
            string id = AssetForm.Create(site, AssetForm.Unique("PC"));
            var hist = site.Get("hist.aspx?AssetID=" + id);
            Assert.Equal(HttpStatusCode.OK, hist.StatusCode);
            // The per-asset history page links back using the asset's id.
            Assert.Contains("AssetID=" + id, Site.Text(hist));
            var history = site.Get("history.aspx");
            Assert.Equal(HttpStatusCode.OK, history.StatusCode);
            Assert.Contains("Showing history", Site.Text(history));
        }

        [Fact]
        public void PrintPreviewOfALocationShowsItsAssets()
        {
            var site = Site.Admin();
            string location = AssetForm.Create(site, AssetForm.Unique("HQ"), "66");
            string pc = AssetForm.Create(site, AssetForm.Unique("PC"));
            // The dialog is fetched only for its __VIEWSTATE, which the postback must send back
            // along with the chosen location.
            string dialog = Site.Text(site.Get("AssetActions.aspx?action=addtolocation&assetid=" + pc));
            site.Post("AssetActions.aspx?action=addtolocation&assetid=" + pc, new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = Site.Field(dialog, "__VIEWSTATE"), ["locationSelect"] = location
            });
            var response = site.Get("PrintPreview.aspx?AssetID=" + location + "&type=location");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("left: 0px; top: 0px;", Site.Text(response));
            // The PC placed in the location must appear on the preview as a link to its own page.
            Assert.Contains("href=\"asset.aspx?AssetID=" + pc + "\"", Site.Text(response));
        }

        [Fact]
        public void AnAddressSeenOnTwoSwitchPortsShowsBoth()
        {
            var site = Site.Admin();
            // The random hex tail makes each run's address unique, so rows left by earlier runs
            // never satisfy the assertions.
            string mac = "00:54:" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string pc = AssetForm.Create(site, AssetForm.Unique("PC"), "-1", new Dictionary<string, string> { ["IPAddress"] = "10.54.0.1", ["Mac"] = mac });
            string sw = AssetForm.Create(site, AssetForm.Unique("SW"), "6");
            // Two interface rows and two sightings of the same address on ports 1 and 2 of the
            // switch, with different LastSeen values. The asset page must list both ports, not
            // only the latest sighting.
            Assert.Contains("Command completed successfully", Site.Text(site.Post("Configuration/DatabaseOptions/Options.aspx?action=execsql", new Dictionary<string, string>
            {
                ["sqltext"] = "INSERT INTO tblSNMPInfo (AssetID, IfIndex, IfDescription) VALUES (" + sw + ", 1, 'Port " + mac + " A'), (" + sw + ", 2, 'Port " + mac + " B'); "
                    + "INSERT INTO tblSNMPAssetMac (AssetID, AssetMacAddress, IfIndex, LastSeen) VALUES (" + sw + ", '" + mac + "', 1, '2024-01-02 10:00:00'), (" + sw + ", '" + mac + "', 2, '2024-01-01 10:00:00')"
            })));
            string page = Site.Text(site.Get("asset.aspx?AssetID=" + pc));
            Assert.Contains("Port " + mac + " A", page);
            Assert.Contains("Port " + mac + " B", page);
        }
    }
}
