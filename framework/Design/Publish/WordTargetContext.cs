using System.IO;
using Zaldaren.IO;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Writes the project as a word-processing document into the chosen folder.
    /// </summary>
    public class WordTargetContext : PublishTarget
    {
        public override string Prefix
        {
            get { return "word"; }
        }

        public override bool Publish()
        {
            if (string.IsNullOrEmpty(Folder))
            {
                MessageBoxEx.ShowWarning("Please choose the folder to publish to.");
                return false;
            }
            Directory.CreateDirectory(Folder);
            Word word = new Word();
            Publish(word);
            word.Save(Path.Combine(Folder, FileHelper.StipInvalidChars(ContentName) + Word.FileExtension));
            return true;
        }

        /// <summary>
        /// Writes the document's content; the base gives the document its title.
        /// </summary>
        protected virtual void Publish(Word word)
        {
            word.Title = ContentName;
        }
    }
}
