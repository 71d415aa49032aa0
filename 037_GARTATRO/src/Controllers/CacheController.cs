using GARTATRO.Enums;
using System;
using System.ComponentModel;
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
        /// Gets an item from cache; a lock item is made on first use so it is never null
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

        // Items stay until replaced or removed: they never expire and are never evicted.
        private static void Store(string key, object value)
        {
            HttpRuntime.Cache.Insert(key, value, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
        }
    }
}
