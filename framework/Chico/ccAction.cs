namespace Zaldaren.Chico
{
    /// <summary>
    /// One step the player runs, only when its condition (if any) holds.
    /// </summary>
    public abstract class ccAction
    {
        private ccCondition condition;

        public ccCondition Condition
        {
            get { return condition; }
            set { condition = value; }
        }
    }

    /// <summary>
    /// Runs the named action group.
    /// </summary>
    public class ccActExeActionGroup : ccAction
    {
        private string objRef = string.Empty;

        /// <summary>Name of the action group.</summary>
        public string ObjRef
        {
            get { return objRef; }
            set { objRef = value; }
        }
    }

    /// <summary>
    /// Jumps to the slide with the given id and plays it.
    /// </summary>
    public class ccActGotoAndPlay : ccAction
    {
        private string objRef = string.Empty;

        public ccActGotoAndPlay()
        {
        }

        public ccActGotoAndPlay(string objRef)
        {
            this.objRef = objRef;
        }

        /// <summary>Id of the slide.</summary>
        public string ObjRef
        {
            get { return objRef; }
            set { objRef = value; }
        }
    }

    /// <summary>
    /// Closes the player window.
    /// </summary>
    public class ccActClosePlayer : ccAction
    {
    }

    /// <summary>
    /// Opens a web address.
    /// </summary>
    public class ccActOpenUrl : ccAction
    {
        private string url = string.Empty;

        public string Url
        {
            get { return url; }
            set { url = value; }
        }
    }

    /// <summary>
    /// Steps back to the previous container (the slide shown before).
    /// </summary>
    public class ccActContainerPrev : ccAction
    {
    }

    /// <summary>
    /// Scores the interactions answered so far, so that the result is known before the finish actions run.
    /// </summary>
    public class ccActEvalCompletedInteraction : ccAction
    {
    }

    /// <summary>
    /// Prints the learner's results, with the quiz review if asked.
    /// </summary>
    public class ccActPrintResults : ccAction
    {
        private bool showQuizReview;

        public bool ShowQuizReview
        {
            get { return showQuizReview; }
            set { showQuizReview = value; }
        }
    }

    /// <summary>
    /// Enables or disables a control of the player frame by name.
    /// </summary>
    public class ccActEnableFrameControl : ccAction
    {
        private string controlName = string.Empty;
        private bool enable = true;

        public string ControlName
        {
            get { return controlName; }
            set { controlName = value; }
        }

        public bool Enable
        {
            get { return enable; }
            set { enable = value; }
        }
    }
}
