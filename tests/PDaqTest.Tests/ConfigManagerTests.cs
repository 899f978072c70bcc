using System.Linq;
using System.Windows.Forms;
using Base;
using UIHelpers;
using Xunit;

namespace PDaqTest.Tests
{
    [Collection("UI")]
    public class ConfigManagerTests
    {
        static PDaqTestConfigManager Manager(Host host) { return host.Main.ConfigPane.ConfigManager; }
        static ListView List(Host host) { return Drive.Field<ListView>(Manager(host), "listViewConfigs"); }
        static string[] Names(Host host) { return host.Main.TestDescription.GetConfigsOwned().Select(c => c.Name).OrderBy(n => n).ToArray(); }

        static void Select(Host host, string name)
        {
            ListView list = List(host);
            foreach (ListViewItem item in list.Items)
                item.Selected = item.Text == name;
            Application.DoEvents();
        }

        [Fact]
        public void NewTakesTheNextFreeNameAndIsListed()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Assert.Equal(new[] { "New Test Configuration 1", "New Test Configuration 2" }, Names(host));
                Assert.Equal(2, List(host).Items.Count);
            }
        }

        [Fact]
        public void DuplicateCopiesTheConfigurationAndItsPipeline()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Select(host, "New Test Configuration 1");
                Drive.Click(Manager(host), "toolStripDuplicateButton_Click");
                Drive.Click(Manager(host), "toolStripDuplicateButton_Click");
                Assert.Equal(new[] { "New Test Configuration 1", "New Test Configuration 1 (copy 1)", "New Test Configuration 1 (copy 2)" }, Names(host));
                var pipelines = host.Main.TestDescription.GetConfigsOwned().Select(c => ((DF.TestConfigurationDescriptor)c.ConfigObject).PCCKey).Distinct();
                Assert.Equal(3, pipelines.Count());
                var copy = (DF.TestConfigurationDescriptor)host.Main.TestDescription.GetConfigsOwned("New Test Configuration 1 (copy 1)")[0].ConfigObject;
                Assert.Equal("ConfigFor:New Test Configuration 1 (copy 1)", new DBPipelineConfiguration(copy.PCCKey).Name);
            }
        }

        [Fact]
        public void RenameToATakenNameIsRefused()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                int index = List(host).Items.Cast<ListViewItem>().First(i => i.Text == "New Test Configuration 2").Index;
                var taken = new LabelEditEventArgs(index, "New Test Configuration 1");
                Drive.Call(Manager(host), "listViewConfigs_AfterLabelEdit", List(host), taken);
                Assert.True(taken.CancelEdit);
                Assert.Equal("Please choose a unique name for your configuration", Sysout.Get().Messages.Last().Value);

                index = List(host).Items.Cast<ListViewItem>().First(i => i.Text == "New Test Configuration 2").Index;
                Drive.Call(Manager(host), "listViewConfigs_AfterLabelEdit", List(host), new LabelEditEventArgs(index, "Squat"));
                Assert.Equal(new[] { "New Test Configuration 1", "Squat" }, Names(host));
            }
        }

        [Fact]
        public void TagSearchIgnoresCaseAndABlankTagIsIgnored()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Select(host, "New Test Configuration 2");
                Drive.Answer<DialogGetOneLine>(d => d.OneLineText = "  ");
                Drive.Click(Manager(host), "addMetadataToolStripMenuItem_Click");
                Drive.Answer<DialogGetOneLine>(d => d.OneLineText = " Knee Study ");
                Drive.Click(Manager(host), "addMetadataToolStripMenuItem_Click");
                var tags = ((DF.TestConfigurationDescriptor)host.Main.TestDescription.GetConfigsOwned("New Test Configuration 2")[0].ConfigObject).MetaTags;
                Assert.Equal(new[] { "Knee Study" }, tags);

                Drive.Field<ToolStripTextBox>(Manager(host), "toolStripFilterText").Text = "KNEE";
                Application.DoEvents();
                Assert.Equal(new[] { "New Test Configuration 2" }, List(host).Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void PreferencesAndTheCurrentConfigurationSurviveARestart()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                PDaqUserPrefs prefs = (PDaqUserPrefs)host.Main.TestSpecificPrefs;
                Assert.Equal("Pull", prefs.SubjectDefaultAction);
                prefs.OperatorTextSize = 17;
                prefs.ConfigManagerViewStyle = View.Details;
                host.Main.TCD.SampleRate = 1000;
                host.Main.DoingExit();

                host.Start();
                PDaqUserPrefs again = (PDaqUserPrefs)host.Main.TestSpecificPrefs;
                Assert.Equal(17, again.OperatorTextSize);
                Assert.Equal(View.Details, again.ConfigManagerViewStyle);
                Assert.Equal(1000, ((PDaqTCD)host.Main.RestoreConfigFromDB("New Test Configuration 1")).SampleRate);
            }
        }

        [Fact]
        public void ExportedConfigurationImportsUnderAFreeName()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Select(host, "New Test Configuration 1");
                DF.TestConfigurationDescriptor.TransferFilePath = System.IO.Path.Combine(host.Folder, "export.pdaqcfg");
                try
                {
                    Drive.Click(Manager(host), "exportConfigurationToolStripMenuItem_Click");
                    Assert.Contains("Configuration: New Test Configuration 1", System.IO.File.ReadAllText(DF.TestConfigurationDescriptor.TransferFilePath));
                    Drive.Click(Manager(host), "toolStripImportButton_Click");
                }
                finally { DF.TestConfigurationDescriptor.TransferFilePath = null; }
                Assert.Equal(new[] { "New Test Configuration 1", "New Test Configuration 1 (2)" }, Names(host));
            }
        }
    }
}
