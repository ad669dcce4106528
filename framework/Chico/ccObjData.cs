namespace Zaldaren.Chico
{
    /// <summary>
    /// What a stage object shows: the exported file and, for text, its text data.
    /// </summary>
    public class ccObjData
    {
        private string fileName = string.Empty;
        private ccTextData textData = new ccTextData();

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public ccTextData TextData
        {
            get { return textData; }
            set { textData = value; }
        }
    }
}
