using System.Collections.Generic;
using System.Text.RegularExpressions;
using WeCantSpell.Hunspell;
using Zaldaren.Design;

namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// The spelling engine that text boxes and the spelling check share: a Hunspell dictionary
    /// (DictionaryFile, its .aff beside it), read on first use.
    /// </summary>
    public class SpellChecker
    {
        private static readonly Regex word = new Regex(@"[\p{L}\d]+(?:['’][\p{L}]+)*");
        private string dictionaryfile = "/usr/share/hunspell/en_US.dic";
        private WordList words;

        /// <summary>The .dic file of the dictionary.</summary>
        public string DictionaryFile
        {
            get { return dictionaryfile; }
            set
            {
                dictionaryfile = value;
                words = null;
            }
        }

        private WordList Words
        {
            get
            {
                if (words == null)
                    words = WordList.CreateFromFiles(dictionaryfile);
                return words;
            }
        }

        /// <summary>Start and length of each misspelt word of text, less the words the spelling options ignore.</summary>
        public List<int[]> FindMistakes(string text)
        {
            List<int[]> found = new List<int[]>();
            foreach (Match m in word.Matches(text ?? string.Empty))
            {
                bool ignored = Workspace.Settings.IgnoreNumbers && Regex.IsMatch(m.Value, @"\d") || Workspace.Settings.IgnoreUppercase && m.Value == m.Value.ToUpperInvariant();
                if (!ignored && !Words.Check(m.Value.Replace('’', '\'')))
                    found.Add(new int[] { m.Index, m.Length });
            }
            return found;
        }

        /// <summary>The mistakes of every block, in order.</summary>
        public List<SpellingMistake> Check(BlockCollection blocks)
        {
            List<SpellingMistake> mistakes = new List<SpellingMistake>();
            foreach (IBlock block in blocks)
                mistakes.AddRange(Check(block));
            return mistakes;
        }

        public List<SpellingMistake> Check(IBlock block)
        {
            List<SpellingMistake> mistakes = new List<SpellingMistake>();
            foreach (int[] r in FindMistakes(block.TextToSpellCheck))
                mistakes.Add(new SpellingMistake(block, r[0], r[1]));
            return mistakes;
        }

        /// <summary>Up to five words the misspelt one may have meant.</summary>
        public List<string> Suggest(string misspelt)
        {
            List<string> list = new List<string>(Words.Suggest(misspelt));
            return list.GetRange(0, System.Math.Min(5, list.Count));
        }
    }
}
