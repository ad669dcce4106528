// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System;
using System.Drawing;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A ribbon text entry hosting a Windows Forms text box; the box's text changes are raised
    /// as this widget's TextChanged.
    /// </summary>
    public class TextEntry : WidgetBase
    {
        private readonly System.Windows.Forms.TextBox textBox;

        public TextEntry(System.Windows.Forms.TextBox textBox)
        {
            this.textBox = textBox;
            textBox.Width = 130;
            textBox.TextChanged += delegate { OnTextChanged(EventArgs.Empty); };
            Controls.Add(textBox);
        }

        public System.Windows.Forms.TextBox TextBox
        {
            get { return textBox; }
        }

        public string TextBoxText
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The base constructor lays out before the text box is set.
            return textBox == null ? Size.Empty : textBox.Size + Padding.Size;
        }

        protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (textBox != null)
                textBox.Location = new Point(Padding.Left, Padding.Top);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
        }
    }
}
