/*
 * Returns the running executable's file version string, or "Unknown" when no version info comes
 * back.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    public class TRIOSVersionNumber
    {
        public static string ToString()
        {
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);

            if (versionInfo == null)
                return "Unknown";

            return versionInfo.FileVersion;
        }
    }
}
