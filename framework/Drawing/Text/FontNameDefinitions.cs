using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;

namespace Zaldaren.Drawing.Text
{
    /// <summary>
    /// The font names installed on this machine, looked up without regard to case.
    /// </summary>
    public class FontNameDefinitions
    {
        private readonly Hashtable byname = new Hashtable(StringComparer.OrdinalIgnoreCase);

        public FontNameDefinitions()
        {
            using (InstalledFontCollection installed = new InstalledFontCollection())
            {
                foreach (FontFamily family in installed.Families)
                    byname[family.Name] = family;
            }
        }

        /// <summary>The definition of the name, or null when no such font is installed.</summary>
        public FontNameDefinition GetFontNameDefinition(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            object entry = byname[name];
            FontFamily family = entry as FontFamily;
            if (family != null)
            {
                entry = new FontNameDefinition(family);
                byname[name] = entry;
            }
            return (FontNameDefinition)entry;
        }
    }
}
