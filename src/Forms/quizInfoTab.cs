/*
 * Edits a quiz's title, passing score and time limit, reading them from the base class's
 * Properties and writing them back. The constructor builds the controls, hooks paint, leave and
 * value events, fills the time-format list and then loads values through SetData. PersistSettings
 * saves the edited values; the time limit is held in milliseconds but shown as whole minutes plus
 * leftover seconds. The end-quiz checkbox governs which timing controls are enabled. When the tab
 * is first placed in a TabDialog, it adds a label and the combo it was given to that dialog and
 * keeps them just left of the OK button whenever the dialog resizes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Drawing;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
    public class quizInfoTab : Zaldaren.Quizmaker.Forms.basePropertiesTab
    {
        private Zaldaren.Windows.Forms.LabelEx labelExTitleInstructions;
        private Zaldaren.Windows.Forms.LabelEx labelExPassingScore;
        private Zaldaren.Windows.Forms.LabelEx labelExTimeLimit;
        private Zaldaren.Windows.Forms.PanelEx panelExTitleInstructions;
        private Zaldaren.Windows.Forms.PanelEx panelExPassingScore;
        private Zaldaren.Windows.Forms.PanelEx panelExTimeLimit;
        private Zaldaren.Windows.Forms.LabelEx labelExQuizTitle;
        private Zaldaren.Windows.Forms.LabelEx labelExPassing;
        private Zaldaren.Windows.Forms.LabelEx labelExPctSign;
        private Zaldaren.Windows.Forms.LabelEx labelExMinutes;
        private Zaldaren.Windows.Forms.LabelEx labelExSeconds;
        private Zaldaren.Quizmaker.Forms.CheckBoxEx checkBoxEndQuizAfter;
        private Zaldaren.Quizmaker.Forms.CheckBoxEx checkBoxDisplayTimer;
        private Zaldaren.Quizmaker.Forms.ComboBoxEx comboBoxTimeFormat;
        private Zaldaren.Windows.Forms.LabelEx labelExTimeFormat;
        private Zaldaren.Windows.Forms.Spelling.TextBoxEx textBoxTitle;
        private Zaldaren.Windows.Forms.SpinButtonEx spinButtonPassingScore;
        private Zaldaren.Windows.Forms.SpinButtonEx spinButtonMinutes;
        private Zaldaren.Windows.Forms.SpinButtonEx spinButtonSeconds;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Chains to the main constructor with a null quiz and a null combo.
        /// </summary>
        public quizInfoTab() : this( null, null ) {}

        /// <summary>
        /// Supplied by the caller and added to the hosting dialog rather than to this tab.
        /// </summary>
        private ComboBoxEx combo;
        /// <summary>
        /// Created on first parenting; once it is non-null, the dialog controls are not added
        /// again.
        /// </summary>
        private Zaldaren.Windows.Forms.LabelEx lbl;
        /// <summary>
        /// Set by SetData so that PersistSettings assigns Title only when the text has actually
        /// changed.
        /// </summary>
        private string originalTitle = String.Empty;
        public quizInfoTab( Quiz quiz, ComboBoxEx combo) : base( quiz )
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.panelExPassingScore.Paint += new PaintEventHandler( panelExPassingScore_Paint );
            this.panelExTimeLimit.Paint += new PaintEventHandler( panelExTimeLimit_Paint );
            this.panelExTitleInstructions.Paint += new PaintEventHandler( panelExTitleInstructions_Paint );
            this.ParentChanged += new EventHandler( quizInfoTab_ParentChanged );

            this.combo = combo;
            // Both spinners run ValidateTime when focus leaves them, and so does any change to
            // minutes. A seconds value that is only typed is checked when focus leaves the box.
            this.spinButtonSeconds.Leave += new EventHandler(spinButtonSeconds_Leave);
            this.spinButtonMinutes.Leave += new EventHandler(spinButtonMinutes_Leave);
            this.spinButtonMinutes.ValueChanged += new EventHandler(spinButtonMinutes_ValueChanged);
            
            this.textBoxTitle.SpellChecker = ZaldarenApplication.SpellChecker;

            // InitializeComponent must already have created the controls, because these calls
            // write to them.
            PopulateCombo();
            SetData();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelExTitleInstructions = new Zaldaren.Windows.Forms.LabelEx();
            this.labelExPassingScore = new Zaldaren.Windows.Forms.LabelEx();
            this.labelExTimeLimit = new Zaldaren.Windows.Forms.LabelEx();
            this.panelExTitleInstructions = new Zaldaren.Windows.Forms.PanelEx();
            this.textBoxTitle = new Zaldaren.Windows.Forms.Spelling.TextBoxEx();
            this.labelExQuizTitle = new Zaldaren.Windows.Forms.LabelEx();
            this.panelExPassingScore = new Zaldaren.Windows.Forms.PanelEx();
            this.labelExPctSign = new Zaldaren.Windows.Forms.LabelEx();
            this.spinButtonPassingScore = new Zaldaren.Windows.Forms.SpinButtonEx();
            this.labelExPassing = new Zaldaren.Windows.Forms.LabelEx();
            this.panelExTimeLimit = new Zaldaren.Windows.Forms.PanelEx();
            this.comboBoxTimeFormat = new Zaldaren.Quizmaker.Forms.ComboBoxEx();
            this.spinButtonMinutes = new Zaldaren.Windows.Forms.SpinButtonEx();
            this.labelExTimeFormat = new Zaldaren.Windows.Forms.LabelEx();
            this.checkBoxDisplayTimer = new Zaldaren.Quizmaker.Forms.CheckBoxEx();
            this.checkBoxEndQuizAfter = new Zaldaren.Quizmaker.Forms.CheckBoxEx();
            this.spinButtonSeconds = new Zaldaren.Windows.Forms.SpinButtonEx();
            this.labelExSeconds = new Zaldaren.Windows.Forms.LabelEx();
            this.labelExMinutes = new Zaldaren.Windows.Forms.LabelEx();
            this.panelExTop.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelExTitleInstructions.SuspendLayout();
            this.panelExPassingScore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinButtonPassingScore)).BeginInit();
            this.panelExTimeLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinButtonMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinButtonSeconds)).BeginInit();
            this.SuspendLayout();
            // 
            // panelExTop
            // 
            this.panelExTop.Name = "panelExTop";
            this.panelExTop.Size = new System.Drawing.Size(440, 8);
            // 
            // labelEx1
            // 
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(440, 23);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelExTimeLimit);
            this.panelMain.Controls.Add(this.panelExPassingScore);
            this.panelMain.Controls.Add(this.panelExTitleInstructions);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(440, 400);
            // 
            // labelExTitleInstructions
            // 
            this.labelExTitleInstructions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExTitleInstructions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelExTitleInstructions.Location = new System.Drawing.Point(24, 8);
            this.labelExTitleInstructions.Name = "labelExTitleInstructions";
            this.labelExTitleInstructions.ShadowColor = System.Drawing.Color.White;
            this.labelExTitleInstructions.Size = new System.Drawing.Size(200, 23);
            this.labelExTitleInstructions.TabIndex = 0;
            this.labelExTitleInstructions.Text = "Title";
            this.labelExTitleInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelExPassingScore
            // 
            this.labelExPassingScore.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExPassingScore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelExPassingScore.Location = new System.Drawing.Point(24, 8);
            this.labelExPassingScore.Name = "labelExPassingScore";
            this.labelExPassingScore.ShadowColor = System.Drawing.Color.White;
            this.labelExPassingScore.TabIndex = 0;
            this.labelExPassingScore.Text = "Passing Score";
            this.labelExPassingScore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelExTimeLimit
            // 
            this.labelExTimeLimit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExTimeLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelExTimeLimit.Location = new System.Drawing.Point(24, 8);
            this.labelExTimeLimit.Name = "labelExTimeLimit";
            this.labelExTimeLimit.ShadowColor = System.Drawing.Color.White;
            this.labelExTimeLimit.TabIndex = 0;
            this.labelExTimeLimit.Text = "Time Limit";
            this.labelExTimeLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelExTitleInstructions
            // 
            this.panelExTitleInstructions.Controls.Add(this.textBoxTitle);
            this.panelExTitleInstructions.Controls.Add(this.labelExQuizTitle);
            this.panelExTitleInstructions.Controls.Add(this.labelExTitleInstructions);
            this.panelExTitleInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExTitleInstructions.Location = new System.Drawing.Point(0, 0);
            this.panelExTitleInstructions.Name = "panelExTitleInstructions";
            this.panelExTitleInstructions.Size = new System.Drawing.Size(440, 96);
            this.panelExTitleInstructions.TabIndex = 0;
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.AutoSize = true;
            this.textBoxTitle.AutoWordSelection = true;
            this.textBoxTitle.Location = new System.Drawing.Point(24, 64);
            this.textBoxTitle.MaxLength = 80;
            this.textBoxTitle.Multiline = false;
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(392, 20);
            this.textBoxTitle.TabIndex = 2;
            this.textBoxTitle.Text = "";
            // 
            // labelExQuizTitle
            // 
            this.labelExQuizTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExQuizTitle.Location = new System.Drawing.Point(24, 40);
            this.labelExQuizTitle.Name = "labelExQuizTitle";
            this.labelExQuizTitle.ShadowColor = System.Drawing.Color.White;
            this.labelExQuizTitle.TabIndex = 1;
            this.labelExQuizTitle.Text = "&Quiz title:";
            this.labelExQuizTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelExPassingScore
            // 
            this.panelExPassingScore.Controls.Add(this.labelExPctSign);
            this.panelExPassingScore.Controls.Add(this.spinButtonPassingScore);
            this.panelExPassingScore.Controls.Add(this.labelExPassing);
            this.panelExPassingScore.Controls.Add(this.labelExPassingScore);
            this.panelExPassingScore.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExPassingScore.Location = new System.Drawing.Point(0, 96);
            this.panelExPassingScore.Name = "panelExPassingScore";
            this.panelExPassingScore.Size = new System.Drawing.Size(440, 80);
            this.panelExPassingScore.TabIndex = 1;
            // 
            // labelExPctSign
            // 
            this.labelExPctSign.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExPctSign.Location = new System.Drawing.Point(168, 40);
            this.labelExPctSign.Name = "labelExPctSign";
            this.labelExPctSign.ShadowColor = System.Drawing.Color.White;
            this.labelExPctSign.Size = new System.Drawing.Size(16, 23);
            this.labelExPctSign.TabIndex = 3;
            this.labelExPctSign.Text = "%";
            this.labelExPctSign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // spinButtonPassingScore
            // 
            this.spinButtonPassingScore.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
            this.spinButtonPassingScore.DecimalPlaces = 0;
            this.spinButtonPassingScore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.spinButtonPassingScore.Indeterminate = false;
            this.spinButtonPassingScore.Location = new System.Drawing.Point(120, 40);
            this.spinButtonPassingScore.Name = "spinButtonPassingScore";
            this.spinButtonPassingScore.PostFix = "";
            this.spinButtonPassingScore.Size = new System.Drawing.Size(40, 22);
            this.spinButtonPassingScore.TabIndex = 2;
            this.spinButtonPassingScore.TabStop = false;
            this.spinButtonPassingScore.Text = "spinButtonEx1";
            // 
            // labelExPassing
            // 
            this.labelExPassing.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExPassing.Location = new System.Drawing.Point(24, 40);
            this.labelExPassing.Name = "labelExPassing";
            this.labelExPassing.ShadowColor = System.Drawing.Color.White;
            this.labelExPassing.TabIndex = 1;
            this.labelExPassing.Text = "&Passing score:";
            this.labelExPassing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelExTimeLimit
            // 
            this.panelExTimeLimit.Controls.Add(this.comboBoxTimeFormat);
            this.panelExTimeLimit.Controls.Add(this.spinButtonMinutes);
            this.panelExTimeLimit.Controls.Add(this.labelExTimeFormat);
            this.panelExTimeLimit.Controls.Add(this.checkBoxDisplayTimer);
            this.panelExTimeLimit.Controls.Add(this.checkBoxEndQuizAfter);
            this.panelExTimeLimit.Controls.Add(this.spinButtonSeconds);
            this.panelExTimeLimit.Controls.Add(this.labelExSeconds);
            this.panelExTimeLimit.Controls.Add(this.labelExMinutes);
            this.panelExTimeLimit.Controls.Add(this.labelExTimeLimit);
            this.panelExTimeLimit.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExTimeLimit.Location = new System.Drawing.Point(0, 176);
            this.panelExTimeLimit.Name = "panelExTimeLimit";
            this.panelExTimeLimit.Size = new System.Drawing.Size(440, 136);
            this.panelExTimeLimit.TabIndex = 2;
            // 
            // comboBoxTimeFormat
            // 
            this.comboBoxTimeFormat.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxTimeFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTimeFormat.Enabled = false;
            this.comboBoxTimeFormat.Location = new System.Drawing.Point(152, 96);
            this.comboBoxTimeFormat.Name = "comboBoxTimeFormat";
            this.comboBoxTimeFormat.Size = new System.Drawing.Size(121, 21);
            this.comboBoxTimeFormat.TabIndex = 8;
            this.comboBoxTimeFormat.Visible = false;
            // 
            // spinButtonMinutes
            // 
            this.spinButtonMinutes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
            this.spinButtonMinutes.DecimalPlaces = 0;
            this.spinButtonMinutes.Enabled = false;
            this.spinButtonMinutes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.spinButtonMinutes.Indeterminate = false;
            this.spinButtonMinutes.Location = new System.Drawing.Point(120, 40);
            this.spinButtonMinutes.Maximum = 999F;
            this.spinButtonMinutes.Name = "spinButtonMinutes";
            this.spinButtonMinutes.PostFix = "";
            this.spinButtonMinutes.Size = new System.Drawing.Size(40, 22);
            this.spinButtonMinutes.TabIndex = 2;
            this.spinButtonMinutes.TabStop = false;
            this.spinButtonMinutes.Text = "spinButtonEx2";
            // 
            // labelExTimeFormat
            // 
            this.labelExTimeFormat.Enabled = false;
            this.labelExTimeFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExTimeFormat.Location = new System.Drawing.Point(64, 96);
            this.labelExTimeFormat.Name = "labelExTimeFormat";
            this.labelExTimeFormat.ShadowColor = System.Drawing.Color.White;
            this.labelExTimeFormat.TabIndex = 7;
            this.labelExTimeFormat.Text = "Time &format:";
            this.labelExTimeFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelExTimeFormat.Visible = false;
            // 
            // checkBoxDisplayTimer
            // 
            this.checkBoxDisplayTimer.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayTimer.Enabled = false;
            this.checkBoxDisplayTimer.Location = new System.Drawing.Point(40, 72);
            this.checkBoxDisplayTimer.Name = "checkBoxDisplayTimer";
            this.checkBoxDisplayTimer.TabIndex = 6;
            this.checkBoxDisplayTimer.Text = "D&isplay timer";
            this.checkBoxDisplayTimer.Tooltip = "";
            this.checkBoxDisplayTimer.Visible = false;
            this.checkBoxDisplayTimer.CheckedChanged += new System.EventHandler(this.checkBoxDisplayTimer_CheckedChanged);
            // 
            // checkBoxEndQuizAfter
            // 
            this.checkBoxEndQuizAfter.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxEndQuizAfter.Location = new System.Drawing.Point(24, 40);
            this.checkBoxEndQuizAfter.Name = "checkBoxEndQuizAfter";
            this.checkBoxEndQuizAfter.TabIndex = 1;
            this.checkBoxEndQuizAfter.Text = "&End quiz after";
            this.checkBoxEndQuizAfter.Tooltip = "";
            this.checkBoxEndQuizAfter.CheckedChanged += new System.EventHandler(this.checkBoxEndQuizAfter_CheckedChanged);
            // 
            // spinButtonSeconds
            // 
            this.spinButtonSeconds.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
            this.spinButtonSeconds.DecimalPlaces = 0;
            this.spinButtonSeconds.Enabled = false;
            this.spinButtonSeconds.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.spinButtonSeconds.Indeterminate = false;
            this.spinButtonSeconds.Location = new System.Drawing.Point(216, 40);
            this.spinButtonSeconds.Maximum = 99F;
            this.spinButtonSeconds.Name = "spinButtonSeconds";
            this.spinButtonSeconds.PostFix = "";
            this.spinButtonSeconds.Size = new System.Drawing.Size(40, 22);
            this.spinButtonSeconds.TabIndex = 4;
            this.spinButtonSeconds.TabStop = false;
            this.spinButtonSeconds.Text = "spinButtonEx3";
            // 
            // labelExSeconds
            // 
            this.labelExSeconds.Enabled = false;
            this.labelExSeconds.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExSeconds.Location = new System.Drawing.Point(264, 39);
            this.labelExSeconds.Name = "labelExSeconds";
            this.labelExSeconds.ShadowColor = System.Drawing.Color.White;
            this.labelExSeconds.TabIndex = 5;
            this.labelExSeconds.Text = "seconds";
            this.labelExSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelExMinutes
            // 
            this.labelExMinutes.Enabled = false;
            this.labelExMinutes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExMinutes.Location = new System.Drawing.Point(168, 39);
            this.labelExMinutes.Name = "labelExMinutes";
            this.labelExMinutes.ShadowColor = System.Drawing.Color.White;
            this.labelExMinutes.TabIndex = 3;
            this.labelExMinutes.Text = "minutes";
            this.labelExMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // quizInfoTab
            //             
            this.Name = "quizInfoTab";
            this.Size = new System.Drawing.Size(440, 408);
            this.panelExTop.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelExTitleInstructions.ResumeLayout(false);
            this.panelExPassingScore.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinButtonPassingScore)).EndInit();
            this.panelExTimeLimit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinButtonMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinButtonSeconds)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private void PopulateCombo()
        {
            // Clearing first keeps repeated calls from duplicating the four fixed entries.
            this.comboBoxTimeFormat.Items.Clear();
            this.comboBoxTimeFormat.Items.Add( "Remaining" );
            this.comboBoxTimeFormat.Items.Add( "Elapsed out of total" );
            this.comboBoxTimeFormat.Items.Add( "Elapsed" );
            this.comboBoxTimeFormat.Items.Add( "Do not show time" );
        }

        private void SetData()
        {
            // The chained assignment records the loaded title as the baseline for change
            // detection.
            this.textBoxTitle.Text = this.originalTitle = this.Properties.Title;
            this.spinButtonPassingScore.Value = (float)this.Properties.PassingScore;

            this.checkBoxEndQuizAfter.Checked = this.Properties.HasTimeLimit;
            // TimeLimit is in milliseconds. For example, 150000 ms gives TotalMinutes 2.5 and
            // Seconds 30.
            TimeSpan span = TimeSpan.FromMilliseconds( this.Properties.TimeLimit );

            // TotalMinutes is truncated to whole minutes and can exceed 59, so 62 minutes shows as
            // 62. The spinner allows up to 999.
            this.spinButtonMinutes.Value = (float)(int)span.TotalMinutes;
            // Seconds is the 0–59 remainder. Milliseconds below a whole second are dropped.
            this.spinButtonSeconds.Value = (float)span.Seconds;
        }

        public override void PersistSettings()
        {
            base.PersistSettings();

            // Assigning Title only on change leaves it untouched when the user did not edit it.
            if( this.textBoxTitle.Text != this.originalTitle )
            {
                this.Properties.Title = this.textBoxTitle.Text;
            }

            this.Properties.PassingScore = (int)this.spinButtonPassingScore.Value;
            // The minutes and seconds are saved whether or not the time limit is enabled.
            this.Properties.HasTimeLimit = this.checkBoxEndQuizAfter.Checked;

            // This reverses the split in SetData: 2 minutes and 30 seconds give 150 seconds, which
            // becomes 150000 ms.
            TimeSpan span = TimeSpan.FromSeconds( ( this.spinButtonMinutes.Value * 60 ) + this.spinButtonSeconds.Value);
            this.Properties.TimeLimit = (int)span.TotalMilliseconds;
        }

        protected override void SetSurveyUI( bool survey )
        {
            base.SetSurveyUI( survey );
            // Surveys have no passing score, so that whole group is hidden.
            this.panelExPassingScore.Visible = ( ! survey );
        }

        private void SetEnabledUI()
        {
            // The end-quiz checkbox enables the spinners, their labels and the display-timer
            // checkbox.
            bool isChecked = this.checkBoxEndQuizAfter.Checked;
            this.spinButtonMinutes.Enabled = isChecked;
            this.spinButtonSeconds.Enabled = isChecked;
            this.labelExSeconds.Enabled = isChecked;
            this.labelExMinutes.Enabled = isChecked;
            this.checkBoxDisplayTimer.Enabled = isChecked;

            // The format controls need the display timer to be both checked and enabled.
            // Unchecking end-quiz therefore also disables them, even if display timer stays
            // checked.
            isChecked = this.checkBoxDisplayTimer.Checked && this.checkBoxDisplayTimer.Enabled;
            this.labelExTimeFormat.Enabled = isChecked;
            this.comboBoxTimeFormat.Enabled = isChecked;
        }

        protected override void OnVisibleChanged( EventArgs e )
        {
            base.OnVisibleChanged (e);

            // When the tab becomes visible with pending spelling arguments, the flagged range in
            // the title is selected and focused. The arguments are then cleared so this happens
            // only once.
            if( base.Visible && this.SpellingArgs != null )
            {
                int start = 0, length = 0;
                // Fills start and length through the ref parameters.
                this.SpellingArgs.Block.GetRange( ref start, ref length );

                this.textBoxTitle.SelectionStart = start;
                this.textBoxTitle.SelectionLength = length;
                this.ActiveControl = this.textBoxTitle;
                this.textBoxTitle.Focus();

                this.SpellingArgs = null;
            }
        }

        /// <summary>
        /// Each group panel draws its header from its bold label.
        /// </summary>
        private void panelExPassingScore_Paint( object sender, PaintEventArgs e )
        {
            DrawingHelper.DrawGroupHeader( e.Graphics, this.labelExPassingScore );
        }

        private void panelExTimeLimit_Paint( object sender, PaintEventArgs e )
        {
            DrawingHelper.DrawGroupHeader( e.Graphics, this.labelExTimeLimit );
        }

        private void panelExTitleInstructions_Paint( object sender, PaintEventArgs e )
        {
            DrawingHelper.DrawGroupHeader( e.Graphics, this.labelExTitleInstructions );
        }

        /// <summary>
        /// Both checkboxes re-run the shared enabling logic.
        /// </summary>
        private void checkBoxEndQuizAfter_CheckedChanged( object sender, System.EventArgs e )
        {
            this.SetEnabledUI();
        }

        private void checkBoxDisplayTimer_CheckedChanged( object sender, System.EventArgs e )
        {
            this.SetEnabledUI();	
        }

        /// <summary>
        /// Adds the label and the combo passed to the constructor to the hosting dialog beside its
        /// buttons, once, when the tab is first placed in a TabDialog.
        /// </summary>
        private void quizInfoTab_ParentChanged( object sender, EventArgs e )
        {
            // ParentForm finds the dialog even when the tab is nested inside intermediate
            // containers.
            TabDialog td = this.ParentForm as TabDialog;
            
            // The lbl check makes the additions and the SizeChanged subscription happen once per
            // tab.
            if( td != null && this.lbl == null )
            {
                this.lbl = new Zaldaren.Windows.Forms.LabelEx();
                lbl.Text = "Quiz T&ype:";
                lbl.TextAlign = ContentAlignment.MiddleCenter;

                td.Controls.Add(this.lbl);
                this.lbl.BringToFront();

                td.Controls.Add(this.combo);
                this.combo.BringToFront();
                // Positioning is done only in the resize handler.
                td.SizeChanged += new EventHandler(td_SizeChanged);
            }
        }

        private void td_SizeChanged(object sender, EventArgs e)
        {
            // Finds the Button whose text is exactly "OK" and positions relative to it.
            TabDialog td = sender as TabDialog;
            Control c;
            foreach(Control cont in td.Controls)
            {
                c = cont as Control;
                if(c is System.Windows.Forms.Button && c.Text == "OK")
                {
                    // For example, if OK is at Left 360 and the combo is 121 wide, the combo goes
                    // to 223 and the label to 133. The label's height matches the combo's.
                    this.combo.Left = c.Left - this.combo.Width - 16;
                    this.combo.Top = c.Top + 1;

                    this.lbl.Height = this.combo.Height;
                    this.lbl.Top = this.combo.Top;
                    this.lbl.Left = this.combo.Left - 90;
                    break;
                }
            }
        }

        /// <summary>
        /// Enforces a minimum of 30 seconds when minutes is below 1. For example, 0 minutes and 10
        /// seconds becomes 0 minutes and 30 seconds, while 1 minute and 0 seconds is left alone.
        /// </summary>
        private void ValidateTime()
        {
            // do not allow for "immediate" timeouts. force minimum of 30 seconds.
            if((this.spinButtonSeconds.Value < 30) && (this.spinButtonMinutes.Value < 1))
            {
                this.spinButtonSeconds.Value = 30;
            }
        }

        private void spinButtonSeconds_Leave(object sender, System.EventArgs e)
        {
            ValidateTime();
        }

        private void spinButtonMinutes_Leave(object sender, System.EventArgs e)
        {
            ValidateTime();
        }

        /// <summary>
        /// Lowering minutes to 0 while seconds is under 30 raises seconds at once, without waiting
        /// for focus to leave.
        /// </summary>
        private void spinButtonMinutes_ValueChanged(object sender, System.EventArgs e)
        {
            ValidateTime();
        }
    }
}
