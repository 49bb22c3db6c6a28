/*
 * Exercises backup and restore of the HomeManager database through gbak, the server service and
 * HomeManagerDatabase, both for an embedded file and for the database reached through localhost.
 * Each test writes home 1's description, backs up, overwrites it and restores, then reads it back
 * to prove the restored copy holds the value from before the backup. Describe and Description act
 * on whatever database TestDatabase last created, so each test creates its database before calling
 * them. Message boxes raised by the code under test are answered in advance through Ui.Answer, and
 * its list collects their text for the assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TelreRo.Common.DAL;
using TelreRo.Common.Forms;
using TelreRo.HomeManager.DAL;
using Xunit;
using CommonDatabase = TelreRo.Common.DAL.FirebirdDatabase;
using HomeDatabase = TelreRo.HomeManager.DAL.FirebirdDatabase;

namespace TelreRo.HomeManager.Tests
{
    /// <summary>Each test writes a row, backs up, changes the row and restores: the row written before the backup is back.</summary>
    public class BackupTests : UiTest
    {
        /// <summary>
        /// Reads home 1's description from the current test database, casting the scalar result to
        /// a string.
        /// </summary>
        static string Description()
        {
            return (string)TestDatabase.Scalar("SELECT HomeDescription FROM Homes WHERE HomeID = 1");
        }

        /// <summary>
        /// Overwrites home 1's description with a parameterised statement; Scalar is called only
        /// for its side effect, and its result is ignored.
        /// </summary>
        static void Describe(string text)
        {
            TestDatabase.Scalar("UPDATE Homes SET HomeDescription = @p0 WHERE HomeID = 1", text);
        }

        /// <summary>
        /// Appends a hyphen-free GUID to the name so no two backups ever share a file: the name
        /// "gbak" gives "gbak", then 32 hex digits, then ".fbk", inside the test folder.
        /// </summary>
        static string BackupFile(string name)
        {
            string file = Path.Combine(TestDatabase.Folder, name + Guid.NewGuid().ToString("N") + ".fbk");
            return file;
        }

        [Fact]
        public void GbakBackupAndRestoreOfAFile()
        {
            string path = TestDatabase.Create("gbak", false);
            Describe("before backup");
            string backup = BackupFile("gbak");
            // File overload: the archive to write comes first, then the database file it is taken
            // from.
            CommonDatabase.BackupViaGbak(backup, path);
            Assert.True(File.Exists(backup));
            Describe("after backup");

            CommonDatabase.RestoreViaGbak(backup, path);
            Assert.Equal("before backup", Description());
            // A missing archive must raise FileNotFoundException rather than reach the database.
            Assert.Throws<FileNotFoundException>(() => CommonDatabase.RestoreViaGbak(backup + ".missing", path));
        }

        [Fact]
        public void GbakBackupAndRestoreThroughTheServerTakenOffline()
        {
            TestDatabase.CreateOnServer();
            Describe("before backup");
            string backup = BackupFile("server");
            // The server overload takes the host and the database alias in place of a file path.
            CommonDatabase.BackupViaGbak(backup, "localhost", "HomeManager");
            Describe("after backup");

            // Going offline succeeds once, a second attempt while already offline throws
            // ApplicationException, and the database must come back online before the restore.
            Assert.True(CommonDatabase.TakeDatabaseOffline());
            Assert.Throws<ApplicationException>(() => CommonDatabase.TakeDatabaseOffline());
            Assert.True(CommonDatabase.BringDatabaseOnline());

            // The last argument is a folder; the damaged-database test passes a nonexistent path
            // here, and that leads to the "could not be backed up" question.
            CommonDatabase.RestoreViaGbak(backup, "localhost", "HomeManager", TestDatabase.Folder);
            Assert.Equal("before backup", Description());
        }

        [Fact]
        public void GbakRestoreAsksBeforeReplacingADatabaseThatDoesNotBackUp()
        {
            string path = TestDatabase.Create("damaged", false);
            Describe("before backup");
            string backup = BackupFile("damaged");
            CommonDatabase.BackupViaGbak(backup, path);
            // Overwriting the database with plain text makes the restore unable to back up the
            // current file first, so it must ask before it replaces it.
            File.WriteAllText(path, "damaged");
            List<string> seen = new List<string>();
            // Answering No must leave the damaged file exactly as written.
            Ui.Answer(seen, DialogResult.No);
            CommonDatabase.RestoreViaGbak(backup, path);
            Assert.Contains("could not be backed up", seen[0]);
            Assert.Equal("damaged", File.ReadAllText(path));

            // Answering Yes lets the same restore replace the damaged file with the archive.
            Ui.Answer(seen, DialogResult.Yes);
            CommonDatabase.RestoreViaGbak(backup, path);
            Assert.Equal("before backup", Description());

            TestDatabase.CreateOnServer();
            Describe("server");
            // The same list keeps growing, so this third answer's message is seen[2]; with the
            // folder missing and No given, the server row stays "server".
            Ui.Answer(seen, DialogResult.No);
            CommonDatabase.RestoreViaGbak(backup, "localhost", "HomeManager", TestDatabase.Folder + "/MISSING/TEMP");
            Assert.Contains("could not be backed up", seen[2]);
            Assert.Equal("server", Description());
        }

        [Fact]
        public void ServiceRestoreOfABadArchiveLeavesTheServerDatabase()
        {
            TestDatabase.CreateOnServer();
            Describe("kept");
            string bad = BackupFile("bad");
            File.WriteAllText(bad, "not an archive");
            List<string> seen = new List<string>();
            // One OK is queued for each of the two failed restores below, so seen[1] holds the
            // service restore's message.
            Ui.Answer(seen, DialogResult.OK, DialogResult.OK);
            Assert.False(new HomeManagerDatabase().Restore(bad));
            Assert.False(new CommonDatabase().RestoreViaService(bad));
            Assert.Contains("does not appear to be a valid archive", seen[1]);
            Assert.Equal("kept", Description());
        }

        [Fact]
        public void ServiceBackupAndRestoreKeepTheFormerFile()
        {
            string path = TestDatabase.Create("service", false);
            Describe("before backup");
            string backup = BackupFile("service");
            new CommonDatabase().BackupViaService(backup);
            Describe("after backup");

            // A service restore leaves DatabasePath unchanged and keeps the replaced file next to
            // it, with "old" appended to its full name: X.FDB becomes X.FDBold.
            Assert.True(new CommonDatabase().RestoreViaService(backup));
            Assert.Equal(path, TelreRoDatabase.DatabasePath);
            Assert.Equal("before backup", Description());
            Assert.True(File.Exists(path + "old"));
        }

        [Fact]
        public void HomeManagerBackupAndRestoreEmbeddedAndThroughTheServer()
        {
            string path = TestDatabase.Create("home", false);
            Describe("before backup");
            string backup = BackupFile("home");
            // Given a path, HomeManagerDatabase works on that embedded file; the parameterless
            // form used later works on the server database.
            new HomeManagerDatabase(path).Backup(backup);
            Describe("after backup");
            Assert.True(new HomeManagerDatabase(path).Restore(backup));
            Assert.Equal("before backup", Description());

            TestDatabase.CreateOnServer();
            Describe("server before backup");
            backup = BackupFile("homeserver");
            new HomeManagerDatabase().Backup(backup);
            Describe("server after backup");
            Assert.True(new HomeManagerDatabase().Restore(backup));
            Assert.Equal("server before backup", Description());
        }

        /// <summary>
        /// Opens the restore form on the test folder, filtered to .fbk. When the form appears, it
        /// checks that the warning label follows DisplayWarning, fills in the archive and presses
        /// OK. Yes answers the overwrite question and OK answers the result message, so seen[0] and
        /// seen[1] hold their texts.
        /// </summary>
        static List<string> RunRestoreDialog(string backupFile, bool displayWarning)
        {
            List<string> seen = new List<string>();
            using (RestoreDatabase form = new RestoreDatabase(TestDatabase.Folder, ".fbk"))
            {
                form.DisplayWarning = displayWarning;
                Ui.When(f => f == form, delegate
                {
                    Assert.Equal(displayWarning, Ui.Field<Label>(form, "labelWarning").Visible);
                    Ui.Field<TextBox>(form, "textBoxBackupFile").Text = backupFile;
                    Ui.Answer(seen, DialogResult.Yes, DialogResult.OK);
                    Ui.Field<Button>(form, "buttonOk").PerformClick();
                });
                Ui.Show(form);
            }
            return seen;
        }

        [Fact]
        public void RestoreDialogRestoresTheEmbeddedDatabaseAndEnds()
        {
            string path = TestDatabase.Create("dialog", false);
            Describe("before backup");
            string backup = BackupFile("dialog");
            CommonDatabase.BackupViaGbak(backup, path);
            Describe("after backup");

            List<string> seen = RunRestoreDialog(backup, false);
            Assert.Contains("overwrite your existing database", seen[0]);
            Assert.Contains("Restore succeeded", seen[1]);
            Assert.Equal("before backup", Description());

            // For a missing archive, the second message is the not-found report instead of a
            // success.
            seen = RunRestoreDialog(backup + ".missing", false);
            Assert.Contains("The file name was not found", seen[1]);
        }

        [Fact]
        public void RestoreDialogRestoresTheServerDatabase()
        {
            TestDatabase.CreateOnServer();
            Describe("before backup");
            string backup = BackupFile("dialogserver");
            CommonDatabase.BackupViaGbak(backup, "localhost", "HomeManager");
            Describe("after backup");

            List<string> seen = RunRestoreDialog(backup, true);
            Assert.Contains("Restore succeeded", seen[1]);
            Assert.Equal("before backup", Description());
        }
    }
}
