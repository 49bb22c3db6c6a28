using System;
using System.IO;
using System.Data;
using System.Configuration;

using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using FirebirdSql.Data.Services;

using System.Text;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Diagnostics;
using TelreRo.Common.DAL;


namespace TelreRo.HomeManager.DAL
{
	public class HomeManagerDatabase : FirebirdDatabase
	{
        private FbConnection connection;

		public HomeManagerDatabase(string dbPath) :base(dbPath)
		{
		}

		public HomeManagerDatabase()
		{
		}

		/// <summary>
		/// Creates a new Firebird database using the CreateScript in the app.config
		/// </summary>
		public void Create()
		{
			using (TextReader tr = GetContentsAsStreamReaderFromEmbeddedResource(
				ConfigurationManager.AppSettings["DbCreateScript"]))
			{
				CreateFromScript(tr);
			}
        }

        /// <summary>
        /// Unlike the base method, the argument is the database path. The script always comes from
        /// the DbCreateScript resource.
        /// </summary>
        public override void Create(string dbPath)
        {
            DatabasePath = dbPath;
            using (TextReader tr = GetContentsAsStreamReaderFromEmbeddedResource(
                ConfigurationManager.AppSettings["DbCreateScript"]))
            {
                CreateFromScript(tr);
            }
        }
        
        public void UpdateSchema(float dbSchemaVersion, float appSchemaVersion)
        {
            try
            {
                // ServerType is 0 for a remote server, where the stored path holds the host name,
                // and 1 for embedded, where it holds the file path.
                int serverType = 1;
                string server = string.Empty;
                string dbPath = string.Empty;

                switch (TelreRoDatabase.dbType)
                {
                    case DatabaseType.FirebirdServer:
                        serverType = 0;
                        dbPath = "HomeManager";
                        server = TelreRoDatabase.DatabasePath;
                        break;
                    case DatabaseType.FirebirdEmbedded:
                        serverType = 1;
                        dbPath = TelreRoDatabase.DatabasePath;
                        server = "localhost";
                        break;
                }

                this.connection = new FbConnection("Server=" + server + ";Database=" + dbPath + ";ServerType=" + serverType + ";User=SYSDBA;Password=masterkey");

                connection.Open();
                FbCommand cmd = new FbCommand();
                cmd.Connection = connection;
                // The scripts run in one transaction: a failing statement leaves none of them applied.
                cmd.Transaction = connection.BeginTransaction();

                // Keys are visited in config order, not by version, so DbUpdateScript entries must
                // be listed in ascending order for upgrades to run correctly.
                foreach (string setting in ConfigurationManager.AppSettings.AllKeys)
                {
                    if (setting.StartsWith("DbUpdateScript"))
                    {
                        // The text after the 14-character prefix "DbUpdateScript" is the version
                        // number. For example, DbUpdateScript5 gives 5, and it runs only when the
                        // database is below 5 and the app is at 5 or higher.
                        int scriptVer = Convert.ToInt32(setting.Substring(14, (setting.Length - 14)), CultureInfo.InvariantCulture);
                        if (scriptVer > dbSchemaVersion
                            && scriptVer <= appSchemaVersion)
                        {
                            using (TextReader tr = GetContentsAsStreamReaderFromEmbeddedResource(ConfigurationManager.AppSettings[setting]))
                            {

                                FbScript script = new FbScript(tr.ReadToEnd());
                                script.Parse();

                                foreach (FbStatement statement in script.Results)
                                {
                                    cmd.CommandText = statement.Text;
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                cmd.Transaction.Commit();
                // A command left to the finalizer frees its statement on another thread and
                // stalls the embedded engine when the pools are cleared.
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and rethrown; closing the connection rolls the
                // transaction back, and the caller in UpdateSchema() reports that.
                MessageBox.Show(ex.Message);
                throw;
            }
            finally
            {
                // If the constructor or Open fails, connection may be null or still hold an
                // earlier connection when Close is called.
                connection.Close();
                FbConnection.ClearAllPools();
            }
        }

        public void UpdateSchema()
        {
            int appVersion = Convert.ToInt32(ConfigurationManager.AppSettings["AppSchemaVersion"], CultureInfo.InvariantCulture);

            int databaseVersion;

            try
            {
                // A separate instance reads the version, and pools are cleared afterwards, so no
                // connection stays open before the upgrade.
                databaseVersion = new HomeManagerDatabase(DatabasePath).SchemaVersion();
            }
            catch (FbException)
            {
                System.Windows.Forms.MessageBox.Show("Unable to read the database information.  The database may be in use already.");
                throw;
            }
			
            if (appVersion != databaseVersion)
            {
                if (databaseVersion < appVersion)
                {
                    try
                    {
                        UpdateSchema(databaseVersion, appVersion);
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("The database schema could not be upgraded to the newer version.  Changes have been rolled back.");
                    }
                }
                else
                {
                    // A database newer than the app is only reported here, and this method returns
                    // normally.
                    System.Windows.Forms.MessageBox.Show("The database is a newer version than the application.  The application must be updated to open the database.");
                }
            }
        }

		/// <summary>
		/// Gets the contents of an embedded file as a string
		/// </summary>
		/// <param name="resourceName">The name of the resource file</param>
		/// <returns>A string of the file's contents</returns>
		private static string GetContentsFromEmbeddedResource(string resourceName)
		{
			StreamReader reader = new StreamReader(
				System.Reflection.Assembly.GetEntryAssembly().GetManifestResourceStream(resourceName)
				);
			try
			{
				return reader.ReadToEnd();
			}
			catch (IOException)
			{
				return string.Empty;
			}
			finally
			{
				reader.Close();
			}
        }

        /// <summary>
        /// Gets a stream reader of the embedded resource file
        /// </summary>
        /// <param name="resourceName">The name of the included resource file</param>
        /// <returns>A TextReader for further complete control over the stream</returns>
        public static TextReader GetContentsAsStreamReaderFromEmbeddedResource(string resourceName)
        {

            //Load the schema from the embedded resource file
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // Resources are read from this assembly using the system's default ANSI code page. The
            // caller owns the reader and must dispose it.
            return new StreamReader(myAssembly.GetManifestResourceStream(resourceName), Encoding.Default );

        }

		/// <summary>
		/// Gets the current schema version from the database
		/// </summary>
		/// <seealso cref="UpdateSchema()"/>
		/// <returns>The version number (Database.SchemaVersion)</returns>
		public int SchemaVersion()
        {
			// Returns the highest recorded version, so the table can hold one row per applied
			// upgrade.
			string sql = "SELECT MAX(SCHEMAVERSION) FROM SCHEMAVERSION";
			Microsoft.Practices.EnterpriseLibrary.Data.Database db;
			
			try
			{
				switch ( TelreRoDatabase.dbType)
				{
					case DatabaseType.FirebirdServer :
						db = DynamicDatabaseFactory.CreateDatabase(TelreRoDatabase.DatabasePath,
							"HomeManager", "SYSDBA", "masterkey", DBProviderType.Firebird);
						break;
					default :
						// Embedded mode passes extra dialect and server-type values to the
						// factory, unlike the server branch.
						db = DynamicDatabaseFactory.CreateDatabase(TelreRoDatabase.DatabasePath,
							"3", "SYSDBA", "masterkey", "1", DBProviderType.Firebird);
						break ;
				}
				return Convert.ToInt32(db.ExecuteScalar(CommandType.Text, sql));
			}
			finally
			{
				FbConnection.ClearAllPools();
			}
        }

		/// <summary>
		/// Runs setacl.exe from the application folder to give the users group full rights on the
		/// file's directory. Every failure is ignored.
		/// </summary>
		private void SetACLFull(FileInfo file)
		{
			try
			{
				ProcessStartInfo cmdsi = new ProcessStartInfo();

				cmdsi.FileName = Application.StartupPath + @"\setacl.exe";
				cmdsi.Arguments =
					"\"" + file.DirectoryName + "\" /dir /set users /full";

				Process cmd = Process.Start(cmdsi);

				cmd.WaitForExit();
				cmd.Close();
			}
			catch
			{

			}
		}


	}
}
