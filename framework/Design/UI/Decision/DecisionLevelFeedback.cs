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
        private readonly Label soundLabel = new Label();
        private readonly Project project;
        private Guid audioGuid;

        private DecisionLevelFeedback(string title, string prompt, Font bodyFont, string rtf, int lines, Project project, Guid audioGuid)
        {
            this.project = project;
            this.audioGuid = audioGuid;
            Text = "Feedback";
            Title = string.IsNullOrEmpty(title) ? "Feedback" : title;
            Content = string.IsNullOrEmpty(prompt) ? "Enter the feedback shown for this choice." : prompt;
            ClientSize = new Size(460, 160 + 20 * Math.Max(lines, 2));
            textBox.Multiline = true;
            if (bodyFont != null)
                textBox.DisplayFont = bodyFont;
            textBox.Bounds = new Rectangle(12, informationPanel.Bottom + 8, ClientSize.Width - 24, ClientSize.Height - informationPanel.Bottom - bottomPanel.Height - 46);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            if (rtf != null && rtf.StartsWith("{\\rtf"))
                textBox.Rtf = rtf;
            else
                textBox.Text = rtf ?? string.Empty;
            Controls.Add(textBox);
            // The feedback's sound: a sound file kept in the project's assets.
            int top = textBox.Bottom + 8;
            soundLabel.Bounds = new Rectangle(12, top + 4, 240, 20);
            soundLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Controls.Add(soundLabel);
            AddButton("&Sound...", 260, top, delegate
            {
                string path = Commands.Ribbon.RibbonInsertFileCommand.ChooseFile("Feedback Sound", "Sounds (*.mp3;*.wav)|*.mp3;*.wav|All Files (*.*)|*.*", "sound", Commands.Ribbon.RibbonInsertFileCommand.IsSound);
                if (path != null)
                    this.audioGuid = project.Assets.CreateAsset(path).Guid;
            });
            AddButton("&No Sound", 360, top, delegate { this.audioGuid = Guid.Empty; });
            ShowSound();
            ActiveControl = textBox;
        }

        private void AddButton(string text, int left, int top, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Bounds = new Rectangle(left, top, 88, 26);
            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button.Click += click;
            button.Click += delegate { ShowSound(); };
            Controls.Add(button);
        }

        private void ShowSound()
        {
            Asset asset = project != null && audioGuid != Guid.Empty ? project.Assets.FindAsset(audioGuid) : null;
            soundLabel.Text = "Sound: " + (asset != null ? asset.FileName : "none");
        }

        /// <summary>
        /// Shows the dialog for the feedback text rtf; returns true and the edited text when the
        /// user presses OK. audioGuid is the feedback's sound and branch where the player goes
        /// next among slides. A branch keeps only whether it goes to the end of the quiz, which the
        /// project sets on the last slide, so there is no target to choose here.
        /// </summary>
        public static bool Show(IWin32Window owner, ref string rtf, string title, string prompt, Font bodyFont, Project project, Slide slide, ref Guid audioGuid, IChoice choice, Branch branch, Slide[] slides, int lines)
        {
            using (DecisionLevelFeedback dialog = new DecisionLevelFeedback(title, prompt, bodyFont, rtf, lines, project, audioGuid))
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return false;
                rtf = dialog.textBox.Rtf;
                audioGuid = dialog.audioGuid;
                return true;
            }
        }
    }
}
