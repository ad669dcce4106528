/*
 * Provides the Word publish destination on top of WordTarget, supplying a panel for choosing the
 * output type and persisting that choice. GetState lets the base write its state first and then
 * appends a publishtoword element holding an option element whose value attribute is "full" or
 * "questions". qmPublishProperties.GetWordPublishIndex reads that same shape back to preselect the
 * panel's drop-down.
 */
using Zaldaren.Design;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;
using Zaldaren.Design.Publish;
using System.Xml;

namespace Zaldaren.Quizmaker.Publish
{
    public class QMWordPublishTarget : WordTarget
    {
        private System.ComponentModel.IContainer components = null;

        public QMWordPublishTarget () : base ()
        {
            InitializeComponent();
        }

        public QMWordPublishTarget(IPublishTarget target)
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
            this.SuspendLayout();
            // 
            // labelLocation
            // 
            this.labelLocation.Name = "labelLocation";
            // 
            // labelProperties
            // 
            this.labelProperties.Name = "labelProperties";
            // 
            // labelFolder
            // 
            this.labelFolder.Name = "labelFolder";
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.Name = "textBoxFolder";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Name = "buttonBrowse";
            // 
            // panelProperties
            // 
            this.panelProperties.Name = "panelProperties";
            //
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(28, 280);
            this.progressBar.Name = "progressBar";
            //
            // Label progress
            //
            this.labelProgress.Name = "labelProgress";
            // 
            // QMWordPublishTarget
            // 
            this.Name = "QMWordPublishTarget";
            this.ResumeLayout(false);

        }

        protected override PublishPropertiesBase CreatePropertiesInstance(IPublishTarget target)
        {
            return new qmPublishToWordProperties (target);
        }

        #region state
        public override void GetState (XmlTextWriter writer)
        {
            base.GetState(writer);
            writer.WriteStartElement ("publishtoword");
            writer.WriteStartElement("option");
            // The cast relies on Properties being the qmPublishToWordProperties built by
            // CreatePropertiesInstance. Index 0 is written as "full", and every other index,
            // including -1 when nothing is selected, is written as "questions".
            int index = ((qmPublishToWordProperties)this.Properties).ComboIndex;
            writer.WriteAttributeString("value", index == 0 ? "full" : "questions");
            writer.WriteEndElement(); // End Option Node
            // The two end calls close option and then publishtoword, so the writer is left at the
            // nesting depth the base left it.
            writer.WriteEndElement(); // Root Node
            
        }

        #endregion
    }
}
