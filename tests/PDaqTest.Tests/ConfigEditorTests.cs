/*
 * xUnit tests that drive the test-configuration editor through a Host. Each test opens a new
 * configuration with NewAndEdit, works the editor's panes by setting controls and calling their
 * handlers through Drive, then checks the live configuration in host.Main.TCD and, after leaving
 * the editor, the copy that RestoreConfigFromDB reads back. Message boxes and dialogs are answered
 * ahead of time with Drive.AnswerMessageBox or Drive.Answer, so each answer must be queued before
 * the click that opens the box. Drag and drop under Mono is driven in two halves: a message posted
 * into Mono's internal XplatUI queue ends Mono's own drag loop at once, and DropAt then sends the
 * pane its DragOver and DragDrop. Ctrl is held by writing Mono's X11 keyboard state table.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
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
    /// Putting the class in the UI collection keeps xUnit from running these tests in parallel with
    /// other classes of that collection, which matters because they share the message queue and the
    /// static Mono keyboard table that HoldCtrl writes.
    /// </summary>
    [Collection("UI")]
    public class ConfigEditorTests
    {
        /// <summary>
        /// The workflow view is the one held in the details pane's protocolTasks field; DropAt and
        /// DragTask take item bounds from it, so their points are in its coordinates.
        /// </summary>
        static ProtocolSequenceView Tasks(PDaqTestConfigEditor editor) { return Drive.Field<ProtocolSequenceView>(editor.ProtocolDetailsPane, "protocolTasks"); }
        /// <summary>
        /// Reads names from the configuration's own task list, in order, so asserts on it check the
        /// model rather than what the view draws.
        /// </summary>
        static string[] TaskNames(Host host) { return host.Main.TCD.PDaqTasks.Select(t => t.Name).ToArray(); }
        /// <summary>
        /// The right pane is the first control in panel1, which a tree selection replaces; callers
        /// cast it to the pane they expect, so a wrong pane fails as a cast or IsType error.
        /// </summary>
        static Control RightPane(PDaqTestConfigEditor editor) { return Drive.Field<Panel>(editor, "panel1").Controls[0]; }

        /// <summary>Clicks a node of the tree: 0 People, 1 Hardware, 2 Sensors, 3 Experiment Workflow.</summary>
        static void Show(PDaqTestConfigEditor editor, int node)
        {
            // Setting SelectedNode is what makes the editor swap the right pane; DoEvents then
            // lets any posted work run before the caller reads that pane.
            editor.ConfigTree.SelectedNode = editor.ConfigTree.Nodes[node];
            Application.DoEvents();
        }

        /// <summary>Types the names into the People pane (which the editor shows first).</summary>
        static void ChoosePeople(PDaqTestConfigEditor editor, string subject, string operatorName)
        {
            // Node 0 is selected first because RightPane only holds the people pane while it is
            // shown; the names reach the configuration only when another node is selected later,
            // as EachTreeSwitchWritesThePaneIntoTheConfiguration checks.
            Show(editor, 0);
            SubjectOperatorPane people = (SubjectOperatorPane)RightPane(editor);
            // The text goes into the first child control of each selector, not into the selector
            // itself.
            people.SubjectSelector.Controls[0].Text = subject;
            people.OperatorSelector.Controls[0].Text = operatorName;
        }

        /// <summary>Mono runs a drag in a loop of its own until the mouse button is let go. A button let go already waiting
        /// in the queue ends that loop at once; the drop a real drag makes inside the loop is made after it, by DropAt.
        /// With <paramref name="escape"/>, Escape is pressed instead, once the drag over the source gives its first feedback
        /// (Mono tells the source of an Escape only when the drag is under way).</summary>
        static void EndTheNextDragAtOnce(Control source, bool escape = false)
        {
            // Msg and XplatUI are internal to Mono's Windows Forms assembly, so both the type and
            // the static PostMessage overload taking a handle, a Msg and two IntPtr parameters are
            // found by reflection.
            Assembly forms = typeof(Control).Assembly;
            Type msg = forms.GetType("System.Windows.Forms.Msg");
            MethodInfo post = forms.GetType("System.Windows.Forms.XplatUI")
                .GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
            if (!escape)
            {
                // 0x202 is the Win32 WM_LBUTTONUP code, posted to the source's handle before the
                // drag starts so it is already waiting when Mono's drag loop reads the queue.
                post.Invoke(null, new object[] { source.Handle, Enum.ToObject(msg, 0x202), IntPtr.Zero, IntPtr.Zero });
                return;
            }
            // The pointer is put 5 pixels inside the source so the drag's first feedback is given
            // over it, which is what the Escape handler waits for.
            Cursor.Position = source.PointToScreen(new Point(5, 5));
            // The handler is declared as null first so the lambda can refer to itself and
            // unsubscribe; it removes itself before posting, so exactly one WM_KEYDOWN (0x100) for
            // Escape is posted and later drags from the same control are not cancelled.
            GiveFeedbackEventHandler press = null;
            press = (s, e) =>
            {
                source.GiveFeedback -= press;
                post.Invoke(null, new object[] { source.Handle, Enum.ToObject(msg, 0x100), (IntPtr)Keys.Escape, IntPtr.Zero });
            };
            source.GiveFeedback += press;
        }

        /// <summary>Holds the Ctrl key down or lets it go, as Mono's keyboard state has it.</summary>
        static void HoldCtrl(bool down)
        {
            // These are private members of Mono's X11 driver, so the helper only works when
            // Windows Forms runs on that backend.
            object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
            // The table is indexed by key code; 0x80 marks ControlKey as down and 0 as up. The
            // table is static, so callers must set it back to up, as DragTask does in its finally
            // block.
            keys[(int)Keys.ControlKey] = (byte)(down ? 0x80 : 0);
        }

        /// <summary>Drags over the workflow to the gap before task <paramref name="index"/> (or after the last) and drops there.</summary>
        static void DropAt(PDaqTestConfigEditor editor, string data, int index)
        {
            ProtocolSequenceView view = Tasks(editor);
            // With an empty workflow there are no item bounds, so the drop goes to a fixed point
            // near the view's top-left corner.
            Point at = new Point(10, 10);
            if (view.Items.Count > 0)
            {
                // The index is clamped to the last item. Example with 3 items: index 1 aims 2
                // pixels inside item 1's left edge, the gap before it; index 3, or anything
                // larger, takes item 2's bounds and aims 4 pixels past its right edge, after the
                // last task.
                Rectangle b = Drive.Field<Rectangle>(view.Items[Math.Min(index, view.Items.Count - 1)], "Bounds");
                at = index < view.Items.Count ? new Point(b.Left + 2, b.Top + 5) : new Point(b.Right + 4, b.Top + 5);
            }
            // Converted to screen coordinates because DragEventArgs carries X and Y in screen
            // space.
            at = view.PointToScreen(at);
            // The data string is the template name for AddTask and empty for DragTask, whose
            // dragged task the view already holds. Copy and Move are both allowed, with Move as
            // the starting effect and no key state.
            DragEventArgs drop = new DragEventArgs(new DataObject(data), 0, at.X, at.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.Move);
            // The same DragEventArgs goes to DragOver and then to DragDrop, as in a real drag, so
            // any effect or position the pane works out during DragOver is what the drop sees.
            Drive.Call(editor.ProtocolDetailsPane, "protocolTasks_DragOver", view, drop);
            Drive.Call(editor.ProtocolDetailsPane, "protocolTasks_DragDrop", view, drop);
            Application.DoEvents();
        }

        /// <summary>Presses on a template and drops it into the workflow before task <paramref name="index"/>.</summary>
        static void AddTask(PDaqTestConfigEditor editor, string template, int index)
        {
            // The templates are read from the pane's availibleTasks field; First throws if no
            // template has the given name.
            ProtocolSequenceView templates = Drive.Field<ProtocolSequenceView>(editor.ProtocolDetailsPane, "availibleTasks");
            Rectangle b = Drive.Field<Rectangle>(templates.Items.First(t => t.Name == template), "Bounds");
            // The button release is queued before the press, so the drag loop that OnMouseDown
            // starts ends at once and control returns here for DropAt to finish the drop.
            EndTheNextDragAtOnce(templates);
            // The press is 20 pixels into the item's bounds so it lands on the template and not on
            // its edge.
            Drive.Call(templates, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, b.X + 20, b.Y + 20, 0));
            DropAt(editor, template, index);
        }

        /// <summary>Drags task <paramref name="from"/> (with Ctrl held: a copy) and drops it before task <paramref name="to"/>,
        /// or, with no <paramref name="to"/>, outside the workflow, or with <paramref name="escape"/> cancels the drag. As in
        /// Mono's own drag, the pointer's move after the button is let go reaches the view before the drop does.</summary>
        static void DragTask(PDaqTestConfigEditor editor, int from, int? to, bool ctrl = false, bool escape = false)
        {
            ProtocolSequenceView view = Tasks(editor);
            Rectangle b = Drive.Field<Rectangle>(view.Items[from], "Bounds");
            // Press and a first move at the same point, before Ctrl is set and before the drag end
            // is queued.
            Drive.Call(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, b.X + 20, b.Y + 20, 0));
            Drive.Call(view, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, b.X + 20, b.Y + 20, 0));
            // Ctrl is set down before the move expected to start the drag, so the view sees it
            // when deciding between copy and move.
            HoldCtrl(ctrl);
            try
            {
                // The end of the drag, or the Escape, is queued immediately before the move of 20
                // and 10 pixels with the button held, which is the move expected to start the
                // drag.
                EndTheNextDragAtOnce(view, escape);
                Drive.Call(view, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, b.X + 40, b.Y + 30, 0));
                // A move with no button pressed follows, matching the order Mono's own drag gives,
                // where the move after the release reaches the view before the drop.
                Drive.Call(view, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, b.X + 40, b.Y + 30, 0));
                // With no target nothing is dropped, so the task is released outside the workflow.
                if (to != null)
                    DropAt(editor, "", to.Value);
            }
            finally { HoldCtrl(false); }
        }

        [Fact]
        public void SensorsAddedInTheEditorComeBackAfterBackAndTheLiteLimitHolds()
        {
            // The default Host limits the configuration to four sensors, as the fifth AddSensor
            // shows.
            using (Host host = new Host())
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                Assert.Equal("Configuration: New Test Configuration 1", host.Main.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Last().Text);
                Assert.Same(editor, host.Main.ConfigPane.CurrentPane);

                for (int i = 0; i < 4; i++)
                    AddSensor(editor, new SensorEMG());
                // The answer is queued before the fifth sensor, whose refusal shows a message box;
                // the count then stays at 4.
                Drive.AnswerMessageBox(DialogResult.OK);
                AddSensor(editor, new SensorEMG());
                Assert.Equal(4, host.Main.TCD.PCC.Sensors.Count);

                Drive.Click(editor, "buttonBack_Click");
                Assert.Equal("Test Configuration Manager", host.Main.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Last().Text);
                PDaqTCD saved = (PDaqTCD)host.Main.RestoreConfigFromDB("New Test Configuration 1");
                // The saved sensors are named by type, with a number from the second of a type
                // onwards.
                Assert.Equal(new[] { "EMG", "EMG 2", "EMG 3", "EMG 4" }, saved.PCC.Sensors.Select(s => s.UserAssignedName));
            }
        }

        [Fact]
        public void TheLiteEditionRefusesToLoadAConfigurationOfMoreThanFourChannels()
        {
            // Five sensors are saved under the full edition first, then the host restarts as the
            // lite edition and the same configuration is loaded.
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
                // Two message boxes are answered before Done is clicked; the manager staying the
                // current pane shows the load was refused.
                Drive.AnswerMessageBox(DialogResult.OK);
                Drive.AnswerMessageBox(DialogResult.OK);
                Drive.Click(manager, "doneButton_Click");
                Assert.Same(manager, host.Main.ConfigPane.CurrentPane);
            }
        }

        [Fact]
        public void EachTreeSwitchWritesThePaneIntoTheConfiguration()
        {
            using (Host host = new Host())
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                Assert.Equal(new[] { "People", "Hardware", "Sensors", "Experiment Workflow" }, editor.ConfigTree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Setting the people and then switching to Hardware is what writes the names into
                // the configuration.
                ChoosePeople(editor, "Ann", "Bob");
                Show(editor, 1);
                Assert.Equal(new[] { "Ann", "Bob" }, new[] { host.Main.TCD.Subject.Name, host.Main.TCD.Operator.Name });
                Assert.IsType<ADCardPane>(RightPane(editor));
                ComboBox device = (ComboBox)Drive.Field<ADSelector>(RightPane(editor), "adSelectorInput").Controls["comboBoxAD"];
                // The device and sample rate reach the configuration only when the tree switches
                // again, to Experiment Workflow.
                device.SelectedItem = DFHardwareInputBlock.SynthesizedName;
                Drive.Field<ComboBox>(RightPane(editor), "comboBoxSampleRate").Text = "1000";
                Show(editor, 3);
                Assert.Equal(DFHardwareInputBlock.SynthesizedName, host.Main.TCD.PrimaryInputSSName);
                Assert.Equal(1000, host.Main.TCD.SampleRate);
                Assert.IsType<ProtocolDetailsPane>(RightPane(editor));

                Drive.Click(editor, "buttonBack_Click");
                PDaqTCD saved = (PDaqTCD)host.Main.RestoreConfigFromDB("New Test Configuration 1");
                Assert.Equal(new[] { "Ann", "Bob" }, new[] { saved.Subject.Name, saved.Operator.Name });
                Assert.Equal(DFHardwareInputBlock.SynthesizedName, saved.PrimaryInputSSName);
                Assert.Equal(1000, saved.SampleRate);
            }
        }

        [Fact]
        public void ChannelGainAndFiltersGoOntoTheChannelAndTheMenuTurnsThemOff()
        {
            using (Host host = new Host())
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                AddSensor(editor, new SensorEMG());
                Show(editor, 1);
                ADCardPane hardware = (ADCardPane)RightPane(editor);
                // All filters are switched off first, so each toggle below turns one filter on
                // from a known state.
                Drive.Click(hardware, "allFiltersOffToolStripMenuItem_Click");
                EXListView table = Drive.Field<EXListView>(hardware, "listViewChannelAlloc");
                InputSubsystemBase device = DFController.Get().DFHardwareInputBlock.SSForName(host.Main.TCD.PrimaryInputSSName);
                // Row(true) is the first row whose column 1 reads EMG (the allocated channel);
                // Row(false) is the first row that does not. Channel takes the device channel at
                // the same index as the row.
                ListViewItem Row(bool allocated) { return table.Items.Cast<ListViewItem>().First(r => (r.SubItems[1].Text == "EMG") == allocated); }
                InputBlockChannel Channel(ListViewItem row) { return device.MyChannels().ElementAt(row.Index); }
                // Toggle does what the UI does on a click: selects the row, flips the cell's bool
                // and then calls the handler that acts on it.
                void Toggle(ListViewItem row, int column)
                {
                    row.Selected = true;
                    EXBoolListViewSubItem cell = (EXBoolListViewSubItem)row.SubItems[column];
                    cell.BoolValue = !cell.BoolValue;
                    Drive.Call(hardware, "listViewChannelAlloc_BoolToggleComplete", cell, EventArgs.Empty);
                }

                // Columns 3, 4 and 5 map to AcCouple, LineNoiseReject and MotionArtifactSupress,
                // as the next assert checks.
                for (int column = 3; column <= 5; column++)
                    Toggle(Row(true), column);
                InputBlockChannel emg = Channel(Row(true));
                Assert.Equal(new[] { true, true, true }, new[] { emg.AcCouple, emg.LineNoiseReject, emg.MotionArtifactSupress });
                Assert.Equal("On", Row(true).SubItems[3].Text);

                // A toggle on an unallocated row is refused with a Sysout message, and its channel
                // stays unchanged.
                Toggle(Row(false), 3);
                Assert.StartsWith("Option cannot be selected for unallocated channel", Sysout.Get().Messages.Last().Value);
                Assert.False(Channel(Row(false)).AcCouple);

                // Column 2 holds the external gain. 2.5 is stored, while a second edit to x leaves
                // it at 2.5.
                Row(true).SubItems[2].Text = "2.5";
                Drive.Call(hardware, "listViewChannelAlloc_EditComplete", Row(true).SubItems[2], EventArgs.Empty);
                Assert.Equal(2.5, emg.ExternalGain);
                Row(true).SubItems[2].Text = "x";
                Drive.Call(hardware, "listViewChannelAlloc_EditComplete", Row(true).SubItems[2], EventArgs.Empty);
                Assert.Equal(2.5, emg.ExternalGain);

                // The AC coupling menu item turns off only AcCouple; the all-filters item turns
                // off all three.
                Drive.Click(hardware, "aCCouplingOffToolStripMenuItem_Click");
                Assert.Equal(new[] { false, true, true }, new[] { emg.AcCouple, emg.LineNoiseReject, emg.MotionArtifactSupress });
                Drive.Click(hardware, "allFiltersOffToolStripMenuItem_Click");
                Assert.Equal(new[] { false, false, false }, new[] { emg.AcCouple, emg.LineNoiseReject, emg.MotionArtifactSupress });
            }
        }

        [Fact]
        public void RemoveAllSensorsAsksFirst()
        {
            using (Host host = new Host())
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                AddSensor(editor, new SensorEMG());
                AddSensor(editor, new SensorEMG());
                // The sensors node always starts with the Add a sensor node, followed by one node
                // per sensor, while the tree keeps its four top nodes.
                Assert.Equal(new[] { "Add a sensor...", "EMG", "EMG 2" }, editor.sensors.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(4, editor.ConfigTree.Nodes.Count);
                ContextMenuStrip menu = Drive.Field<ContextMenuStrip>(editor, "contextMenuStrip1");
                Rectangle second = editor.sensors.Nodes[2].Bounds;
                // A right click on the second sensor node opens the context menu that holds Remove
                // all.
                Drive.Call(editor, "treeView1_MouseClick", editor.ConfigTree, new MouseEventArgs(MouseButtons.Right, 1, second.X + 2, second.Y + 2, 0));
                Assert.True(menu.Visible);
                ToolStripItem removeAll = Drive.Field<ToolStripItem>(editor, "removeAllSensorsToolStripMenuItem");
                // Cancel is queued first, so the first click removes nothing; the OK queued next
                // lets the second click remove all sensors, and their channels are freed on the
                // primary input.
                Drive.AnswerMessageBox(DialogResult.Cancel);
                removeAll.PerformClick();
                Assert.Equal(2, host.Main.TCD.PCC.Sensors.Count);
                Drive.AnswerMessageBox(DialogResult.OK);
                removeAll.PerformClick();
                menu.Close();
                Assert.Empty(host.Main.TCD.PCC.Sensors);
                Assert.Equal(new[] { "Add a sensor..." }, editor.sensors.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(0, DFController.Get().DFHardwareInputBlock.SSForName(host.Main.TCD.PrimaryInputSSName).CountMyAllocatedChannels());
            }
        }

        [Fact]
        public void TheWorkflowIsDesignedByDragAndDropAndStartWaitsForItToValidate()
        {
            using (Host host = new Host())
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                Show(editor, 3);
                // Next stays disabled while the workflow is empty.
                Assert.False(editor.buttonNext.Enabled);
                // Each template goes in before the given index: Offset at 0 gives Offset; Plot and
                // Store at 0 gives Plot and Store, Offset; Analyze at 1 gives Plot and Store,
                // Analyze, Offset.
                AddTask(editor, "Offset Compensation", 0);
                AddTask(editor, "Plot and Store", 0);
                AddTask(editor, "Analyze", 1);
                Assert.Equal(new[] { "Plot and Store", "Analyze", "Offset Compensation" }, TaskNames(host));
                ProtocolSequenceView view = Tasks(editor);
                Assert.Equal(new[] { ProtocolSequenceItem.EmblemStyle.Warning, ProtocolSequenceItem.EmblemStyle.Warning, ProtocolSequenceItem.EmblemStyle.None }, view.Items.Select(i => i.Emblem).ToArray());
                Assert.Contains("Plot and Store should specify at least one sensor on the operator plot.", view.Items[0].ToolTipText);
                Assert.Equal("Analyze must be the last task in the workflow.", view.Items[1].ToolTipText);
                // Next is only updated on idle, so the idle event is raised before its state is
                // read.
                Application.RaiseIdle(EventArgs.Empty);
                Assert.False(editor.buttonNext.Enabled);

                // The asserts below expect these four drags to give the following. The move leaves
                // Plot and Store, Offset, Analyze. The Ctrl copy of Offset is put first under the
                // name Offset Compensation (1). Dropping Plot and Store outside removes it, and
                // the Escape drag changes nothing.
                DragTask(editor, 1, 2);
                DragTask(editor, 1, 0, ctrl: true);
                DragTask(editor, 1, null);
                DragTask(editor, 0, null, escape: true);
                Assert.Equal(new[] { "Offset Compensation (1)", "Offset Compensation", "Analyze" }, TaskNames(host));
                Assert.Equal(TaskNames(host), editor.ConfigTree.Nodes[3].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // With Analyze last and Plot and Store gone, no item keeps a warning, so Next
                // becomes enabled on the next idle.
                Assert.All(view.Items, i => Assert.Equal(ProtocolSequenceItem.EmblemStyle.None, i.Emblem));
                Application.RaiseIdle(EventArgs.Empty);
                Assert.True(editor.buttonNext.Enabled);

                // The settings are changed on the model only; ValidateProtocol is what carries
                // them into the view's item.
                host.Main.TCD.PDaqTasks[0].NumReps = 3;
                host.Main.TCD.PDaqTasks[0].StartAcqImmediately = false;
                host.Main.TCD.PDaqTasks[0].ContinueToNextTaskAuto = true;
                editor.ProtocolDetailsPane.ValidateProtocol();
                Assert.Equal(3, view.Items[0].NumReps);
                Assert.Equal(new[] { false, true, false, false }, view.Items[0].GeneralIconDisplay);
            }
        }

        [Fact]
        public void TaskDuplicateGivesTheCopyANameOfItsOwn()
        {
            using (Host host = new Host())
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                Show(editor, 3);
                AddTask(editor, "Offset Compensation", 0);
                Tasks(editor).SelectedIndex = 0;
                Drive.Click(editor.ProtocolDetailsPane, "taskDuplicateToolStripMenuItem_Click");
                PDaqTaskSettingsList tasks = host.Main.TCD.PDaqTasks;
                Assert.Equal(2, tasks.Count);
                // Looking the copy up by its own name returns the copy itself, which holds only if
                // its name differs from the original's.
                Assert.Same(tasks[1], tasks[tasks[1].Name]);
                Assert.Equal(TaskNames(host), Tasks(editor).Items.Select(i => i.Name));
            }
        }

        [Fact]
        public void OneBreadcrumbBackSavesOnceAfterSeveralEdits()
        {
            using (Host host = new Host())
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                ChoosePeople(editor, "Ann", "Bob");
                AddSensor(editor, new SensorEMG());
                AddSensor(editor, new SensorEMG());
                ((Button)host.Main.ConfigPane.BreadcrumbNavigator.Controls["buttonBack"]).PerformClick();
                Application.DoEvents();
                Assert.Same(host.Main.ConfigPane.ConfigManager, host.Main.ConfigPane.CurrentPane);
                PDaqTCD saved = (PDaqTCD)host.Main.RestoreConfigFromDB("New Test Configuration 1");
                // The ?. makes a missing subject or operator fail as a mismatch rather than a
                // NullReferenceException.
                Assert.Equal("Ann", saved.Subject?.Name);
                Assert.Equal("Bob", saved.Operator?.Name);
            }
        }

        [Fact]
        public void StartTestCountsTheRunRecordsItAndShowsItsTasks()
        {
            using (Host host = new Host())
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                ChoosePeople(editor, "Ann", "Bob");
                Show(editor, 3);
                AddTask(editor, "Offset Compensation", 0);
                // The run-name dialog is answered before Next is clicked.
                Drive.Answer<DialogGetTestRunName>(d => d.TestRunName = "Ann first");
                Drive.Click(editor, "buttonNext_Click");
                Assert.Same(host.Main.ConfigPane.TestRunPane, host.Main.ConfigPane.CurrentPane);
                Assert.Equal("Run: Ann first", host.Main.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Last().Text);
                Assert.Equal(TaskNames(host), Drive.Field<ProtocolSequenceView>(host.Main.ConfigPane.TestRunPane, "protocolSequenceView").Items.Select(i => i.Name));
                // MasterRunNum is 2 after the first start and 3 after the second.
                Assert.Equal("2", host.Main.TestDescription.Props["MasterRunNum"]);
                DBTestRun run = DB.Get().TestRunCollection.FindItemByName("Ann first");
                Assert.Equal("New Test Configuration 1", run.TestConfigName);
                Assert.Equal(host.Main.TCD.Subject.Key, run.TestSubjectLink);
                Assert.Equal(0L, run.ProjectReference);

                // Going back to the editor and starting again with the same run name counts a new
                // run but still leaves a single DBTestRun record.
                Drive.Call(host.Main.ConfigPane.TestRunPane, "descriptiveButtonReturnToConfigEditor_Click", null, EventArgs.Empty);
                Drive.Answer<DialogGetTestRunName>(d => d.TestRunName = "Ann first");
                Drive.Click(editor, "buttonNext_Click");
                Assert.Equal("3", host.Main.TestDescription.Props["MasterRunNum"]);
                Assert.Single(DB.Get().All<DBTestRun>());
            }
        }

        [Fact]
        public void QuickRunTakesThePeopleFromTheRunDialogAndStopsAtAWorkflowWithErrors()
        {
            using (Host host = new Host())
            {
                PDaqTestConfigEditor editor = NewAndEdit(host);
                Show(editor, 3);
                AddTask(editor, "Offset Compensation", 0);
                Drive.Click(editor, "buttonBack_Click");
                PDaqTestConfigManager manager = host.Main.ConfigPane.ConfigManager;
                // The New button adds New Test Configuration 2, which has no tasks.
                Drive.Click(manager, "toolStripNewButton_Click");
                ListView list = Drive.Field<ListView>(manager, "listViewConfigs");
                // Select marks only the named item and pumps events, so the manager sees the
                // selection before the next click.
                void Select(string name) { foreach (ListViewItem item in list.Items) item.Selected = item.Text == name; Application.DoEvents(); }

                Select("New Test Configuration 2");
                // Quick run of the empty configuration shows a message box, answered here, and
                // then leaves the editor open on it.
                Drive.AnswerMessageBox(DialogResult.OK);
                Drive.Click(manager, "toolStripQuickRunButton_Click");
                Assert.Same(editor, host.Main.ConfigPane.CurrentPane);
                Drive.Click(editor, "buttonBack_Click");

                Select("New Test Configuration 1");
                // The dialog supplies its own subject and operator, and the asserts check they
                // replace the configuration's people.
                Drive.Answer<DialogGetTestRunName>(d => { d.SelectedSubject = new PersonRecord { Name = "Cy" }; d.SelectedOperator = new PersonRecord { Name = "Di" }; });
                Drive.Click(manager, "toolStripQuickRunButton_Click");
                Assert.Same(host.Main.ConfigPane.TestRunPane, host.Main.ConfigPane.CurrentPane);
                Assert.Equal(new[] { "Cy", "Di" }, new[] { host.Main.TCD.Subject.Name, host.Main.TCD.Operator.Name });
                // Once the run pane is reached, the editor is no longer in quick-run mode.
                Assert.False(editor.IsQuickRun);
            }
        }
    }
}
