namespace LS
{
    /// <summary>The general helpers under the name that some page markup uses; they hand on to GARTATRO.General.</summary>
    public static class General
    {
        public static string PathPrefix()
        {
            return GARTATRO.General.PathPrefix();
        }

        public static string GetWebversion(bool full = true)
        {
            return GARTATRO.General.GetWebversion(full);
        }
    }
}
