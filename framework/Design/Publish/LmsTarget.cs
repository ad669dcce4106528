using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Page of the publish dialog for publishing to a learning management system package, with the
    /// standard the package follows.
    /// </summary>
    public class LmsTarget : BaseTarget
    {
        protected ComboBox comboBoxLms;
        private LmsData lms;

        public LmsTarget()
        {
            InitializeComponent();
        }

        public LmsTarget(IPublishTarget target)
            : base(target)
        {
            InitializeComponent();
            if (target.Project != null)
            {
                // Made once: new settings get new course and lesson identifiers, which the page publishes and keeps.
                lms = target.Project.PublishSetting.GetLms(target.Project.QuizData);
                comboBoxLms.SelectedIndex = (int)lms.Lms;
            }
        }

        private void InitializeComponent()
        {
            Label label = new Label();
            label.Location = new Point(24, 64);
            label.Size = new Size(60, 20);
            label.Text = "LMS:";
            comboBoxLms = new ComboBox();
            comboBoxLms.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLms.Items.AddRange(new object[] { "SCORM 1.2", "SCORM 2004", "AICC" });
            comboBoxLms.SelectedIndex = 0;
            comboBoxLms.Location = new Point(88, 62);
            comboBoxLms.Size = new Size(200, 21);
            labelProperties.Top += 26;
            panelProperties.Top += 26;
            panelProperties.Height -= 26;
            Controls.Add(label);
            Controls.Add(comboBoxLms);
        }

        /// <summary>The standard chosen.</summary>
        public LmsType LmsType
        {
            get { return (LmsType)comboBoxLms.SelectedIndex; }
            set { comboBoxLms.SelectedIndex = (int)value; }
        }

        /// <summary>The project's LMS settings with the standard chosen.</summary>
        public LmsData Lms
        {
            get
            {
                lms.Lms = LmsType;
                return lms;
            }
        }

        /// <summary>Keeps the folder and the LMS settings.</summary>
        public override void GetState(XmlTextWriter writer)
        {
            base.GetState(writer);
            writer.WriteRaw(Lms.ToXml());
        }
    }
}
