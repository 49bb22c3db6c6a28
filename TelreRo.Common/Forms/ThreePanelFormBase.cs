/*
 * Base dialog laid out only by docking: a header on top, a bottom strip with a right-hand button
 * panel, and panelMiddle filling what is left for subclasses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TelreRo.Common.Forms
{
    /// <summary>
    /// Dialog base with three parts: a header on top, panelMiddle filled by the subclass, and a
    /// bottom strip with panelBottomLeft and panel1, which holds the Ok and Cancel buttons.
    /// Cancel closes the dialog with DialogResult.Cancel.
    /// </summary>
    public class ThreePanelFormBase : KryptonForm
    {
        protected KryptonHeader kryptonHeader1;
        protected KryptonLabel labelTitle;
        protected KryptonPanel panelMiddle;
        protected KryptonPanel panelBottomLeft;
        protected KryptonPanel panel1;
        protected KryptonButton buttonOk;
        protected KryptonButton buttonCancel;
        private KryptonPanel panelBottom;

        public ThreePanelFormBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// panelMiddle is added first because WinForms docks from the end of the Controls
        /// collection backwards, so the bottom strip and header claim their edges before the Fill
        /// panel takes the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.kryptonHeader1 = new KryptonHeader();
            this.labelTitle = new KryptonLabel();
            this.panelMiddle = new KryptonPanel();
            this.panelBottom = new KryptonPanel();
            this.panelBottomLeft = new KryptonPanel();
            this.panel1 = new KryptonPanel();
            this.buttonOk = new KryptonButton();
            this.buttonCancel = new KryptonButton();
            this.panelBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonHeader1: the visible title; labelTitle is kept behind it for the subclasses' text.
            // 
            this.kryptonHeader1.Dock = DockStyle.Top;
            this.kryptonHeader1.Size = new Size(431, 50);
            this.kryptonHeader1.Name = "kryptonHeader1";
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Visible = false;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Dock = DockStyle.Fill;
            this.panelMiddle.Name = "panelMiddle";
            // 
            // panelBottom: panelBottomLeft beside panel1 with the buttons
            // 
            this.panelBottom.Controls.Add(this.panelBottomLeft);
            this.panelBottom.Controls.Add(this.panel1);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Size = new Size(431, 50);
            this.panelBottom.Padding = new Padding(0, 2, 0, 0);
            this.panelBottom.Name = "panelBottom";
            this.panelBottomLeft.Dock = DockStyle.Fill;
            this.panelBottomLeft.Name = "panelBottomLeft";
            this.panel1.Controls.Add(this.buttonOk);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = DockStyle.Right;
            this.panel1.Size = new Size(178, 48);
            this.panel1.Name = "panel1";
            this.buttonOk.Location = new Point(12, 13);
            this.buttonOk.Size = new Size(75, 25);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Text = "Ok";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(93, 13);
            this.buttonCancel.Size = new Size(75, 25);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            // 
            // ThreePanelFormBase
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(431, 295);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.kryptonHeader1);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.panel1.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
