using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Shapes;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Decision
{
    /// <summary>
    /// The dialog that edits the feedback of one choice: its rich text and, where the quiz
    /// branches, the slide the player goes to next.
    /// </summary>
    public class DecisionLevelFeedback : BaseDialogForm
    {
        private readonly ConstantFontTextBox textBox = new ConstantFontTextBox();

        private DecisionLevelFeedback(string title, string prompt, Font bodyFont, string rtf, int lines)
        {
            Text = "Feedback";
            Title = string.IsNullOrEmpty(title) ? "Feedback" : title;
            Content = string.IsNullOrEmpty(prompt) ? "Enter the feedback shown for this choice." : prompt;
            ClientSize = new Size(460, 130 + 20 * Math.Max(lines, 2));
            textBox.Multiline = true;
            if (bodyFont != null)
                textBox.DisplayFont = bodyFont;
            textBox.Bounds = new Rectangle(12, informationPanel.Bottom + 8, ClientSize.Width - 24, ClientSize.Height - informationPanel.Bottom - bottomPanel.Height - 16);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            if (rtf != null && rtf.StartsWith("{\\rtf"))
                textBox.Rtf = rtf;
            else
                textBox.Text = rtf ?? string.Empty;
            Controls.Add(textBox);
            ActiveControl = textBox;
        }

        /// <summary>
        /// Shows the dialog for the feedback text rtf; returns true and the edited text when the
        /// user presses OK. audioGuid is the feedback's sound and branch where the player goes
        /// next among slides.
        /// </summary>
        public static bool Show(IWin32Window owner, ref string rtf, string title, string prompt, Font bodyFont, Project project, Slide slide, ref Guid audioGuid, IChoice choice, Branch branch, Slide[] slides, int lines)
        {
            // PENDING(job 10): the feedback's sound; PENDING(job 8): choosing the branch target.
            using (DecisionLevelFeedback dialog = new DecisionLevelFeedback(title, prompt, bodyFont, rtf, lines))
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return false;
                rtf = dialog.textBox.Rtf;
                return true;
            }
        }
    }
}
