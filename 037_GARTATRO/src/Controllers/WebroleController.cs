using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARTATRO.Controllers
{
    public static class WebroleController
    {
        /// <summary>
        /// Retreives web roles with their permissions and members from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, WebRole> Load(int? id = null)
        {
            string where = id == null ? "" : " WHERE roleid = @id";
            DataTable rows = Database.ExecuteDataset("SELECT roleid, name FROM tsysroles" + where + " ORDER BY name", true, Database.NewDBParameter("@id", id ?? 0));
            DataTable permissions = Database.ExecuteDataset("SELECT roleid, permissionid FROM tsysrolepermissions" + where, true, Database.NewDBParameter("@id", id ?? 0));
            DataTable members = Database.ExecuteDataset("SELECT roleid, member FROM tsysrolemembers" + where, true, Database.NewDBParameter("@id", id ?? 0));
            Dictionary<int, WebRole> roles = new Dictionary<int, WebRole>();
            foreach (DataRow row in rows.Rows)
            {
                WebRole role = new WebRole
                {
                    RoleID = Utils.FixDbNull<int>(row["roleid"]),
                    Name = Utils.FixDbNull<string>(row["name"]) ?? ""
                };
                role.Permissions = permissions.AsEnumerable().Where(p => Utils.FixDbNull<int>(p["roleid"]) == role.RoleID).Select(p => (Permission)Utils.FixDbNull<int>(p["permissionid"])).ToList();
                role.Members = members.AsEnumerable().Where(m => Utils.FixDbNull<int>(m["roleid"]) == role.RoleID).Select(m => Utils.FixDbNull<string>(m["member"]) ?? "").ToList();
                roles[role.RoleID] = role;
            }
            return roles;
        }

        /// <summary>
        /// Gets all cached web roles - the shared objects, do not change them
        /// </summary>
        public static Dictionary<int, WebRole> GetCachedWebRoles()
        {
            return CacheController.GetCached<WebRole>(CacheItem.WebRoles);
        }

        /// <summary>
        /// Gets a cached web role; null when unknown
        /// </summary>
        public static WebRole GetCachedWebRole(int roleId)
        {
            WebRole role;
            return GetCachedWebRoles().TryGetValue(roleId, out role) ? role : null;
        }
    }
}
