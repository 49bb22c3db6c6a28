/*
 * Shows a Yes/No question box and returns the clicked DialogResult; the private constructor
 * prevents instances.
 */
using System.Windows.Forms;

namespace TelreRo.Common.Forms
{
    public sealed class MessageBoxYesNoQuestion
	{
		MessageBoxYesNoQuestion() { }

        public static DialogResult Show(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
	}
}
