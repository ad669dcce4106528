using Zaldaren.Chico;

namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// Player XML for the smooth frame, the frame of quiz templates, which can show prompt slides in
    /// its message scene.
    /// </summary>
    public class SmoothFrameXml : PlayerXml
    {
        public SmoothFrameXml(IPublishService service)
            : base(service)
        {
        }

        /// <summary>
        /// A slide that asks the learner's name into the "username" variable and then prints the
        /// results (with the quiz review if asked). It stays out of navigation, numbering and review.
        /// </summary>
        public static ccSlide GetPrintUsernamePromptSlide(string slideName, IPublishService service, bool showQuizReview)
        {
            ccSlide slide = new ccSlide();
            slide.Id = slideName;
            slide.Name = slideName;
            slide.NavOrder = false;
            slide.Outline = false;
            slide.NumberSlide = false;
            slide.ShowReview = false;

            ccStageObject prompt = new ccStageObject();
            prompt.Name = "username";
            prompt.Data = new ccObjData();
            prompt.Data.TextData.Type = TextType.Variable;
            prompt.Data.TextData.VarText = service.PlayerTemplate != null
                ? service.PlayerTemplate.GetTemplateString(PlayerTemplateStrings.PrintPrompt) : "Please enter your name:";
            service.AddTextToEmbed(prompt.Data.TextData.VarText);
            slide.StageObjects.Add(prompt);

            ccSlideTransitionOutEvt leave = new ccSlideTransitionOutEvt();
            ccActPrintResults print = new ccActPrintResults();
            print.ShowQuizReview = showQuizReview;
            leave.AddAction(print);
            leave.AddAction(new ccActContainerPrev());
            slide.Events.Add(leave);
            return slide;
        }
    }
}
