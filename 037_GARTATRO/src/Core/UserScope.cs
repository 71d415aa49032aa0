using System.Collections.Generic;

namespace GARTATRO
{
    /// <summary>What a console user may see (WebUser.Scope): no locations means every location.</summary>
    public class UserScope
    {
        /// <summary>The LocationIDs the user is limited to.</summary>
        public List<int> Locations = new List<int>();
    }
}
