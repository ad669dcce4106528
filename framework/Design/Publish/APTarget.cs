using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Page of the publish dialog for inserting the quiz into the open presentation of the host
    /// presentation program.
    /// </summary>
    public class APTarget : BaseTarget
    {
        protected Label labelInsertAs;

        public APTarget()
        {
            InitializeComponent();
        }

        public APTarget(IPublishTarget target)
            : base(target)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            labelInsertAs = new Label();
            labelFolder.Visible = false;
            textBoxFolder.Visible = false;
            buttonBrowse.Visible = false;
            labelInsertAs.Location = new Point(24, 36);
            labelInsertAs.Size = new Size(560, 20);
            labelInsertAs.Text = "The quiz is inserted into the open presentation as a new slide.";
            Controls.Add(labelInsertAs);
        }
    }
}
