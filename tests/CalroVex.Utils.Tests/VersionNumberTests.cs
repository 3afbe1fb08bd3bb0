/*
 * Checks the two version readers against what the platform and registry report. TRIOSVersionNumber
 * must equal the file version of the test host executable. TRIOSInstallerVersionNumber must return
 * a BuildNumber planted in the local-machine registry, or "FRONTIER" when the executable runs from
 * inside the user's folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class VersionNumberTests
    {
        [Fact]
        public void GivesTheFileVersionOfTheRunningProgram()
        {
            // The test host is the running program here: its file version, as in "18.700.26.42413".
            string expected = FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion;
            Assert.Matches(@"^\d+(\.\d+){3}$", expected);
            Assert.Equal(expected, TRIOSVersionNumber.ToString());
        }

        [Fact]
        public void InstallerGivesTheBuildNumberUnderItsKey()
        {
            // Writing under HKEY_LOCAL_MACHINE needs administrator rights, so this test fails when
            // the runner lacks them.
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\CalroVex\TRIOS"))
                key.SetValue("BuildNumber", "B1234");
            try
            {
                // This is the folder above roaming application data; an executable path containing
                // it switches the expected answer.
                string profile = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName;
                Assert.Equal(Application.ExecutablePath.Contains(profile) ? "FRONTIER" : "B1234", TRIOSInstallerVersionNumber.ToString());
            }
            finally
            {
                // Passing false removes the whole CalroVex tree without throwing if it is already
                // gone.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\CalroVex", false);
            }
        }
    }
}
