/*
 * Dialog explaining that a license key belongs to another product. The caller sets
 * LicensedSoftwareName and InstalledSoftwareName, and the message text is composed from them only
 * when the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelreRo.Common.Forms
{
    /// <summary>
    /// Tells the user that the key typed belongs to another product than the one installed.
    /// </summary>
    public class WrongKeyMessage : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        private Label labelMessage;
        private Button buttonOk;
        private string licensedSoftwareName;
        private string installedSoftwareName;

        public WrongKeyMessage()
        {
            this.labelMessage = new Label();
            this.labelMessage.Location = new Point(12, 12);
            this.labelMessage.Size = new Size(360, 80);
            this.labelMessage.Name = "labelMessage";
            this.buttonOk = new Button();
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(297, 100);
            this.buttonOk.Size = new Size(75, 25);
            this.buttonOk.Text = "Ok";
            // Enter closes the dialog through the Ok button, which returns DialogResult.OK from
            // ShowDialog.
            this.AcceptButton = this.buttonOk;
            this.ClientSize = new Size(384, 137);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wrong license key";
            // The text is built in the Load handler rather than here, so both names must be set
            // after construction and before the form is shown; a name still null then appears as
            // empty text.
            this.Load += new EventHandler(WrongKeyMessage_Load);
        }

        public string LicensedSoftwareName
        {
            get { return licensedSoftwareName; }
            set { licensedSoftwareName = value; }
        }

        public string InstalledSoftwareName
        {
            get { return installedSoftwareName; }
            set { installedSoftwareName = value; }
        }

        /// <summary>
        /// With LicensedSoftwareName "A" and InstalledSoftwareName "B", the label reads "The
        /// license key you entered is for A, but the software installed is B.", then a blank line,
        /// then "Install A to use this key, or enter the key for B."; long names must fit the fixed
        /// 360 by 80 label.
        /// </summary>
        private void WrongKeyMessage_Load(object sender, EventArgs e)
        {
            labelMessage.Text = "The license key you entered is for " + LicensedSoftwareName + ", but the software installed is "
                + InstalledSoftwareName + "." + Environment.NewLine + Environment.NewLine
                + "Install " + LicensedSoftwareName + " to use this key, or enter the key for " + InstalledSoftwareName + ".";
        }
    }
}
