using System.Web;

namespace GARTATRO.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Reloads the mail account states that the console's top bar shows (Application
        /// "mailservererrors": one row per account as CF.HelpdeskEmailActions.TestEmailAccounts gives it).
        /// </summary>
        public static void RefreshEmailAccounts()
        {
            HttpContext.Current.Application["mailservererrors"] = CF.HelpdeskEmailActions.TestEmailAccounts(true, "-1").AddedRows;
        }
    }
}
