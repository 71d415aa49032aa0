namespace GARTATRO.Controllers
{
    /// <summary>The database-value helper under the name the controllers use; it hands on to GARTATRO.Utils.</summary>
    public static class Utils
    {
        public static T FixDbNull<T>(object value)
        {
            return GARTATRO.Utils.FixDbNull<T>(value);
        }
    }
}
