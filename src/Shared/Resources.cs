using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using Zaldaren.Design.Publish.Services;
using Zaldaren.Resources;

namespace Zaldaren.Quizmaker.Shared
{
	/// <summary>
	/// The program's own strings and images. Strings come from the embedded Strings.resx; a key
	/// with no text gives the key itself. Images are blank placeholders of the size their callers
	/// draw.
	/// </summary>
	public static class Resources
	{
		/// <summary>
		/// Keys of the program's message texts.
		/// </summary>
		public enum SharedStrings
		{
			AboutToDeleteQuestion,
			CantDeleteLastGroup,
			ConfirmDeleteGroup,
			ConfirmQuestionDeletion,
			ConfirmSaveSurveyType,
			ConvertToSurveyWarning,
			HelpText_ImportQuestions,
			Msg_QuizCannotBeOpened,
			SaveChangesQuestion
		}

		/// <summary>
		/// The program's images: ribbon and menu icons, size handles and question type samples.
		/// </summary>
		public enum SharedImages
		{
			AddSlide, ApplyTo, BlankSlide, CertificateIcon, Delete, DeleteTextbox, Duplicate,
			EditTextbox, FailResult, GradedTextbox, Group, GroupTextbox, ImageLayout,
			ImageMoveNextDoc, ImageMovePrevDoc, ImageQuestion, ImportBig, LockDown, LockUp,
			MoveQuestion, MoveTextbox, MuteSpeaker, New, NonGradedTextbox, PassResult,
			QuestionEdit, QuestionGroupDown, QuizProperties, SelectAll, SelectNone, SurveyResult,
			TriangleDown, TriangleUp, pbDragRound, pbDragSquare,
			SampleQuiz, SampleSurvey,
			Slide_Essay, Slide_FillInTheBlank, Slide_Hotspot, Slide_HowMany, Slide_LikertScale,
			Slide_MatchingDragAndDrop, Slide_MatchingDropDown, Slide_MultipleChoice,
			Slide_MultipleResponse, Slide_Numeric, Slide_PickMany, Slide_PickOne,
			Slide_RankingDragAndDrop, Slide_RankingDropDown, Slide_SequenceDragAndDrop,
			Slide_SequenceDropDown, Slide_ShortAnswer, Slide_TrueFalse, Slide_WhichWord,
			Slide_WordBank
		}

		/// <summary>
		/// The program's string table (Strings.resx), looked up without regard to case.
		/// </summary>
		private static readonly ResourceManager manager = CreateManager();
		private static readonly Hashtable images = new Hashtable();

		private static ResourceManager CreateManager()
		{
			ResourceManager result = new ResourceManager("Zaldaren.Quizmaker.Shared.Strings", typeof(Resources).Assembly);
			result.IgnoreCase = true;
			return result;
		}

		public static string GetString(SharedStrings key)
		{
			return GetString(key.ToString());
		}

		public static string GetString(string key)
		{
			string text = null;
			try
			{
				text = manager.GetString(key);
			}
			catch (MissingManifestResourceException)
			{
			}
			return text != null ? text : key;
		}

		/// <summary>
		/// Lets the library's string lookups (StockResources.GetString) find the program's texts.
		/// </summary>
		public static void AddStockStringResources()
		{
			StockResources.AddResources(manager);
		}

		/// <summary>
		/// Makes every program image ready before the first window needs it.
		/// </summary>
		public static void AddStockImageResources()
		{
			foreach (SharedImages image in Enum.GetValues(typeof(SharedImages)))
				GetSharedImage(image);
		}

		/// <summary>
		/// Adds the player movies that publishing writes out with a quiz.
		/// </summary>
		public static void AddSwfResources()
		{
			PublishService.AddPlayerMovie("ccsmoothframe.swf");
		}

		/// <summary>
		/// One image per key, kept for the life of the program; callers must not dispose it.
		/// </summary>
		public static Image GetSharedImage(SharedImages image)
		{
			Image result = images[image] as Image;
			if (result == null)
			{
				result = GetTempImage(image);
				images[image] = result;
			}
			return result;
		}

		/// <summary>
		/// A new image each call, owned by the caller.
		/// </summary>
		public static Image GetTempImage(SharedImages image)
		{
			Size size = GetImageSize(image);
			return new Bitmap(size.Width, size.Height);
		}

		/// <summary>
		/// Question type samples fill the new question dialogs, size handles are 12 pixels,
		/// large ribbon buttons 32 and every other icon 16.
		/// </summary>
		private static Size GetImageSize(SharedImages image)
		{
			string name = image.ToString();
			if (name.StartsWith("Slide_") || name.StartsWith("Sample"))
				return new Size(200, 150);
			if (name.StartsWith("pbDrag"))
				return new Size(12, 12);
			if (name.EndsWith("Textbox") || name.EndsWith("Big") || name.EndsWith("Result")
				|| image == SharedImages.BlankSlide || image == SharedImages.CertificateIcon)
				return new Size(32, 32);
			return new Size(16, 16);
		}
	}
}
