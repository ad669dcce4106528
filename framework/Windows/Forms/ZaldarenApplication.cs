using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// What the application's windows share: its icon, its spelling engine and its look.
    /// </summary>
    public static class ZaldarenApplication
    {
        private static Icon icon;
        private static SpellChecker spellchecker;
        private static bool showbetabutton = true;
        private static Color headerthemecolor = Color.White;

        /// <summary>The icon of the running program, or the system's application icon.</summary>
        public static Icon Icon
        {
            get
            {
                if (icon == null)
                {
                    try
                    {
                        icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
                    }
                    catch (Exception)
                    {
                    }
                    if (icon == null)
                        icon = SystemIcons.Application;
                }
                return icon;
            }
        }

        public static SpellChecker SpellChecker
        {
            get
            {
                if (spellchecker == null)
                    spellchecker = new SpellChecker();
                return spellchecker;
            }
        }

        /// <summary>Whether windows offer the button that sends feedback on a pre-release.</summary>
        public static bool ShowBetaButton
        {
            get { return showbetabutton; }
            set { showbetabutton = value; }
        }

        /// <summary>Colour the information bands of dialogs fade into.</summary>
        public static Color HeaderThemeColor
        {
            get { return headerthemecolor; }
            set { headerthemecolor = value; }
        }
    }
}
