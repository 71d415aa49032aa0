using System;

namespace GARTATRO.CF
{
    public static partial class LicenseActions
    {
        /// <summary>
        /// A stored date in the current user's date format; text that is no date is given back as it is
        /// </summary>
        public static string FormatDateTime(string value)
        {
            DateTime date;
            return DateTime.TryParse(value, out date) ? date.ToString(User.Current().DateFormat) : value;
        }
    }
}
