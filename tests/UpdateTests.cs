/*
 * Tests the update checker's parsing and version comparison, then runs checks and downloads
 * against a local HTTP server started with python3. The default web proxy is pointed at that
 * server, so requests that use the default proxy reach it. Between steps, publish and download
 * write the files the server serves from a temporary updates folder. check turns the background
 * check into a blocking call by waiting on CheckCompleted. download drives the downloader dialog
 * by reflection and pumps messages until its step leaves Downloading. The finally block restores
 * the proxy, kills the server, and deletes the temporary folder and the downloaded file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SeatingArrangement.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void VersionInfoIsParsedAndComparedWithTheRunningVersion()
        {
            // Whitespace around the number is trimmed. A non-numeric version and text that is not
            // XML both give null instead of throwing.
            Assert.Equal("1.2.3.4", SoftwareUpdateChecker.ParseXmlForVersionInfo("<SeatingArrangement><Version> 1.2.3.4 </Version></SeatingArrangement>"));
            Assert.Null(SoftwareUpdateChecker.ParseXmlForVersionInfo("<SeatingArrangement><Version>new</Version></SeatingArrangement>"));
            Assert.Null(SoftwareUpdateChecker.ParseXmlForVersionInfo("not xml"));

            Version running = DataStore.AssemblyVersion;
            Assert.True(SoftwareUpdateChecker.IsVersionNewer(new Version(running.Major, running.Minor, running.Build + 1, 0)));
            Assert.False(SoftwareUpdateChecker.IsVersionNewer(running));
            Assert.False(SoftwareUpdateChecker.IsVersionNewer(new Version(0, 9)));
        }

        [Fact]
        public void CheckAgainstTheStandInServerFindsANewerVersionOrNone()
        {
            string updates = Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid());
            Directory.CreateDirectory(updates);
            int port = freePort();
            // The server gets its port and its served folder on the command line.
            Process server = Process.Start(new ProcessStartInfo("python3",
                string.Format("\"{0}\" --port {1} --updates \"{2}\"", Path.Combine(Application.StartupPath, "..", "stubs", "server.py"), port, updates))
                { UseShellExecute = false });
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                waitForPort(port);
                Version running = DataStore.AssemblyVersion;

                // Rewriting version.xml between checks changes what the same server answers. A
                // true result from check means CheckCompleted fired within 20 seconds.
                publish(updates, new Version(running.Major, running.Minor, running.Build + 1, 0));
                Assert.True(check());
                Assert.Null(SoftwareUpdateChecker.Error);
                Assert.Equal(new Version(running.Major, running.Minor, running.Build + 1, 0), SoftwareUpdateChecker.NewVersion);

                // With an equal version, the check still completes without error but reports
                // nothing newer.
                publish(updates, running);
                Assert.True(check());
                Assert.Null(SoftwareUpdateChecker.Error);
                Assert.False(SoftwareUpdateChecker.IsNewVersionAvailable);

                // the dialog's download keeps only a DLL signed with the library's key
                Assert.False(download(updates, typeof(FactAttribute).Assembly.Location));
                Assert.False(File.Exists(SeatArrMain.DownloadedUpdatesFilePath));
                // The test assembly is the accepted case, so it is expected to carry the same
                // signing key as the library.
                Assert.True(download(updates, typeof(UpdateTests).Assembly.Location));
                Assert.True(File.Exists(SeatArrMain.DownloadedUpdatesFilePath));
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                server.Kill();
                Directory.Delete(updates, true);
                File.Delete(SeatArrMain.DownloadedUpdatesFilePath);
            }
        }

        private static void publish(string updates, Version version)
        {
            File.WriteAllText(Path.Combine(updates, "version.xml"), "<SeatingArrangement><Version>" + version + "</Version></SeatingArrangement>");
        }

        /// <summary>
        /// Publishes the DLL as version 9.0 and clicks OK on the dialog's offer; true when the dialog ends in success.
        /// </summary>
        private static bool download(string updates, string dll)
        {
            Directory.CreateDirectory(Path.Combine(updates, "9.0"));
            // The DLL goes under a folder named for the version, the one the dialog is told to
            // fetch through FileVersionToDownload below.
            File.Copy(dll, Path.Combine(updates, "9.0", SeatArrMain.DllFileName), true);
            Directory.CreateDirectory(SeatArrMain.DownloadedUpdatesFolder);
            using (SoftwareUpdateDownloader dialog = new SoftwareUpdateDownloader(null))
            {
                dialog.Show();
                // FileVersionToDownload is non-public, so it is set by reflection after Show,
                // before the OK click.
                typeof(SoftwareUpdateDownloader).GetProperty("FileVersionToDownload", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, "9.0", null);
                ((Button)typeof(SoftwareUpdateDownloader).GetField("btOk", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                FieldInfo step = typeof(SoftwareUpdateDownloader).GetField("step", BindingFlags.NonPublic | BindingFlags.Instance);
                // Up to 200 polls at 100 ms, about 20 seconds, comparing the step enum by name.
                // DoEvents lets the dialog handle its messages on this thread.
                for (int i = 0; i < 200 && step.GetValue(dialog).ToString() == "Downloading"; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                // Any other final step, including a timeout still in Downloading, gives false.
                return step.GetValue(dialog).ToString() == "DownloadSuccess";
            }
        }

        private static bool check()
        {
            ManualResetEvent done = new ManualResetEvent(false);
            EventHandler completed = delegate { done.Set(); };
            // The handler is added before the check starts, so a fast completion is not missed. It
            // is removed afterwards because the event is static and would keep this handler across
            // later checks.
            SoftwareUpdateChecker.CheckCompleted += completed;
            SoftwareUpdateChecker.CheckInBackgroundThread();
            bool finished = done.WaitOne(20000);
            SoftwareUpdateChecker.CheckCompleted -= completed;
            return finished;
        }

        private static int freePort()
        {
            // Port 0 lets the system pick an unused port. It is read back and the listener stopped
            // so the server can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void waitForPort(int port)
        {
            // Up to 100 connection attempts 100 ms apart. After about ten seconds it returns
            // quietly even if nothing is listening, so the later steps fail instead.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }
    }
}
