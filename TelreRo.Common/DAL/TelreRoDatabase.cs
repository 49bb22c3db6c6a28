/*
 * Sets up the shared Firebird data access object and creates, updates, backs up and restores the
 * database. TelreRoDatabase keeps the database type, path and name in static fields and rebuilds
 * the shared Database object from them. FirebirdDatabase reads those same static settings to
 * create database files from SQL scripts and to run schema scripts one statement at a time. It
 * also backs up and restores through gbak.exe and gfix.exe or through the Firebird service API.
 * Set dbType, and DatabaseName for server mode, before DatabasePath, because assigning
 * DatabasePath rebuilds the shared object at once. Script progress travels as a countdown from
 * FirebirdDatabase.ScriptCount through both ScriptCountUpdated events.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

using System.Diagnostics;
using System.Globalization;

using System.Windows.Forms;


using TelreRo.Common;
using System.Configuration;

using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using FirebirdSql.Data.Isql;


using Microsoft.Practices.EnterpriseLibrary.Data;

namespace TelreRo.Common.DAL {
	/// <summary>
	/// Provider family handed to the database factory; the shown calls always pass Firebird.
	/// </summary>
	public enum DBProviderType {
		SqlServer,
		Oracle,
		Firebird
	}

    /// <summary>
    /// In createDatabase, None and FirebirdEmbedded both take the non-server branch. Only
    /// FirebirdServer makes TakeDatabaseOffline and BringDatabaseOnline run gfix.
    /// </summary>
    public enum DatabaseType
    {
        None,
        FirebirdEmbedded,
        FirebirdServer
    }

    /// <summary>
    /// Holds the connection settings for the whole process in static members; creating any subclass
    /// instance rebuilds the shared database object from the current settings.
    /// </summary>
    public abstract class TelreRoDatabase
    {
        /// <summary>
        /// Replaced whenever DatabasePath is assigned or a subclass is constructed, so a reference
        /// copied out earlier can point at an older instance.
        /// </summary>
        public static Database database;
        /// <summary>
        /// Relays FirebirdDatabase progress; the sender is the remaining statement count as a boxed
        /// int, and the arguments are null.
        /// </summary>
        public static event EventHandler ScriptCountUpdated;
        private static string databasePath;
        private static string databaseName;
        private static DatabaseType databasetype;

        /// <summary>
        /// The shared object is rebuilt here even if it already exists, so each new subclass
        /// instance picks up settings changed since the last build.
        /// </summary>
        protected TelreRoDatabase()
        {
            createDatabase();
        }

        /// <summary>
        /// In server mode DatabasePath is the host and DatabaseName the database on it. Every other
        /// type, None included, calls the other factory overload with DatabasePath and fixed
        /// arguments.
        /// </summary>
        private static void createDatabase()
        {
            switch (dbType)
            {
                case DatabaseType.FirebirdServer:
                    database = DynamicDatabaseFactory.CreateDatabase(DatabasePath, DatabaseName, "SYSDBA", "masterkey", DBProviderType.Firebird);
                    break;
                default:
                    database = DynamicDatabaseFactory.CreateDatabase(DatabasePath, "3", "SYSDBA", "masterkey", "1", DBProviderType.Firebird);
                    break;
            }
        }

        /// <summary>
        /// Assigning this property rebuilds the database object immediately using the current
        /// dbType and DatabaseName. RestoreViaService relies on this to point the process at a
        /// temporary file for a while.
        /// </summary>
        public static string DatabasePath
		{
			get 
			{
				return databasePath;
			}
			set 
			{
				databasePath = value;
                createDatabase();
            }
		}

        /// <summary>
        /// Assigning this does not rebuild anything; the new name only takes effect at the next
        /// DatabasePath assignment or subclass construction.
        /// </summary>
        public static string DatabaseName
        {
            get
            {
                return databaseName;
            }
            set
            {
                databaseName = value;
            }
        }

        /// <summary>
        /// Like DatabaseName, a change here does not rebuild the database object on its own.
        /// </summary>
        public static DatabaseType dbType
        {
            get
            {
                return databasetype;
            }
            set
            {
                databasetype = value;
            }
        }

        /// <summary>
        /// Taken from a connection made by the shared object, so it throws NullReferenceException
        /// before any database object has been built.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                return database.GetConnection().ConnectionString;
            }
        }

		
		/// <summary>
		/// Does nothing unless the type is FirebirdEmbedded. The reader is not disposed here, so
		/// the caller keeps ownership of it.
		/// </summary>
		public static void CreateFromScript(TextReader textReader) {
			if (dbType == DatabaseType.FirebirdEmbedded || dbType == DatabaseType.FirebirdEmbedded) {
				FirebirdDatabase db;

				db = new FirebirdDatabase(DatabasePath);
				// Subscribing the static relay lets callers follow progress without holding the
				// FirebirdDatabase instance.
				db.ScriptCountUpdated += new EventHandler(fbdb_ScriptCountUpdated);
				db.CreateFromScript(textReader);
			}
		}

		/// <summary>
		/// Forwards the sender (the remaining count) and drops the event arguments.
		/// </summary>
		private static void fbdb_ScriptCountUpdated(object sender, EventArgs e) {
			if (ScriptCountUpdated != null) {
				ScriptCountUpdated(sender, null);
			}
		}

		/// <summary>
		/// The app setting named configKeyName holds the manifest resource name of the script. The
		/// reader is disposed once the script has run.
		/// </summary>
		public static void CreateFromScript(string configKeyName) {
			if (dbType == DatabaseType.FirebirdEmbedded) {
				FirebirdDatabase db;

				db = new FirebirdDatabase(DatabasePath);
				db.ScriptCountUpdated += new EventHandler(fbdb_ScriptCountUpdated);
				using (TextReader tr = GetContentsAsTextReaderFromEmbeddedResource(ConfigurationManager.AppSettings[configKeyName])) {
					db.CreateFromScript(tr);
				}
			}
		}

        /// <summary>
        /// Unlike the create methods, this runs for every database type. The statements go to the
        /// shared connection string, so the schema change lands on whatever database that string
        /// names.
        /// </summary>
        public static void UpdateFromScript(string configKeyName)
        {
            FirebirdDatabase db;

            db = new FirebirdDatabase(DatabasePath);
            // This field is static, so the name also changes for every other FirebirdDatabase,
            // including the service backup and restore.
            FirebirdDatabase.DatabaseName = DatabaseName;
            db.ScriptCountUpdated += new EventHandler(fbdb_ScriptCountUpdated);

            using (TextReader tr = GetContentsAsTextReaderFromEmbeddedResource(ConfigurationManager.AppSettings[configKeyName]))
            {
                db.UpdateSchema(tr);
            }
        }

        /// <summary>
        /// Resource names containing "Common" are loaded from a second assembly, all others from
        /// DAL. The text is decoded with the system default ANSI code page. A missing resource
        /// yields a null stream, which the StreamReader constructor rejects with
        /// ArgumentNullException.
        /// </summary>
        public static TextReader GetContentsAsTextReaderFromEmbeddedResource(string resourceName) {
            string assemblyName = "DAL";

            if (resourceName.Contains("Common")) {
                assemblyName = "TalreLia.v2";
            }

            Assembly asm = System.Reflection.Assembly.Load(assemblyName);

            return new StreamReader(asm.GetManifestResourceStream(resourceName), System.Text.Encoding.Default);
        }

        /// <summary>
        /// Reads from the entry assembly rather than choosing an assembly by name. An IOException
        /// during the read gives an empty string, and the reader is closed whichever way the read
        /// ends.
        /// </summary>
        private static string GetContentsFromEmbeddedResource(string resourceName)
		{
			System.IO.StreamReader sr = new System.IO.StreamReader(Assembly.GetEntryAssembly().GetManifestResourceStream(resourceName));
			try 
			{
				return sr.ReadToEnd();
			}
			catch(System.IO.IOException)
			{
				return string.Empty;
			}
			finally 
			{
				sr.Close();
			}
		}
	}

	/// <summary>
	/// Creates database files, runs schema scripts and performs backups and restores. Instance
	/// members cover scripts and service operations; static members cover gbak and gfix.
	/// </summary>
	public class FirebirdDatabase
	{
		/// <summary>
		/// Set by the restore methods before each gbak step, put into failure messages, and reset
		/// to empty when a restore method exits.
		/// </summary>
		private static string currentGbakProcess = string.Empty;
		/// <summary>
		/// Standard error of the most recent gbak run, shown in restore warnings and in the prompt
		/// asking whether to restore without a backup.
		/// </summary>
		private static string lastGbakError = string.Empty;

		private string databasepath;
        /// <summary>
        /// Static and shared by all instances; the server-mode service backup and restore use it as
        /// the database name on the host.
        /// </summary>
        private static string databaseName;

        /// <summary>
        /// Statements of the current script not yet executed; change it through ScriptCount so
        /// listeners are notified.
        /// </summary>
        private int scriptCount = 0;
		public event EventHandler ScriptCountUpdated;
		/// <summary>
		/// GbakFailed passes the failure message string as its sender. The shown code raises every
		/// other static event here with a null sender.
		/// </summary>
		public static event EventHandler GbakFailed;
		public static event EventHandler GbakSucceeded;
		public static event EventHandler BackupStarted;
		public static event EventHandler CheckingBackupFile;
		public static event EventHandler RestoreStarted;

		public FirebirdDatabase(string databasePath)
		{
			this.DatabasePath = databasePath;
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

        public static string DatabaseName
        {
            get
            {
                return databaseName;
            }
            set
            {
                databaseName = value;
            }
        }

		/// <summary>
		/// Creates an embedded database file and then runs the script file against it. The catch
		/// only checks whether the file exists, so a script failure after creation is reported as
		/// CannotOverwriteDatabaseException.
		/// </summary>
		public virtual void Create(string dbScriptPath)
		{
			if(File.Exists(DatabasePath))
			{
				throw new CannotOverwriteDatabaseException("Database file already exists.");
			}

			if(!File.Exists(dbScriptPath))
			{
				throw new System.IO.FileNotFoundException("The database alter script file does not exist.");
			}

			// Missing parent folders are created, because the database file cannot be created in a
			// folder that does not exist.
			if(!Directory.GetParent(this.DatabasePath).Exists) 
			{
				Directory.CreateDirectory(Directory.GetParent(this.DatabasePath).FullName);
			} 

			FbConnectionStringBuilder csb = new FbConnectionStringBuilder();
			csb.ServerType = FbServerType.Embedded;
			csb.Database = this.DatabasePath;
			csb.UserID = "SYSDBA";
			csb.Password = "masterkey";
			try 
			{
				FbConnection.CreateDatabase(csb.ToString());
				// UpdateSchema connects through TelreRoDatabase.ConnectionString, not
				// this.DatabasePath. Both must name the same file for the script to reach the new
				// database.
				this.UpdateSchema(dbScriptPath);
			} 
			catch(Exception) 
			{
				if(File.Exists(this.DatabasePath))
				{
					throw new CannotOverwriteDatabaseException("Database file already exists.");
				} 
				else
				{
					throw;
				}
			}				
		}
		
		/// <summary>
		/// Same flow as Create, except that the script comes from a reader and an existing file
		/// raises InvalidOperationException before anything is created.
		/// </summary>
		public void CreateFromScript(TextReader dbScript) {
			if(File.Exists(DatabasePath))
			{
				throw new InvalidOperationException("Database file already exists.");
			}

			if(!Directory.GetParent(this.DatabasePath).Exists) 
			{
				Directory.CreateDirectory(Directory.GetParent(this.DatabasePath).FullName);
			} 

			FbConnectionStringBuilder csb = new FbConnectionStringBuilder();
			csb.ServerType = FbServerType.Embedded;
			csb.Database = this.DatabasePath.ToUpper(CultureInfo.InvariantCulture);
			csb.UserID = "SYSDBA";
			csb.Password = "masterkey";
			try 
			{
				FbConnection.CreateDatabase(csb.ToString());
				// Runs against the shared connection string, as in Create.
				this.UpdateSchema(dbScript);
			} 
			catch(Exception) 
			{
				if(File.Exists(this.DatabasePath))
				{
					throw new CannotOverwriteDatabaseException("Database file already exists.");
				} 
				else
				{
					throw;
				}
			}				
		}
        #region Backup/Restore

        #region gbak

        /// <summary>
        /// Backs up a server database, addressed as machineName:databaseName, with verbose and
        /// transportable output. Any gbak failure is reported only through GbakFailed and is not
        /// thrown.
        /// </summary>
        public static void BackupViaGbak(string toFileName, string machineName, string databaseName)
        {
            FileManager.CheckFileName(toFileName);

            // gbak does not create missing folders, so an absent target folder is rejected here.
            if (false == new FileInfo(toFileName).Directory.Exists)
                throw new DirectoryNotFoundException();

            executeGbak("-b -v -t -user SYSDBA -password masterkey " + machineName + ":" + databaseName + " \"" + toFileName + "\"", true, true);
        }

        /// <summary>
        /// File-to-file backup without verbose output. As in the server overload, gbak failures
        /// come back as events, not exceptions.
        /// </summary>
        public static void BackupViaGbak(string toFileName, string fromFileName)
        {
            FileManager.CheckFileName(toFileName);

            if (false == new FileInfo(toFileName).Directory.Exists)
                throw new DirectoryNotFoundException();

            executeGbak("-t -user SYSDBA -password masterkey \"" + fromFileName + "\" \"" + toFileName + "\"", true, true);
        }

        /// <summary>
        /// Restores a server database in three steps: a safety backup of the current database, a
        /// trial restore into a temporary file, and then the final restore in place. The database
        /// is taken offline first, and the finally block brings it back online unless the final
        /// restore succeeded.
        /// </summary>
        public static void RestoreViaGbak(string fromFileName, string machineName, string databaseName, string tempDirectory)
        {
            FileManager.CheckFileName(fromFileName);

            if (false == File.Exists(fromFileName))
                throw new FileNotFoundException();

            if (false == new FileInfo(fromFileName).Directory.Exists)
                throw new DirectoryNotFoundException();

            // Stays false unless the final restore succeeds, so every earlier exit (cancel, failed
            // trial or exception) brings the database back online.
            bool restored = false;
            try
            {
                // Throws ApplicationException if gfix fails. The finally block then still attempts
                // to bring the database online.
                TakeDatabaseOffline();

                // Paths are joined with a backslash, so tempDirectory is expected without a
                // trailing separator: "C:\Temp" gives "C:\Temp\TempDatabase.db".
                string tempFileName = tempDirectory + @"\TempDatabase.db";
                string tempBackupFileName = tempDirectory + @"\TempBackup.bak";

                if (BackupStarted != null)
                    BackupStarted(null, null);

                currentGbakProcess = "Backing up current database before restore operation.";
                // Events are off for this step, so a failed safety backup raises no GbakFailed.
                // The user is asked instead, and answering No returns, leaving the live database
                // as it was.
                if (executeGbak("-b -v -t -user SYSDBA -password masterkey " + machineName + ":" + databaseName + " \"" + tempBackupFileName + "\"", false, true) == false && !confirmRestoreWithoutBackup())
                    return;

                if (CheckingBackupFile != null)
                    CheckingBackupFile(null, null);

                currentGbakProcess = "Testing the restore process to a temporary location before final restore operation.";
                // A damaged archive fails at this step, while the live database is still
                // untouched.
                bool restoreSucceeded = executeGbak("-rep -v -user SYSDBA -password masterkey \"" + fromFileName + "\" \"" + tempFileName + "\"", false, true);
                if (restoreSucceeded == true)
                {
                    if (RestoreStarted != null)
                        RestoreStarted(null, null);

                    currentGbakProcess = "Starting final restore operation.";
                    // Only this step raises the gbak events, so listeners see a single success or
                    // failure for the whole restore.
                    restored = executeGbak("-rep -v -user SYSDBA -password masterkey \"" + fromFileName + "\" \"" + machineName + ":" + databaseName + "\"", true, true);
                }
                else
                    TelreRo.Common.Forms.MessageBoxWarning.Show("Restore failed during operation: " + currentGbakProcess + Environment.NewLine + lastGbakError, "Unable to restore");
            }
            finally
            {
                // Cleared so that later gbak failure messages do not name a step from this
                // restore.
                currentGbakProcess = String.Empty;
                // A restored database is online already, and gfix refuses to bring it online again.
                if (!restored)
                    BringDatabaseOnline();
            }
        }

        /// <summary>
        /// File-to-file form of the same restore sequence. Nothing is taken offline, and the
        /// temporary files are placed in the target file's folder.
        /// </summary>
        public static void RestoreViaGbak(string fromFileName, string toFileName)
        {
            FileManager.CheckFileName(fromFileName);

            if (false == File.Exists(fromFileName))
                throw new FileNotFoundException();

            if (false == new FileInfo(toFileName).Directory.Exists)
                throw new DirectoryNotFoundException();

            try
            {
                FileInfo file = new FileInfo(toFileName);
                string tempFileName = file.DirectoryName + @"\TempDatabase.db";
                string tempBackupFileName = file.DirectoryName + @"\TempBackup.bak";

                if (BackupStarted != null)
                    BackupStarted(null, null);

                currentGbakProcess = "Backing up current database before restore operation.";
                // The safety backup copies the current target file to TempBackup.bak; the restore
                // goes ahead without it only if the user agrees.
                if (executeGbak("-t -user SYSDBA -password masterkey \"" + toFileName + "\" \"" + tempBackupFileName + "\"", false, true) == false && !confirmRestoreWithoutBackup())
                    return;

                if (CheckingBackupFile != null)
                    CheckingBackupFile(null, null);

                currentGbakProcess = "Testing the restore process to a temporary location before final restore operation.";
                bool restoreSucceeded = executeGbak("-rep -v -user SYSDBA -password masterkey \"" + fromFileName + "\" \"" + tempFileName + "\"", false, true);
                if (restoreSucceeded == true)
                {
                    if (RestoreStarted != null)
                        RestoreStarted(null, null);

                    currentGbakProcess = "Starting final restore operation.";
                    // The result is not checked here; a failure of the final restore reaches
                    // callers only through GbakFailed.
                    executeGbak("-rep -v -user SYSDBA -password masterkey \"" + fromFileName + "\" \"" + toFileName + "\"", true, true);
                }
                else
                    TelreRo.Common.Forms.MessageBoxWarning.Show("Restore failed during operation: " + currentGbakProcess + Environment.NewLine + lastGbakError, "Unable to restore");
            }
            finally
            {
                currentGbakProcess = String.Empty;
            }
        }

        /// <summary>
        /// Without the safety backup no copy of the current database is left once the final restore
        /// replaces it, so the user decides (a damaged database may not back up at all).
        /// </summary>
        private static bool confirmRestoreWithoutBackup()
        {
            // Only a Yes answer counts as consent; any other dialog result cancels the restore.
            return TelreRo.Common.Forms.MessageBoxYesNoQuestion.Show("The current database could not be backed up before the restore." + Environment.NewLine + lastGbakError + Environment.NewLine + "Do you want to replace it without a backup?", "Backup failed") == DialogResult.Yes;
        }

        /// <summary>
        /// Runs gbak.exe from the application folder. It returns true for an exit code of zero or
        /// below, and false for a positive code or any exception, such as a missing executable.
        /// raiseEvents decides whether GbakSucceeded or GbakFailed fire.
        /// </summary>
        private static bool executeGbak(string arguments, bool raiseEvents, bool clearAllPools)
        {
            try
            {
                // Closes this process's pooled connections so that no idle connection from here
                // stays attached to the database while gbak works on it.
                if (clearAllPools == true)
                    FbConnection.ClearAllPools();
                Process p = new Process();
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.Arguments = arguments;
                p.StartInfo.FileName = Application.StartupPath + @"\gbak.exe";
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                // Standard error is read to its end before WaitForExit, so a full error pipe
                // cannot leave gbak blocked while this code waits for it.
                lastGbakError = p.StandardError.ReadToEnd();
                p.WaitForExit();
                int exitCode = p.ExitCode;
                p.Dispose();
                if (exitCode > 0)
                {
                    string eventMessage = "The operation failed: " + currentGbakProcess + Environment.NewLine + lastGbakError;
                    if (raiseEvents == true && GbakFailed != null)
                        GbakFailed(eventMessage, null);
                    return false;
                }
                else
                {
                    if (raiseEvents == true && GbakSucceeded != null)
                        GbakSucceeded(null, null);
                    return true;
                }
            }
            catch
            {
                if (raiseEvents == true && GbakFailed != null)
                    GbakFailed("The operation failed.", null);
                return false;
            }
        }

        #endregion



        /// <summary>
        /// Unlike executeGbak, every failure is thrown as ApplicationException instead of being
        /// returned as false. Output is not redirected.
        /// </summary>
        private static bool executeGfix(string arguments)
        {
            Process process = new Process();

            try
            {
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.Arguments = arguments;
                process.StartInfo.FileName = Application.StartupPath + @"\gfix.exe";
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                process.WaitForExit();
                if (process.ExitCode > 0)
                    throw new ApplicationException("gfix failed. Exit code: " + process.ExitCode.ToString());
                return true;
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // gfix did not start, so there is no exit code to report.
                throw new ApplicationException("gfix failed: " + ex.Message, ex);
            }
            catch
            {
                throw new ApplicationException("gfix failed. Exit code: " + process.ExitCode.ToString());
            }
            finally
            {
                process.Dispose();
            }
        }

        /// <summary>
        /// In server mode DatabasePath holds the host, so the target is host:name. -shut -force 0
        /// shuts the database down without waiting. Other types return true without running gfix.
        /// </summary>
        public static bool TakeDatabaseOffline()
        {
            if (TelreRoDatabase.dbType == DatabaseType.FirebirdServer)
            {
                return executeGfix("-shut -force 0 -user SYSDBA -password masterkey " + TelreRoDatabase.DatabasePath + ":" + TelreRoDatabase.DatabaseName);
            }
            else
                return true;
        }

        /// <summary>
        /// The counterpart of TakeDatabaseOffline, with the same host:name target; other types
        /// return true without running gfix.
        /// </summary>
        public static bool BringDatabaseOnline()
        {
            if (TelreRoDatabase.dbType == DatabaseType.FirebirdServer)
            {
                return executeGfix("-online -user SYSDBA -password masterkey " + TelreRoDatabase.DatabasePath + ":" + TelreRoDatabase.DatabaseName);
            }
            else
                return true;

        }

        /// <summary>
        /// Backs up through the Firebird service API instead of gbak.exe. Any failure shows a
        /// warning, deletes the target file and throws nothing, so callers cannot tell success from
        /// failure.
        /// </summary>
        public void BackupViaService(string toFileName)
        {
            try
            {
                FbConnectionStringBuilder databaseCSB = new FbConnectionStringBuilder();

                if (TelreRoDatabase.dbType == DatabaseType.FirebirdEmbedded)
                {
                    databaseCSB.ServerType = FbServerType.Embedded;
                    databaseCSB.Database = TelreRoDatabase.DatabasePath;
                }
                else
                {
                    // Any type other than FirebirdEmbedded, None included, is treated as a server
                    // database: DatabasePath is the host and the static DatabaseName the database.
                    databaseCSB.ServerType = FbServerType.Default;
                    databaseCSB.DataSource = TelreRoDatabase.DatabasePath;
                    databaseCSB.Database = FirebirdDatabase.DatabaseName;
                }

                databaseCSB.UserID = "SYSDBA";
                databaseCSB.Password = "masterkey";

                FbBackup backupSvc = new FbBackup();
                backupSvc.ConnectionString = databaseCSB.ToString();
                backupSvc.BackupFiles.Add(new FbBackupFile(toFileName, 2048));
                backupSvc.Verbose = true;
                backupSvc.Options = FbBackupFlags.IgnoreLimbo;
                backupSvc.ServiceOutput += new EventHandler<ServiceOutputEventArgs>(ServiceOutput);
                backupSvc.Execute();
            }
            catch
            {
                string message = "Unable to backup your database.";
                MessageBox.Show(message, "Failed backup!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                File.Delete(toFileName);
            }
        }

        /// <summary>
        /// Embedded: restores into DatabasePath plus "_Restored", then swaps files. For
        /// "C:\Data\app.fdb" the restore goes to "C:\Data\app.fdb_Restored", the old file becomes
        /// "C:\Data\app.fdbold", and the restored file takes its place. Server: a trial restore
        /// beside the database runs first, then a replace in place. Failures show a message and
        /// return false.
        /// </summary>
        public bool RestoreViaService(string fromFileName)
        {
            string databasePath = TelreRoDatabase.DatabasePath;
            string temporaryDatabasePath = TelreRoDatabase.DatabasePath + "_Restored";

            FbConnectionStringBuilder databaseCSB = new FbConnectionStringBuilder();
            if (TelreRoDatabase.dbType == DatabaseType.FirebirdEmbedded)
            {
                // This assignment rebuilds the shared database object for the temporary file; the
                // finally block below, or the first catch, sets the original path back.
                TelreRoDatabase.DatabasePath = temporaryDatabasePath;
                databaseCSB.ServerType = FbServerType.Embedded;
                databaseCSB.Database = TelreRoDatabase.DatabasePath;
            }
            else
            {
                databaseCSB.ServerType = FbServerType.Default;
                databaseCSB.DataSource = TelreRoDatabase.DatabasePath;
                databaseCSB.Database = FirebirdDatabase.DatabaseName;
            }

            databaseCSB.UserID = "SYSDBA";
            databaseCSB.Password = "masterkey";

            FbRestore restoreSvc = new FbRestore();
            restoreSvc.ConnectionString = databaseCSB.ToString();
            restoreSvc.BackupFiles.Add(new FbBackupFile(fromFileName, 2048));
            restoreSvc.Verbose = true;
            restoreSvc.PageSize = 4096;
            // Replace lets the restore overwrite an existing database, and Create lets it make a
            // new one, so either target case works.
            restoreSvc.Options = FbRestoreFlags.Replace | FbRestoreFlags.Create;
            restoreSvc.ServiceOutput += new EventHandler<ServiceOutputEventArgs>(ServiceOutput);
            try
            {
                // Pooled connections are closed before and after the restore so that no connection
                // from this process holds the files being replaced or renamed.
                FbConnection.ClearAllPools();
                if (TelreRoDatabase.dbType != DatabaseType.FirebirdEmbedded)
                    TestRestoreBesideServerDatabase(restoreSvc);
                restoreSvc.Execute();
                FbConnection.ClearAllPools();
            }
            catch (Exception ex)
            {
                MessageBox.Show("The backup file does not appear to be a valid archive.  Additional information: " + ex.Message);
                // The original path must be put back here because this early return skips the
                // finally block further down.
                TelreRoDatabase.DatabasePath = databasePath;
                return false;
            }

            try
            {
                if (TelreRoDatabase.dbType == DatabaseType.FirebirdEmbedded)
                {
                    // File.Move throws if the destination exists, so an "old" file left by an
                    // earlier restore is removed first.
                    if (File.Exists(databasePath + "old"))
                        File.Delete(databasePath + "old");

                    // The current file moves aside before the restored one takes its name; if this
                    // move fails, the restored copy stays under its temporary name.
                    File.Move(databasePath, databasePath + "old");
                    File.Move(temporaryDatabasePath, databasePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The restore process could not be completed.  Additional information: " + ex.Message);
                return false;
            }
            finally 
            {
                Application.DoEvents();
                // Setting the original path again rebuilds the shared database object, which now
                // points at the restored file.
                TelreRoDatabase.DatabasePath = databasePath;
            }
            return true;
        }

        /// <summary>
        /// A server database is replaced in place, and a replace that fails leaves none, so the
        /// archive is first restored beside the server's database file and that copy dropped: a bad
        /// archive throws here, before anything is replaced.
        /// </summary>
        public static void TestRestoreBesideServerDatabase(FbRestore restore)
        {
            string connectionString = restore.ConnectionString;
            FbConnectionStringBuilder sideCSB = new FbConnectionStringBuilder(connectionString);
            using (FbConnection connection = new FbConnection(connectionString))
            using (FbCommand nameCommand = new FbCommand("SELECT MON$DATABASE_NAME FROM MON$DATABASE", connection))
            {
                connection.Open();
                // Asks the server for its own file path so the trial copy sits next to it; Trim
                // drops padding around the returned name. "/db/app.fdb" gives
                // "/db/app.fdb_Restored".
                sideCSB.Database = nameCommand.ExecuteScalar().ToString().Trim() + "_Restored";
            }
            // Closes the monitoring connection from the pool before the service restore starts.
            FbConnection.ClearAllPools();
            restore.ConnectionString = sideCSB.ToString();
            restore.Execute();
            // The trial copy is dropped once it has restored, and the live connection string is
            // set back for the caller's real restore.
            FbConnection.DropDatabase(sideCSB.ToString());
            restore.ConnectionString = connectionString;
        }

        /// <summary>
        /// Writes each line of verbose backup or restore output to the console.
        /// </summary>
        private void ServiceOutput(object sender, ServiceOutputEventArgs e)
        {
            Console.WriteLine(e.Message);
        }

        #endregion

        #region Update

        /// <summary>
        /// Runs each statement of the script file in order on one connection to the shared
        /// database. ScriptCount starts at the statement count and drops after each success, so 3
        /// statements report 3, 2, 1, 0. A failing statement ends the run and leaves the count at
        /// the number of statements not yet done.
        /// </summary>
        public virtual void UpdateSchema(string dbScriptPath)
		{
			if(!File.Exists(dbScriptPath))
			{
				throw new System.IO.FileNotFoundException("The database alter script file does not exist.");
			}

            // Pooled connections are cleared before and after the run, so the script works on a
            // fresh connection and leaves none open behind it.
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FbConnection conn = new FbConnection(TelreRoDatabase.ConnectionString);
			FbCommand cmd = new FbCommand();
			cmd.Connection = conn;
			FbScript script = FbScript.LoadFromFile(dbScriptPath);
			// Parsing splits the text into separate statements, because the command runs one
			// statement per ExecuteNonQuery.
			script.Parse();
			conn.Open();
			try 
			{
				ScriptCount = script.Results.Count;
				foreach(FbStatement statement in script.Results) 
				{ 
					cmd.CommandText = statement.Text;
					cmd.ExecuteNonQuery();
					ScriptCount--;
				} 
			} 
			finally
			{
				cmd.Dispose();
				conn.Close();
                FbConnection.ClearAllPools();
            }
		}

		/// <summary>
		/// Reader version of UpdateSchema. A null reader raises FileNotFoundException. A failing
		/// statement shows its message in a dialog and is then rethrown. The reader is read to its
		/// end but not disposed.
		/// </summary>
		public virtual void UpdateSchema(TextReader dbScript) 
		{
			if(dbScript == null)
			{
				throw new System.IO.FileNotFoundException("The database alter script does not exist.");
			}
            
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FbConnection conn = new FbConnection(TelreRoDatabase.ConnectionString);
			FbScript script = new FbScript(dbScript.ReadToEnd());
			script.Parse();
			FbCommand cmd = new FbCommand();
			cmd.Connection = conn;
			conn.Open();
			try { 
				ScriptCount = script.Results.Count;
				foreach(FbStatement statement in script.Results) 
				{ 
					cmd.CommandText = statement.Text;
					cmd.ExecuteNonQuery();
					ScriptCount--;
				} 
			} 
			catch(Exception ex) {
				MessageBox.Show(ex.Message);
				throw;
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
                FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            }
		}


		#endregion
	
		/// <summary>
		/// Each assignment raises ScriptCountUpdated with the new value as the sender and null
		/// arguments, even when the value has not changed.
		/// </summary>
		public int ScriptCount
		{
			get 
			{
				return scriptCount;
			}
			set 
			{
				scriptCount = value;
				if(ScriptCountUpdated != null) 
				{
					ScriptCountUpdated(value, null);
				}
			}
		}

	}

    /// <summary>
    /// Thrown by Create and CreateFromScript when the target file exists, whether the file was
    /// there beforehand or was made before a failure.
    /// </summary>
    public class CannotOverwriteDatabaseException : ApplicationException
    {
        public CannotOverwriteDatabaseException() { }

        public CannotOverwriteDatabaseException(string s)
            : base(s) { }

        public CannotOverwriteDatabaseException(string s, Exception ex)
            : base(s, ex) { }
    }
}
