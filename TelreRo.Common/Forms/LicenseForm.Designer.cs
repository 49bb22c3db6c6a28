namespace TelreRo.Common.Forms
{
    partial class LicenseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.kryptonManager = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.linkLabelCantFindKey = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.labelCantFindKey = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.labelHeader = new TelreRo.Common.Forms.Controls.KZLabel();
            this.linkLabelKeyHelp = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.labelCantEnterKey = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.linkLabelPurchase = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.labelPurchase = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBoxLicenseKey = new System.Windows.Forms.TextBox();
            this.buttonEnterLicenseKey = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.labelKeyInstructions = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.linkLabelCantFindKey);
            this.kryptonPanel.Controls.Add(this.labelCantFindKey);
            this.kryptonPanel.Controls.Add(this.labelHeader);
            this.kryptonPanel.Controls.Add(this.linkLabelKeyHelp);
            this.kryptonPanel.Controls.Add(this.labelCantEnterKey);
            this.kryptonPanel.Controls.Add(this.linkLabelPurchase);
            this.kryptonPanel.Controls.Add(this.labelPurchase);
            this.kryptonPanel.Controls.Add(this.pictureBox1);
            this.kryptonPanel.Controls.Add(this.textBoxLicenseKey);
            this.kryptonPanel.Controls.Add(this.buttonEnterLicenseKey);
            this.kryptonPanel.Controls.Add(this.labelKeyInstructions);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(399, 218);
            this.kryptonPanel.TabIndex = 0;
            // 
            // linkLabelCantFindKey
            // 
            this.linkLabelCantFindKey.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.linkLabelCantFindKey.Location = new System.Drawing.Point(258, 184);
            this.linkLabelCantFindKey.Name = "linkLabelCantFindKey";
            this.linkLabelCantFindKey.Size = new System.Drawing.Size(114, 18);
            this.linkLabelCantFindKey.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelCantFindKey.StateNormal.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelCantFindKey.TabIndex = 10;
            this.linkLabelCantFindKey.Text = "Click here for help";
            this.linkLabelCantFindKey.Values.ExtraText = "";
            this.linkLabelCantFindKey.Values.Image = null;
            this.linkLabelCantFindKey.Values.Text = "Click here for help";
            this.linkLabelCantFindKey.LinkClicked += new System.EventHandler(this.linkLabelLostKey_LinkClicked);
            // 
            // labelCantFindKey
            // 
            this.labelCantFindKey.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.labelCantFindKey.Location = new System.Drawing.Point(104, 186);
            this.labelCantFindKey.Name = "labelCantFindKey";
            this.labelCantFindKey.Size = new System.Drawing.Size(148, 16);
            this.labelCantFindKey.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCantFindKey.TabIndex = 9;
            this.labelCantFindKey.Text = "Can\'t find your license key?";
            this.labelCantFindKey.Values.ExtraText = "";
            this.labelCantFindKey.Values.Image = null;
            this.labelCantFindKey.Values.Text = "Can\'t find your license key?";
            // 
            // labelHeader
            // 
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeader.Location = new System.Drawing.Point(98, 0);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(271, 68);
            this.labelHeader.TabIndex = 8;
            this.labelHeader.Text = "Application";
            this.labelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelHeader.UseAlternateForeColor = false;
            // 
            // linkLabelKeyHelp
            // 
            this.linkLabelKeyHelp.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.linkLabelKeyHelp.Location = new System.Drawing.Point(258, 160);
            this.linkLabelKeyHelp.Name = "linkLabelKeyHelp";
            this.linkLabelKeyHelp.Size = new System.Drawing.Size(114, 18);
            this.linkLabelKeyHelp.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelKeyHelp.StateNormal.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelKeyHelp.TabIndex = 7;
            this.linkLabelKeyHelp.Text = "Click here for help";
            this.linkLabelKeyHelp.Values.ExtraText = "";
            this.linkLabelKeyHelp.Values.Image = null;
            this.linkLabelKeyHelp.Values.Text = "Click here for help";
            this.linkLabelKeyHelp.LinkClicked += new System.EventHandler(this.linkLabelKeyHelp_LinkClicked);
            // 
            // labelCantEnterKey
            // 
            this.labelCantEnterKey.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.labelCantEnterKey.Location = new System.Drawing.Point(97, 162);
            this.labelCantEnterKey.Name = "labelCantEnterKey";
            this.labelCantEnterKey.Size = new System.Drawing.Size(155, 16);
            this.labelCantEnterKey.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCantEnterKey.TabIndex = 6;
            this.labelCantEnterKey.Text = "Can\'t enter your license key?";
            this.labelCantEnterKey.Values.ExtraText = "";
            this.labelCantEnterKey.Values.Image = null;
            this.labelCantEnterKey.Values.Text = "Can\'t enter your license key?";
            // 
            // linkLabelPurchase
            // 
            this.linkLabelPurchase.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.linkLabelPurchase.Location = new System.Drawing.Point(258, 138);
            this.linkLabelPurchase.Name = "linkLabelPurchase";
            this.linkLabelPurchase.Size = new System.Drawing.Size(106, 18);
            this.linkLabelPurchase.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelPurchase.StateNormal.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelPurchase.TabIndex = 5;
            this.linkLabelPurchase.Text = "Click here to buy";
            this.linkLabelPurchase.Values.ExtraText = "";
            this.linkLabelPurchase.Values.Image = null;
            this.linkLabelPurchase.Values.Text = "Click here to buy";
            this.linkLabelPurchase.LinkClicked += new System.EventHandler(this.linkLabelPurchase_LinkClicked);
            // 
            // labelPurchase
            // 
            this.labelPurchase.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.labelPurchase.Location = new System.Drawing.Point(114, 140);
            this.labelPurchase.Name = "labelPurchase";
            this.labelPurchase.Size = new System.Drawing.Size(138, 16);
            this.labelPurchase.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPurchase.TabIndex = 4;
            this.labelPurchase.Text = "Don\'t have a license key?";
            this.labelPurchase.Values.ExtraText = "";
            this.labelPurchase.Values.Image = null;
            this.labelPurchase.Values.Text = "Don\'t have a license key?";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::TelreRo.Common.Properties.Resources.password;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(74, 68);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // textBoxLicenseKey
            // 
            this.textBoxLicenseKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLicenseKey.Location = new System.Drawing.Point(98, 93);
            this.textBoxLicenseKey.Name = "textBoxLicenseKey";
            this.textBoxLicenseKey.Size = new System.Drawing.Size(154, 22);
            this.textBoxLicenseKey.TabIndex = 0;
            this.textBoxLicenseKey.TextChanged += new System.EventHandler(this.textBoxLicenseKey_TextChanged);
            this.textBoxLicenseKey.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxLicenseKey_KeyUp);
            // 
            // buttonEnterLicenseKey
            // 
            this.buttonEnterLicenseKey.AutoSize = true;
            this.buttonEnterLicenseKey.Enabled = false;
            this.buttonEnterLicenseKey.Location = new System.Drawing.Point(258, 92);
            this.buttonEnterLicenseKey.Name = "buttonEnterLicenseKey";
            this.buttonEnterLicenseKey.Size = new System.Drawing.Size(111, 23);
            this.buttonEnterLicenseKey.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonEnterLicenseKey.TabIndex = 1;
            this.buttonEnterLicenseKey.Text = "Enter license key";
            this.buttonEnterLicenseKey.Values.ExtraText = "";
            this.buttonEnterLicenseKey.Values.Image = null;
            this.buttonEnterLicenseKey.Values.ImageStates.ImageCheckedNormal = null;
            this.buttonEnterLicenseKey.Values.ImageStates.ImageCheckedPressed = null;
            this.buttonEnterLicenseKey.Values.ImageStates.ImageCheckedTracking = null;
            this.buttonEnterLicenseKey.Values.Text = "Enter license key";
            this.buttonEnterLicenseKey.Click += new System.EventHandler(this.buttonEnterLicenseKey_Click);
            // 
            // labelKeyInstructions
            // 
            this.labelKeyInstructions.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.labelKeyInstructions.Location = new System.Drawing.Point(97, 71);
            this.labelKeyInstructions.Name = "labelKeyInstructions";
            this.labelKeyInstructions.Size = new System.Drawing.Size(157, 16);
            this.labelKeyInstructions.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelKeyInstructions.TabIndex = 0;
            this.labelKeyInstructions.Text = "Enter your license key below:";
            this.labelKeyInstructions.Values.ExtraText = "";
            this.labelKeyInstructions.Values.Image = null;
            this.labelKeyInstructions.Values.Text = "Enter your license key below:";
            // 
            // LicenseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 218);
            this.Controls.Add(this.kryptonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License Key";
            this.Load += new System.EventHandler(this.LicenseForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.kryptonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox textBoxLicenseKey;
        private ComponentFactory.Krypton.Toolkit.KryptonButton buttonEnterLicenseKey;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel labelKeyInstructions;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel labelCantEnterKey;
        private ComponentFactory.Krypton.Toolkit.KryptonLinkLabel linkLabelPurchase;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel labelPurchase;
        private ComponentFactory.Krypton.Toolkit.KryptonLinkLabel linkLabelKeyHelp;
        private TelreRo.Common.Forms.Controls.KZLabel labelHeader;
        private ComponentFactory.Krypton.Toolkit.KryptonLinkLabel linkLabelCantFindKey;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel labelCantFindKey;

    }
}
