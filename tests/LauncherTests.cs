using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace SeatingArrangement.Tests
{
    public class LauncherTests
    {
        private static void run(string step)
        {
            typeof(StartSeatArr).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        private static string fileVersion(string path)
        {
            return FileVersionInfo.GetVersionInfo(path).FileVersion;
        }

        [Fact]
        public void UpdateStepSwapsInANewerDownloadedDllAndKeepsABackup()
        {
            if (Directory.Exists(StartSeatArr.CommonApplicationPath))
                Directory.Delete(StartSeatArr.CommonApplicationPath, true);
            try
            {
                run("createRequiredFolders");
                string installed = fileVersion(StartSeatArr.InstalledDllFilePath);
                Assert.Equal(installed, fileVersion(StartSeatArr.ExecutableDllFilePath));

                // a download that is not newer is dropped
                string downloaded = Path.Combine(StartSeatArr.DownloadedUpdatesFolder, StartSeatArr.DllFileName);
                File.Copy(StartSeatArr.InstalledDllFilePath, downloaded);
                run("updateDllFile");
                Assert.False(File.Exists(downloaded));
                Assert.False(File.Exists(StartSeatArr.ExecutableDllFilePath + ".bak"));

                // a newer one that is not signed with the library's key is dropped
                File.Copy(typeof(FactAttribute).Assembly.Location, downloaded);
                run("updateDllFile");
                Assert.False(File.Exists(downloaded));
                Assert.Equal(installed, fileVersion(StartSeatArr.ExecutableDllFilePath));

                // a newer signed one replaces the Bin copy, which is kept as .bak
                string newer = typeof(LauncherTests).Assembly.Location;
                File.Copy(newer, downloaded);
                run("updateDllFile");
                Assert.False(File.Exists(downloaded));
                Assert.Equal(fileVersion(newer), fileVersion(StartSeatArr.ExecutableDllFilePath));
                Assert.Equal(installed, fileVersion(StartSeatArr.ExecutableDllFilePath + ".bak"));

                // the next start keeps the newer Bin copy
                run("createRequiredFolders");
                Assert.Equal(fileVersion(newer), fileVersion(StartSeatArr.ExecutableDllFilePath));

                // a Bin copy that is not signed with the library's key is replaced by the installed one
                File.Copy(typeof(FactAttribute).Assembly.Location, StartSeatArr.ExecutableDllFilePath, true);
                run("createRequiredFolders");
                Assert.Equal(installed, fileVersion(StartSeatArr.ExecutableDllFilePath));
            }
            finally
            {
                Directory.Delete(StartSeatArr.CommonApplicationPath, true);
            }
        }
    }
}
