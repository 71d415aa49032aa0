/*
 * Turns the VMware Tools status strings a host reports into translated, HTML-encoded text for
 * display. Each public method passes the raw status through a private switch, which maps known
 * values through Tr.Do, and then encodes the result.
 */
using System.Web;

namespace GARTATRO
{
    /// <summary>The VMware Tools states a host reports for its guests, as text for the asset page.</summary>
    public static class VmwareTools
    {
        /// <summary>The text of a toolsRunningStatus value (guestToolsRunning …), HTML-safe.</summary>
        public static string ToolsRunningStatus(string status)
        {
            // Encoding comes after translation, so translated text and raw values from the default
            // branch are both escaped before they reach the page.
            return HttpUtility.HtmlEncode(RunningText(status));
        }

        /// <summary>The text of a toolsVersionStatus value (guestToolsCurrent …), HTML-safe.</summary>
        public static string ToolsVersionStatus(string status)
        {
            return HttpUtility.HtmlEncode(VersionText(status));
        }

        private static string RunningText(string status)
        {
            // For example, "guestToolsRunning" becomes Tr.Do("Running"), and that result is then
            // encoded by ToolsRunningStatus.
            switch (status)
            {
                case "guestToolsRunning": return Tr.Do("Running");
                case "guestToolsNotRunning": return Tr.Do("Not running");
                case "guestToolsExecutingScripts": return Tr.Do("Executing scripts");
                // A null or unrecognised status is returned untranslated, so a new state still
                // shows its raw name.
                default: return status;
            }
        }

        private static string VersionText(string status)
        {
            switch (status)
            {
                case "guestToolsCurrent": return Tr.Do("Current");
                case "guestToolsNeedUpgrade": return Tr.Do("Upgrade available");
                case "guestToolsNotInstalled": return Tr.Do("Not installed");
                case "guestToolsUnmanaged": return Tr.Do("Unmanaged");
                case "guestToolsTooOld": return Tr.Do("Too old");
                case "guestToolsTooNew": return Tr.Do("Too new");
                case "guestToolsSupportedOld": return Tr.Do("Supported, upgrade available");
                case "guestToolsSupportedNew": return Tr.Do("Supported, newer than the host");
                case "guestToolsBlacklisted": return Tr.Do("Blacklisted");
                // Like RunningText, unknown version states pass through unchanged.
                default: return status;
            }
        }
    }
}
