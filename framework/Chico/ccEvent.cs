using System.Collections;

namespace Zaldaren.Chico
{
    /// <summary>
    /// Something that happens on a slide, with the actions the player runs then.
    /// </summary>
    public abstract class ccEvent
    {
        private ArrayList actions = new ArrayList();

        /// <summary>The ccAction objects run in order.</summary>
        public ArrayList Actions
        {
            get { return actions; }
            set { actions = value; }
        }

        public void AddAction(ccAction action)
        {
            if (actions == null)
                actions = new ArrayList();
            actions.Add(action);
        }
    }

    /// <summary>
    /// Runs when the player arrives on the slide.
    /// </summary>
    public class ccSlideTransitionInEvt : ccEvent
    {
    }

    /// <summary>
    /// Runs when the player leaves the slide.
    /// </summary>
    public class ccSlideTransitionOutEvt : ccEvent
    {
    }
}
