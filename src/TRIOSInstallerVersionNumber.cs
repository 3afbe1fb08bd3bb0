/*
 * Reports the installed build. It returns "FRONTIER" when the running executable sits under the
 * per-user AppData folder. Otherwise it reads BuildNumber from the CalroVex\TRIOS machine key,
 * trying the native registry view first and then the 32-bit one, and falls back to "Unknown".
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;



namespace CalroVex.Utils
{
    public class TRIOSInstallerVersionNumber
    {
        public static string ToString()
        {
            var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The parent of Roaming is AppData itself, so an executable under Local also counts as
            // a match.
            var appDir = Directory.GetParent(appDataPath);
            string path = appDir.FullName;
            bool isFrontier = Application.ExecutablePath.Contains(path);

            if (isFrontier)
            {
                return "FRONTIER";
            }


            using (RegistryKey installed = Registry.LocalMachine.OpenSubKey("SOFTWARE\\CalroVex\\TRIOS") ??
                                           Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\CalroVex\\TRIOS"))
            {
                if (installed != null)
                {
                    // The cast yields null when BuildNumber is absent and throws if the value is
                    // not a string.
                    return (String)installed.GetValue("BuildNumber");
                }
            }

            return "Unknown";
        }
    }
}
