/*
 * Tab page that edits the project's publish compression (quality) settings through a
 * PublishCompression control. The constructor reads the global audio compression XML from the
 * project's publish settings. If that is empty, it falls back to the last publish target's
 * compression, passed through EnsureGlobalCompressionPrefix. PersistSettings parses the whole
 * publish settings XML, replaces the compression section with the control's XML, and stores the
 * document's outer XML back on the project. A paint handler draws the section's group header.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Zaldaren;
using Zaldaren.Windows.Forms;
using Zaldaren.Drawing;
using Zaldaren.Design.Publish;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Forms
{
    public class qualityTab : Zaldaren.Quizmaker.Forms.basePropertiesTab
	{
		/// <summary>
		/// Designer component container, released in Dispose only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private Zaldaren.Design.Publish.PublishCompression publishCompression1;
        private Zaldaren.Windows.Forms.LabelEx labelQuality;

        public qualityTab() : this(null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public qualityTab(Quiz quiz) : base(quiz)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // paint the group header
            panelMain.Paint += new PaintEventHandler(panelMain_Paint);

            // set the slider color
            publishCompression1.SliderBackColor = Color.FromArgb(249, 250, 250);

            // get our settings; and set
            string compressionXml = PublishSetting.GetPublishCompressionXml(quiz.Project.PublishSettings, BaseTarget.GlobalAudioCompressionPrefix);
            // Fallback when the project has no global compression entry: the compression of the
            // last publish target is reused and handed to EnsureGlobalCompressionPrefix before
            // loading.
            if (String.IsNullOrEmpty(compressionXml))
            {
                compressionXml = PublishTarget.EnsureGlobalCompressionPrefix(PublishSetting.GetPublishCompressionXml(quiz.Project.PublishSettings, quiz.Project.PublishSetting.LastTargetPrefix));
            }
            // Assigning XmlSettings loads the stored compression values into the control.
            publishCompression1.XmlSettings = compressionXml;
        }

        /// <summary>
        /// Paint our main panel
        /// </summary>
        private void panelMain_Paint(object sender, PaintEventArgs e)
        {
            DrawingHelper.DrawGroupHeader(e.Graphics, labelQuality);
        }

        /// <summary>
        /// Save Changes to the dialogbox
        /// </summary>
        public override void PersistSettings()
        {
            // The base class settings are persisted before the compression XML is rewritten.
            base.PersistSettings();

            // persist the compression settings
            string settings = publishCompression1.XmlSettings;

            // get the outer XML
            string outerXml = quiz.Project.PublishSettings;

            // The full publish settings are reloaded as a document so that only the compression
            // part is replaced and everything else is kept. LoadXml throws an XmlException if
            // PublishSettings is not well-formed XML.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(outerXml);

            // set the compression
            PublishSetting.SetCompressionXml(doc, publishCompression1.XmlSettings);

            // set
            quiz.Project.PublishSettings = doc.OuterXml;
        }

        #region dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, while base.Dispose runs
            // in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.publishCompression1 = new Zaldaren.Design.Publish.PublishCompression();
            this.labelQuality = new Zaldaren.Windows.Forms.LabelEx();
            this.panelExTop.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.labelQuality);
            this.panelMain.Controls.Add(this.publishCompression1);
            // 
            // publishCompression1
            // 
            this.publishCompression1.AllowHitTest = true;
            this.publishCompression1.BackColor = System.Drawing.Color.Transparent;
            this.publishCompression1.ForeColor = System.Drawing.Color.Black;
            this.publishCompression1.Location = new System.Drawing.Point(4, 34);
            this.publishCompression1.Name = "publishCompression1";
            this.publishCompression1.Size = new System.Drawing.Size(360, 200);
            this.publishCompression1.TabIndex = 0;
            this.publishCompression1.Target = null;
            this.publishCompression1.XmlSettings = "";
            // 
            // labelQuality
            // 
            this.labelQuality.BackColor = System.Drawing.Color.Transparent;
            this.labelQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelQuality.Location = new System.Drawing.Point(24, 8);
            this.labelQuality.Name = "labelQuality";
            this.labelQuality.Size = new System.Drawing.Size(200, 23);
            this.labelQuality.TabIndex = 1;
            this.labelQuality.Text = "Quality";
            this.labelQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qualityTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "qualityTab";
            this.panelExTop.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
