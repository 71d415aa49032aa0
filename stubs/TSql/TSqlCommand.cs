// Stand-in for SQL Server (the real server can't be had here): a command of the TSql provider,
// which rewrites the T-SQL dialect for MariaDB and hands on to MySqlConnector.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Linq;
using MySqlConnector;

namespace TSql
{
    /// <summary>
    /// A MySqlConnector command whose text is rewritten from T-SQL just before it runs; a stored
    /// procedure is called by name with the parameters it has.
    /// </summary>
    public sealed class TSqlCommand : DbCommand
    {
        /// <summary>Parameter names of each procedure, by database and name.</summary>
        private static readonly ConcurrentDictionary<string, string[]> Procedures = new ConcurrentDictionary<string, string[]>();

        private readonly MySqlCommand inner = new MySqlCommand();
        private TSqlConnection connection;

        public override string CommandText { get; set; }

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (TSqlConnection)value;
                inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return inner.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return inner.Transaction; }
            set { inner.Transaction = (MySqlTransaction)value; }
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return inner.CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            Ready();
            try
            {
                return inner.ExecuteNonQuery();
            }
            catch (MySqlException e) when (e.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
            {
                // A duplicate key: SQL Server Compact's duplicate-value error, which the code's
                // inserts catch to say what already exists.
                throw new SqlCeException(e.Message, new SqlCeError(25016));
            }
        }

        /// <summary>The first column of the first row of the first result that has columns.</summary>
        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
            {
                do
                    if (reader.FieldCount > 0) return reader.Read() ? reader.GetValue(0) : null;
                while (reader.NextResult());
            }
            return null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Ready();
            return new TSqlDataReader(inner.ExecuteReader(behavior));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }

        private void Ready()
        {
            inner.CommandType = CommandType.Text;
            inner.CommandText = CommandType == CommandType.StoredProcedure ? Call() : TSqlRewriter.Rewrite(CommandText);
        }

        /// <summary>CALL name(...): each parameter of the procedure takes the command's parameter of that name, or NULL.</summary>
        private string Call()
        {
            string name = TSqlRewriter.Rewrite(CommandText).Trim();
            string key = inner.Connection.Database + "." + name.Replace("`", "").ToLowerInvariant();
            string[] names;
            if (!Procedures.TryGetValue(key, out names))
            {
                names = Names(name.Replace("`", ""));
                if (names != null) Procedures[key] = names;
            }
            List<string> values = new List<string>();
            foreach (string parameter in names ?? new string[0])
            {
                MySqlParameter given = inner.Parameters.Cast<MySqlParameter>().FirstOrDefault(p =>
                    string.Equals(p.ParameterName.TrimStart('@', '?'), parameter, StringComparison.OrdinalIgnoreCase));
                values.Add(given == null ? "NULL" : "@" + given.ParameterName.TrimStart('@', '?'));
            }
            return "CALL " + name + "(" + string.Join(", ", values) + ")";
        }

        /// <summary>The procedure's parameter names in order, or null when there is no such procedure.</summary>
        private string[] Names(string name)
        {
            const string sql = "SELECT p.PARAMETER_NAME FROM information_schema.ROUTINES r LEFT JOIN information_schema.PARAMETERS p "
                + "ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.SPECIFIC_NAME AND p.ROUTINE_TYPE = r.ROUTINE_TYPE AND p.ORDINAL_POSITION > 0 "
                + "WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @name AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION";
            List<string> names = new List<string>();
            bool found = false;
            using (MySqlCommand command = new MySqlCommand(sql, inner.Connection, inner.Transaction))
            {
                command.Parameters.AddWithValue("@name", name);
                using (MySqlDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        found = true;
                        if (!reader.IsDBNull(0)) names.Add(reader.GetString(0));
                    }
            }
            return found ? names.ToArray() : null;
        }
    }
}
