using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Page of the publish dialog for publishing to the online quiz service: the user's account
    /// instead of a folder.
    /// </summary>
    public class AOTarget : BaseTarget
    {
        protected TextBox textBoxUser;

        public AOTarget()
        {
            InitializeComponent();
        }

        public AOTarget(IPublishTarget target)
            : base(target)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            textBoxUser = new TextBox();
            labelFolder.Text = "User:";
            textBoxFolder.Visible = false;
            buttonBrowse.Visible = false;
            textBoxUser.Location = textBoxFolder.Location;
            textBoxUser.Size = new Size(240, 20);
            Controls.Add(textBoxUser);
        }

        /// <summary>User name of the account on the online service.</summary>
        public string User
        {
            get { return textBoxUser.Text.Trim(); }
        }
    }
}
