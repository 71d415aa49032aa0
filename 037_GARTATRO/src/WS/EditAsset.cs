using System;

namespace GARTATRO.WS
{
    /// <summary>Helpers of the asset form (editasset.aspx).</summary>
    public static class EditAsset
    {
        /// <summary>A stored date (as its text) in the user's date format, for a date field; throws on text that is no date.</summary>
        public static string FormatDateTime(string value)
        {
            return DateTime.Parse(value).ToString(User.Current().DateFormat);
        }
    }
}
