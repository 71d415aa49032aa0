using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;

namespace GARTATRO.Controllers
{
    public static class ClientController
    {
        /// <summary>
        /// Retreives helpdesk users from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, Client> Load(int? id = null)
        {
            DataTable rows = Database.ExecuteDataset("SELECT userid, name, username, userdomain, email, img FROM htblusers" + (id == null ? "" : " WHERE userid = @id"), true, Database.NewDBParameter("@id", id ?? 0));
            Dictionary<int, Client> clients = new Dictionary<int, Client>();
            foreach (DataRow row in rows.Rows)
            {
                Client client = new Client();
                Fill(client, row);
                clients[client.ClientID] = client;
            }
            return clients;
        }

        /// <summary>
        /// Sets a user's fields from a row holding the htblusers columns
        /// </summary>
        internal static void Fill(Client client, DataRow row)
        {
            client.ClientID = Utils.FixDbNull<int>(row["userid"]);
            client.Name = Utils.FixDbNull<string>(row["name"]) ?? "";
            client.Username = Utils.FixDbNull<string>(row["username"]) ?? "";
            client.Userdomain = Utils.FixDbNull<string>(row["userdomain"]) ?? "";
            client.Email = Utils.FixDbNull<string>(row["email"]) ?? "";
            client.Image = Utils.FixDbNull<string>(row["img"]) ?? "";
        }

        /// <summary>
        /// Gets a cached user - the shared object, do not change it. A user not cached yet is read
        /// from the database first; null when there is no such user.
        /// </summary>
        public static Client GetCachedClient(int userId)
        {
            Client client;
            if (!CacheController.GetCached<Client>(CacheItem.Client).TryGetValue(userId, out client))
            {
                UpdateClient(userId);
                CacheController.GetCached<Client>(CacheItem.Client).TryGetValue(userId, out client);
            }
            return client;
        }

        /// <summary>
        /// Reads a user from the database into the cache again
        /// </summary>
        public static void UpdateClient(int userId)
        {
            CacheController.UpdateCacheItem(CacheItem.Client, userId);
        }
    }
}
