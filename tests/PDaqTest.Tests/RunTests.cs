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

        /// <summary>Lets the window work until <paramref name="done"/> holds, for at most <paramref name="seconds"/>.</summary>
        static bool Until(Func<bool> done, double seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            return done();
        }

        static PDaqTaskRun.PDaqTaskRunner Runner(Host host) { return host.Main.ConfigPane.CurrentPane as PDaqTaskRun.PDaqTaskRunner; }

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
    
        [Fact]
        public void SignalPreviewStartsByItselfAndShowsOnlyTheFeedbackSensorsEmg()
        {
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, null);
            using (Host host = new Host(lite: false))
            {
                SensorTrignoDefault sensor = new SensorTrignoDefault();
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor, new SensorTrignoDefault() },
                    new PDaqSetupMonitoringTaskSettings { SensorForFeedback = sensor, OperatorPlotStyle = PDaqSetupMonitoringTaskSettings.PlotStyle.RMS });
                runPane.RunTaskAt(0);
                Assert.False(DFController.Get().DataFlowing);
                Assert.True(Until(() => DFController.Get().DataFlowing, 6));
                Assert.Equal(new[] { "Wireless EMG + ACC: EMG" }, DFController.Get().CDPList.Select(p => p.Name));
                Assert.IsType<FilterSlidingRMS>(DFController.Get().CDPList[0].InputFilterStackBlock.FilterInstances.Single());
                Drive.Field<Button>(Runner(host), "buttonStop").PerformClick();
                Assert.True(Until(() => sensor.Chans.All(c => c.Active)));
            }
        }
    
        [Fact]
        public void OffsetCompensationListsMeanAndDeviationAndSaveCorrectsLaterSamples()
        {
            // 50 in the first second, then 9 and 11 in turn: mean 10, deviation 1 over 1 to 2 s.
            double[] force = Enumerable.Range(0, 4000).Select(i => i < 2000 ? 50.0 : 10 + (i % 2 == 0 ? -1 : 1)).ToArray();
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, Csv(force));
            using (Host host = new Host())
            {
                SensorForce sensor = new SensorForce();
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, new PDaqOffsetCompensateTaskSettings());
                runPane.RunTaskAt(0);
                Assert.True(Until(() => DFController.Get().DataFlowing, 6));
                DFController.Get().DeliverFrames(5000);
                PDaqTaskRun.OffsetCompensateCtrl ctrl = Drive.Field<PDaqTaskRun.OffsetCompensateCtrl>(Runner(host), "m_mainCtrl");
                ListView list = Drive.Field<ListView>(ctrl, "listViewChannels");
                Assert.True(Until(() => list.Items.Count == 1));
                Assert.Equal(new[] { "10 N", "1 N" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(i => i.Text));

                ctrl.ButtonSave.PerformClick();
                Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                DFController.Get().DeliverFrames(5000);
                Assert.True(Until(() => list.Items.Count == 1 && list.Items[0].SubItems[1].Text == "0 N"));
                Assert.Equal(40f, DB.Get().All<DBDataset>().Last().Channels.Values.Single()[0]);

                ctrl.ButtonReset.PerformClick();
                Assert.Equal(0, DFController.Get().DFStorageManagerBlock.GetSTMChanForCDP(DFController.Get().CDPList[0]).OriginChannel.ExternalOffset);
            }
        }
    
        [Fact]
        public void MvcIsThePeakRmsAroundTheMarkersLessTheOffset()
        {
            // 0.1 at rest, a burst of amplitude 2 from 3 s to 4 s.
            double[] emg = Enumerable.Range(0, 22000).Select(i => i >= 6000 && i < 8000 ? 2 * Math.Sin(i / 5.0) : 0.1).ToArray();
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, Csv(emg));
            using (Host host = new Host())
            {
                SensorEMG sensor = new SensorEMG();
                var mvc = new PDaqAcquireMvcRmsTaskSettings { SensorForFeedback = sensor, NumberOfAttempts = 1, AttemptTime = 1 };
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, mvc);
                runPane.RunTaskAt(0);
                Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                DFController.Get().DeliverFrames(22000);
                Assert.True(Until(() => mvc.AcquiredMvcValue != null));

                double[] rms = Enumerable.Range(0, 22000).Select(i => Math.Sqrt(emg.Skip(Math.Max(0, i - 249)).Take(Math.Min(250, i + 1)).Average(v => v * v))).ToArray();
                double offset = emg.Average();
                Assert.Equal(offset, mvc.AcquiredMvcOffset.Value, 3);
                Assert.Equal(rms.Max() - offset, mvc.AcquiredMvcValue.Value, 3);
                Assert.Equal(mvc.AcquiredMvcValue.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")), host.Main.RepRun.Props["MVC"]);
                Assert.False(mvc.ManuallyEnteredMVC);
            }
        }

        [Fact]
        public void MvcAttemptsPauseTheFlowInTheRestAndNextMvcResumesIt()
        {
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, null);
            using (Host host = new Host())
            {
                SensorEMG sensor = new SensorEMG();
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, new PDaqAcquireMvcRmsTaskSettings { SensorForFeedback = sensor, NumberOfAttempts = 2 });
                runPane.RunTaskAt(0);
                var runner = Runner(host);
                Drive.Field<Button>(runner, "buttonStart").PerformClick();
                DFController.Get().DeliverFrames(100);
                object countdown = Drive.Field<object>(runner, "countdownLabelOperator");
                Button nextMvc = Drive.Field<Button>(runner, "buttonCustomAction");
                for (int step = 0; step < 3; step++)   // get ready, contract, rest: paused 5 s into the rest
                    Drive.Call(runner, "countdownLabelOperator_CountdownDone", countdown, EventArgs.Empty);
                Assert.True(DFController.Get().Paused);
                Assert.True(DFController.Get().DataFlowing);
                Assert.True(nextMvc.Enabled);

                nextMvc.PerformClick();
                Assert.False(DFController.Get().Paused);
                Assert.False(nextMvc.Enabled);
            }
        }

        [Fact]
        public void FixedTargetForceTakesTheTypedMvcAsksAgainWhenNothingParsesAndClearMvcEmptiesIt()
        {
            using (Host host = new Host())
            {
                SensorForce sensor = new SensorForce();
                var fixedMvc = new PDaqFixedMVCTaskSettings { SensorForFeedback = sensor };
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, fixedMvc);
                int asked = 0;
                Drive.Answer<UIHelpers.DialogGetMVC>(d =>
                {
                    asked++;
                    d.MvcValueText = "abc"; d.MvcOffsetText = "";
                    Drive.Answer<UIHelpers.DialogGetMVC>(d2 => { asked++; d2.MvcValueText = "250"; d2.MvcOffsetText = "1.5"; });
                });
                runPane.RunTaskAt(0);
                Assert.Equal(2, asked);
                Assert.Equal(250f, fixedMvc.AcquiredMvcValue);
                Assert.Equal(1.5f, fixedMvc.AcquiredMvcOffset);
                Assert.True(fixedMvc.Completed);

                Drive.Answer<UIHelpers.DialogGetMVC>(d => { }, DialogResult.Cancel);
                runPane.RunTaskAt(0);
                Assert.Null(fixedMvc.AcquiredMvcValue);
                Assert.Equal(0, host.Main.TCD.CurrentTaskIndex);

                fixedMvc.AcquiredMvcValue = 3;
                Drive.Field<PDaqUI.ProtocolSequenceView>(runPane, "protocolSequenceView").SelectedIndex = 0;
                Drive.Click(runPane, "clearMVCToolStripMenuItem_Click");
                Assert.Null(fixedMvc.AcquiredMvcValue);
                Assert.False(fixedMvc.Completed);
            }
        }
    }
}
