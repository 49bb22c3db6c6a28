// Example caller of the TelreRo libraries: one verb for each feature, doing only the caller's part.
//   HomeManagerExample <verb> [arguments] [setting=value ...]
// Verbs: startup, license, connect, export, restore [backup], controls, create [path],
//        backup <file> [restore], attachments <file>, report <data.xml> <output.txt>
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.IO;
using System.Windows.Forms;
using TelreRo.Common;
using TelreRo.Common.DAL;
using TelreRo.Common.Forms;
using TelreRo.Common.Forms.Controls;
using TelreRo.HomeManager.DAL;
using TelreRo.HomeManager.Reports;

namespace HomeManagerExample
{
    /// <summary>
    /// Binds the _FileAttachments entity to TelreRoDatabase's connection string as it stands when
    /// an instance is made, so OpenDatabase must have run first.
    /// </summary>
    public class FileAttachments : _FileAttachments
    {
        public FileAttachments() { ConnectionString = TelreRoDatabase.ConnectionString; }
    }

    public static class Program
    {
        /// <summary>
        /// Starts as a copy of the config file's appSettings; command-line setting=value pairs
        /// later overwrite entries in this copy only.
        /// </summary>
        static NameValueCollection settings = new NameValueCollection(ConfigurationManager.AppSettings);
        /// <summary>
        /// Positional arguments in order: index 0 is the verb, and later ones are read through
        /// Argument.
        /// </summary>
        static List<string> arguments = new List<string>();

        [STAThread]
        public static int Main(string[] args)
        {
            foreach (string arg in args)
            {
                // The split is at the first '=', so a value may contain '='; for example Path=a=b
                // sets Path to a=b, and a later pair with the same name replaces an earlier one.
                if (arg.Contains("="))
                    settings[arg.Substring(0, arg.IndexOf('='))] = arg.Substring(arg.IndexOf('=') + 1);
                else
                    arguments.Add(arg);
            }
            Application.EnableVisualStyles();
            // With no positional argument the verb is empty and falls through to the usage
            // message.
            string verb = arguments.Count > 0 ? arguments[0] : string.Empty;
            // The database is set up before the switch for every verb, an unknown one too, so
            // DatabaseType must be in the settings: Enum.Parse throws on a null or unmatched name.
            OpenDatabase();

            switch (verb)
            {
                case "startup": Startup(); break;
                case "license": License(); break;
                case "connect": Connect(); break;
                case "export": Export(); break;
                case "restore": Restore(); break;
                case "controls": Controls(); break;
                case "create": Create(); break;
                case "backup": Backup(); break;
                case "attachments": Attachments(); break;
                case "report": Report(); break;
                // Exit code 1 marks an unknown or missing verb; every handled verb returns 0
                // unless it throws.
                default:
                    Console.WriteLine("Usage: HomeManagerExample startup|license|connect|export|restore|controls|create|backup|attachments|report [arguments] [setting=value ...]");
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Returns the positional argument at index, or defaultValue when fewer were given; index 1
        /// is the first one after the verb.
        /// </summary>
        static string Argument(int index, string defaultValue)
        {
            return arguments.Count > index ? arguments[index] : defaultValue;
        }

        /// <summary>Sets up TelreRoDatabase from the settings: type and name first, the path builds the database.</summary>
        static void OpenDatabase()
        {
            // Enum.Parse matches the setting case-sensitively against DatabaseType member names
            // such as FirebirdEmbedded or FirebirdServer.
            TelreRoDatabase.dbType = (DatabaseType)Enum.Parse(typeof(DatabaseType), settings["DatabaseType"]);
            TelreRoDatabase.DatabaseName = settings["DatabaseName"];
            TelreRoDatabase.DatabasePath = settings["DatabasePath"];
        }

        static void Startup()
        {
            ApplicationStartupSupport.CreateAppMutex();
            // The license manager is initialised before CurrentLicense is read, since
            // CurrentLicense builds its file path and decryption from LicenseManager's static
            // settings.
            ApplicationStartupSupport.InitializeLicenseManager(Convert.ToInt32(settings["ProductId"]), settings["LicenseEncryptionKey"]);
            // Prints Full, or Demo when no saved key can be read and decrypted into a Full key.
            Console.WriteLine("License: " + LicenseManager.CurrentLicense.Type);
            ApplicationStartupSupport.CheckLanguage(settings["UnsupportedLanguages"]);
            ApplicationStartupSupport.CheckDiskFreeSpace(Path.GetPathRoot(Application.StartupPath));

            // Only an embedded database is a local file that can be created here; a server
            // database has to exist already.
            if (TelreRoDatabase.dbType == DatabaseType.FirebirdEmbedded && !File.Exists(TelreRoDatabase.DatabasePath))
                new HomeManagerDatabase(TelreRoDatabase.DatabasePath).Create();

            HomeManagerDatabase database = new HomeManagerDatabase(TelreRoDatabase.DatabasePath);
            int appVersion = Convert.ToInt32(settings["AppSchemaVersion"]);
            int dbVersion = database.SchemaVersion();
            // An older schema is upgraded after the warning; a
            // UserCancelledDatabaseUpdateException from either call skips UpdateSchema, and
            // startup goes on.
            if (dbVersion < appVersion)
            {
                try
                {
                    ApplicationStartupSupport.ShowDatabaseUpdateWarning();
                    database.UpdateSchema();
                }
                catch (UserCancelledDatabaseUpdateException)
                {
                    Console.WriteLine("Database update cancelled.");
                }
            }
            // The version is read again because the update may have changed it.
            ApplicationStartupSupport.CheckIfDatabaseIsNewer(database.SchemaVersion(), appVersion);
            Console.WriteLine("Database schema version: " + database.SchemaVersion());
            Console.WriteLine("Startup finished.");
        }

        static void License()
        {
            ApplicationStartupSupport.InitializeLicenseManager(Convert.ToInt32(settings["ProductId"]), settings["LicenseEncryptionKey"]);
            using (LicenseForm form = new LicenseForm(LicenseManager.ProductId, settings["PurchaseLink"], settings["CantFindKeyLink"], settings["CantEnterKeyLink"]))
                form.ShowDialog();
            Console.WriteLine("License: " + LicenseManager.CurrentLicense.Type);
        }

        static void Connect()
        {
            // The form receives both a local path and a server name: the one not in use is empty
            // for the embedded file and defaults to localhost for the server.
            string local = TelreRoDatabase.dbType == DatabaseType.FirebirdEmbedded ? TelreRoDatabase.DatabasePath : string.Empty;
            string remote = TelreRoDatabase.dbType == DatabaseType.FirebirdServer ? TelreRoDatabase.DatabasePath : "localhost";
            using (DatabaseConnectionForm form = new DatabaseConnectionForm(local, remote, TelreRoDatabase.DatabaseName, TelreRoDatabase.dbType))
            {
                DialogResult result = form.ShowDialog();
                Console.WriteLine("Result: " + result);
                // Only an OK result carries a chosen connection; the printed value is the local
                // file for an embedded database, otherwise the remote entry.
                if (result == DialogResult.OK)
                    Console.WriteLine(form.DatabaseType + ": " + (form.DatabaseType == DatabaseType.FirebirdEmbedded ? form.LocalDatabase : form.RemoteDatabase));
            }
        }

        static void Export()
        {
            using (ExportDataForm form = new ExportDataForm())
            {
                form.LoadRecordTypes(new object[] { "Inventory", "Attachments", "Homes" });
                // The handler only prints the chosen record type, extension and path; no data is
                // written by this example.
                form.ExportClicked += delegate(object sender, EventArgs e)
                {
                    Console.WriteLine("Export " + form.SelectedRecordType + " as " + form.SelectedFileExtension + " to " + form.FullFilePathAndName);
                };
                form.ShowDialog();
            }
        }

        static void Restore()
        {
            using (RestoreDatabase form = new RestoreDatabase(Path.GetTempPath(), ".fbk"))
            {
                // The warning is turned on only for a server database.
                form.DisplayWarning = TelreRoDatabase.dbType == DatabaseType.FirebirdServer;
                form.ShowDialog();
            }
            Console.WriteLine("Restore dialog closed.");
        }

        static void Controls()
        {
            Form form = new Form();
            form.Text = "Controls";
            form.ClientSize = new System.Drawing.Size(480, 320);
            StatusBar statusBar = new StatusBar();

            KZTreeView tree = new KZTreeView();
            tree.Name = "tree";
            tree.AllowDrop = true;
            tree.Bounds = new System.Drawing.Rectangle(8, 8, 220, 270);
            tree.Nodes.Add("0", "Locations");
            DataTable locations = new DataTable();
            locations.Columns.Add("LocationID", typeof(int));
            locations.Columns.Add("ParentID", typeof(int));
            locations.Columns.Add("Name", typeof(string));
            // Rows with ParentID 0 are House and Storage unit; Kitchen and Garage have ParentID 1,
            // which is House's LocationID, and the root node's key "0" matches the parent id 0
            // passed to FillRecursiveTreeView.
            locations.Rows.Add(1, 0, "House");
            locations.Rows.Add(2, 1, "Kitchen");
            locations.Rows.Add(3, 1, "Garage");
            locations.Rows.Add(4, 0, "Storage unit");
            tree.FillRecursiveTreeView(locations, null, 0, "ParentID", "LocationID", "Name");
            tree.ExpandAll();
            tree.NewItemClicked += delegate { Console.WriteLine("New item"); };
            tree.EditItemClicked += delegate { Console.WriteLine("Edit " + tree.SelectedNode.Text); };
            tree.DeleteItemClicked += delegate { Console.WriteLine("Delete " + tree.SelectedNode.Text); };
            tree.TreeViewNodeDropped += delegate { Console.WriteLine("Move " + tree.DraggingNode.Text + " to " + tree.DroppedNode.Text); };

            KZTextBox quantity = new KZTextBox();
            quantity.Name = "quantity";
            // Quantity uses the Number enforced type and price uses Decimal; both show their
            // StatusBarText on the one shared status bar.
            quantity.AllowKeysType = EnforcedDataType.Number;
            quantity.StatusBar = statusBar;
            quantity.StatusBarText = "Quantity: a whole number";
            quantity.Bounds = new System.Drawing.Rectangle(240, 8, 200, 20);
            quantity.ValidationFailed += delegate { Console.WriteLine("Not a whole number: " + quantity.Text); };

            KZTextBox price = new KZTextBox();
            price.Name = "price";
            price.AllowKeysType = EnforcedDataType.Decimal;
            price.StatusBar = statusBar;
            price.StatusBarText = "Price: a decimal number";
            price.Bounds = new System.Drawing.Rectangle(240, 40, 200, 20);
            price.ValidationFailed += delegate { Console.WriteLine("Not a number: " + price.Text); };

            form.Controls.AddRange(new Control[] { tree, quantity, price, statusBar });
            // Application.Run starts the message loop and returns when the form closes, so this
            // verb blocks until then.
            Application.Run(form);
        }

        static void Create()
        {
            // An optional path after the verb replaces the configured DatabasePath and is stored
            // back, so TelreRoDatabase points at the new file.
            string path = Argument(1, TelreRoDatabase.DatabasePath);
            TelreRoDatabase.DatabasePath = path;
            HomeManagerDatabase database = new HomeManagerDatabase(path);
            // The schema version is printed right after Create and again after UpdateSchema, so
            // the two lines show what the upgrade changed.
            database.Create();
            Console.WriteLine("Created " + path + " at schema version " + database.SchemaVersion());
            database.UpdateSchema();
            Console.WriteLine("Upgraded to schema version " + database.SchemaVersion());
        }

        static void Backup()
        {
            // The default file is HomeManager.fbk in the temp folder.
            string file = Argument(1, Path.Combine(Path.GetTempPath(), "HomeManager.fbk"));
            HomeManagerDatabase database = new HomeManagerDatabase(TelreRoDatabase.DatabasePath);
            // "backup x.fbk restore" reads x.fbk into the database and prints Restore's result;
            // "backup x.fbk" writes the backup and prints whether the file now exists.
            if (Argument(2, string.Empty) == "restore")
                Console.WriteLine("Restored from " + file + ": " + database.Restore(file));
            else
            {
                database.Backup(file);
                Console.WriteLine("Backed up to " + file + ": " + File.Exists(file));
            }
        }

        static void Attachments()
        {
            // With no file given, the example's own executable is stored as the attachment.
            string file = Argument(1, Application.ExecutablePath);
            FileAttachments attachments = new FileAttachments();
            // AddNew starts a row that the property setters fill, and Save writes it;
            // FileAttachmentID is printed as read after Save.
            attachments.AddNew();
            attachments.RecordType = "Inventory";
            attachments.Record_ID = 1;
            attachments.FileData = File.ReadAllBytes(file);
            attachments.FileName = Path.GetFileName(file);
            attachments.IsPicture = 0;
            attachments.Save();
            Console.WriteLine("Stored " + attachments.FileName + " as attachment " + attachments.FileAttachmentID);

            // The listing uses a new entity, loaded from the table, rather than the one holding
            // the added row.
            attachments = new FileAttachments();
            // When LoadAll returns false nothing is printed; otherwise the do-while prints the
            // current row first, and MoveNext advances until it returns false.
            if (attachments.LoadAll())
            {
                do
                {
                    Console.WriteLine(attachments.FileAttachmentID + "\t" + attachments.RecordType + "\t" + attachments.Record_ID + "\t"
                        + attachments.FileName + "\t" + attachments.FileData.Length + " bytes");
                } while (attachments.MoveNext());
            }
        }

        static void Report()
        {
            DataSet data = new DataSet();
            // The input defaults to inventory.xml beside the executable, and the output to
            // inventory.txt in the temp folder.
            data.ReadXml(Argument(1, Path.Combine(Application.StartupPath, "inventory.xml")));
            string output = Argument(2, Path.Combine(Path.GetTempPath(), "inventory.txt"));
            using (XtraReportInventoryWithMultiplePictures report = new XtraReportInventoryWithMultiplePictures())
            {
                report.AddGroupByField("AssetID");
                report.DataSource = data;
                // DataMember is the first table read from the XML, so the file must yield at least
                // one table; Tables[0] throws otherwise.
                report.DataMember = data.Tables[0].TableName;
                report.ExportToText(output);
            }
            // The exported text is read back from the output file and echoed to the console.
            Console.Write(File.ReadAllText(output));
        }
    }
}
