using System.Windows.Forms;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// Cut, copy and paste of the text box that has the focus.
    /// </summary>
    public abstract class RibbonClipboardCommand : BaseCommand
    {
        protected RibbonClipboardCommand()
        {
            TrackChanges = false;
            Events |= ProjectEvent.SelectionChanged | ProjectEvent.ViewChanged;
        }

        /// <summary>The focused text box of the active form, or null.</summary>
        protected static TextBoxBase FocusedTextBox
        {
            get
            {
                Control control = Form.ActiveForm;
                while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
                    control = ((ContainerControl)control).ActiveControl;
                return control as TextBoxBase;
            }
        }
    }

    /// <summary>Cuts the selected text to the clipboard.</summary>
    public class RibbonCutCommand : RibbonClipboardCommand
    {
        public RibbonCutCommand()
        {
            Text = "Cut";
            Tooltip = "Cut (Ctrl+X)|Cut the selection to the clipboard.";
        }

        protected override void OnExecute(params object[] values)
        {
            if (FocusedTextBox != null)
                FocusedTextBox.Cut();
        }
    }

    /// <summary>Copies the selected text to the clipboard.</summary>
    public class RibbonCopyCommand : RibbonClipboardCommand
    {
        public RibbonCopyCommand()
        {
            Text = "Copy";
            Tooltip = "Copy (Ctrl+C)|Copy the selection to the clipboard.";
        }

        protected override void OnExecute(params object[] values)
        {
            if (FocusedTextBox != null)
                FocusedTextBox.Copy();
        }
    }

    /// <summary>Pastes the clipboard's text.</summary>
    public class RibbonPasteCommand : RibbonClipboardCommand
    {
        public RibbonPasteCommand()
        {
            Text = "Paste";
            Tooltip = "Paste (Ctrl+V)|Paste the clipboard's contents.";
        }

        protected override void OnExecute(params object[] values)
        {
            if (FocusedTextBox != null)
                FocusedTextBox.Paste();
        }
    }
}
