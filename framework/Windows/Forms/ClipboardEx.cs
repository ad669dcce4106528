using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// The clipboard, tried again for a moment while another program holds it.
    /// </summary>
    public static class ClipboardEx
    {
        private const int Tries = 10;

        public static void SetDataObject(object data, bool copy)
        {
            for (int i = 1; ; i++)
            {
                try
                {
                    Clipboard.SetDataObject(data, copy);
                    return;
                }
                catch (ExternalException)
                {
                    if (i == Tries)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>What the clipboard holds, or null when it cannot be read.</summary>
        public static IDataObject GetDataObject()
        {
            for (int i = 1; i <= Tries; i++)
            {
                try
                {
                    return Clipboard.GetDataObject();
                }
                catch (ExternalException)
                {
                    Thread.Sleep(100);
                }
            }
            return null;
        }
    }
}
