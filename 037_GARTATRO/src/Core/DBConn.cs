using System;

namespace GARTATRO
{
    public static class DBConn
    {
        /// <summary>
        /// The number a counting query gives (0 when it gives none). A non-empty value is passed to
        /// the query as @p1.
        /// </summary>
        public static int CountData(string sql, string value)
        {
            object count = string.IsNullOrEmpty(value) ? DB.ExecuteScalar(sql) : DB.ExecuteScalar(sql, DB.NewDBParameter("@p1", value));
            return count == null || count == DBNull.Value ? 0 : Convert.ToInt32(count);
        }
    }
}
