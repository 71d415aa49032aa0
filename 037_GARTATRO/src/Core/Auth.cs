using GARTATRO.Enums;

namespace GARTATRO
{
    /// <summary>
    /// Checks on the kind of user the current request comes from.
    /// </summary>
    public static class Auth
    {
        /// <summary>
        /// True when the current user may configure the console (Access Configuration); with
        /// websiteAccess the user must also have Website Access.
        /// </summary>
        public static bool UserIsTechnician(bool websiteAccess)
        {
            WebUser user = User.Current();
            return (!websiteAccess || user.IsInRole(Permission.WebsiteAccess)) && user.IsInRole(Permission.EditConfiguration);
        }
    }
}
