/*
 * Edits the answer rows of a numeric question. There are up to eight rows, and each has a
 * comparison-type combo, two number spin buttons, a rich-text feedback box with an editor button,
 * and a points spin button. The constructor copies the designer fields into parallel arrays, so
 * slot i of every array is the same row and matches Question.Decision.Choices[i]. Handlers find
 * their row by looking up the sender's position in those arrays. Setting Question copies the model
 * into the controls while the updating flag is raised; after that, user edits are written straight
 * back into the matching choice. ShowFeedback and ShowPoints hide or show whole columns and re-run
 * the layout, which fits the group boxes to the control's current size.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;

using Zaldaren;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;
using Zaldaren.Design;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Design.UI.Ribbon;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// A user control with eight identical rows laid out by the designer; the constructor, not the
	/// designer, sets the number ranges and hooks up the row behaviour.
	/// </summary>
	public class NumericControl : BaseUserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Becomes true only at the end of a non-design-mode constructor. DoLayout returns early
		/// until then, because before that point the row arrays still hold nulls.
		/// </summary>
		private bool constructed;
		private Zaldaren.Windows.Forms.LabelEx labelEx1b;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx1b;
		private Zaldaren.Windows.Forms.LabelEx labelEx1a;
		private ComboBoxEx comboBoxEx1;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx1a;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx1c;
		private Zaldaren.Windows.Forms.ConstantFontTextBox textBoxFeedback1;
		private Zaldaren.Windows.Forms.ZaldarenButton buttonFeedback1;
		private ComboBoxEx comboBoxEx8;
		private ComboBoxEx comboBoxEx7;
		private ComboBoxEx comboBoxEx6;
		private ComboBoxEx comboBoxEx5;
		private ComboBoxEx comboBoxEx4;
		private ComboBoxEx comboBoxEx3;
		private ComboBoxEx comboBoxEx2;
		private Zaldaren.Windows.Forms.LabelEx labelEx8b;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx8b;
		private Zaldaren.Windows.Forms.LabelEx labelEx8a;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx8a;
		private Zaldaren.Windows.Forms.LabelEx labelEx7b;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx7b;
		private Zaldaren.Windows.Forms.LabelEx labelEx7a;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx7a;
		private Zaldaren.Windows.Forms.LabelEx labelEx6b;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx6b;
		private Zaldaren.Windows.Forms.LabelEx labelEx6a;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx6a;
		private Zaldaren.Windows.Forms.LabelEx labelEx5b;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx5b;
		private Zaldaren.Windows.Forms.LabelEx labelEx5a;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx5a;
		private Zaldaren.Windows.Forms.LabelEx labelEx4b;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx4b;
		private Zaldaren.Windows.Forms.LabelEx labelEx4a;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx4a;
		private Zaldaren.Windows.Forms.LabelEx labelEx3b;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx3b;
		private Zaldaren.Windows.Forms.LabelEx labelEx3a;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx3a;
		private Zaldaren.Windows.Forms.LabelEx labelEx2b;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx2b;
		private Zaldaren.Windows.Forms.LabelEx labelEx2a;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx2a;
		private Zaldaren.Windows.Forms.ConstantFontTextBox textBoxFeedback2;
		private Zaldaren.Windows.Forms.ConstantFontTextBox textBoxFeedback3;
		private Zaldaren.Windows.Forms.ConstantFontTextBox textBoxFeedback4;
		private Zaldaren.Windows.Forms.ConstantFontTextBox textBoxFeedback5;
		private Zaldaren.Windows.Forms.ConstantFontTextBox textBoxFeedback6;
		private Zaldaren.Windows.Forms.ConstantFontTextBox textBoxFeedback7;
		private Zaldaren.Windows.Forms.ConstantFontTextBox textBoxFeedback8;
		private Zaldaren.Windows.Forms.ZaldarenButton buttonFeedback2;
		private Zaldaren.Windows.Forms.ZaldarenButton buttonFeedback3;
		private Zaldaren.Windows.Forms.ZaldarenButton buttonFeedback4;
		private Zaldaren.Windows.Forms.ZaldarenButton buttonFeedback5;
		private Zaldaren.Windows.Forms.ZaldarenButton buttonFeedback6;
		private Zaldaren.Windows.Forms.ZaldarenButton buttonFeedback7;
		private Zaldaren.Windows.Forms.ZaldarenButton buttonFeedback8;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx2c;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx3c;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx4c;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx5c;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx6c;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx7c;
		private Zaldaren.Windows.Forms.SpinButtonEx spinButtonEx8c;
		private System.Windows.Forms.GroupBox groupBoxValues;
		private System.Windows.Forms.GroupBox groupBoxFeedback;
		private System.Windows.Forms.GroupBox groupBoxPoints;
		private Zaldaren.Windows.Forms.LabelEx labelCorrect1;
		private Zaldaren.Windows.Forms.LabelEx labelCorrect2;
		private Zaldaren.Windows.Forms.ComboBoxEx comboBoxCorrect;
		/// <summary>
		/// Parallel per-row arrays, each eight long. The same index in every array is the same
		/// visual row and the same position in the question's choice list.
		/// </summary>
		private   ComboBoxEx[] combos = new ComboBoxEx[8];
		private Zaldaren.Windows.Forms.SpinButtonEx[] spinAs = new Zaldaren.Windows.Forms.SpinButtonEx[8];
		private Zaldaren.Windows.Forms.SpinButtonEx[] spinBs = new Zaldaren.Windows.Forms.SpinButtonEx[8];
		private Zaldaren.Windows.Forms.SpinButtonEx[] spinPoints = new Zaldaren.Windows.Forms.SpinButtonEx[8];
		private Zaldaren.Windows.Forms.ConstantFontTextBox[] feedbacks = new Zaldaren.Windows.Forms.ConstantFontTextBox[8];
		private Zaldaren.Windows.Forms.ZaldarenButton[] feedbackButtons = new Zaldaren.Windows.Forms.ZaldarenButton[8];
		private Zaldaren.Windows.Forms.LabelEx[] labels = new Zaldaren.Windows.Forms.LabelEx[8];

		/// <summary>
		/// Holds the question being edited; it is assigned only through the Question property,
		/// which reloads every row.
		/// </summary>
		private Zaldaren.Quizmaker.Project.NumericQuestion question;
		/// <summary>
		/// True while UpdateQuestion pushes model values into the controls. The change handlers
		/// check it so that loading a question does not write those same values back into the
		/// choices.
		/// </summary>
		private bool updating;


		#region Constructor ------------------------------------------------------


		public NumericControl()
		{
			InitializeComponent();

			// In the designer none of this wiring runs, so the arrays stay empty and constructed
			// stays false.
			if( !IDE.DesignMode )
			{
				// Each combo gets every NumericAnswerValueType in enum declaration order. ResetUI
				// later relies on index 0 being the first of these values.
				ArrayList types = new ArrayList();
				foreach (NumericAnswerValueType value in Enum.GetValues(typeof(NumericAnswerValueType)))
				{
					types.Add(value);
				}
				object[] items = types.ToArray(typeof(object)) as object[];

				ComboBoxEx[] list = new ComboBoxEx[8];
				{
					list[0] = comboBoxEx1;
					list[1] = comboBoxEx2;
					list[2] = comboBoxEx3;
					list[3] = comboBoxEx4;
					list[4] = comboBoxEx5;
					list[5] = comboBoxEx6;
					list[6] = comboBoxEx7;
					list[7] = comboBoxEx8;
					foreach( ComboBoxEx comboBox in list )
					{
						comboBox.Items.AddRange(items);
						// SelectionChangeCommitted fires only for a user pick and writes to the
						// model. SelectedIndexChanged also fires when code sets the selection, and
						// it only refreshes which controls in the row are enabled.
						comboBox.SelectionChangeCommitted += new EventHandler(NumericControl_SelectionChangeCommitted);
						comboBox.SelectedIndexChanged +=new EventHandler(NumericControl_SelectedIndexChanged);
					}
					list.CopyTo(combos, 0);
				}

				Zaldaren.Windows.Forms.SpinButtonEx[] spinButtons;
				{
					spinButtons = new Zaldaren.Windows.Forms.SpinButtonEx[8];
					spinButtons[0] = spinButtonEx1a;
					spinButtons[1] = spinButtonEx2a;
					spinButtons[2] = spinButtonEx3a;
					spinButtons[3] = spinButtonEx4a;
					spinButtons[4] = spinButtonEx5a;
					spinButtons[5] = spinButtonEx6a;
					spinButtons[6] = spinButtonEx7a;
					spinButtons[7] = spinButtonEx8a;
					foreach( Zaldaren.Windows.Forms.SpinButtonEx spinButton in spinButtons )
					{
						spinButton.ValueChanged += new EventHandler(NumericControl_ValueChanged);
						// These settings replace the designer's DecimalPlaces of 0, allowing eight
						// decimals and values from minus to plus one hundred billion.
						spinButton.DecimalPlaces = 8;
						spinButton.Minimum = -100000000000;
						spinButton.Maximum = 100000000000;
					}
					spinButtons.CopyTo(spinAs, 0);
				}	

				{
					spinButtons = new Zaldaren.Windows.Forms.SpinButtonEx[8];
					spinButtons[0] = spinButtonEx1b;
					spinButtons[1] = spinButtonEx2b;
					spinButtons[2] = spinButtonEx3b;
					spinButtons[3] = spinButtonEx4b;
					spinButtons[4] = spinButtonEx5b;
					spinButtons[5] = spinButtonEx6b;
					spinButtons[6] = spinButtonEx7b;
					spinButtons[7] = spinButtonEx8b;
					foreach( Zaldaren.Windows.Forms.SpinButtonEx spinButton in spinButtons )
					{
						spinButton.ValueChanged += new EventHandler(NumericControl_ValueChanged);
						spinButton.DecimalPlaces = 8;
						spinButton.Minimum = -100000000000;
						spinButton.Maximum = 100000000000;
					}
					spinButtons.CopyTo(spinBs, 0);
				}


				{
					Zaldaren.Windows.Forms.LabelEx[] list2 = new Zaldaren.Windows.Forms.LabelEx[8];
					list2[0] = labelEx1b;
					list2[1] = labelEx2b;
					list2[2] = labelEx3b;
					list2[3] = labelEx4b;
					list2[4] = labelEx5b;
					list2[5] = labelEx6b;
					list2[6] = labelEx7b;
					list2[7] = labelEx8b;
					list2.CopyTo(labels, 0);
				}


				{
					Zaldaren.Windows.Forms.SpinButtonEx[] list2 = new Zaldaren.Windows.Forms.SpinButtonEx[8];
					list2[0] = spinButtonEx1c;
					list2[1] = spinButtonEx2c;
					list2[2] = spinButtonEx3c;
					list2[3] = spinButtonEx4c;
					list2[4] = spinButtonEx5c;
					list2[5] = spinButtonEx6c;
					list2[6] = spinButtonEx7c;
					list2[7] = spinButtonEx8c;
					list2.CopyTo(spinPoints, 0);
					foreach( Zaldaren.Windows.Forms.SpinButtonEx spinButton in spinPoints )
					{
						// Points range from 0 to 100,000,000 and keep the designer's zero
						// decimals; the handler casts the value to int.
						spinButton.ValueChanged += new EventHandler(spinPoints_ValueChanged);
						spinButton.Minimum = 0;
						spinButton.Maximum = 100000000;
					}
				}

				{
					Zaldaren.Windows.Forms.ConstantFontTextBox[] list2 = new Zaldaren.Windows.Forms.ConstantFontTextBox[8];
					list2[0] = textBoxFeedback1;
					list2[1] = textBoxFeedback2;
					list2[2] = textBoxFeedback3;
					list2[3] = textBoxFeedback4;
					list2[4] = textBoxFeedback5;
					list2[5] = textBoxFeedback6;
					list2[6] = textBoxFeedback7;
					list2[7] = textBoxFeedback8;
					list2.CopyTo(feedbacks, 0);
					foreach( Zaldaren.Windows.Forms.ConstantFontTextBox feedback in feedbacks )
					{
						// Enter and Leave register and clear this box as the active rich-text
						// editor in FormatterContext.
						feedback.TextChanged += new EventHandler(feedback_TextChanged);
						feedback.Enter +=new EventHandler(feedback_Enter);
						feedback.Leave +=new EventHandler(feedback_Leave);
					}
				}

				{
					Zaldaren.Windows.Forms.ZaldarenButton[] list2 = new Zaldaren.Windows.Forms.ZaldarenButton[8];
					list2[0] = buttonFeedback1;
					list2[1] = buttonFeedback2;
					list2[2] = buttonFeedback3;
					list2[3] = buttonFeedback4;
					list2[4] = buttonFeedback5;
					list2[5] = buttonFeedback6;
					list2[6] = buttonFeedback7;
					list2[7] = buttonFeedback8;
					list2.CopyTo(feedbackButtons, 0);
					foreach( Zaldaren.Windows.Forms.ZaldarenButton feedback in feedbackButtons )
					{
						feedback.Click +=new EventHandler(feedbackButton_Click);
					}
				}
				

				// Fills the "answer is correct if" combo with every NumericEvalType value; only a
				// committed user pick writes one back to the decision.
				foreach (FillInBlank.NumericEvalType value in Enum.GetValues(typeof(FillInBlank.NumericEvalType)))
				{
					comboBoxCorrect.Items.Add(value);

				}
				comboBoxCorrect.SelectionChangeCommitted +=new EventHandler(comboBoxCorrect_SelectionChangeCommitted);

				
				// Enables DoLayout from here on.
				constructed = true;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.labelEx8b = new Zaldaren.Windows.Forms.LabelEx();
			this.spinButtonEx8b = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx8a = new Zaldaren.Windows.Forms.LabelEx();
			this.comboBoxEx8 = new ComboBoxEx();
			this.spinButtonEx8a = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx7b = new Zaldaren.Windows.Forms.LabelEx();
			this.spinButtonEx7b = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx7a = new Zaldaren.Windows.Forms.LabelEx();
			this.comboBoxEx7 = new ComboBoxEx();
			this.spinButtonEx7a = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx6b = new Zaldaren.Windows.Forms.LabelEx();
			this.spinButtonEx6b = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx6a = new Zaldaren.Windows.Forms.LabelEx();
			this.comboBoxEx6 = new ComboBoxEx();
			this.spinButtonEx6a = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx5b = new Zaldaren.Windows.Forms.LabelEx();
			this.spinButtonEx5b = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx5a = new Zaldaren.Windows.Forms.LabelEx();
			this.comboBoxEx5 = new ComboBoxEx();
			this.spinButtonEx5a = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx4b = new Zaldaren.Windows.Forms.LabelEx();
			this.spinButtonEx4b = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx4a = new Zaldaren.Windows.Forms.LabelEx();
			this.comboBoxEx4 = new ComboBoxEx();
			this.spinButtonEx4a = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx3b = new Zaldaren.Windows.Forms.LabelEx();
			this.spinButtonEx3b = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx3a = new Zaldaren.Windows.Forms.LabelEx();
			this.comboBoxEx3 = new ComboBoxEx();
			this.spinButtonEx3a = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx2b = new Zaldaren.Windows.Forms.LabelEx();
			this.spinButtonEx2b = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx2a = new Zaldaren.Windows.Forms.LabelEx();
			this.comboBoxEx2 = new ComboBoxEx();
			this.spinButtonEx2a = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx1b = new Zaldaren.Windows.Forms.LabelEx();
			this.spinButtonEx1b = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.labelEx1a = new Zaldaren.Windows.Forms.LabelEx();
			this.comboBoxEx1 = new ComboBoxEx();
			this.spinButtonEx1a = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.spinButtonEx1c = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.textBoxFeedback1 = new Zaldaren.Windows.Forms.ConstantFontTextBox();
			this.spinButtonEx8c = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.spinButtonEx7c = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.spinButtonEx6c = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.spinButtonEx5c = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.spinButtonEx4c = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.spinButtonEx3c = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.spinButtonEx2c = new Zaldaren.Windows.Forms.SpinButtonEx();
			this.buttonFeedback8 = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.textBoxFeedback8 = new Zaldaren.Windows.Forms.ConstantFontTextBox();
			this.buttonFeedback7 = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.textBoxFeedback7 = new Zaldaren.Windows.Forms.ConstantFontTextBox();
			this.buttonFeedback6 = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.textBoxFeedback6 = new Zaldaren.Windows.Forms.ConstantFontTextBox();
			this.buttonFeedback5 = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.textBoxFeedback5 = new Zaldaren.Windows.Forms.ConstantFontTextBox();
			this.buttonFeedback4 = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.textBoxFeedback4 = new Zaldaren.Windows.Forms.ConstantFontTextBox();
			this.buttonFeedback3 = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.textBoxFeedback3 = new Zaldaren.Windows.Forms.ConstantFontTextBox();
			this.buttonFeedback2 = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.textBoxFeedback2 = new Zaldaren.Windows.Forms.ConstantFontTextBox();
			this.buttonFeedback1 = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.groupBoxValues = new System.Windows.Forms.GroupBox();
			this.comboBoxCorrect = new Zaldaren.Windows.Forms.ComboBoxEx();
			this.labelCorrect2 = new Zaldaren.Windows.Forms.LabelEx();
			this.labelCorrect1 = new Zaldaren.Windows.Forms.LabelEx();
			this.groupBoxFeedback = new System.Windows.Forms.GroupBox();
			this.groupBoxPoints = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx8b)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx8a)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx7b)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx7a)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx6b)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx6a)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx5b)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx5a)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx4b)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx4a)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx3b)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx3a)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx2b)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx2a)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx1b)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx1a)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx1c)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx8c)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx7c)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx6c)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx5c)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx4c)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx3c)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx2c)).BeginInit();
			this.SuspendLayout();
			// 
			// labelEx8b
			// 
			this.labelEx8b.BackColor = System.Drawing.Color.Transparent;
			this.labelEx8b.Location = new System.Drawing.Point(352, 221);
			this.labelEx8b.Name = "labelEx8b";
			this.labelEx8b.ShadowColor = System.Drawing.Color.White;
			this.labelEx8b.Size = new System.Drawing.Size(32, 23);
			this.labelEx8b.TabIndex = 62;
			this.labelEx8b.Text = "and";
			this.labelEx8b.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelEx8b.Click += new System.EventHandler(this.labelEx8b_Click);
			// 
			// spinButtonEx8b
			// 
			this.spinButtonEx8b.AlwaysShowDecimals = false;
			this.spinButtonEx8b.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx8b.DecimalPlaces = 0;
			this.spinButtonEx8b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx8b.Indeterminate = false;
			this.spinButtonEx8b.Location = new System.Drawing.Point(392, 221);
			this.spinButtonEx8b.Name = "spinButtonEx8b";
			this.spinButtonEx8b.PostFix = "";
			this.spinButtonEx8b.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx8b.TabIndex = 63;
			this.spinButtonEx8b.TabStop = false;
			this.spinButtonEx8b.Click += new System.EventHandler(this.spinButtonEx8b_Click);
			// 
			// labelEx8a
			// 
			this.labelEx8a.BackColor = System.Drawing.Color.Transparent;
			this.labelEx8a.Location = new System.Drawing.Point(16, 221);
			this.labelEx8a.Name = "labelEx8a";
			this.labelEx8a.ShadowColor = System.Drawing.Color.White;
			this.labelEx8a.Size = new System.Drawing.Size(56, 23);
			this.labelEx8a.TabIndex = 59;
			this.labelEx8a.Text = "Value is:";
			this.labelEx8a.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxEx8
			// 
			this.comboBoxEx8.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxEx8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEx8.Location = new System.Drawing.Point(72, 222);
			this.comboBoxEx8.Name = "comboBoxEx8";
			this.comboBoxEx8.Size = new System.Drawing.Size(160, 21);
			this.comboBoxEx8.TabIndex = 60;
			this.comboBoxEx8.SelectedIndexChanged += new System.EventHandler(this.comboBoxEx8_SelectedIndexChanged);
			// 
			// spinButtonEx8a
			// 
			this.spinButtonEx8a.AlwaysShowDecimals = false;
			this.spinButtonEx8a.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx8a.DecimalPlaces = 0;
			this.spinButtonEx8a.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx8a.Indeterminate = false;
			this.spinButtonEx8a.Location = new System.Drawing.Point(240, 221);
			this.spinButtonEx8a.Name = "spinButtonEx8a";
			this.spinButtonEx8a.PostFix = "";
			this.spinButtonEx8a.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx8a.TabIndex = 61;
			this.spinButtonEx8a.TabStop = false;
			this.spinButtonEx8a.Click += new System.EventHandler(this.spinButtonEx8a_Click);
			// 
			// labelEx7b
			// 
			this.labelEx7b.BackColor = System.Drawing.Color.Transparent;
			this.labelEx7b.Location = new System.Drawing.Point(352, 194);
			this.labelEx7b.Name = "labelEx7b";
			this.labelEx7b.ShadowColor = System.Drawing.Color.White;
			this.labelEx7b.Size = new System.Drawing.Size(32, 23);
			this.labelEx7b.TabIndex = 54;
			this.labelEx7b.Text = "and";
			this.labelEx7b.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// spinButtonEx7b
			// 
			this.spinButtonEx7b.AlwaysShowDecimals = false;
			this.spinButtonEx7b.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx7b.DecimalPlaces = 0;
			this.spinButtonEx7b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx7b.Indeterminate = false;
			this.spinButtonEx7b.Location = new System.Drawing.Point(392, 194);
			this.spinButtonEx7b.Name = "spinButtonEx7b";
			this.spinButtonEx7b.PostFix = "";
			this.spinButtonEx7b.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx7b.TabIndex = 55;
			this.spinButtonEx7b.TabStop = false;
			// 
			// labelEx7a
			// 
			this.labelEx7a.BackColor = System.Drawing.Color.Transparent;
			this.labelEx7a.Location = new System.Drawing.Point(16, 194);
			this.labelEx7a.Name = "labelEx7a";
			this.labelEx7a.ShadowColor = System.Drawing.Color.White;
			this.labelEx7a.Size = new System.Drawing.Size(56, 23);
			this.labelEx7a.TabIndex = 51;
			this.labelEx7a.Text = "Value is:";
			this.labelEx7a.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxEx7
			// 
			this.comboBoxEx7.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxEx7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEx7.Location = new System.Drawing.Point(72, 195);
			this.comboBoxEx7.Name = "comboBoxEx7";
			this.comboBoxEx7.Size = new System.Drawing.Size(160, 21);
			this.comboBoxEx7.TabIndex = 52;
			// 
			// spinButtonEx7a
			// 
			this.spinButtonEx7a.AlwaysShowDecimals = false;
			this.spinButtonEx7a.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx7a.DecimalPlaces = 0;
			this.spinButtonEx7a.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx7a.Indeterminate = false;
			this.spinButtonEx7a.Location = new System.Drawing.Point(240, 194);
			this.spinButtonEx7a.Name = "spinButtonEx7a";
			this.spinButtonEx7a.PostFix = "";
			this.spinButtonEx7a.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx7a.TabIndex = 53;
			this.spinButtonEx7a.TabStop = false;
			// 
			// labelEx6b
			// 
			this.labelEx6b.BackColor = System.Drawing.Color.Transparent;
			this.labelEx6b.Location = new System.Drawing.Point(352, 167);
			this.labelEx6b.Name = "labelEx6b";
			this.labelEx6b.ShadowColor = System.Drawing.Color.White;
			this.labelEx6b.Size = new System.Drawing.Size(32, 23);
			this.labelEx6b.TabIndex = 46;
			this.labelEx6b.Text = "and";
			this.labelEx6b.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelEx6b.Click += new System.EventHandler(this.labelEx6b_Click);
			// 
			// spinButtonEx6b
			// 
			this.spinButtonEx6b.AlwaysShowDecimals = false;
			this.spinButtonEx6b.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx6b.DecimalPlaces = 0;
			this.spinButtonEx6b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx6b.Indeterminate = false;
			this.spinButtonEx6b.Location = new System.Drawing.Point(392, 167);
			this.spinButtonEx6b.Name = "spinButtonEx6b";
			this.spinButtonEx6b.PostFix = "";
			this.spinButtonEx6b.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx6b.TabIndex = 47;
			this.spinButtonEx6b.TabStop = false;
			this.spinButtonEx6b.Click += new System.EventHandler(this.spinButtonEx6b_Click);
			// 
			// labelEx6a
			// 
			this.labelEx6a.BackColor = System.Drawing.Color.Transparent;
			this.labelEx6a.Location = new System.Drawing.Point(16, 167);
			this.labelEx6a.Name = "labelEx6a";
			this.labelEx6a.ShadowColor = System.Drawing.Color.White;
			this.labelEx6a.Size = new System.Drawing.Size(56, 23);
			this.labelEx6a.TabIndex = 43;
			this.labelEx6a.Text = "Value is:";
			this.labelEx6a.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxEx6
			// 
			this.comboBoxEx6.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxEx6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEx6.Location = new System.Drawing.Point(72, 168);
			this.comboBoxEx6.Name = "comboBoxEx6";
			this.comboBoxEx6.Size = new System.Drawing.Size(160, 21);
			this.comboBoxEx6.TabIndex = 44;
			this.comboBoxEx6.SelectedIndexChanged += new System.EventHandler(this.comboBoxEx6_SelectedIndexChanged);
			// 
			// spinButtonEx6a
			// 
			this.spinButtonEx6a.AlwaysShowDecimals = false;
			this.spinButtonEx6a.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx6a.DecimalPlaces = 0;
			this.spinButtonEx6a.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx6a.Indeterminate = false;
			this.spinButtonEx6a.Location = new System.Drawing.Point(240, 167);
			this.spinButtonEx6a.Name = "spinButtonEx6a";
			this.spinButtonEx6a.PostFix = "";
			this.spinButtonEx6a.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx6a.TabIndex = 45;
			this.spinButtonEx6a.TabStop = false;
			this.spinButtonEx6a.Click += new System.EventHandler(this.spinButtonEx6a_Click);
			// 
			// labelEx5b
			// 
			this.labelEx5b.BackColor = System.Drawing.Color.Transparent;
			this.labelEx5b.Location = new System.Drawing.Point(352, 140);
			this.labelEx5b.Name = "labelEx5b";
			this.labelEx5b.ShadowColor = System.Drawing.Color.White;
			this.labelEx5b.Size = new System.Drawing.Size(32, 23);
			this.labelEx5b.TabIndex = 38;
			this.labelEx5b.Text = "and";
			this.labelEx5b.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelEx5b.Click += new System.EventHandler(this.labelEx5b_Click);
			// 
			// spinButtonEx5b
			// 
			this.spinButtonEx5b.AlwaysShowDecimals = false;
			this.spinButtonEx5b.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx5b.DecimalPlaces = 0;
			this.spinButtonEx5b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx5b.Indeterminate = false;
			this.spinButtonEx5b.Location = new System.Drawing.Point(392, 140);
			this.spinButtonEx5b.Name = "spinButtonEx5b";
			this.spinButtonEx5b.PostFix = "";
			this.spinButtonEx5b.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx5b.TabIndex = 39;
			this.spinButtonEx5b.TabStop = false;
			this.spinButtonEx5b.Click += new System.EventHandler(this.spinButtonEx5b_Click);
			// 
			// labelEx5a
			// 
			this.labelEx5a.BackColor = System.Drawing.Color.Transparent;
			this.labelEx5a.Location = new System.Drawing.Point(16, 140);
			this.labelEx5a.Name = "labelEx5a";
			this.labelEx5a.ShadowColor = System.Drawing.Color.White;
			this.labelEx5a.Size = new System.Drawing.Size(56, 23);
			this.labelEx5a.TabIndex = 35;
			this.labelEx5a.Text = "Value is:";
			this.labelEx5a.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxEx5
			// 
			this.comboBoxEx5.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxEx5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEx5.Location = new System.Drawing.Point(72, 141);
			this.comboBoxEx5.Name = "comboBoxEx5";
			this.comboBoxEx5.Size = new System.Drawing.Size(160, 21);
			this.comboBoxEx5.TabIndex = 36;
			this.comboBoxEx5.SelectedIndexChanged += new System.EventHandler(this.comboBoxEx5_SelectedIndexChanged);
			// 
			// spinButtonEx5a
			// 
			this.spinButtonEx5a.AlwaysShowDecimals = false;
			this.spinButtonEx5a.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx5a.DecimalPlaces = 0;
			this.spinButtonEx5a.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx5a.Indeterminate = false;
			this.spinButtonEx5a.Location = new System.Drawing.Point(240, 140);
			this.spinButtonEx5a.Name = "spinButtonEx5a";
			this.spinButtonEx5a.PostFix = "";
			this.spinButtonEx5a.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx5a.TabIndex = 37;
			this.spinButtonEx5a.TabStop = false;
			this.spinButtonEx5a.Click += new System.EventHandler(this.spinButtonEx5a_Click);
			// 
			// labelEx4b
			// 
			this.labelEx4b.BackColor = System.Drawing.Color.Transparent;
			this.labelEx4b.Location = new System.Drawing.Point(352, 113);
			this.labelEx4b.Name = "labelEx4b";
			this.labelEx4b.ShadowColor = System.Drawing.Color.White;
			this.labelEx4b.Size = new System.Drawing.Size(32, 23);
			this.labelEx4b.TabIndex = 30;
			this.labelEx4b.Text = "and";
			this.labelEx4b.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// spinButtonEx4b
			// 
			this.spinButtonEx4b.AlwaysShowDecimals = false;
			this.spinButtonEx4b.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx4b.DecimalPlaces = 0;
			this.spinButtonEx4b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx4b.Indeterminate = false;
			this.spinButtonEx4b.Location = new System.Drawing.Point(392, 113);
			this.spinButtonEx4b.Name = "spinButtonEx4b";
			this.spinButtonEx4b.PostFix = "";
			this.spinButtonEx4b.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx4b.TabIndex = 31;
			this.spinButtonEx4b.TabStop = false;
			// 
			// labelEx4a
			// 
			this.labelEx4a.BackColor = System.Drawing.Color.Transparent;
			this.labelEx4a.Location = new System.Drawing.Point(16, 113);
			this.labelEx4a.Name = "labelEx4a";
			this.labelEx4a.ShadowColor = System.Drawing.Color.White;
			this.labelEx4a.Size = new System.Drawing.Size(56, 23);
			this.labelEx4a.TabIndex = 27;
			this.labelEx4a.Text = "Value is:";
			this.labelEx4a.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxEx4
			// 
			this.comboBoxEx4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxEx4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEx4.Location = new System.Drawing.Point(72, 114);
			this.comboBoxEx4.Name = "comboBoxEx4";
			this.comboBoxEx4.Size = new System.Drawing.Size(160, 21);
			this.comboBoxEx4.TabIndex = 28;
			// 
			// spinButtonEx4a
			// 
			this.spinButtonEx4a.AlwaysShowDecimals = false;
			this.spinButtonEx4a.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx4a.DecimalPlaces = 0;
			this.spinButtonEx4a.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx4a.Indeterminate = false;
			this.spinButtonEx4a.Location = new System.Drawing.Point(240, 113);
			this.spinButtonEx4a.Name = "spinButtonEx4a";
			this.spinButtonEx4a.PostFix = "";
			this.spinButtonEx4a.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx4a.TabIndex = 29;
			this.spinButtonEx4a.TabStop = false;
			// 
			// labelEx3b
			// 
			this.labelEx3b.BackColor = System.Drawing.Color.Transparent;
			this.labelEx3b.Location = new System.Drawing.Point(352, 86);
			this.labelEx3b.Name = "labelEx3b";
			this.labelEx3b.ShadowColor = System.Drawing.Color.White;
			this.labelEx3b.Size = new System.Drawing.Size(32, 23);
			this.labelEx3b.TabIndex = 22;
			this.labelEx3b.Text = "and";
			this.labelEx3b.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelEx3b.Click += new System.EventHandler(this.labelEx3b_Click);
			// 
			// spinButtonEx3b
			// 
			this.spinButtonEx3b.AlwaysShowDecimals = false;
			this.spinButtonEx3b.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx3b.DecimalPlaces = 0;
			this.spinButtonEx3b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx3b.Indeterminate = false;
			this.spinButtonEx3b.Location = new System.Drawing.Point(392, 86);
			this.spinButtonEx3b.Name = "spinButtonEx3b";
			this.spinButtonEx3b.PostFix = "";
			this.spinButtonEx3b.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx3b.TabIndex = 23;
			this.spinButtonEx3b.TabStop = false;
			this.spinButtonEx3b.Click += new System.EventHandler(this.spinButtonEx3b_Click);
			// 
			// labelEx3a
			// 
			this.labelEx3a.BackColor = System.Drawing.Color.Transparent;
			this.labelEx3a.Location = new System.Drawing.Point(16, 86);
			this.labelEx3a.Name = "labelEx3a";
			this.labelEx3a.ShadowColor = System.Drawing.Color.White;
			this.labelEx3a.Size = new System.Drawing.Size(56, 23);
			this.labelEx3a.TabIndex = 19;
			this.labelEx3a.Text = "Value is:";
			this.labelEx3a.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelEx3a.Click += new System.EventHandler(this.labelEx3a_Click);
			// 
			// comboBoxEx3
			// 
			this.comboBoxEx3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxEx3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEx3.Location = new System.Drawing.Point(72, 87);
			this.comboBoxEx3.Name = "comboBoxEx3";
			this.comboBoxEx3.Size = new System.Drawing.Size(160, 21);
			this.comboBoxEx3.TabIndex = 20;
			this.comboBoxEx3.SelectedIndexChanged += new System.EventHandler(this.comboBoxEx3_SelectedIndexChanged);
			// 
			// spinButtonEx3a
			// 
			this.spinButtonEx3a.AlwaysShowDecimals = false;
			this.spinButtonEx3a.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx3a.DecimalPlaces = 0;
			this.spinButtonEx3a.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx3a.Indeterminate = false;
			this.spinButtonEx3a.Location = new System.Drawing.Point(240, 86);
			this.spinButtonEx3a.Name = "spinButtonEx3a";
			this.spinButtonEx3a.PostFix = "";
			this.spinButtonEx3a.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx3a.TabIndex = 21;
			this.spinButtonEx3a.TabStop = false;
			this.spinButtonEx3a.Click += new System.EventHandler(this.spinButtonEx3a_Click);
			// 
			// labelEx2b
			// 
			this.labelEx2b.BackColor = System.Drawing.Color.Transparent;
			this.labelEx2b.Location = new System.Drawing.Point(352, 59);
			this.labelEx2b.Name = "labelEx2b";
			this.labelEx2b.ShadowColor = System.Drawing.Color.White;
			this.labelEx2b.Size = new System.Drawing.Size(32, 23);
			this.labelEx2b.TabIndex = 14;
			this.labelEx2b.Text = "and";
			this.labelEx2b.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelEx2b.Click += new System.EventHandler(this.labelEx2b_Click);
			// 
			// spinButtonEx2b
			// 
			this.spinButtonEx2b.AlwaysShowDecimals = false;
			this.spinButtonEx2b.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx2b.DecimalPlaces = 0;
			this.spinButtonEx2b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx2b.Indeterminate = false;
			this.spinButtonEx2b.Location = new System.Drawing.Point(392, 59);
			this.spinButtonEx2b.Name = "spinButtonEx2b";
			this.spinButtonEx2b.PostFix = "";
			this.spinButtonEx2b.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx2b.TabIndex = 15;
			this.spinButtonEx2b.TabStop = false;
			this.spinButtonEx2b.Click += new System.EventHandler(this.spinButtonEx2b_Click);
			// 
			// labelEx2a
			// 
			this.labelEx2a.BackColor = System.Drawing.Color.Transparent;
			this.labelEx2a.Location = new System.Drawing.Point(16, 59);
			this.labelEx2a.Name = "labelEx2a";
			this.labelEx2a.ShadowColor = System.Drawing.Color.White;
			this.labelEx2a.Size = new System.Drawing.Size(56, 23);
			this.labelEx2a.TabIndex = 11;
			this.labelEx2a.Text = "Value is:";
			this.labelEx2a.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxEx2
			// 
			this.comboBoxEx2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxEx2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEx2.Location = new System.Drawing.Point(72, 60);
			this.comboBoxEx2.Name = "comboBoxEx2";
			this.comboBoxEx2.Size = new System.Drawing.Size(160, 21);
			this.comboBoxEx2.TabIndex = 12;
			this.comboBoxEx2.SelectedIndexChanged += new System.EventHandler(this.comboBoxEx2_SelectedIndexChanged);
			// 
			// spinButtonEx2a
			// 
			this.spinButtonEx2a.AlwaysShowDecimals = false;
			this.spinButtonEx2a.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx2a.DecimalPlaces = 0;
			this.spinButtonEx2a.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx2a.Indeterminate = false;
			this.spinButtonEx2a.Location = new System.Drawing.Point(240, 59);
			this.spinButtonEx2a.Name = "spinButtonEx2a";
			this.spinButtonEx2a.PostFix = "";
			this.spinButtonEx2a.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx2a.TabIndex = 13;
			this.spinButtonEx2a.TabStop = false;
			this.spinButtonEx2a.Click += new System.EventHandler(this.spinButtonEx2a_Click);
			// 
			// labelEx1b
			// 
			this.labelEx1b.BackColor = System.Drawing.Color.Transparent;
			this.labelEx1b.Location = new System.Drawing.Point(352, 32);
			this.labelEx1b.Name = "labelEx1b";
			this.labelEx1b.ShadowColor = System.Drawing.Color.White;
			this.labelEx1b.Size = new System.Drawing.Size(32, 23);
			this.labelEx1b.TabIndex = 4;
			this.labelEx1b.Text = "and";
			this.labelEx1b.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelEx1b.Click += new System.EventHandler(this.labelEx1b_Click);
			// 
			// spinButtonEx1b
			// 
			this.spinButtonEx1b.AlwaysShowDecimals = false;
			this.spinButtonEx1b.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx1b.DecimalPlaces = 0;
			this.spinButtonEx1b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx1b.Indeterminate = false;
			this.spinButtonEx1b.Location = new System.Drawing.Point(392, 32);
			this.spinButtonEx1b.Name = "spinButtonEx1b";
			this.spinButtonEx1b.PostFix = "";
			this.spinButtonEx1b.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx1b.TabIndex = 5;
			this.spinButtonEx1b.TabStop = false;
			// 
			// labelEx1a
			// 
			this.labelEx1a.BackColor = System.Drawing.Color.Transparent;
			this.labelEx1a.Location = new System.Drawing.Point(16, 32);
			this.labelEx1a.Name = "labelEx1a";
			this.labelEx1a.ShadowColor = System.Drawing.Color.White;
			this.labelEx1a.Size = new System.Drawing.Size(56, 23);
			this.labelEx1a.TabIndex = 1;
			this.labelEx1a.Text = "Value is:";
			this.labelEx1a.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelEx1a.Click += new System.EventHandler(this.labelEx1a_Click);
			// 
			// comboBoxEx1
			// 
			this.comboBoxEx1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxEx1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEx1.Location = new System.Drawing.Point(72, 33);
			this.comboBoxEx1.Name = "comboBoxEx1";
			this.comboBoxEx1.Size = new System.Drawing.Size(160, 21);
			this.comboBoxEx1.TabIndex = 2;
			this.comboBoxEx1.SelectedIndexChanged += new System.EventHandler(this.comboBoxEx1_SelectedIndexChanged);
			// 
			// spinButtonEx1a
			// 
			this.spinButtonEx1a.AlwaysShowDecimals = false;
			this.spinButtonEx1a.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx1a.DecimalPlaces = 0;
			this.spinButtonEx1a.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx1a.Indeterminate = false;
			this.spinButtonEx1a.Location = new System.Drawing.Point(240, 32);
			this.spinButtonEx1a.Name = "spinButtonEx1a";
			this.spinButtonEx1a.PostFix = "";
			this.spinButtonEx1a.Size = new System.Drawing.Size(104, 22);
			this.spinButtonEx1a.TabIndex = 3;
			this.spinButtonEx1a.TabStop = false;
			this.spinButtonEx1a.Click += new System.EventHandler(this.spinButtonEx1a_Click);
			// 
			// spinButtonEx1c
			// 
			this.spinButtonEx1c.AlwaysShowDecimals = false;
			this.spinButtonEx1c.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx1c.DecimalPlaces = 0;
			this.spinButtonEx1c.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx1c.Indeterminate = false;
			this.spinButtonEx1c.Location = new System.Drawing.Point(736, 32);
			this.spinButtonEx1c.Name = "spinButtonEx1c";
			this.spinButtonEx1c.PostFix = "";
			this.spinButtonEx1c.TabIndex = 10;
			this.spinButtonEx1c.TabStop = false;
			// 
			// textBoxFeedback1
			// 
			this.textBoxFeedback1.AutoSize = true;
			this.textBoxFeedback1.AutoWordSelection = true;
			this.textBoxFeedback1.DefaultText = "";
			this.textBoxFeedback1.DetectUrls = false;
			this.textBoxFeedback1.DisplayForeColor = System.Drawing.Color.Black;
			this.textBoxFeedback1.DisplayFont = new System.Drawing.Font("Zaldaren", 10F);
			this.textBoxFeedback1.HyperLinkColor = System.Drawing.Color.Navy;
			this.textBoxFeedback1.IsRichText = true;
			this.textBoxFeedback1.Location = new System.Drawing.Point(552, 33);
			this.textBoxFeedback1.Multiline = false;
			this.textBoxFeedback1.Name = "textBoxFeedback1";
			this.textBoxFeedback1.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft S" +
				"ans Serif;}}\r\n{\\colortbl ;\\red0\\green0\\blue0;}\r\n{\\*\\generator Riched20 5.40.11.2210;}" +
				"\\viewkind4\\uc1\\pard\\cf1\\f0\\fs17\\par\r\n}\r\n\0";
			this.textBoxFeedback1.Size = new System.Drawing.Size(120, 20);
			this.textBoxFeedback1.TabIndex = 7;
			this.textBoxFeedback1.Text = "";
			this.textBoxFeedback1.TextChanged += new System.EventHandler(this.textBoxFeedback1_TextChanged);
			// 
			// spinButtonEx8c
			// 
			this.spinButtonEx8c.AlwaysShowDecimals = false;
			this.spinButtonEx8c.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx8c.DecimalPlaces = 0;
			this.spinButtonEx8c.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx8c.Indeterminate = false;
			this.spinButtonEx8c.Location = new System.Drawing.Point(736, 221);
			this.spinButtonEx8c.Name = "spinButtonEx8c";
			this.spinButtonEx8c.PostFix = "";
			this.spinButtonEx8c.TabIndex = 66;
			this.spinButtonEx8c.TabStop = false;
			// 
			// spinButtonEx7c
			// 
			this.spinButtonEx7c.AlwaysShowDecimals = false;
			this.spinButtonEx7c.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx7c.DecimalPlaces = 0;
			this.spinButtonEx7c.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx7c.Indeterminate = false;
			this.spinButtonEx7c.Location = new System.Drawing.Point(736, 194);
			this.spinButtonEx7c.Name = "spinButtonEx7c";
			this.spinButtonEx7c.PostFix = "";
			this.spinButtonEx7c.TabIndex = 58;
			this.spinButtonEx7c.TabStop = false;
			// 
			// spinButtonEx6c
			// 
			this.spinButtonEx6c.AlwaysShowDecimals = false;
			this.spinButtonEx6c.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx6c.DecimalPlaces = 0;
			this.spinButtonEx6c.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx6c.Indeterminate = false;
			this.spinButtonEx6c.Location = new System.Drawing.Point(736, 167);
			this.spinButtonEx6c.Name = "spinButtonEx6c";
			this.spinButtonEx6c.PostFix = "";
			this.spinButtonEx6c.TabIndex = 50;
			this.spinButtonEx6c.TabStop = false;
			// 
			// spinButtonEx5c
			// 
			this.spinButtonEx5c.AlwaysShowDecimals = false;
			this.spinButtonEx5c.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx5c.DecimalPlaces = 0;
			this.spinButtonEx5c.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx5c.Indeterminate = false;
			this.spinButtonEx5c.Location = new System.Drawing.Point(736, 140);
			this.spinButtonEx5c.Name = "spinButtonEx5c";
			this.spinButtonEx5c.PostFix = "";
			this.spinButtonEx5c.TabIndex = 42;
			this.spinButtonEx5c.TabStop = false;
			// 
			// spinButtonEx4c
			// 
			this.spinButtonEx4c.AlwaysShowDecimals = false;
			this.spinButtonEx4c.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx4c.DecimalPlaces = 0;
			this.spinButtonEx4c.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx4c.Indeterminate = false;
			this.spinButtonEx4c.Location = new System.Drawing.Point(736, 113);
			this.spinButtonEx4c.Name = "spinButtonEx4c";
			this.spinButtonEx4c.PostFix = "";
			this.spinButtonEx4c.TabIndex = 34;
			this.spinButtonEx4c.TabStop = false;
			// 
			// spinButtonEx3c
			// 
			this.spinButtonEx3c.AlwaysShowDecimals = false;
			this.spinButtonEx3c.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx3c.DecimalPlaces = 0;
			this.spinButtonEx3c.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx3c.Indeterminate = false;
			this.spinButtonEx3c.Location = new System.Drawing.Point(736, 86);
			this.spinButtonEx3c.Name = "spinButtonEx3c";
			this.spinButtonEx3c.PostFix = "";
			this.spinButtonEx3c.TabIndex = 26;
			this.spinButtonEx3c.TabStop = false;
			// 
			// spinButtonEx2c
			// 
			this.spinButtonEx2c.AlwaysShowDecimals = false;
			this.spinButtonEx2c.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonEx2c.DecimalPlaces = 0;
			this.spinButtonEx2c.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinButtonEx2c.Indeterminate = false;
			this.spinButtonEx2c.Location = new System.Drawing.Point(736, 59);
			this.spinButtonEx2c.Name = "spinButtonEx2c";
			this.spinButtonEx2c.PostFix = "";
			this.spinButtonEx2c.TabIndex = 18;
			this.spinButtonEx2c.TabStop = false;
			this.spinButtonEx2c.Value = 1;
			// 
			// buttonFeedback8
			// 
			this.buttonFeedback8.BackColor = System.Drawing.Color.White;
			this.buttonFeedback8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFeedback8.Location = new System.Drawing.Point(680, 224);
			this.buttonFeedback8.Name = "buttonFeedback8";
			this.buttonFeedback8.Size = new System.Drawing.Size(16, 16);
			this.buttonFeedback8.TabIndex = 65;
			this.buttonFeedback8.Text = "...";
			this.buttonFeedback8.Click += new System.EventHandler(this.buttonFeedback8_Click);
			// 
			// textBoxFeedback8
			// 
			this.textBoxFeedback8.AutoSize = true;
			this.textBoxFeedback8.AutoWordSelection = true;
			this.textBoxFeedback8.DefaultText = "";
			this.textBoxFeedback8.DetectUrls = false;
			this.textBoxFeedback8.DisplayForeColor = System.Drawing.Color.Black;
			this.textBoxFeedback8.DisplayFont = new System.Drawing.Font("Zaldaren", 10F);
			this.textBoxFeedback8.HyperLinkColor = System.Drawing.Color.Navy;
			this.textBoxFeedback8.IsRichText = true;
			this.textBoxFeedback8.Location = new System.Drawing.Point(552, 222);
			this.textBoxFeedback8.Multiline = false;
			this.textBoxFeedback8.Name = "textBoxFeedback8";
			this.textBoxFeedback8.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft S" +
				"ans Serif;}}\r\n{\\colortbl ;\\red0\\green0\\blue0;}\r\n{\\*\\generator Riched20 5.40.11.2210;}" +
				"\\viewkind4\\uc1\\pard\\cf1\\f0\\fs17\\par\r\n}\r\n\0";
			this.textBoxFeedback8.Size = new System.Drawing.Size(120, 20);
			this.textBoxFeedback8.TabIndex = 64;
			this.textBoxFeedback8.Text = "";
			this.textBoxFeedback8.TextChanged += new System.EventHandler(this.textBoxFeedback8_TextChanged);
			// 
			// buttonFeedback7
			// 
			this.buttonFeedback7.BackColor = System.Drawing.Color.White;
			this.buttonFeedback7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFeedback7.Location = new System.Drawing.Point(680, 197);
			this.buttonFeedback7.Name = "buttonFeedback7";
			this.buttonFeedback7.Size = new System.Drawing.Size(16, 16);
			this.buttonFeedback7.TabIndex = 57;
			this.buttonFeedback7.Text = "...";
			// 
			// textBoxFeedback7
			// 
			this.textBoxFeedback7.AutoSize = true;
			this.textBoxFeedback7.AutoWordSelection = true;
			this.textBoxFeedback7.DefaultText = "";
			this.textBoxFeedback7.DetectUrls = false;
			this.textBoxFeedback7.DisplayForeColor = System.Drawing.Color.Black;
			this.textBoxFeedback7.DisplayFont = new System.Drawing.Font("Zaldaren", 10F);
			this.textBoxFeedback7.HyperLinkColor = System.Drawing.Color.Navy;
			this.textBoxFeedback7.IsRichText = true;
			this.textBoxFeedback7.Location = new System.Drawing.Point(552, 195);
			this.textBoxFeedback7.Multiline = false;
			this.textBoxFeedback7.Name = "textBoxFeedback7";
			this.textBoxFeedback7.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft S" +
				"ans Serif;}}\r\n{\\colortbl ;\\red0\\green0\\blue0;}\r\n{\\*\\generator Riched20 5.40.11.2210;}" +
				"\\viewkind4\\uc1\\pard\\cf1\\f0\\fs17\\par\r\n}\r\n\0";
			this.textBoxFeedback7.Size = new System.Drawing.Size(120, 20);
			this.textBoxFeedback7.TabIndex = 56;
			this.textBoxFeedback7.Text = "";
			// 
			// buttonFeedback6
			// 
			this.buttonFeedback6.BackColor = System.Drawing.Color.White;
			this.buttonFeedback6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFeedback6.Location = new System.Drawing.Point(680, 170);
			this.buttonFeedback6.Name = "buttonFeedback6";
			this.buttonFeedback6.Size = new System.Drawing.Size(16, 16);
			this.buttonFeedback6.TabIndex = 49;
			this.buttonFeedback6.Text = "...";
			this.buttonFeedback6.Click += new System.EventHandler(this.buttonFeedback6_Click);
			// 
			// textBoxFeedback6
			// 
			this.textBoxFeedback6.AutoSize = true;
			this.textBoxFeedback6.AutoWordSelection = true;
			this.textBoxFeedback6.DefaultText = "";
			this.textBoxFeedback6.DetectUrls = false;
			this.textBoxFeedback6.DisplayForeColor = System.Drawing.Color.Black;
			this.textBoxFeedback6.DisplayFont = new System.Drawing.Font("Zaldaren", 10F);
			this.textBoxFeedback6.HyperLinkColor = System.Drawing.Color.Navy;
			this.textBoxFeedback6.IsRichText = true;
			this.textBoxFeedback6.Location = new System.Drawing.Point(552, 168);
			this.textBoxFeedback6.Multiline = false;
			this.textBoxFeedback6.Name = "textBoxFeedback6";
			this.textBoxFeedback6.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft S" +
				"ans Serif;}}\r\n{\\colortbl ;\\red0\\green0\\blue0;}\r\n{\\*\\generator Riched20 5.40.11.2210;}" +
				"\\viewkind4\\uc1\\pard\\cf1\\f0\\fs17\\par\r\n}\r\n\0";
			this.textBoxFeedback6.Size = new System.Drawing.Size(120, 20);
			this.textBoxFeedback6.TabIndex = 48;
			this.textBoxFeedback6.Text = "";
			this.textBoxFeedback6.TextChanged += new System.EventHandler(this.textBoxFeedback6_TextChanged);
			// 
			// buttonFeedback5
			// 
			this.buttonFeedback5.BackColor = System.Drawing.Color.White;
			this.buttonFeedback5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFeedback5.Location = new System.Drawing.Point(680, 143);
			this.buttonFeedback5.Name = "buttonFeedback5";
			this.buttonFeedback5.Size = new System.Drawing.Size(16, 16);
			this.buttonFeedback5.TabIndex = 41;
			this.buttonFeedback5.Text = "...";
			this.buttonFeedback5.Click += new System.EventHandler(this.buttonFeedback5_Click);
			// 
			// textBoxFeedback5
			// 
			this.textBoxFeedback5.AutoSize = true;
			this.textBoxFeedback5.AutoWordSelection = true;
			this.textBoxFeedback5.DefaultText = "";
			this.textBoxFeedback5.DetectUrls = false;
			this.textBoxFeedback5.DisplayForeColor = System.Drawing.Color.Black;
			this.textBoxFeedback5.DisplayFont = new System.Drawing.Font("Zaldaren", 10F);
			this.textBoxFeedback5.HyperLinkColor = System.Drawing.Color.Navy;
			this.textBoxFeedback5.IsRichText = true;
			this.textBoxFeedback5.Location = new System.Drawing.Point(552, 141);
			this.textBoxFeedback5.Multiline = false;
			this.textBoxFeedback5.Name = "textBoxFeedback5";
			this.textBoxFeedback5.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft S" +
				"ans Serif;}}\r\n{\\colortbl ;\\red0\\green0\\blue0;}\r\n{\\*\\generator Riched20 5.40.11.2210;}" +
				"\\viewkind4\\uc1\\pard\\cf1\\f0\\fs17\\par\r\n}\r\n\0";
			this.textBoxFeedback5.Size = new System.Drawing.Size(120, 20);
			this.textBoxFeedback5.TabIndex = 40;
			this.textBoxFeedback5.Text = "";
			this.textBoxFeedback5.TextChanged += new System.EventHandler(this.textBoxFeedback5_TextChanged);
			// 
			// buttonFeedback4
			// 
			this.buttonFeedback4.BackColor = System.Drawing.Color.White;
			this.buttonFeedback4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFeedback4.Location = new System.Drawing.Point(680, 116);
			this.buttonFeedback4.Name = "buttonFeedback4";
			this.buttonFeedback4.Size = new System.Drawing.Size(16, 16);
			this.buttonFeedback4.TabIndex = 33;
			this.buttonFeedback4.Text = "...";
			// 
			// textBoxFeedback4
			// 
			this.textBoxFeedback4.AutoSize = true;
			this.textBoxFeedback4.AutoWordSelection = true;
			this.textBoxFeedback4.DefaultText = "";
			this.textBoxFeedback4.DetectUrls = false;
			this.textBoxFeedback4.DisplayForeColor = System.Drawing.Color.Black;
			this.textBoxFeedback4.DisplayFont = new System.Drawing.Font("Zaldaren", 10F);
			this.textBoxFeedback4.HyperLinkColor = System.Drawing.Color.Navy;
			this.textBoxFeedback4.IsRichText = true;
			this.textBoxFeedback4.Location = new System.Drawing.Point(552, 114);
			this.textBoxFeedback4.Multiline = false;
			this.textBoxFeedback4.Name = "textBoxFeedback4";
			this.textBoxFeedback4.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft S" +
				"ans Serif;}}\r\n{\\colortbl ;\\red0\\green0\\blue0;}\r\n{\\*\\generator Riched20 5.40.11.2210;}" +
				"\\viewkind4\\uc1\\pard\\cf1\\f0\\fs17\\par\r\n}\r\n\0";
			this.textBoxFeedback4.Size = new System.Drawing.Size(120, 20);
			this.textBoxFeedback4.TabIndex = 32;
			this.textBoxFeedback4.Text = "";
			// 
			// buttonFeedback3
			// 
			this.buttonFeedback3.BackColor = System.Drawing.Color.White;
			this.buttonFeedback3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFeedback3.Location = new System.Drawing.Point(680, 89);
			this.buttonFeedback3.Name = "buttonFeedback3";
			this.buttonFeedback3.Size = new System.Drawing.Size(16, 16);
			this.buttonFeedback3.TabIndex = 25;
			this.buttonFeedback3.Text = "...";
			this.buttonFeedback3.Click += new System.EventHandler(this.buttonFeedback3_Click);
			// 
			// textBoxFeedback3
			// 
			this.textBoxFeedback3.AutoSize = true;
			this.textBoxFeedback3.AutoWordSelection = true;
			this.textBoxFeedback3.DefaultText = "";
			this.textBoxFeedback3.DetectUrls = false;
			this.textBoxFeedback3.DisplayForeColor = System.Drawing.Color.Black;
			this.textBoxFeedback3.DisplayFont = new System.Drawing.Font("Zaldaren", 10F);
			this.textBoxFeedback3.HyperLinkColor = System.Drawing.Color.Navy;
			this.textBoxFeedback3.IsRichText = true;
			this.textBoxFeedback3.Location = new System.Drawing.Point(552, 87);
			this.textBoxFeedback3.Multiline = false;
			this.textBoxFeedback3.Name = "textBoxFeedback3";
			this.textBoxFeedback3.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft S" +
				"ans Serif;}}\r\n{\\colortbl ;\\red0\\green0\\blue0;}\r\n{\\*\\generator Riched20 5.40.11.2210;}" +
				"\\viewkind4\\uc1\\pard\\cf1\\f0\\fs17\\par\r\n}\r\n\0";
			this.textBoxFeedback3.Size = new System.Drawing.Size(120, 20);
			this.textBoxFeedback3.TabIndex = 24;
			this.textBoxFeedback3.Text = "";
			this.textBoxFeedback3.TextChanged += new System.EventHandler(this.textBoxFeedback3_TextChanged);
			// 
			// buttonFeedback2
			// 
			this.buttonFeedback2.BackColor = System.Drawing.Color.White;
			this.buttonFeedback2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFeedback2.Location = new System.Drawing.Point(680, 62);
			this.buttonFeedback2.Name = "buttonFeedback2";
			this.buttonFeedback2.Size = new System.Drawing.Size(16, 16);
			this.buttonFeedback2.TabIndex = 17;
			this.buttonFeedback2.Text = "...";
			this.buttonFeedback2.Click += new System.EventHandler(this.buttonFeedback2_Click);
			// 
			// textBoxFeedback2
			// 
			this.textBoxFeedback2.AutoSize = true;
			this.textBoxFeedback2.AutoWordSelection = true;
			this.textBoxFeedback2.DefaultText = "";
			this.textBoxFeedback2.DetectUrls = false;
			this.textBoxFeedback2.DisplayForeColor = System.Drawing.Color.Black;
			this.textBoxFeedback2.DisplayFont = new System.Drawing.Font("Zaldaren", 10F);
			this.textBoxFeedback2.HyperLinkColor = System.Drawing.Color.Navy;
			this.textBoxFeedback2.IsRichText = true;
			this.textBoxFeedback2.Location = new System.Drawing.Point(552, 60);
			this.textBoxFeedback2.Multiline = false;
			this.textBoxFeedback2.Name = "textBoxFeedback2";
			this.textBoxFeedback2.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft S" +
				"ans Serif;}}\r\n{\\colortbl ;\\red0\\green0\\blue0;}\r\n{\\*\\generator Riched20 5.40.11.2210;}" +
				"\\viewkind4\\uc1\\pard\\cf1\\f0\\fs17\\par\r\n}\r\n\0";
			this.textBoxFeedback2.Size = new System.Drawing.Size(120, 20);
			this.textBoxFeedback2.TabIndex = 16;
			this.textBoxFeedback2.Text = "";
			this.textBoxFeedback2.TextChanged += new System.EventHandler(this.textBoxFeedback2_TextChanged);
			// 
			// buttonFeedback1
			// 
			this.buttonFeedback1.BackColor = System.Drawing.Color.White;
			this.buttonFeedback1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFeedback1.Location = new System.Drawing.Point(680, 35);
			this.buttonFeedback1.Name = "buttonFeedback1";
			this.buttonFeedback1.Size = new System.Drawing.Size(16, 16);
			this.buttonFeedback1.TabIndex = 8;
			this.buttonFeedback1.Text = "...";
			this.buttonFeedback1.Click += new System.EventHandler(this.buttonFeedback1_Click);
			// 
			// groupBoxValues
			// 
			this.groupBoxValues.Location = new System.Drawing.Point(0, 8);
			this.groupBoxValues.Name = "groupBoxValues";
			this.groupBoxValues.Size = new System.Drawing.Size(512, 296);
			this.groupBoxValues.TabIndex = 0;
			this.groupBoxValues.TabStop = false;
			this.groupBoxValues.Text = "Enter the acceptable numeric values";
			// 
			// comboBoxCorrect
			// 
			this.comboBoxCorrect.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxCorrect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCorrect.Location = new System.Drawing.Point(112, 257);
			this.comboBoxCorrect.Name = "comboBoxCorrect";
			this.comboBoxCorrect.Size = new System.Drawing.Size(56, 21);
			this.comboBoxCorrect.TabIndex = 68;
			// 
			// labelCorrect2
			// 
			this.labelCorrect2.BackColor = System.Drawing.Color.Transparent;
			this.labelCorrect2.Location = new System.Drawing.Point(171, 256);
			this.labelCorrect2.Name = "labelCorrect2";
			this.labelCorrect2.ShadowColor = System.Drawing.Color.White;
			this.labelCorrect2.TabIndex = 69;
			this.labelCorrect2.Text = "of the above is true";
			this.labelCorrect2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCorrect1
			// 
			this.labelCorrect1.BackColor = System.Drawing.Color.Transparent;
			this.labelCorrect1.Location = new System.Drawing.Point(16, 256);
			this.labelCorrect1.Name = "labelCorrect1";
			this.labelCorrect1.ShadowColor = System.Drawing.Color.White;
			this.labelCorrect1.Size = new System.Drawing.Size(120, 23);
			this.labelCorrect1.TabIndex = 67;
			this.labelCorrect1.Text = "Answer is &correct if";
			this.labelCorrect1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBoxFeedback
			// 
			this.groupBoxFeedback.Location = new System.Drawing.Point(536, 8);
			this.groupBoxFeedback.Name = "groupBoxFeedback";
			this.groupBoxFeedback.Size = new System.Drawing.Size(176, 264);
			this.groupBoxFeedback.TabIndex = 6;
			this.groupBoxFeedback.TabStop = false;
			this.groupBoxFeedback.Text = "Feedback";
			// 
			// groupBoxPoints
			// 
			this.groupBoxPoints.Location = new System.Drawing.Point(720, 8);
			this.groupBoxPoints.Name = "groupBoxPoints";
			this.groupBoxPoints.Size = new System.Drawing.Size(96, 264);
			this.groupBoxPoints.TabIndex = 9;
			this.groupBoxPoints.TabStop = false;
			this.groupBoxPoints.Text = "Points";
			// 
			// NumericControl
			// 
			this.Controls.Add(this.comboBoxCorrect);
			this.Controls.Add(this.labelCorrect2);
			this.Controls.Add(this.labelCorrect1);
			this.Controls.Add(this.comboBoxEx8);
			this.Controls.Add(this.spinButtonEx8a);
			this.Controls.Add(this.labelEx7b);
			this.Controls.Add(this.spinButtonEx7b);
			this.Controls.Add(this.labelEx7a);
			this.Controls.Add(this.comboBoxEx7);
			this.Controls.Add(this.spinButtonEx7a);
			this.Controls.Add(this.labelEx6b);
			this.Controls.Add(this.spinButtonEx6b);
			this.Controls.Add(this.labelEx6a);
			this.Controls.Add(this.comboBoxEx6);
			this.Controls.Add(this.spinButtonEx6a);
			this.Controls.Add(this.labelEx5b);
			this.Controls.Add(this.spinButtonEx5b);
			this.Controls.Add(this.labelEx5a);
			this.Controls.Add(this.comboBoxEx5);
			this.Controls.Add(this.spinButtonEx5a);
			this.Controls.Add(this.labelEx4b);
			this.Controls.Add(this.spinButtonEx4b);
			this.Controls.Add(this.labelEx4a);
			this.Controls.Add(this.comboBoxEx4);
			this.Controls.Add(this.spinButtonEx4a);
			this.Controls.Add(this.labelEx3b);
			this.Controls.Add(this.spinButtonEx3b);
			this.Controls.Add(this.labelEx3a);
			this.Controls.Add(this.comboBoxEx3);
			this.Controls.Add(this.spinButtonEx3a);
			this.Controls.Add(this.labelEx2b);
			this.Controls.Add(this.spinButtonEx2b);
			this.Controls.Add(this.labelEx2a);
			this.Controls.Add(this.comboBoxEx2);
			this.Controls.Add(this.spinButtonEx2a);
			this.Controls.Add(this.labelEx1b);
			this.Controls.Add(this.spinButtonEx1b);
			this.Controls.Add(this.labelEx1a);
			this.Controls.Add(this.comboBoxEx1);
			this.Controls.Add(this.spinButtonEx1a);
			this.Controls.Add(this.labelEx8a);
			this.Controls.Add(this.spinButtonEx8b);
			this.Controls.Add(this.labelEx8b);
			this.Controls.Add(this.buttonFeedback2);
			this.Controls.Add(this.buttonFeedback7);
			this.Controls.Add(this.textBoxFeedback7);
			this.Controls.Add(this.textBoxFeedback2);
			this.Controls.Add(this.buttonFeedback6);
			this.Controls.Add(this.textBoxFeedback6);
			this.Controls.Add(this.buttonFeedback1);
			this.Controls.Add(this.buttonFeedback5);
			this.Controls.Add(this.textBoxFeedback5);
			this.Controls.Add(this.buttonFeedback4);
			this.Controls.Add(this.textBoxFeedback4);
			this.Controls.Add(this.textBoxFeedback1);
			this.Controls.Add(this.buttonFeedback3);
			this.Controls.Add(this.buttonFeedback8);
			this.Controls.Add(this.textBoxFeedback3);
			this.Controls.Add(this.textBoxFeedback8);
			this.Controls.Add(this.spinButtonEx6c);
			this.Controls.Add(this.spinButtonEx5c);
			this.Controls.Add(this.spinButtonEx4c);
			this.Controls.Add(this.spinButtonEx1c);
			this.Controls.Add(this.spinButtonEx3c);
			this.Controls.Add(this.spinButtonEx2c);
			this.Controls.Add(this.spinButtonEx8c);
			this.Controls.Add(this.spinButtonEx7c);
			this.Controls.Add(this.groupBoxValues);
			this.Controls.Add(this.groupBoxFeedback);
			this.Controls.Add(this.groupBoxPoints);
			this.Name = "NumericControl";
			this.Size = new System.Drawing.Size(864, 320);
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx8b)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx8a)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx7b)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx7a)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx6b)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx6a)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx5b)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx5a)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx4b)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx4a)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx3b)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx3a)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx2b)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx2a)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx1b)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx1a)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx1c)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx8c)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx7c)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx6c)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx5c)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx4c)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx3c)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinButtonEx2c)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion Constructor ------------------------------------------------------

		#region Properties --------------------------------------------------------

		/// <summary>
		/// get/set the question.
		/// </summary>
		public NumericQuestion Question
		{
			get
			{
				return question;
			}
			set
			{
				question = value;
				// The value must not be null, because UpdateQuestion reads question.Decision right
				// away.
				UpdateQuestion();
			}
		}

		/// <summary>
		/// get/set whether feedback should be shown.
		/// </summary>
		public bool ShowFeedback
		{
			get
			{
				return groupBoxFeedback.Visible;
			}
			set 
			{
				// Hides or shows the group box, all eight feedback boxes and all eight editor
				// buttons. DoLayout then runs again, because the points column moves left when
				// feedback is hidden.
				SuspendLayout();
				groupBoxFeedback.Visible = value;
				foreach (Zaldaren.Windows.Forms.ConstantFontTextBox feedback in feedbacks)
				{
					feedback.Visible = value;
				}
				foreach (Zaldaren.Windows.Forms.ZaldarenButton feedback in feedbackButtons)
				{
					feedback.Visible = value;
				}
				DoLayout();
				ResumeLayout();
			}
		}

		/// <summary>
		/// get/set whether Points should be shown.
		/// </summary>
		public bool ShowPoints
		{
			get
			{
				return groupBoxPoints.Visible;
			}
			set 
			{
				SuspendLayout();
				groupBoxPoints.Visible = value;
				foreach (Zaldaren.Windows.Forms.SpinButtonEx spinpoint in spinPoints)
				{
					spinpoint.Visible = value;
				}
				DoLayout();
				ResumeLayout();
			}
		}

		#endregion Properties -----------------------------------------------------

		#region UI ----------------------------------------------------------------
		private void DoLayout()
		{
			// Size and visibility events can arrive during InitializeComponent, before the arrays
			// exist.
			if (!constructed) return;
			SuspendLayout();

			// For example, a control height of 320 with the values group at Top 8 gives 312 for
			// all three group boxes.
			int height = this.Height - groupBoxValues.Top;

			groupBoxValues.Height = height;
			groupBoxPoints.Height = height;
			groupBoxFeedback.Height = height;
		
			if (groupBoxFeedback.Visible)
			{
				/// left
				groupBoxFeedback.Left = groupBoxValues.Right + 8;
				// Worked example with width 864, values width 512 at Left 0 and points width 96.
				// Feedback Left is 520, points Left is 864 − 96 = 768, and feedbackWidth is 864 −
				// 512 − 8 = 344, then 344 − 104 = 240. That puts feedback at 520–760, leaving an
				// 8px gap before 768.
				groupBoxPoints.Left = this.Width - groupBoxPoints.Width;

				/// width
				int feedbackWidth = this.Width - groupBoxValues.Width - 8;
				if (groupBoxPoints.Visible)
				{
					feedbackWidth -= groupBoxPoints.Width + 8;
				}
				groupBoxFeedback.Width = feedbackWidth;

				DoFeedbackLayout();
			}
			else
			{
				// With feedback hidden, the points column sits 8px right of the values group, at
				// 520 in the example above.
				groupBoxPoints.Left = groupBoxValues.Right + 8;
			}
			// Runs in both branches because the points group's Left may have just changed.
			DoPointsLayout();

			ResumeLayout();
		}
		private void DoPointsLayout()
		{
			SuspendLayout();

			// Every points spin button is placed 16px inside the points group, at 784 when the
			// group is at 768.
			int spinpointsLeft = groupBoxPoints.Left + 16;
			foreach( Zaldaren.Windows.Forms.SpinButtonEx spinpoint in spinPoints )
			{
				spinpoint.Left = spinpointsLeft;
			}

			ResumeLayout();
		}
		private void DoFeedbackLayout()
		{
			// Continuing the example with a feedback group at 520 and width 240, text boxes get
			// width 240 − 16 − 40 = 184 at Left 536. Buttons go to 760 − 16 − 16 = 728, which
			// leaves 8px between each box and its button.
			int feedbackWidth = groupBoxFeedback.Width - buttonFeedback1.Width - 40;
			int buttonsLeft = groupBoxFeedback.Right - buttonFeedback1.Width - 16;
			SuspendLayout();

			foreach (Zaldaren.Windows.Forms.ConstantFontTextBox feedback in feedbacks)
			{
				feedback.Left = groupBoxFeedback.Left + 16;
				feedback.Width = feedbackWidth;
				// Each layout pass sets these box properties again, replacing the designer's
				// single-line setup.
				feedback.Multiline = true;
				feedback.ScrollBars = RichTextBoxScrollBars.None;
				feedback.Height = 21;
			}
			foreach (Zaldaren.Windows.Forms.ZaldarenButton feedback in feedbackButtons)
			{
				feedback.Left = buttonsLeft;
			}

			ResumeLayout();
		}
		/// <summary>
		/// The group heights and the column positions both depend on the control size.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			DoLayout();
		}
		/// <summary>
		/// Layout runs again when the control becomes visible, since its size may have changed
		/// while it was hidden.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			if(this.Visible)
			{
				DoLayout();
			}
		}


		/// <summary>
		/// On update the entire UI with the current Question property.
		/// </summary>
		private void UpdateQuestion()
		{
			// Raises updating before any assignment, because the combo, spin and text changes
			// below fire handlers that would otherwise write back to the choices.
			updating = true;
			ResetUI();
			int index = 0;
			INumericAnswer answer;
			string rtf;
			// Each choice must implement INumericAnswer, and there can be no more than eight,
			// because index addresses the fixed-size row arrays.
			foreach( Shape choice in question.Decision.Choices )
			{
				answer = choice as INumericAnswer;
				
				// Selects the combo item equal to the choice's ValueType. If nothing matches, the
				// combo keeps the index 0 set by ResetUI.
				foreach (NumericAnswerValueType value in combos[index].Items)
				{
					if (answer.ValueType == value)
					{
						combos[index].SelectedItem = value;
						break;
					}
				}

				// The decimal spin values are assigned through a float cast.
				spinAs[index].Value = (float)answer.NumberA;
				spinBs[index].Value = (float)answer.NumberB;

				rtf = answer.FeedbackText;
				// Text starting with the RTF header is loaded as RTF. Anything else is treated as
				// plain text and shown in the theme body font.
				if( rtf.StartsWith(@"{\rtf") )
				{
					feedbacks[index].Rtf = rtf;
				}
				else
				{
					feedbacks[index].Font = Question.ThemeFonts.BodyStyle;
					feedbacks[index].Text = rtf;
				}
				spinPoints[index].Value = (float)answer.Points;
		
				index++;
			}

			// Both property setters also re-run DoLayout.
			ShowFeedback = Question.FeedbackType == FeedbackType.ChoiceLevel;

			ShowPoints = Question.ScoreType == ScoreType.Points;

			// The decision must be a FillInBlank; otherwise the cast yields null and reading
			// NumericEval throws.
			comboBoxCorrect.SelectedItem = (Question.Decision as Zaldaren.Design.Shapes.Decisions.FillInBlank).NumericEval;

			updating = false;
		}

		/// <summary>
		/// Resets the UI to a default state.
		/// </summary>		
		private void ResetUI()
		{
			// Only the combos are reset, and each SelectedIndexChanged refreshes its row's enabled
			// state. Spin values and feedback text keep their contents unless UpdateQuestion
			// overwrites them for a row.
			foreach( ComboBoxEx combo in combos )
			{
				combo.SelectedIndex = 0;
			}
		}

		#endregion UI -------------------------------------------------------------

		#region Event Handlers ----------------------------------------------------
		/// <summary>
		/// Enables the first number unless the type is None. The second number and its "and" label
		/// are enabled only for Between and NotBetween. Outside loading, the new type is stored on
		/// the choice with the same index.
		/// </summary>
		private void NumericControl_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ArrayList indexer = new ArrayList(combos);
			int index = indexer.IndexOf(sender);
			ComboBoxEx combo = sender as ComboBoxEx;
	
			spinAs[index].Enabled = ((NumericAnswerValueType)combo.SelectedItem != NumericAnswerValueType.None);
			spinBs[index].Enabled = ((NumericAnswerValueType)combo.SelectedItem == NumericAnswerValueType.Between || (NumericAnswerValueType)combo.SelectedItem == NumericAnswerValueType.NotBetween);
			labels[index].Enabled = spinBs[index].Enabled;

			if (!updating)
			{
				(Question.Decision.Choices[index] as INumericAnswer).ValueType = (NumericAnswerValueType)combo.SelectedItem;
			}
		}

		/// <summary>
		/// Works out from membership in spinAs or spinBs whether the sender is the first or second
		/// number of its row, then stores the value into NumberA or NumberB of that choice.
		/// </summary>
		private void NumericControl_ValueChanged(object sender, EventArgs e)
		{
			Zaldaren.Windows.Forms.SpinButtonEx spinButton = sender as Zaldaren.Windows.Forms.SpinButtonEx;
			ArrayList indexerA = new ArrayList(spinAs);
			ArrayList indexerB = new ArrayList(spinBs);

			if (!updating)
			{
				if (indexerA.Contains(spinButton))
				{
					(question.Decision.Choices[indexerA.IndexOf(spinButton)] as INumericAnswer).NumberA = spinButton.Value;
				}
				else if (indexerB.Contains(spinButton))
				{
					(question.Decision.Choices[indexerB.IndexOf(spinButton)] as INumericAnswer).NumberB = spinButton.Value;
				}
			}
		}

		/// <summary>
		/// Sets enabled state for the whole row, including points and feedback. For example, None
		/// leaves only the combo usable, while Between enables every control in the row. It also
		/// runs for selections made in code, so loading keeps rows consistent.
		/// </summary>
		private void NumericControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBoxEx combo = sender as ComboBoxEx;
			ArrayList indexer = new ArrayList(combos);
			int index = indexer.IndexOf(sender);
			spinAs[index].Enabled = ((NumericAnswerValueType)combo.SelectedItem != NumericAnswerValueType.None);
			spinBs[index].Enabled = ((NumericAnswerValueType)combo.SelectedItem == NumericAnswerValueType.Between || (NumericAnswerValueType)combo.SelectedItem == NumericAnswerValueType.NotBetween);
			labels[index].Enabled = spinBs[index].Enabled;
			spinPoints[index].Enabled = spinAs[index].Enabled;
			feedbacks[index].Enabled = spinAs[index].Enabled;
			feedbackButtons[index].Enabled = spinAs[index].Enabled;
		}

		/// <summary>
		/// Stores the value into the choice's Points with an int cast, which drops any fractional
		/// part.
		/// </summary>
		private void spinPoints_ValueChanged(object sender, EventArgs e)
		{
			Zaldaren.Windows.Forms.SpinButtonEx spinPoint = sender as Zaldaren.Windows.Forms.SpinButtonEx;
			ArrayList indexer = new ArrayList(spinPoints);
			if (!updating && indexer.Contains(spinPoint))
			{
				(question.Decision.Choices[indexer.IndexOf(spinPoint)] as INumericAnswer).Points = (int)spinPoint.Value;
			}
		}

		/// <summary>
		/// Stores Rtf rather than plain Text, so UpdateQuestion recognises the saved value by its
		/// RTF header when the question is reloaded.
		/// </summary>
		private void feedback_TextChanged(object sender, EventArgs e)
		{
			if (question == null) return;
			Zaldaren.Windows.Forms.ConstantFontTextBox textBox = sender as Zaldaren.Windows.Forms.ConstantFontTextBox;
			ArrayList indexer = new ArrayList(feedbacks);
			if (!updating && indexer.Contains(textBox))
			{
				(question.Decision.Choices[indexer.IndexOf(textBox)] as INumericAnswer).FeedbackText = textBox.Rtf;
			}
		}

		/// <summary>
		/// Opens the feedback editor dialog with the choice's current feedback, audio guid and
		/// branch. The text box and the shape's audio guid are updated only when the dialog returns
		/// true.
		/// </summary>
		private void feedbackButton_Click(object sender, EventArgs e)
		{
			Zaldaren.Windows.Forms.ZaldarenButton feedbackButton = sender as Zaldaren.Windows.Forms.ZaldarenButton;
			ArrayList indexer = new ArrayList(feedbackButtons);
			int index = 0;
			string rtf = string.Empty;
			if (!updating && indexer.Contains(feedbackButton))
			{
				index = indexer.IndexOf(feedbackButton);
				rtf = (question.Decision.Choices[index] as INumericAnswer).FeedbackText;
				Shape shape = (question.Decision.Choices[index] as Shape);
				Guid audioGuid = shape.Audio.Guid;
				Font bodyFont = this.Question.ThemeFonts.BodyStyle;
				Slide[] slides = new Slide[0];
				if (DecisionLevelFeedback.Show(null, ref rtf, string.Empty, string.Empty, bodyFont, this.question.Project, this.question, ref audioGuid, null, (question.Decision.Choices[index] as INumericAnswer).Branch, slides, 3))
				{
					feedbacks[index].Rtf = rtf;
					shape.Audio.Guid = audioGuid;
				}
			}
		}


		/// <summary>
		/// For an empty box, this inserts a space, applies the theme body font to the selection and
		/// then deletes it. The box is left empty but its insertion font is the body style, so the
		/// first typed characters use that font.
		/// </summary>
		private void feedback_Enter(object sender, System.EventArgs e)
		{
			FormatterContext.RtfEditor = sender as IRtfEditor;

			Zaldaren.Windows.Forms.ConstantFontTextBox feedback = sender as Zaldaren.Windows.Forms.ConstantFontTextBox;
			if (this.Question != null && feedback.TextLength == 0)
			{
				Font bodyFont = this.Question.ThemeFonts.BodyStyle;
				feedback.Font = bodyFont;
				feedback.Freeze();
				feedback.Text = " ";
				feedback.SelectionStart = 0;
				feedback.SelectionLength = 2;
				feedback.SelectionFont = bodyFont;
				feedback.SelectionFontName = bodyFont.Name;
				feedback.SelectionFontSizeInPoints = bodyFont.SizeInPoints;
				feedback.SelectedText = string.Empty;
				feedback.Unfreeze();
			}
		}
		/// <summary>
		/// The editor is cleared only if this box is still the registered one, so focus moving
		/// straight into another box keeps that box's registration.
		/// </summary>
		private void feedback_Leave(object sender, System.EventArgs e)
		{
			// remove active editor after user has lost focus
			if (FormatterContext.RtfEditor == sender)
			{
				FormatterContext.RtfEditor = null;
			}
		}
		#endregion Event Handlers -------------------------------------------------

		private void labelEx3b_Click(object sender, EventArgs e)
		{
		
		}

		private void labelEx3a_Click(object sender, EventArgs e)
		{
		
		}

		private void comboBoxEx3_SelectedIndexChanged(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx3a_Click(object sender, EventArgs e)
		{
		
		}

		private void labelEx1b_Click(object sender, EventArgs e)
		{
		
		}

		private void labelEx1a_Click(object sender, EventArgs e)
		{
		
		}

		private void comboBoxEx1_SelectedIndexChanged(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx1a_Click(object sender, EventArgs e)
		{
		
		}

		private void buttonFeedback2_Click(object sender, EventArgs e)
		{
		
		}

		private void textBoxFeedback2_TextChanged(object sender, EventArgs e)
		{
		
		}

		private void labelEx2b_Click(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx2b_Click(object sender, EventArgs e)
		{
		
		}

		private void comboBoxEx2_SelectedIndexChanged(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx2a_Click(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx3b_Click(object sender, EventArgs e)
		{
		
		}

		private void buttonFeedback3_Click(object sender, EventArgs e)
		{
		
		}

		private void textBoxFeedback3_TextChanged(object sender, EventArgs e)
		{
		
		}

		private void labelEx5b_Click(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx5b_Click(object sender, EventArgs e)
		{
		
		}

		private void comboBoxEx5_SelectedIndexChanged(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx5a_Click(object sender, EventArgs e)
		{
		
		}

		private void buttonFeedback5_Click(object sender, EventArgs e)
		{
		
		}

		private void textBoxFeedback5_TextChanged(object sender, EventArgs e)
		{
		
		}

		private void labelEx6b_Click(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx6b_Click(object sender, EventArgs e)
		{
		
		}

		private void comboBoxEx6_SelectedIndexChanged(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx6a_Click(object sender, EventArgs e)
		{
		
		}

		private void buttonFeedback6_Click(object sender, EventArgs e)
		{
		
		}

		private void textBoxFeedback6_TextChanged(object sender, EventArgs e)
		{
		
		}

		private void comboBoxEx8_SelectedIndexChanged(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx8a_Click(object sender, EventArgs e)
		{
		
		}

		private void buttonFeedback8_Click(object sender, EventArgs e)
		{
		
		}

		private void textBoxFeedback8_TextChanged(object sender, EventArgs e)
		{
		
		}

		private void spinButtonEx8b_Click(object sender, EventArgs e)
		{
		
		}

		private void labelEx8b_Click(object sender, EventArgs e)
		{
		
		}

		private void textBoxFeedback1_TextChanged(object sender, EventArgs e)
		{
		
		}

		private void buttonFeedback1_Click(object sender, EventArgs e)
		{
		
		}

		/// <summary>
		/// Fires only on a user pick, so it needs no updating check; it needs the decision to be a
		/// FillInBlank, as UpdateQuestion does.
		/// </summary>
		private void comboBoxCorrect_SelectionChangeCommitted(object sender, EventArgs e)
		{
			(Question.Decision as Zaldaren.Design.Shapes.Decisions.FillInBlank).NumericEval = (Zaldaren.Design.Shapes.Decisions.FillInBlank.NumericEvalType)comboBoxCorrect.SelectedItem;
		}

	}
}
