/*
 * Shows a summary of the quiz being published as a column of labels with clickable values: title,
 * question counts, passing score, player template and audio quality. InitDialog pulls these from
 * the shared quiz project and the target's audio settings XML. Each link handler opens an editor
 * and then calls InitDialog again so the text reflects any change, and Reload does the same for
 * outside callers. The static helpers read and write one attribute in a root element, child
 * element and attribute layout, and the Word panel uses them to read its saved output type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Zaldaren.Windows.Forms;
using Zaldaren.Quizmaker.Commands;
using System.IO;
using Zaldaren.Design.Publish;

namespace Zaldaren.Quizmaker.Publish
{
    public class qmPublishProperties : PublishPropertiesBase
    {
        private Label labelQuestions;
        private Label labelQuality;
        private Label labelPlayerTemplates;
        private Label labelPassingScore;
        private Label labelQuestionsInfo;
        private LinkLabelEx linkLabelQuality;
        private LinkLabelEx linkLabelPlayerTemplate;
        private LinkLabelEx linkLabelPassingScore;
        private Label labelTitle;
        private LinkLabelEx linkLabelTitle;
        private System.ComponentModel.Container components = null;

        public qmPublishProperties()
        {
            InitializeComponent();
            this.InitDialog();
        }

        public qmPublishProperties(IPublishTarget target) : base(target)
        {
            InitializeComponent();
            this.InitDialog();

            // AO contexts drop the title row. This must come after InitializeComponent because
            // ShowTitle moves controls that method creates.
            if (target is Design.Publish.AOTargetContext)
            {
                ShowTitle(false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelQuestions = new System.Windows.Forms.Label();
            this.labelQuality = new System.Windows.Forms.Label();
            this.labelPlayerTemplates = new System.Windows.Forms.Label();
            this.labelPassingScore = new System.Windows.Forms.Label();
            this.labelQuestionsInfo = new System.Windows.Forms.Label();
            this.linkLabelQuality = new Zaldaren.Windows.Forms.LinkLabelEx();
            this.linkLabelPlayerTemplate = new Zaldaren.Windows.Forms.LinkLabelEx();
            this.linkLabelPassingScore = new Zaldaren.Windows.Forms.LinkLabelEx();
            this.linkLabelTitle = new Zaldaren.Windows.Forms.LinkLabelEx();
            this.labelTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelQuestions
            // 
            this.labelQuestions.AutoSize = true;
            this.labelQuestions.Location = new System.Drawing.Point(0, 24);
            this.labelQuestions.Name = "labelQuestions";
            this.labelQuestions.Size = new System.Drawing.Size(57, 13);
            this.labelQuestions.TabIndex = 2;
            this.labelQuestions.Text = "Questions:";
            // 
            // labelQuality
            // 
            this.labelQuality.AutoSize = true;
            this.labelQuality.Location = new System.Drawing.Point(0, 96);
            this.labelQuality.Name = "labelQuality";
            this.labelQuality.Size = new System.Drawing.Size(42, 13);
            this.labelQuality.TabIndex = 8;
            this.labelQuality.Text = "Quality:";
            // 
            // labelPlayerTemplates
            // 
            this.labelPlayerTemplates.AutoSize = true;
            this.labelPlayerTemplates.Location = new System.Drawing.Point(0, 72);
            this.labelPlayerTemplates.Name = "labelPlayerTemplates";
            this.labelPlayerTemplates.Size = new System.Drawing.Size(86, 13);
            this.labelPlayerTemplates.TabIndex = 6;
            this.labelPlayerTemplates.Text = "Player Template:";
            // 
            // labelPassingScore
            // 
            this.labelPassingScore.AutoSize = true;
            this.labelPassingScore.Location = new System.Drawing.Point(0, 48);
            this.labelPassingScore.Name = "labelPassingScore";
            this.labelPassingScore.Size = new System.Drawing.Size(78, 13);
            this.labelPassingScore.TabIndex = 4;
            this.labelPassingScore.Text = "Passing Score:";
            // 
            // labelQuestionsInfo
            // 
            this.labelQuestionsInfo.Location = new System.Drawing.Point(104, 24);
            this.labelQuestionsInfo.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelQuestionsInfo.Name = "labelQuestionsInfo";
            this.labelQuestionsInfo.Size = new System.Drawing.Size(248, 16);
            this.labelQuestionsInfo.TabIndex = 3;
            this.labelQuestionsInfo.Click += new System.EventHandler(this.labelQuestionsInfo_Click);
            // 
            // linkLabelQuality
            // 
            this.linkLabelQuality.AutoSize = true;
            this.linkLabelQuality.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelQuality.Command = null;
            this.linkLabelQuality.Image = null;
            this.linkLabelQuality.LeftMargin = 0;
            this.linkLabelQuality.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelQuality.Location = new System.Drawing.Point(104, 96);
            this.linkLabelQuality.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.linkLabelQuality.Name = "linkLabelQuality";
            this.linkLabelQuality.Size = new System.Drawing.Size(250, 16);
            this.linkLabelQuality.TabIndex = 9;
            this.linkLabelQuality.Click += new System.EventHandler(this.ShowCompressionDialog);
            // 
            // linkLabelPlayerTemplate
            // 
            this.linkLabelPlayerTemplate.AutoSize = true;
            this.linkLabelPlayerTemplate.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelPlayerTemplate.Command = null;
            this.linkLabelPlayerTemplate.Image = null;
            this.linkLabelPlayerTemplate.LeftMargin = 0;
            this.linkLabelPlayerTemplate.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelPlayerTemplate.Location = new System.Drawing.Point(104, 72);
            this.linkLabelPlayerTemplate.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.linkLabelPlayerTemplate.Name = "linkLabelPlayerTemplate";
            this.linkLabelPlayerTemplate.Size = new System.Drawing.Size(250, 16);
            this.linkLabelPlayerTemplate.TabIndex = 7;
            this.linkLabelPlayerTemplate.Click += new System.EventHandler(this.ShowPlayerTemplates);
            // 
            // linkLabelPassingScore
            // 
            this.linkLabelPassingScore.AutoSize = true;
            this.linkLabelPassingScore.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelPassingScore.Command = null;
            this.linkLabelPassingScore.Image = null;
            this.linkLabelPassingScore.LeftMargin = 0;
            this.linkLabelPassingScore.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelPassingScore.Location = new System.Drawing.Point(104, 48);
            this.linkLabelPassingScore.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.linkLabelPassingScore.Name = "linkLabelPassingScore";
            this.linkLabelPassingScore.Size = new System.Drawing.Size(250, 16);
            this.linkLabelPassingScore.TabIndex = 5;
            this.linkLabelPassingScore.Click += new System.EventHandler(this.ChangePassingScore);
            // 
            // linkLabelTitle
            // 
            this.linkLabelTitle.AutoSize = true;
            this.linkLabelTitle.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelTitle.Command = null;
            this.linkLabelTitle.Image = null;
            this.linkLabelTitle.LeftMargin = 0;
            this.linkLabelTitle.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelTitle.Location = new System.Drawing.Point(104, 0);
            this.linkLabelTitle.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.linkLabelTitle.Name = "linkLabelTitle";
            this.linkLabelTitle.Size = new System.Drawing.Size(250, 16);
            this.linkLabelTitle.TabIndex = 1;
            this.linkLabelTitle.Click += new System.EventHandler(this.ShowChangeNameDialog);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(0, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(54, 13);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Quiz Title:";
            // 
            // qmPublishProperties
            // 
            this.Controls.Add(this.linkLabelTitle);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.linkLabelPassingScore);
            this.Controls.Add(this.linkLabelPlayerTemplate);
            this.Controls.Add(this.linkLabelQuality);
            this.Controls.Add(this.labelQuestionsInfo);
            this.Controls.Add(this.labelPassingScore);
            this.Controls.Add(this.labelPlayerTemplates);
            this.Controls.Add(this.labelQuality);
            this.Controls.Add(this.labelQuestions);
            this.Name = "qmPublishProperties";
            this.Size = new System.Drawing.Size(368, 120);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Rebuilds every displayed value from current project state, so calling it again after any
        /// edit is enough to refresh the panel.
        /// </summary>
        private void InitDialog()
        {
            this.linkLabelTitle.Text = Quizmaker.Quiz.Quizproject.Properties.Title;

            int count = Quizmaker.Quiz.Quizproject.PublishQuestionCount;
            int publishCount = Quizmaker.Quiz.Quizproject.PublishQuestionDisplayedCount;

            // Only a count of exactly 1 uses the singular, so 0 reads "0 Questions".
            string s = count == 1 ? "Question" : "Questions";

            // When fewer questions are shown than exist, both numbers appear. For example, count
            // 20 and publishCount 10 gives "20 Questions (10 presented to user)", while 1 and 1
            // gives "1 Question".
            if (count != publishCount)
                this.labelQuestionsInfo.Text = string.Format("{0} {1} ({2} presented to user)", count, s, publishCount);
            else
                this.labelQuestionsInfo.Text = string.Format("{0} {1}", count, s);


            // Without a target UI there are no audio settings to read, so the quality link is left
            // blank.
            this.linkLabelQuality.Text = Target.UI != null ? this.GetOptimizationString(Target.UI.AudioSettingsXml) : string.Empty;

            // Surveys have no passing score, so the link shows "Survey" instead of a percentage.
            if (Quizmaker.Quiz.Quizproject.Properties.IsSurvey)
                this.linkLabelPassingScore.Text = "Survey";
            else
                this.linkLabelPassingScore.Text = string.Format("{0}%", Quizmaker.Quiz.Quizproject.Properties.PassingScore);

            this.linkLabelPlayerTemplate.Text = Quizmaker.Quiz.Project.PlayerTemplate.Name;
        }

        /// <summary>
        /// Maps the stored compression option to a display string, comparing case-insensitively.
        /// "cd" and "custom" get their own strings, and any other value falls to the web string.
        /// When the value is missing or the XML can't be read, CD contexts show the CD string and
        /// every other target shows the web string.
        /// </summary>
        private string GetOptimizationString(string xml)
        {
            string o = GetAttribValue(xml, BaseTarget.GlobalAudioCompressionPrefix + "publishcompression", "option", "value");
            if (string.IsNullOrEmpty(o))
            {
                if (Target is CDTargetContext)
                    return Zaldaren.Resources.StockResources.GetString(Zaldaren.Resources.StockStrings.OptionsOptimizedForCD);
                return Zaldaren.Resources.StockResources.GetString(Zaldaren.Resources.StockStrings.OptionsOptimizedForWebSelected);
            }

            else if (string.Compare(o, "cd", true) == 0)
                return Zaldaren.Resources.StockResources.GetString(Zaldaren.Resources.StockStrings.OptionsOptimizedForCD);

            else if (string.Compare(o, "custom", true) == 0)
                return Zaldaren.Resources.StockResources.GetString(Zaldaren.Resources.StockStrings.CustomCompressionSettings);

            else // must be web
                return Zaldaren.Resources.StockResources.GetString(Zaldaren.Resources.StockStrings.OptionsOptimizedForWebSelected);
        }

        /// <summary>
        /// Converts the saved Word output option to a drop-down index. "full" gives 0 and
        /// "questions" gives 1, case-insensitively. Empty XML, a missing or unknown value, or XML
        /// that fails to parse all give 0.
        /// </summary>
        public static int GetWordPublishIndex(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return 0;
            string o = GetAttribValue(xml, "publishtoword", "option", "value");
            if (string.IsNullOrEmpty(o))
                return 0;
            else if (string.Compare(o, "full", true) == 0)
                return 0;
            else if (string.Compare(o, "questions", true) == 0)
                return 1;
            return 0;

        }

        /// <summary>
        /// this will return true if a node has the specific attrib
        /// </summary>
        public static bool HasAttributeNode(XmlNode node, string attribname)
        {
            // A null node or empty name yields false. Names are compared exactly, so the match is
            // case-sensitive.
            if (node != null && !string.IsNullOrEmpty(attribname))
            {
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    if (node.Attributes[i].Name == attribname)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns an attribute value specified by the paramaters sent in. If the attribute is not present then 
        /// string.Empty is returned.
        /// </summary>
        /// <param name="xml">The xml document that represents the state.</param>
        /// <param name="rootnodename">The root node element that contains the option node.</param>
        /// <param name="subnodename">The node name that contains the attribute we want</param>
        /// <param name="attribname">The name of the attribute.</param>
        public static string GetAttribValue(string xml, string rootnodename, string subnodename, string attribname)
        {
            string val = string.Empty;

            XmlDocument xd = new XmlDocument();
            // Clearing the resolver keeps LoadXml from fetching external resources such as DTDs
            // referenced by the document.
            xd.XmlResolver = null;

            try
            {
                xd.LoadXml(xml);
                // A bare name selects a direct child of the document element. If none matches, the
                // root itself is used when it has that name, so both
                // <state><publishtoword><option/></publishtoword></state> and
                // <publishtoword><option/></publishtoword> are found.
                XmlNode oNode = xd.DocumentElement.SelectSingleNode(rootnodename);
                if (oNode == null && xd.DocumentElement.Name == rootnodename)
                    oNode = xd.DocumentElement;
                if (oNode != null)
                {
                    XmlNode optionNode = oNode.SelectSingleNode(subnodename);
                    // Checking first avoids dereferencing a missing node or attribute, leaving val
                    // empty in those cases.
                    if (HasAttributeNode(optionNode, attribname))
                        val = optionNode.Attributes[attribname].Value;
                    optionNode = null;
                    oNode = null;
                }
            }
            catch
            {
            }
            xd = null;
            // Any exception inside the try, for instance from empty or malformed XML, is
            // swallowed, so callers always get either the value or string.Empty.
            return val;
        }

        /// <summary>
        /// This will set an attribute in an xml tree based on parameters sent in. If the rootnode, subnode 
        /// and attribute names are not present, they will be created. Use this to set
        /// custom property information.
        /// </summary>
        public static void SetAttribValue(ref string xml, string rootnodename, string subnodename, string attribname, string value)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;

            try
            {
                // Parsing needs an existing document element. For empty or malformed input the
                // exception is swallowed and xml is returned unchanged.
                xd.LoadXml(xml);
                XmlNode oNode = xd.DocumentElement.SelectSingleNode(rootnodename);
                if (oNode == null && xd.DocumentElement.Name == rootnodename)
                    oNode = xd.DocumentElement;
                // A missing root-named element is appended under the document element rather than
                // replacing it.
                if (oNode == null)
                    oNode = xd.DocumentElement.AppendChild(xd.CreateElement(rootnodename));

                if (oNode != null)
                {
                    XmlNode optionNode = oNode.SelectSingleNode(subnodename);
                    if (optionNode == null)
                        optionNode = oNode.AppendChild(xd.CreateElement(subnodename));
                    if (!HasAttributeNode(optionNode, attribname))
                        optionNode.Attributes.Append(xd.CreateAttribute(attribname));
                    // Rechecked after the append so the value is written only once the attribute
                    // exists. xml is reassigned only on this path, so a failure before here leaves
                    // the caller's string as it was.
                    if (HasAttributeNode(optionNode, attribname))
                    {
                        optionNode.Attributes[attribname].Value = value.ToString();
                        xml = SaveXml(xd);
                    }
                    optionNode = null;
                    oNode = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Serializes the document back to a string so SetAttribValue can return the edited XML
        /// through its ref parameter.
        /// </summary>
        public static string SaveXml(XmlDocument xd)
        {
            // Save to the string data type
            StringBuilder sb = new StringBuilder();
            using (StringWriter stringWriter = new StringWriter(sb))
            using (XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter))
            {
                xmlTextWriter.Formatting = Formatting.Indented;
                xd.Save(stringWriter);
                return stringWriter.ToString();
            }
        }

        private void ShowCompressionDialog(object sender, EventArgs e)
        {
            // The dialog edits xml in place through ref. An empty string is passed when there is
            // no UI to hold the settings.
            string xml = Target.UI != null ? Target.UI.AudioSettingsXml : string.Empty;
            // The result is stored only on OK and only when a UI exists. The project is then
            // marked dirty so the new settings get saved, and the labels are refreshed.
            if (PublishCompression.ShowPublishCompression(ref xml, Target) == DialogResult.OK && Target.UI != null)
            {
                Target.UI.AudioSettingsXml = xml;
                Quizmaker.Quiz.Project.MakeDirty();
                InitDialog();
            }
        }

        private void ShowPlayerTemplates(object sender, EventArgs e)
        {
            // The manager runs to completion before InitDialog, so the template name shown
            // afterwards is the one just chosen.
            Command.PlayerTemplateManager.Execute();
            InitDialog();
        }

        private void ChangePassingScore(object sender, EventArgs e)
        {
            // Passing score and title are both edited through the quiz properties command with
            // argument 0, then the panel is refreshed.
            Command.QuizProperties.Execute(0);
            InitDialog();
        }

        private void ShowChangeNameDialog(object sender, EventArgs e)
        {
            Command.QuizProperties.Execute(0);
            InitDialog();
        }

        /// <summary>
        /// Rows sit 24 pixels apart (0, 24, 48, 72, 96), so hiding the title moves each remaining
        /// row up one slot and shrinks the panel from 120 to 96 high. Only false moves anything;
        /// true just shows the row without shifting controls back.
        /// </summary>
        public void ShowTitle(bool value)
        {
            this.labelTitle.Visible = value;
            this.linkLabelTitle.Visible = value;

            if (!value)
            {
                this.labelQuestions.Top -= 24;
                this.labelQuality.Top -= 24;
                this.labelPlayerTemplates.Top -= 24;
                this.labelPassingScore.Top -= 24;
                this.labelQuestionsInfo.Top -= 24;
                this.linkLabelQuality.Top -= 24;
                this.linkLabelPlayerTemplate.Top -= 24;
                this.linkLabelPassingScore.Top -= 24;

                this.Height -= 24;
            }
        }

        /// <summary>
        /// Lets the publish framework refresh the panel after outside changes by rerunning the same
        /// fill logic.
        /// </summary>
        public override void Reload()
        {
            InitDialog();
        }

        private void labelQuestionsInfo_Click(object sender, EventArgs e)
        {

        }
    }
}
