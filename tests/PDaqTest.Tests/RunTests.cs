/*
 * Runs configurations from the editor through the task list and checks each kind of task against
 * samples fed into the data flow. StartTest builds a configuration with sensors and tasks and
 * presses Next to reach the run pane. RunTaskAt then opens a task runner, which Runner reads back
 * from ConfigPane.CurrentPane. Samples come from a CSV file named by an environment variable that
 * InputSubsystemBase reads, and DeliverFrames pushes them through. Until pumps the message loop
 * while timers and the flow finish. SlidingRms recomputes the RMS the tasks should produce, so the
 * stored or fed values can be compared to it.
 */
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
            // NewAndEdit creates a configuration and opens it in the editor. The subject and
            // operator are set on the selectors as the editor's pane would set them.
            PDaqTestConfigEditor editor = EditorSteps.NewAndEdit(host);
            SubjectOperatorPane people = Drive.Field<SubjectOperatorPane>(editor, "subjectOperatorPane");
            people.SubjectSelector.SelectedUser = new PersonRecord { Name = "Subject A" };
            people.OperatorSelector.SelectedUser = new PersonRecord { Name = "Operator B" };
            foreach (SensorBase s in sensors)
                EditorSteps.AddSensor(editor, s);
            foreach (PDaqTaskSettings t in tasks)
            {
                // Every task gets a unique name, based on its own Name or, if none is set, its
                // type name, so two tasks of the same kind do not clash.
                t.Name = host.Main.TCD.PDaqTasks.MakeUniqueName(t.Name ?? t.GetType().Name, null);
                host.Main.TCD.PDaqTasks.Add(t);
            }
            // Selecting the protocol node and calling PopulateUI lets the editor show the tasks
            // that were added directly to TCD before Next is pressed.
            Drive.Field<TreeView>(editor, "treeView1").SelectedNode = Drive.Field<TreeNode>(editor, "protocol");
            Drive.Field<ProtocolDetailsPane>(editor, "protocolDetailsPane").PopulateUI();
            // The test run name dialog is accepted unchanged, and Next then opens the run pane.
            Drive.Answer<UIHelpers.DialogGetTestRunName>(d => { });
            Drive.Click(editor, "buttonNext_Click");
            return host.Main.ConfigPane.TestRunPane;
        }

        /// <summary>Lets the window work until <paramref name="done"/> holds, for at most <paramref name="seconds"/>.</summary>
        static bool Until(Func<bool> done, double seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // Pumps messages every 10 ms, so that WinForms timers and posted updates can run. It
            // returns a last check of done, so a condition that becomes true right at the deadline
            // still passes.
            while (!done() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            return done();
        }

        /// <summary>
        /// Null when the current pane is not a task runner, for example after the task has closed.
        /// </summary>
        static PDaqTaskRun.PDaqTaskRunner Runner(Host host) { return host.Main.ConfigPane.CurrentPane as PDaqTaskRun.PDaqTaskRunner; }

        /// <summary>RMS over the last <paramref name="width"/> samples (fewer at the start), as a sliding RMS filter gives it.</summary>
        static double[] SlidingRms(double[] x, int width)
        {
            // For sample i the window starts at max(0, i − width + 1) and holds min(width, i + 1)
            // samples. With width 250, i = 0 averages x0² alone, and i = 300 averages samples 51
            // to 300.
            return Enumerable.Range(0, x.Length).Select(i => Math.Sqrt(x.Skip(Math.Max(0, i - width + 1)).Take(Math.Min(width, i + 1)).Average(v => v * v))).ToArray();
        }

        static string Csv(params double[][] columns)
        {
            string path = Path.Combine(Path.GetTempPath(), "pdaq-samples-" + Guid.NewGuid().ToString("N") + ".csv");
            // Writes one row per sample with the columns side by side, using the invariant culture
            // so decimals always use a point. All columns must be at least as long as the first.
            // The file gets a unique name in the temp folder.
            File.WriteAllLines(path, Enumerable.Range(0, columns[0].Length).Select(i => string.Join(",", columns.Select(c => c[i].ToString(System.Globalization.CultureInfo.InvariantCulture)))));
            return path;
        }

        [Fact]
        public void PlotAndStoreStoresTheSuppliedSamples()
        {
            double[] emg = Enumerable.Range(0, 4000).Select(i => Math.Sin(i / 10.0)).ToArray();
            // Four columns feed the Trigno sensor's channels; only the first, the EMG channel,
            // carries the sine.
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, Csv(emg, new double[4000], new double[4000], new double[4000]));
            using (Host host = new Host())
            {
                SensorTrignoDefault sensor = new SensorTrignoDefault();
                PDaqSimplePlotTaskSettings plot = new PDaqSimplePlotTaskSettings { RunTime = 1 };
                plot.SensorsForOperator.Add(sensor);
                // Keyed by the sensor's name: the RMS overlay is on and only EMG is plotted, which
                // is what makes the ".rms" channel below appear.
                plot.PerSensorData = new SensorSettingsDictionary { { "Wireless EMG + ACC", new PerSensorSettingsDictionary { { "AudioOutput", false }, { "EKGHeartRate", false }, { "RmsOverlay", true }, { "EmgOnly", true }, { "AccOnly", false } } } };
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, plot);
                runPane.RunTaskAt(0);
                Application.DoEvents();
                var runner = (PDaqTaskRun.PDaqTaskRunner)host.Main.ConfigPane.CurrentPane;
                Drive.Field<Button>(runner, "buttonStart").PerformClick();
                // Start sets the flow going at once. One second of run time then stops it by
                // itself, and the 20 pumped cycles give it time to finish and store.
                Assert.True(DFController.Get().DataFlowing);
                DFController.Get().DeliverFrames(5000);
                for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.False(DFController.Get().DataFlowing);
                DBDataset ds = DB.Get().All<DBDataset>().Single();
                const string emgName = "Wireless EMG + ACC: EMG";
                // With RunTime 1 exactly 2000 samples are stored, the first 2000 supplied, cast to
                // float; the print test shows a nominal rate of 2000 Hz.
                Assert.Equal(emg.Take(2000).Select(v => (float)v), ds.Channels[emgName]);
                double[] rms = SlidingRms(emg.Take(2000).ToArray(), 250);
                // Checks every 97th sample of the stored RMS against a 250-sample sliding RMS, to
                // 4 decimal places.
                for (int i = 0; i < 2000; i += 97)
                    Assert.Equal(rms[i], ds.Channels[emgName + ".rms"][i], 4);
                DBRepRun rep = DB.Get().All<DBRepRun>().Single();
                // The dataset links to its rep run, the rep run to the only set run, and the
                // dataset to the current test run.
                Assert.Equal(rep.Key, ds.RepRunLink);
                Assert.Equal(DB.Get().All<DBSetRun>().Single().Key, rep.ForSetRunLink);
                Assert.Equal(host.Main.TestRun.Key, ds.TestRunLink);
            }
        }
    
        [Fact]
        public void TheTaskListShowsItsButtonsAtTheirDesignedHeight()
        {
            using (Host host = new Host())
            {
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { new SensorEMG() }, new PDaqTestExportTaskSettings());
                // 62 px is the height expected for the run-step button.
                Assert.Equal(62, Drive.Field<Control>(runPane, "descriptiveButtonRunStep").Height);
            }
        }

        [Fact]
        public void PlotAndStoreOfATetheredSensorWithPlotOptionsBuildsItsPlot()
        {
            using (Host host = new Host())
            {
                SensorEMG sensor = new SensorEMG();
                var plot = new PDaqSimplePlotTaskSettings { RunTime = 1 };
                plot.SensorsForOperator.Add(sensor);
                // What the plot options dialog of a tethered EMG sensor leaves.
                plot.PerSensorData = new SensorSettingsDictionary { { "EMG", new PerSensorSettingsDictionary { { "AudioOutput", false }, { "EKGHeartRate", false }, { "RmsOverlay", false }, { "PlotAll", true }, { "LogOnly", false } } } };
                StartTest(host, new SensorBase[] { sensor }, plot).RunTaskAt(0);
                // Only one plot path, "EMG", is built from these tethered plot options.
                Assert.Equal(new[] { "EMG" }, DFController.Get().CDPList.Select(p => p.Name));
            }
        }

        [Fact]
        public void APlotColumnIsMaximisedFromItsMenuAndTheColumnsAreMadeEqualAgain()
        {
            using (Host host = new Host())
            {
                SensorTrignoDefault sensor = new SensorTrignoDefault();
                var plot = new PDaqSimplePlotTaskSettings { RunTime = 1, OperatorPlotColumns = 2 };
                plot.SensorsForOperator.Add(sensor);
                StartTest(host, new SensorBase[] { sensor }, plot).RunTaskAt(0);
                // With two plot columns the plot area holds a SplitContainer; the second column's
                // context menu maximises it with item 0, which collapses Panel1, and makes the
                // columns equal again with item 1.
                SplitContainer columns = (SplitContainer)Drive.Field<Panel>(Runner(host), "panelOperatorPlotArea").Controls[0];
                ContextMenuStrip menu = columns.Panel2.Controls[0].ContextMenuStrip;
                menu.Items[0].PerformClick();
                Assert.True(columns.Panel1Collapsed);
                menu.Items[1].PerformClick();
                Assert.False(columns.Panel1Collapsed);
            }
        }

        [Fact]
        public void SignalPreviewStartsByItselfAndShowsOnlyTheFeedbackSensorsEmg()
        {
            // No CSV is set here, and the host is not lite, so the samples come from the input
            // subsystem's own source.
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, null);
            using (Host host = new Host(lite: false))
            {
                SensorTrignoDefault sensor = new SensorTrignoDefault();
                var plot = new PDaqSimplePlotTaskSettings { RunTime = 1 };
                plot.SensorsForOperator.Add(sensor);
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor, new SensorTrignoDefault() },
                    new PDaqSetupMonitoringTaskSettings { SensorForFeedback = sensor, OperatorPlotStyle = PDaqSetupMonitoringTaskSettings.PlotStyle.RMS }, plot);
                runPane.RunTaskAt(0);
                // The preview starts the flow by itself, not at once but within 6 s.
                Assert.False(DFController.Get().DataFlowing);
                Assert.True(Until(() => DFController.Get().DataFlowing, 6));
                // Of the two Trigno sensors only the feedback sensor's EMG gets a path, and its
                // single input filter is a sliding RMS.
                Assert.Equal(new[] { "Wireless EMG + ACC: EMG" }, DFController.Get().CDPList.Select(p => p.Name));
                Assert.IsType<FilterSlidingRMS>(DFController.Get().CDPList[0].InputFilterStackBlock.FilterInstances.Single());
                Drive.Field<Button>(Runner(host), "buttonStop").PerformClick();
                // After Stop, every channel of the feedback sensor is active again.
                Assert.True(Until(() => sensor.Chans.All(c => c.Active)));
                // "Data is not saved": the preview's dataset is made, but holds no samples; the next task's are stored.
                Assert.Empty(DB.Get().All<DBDataset>().Single().Channels);
                runPane.RunTaskAt(1);
                Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                DFController.Get().DeliverFrames(5000);
                Assert.True(Until(() => !DFController.Get().DataFlowing));
                // Task 1 stores its full second, 2000 samples, into the last dataset.
                Assert.Equal(2000, DB.Get().All<DBDataset>().Last().Channels.Values.First().Count);
            }
        }

        [Fact]
        public void SignalPreviewOfALogOnlyFeedbackSensorOpensWithoutPlots()
        {
            using (Host host = new Host())
            {
                SensorTrignoDefault sensor = new SensorTrignoDefault();
                var preview = new PDaqSetupMonitoringTaskSettings { SensorForFeedback = sensor };
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, preview);
                // Set after StartTest and before the task runs, so that the runner reads LogOnly
                // for the feedback sensor. It then opens with no plot paths at all.
                preview.PerSensorData = new SensorSettingsDictionary { { sensor.UserAssignedName, new PerSensorSettingsDictionary { { "LogOnly", true } } } };
                runPane.RunTaskAt(0);
                Assert.IsType<PDaqTaskRun.PDaqSetupMonitoringTR>(Runner(host));
                Assert.Empty(DFController.Get().CDPList);
            }
        }
    
        [Fact]
        public void OffsetCompensationListsMeanAndDeviationAndSaveCorrectsLaterSamples()
        {
            // 50 in the first second, then 9 and 11 in turn: mean 10, deviation 1 over 1 to 2 s.
            double[] force = Enumerable.Range(0, 4000).Select(i => i < 2000 ? 50.0 : 10 + (i % 2 == 0 ? -1 : 1)).ToArray();
            // The sensor has one channel, so the CSV has one column.
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, Csv(force));
            using (Host host = new Host())
            {
                SensorForce sensor = new SensorForce();
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, new PDaqOffsetCompensateTaskSettings());
                runPane.RunTaskAt(0);
                // Offset compensation starts the flow by itself, within 6 s.
                Assert.True(Until(() => DFController.Get().DataFlowing, 6));
                DFController.Get().DeliverFrames(5000);
                PDaqTaskRun.OffsetCompensateCtrl ctrl = Drive.Field<PDaqTaskRun.OffsetCompensateCtrl>(Runner(host), "m_mainCtrl");
                ListView list = Drive.Field<ListView>(ctrl, "listViewChannels");
                Assert.True(Until(() => list.Items.Count == 1));
                // The sub-items after the channel name are the mean and the deviation. The test's
                // own comment places the measurement over 1 to 2 s, where the samples alternate 9
                // and 11: mean 10 N, deviation 1 N.
                Assert.Equal(new[] { "10 N", "1 N" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(i => i.Text));

                // Save keeps the offset of 10, and the next run subtracts it.
                ctrl.ButtonSave.PerformClick();
                Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                DFController.Get().DeliverFrames(5000);
                Assert.True(Until(() => list.Items.Count == 1 && list.Items[0].SubItems[1].Text == "0 N"));
                // The CSV starts again at 50, and the first stored sample is 50 − 10 = 40.
                Assert.Equal(40f, DB.Get().All<DBDataset>().Last().Channels.Values.Single()[0]);

                ctrl.ButtonReset.PerformClick();
                // Reset puts the channel's external offset, as seen through the storage manager,
                // back to 0.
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
                // AcquiredMvcValue stays null until the attempt has been evaluated, so the test
                // waits for it.
                Assert.True(Until(() => mvc.AcquiredMvcValue != null));

                double[] rms = SlidingRms(emg, 250);
                // The expected offset is the mean of every supplied sample, and the MVC is the
                // highest 250-sample RMS less that offset.
                double offset = emg.Average();
                Assert.Equal(offset, mvc.AcquiredMvcOffset.Value, 3);
                Assert.Equal(rms.Max() - offset, mvc.AcquiredMvcValue.Value, 3);
                // The value is also written to the rep run's "MVC" property, formatted in the
                // en-US culture.
                Assert.Equal(mvc.AcquiredMvcValue.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")), host.Main.RepRun.Props["MVC"]);
                Assert.False(mvc.ManuallyEnteredMVC);

                TimeAxis axis = Drive.Field<TimeAxis>(Runner(host), "mOperTimeAxis");
                axis.UserMoveMarker(axis.LM, new Utilities.SampleTime(0));
                // Markers at samples 0 and 2000 cover only the constant 0.1, whose RMS is 0.1, so
                // the MVC becomes 0.1 minus the same offset.
                axis.UserMoveMarker(axis.RM, new Utilities.SampleTime(2000));   // the rest before the burst
                Assert.Equal(0.1 - offset, mvc.AcquiredMvcValue.Value, 3);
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
                // Each call stands for one countdown ending. After the third, the flow is paused
                // in the rest but still counts as flowing, and Next MVC is enabled.
                for (int step = 0; step < 3; step++)   // get ready, contract, rest: paused 5 s into the rest
                    Drive.Call(runner, "countdownLabelOperator_CountdownDone", countdown, EventArgs.Empty);
                Assert.True(DFController.Get().Paused);
                Assert.True(DFController.Get().DataFlowing);
                Assert.True(nextMvc.Enabled);

                // Next MVC resumes the flow and is disabled again until the next rest.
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
                // Each answer registers the answer for the next dialog from inside its own
                // handler, so the three dialogs get their answers in turn. "abc" does not parse
                // and "x" does not parse, so the dialog is shown again until both fields parse.
                Drive.Answer<UIHelpers.DialogGetMVC>(d =>
                {
                    asked++;
                    d.MvcValueText = "abc"; d.MvcOffsetText = "";
                    Drive.Answer<UIHelpers.DialogGetMVC>(d2 =>
                    {
                        asked++;
                        d2.MvcValueText = "250"; d2.MvcOffsetText = "x";
                        // The third answer sets only the offset, and the value asserted afterwards
                        // is still 250.
                        Drive.Answer<UIHelpers.DialogGetMVC>(d3 => { asked++; d3.MvcOffsetText = "1.5"; });
                    });
                });
                runPane.RunTaskAt(0);
                Assert.Equal(3, asked);
                Assert.Equal(250f, fixedMvc.AcquiredMvcValue);
                Assert.Equal(1.5f, fixedMvc.AcquiredMvcOffset);
                Assert.True(fixedMvc.Completed);

                // Cancelling clears the MVC, leaves the task not completed and keeps the current
                // task at 0.
                Drive.Answer<UIHelpers.DialogGetMVC>(d => { }, DialogResult.Cancel);
                runPane.RunTaskAt(0);
                Assert.Null(fixedMvc.AcquiredMvcValue);
                Assert.Equal(0, host.Main.TCD.CurrentTaskIndex);
                Assert.False(fixedMvc.Completed);

                fixedMvc.AcquiredMvcValue = 3;
                // Clear MVC acts on the task selected in the sequence view, here task 0.
                Drive.Field<PDaqUI.ProtocolSequenceView>(runPane, "protocolSequenceView").SelectedIndex = 0;
                Drive.Click(runPane, "clearMVCToolStripMenuItem_Click");
                Assert.Null(fixedMvc.AcquiredMvcValue);
                Assert.False(fixedMvc.Completed);
            }
        }
    
        /// <summary>An EMG sensor, an MVC (EMG RMS) task that has acquired an MVC of 2 with offset 0.1, and the
        /// feedback task normalised to it; the samples of the EMG sensor are <paramref name="emg"/>.</summary>
        static PDaqTestRun StartFeedbackTest(Host host, double[] emg, PDaqTaskSettings feedback, SubjectSensorSettingsList subject, SensorList operatorSensors, out PDaqAcquireMvcTaskSettings mvc)
        {
            // The feedback task gets the MVC task's sensor both for the subject, normalised
            // against the MVC, and for the operator; the MVC task is task 0 and the feedback task
            // is task 1.
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, Csv(emg));
            SensorEMG sensor = new SensorEMG();
            mvc = new PDaqAcquireMvcRmsTaskSettings { SensorForFeedback = sensor };
            subject.Add(new SubjectSensorSettings { Sensor = sensor, UseNormalization = true, MVCSettings = mvc });
            operatorSensors.Add(sensor);
            PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, mvc, feedback);
            // Setting the values after StartTest stands in for an MVC task that already ran, so
            // task 1 can be started directly.
            mvc.AcquiredMvcValue = 2;   // as the MVC task, run first, leaves them
            mvc.AcquiredMvcOffset = 0.1f;
            return runPane;
        }

        static float[] Output(string pathName)
        {
            // Samples of the output channel on the one path named pathName; Single throws if no
            // path or more than one has that name.
            return DFController.Get().DFOutputManagerBlock.GetOChanForCDP(DFController.Get().CDPList.Single(p => p.Name == pathName)).Samples.ToArray();
        }

        [Fact]
        public void BarFeedbackAsksForAnMvcTypedByHandAndFeedsTheBarWithTheNormalisedRms()
        {
            // The amplitude rises linearly from 0.5 to 2.5 over the 4000 samples, so the RMS, and
            // with it the bar, climbs during the run.
            double[] emg = Enumerable.Range(0, 4000).Select(i => (i / 2000.0 + 0.5) * Math.Sin(i / 7.0)).ToArray();
            using (Host host = new Host())
            {
                var bar = new PDaqBarFeedbackTaskSettings { RunTime = 2, TargetContraction = 50 };
                PDaqAcquireMvcTaskSettings mvc;
                PDaqTestRun runPane = StartFeedbackTest(host, emg, bar, bar.SensorSettingsForSubject, bar.SensorsForOperator, out mvc);

                // With a hand-typed MVC, starting the feedback task asks for the value first.
                // Cancelling leaves the task not completed, clears the MVC and keeps the run pane
                // current.
                mvc.ManuallyEnteredMVC = true;
                Drive.Answer<UIHelpers.DialogGetMVC>(d => { }, DialogResult.Cancel);
                runPane.RunTaskAt(1);
                Assert.False(bar.Completed);
                Assert.Null(mvc.AcquiredMvcValue);
                Assert.Same(runPane, host.Main.ConfigPane.CurrentPane);

                mvc.ManuallyEnteredMVC = true;
                int asked = 0;
                Drive.Answer<UIHelpers.DialogGetMVC>(d =>
                {
                    asked++;
                    d.MvcValueText = "2"; d.MvcOffsetText = "x";
                    // The second dialog is cancelled, so the value 2 from the first, whose offset
                    // did not parse, is not kept.
                    Drive.Answer<UIHelpers.DialogGetMVC>(d2 => { asked++; }, DialogResult.Cancel);
                });
                runPane.RunTaskAt(1);
                Assert.Equal(2, asked);
                Assert.Null(mvc.AcquiredMvcValue);

                mvc.ManuallyEnteredMVC = false;
                mvc.AcquiredMvcValue = 2;
                mvc.AcquiredMvcOffset = 0.1f;
                runPane.RunTaskAt(1);
                POBarGraph graph = DFController.Get().DFOutputManagerBlock.Outputs.OfType<POBarGraph>().Single();
                // The drag bar starts at the target contraction of 50.
                Assert.Equal(50f, graph.DragBarValue);
                Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                DFController.Get().DeliverFrames(4000);
                float[] fed = Output("EMG.feedback");
                double[] rms = SlidingRms(emg, 250);
                for (int i = 0; i < 4000; i += 131)
                    Assert.Equal(100 * (rms[i] - 0.1) / 2, fed[i], 3);
            }
        }

        [Fact]
        public void ProfileTrackingDrawsTheTrajectoryAfterTheDelayBesideTheNormalisedEmgRms()
        {
            double[] emg = Enumerable.Range(0, 6000).Select(i => Math.Sin(i / 7.0)).ToArray();
            string trajectory = Path.Combine(Path.GetTempPath(), "pdaq-trajectory-" + Guid.NewGuid().ToString("N") + ".txt");
            // The header row is followed by value 10 at 0 s, 50 at 1 s and 20 at 2 s, read as a
            // piecewise linear trajectory.
            File.WriteAllLines(trajectory, new[] { "time,value", "0,10", "1,50", "2,20" });
            using (Host host = new Host())
            {
                var track = new PDaqDataCollectComplexTaskSettings { RunTime = 3, InitialDelaySec = 1, TrajectoryFile = trajectory };
                PDaqAcquireMvcTaskSettings mvc;
                PDaqTestRun runPane = StartFeedbackTest(host, emg, track, track.SensorSettingsForSubject, track.SensorsForOperator, out mvc);
                runPane.RunTaskAt(1);
                Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                DFController.Get().DeliverFrames(6000);

                float[] trace = Output("Feedback Trace");
                // Sample 1000 is 0.5 s, still within the 1 s delay, so the first value holds.
                Assert.Equal(10f, trace[1000], 3);   // held through the 1 s delay
                // Sample 3000 is 1.5 s, that is 0.5 s into the trajectory.
                Assert.Equal(30f, trace[3000], 3);   // half way from 10 to 50
                // Sample 5000 is 1.5 s into the trajectory: 50 + 0.5 × (20 − 50) = 35.
                Assert.Equal(35f, trace[5000], 3);   // half way from 50 to 20
                float[] fed = Output("EMG.feedback");
                double[] rms = SlidingRms(emg, 250);
                for (int i = 0; i < 6000; i += 131)
                    Assert.Equal(100 * (rms[i] - 0.1) / 2, fed[i], 3);

                Drive.Field<Button>(Runner(host), "buttonDone").PerformClick();
                // Done takes the trace sensor that the task added back out of the pipeline.
                Assert.DoesNotContain(host.Main.TCD.PCC.Sensors, x => x.UserAssignedName == "Feedback Trace");
            }
        }
    
        [Fact]
        public void AnalyzeExportsTheRecordedRepsToTheChosenFolderAndOpensTheFile()
        {
            // Sample i has the value i/1000, so the row at 0.5 s holds 1.
            double[] emg = Enumerable.Range(0, 2000).Select(i => i / 1000.0).ToArray();
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, Csv(emg));
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pdaq-export-" + Guid.NewGuid().ToString("N"))).FullName;
            using (Host host = new Host())
            {
                SensorEMG sensor = new SensorEMG();
                var plot = new PDaqSimplePlotTaskSettings { RunTime = 1 };
                plot.SensorsForOperator.Add(sensor);
                var analyze = new PDaqTestExportTaskSettings();
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, plot, analyze);
                // Reversing puts Analyze first and makes Validate report it; reversing again
                // restores the order before the run.
                host.Main.TCD.PDaqTasks.Reverse();
                Assert.Equal(new[] { analyze.Name + " must be the last task in the workflow." }, analyze.Validate(host.Main));
                host.Main.TCD.PDaqTasks.Reverse();

                runPane.RunTaskAt(0);
                Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                DFController.Get().DeliverFrames(2000);
                // Waits until the plot task has finished recording, or until its runner has
                // closed.
                Assert.True(Until(() => Runner(host) == null || DFController.Get().ReadyToPlay));
                Drive.Field<Button>(Runner(host), "buttonDone").PerformClick();

                // RunTaskAt shows the folder dialog modally. The timer runs inside that modal loop
                // and cancels the first visible modal form it finds, then disposes itself.
                Timer cancel = new Timer { Interval = 50 };
                cancel.Tick += (o, e) =>
                {
                    Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible);
                    if (f == null) return;
                    cancel.Dispose();
                    f.DialogResult = DialogResult.Cancel;
                };
                cancel.Start();
                runPane.RunTaskAt(1);
                Assert.False(analyze.Completed);
                // Cancelling the folder choice leaves Analyze not completed and keeps it as the
                // current task.
                Assert.Equal(1, host.Main.TCD.CurrentTaskIndex);

                Timer answer = new Timer { Interval = 50 };
                answer.Tick += (o, e) =>
                {
                    Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible);
                    if (f == null) return;
                    answer.Dispose();
                    // Reaches the FolderBrowserDialog through the hosting form's non-public
                    // "owner" field, sets the export folder and confirms.
                    var dialog = (FolderBrowserDialog)f.GetType().GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
                    dialog.SelectedPath = folder;
                    f.DialogResult = DialogResult.OK;
                };
                answer.Start();
                runPane.RunTaskAt(1);
                string file = Path.Combine(folder, host.Main.TestRun.Name + ".csv");
                // The export is named after the test run and opened through Utilities, which
                // records the path in OpenedFiles.
                Assert.Equal(file, Utilities.Utilities.OpenedFiles.Last());
                string[] lines = File.ReadAllLines(file);
                Assert.Equal("time_s,EMG", lines[1]);
                Assert.Equal(2002, lines.Length);
                Assert.Equal("0.5,1", lines[1002]);
            }
        }
    
        [Fact]
        public void OneBreadcrumbBackFromTheTaskListAfterFixedTargetForceGoesBackToTheEditorOnly()
        {
            using (Host host = new Host())
            {
                SensorForce sensor = new SensorForce();
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, new PDaqFixedMVCTaskSettings { SensorForFeedback = sensor });
                // The MVC dialog is answered with values that parse, so the fixed-target task
                // completes at once and the run pane stays behind it.
                Drive.Answer<UIHelpers.DialogGetMVC>(d => { d.MvcValueText = "100"; d.MvcOffsetText = "0"; });
                runPane.RunTaskAt(0);
                Drive.Field<Button>(host.Main.ConfigPane.BreadcrumbNavigator, "mBackButton").PerformClick();
                // A single Back step lands on the editor, not on an earlier pane.
                Assert.Same(host.Main.ConfigPane.ConfigEditor, host.Main.ConfigPane.CurrentPane);
            }
        }

        [Fact]
        public void AStartBeforeTheAutoStartRunsTheRepsAskedForAndNoMore()
        {
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, null);
            using (Host host = new Host())
            {
                SensorEMG sensor = new SensorEMG();
                // StartAcqImmediately starts the task on its own, and pressing Start before that
                // still runs just the one rep.
                var plot = new PDaqSimplePlotTaskSettings { RunTime = 1, StartAcqImmediately = true };
                plot.SensorsForOperator.Add(sensor);
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, plot);
                runPane.RunTaskAt(0);
                Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                DFController.Get().DeliverFrames(2000);
                // Until returning false means the flow stayed stopped for all 7 s, and only one
                // rep run was recorded.
                Assert.False(Until(() => DFController.Get().DataFlowing, 7));
                Assert.Single(DB.Get().All<DBRepRun>());
            }
        }

        [Fact]
        public void AnAbortedStartDelayDoesNotStartTheRep()
        {
            using (Host host = new Host())
            {
                SensorEMG sensor = new SensorEMG();
                var plot = new PDaqSimplePlotTaskSettings { RunTime = 1, StartDelaySec = 3 };
                plot.SensorsForOperator.Add(sensor);
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, plot);
                runPane.RunTaskAt(0);
                // The start-delay dialog is answered as aborted, so Start neither sets the flow
                // going nor creates a rep run.
                Drive.Answer<UIHelpers.StartWaitDialog>(d => d.Aborted = true, DialogResult.Cancel);
                Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                Assert.False(DFController.Get().DataFlowing);
                Assert.Empty(DB.Get().All<DBRepRun>());
            }
        }
    
        [Fact]
        public void ProfileTrackingDrawsAnAccelerometersChannelsInItsAccShades()
        {
            string trajectory = Path.Combine(Path.GetTempPath(), "pdaq-trajectory-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(trajectory, new[] { "0,10", "1,50" });
            using (Host host = new Host())
            {
                SensorTrignoAcc acc = new SensorTrignoAcc();
                var track = new PDaqDataCollectComplexTaskSettings { TrajectoryFile = trajectory };
                track.SensorsForOperator.Add(acc);
                track.SensorSettingsForSubject.Add(new SubjectSensorSettings { Sensor = acc });
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { acc }, track);
                runPane.RunTaskAt(0);
                // Takes the accelerometer's own paths, leaving out its feedback path, and the line
                // colour of each path's single strip.
                var strips = DFController.Get().CDPList.Where(p => p.Name.StartsWith(acc.UserAssignedName) && !p.Name.EndsWith(".feedback")).Select(p => p.OutputManagerBlock.Strips.Single().DP.FGLineColor);
                // Channel n, for n from 1 to 3, is drawn in MakeACCColor of the sensor's colour
                // family and n.
                Assert.Equal(new[] { 1, 2, 3 }.Select(i => Utilities.Utilities.MakeACCColor(acc.ColorFamily, i)), strips);
            }
        }

        [Fact]
        public void SensorsAfterSeventeenOnTheSecondBaseGetTheirChannelMaskBits()
        {
            using (Host host = new Host(lite: false))
            {
                // No sensor 17: the first sensor on the second base is 18, and it gets its bit too.
                SensorTrignoEmg s18 = new SensorTrignoEmg(), s19 = new SensorTrignoEmg(), s20 = new SensorTrignoEmg();
                var plot = new PDaqSimplePlotTaskSettings();
                plot.SensorsForOperator.Add(s18);
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { s18, s19, s20 }, plot);
                // The numbers are set after StartTest but before the task runs, which is when the
                // channel mask is built.
                s18.Number = 18; s19.Number = 19; s20.Number = 20;
                runPane.RunTaskAt(0);
                // Settings[1] is the second base. The low four bits must be 1110: bits 1 to 3 set
                // for sensors 18 to 20, and bit 0 clear.
                Assert.Equal(0b1110, DF.Trigno.WSSettingsManager.Get().Settings[1].AoHf & 0b1111);
                // The last two bases saved are 0 and then 1.
                Assert.Equal(new[] { 0, 1 }, DF.Trigno.WSSettingsManager.Get().SavedBases.Skip(DF.Trigno.WSSettingsManager.Get().SavedBases.Count - 2));
            }
        }
    
        [Fact]
        public void TheTaskListRunsTasksInTurnWithTheirRepsAndPromptsThenTakesTheNextSubject()
        {
            Environment.SetEnvironmentVariable(InputSubsystemBase.SamplesCsvVariable, null);
            using (Host host = new Host())
            {
                SensorEMG sensor = new SensorEMG();
                // The first task continues to the next task by itself; the second runs two 3 s
                // reps, each with one prompt at 0.5 s and a 30 s countdown after it stops.
                var first = new PDaqSimplePlotTaskSettings { RunTime = 1, ContinueToNextTaskAuto = true };
                var second = new PDaqSimplePlotTaskSettings { RunTime = 3, NumReps = 2, UseDefaultPrompts = false, CountdownAfterStop = true, CountdownAfterStopTime = TimeSpan.FromSeconds(30) };
                second.PromptList = new PDaqPromptInfoList { new PDaqPromptInfo { TimeSec = 0.5f, OperatorPromptText = "Squeeze now" } };
                first.SensorsForOperator.Add(sensor);
                second.SensorsForOperator.Add(sensor);
                PDaqTestRun runPane = StartTest(host, new SensorBase[] { sensor }, first, second);

                runPane.descriptiveButtonRunStep_Click(runPane, EventArgs.Empty);
                Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                DFController.Get().DeliverFrames(2000);
                // Waits for the automatic move to the second task's runner.
                Assert.True(Until(() => Runner(host) != null && Drive.Field<PDaqTaskSettings>(Runner(host), "mSettings") == second));

                for (int rep = 1; rep <= 2; rep++)
                {
                    Drive.Field<Button>(Runner(host), "buttonStart").PerformClick();
                    // 1500 frames are 0.75 s, past the prompt at 0.5 s.
                    DFController.Get().DeliverFrames(1500);
                    Assert.Equal("Rep " + rep + " of 2", host.Main.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Last().Text);
                    Assert.True(Until(() => Drive.Field<Label>(Runner(host), "labelOperatorPrompt").Text == "Squeeze now"));
                    // The further frames carry the rep past its 3 s, so the flow and the runner's
                    // timer stop and the countdown dialog appears.
                    DFController.Get().DeliverFrames(6000);
                    Assert.True(Until(() => !DFController.Get().DataFlowing && !Drive.Field<System.Timers.Timer>(Runner(host), "m_timer").Enabled));
                    Assert.Single(Application.OpenForms.OfType<UIHelpers.DialogCountdown>(), f => f.Visible);
                    // Clearing the prompt means the next rep's wait sees its own prompt, not the
                    // one left over from this rep.
                    Drive.Field<Label>(Runner(host), "labelOperatorPrompt").Text = "";
                }
                // One rep run from the first task plus two from the second.
                Assert.Equal(3, DB.Get().All<DBRepRun>().Count);

                Drive.Field<Button>(Runner(host), "buttonDone").PerformClick();
                var items = Drive.Field<PDaqUI.ProtocolSequenceView>(runPane, "protocolSequenceView").Items;
                Assert.All(items, i => Assert.Equal(PDaqUI.ProtocolSequenceItem.EmblemStyle.Check, i.Emblem));

                Drive.Answer<UIHelpers.DialogGetTestRunName>(d => { });
                // Next Subject creates a second test run, resets the tasks to not completed and
                // stays on the run pane.
                Drive.Click(runPane, "descriptiveButtonNextSubject_Click");
                Assert.Equal(2, DB.Get().All<DBTestRun>().Count);
                Assert.False(first.Completed);
                Assert.Same(runPane, host.Main.ConfigPane.CurrentPane);
            }
        }
    }
}
