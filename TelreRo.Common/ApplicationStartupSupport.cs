/*
 * Startup helpers for a Windows Forms application: they create named mutexes, set up license
 * values, reject listed cultures, warn about low disk space, and handle database schema
 * mismatches. Each helper is static and independent. Some report problems by showing a message
 * box. Others throw one of the exception types declared at the end, which the caller must catch to
 * stop startup. The database-version check also adds a note to the shared
 * ExtraExceptionInformation text.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using TelreRo.Common;
using TelreRo.Common.Forms;

namespace TelreRo.Common
{
    public class ApplicationStartupSupport
    {

        /// <summary>
        /// The static fields keep both mutex objects referenced for the life of the process, so
        /// their named handles stay open.
        /// </summary>
        private static Mutex mutex;
        private static Mutex globalMutex;

        /// <summary>
        /// Opens or creates two mutexes named after Application.ProductName. The unprefixed name
        /// lives in the session namespace, and the "Global\\" name is shared across terminal
        /// sessions. Neither mutex is owned on creation, and the created-new flag is not inspected
        /// afterwards.
        /// </summary>
        public static void CreateAppMutex()
        {
            try
            {
                bool IsNewMutexCreated = false;
                MutexSecurity ms = new MutexSecurity();
                // The rule grants the Everyone (world) SID full control, so processes running
                // under other accounts can open the same names.
                MutexAccessRule m = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
                ms.AddAccessRule(m);
                mutex = new Mutex(false, Application.ProductName, out IsNewMutexCreated, ms);
                globalMutex = new Mutex(false, "Global\\" + Application.ProductName, out IsNewMutexCreated, ms);

            }
            catch
            {
                // Ignore all exceptions for now
            }

        }

        public static void InitializeLicenseManager(int ProductNumber, string key)
        {

            LicenseManager.ProductId = ProductNumber; // - The number to identify the type of application
            LicenseManager.ProductName = Application.ProductName; // - The name of the application
            LicenseManager.EncryptionKey = key; // - The key used for encryption

        }

        /// <summary>
        /// The check is a substring test: it throws if the current culture's English name appears
        /// anywhere in the given string. A null argument would throw NullReferenceException before
        /// any culture check.
        /// </summary>
        public static void CheckLanguage(string UnsupportedLanguages)
        {

            if (UnsupportedLanguages.Contains(System.Globalization.CultureInfo.CurrentCulture.EnglishName))
            {
                throw new UnsupportedLanguageException("The Turkish language is not supported.");
            }

        }

        /// <summary>
        /// Supplies default thresholds of 200,000,000 bytes for the information message and
        /// 75,000,000 bytes for the critical warning.
        /// </summary>
        public static void CheckDiskFreeSpace(string DriveLetter)
        {

            long MinimumSpaceInformation = 200000000; // Around 200MB free
            long MinimumSpaceWarning = 75000000; // Around 75MB free

            CheckDiskFreeSpace(DriveLetter, MinimumSpaceInformation, MinimumSpaceWarning);

        }

        /// <summary>
        /// The warning threshold is tested first, so it must be lower than the information
        /// threshold. Otherwise the information branch can never run. With the defaults,
        /// 100,000,000 free bytes is not below 75M but is below 200M, so only the information box
        /// appears. With 50,000,000 free bytes, only the critical warning appears.
        /// </summary>
        public static void CheckDiskFreeSpace(string DriveLetter, long MinimumSpaceInformation, long MinimumSpaceWarning)
        {

            try 
	        {	        
                DriveInfo drive = new DriveInfo(DriveLetter);
                long FreeBytes = drive.AvailableFreeSpace; 
                if (FreeBytes < MinimumSpaceWarning)
                {
                    string msg = "Your hard disk is extremely low on free space! Please close " + Application.ProductName + " and free up additional space by removing uneeded files. "
                        + "If you run completely out of space while using " + Application.ProductName + ", your database may become corrupt.";
                    string caption = "Critical Disk Space Message";
                    MessageBoxWarning.Show(msg, caption);
                }
                else if (FreeBytes < MinimumSpaceInformation)
                {
                    string msg = "Your hard disk is low on free space. Please free up some additional space by removing uneeded files to ensure that " + Application.ProductName + " continues running smoothly.";
                    string caption = "Disk Space Message";
                    MessageBoxInformation.Show(msg, caption);
                }
	        }
	        catch (Exception ex)
	        {
                ExceptionLogger.Log(ex);
	        }
        }
        /// <summary>
        /// Yes returns normally. No throws UserCancelledDatabaseUpdateException, so the caller has
        /// to catch it to abandon the update.
        /// </summary>
        public static void ShowDatabaseUpdateWarning()
        {
            string msg = "*** IMPORTANT ***" + Environment.NewLine +
                            "To prevent database corruption, ensure that all other users have closed " + Application.ProductName + " completely before beginning this update.  " + Environment.NewLine +
                            Environment.NewLine +
                            "This version of the " + Application.ProductName + " software requires an update to the database.  After the update, all " + Application.ProductName + " users must use this version of the software to open the database.  " +
                            Environment.NewLine +
                            Environment.NewLine +
                            "Do you want to continue to update the database for use with this new version of " + Application.ProductName + "?  Click Yes only if no other users have " + Application.ProductName + " open at this time.";
            string caption = "Update database?";

            if (MessageBoxYesNoQuestion.Show(msg, caption) == DialogResult.No)
            {
                throw new UserCancelledDatabaseUpdateException();
            }
        }
        /// <summary>
        /// Returns silently when the database schema is equal to or older than the application's.
        /// For example, db 7 with app 5 shows the warning and records "Client version 5 connected
        /// to database version 7".
        /// </summary>
        public static void CheckIfDatabaseIsNewer(int dbSchemaVersion, int appSchemaVersion)
        {
            bool databaseIsNewer = appSchemaVersion < dbSchemaVersion;
            if (!databaseIsNewer)
                return;

            string msg = "The database you are connected to is a newer version than the software you are using." + Environment.NewLine +
                            Environment.NewLine +
                            "You should update your software to the latest version to prevent this message from appearing " + Environment.NewLine +
                            "and to avoid any incompatibility problems caused by the mismatched versions." + Environment.NewLine +
                            Environment.NewLine +
                            "To update your software, contact your Administrator, or select Help --> Check for updates from the menu.";
            string caption = "Warning: Mismatched database version";
            MessageBoxWarning.Show(msg, caption);

            ExtraExceptionInformation = "Client version " + appSchemaVersion.ToString() + " connected to database version " + dbSchemaVersion.ToString();
        }
        private static string extraExceptionInformation;
        public static string ExtraExceptionInformation
        {
            get { return extraExceptionInformation; }
            // The setter appends rather than replaces: each assignment adds a newline plus the new
            // value. The first assignment therefore leaves a leading newline, because
            // concatenating the initial null gives an empty string.
            set
            { extraExceptionInformation = extraExceptionInformation + Environment.NewLine + value; }
        }

    }
    /// <summary>
    /// Thrown by CheckLanguage when the current culture is listed.
    /// </summary>
    public class UnsupportedLanguageException : System.ApplicationException
    {
        public UnsupportedLanguageException() : base() { }
        public UnsupportedLanguageException(string s) : base(s) { }
        public UnsupportedLanguageException(string s, System.Exception ex) : base(s, ex) { }
    }
    /// <summary>
    /// Thrown by ShowDatabaseUpdateWarning when the user answers No.
    /// </summary>
    public class UserCancelledDatabaseUpdateException : System.ApplicationException
    {
        public UserCancelledDatabaseUpdateException() : base() { }
        public UserCancelledDatabaseUpdateException(string s) : base(s) { }
        public UserCancelledDatabaseUpdateException(string s, System.Exception ex) : base(s, ex) { }
    }
    /// <summary>
    /// Follows the same three-constructor pattern as the other exceptions here.
    /// </summary>
    public class RemoteDatabaseUnavailableException : System.ApplicationException
    {
        public RemoteDatabaseUnavailableException() : base() { }
        public RemoteDatabaseUnavailableException(string s) : base(s) { }
        public RemoteDatabaseUnavailableException(string s, System.Exception ex) : base(s, ex) { }
    }
}
