using GARTATRO.Enums;
using GARTATRO.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Caching;

namespace GARTATRO.Controllers
{
    /// <summary>
    /// Keeps the application's shared items in the runtime cache, keyed by each item's Description
    /// </summary>
    public static class CacheController
    {
        // Guards the creation of lock items, so two threads never get different lock objects.
        private static readonly object createLock = new object();

        /// <summary>
        /// The cache key of an item: its Description, or its name when it has none
        /// </summary>
        internal static string GetKey(CacheItem item)
        {
            FieldInfo field = typeof(CacheItem).GetField(item.ToString());
            DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description != null ? description.Description : item.ToString();
        }

        /// <summary>
        /// Gets an item from cache. A lock item is made on first use, and a data item (a dictionary
        /// of models by id) is loaded from the database on first use, so neither is ever null.
        /// </summary>
        public static object GetFromCache(CacheItem item)
        {
            string key = GetKey(item);
            object value = HttpRuntime.Cache[key];
            if (value == null && key.EndsWith("_lock", StringComparison.OrdinalIgnoreCase))
            {
                lock (createLock)
                {
                    value = HttpRuntime.Cache[key];
                    if (value == null)
                    {
                        value = new object();
                        Store(key, value);
                    }
                }
            }
            else if (value == null)
            {
                value = Load(item, null);
                if (value != null)
                    Store(key, value);
            }
            return value;
        }

        /// <summary>
        /// Puts an item into cache, replacing what was there; null removes it
        /// </summary>
        public static void SetCacheItem(CacheItem item, object value)
        {
            string key = GetKey(item);
            if (value == null)
                HttpRuntime.Cache.Remove(key);
            else
                Store(key, value);
        }

        /// <summary>
        /// Reloads the given data items from the database; with cascade the items built on them are reloaded too
        /// </summary>
        public static void FillCache(List<CacheItem> items, bool cascade = false)
        {
            foreach (CacheItem item in items)
            {
                object value = Load(item, null);
                if (value != null)
                    lock (GetLock(item))
                        SetCacheItem(item, value);
                if (cascade)
                    FillCache(Dependants(item));
            }
        }

        /// <summary>
        /// Reloads one entry of a data item from the database, or drops it when it is gone
        /// </summary>
        public static void UpdateCacheItem(CacheItem item, int id, bool cascade = false)
        {
            IDictionary cached = (IDictionary)GetFromCache(item);
            IDictionary fresh = (IDictionary)Load(item, id);
            if (cached != null && fresh != null)
            {
                lock (GetLock(item))
                {
                    cached.Remove(id);
                    if (fresh.Contains(id))
                        cached[id] = fresh[id];
                }
            }
            if (cascade)
                FillCache(Dependants(item));
        }

        /// <summary>
        /// Removes one entry of a data item from cache (not from the database)
        /// </summary>
        public static void DeleteCacheItem(CacheItem item, int id)
        {
            IDictionary cached = (IDictionary)GetFromCache(item);
            if (cached != null)
                lock (GetLock(item))
                    cached.Remove(id);
        }

        /// <summary>
        /// One attribute of a cached item as text, for instance the translated name of a ticket state.
        /// Names are translated to the given user's language, or the current user's. Unknown ids give "".
        /// </summary>
        public static string GetItemFromCache(CacheItem item, TranslationAttribute attribute, string id, WebUser user = null)
        {
            int key;
            if (!int.TryParse(id, out key))
                return "";
            Language? lang = user != null ? user.Lang : (Language?)null;

            switch (item)
            {
                case CacheItem.Client:
                case CacheItem.Agent:
                    Client client = item == CacheItem.Agent ? AgentController.GetCachedAgent(key) : ClientController.GetCachedClient(key);
                    if (client == null)
                        return "";
                    switch (attribute)
                    {
                        case TranslationAttribute.Name: return client.Name;
                        case TranslationAttribute.Email: return client.Email;
                        case TranslationAttribute.Image: return client.Image;
                        case TranslationAttribute.UserName: return client.Username;
                        case TranslationAttribute.UserDomain: return client.Userdomain;
                        case TranslationAttribute.UserID: return client.ClientID.ToString();
                        case TranslationAttribute.Active: return client is Agent ? ((Agent)client).Active.ToString() : "";
                    }
                    break;
                case CacheItem.TicketState:
                    State state;
                    if (StateController.GetCachedStates().TryGetValue(key, out state))
                    {
                        if (attribute == TranslationAttribute.Name) return state.GetNameTranslation(lang);
                        if (attribute == TranslationAttribute.Color) return state.Color;
                    }
                    break;
                case CacheItem.TicketType:
                    TicketType type = TicketTypeController.GetCachedTicketType(key);
                    if (type != null)
                    {
                        if (attribute == TranslationAttribute.Name) return type.GetNameTranslation(lang);
                        if (attribute == TranslationAttribute.Color) return type.Color;
                        if (attribute == TranslationAttribute.Icon) return type.Icon;
                    }
                    break;
                case CacheItem.Priority:
                    Priority priority;
                    if (((Dictionary<int, Priority>)GetFromCache(CacheItem.Priority)).TryGetValue(key, out priority))
                    {
                        if (attribute == TranslationAttribute.Name) return priority.GetNameTranslation(lang);
                        if (attribute == TranslationAttribute.Color) return priority.Color;
                    }
                    break;
                case CacheItem.Team:
                    Team team;
                    if (((Dictionary<int, Team>)GetFromCache(CacheItem.Team)).TryGetValue(key, out team))
                    {
                        if (attribute == TranslationAttribute.Name) return team.GetNameTranslation(lang);
                        if (attribute == TranslationAttribute.Color) return team.Color;
                        if (attribute == TranslationAttribute.TicketTypes) return string.Join(",", team.TicketTypes);
                        if (attribute == TranslationAttribute.AgentsMails)
                        {
                            // Mail addresses of the team's active agents, comma separated.
                            Dictionary<int, Agent> agents = AgentController.GetCachedAgents();
                            return string.Join(",", team.Members.Keys.Where(a => agents.ContainsKey(a) && agents[a].Active && !string.IsNullOrEmpty(agents[a].Email)).Select(a => agents[a].Email));
                        }
                    }
                    break;
                case CacheItem.HDCustomField:
                    HDCustomField field;
                    if (((Dictionary<int, HDCustomField>)GetFromCache(CacheItem.HDCustomField)).TryGetValue(key, out field))
                    {
                        if (attribute == TranslationAttribute.Name) return field.GetNameTranslation(lang);
                        if (attribute == TranslationAttribute.Description) return field.Description ?? "";
                    }
                    break;
            }
            return "";
        }

        /// <summary>
        /// Builds a data item from the database: all entries, or only the one with the given id.
        /// Returns null for items that are not loaded from the database.
        /// </summary>
        private static object Load(CacheItem item, int? id)
        {
            switch (item)
            {
                case CacheItem.Client: return ClientController.Load(id);
                case CacheItem.Agent: return AgentController.Load(id);
                case CacheItem.TicketType: return TicketTypeController.Load(id);
                case CacheItem.TicketState: return StateController.Load(id);
                case CacheItem.Priority: return PriorityController.Load(id);
                case CacheItem.Team: return TeamController.Load(id);
                case CacheItem.EventType: return EventTypeController.LoadEventTypeDictionary();
                case CacheItem.KBCategory: return KBCategoryController.Load(id);
                case CacheItem.KBArticle: return KBArticleController.Load(id);
                case CacheItem.News: return NewsController.Load(id);
                case CacheItem.HDCustomField: return HDCustomFieldController.Load(id);
                case CacheItem.HDShortcut: return HDShortcutController.Load(id);
                case CacheItem.HDSource: return HDSourceController.Load(id);
                case CacheItem.Event: return EventController.Load(id);
                case CacheItem.Languages: return TranslationController.LoadLanguages();
                case CacheItem.TemplateCategory: return TemplateCategoryController.Load(id);
                case CacheItem.Template: return TemplateController.Load(id);
                case CacheItem.WebRoles: return WebroleController.Load(id);
                default: return null;
            }
        }

        // The items whose entries hold entries of the given item.
        private static List<CacheItem> Dependants(CacheItem item)
        {
            switch (item)
            {
                case CacheItem.Client:
                case CacheItem.Team: return new List<CacheItem> { CacheItem.Agent };
                case CacheItem.KBCategory: return new List<CacheItem> { CacheItem.KBArticle };
                case CacheItem.KBArticle: return new List<CacheItem> { CacheItem.KBCategory };
                case CacheItem.HDCustomField: return new List<CacheItem> { CacheItem.TicketType };
                case CacheItem.TemplateCategory: return new List<CacheItem> { CacheItem.Template };
                default: return new List<CacheItem>();
            }
        }

        /// <summary>
        /// The lock item that guards a data item; items without one are guarded by their own dictionary
        /// </summary>
        internal static object GetLock(CacheItem item)
        {
            switch (item)
            {
                case CacheItem.TicketType: return GetFromCache(CacheItem.TicketTypes_lock);
                case CacheItem.TicketState: return GetFromCache(CacheItem.TicketStates_lock);
                case CacheItem.Team: return GetFromCache(CacheItem.Teams_lock);
                case CacheItem.Priority: return GetFromCache(CacheItem.Priorities_lock);
                case CacheItem.EventType: return GetFromCache(CacheItem.Eventtypes_lock);
                case CacheItem.KBCategory: return GetFromCache(CacheItem.KBCategories_lock);
                case CacheItem.News: return GetFromCache(CacheItem.News_lock);
                case CacheItem.HDCustomField: return GetFromCache(CacheItem.HDCustomfields_lock);
                case CacheItem.KBArticle: return GetFromCache(CacheItem.KBArticles_lock);
                case CacheItem.HDShortcut: return GetFromCache(CacheItem.HDShortcuts_lock);
                case CacheItem.HDSource: return GetFromCache(CacheItem.HDSource_lock);
                case CacheItem.Event: return GetFromCache(CacheItem.Events_lock);
                case CacheItem.TemplateCategory: return GetFromCache(CacheItem.TemplateCategories_lock);
                case CacheItem.Template: return GetFromCache(CacheItem.Templates_lock);
                default: return GetFromCache(item) ?? createLock;
            }
        }

        /// <summary>
        /// The cached dictionary of a data item
        /// </summary>
        internal static Dictionary<int, T> GetCached<T>(CacheItem item)
        {
            return (Dictionary<int, T>)GetFromCache(item) ?? new Dictionary<int, T>();
        }

        /// <summary>
        /// A copy of the cached dictionary of a data item with a clone of each entry, made under the item's lock
        /// </summary>
        internal static Dictionary<int, T> GetCloned<T>(CacheItem item, Func<T, T> clone)
        {
            Dictionary<int, T> cached = GetCached<T>(item);
            lock (GetLock(item))
                return cached.ToDictionary(x => x.Key, x => clone(x.Value));
        }

        // Items stay until replaced or removed: they never expire and are never evicted. (Mono's cache
        // can't replace a NotRemovable entry in place, so the old one is removed first.)
        private static void Store(string key, object value)
        {
            HttpRuntime.Cache.Remove(key);
            HttpRuntime.Cache.Insert(key, value, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
        }
    }
}
