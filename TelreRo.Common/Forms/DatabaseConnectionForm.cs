/*
 * Lets the user pick either a local embedded database file or a database server, and checks the
 * choice with ConnectionTester before the dialog closes with OK. The constructor fills both text
 * boxes and the database name, then sets DatabaseType, which checks one option and enables only
 * its text box. The two CheckedChanged handlers keep that pairing while the user switches options.
 * OK and Test Connection both call checkConnection, which reads the checked option and its box,
 * and both show ConnectionTester.LastException in a separate dialog when the test fails.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TelreRo.Common.DAL;

namespace TelreRo.Common.Forms
{
    /// <summary>
    /// Dialog that picks a local file or a server and checks it can connect before returning OK.
    /// </summary>
    public class DatabaseConnectionForm : ThreePanelFormBase
    {
        /// <summary>
        /// Has no control of its own. It is set by the constructor or the property and is passed
        /// only to the server test.
        /// </summary>
        string databaseName;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxConnectToDatabase;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radioButtonRemoteDatabase;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox textBoxRemoteDbServer;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radioButtonLocalDatabase;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox textBoxLocalDbPath;
        private ComponentFactory.Krypton.Toolkit.KryptonButton buttonTestConnection;

        public DatabaseConnectionForm(string localPath, string remotePath, string databaseName, DatabaseType databaseType)
        {
            // Must run first, because the setters below write straight into the controls it
            // creates.
            InitializeComponent();
            this.Text = Application.ProductName;
            this.LocalDatabase = localPath;
            this.RemoteDatabase = remotePath;
            this.DatabaseName = databaseName;
            // The setter also enables the matching text box. Any other value unchecks both options
            // and disables both boxes.
            this.DatabaseType = databaseType;
        }

        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }

        public DatabaseType DatabaseType
        {
            // Reports FirebirdServer whenever the local option is unchecked, including when
            // neither option is checked.
            get {
                if (this.radioButtonLocalDatabase.Checked)
                {
                    return DatabaseType.FirebirdEmbedded;
                }
                else
                {
                    return DatabaseType.FirebirdServer;
                }                        
            }
            set {
                // Each box's Enabled is set from the radio button assigned just before it, so the
                // box matches its option even if CheckedChanged does not fire.
                this.radioButtonLocalDatabase.Checked = (value == DatabaseType.FirebirdEmbedded);
                this.textBoxLocalDbPath.Enabled = this.radioButtonLocalDatabase.Checked;
                this.radioButtonRemoteDatabase.Checked = (value == DatabaseType.FirebirdServer);
                this.textBoxRemoteDbServer.Enabled = this.radioButtonRemoteDatabase.Checked;
            }
        }

        /// <summary>
        /// Reads and writes the text box directly, so it returns the current text untrimmed, even
        /// while the box is disabled. A disabled box keeps its text, so switching options and back
        /// restores it.
        /// </summary>
        public string LocalDatabase
        {
            get { return this.textBoxLocalDbPath.Text; }
            set { this.textBoxLocalDbPath.Text = value; }
        }

        public string RemoteDatabase
        {
            get { return this.textBoxRemoteDbServer.Text; }
            set { this.textBoxRemoteDbServer.Text = value; }
            
        }

        /// <summary>
        /// Each handler changes only its own box, so each checked option has its box enabled.
        /// </summary>
        private void radioButtonLocalDatabase_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxLocalDbPath.Enabled = this.radioButtonLocalDatabase.Checked;
        }

        private void radioButtonRemoteDatabase_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxRemoteDbServer.Enabled = this.radioButtonRemoteDatabase.Checked;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The test runs on the UI thread, so the wait cursor shows while the form is
                // blocked.
                Cursor.Current = Cursors.WaitCursor;
                // With neither option checked, the same prompt as Test Connection keeps the dialog open.
                if (!this.radioButtonRemoteDatabase.Checked && !this.radioButtonLocalDatabase.Checked)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBoxInformation.Show("Select a database option.", "Please select a database option to test.");
                    this.DialogResult = DialogResult.None;
                    return;
                }
                if (!checkConnection())
                {
                    // The cursor is reset before the error dialog so it does not show the wait
                    // cursor.
                    Cursor.Current = Cursors.Default;
                    displayConnectionError();
                    // None keeps the dialog open so the user can correct the settings; OK closes
                    // it.
                    this.DialogResult = DialogResult.None;
                }
                else
                {
                    // OK closes the dialog, and the properties still hold the values that were
                    // just tested.
                    this.DialogResult = DialogResult.OK;
                }
            }
            finally
            {
                // Also resets the cursor if checkConnection throws. The earlier resets only matter
                // for the message boxes shown before this point.
                Cursor.Current = Cursors.Default;
            }
        }

        private void buttonTestConnection_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // With neither option checked, a prompt is shown and nothing is tested.
                if (!this.radioButtonRemoteDatabase.Checked && !this.radioButtonLocalDatabase.Checked)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBoxInformation.Show("Select a database option.", "Please select a database option to test.");
                    return;
                }

                // This handler never sets DialogResult, so the dialog stays open whatever the
                // result.
                if (checkConnection())
                {
                    Cursor.Current = Cursors.Default;
                    MessageBoxInformation.Show("Connection succeeded.", "Connection succeeded.");
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    displayConnectionError();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private bool checkConnection()
        {
            // DatabaseType comes from the radio buttons, so the test follows the option checked at
            // the moment of the click.
            if (this.DatabaseType == DatabaseType.FirebirdEmbedded)
            {
                // A local file is tested by its path alone with an empty database name. A server
                // is tested with the server text plus DatabaseName.
                return ConnectionTester.TestConnection(this.LocalDatabase, string.Empty, DatabaseType);
            }
            else if (this.DatabaseType == DatabaseType.FirebirdServer)
            {
                // For example, server text "dbhost" and DatabaseName "stock" call
                // TestConnection("dbhost", "stock", FirebirdServer).
                return ConnectionTester.TestConnection(this.RemoteDatabase, this.DatabaseName, DatabaseType);
            }
            else
            {
                return false;
            }
        }

        private void displayConnectionError()
        {
            // Shows the exception recorded by the most recent failed test.
            using (DatabaseConnectionFailedForm form = new DatabaseConnectionFailedForm(ConnectionTester.LastException))
                form.ShowDialog();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the designer container only when called from code, then lets the base form
        /// release its own panels and controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and adds them to the inherited panelMiddle and panelBottomLeft. It
        /// wires OK, Test Connection and both radio handlers, and adds no Click handler to Cancel.
        /// Each text box has a lower TabIndex than its radio button. Layout stays suspended until
        /// every child has been added.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonTestConnection = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.groupBoxConnectToDatabase = new System.Windows.Forms.GroupBox();
            this.radioButtonRemoteDatabase = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.textBoxRemoteDbServer = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.radioButtonLocalDatabase = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.textBoxLocalDbPath = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddle)).BeginInit();
            this.panelMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottomLeft)).BeginInit();
            this.panelBottomLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBoxConnectToDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Text = "Database Connection";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Values.ExtraText = "";
            this.buttonCancel.Values.Image = null;
            this.buttonCancel.Values.ImageStates.ImageCheckedNormal = null;
            this.buttonCancel.Values.ImageStates.ImageCheckedPressed = null;
            this.buttonCancel.Values.ImageStates.ImageCheckedTracking = null;
            this.buttonCancel.Values.Text = "Cancel";
            // 
            // buttonOk
            // 
            this.buttonOk.Values.ExtraText = "";
            this.buttonOk.Values.Image = null;
            this.buttonOk.Values.ImageStates.ImageCheckedNormal = null;
            this.buttonOk.Values.ImageStates.ImageCheckedPressed = null;
            this.buttonOk.Values.ImageStates.ImageCheckedTracking = null;
            this.buttonOk.Values.Text = "Ok";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // kryptonHeader1
            // 
            this.kryptonHeader1.HeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptonHeader1.Text = " Database Connection";
            this.kryptonHeader1.Values.Description = " ";
            this.kryptonHeader1.Values.Heading = " Database Connection";
            this.kryptonHeader1.Values.Image = null;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.groupBoxConnectToDatabase);
            this.panelMiddle.Size = new System.Drawing.Size(431, 195);
            // 
            // panelBottomLeft
            // 
            this.panelBottomLeft.Controls.Add(this.buttonTestConnection);
            // 
            // buttonTestConnection
            // 
            this.buttonTestConnection.AutoSize = true;
            this.buttonTestConnection.Location = new System.Drawing.Point(8, 15);
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.Size = new System.Drawing.Size(119, 23);
            this.buttonTestConnection.TabIndex = 0;
            this.buttonTestConnection.Text = "Test Connection";
            this.buttonTestConnection.Values.ExtraText = "";
            this.buttonTestConnection.Values.Image = null;
            this.buttonTestConnection.Values.ImageStates.ImageCheckedNormal = null;
            this.buttonTestConnection.Values.ImageStates.ImageCheckedPressed = null;
            this.buttonTestConnection.Values.ImageStates.ImageCheckedTracking = null;
            this.buttonTestConnection.Values.Text = "Test Connection";
            this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
            // 
            // groupBoxConnectToDatabase
            // 
            this.groupBoxConnectToDatabase.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxConnectToDatabase.Controls.Add(this.radioButtonRemoteDatabase);
            this.groupBoxConnectToDatabase.Controls.Add(this.textBoxRemoteDbServer);
            this.groupBoxConnectToDatabase.Controls.Add(this.radioButtonLocalDatabase);
            this.groupBoxConnectToDatabase.Controls.Add(this.textBoxLocalDbPath);
            this.groupBoxConnectToDatabase.Location = new System.Drawing.Point(12, 18);
            this.groupBoxConnectToDatabase.Name = "groupBoxConnectToDatabase";
            this.groupBoxConnectToDatabase.Size = new System.Drawing.Size(407, 171);
            this.groupBoxConnectToDatabase.TabIndex = 0;
            this.groupBoxConnectToDatabase.TabStop = false;
            this.groupBoxConnectToDatabase.Text = "Connect to database";
            // 
            // radioButtonRemoteDatabase
            // 
            this.radioButtonRemoteDatabase.AutoSize = true;
            this.radioButtonRemoteDatabase.Location = new System.Drawing.Point(6, 78);
            this.radioButtonRemoteDatabase.Name = "radioButtonRemoteDatabase";
            this.radioButtonRemoteDatabase.Size = new System.Drawing.Size(294, 17);
            this.radioButtonRemoteDatabase.TabIndex = 3;
            this.radioButtonRemoteDatabase.TabStop = true;
            this.radioButtonRemoteDatabase.Text = "Connect to a multi-user database server (Server name or IP Address)";
            this.radioButtonRemoteDatabase.CheckedChanged += new System.EventHandler(this.radioButtonRemoteDatabase_CheckedChanged);
            // 
            // textBoxRemoteDbServer
            // 
            this.textBoxRemoteDbServer.Location = new System.Drawing.Point(6, 101);
            this.textBoxRemoteDbServer.Name = "textBoxRemoteDbServer";
            this.textBoxRemoteDbServer.Size = new System.Drawing.Size(394, 20);
            this.textBoxRemoteDbServer.TabIndex = 2;
            // 
            // radioButtonLocalDatabase
            // 
            this.radioButtonLocalDatabase.AutoSize = true;
            this.radioButtonLocalDatabase.Location = new System.Drawing.Point(7, 20);
            this.radioButtonLocalDatabase.Name = "radioButtonLocalDatabase";
            this.radioButtonLocalDatabase.Size = new System.Drawing.Size(195, 17);
            this.radioButtonLocalDatabase.TabIndex = 1;
            this.radioButtonLocalDatabase.TabStop = true;
            this.radioButtonLocalDatabase.Text = "Connect to a single user local database file (file path)";
            this.radioButtonLocalDatabase.CheckedChanged += new System.EventHandler(this.radioButtonLocalDatabase_CheckedChanged);
            // 
            // textBoxLocalDbPath
            // 
            this.textBoxLocalDbPath.Location = new System.Drawing.Point(7, 43);
            this.textBoxLocalDbPath.Name = "textBoxLocalDbPath";
            this.textBoxLocalDbPath.Size = new System.Drawing.Size(394, 20);
            this.textBoxLocalDbPath.TabIndex = 0;
            // 
            // DatabaseConnectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 295);
            this.Name = "DatabaseConnectionForm";
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddle)).EndInit();
            this.panelMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelBottomLeft)).EndInit();
            this.panelBottomLeft.ResumeLayout(false);
            this.panelBottomLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxConnectToDatabase.ResumeLayout(false);
            this.groupBoxConnectToDatabase.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
