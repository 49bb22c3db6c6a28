// Stand-in for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), which no package registry
// serves. Only the types and members that the TelreRo dialogs use: each control is a thin subclass
// of the Windows Forms control it replaces, and the Values/State members set its text and font.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum LabelStyle { NormalControl, TitleControl, BoldControl, ItalicControl }

    public enum HeaderStyle { Primary, Secondary, DockActive, DockInactive, Form, Calendar, Custom1, Custom2 }

    public class KryptonForm : Form { }

    /// <summary>Holds the global palette in the toolkit; here it only joins the form's container.</summary>
    public class KryptonManager : Component
    {
        public KryptonManager(IContainer container) { container.Add(this); }
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A font setting of a palette state; setting it changes the owning control's font.</summary>
    public class PaletteText
    {
        private readonly Control owner;
        public PaletteText(Control owner) { this.owner = owner; }
        public Font Font { get { return owner.Font; } set { owner.Font = value; } }
    }

    public class PaletteContent
    {
        public PaletteContent(Control owner) { ShortText = new PaletteText(owner); }
        public PaletteText ShortText { get; private set; }
    }

    public class PaletteState
    {
        public PaletteState(Control owner) { ShortText = new PaletteText(owner); Content = new PaletteContent(owner); }
        public PaletteText ShortText { get; private set; }
        public PaletteContent Content { get; private set; }
    }

    /// <summary>The content values of a control; Text is the text the control shows.</summary>
    public class ContentValues
    {
        private readonly Control owner;
        public ContentValues(Control owner) { this.owner = owner; ImageStates = new ImageStates(); }
        public string Text { get { return owner.Text; } set { owner.Text = value; } }
        /// <summary>
        /// ExtraText and Image are kept but never drawn in this stub, unlike Krypton, which shows
        /// both beside the text.
        /// </summary>
        public string ExtraText { get; set; }
        public Image Image { get; set; }
        public ImageStates ImageStates { get; private set; }
    }

    public class ImageStates
    {
        public Image ImageCheckedNormal { get; set; }
        public Image ImageCheckedPressed { get; set; }
        public Image ImageCheckedTracking { get; set; }
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            AutoSize = true;
            BackColor = Color.Transparent;
            Values = new ContentValues(this);
            StateCommon = new PaletteState(this);
            StateNormal = new PaletteState(this);
        }
        /// <summary>
        /// LabelStyle is only stored in this stub, while Krypton uses it to pick the palette style
        /// that sets the label's look.
        /// </summary>
        public LabelStyle LabelStyle { get; set; }
        public ContentValues Values { get; private set; }
        public PaletteState StateCommon { get; private set; }
        public PaletteState StateNormal { get; private set; }
    }

    public class KryptonLinkLabel : KryptonLabel
    {
        public event EventHandler LinkClicked;

        public KryptonLinkLabel()
        {
            ForeColor = Color.Blue;
            Cursor = Cursors.Hand;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (LinkClicked != null)
                LinkClicked(this, e);
        }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ContentValues(this);
            StateCommon = new PaletteState(this);
        }
        public ContentValues Values { get; private set; }
        public PaletteState StateCommon { get; private set; }
    }

    public class KryptonRadioButton : RadioButton
    {
        public KryptonRadioButton()
        {
            AutoSize = true;
            Values = new ContentValues(this);
        }
        public ContentValues Values { get; private set; }
    }

    public class KryptonTextBox : TextBox { }

    public class KryptonComboBox : ComboBox { }

    public class KryptonBorderEdge : Control
    {
        public KryptonBorderEdge() { BackColor = SystemColors.ControlDark; }
    }

    /// <summary>The header's values: the heading in bold, the description beside it.</summary>
    public class HeaderValues
    {
        private readonly KryptonHeader owner;
        private string heading = string.Empty;
        private string description = string.Empty;
        public HeaderValues(KryptonHeader owner) { this.owner = owner; }
        public string Heading { get { return heading; } set { heading = value; owner.Invalidate(); } }
        public string Description { get { return description; } set { description = value; owner.Invalidate(); } }
        public Image Image { get; set; }
    }

    public class KryptonHeader : Control
    {
        public KryptonHeader()
        {
            Values = new HeaderValues(this);
            BackColor = Color.FromArgb(191, 219, 255);
            Font = new Font(SystemFonts.DefaultFont.FontFamily, 12F, FontStyle.Bold);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }
        /// <summary>
        /// HeaderStyle and Values.Image are only stored in this stub, while Krypton draws the
        /// header in that style and shows the image.
        /// </summary>
        public HeaderStyle HeaderStyle { get; set; }
        public HeaderValues Values { get; private set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Values.Heading + "  " + Values.Description, Font, ClientRectangle, ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
