using System.Text.RegularExpressions;

namespace GARTATRO
{
    public static class RegexValidation
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        /// <summary>True when the text is one e-mail address (name@domain.tld).</summary>
        public static bool Email(string text)
        {
            return text != null && EmailPattern.IsMatch(text.Trim());
        }
    }
}
