// Stand-in for SQL Server (the real server can't be had here): an ADO.NET provider that takes the
// console's T-SQL, rewrites the dialect for MariaDB and hands it on to MySqlConnector.
using System.Data.Common;
using MySqlConnector;

namespace TSql
{
    /// <summary>The provider web.config registers as "TSql"; the connection string is MySqlConnector's.</summary>
    public sealed class TSqlFactory : DbProviderFactory
    {
        public static readonly TSqlFactory Instance = new TSqlFactory();

        public override DbConnection CreateConnection()
        {
            return new TSqlConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new TSqlCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new MySqlParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new TSqlDataAdapter();
        }
    }

    /// <summary>Fills tables through the provider's commands.</summary>
    public sealed class TSqlDataAdapter : DbDataAdapter
    {
    }
}
