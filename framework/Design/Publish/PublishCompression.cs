/*
 * A WinForms panel for picking audio compression: web, CD, or a custom bit rate chosen from a
 * fixed list with a slider. Settings travel as a small XML string. The XmlSettings setter loads
 * them into the radios and slider, and the getter rebuilds them. OptionChanged keeps the slider's
 * enabled state and the kbps label in step with the controls. ShowPublishCompression wraps the
 * panel in a modal dialog and hands back the XML only when the user presses OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Chooses the audio quality of published sound: optimised for the web, for a CD, or a custom bit
    /// rate. Its settings are an XML element "{prefix}publishcompression" with "option" and "bitrate".
    /// </summary>
    public class PublishCompression : UserControl
    {
        /// <summary>
        /// Slider positions map to these kbps values: index 0 is 16 and index 6 is 128. Only these
        /// rates can be loaded or saved.
        /// </summary>
        private static readonly int[] bitRates = new int[] { 16, 24, 32, 48, 64, 96, 128 };
        private readonly RadioButton radioWeb = new RadioButton();
        private readonly RadioButton radioCD = new RadioButton();
        private readonly RadioButton radioCustom = new RadioButton();
        private readonly TrackBar slider = new TrackBar();
        private readonly Label labelBitRate = new Label();
        /// <summary>
        /// The root element name is written back by the getter. Loading XML replaces it with the
        /// loaded root name, so settings keep their original element name.
        /// </summary>
        private string elementName = BaseTarget.GlobalAudioCompressionPrefix + "publishcompression";
        private IPublishTarget target;
        /// <summary>
        /// Also read by OptionChanged, so a disabled panel keeps its slider disabled even when
        /// Custom is chosen.
        /// </summary>
        private bool allowHitTest = true;

        public PublishCompression()
        {
            radioWeb.Text = "Optimized for the web (smaller files)";
            radioCD.Text = "Optimized for CD (better sound)";
            radioCustom.Text = "Custom:";
            RadioButton[] radios = new RadioButton[] { radioWeb, radioCD, radioCustom };
            for (int i = 0; i < radios.Length; i++)
            {
                // Stacks the radios 26 pixels apart, at y 8, 34 and 60. All sit in the same
                // container, so checking one clears the others.
                radios[i].Location = new Point(8, 8 + i * 26);
                radios[i].Size = new Size(300, 22);
                radios[i].CheckedChanged += new EventHandler(OptionChanged);
                Controls.Add(radios[i]);
            }
            slider.Location = new Point(24, 86);
            slider.Size = new Size(240, 40);
            slider.Minimum = 0;
            slider.Maximum = bitRates.Length - 1;
            // Starts at index 2, which is 32 kbps.
            slider.Value = 2;
            slider.ValueChanged += new EventHandler(OptionChanged);
            labelBitRate.Location = new Point(272, 90);
            labelBitRate.Size = new Size(80, 20);
            Controls.Add(slider);
            Controls.Add(labelBitRate);
            Size = new Size(360, 140);
            // Checking a radio raises OptionChanged, which fills the bitrate label for the first
            // time.
            radioWeb.Checked = true;
        }

        /// <summary>
        /// Shows the settings in a dialog; on OK the xml holds the settings chosen.
        /// </summary>
        public static DialogResult ShowPublishCompression(ref string xml, IPublishTarget target)
        {
            // Both using blocks dispose the form and the panel once the dialog closes.
            using (Form form = new Form())
            using (PublishCompression compression = new PublishCompression())
            {
                compression.Target = target;
                compression.XmlSettings = xml;
                compression.Dock = DockStyle.Top;
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.Location = new Point(196, 150);
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.Location = new Point(278, 150);
                form.Text = "Audio Quality";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(364, 184);
                form.Controls.Add(compression);
                form.Controls.Add(ok);
                form.Controls.Add(cancel);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                DialogResult result = form.ShowDialog(Form.ActiveForm);
                // On Cancel, the caller's xml is left unchanged.
                if (result == DialogResult.OK)
                    xml = compression.XmlSettings;
                return result;
            }
        }

        /// <summary>The target whose settings are edited; null for the settings of all targets.</summary>
        public IPublishTarget Target
        {
            get { return target; }
            set { target = value; }
        }

        /// <summary>Whether the options react to the mouse.</summary>
        public bool AllowHitTest
        {
            get { return allowHitTest; }
            set
            {
                allowHitTest = value;
                // Applies to every child control, including the label and slider.
                foreach (Control control in Controls)
                    control.Enabled = value;
            }
        }

        public Color SliderBackColor
        {
            get { return slider.BackColor; }
            set { slider.BackColor = value; }
        }

        /// <summary>
        /// The settings as XML; setting an empty string chooses the target's default (the CD option for
        /// a CD, else the web option) under the global name.
        /// </summary>
        public string XmlSettings
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement(elementName);
                XmlElement option = doc.CreateElement("option");
                // Custom wins over web only when CD is not checked. The bitrate is written for
                // every option, not only for custom.
                option.SetAttribute("value", radioCD.Checked ? "cd" : radioCustom.Checked ? "custom" : "web");
                root.AppendChild(option);
                XmlElement bitrate = doc.CreateElement("bitrate");
                bitrate.SetAttribute("value", bitRates[slider.Value].ToString());
                root.AppendChild(bitrate);
                return root.OuterXml;
            }
            set
            {
                // Starts from the web option, so an option element that is missing or unknown
                // loads as web.
                radioWeb.Checked = true;
                if (string.IsNullOrEmpty(value))
                {
                    // Empty input keeps the current elementName and slider position. It selects CD
                    // only when the target is a CDTargetContext.
                    radioCD.Checked = target is CDTargetContext;
                    return;
                }
                XmlDocument doc = new XmlDocument();
                // With no resolver, no external resources are resolved during loading. Malformed
                // XML makes LoadXml throw XmlException.
                doc.XmlResolver = null;
                doc.LoadXml(value);
                elementName = doc.DocumentElement.Name;
                XmlElement option = doc.DocumentElement.SelectSingleNode("option") as XmlElement;
                string o = option != null ? option.GetAttribute("value") : string.Empty;
                // Option values are compared case-insensitively, so "CD" and "Custom" also match.
                radioCD.Checked = string.Compare(o, "cd", true) == 0;
                radioCustom.Checked = string.Compare(o, "custom", true) == 0;
                XmlElement bitrate = doc.DocumentElement.SelectSingleNode("bitrate") as XmlElement;
                int rate;
                if (bitrate != null && int.TryParse(bitrate.GetAttribute("value"), out rate))
                {
                    // A rate outside the list, for example 40, leaves the slider where it was.
                    int index = Array.IndexOf(bitRates, rate);
                    if (index >= 0)
                        slider.Value = index;
                }
            }
        }

        /// <summary>
        /// Shared handler for all three radios and the slider, so the label always shows the rate
        /// at the slider's current index, even while the slider is disabled.
        /// </summary>
        private void OptionChanged(object sender, EventArgs e)
        {
            slider.Enabled = radioCustom.Checked && allowHitTest;
            labelBitRate.Text = bitRates[slider.Value] + " kbps";
        }
    }
}
