using System;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// Where the player goes after feedback; OverrideGotoEnd sends it to the end of the quiz
    /// (set on the last slide so its branches cannot point past it).
    /// </summary>
    [Serializable]
    public class Branch
    {
        private bool overridegotoend;

        public bool OverrideGotoEnd
        {
            get { return overridegotoend; }
            set { overridegotoend = value; }
        }
    }
}
