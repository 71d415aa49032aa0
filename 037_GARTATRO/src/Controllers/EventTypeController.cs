/*
 * Reads event types and their per-language names from htblscheduletypes and htblscheduletypesLang,
 * and serves them through the application cache. A full load reads all type rows and then runs one
 * language query per type, combining each pair into an EventType. The cached dictionary under
 * CacheItem.EventType is read by the getters and patched in place when a single type is reloaded
 * or removed. One getter returns clones made under the Eventtypes_lock, while the others hand out
 * the cached dictionary and objects themselves.
 */
using GARTATRO.Enums;
using GARTATRO.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Linq;
using System.Web;

namespace GARTATRO.Controllers
{
    public class EventTypeController
    {
        /// <summary>
        /// Retreives all EventTypes from database
        /// </summary>
        internal static System.Data.DataTable LoadScheduleTypeRows()
        {
            // The default column is bracketed because DEFAULT is a reserved SQL word. Rows come
            // back sorted by name.
            string sql = "SELECT htblscheduletypes.typeid, htblscheduletypes.color, htblscheduletypes.agentavailable, htblscheduletypes.[default], htblscheduletypes.name\r\n                                            FROM htblscheduletypes \r\n                                            ORDER BY name";
            DataTable table = Database.ExecuteDataset(sql, true);
            return table;
        }

        /// <summary>
        /// Retreives all localized names for one EventType
        /// </summary>
        internal static System.Data.DataTable LoadTypeLanguageRows(int typeid)
        {
            string sql = @"SELECT [language] , name
                                FROM htblscheduletypesLang
                                WHERE  typeid = @id
                                ORDER BY [language]";

            DataTable localNames = Database.ExecuteDataset(sql, true, Database.NewDBParameter("@id", typeid));

            return localNames;

        }

        /// <summary>
        /// builds a new eventtype object
        /// </summary>
        internal static EventType BuildEventType(DataRow item, System.Data.DataTable localNames)
        {
            Dictionary<Language, string> localNamesDictionary = new Dictionary<Language, string>();
            foreach (DataRow localName in localNames.Rows)
            {
                // Null or whitespace-only names get no dictionary entry. Two rows with the same
                // language would make Add throw ArgumentException.
                if (localName["name"] != DBNull.Value && !string.IsNullOrWhiteSpace((string)localName["name"]))
                    localNamesDictionary.Add((Language)localName["language"], (string)localName["name"]);
            }
            EventType eventtype = new EventType(Utils.FixDbNull<int>(item["typeid"])
                                               , Utils.FixDbNull<string>(item["name"])
                                               , Utils.FixDbNull<bool>(item["agentavailable"])
                                               , Utils.FixDbNull<bool>(item["default"])
                                               , Utils.FixDbNull<string>(item["color"])
                                               , localNamesDictionary);

            return eventtype;

        }

        /// <summary>
        /// Retreives all EventTypes from database WITHOUT using the cache. For internal use ONLY! Use GetCachedEventTypes() instead. Creates new eventtype objects
        /// </summary>
        internal static Dictionary<int, EventType> LoadEventTypeDictionary()
        {
            DataTable eventtypesDB = LoadScheduleTypeRows();

            Dictionary<int, EventType> eventtypes = new Dictionary<int, EventType>();

            foreach (DataRow item in eventtypesDB.Rows)
            {

                // Issues one extra query per type row.
                DataTable localNames = LoadTypeLanguageRows((int)item["typeid"]);
                EventType eventtype = BuildEventType(item, localNames);

                // If two rows carry the same type id, the first one read is kept.
                if (!eventtypes.ContainsKey(eventtype.EventTypeID))
                {
                    eventtypes.Add(eventtype.EventTypeID, eventtype);
                }
            }

            return eventtypes;
        }

        /// <summary>
        /// Gets all cached eventypes - Call this if you want to read the values
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, EventType> GetClonedCachedEventTypes()
        {
            // When the cache holds nothing, an empty dictionary is returned.
            Dictionary<int, EventType> types = (Dictionary<int, EventType>)CacheController.GetFromCache(CacheItem.EventType);
            Dictionary<int, EventType> ReturnTypes = new Dictionary<int, EventType>();
            if (types != null)
                lock (CacheController.GetFromCache(CacheItem.Eventtypes_lock))
                    foreach (EventType item in types.Values)
                    {
                        // Callers get copies, so changing them does not alter the cached objects.
                        ReturnTypes.Add(item.EventTypeID, item.Clone());
                    }
            return ReturnTypes;
        }

        /// <summary>
        /// Gets all cached eventypes - Call this if you want to read the values
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, EventType> GetCachedEventTypes()
        {
            // Returns the cached dictionary itself, without copying or locking. A missing cache
            // yields a new empty dictionary that is not stored back.
            Dictionary<int, EventType> types = (Dictionary<int, EventType>)CacheController.GetFromCache(CacheItem.EventType) ?? new Dictionary<int, EventType>();
            return types;
        }

        /// <summary>
        /// Gets a cached eventype
        /// </summary>
        /// <returns></returns>
        public static EventType GetCachedEventType(int eventTypeID)
        {
            Dictionary<int, EventType> eventtypes = GetCachedEventTypes();

            // Returns null for an unknown id rather than throwing.
            if (eventtypes.ContainsKey(eventTypeID))
            {
                return eventtypes[eventTypeID];
            }

            return null;
        }


        /// <summary>
        /// gets an eventtype from DB and updates them into cache
        /// </summary>
        public static Dictionary<int, EventType> UpdateEventType(int id)
        {
            // The cached dictionary is changed in place, so the returned value is the cache
            // itself.
            Dictionary<int, EventType> types = (Dictionary<int, EventType>)CacheController.GetFromCache(CacheItem.EventType);

            string sql = @"SELECT htblscheduletypes.typeid, htblscheduletypes.color, htblscheduletypes.agentavailable, htblscheduletypes.[default], htblscheduletypes.name
                                            FROM htblscheduletypes WHERE htblscheduletypes.typeid = @p1";

            DataTable eventtypesDB = Database.ExecuteDataset(sql, true, Database.NewDBParameter("@p1", id));

            // If the type no longer exists in the database, the cached entry is left unchanged.
            if (eventtypesDB.Rows.Count > 0)
            {
                DataTable localTypes = LoadTypeLanguageRows(id);
                // The indexer adds a new entry or replaces the existing one for the same id.
                types[id] = BuildEventType(eventtypesDB.Rows[0], localTypes);
            }
            return types;
        }

        /// <summary>
        /// Deletes an eventtype from cache
        /// </summary>
        public static Dictionary<int, EventType> DeleteEventType(int id)
        {
            // Only the cache is touched, not the database; a null cache is left as it is.
            Dictionary<int, EventType> types = (Dictionary<int, EventType>)CacheController.GetFromCache(CacheItem.EventType);
            if (types != null && types.ContainsKey(id))
            {
                types.Remove(id);
            }
            return types;
        }
    }
}
