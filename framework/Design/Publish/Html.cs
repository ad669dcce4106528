using System.Collections;
using System.IO;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Helpers for the HTML files a publish writes.
    /// </summary>
    public static class Html
    {
        /// <summary>
        /// Copies a text file, replacing each key of the table with its value.
        /// </summary>
        public static void CopyFile(string source, string destination, Hashtable replacements)
        {
            string text = File.ReadAllText(source);
            if (replacements != null)
            {
                foreach (DictionaryEntry entry in replacements)
                    text = text.Replace((string)entry.Key, (string)entry.Value);
            }
            File.WriteAllText(destination, text);
        }
    }
}
