using System;
using System.Collections;
using System.IO;

namespace Zaldaren.Design
{
    /// <summary>
    /// The design themes installed in the "Themes" folder beside the program; a program keeps
    /// those it accepts (see ResolveThemes).
    /// </summary>
    public sealed class Themes
    {
        private static readonly ArrayList resolved = new ArrayList();

        private Themes()
        {
        }

        /// <summary>The themes the program accepted.</summary>
        public static Theme[] Resolved
        {
            get { return (Theme[])resolved.ToArray(typeof(Theme)); }
        }

        /// <summary>Asks the handler about each installed theme and keeps those it resolves.</summary>
        public static void ResolveThemes(ThemeResolveEventHandler handler)
        {
            resolved.Clear();
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Themes");
            if (!Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder, "*.xml"))
            {
                Theme theme = Theme.Load(file);
                if (theme == null)
                    continue;
                ThemeResolveEventArgs e = new ThemeResolveEventArgs(theme);
                handler(null, e);
                if (e.Resolved)
                    resolved.Add(theme);
            }
        }
    }
}
