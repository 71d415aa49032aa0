using System.IO;

namespace GARTATRO.WS
{
    /// <summary>
    /// Helpers of the ticket content settings page.
    /// </summary>
    public static class TicketContent
    {
        /// <summary>The file name of a stored icon, which may be kept with its folder, so it matches the icon list.</summary>
        public static string getFileName(string icon)
        {
            return Path.GetFileName(icon.Replace('\\', '/'));
        }
    }
}
