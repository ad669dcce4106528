using System.IO;
using System.Text;

namespace Zaldaren.IO
{
    /// <summary>
    /// File name helpers: legal names and names that do not exist yet.
    /// </summary>
    public sealed class FileHelper
    {
        private FileHelper()
        {
        }

        /// <summary>The path itself when no such file exists, else the first free "name N.ext".</summary>
        public static string GetUniqueFileName(string path)
        {
            return GetUniqueFileName(path, false);
        }

        /// <summary>
        /// A path no file has: "name N.ext" with the smallest free N (from 1 when alwaysNumbered,
        /// else the path itself if free, then from 2).
        /// </summary>
        public static string GetUniqueFileName(string path, bool alwaysNumbered)
        {
            if (!alwaysNumbered && !File.Exists(path))
                return path;
            string folder = Path.GetDirectoryName(path);
            string name = Path.GetFileNameWithoutExtension(path);
            string ext = Path.GetExtension(path);
            for (int n = alwaysNumbered ? 1 : 2; ; n++)
            {
                string candidate = Path.Combine(folder, name + " " + n + ext);
                if (!File.Exists(candidate))
                    return candidate;
            }
        }

        /// <summary>The name with every character a file name cannot hold replaced.</summary>
        public static string MakeLegalFileName(string name, string replacement)
        {
            StringBuilder s = new StringBuilder();
            foreach (char c in name)
            {
                if (IsInvalid(c))
                    s.Append(replacement);
                else
                    s.Append(c);
            }
            return s.ToString();
        }

        /// <summary>The name without the characters a file name cannot hold.</summary>
        public static string StipInvalidChars(string name)
        {
            return MakeLegalFileName(name, string.Empty);
        }

        private static bool IsInvalid(char c)
        {
            return c < ' ' || "\"<>|:*?\\/".IndexOf(c) >= 0 || System.Array.IndexOf(Path.GetInvalidFileNameChars(), c) >= 0;
        }
    }
}
