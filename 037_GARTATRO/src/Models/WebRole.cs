using System.Collections.Generic;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for web roles: a named set of permissions
    /// </summary>
    public class WebRole
    {
        //ID
        public int RoleID { get; set; }

        public string Name { get; set; }

        public List<Permission> Permissions { get; set; }

        // windows groups and accounts (domain\name) that get the role
        public List<string> Members { get; set; }
    }
}
