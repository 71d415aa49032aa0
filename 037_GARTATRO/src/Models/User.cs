namespace GARTATRO.Models
{
    /// <summary>
    /// The signed in user, for the models
    /// </summary>
    public static class User
    {
        public static WebUser Current()
        {
            return GARTATRO.User.Current();
        }
    }
}
