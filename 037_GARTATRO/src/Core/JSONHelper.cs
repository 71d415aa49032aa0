using Newtonsoft.Json;

namespace GARTATRO
{
    public static class JSONHelper
    {
        /// <summary>A value as JSON: a string as a quoted, escaped literal, a list as an array.</summary>
        public static string ToJSON(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
