/*
 * Supplies the question preview picker with what it lists: every project scene except the quiz
 * results group, each scene's slides in their stored order, and one question gallery button per
 * slide.
 */
namespace Zaldaren.Quizmaker.Forms.Controls.Ribbon
{
	using System.Collections;

	using Zaldaren.Design.UI.Ribbon;
	using Zaldaren.Design.UI.Ribbon.Popups;
	using Zaldaren.Design;
    using Zaldaren.Quizmaker.Project;

	/// <summary>
	/// Summary description for PreviewSelectQuestionRibbonPopup.
	/// </summary>
	public class PreviewSelectQuestionRibbonPopup : PreviewSelectRibbonPopup
	{
		public PreviewSelectQuestionRibbonPopup()
		{
		}

		protected override RibbonGalleryButton CreateGalleryButton(Slide slide)
		{
			return new PreviewQuestionGalleryButton(this, slide);
		}

		protected override Scene[] GetScenes()
		{
			// The results group is not offered for preview
			ArrayList scenes = new ArrayList(Project.Scenes);
			// ArrayList.Remove compares with Equals and drops only the first match. If the results
			// group is absent, the list is unchanged.
			scenes.Remove((Project as QuizProject).ResultsQuestionGroup);
			// Passing typeof(Scene) makes ToArray build a typed Scene array, which the cast needs.
			return (Scene[])scenes.ToArray(typeof(Scene));
		}

		protected override Slide[] GetSlides(Scene scene)
		{
			return scene.Slides.ToArray();
		}
	}
}
