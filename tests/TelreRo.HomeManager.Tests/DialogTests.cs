/*
 * Drives the shared Windows Forms dialogs and controls: the license form, the database connection
 * form, the export form, the key-filtering text box and the tree view. Each dialog test registers
 * a handler with Ui.When, does its clicks and assertions inside it once the form appears, and then
 * closes the form so that Ui.Show returns and the test can check the outcome. Private controls and
 * handlers are reached by their names through Ui.Field and Ui.Invoke, so renaming one inside a
 * form breaks these tests. Message boxes are answered in advance with Ui.Answer, and its list
 * collects their text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TelreRo.Common;
using TelreRo.Common.DAL;
using TelreRo.Common.Forms;
using TelreRo.Common.Forms.Controls;
using Xunit;

namespace TelreRo.HomeManager.Tests
{
    public class DialogTests : UiTest
    {
        [Fact]
        public void LicenseDialogRefusesWhatTheCheckRefuses()
        {
            ApplicationStartupSupport.InitializeLicenseManager(1, "TestKey1");
            // The current product name is kept before being replaced with one unique to this run;
            // the header is then expected to show the kept name.
            string product = LicenseManager.ProductName;
            LicenseManager.ProductName = "TelreRoTests" + Guid.NewGuid().ToString("N");
            List<string> seen = new List<string>();
            // With the third link argument null, the can't-find-key link is hidden, while the
            // purchase and help links show.
            using (LicenseForm form = new LicenseForm(1, "https://example.com/buy", null, "https://example.com/help"))
            {
                Ui.When(f => f == form, delegate
                {
                    Assert.Equal(product, Ui.Field<KZLabel>(form, "labelHeader").Text);
                    Assert.True(Ui.Field<KryptonLinkLabel>(form, "linkLabelPurchase").Visible);
                    Assert.True(Ui.Field<KryptonLinkLabel>(form, "linkLabelKeyHelp").Visible);
                    Assert.False(Ui.Field<KryptonLinkLabel>(form, "linkLabelCantFindKey").Visible);

                    TextBox key = Ui.Field<TextBox>(form, "textBoxLicenseKey");
                    KryptonButton button = Ui.Field<KryptonButton>(form, "buttonEnterLicenseKey");
                    Ui.Answer(seen, DialogResult.OK);
                    // A non-digit is stripped and reported: "12a" becomes "12", and one message is
                    // shown.
                    key.Text = "12a";
                    Assert.Equal("12", key.Text);
                    Assert.Contains("not appear to be a valid number", seen[0]);

                    // These keys, of eight, nine and ten digits, all leave the enter button
                    // disabled.
                    foreach (string refused in new string[] { "12345678", "912345678", "1234567890" })
                    {
                        key.Text = refused;
                        Assert.False(button.Enabled);
                    }
                    // Return on a refused key neither closes the form nor changes the license,
                    // which stays Demo.
                    Ui.Invoke(form, "textBoxLicenseKey_KeyUp", key, new KeyEventArgs(Keys.Return));
                    Assert.True(form.Visible);
                    Assert.Equal(LicenseType.Demo, LicenseManager.CurrentLicense.Type);
                    form.Close();
                });
                Ui.Show(form);
            }
        }

        [Fact]
        public void ConnectionDialogTestsAndAcceptsOnlyWorkingConnections()
        {
            string path = TestDatabase.Create("connect", false);
            string notADatabase = Path.Combine(TestDatabase.Folder, "NOTADB.FDB");
            File.WriteAllText(notADatabase, "not a database");
            List<string> seen = new List<string>();
            string failure = null;
            // The form gets both the local path and the server host and alias; the radio buttons
            // choose which one is tested.
            using (DatabaseConnectionForm form = new DatabaseConnectionForm(path, "localhost", "HomeManager", DatabaseType.None))
            {
                Ui.When(f => f == form, delegate
                {
                    Button test = Ui.Field<Button>(form, "buttonTestConnection");
                    RadioButton local = Ui.Field<RadioButton>(form, "radioButtonLocalDatabase");
                    RadioButton remote = Ui.Field<RadioButton>(form, "radioButtonRemoteDatabase");
                    // Three OK answers cover the three test messages: the first with both options
                    // cleared, then local, then remote.
                    Ui.Answer(seen, DialogResult.OK, DialogResult.OK, DialogResult.OK);
                    local.Checked = false;
                    remote.Checked = false;
                    test.PerformClick();
                    Assert.Contains("Select a database option.", seen[0]);

                    local.Checked = true;
                    test.PerformClick();
                    Assert.Contains("Connection succeeded.", seen[1]);

                    remote.Checked = true;
                    TestDatabase.CreateOnServer();
                    test.PerformClick();
                    Assert.Contains("Connection succeeded.", seen[2]);

                    local.Checked = true;
                    // A file that is not a database makes OK fail. The failure form shows
                    // ConnectionTester.LastException's message, and DialogResult stays None, so
                    // the dialog is still open.
                    form.LocalDatabase = notADatabase;
                    Ui.When(f => f is DatabaseConnectionFailedForm, delegate(Form failed)
                    {
                        failure = Ui.Field<TextBox>(failed, "textBoxMessage").Text;
                        failed.Close();
                    });
                    Ui.Field<Button>(form, "buttonOk").PerformClick();
                    Assert.Equal(ConnectionTester.LastException.Message, failure);
                    Assert.Equal(DialogResult.None, form.DialogResult);

                    form.LocalDatabase = path;
                    // With a working path, OK closes the dialog with OK and with DatabaseType set
                    // to embedded.
                    Ui.Field<Button>(form, "buttonOk").PerformClick();
                });
                Assert.Equal(DialogResult.OK, Ui.Show(form));
                Assert.Equal(DatabaseType.FirebirdEmbedded, form.DatabaseType);
            }
        }

        [Fact]
        public void ExportDialogProposesAUniqueFileAndRaisesExport()
        {
            // Personal is the documents folder, where the form proposes its export files.
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            List<string> exported = new List<string>();
            using (ExportDataForm form = new ExportDataForm())
            {
                form.LoadRecordTypes(new object[] { "TestItems", "TestHomes" });
                form.ExportClicked += delegate { exported.Add(form.SelectedRecordType + form.SelectedFileExtension + "|" + form.FullFilePathAndName); };
                Ui.When(f => f == form, delegate
                {
                    Assert.Equal("TestItems", form.SelectedRecordType);
                    // The first record type is selected, and the proposed file is
                    // documents\TestItems.csv; choosing XML swaps only the extension.
                    Assert.Equal(documents + "\\TestItems.csv", form.FullFilePathAndName);

                    Ui.Field<RadioButton>(form, "kryptonRadioButtonXML").Checked = true;
                    Assert.Equal(documents + "\\TestItems.xml", form.FullFilePathAndName);

                    // Because TestHomes.xml already exists, the proposal becomes TestHomes1.xml;
                    // finally deletes the file so the documents folder is left as it was.
                    File.WriteAllText(Path.Combine(documents, "TestHomes.xml"), "");
                    try
                    {
                        form.SelectedRecordType = "TestHomes";
                        Assert.Equal(documents + "\\TestHomes1.xml", form.FullFilePathAndName);
                    }
                    finally
                    {
                        File.Delete(Path.Combine(documents, "TestHomes.xml"));
                    }
                    // OK raises ExportClicked, and Cancel then closes with Cancel, so exactly one
                    // export, TestHomes as XML to TestHomes1.xml, is recorded.
                    Ui.Field<Button>(form, "buttonOk").PerformClick();
                    Ui.Field<Button>(form, "buttonCancel").PerformClick();
                });
                Assert.Equal(DialogResult.Cancel, Ui.Show(form));
            }
            Assert.Equal(new string[] { "TestHomes.xml|" + documents + "\\TestHomes1.xml" }, exported.ToArray());
        }

        /// <summary>
        /// Sends a key through KZTextBox's OnKeyPress as typing would. It appends the key only when
        /// no handler marks it handled, and it returns true when the key was accepted.
        /// </summary>
        class Box : KZTextBox
        {
            public bool Press(char c)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                OnKeyPress(e);
                if (!e.Handled)
                    Text += c;
                return !e.Handled;
            }
        }

        [Fact]
        public void TextBoxFiltersKeysByType()
        {
            Box number = new Box();
            number.AllowKeysType = EnforcedDataType.Number;
            // Number accepts digits and backspace, and it refuses letters and the decimal point.
            Assert.True(number.Press('4'));
            Assert.False(number.Press('a'));
            Assert.False(number.Press('.'));
            Assert.True(number.Press('\b'));

            Box amount = new Box();
            amount.AllowKeysType = EnforcedDataType.Decimal;
            // Decimal accepts one '.' and one ','; a second of either is refused, and so are
            // letters.
            Assert.True(amount.Press('1'));
            Assert.True(amount.Press('.'));
            Assert.False(amount.Press('.'));
            Assert.True(amount.Press(','));
            Assert.False(amount.Press(','));
            Assert.False(amount.Press('x'));

            Box any = new Box();
            // With no AllowKeysType set, any key is accepted.
            Assert.True(any.Press('x'));
        }

        [Fact]
        public void TextBoxValidationKeepsFocusOnceAndShowsHints()
        {
            using (Form form = new Form())
            {
                StatusBar status = new StatusBar();
                KZTextBox quantity = new KZTextBox();
                quantity.AllowKeysType = EnforcedDataType.Number;
                quantity.StatusBar = status;
                quantity.StatusBarText = "A whole number";
                TextBox other = new TextBox();
                form.Controls.AddRange(new Control[] { quantity, other, status });
                int failures = 0;
                quantity.ValidationFailed += delegate { failures++; };
                Ui.When(f => f == form, delegate
                {
                    // While the box has focus, it takes FocusColor and puts its StatusBarText in
                    // the status bar.
                    quantity.Focus();
                    Application.DoEvents();
                    Assert.Equal(quantity.FocusColor, quantity.BackColor);
                    Assert.Equal("A whole number", status.Text);

                    // Eleven nines fail validation when focus leaves: focus stays on the box, and
                    // ValidationFailed fires once.
                    quantity.Text = "99999999999";
                    other.Focus();
                    Application.DoEvents();
                    Assert.True(quantity.Focused);
                    Assert.Equal(1, failures);

                    // A second attempt to leave with the same bad text is allowed; the colour
                    // returns to NormalColor and the status text clears.
                    other.Focus();
                    Application.DoEvents();
                    Assert.True(other.Focused);
                    Assert.Equal(quantity.NormalColor, quantity.BackColor);
                    Assert.Equal("", status.Text);

                    quantity.Focus();
                    // Empty text passes validation, so focus moves and the failure count stays at
                    // 1.
                    quantity.Text = "";
                    other.Focus();
                    Application.DoEvents();
                    Assert.True(other.Focused);
                    Assert.Equal(1, failures);
                    form.Close();
                });
                Ui.Show(form);
            }
        }

        [Fact]
        public void TreeViewFillsMenusKeysAndDrops()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("ParentID", typeof(int));
            table.Columns.Add("Name", typeof(string));
            // The trailing space in "House " does not survive the fill; the node text is "House".
            table.Rows.Add(1, 0, "House ");
            table.Rows.Add(2, 1, "Kitchen");
            table.Rows.Add(3, 0, "Garage");

            ToolStripItem rename;
            using (Form form = new Form())
            {
                KZTreeView tree = new KZTreeView();
                tree.Dock = DockStyle.Fill;
                tree.AllowDrop = true;
                tree.Nodes.Add("0", "All");
                form.Controls.Add(tree);
                List<string> events = new List<string>();
                tree.NewItemClicked += delegate { events.Add("new"); };
                tree.EditItemClicked += delegate { events.Add("edit"); };
                tree.DeleteItemClicked += delegate { events.Add("delete"); };
                tree.TreeViewNodeDropped += delegate { events.Add("dropped " + tree.DraggingNode.Text + " on " + tree.DroppedNode.Text); };
                Ui.When(f => f == form, delegate
                {
                    // Fills under the existing root keyed "0": rows with ParentID 0 become its
                    // children, keyed by ID, and Kitchen, whose ParentID is 1, goes under House.
                    tree.FillRecursiveTreeView(table, null, 0, "ParentID", "ID", "Name");
                    tree.ExpandAll();
                    TreeNode house = tree.Nodes[0].Nodes["1"];
                    TreeNode garage = tree.Nodes[0].Nodes["3"];
                    Assert.Equal("House", house.Text);
                    Assert.Equal("Kitchen", house.Nodes["2"].Text);

                    // The tree supplies its own context menu with these four items, in this order.
                    ToolStripItemCollection items = tree.ContextMenuStrip.Items;
                    Assert.Equal(new string[] { "New item", "Edit item", "Rename", "Delete" },
                        new string[] { items[0].Text, items[1].Text, items[2].Text, items[3].Text });
                    Assert.NotNull(items[0].Image);
                    tree.SelectedNode = house;
                    tree.ContextMenuStrip.Show(tree, new Point(5, 5));
                    // New, Edit and Delete each raise one event for the selected House.
                    items[0].PerformClick();
                    items[1].PerformClick();
                    items[3].PerformClick();
                    tree.ContextMenuStrip.Close();
                    // The Delete key raises delete a second time, and F2 starts editing the
                    // selected node.
                    Ui.Invoke(tree, "KZTreeView_KeyDown", tree, new KeyEventArgs(Keys.Delete));
                    Ui.Invoke(tree, "KZTreeView_KeyDown", tree, new KeyEventArgs(Keys.F2));
                    Assert.True(house.IsEditing);
                    house.EndEdit(true);

                    // A right-click selects the node under the pointer before the menu opens, so
                    // Rename edits Garage.
                    Ui.Invoke(tree, "KZTreeView_MouseDown", tree, new MouseEventArgs(MouseButtons.Right, 1, garage.Bounds.X + 2, garage.Bounds.Y + 2, 0));
                    Assert.Same(garage, tree.SelectedNode);
                    tree.ContextMenuStrip.Show(tree, new Point(5, 5));
                    items[2].PerformClick();
                    tree.ContextMenuStrip.Close();
                    Assert.True(garage.IsEditing);
                    garage.EndEdit(true);

                    tree.DraggingNode = garage;
                    Point target = tree.PointToScreen(new Point(house.Bounds.X + 2, house.Bounds.Y + 2));
                    // Dropping Garage on House moves it under House and raises the drop event.
                    Ui.Invoke(tree, "KZTreeView_DragDrop", tree, new DragEventArgs(new DataObject(garage), 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move));
                    Assert.Same(house, garage.Parent);

                    TreeNode kitchen = house.Nodes["2"];
                    tree.DraggingNode = house;
                    target = tree.PointToScreen(new Point(kitchen.Bounds.X + 2, kitchen.Bounds.Y + 2));
                    // Dropping House on its own child Kitchen still raises the event, but House
                    // stays under the root and Kitchen stays under House.
                    Ui.Invoke(tree, "KZTreeView_DragDrop", tree, new DragEventArgs(new DataObject(house), 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move));
                    Assert.Same(tree.Nodes[0], house.Parent);
                    Assert.Same(house, kitchen.Parent);
                    form.Close();
                });
                Ui.Show(form);
                Assert.Equal(new string[] { "new", "edit", "delete", "delete", "dropped Garage on House", "dropped House on Kitchen" }, events.ToArray());
                // The Rename item is kept so it can be checked after the tree is disposed.
                rename = tree.ContextMenuStrip.Items[2];
            }

            // Once disposed, the tree no longer sets its menu on every idle pass.
            rename.Enabled = true;
            using (Form idle = new Form())
            {
                Ui.When(f => f == idle, f => f.Close());
                Ui.Show(idle);
            }
            Assert.True(rename.Enabled);
        }
    }
}
