using System;
using System.Runtime.InteropServices;

namespace Zaldaren.Runtime.Remoting
{
    /// <summary>
    /// Messages to the program that drives this one, sent to its window as WM_COPYDATA.
    /// </summary>
    public sealed class Ipc
    {
        private const int WM_COPYDATA = 0x4A;

        [StructLayout(LayoutKind.Sequential)]
        private struct CopyData
        {
            public IntPtr Data;
            public int Size;
            public IntPtr Text;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref CopyData lParam);

        private Ipc()
        {
        }

        /// <summary>
        /// Tells the driving program's window that the project was saved, with its properties: the
        /// message carries the context id and the text "saved", the product and the properties, one a
        /// line. A driver without a window (handle 0) is not told.
        /// </summary>
        public static void NotifySaved(Product product, int handle, int contextID, string props)
        {
            if (handle == 0)
                return;
            string text = string.Format("saved\n{0}\n{1}", (int)product, props);
            CopyData data = new CopyData();
            data.Data = (IntPtr)contextID;
            data.Size = (text.Length + 1) * 2;
            data.Text = Marshal.StringToHGlobalUni(text);
            try
            {
                SendMessage((IntPtr)handle, WM_COPYDATA, IntPtr.Zero, ref data);
            }
            finally
            {
                Marshal.FreeHGlobal(data.Text);
            }
        }
    }
}
