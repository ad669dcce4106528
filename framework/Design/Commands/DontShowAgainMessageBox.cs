/*
 * Shows a warning dialog built on the fly and, for each DontShowAgainSetting, remembers a
 * non-Cancel answer given while the box is ticked. The memory is a static dictionary, so it lasts
 * for the process and is shared by all callers until Reset clears it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// A warning with a "don't show this again" check box; once it is ticked the answer given is
    /// returned for that setting without asking again (for the rest of the session).
    /// </summary>
    public static class DontShowAgainMessageBox
    {
        /// <summary>
        /// Holds only OK, Yes or No answers; Cancel is never stored.
        /// </summary>
        private static readonly Dictionary<DontShowAgainSetting, DialogResult> answers = new Dictionary<DontShowAgainSetting, DialogResult>();

        /// <summary>Asks every question again (the options' Reset Prompts).</summary>
        public static void Reset()
        {
            answers.Clear();
        }

        /// <summary>True when the user chose OK.</summary>
        public static bool ShowWarningOKCancel(string text, DontShowAgainSetting setting)
        {
            // The check box text is fixed here. Cancel is never remembered, so a stored answer for
            // this kind of prompt always reads as OK.
            return Show(text, "Don't show this message again", setting, DialogResult.OK, DialogResult.Cancel) == DialogResult.OK;
        }

        public static DialogResult ShowWarningYesNoCancel(string text, string checkText, DontShowAgainSetting setting)
        {
            return Show(text, checkText, setting, DialogResult.Yes, DialogResult.No, DialogResult.Cancel);
        }

        private static DialogResult Show(string text, string checkText, DontShowAgainSetting setting, params DialogResult[] buttons)
        {
            DialogResult result;
            if (answers.TryGetValue(setting, out result))
                return result;
            // Declared outside the using block because its Checked state is read after the dialog
            // has closed.
            CheckBox check = new CheckBox();
            using (Form form = new Form())
            {
                form.Text = Application.ProductName;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                FlowLayoutPanel panel = new FlowLayoutPanel();
                panel.FlowDirection = FlowDirection.TopDown;
                panel.WrapContents = false;
                panel.AutoSize = true;
                panel.Padding = new Padding(8);
                Label label = new Label();
                label.Text = text;
                // The width is capped at 400 pixels, and a height of 0 means no limit, so long
                // text wraps instead of widening the dialog.
                label.MaximumSize = new Size(400, 0);
                label.AutoSize = true;
                check.Text = checkText;
                check.AutoSize = true;
                FlowLayoutPanel row = new FlowLayoutPanel();
                row.AutoSize = true;
                foreach (DialogResult answer in buttons)
                {
                    Button button = new Button();
                    // Button captions are the DialogResult names, such as OK, Yes, No and Cancel.
                    button.Text = answer.ToString();
                    button.DialogResult = answer;
                    row.Controls.Add(button);
                    if (answer == DialogResult.Cancel)
                        form.CancelButton = button;
                }
                // Enter picks the first button, which is OK or Yes. Esc and the title bar's close
                // button both give Cancel.
                form.AcceptButton = (IButtonControl)row.Controls[0];
                panel.Controls.AddRange(new Control[] { label, check, row });
                form.Controls.Add(panel);
                result = form.ShowDialog(Form.ActiveForm);
            }
            // Cancel is never remembered, so cancelling with the box ticked still asks again the
            // next time.
            if (check.Checked && result != DialogResult.Cancel)
                answers[setting] = result;
            return result;
        }
    }
}
