namespace Zaldaren.Chico
{
    /// <summary>
    /// What the player shows around the slides: the frame with its controls.
    /// </summary>
    public class ccDisplay
    {
        private ccFrame frame = new ccFrame();

        public ccFrame Frame
        {
            get { return frame; }
            set { frame = value; }
        }
    }
}
