using System;

namespace GARTATRO.WS
{
    /// <summary>Helpers of the asset summary (asset.aspx).</summary>
    public static class Asset
    {
        /// <summary>
        /// The image (images/{name}.png) of a toner's level bar by the toner's colour number: 1 to
        /// 6 have their own bar; other numbers take the first. Image 7 is the bar of a level only
        /// known to be OK.
        /// </summary>
        public static string GetTonerImg(object colorNumber)
        {
            int number;
            return int.TryParse(Convert.ToString(colorNumber), out number) && number >= 1 && number <= 6 ? number.ToString() : "1";
        }
    }
}
