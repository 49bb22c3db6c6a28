using System;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

namespace TelreRo.Common.DAL
{
    /// <summary>
    /// Tries a real connection to a local database file or a server database.
    /// </summary>
    public sealed class ConnectionTester
    {
        private ConnectionTester() { }

        private static Exception lastException;

        /// <summary>
        /// The failure of the last test that did not connect.
        /// </summary>
        public static Exception LastException
        {
            get { return lastException; }
        }

        /// <summary>
        /// For FirebirdEmbedded pathOrServer is the file path; for FirebirdServer it is the server
        /// and databaseName the database's path or alias there.
        /// </summary>
        public static bool TestConnection(string pathOrServer, string databaseName, DatabaseType databaseType)
        {
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database database;
                if (databaseType == DatabaseType.FirebirdServer)
                    database = DynamicDatabaseFactory.CreateDatabase(pathOrServer, databaseName, "SYSDBA", "masterkey", DBProviderType.Firebird);
                else
                    database = DynamicDatabaseFactory.CreateDatabase(pathOrServer, "3", "SYSDBA", "masterkey", "1", DBProviderType.Firebird);

                using (DbConnection connection = database.GetConnection())
                {
                    connection.Open();
                }
                return true;
            }
            catch (Exception ex)
            {
                lastException = ex;
                return false;
            }
            finally
            {
                FbConnection.ClearAllPools();
            }
        }
    }
}
