using System.Linq;
using System.Windows.Forms;
using Base;
using DF;
using Xunit;
using static PDaqTest.Tests.EditorSteps;

namespace PDaqTest.Tests
{
    [Collection("UI")]
    public class ConfigEditorTests
    {
        [Fact]
        public void SensorsAddedInTheEditorComeBackAfterBackAndTheLiteLimitHolds()
        {
            using (Host host = new Host())
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                Assert.Equal("Configuration: New Test Configuration 1", host.Main.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Last().Text);
                Assert.Same(editor, host.Main.ConfigPane.CurrentPane);

                for (int i = 0; i < 4; i++)
                    AddSensor(editor, new SensorEMG());
                Drive.AnswerMessageBox(DialogResult.OK);
                AddSensor(editor, new SensorEMG());
                Assert.Equal(4, host.Main.TCD.PCC.Sensors.Count);

                Drive.Click(editor, "buttonBack_Click");
                Assert.Equal("Test Configuration Manager", host.Main.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Last().Text);
                PDaqTCD saved = (PDaqTCD)host.Main.RestoreConfigFromDB("New Test Configuration 1");
                Assert.Equal(new[] { "EMG", "EMG 2", "EMG 3", "EMG 4" }, saved.PCC.Sensors.Select(s => s.UserAssignedName));
            }
        }

        [Fact]
        public void TheLiteEditionRefusesToLoadAConfigurationOfMoreThanFourChannels()
        {
            using (Host host = new Host(lite: false))
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                for (int i = 0; i < 5; i++)
                    AddSensor(editor, new SensorEMG());
                Drive.Click(editor, "buttonBack_Click");
                Assert.Equal(5, ((PDaqTCD)host.Main.RestoreConfigFromDB("New Test Configuration 1")).PCC.Sensors.Count);

                host.Start(lite: true);
                PDaqTestConfigManager manager = host.Main.ConfigPane.ConfigManager;
                ListView list = Drive.Field<ListView>(manager, "listViewConfigs");
                foreach (ListViewItem item in list.Items)
                    item.Selected = item.Text == "New Test Configuration 1";
                Drive.AnswerMessageBox(DialogResult.OK);
                Drive.AnswerMessageBox(DialogResult.OK);
                Drive.Click(manager, "doneButton_Click");
                Assert.Same(manager, host.Main.ConfigPane.CurrentPane);
            }
        }
    }
}
