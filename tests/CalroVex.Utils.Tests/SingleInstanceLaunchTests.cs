using System.IO;
using System.Threading;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class SingleInstanceLaunchTests
    {
        [Fact]
        public void StartsAProgramThatIsNotRunning()
        {
            string dir = Path.Combine(Path.GetTempPath(), "CalroVexLaunch");
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "launched.sh"), marker = Path.Combine(dir, "ran");
            File.Delete(marker);
            File.WriteAllText(script, "#!/bin/sh\ntouch \"$1\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();

            SingleInstanceLaunch.ShowApplication(script, "\"" + marker + "\"");
            for (int i = 0; i < 100 && !File.Exists(marker); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(marker));
        }
    }
}
