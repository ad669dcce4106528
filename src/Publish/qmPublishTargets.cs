/*
 * Registers the quiz maker's publish destinations with the shared PublishTargets base. Each entry
 * names a tab image, header icon and header text image, the target class, and, for all but web, a
 * target context type. The project given to the constructor is passed straight to the base.
 */
using System.Windows.Forms;

using Zaldaren.Windows.Forms;
using Zaldaren.Design.Publish;

namespace Zaldaren.Quizmaker.Publish
{
    public class qmPublishTargets : Zaldaren.Design.Publish.PublishTargets
    {
        protected override void LoadTargets()
        {
            this.AddTarget("TabAP.png", "HeaderAPIcon.png", "HeaderAPText.png", typeof(QMApPublishTarget), typeof(APTargetContext));
            // This entry is the only one registered without a context type.
            this.AddTarget("TabWeb.png", "HeaderWebIcon.png", "HeaderWebText.png", typeof(QMWebPublishTarget));
            this.AddTarget("TabAO.png", "HeaderAOIcon.png", "HeaderAOText.png", typeof(QMAoPublishTarget), typeof(AOTargetContext));
            this.AddTarget("TabLMS.png", "HeaderLMSIcon.png", "HeaderLMSText.png", typeof(QMLmsPublishTarget), typeof(LmsTargetContext));
            this.AddTarget("TabCD.png", "HeaderCDIcon.png", "HeaderCDText.png", typeof(QMCDPublishTarget), typeof(CDTargetContext));
            // The Word entry pairs QMWordPublishTarget with qmWordTargetContext, whose output type
            // the Word properties panel edits.
            this.AddTarget("TabWord.png", "HeaderWordIcon.png", "HeaderWordText.png", typeof(QMWordPublishTarget), typeof(qmWordTargetContext));
        }


        public qmPublishTargets(Zaldaren.Design.Project project)
            : base(project)
        {
        }



    }
}
