using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace CalroVex.Utils
{
    /// <summary>
    /// Class used to manage startup of TriosLauncher
    /// </summary>
    public class SingleInstanceLaunch
    {
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        static extern int SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern int IsIconic(IntPtr hWnd);

        /// <summary>
        /// Shows an application.  If the application is running it is brought to the foreground,
        /// otherwise the application is started.
        /// </summary>
        /// <param name="applicationPath">Path to application to start, if not already running</param>
        /// <param name="arguments">Optional command line arguments</param>
        public static void ShowApplication(string applicationPath, string arguments)
        {
            // Does nothing when the file does not exist.
            if (File.Exists(applicationPath))
            {
                if (!SwitchToInstanceIfRunning(applicationPath))
                {
                    ProcessStartInfo psi = new ProcessStartInfo
                                                {
                                                    FileName = applicationPath,
                                                    Arguments = arguments
                                                };
                    using (Process p = new Process {StartInfo = psi})
                    {
                        p.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Look for an existing instance of the application, and switch to it if found
        /// </summary>
        /// <param name="processFileName">Application to look for </param>
        /// <returns>If the process is running then true, otherwise false</returns>
        public static bool SwitchToInstanceIfRunning(string processFileName)
        {
            bool ret = false;
            IntPtr hWnd = IntPtr.Zero;
            // GetProcessesByName needs the bare name; e.g. "C:\Apps\Tool.exe" becomes "Tool". The
            // Replace removes every ".exe" and matches case-sensitively.
            string procName = processFileName.Substring(processFileName.LastIndexOf("\\", StringComparison.Ordinal) + 1).Replace(".exe", "");
            Process[] procs = Process.GetProcessesByName(procName);
            // Only the first matching process is considered. A process without a main window has a
            // zero handle and counts as not running, so ShowApplication starts another instance.
            if (procs.Length != 0)
                hWnd = procs[0].MainWindowHandle;

            if (IntPtr.Zero != hWnd)
            {
                ret = true;
                // A minimised window is restored first; otherwise it would only be activated while
                // staying minimised.
                if (IsIconic(hWnd) != 0)
                {
                    ShowWindow(hWnd, SW_RESTORE);
                }
                SetForegroundWindow(hWnd);
            }
            return ret;
        }
    }

}
