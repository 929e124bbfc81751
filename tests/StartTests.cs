/*
 * Checks the main window's start-up state when it is created as a launcher creates it, by type
 * name from the library assembly. The first test expects the default event file and sample.xml on
 * disk, the loaded event matching the default file by EventId, and Welcome mode. It also expects
 * the three views hosted in the split container's second panel. The second test points the shared
 * FileName setting at a file that does not exist and restores the old value in finally.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SeatingArrangement.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Reads a private SeatArrMain field by name. GetField gives null for an unknown name, so a
        /// misspelled name ends in a NullReferenceException rather than a failed assertion.
        /// </summary>
        private static Control part(SeatArrMain main, string field)
        {
            return (Control)typeof(SeatArrMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
        }

        [Fact]
        public void StartsOnTheWelcomePageWithTheSavedEventAndItsViews()
        {
            // As the launcher does: the main window created from the library.
            using (Form form = (Form)typeof(SeatArrMain).Assembly.CreateInstance("SeatingArrangement.SeatArrMain"))
            {
                SeatArrMain main = (SeatArrMain)form;
                Assert.True(File.Exists(main.DefaultEventFilePath));
                Assert.True(File.Exists(Path.Combine(main.SavedEventsFolderPath, "sample.xml")));
                Assert.Equal(DataStore.LoadEvent(main.DefaultEventFilePath).EventId, main.EventInfo.EventId);
                Assert.Equal(SeatingArrangementMode.Welcome, main.Mode);

                Control panel = ((SplitContainer)part(main, "splitContainer1")).Panel2;
                foreach (string view in new string[] { "floorDesigner", "guestPartiesGridView", "htmlReports" })
                    Assert.Same(panel, part(main, view).Parent);
                // Same instance, not an equal copy: the designer must share the window's event
                // object.
                Assert.Same(main.EventInfo, ((FloorDesigner)part(main, "floorDesigner")).EventInfo);
            }
        }

        [Fact]
        public void StartsOnTheDefaultEventWhenTheSettingsNameAMissingFile()
        {
            PropertyInfo fileName = typeof(SeatArrMain).Assembly.GetType("SeatingArrangement.Properties.Settings").GetProperty("FileName");
            object settings = fileName.DeclaringType.GetProperty("Default").GetValue(null, null);
            object saved = fileName.GetValue(settings, null);
            fileName.SetValue(settings, "missing.xml", null);
            try
            {
                using (Form form = (Form)typeof(SeatArrMain).Assembly.CreateInstance("SeatingArrangement.SeatArrMain"))
                {
                    SeatArrMain main = (SeatArrMain)form;
                    Assert.Equal(DataStore.LoadEvent(main.DefaultEventFilePath).EventId, main.EventInfo.EventId);
                    // The fallback must reach the private filename field too, not only the loaded
                    // event.
                    Assert.Equal(main.DefaultEventFileName, typeof(SeatArrMain).GetField("filename", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main));
                }
            }
            finally
            {
                fileName.SetValue(settings, saved, null);
            }
        }
    }
}
