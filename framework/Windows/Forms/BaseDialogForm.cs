using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Dialog with an information band at the top (Title, Content) and a bottom band holding a
    /// "learn more" help link and the OK and Cancel buttons.
    /// </summary>
    public class BaseDialogForm : BaseForm
    {
        protected PanelEx bottomPanel;
        protected ZaldarenButton okButton;
        protected ZaldarenButton cancelButton;
        protected InformationPanel informationPanel;
        protected LinkLabelEx learnMoreLabel;
        private string helptopic = string.Empty;
        private int helpindex;

        public BaseDialogForm()
        {
            bottomPanel = new PanelEx();
            okButton = new ZaldarenButton();
            cancelButton = new ZaldarenButton();
            informationPanel = new InformationPanel();
            learnMoreLabel = new LinkLabelEx();
            bottomPanel.SuspendLayout();
            SuspendLayout();

            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Height = 43;
            bottomPanel.Controls.Add(okButton);
            bottomPanel.Controls.Add(cancelButton);
            bottomPanel.Controls.Add(learnMoreLabel);

            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Size = new Size(75, 24);
            okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            okButton.BackColor = Color.White;
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Size = new Size(75, 24);
            cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelButton.BackColor = Color.White;

            // Top aligned and placed level with the buttons: Mono clips a link label's text aligned
            // in the middle.
            learnMoreLabel.Location = new Point(12, 15);
            learnMoreLabel.Size = new Size(300, 32);
            learnMoreLabel.TextAlign = ContentAlignment.TopLeft;
            learnMoreLabel.Visible = false;
            learnMoreLabel.Click += new EventHandler(learnMoreLabel_Click);

            bottomPanel.Width = ClientSize.Width;
            okButton.Location = new Point(bottomPanel.Width - 166, 10);
            cancelButton.Location = new Point(bottomPanel.Width - 86, 10);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(bottomPanel);
            Controls.Add(informationPanel);
            bottomPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>Bold heading of the information band.</summary>
        public string Title
        {
            get { return informationPanel.Title; }
            set { informationPanel.Title = value; }
        }

        /// <summary>Explanation under the heading.</summary>
        public string Content
        {
            get { return informationPanel.Content; }
            set { informationPanel.Content = value; }
        }

        /// <summary>Text of the help link; setting it shows the link.</summary>
        public string HelpLinkText
        {
            get { return learnMoreLabel.Text; }
            set
            {
                learnMoreLabel.Text = value;
                learnMoreLabel.Visible = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>Help topic opened by the link or F1; empty for none.</summary>
        public string HelpTopic
        {
            get { return helptopic; }
            set { helptopic = value ?? string.Empty; }
        }

        /// <summary>Index of the dialog's page in the help contents.</summary>
        public int HelpIndex
        {
            get { return helpindex; }
            set { helpindex = value; }
        }

        private void learnMoreLabel_Click(object sender, EventArgs e)
        {
            OnHelpRequested(new HelpEventArgs(MousePosition));
        }
    }
}
