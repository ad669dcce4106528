/*
 * Converts a question into a related question type inside undo-history transactions. Each public
 * method creates the target question in the same group and calls ConvertQuestion, which copies
 * shared settings, non-decision shapes and choices and takes the old question out of its group.
 * The method then adjusts the new choices: RTF alignment for word-bank conversions, answer text
 * order and font size for matching ones. The survey variants run a plain conversion and then set
 * IsSurvey. ConvertQuestion runs the main form's progress bar and wait cursor while it works.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Zaldaren;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Resources;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;

namespace Zaldaren.Quizmaker.Project.Conversion
{
	public sealed class QuestionConvert
	{
		/// <summary>
		/// History label for every transaction opened here.
		/// </summary>
		static string hist = "Convert Question";

		private QuestionConvert() {}

		public static WordBankQuestion MutlipleChoiceToWordBank(MultipleChoiceQuestion q)
		{
			Quizmaker.History.BeginTransaction(hist);
			try
			{
				WordBankQuestion nq = new WordBankQuestion( q.QuestionGroup );

				ConvertQuestion(nq, q);

				// In RTF, \pard starts default paragraph formatting and \qc centers the paragraph,
				// so "\pard Paris" becomes "\pard\qc Paris".
				foreach (IChoice choice in nq.Decision.Choices)
				{
					// align centered.
					choice.Text = choice.Text.Replace(@"\pard", @"\pard\qc");
				}

				return nq;
			}
			finally
			{
				// Commit is in finally, so the transaction closes even if the conversion throws.
				Quizmaker.History.Commit();
			}
		}

		public static MultipleChoiceQuestion WordBankToMultipleChoice(WordBankQuestion q)
		{
			Quizmaker.History.BeginTransaction(hist);
			try
			{
				MultipleChoiceQuestion nq = new MultipleChoiceQuestion( q.QuestionGroup );

				ConvertQuestion(nq, q);

				IChoice[] choices = nq.Decision.Choices.ToArray();
				for (int i = 0; i < choices.Length; i++)
				{
					IChoice choice = choices[i];

					string text = choice.Text;
					// Reverses the centering added by MutlipleChoiceToWordBank: each "\pard\qc"
					// goes back to "\pard", and other paragraph formatting is left as it is.
					choice.Text = text.Replace(@"\pard\qc", @"\pard");
				}

				return nq;
			}
			finally
			{
				Quizmaker.History.Commit();
			}
		}

		public static MatchingDropDownQuestion MatchingDragDropToMatchingDropDown(MatchingDragDropQuestion q)
		{
			Quizmaker.History.BeginTransaction(hist);
			try
			{
				MatchingDropDownQuestion nq = new MatchingDropDownQuestion( q.QuestionGroup );

				ConvertQuestion(nq, q);

				// Copies answer texts by index from the old question's first choice into the new
				// question's first choice, replacing what ConvertQuestion wrote there. The loop
				// bound is the new question's choice count.
				for (int i = 0; i < nq.Decision.Choices.Count; i++)
				{
					// hack to get the chocies sorted in a specific order.
					string t = q.Decision.Choices[0].Answers[i].Text;
					nq.Decision.Choices[0].Answers[i].Text = t;
				}

				// resize all the letters.
				ArrayList choices = new ArrayList(nq.Decision.Choices);
				// ConvertFontSize then sets each choice's RTF to a single point size.
				foreach (IChoice choice in choices)
				{
					ConvertFontSize(choice);
				}	

				return nq;
			}
			finally
			{
				Quizmaker.History.Commit();
			}
		}

		public static MatchingDragDropQuestion MatchingDropDownToMatchingDragDrop(MatchingDropDownQuestion q)
		{
			Quizmaker.History.BeginTransaction(hist);
			try
			{
				MatchingDragDropQuestion nq = new MatchingDragDropQuestion( q.QuestionGroup );

				ConvertQuestion(nq, q);

				for (int i = 0; i < nq.Decision.Choices.Count; i++)
				{
					// hack to get the chocies sorted in a specific order.
					string t = q.Decision.Choices[0].Answers[i].Text;
					nq.Decision.Choices[0].Answers[i].Text = t;
				}

				// resize all the letters.
				foreach (IChoice choice in nq.Decision.Choices)
				{
					ConvertFontSize(choice);
				}	

				return nq;
			}
			finally
			{
				Quizmaker.History.Commit();
			}
		}
  
		public static SequenceDropDownQuestion SequenceDragDropToSequenceDropDown(SequenceDragDropQuestion q)
		{
			Quizmaker.History.BeginTransaction(hist);
			try
			{
				SequenceDropDownQuestion nq = new SequenceDropDownQuestion( q.QuestionGroup );

				ConvertQuestion(nq, q);

				return nq;
			}
			finally
			{
				Quizmaker.History.Commit();
			}
		}
		
		public static SequenceDragDropQuestion SequenceDropDownToSequenceDragDrop(SequenceDropDownQuestion q)
		{
			Quizmaker.History.BeginTransaction(hist);
			try
			{
				SequenceDragDropQuestion nq = new SequenceDragDropQuestion( q.QuestionGroup );

				ConvertQuestion(nq, q);

				return nq;
			}
			finally
			{
				Quizmaker.History.Commit();
			}
		}

		public static WordBankQuestion PickOneToWhichWord(MultipleChoiceQuestion q)
		{
			Quizmaker.History.BeginTransaction(hist);
			try
			{
				// The inner conversion opens and commits its own transaction inside this one, and
				// IsSurvey is set before the outer Commit.
				WordBankQuestion wbq = MutlipleChoiceToWordBank(q);

				wbq.IsSurvey = true;

				return wbq;
			}
			finally
			{
				Quizmaker.History.Commit();
			}
		}

		public static MultipleChoiceQuestion WhichWordToPickOne(WordBankQuestion q)
		{
			Quizmaker.History.BeginTransaction(hist);
			try
			{
				MultipleChoiceQuestion mcq = WordBankToMultipleChoice(q);

				mcq.IsSurvey = true;

				return mcq;
			}
			finally
			{
				Quizmaker.History.Commit();
			}
		}

		public static SequenceDropDownQuestion RankingDragDropToRankingDropDown(SequenceDragDropQuestion q)
		{
			Quizmaker.History.BeginTransaction(hist);
			try
			{
				SequenceDropDownQuestion sddq = SequenceDragDropToSequenceDropDown(q);

				sddq.IsSurvey = true;

				return sddq;
			}
			finally
			{
				Quizmaker.History.Commit();
			}
		}

		public static SequenceDragDropQuestion RankingDropDownToRankingDragDrop(SequenceDropDownQuestion q)
		{
			Quizmaker.History.BeginTransaction(hist);
			try
			{
				SequenceDragDropQuestion sddq = SequenceDropDownToSequenceDragDrop(q);

				sddq.IsSurvey = true;

				return sddq;
			}
			finally
			{
				Quizmaker.History.Commit();
			}
		}

		/// <summary>
		/// Loads the choice's RTF into a temporary RichTextBoxEx, selects all of it and sets one
		/// point size, then writes RtfText back. The size is the shape's DefaultFontSize, or 12
		/// when the choice is not a Shape.
		/// </summary>
		private static void ConvertFontSize(IChoice c)
		{
			// Pasteing to back to MainForm.RichTextBox will change point sizes for
			// 'weird' point measurements like 14.25 point. 
			using ( RichTextBoxEx rtb = new RichTextBoxEx() )
			{
				float defaultSize = 12;

				Shape s = c as Shape;
				if (s != null)
				{
					defaultSize = s.DefaultFontSize;
				}

				rtb.Rtf = c.Text;
				rtb.SelectAll();
				rtb.SelectionFontSizeInPoints = defaultSize;

				c.Text = rtb.RtfText;
			}
		}

		/// <summary>
		/// Copy everything that is identical logically between two question types.
		/// </summary>
		/// <param name="newQ"></param>
		/// <param name="baseQ"></param>
		private static void ConvertQuestion(Question newQ, Question baseQ)
		{			
			// Update and DoEvents let the bar repaint while this method keeps the UI thread busy.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			Quizmaker.MainForm.ProgressBar.Visible = true;
			Zaldaren.Design.UI.MainFormBase.Current.ProgressBar.Text = "Converting Question...";
			Quizmaker.MainForm.ProgressBar.Minimum = 0;
			Quizmaker.MainForm.ProgressBar.Maximum = 100;
			Quizmaker.MainForm.ProgressBar.Value = 10;
			Quizmaker.MainForm.ProgressBar.HostControl.Update();		
			Application.DoEvents();

			newQ.QuestionText = baseQ.QuestionText;
			newQ.Points = baseQ.Points;

			// The feedback type is copied only if every one of its bits is among the new type's
			// supported flags; otherwise the new question keeps its own default.
			if ( (newQ.SupportedFeedbackTypes & baseQ.FeedbackType ) == baseQ.FeedbackType)
			{
				newQ.FeedbackType = baseQ.FeedbackType;
			}
				
			newQ.Attempts = baseQ.Attempts;
			newQ.QuestionCorrectFeedback = baseQ.QuestionCorrectFeedback;
			newQ.QuestionIncorrectFeedback = baseQ.QuestionIncorrectFeedback;
			
			DecisionBase thisDecision = newQ.Decision as DecisionBase;
			DecisionBase baseDecision = baseQ.Decision as DecisionBase;
			
			thisDecision.CorrectTrigger.Data.PlaySoundGuid   = baseDecision.CorrectTrigger.Data.PlaySoundGuid;
			thisDecision.IncorrectTrigger.Data.PlaySoundGuid = baseDecision.IncorrectTrigger.Data.PlaySoundGuid;

			// The index is read before the old question leaves its group, so the new question
			// takes the same position. Remove runs with fixLinks false, so the neighbours keep
			// their link flags and Link is copied unchanged.
			int index = baseQ.Index;
			baseQ.QuestionGroup.Questions.Remove(baseQ, false); // remove from list
					
			newQ.Index = index;
			newQ.Link = baseQ.Link;
			newQ.ShuffleAnswers	= baseQ.ShuffleAnswers;			
			Quizmaker.MainForm.ProgressBar.Value = 20;
			Quizmaker.MainForm.ProgressBar.HostControl.Update();		
			Application.DoEvents();

			// Copy None-Ddecision and static shapes 
			ArrayList l = new ArrayList(baseQ.Shapes);
			// Walks a snapshot of the old shapes. Shapes outside the decision are passed to the
			// new question, and any static-content placeholder among them switches it to Media
			// layout.
			foreach (Shape s in l)
			{					
				if ( !IsInDecision(s) )
				{
					newQ.Shapes.Add(s);	
					if (s.PlaceholderType == PlaceholderType.StaticContent)
					{
						newQ.LayoutMode = QuestionLayoutMode.Media;
					}					
				}
			}

			// Copy choices
			int changeCountPerChoice = baseQ.Decision.Choices.Count > 0 ? 80 / baseQ.Decision.Choices.Count : 0;
			// Each choice advances the bar by 80 divided by the choice count, using integer
			// division. With 3 choices the step is 26, giving 46, 72 and 98. With no choices the
			// step is 0, which avoids dividing by zero.
			int progressValue = 0;
			foreach (IChoice bc in baseQ.Decision.Choices)
			{
				progressValue += changeCountPerChoice;
				Quizmaker.MainForm.ProgressBar.Value = 20 + Math.Min(80, progressValue);
				Quizmaker.MainForm.ProgressBar.HostControl.Update();		
				Application.DoEvents();

				// Choices.Add() takes no argument, so the new choice is read back from the last
				// index.
				newQ.Decision.Choices.Add();
				IChoice c = newQ.Decision.Choices[ newQ.Decision.Choices.Count - 1];
				
				c.Text = bc.Text;
				c.IncludeInShuffle = bc.IncludeInShuffle;

				IAnswer ba = bc as IAnswer;
				IAnswer a  = c as IAnswer;
					
				// Answer fields are copied only when both choices are IAnswer, and audio only when
				// both are Shapes.
				if (ba != null && a != null)
				{
					a.Correct		= ba.Correct;
					a.FeedbackText	= ba.FeedbackText;						
					a.Points		= ba.Points;
				}

				Shape bs = bc as Shape;
				Shape s  = c as Shape;

				if (bs != null && s != null)
				{
					s.Audio.Guid = bs.Audio.Guid;
				}
			}				
			newQ.DoDecisionInit();
			
			Quizmaker.MainForm.ProgressBar.Visible = false;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Determines if we should move a shape from one question type to the other.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private static bool IsInDecision(Shape s)
		{	
			// parent is the decision
			Shape s2 = s;
			// Starts at the shape itself and climbs its Parent chain; any DecisionBase on the way
			// places the shape in the decision.
			while (s2 != null)
			{
				if ( s2 is DecisionBase )
				{
					return true;
				}
				s2 = s2.Parent;
			}
				
			// title is in the decision
			if (s.Slide.Decision is DecisionBase)
			{
				// The decision's title box also counts as part of the decision, so it is not
				// copied with the static shapes.
				if (s == ((DecisionBase) s.Slide.Decision).TitleBox)
				{
					return true;
				}
			}

			return false;
		}
	}
}
