namespace Zaldaren.Chico
{
    /// <summary>
    /// What a stage object shows: the exported file (or its media file), its sound and, for text, its text data.
    /// </summary>
    public class ccObjData
    {
        private string fileName = string.Empty;
        private ccTextData textData = new ccTextData();
        private string soundFileName;

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>The sound played with the object, or null.</summary>
        public string SoundFileName
        {
            get { return soundFileName; }
            set { soundFileName = value; }
        }

        public ccTextData TextData
        {
            get { return textData; }
            set { textData = value; }
        }

        /// <summary>How a movie plays, or null for anything else.</summary>
        public ccPlayback Playback { get; set; }
    }

    /// <summary>
    /// How the player plays a movie: on the slide's start or on a click, again and again, with its controls.
    /// </summary>
    public class ccPlayback
    {
        public bool AutoStart { get; set; }

        public bool Loop { get; set; }

        public bool ShowControls { get; set; }
    }
}
