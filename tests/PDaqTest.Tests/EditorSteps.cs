using System.Windows.Forms;
using DF;

namespace PDaqTest.Tests
{
    /// <summary>The steps a person takes in the configuration manager and editor that several test classes share.</summary>
    public static class EditorSteps
    {
        /// <summary>New in the manager, then Load and Edit, as a person does.</summary>
        public static PDaqTestConfigEditor NewAndEdit(Host host)
        {
            PDaqTestConfigManager manager = host.Main.ConfigPane.ConfigManager;
            Drive.Click(manager, "toolStripNewButton_Click");
            ListView list = Drive.Field<ListView>(manager, "listViewConfigs");
            foreach (ListViewItem item in list.Items)
                item.Selected = item.Text == "New Test Configuration 1";
            Drive.Click(manager, "doneButton_Click");
            return host.Main.ConfigPane.ConfigEditor;
        }

        /// <summary>Adds the sensor as "Add a sensor..." does; the editor then shows the sensor's details pane (empty under Mono).</summary>
        public static void AddSensor(PDaqTestConfigEditor editor, SensorBase sensor)
        {
            Drive.Call(editor, "AddSensor", sensor);
            Application.DoEvents();
        }
    }
}
