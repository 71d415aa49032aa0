// Stand-in for the static Vereyon.Web.HtmlSanitizer.SanitizeHtml, which is not on NuGet: it hands
// on to the NuGet package HtmlSanitizer (Ganss.Xss). Its enums HtmlSanitizerCheckType and
// SanitizerOperation are in 037_GARTATRO/src/Enums/Enums.cs.
using System;

namespace Vereyon.Web
{
    public static class HtmlSanitizer
    {
        private static readonly Ganss.Xss.HtmlSanitizer defaultSanitizer = Create();

        /// <summary>
        /// The HTML with scripts, event attributes, unsafe tags and unsafe URLs removed. Tags named
        /// in blackList are removed as well; with none named the default rules apply. Images may
        /// keep data:image/ and cid: sources, which the knowledge base and mail texts use.
        /// </summary>
        public static string SanitizeHtml(string html, params string[] blackList)
        {
            Ganss.Xss.HtmlSanitizer sanitizer = blackList.Length == 0 ? defaultSanitizer : Create();
            foreach (string tag in blackList)
            {
                sanitizer.AllowedTags.Remove(tag);
            }
            return sanitizer.Sanitize(html);
        }

        private static Ganss.Xss.HtmlSanitizer Create()
        {
            Ganss.Xss.HtmlSanitizer sanitizer = new Ganss.Xss.HtmlSanitizer();
            sanitizer.AllowedSchemes.Add("cid");
            sanitizer.AllowedSchemes.Add("data");
            sanitizer.FilterUrl += (sender, e) =>
            {
                if (e.SanitizedUrl != null && e.SanitizedUrl.StartsWith("data:", StringComparison.OrdinalIgnoreCase)
                    && !(e.Tag.NodeName == "IMG" && e.SanitizedUrl.StartsWith("data:image/", StringComparison.OrdinalIgnoreCase)))
                {
                    e.SanitizedUrl = null;
                }
            };
            return sanitizer;
        }
    }
}
