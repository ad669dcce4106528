using System.IO;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Web
{
    /// <summary>
    /// Shows the help pages, kept as HTML files in the "help" folder beside the program.
    /// </summary>
    public static class Help
    {
        /// <summary>Opens the help page of the topic in the browser.</summary>
        public static void ShowWebHelp(string topic)
        {
            string page = Path.Combine(Path.Combine(Application.StartupPath, "help"), (string.IsNullOrEmpty(topic) ? "index" : topic) + ".html");
            if (File.Exists(page))
                Browser.OpenLink(page);
            else
                MessageBoxEx.ShowInformation("There is no help page for this topic.");
        }
    }
}
