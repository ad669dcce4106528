/*
 * Provides the ribbon field for a question's navigation name, the text shown in the question list.
 * The field command owns a lazily created text entry. Its box shows a grey placeholder when it is
 * empty and unfocused. Typed text is written to the current question's NavPaneText, and OnUpdate
 * copies the question's value back into the box. The box's CheckingText flag and the command's
 * writing flag keep these two directions from feeding back: the placeholder is never saved, and a
 * write in progress is not overwritten.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.UI;
using Zaldaren.Design.UI.Ribbon;
using Zaldaren.Quizmaker.Project;
using Divelements.SandRibbon;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Commands
{
    /// <summary>
    /// Label-only companion of the field; its update and execute do nothing.
    /// </summary>
    public class RibbonSlideNavigationNameLabelCommand : BaseCommand
    {
        public RibbonSlideNavigationNameLabelCommand() : base()
        {
            Text = "Navigation Name:";
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.ImageNavigationName);
            QuickAccessKey = "QN";
            Tooltip = "Navigation Name|Type a name to display in the question list (if different than title).";
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnExecute(params object[] values)
        {
        }

    }

    public class RibbonSlideNavigationTextFieldCommand : BaseCommand, IRibbonWidgetCommand
    {
        /// <summary>
        /// Created on first access to TextBox, which the constructor triggers when it subscribes to
        /// TextChanged.
        /// </summary>
        private RibbonSlideNavigationTextEntry textbox;
        // Set while the typed name is written: recording its undo step updates the commands
        // before the name has changed, and the old name must not be put back into the box.
        private bool writing;

        public RibbonSlideNavigationTextFieldCommand()
            : base()
        {
            Events = ProjectEvent.ViewChanged | ProjectEvent.SelectionChanged | ProjectEvent.CurrentSlideChanged;
            Text = "Navigation Name:";
            QuickAccessKey = "QN";
            Tooltip = "Navigation Name|Type a name to display in the question list (if different than title).";
            // This first access to TextBox creates the entry and links it back to this command.
            TextBox.TextChanged += new EventHandler(TextBox_TextChanged);
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            Question q = Design.Project.CurrentSlide as Question;
            if (q != null)
            {
                var textbox = TextBox.TextBox as RibbonSlideNavigationTextBox;
                if (textbox != null)
                {
                    // Skips the placeholder being put in by CheckText and any text equal to the
                    // placeholder, so "Same as title" is never stored as a name.
                    if (!textbox.CheckingText && textbox.Text != textbox.DefaultText)
                    {
                        writing = true;
                        try
                        {
                            // The flag stays set for the whole assignment and is cleared even if
                            // the setter throws.
                            q.NavPaneText = this.TextBox.TextBoxText;
                        }
                        finally
                        {
                            writing = false;
                        }
                    }
                }

            }
        }

        protected override void OnUpdate()
        {
            // The cast means the field shows only for explanation questions, and only in the
            // dialog outside the content view; every other slide hides it.
            Question q = Design.Project.CurrentSlide as ExplanationQuestion;
            if (q != null)
            {
                Visible = Quizmaker.Quiz.InDialogMode && (View != Views.Content);
                if (Visible)
                {
                    // The stored name is copied in only when it differs from the box and no write
                    // is in progress.
                    if (!writing && TextBox.TextBoxText != q.NavPaneText)
                        TextBox.TextBoxText = q.NavPaneText;

                    var textbox = TextBox.TextBox as RibbonSlideNavigationTextBox;
                    // After the copy, an empty name in an unfocused box is replaced by the grey
                    // placeholder.
                    if (textbox != null)
                        textbox.CheckText();
                }

            }
            else
            {
                Visible = false;
            }
        }

        protected override void OnExecute(params object[] values)
        {
        }

        #region ICommand Members

        /// <summary>
        /// Hands the lazily created text entry to the ribbon as this command's widget.
        /// </summary>
        public Divelements.SandRibbon.WidgetBase Widget
        {
            get { return TextBox; }
        }

        #endregion

        public RibbonSlideNavigationTextEntry TextBox
        {
            get
            {
                if (textbox == null)
                {
                    textbox = new RibbonSlideNavigationTextEntry();
                    textbox.Command = this;
                }

                return textbox;
            }

        }

    }

    public class RibbonSlideNavigationTextEntry : RibbonTextEntry
    {
        public RibbonSlideNavigationTextEntry()
            : base(new RibbonSlideNavigationTextBox())
        {
            // The Fixed3D border is applied only when the base constructor has set a text box.
            if (TextBox != null)
                TextBox.BorderStyle = BorderStyle.Fixed3D;
        }
    }

    public class RibbonSlideNavigationTextBox : RibbonTextBox
    {
        private bool checkingtext = false;

        public readonly string DefaultText = "Same as title";

        public RibbonSlideNavigationTextBox()
            : base()
        {
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // On focus the placeholder is cleared and the normal colour restored, so the user
            // types into an empty box.
            if (Text == DefaultText)
            {
                Text = string.Empty;
                ForeColor = SystemColors.ControlText;
            }
        }

        public bool CheckingText
        {
            get { return checkingtext; }
        }

        /// <summary>
        /// Example: an empty, unfocused box becomes "Same as title" in grey; a box already holding
        /// the placeholder keeps it unchanged; any other text, or a focused box, gets the normal
        /// colour.
        /// </summary>
        public void CheckText()
        {
            // if it's empty and not focused
            if ((Text.Length < 1 || Text == DefaultText) && !ContainsFocus)
            {
                if (Text != DefaultText)
                {
                    // Set around the placeholder write so TextChanged handlers can ignore it. The
                    // nested CheckText call from OnTextChanged finds the placeholder already in
                    // place and does nothing more.
                    checkingtext = true;
                    try
                    {
                        Text = DefaultText;
                        ForeColor = SystemColors.GrayText;
                    }
                    finally
                    {
                        checkingtext = false;
                    }
                }
            }
            else
            {
                ForeColor = SystemColors.ControlText;
            }

        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Rechecks after each change, so text cleared while the box is unfocused brings the
            // placeholder back.
            CheckText();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // On losing focus, an empty box gets the grey placeholder.
            CheckText();
        }
    }
}
