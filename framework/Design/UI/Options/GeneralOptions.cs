/*
 * Builds the general options page in code and moves its state through XML elements. GetState
 * writes each check box and proxy field as a named element, with flags stored as "1" or "0".
 * SetState reads the same element names back, passing a default for each one. The server radio
 * button and EnableProxyBoxes keep the address and port boxes enabled only while a custom proxy
 * server is chosen.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Options
{
    /// <summary>
    /// The general options: checking for updates, uploading, prompts, spelling and the proxy used
    /// to reach the Internet.
    /// </summary>
    public class GeneralOptions : OptionPage
    {
        protected LabelEx labelOptions;
        protected CheckBoxEx checkBoxCheckUpdates;
        protected CheckBoxEx checkBoxManualUpload;
        protected ZaldarenButton buttonResetPrompts;
        protected LabelEx labelSpelling;
        protected ZaldarenButton buttonSpellingOptions;
        protected ZaldarenButton buttonAutoCorrectOptions;
        protected LabelEx labelProxySettings;
        protected RadioButtonEx radioButtonProxyIE;
        protected RadioButtonEx radioButtonProxyServer;
        protected LabelEx labelAddress;
        protected LabelEx labelPort;
        protected TextBox textBoxProxyAddress;
        protected TextBox textBoxProxyPort;

        public GeneralOptions()
        {
            InitializeComponent();
        }

        public GeneralOptions(OptionTab tab)
            : base(tab)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every control gets fixed bounds. The proxy boxes start disabled because the system-proxy
        /// option is checked and EnableProxyBoxes runs last.
        /// </summary>
        private void InitializeComponent()
        {
            labelOptions = NewLabel("Options", 24, 16, true);
            checkBoxCheckUpdates = new CheckBoxEx();
            checkBoxCheckUpdates.Text = "Check for updates automatically";
            checkBoxCheckUpdates.SetBounds(24, 40, 300, 24);
            checkBoxManualUpload = new CheckBoxEx();
            checkBoxManualUpload.Text = "Upload published files manually";
            checkBoxManualUpload.SetBounds(24, 64, 300, 24);
            buttonResetPrompts = NewButton("Reset Prompts", 24, 160);
            buttonResetPrompts.Click += delegate { Commands.DontShowAgainMessageBox.Reset(); };
            labelSpelling = NewLabel("Spelling", 24, 200, true);
            buttonSpellingOptions = NewButton("Spelling Options...", 24, 232);
            buttonAutoCorrectOptions = NewButton("AutoCorrect Options...", 192, 232);
            buttonSpellingOptions.Click += delegate { SpellingOptions.ShowOptions(); };
            buttonAutoCorrectOptions.Click += delegate { AutoCorrectOptions.ShowOptions(); };
            labelProxySettings = NewLabel("Proxy Settings", 24, 272, true);
            radioButtonProxyIE = new RadioButtonEx();
            radioButtonProxyIE.Text = "Use the system's proxy settings";
            radioButtonProxyIE.SetBounds(24, 304, 300, 24);
            radioButtonProxyIE.Checked = true;
            radioButtonProxyServer = new RadioButtonEx();
            radioButtonProxyServer.Text = "Use this proxy server:";
            radioButtonProxyServer.SetBounds(24, 328, 300, 24);
            radioButtonProxyServer.CheckedChanged += delegate { EnableProxyBoxes(); };
            labelAddress = NewLabel("Address:", 40, 360, false);
            labelPort = NewLabel("Port:", 40, 392, false);
            textBoxProxyAddress = new TextBox();
            textBoxProxyAddress.SetBounds(96, 360, 240, 20);
            textBoxProxyPort = new TextBox();
            textBoxProxyPort.SetBounds(96, 392, 64, 20);
            Controls.AddRange(new Control[] { labelOptions, checkBoxCheckUpdates, checkBoxManualUpload, buttonResetPrompts, labelSpelling, buttonSpellingOptions, buttonAutoCorrectOptions, labelProxySettings, radioButtonProxyIE, radioButtonProxyServer, labelAddress, labelPort, textBoxProxyAddress, textBoxProxyPort });
            Size = new Size(456, 440);
            EnableProxyBoxes();
        }

        private static LabelEx NewLabel(string text, int x, int y, bool bold)
        {
            LabelEx label = new LabelEx();
            label.Text = text;
            label.SetBounds(x, y, 300, 20);
            // Only the section headings are bold, in 8.25 point Tahoma.
            if (bold)
                label.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            return label;
        }

        private static ZaldarenButton NewButton(string text, int x, int y)
        {
            ZaldarenButton button = new ZaldarenButton();
            button.Text = text;
            button.SetBounds(x, y, 152, 24);
            return button;
        }

        private void EnableProxyBoxes()
        {
            // A single flag drives both boxes.
            textBoxProxyAddress.Enabled = textBoxProxyPort.Enabled = radioButtonProxyServer.Checked;
        }

        public override void GetState(XmlTextWriter writer)
        {
            // Flags are written as "1" or "0", the same strings SetState compares against.
            writer.WriteElementString("checkupdates", checkBoxCheckUpdates.Checked ? "1" : "0");
            writer.WriteElementString("manualupload", checkBoxManualUpload.Checked ? "1" : "0");
            // Only the server choice is stored; the system-proxy choice is its opposite.
            writer.WriteElementString("proxyserver", radioButtonProxyServer.Checked ? "1" : "0");
            writer.WriteElementString("proxyaddress", textBoxProxyAddress.Text);
            writer.WriteElementString("proxyport", textBoxProxyPort.Text);
        }

        public override void SetState(string state)
        {
            // checkupdates is the only flag given "1" as its default, so update checking starts on
            // while the others start off.
            checkBoxCheckUpdates.Checked = ReadState(state, "checkupdates", "1") == "1";
            checkBoxManualUpload.Checked = ReadState(state, "manualupload", "0") == "1";
            radioButtonProxyServer.Checked = ReadState(state, "proxyserver", "0") == "1";
            // Set explicitly so the pair stays exclusive, because setting one radio button to
            // false does not check the other.
            radioButtonProxyIE.Checked = !radioButtonProxyServer.Checked;
            textBoxProxyAddress.Text = ReadState(state, "proxyaddress", string.Empty);
            textBoxProxyPort.Text = ReadState(state, "proxyport", string.Empty);
            // Called even when the server option's Checked did not change, since in that case
            // CheckedChanged would not fire to update the boxes.
            EnableProxyBoxes();
        }
    }
}
