/*
 * Provides the Word publish panel: a single drop-down choosing between full quiz details and
 * questions only. Both constructors build the controls and then preselect the entry saved in the
 * project's publish settings via qmPublishProperties.GetWordPublishIndex. ComboIndex exposes the
 * selection, which QMWordPublishTarget saves as "full" or "questions", so item order must stay 0
 * for full and 1 for questions.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;
using Zaldaren.Design.Publish;
using System.Drawing;

namespace Zaldaren.Quizmaker.Publish
{
    public class qmPublishToWordProperties : PublishPropertiesBase
    {
        private Label labelOutPutType;
        private ComboBoxEx comboBoxTypes;
        private System.ComponentModel.IContainer components = null;


        public qmPublishToWordProperties () : base ()
        {
            InitializeComponent();
            InitDialog();
        }

        public qmPublishToWordProperties(IPublishTarget target)
            : base(target)
        {
            InitializeComponent();
            InitDialog();
        }

        #region overrides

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

        #endregion overrides

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelOutPutType = new System.Windows.Forms.Label();
            this.comboBoxTypes = new Zaldaren.Windows.Forms.ComboBoxEx();
            this.SuspendLayout();
            // 
            // labelOutPutType
            // 
            this.labelOutPutType.AutoSize = true;
            this.labelOutPutType.Location = new System.Drawing.Point(0, 8);
            this.labelOutPutType.Name = "labelOutPutType";
            this.labelOutPutType.Size = new System.Drawing.Size(66, 16);
            this.labelOutPutType.TabIndex = 0;
            this.labelOutPutType.Text = "Output type:";
            // 
            // comboBoxTypes
            // 
            this.comboBoxTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTypes.Items.AddRange(new object[] {
            "Full quiz details",
            "Questions only"});
            this.comboBoxTypes.Location = new System.Drawing.Point(88, 5);
            this.comboBoxTypes.Name = "comboBoxTypes";
            this.comboBoxTypes.Size = new System.Drawing.Size(336, 21);
            this.comboBoxTypes.TabIndex = 1;
            // 
            // qmPublishToWordProperties
            // 
            this.Controls.Add(this.comboBoxTypes);
            this.Controls.Add(this.labelOutPutType);
            this.Name = "qmPublishToWordProperties";
            this.Size = new System.Drawing.Size(450, 40);
            this.ResumeLayout(false);

        }
        #endregion

        void InitDialog()
        {
            // GetWordPublishIndex returns only 0 or 1, so an entry is always selected after
            // construction. Missing or unreadable settings select full quiz details.
            this.comboBoxTypes.SelectedIndex = qmPublishProperties.GetWordPublishIndex (Quizmaker.Quiz.Project.PublishSettings);
        }

        /// <summary>
        /// Reads the live selection, so the value saved reflects whatever the user picked last. It
        /// is -1 only if the selection is cleared.
        /// </summary>
        public int ComboIndex
        {
            get { return this.comboBoxTypes.SelectedIndex; }
        }
    }
}
