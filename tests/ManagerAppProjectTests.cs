/*
 * Checks that two things survive a round trip through the main window: its size and place, and a
 * saved project. The first test closes the window with File > Exit, reloads the stored settings
 * and opens a fresh window to compare bounds. The second registers a local cache fetched from a
 * hosted node, then answers the save dialog through the manager's OnDialog callback. Settings are
 * restored in finally, and hosts and managers are disposed by their using blocks.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Settings = Alachisoft.GardaRia.ManagerApp.Properties.Settings;

namespace Tests
{
    /// <summary>
    /// ManagerApp's main window across starts and its saved project, run through the main window
    /// against the stand-in service.
    /// </summary>
    public partial class ManagerAppCommandsTests
    {
        private const string ProjectNode = "127.0.33.1";

        [Fact]
        public void ExitKeepsTheWindowsSizeAndPlaceForTheNextStart()
        {
            // Every close stores them; what this test found is put back.
            Settings settings = Settings.Default;
            // Captured before the first Manager is created, because even that window's close
            // overwrites them.
            long startupNo = settings.StartupNo;
            Point size = settings.MainWindowSize;
            Point location = settings.MainWindowLocation;
            try
            {
                Rectangle bounds = new Rectangle(40, 30, 500, 400);
                using (Manager manager = new Manager())
                {
                    // The window is made Normal before Bounds is set, so the rectangle checked
                    // later is the one actually shown.
                    manager.Form.WindowState = FormWindowState.Normal;
                    manager.Form.Bounds = bounds;
                    manager.Menu("&File", "E&xit");
                }
                // The next start reads what the last one stored.
                settings.Reload();
                // A rise of exactly one shows that the single Exit stored its values once; for
                // example, 7 before gives 8 after.
                Assert.Equal(startupNo + 1, settings.StartupNo);
                using (Manager manager = new Manager())
                    Assert.Equal(bounds, manager.Form.Bounds);
            }
            finally
            {
                settings.StartupNo = startupNo;
                settings.MainWindowSize = size;
                settings.MainWindowLocation = location;
                settings.Save();
            }
        }

        [Fact]
        public void SavedProjectKeepsALocalCachesServerNodeAndNoValuesItNeverHad()
        {
            using (new CacheServiceHost(ProjectNode, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("loc", "local-cache", false, ProjectNode))))
            using (Manager manager = new Manager())
            {
                manager.Call("AddExistingCache", ProjectNode, Fetch(ProjectNode, "loc"));
                string file = Path.Combine(Programs.TempDir(), "project.ncproj");
                manager.OnDialog = dialog =>
                {
                    // An unsaved project has no path, so the dialog's only empty combo box is its
                    // file name field; Single fails the test if there are none or several.
                    Find<ComboBox>(dialog).Single(box => box.Text == "").Text = file;
                    Find<Button>(dialog).Single(button => button.Text == "Save").PerformClick();
                };
                manager.Menu("&File", "&Save");

                string saved = File.ReadAllText(file);
                Assert.Contains("<server-node ip=\"" + ProjectNode + "\"", saved);
                // These elements are absent because the fetched cache config never held them, not
                // because they were stripped.
                Assert.DoesNotContain("<eviction-policy", saved);
                Assert.DoesNotContain("<cleanup", saved);
            }
        }
    }
}
