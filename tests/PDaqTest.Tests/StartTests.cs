/*
 * Checks, through the Host fixture, what a new main window shows on a fresh store: its breadcrumb
 * trail, display name, a MasterRunNum of "1" and no owned configurations. It also checks that the
 * main form wants commands once the user has given focus to the configuration list.
 */
using System.Linq;
using Xunit;

namespace PDaqTest.Tests
{
    [Collection("UI")]
    public class StartTests
    {
        [Fact]
        public void StartShowsTheConfigurationManagerOnAFreshStore()
        {
            using (Host host = new Host())
            {
                var crumbs = host.Main.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Select(b => b.Text).ToList();
                Assert.Equal(new[] { "Workflow Environment Lite", "Test Configuration Manager" }, crumbs);
                Assert.Equal("Workflow Environment Lite", host.Main.GetDisplayName());
                Assert.Equal("1", host.Main.TestDescription.Props["MasterRunNum"]);
                Assert.Empty(host.Main.TestDescription.GetConfigsOwned());
            }
        }

        [Fact]
        public void TheTestWantsCommandsWhileTheUserWorksInItsPane()
        {
            using (Host host = new Host())
            {
                // The window is activated first so that the list view can take focus, which the
                // Focus assertion checks before the main form is asked whether it wants commands.
                host.Window.Activate();
                Assert.True(Drive.Field<System.Windows.Forms.ListView>(host.Main.ConfigPane.ConfigManager, "listViewConfigs").Focus());
                Assert.True(host.Main.WantCommands());
            }
        }
    }
}
