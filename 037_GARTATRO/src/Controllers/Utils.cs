using System;

namespace GARTATRO.Controllers
{
    public static class Utils
    {
        /// <summary>
        /// A database value as T: NULL gives default(T), other values are converted when their type differs
        /// </summary>
        public static T FixDbNull<T>(object value)
        {
            if (value == null || value == DBNull.Value)
                return default(T);
            if (value is T)
                return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
