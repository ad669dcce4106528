namespace Zaldaren.Quizmaker.Forms.Controls.Ribbon
{
	using Zaldaren.Design;
	using Zaldaren.Design.UI.Ribbon.Popups;

	/// <summary>
	/// Gallery button showing a question in the preview selection popup.
	/// </summary>
	public class PreviewQuestionGalleryButton : PreviewSlideGalleryButton
	{
		/// <summary>
		/// Adds nothing to PreviewSlideGalleryButton; used so the popup creates a question-specific
		/// button type.
		/// </summary>
		public PreviewQuestionGalleryButton(PreviewSelectRibbonPopup popup, Slide slide) : base(popup, slide)
		{
		}
	}
}
