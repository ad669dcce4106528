using System;
using System.Diagnostics;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Web
{
    /// <summary>
    /// Opens web addresses in the user's browser.
    /// </summary>
    public static class Browser
    {
        /// <summary>Opens the address; tells the user when no browser could open it.</summary>
        public static void OpenLink(string url)
        {
            if (string.IsNullOrEmpty(url))
                return;
            try
            {
                Process.Start(url);
            }
            catch (Exception e)
            {
                MessageBoxEx.ShowError("Could not open " + url + ": " + e.Message);
            }
        }
    }
}
