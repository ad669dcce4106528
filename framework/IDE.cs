using System.ComponentModel;
using System.Diagnostics;

namespace Zaldaren
{
    /// <summary>
    /// Whether the code runs inside a forms designer rather than in the program.
    /// </summary>
    public static class IDE
    {
        public static bool DesignMode
        {
            get
            {
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                    return true;
                using (Process process = Process.GetCurrentProcess())
                    return process.ProcessName == "devenv";
            }
        }
    }
}
