using System;

namespace Zaldaren.Design
{
    public delegate void ThemeResolveEventHandler(object sender, ThemeResolveEventArgs e);

    /// <summary>
    /// Asks whether a theme suits this program; the handler sets Resolved.
    /// </summary>
    public class ThemeResolveEventArgs : EventArgs
    {
        private readonly Theme theme;
        private bool resolved;

        public ThemeResolveEventArgs(Theme theme)
        {
            this.theme = theme;
        }

        public Theme Theme
        {
            get { return theme; }
        }

        public bool Resolved
        {
            get { return resolved; }
            set { resolved = value; }
        }
    }
}
