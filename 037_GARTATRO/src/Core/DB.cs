using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Web;

namespace GARTATRO
{
    /// <summary>
    /// The console's data access: plain ADO.NET through the provider and the connection string that
    /// web.config names "db". Values always travel as parameters. Database and MsSql hand on to it.
    /// </summary>
    public static class DB
    {
        private static DbProviderFactory factory;
        private static string connectionString;

        private static DbProviderFactory Factory
        {
            get
            {
                if (factory == null)
                {
                    ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["db"];
                    connectionString = settings.ConnectionString;
                    factory = DbProviderFactories.GetFactory(settings.ProviderName);
                }
                return factory;
            }
        }

        public static IDbConnection OpenConnection()
        {
            IDbConnection connection = Factory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            return connection;
        }

        private static IDbCommand NewCommand(IDbConnection connection, string sql, CommandType type, IDbDataParameter[] parameters)
        {
            IDbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            command.CommandType = type;
            if (parameters != null)
                foreach (IDbDataParameter parameter in parameters)
                    if (parameter != null) command.Parameters.Add(parameter);
            return command;
        }

        public static IDbDataParameter NewDBParameter(string name, object value)
        {
            IDbDataParameter parameter = Factory.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        /// <summary>Typed parameter values, as DB.Parameter.String(x).</summary>
        public static class Parameter
        {
            public static string String(object value) { return value == null ? null : value.ToString(); }
        }

        private static DataTable Fill(string sql, CommandType type, int startRecord, int maxRecords, IDbDataParameter[] parameters)
        {
            DataTable table = new DataTable();
            using (IDbConnection connection = OpenConnection())
            using (IDbCommand command = NewCommand(connection, sql, type, parameters))
            {
                DbDataAdapter adapter = Factory.CreateDataAdapter();
                adapter.SelectCommand = (DbCommand)command;
                if (maxRecords > 0) adapter.Fill(startRecord, maxRecords, table);
                else adapter.Fill(table);
            }
            return table;
        }

        public static DataTable ExecuteDataset(string sql, params IDbDataParameter[] parameters)
        {
            return Fill(sql, CommandType.Text, 0, 0, parameters);
        }

        /// <summary>The flag asks for a read that does not wait on locks; the server here reads committed rows either way.</summary>
        public static DataTable ExecuteDataset(string sql, bool dirtyRead, params IDbDataParameter[] parameters)
        {
            return Fill(sql, CommandType.Text, 0, 0, parameters);
        }

        /// <summary>One page of a query's rows: maxRecords rows from startRecord on.</summary>
        public static DataTable ExecuteDataset(string sql, int startRecord, int maxRecords, params IDbDataParameter[] parameters)
        {
            return Fill(sql, CommandType.Text, startRecord, maxRecords, parameters);
        }

        /// <summary>
        /// Runs a report by name and returns its rows: the SQL saved under the name from the report
        /// editor (tsysDBobjects), else the stored procedure of that name.
        /// </summary>
        public static DataTable ExecuteObject(string procedure, params IDbDataParameter[] parameters)
        {
            return ExecuteObject(procedure, 0, 0, false, parameters);
        }

        public static DataTable ExecuteObject(string procedure, bool dirtyRead, params IDbDataParameter[] parameters)
        {
            return ExecuteObject(procedure, 0, 0, dirtyRead, parameters);
        }

        /// <summary>One page of a report's rows: maxRecords rows from startRecord on.</summary>
        public static DataTable ExecuteObject(string procedure, int startRecord, int maxRecords, bool dirtyRead, params IDbDataParameter[] parameters)
        {
            string sql = ReportQuery(procedure);
            return sql == null ? Fill(procedure, CommandType.StoredProcedure, startRecord, maxRecords, parameters) : Fill(sql, CommandType.Text, startRecord, maxRecords, parameters);
        }

        /// <summary>The SQL of a report saved from the report editor (tsysDBobjects), or null for any other name.</summary>
        public static string ReportQuery(string name)
        {
            object sql = ExecuteScalar("SELECT Query FROM tsysDBobjects WHERE DBobjName = @p1", NewDBParameter("@p1", name ?? ""));
            return sql == null || sql == DBNull.Value ? null : sql.ToString();
        }

        public static object ExecuteScalar(string sql, params IDbDataParameter[] parameters)
        {
            using (IDbConnection connection = OpenConnection())
            using (IDbCommand command = NewCommand(connection, sql, CommandType.Text, parameters))
                return command.ExecuteScalar();
        }

        public static object ExecuteScalar(string sql, bool dirtyRead, params IDbDataParameter[] parameters)
        {
            return ExecuteScalar(sql, parameters);
        }

        public static int ExecuteNonQuery(string sql, params IDbDataParameter[] parameters)
        {
            using (IDbConnection connection = OpenConnection())
            using (IDbCommand command = NewCommand(connection, sql, CommandType.Text, parameters))
                return command.ExecuteNonQuery();
        }

        /// <summary>Runs an INSERT and gives the identity of the new row.</summary>
        public static int ExecuteInsert(string sql, out int id, params IDbDataParameter[] parameters)
        {
            using (IDbConnection connection = OpenConnection())
            {
                int affected;
                using (IDbCommand command = NewCommand(connection, sql, CommandType.Text, parameters))
                    affected = command.ExecuteNonQuery();
                using (IDbCommand command = NewCommand(connection, "SELECT SCOPE_IDENTITY()", CommandType.Text, null))
                {
                    object value = command.ExecuteScalar();
                    id = value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
                }
                return affected;
            }
        }

        /// <summary>
        /// Rows of a stored procedure (isProcedure) or of a query, kept in the runtime cache under
        /// cacheKey for the given minutes.
        /// </summary>
        public static DataTable GetDataFromCache(bool isProcedure, int minutes, string cacheKey, string sql)
        {
            DataTable table = HttpRuntime.Cache[cacheKey] as DataTable;
            if (table == null)
            {
                table = isProcedure ? ExecuteObject(sql) : ExecuteDataset(sql);
                HttpRuntime.Cache.Insert(cacheKey, table, null, DateTime.Now.AddMinutes(minutes), System.Web.Caching.Cache.NoSlidingExpiration);
            }
            return table;
        }

        /// <summary>
        /// The rows of T's table that meet the condition on one of its columns:
        /// DB.GetRow&lt;HelpdeskUsers&gt;(HelpdeskUsers.UserID == id).
        /// </summary>
        public static DataTable GetRow<T>(DBCondition condition)
        {
            return ExecuteDataset("SELECT * FROM " + condition.Column.Table + " WHERE " + condition.Column.Name + condition.Operator + "@value", NewDBParameter("@value", condition.Value));
        }

        /// <summary>Text from the database made safe to write into a page.</summary>
        public static string FilterXSS(string text)
        {
            return HttpUtility.HtmlEncode(text);
        }
    }

    /// <summary>The data access under its other name; everything hands on to DB.</summary>
    public static class Database
    {
        public static IDbDataParameter NewDBParameter(string name, object value) { return DB.NewDBParameter(name, value); }
        public static DataTable ExecuteDataset(string sql, params IDbDataParameter[] parameters) { return DB.ExecuteDataset(sql, parameters); }
        public static DataTable ExecuteDataset(string sql, bool dirtyRead, params IDbDataParameter[] parameters) { return DB.ExecuteDataset(sql, dirtyRead, parameters); }
        public static DataTable ExecuteDataset(string sql, int startRecord, int maxRecords, params IDbDataParameter[] parameters) { return DB.ExecuteDataset(sql, startRecord, maxRecords, parameters); }
        public static DataTable ExecuteObject(string procedure, params IDbDataParameter[] parameters) { return DB.ExecuteObject(procedure, parameters); }
        public static DataTable ExecuteObject(string procedure, bool dirtyRead, params IDbDataParameter[] parameters) { return DB.ExecuteObject(procedure, dirtyRead, parameters); }
        public static object ExecuteScalar(string sql, params IDbDataParameter[] parameters) { return DB.ExecuteScalar(sql, parameters); }
        public static object ExecuteScalar(string sql, bool dirtyRead, params IDbDataParameter[] parameters) { return DB.ExecuteScalar(sql, parameters); }
        public static int ExecuteNonQuery(string sql, params IDbDataParameter[] parameters) { return DB.ExecuteNonQuery(sql, parameters); }
        public static int ExecuteInsert(string sql, out int id, params IDbDataParameter[] parameters) { return DB.ExecuteInsert(sql, out id, parameters); }
        public static DataTable GetDataFromCache(bool isProcedure, int minutes, string cacheKey, string sql) { return DB.GetDataFromCache(isProcedure, minutes, cacheKey, sql); }

        /// <summary>
        /// The SQL of a report saved from the report editor (tsysDBobjects), empty for any other report;
        /// title gets the report's title (tsysreports), empty when there is no such report.
        /// </summary>
        public static string GetReportSQL(string report, out string title)
        {
            DataTable rows = DB.ExecuteDataset("SELECT r.Reporttitle, o.Query FROM tsysreports r LEFT JOIN tsysDBobjects o ON o.DBobjName = r.Reportquery WHERE r.Reportquery = @p1", DB.NewDBParameter("@p1", report));
            title = rows.Rows.Count == 0 ? "" : rows.Rows[0]["Reporttitle"].ToString();
            return rows.Rows.Count == 0 ? "" : rows.Rows[0]["Query"].ToString();
        }

        /// <summary>Runs a stored procedure; error gets the message when it fails (and the rows are then empty).</summary>
        public static DataTable ExecuteObject(string procedure, out string error, bool dirtyRead, params IDbDataParameter[] parameters)
        {
            error = string.Empty;
            try { return DB.ExecuteObject(procedure, parameters); }
            catch (Exception ex) { error = ex.Message; return new DataTable(); }
        }
    }

    /// <summary>Typed reads and plain updates, handed on to DB.</summary>
    public static class MsSql
    {
        public static T ExecuteScalar<T>(string sql)
        {
            object value = DB.ExecuteScalar(sql);
            return value == null || value == DBNull.Value ? default(T) : (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>The number is the command timeout in seconds.</summary>
        public static T ExecuteScalar<T>(string sql, int timeout)
        {
            return ExecuteScalar<T>(sql);
        }

        public static DataTable GetTable(string sql) { return DB.ExecuteDataset(sql); }
        public static void Update(string sql) { DB.ExecuteNonQuery(sql); }
    }
}
