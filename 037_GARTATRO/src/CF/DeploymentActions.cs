namespace GARTATRO.CF
{
    public static class DeploymentActions
    {
        /// <summary>
        /// True when the default package share has a path, which deployments need.
        /// </summary>
        public static bool IsShareFilledIn()
        {
            return Utils.FixDbNull<int>(Database.ExecuteScalar("SELECT COUNT(*) FROM tsysPackageShares WHERE LocationID = 0 AND ISNULL(SharePath, '') <> ''")) > 0;
        }
    }
}
