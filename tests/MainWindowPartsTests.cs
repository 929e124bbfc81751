/*
 * Exercises three main-window parts on their own: the task bar's link clicks and its register
 * toggle, the Tech Support menu item handing its URL to xdg-open, and the ad strip's rotation over
 * ads whose time period includes now. Controls are found by walking the control tree and matching
 * Tag values. Protected event raisers and private fields are reached by reflection, so each test
 * drives a part the way user input would. The Tech Support test prepends a temporary folder to the
 * process-wide PATH and restores the old value in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SeatingArrangement.Tests
{
    public class MainWindowPartsTests
    {
        /// <summary>
        /// Depth-first search below root, which is not checked itself: each child is tested before
        /// its own descendants, and the first match in that order wins. Returns null when nothing
        /// below root has an equal Tag. Calling tag.Equals(c.Tag) lets a boxed enum match a Tag
        /// holding the same enum value, and tolerates controls whose Tag is null.
        /// </summary>
        static Control FindByTag(Control root, object tag)
        {
            foreach (Control c in root.Controls)
            {
                if (tag.Equals(c.Tag)) return c;
                Control found = FindByTag(c, tag);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void TaskBarRaisesTheClickedCommandAndTogglesRegisterSoftware()
        {
            using (SeatArrTaskBar taskBar = new SeatArrTaskBar())
            {
                object source = null;
                taskBar.EmbededControlClicked += (s, e) => source = s;

                // A click on a task link, as LinkLabel raises it.
                LinkLabel link = (LinkLabel)FindByTag(taskBar, TaskBarCommands.AssignSeating);
                // OnLinkClicked is protected, so reflection raises the same LinkClicked path a
                // real click takes, for the link's first Link entry.
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });

                // SeatArrMain.taskBar_EmbededControlClicked casts the source's Tag.
                Assert.Equal(TaskBarCommands.AssignSeating, (TaskBarCommands)((Control)source).Tag);

                Control register = FindByTag(taskBar, TaskBarCommands.RegisterSoftware);
                // Toggling off and then on shows that EnableSoftwareRegister drives Enabled in
                // both directions.
                taskBar.EnableSoftwareRegister(false);
                Assert.False(register.Enabled);
                taskBar.EnableSoftwareRegister(true);
                Assert.True(register.Enabled);
            }
        }

        [Fact]
        public void TechSupportHandsItsUrlToXdgOpen()
        {
            // A stand-in xdg-open, first on the PATH, writes down the URL it is given.
            string bin = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string record = Path.Combine(bin, "url.txt");
            Directory.CreateDirectory(bin);
            // The script writes to a .new file and then renames it, so the polling loop below
            // never reads a half-written record.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + record + ".new && mv " + record + ".new " + record + "\n");
            // PATH lookup runs only executable files, and WaitForExit makes sure the mode is set
            // before the window starts.
            using (Process chmod = Process.Start(new ProcessStartInfo("chmod", "+x " + Path.Combine(bin, "xdg-open")) { UseShellExecute = false }))
                chmod.WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The colon separator is the Unix PATH form, and putting the temporary folder first
            // means its xdg-open is found before any other.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                // On a thread of its own, so that an error box instead fails the test.
                Thread window = new Thread(() =>
                {
                    using (SeatArrMain main = new SeatArrMain())
                        ((ToolStripMenuItem)typeof(SeatArrMain).GetField("mmiHelpTechSupport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
                });
                // IsBackground keeps a window thread that never returns from holding the test
                // process open.
                window.IsBackground = true;
                window.Start();
                // Polls up to 100 times at 100 ms, about ten seconds. If the file never appears,
                // ReadAllText below throws and the test fails.
                for (int i = 0; i < 100 && !File.Exists(record); i++) Thread.Sleep(100);
                // Trim drops the newline that echo appends.
                Assert.Equal("http://www.planner-help.example/support.htm?version=" + DataStore.VersionFull, File.ReadAllText(record).Trim());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void AdStripShowsOnlyAdsInsideTheirPeriodInTurn()
        {
            DateTime now = DateTime.Now;
            // d is a day offset from the one captured now, so all four ads share a single
            // reference time.
            Func<int, string> day = d => now.AddDays(d).ToString("yyyy-MM-ddTHH:mm:ss");
            // Ended lies wholly in the past, Now spans the present, Later lies wholly in the
            // future, and Always has no period attributes, so only Now and Always qualify, in
            // document order.
            string xml = "<Ads>"
                + "<Ad Title='Ended' Text='t' Url='http://a.example/' StartTime='" + day(-10) + "' EndTime='" + day(-1) + "'/>"
                + "<Ad Title='Now' Text='t' Url='http://b.example/' StartTime='" + day(-1) + "' EndTime='" + day(1) + "'/>"
                + "<Ad Title='Later' Text='t' Url='http://c.example/' StartTime='" + day(1) + "' EndTime='" + day(10) + "'/>"
                + "<Ad Title='Always' Text='t' Url='http://d.example/'/>"
                + "</Ads>";

            using (AdRotatorStrip strip = new AdRotatorStrip())
            {
                strip.SetAds(xml);
                Assert.Equal("Now", strip.CurrentAd.Title);
                strip.ShowNextAd();
                Assert.Equal("Always", strip.CurrentAd.Title);
                // A second advance wraps back to the first, so rotation cycles over just the two
                // current ads.
                strip.ShowNextAd();
                Assert.Equal("Now", strip.CurrentAd.Title);

                // With only an expired ad, nothing qualifies and CurrentAd is null, rather than
                // keeping an ad from the previous set.
                strip.SetAds("<Ads><Ad Title='Ended' Text='t' Url='http://a.example/' StartTime='" + day(-10) + "' EndTime='" + day(-1) + "'/></Ads>");
                Assert.Null(strip.CurrentAd);
            }
        }
    }
}
