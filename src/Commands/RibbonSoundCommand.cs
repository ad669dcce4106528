/*
 * Overrides the library's record-sound and sound-from-file commands for questions. When the
 * question has no current sound, each command records the Sound shapes on the current slide and
 * runs the base insert inside a history transaction. It then finds the new Sound by reference
 * against that list, tags it with the key "IsDecisionSound" and calls Update. When a sound already
 * exists, each simply runs the base command.
 */
using System;
using System.Collections.Generic;

using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;

using Zaldaren.Quizmaker.Project;

using RibbonPopup = Zaldaren.Design.UI.Ribbon.RibbonPopup;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Record variant; its transaction is always named "Record Sound".
	/// </summary>
	public class RibbonSoundRecordCommand : Zaldaren.Design.Commands.Ribbon.RibbonSoundRecordCommand
	{
		protected override void OnExecute(params object[] values)
		{
            if (BaseMediaCommand.GetCurrentSound() == null)
            {
                Zaldaren.Design.Shapes.Sound oldSound = BaseMediaCommand.GetCurrentSound();

                // Recorded before the insert; a Sound counts as new when it is not in this list by
                // reference.
                System.Collections.ArrayList existingSounds = new System.Collections.ArrayList();
                foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
                {
                    if (shape is Zaldaren.Design.Shapes.Sound)
                    {
                        existingSounds.Add(shape);
                    }
                }

                Zaldaren.Design.Commands.BaseCommand.History.BeginTransaction("Record Sound");

                base.OnExecute(values);

                Sound newSound = null;
                // There is no break here, so when several new sounds appear the last one is
                // tagged.
                foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
                {
                    if (shape is Zaldaren.Design.Shapes.Sound && !existingSounds.Contains(shape))
                    {
                        newSound = shape as Zaldaren.Design.Shapes.Sound;
                    }
                }

                if (newSound != null)
                {
                    if (oldSound != null)
                        Zaldaren.Design.Project.CurrentSlide.Shapes.Remove(oldSound);

                    // The tag is a key with an empty value, and only the new shape receives it.
                    newSound.AdditionalProperties.Add("IsDecisionSound", "");

                }

                Zaldaren.Design.Commands.BaseCommand.History.Commit();

                // We need to regenerate the question status in case this question took media
                base.Update();
			}
			else
			{
                // With a sound already on the question, the base command runs without a
                // transaction or tagging from this class.
                base.OnExecute(values);
			}
		}

	}

	/// <summary>
	/// From-file variant. Its Commit is in a finally block, so the transaction is closed even when
	/// the base insert throws.
	/// </summary>
	public class RibbonSoundFromFileCommand : Zaldaren.Design.Commands.Ribbon.RibbonSoundFromFileCommand
	{
		protected override void OnExecute(params object[] values)
		{
            if (BaseMediaCommand.GetCurrentSound() == null)
            {
                Zaldaren.Design.Shapes.Sound oldSound = BaseMediaCommand.GetCurrentSound();

                System.Collections.ArrayList existingSounds = new System.Collections.ArrayList();
                foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
                {
                    if (shape is Zaldaren.Design.Shapes.Sound)
                    {
                        existingSounds.Add(shape);
                    }
                }

                Zaldaren.Design.Commands.BaseCommand.History.BeginTransaction(
                    oldSound == null ? "Insert Sound" : "Change Sound");

                try
                {
                    base.OnExecute(values);

                    Sound newSound = null;
                    foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
                    {
                        if (shape is Zaldaren.Design.Shapes.Sound && !existingSounds.Contains(shape))
                        {
                            newSound = shape as Zaldaren.Design.Shapes.Sound;
                            // Stops at the first new Sound, so when several are added the first
                            // one is tagged.
                            break;
                        }
                    }

                    if (newSound != null)
                    {
                        if (oldSound != null)
                            Zaldaren.Design.Project.CurrentSlide.Shapes.Remove(oldSound);

                        newSound.AdditionalProperties.Add("IsDecisionSound", "");
                    }
                }
                finally
                {
                    Zaldaren.Design.Commands.BaseCommand.History.Commit();
                }

                // We need to regenerate the question status in case this question took media
                base.Update();
			}
			else
			{
                // With a sound already on the question, only the base command runs.
                base.OnExecute(values);
			}
		}
	}
}
