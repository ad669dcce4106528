/*
 * Exposes the application's commands as static properties, each one looking up a named command in
 * the shared command registry of the design library. No command objects are built or cached here:
 * every property read does a fresh lookup by its string key, so callers always get whatever is
 * currently registered under that name. Several keys differ from the property names (for example
 * EditQuestion reads "EditSlide" and DuplicateQuestion reads "DuplicateSlide"), so the key string,
 * not the property name, is what has to match a registration. One helper also opens a context menu
 * at the mouse pointer.
 */
using System.Windows.Forms;
using Zaldaren.Windows.Forms;
using Zaldaren.Quizmaker;

using CoreCommand = Zaldaren.Design.Commands.Command;
using StockImages = Zaldaren.Quizmaker.Shared.Resources.SharedImages;
using Zaldaren.Design;

namespace Zaldaren.Quizmaker.Commands
{
	public sealed class Command
	{
		/// <summary>
		/// Private so the class acts only as a static holder and is never instantiated.
		/// </summary>
		private Command()
		{
		}

		/// <summary>The command registered under the name, or null.</summary>
		public static CommandBase GetCommand(string name)
		{
			return CoreCommand.GetCommand(name);
		}

		/// <summary>
		/// Forwards the current-slide change to the registry, which is where the registered
		/// commands get notified.
		/// </summary>
		public static void NotifyCurrentSlideChanged()
		{
			CoreCommand.NotifyCurrentSlideChanged();
		}

		public static CommandBase Save
		{
			get { return CoreCommand.GetCommand("Save"); }
		}

  /// <summary>
  /// Control.MousePosition is in screen coordinates, so it is converted into the sender's client
  /// coordinates, which is what menu.Show takes for a point relative to that control.
  /// </summary>
  public static void ShowCommandContextMenu(CommandContextMenu menu, Control sender)
		{
			menu.Show(sender, sender.PointToClient(Control.MousePosition));
		}

		/// <summary>
		/// A graded question is registered under the plain "NewQuestion" key; only the survey
		/// variant has its own prefix.
		/// </summary>
		public static CommandBase NewGradedQuestion
		{
			get { return CoreCommand.GetCommand("NewQuestion"); }
		}

		public static CommandBase NewSurveyQuestion
		{
			get { return CoreCommand.GetCommand("NewSurveyQuestion"); }
		}

		#region Question List

		public static CommandBase MoveQuestionsUp
		{
			get { return CoreCommand.GetCommand("MoveQuestionsUp"); }
		}

		public static CommandBase MoveQuestionsDown
		{
			get { return CoreCommand.GetCommand("MoveQuestionsDown"); }
		}

		public static CommandBase MoveGroupUp
		{
			get { return CoreCommand.GetCommand("MoveGroupUp"); }
		}

		public static CommandBase MoveGroupDown
		{
			get { return CoreCommand.GetCommand("MoveGroupDown"); }
		}

		public static CommandBase LinkQuestionAbove
		{
			get { return CoreCommand.GetCommand("LinkQuestionAbove"); }
		}

		public static CommandBase LinkQuestionBelow
		{
			get { return CoreCommand.GetCommand("LinkQuestionBelow"); }
		}

		public static CommandBase LinkTopGroup
		{
			get { return CoreCommand.GetCommand("LinkTopGroup"); }
		}

		public static CommandBase LinkBottomGroup
		{
			get { return CoreCommand.GetCommand("LinkBottomGroup"); }
		}

		/// <summary>
		/// Key order differs from the property name: "RemoveLink", not "LinkRemove".
		/// </summary>
		public static CommandBase LinkRemove
		{
			get { return CoreCommand.GetCommand("RemoveLink"); }
		}

		public static CommandBase PreviewInstant
		{
			get { return CoreCommand.GetCommand("PreviewInstant"); }
		}

		public static CommandBase Preview
		{
			get { return CoreCommand.GetCommand("Preview"); }
		}

		public static CommandBase NewQuestionGroup
		{
			get { return CoreCommand.GetCommand("NewQuestionGroup"); }
		}

		public static CommandBase DeleteQuestionGroup
		{
			get { return CoreCommand.GetCommand("DeleteQuestionGroup"); }
		}

		
		/// <summary>
		/// Registered as "MoveGroup"; this is the group mover, distinct from MoveGroupUp and
		/// MoveGroupDown above.
		/// </summary>
		public static CommandBase MoveQuestionGroup
		{
			get { return CoreCommand.GetCommand("MoveGroup"); }
		}

		public static CommandBase MoveQuestions
		{
			get { return CoreCommand.GetCommand("MoveQuestions"); }
		}

		/// <summary>
		/// Registered as "LinkQuestion".
		/// </summary>
		public static CommandBase ConnectQuestion
		{
			get { return CoreCommand.GetCommand("LinkQuestion"); }
		}

		/// <summary>
		/// Question editing reuses the slide command key "EditSlide".
		/// </summary>
		public static CommandBase EditQuestion
		{
			get { return CoreCommand.GetCommand("EditSlide"); }
		}

		public static CommandBase DeleteQuestion
		{
			get { return CoreCommand.GetCommand("DeleteQuestion"); }
		}

		/// <summary>
		/// Duplicating a question reuses the slide command key "DuplicateSlide".
		/// </summary>
		public static CommandBase DuplicateQuestion
		{
			get { return CoreCommand.GetCommand("DuplicateSlide"); }
		}


		#endregion

		#region Groups

		/// <summary>
		/// The quiz properties command is registered under the generic "Properties" key.
		/// </summary>
		public static CommandBase QuizProperties
		{
			get { return CoreCommand.GetCommand("Properties"); }
		}

		public static CommandBase QuizGroup
		{
			get { return CoreCommand.GetCommand("QuizGroup"); }
		}

		public static CommandBase QuestionGroupGroup
		{
			get { return CoreCommand.GetCommand("QuestionGroupGroup"); }
		}

		public static CommandBase QuestionGroup
		{
			get { return CoreCommand.GetCommand("QuestionGroup"); }
		}

		public static CommandBase QuestionPropertiesGroup
		{
			get
			{
				return CoreCommand.GetCommand("QuestionPropertiesGroup");
			}
		}

  public static CommandBase MainFormUndo
		{
			get { return CoreCommand.GetCommand("MainFormUndo"); }
		}

		public static CommandBase MainFormRedo
		{
			get { return CoreCommand.GetCommand("MainFormRedo"); }
		}

		public static CommandBase MediaFromForm
		{
			get { return CoreCommand.GetCommand("MediaFromForm"); }
		}

		public static CommandBase ConvertQuestion
		{
			get { return CoreCommand.GetCommand("ConvertQuestion"); }
		}

		#endregion

		/// <summary>
		/// Gets the Player Template Manager Command.
		/// </summary>
		public static CommandBase PlayerTemplateManager
		{
			get { return CoreCommand.GetCommand("PlayerTemplateManager"); }
		}

	}
}
