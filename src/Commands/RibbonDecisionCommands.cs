/*
 * Provides ribbon commands that add and remove choices on the current question's decision. Add
 * appends a choice, refreshes the open decision editor if there is one, and starts inline editing
 * of the first formatter-context shape. Remove deletes each selected shape that is a choice from
 * both its parent and the question's shape list. Both recompute their state on selection, slide
 * and shape events, so the buttons follow the current slide and selection.
 */
using System;
using System.Drawing;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Design.UI.Ribbon;
using Zaldaren.Quizmaker.Shared;
using Zaldaren.Quizmaker.Project;
using Divelements.SandRibbon;
using Resources = Zaldaren.Quizmaker.Shared.Resources;
using Command = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Commands
{
	public class RibbonAddChoiceCommand : BaseCommand
	{
		internal RibbonAddChoiceCommand() :
			base()
		{
			Text = "Add Choice";
            Tooltip = Zaldaren.Resources.StockResources.GetString("decisionaddchoicetooltip");
            Events = ProjectEvent.SelectionChanged | ProjectEvent.CurrentSlideChanged | ProjectEvent.ShapesChanged;
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.ImageNewResponse);
            // Starts disabled until the first update finds a slide that can take another choice.
            Enabled = false;
            Visible = true;
            this.TransactionName = "Add Choice";
        }

        protected override void OnExecute(params Object[] values)
        {
            Quizmaker.CurrentQuestion.Decision.Choices.Add();
            // The editor's choices grid shows the new row.
            if (Zaldaren.Design.UI.Decision.DecisionFormBase.Instance != null)
                Zaldaren.Design.UI.Decision.DecisionFormBase.Instance.UpdateDecision();

            // The length check covers an empty context; only the first shape enters inline edit.
            if (FormatterContext.Shapes.Length > 0)
                FormatterContext.Shapes[0].InlineEdit();
        }

        protected override void OnUpdate()
        {
            Visible = true;
            Slide s = Design.Project.CurrentSlide;
            // Disabled for fill-in-the-blank and sequence decisions, and once the count reaches
            // MaxChoices. For example, with MaxChoices 10, a decision holding 10 choices greys the
            // button out.
            Enabled = (s != null && s.Decision != null && !(s.Decision is FillInBlank) &&
                !(s.Decision is Sequence) && s.Decision.Choices.Count < s.Decision.MaxChoices);
        }
	}

    public class RibbonRemoveChoiceCommand : BaseCommand
    {
        internal RibbonRemoveChoiceCommand() :
            base()
        {
            Text = "Remove Choice";
            Tooltip = Zaldaren.Resources.StockResources.GetString("decisionremovechoicetooltip");
            Events = ProjectEvent.SelectionChanged | ProjectEvent.CurrentSlideChanged | ProjectEvent.ShapesChanged | ProjectEvent.ShapesRemoved;
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.ImageResponseDelete);
            Enabled = false;
            Visible = true;
        }

        protected override void OnExecute(params Object[] values)
        {
            Shape[] shapes = Quizmaker.CurrentQuestion.Shapes.Selected;

            foreach (Shape shape in shapes)
            {
                // Shapes in the selection that are not choices are left alone.
                if (shape as IChoice != null)
                {
                    // Detached from its parent's children first, then removed from the question's
                    // shape collection.
                    shape.Parent.Children.Remove(shape);
                    Quizmaker.CurrentQuestion.Shapes.Remove(shape);
                }
            }
            if (Zaldaren.Design.UI.Decision.DecisionFormBase.Instance != null)
                Zaldaren.Design.UI.Decision.DecisionFormBase.Instance.UpdateDecision();
        }

        protected override void OnUpdate()
        {
            Visible = true;
            bool enabled = false;
            // Enabled only when the question allows removing a choice and at least one selected
            // shape is a choice; the loop stops at the first choice found.
            if (Quizmaker.CurrentQuestion != null && Quizmaker.CurrentQuestion.CanRemoveChoice)
            {
                Shape[] shapes = Quizmaker.CurrentQuestion.Shapes.Selected;

                foreach (Shape shape in shapes)
                {
                    if (shape as IChoice != null)
                    {
                        enabled = true;
                        break;
                    }

                }
            }
            Enabled = enabled;
        }
    }
}
