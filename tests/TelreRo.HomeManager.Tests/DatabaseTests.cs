/*
 * Tests the database layer: connection strings for embedded and server modes, schema creation and
 * the upgrade from version 1 to 2, failure and newer-version reports, and the generated data
 * classes for three tables. Three small subclasses point those classes at
 * TelreRoDatabase.ConnectionString. That string reflects whatever database TestDatabase last
 * created or selected, so each test sets up its database before creating them. Upgrade tests
 * compare SchemaVersion before and after, and they answer the upgrade messages in advance through
 * Ui.Answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using TelreRo.Common.DAL;
using TelreRo.HomeManager.DAL;
using Xunit;

namespace TelreRo.HomeManager.Tests
{
    /// <summary>
    /// Copies the current connection string when an instance is built, so an instance keeps
    /// pointing at the database that was configured at that moment.
    /// </summary>
    public class FileAttachments : _FileAttachments
    {
        public FileAttachments() { ConnectionString = TelreRoDatabase.ConnectionString; }
    }

    public class TblAttachments : _tblAttachments
    {
        public TblAttachments() { ConnectionString = TelreRoDatabase.ConnectionString; }
    }

    public class ExportTemplates : _EXPORTTEMPLATES
    {
        public ExportTemplates() { ConnectionString = TelreRoDatabase.ConnectionString; }
    }

    public class DatabaseTests : UiTest
    {
        [Fact]
        public void TelreRoDatabaseBuildsEmbeddedAndServerConnections()
        {
            // In embedded mode the file path lands in Database; in server mode the host lands in
            // DataSource and the alias HomeManager in Database.
            TestDatabase.Use(DatabaseType.FirebirdEmbedded, "/HOMEMANAGER/TESTS/X.FDB");
            FbConnectionStringBuilder embedded = new FbConnectionStringBuilder(TelreRoDatabase.ConnectionString);
            Assert.Equal(FbServerType.Embedded, embedded.ServerType);
            Assert.Equal("/HOMEMANAGER/TESTS/X.FDB", embedded.Database);

            TestDatabase.Use(DatabaseType.FirebirdServer, "localhost");
            FbConnectionStringBuilder server = new FbConnectionStringBuilder(TelreRoDatabase.ConnectionString);
            Assert.Equal(FbServerType.Default, server.ServerType);
            Assert.Equal("localhost", server.DataSource);
            Assert.Equal("HomeManager", server.Database);
        }

        [Fact]
        public void CreateThenUpgradeEmbedded()
        {
            string path = TestDatabase.Create("create", false);
            HomeManagerDatabase database = new HomeManagerDatabase(path);
            Assert.Equal(1, database.SchemaVersion());
            // A fresh database is at version 1, and calling Create on a file that already exists
            // throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new HomeManagerDatabase(path).Create());

            database.UpdateSchema();
            Assert.Equal(2, database.SchemaVersion());
            // The upgrade to version 2 adds the EXPORTTEMPLATES table, still empty.
            Assert.Equal(0, Convert.ToInt32(TestDatabase.Scalar("SELECT COUNT(*) FROM EXPORTTEMPLATES")));
        }

        [Fact]
        public void FailedUpgradeIsReportedAndRolledBack()
        {
            string path = TestDatabase.Create("failed", false);
            // A procedure with this name is created first so that the upgrade collides with it and
            // fails partway through.
            TestDatabase.Scalar("CREATE PROCEDURE PD_EXPORTTEMPLATES AS BEGIN END");
            List<string> seen = new List<string>();
            // The second queued OK answers the upgrade-failure report checked in seen[1].
            Ui.Answer(seen, DialogResult.OK, DialogResult.OK);
            new HomeManagerDatabase(path).UpdateSchema();
            Assert.Contains("could not be upgraded", seen[1]);
            Assert.Equal(1, new HomeManagerDatabase(path).SchemaVersion());
            // The failure is rolled back: the version stays 1, and the system table RDB$RELATIONS
            // shows that no EXPORTTEMPLATES table was left behind.
            Assert.Equal(0, Convert.ToInt32(TestDatabase.Scalar("SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = 'EXPORTTEMPLATES'")));
        }

        [Fact]
        public void SchemaVersionAndUpgradeThroughTheServer()
        {
            TestDatabase.CreateOnServer();
            HomeManagerDatabase database = new HomeManagerDatabase("localhost");
            Assert.Equal(1, database.SchemaVersion());
            database.UpdateSchema();
            Assert.Equal(2, database.SchemaVersion());
        }

        [Fact]
        public void NewerDatabaseIsReportedAndLeftAlone()
        {
            string path = TestDatabase.Create("newer", true);
            // Version 3 is ahead of what the application knows, so UpdateSchema must only warn and
            // must leave the version at 3.
            TestDatabase.Scalar("INSERT INTO SCHEMAVERSION (SCHEMAVERSION) VALUES (@p0)", 3);
            List<string> seen = new List<string>();
            Ui.Answer(seen, DialogResult.OK);
            new HomeManagerDatabase(path).UpdateSchema();
            Assert.Contains("newer version than the application", seen[0]);
            Assert.Equal(3, new HomeManagerDatabase(path).SchemaVersion());
        }

        [Fact]
        public void TelreRoDatabaseCreatesAndUpdatesFromConfiguredScripts()
        {
            // NewPath gives a location with no database yet, so CreateFromScript builds one from
            // the named configuration script.
            string path = TestDatabase.NewPath("common");
            TestDatabase.Use(DatabaseType.FirebirdEmbedded, path);
            int counted = 0;
            EventHandler counter = delegate { counted++; };
            // ScriptCountUpdated is static, so the handler is removed in finally to keep it from
            // counting in later tests.
            TelreRoDatabase.ScriptCountUpdated += counter;
            try
            {
                TelreRoDatabase.CreateFromScript("DbCreateScript");
                Assert.Equal(1, new HomeManagerDatabase(path).SchemaVersion());
                TelreRoDatabase.UpdateFromScript("DbUpdateScript2");
                Assert.Equal(2, new HomeManagerDatabase(path).SchemaVersion());
                Assert.True(counted > 0);

                List<string> seen = new List<string>();
                Ui.Answer(seen, DialogResult.OK);
                // Running the version-2 script a second time fails on the existing table: the
                // error shown names EXPORTTEMPLATES, and the FbException still reaches the caller.
                Assert.Throws<FbException>(() => TelreRoDatabase.UpdateFromScript("DbUpdateScript2"));
                Assert.Contains("EXPORTTEMPLATES", seen[0]);
            }
            finally
            {
                TelreRoDatabase.ScriptCountUpdated -= counter;
            }
        }

        [Fact]
        public void FileAttachmentsStoreLoadUpdateAndDelete()
        {
            TestDatabase.Create("files", false);
            // Seed 1 makes the 70000 bytes the same on every run; the blob is also larger than
            // 65536 bytes.
            byte[] data = new byte[70000];
            new Random(1).NextBytes(data);

            FileAttachments files = new FileAttachments();
            files.AddNew();
            files.RecordType = "Inventory";
            files.Record_ID = 7;
            files.FileData = data;
            files.FileName = "photo.jpg";
            files.IsPicture = 1;
            files.Save();
            // Save fills in the generated key, and a positive id shows it came back from the
            // database.
            int id = files.FileAttachmentID;
            Assert.True(id > 0);

            files = new FileAttachments();
            Assert.True(files.LoadByPrimaryKey(id));
            Assert.Equal(data, files.FileData);
            Assert.Equal("photo.jpg", files.FileName);
            Assert.Equal((short)1, files.IsPicture);
            // The s_ properties are string views of the columns, so Record_ID 7 reads as "7".
            Assert.Equal("7", files.s_Record_ID);

            // Setting a string view to "" stores NULL, as IsColumnNull shows after the reload,
            // while "8" goes back into the integer column as 8.
            files.s_FileName = "";
            Assert.Equal("", files.s_FileName);
            files.s_Record_ID = "8";
            files.Save();
            files = new FileAttachments();
            files.LoadByPrimaryKey(id);
            Assert.True(files.IsColumnNull("FileName"));
            Assert.Equal(8, files.Record_ID);

            // Deleting takes two steps, MarkAsDeleted and then Save; afterwards the key no longer
            // loads.
            files.MarkAsDeleted();
            files.Save();
            Assert.False(new FileAttachments().LoadByPrimaryKey(id));
        }

        [Fact]
        public void FileAttachmentsFilterAndCount()
        {
            TestDatabase.Create("filter", false);
            FileAttachments files = new FileAttachments();
            // All three rows are added to one object and written by the single Save after the
            // loop.
            foreach (string type in new string[] { "Inventory", "Inventory", "Homes" })
            {
                files.AddNew();
                files.RecordType = type;
                files.Record_ID = 1;
                files.FileData = new byte[] { 1 };
                files.FileName = type;
                files.IsPicture = 0;
            }
            files.Save();
            Assert.True(new FileAttachments().LoadAll());

            files = new FileAttachments();
            // Filtering on RecordType loads only the two Inventory rows.
            files.Where.RecordType.Value = "Inventory";
            Assert.True(files.Query.Load());
            Assert.Equal(2, files.RowCount);

            files = new FileAttachments();
            // A Count aggregate on the key column is read back through the same FileAttachmentID
            // property: 3 rows give 3.
            files.Aggregate.FileAttachmentID.Function = MyGeneration.dOOdads.AggregateParameter.Func.Count;
            files.Query.Load();
            Assert.Equal(3, files.FileAttachmentID);
        }

        [Fact]
        public void TblAttachmentsStoreUpdateAndDelete()
        {
            TestDatabase.Create("tbl", false);
            TblAttachments attachments = new TblAttachments();
            attachments.AddNew();
            attachments.Asset_ID = 5;
            attachments.FilePath = "/photos/a.jpg";
            attachments.Save();
            int id = attachments.AttachmentID;

            attachments = new TblAttachments();
            Assert.True(attachments.LoadByPrimaryKey(id));
            Assert.Equal("/photos/a.jpg", attachments.FilePath);
            attachments.s_Asset_ID = "6";
            attachments.Save();
            // An update made through a string view keeps the same key.
            Assert.Equal(id, attachments.AttachmentID);
            attachments = new TblAttachments();
            attachments.LoadAll();
            Assert.Equal(6, attachments.Asset_ID);

            attachments.MarkAsDeleted();
            attachments.Save();
            // Once the only row is deleted, LoadAll returns false on the empty table.
            Assert.False(new TblAttachments().LoadAll());
        }

        [Fact]
        public void ExportTemplatesAfterTheUpgrade()
        {
            // With true, the new database already has EXPORTTEMPLATES, which a database created
            // with false only gains through UpdateSchema.
            TestDatabase.Create("templates", true);
            ExportTemplates templates = new ExportTemplates();
            templates.AddNew();
            templates.TEMPLATENAME = "Default";
            templates.RECORDTYPE = "Inventory";
            templates.s_ROWFILTER = "";
            templates.SORTEXPRESSION = "Description";
            templates.Save();
            int id = templates.EXPORTTEMPLATEID;

            templates = new ExportTemplates();
            Assert.True(templates.LoadByPrimaryKey(id));
            // An empty ROWFILTER written through the string view reads back as empty through that
            // view.
            Assert.Equal("", templates.s_ROWFILTER);
            templates.RECORDTYPE = "Homes";
            templates.Save();

            templates = new ExportTemplates();
            templates.Where.RECORDTYPE.Value = "Homes";
            Assert.True(templates.Query.Load());
            Assert.Equal("Default", templates.TEMPLATENAME);
            templates.MarkAsDeleted();
            templates.Save();
            Assert.False(new ExportTemplates().LoadAll());
        }
    }
}
