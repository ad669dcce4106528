/*
 * Provides the web publish destination by reusing WebTarget and swapping in the quiz properties
 * panel. Both constructors run InitializeComponent, which only creates the components container
 * that Dispose releases.
 */
using Zaldaren.Design;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;
using Zaldaren.Design.Publish;

namespace Zaldaren.Quizmaker.Publish
{
    public class QMWebPublishTarget : WebTarget
    {
        private System.ComponentModel.IContainer components = null;
                
        public QMWebPublishTarget () : base ()
        {
            InitializeComponent();
        }

        public QMWebPublishTarget(IPublishTarget target)
            : base(target)
		{
            InitializeComponent();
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

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// The panel returned here fills its links from the current quiz project, such as title,
        /// question counts, passing score and player template. It also reads the target's audio
        /// settings for the quality line.
        /// </summary>
        protected override PublishPropertiesBase CreatePropertiesInstance(IPublishTarget target)
        {
            return new qmPublishProperties(target);
        }
    }
}
