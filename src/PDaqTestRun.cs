using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UIHelpers;
using Utilities;
using PDaqTest.PDaqUI;
using Base;

namespace PDaqTest
{
    public class PDaqTestRun : UserControl
    {
        /// <summary>
        /// required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PDaqTestMain mMainTest;
        private DescriptiveButton descriptiveButtonRunStep;
        private TableLayoutPanel tableLayoutPanel1;
        private DescriptiveButton descriptiveButtonReturnToConfigEditor;
        private OpenFileDialog openFileDialog1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem runTaskToolStripMenuItem;
        private ToolStripMenuItem clearMVCToolStripMenuItem;
        private DescriptiveButton descriptiveButtonNextSubject;
        private ProtocolSequenceView protocolSequenceView;

        /// <summary>
        /// Designer-only constructor. mMainTest stays null, so the run methods cannot be used from
        /// an instance built this way.
        /// </summary>
        public PDaqTestRun()
        {
            InitializeComponent();
        }

        public PDaqTestRun(PDaqTestMain mainTest)
        {
            mMainTest = mainTest;

            InitializeComponent();
            // KeyPress is wired here rather than in the designer code so Enter can start the
            // selected task.
            protocolSequenceView.KeyPress += protocolSequenceView_KeyPress;
            protocolSequenceView.BackgroundText = "All workflow tasks have been completed.";
        }

        #region UI Population

        public void PopulateUI()
        {
            // config the header
            mMainTest.ConfigPane.BreadcrumbNavigator.SetSize(2);

            // add the breadcrumb and hook up the back click
            mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new Breadcrumb("Run: " + mMainTest.TestRun.Name, true));
            // Removed again in descriptiveButtonReturnToConfigEditor_Click and when a runner
            // starts; removed first here too, so a repopulate does not hook it twice.
            mMainTest.ConfigPane.BreadcrumbNavigator.BackClick -= descriptiveButtonReturnToConfigEditor_Click;
            mMainTest.ConfigPane.BreadcrumbNavigator.BackClick += descriptiveButtonReturnToConfigEditor_Click;
            mMainTest.ConfigPane.BreadcrumbNavigator.Invalidate();
                        
            // first recreate them
            protocolSequenceView.Items.Clear();

            // With an empty task list this stays true, so the completion background text is drawn.
            bool allCompleted = true;
            foreach (PDaqTaskSettings task in mMainTest.TCD.PDaqTasks)
            {
                // add the protocol sequence items
                ProtocolSequenceItem newPSI = new ProtocolSequenceItem(task.Icon, task.Name, Color.FromKnownColor(task.Color));
                if (task.Completed) newPSI.Emblem = ProtocolSequenceItem.EmblemStyle.Check;
                else
                {
                    newPSI.Emblem = ProtocolSequenceItem.EmblemStyle.None;
                    allCompleted = false;
                }

                newPSI.ToolTipText = task.GetDescription().TrimEnd();
                newPSI.DisplayToolTip = true;
                newPSI.ShowGeneralArea = true;
                newPSI.NumReps = task.NumReps;
                // Icon slots in order: start acquisition immediately, auto-continue, start trigger
                // present, stop trigger present.
                newPSI.GeneralIconDisplay[0] = task.StartAcqImmediately;
                newPSI.GeneralIconDisplay[1] = task.ContinueToNextTaskAuto;
                newPSI.GeneralIconDisplay[2] = task.StartTriggerProvider != null;
                newPSI.GeneralIconDisplay[3] = task.StopTriggerProvider != null;

                protocolSequenceView.Items.Add(newPSI);
            }

            protocolSequenceView.DrawBackText = allCompleted;

            // rebuild the connections
            ProtocolSequenceView.RebuildBacklinks(mMainTest.TCD.PDaqTasks, protocolSequenceView);

            // select the current task if there is one
            if (mMainTest.TCD.CurrentTaskIndex >= 0 && mMainTest.TCD.CurrentTaskIndex < protocolSequenceView.Items.Count)
            {
                protocolSequenceView.SelectedIndex = mMainTest.TCD.CurrentTaskIndex;
                descriptiveButtonRunStep.Enabled = true;
            }
            else
            {
                protocolSequenceView.SelectedIndex = -1;
                descriptiveButtonRunStep.Enabled = false;
            }

            // update it
            protocolSequenceView.Invalidate();

            // and reset the channel ready for test
            mMainTest.ReadyToGo = false;

            // update the focus tot he test run screen to allow "enter" key to start tasks
            protocolSequenceView.Focus();
        }
        #endregion

        public void RunTaskAt(int idx)
        {
            PDaqTaskSettings t = mMainTest.TCD.PDaqTasks[idx];

            // The task is marked completed and the index is advanced before any runner exists.
            // Every cancel or failure path below must set CurrentTaskIndex back to idx so the same
            // task stays selected.
            t.Completed = true;
            mMainTest.TCD.CurrentTaskIndex = idx + 1;

            // swith on the task and do whatever it says (yay duck typing)
            PDaqTaskRun.PDaqTaskRunner r = null;

            if (t is PDaqSetupMonitoringTaskSettings)
            {
                r = new PDaqTaskRun.PDaqSetupMonitoringTR(mMainTest, (PDaqSetupMonitoringTaskSettings)t);
            }
            else if (t is PDaqSimplePlotTaskSettings)
            {
                r = new PDaqTaskRun.PDaqSimplePlotTR(mMainTest, (PDaqSimplePlotTaskSettings)t);
            }
            else if (t is PDaqAcquireMvcForceTaskSettings || t is PDaqAcquireMvcRmsTaskSettings)
            {
                // Force and RMS settings share the PDaqAcquireMvcTaskSettings base, so one runner
                // handles both.
                r = new PDaqTaskRun.PDaqAcquireMvcTR(mMainTest, (PDaqAcquireMvcTaskSettings)t);
            }
            else if (t is PDaqFixedMVCTaskSettings)
            {
                // no need for a runner - display the input box to get the info
                PDaqFixedMVCTaskSettings s = (PDaqFixedMVCTaskSettings)t;

                string mvcValue = "";
                // A null (not yet acquired) value is shown as an empty field, not as 0.
                if (s.AcquiredMvcValue != null) mvcValue = s.AcquiredMvcValue.Value.ToString();
                string mvcOffset = "";
                if (s.AcquiredMvcOffset != null) mvcOffset = s.AcquiredMvcOffset.Value.ToString();

                DialogGetMVC d = new DialogGetMVC(t.Name, mvcValue, mvcOffset, false, s.SensorForFeedback);
                DialogResult res;

                float val;
                float off;

                do
                {
                    res = d.ShowDialog(Sysout.MF);

                } while (res == DialogResult.OK && (!float.TryParse(d.MvcValueText, out val) || !float.TryParse(d.MvcOffsetText, out off)));

                // The values are parsed again after the loop because the out values from the loop
                // condition are not definitely assigned there. After OK both fields parse; after
                // Cancel the values are not used.
                float.TryParse(d.MvcValueText, out val);
                float.TryParse(d.MvcOffsetText, out off);

                if (res == DialogResult.OK)
                {
                    // update
                    s.ManuallyEnteredMVC = false;
                    s.AcquiredMvcValue = val;
                    s.AcquiredMvcOffset = off;
                    mMainTest.ConfigPane.TestRunPane.PopulateUI();
                }
                else
                {
                    // invalidate
                    s.ManuallyEnteredMVC = false;
                    s.AcquiredMvcValue = null;
                    s.AcquiredMvcOffset = null;
                    s.Completed = false;
                    // Cancelling the dialog resets the index to this task, so the following
                    // PopulateUI selects it again instead of the next one.
                    mMainTest.TCD.CurrentTaskIndex = idx;
                    mMainTest.ConfigPane.TestRunPane.PopulateUI();
                }

                // since we may not call r.RunnerDisplayed, check for it here
                if (mMainTest.ConfigPane.CurrentPane is PDaqTaskRun.PDaqTaskRunner)
                {
                    mMainTest.ConfigPane.SlideLastPane();
                }

                return;
            }
            else if (t is PDaqOffsetCompensateTaskSettings)
            {
                r = new PDaqTaskRun.PDaqOffsetCompensateTR(mMainTest, (PDaqOffsetCompensateTaskSettings)t);
            }
            else if (t is PDaqDataCollectComplexTaskSettings)
            {
                r = new PDaqTaskRun.PDaqDataCollectComplexTR(mMainTest, (PDaqDataCollectComplexTaskSettings)t);
            }
            else if (t is PDaqBarFeedbackTaskSettings)
            {
                r = new PDaqTaskRun.PDaqBarFeedbackTR(mMainTest, (PDaqBarFeedbackTaskSettings)t);
            }
            else if (t is PDaqTestExportTaskSettings)
            {
                FolderBrowserDialog d = new FolderBrowserDialog();
                d.Description = "Choose folder to export to...";

                if (d.ShowDialog(Sysout.MF) == DialogResult.OK)
                {
                    // perform the export in the background
                    DBExportCmd c = new DBExportCmd(mMainTest.TestRun.Name, d.SelectedPath);
                    c.TestRuns.Add(mMainTest.TestRun.Name, mMainTest.TestRun);
                    // The export runs through the command stack in the background. The target path
                    // is opened right after it is queued.
                    EW4App.MainForm.Get().CommandStack.BackgroundPushAndDo(c);

                    Utilities.Utilities.InvokeOpenFileVerb(c.TargetFilePath);
                }
                else
                {
                    // cancelled: the task stays to be run
                    t.Completed = false;
                    mMainTest.TCD.CurrentTaskIndex = idx;
                }

                // since we may not call r.RunnerDisplayed, check for it here
                if (mMainTest.ConfigPane.CurrentPane is PDaqTaskRun.PDaqTaskRunner)
                {
                    mMainTest.ConfigPane.SlideLastPane();
                }

                // Export never uses a runner, so the list is refreshed here to show the check and
                // the advanced selection (after a cancel, the task still selected).
                mMainTest.ConfigPane.TestRunPane.PopulateUI();

                return;
            }

            if (r != null)
            {
                // don't react to the back click event now that we are running an experiment
                mMainTest.ConfigPane.BreadcrumbNavigator.BackClick -= descriptiveButtonReturnToConfigEditor_Click;

                // The runner has to be set as the last pane before ConfigureThePipe and the slide,
                // so the slide has a target.
                mMainTest.ConfigPane.SetLastControl(r);

                if (r.ConfigureThePipe())
                {
                    // disable during slide
                    mMainTest.ConfigPane.SlidingPanel.MoveComplete += SlidingPanel_MoveComplete;

                    mMainTest.ConfigPane.SlideNextPane();
                }
                else
                {
                    // invalidate
                    mMainTest.TCD.CurrentTaskIndex = idx;
                    // ConfigureThePipe refused, so the index goes back to this task and the list
                    // is redrawn.
                    mMainTest.ConfigPane.TestRunPane.PopulateUI();

                    // since we may not call r.RunnerDisplayed, check for it here
                    if (mMainTest.ConfigPane.CurrentPane is PDaqTaskRun.PDaqTaskRunner)
                    {
                        mMainTest.ConfigPane.SlideLastPane();
                    }
                }
            }
            else
            {
                // Task settings types not matched above reach here. The task has already been
                // marked completed and the index advanced.
                MessageBox.Show("Task runner not implemented or task unkown.");
            }
        }

        private void SlidingPanel_MoveComplete(object sender, EventArgs e)
        {
            PDaqTaskRun.PDaqTaskRunner r = mMainTest.ConfigPane.CurrentPane as PDaqTaskRun.PDaqTaskRunner;
            // Unsubscribe first so the handler fires once per started task, not on every later
            // slide.
            mMainTest.ConfigPane.SlidingPanel.MoveComplete -= SlidingPanel_MoveComplete;
            r.RunnerDisplayed();
        }

        #region UI Event Handlers

        /// <summary>
        /// Handles the Click event of the descriptiveButtonRunStep control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void descriptiveButtonRunStep_Click(object sender, EventArgs e)
        {
            if (protocolSequenceView.SelectedIndex != -1)
            {
                RunTaskAt(protocolSequenceView.SelectedIndex);
            }
        }

        /// <summary>
        /// Handles the Click event of the DescriptiveButtonReturnToConfigEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void descriptiveButtonReturnToConfigEditor_Click(object sender, EventArgs e)
        {
            // not reacting anymore
            mMainTest.ConfigPane.BreadcrumbNavigator.BackClick -= descriptiveButtonReturnToConfigEditor_Click;

            mMainTest.ConfigPane.ConfigEditor.PopulateUI();
            mMainTest.SlideLastPane();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the protocolSequenceView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void protocolSequenceView_SelectedIndexChanged(object sender, CancelEventArgs e)
        {
            descriptiveButtonRunStep.Enabled = (protocolSequenceView.SelectedIndex != -1);
        }

        /// <summary>
        /// Handles the MouseDoubleClick event of the protocolSequenceView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void protocolSequenceView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // AutoScrollPosition is negative when scrolled. For example, scrolled down 100 gives Y
            // = -100, and a click at 20 becomes 120 in item coordinates.
            Point ClickPt = new Point(e.X - protocolSequenceView.AutoScrollPosition.X, e.Y - protocolSequenceView.AutoScrollPosition.Y);

            int prevItem = protocolSequenceView.SelectedIndex;

            // hitest
            if (prevItem != -1 && protocolSequenceView.Items[prevItem].HitTest(ClickPt) && e.Button == MouseButtons.Left)
            {
                // run the task
                RunTaskAt(protocolSequenceView.SelectedIndex);
            }
        }

        /// <summary>
        /// Handles the KeyPress event of the protocolSequenceView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void protocolSequenceView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the Enter key. Marking it handled stops further processing of the key.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;

                if (protocolSequenceView.SelectedIndex != -1)
                {
                    RunTaskAt(protocolSequenceView.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Handles the MouseClick event of the protocolSequenceView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void protocolSequenceView_MouseClick(object sender, MouseEventArgs e)
        {
            Point ClickPt = new Point(e.X - protocolSequenceView.AutoScrollPosition.X, e.Y - protocolSequenceView.AutoScrollPosition.Y);

            int prevItem = protocolSequenceView.SelectedIndex;

            // hitest
            if (prevItem != -1 && protocolSequenceView.Items[prevItem].HitTest(ClickPt) && e.Button == MouseButtons.Right)
            {
                // show the context menu
                clearMVCToolStripMenuItem.Enabled = (mMainTest.TCD.PDaqTasks[prevItem] is PDaqAcquireMvcTaskSettings);
                contextMenuStrip1.Show(protocolSequenceView, e.X, e.Y);
            }
        }

        /// <summary>
        /// Handles the Click event of the runTaskToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void runTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through the button handler so the same selected-index check applies.
            descriptiveButtonRunStep.PerformClick();
        }

        /// <summary>
        /// Handles the Click event of the clearMVCToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void clearMVCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int index = protocolSequenceView.SelectedIndex;

            PDaqAcquireMvcTaskSettings t = mMainTest.TCD.PDaqTasks[index] as PDaqAcquireMvcTaskSettings;

            t.AcquiredMvcValue = null;
            t.AcquiredMvcOffset = null;
            t.ManuallyEnteredMVC = false;
            // Clearing Completed puts the task back to the unchecked emblem, so it can be run
            // again for this subject.
            t.Completed = false;

            PopulateUI();
        }

        
        /// <summary>
        /// Handles the Click event of the descriptiveButtonNextSubject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void descriptiveButtonNextSubject_Click(object sender, EventArgs e)
        {
            // warn the user if not all tasks are run on this subject
            bool allRun = true;

            foreach (PDaqTaskSettings task in mMainTest.TCD.PDaqTasks)
            {
                if (!task.Completed)
                {
                    allRun = false;
                }
            }

            DialogResult res = DialogResult.Yes;
            
            // The user is asked only when some task is incomplete. Otherwise res stays Yes and the
            // move goes ahead.
            if (!allRun)
            {
                res = MessageBox.Show("All tasks have not been run on the current subject.\nComplete this test run and move to the next subject anyway?", 
                                      "Confirm Next Subject", 
                                      MessageBoxButtons.YesNo, 
                                      MessageBoxIcon.Question);
            }

            if (res == DialogResult.Yes)
            {
                // get rid of this page
                mMainTest.SlideLastPane();

                // clear the current state so that the next run will be counted as in a separate study
                mMainTest.ConfigPane.ConfigEditor.IsQuickRun = true;

                // repopulate the config editor so that the state will be reset (the run number will increment)
                mMainTest.ConfigPane.ConfigEditor.PopulateUI();

                // and begin the next test
                mMainTest.ConfigPane.ConfigEditor.DoNext();
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only managed components are released, and only on an explicit dispose.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.descriptiveButtonRunStep = new UIHelpers.DescriptiveButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.descriptiveButtonReturnToConfigEditor = new UIHelpers.DescriptiveButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.runTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearMVCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.descriptiveButtonNextSubject = new UIHelpers.DescriptiveButton();
            this.protocolSequenceView = new PDaqTest.PDaqUI.ProtocolSequenceView();
            this.tableLayoutPanel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.descriptiveButtonRunStep, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.descriptiveButtonReturnToConfigEditor, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.descriptiveButtonNextSubject, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 324);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(912, 88);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // descriptiveButtonRunStep
            // 
            this.descriptiveButtonRunStep.DetailText = "Proceed to the selected step in the experiment workflow.";
            this.descriptiveButtonRunStep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptiveButtonRunStep.LargeText = "Run Task";
            this.descriptiveButtonRunStep.LeftImage = global::PDaqTest.Properties.Resources.run_test_select;
            this.descriptiveButtonRunStep.Location = new System.Drawing.Point(613, 13);
            this.descriptiveButtonRunStep.Name = "descriptiveButtonRunStep";
            this.descriptiveButtonRunStep.Size = new System.Drawing.Size(286, 62);
            this.descriptiveButtonRunStep.TabIndex = 0;
            this.descriptiveButtonRunStep.UseVisualStyleBackColor = true;
            this.descriptiveButtonRunStep.Click += new System.EventHandler(this.descriptiveButtonRunStep_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Image Files|*.jpg;*.jpeg;*.gif;*.bmp;*.png";
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Title = "Open a picture...";
            // 
            // descriptiveButtonReturnToConfigEditor
            // 
            this.descriptiveButtonReturnToConfigEditor.DetailText = "Modify the experiment.";
            this.descriptiveButtonReturnToConfigEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptiveButtonReturnToConfigEditor.LargeText = "Return to Test Configuration";
            this.descriptiveButtonReturnToConfigEditor.LeftImage = global::PDaqTest.Properties.Resources.return_to_protocol;
            this.descriptiveButtonReturnToConfigEditor.Location = new System.Drawing.Point(13, 13);
            this.descriptiveButtonReturnToConfigEditor.Name = "descriptiveButtonReturnToConfigEditor";
            this.descriptiveButtonReturnToConfigEditor.Size = new System.Drawing.Size(284, 62);
            this.descriptiveButtonReturnToConfigEditor.TabIndex = 4;
            this.descriptiveButtonReturnToConfigEditor.UseVisualStyleBackColor = true;
            this.descriptiveButtonReturnToConfigEditor.Click += new System.EventHandler(this.descriptiveButtonReturnToConfigEditor_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runTaskToolStripMenuItem,
            this.clearMVCToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(131, 48);
            // 
            // runTaskToolStripMenuItem
            // 
            this.runTaskToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.run_test_sm;
            this.runTaskToolStripMenuItem.Name = "runTaskToolStripMenuItem";
            this.runTaskToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.runTaskToolStripMenuItem.Text = "Run Task";
            this.runTaskToolStripMenuItem.Click += new System.EventHandler(this.runTaskToolStripMenuItem_Click);
            // 
            // clearMVCToolStripMenuItem
            // 
            this.clearMVCToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.delete_test_config;
            this.clearMVCToolStripMenuItem.Name = "clearMVCToolStripMenuItem";
            this.clearMVCToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.clearMVCToolStripMenuItem.Text = "Clear MVC";
            this.clearMVCToolStripMenuItem.Click += new System.EventHandler(this.clearMVCToolStripMenuItem_Click);
            // 
            // descriptiveButtonNextSubject
            // 
            this.descriptiveButtonNextSubject.DetailText = "Run another subject on this workflow.";
            this.descriptiveButtonNextSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptiveButtonNextSubject.LargeText = "Next Subject";
            this.descriptiveButtonNextSubject.LeftImage = global::PDaqTest.Properties.Resources.largeusers;
            this.descriptiveButtonNextSubject.Location = new System.Drawing.Point(313, 13);
            this.descriptiveButtonNextSubject.Name = "descriptiveButtonNextSubject";
            this.descriptiveButtonNextSubject.Size = new System.Drawing.Size(284, 62);
            this.descriptiveButtonNextSubject.TabIndex = 6;
            this.descriptiveButtonNextSubject.UseVisualStyleBackColor = true;
            this.descriptiveButtonNextSubject.Click += new System.EventHandler(this.descriptiveButtonNextSubject_Click);
            // 
            // protocolSequenceView
            // 
            this.protocolSequenceView.AssociatedSettingsView = null;
            this.protocolSequenceView.AutoFitWidth = true;
            this.protocolSequenceView.AutoScroll = true;
            this.protocolSequenceView.AutoScrollMinSize = new System.Drawing.Size(50, 350);
            this.protocolSequenceView.BackColor = System.Drawing.SystemColors.Control;
            this.protocolSequenceView.BackgroundText = "";
            this.protocolSequenceView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.protocolSequenceView.DrawBackText = false;
            this.protocolSequenceView.DrawConnections = true;
            this.protocolSequenceView.DrawLinkIcons = true;
            this.protocolSequenceView.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.protocolSequenceView.ItemSize = new System.Drawing.Size(200, 100);
            this.protocolSequenceView.ItemSpacing = 50;
            this.protocolSequenceView.Location = new System.Drawing.Point(10, 10);
            this.protocolSequenceView.Name = "protocolSequenceView";
            this.protocolSequenceView.SelectedIndex = -1;
            this.protocolSequenceView.Size = new System.Drawing.Size(912, 314);
            this.protocolSequenceView.TabIndex = 5;
            this.protocolSequenceView.SelectedIndexChanged += new System.ComponentModel.CancelEventHandler(this.protocolSequenceView_SelectedIndexChanged);
            this.protocolSequenceView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.protocolSequenceView_MouseClick);
            this.protocolSequenceView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.protocolSequenceView_MouseDoubleClick);
            // 
            // PDaqTestRun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.protocolSequenceView);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PDaqTestRun";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(932, 422);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
	}
}
