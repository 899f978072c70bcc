using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base;
using DF;
using Xunit;

namespace PDaqTest.Tests
{
    [Collection("UI")]
    public class RunTests
    {
        /// <summary>A configuration with the given sensors and tasks, made in the manager and the editor, then Start Test.</summary>
        static PDaqTestRun StartTest(Host host, SensorBase[] sensors, params PDaqTaskSettings[] tasks)
        {
            PDaqTestConfigManager manager = host.Main.ConfigPane.ConfigManager;
            Drive.Click(manager, "toolStripNewButton_Click");
            ListView list = Drive.Field<ListView>(manager, "listViewConfigs");
            foreach (ListViewItem item in list.Items)
                item.Selected = item.Text == "New Test Configuration 1";
            Drive.Click(manager, "doneButton_Click");
            PDaqTestConfigEditor editor = host.Main.ConfigPane.ConfigEditor;
            SubjectOperatorPane people = Drive.Field<SubjectOperatorPane>(editor, "subjectOperatorPane");
            people.SubjectSelector.SelectedUser = new PersonRecord { Name = "Subject A" };
            people.OperatorSelector.SelectedUser = new PersonRecord { Name = "Operator B" };
            foreach (SensorBase s in sensors)
            {
                try { Drive.Call(editor, "AddSensor", s); }
                catch (System.Reflection.TargetInvocationException e) when (e.InnerException is TypeLoadException) { }
            }
            foreach (PDaqTaskSettings t in tasks)
            {
                t.Name = host.Main.TCD.PDaqTasks.MakeUniqueName(t.Name ?? t.GetType().Name, null);
                host.Main.TCD.PDaqTasks.Add(t);
            }
            Drive.Field<ProtocolDetailsPane>(editor, "protocolDetailsPane").PopulateUI();
            Drive.Click(editor, "buttonNext_Click");
            return host.Main.ConfigPane.TestRunPane;
        }

        static string Csv(params double[][] columns)
        {
            string path = Path.Combine(Path.GetTempPath(), "pdaq-samples-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(path, Enumerable.Range(0, columns[0].Length).Select(i => string.Join(",", columns.Select(c => c[i].ToString(System.Globalization.CultureInfo.InvariantCulture)))));
            return path;
        }

        [Fact]
        public void PlotAndStoreStoresTheSuppliedSamples()
        {
            double[] emg = Enumerable.Range(0, 4000).Select(i => Math.Sin(i / 10.0)).ToArray();
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, Csv(emg, new double[4000], new double[4000], new double[4000]));
            using (Host host = new Host())
            {
                SensorTrignoDefault sensor = new SensorTrignoDefault();
                PDaqSimplePlotTaskSettings plot = new PDaqSimplePlotTaskSettings { RunTime = 1 };
                plot.SensorsForOperator.Add(sensor);
                plot.PerSensorData = new SensorSettingsDictionary { { "Wireless EMG + ACC", new PerSensorSettingsDictionary { { "AudioOutput", false }, { "EKGHeartRate", false }, { "RmsOverlay", true }, { "EmgOnly", true }, { "AccOnly", false } } } };
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, plot);
                runPane.RunTaskAt(0);
                Application.DoEvents();
                var runner = (PDaqTaskRun.PDaqTaskRunner)host.Main.ConfigPane.CurrentPane;
                Drive.Field<Button>(runner, "buttonStart").PerformClick();
                Assert.True(DFController.Get().DataFlowing);
                DFController.Get().DeliverFrames(5000);
                for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.False(DFController.Get().DataFlowing);
                DBDataset ds = DB.Get().All<DBDataset>().Single();
                const string emgName = "Wireless EMG + ACC: EMG";
                Assert.Equal(emg.Take(2000).Select(v => (float)v), ds.Channels[emgName]);
                for (int i = 249; i < 2000; i += 97)
                    Assert.Equal(Math.Sqrt(emg.Skip(i - 249).Take(250).Average(v => v * v)), ds.Channels[emgName + ".rms"][i], 4);
                DBRepRun rep = DB.Get().All<DBRepRun>().Single();
                Assert.Equal(rep.Key, ds.RepRunLink);
                Assert.Equal(DB.Get().All<DBSetRun>().Single().Key, rep.ForSetRunLink);
                Assert.Equal(host.Main.TestRun.Key, ds.TestRunLink);
            }
        }
    }
}
