using System;

namespace GARTATRO
{
    /// <summary>FixDbNull on a value, as value.FixDbNull&lt;T&gt;() (page markup reads rows this way).</summary>
    public static class DbValueExtensions
    {
        public static T FixDbNull<T>(this object value)
        {
            return Utils.FixDbNull<T>(value);
        }
    }

    public static class Utils
    {
        /// <summary>
        /// A database value as T: null and DBNull give T's default (false, 0, null), anything else is
        /// converted (a bit or a number to bool, a number to string …).
        /// </summary>
        public static T FixDbNull<T>(object value)
        {
            if (value == null || value == DBNull.Value) return default(T);
            if (value is T) return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
