using System;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace TelreRo.Common.DAL
{
    /// <summary>
    /// Builds the Enterprise Library Database for a Firebird server or an embedded database file.
    /// </summary>
    public sealed class DynamicDatabaseFactory
    {
        private DynamicDatabaseFactory() { }

        /// <summary>
        /// A database on a server: dataSource is the server's name, database its path or alias.
        /// </summary>
        public static Database CreateDatabase(string dataSource, string database, string user, string password, DBProviderType providerType)
        {
            FbConnectionStringBuilder csb = new FbConnectionStringBuilder();
            csb.DataSource = dataSource;
            csb.Database = database;
            return createDatabase(csb, user, password, providerType);
        }

        /// <summary>
        /// A database file: dialect is the SQL dialect, serverType the FbServerType number (1 embedded).
        /// </summary>
        public static Database CreateDatabase(string database, string dialect, string user, string password, string serverType, DBProviderType providerType)
        {
            FbConnectionStringBuilder csb = new FbConnectionStringBuilder();
            csb.Database = database;
            csb.Dialect = Convert.ToInt32(dialect);
            csb.ServerType = (FbServerType)Convert.ToInt32(serverType);
            return createDatabase(csb, user, password, providerType);
        }

        private static Database createDatabase(FbConnectionStringBuilder csb, string user, string password, DBProviderType providerType)
        {
            if (providerType != DBProviderType.Firebird)
                throw new NotSupportedException(providerType.ToString() + " databases are not supported.");

            csb.UserID = user;
            csb.Password = password;
            return new Database(csb.ToString(), FirebirdClientFactory.Instance);
        }
    }
}
