using Zaldaren.Chico;

namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// Sample content for showing a template in the template preview: the template's frame around one
    /// question slide.
    /// </summary>
    public class PlayerTemplatePublishContent : PublishContent
    {
        public PlayerTemplatePublishContent(PlayerTemplate playerTemplate, string contentFolder)
            : base(playerTemplate, contentFolder, PublishType.Preview, PublishParts.All)
        {
            Content.Title = playerTemplate.GetTemplateString(PlayerTemplateStrings.QuizTitle);
            Content.Display.Frame = playerTemplate.GetFrameObject();
            ccSlide slide = new ccSlide();
            slide.Id = "preview_slide";
            slide.Name = playerTemplate.GetTemplateString(PlayerTemplateStrings.QuestionLabel);
            slide.Title = slide.Name + " 1";
            GetScene("Preview").Slides.Add(slide);
        }
    }
}
