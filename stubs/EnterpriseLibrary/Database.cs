// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data (Enterprise Library), which no package
// registry serves. Only what TelreRoDatabase and HomeManagerDatabase call: a database over a
// connection string and the ADO.NET provider factory handed in, running its commands for real.
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory dbProviderFactory;

        public Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            this.connectionString = connectionString;
            this.dbProviderFactory = dbProviderFactory;
        }

        /// <summary>A new, closed connection; the caller opens and disposes it.</summary>
        public DbConnection GetConnection()
        {
            DbConnection connection = dbProviderFactory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            using (DbConnection connection = GetConnection())
            {
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandType = commandType;
                    command.CommandText = commandText;
                    return command.ExecuteScalar();
                }
            }
        }
    }
}
