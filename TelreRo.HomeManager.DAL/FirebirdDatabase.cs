/*
 * Creates, schema-updates, backs up and restores a Firebird database through the FirebirdClient
 * provider. Create and CreateFromScript make an empty embedded database at DatabasePath, then pass
 * it to the matching UpdateSchema overload, which parses the script into statements and runs them
 * one by one over an embedded connection. Backup and Restore ignore DatabasePath: they read the
 * shared TelreRoDatabase settings and choose an embedded or server connection from its dbType.
 * Both send the service's verbose output to _backup_ServiceOutput.
 */
using System;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using FirebirdSql.Data.Services;
using System.Globalization;
using TelreRo.Common.DAL;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// DatabasePath must be set, through the constructor or the property, before Create,
	/// CreateFromScript or either UpdateSchema overload, because all of them read it;
	/// HomeManagerDatabase derives from this class and overrides Create(string).
	/// </summary>
	public class FirebirdDatabase
	{
		private string databasepath;

		public FirebirdDatabase(string databasePath)
		{
			DatabasePath = databasePath;
		}

		public FirebirdDatabase()
		{
		}

		public string DatabasePath
		{
			get
			{
				return databasepath;
			}
			set
			{
				databasepath = value;
			}
		}

		/// <summary>
		/// The checks run in order: an existing database file is an error, then a missing script
		/// file is an error, and a missing parent directory is created rather than rejected. Any
		/// exception from creating the database or from UpdateSchema is replaced by an
		/// ApplicationException with a fixed message.
		/// </summary>
		public virtual void Create(string dbScriptPath)
		{
			if (File.Exists(DatabasePath))
			{
				throw new System.InvalidOperationException("Database file already exists.");
			}

			if (!File.Exists(dbScriptPath))
			{
				throw new System.IO.FileNotFoundException("The database alter script file does not exist.");
			}

			if (!Directory.GetParent(DatabasePath).Exists)
			{
				Directory.CreateDirectory(Directory.GetParent(DatabasePath).FullName);
			}

            FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            // The embedded server type makes the path a local file, not a server alias.
            cs.ServerType = FbServerType.Embedded;
            cs.Database = DatabasePath;
            cs.UserID = "SYSDBA";
            cs.Password = "masterkey";

            try
			{
                // CreateDatabase only makes the empty file; the tables come from the script, which
                // UpdateSchema runs after reopening the file by path.
                FbConnection.CreateDatabase(cs.ToString());
                UpdateSchema(dbScriptPath);
			}
			catch (Exception)
			{
				throw new System.ApplicationException("Database file could not be created.");
			}
		}

		/// <summary>
		/// Creates a new Firebird database from the given script
		/// </summary>
		public void CreateFromScript(TextReader dbScript)
		{
			if (File.Exists(DatabasePath))
			{
				throw new System.InvalidOperationException(
					"Database file already exists.");
			}

			if (!Directory.GetParent(DatabasePath).Exists)
			{
				Directory.CreateDirectory(Directory.GetParent(DatabasePath).FullName);
			}

            FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            cs.ServerType = FbServerType.Embedded;
            // Unlike Create, this passes the path to the engine upper-cased with the invariant
            // culture, while the existence and directory checks above use it unchanged.
            cs.Database = DatabasePath.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            cs.UserID = "SYSDBA";
            cs.Password = "masterkey";

            try
			{
                FbConnection.CreateDatabase(cs.ToString());                
                // The reader is read to its end in the TextReader overload of UpdateSchema and
                // left open for the caller to close.
                UpdateSchema(dbScript);
			}
			catch (Exception)
			{
				throw new System.ApplicationException("Database file could not be created.");
			}
		}

		/// <summary>
		/// Backs up the current Firebird database
		/// </summary>
		/// <param name="toFileName">File to create</param>
		public void Backup(string toFileName)
		{
			try
			{

                FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
                // In server mode the shared DatabasePath value is used as the server name and the
                // database is addressed as HomeManager; in embedded mode it is the file path.
                if (TelreRoDatabase.dbType == DatabaseType.FirebirdEmbedded)
                {
                    cs.ServerType = FbServerType.Embedded;
                    cs.Database = TelreRoDatabase.DatabasePath;
                }
                else
                {
                    cs.ServerType = FbServerType.Default;
                    cs.DataSource = TelreRoDatabase.DatabasePath;
                    cs.Database = "HomeManager";
                }

                cs.UserID = "SYSDBA";
                cs.Password = "masterkey";

				FbBackup _backup = new FbBackup();
                _backup.ConnectionString = cs.ToString();
				_backup.BackupFiles.Add(new FbBackupFile(toFileName, 2048));
				_backup.Verbose = true;
				_backup.Options = FbBackupFlags.IgnoreLimbo;
                _backup.ServiceOutput += new EventHandler<FirebirdSql.Data.Services.ServiceOutputEventArgs>(_backup_ServiceOutput);
				_backup.Execute();		
			}
			catch
			{
				// On any failure the user is told and the target file is deleted, so a partly
				// written backup is not left behind.
				System.Windows.Forms.MessageBox.Show(
					"Home Manager was unable to backup your inventory.",
					"Failed backup!",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation
					);
				File.Delete(toFileName);
			}
		}

		/// <summary>
		/// Restores a new Firebird database file from a saved backup
		/// </summary>
		/// <param name="fromFileName">The archive file</param>
		public bool Restore(string fromFileName)
		{
            // orgPath is kept so that the finally block can put the shared path back. For an
            // embedded database the restore writes a sibling file: home.fdb is restored to
            // home.fdb_Restored.
            string orgPath = TelreRoDatabase.DatabasePath;
            string newPath = TelreRoDatabase.DatabasePath + "_Restored";

            FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            if (TelreRoDatabase.dbType == DatabaseType.FirebirdEmbedded)
            {
                // Only the embedded case switches the shared path to the sibling file; the server
                // case restores over the HomeManager database on the configured server.
                TelreRoDatabase.DatabasePath = newPath;
                cs.ServerType = FbServerType.Embedded;
                cs.Database = TelreRoDatabase.DatabasePath;
            }
            else
            {
                cs.ServerType = FbServerType.Default;
                cs.DataSource = TelreRoDatabase.DatabasePath;
                cs.Database = "HomeManager";
            }

            cs.UserID = "SYSDBA";
            cs.Password = "masterkey";

            FbRestore res = new FbRestore();
            res.ConnectionString = cs.ToString();
            res.BackupFiles.Add(new FbBackupFile(fromFileName, 2048));
			res.Verbose = true;
			res.PageSize = 4096;
			res.Options = FbRestoreFlags.Create | FbRestoreFlags.Replace;
            res.ServiceOutput += new EventHandler<FirebirdSql.Data.Services.ServiceOutputEventArgs>(_backup_ServiceOutput);

            try
			{
                // Pooled connections are cleared before the restore so that none of them still
                // holds the database, and cleared again afterwards before the files are renamed.
                FbConnection.ClearAllPools();
                if (TelreRoDatabase.dbType != DatabaseType.FirebirdEmbedded)
                    TelreRo.Common.DAL.FirebirdDatabase.TestRestoreBesideServerDatabase(res);
				res.Execute();
                FbConnection.ClearAllPools();

                // An embedded restore keeps the current file as the path with "old" appended, and
                // any earlier copy is removed first because File.Move will not overwrite. A server
                // restore replaced the database in place.
                if (TelreRoDatabase.dbType == DatabaseType.FirebirdEmbedded)
                {
                    if (File.Exists(orgPath + "old"))
                        File.Delete(orgPath + "old");

                    // Traced: home.fdb becomes home.fdbold, then home.fdb_Restored takes the name
                    // home.fdb.
                    File.Move(orgPath, orgPath + "old");//remove old file
                    File.Move(newPath, orgPath);//name the new backup file to the original name so we can move on
                }
			}
            catch (Exception ex)
			{
                System.Windows.Forms.MessageBox.Show("The backup file does not appear to be a valid archive.  Additional information: " + ex.Message);
                return false;
            }
            finally
            {
                System.Windows.Forms.Application.DoEvents();
                TelreRoDatabase.DatabasePath = orgPath;
            }
            return true;
        }

        /// <summary>
        /// Shared by Backup and Restore: each verbose output line from the service is written to
        /// the console.
        /// </summary>
        void _backup_ServiceOutput(object sender, FirebirdSql.Data.Services.ServiceOutputEventArgs e)
        {
            System.Console.WriteLine(e.Message);
        }

		/// <summary>
		/// Updates the current schema by executing the update script
		/// </summary>
		/// <param name="dbScriptPath">The script to execute</param>
		public virtual void UpdateSchema(string dbScriptPath)
		{
			// Both files must already exist. The script is parsed into statements first, and they
			// then run in script order on one embedded connection (ServerType=1). A failing
			// statement stops the loop, and its exception propagates after the command is
			// disposed, the connection closed and the pools cleared.
			if (!File.Exists(DatabasePath))
			{
				throw new System.IO.FileNotFoundException("The database file does not exist.");
			}

			if (!File.Exists(dbScriptPath))
			{
				throw new System.IO.FileNotFoundException("The database alter script file does not exist.");
			}

			FbConnection cn = new FbConnection("Database=" + DatabasePath + ";ServerType=1;User=SYSDBA;Password=masterkey");
			FbCommand cmd = new FbCommand();
			cmd.Connection = cn;

			FbScript script = FbScript.LoadFromFile(dbScriptPath);
			script.Parse();

			cn.Open();
			try
			{
				foreach (FbStatement statement in script.Results)
				{
					cmd.CommandText = statement.Text;
					cmd.ExecuteNonQuery();
				}
			}
			finally
			{
				cmd.Dispose();
				cn.Close();
				FbConnection.ClearAllPools();
			}
		}

		/// <summary>
		/// Works like the path overload except that the script comes from a reader, read to its
		/// end. A null reader raises FileNotFoundException, and the reader is not closed here, so
		/// the caller owns it.
		/// </summary>
		public virtual void UpdateSchema(TextReader dbScript)
		{
			if (!File.Exists(DatabasePath))
			{
				throw new System.IO.FileNotFoundException("The database file does not exist.");
			}

			if (dbScript == null)
			{
				throw new System.IO.FileNotFoundException("The database alter script does not exist.");
			}

			FbConnection cn = new FbConnection("Database=" + DatabasePath + ";ServerType=1;User=SYSDBA;Password=masterkey");
			FbScript script = new FbScript(dbScript.ReadToEnd());
			script.Parse();

			FbCommand cmd = new FbCommand();
			cmd.Connection = cn;

			cn.Open();
			try
			{
				foreach (FbStatement statement in script.Results)
				{
					cmd.CommandText = statement.Text;
					cmd.ExecuteNonQuery();
				}
			}
			finally
			{
				cmd.Dispose();
				cn.Close();
				FbConnection.ClearAllPools();
			}
		}
	}
}
