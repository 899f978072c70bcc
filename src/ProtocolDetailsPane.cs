/*
 * Lets the user build a workflow by dragging task templates from a palette, filled from the
 * PDaqProtocolTask enum, into a sequence view that mirrors mMainTest.TCD.PDaqTasks index for
 * index. The task list is the source of truth: PopulateUI rebuilds the view items from it, and
 * ValidateProtocol writes warnings and icon flags back onto the view item at the same index, so
 * both lists must keep the same length and order. Selecting an item hosts that task's settings UI
 * in taskSettingsView1. The drag handlers share mDraggingItem, mMovedFrom, mStartDrag and
 * mGiveFeedbackCursor across mouse, drag and drop events. An idle handler keeps the config
 * editor's Next button in step with validation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Infragistics.Win;
using Base;
using PDaqTest.PDaqUI;
using UIHelpers;
using Utilities;

namespace PDaqTest
{
    public partial class ProtocolDetailsPane : UserControl
    {
        /// <summary>
        /// Supplies TCD, whose PDaqTasks list the sequence view mirrors, and the ConfigPane whose
        /// Next button and task tree this pane updates.
        /// </summary>
        PDaqTestMain mMainTest;
        /// <summary>
        /// Clone of the task being dragged within the sequence; null for a drag from the palette,
        /// which tells DragDrop to build a new task from the dropped name.
        /// </summary>
        PDaqTaskSettings mDraggingItem;
        /// <summary>
        /// Index a moved task was taken from, or -1 for a copy, so an Escape-cancelled move can put
        /// it back.
        /// </summary>
        int mMovedFrom = -1;
        /// <summary>
        /// Point where a left-button move first saw no pending clone; the drag threshold is
        /// measured from here.
        /// </summary>
        Point mStartDrag;
        /// <summary>
        /// Cursor drawn from the dragged item's image; each new drag disposes the previous one
        /// before replacing it.
        /// </summary>
        Cursor mGiveFeedbackCursor;

        public ProtocolDetailsPane(PDaqTestMain mainTest)
        {
            this.mMainTest = mainTest;

            InitializeComponent();

            // The two views are linked both ways so each can reach the other.
            taskSettingsView1.AssociatedSequenceView = protocolTasks;
            protocolTasks.AssociatedSettingsView = taskSettingsView1;

            // The palette is built once here; it does not depend on the loaded test.
            FillAvailibleTasks();

            protocolTasks.AllowDrop = true;

            protocolTasks.BackgroundText = "Drag an available task here to begin designing a workflow.";

            // Runs whenever the message loop goes idle, so validation is re-run after every batch
            // of user input.
            Application.Idle += new EventHandler(Application_Idle);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // The Next button is only driven while focus is inside this pane.
            if (this.ContainsFocus)
            {
                if (ValidateProtocol())
                    mMainTest.ConfigPane.ConfigEditor.buttonNext.Enabled = true;
                else
                    mMainTest.ConfigPane.ConfigEditor.buttonNext.Enabled = false;
            }
        }

        /// <summary>
        /// Builds one palette item per PDaqProtocolTask value.
        /// </summary>
        private void FillAvailibleTasks()
        {
            availibleTasks.Items.Clear();

            TypeConverter tc = TypeDescriptor.GetConverter(typeof(PDaqProtocolTask));
            // The enum value doubles as the index into imageListTaskIcons, so value 3 takes image
            // 3; icon order must follow the enum values.
            foreach (int i in Enum.GetValues(typeof(PDaqProtocolTask)))
            {
                PDaqProtocolTask v = (PDaqProtocolTask)i;
                string name = tc.ConvertToString(v);
                // The enum's type converter supplies a KnownColor for each value, which becomes
                // the item colour.
                Color color = Color.FromKnownColor((KnownColor)tc.ConvertTo(v, typeof(KnownColor)));
                string desc = Base.EnumDescriptionOrColor.GetEnumDetails(v);

                ProtocolSequenceItem item;
                item = new ProtocolSequenceItem(imageListTaskIcons.Images[i], name, color);   
                item.ToolTipText = desc;
                item.DisplayToolTip = true;

                this.availibleTasks.Items.Add(item);

            }

            availibleTasks.Invalidate();
        }

        /// <summary>
        /// Rebuilds the sequence view from PDaqTasks, so view item i always describes task i
        /// afterwards.
        /// </summary>
        public void PopulateUI()
        {
            protocolTasks.Items.Clear();

            foreach (PDaqTaskSettings settings in mMainTest.TCD.PDaqTasks)
            {
                ProtocolSequenceItem item;
                item = new ProtocolSequenceItem(settings.Icon, settings.Name, Color.FromKnownColor(settings.Color));
                item.ShowGeneralArea = true;
                protocolTasks.Items.Add(item);
            }

            // Any previous selection is dropped because indexes may no longer refer to the same
            // task.
            protocolTasks.SelectedIndex = -1;

            // The hint text is drawn only while the sequence is empty.
            protocolTasks.DrawBackText = (protocolTasks.Items.Count == 0);

            protocolTasks.Invalidate();
            // Called here for its side effect of setting emblems and icon flags; the result is
            // ignored.
            ValidateProtocol();

            ProtocolSequenceView.RebuildBacklinks(mMainTest.TCD.PDaqTasks, protocolTasks);

            mMainTest.ConfigPane.ConfigEditor.PopulateTreeTasks();
        }

        /// <summary>
        /// Setting e.Cancel keeps the old selection when the settings UI currently shown has
        /// invalid input.
        /// </summary>
        private void protocolTasks_SelectedIndexChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int sel = protocolTasks.SelectedIndex;

           // check to see if the current settings are valid, otherwise cancel the selection change
            if (this.taskSettingsView1.HostedControl != null)
            {
                if (taskSettingsView1.HostedControl != null && !Utilities.Utilities.AreControlsValid(this.taskSettingsView1.HostedControl))
                {
                    e.Cancel = true;
                    return;
                }
            }

            // With no selection the host is emptied and the handler returns before validation,
            // backlink rebuilding and the cursor reset.
            if (sel == -1)
            {
                taskSettingsView1.HostedControl = null;
                return;
            }
            else
            {
                Sysout.MF.Cursor = Cursors.AppStarting;
                this.SuspendLayout();

                // The view index is used directly on PDaqTasks, relying on both lists sharing one
                // order.
                PDaqTaskSettings settings = mMainTest.TCD.PDaqTasks[sel];

                // The old settings UI is removed before the new container is hosted.
                taskSettingsView1.HostedControl = null;

                TabbedSettingsContainer t = new TabbedSettingsContainer();
                t.SetFirstTab(settings.GetSettingsUI(mMainTest), settings);
                taskSettingsView1.HostedControl = t;

                this.ResumeLayout();
            }

            ValidateProtocol();

            ProtocolSequenceView.RebuildBacklinks(mMainTest.TCD.PDaqTasks, protocolTasks);

            Sysout.MF.Cursor = Cursors.Arrow;
        }
        
        /// <summary>
        /// Walks the view items and, for each, makes the matching task's name unique, passing the
        /// task itself where new tasks pass null, then copies the name onto the view item.
        /// </summary>
        public void UpdateNames()
        {
            for (int i = 0; i < protocolTasks.Items.Count; i++)
            {
                mMainTest.TCD.PDaqTasks[i].Name = mMainTest.TCD.PDaqTasks.MakeUniqueName(mMainTest.TCD.PDaqTasks[i].Name, mMainTest.TCD.PDaqTasks[i]);
                protocolTasks.Items[i].Name = mMainTest.TCD.PDaqTasks[i].Name;
            }
            protocolTasks.Invalidate();

            mMainTest.ConfigPane.ConfigEditor.PopulateTreeTasks();
        }

        /// <summary>
        /// Returns false with no TCD or no tasks, leaving emblems untouched; otherwise validates
        /// every task.
        /// </summary>
        public bool ValidateProtocol()
        {
            bool result = true;

            if (mMainTest.TCD == null)
                return false;
            if (mMainTest.TCD.PDaqTasks.Count == 0)
                return false;

            for (int i = 0; i < mMainTest.TCD.PDaqTasks.Count; i++)
            {
                PDaqTaskSettings task = mMainTest.TCD.PDaqTasks[i];

                List<String> warnings = task.Validate(mMainTest);
                // A warning makes the result false, but the loop goes on so every item's emblem
                // and tooltip are refreshed.
                if (warnings.Count > 0)
                {
                    result = false;
                    protocolTasks.Items[i].Emblem = ProtocolSequenceItem.EmblemStyle.Warning;
                    StringBuilder sb = new StringBuilder();
                    foreach (String warning in warnings)
                        sb.AppendLine(warning);
                    // Warnings are joined one per line and the trailing line break trimmed.
                    protocolTasks.Items[i].ToolTipText = sb.ToString().TrimEnd();
                    protocolTasks.Items[i].DisplayToolTip = true;
                 }
                else
                {
                    protocolTasks.Items[i].Emblem = ProtocolSequenceItem.EmblemStyle.None;
                    protocolTasks.Items[i].ToolTipText = "";
                    protocolTasks.Items[i].DisplayToolTip = false;
                }

                // The view item needs at least as many entries as PDaqTasks, since the same index
                // is written here.
                protocolTasks.Items[i].NumReps = task.NumReps;

                //0 == StartAcqImmediately, 1 == ContinueToNextTaskAuto, 2 == StartTrigger, 3 == StopTrigger 
                protocolTasks.Items[i].GeneralIconDisplay[0] = task.StartAcqImmediately;
                protocolTasks.Items[i].GeneralIconDisplay[1] = task.ContinueToNextTaskAuto;
                protocolTasks.Items[i].GeneralIconDisplay[2] = (task.StartTriggerProvider != null);
                protocolTasks.Items[i].GeneralIconDisplay[3] = (task.StopTriggerProvider != null);
            }
            protocolTasks.Invalidate();

            return result;
        }

        /// <summary>
        /// Starts a copy drag of the palette item under SelectedIndex, carrying only the task's
        /// display name as a string.
        /// </summary>
        private void availibleTasks_MouseDown(object sender, MouseEventArgs e)
        {
            int sel = availibleTasks.SelectedIndex;
            if (sel != -1)
            {
                Bitmap bitmap = availibleTasks.Items[sel].DrawToBitmap();
                // The last drag's cursor is no longer shown, so it is released before the new one.
                if (this.mGiveFeedbackCursor != null)
                    this.mGiveFeedbackCursor.Dispose();
                // The hotspot is the bitmap's centre, so a 90x70 image gives (45, 35) and the
                // image stays centred on the pointer.
                this.mGiveFeedbackCursor = Utilities.Utilities.CreateCursorNoResize(bitmap, bitmap.Width / 2, bitmap.Height / 2);
                bitmap.Dispose();
                // Cleared so DragDrop treats this as a new task rather than a moved one.
                mDraggingItem = null;
                availibleTasks.DoDragDrop(availibleTasks.Items[sel].Name, DragDropEffects.Copy);
            }

        }

        /// <summary>
        /// Works in two phases: the first left-button move with no pending clone records the start
        /// point and clones the selected task; later moves start the drag once the pointer is more
        /// than 10 pixels away.
        /// </summary>
        private void protocolTasks_mouseDrag(object sender, MouseEventArgs e)
        {


            if (e.Button == MouseButtons.Left)
            {
                if (mDraggingItem == null)
                {
                    mStartDrag = e.Location;
                    int sel = protocolTasks.SelectedIndex;
                    if (sel != -1)
                    {
                        // If nothing is selected no clone is made, so the next move records a new
                        // start point.
                        mDraggingItem = Utilities.Utilities.Clone<PDaqTaskSettings>(mMainTest.TCD.PDaqTasks[sel]);
                    }
                }
                else
                {
                    // From (0,0), a pointer at (6,8) is exactly 10 away and does not start a drag;
                    // (7,8) is about 10.6 and does.
                    double dist = Math.Sqrt(Math.Pow(e.Location.X - mStartDrag.X, 2) + Math.Pow(e.Location.Y - mStartDrag.Y, 2));
                    if (dist > 10)
                    {
                        int sel = protocolTasks.SelectedIndex;
                        if (sel != -1)
                        {
                            // Only Control copies the task, and the copy gets a name unique in the
                            // list. Any other modifier, or none, moves it, so the task leaves the
                            // data list here and its view item goes a few lines below. Its place is
                            // kept for a drag cancelled with Escape.
                            mMovedFrom = (ModifierKeys != Keys.Control) ? sel : -1;
                            if (ModifierKeys != Keys.Control)
                                mMainTest.TCD.PDaqTasks.RemoveAt(sel);
                            else
                                mDraggingItem.Name = mMainTest.TCD.PDaqTasks.MakeUniqueName(mDraggingItem.Name, null);

                            // The bitmap is drawn before the view item is removed below, since
                            // afterwards index sel refers to a different item.
                            Bitmap bitmap = protocolTasks.Items[sel].DrawToBitmap();
                            if (this.mGiveFeedbackCursor != null)
                                this.mGiveFeedbackCursor.Dispose();
                            this.mGiveFeedbackCursor = Utilities.Utilities.CreateCursorNoResize(bitmap, bitmap.Width / 2, bitmap.Height / 2);
                            bitmap.Dispose();

                            if (ModifierKeys != Keys.Control)
                                protocolTasks.Items.RemoveAt(sel);
                            protocolTasks.SelectedIndex = -1;
                            protocolTasks.DrawBackText = (protocolTasks.Items.Count == 0);
                            protocolTasks.Invalidate();

                            // The config editor's task tree is refreshed because the task list may
                            // have just lost an entry.
                            mMainTest.ConfigPane.ConfigEditor.PopulateTreeTasks();
                            // The payload string is empty; DragDrop takes the task from
                            // mDraggingItem instead.
                            protocolTasks.DoDragDrop("", DragDropEffects.Move);
                        }
                    }
                }
            }

        }

        private void protocolTasks_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts whatever the source allows: Copy from the palette, Move from the sequence.
            e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// Escape cancels a drag: a task moved out of the sequence goes back where it was. A drop
        /// outside the sequence, without Escape, still removes it.
        /// </summary>
        private void protocolTasks_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.EscapePressed && mDraggingItem != null && mMovedFrom != -1)
            {
                // mMovedFrom is -1 for a copy, so an escaped copy is simply abandoned rather than
                // reinserted.
                mMainTest.TCD.PDaqTasks.Insert(mMovedFrom, mDraggingItem);
                mDraggingItem = null;
                PopulateUI();
            }
        }

        /// <summary>
        /// Shared by both views; it replaces the system drag cursor with the dragged item's image.
        /// </summary>
        private void allTasks_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            if (mGiveFeedbackCursor != null)
                Cursor.Current = mGiveFeedbackCursor;
        }

        private void protocolTasks_DragDrop(object sender, DragEventArgs e)
        {
            // The insert position comes from the marker that DragOver moves; it is read before
            // PopulateUI clears the marker.
            int dropIndex = protocolTasks.InsertIndex;

            TypeConverter tc = TypeDescriptor.GetConverter(typeof(PDaqProtocolTask));
            string data = (string)e.Data.GetData(typeof(string));

            PDaqTaskSettings newTask = null;
            if (mDraggingItem != null)
            {
                newTask = mDraggingItem;
            }


            // Cleared so the next drag starts without a leftover clone.
            mDraggingItem = null;
            if (newTask == null)
            {
                // The dropped string is the name the converter produced in FillAvailibleTasks,
                // converted back to the enum value.
                PDaqProtocolTask task = (PDaqProtocolTask)tc.ConvertFromString(data);

                switch (task)
                {
                    case PDaqProtocolTask.SimplePlotTask:
                        newTask = new PDaqSimplePlotTaskSettings();
                        break;
                    case PDaqProtocolTask.SetupMonitoringTask:
                        newTask = new PDaqSetupMonitoringTaskSettings();
                        break;
                    case PDaqProtocolTask.AcquireMvcForce:
                        newTask = new PDaqAcquireMvcForceTaskSettings();
                        break;
                    case PDaqProtocolTask.AcquireMvcRms:
                        newTask = new PDaqAcquireMvcRmsTaskSettings();
                        break;
                    case PDaqProtocolTask.FixedMVC:
                        newTask = new PDaqFixedMVCTaskSettings();
                        break;
                    case PDaqProtocolTask.OffsetCompensation:
                        newTask = new PDaqOffsetCompensateTaskSettings();
                        break;
                    case PDaqProtocolTask.BarFeedback:
                        newTask = new PDaqBarFeedbackTaskSettings();
                        break;
                    case PDaqProtocolTask.DataCollectComplex:
                        newTask = new PDaqDataCollectComplexTaskSettings();
                        break;
                    case PDaqProtocolTask.TestExport:
                        newTask = new PDaqTestExportTaskSettings();
                        break;
                    default:
                        MessageBox.Show("Unknown or unimplemented task type.");
                        return;
                }


                // The dropped name becomes the base for a name unique in the list.
                newTask.Name = mMainTest.TCD.PDaqTasks.MakeUniqueName(data, null);
                newTask.Color = (KnownColor)tc.ConvertTo(task, typeof(KnownColor));
            }

            // When InsertIndex is -1 no task is added, though the view is still rebuilt.
            if (dropIndex != -1)
                mMainTest.TCD.PDaqTasks.Insert(dropIndex, newTask);

            protocolTasks.ClearDragToMarker();
            PopulateUI();

            // PopulateUI reset the selection to -1, so the new task is selected again afterwards.
            if (dropIndex != -1)
                protocolTasks.SelectedIndex = dropIndex;
        }

        private void protocolTasks_DragOver(object sender, DragEventArgs e)
        {
            // Drag coordinates arrive in screen space and are converted to the view's client space
            // for the marker.
            protocolTasks.MoveDragToMarker(protocolTasks.PointToClient(new Point(e.X, e.Y)));
        }

        private void linkLabelSuggest_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FeedbackDialog d = new FeedbackDialog("Describe the workflow template which you would like to see" +
                " in a future version of EMGworks.  Any details on how this will be used in your experiment" +
                " will help Evrelix design a better set of templates.",
                "Workflow Template Suggestion");
            // Shown modally, owned by the main form.
            d.ShowDialog(Sysout.MF);
        }

        /// <summary>
        /// Collapsing the palette shrinks the top row from 250 to 175 and fixes the palette row at
        /// 29 pixels, so the freed 75 pixels go to the settings view in the 100-percent row below;
        /// expanding restores the designer's sizes.
        /// </summary>
        private void ultraExpandableGroupBox1_ExpandedStateChanged(object sender, EventArgs e)
        {
            if (this.ultraExpandableGroupBox1.Expanded)
            {
                tableLayoutPanel1.RowStyles[0].Height = 250;

                tableLayoutPanel2.RowStyles[1].SizeType = SizeType.Percent;
                tableLayoutPanel2.RowStyles[1].Height = 50;

            }
            else
            {
                tableLayoutPanel1.RowStyles[0].Height = 175;

                tableLayoutPanel2.RowStyles[1].SizeType = SizeType.Absolute;
                tableLayoutPanel2.RowStyles[1].Height = 29;

            }

        }

        private void protocolTasks_MouseDown(object sender, MouseEventArgs e)
        {
            // Each press drops the pending clone, so it starts a fresh drag. (Mono moves the pointer
            // over the view, buttons up, before it delivers the drop, so a move must not clear it.)
            mDraggingItem = null;
             if(e.Button == MouseButtons.Right)
            {
                // The menu is only shown when a task is selected, placed (100, 180) from the
                // location the view reports, relative to this pane.
                Point pos = this.protocolTasks.RightClick_FindRealLocation(new Point(e.X,e.Y));
                if (this.protocolTasks.SelectedIndex != -1)
                {
                    RightclickMenuStrip.Visible = true;
                    RightclickMenuStrip.Show(this, new Point((pos.X + 100), (pos.Y + 180)));
                }
               
            }
        }

        /// <summary>
        /// The clone gets a name unique in the list, as a Ctrl-drag copy does. It is inserted at the
        /// selected index, so it sits before the original, and the selection at sel then points to the copy.
        /// </summary>
        private void taskDuplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {

            int sel = protocolTasks.SelectedIndex;
            PDaqTaskSettings copy = null;
            if (sel != -1)
            {   
                copy = Utilities.Utilities.Clone<PDaqTaskSettings>(mMainTest.TCD.PDaqTasks[sel]);
                copy.Name = mMainTest.TCD.PDaqTasks.MakeUniqueName(copy.Name, null);
                mMainTest.TCD.PDaqTasks.Insert(sel, copy);
                // PopulateUI clears the selection, so it is set again to the inserted copy.
                PopulateUI();
                protocolTasks.SelectedIndex = sel;
            }

        }
             
    }
}
