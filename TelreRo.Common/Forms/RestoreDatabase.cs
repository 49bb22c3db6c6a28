/*
 * Lets the user pick a backup file and restore it over the current database through the static
 * gbak routines on FirebirdDatabase. The constructor stores the temp directory and extension, then
 * subscribes to the static success and failure events; FormClosing unsubscribes them. Browse fills
 * the text box from a file dialog. Restore asks for confirmation, calls RestoreViaGbak
 * synchronously with arguments chosen by database type, and shows a warning for file and path
 * exceptions. Once the user confirms, it always ends in the finally block that exits the
 * application. Outcome messages come from the gbak event handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelreRo.Common.DAL;

namespace TelreRo.Common.Forms
{
	/// <summary>
	/// Dialog that overwrites the current database from a gbak backup file. The application exits
	/// after any attempt, whether it succeeded or failed.
	/// </summary>
	public class RestoreDatabase : ThreePanelFormBase
	{
        /// <summary>
        /// Passed only to the server overload of RestoreViaGbak; the embedded branch ignores it.
        /// </summary>
        private string tempdirectory;
        /// <summary>
        /// Used both as the dialog's default extension and to build its single filter entry.
        /// </summary>
        private string defaultExtension;
            
        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowse;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonBorderEdge kryptonBorderEdge1;
        private ProgressBar progressBarBackup;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonCancel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRestore;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private System.Windows.Forms.TextBox textBoxBackupFile;
        private ComponentFactory.Krypton.Toolkit.KryptonButton buttonBrowse;
        private System.Windows.Forms.Label labelWarning;
    

        /// <summary>
        /// Both arguments are stored without checks. A null defaultExt makes the filter built in
        /// buttonBrowse_Click "Backup files (*)|*", because concatenating null yields an empty
        /// string.
        /// </summary>
        public RestoreDatabase(string tempDirectory, string defaultExt)
		{
			InitializeComponent();

            tempdirectory = tempDirectory;
            defaultExtension = defaultExt;

			// Replaces the designer's blank title with the product name. It must follow
			// InitializeComponent, or the designer value would overwrite it.
			this.Text = Application.ProductName;
             
            // The handlers are attached to static events, so they must be removed in FormClosing.
            // Otherwise the static event keeps this form alive and would show duplicate messages
            // on later restores.
            TelreRo.Common.DAL.FirebirdDatabase.GbakFailed += FirebirdDatabase_GbakRestoreFailed;
            TelreRo.Common.DAL.FirebirdDatabase.GbakSucceeded += FirebirdDatabase_GbakRestoreSucceeded;
		}

        /// <summary>
        /// Wired to the base form's buttonOk, labelled Restore, in InitializeComponent.
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            string msg = "This process will overwrite your existing database with the data in the backup file.  Do you want to continue?";
            string caption = "Overwite database?";

            // Answering No returns before the try, so the finally block and its exit are skipped
            // and the dialog stays open for another attempt.
            if (MessageBoxYesNoQuestion.Show(msg, caption) == DialogResult.No)
                return;
 
            try
            {
                // Lets the closing confirmation box repaint away before the blocking restore
                // starts on the UI thread.
                Application.DoEvents();
                // Only signals the wait. The restore runs on the UI thread, so the form cannot
                // respond until RestoreViaGbak returns or throws.
                Cursor.Current = Cursors.WaitCursor;

                // The embedded engine needs no offline step. A server database is taken offline
                // first and restored through the temp directory.
                if (TelreRo.Common.DAL.TelreRoDatabase.dbType == TelreRo.Common.DAL.DatabaseType.FirebirdEmbedded)
                    //Restore via gbak, passing the backup file name and database file path
                    TelreRo.Common.DAL.FirebirdDatabase.RestoreViaGbak(textBoxBackupFile.Text, TelreRo.Common.DAL.TelreRoDatabase.DatabasePath);
                else
                {
                    //Restore via gbak, which takes the database offline and back online itself
                    //(gfix refuses to shut down a database that is already offline), passing the
                    //backup file name, database file path, and what the temp directory to use
                    TelreRo.Common.DAL.FirebirdDatabase.RestoreViaGbak(textBoxBackupFile.Text, TelreRo.Common.DAL.TelreRoDatabase.DatabasePath, TelreRo.Common.DAL.TelreRoDatabase.DatabaseName, tempdirectory);
                }
            } // End try
            catch (System.IO.FileNotFoundException)
            {
                // These catches cover only the listed file and path exceptions. Any other
                // exception still runs the finally block and then propagates.
                MessageBoxWarning.Show("The file name was not found. Please enter a valid file name.", "Invalid file name");
            }
            catch (System.UnauthorizedAccessException)
            {
                MessageBoxWarning.Show("Windows has reported that access to this file name is denied.", "Unauthorized access");
            }
            catch (System.Security.SecurityException)
            {
                MessageBoxWarning.Show("Windows has reported that the caller does not have the required permission to this resource.", "Security exception");
            }
            catch (System.IO.PathTooLongException)
            {
                MessageBoxWarning.Show("The file path is too long. Please enter a valid file name.", "Invalid file name");
            }
            catch (System.NotSupportedException)
            {
                MessageBoxWarning.Show("Please enter a valid file name. Ensure the path does not contain a colon in the middle of the file name.", "Invalid file name");
            }
            catch (ArgumentException)
            {
                MessageBoxWarning.Show("The file name is empty, contains only white spaces, or contains invalid characters. Please enter a valid file name.", "Invalid file name");
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                MessageBoxWarning.Show("Please enter a valid directory.", "Invalid directory");
            }
            finally
            {
                // Restores the cursor before exiting, including when an uncaught exception is
                // propagating.
                Cursor.Current = Cursors.Default;

                // Exits unconditionally so the application never keeps using connections from
                // before the restore. The user has to restart to reconnect.
                Utilities.ExitApplication();
            }
        }

        /// <summary>
        /// Uses the plain MessageBox rather than the warning helper. The text repeats the product
        /// name that the constructor used as the window title.
        /// </summary>
        private void FirebirdDatabase_GbakRestoreSucceeded(object sender, EventArgs e)
        {
            MessageBox.Show("Restore succeeded.  Restart " + Application.ProductName + " to reconnect to the database.");
        }

        /// <summary>
        /// Receives failures through the static GbakFailed event, and only while this form is
        /// subscribed.
        /// </summary>
        private void FirebirdDatabase_GbakRestoreFailed(object sender, EventArgs e)
        {
            // The failure handler shows the event sender's ToString() as the message, so the
            // sender is expected to carry the error text.
            MessageBoxWarning.Show(sender.ToString(), "Restore failed");
        }

        /// <summary>
        /// Detaches from the static gbak events. See the constructor.
        /// </summary>
        private void RestoreDatabase_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes the same method groups the constructor added. Removing a handler that is no
            // longer attached does nothing, so a second close is harmless.
            TelreRo.Common.DAL.FirebirdDatabase.GbakFailed -= FirebirdDatabase_GbakRestoreFailed;
            TelreRo.Common.DAL.FirebirdDatabase.GbakSucceeded -= FirebirdDatabase_GbakRestoreSucceeded;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog after its result and file name have been read.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // File path
                dialog.DefaultExt = defaultExtension;
                // Builds a filter such as "Backup files (*.fbk)|*.fbk" when defaultExtension is
                // ".fbk". The extension is expected to include its leading dot.
                dialog.Filter = "Backup files (*" + defaultExtension + ")|*" + defaultExtension;
                dialog.Title = "Restore database from...";

                // Shown without an owner argument, so the dialog is modal to the active window.
                DialogResult result = dialog.ShowDialog();

                // Cancel leaves the text box unchanged, so a path typed or chosen earlier is kept.
                if (result == DialogResult.OK)
                    textBoxBackupFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Shows or hides the red warning about other users being connected during the restore.
        /// </summary>
        public bool DisplayWarning
        {
            // WinForms Visible also reflects the parents, so this returns false before the form is
            // shown, even after true was set.
            get { return labelWarning.Visible; }
            set { labelWarning.Visible = value; }
        }
        /// <summary>
        /// Releases the designer container before base disposal. Detaching from the gbak events
        /// happens in FormClosing, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is false on the finalizer path, where managed objects such as the
            // container must not be touched.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            // Always called, so the base form releases its own resources on both the Dispose and
            // finalizer paths.
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.kryptonButtonCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButtonRestore = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonBorderEdge1 = new ComponentFactory.Krypton.Toolkit.KryptonBorderEdge();
            this.kryptonButtonBrowse = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.progressBarBackup = new System.Windows.Forms.ProgressBar();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.textBoxBackupFile = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.labelWarning = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddle)).BeginInit();
            this.panelMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottomLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Size = new System.Drawing.Size(384, 50);
            this.labelTitle.Values.ExtraText = "";
            this.labelTitle.Values.Image = null;
            this.labelTitle.Values.Text = "This is a long text title in the example.  This is a long text title in the examp" +
    "le.  ";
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
            this.buttonOk.Text = "Restore";
            this.buttonOk.Values.ExtraText = "";
            this.buttonOk.Values.Image = null;
            this.buttonOk.Values.ImageStates.ImageCheckedNormal = null;
            this.buttonOk.Values.ImageStates.ImageCheckedPressed = null;
            this.buttonOk.Values.ImageStates.ImageCheckedTracking = null;
            this.buttonOk.Values.Text = "Restore";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // kryptonHeader1
            // 
            this.kryptonHeader1.HeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptonHeader1.Size = new System.Drawing.Size(384, 50);
            this.kryptonHeader1.Text = "Restore from backup file";
            this.kryptonHeader1.Values.Description = " ";
            this.kryptonHeader1.Values.Heading = "Restore from backup file";
            this.kryptonHeader1.Values.Image = null;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.labelWarning);
            this.panelMiddle.Controls.Add(this.kryptonLabel2);
            this.panelMiddle.Controls.Add(this.textBoxBackupFile);
            this.panelMiddle.Controls.Add(this.buttonBrowse);
            this.panelMiddle.Size = new System.Drawing.Size(384, 123);
            // 
            // panelBottomLeft
            // 
            this.panelBottomLeft.Size = new System.Drawing.Size(206, 48);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(206, 2);
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.kryptonPanel1);
            this.kryptonPanel.Controls.Add(this.kryptonButtonBrowse);
            this.kryptonPanel.Controls.Add(this.progressBarBackup);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 50);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(384, 123);
            this.kryptonPanel.TabIndex = 0;
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.kryptonButtonCancel);
            this.kryptonPanel1.Controls.Add(this.kryptonButtonRestore);
            this.kryptonPanel1.Controls.Add(this.kryptonBorderEdge1);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 75);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(384, 48);
            this.kryptonPanel1.TabIndex = 4;
            // 
            // kryptonButtonCancel
            // 
            this.kryptonButtonCancel.AutoSize = true;
            this.kryptonButtonCancel.Location = new System.Drawing.Point(302, 13);
            this.kryptonButtonCancel.Name = "kryptonButtonCancel";
            this.kryptonButtonCancel.Size = new System.Drawing.Size(69, 23);
            this.kryptonButtonCancel.TabIndex = 6;
            this.kryptonButtonCancel.Text = "Cancel";
            this.kryptonButtonCancel.Values.ExtraText = "";
            this.kryptonButtonCancel.Values.Image = null;
            this.kryptonButtonCancel.Values.ImageStates.ImageCheckedNormal = null;
            this.kryptonButtonCancel.Values.ImageStates.ImageCheckedPressed = null;
            this.kryptonButtonCancel.Values.ImageStates.ImageCheckedTracking = null;
            this.kryptonButtonCancel.Values.Text = "Cancel";
            // 
            // kryptonButtonRestore
            // 
            this.kryptonButtonRestore.AutoSize = true;
            this.kryptonButtonRestore.Location = new System.Drawing.Point(227, 13);
            this.kryptonButtonRestore.Name = "kryptonButtonRestore";
            this.kryptonButtonRestore.Size = new System.Drawing.Size(69, 23);
            this.kryptonButtonRestore.TabIndex = 5;
            this.kryptonButtonRestore.Text = "Restore";
            this.kryptonButtonRestore.Values.ExtraText = "";
            this.kryptonButtonRestore.Values.Image = null;
            this.kryptonButtonRestore.Values.ImageStates.ImageCheckedNormal = null;
            this.kryptonButtonRestore.Values.ImageStates.ImageCheckedPressed = null;
            this.kryptonButtonRestore.Values.ImageStates.ImageCheckedTracking = null;
            this.kryptonButtonRestore.Values.Text = "Restore";
            // 
            // kryptonBorderEdge1
            // 
            this.kryptonBorderEdge1.Dock = System.Windows.Forms.DockStyle.Top;
            this.kryptonBorderEdge1.Location = new System.Drawing.Point(0, 0);
            this.kryptonBorderEdge1.Name = "kryptonBorderEdge1";
            this.kryptonBorderEdge1.Size = new System.Drawing.Size(384, 1);
            this.kryptonBorderEdge1.TabIndex = 4;
            this.kryptonBorderEdge1.Text = "kryptonBorderEdge1";
            // 
            // kryptonButtonBrowse
            // 
            this.kryptonButtonBrowse.AutoSize = true;
            this.kryptonButtonBrowse.Location = new System.Drawing.Point(302, 52);
            this.kryptonButtonBrowse.Name = "kryptonButtonBrowse";
            this.kryptonButtonBrowse.Size = new System.Drawing.Size(69, 23);
            this.kryptonButtonBrowse.TabIndex = 1;
            this.kryptonButtonBrowse.Text = "Browse...";
            this.kryptonButtonBrowse.Values.ExtraText = "";
            this.kryptonButtonBrowse.Values.Image = null;
            this.kryptonButtonBrowse.Values.ImageStates.ImageCheckedNormal = null;
            this.kryptonButtonBrowse.Values.ImageStates.ImageCheckedPressed = null;
            this.kryptonButtonBrowse.Values.ImageStates.ImageCheckedTracking = null;
            this.kryptonButtonBrowse.Values.Text = "Browse...";
            // 
            // progressBarBackup
            // 
            this.progressBarBackup.Location = new System.Drawing.Point(13, 52);
            this.progressBarBackup.Name = "progressBarBackup";
            this.progressBarBackup.Size = new System.Drawing.Size(358, 23);
            this.progressBarBackup.TabIndex = 5;
            this.progressBarBackup.Visible = false;
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(15, 26);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(121, 16);
            this.kryptonLabel2.TabIndex = 5;
            this.kryptonLabel2.Text = "Select the backup file:";
            this.kryptonLabel2.Values.ExtraText = "";
            this.kryptonLabel2.Values.Image = null;
            this.kryptonLabel2.Values.Text = "Select the backup file:";
            // 
            // textBoxBackupFile
            // 
            this.textBoxBackupFile.Location = new System.Drawing.Point(18, 49);
            this.textBoxBackupFile.Name = "textBoxBackupFile";
            this.textBoxBackupFile.Size = new System.Drawing.Size(274, 20);
            this.textBoxBackupFile.TabIndex = 4;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.AutoSize = true;
            this.buttonBrowse.Location = new System.Drawing.Point(298, 46);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 3;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Values.ExtraText = "";
            this.buttonBrowse.Values.Image = null;
            this.buttonBrowse.Values.ImageStates.ImageCheckedNormal = null;
            this.buttonBrowse.Values.ImageStates.ImageCheckedPressed = null;
            this.buttonBrowse.Values.ImageStates.ImageCheckedTracking = null;
            this.buttonBrowse.Values.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelWarning
            // 
            this.labelWarning.BackColor = System.Drawing.Color.Transparent;
            this.labelWarning.ForeColor = System.Drawing.Color.Red;
            this.labelWarning.Location = new System.Drawing.Point(15, 78);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(356, 42);
            this.labelWarning.TabIndex = 6;
            this.labelWarning.Text = "Warning: To prevent database corruption, ensure that no other users are connected" +
    " to the database during the restore operation.";
            // 
            // RestoreDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 223);
            this.Controls.Add(this.kryptonPanel);
            this.Name = "RestoreDatabase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RestoreDatabase_FormClosing);
            this.Controls.SetChildIndex(this.kryptonPanel, 0);
            this.Controls.SetChildIndex(this.panelMiddle, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddle)).EndInit();
            this.panelMiddle.ResumeLayout(false);
            this.panelMiddle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottomLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.kryptonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
