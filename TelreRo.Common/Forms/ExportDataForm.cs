/*
 * Collects export settings (record type, file format and target path) and reports the Export click
 * through ExportClicked, leaving the export itself to subscribers that read the public properties.
 * setDefaultFileName rebuilds the path whenever the record type or format changes, so such a
 * change replaces a typed or browsed path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

using TelreRo.Common;


namespace TelreRo.Common.Forms
{
	public class ExportDataForm : ThreePanelFormBase
	{

		/// <summary>
		/// InitializeComponent checks .csv before attaching its handler, so no event fires there;
		/// the explicit call then names the file from the still empty list, e.g. Not Selected.csv.
		/// </summary>
		public ExportDataForm()
		{
			InitializeComponent();

			this.Text = Application.ProductName;
			this.setDefaultFileName();

		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			} 
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonComboBoxRecordType = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.kryptonRadioButtonCSV = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.kryptonRadioButtonXLS = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.kryptonRadioButtonXML = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonTextBoxFileName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.kryptonButtonBrowse = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			((System.ComponentModel.ISupportInitialize)(this.panelMiddle)).BeginInit();
			this.panelMiddle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelBottomLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Values.ExtraText = "";
			this.labelTitle.Values.Image = null;
			this.labelTitle.Values.Text = "This is a long text title in the example.  This is a long text title in the exam" +
				"ple.  ";
			// 
			// buttonCancel
			// 
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Values.ExtraText = "";
			this.buttonCancel.Values.Image = null;
			this.buttonCancel.Values.ImageStates.ImageCheckedNormal = null;
			this.buttonCancel.Values.ImageStates.ImageCheckedPressed = null;
			this.buttonCancel.Values.ImageStates.ImageCheckedTracking = null;
			this.buttonCancel.Values.Text = "Cancel";
			// 
			// buttonOk
			// 
			this.buttonOk.TabIndex = 0;
			this.buttonOk.Text = "Export";
			this.buttonOk.Values.ExtraText = "";
			this.buttonOk.Values.Image = null;
			this.buttonOk.Values.ImageStates.ImageCheckedNormal = null;
			this.buttonOk.Values.ImageStates.ImageCheckedPressed = null;
			this.buttonOk.Values.ImageStates.ImageCheckedTracking = null;
			this.buttonOk.Values.Text = "Export";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// kryptonHeader1
			// 
			this.kryptonHeader1.HeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
			this.kryptonHeader1.Text = "Export Data";
			this.kryptonHeader1.Values.Description = " ";
			this.kryptonHeader1.Values.Heading = "Export Data";
			this.kryptonHeader1.Values.Image = null;
			// 
			// panelMiddle
			// 
			this.panelMiddle.Controls.Add(this.kryptonButtonBrowse);
			this.panelMiddle.Controls.Add(this.kryptonTextBoxFileName);
			this.panelMiddle.Controls.Add(this.kryptonLabel3);
			this.panelMiddle.Controls.Add(this.kryptonLabel2);
			this.panelMiddle.Controls.Add(this.groupBox1);
			this.panelMiddle.Controls.Add(this.kryptonComboBoxRecordType);
			this.panelMiddle.Controls.Add(this.kryptonLabel1);
			this.panelMiddle.Size = new System.Drawing.Size(431, 156);
			this.panelMiddle.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.TabIndex = 1;
			// 
			// kryptonLabel1
			// 
			this.kryptonLabel1.Location = new System.Drawing.Point(12, 19);
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.Size = new System.Drawing.Size(78, 16);
			this.kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.kryptonLabel1.TabIndex = 0;
			this.kryptonLabel1.Text = "Record Type:";
			this.kryptonLabel1.Values.ExtraText = "";
			this.kryptonLabel1.Values.Image = null;
			this.kryptonLabel1.Values.Text = "Record Type:";
			// 
			// kryptonComboBoxRecordType
			// 
			this.kryptonComboBoxRecordType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.kryptonComboBoxRecordType.DropDownWidth = 192;
			this.kryptonComboBoxRecordType.FormattingEnabled = false;
			this.kryptonComboBoxRecordType.Location = new System.Drawing.Point(96, 16);
			this.kryptonComboBoxRecordType.Name = "kryptonComboBoxRecordType";
			this.kryptonComboBoxRecordType.Size = new System.Drawing.Size(167, 20);
			this.kryptonComboBoxRecordType.TabIndex = 0;
			this.kryptonComboBoxRecordType.SelectedIndexChanged += new System.EventHandler(this.kryptonComboBoxRecordType_SelectedIndexChanged);
			// 
			// kryptonRadioButtonCSV
			// 
			this.kryptonRadioButtonCSV.Checked = true;
			this.kryptonRadioButtonCSV.Location = new System.Drawing.Point(6, 10);
			this.kryptonRadioButtonCSV.Name = "kryptonRadioButtonCSV";
			this.kryptonRadioButtonCSV.Size = new System.Drawing.Size(42, 16);
			this.kryptonRadioButtonCSV.TabIndex = 2;
			this.kryptonRadioButtonCSV.Text = ".csv";
			this.kryptonRadioButtonCSV.Values.ExtraText = "";
			this.kryptonRadioButtonCSV.Values.Image = null;
			this.kryptonRadioButtonCSV.Values.Text = ".csv";
			this.kryptonRadioButtonCSV.CheckedChanged += new System.EventHandler(this.kryptonRadioButtonCSV_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.kryptonRadioButtonXLS);
			this.groupBox1.Controls.Add(this.kryptonRadioButtonXML);
			this.groupBox1.Controls.Add(this.kryptonRadioButtonCSV);
			this.groupBox1.Location = new System.Drawing.Point(96, 42);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(167, 54);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// kryptonRadioButtonXLS
			// 
			this.kryptonRadioButtonXLS.Location = new System.Drawing.Point(71, 10);
			this.kryptonRadioButtonXLS.Name = "kryptonRadioButtonXLS";
			this.kryptonRadioButtonXLS.Size = new System.Drawing.Size(39, 16);
			this.kryptonRadioButtonXLS.TabIndex = 4;
			this.kryptonRadioButtonXLS.Text = ".xls";
			this.kryptonRadioButtonXLS.Values.ExtraText = "";
			this.kryptonRadioButtonXLS.Values.Image = null;
			this.kryptonRadioButtonXLS.Values.Text = ".xls";
			this.kryptonRadioButtonXLS.Visible = false;
			this.kryptonRadioButtonXLS.CheckedChanged += new System.EventHandler(this.kryptonRadioButtonXLS_CheckedChanged);
			// 
			// kryptonRadioButtonXML
			// 
			this.kryptonRadioButtonXML.Location = new System.Drawing.Point(6, 32);
			this.kryptonRadioButtonXML.Name = "kryptonRadioButtonXML";
			this.kryptonRadioButtonXML.Size = new System.Drawing.Size(43, 16);
			this.kryptonRadioButtonXML.TabIndex = 3;
			this.kryptonRadioButtonXML.Text = ".xml";
			this.kryptonRadioButtonXML.Values.ExtraText = "";
			this.kryptonRadioButtonXML.Values.Image = null;
			this.kryptonRadioButtonXML.Values.Text = ".xml";
			this.kryptonRadioButtonXML.CheckedChanged += new System.EventHandler(this.kryptonRadioButtonXML_CheckedChanged);
			// 
			// kryptonLabel2
			// 
			this.kryptonLabel2.Location = new System.Drawing.Point(12, 52);
			this.kryptonLabel2.Name = "kryptonLabel2";
			this.kryptonLabel2.Size = new System.Drawing.Size(76, 16);
			this.kryptonLabel2.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.kryptonLabel2.TabIndex = 4;
			this.kryptonLabel2.Text = "Data Format:";
			this.kryptonLabel2.Values.ExtraText = "";
			this.kryptonLabel2.Values.Image = null;
			this.kryptonLabel2.Values.Text = "Data Format:";
			// 
			// kryptonLabel3
			// 
			this.kryptonLabel3.Location = new System.Drawing.Point(12, 102);
			this.kryptonLabel3.Name = "kryptonLabel3";
			this.kryptonLabel3.Size = new System.Drawing.Size(65, 16);
			this.kryptonLabel3.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.kryptonLabel3.TabIndex = 5;
			this.kryptonLabel3.Text = "File Name:";
			this.kryptonLabel3.Values.ExtraText = "";
			this.kryptonLabel3.Values.Image = null;
			this.kryptonLabel3.Values.Text = "File Name:";
			// 
			// kryptonTextBoxFileName
			// 
			this.kryptonTextBoxFileName.Location = new System.Drawing.Point(96, 102);
			this.kryptonTextBoxFileName.Multiline = true;
			this.kryptonTextBoxFileName.Name = "kryptonTextBoxFileName";
			this.kryptonTextBoxFileName.Size = new System.Drawing.Size(239, 38);
			this.kryptonTextBoxFileName.TabIndex = 2;
			// 
			// kryptonButtonBrowse
			// 
			this.kryptonButtonBrowse.Location = new System.Drawing.Point(341, 102);
			this.kryptonButtonBrowse.Name = "kryptonButtonBrowse";
			this.kryptonButtonBrowse.Size = new System.Drawing.Size(76, 25);
			this.kryptonButtonBrowse.TabIndex = 3;
			this.kryptonButtonBrowse.Text = "Browse...";
			this.kryptonButtonBrowse.Values.ExtraText = "";
			this.kryptonButtonBrowse.Values.Image = null;
			this.kryptonButtonBrowse.Values.ImageStates.ImageCheckedNormal = null;
			this.kryptonButtonBrowse.Values.ImageStates.ImageCheckedPressed = null;
			this.kryptonButtonBrowse.Values.ImageStates.ImageCheckedTracking = null;
			this.kryptonButtonBrowse.Values.Text = "Browse...";
			this.kryptonButtonBrowse.Click += new System.EventHandler(this.kryptonButtonBrowse_Click);
			// 
			// ExportDataForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(431, 256);
			this.Name = "ExportDataForm";
			((System.ComponentModel.ISupportInitialize)(this.panelMiddle)).EndInit();
			this.panelMiddle.ResumeLayout(false);
			this.panelMiddle.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelBottomLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

		public string SelectedTemplateName
		{
			get
			{
				return "Default";
			}
		}

		public string SelectedRecordType
		{
			get
			{
			    if (this.kryptonComboBoxRecordType.SelectedItem != null)
					return this.kryptonComboBoxRecordType.SelectedItem.ToString();
				else
					return "Not Selected";
			}
			set
			{
				// A value not in the list gives IndexOf -1, which clears the selection, so the
				// getter then reports Not Selected.
				this.kryptonComboBoxRecordType.SelectedIndex = this.kryptonComboBoxRecordType.Items.IndexOf(value);
			}
		}

		/// <summary>
		/// The .xls button is hidden by the designer; Missing is returned when no button is
		/// checked.
		/// </summary>
		public string SelectedFileExtension
		{
			get
			{
				if (this.kryptonRadioButtonCSV.Checked)
					return ".csv";
				else if (this.kryptonRadioButtonXLS.Checked)
					return ".xls";
				else if (this.kryptonRadioButtonXML.Checked)
					return ".xml";
				else
					return "Missing";

			}
		}

		public string FullFilePathAndName
		{
			get
			{
				return this.kryptonTextBoxFileName.Text;
			}
			set
			{
				this.kryptonTextBoxFileName.Text = value;
			}
		}

		/// <summary>
		/// FileManager.UniqueFileName keeps the proposed name if no such file exists, otherwise it
		/// inserts 1, 2, ... before the extension; with Orders.csv and Orders1.csv present, the box
		/// gets Orders2.csv.
		/// </summary>
		private void setDefaultFileName()
		{
			string proposedFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + this.SelectedRecordType + this.SelectedFileExtension;
			this.FullFilePathAndName = FileManager.UniqueFileName(proposedFileName);
		}

		/// <summary>
		/// RecordTypes needs at least one item, because selecting index 0 in an empty list throws;
		/// that selection raises SelectedIndexChanged, which rebuilds the file name.
		/// </summary>
		public void LoadRecordTypes(object[] RecordTypes)
		{
			this.kryptonComboBoxRecordType.BeginUpdate();
			this.kryptonComboBoxRecordType.Items.Clear();
			this.kryptonComboBoxRecordType.Items.AddRange(RecordTypes);
			this.kryptonComboBoxRecordType.SelectedIndex = 0;
			this.kryptonComboBoxRecordType.EndUpdate();
		}

		
		/// <summary>
		/// Raised with null event args; the handler below does not check the path.
		/// </summary>
		public event EventHandler ExportClicked;
		private void buttonOk_Click(object sender, EventArgs e)
		{
			if (this.ExportClicked != null)
			{
				this.ExportClicked(this, null);
			}
		}

		/// <summary>
		/// A cancelled dialog keeps the current path, and DefaultExt is added when the chosen name
		/// has no extension.
		/// </summary>
		private void kryptonButtonBrowse_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog dlg = new SaveFileDialog();
			dlg.AddExtension = true;
			dlg.CheckPathExists = true;
			dlg.DefaultExt = this.SelectedFileExtension;

			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.kryptonTextBoxFileName.Text = dlg.FileName;
			}
			dlg.Dispose();

		}
		
		private void kryptonRadioButtonCSV_CheckedChanged(object sender, EventArgs e)
		{
			this.setDefaultFileName();
		}

		private void kryptonRadioButtonXML_CheckedChanged(object sender, EventArgs e)
		{
			this.setDefaultFileName();
		}

		private void kryptonRadioButtonXLS_CheckedChanged(object sender, EventArgs e)
		{
			this.setDefaultFileName();
		}

		private void kryptonComboBoxRecordType_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.setDefaultFileName();
		}
		

		private System.ComponentModel.IContainer components = null;

		private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxRecordType;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
		private System.Windows.Forms.GroupBox groupBox1;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButtonXLS;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButtonXML;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButtonCSV;
		private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowse;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxFileName;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
	}
}
