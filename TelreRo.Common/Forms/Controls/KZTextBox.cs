/*
 * TextBox subclass that screens typed characters and re-parses its text on validation according to
 * AllowKeysType, and highlights itself while it has focus. OnKeyPress drops characters that the
 * chosen type cannot contain. Every text change sets a flag that validateKeyType consumes, so
 * OnValidating parses only text that changed; a failed parse raises ValidationFailed and cancels
 * validation. OnEnter and OnLeave swap the background between FocusColor and NormalColor and, when
 * a StatusBar is assigned, show or clear StatusBarText on it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelreRo.Common.Forms.Controls
{
    public partial class KZTextBox : System.Windows.Forms.TextBox
    {
        private string statusbartext = string.Empty;
        private StatusBar statusbar;
        private int panelnumber;        
        /// <summary>
        /// Background applied on every Enter; unfocusedColor is put back on every Leave.
        /// </summary>
        private System.Drawing.Color focusColor = Color.FromArgb(255, 255, 192);
        private System.Drawing.Color unfocusedColor = Color.FromArgb(255, 255, 255);
        /// <summary>
        /// Any is the default, so out of the box neither the key filter nor the parse check
        /// applies.
        /// </summary>
        private EnforcedDataType enforceddatatype = EnforcedDataType.Any;
        /// <summary>
        /// Set by OnTextChanged and cleared by validateKeyType; starting false means validating an
        /// untouched box does no parsing.
        /// </summary>
        private bool textChangedSinceLastValidation = false;

        public KZTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container must be non-null, since Add is called on it before components are built.
        /// </summary>
        public KZTextBox(System.ComponentModel.IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            container.Add(this);
            InitializeComponent();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            switch (AllowKeysType)
            {
                case EnforcedDataType.Number:
            		// Backspace stays usable in Number mode. char.IsNumber accepts any Unicode
            		// numeric character, and the Int32.TryParse in validateKeyType rejects the ones
            		// it cannot read.
            		if ((e.KeyChar != (char)Keys.Back && (!char.IsNumber(e.KeyChar))))                        
                    { 
                        // Handled keeps the character out of the text, so anything other than
                        // Backspace or a numeric character is dropped.
                        e.Handled = true;
                    }
            	break;
                      
                case EnforcedDataType.Decimal:
                    // We want to only have one decimal either point or comma depending on the users Windows Regional Settings
                    // however we do not want to restrict people to only typing a comma or a point.
                    if (e.KeyChar == '.' && this.Text.IndexOf(".", 0) >= 0)
                    {
                        e.Handled = true; // only allow one point
                    }
                    if (e.KeyChar == ',' && this.Text.IndexOf(",", 0) >= 0)
                    {
                        e.Handled = true; // only allow one comma
                    }

                    // Now check to validate all the other characters
                    if (e.KeyChar != (char)Keys.Back && e.KeyChar != '.' && e.KeyChar != ',' && (!char.IsNumber(e.KeyChar)))
                    { 
                        // Backspace, point, comma and numeric characters pass this test, but a
                        // second point or comma already marked Handled above stays blocked,
                        // because Handled is never reset to false.
                        e.Handled = true; // only allow certain keys
                    }
                    break;

                // Any and any other enum value leave key handling entirely to the base TextBox.
                case EnforcedDataType.Any:
                    base.OnKeyPress(e);
                    break;

                default:
                    base.OnKeyPress(e);
                    break;
            }
        }

        /// <summary>
        /// Raised by validateKeyType with the Validating CancelEventArgs as its argument, just
        /// before the parse failure cancels validation.
        /// </summary>
        public event EventHandler ValidationFailed;

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
			// Any change sets this, whether typed, pasted or assigned in code, so text that
			// bypassed the key filter is still parsed on validation.
			textChangedSinceLastValidation = true;
        }

        /// <summary>
        /// Cancelling Validating keeps focus in the box; base.OnValidating, and with it any
        /// Validating handlers, runs only when the parse succeeds.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            if (validateKeyType(e))
            { 
              base.OnValidating(e);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns true without parsing when the text is unchanged or empty. For example, in Number
        /// mode pasted text "12a" fails Int32.TryParse, so ValidationFailed is raised and false is
        /// returned, while "42" returns true.
        /// </summary>
        private bool validateKeyType(System.EventArgs e)
        {
            if (!textChangedSinceLastValidation)
                return true;

            // Cleared before parsing, so after this call the flag is down whether the parse passed
            // or failed.
            textChangedSinceLastValidation = false;

            if (this.Text.Length > 0)
            {
                switch (AllowKeysType)
                {
                    case EnforcedDataType.Number:
                        {
                            int temp_int;

                            // Text beyond the Int32 range, such as 3000000000, fails here even
                            // though each of its keys passed the filter.
                            if (Int32.TryParse(this.Text, out temp_int) == false)
                            {
                                if (ValidationFailed != null)
                                    ValidationFailed(this, e);

                                return false;
                            }
                        }
                        break;

                    case EnforcedDataType.Decimal:
                        {
                            decimal decimal_temp;

                            // Decimal.TryParse reads the text with the current culture's
                            // separators, so whether it passes, and the value it gives, depend on
                            // the user's regional settings.
                            if (Decimal.TryParse(this.Text, out decimal_temp) == false)
                            {
                                if (ValidationFailed != null)
                                    ValidationFailed(this, e);

                                return false;
                            }
                        }
                        break;
                }
            }

            return true;
        }

        protected override void OnEnter(EventArgs e)
        {            
            base.OnEnter(e);

            // This overwrites BackColor, so a BackColor set elsewhere is lost after the first
            // focus; use FocusColor and NormalColor instead.
            this.BackColor = focusColor;

            if (statusbar != null)
            { 
                // This writes the StatusBar's own Text property.
                statusbar.Text = statusbartext;
            } 
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);


            this.BackColor = unfocusedColor;

            if (statusbar != null)
            { 
                statusbar.Text = string.Empty;
            }
        }

        [Description("The color of the text box when it has focus.")]
        [Category("Highlighting")]
        public Color FocusColor
        {
            get { return focusColor; }
            // A new value takes effect on the next Enter; the current background is not repainted.
            set { focusColor = value; }
        }

        [Description("The normal background color of the textbox.")]
        [Category("Highlighting")]
        public Color NormalColor
        {
            get { return unfocusedColor; }
            // A new value takes effect on the next Leave; the box's starting background is not
            // taken from it.
            set { unfocusedColor = value; }
        }

        [Description("A short summary to describe the field.")]
        [Category("Highlighting")]
        public string StatusBarText
        {
            get { return statusbartext; }
            set { statusbartext = value; }
        }

        [Description("The status bar which will display the status bar text")]
        [Category("Highlighting")]
        public StatusBar StatusBar
        {
            get { return statusbar; }
            set { statusbar = value; }
        }

        [Description("The panel number for the selected status bar")]
        [Category("Highlighting")]
        public int PanelNumber
        {
            get { return panelnumber; }
            set { panelnumber = value; }
        }

        [Description("The data type to be enforced.")]
        [Category("Validation")]
        public EnforcedDataType AllowKeysType
        {
            get { return this.enforceddatatype; }
            set { this.enforceddatatype = value; }
        }
    }
}
