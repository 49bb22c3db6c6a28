/*
 * A Label whose ForeColor can be switched to a fixed dark blue and back; switching on saves the
 * colour then in use, and switching off restores it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TelreRo.Common.Forms.Controls
{
    /// <summary>
    /// A label that can switch its ForeColor to an alternate colour and back.
    /// </summary>
    public class KZLabel : Label
    {
        private static readonly Color alternateForeColor = Color.DarkBlue;
        private Color normalForeColor;
        private bool useAlternateForeColor;

        public bool UseAlternateForeColor
        {
            get { return useAlternateForeColor; }
            set
            {
                // Only a real change acts: without this check, setting true twice would save dark
                // blue as the normal colour and lose the original one.
                if (value && !useAlternateForeColor)
                {
                    normalForeColor = this.ForeColor;
                    this.ForeColor = alternateForeColor;
                }
                else if (!value && useAlternateForeColor)
                {
                    // The colour saved at switch-on comes back, so a ForeColor set while the
                    // alternate is on is replaced here.
                    this.ForeColor = normalForeColor;
                }
                useAlternateForeColor = value;
            }
        }
    }
}
