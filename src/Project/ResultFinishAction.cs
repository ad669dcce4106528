/*
 * Two finish choices with Description display text; unlike FinishAction, openUrl comes first here
 * and so is the zero value.
 */
using Zaldaren.Resources;
using System.ComponentModel;
using Zaldaren.Quizmaker.Project;
using System.Drawing.Design;

namespace Zaldaren.Quizmaker.Project
{
    public enum ResultFinishAction
    {
        [Description("Go to URL")]
        openUrl,
        [Description("Close Window")]
        closeWindow        

    }


}
