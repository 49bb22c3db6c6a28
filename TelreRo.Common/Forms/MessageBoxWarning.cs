/*
 * Shows an OK-only message box with the warning icon; the private constructor leaves static use
 * only.
 */
using System.Windows.Forms;

namespace TelreRo.Common.Forms
{
    public sealed class MessageBoxWarning
	{
		MessageBoxWarning() { }

        public static DialogResult Show(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
	}
}
