namespace GARTATRO
{
    /// <summary>
    /// The Windows domain this computer belongs to, as the sign-in service (CheckNTUser) reports it.
    /// </summary>
    public static class NetUtil
    {
        /// <summary>True when the computer is joined to a domain rather than a workgroup.</summary>
        public static bool IsInDomain()
        {
            return GetDomainName() != "";
        }

        /// <summary>The name of the computer's domain; empty in a workgroup.</summary>
        public static string GetDomainName()
        {
            return CheckNTUser.ComputerDomain;
        }
    }
}
