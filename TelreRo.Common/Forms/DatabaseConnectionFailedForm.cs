/*
 * A fixed-size dialog built in code that shows a heading and the failing exception's message in a
 * read-only scrolling box, closed by its single Ok button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelreRo.Common.Forms
{
    /// <summary>
    /// Shows why a database connection failed: the message of the exception handed in.
    /// </summary>
    public class DatabaseConnectionFailedForm : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        private Label labelHeading;
        private TextBox textBoxMessage;
        private Button buttonOk;

        /// <summary>
        /// The exception must not be null, because its Message is read while the controls are
        /// built; only the message is shown, not the exception type or stack trace.
        /// </summary>
        public DatabaseConnectionFailedForm(Exception exception)
        {
            this.labelHeading = new Label();
            this.labelHeading.Location = new Point(12, 12);
            this.labelHeading.Size = new Size(400, 20);
            this.labelHeading.Text = "Unable to connect to the database.";
            this.textBoxMessage = new TextBox();
            this.textBoxMessage.Location = new Point(12, 38);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.ReadOnly = true;
            this.textBoxMessage.ScrollBars = ScrollBars.Vertical;
            this.textBoxMessage.Size = new Size(400, 100);
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.Text = exception.Message;
            this.buttonOk = new Button();
            // DialogResult.OK on the button makes a click close a modal ShowDialog with that
            // result, and AcceptButton lets Enter do the same.
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(337, 148);
            this.buttonOk.Size = new Size(75, 25);
            this.buttonOk.Text = "Ok";
            this.AcceptButton = this.buttonOk;
            this.ClientSize = new Size(424, 185);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.textBoxMessage);
            this.Controls.Add(this.buttonOk);
            // The fixed border with no maximize or minimize keeps the hand-placed layout valid:
            // the box spans x 12 to 412 and the button 337 + 75 = 412, inside the 424 wide client
            // area.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Database connection failed";
        }
    }
}
