/*
 * Drives the configuration editor's "Experiment Workflow" pane as a user would: it drops task
 * templates onto the workflow and fills in each task's settings tabs. It then checks that the
 * values land in the matching settings object in host.Main.TCD.PDaqTasks, and that the pane's
 * validation warnings appear and then clear. Workflow builds the pane, Drop appends a template at
 * the end of the sequence, and F reaches a private control by its field name. PDaqTasks indexes
 * follow drop order, so the first dropped task is 0. Each test owns one Host and disposes it when
 * it ends.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base;
using DF;
using PDaqTest.PDaqUI;
using UIHelpers;
using Xunit;
using static PDaqTest.Tests.EditorSteps;

namespace PDaqTest.Tests
{
    /// <summary>
    /// Putting this class in the "UI" collection stops xUnit from running it in parallel with the
    /// other classes in that collection, since they all drive Windows Forms controls.
    /// </summary>
    [Collection("UI")]
    public class TaskSettingsTests
    {
        /// <summary>A new configuration with these sensors, in the editor, and its "Experiment Workflow" pane shown, as a
        /// click on its tree node does.</summary>
        static ProtocolDetailsPane Workflow(Host host, params SensorBase[] sensors)
        {
            // Sensors are added before any task is dropped, so the task editors built later list
            // them; the tests pick them by index in the order they were added.
            PDaqTestConfigEditor editor = NewAndEdit(host);
            foreach (SensorBase sensor in sensors)
                AddSensor(editor, sensor);
            // Selecting the Protocol root node switches the editor to the workflow pane, and
            // DoEvents handles the pending messages before the tests use the pane.
            editor.ConfigTree.SelectedNode = editor.ConfigTree.Nodes.OfType<TCERootNode>().First(n => n.Type == TCERootNodeType.Protocol);
            Application.DoEvents();
            return editor.ProtocolDetailsPane;
        }

        /// <summary>
        /// Reads the workflow's item list through the pane's private protocolTasks field.
        /// </summary>
        static ProtocolSequenceView Sequence(ProtocolDetailsPane pane) { return Drive.Field<ProtocolSequenceView>(pane, "protocolTasks"); }

        /// <summary>Drags the template over the end of the workflow and drops it there. The new task is selected, so its
        /// settings tabs are shown; they are returned.</summary>
        static TabbedSettingsContainer Drop(ProtocolDetailsPane pane, string template)
        {
            ProtocolSequenceView view = Sequence(pane);
            // The drop point is the bottom-right client pixel, turned into screen coordinates
            // because DragEventArgs carries screen X and Y; dropping there puts the task after
            // every existing item.
            Point end = view.PointToScreen(new Point(view.ClientSize.Width - 1, view.ClientSize.Height - 1));
            // The data object holds the template name as its text, with no key state and Copy as
            // both the allowed and the chosen effect.
            DragEventArgs drag = new DragEventArgs(new DataObject(template), 0, end.X, end.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            // DragOver is raised first with the same event args, as a real drag would raise it,
            // and DragDrop follows.
            Drive.Call(pane, "protocolTasks_DragOver", view, drag);
            Drive.Call(pane, "protocolTasks_DragDrop", view, drag);
            Application.DoEvents();
            return Tabs(pane);
        }

        static TabbedSettingsContainer Tabs(ProtocolDetailsPane pane)
        {
            // The cast expects the settings view to host a TabbedSettingsContainer for the
            // selected task; it throws if the view hosts anything else.
            return (TabbedSettingsContainer)Drive.Field<TaskSettingsView>(pane, "taskSettingsView1").HostedControl;
        }

        /// <summary>The "Task Specific" tab's editor.</summary>
        static Control TaskPage(TabbedSettingsContainer tabs) { return Drive.Field<Control>(tabs, "ultraTabPageControl1").Controls[0]; }

        /// <summary>What the workflow's validation shows on the task's item (its tooltip), one line a warning.</summary>
        static string Warnings(ProtocolDetailsPane pane, int task)
        {
            // Validation runs first so that the tooltip reflects the settings just entered; the
            // tests treat an empty string as "no warnings".
            pane.ValidateProtocol();
            return Sequence(pane).Items[task].ToolTipText;
        }

        /// <summary>
        /// Shorthand for Drive.Field: reads the private field named field of o as type T.
        /// </summary>
        static T F<T>(object o, string field) { return Drive.Field<T>(o, field); }

        [Fact]
        public void SignalPreviewTakesTheFeedbackSensorPlotStyleAndRmsWindow()
        {
            using (Host host = new Host())
            {
                ProtocolDetailsPane pane = Workflow(host, new SensorEMG());
                Control page = TaskPage(Drop(pane, "Signal Preview"));
                // A freshly dropped Signal Preview has no feedback sensor, so validation warns
                // about it.
                Assert.Equal("Signal Preview does not specify a sensor for feedback", Warnings(pane, 0));

                // Index 0 is the only sensor, the EMG; plot style index 1 and window unit index 1
                // are expected below as PlotStyle.RMS and TimeUnit.Points.
                F<ComboBox>(page, "comboBoxFeedbackSensor").SelectedIndex = 0;
                F<ComboBox>(page, "comboBoxPlotStyle").SelectedIndex = 1;
                // Drive.Type is expected to report whether the box accepted the text; 0.25 should
                // then appear as RMSWindowLength.
                Assert.True(Drive.Type(F<TextBox>(page, "textBoxRMSwidth"), "0.25"));
                F<ComboBox>(page, "comboBoxWindowUnit").SelectedIndex = 1;

                // The editors write straight into the task settings object, which is PDaqTasks[0]
                // because only one task was dropped.
                var task = (PDaqSetupMonitoringTaskSettings)host.Main.TCD.PDaqTasks[0];
                Assert.Same(host.Main.TCD.PCC.Sensors[0], task.SensorForFeedback);
                Assert.Equal(PDaqSetupMonitoringTaskSettings.PlotStyle.RMS, task.OperatorPlotStyle);
                Assert.Equal(0.25, task.RMSWindowLength);
                Assert.Equal(PDaqTaskSettings.TimeUnit.Points, task.RMSWindowTimeUnit);
                Assert.Equal("", Warnings(pane, 0));
            }
        }

        [Fact]
        public void MvcEditorsTakeAttemptsSensorChannelAndRmsWindow()
        {
            using (Host host = new Host())
            {
                // Sensors are added as EMG then Force, so index 0 in a feedback box picks EMG and
                // index 1 picks Force.
                ProtocolDetailsPane pane = Workflow(host, new SensorEMG(), new SensorForce());

                Control emg = TaskPage(Drop(pane, "MVC (EMG RMS)"));
                Assert.Equal("MVC (EMG RMS) does not specify a sensor for feedback", Warnings(pane, 0));
                F<ComboBox>(emg, "comboBoxFeedbackSensor").SelectedIndex = 0;
                F<ComboBox>(emg, "comboBoxChannel").SelectedIndex = 0;
                Assert.True(Drive.Type(F<TextBox>(emg, "textBoxAttempts"), "5"));
                Assert.True(Drive.Type(F<TextBox>(emg, "textBoxAttemptTime"), "4"));
                Assert.True(Drive.Type(F<TextBox>(emg, "textBoxRestTime"), "0.5"));
                Assert.True(Drive.Type(F<TextBox>(emg, "textBoxRMSwidth"), "0.2"));
                F<ComboBox>(emg, "comboBoxWindowUnit").SelectedIndex = 1;
                var rms = (PDaqAcquireMvcRmsTaskSettings)host.Main.TCD.PDaqTasks[0];
                // All seven settings are compared in one assertion, in the order the boxes were
                // filled.
                Assert.Equal(new object[] { "EMG", 0, 5, 4, 0.5, 0.2, PDaqTaskSettings.TimeUnit.Points },
                             new object[] { rms.SensorForFeedback.UserAssignedName, rms.chanIdex, rms.NumberOfAttempts, rms.AttemptTime, rms.RestTimeMin, rms.RMSWindowLength, rms.RMSWindowTimeUnit });
                Assert.Equal("", Warnings(pane, 0));

                // Max Ref is dropped second, so it becomes PDaqTasks[1], and index 1 in its
                // feedback box picks the Force sensor.
                Control force = TaskPage(Drop(pane, "Max Ref"));
                F<ComboBox>(force, "comboBoxFeedbackSensor").SelectedIndex = 1;
                Assert.True(Drive.Type(F<TextBox>(force, "textBoxAttempts"), "2"));
                var maxRef = (PDaqAcquireMvcForceTaskSettings)host.Main.TCD.PDaqTasks[1];
                Assert.Equal("Force", maxRef.SensorForFeedback.UserAssignedName);
                Assert.Equal(2, maxRef.NumberOfAttempts);
                Assert.Equal("", Warnings(pane, 1));

                // Fixed Target Force is the third task, PDaqTasks[2], and it too gets Force for
                // feedback.
                Control fix = TaskPage(Drop(pane, "Fixed Target Force"));
                F<ComboBox>(fix, "comboBoxFeedbackSensor").SelectedIndex = 1;
                Assert.Equal("Force", ((PDaqFixedMVCTaskSettings)host.Main.TCD.PDaqTasks[2]).SensorForFeedback.UserAssignedName);
                Assert.Equal("", Warnings(pane, 2));
            }
        }

        [Fact]
        public void PlotAndStoreTakesSensorsColumnsRunTimeAndEachSensorsPlotOptions()
        {
            using (Host host = new Host())
            {
                ProtocolDetailsPane pane = Workflow(host, new SensorEMG());
                Control page = TaskPage(Drop(pane, "Plot and Store"));
                // Until a sensor is ticked for the operator plot, validation asks for at least
                // one.
                Assert.Equal("Plot and Store should specify at least one sensor on the operator plot.", Warnings(pane, 0));

                CheckedListBox sensors = F<CheckedListBox>(page, "checkedListBoxOperator");
                sensors.SetItemChecked(0, true);
                Assert.True(Drive.Type(F<TextBox>(page, "textBoxRunTime"), "30"));
                Assert.True(Drive.Type(F<TextBox>(page, "textBoxColumns"), "2"));
                // Selecting the ticked sensor tells the Plot Options button which sensor's options
                // to edit.
                sensors.SelectedIndex = 0;
                // The answer is set up before the click because the dialog opens inside the click
                // handler; it ticks Log Only, which is expected as the LogOnly entry in that
                // sensor's per-sensor data.
                Drive.Answer<PlotOptionsDialog>(d => F<CheckBox>(d, "checkBoxLogOnly").Checked = true);
                Drive.Click(page, "buttonPlotOptions_Click");

                var task = (PDaqSimplePlotTaskSettings)host.Main.TCD.PDaqTasks[0];
                Assert.Equal(new[] { "EMG" }, task.SensorsForOperator.Select(s => s.UserAssignedName));
                Assert.Equal(30, task.RunTime);
                Assert.Equal(2, task.OperatorPlotColumns);
                Assert.True((bool)task.GetPerSensorData(host.Main.TCD.PCC.Sensors[0])["LogOnly"]);
                Assert.Equal("", Warnings(pane, 0));
            }
        }

        [Fact]
        public void BarFeedbackTakesTimingSensorsNormalisationAndSubjectAxis()
        {
            using (Host host = new Host())
            {
                ProtocolDetailsPane pane = Workflow(host, new SensorEMG());
                // An MVC task with EMG feedback is dropped first so that normalisation has a
                // source to offer; it is PDaqTasks[0], and Bar Feedback becomes PDaqTasks[1].
                F<ComboBox>(TaskPage(Drop(pane, "MVC (EMG RMS)")), "comboBoxFeedbackSensor").SelectedIndex = 0;
                Control page = TaskPage(Drop(pane, "Bar Feedback"));
                Assert.Equal("Bar Feedback should specify at least one sensor on the operator plot.", Warnings(pane, 1));

                Assert.True(Drive.Type(F<TextBox>(page, "textBoxRunTime"), "15"));
                Assert.True(Drive.Type(F<TextBox>(page, "textBoxInitialDelay"), "2"));
                Assert.True(Drive.Type(F<TextBox>(page, "textBoxTargetContraction"), "40"));
                F<CheckedListBox>(page, "checkedListBoxOperator").SetItemChecked(0, true);
                CheckedListBox subject = F<CheckedListBox>(page, "checkedListBoxSubject");
                subject.SetItemChecked(0, true);
                // Selecting the ticked subject sensor shows that sensor's normalisation settings
                // in mNormalizationCtrl.
                subject.SelectedIndex = 0;
                ChooseMVCorRMS normalisation = F<ChooseMVCorRMS>(page, "mNormalizationCtrl");
                // Turning normalisation on without choosing an MVC source brings its own warning;
                // index 0 of comboBoxMVCFrom then picks the MVC task and clears it.
                F<CheckableGroupBox>(normalisation, "checkableGroupBoxUseNormalization").Checked = true;
                Assert.Equal("Bar Feedback does not specify where to obtain the MVC from for EMG.", Warnings(pane, 1));
                F<ComboBox>(normalisation, "comboBoxMVCFrom").SelectedIndex = 0;
                // Autoscale is turned off so that the typed YMax of 80 is what the subject axis
                // uses.
                F<CheckBox>(page, "checkBoxAutoscale").Checked = false;
                Assert.True(Drive.Type(F<TextBox>(page, "textBoxYMax"), "80"));

                var task = (PDaqBarFeedbackTaskSettings)host.Main.TCD.PDaqTasks[1];
                Assert.Equal(new[] { 15, 2, 40 }, new[] { task.RunTime, task.InitialDelaySec, task.TargetContraction });
                Assert.Equal(new[] { "EMG" }, task.SensorsForOperator.Select(s => s.UserAssignedName));
                SubjectSensorSettings shown = task.SensorSettingsForSubject.Single();
                Assert.True(shown.UseNormalization);
                // Assert.Same checks that the subject setting refers to the MVC task object
                // itself, not to a copy.
                Assert.Same(host.Main.TCD.PDaqTasks[0], shown.MVCSettings);
                Assert.False(task.SubjectAxisSettings.Autoscale);
                Assert.Equal(80, task.SubjectAxisSettings.YMax);
                Assert.Equal("", Warnings(pane, 1));
            }
        }

        [Fact]
        public void ProfileTrackingTakesTheTrajectoryFile()
        {
            using (Host host = new Host())
            {
                ProtocolDetailsPane pane = Workflow(host, new SensorEMG());
                Control page = TaskPage(Drop(pane, "Profile Tracking"));
                F<CheckedListBox>(page, "checkedListBoxOperator").SetItemChecked(0, true);
                Assert.True(Drive.Type(F<TextBox>(page, "textBoxRunTime"), "12"));
                // With a sensor and run time set, the missing trajectory is the only warning left.
                Assert.Equal("Profile Tracking does not specify a trajectory.", Warnings(pane, 0));

                string file = Path.Combine(host.Folder, "ramp.txt");
                // A small file of comma-separated pairs is written into the host's folder; the
                // test expects the typed path to be stored as TrajectoryFile and the warning to
                // clear.
                File.WriteAllText(file, "0,0\n5,50\n10,0\n");
                Assert.True(Drive.Type(F<TextBox>(page, "textBoxTrajectory"), file));

                var task = (PDaqDataCollectComplexTaskSettings)host.Main.TCD.PDaqTasks[0];
                Assert.Equal(file, task.TrajectoryFile);
                Assert.Equal(12, task.RunTime);
                Assert.Equal("", Warnings(pane, 0));
            }
        }

        [Fact]
        public void TasksWithoutSettingsSaySoAndTheGeneralTabSetsRepsStartTriggersAndCountdown()
        {
            using (Host host = new Host())
            {
                ProtocolDetailsPane pane = Workflow(host);
                // Analyze and Offset Compensation have no task-specific editor, so their tab shows
                // this text instead.
                Assert.Equal("This task has no user-configurable settings", TaskPage(Drop(pane, "Analyze")).Text);
                TabbedSettingsContainer tabs = Drop(pane, "Offset Compensation");
                Assert.Equal("This task has no user-configurable settings", TaskPage(tabs).Text);
                // Offset Compensation was dropped after Analyze, so Analyze is no longer last, and
                // validation reports it on task 0.
                Assert.Equal("Analyze must be the last task in the workflow.", Warnings(pane, 0));

                F<NumericUpDown>(tabs, "numericUpDownReps").Value = 3;
                F<CheckBox>(tabs, "checkBoxStartAcq").Checked = false;
                F<CheckBox>(tabs, "checkBoxContinue").Checked = true;
                F<NumericUpDown>(tabs, "numericUpDownStartDelay").Value = 5;
                F<CheckBox>(tabs, "checkBoxStartTrig").Checked = true;
                F<CheckBox>(tabs, "checkBoxStopTrig").Checked = true;
                F<CheckBox>(tabs, "checkBoxCountdown").Checked = true;
                Assert.True(Drive.Type(F<TextBox>(tabs, "textBoxCountdown"), "90"));

                PDaqTaskSettings task = host.Main.TCD.PDaqTasks[1];
                // The expected start trigger provider is whatever string the start trigger combo
                // lists first.
                string trigger = (string)F<ComboBox>(tabs, "comboBoxStartTrig").Items[0];
                // The typed countdown of "90" is expected as a TimeSpan of ninety seconds, and the
                // start delay as the float 5.
                Assert.Equal(new object[] { 3, false, true, 5F, trigger, true, TimeSpan.FromSeconds(90) },
                             new object[] { task.NumReps, task.StartAcqImmediately, task.ContinueToNextTaskAuto, task.StartDelaySec, task.StartTriggerProvider, task.CountdownAfterStop, task.CountdownAfterStopTime });
                Assert.NotNull(task.StopTriggerProvider);
                // Validation also refreshes the item's repeat count and icon flags from the
                // general settings just entered.
                pane.ValidateProtocol();
                ProtocolSequenceItem item = Sequence(pane).Items[1];
                Assert.Equal(3, item.NumReps);
                Assert.Equal(new[] { false, true, true, true }, item.GeneralIconDisplay);
            }
        }

        [Fact]
        public void PromptingTabWritesEachPromptsTextTimeAndSound()
        {
            using (Host host = new Host())
            {
                ProtocolDetailsPane pane = Workflow(host);
                TabbedSettingsContainer tabs = Drop(pane, "Offset Compensation");
                // Default prompts are turned off so that Add creates a custom prompt; the task is
                // then expected to hold exactly one.
                F<CheckBox>(tabs, "checkBoxUseDefaultPrompt").Checked = false;
                Drive.Click(tabs, "buttonAddPrompt_Click");
                F<TextBox>(tabs, "textBoxOpPrompt").Text = "Watch the knee";
                F<TextBox>(tabs, "textBoxSubPrompt").Text = "Lift your leg";
                F<NumericUpDown>(tabs, "numericUpDownPromptTime").Value = 3;
                // The sound group's title button is clicked through its OnClick method, which
                // ticks the group; the prompt is then expected to use text to speech.
                Control useSound = F<CheckableGroupBox>(tabs, "checkableGroupBoxSound").Controls["titleButton"];
                Drive.Call(useSound, "OnClick", EventArgs.Empty);

                PDaqTaskSettings task = host.Main.TCD.PDaqTasks[0];
                PDaqPromptInfo prompt = task.PromptList.Single();
                Assert.False(task.UseDefaultPrompts);
                Assert.Equal(new object[] { "Watch the knee", "Lift your leg", 3F, true },
                             new object[] { prompt.OperatorPromptText, prompt.SubjectPromptText, prompt.TimeSec, prompt.UseTTS });
                Drive.Click(tabs, "buttonPlaySound_Click");
                // Play is expected to speak the subject prompt, which TextToSpeech.Get() records
                // in SpokenTexts.
                Assert.Equal("Lift your leg", TextToSpeech.Get().SpokenTexts.Last());

                // Picking Beep turns text to speech off on the same prompt.
                F<RadioButton>(tabs, "radioButtonBeep").Checked = true;
                Assert.Equal(new[] { false, true }, new[] { prompt.UseTTS, prompt.UseBeep });

                string wav = Path.Combine(host.Folder, "tone.wav");
                F<RadioButton>(tabs, "radioButtonPlayFile").Checked = true;
                // A 44-byte file is written so that the chosen path exists; only the stored path
                // is checked.
                File.WriteAllBytes(wav, new byte[44]);
                // The dialog opens in the folder last used (Mono keeps it per user); a person first goes to the file's folder.
                Drive.Field<OpenFileDialog>(tabs, "openFileDialog1").InitialDirectory = host.Folder;
                // The answer is armed before the double click that opens the dialog; its timer
                // fills in the path while the dialog waits.
                AnswerFileDialog(wav);
                Drive.Call(tabs, "textBoxPromptSound_DoubleClick", tabs, EventArgs.Empty);
                Assert.Equal(new object[] { wav, false, false }, new object[] { prompt.AudioFile, prompt.UseTTS, prompt.UseBeep });

                // Clicking the group's title again unticks it, which clears the audio file and
                // both sound flags.
                Drive.Call(useSound, "OnClick", EventArgs.Empty);
                Assert.Equal(new object[] { null, false, false }, new object[] { prompt.AudioFile, prompt.UseTTS, prompt.UseBeep });
            }
        }

        /// <summary>When the file dialog opens, types the path into its file name box and presses Open.</summary>
        static void AnswerFileDialog(string path)
        {
            // A Windows Forms timer ticks through the UI thread's message loop, which keeps
            // running while a modal dialog is open, so the handler can reach and drive the dialog.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The dialog is found by its internal type name; the check repeats every 50 ms
                // until one is visible.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
                if (box == null) return;
                // The timer is disposed on the first match, so the path is entered and Open
                // pressed only once.
                timer.Dispose();
                Control[] all = All(box).ToArray();
                // The editable drop-down combo is taken as the file name box; "&" is removed from
                // button texts because it only marks the mnemonic.
                all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            };
            timer.Start();
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            // Walks the tree depth first, yielding each control before its children.
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grandchild in All(child))
                    yield return grandchild;
            }
        }

        [Fact]
        public void CountdownAndRmsWindowRefuseWhatIsNoTimeOrNotAboveZero()
        {
            using (Host host = new Host())
            {
                ProtocolDetailsPane pane = Workflow(host, new SensorEMG());
                Drop(pane, "Offset Compensation");
                TabbedSettingsContainer tabs = Drop(pane, "Bar Feedback");
                PDaqBarFeedbackTaskSettings task = (PDaqBarFeedbackTaskSettings)host.Main.TCD.PDaqTasks[1];

                F<CheckBox>(tabs, "checkBoxCountdown").Checked = true;
                TextBox countdown = F<TextBox>(tabs, "textBoxCountdown");
                // The hh:mm:ss form is accepted: 00:02:30 is 2 × 60 + 30 = 150 seconds.
                Assert.True(Drive.Type(countdown, "00:02:30"));
                Assert.Equal(TimeSpan.FromSeconds(150), task.CountdownAfterStopTime);
                // A fraction and a word are both refused, leave the stored 150 seconds in place,
                // and flash the box.
                Assert.False(Drive.Type(countdown, "1.5"));
                Assert.False(Drive.Type(countdown, "soon"));
                Assert.Equal(TimeSpan.FromSeconds(150), task.CountdownAfterStopTime);
                Assert.Contains(countdown, Sysout.Flashed);
                // While the box holds refused text, moving to another task is expected to fail, so
                // the selection stays on Bar Feedback at index 1.
                Sequence(pane).SelectedIndex = 0;
                Assert.Equal(1, Sequence(pane).SelectedIndex);
                // A plain number is taken as seconds and shown again as 00:00:45.
                Assert.True(Drive.Type(countdown, "45"));
                Assert.Equal("00:00:45", countdown.Text);

                Control page = TaskPage(tabs);
                CheckedListBox subject = F<CheckedListBox>(page, "checkedListBoxSubject");
                subject.SetItemChecked(0, true);
                subject.SelectedIndex = 0;
                TextBox window = F<TextBox>(F<ChooseMVCorRMS>(page, "mNormalizationCtrl"), "textBoxRMSwidth");
                // The RMS window must be a number above zero, so 0, -1 and a word are all refused.
                Assert.False(Drive.Type(window, "0"));
                Assert.False(Drive.Type(window, "-1"));
                Assert.False(Drive.Type(window, "wide"));
                Assert.True(Drive.Type(window, "0.3"));
                Assert.Equal(0.3, task.SensorSettingsForSubject.Single().RMSWindowLength);
            }
        }

        [Fact]
        public void PromptListAddsAfterTheLastTimeCopiesAndDeletesTheSelectedPrompt()
        {
            using (Host host = new Host())
            {
                ProtocolDetailsPane pane = Workflow(host);
                TabbedSettingsContainer tabs = Drop(pane, "Offset Compensation");
                PDaqPromptInfoList prompts = host.Main.TCD.PDaqTasks[0].PromptList;
                ListBox list = F<ListBox>(tabs, "listBoxPrompts");
                F<CheckBox>(tabs, "checkBoxUseDefaultPrompt").Checked = false;
                Drive.Click(tabs, "buttonAddPrompt_Click");
                Drive.Click(tabs, "buttonAddPrompt_Click");
                // Each added prompt goes one second after the last, so the first two are at 1 and
                // 2 seconds.
                Assert.Equal(new[] { 1F, 2F }, prompts.Select(p => p.TimeSec));

                // The first prompt moves after the second; the list shows them in time order, the moved one selected.
                list.SelectedIndex = 0;
                F<TextBox>(tabs, "textBoxOpPrompt").Text = "moved";
                F<NumericUpDown>(tabs, "numericUpDownPromptTime").Value = 5;
                Assert.Equal(new[] { "@ 2 sec: Operator Instruction", "@ 5 sec: moved" }, list.Items.Cast<object>().Select(i => i.ToString()));
                Assert.Equal(1, list.SelectedIndex);
                // Delete removes the selected prompt, the moved one, which leaves the second with
                // its default operator text.
                Drive.Click(tabs, "buttonDelPrompt_Click");
                Assert.Equal(new[] { "Operator Instruction" }, prompts.Select(p => p.OperatorPromptText));

                // The next prompt goes one second after the remaining 2-second prompt, at 3.
                Drive.Click(tabs, "buttonAddPrompt_Click");
                Assert.Equal(new[] { 2F, 3F }, prompts.Select(p => p.TimeSec));
                list.SelectedIndex = 1;
                // Copy duplicates the selected 3-second prompt at the same time; NotSame checks
                // that the copy is a separate object.
                Drive.Click(tabs, "buttonCopyPrompt_Click");
                Assert.Equal(new[] { 2F, 3F, 3F }, prompts.Select(p => p.TimeSec));
                Assert.NotSame(prompts[1], prompts[2]);
            }
        }

        [Fact]
        public void NormalisationOffersOnlyMvcTasksWhoseFeedbackSensorHasTheSameName()
        {
            using (Host host = new Host())
            {
                // Two EMG sensors are added. The first MVC task takes sensor 1 for feedback and
                // the second takes sensor 0; Signal Preview and Max Ref are never offered.
                ProtocolDetailsPane pane = Workflow(host, new SensorEMG(), new SensorEMG());
                F<ComboBox>(TaskPage(Drop(pane, "Signal Preview")), "comboBoxFeedbackSensor").SelectedIndex = 0;
                F<ComboBox>(TaskPage(Drop(pane, "MVC (EMG RMS)")), "comboBoxFeedbackSensor").SelectedIndex = 1;
                F<ComboBox>(TaskPage(Drop(pane, "MVC (EMG RMS)")), "comboBoxFeedbackSensor").SelectedIndex = 0;
                Drop(pane, "Max Ref");
                CheckedListBox subject = F<CheckedListBox>(TaskPage(Drop(pane, "Bar Feedback")), "checkedListBoxSubject");
                // Tabs(pane) returns the selected task's tabs, and the selected task is Bar
                // Feedback, dropped last.
                Control page = TaskPage(Tabs(pane));

                subject.SetItemChecked(0, true);
                subject.SelectedIndex = 0;
                ComboBox offered = F<ComboBox>(F<ChooseMVCorRMS>(page, "mNormalizationCtrl"), "comboBoxMVCFrom");
                // For sensor 0, only the second MVC task is expected, shown as "MVC (EMG RMS)
                // (1)".
                Assert.Equal(new[] { "MVC (EMG RMS) (1)" }, offered.Items.Cast<object>().Select(i => i.ToString()));
                subject.SetItemChecked(1, true);
                subject.SelectedIndex = 1;
                // The combo is read again after the selection moves to sensor 1, which is expected
                // to be offered only the first MVC task.
                offered = F<ComboBox>(F<ChooseMVCorRMS>(page, "mNormalizationCtrl"), "comboBoxMVCFrom");
                Assert.Equal(new[] { "MVC (EMG RMS)" }, offered.Items.Cast<object>().Select(i => i.ToString()));
            }
        }
    }
}
