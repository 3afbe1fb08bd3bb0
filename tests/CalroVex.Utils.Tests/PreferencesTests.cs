using System;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class PreferencesTests
    {
        private const string Key = "CalroVexUtilsTests_Preferences";

        [Fact]
        public void StoresReadsAndDeletesSettingsAndFonts()
        {
            var prefs = new Preferences(Key, Path.Combine(TestHost.Root, "User"), Path.Combine(TestHost.Root, "Data"));
            string created = null;
            try
            {
                Assert.True(prefs.SetUserSetting("Count", 5));
                Assert.True(prefs.SetUserSetting("Window", "Title", "main"));
                Assert.Equal(5, prefs.GetUserSetting("Count", 0));
                Assert.True(prefs.SetUserSetting("Ratio", 2.5));
                Assert.Equal(2.5, prefs.GetUserSetting("Ratio", 0.0));
                Assert.Equal("main", prefs.GetUserSetting("Window", "Title", "none"));
                Assert.Equal("none", prefs.GetUserSetting("Window", "Missing", "none"));

                var font = new Font(FontFamily.GenericSansSerif, 11.5f, FontStyle.Bold | FontStyle.Italic);
                Assert.True(prefs.SetUserFont("Fonts", "Grid", font));
                Font read = prefs.GetUserFont("Fonts", "Grid");
                Assert.Equal(new object[] { font.Name, font.SizeInPoints, font.Style }, new object[] { read.Name, read.SizeInPoints, read.Style });
                Assert.Null(prefs.GetUserFont("Fonts", "Missing"));

                prefs.DeleteUserSetting("Count");
                Assert.Equal(-1, prefs.GetUserSetting("Count", -1));

                created = prefs.GetApplicationDataPath(ApplicationDataScope.CurrentUser, "Tests", Guid.NewGuid().ToString());
                Assert.True(Directory.Exists(created));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(Key, false);
                if (created != null)
                    Directory.Delete(created);
            }
        }

        [Fact]
        public void MRUListKeepsTheNewestFilesInThePreferencesAndNamesMenuItems()
        {
            TestHost.Install();
            try
            {
                var list = new MRUListNameOnly("MRUTest", "File", 2);
                foreach (string file in new[] { "/d/a.dat", "/d/b.dat", "/d/c.dat" })
                    list.Add(file);

                var again = new MRUListNameOnly("MRUTest", "File", 2);
                Assert.Equal(2, again.Count);
                Assert.Equal(new[] { "/d/c.dat", "/d/b.dat" }, new[] { again[0].FileName, again[1].FileName });

                var first = new MenuItemWrapperNoContainer("FileMRU1");
                var third = new MenuItemWrapperNoContainer("FileMRU3") { Visible = true };
                Assert.True(again.TweakMenuItem(first, "FileMRU") && again.TweakMenuItem(third, "FileMRU"));
                Assert.Equal("1 c", first.Text);
                Assert.True(first.Visible);
                Assert.False(third.Visible);
                Assert.False(again.TweakMenuItem(new MenuItemWrapperNoContainer("FileOpen"), "FileMRU"));

                Assert.Throws<ArgumentOutOfRangeException>(() => new MRUListNameOnly("MRUTest", "File", 11));
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("CalroVexUtilsTests", true))
                    key.DeleteSubKeyTree("MRUTest", false);
            }
        }
    }
}
