using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Principal;
using System.Threading;
using System.ServiceModel;
using System.Timers;
using EW4App;
using Base;
using CommandManagement;
using Infragistics.Win.UltraWinDock;
using UIHelpers;

namespace PDaqTest.PDaqTaskRun
{
    /// <summary>
    /// Implements IUICommandHandler through LocalCommands and UIHandlerActive; derived runners can
    /// override the virtual hooks PreStartDF, PostStopDF, FirstSampleAcquired, UserChoseTaskDone
    /// and ConfigureThePipe, and can fill the two plot panels.
    /// </summary>
    public class PDaqTaskRunner : UserControl, IUICommandHandler
    {
        /// <summary>
        /// Designer-only constructor: the settings, the main test and the timers stay null, so the
        /// task methods cannot be used on this instance.
        /// </summary>
        public PDaqTaskRunner() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Needs a non-null mainTest and settings, and mainTest.TestSpecificPrefs must be a
        /// PDaqUserPrefs because the font code casts it; if settings is absent from the task list,
        /// IndexOf gives -1 and the first task's name is shown as the next one.
        /// </summary>
        public PDaqTaskRunner(PDaqTestMain mainTest, PDaqTaskSettings settings) : base()
        {
            TextToSpeech.Get(); // Cause the TextToSpeech singleton to be created
            mSettings = settings;
            mMainTest = mainTest;
            InitializeComponent();

            // Post-stop timer: mMainTest_DataFlowStopped starts it and its first tick stops it, so
            // each stop yields one PostStopDF call about 200 ms later.
            m_timer = new System.Timers.Timer();
            m_timer.Elapsed += new ElapsedEventHandler(m_timer_Tick);
            // Raises Elapsed through this control's thread, so the tick handlers can touch
            // controls directly.
            m_timer.SynchronizingObject = this;
            m_timer.Interval = 200;

            // Breadcrumb trail of size 3: the current task marked true, then the following task
            // marked false if there is one. Example: tasks A, B, C with settings B gives index 1;
            // 2 < 3, so C is appended, while for C nothing follows.
            mMainTest.ConfigPane.BreadcrumbNavigator.SetSize(3);
            mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new Breadcrumb(settings.Name, true));
            var idx = mMainTest.TCD.PDaqTasks.IndexOf(settings);
            if (idx + 1 < mMainTest.TCD.PDaqTasks.Count)
            {
                mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new Breadcrumb(mMainTest.TCD.PDaqTasks[idx + 1].Name, false));
            }
            mMainTest.ConfigPane.BreadcrumbNavigator.Invalidate();

            // LocalCommands carry this runner's own execute and update handlers, while the global
            // commands added next route through the manager's dispatch methods.
            mLocalCommands = new CommandManager.CommandsList(CommandManager.Get());

            // Define other test runner commands here
            CommandManager.Get().Commands.Add(
                new Command("PDaqTaskDone", new Command.ExecuteHandler(CommandManager.Get().DispatchCommandExecute), new Command.UpdateHandler(CommandManager.Get().DispatchCommandUpdate)));
            CommandManager.Get().Commands.Add(
                new Command("PDaqTaskNext", new Command.ExecuteHandler(CommandManager.Get().DispatchCommandExecute), new Command.UpdateHandler(CommandManager.Get().DispatchCommandUpdate)));

            // Define Task Runner commands here
            LocalCommands.Add(new Command("PDaqTaskDone", new Command.ExecuteHandler(OnButtonDone), new Command.UpdateHandler(UpdateButtonDone),
                /*supportsMultiExecute*/ true));
            LocalCommands.Add(new Command("PDaqTaskNext", new Command.ExecuteHandler(OnButtonNext), new Command.UpdateHandler(UpdateButtonNext),
                /*supportsMultiExecute*/ true));
           
            // UnhookFromCommandsAndPipeline is the only place in this class that removes this
            // registration and the four button links made below.
            CommandManager.Get().AddCommandHandler(this);

            // hook the commands to the task control buttons
            LocalCommands["PDaqTaskDone"].CommandUIControls.Add(buttonDone);
            LocalCommands["PDaqTaskNext"].CommandUIControls.Add(buttonNext);
            // Start and Stop use the shared TestPlay and TestStop commands; this class defines no
            // handlers for them.
            CommandManager.Get().Commands["TestPlay"].CommandUIControls.Add(buttonStart);
            CommandManager.Get().Commands["TestStop"].CommandUIControls.Add(buttonStop);

            // Here we add commands to use the RxPlotContainers suppleid
            LocalCommands.Add(new Command("POCMaximizeSelf", new Command.ExecuteHandler(POCMaximizeSelfExecute), new Command.UpdateHandler(POCMaximizeSelfUpdate),
                /*supportsMultiExecute*/ true));
            LocalCommands.Add(new Command("POCEqualSizeSelf", new Command.ExecuteHandler(POCEqualSizeSelfExecute), new Command.UpdateHandler(POCEqualSizeSelfUpdate),
                /*supportsMultiExecute*/ true));

            // customize Subject text size and screen size based on preference, 
            Screen[] screens = Screen.AllScreens;
            // Only an exact two-screen setup moves the subject pane; with one screen or three or
            // more, the designer layout stays.
            if (screens.Length == 2)
            {
                Screen primaryScreen = screens[0].Primary ? screens[0] : screens[1];
                Screen subjectPaneScreen = screens[0].Primary ? screens[1] : screens[0];

                // If the runner sits on the primary screen, the subject pane floats on the other
                // screen's working area.
                if (primaryScreen.Bounds.Contains(this.PointToScreen(this.Location)))
                {
                    this.ultraDockManager1.ControlPanes[0].Float(true, subjectPaneScreen.WorkingArea);
                }

                // Centres a 1152 by 576 region with at least 20 px at each side. Example: a
                // 1920x1040 working area gives wideMargin 384 and highMargin 232, so the padding
                // is 384 left and right, 132 at the top and 107 at the bottom.
                int wideMargin = Math.Max((subjectPaneScreen.WorkingArea.Width - 1152) / 2, 20);
                int highMargin = Math.Max((subjectPaneScreen.WorkingArea.Height - 576) / 2, 20);
                this.panelSubject.Padding = new System.Windows.Forms.Padding(wideMargin, Math.Max(highMargin - 100, 0),
                    wideMargin, Math.Max(highMargin - 125, 0));
                this.flowLayoutPanel1.Height = 100;
            }
            // Text sizes come from the test preferences; the operator prompt and operator
            // countdown share one font, and the subject prompt and subject countdown share the
            // other.
            Font subjectFont = new Font(FontFamily.GenericSansSerif, ((PDaqUserPrefs)mMainTest.TestSpecificPrefs).SubjectTextSize, FontStyle.Bold);
            Font operatorFont = new Font(FontFamily.GenericSansSerif, ((PDaqUserPrefs)mMainTest.TestSpecificPrefs).OperatorTextSize, FontStyle.Bold);
            this.labelOperatorPrompt.Font = operatorFont;
            this.labelSubjectPrompt.Font = subjectFont;
            this.countdownLabelOperator.Font = operatorFont;
            this.countdownLabelSubject.Font = subjectFont;
        }
        
        /// <summary>
        /// When true, PreStartDF skips the mode update and the start delay, and PostStopDF skips
        /// the automatic next task and the countdown dialog.
        /// </summary>
        public bool UseDataloggerData
        {
            get { return mUseDataloggerData; }
            set { mUseDataloggerData = value; }
        }

        /// <summary>
        /// sender must be a ToolStripItem whose Tag is the plot control to maximize; that control's
        /// leaf index in the split-container tree is passed to MaximizeAtIndex while layout is
        /// suspended.
        /// </summary>
        public virtual void POCMaximizeSelfExecute(System.Object sender, Command cmd)
        {
            SplitContainer splitContainer = panelOperatorPlotArea.Controls[0] as SplitContainer;
            if (null == splitContainer)
            {
                return; // oops!
            }
            int controlIndex = RecursiveControlFind((System.Windows.Forms.Control)((ToolStripItem)sender).Tag, panelOperatorPlotArea.Controls[0]);
            splitContainer.SuspendLayout();
            Utilities.Utilities.MaximizeAtIndex(splitContainer, controlIndex);
            splitContainer.ResumeLayout();
        }

        /// <summary>
        /// Returns the zero-based leaf position of inCtrlToFind in a tree of nested
        /// SplitContainers, or -1. Each Panel1.Tag must hold the int count of leaves under Panel1,
        /// and each panel needs at least one control. Example: a root Panel1.Tag of 2 and a target
        /// that is the second leaf of Panel2 (inner result 1) gives 2 + 1 = 3.
        /// </summary>
        static int RecursiveControlFind(Control inCtrlToFind, Control inCurrentCtrl)
        {
            if (inCurrentCtrl == inCtrlToFind)
                return 0;
            if (inCurrentCtrl is SplitContainer)
            {
                SplitContainer splitCont = (SplitContainer)inCurrentCtrl;
                // Unboxing cast: a Tag that is null or not an int throws here.
                int panel1Div = (int)splitCont.Panel1.Tag;
                int innerResult1 = RecursiveControlFind(inCtrlToFind, splitCont.Panel1.Controls[0]);
                int innerResult2 = RecursiveControlFind(inCtrlToFind, splitCont.Panel2.Controls[0]);
                if (innerResult1 >= 0)
                    return innerResult1;
                else if (innerResult2 >= 0)
                    return panel1Div + innerResult2;
                else
                    return -1;
            }
            else
                return -1;
        }

        /// <summary>
        /// Reports the command as disabled whenever the manager asks; the equal-size update below
        /// does the same.
        /// </summary>
        public virtual void POCMaximizeSelfUpdate(System.Object sender, Command cmd)
        {
            cmd.Enabled = false;
        }

        /// <summary>
        /// Calls the shared splitter size-change handler on the operator plot area's first control,
        /// as if that control had been resized.
        /// </summary>
        public virtual void POCEqualSizeSelfExecute(System.Object sender, Command cmd)
        {
            Utilities.Utilities.SizeChanged_Splitter(panelOperatorPlotArea.Controls[0], new System.EventArgs());
        }

        public virtual void POCEqualSizeSelfUpdate(System.Object sender, Command cmd)
        {
            cmd.Enabled = false;
        }

        /// <summary>
        /// Same test as UpdateButtonNext: it acts only when the controller is ready to play and
        /// CurrentTaskIndex is below the task count.
        /// </summary>
        void BreadcrumbNavigator_NextClick(object sender, EventArgs e)
        {
            // are we ready to roll?
            if (DF.DFController.Get().ReadyToPlay)
            {
                // can we go forward?
                if (mMainTest.TCD.CurrentTaskIndex < mMainTest.TCD.PDaqTasks.Count)
                {
                    OnButtonNext(null, null);
                }
            }
        }

        /// <summary>
        /// Same as the Done button, but only while the controller reports ReadyToPlay.
        /// </summary>
        void BreadcrumbNavigator_BackClick(object sender, EventArgs e)
        {
            // are we ready to roll?
            if (DF.DFController.Get().ReadyToPlay)
            {
                // go back to the task list
                OnButtonDone(null, null);
            }
        }

        /// <summary>
        /// ControlPanes[0] is the subject pane, the single pane that InitializeComponent adds to
        /// the dock manager.
        /// </summary>
        protected void HideFeedbackScreen()
        {
            this.ultraDockManager1.ControlPanes[0].Close();
        }

        /// <summary>
        /// Toggles the subject pane. A floating pane is docked again and its padding and top strip
        /// go back to the designer values; a docked pane is floated as in the constructor. Here the
        /// margin floor is 0 instead of 20, so a 1024 px wide screen gives (1024 - 1152) / 2 = -64,
        /// clamped to 0. A docked pane with other than two screens is left alone.
        /// </summary>
        private void buttonRedock_Click(object sender, EventArgs e)
        {
            if (this.ultraDockManager1.ControlPanes[0].DockedState == DockedState.Floating)
            {
                this.ultraDockManager1.ControlPanes[0].Dock(true);
                panelSubject.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
                flowLayoutPanel1.Height = 28;
            }
            else
            {
                Screen[] screens = Screen.AllScreens;
                if (screens.Length == 2)
                {
                    Screen primaryScreen = screens[0].Primary ? screens[0] : screens[1];
                    Screen subjectPaneScreen = screens[0].Primary ? screens[1] : screens[0];

                    // was this control on the primary screen?
                    if (primaryScreen.Bounds.Contains(this.PointToScreen(this.Location)))
                    {
                        this.ultraDockManager1.ControlPanes[0].Float(true, subjectPaneScreen.WorkingArea);
                    }
                    int wideMargin = Math.Max((subjectPaneScreen.WorkingArea.Width - 1152) / 2, 00);
                    int highMargin = Math.Max((subjectPaneScreen.WorkingArea.Height - 576) / 2, 00);
                    this.panelSubject.Padding = new System.Windows.Forms.Padding(wideMargin, Math.Max(highMargin - 100, 0),
                        wideMargin, Math.Max(highMargin - 125, 0));
                    this.flowLayoutPanel1.Height = 100;
                }
     
            }
        }

        /// <summary>
        /// Reverses the constructor's button links and handler registration and the TimeTick and
        /// DataFlowStopped subscriptions made by ConfigureThePipe, then clears the data-flow
        /// configuration; the breadcrumb events are removed in OnButtonDone and OnButtonNext
        /// instead.
        /// </summary>
        public void UnhookFromCommandsAndPipeline()
        {
            LocalCommands["PDaqTaskDone"].CommandUIControls.Remove(buttonDone);
            LocalCommands["PDaqTaskNext"].CommandUIControls.Remove(buttonNext);
            CommandManager.Get().Commands["TestPlay"].CommandUIControls.Remove(buttonStart);
            CommandManager.Get().Commands["TestStop"].CommandUIControls.Remove(buttonStop);
            CommandManager.Get().RemoveCommandHandler(this);

            DF.DFController.Get().TimeTick -= PDaqTaskRunner_TimeTick;
            // Removing a new delegate instance works because delegate equality compares target and
            // method.
            mMainTest.DataFlowStopped -= new EventHandler(mMainTest_DataFlowStopped);
            mMainTest.ClearCurrentDFConfig();
            DF.DFController.Get().ClearConfigurationLists();
        }

        /// <summary>
        /// Disposes each of the four timers that exists; m_autoStartTimer, m_nextTaskTimer and
        /// m_promptTimer are created only on demand and may still be null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The dock manager is in components; the timers are not.
                if (components != null)
                    components.Dispose();
                foreach (var timer in new[] { m_timer, m_autoStartTimer, m_nextTaskTimer, m_promptTimer })
                {
                    if (timer != null)
                        timer.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads one bit of a 16-bit value, with offset 0 the least significant bit; an offset
        /// outside 0 to 15 makes BitArray throw ArgumentOutOfRangeException.
        /// </summary>
        private bool GetBit(UInt16 bits, int offset)
        {
            var chunks = new byte [2];
            chunks[0] = (byte)bits;
            chunks[1] = (byte)(bits >> 8);
            var bitArray = new System.Collections.BitArray(new byte[] { chunks[0], chunks[1] });
            return bitArray[offset];
        }

        /// <summary>
        /// Returns bits with one position changed, splitting it into low and high bytes so that
        /// BitArray indexes 0 to 7 map to the low byte. Example: SetBit(0x0001, 4, true) gives
        /// 0x0011, and SetBit(0x0100, 8, false) gives 0. The argument itself is not changed, so
        /// callers assign the result.
        /// </summary>
        private UInt16 SetBit(UInt16 bits, int offset, bool bit)
        {
            var chunks = new byte[2];
            chunks[0] = (byte)bits;
            chunks[1] = (byte)(bits >> 8);
            var bitArray = new System.Collections.BitArray(new byte[] { chunks[0], chunks[1] });
            bitArray.Set(offset, bit);
            var retVal = new byte[2];
            bitArray.CopyTo(retVal, 0);
            return (UInt16)(retVal[0] + (retVal[1] << 8));
        }

        /// <summary>
        /// Prepares a run for downloading logged data: the records, trigger linking and event
        /// wiring match ConfigureThePipe, but no enable bits are changed. It saves bank 0, and bank
        /// 1 as well when a sensor numbered 17 or above exists. Returns true.
        /// </summary>
        public virtual bool ConfigureThePipeForDataloggingDownload()
        {
            // remove any prior settings
            mMainTest.ClearCurrentDFConfig();
            DF.DFController.Get().ClearConfigurationLists();

            // Create the test run
            mMainTest.TestRun.TestSubjectLink = mMainTest.TCD.Subject.Key;
            mMainTest.TestRun.TestOperatorLink = mMainTest.TCD.Operator.Key;
            mMainTest.TestRun.RunOnSystem = DBSystemItem.ThisSystem().Key;
            mMainTest.TestRun.CommitModifications();

            // Create the setrun
            mMainTest.SetRun = new Base.DBSetRun(mSettings.Name);
            mMainTest.SetRun.DisplayName = mSettings.Name;
            mMainTest.SetRun.FinalStatus = Base.DBSetRun.ECompletionCode.Incomplete;
            mMainTest.SetRun.ForRunLink = mMainTest.TestRun.Key;
            DB.Get().SetRunCollection.Add(mMainTest.SetRun);

            // set data flow controller sample rate
            DF.DFController.Get().SampleRate = mMainTest.TCD.SampleRate;
            // Trigger providers are reset and relinked for every subsystem, while bank handling
            // applies only to the subsystem type tested first.
            foreach (var ss in DF.DFController.Get().DFHardwareInputBlock.SubsystemList)
            {
                if (ss is DF.TrignoAInSS)
                {
                    var baseOffset = 0;

                    var currSettings = DF.Trigno.WSSettingsManager.Get().Settings[0];

                    // If Analog sensor is attached, then use "AnalogSensorSettings" for setting AuxSettings
                    foreach (var s in mMainTest.TCD.PCC.Sensors)
                    {
                        // The first sensor numbered 17 or above switches to the second settings
                        // bank (index 1). The first bank is saved before the switch so its edits
                        // are kept.
                        if (s.Number >= 17 && baseOffset == 0 && ss is DF.TrignoAInSS)
                        {
                            // save the AI subsystem changes
                            DF.Trigno.WSSettingsManager.Get().SaveSettings(true, 0);
                            currSettings = DF.Trigno.WSSettingsManager.Get().Settings[1];
                            baseOffset = 1;
                        }
                    } // foreach sensor

                    DF.Trigno.WSSettingsManager.Get().SaveSettings(true, baseOffset);
                }

                // Set up the start trigger provider
                ss.StartTriggerProvider = null;
                ss.StopTriggerProvider = null;
                // Takes the first subsystem whose start provider name equals the setting; if none
                // matches, StartTriggerProvider stays null. The stop provider lookup below works
                // the same way.
                if (mSettings.StartTriggerProvider != null)
                {
                    foreach (var otherSS in DF.DFController.Get().DFHardwareInputBlock.SubsystemList)
                    {
                        DF.IStartTriggerProvider startTrigProv = otherSS as DF.IStartTriggerProvider;
                        if (startTrigProv.StartTriggerProviderName().Equals(mSettings.StartTriggerProvider))
                        {
                            ss.StartTriggerProvider = startTrigProv;
                            break;
                        }
                    }
                }
                // Set up the stop trigger provider
                if (mSettings.StopTriggerProvider != null)
                {
                    foreach (var otherSS in DF.DFController.Get().DFHardwareInputBlock.SubsystemList)
                    {
                        DF.IStopTriggerProvider stopTrigProv = otherSS as DF.IStopTriggerProvider;
                        if (stopTrigProv.StopTriggerProviderName().Equals(mSettings.StopTriggerProvider))
                        {
                            ss.StopTriggerProvider = stopTrigProv;
                            break;
                        }
                    }
                }

            } // foreach subsystem

            // Configure one-time only initialization for the task
            mMainTest.ConfigTestForRun();

            // Set up to handle the TimeTick from the controller
            DF.DFController.Get().TimeTick += PDaqTaskRunner_TimeTick;

            // handle stopping dataflow 
            mMainTest.DataFlowStopped += new EventHandler(mMainTest_DataFlowStopped);
            return true;
        } // ConfigureThePipeForDataloggingDownload

        /// <summary>
        /// Prepares a live run: it clears the prior configuration, creates the test and set
        /// records, rewrites the per-sensor bits of the four masks in the settings banks, links
        /// trigger providers, runs ConfigTestForRun and subscribes to TimeTick and DataFlowStopped.
        /// Each call adds one more subscription, so it is paired with
        /// UnhookFromCommandsAndPipeline. Returns true.
        /// </summary>
        public virtual bool ConfigureThePipe()
        {
            // remove any prior settings
            mMainTest.ClearCurrentDFConfig();
            DF.DFController.Get().ClearConfigurationLists();

            // Create the test run
            mMainTest.TestRun.TestSubjectLink = mMainTest.TCD.Subject.Key;
            mMainTest.TestRun.TestOperatorLink = mMainTest.TCD.Operator.Key;
            mMainTest.TestRun.RunOnSystem = DBSystemItem.ThisSystem().Key;
            mMainTest.TestRun.CommitModifications();

            // Create the setrun
            mMainTest.SetRun = new Base.DBSetRun(mSettings.Name);
            mMainTest.SetRun.DisplayName = mSettings.Name;
            mMainTest.SetRun.FinalStatus = Base.DBSetRun.ECompletionCode.Incomplete;
            mMainTest.SetRun.ForRunLink = mMainTest.TestRun.Key;
            DB.Get().SetRunCollection.Add(mMainTest.SetRun);

            // set data flow controller sample rate
            DF.DFController.Get().SampleRate = mMainTest.TCD.SampleRate;
            foreach (var ss in DF.DFController.Get().DFHardwareInputBlock.SubsystemList)
            {
                if (ss is DF.TrignoAInSS )
                {
                    var baseOffset = 0;

                    // currSettings starts as bank 0; the masks are edited through it and written
                    // out by SaveSettings.
                    var currSettings = DF.Trigno.WSSettingsManager.Get().Settings[0];

                    // turn off the sensors
                    for (int i = baseOffset * 16; i < 16; i++)
                    {
                        // baseOffset is still 0 here, so bits 0 to 15 of all four bank 0 masks are
                        // cleared before the sensors set their own bits.
                        currSettings.AoHf = SetBit(currSettings.AoHf, i, false);
                        currSettings.AoLf1 = SetBit(currSettings.AoLf1, i, false);
                        currSettings.AoLf2 = SetBit(currSettings.AoLf2, i, false);
                        currSettings.AoLf3 = SetBit(currSettings.AoLf3, i, false);
                    }

                    // If Analog sensor is attached, then use "AnalogSensorSettings" for setting AuxSettings
                    foreach (var s in mMainTest.TCD.PCC.Sensors)
                    {
                        // The first sensor numbered 17 or above moves itself and later sensors to
                        // bank 1, after saving bank 0. Offsets then subtract 16, so sensor 17 maps
                        // to bit 0 and sensor 18 to bit 1.
                        if (s.Number >= 17 && baseOffset == 0 && ss is DF.TrignoAInSS)
                        {
                            // save the AI subsystem changes
                            DF.Trigno.WSSettingsManager.Get().SaveSettings(true, 0);
                            currSettings = DF.Trigno.WSSettingsManager.Get().Settings[1];
                            baseOffset = 1;
                        }
                        // Sensors of the IMU type get all four mask bits cleared.
                        if (s is DF.SensorTrignoIMU)
                        {
                            // Sensor numbers are floored before the shift by one; for example,
                            // number 5 in bank 0 maps to bit 4.
                            var offset = (int)Math.Floor(s.Number);

                            currSettings.AoHf = SetBit(currSettings.AoHf, offset - 1 - baseOffset * 16, false);
                            currSettings.AoLf1 = SetBit(currSettings.AoLf1, offset - 1 - baseOffset * 16, false);
                            currSettings.AoLf2 = SetBit(currSettings.AoLf2, offset - 1 - baseOffset * 16, false);
                            currSettings.AoLf3 = SetBit(currSettings.AoLf3, offset - 1 - baseOffset * 16, false);
                        }
                        else
                        {
                            // Four-slot sensors of these two types set HF at four bits spaced 4
                            // apart and clear LF only at the base bit; for example, sensor 2 sets
                            // HF bits 1, 5, 9 and 13. With any other SlotCount they fall through
                            // to the checks below.
                            if (s is DF.SensorTrignoQuattro || s is DF.SensorTrignoGalileo)
                            {
                                if (s.SlotCount == 4)
                                {
                                    var offset = (int)Math.Floor(s.Number);
                                    currSettings.AoHf = SetBit(currSettings.AoHf, offset - 1 - baseOffset * 16, true);
                                    currSettings.AoHf = SetBit(currSettings.AoHf, offset - 1 - baseOffset * 16 + 4, true);
                                    currSettings.AoHf = SetBit(currSettings.AoHf, offset - 1 - baseOffset * 16 + 8, true);
                                    currSettings.AoHf = SetBit(currSettings.AoHf, offset - 1 - baseOffset * 16 + 12, true);

                                    currSettings.AoLf1 = SetBit(currSettings.AoLf1, offset - 1 - baseOffset * 16, false);
                                    currSettings.AoLf2 = SetBit(currSettings.AoLf2, offset - 1 - baseOffset * 16, false);
                                    currSettings.AoLf3 = SetBit(currSettings.AoLf3, offset - 1 - baseOffset * 16, false);
                                    continue;
                                }
                            }
                            // These two types set the HF bit and clear the three LF bits.
                            if (s is DF.SensorTrignoDR || s is DF.SensorTrignoTriggerAdapter)
                            {
                                var offset = (int)Math.Floor(s.Number);
                                currSettings.AoHf = SetBit(currSettings.AoHf, offset - 1 - baseOffset * 16, true);

                                currSettings.AoLf1 = SetBit(currSettings.AoLf1, offset - 1 - baseOffset * 16, false);
                                currSettings.AoLf2 = SetBit(currSettings.AoLf2, offset - 1 - baseOffset * 16, false);
                                currSettings.AoLf3 = SetBit(currSettings.AoLf3, offset - 1 - baseOffset * 16, false);
                            }
                            else
                            {
                                // Sensors of this family with more than four channels get every
                                // bit cleared; the next block sets every bit for four channels or
                                // fewer, so each such sensor ends in one of the two states.
                                if (s is DF.SensorTrignoAvanti || s is DF.SensorTrignoBtEKG || s is DF.SensorTrignoBtSnapLead || s is DF.SensorTrignoBtSpringContact)
                                {
                                    if( s.NumChannels > 4)
                                    {
                                        var offset = (int)Math.Floor(s.Number);
                                        
                                        currSettings.AoHf = SetBit(currSettings.AoHf, offset - 1 - baseOffset * 16, false);

                                        currSettings.AoLf1 = SetBit(currSettings.AoLf1, offset - 1 - baseOffset * 16, false);
                                        currSettings.AoLf2 = SetBit(currSettings.AoLf2, offset - 1 - baseOffset * 16, false);
                                        currSettings.AoLf3 = SetBit(currSettings.AoLf3, offset - 1 - baseOffset * 16, false);

                                        continue;
                                    }
                                }
                                if (s is DF.SensorTrignoAvanti || s is DF.SensorTrignoBtEKG || s is DF.SensorTrignoBtSnapLead || s is DF.SensorTrignoBtSpringContact)
                                {
                                    if( s.NumChannels <= 4)
                                    {
                                        var offset = (int)Math.Floor(s.Number);

                                        currSettings.AoHf = SetBit(currSettings.AoHf, offset - 1 - baseOffset * 16, true);

                                        currSettings.AoLf1 = SetBit(currSettings.AoLf1, offset - 1 - baseOffset * 16, true);
                                        currSettings.AoLf2 = SetBit(currSettings.AoLf2, offset - 1 - baseOffset * 16, true);
                                        currSettings.AoLf3 = SetBit(currSettings.AoLf3, offset - 1 - baseOffset * 16, true);
                                        continue;
                                    }
                                }
                                if (s is DF.SensorTrignoBtFSR || s is DF.SensorTrignoBtGoniometerAdapter || s is DF.SensorTrignoBtLoadCellAdapter || s is DF.SensorTrignoBtAnalogAdapter)
                                {
                                    // Sampling mode 26, or any mode below 8, sets all four bits;
                                    // other modes fall through to the sensorType test.
                                    if (s.SensorSamplingMode == 26 || s.SensorSamplingMode < 8)
                                    {
                                        var offset = (int)Math.Floor(s.Number);

                                        currSettings.AoHf = SetBit(currSettings.AoHf, offset - 1 - baseOffset * 16, true);

                                        currSettings.AoLf1 = SetBit(currSettings.AoLf1, offset - 1 - baseOffset * 16, true);
                                        currSettings.AoLf2 = SetBit(currSettings.AoLf2, offset - 1 - baseOffset * 16, true);
                                        currSettings.AoLf3 = SetBit(currSettings.AoLf3, offset - 1 - baseOffset * 16, true);
                                        continue;
                                    }
                                }

                                // The remaining sensors set all four bits when sensorType is below
                                // 14 and is not 11, 12 or 13; any other sensor leaves its bits
                                // unchanged.
                                if (s.sensorType < 14 && s.sensorType != 11 &&  
                                    s.sensorType != 12 && s.sensorType != 13)
                                {
                                    var offset = (int)Math.Floor(s.Number);

                                    currSettings.AoHf = SetBit(currSettings.AoHf, offset - 1 - baseOffset * 16, true);

                                    currSettings.AoLf1 = SetBit(currSettings.AoLf1, offset - 1 - baseOffset * 16, true);
                                    currSettings.AoLf2 = SetBit(currSettings.AoLf2, offset - 1 - baseOffset * 16, true);
                                    currSettings.AoLf3 = SetBit(currSettings.AoLf3, offset - 1 - baseOffset * 16, true);
                                }
                            }
                        }
                    } // foreach sensor

                    // Writes the selected bank: bank 0 when no sensor reached 17, otherwise bank
                    // 1, since bank 0 was already saved at the switch.
                    DF.Trigno.WSSettingsManager.Get().SaveSettings(true, baseOffset);
                }

                // Set up the start trigger provider
                ss.StartTriggerProvider = null;
                ss.StopTriggerProvider = null;
                if (mSettings.StartTriggerProvider != null)
                {
                    foreach (var otherSS in DF.DFController.Get().DFHardwareInputBlock.SubsystemList)
                    {
                        DF.IStartTriggerProvider startTrigProv = otherSS as DF.IStartTriggerProvider;
                        if (startTrigProv.StartTriggerProviderName().Equals(mSettings.StartTriggerProvider))
                        {
                            ss.StartTriggerProvider = startTrigProv;
                            break;
                        }
                    }
                }
                // Set up the stop trigger provider
                if (mSettings.StopTriggerProvider != null) // under some error conditions we don't yet have initialized cue data
                {
                    foreach (var otherSS in DF.DFController.Get().DFHardwareInputBlock.SubsystemList)
                    {
                        DF.IStopTriggerProvider stopTrigProv = otherSS as DF.IStopTriggerProvider;
                        if (stopTrigProv.StopTriggerProviderName().Equals(mSettings.StopTriggerProvider))
                        {
                            ss.StopTriggerProvider = stopTrigProv;
                            break;
                        }
                    }
                }

            } // foreach subsystem

            // Configure one-time only initialization for the task
            mMainTest.ConfigTestForRun();

            // Set up to handle the TimeTick from the controller
            DF.DFController.Get().TimeTick += PDaqTaskRunner_TimeTick;

            // handle stopping dataflow 
            mMainTest.DataFlowStopped += new EventHandler(mMainTest_DataFlowStopped);
            return true;
        } // ConfigureThePipe

        // Should be called by derived classes when the a PDaqTaskRunner user control is displayed (allows derived classes to control when to start without telling panel directly)
        public virtual void RunnerDisplayed()
        {
            // Subscribed here and removed in OnButtonDone and OnButtonNext; each call adds one
            // subscription.
            mMainTest.ConfigPane.BreadcrumbNavigator.BackClick += new EventHandler(BreadcrumbNavigator_BackClick);
            mMainTest.ConfigPane.BreadcrumbNavigator.NextClick += new EventHandler(BreadcrumbNavigator_NextClick);

            // With auto start, the first rep starts 3 s later through m_autoStartTimer, and
            // ReadyToGo stays false meanwhile. PostStopDF reuses this same timer, so when
            // StartAcqImmediately is set, this method must run before any stop.
            if (mSettings.StartAcqImmediately)
            {
                m_autoStartTimer = new System.Timers.Timer();
                m_autoStartTimer.Elapsed += new ElapsedEventHandler(m_autoStartTimer_Tick);
                m_autoStartTimer.SynchronizingObject = this;
                m_autoStartTimer.Interval = 3000; // three seconds
                m_autoStartTimer.Start();
                mMainTest.ReadyToGo = false;
            }
            else
            {
                mMainTest.ReadyToGo = true;
            }
        } // RunnerDisplayed

        /// <summary>
        /// Sets up system to automatically start DF
        /// </summary>
        void m_autoStartTimer_Tick(object sender, ElapsedEventArgs e)
        {
            // we may have started the data flow on some other interaction
            if (!DF.DFController.Get().DataFlowing)
            {
                // ReadyToGo is set before StartDF. While data is already flowing, this branch is
                // skipped and the timer keeps ticking every 3 s until PreStartDF stops it.
                mMainTest.ReadyToGo = true;
                m_autoStartTimer.Stop();
                mMainTest.StartDF();
            }
        } // m_autoStartTimer_Tick

       /// <summary>
       /// Detects the first sample of an acquisition from the controller's time ticks.
       /// </summary>
        private void PDaqTaskRunner_TimeTick(object sender, DF.DFController.TimeTickEventArgs e)
        {
            // Calls FirstSampleAcquired once per rep: PreStartDF clears mGotFirstSample, and it is
            // set here on the first StaticIINotPlayback tick whose new time is positive, so a tick
            // at time 0 does not count.
            if (!mGotFirstSample && e.mTickType == DF.DFController.ETimeTickFunction.StaticIINotPlayback &&
                (Int64)e.mNewCurrentTickTime > 0 )
            {
                mGotFirstSample = true;
                FirstSampleAcquired();
            }
        } // PDaqTaskRunner_TimeTick

        /// <summary>
        /// Starts m_timer only while it is idle, so several stop events before the tick still give
        /// a single PostStopDF.
        /// </summary>
        void mMainTest_DataFlowStopped(object sender, EventArgs e)
        {
            if (!m_timer.Enabled)
            {
                m_timer.Start();
            }
        } // mMainTest_DataFlowStopped

        /// <summary>
        /// The formerly stopped timer now ticks and we can dispatch the post stop callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_timer_Tick(object sender, ElapsedEventArgs e)
        {
            // Stopped first so the timer fires once per stop.
            m_timer.Stop();
            PostStopDF();
        } // m_timer_Tick

        /// <summary>
        /// Called by OnButtonDone and OnButtonNext before the configuration is saved.
        /// </summary>
        public virtual void UserChoseTaskDone()
        {
            // Intended to be overridden by subclasses
        } // UserChoseTaskDone

        // PreStartDF

        public virtual void PreStartDF()
        {
            // Closes any countdown left by the previous PostStopDF before a new rep starts.
            if (m_countdownDlg != null && m_countdownDlg.Visible)
            {
                m_countdownDlg.Close();
            }

            // The current mode is updated from the primary input subsystem name, except for
            // datalogger data.
            var inputSS = mMainTest.TCD.PrimaryInputSSName;
            if (!UseDataloggerData)
                mMainTest.TCD.PCC.UpdateCurrentMode(inputSS);

            if (mSettings.StartDelaySec > 0 && !UseDataloggerData)
            {
                var dlgFont = new Font(FontFamily.GenericSansSerif, ((PDaqUserPrefs)mMainTest.TestSpecificPrefs).OperatorTextSize, FontStyle.Bold);
                // The modal delay dialog appears only for a positive StartDelaySec on live data,
                // and its font is disposed once the dialog closes.
                using (var dlg = new StartWaitDialog(mSettings.StartDelaySec, dlgFont))
                {
                    dlg.ShowDialog(Sysout.MF);
                    dlgFont.Dispose(); // DANGER, WILL ROBINSON!!
                    if (dlg.Aborted)
                    {
                        // PDaqTestMain.StartDF catches this and leaves the rep unstarted.
                        throw new OperationCanceledException("The start was aborted.");
                    }
                }
            }

            // A rep started any way ends a pending auto-start, which would otherwise start another.
            if (m_autoStartTimer != null)
                m_autoStartTimer.Stop();

            // mGotFirstSample re-arms first-sample detection and mRepRunNum numbers the rep run,
            // so the third start of this runner creates "Rep 3" whether or not earlier reps got
            // data.
            mGotFirstSample = false;
            mRepRunNum++;

            // Create the reprun
            mMainTest.RepRun = new DBRepRun("Rep " + mRepRunNum.ToString(), mSettings.Name, mMainTest.SetRun.Key, mRepRunNum, DBRepRun.ECompletionCode.Incomplete);
            // The rep run joins the set run, which ConfigureThePipe must have created; the dataset
            // then ties the test, set and rep runs together and becomes the storage manager's
            // current dataset.
            mMainTest.RepRun.ForSetRunLink = mMainTest.SetRun.Key;
            DB.Get().RepRunCollection.Add(mMainTest.RepRun);

            // Make the dataset and commit it
            var ds = new DBDataset(mMainTest.TestRun, mMainTest.SetRun, mMainTest.RepRun);
            DF.DFController.Get().DFStorageManagerBlock.CurrentDataset = ds;
            DF.DFController.Get().DFStorageManagerBlock.CurrentDataset.CommitModifications();

            // Shows the subject plot that PostStopDF hid and blacked out; nothing happens while
            // the panel holds no control.
            if (panelSubjectPlotArea.Controls.Count > 0)
            {
                panelSubjectPlotArea.Controls[0].Visible = true;
                panelSubjectPlotArea.BackColor = SystemColors.Control;
            }
        } // PreStartDF

        // PostStopDF

        public virtual void PostStopDF()
        {
            // post tell sub-class that data flow should be stopped
            // Restore buttons
            if (m_promptTimer != null)
                m_promptTimer.Stop();

            // Counterpart of PreStartDF: hides the subject plot, blacks out the panel and clears
            // the subject prompt.
            if (panelSubjectPlotArea.Controls.Count > 0)
            {
                panelSubjectPlotArea.Controls[0].Visible = false;
                panelSubjectPlotArea.BackColor = Color.Black;
            }
            labelSubjectPrompt.Text = "";

            // Auto-start tasks restart after 3 s while mRepNumber is below NumReps. Example: with
            // NumReps 3 and two reps seen, another start follows; after the third rep the
            // next-task branch is tried. mRepNumber rises only on a first sample, so a rep that
            // got no data is run again.
            if (mSettings.StartAcqImmediately && mRepNumber < mSettings.NumReps)
            {
                mMainTest.ReadyToGo = false;
                m_autoStartTimer.Interval = 3000; // three seconds
                m_autoStartTimer.Start();
            }

            // Restart next task automatically?
            else if (!UseDataloggerData && mSettings.ContinueToNextTaskAuto && mRepNumber >= mSettings.NumReps && mMainTest.TCD.CurrentTaskIndex < mMainTest.TCD.PDaqTasks.Count)
            {
                // A new timer is created for each advance; OnButtonNext runs from its first tick,
                // 500 ms later.
                m_nextTaskTimer = new System.Timers.Timer();
                m_nextTaskTimer.Elapsed += new ElapsedEventHandler(m_nextTaskTimer_Tick);
                m_nextTaskTimer.SynchronizingObject = this;
                m_nextTaskTimer.Interval = 500;
                m_nextTaskTimer.Start();
            }

            if (!UseDataloggerData) // not doing dataloggin downloading
            {
                // The countdown shows when CountdownAfterStop is set and either
                // StartAcqImmediately is off or all reps are done, so auto-start tasks with reps
                // left skip it.
                if ((mSettings.CountdownAfterStop && mRepNumber >= mSettings.NumReps && mSettings.StartAcqImmediately) ||
                    (mSettings.CountdownAfterStop && !(mSettings.StartAcqImmediately)))
                {
                    if (m_countdownDlg != null && m_countdownDlg.Visible)
                    {
                        m_countdownDlg.Close();
                    }
                    // Any visible countdown is closed first so only one shows; the dialog is
                    // modeless and counts CountdownAfterStopTime in whole seconds, so 90.7 s gives
                    // 90.
                    m_countdownDlg = new DialogCountdown();
                    m_countdownDlg.Text = "Countdown: " + mSettings.CountdownAfterStopTime.ToString();
                    m_countdownDlg.CountdownTimeSec = (int)mSettings.CountdownAfterStopTime.TotalSeconds;
                    m_countdownDlg.Show(Sysout.MF);
                }
            }

        } // PostStopDF

        /// <summary>
        /// Stopped before advancing so the next task is started once.
        /// </summary>
        void m_nextTaskTimer_Tick(object sender, ElapsedEventArgs e)
        {
            m_nextTaskTimer.Stop();
            OnButtonNext(null, null);
        }

        /// <summary>
        /// Gets called when the first sample of data is set up in the acquisition cue(s)
        /// </summary>
        public virtual void FirstSampleAcquired()
        {
            // Counts reps that actually produced data; PostStopDF compares this count with
            // NumReps.
            mRepNumber++;
            // Add progress node in breadcrumbs
            if (mSettings.NumReps > 1)
            {
                // For multi-rep tasks the breadcrumbs are rebuilt with a progress node such as
                // "Rep 2 of 5" between the task and the next task.
                mMainTest.ConfigPane.BreadcrumbNavigator.SetSize(3);
                mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new Breadcrumb(mSettings.Name, true));
                mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new Breadcrumb("Rep " + mRepNumber + " of " + mSettings.NumReps, true));
                var idx = mMainTest.TCD.PDaqTasks.IndexOf(mSettings);
                if (idx + 1 < mMainTest.TCD.PDaqTasks.Count)
                {
                    mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new Breadcrumb(mMainTest.TCD.PDaqTasks[idx + 1].Name, false));
                }
                mMainTest.ConfigPane.BreadcrumbNavigator.Invalidate();
            }

            // dispatch sub-task prompts now
            if (!mSettings.UseDefaultPrompts)
            {
                // Copies the prompt list so that prompts can be removed as they fire without
                // changing the settings.
                m_prompts = new PDaqPromptInfoList();
                foreach (PDaqPromptInfo pi in mSettings.PromptList)
                    m_prompts.Add(pi);

                m_promptTimer = new System.Timers.Timer();
                m_promptTimer.Elapsed += new ElapsedEventHandler(m_promptTimer_Tick);
                m_promptTimer.SynchronizingObject = this;
                // Prompts are checked once a second, so each one fires up to about a second after
                // its TimeSec.
                m_promptTimer.Interval = 1000;
                m_promptTimer.Start();
            }

        } // FirstSampleAcquired

        /// <summary>
        /// Is fired by the prompting timer
        /// </summary>
        void m_promptTimer_Tick(object sender, ElapsedEventArgs e)
        {
            // first calc current time for display
            Utilities.TimeImagerInfo tii = new Utilities.TimeImagerInfo(DF.DFController.Get().SampleRate);
            // The current data-flow time is converted to seconds with a TimeImagerInfo built from
            // the sample rate, matching the TimeSec units of the prompts.
            PDaqPromptInfoList currList = new PDaqPromptInfoList();

            // REMEMBER - this structure uses TimeSec so we have to convert
            lock (m_prompts)
            {
                // remove prompts that are ready now (we can't use a "foreach" because we're deleting
                for (int i = 0; i < m_prompts.Count; i++)
                {
                    // A prompt is due when its TimeSec is strictly below the current time; due
                    // prompts move to currList in list order.
                    if (m_prompts[i].TimeSec < DF.DFController.Get().CurrentDFTime.ToSeconds(tii))
                    {
                        var holdPrompt = m_prompts[i];
                        m_prompts.RemoveAt(i);
                        // Steps back after RemoveAt so the element shifted into slot i is checked
                        // as well.
                        i--;
                        currList.Add(holdPrompt);
                    }
                } // for i
            }

            // display/dispatch pending prompts
            foreach (var pi in currList)
            {
                // When several prompts fall due in one tick, each is spoken or sounded in turn,
                // but the labels keep only the last one's text.
                labelOperatorPrompt.Text = pi.OperatorPromptText;
                labelSubjectPrompt.Text = pi.SubjectPromptText;
                if (pi.UseTTS)
                {
                    TextToSpeech.Get().SpeakText(pi.SubjectPromptText);
                }
                if (pi.UseBeep)
                {
                    System.Media.SystemSounds.Exclamation.Play();
                }
                // A failed audio play only shows a warning, and the remaining prompts still run.
                if (pi.AudioFile != null)
                {
                    try
                    {
                        // Use Microsoft.VisualBasic.Devices.Audio here.
                        var audioCtrl = new Microsoft.VisualBasic.Devices.Audio();
                        audioCtrl.Play(pi.AudioFile, Microsoft.VisualBasic.AudioPlayMode.Background);
                    }
                    catch (System.Exception ex)
                    {
                        Sysout.Get().DisplayUserMessage (Base.EMessageSeverity.Warning, "Can't play sound: " + ex.Message);
                    }
                }
            }

            // Stops the timer once every prompt has fired; an empty PromptList stops it on the
            // first tick.
            if (m_prompts.Count == 0)
            {
                m_promptTimer.Stop();
            }
        } // m_promptTimer_Tick

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            Infragistics.Win.UltraWinDock.DockAreaPane _PDaqTaskRunnerDockAreaLeft;
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1;
            this.panelSubject = new System.Windows.Forms.Panel();
            this.panelSubjectPlotArea = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonRedock = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.labelSubjectPrompt = new System.Windows.Forms.Label();
            this.countdownLabelSubject = new UIHelpers.CountdownLabel();
            this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._PDaqTaskRunnerUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._PDaqTaskRunnerUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._PDaqTaskRunnerUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._PDaqTaskRunnerUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._PDaqTaskRunnerAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.labelOperatorPrompt = new System.Windows.Forms.Label();
            this.panelOperatorPlotArea = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonCustomAction = new System.Windows.Forms.Button();
            this.countdownLabelOperator = new UIHelpers.CountdownLabel();
            this.panelTaskControl = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonDone = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            _PDaqTaskRunnerDockAreaLeft = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("a9f46aec-5505-4fbd-b3bb-f364a0a0323c"));
            dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("84f059ad-e781-4450-9c46-46a3f54dda92"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("a9f46aec-5505-4fbd-b3bb-f364a0a0323c"), -1);
            this.panelSubject.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
            this.windowDockingArea1.SuspendLayout();
            this.dockableWindow1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelTaskControl.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSubject
            // 
            this.panelSubject.Controls.Add(this.panelSubjectPlotArea);
            this.panelSubject.Controls.Add(this.flowLayoutPanel1);
            this.panelSubject.Controls.Add(this.tableLayoutPanel2);
            this.panelSubject.Location = new System.Drawing.Point(0, 18);
            this.panelSubject.Name = "panelSubject";
            this.panelSubject.Size = new System.Drawing.Size(343, 417);
            this.panelSubject.TabIndex = 5;
            // 
            // panelSubjectPlotArea
            // 
            this.panelSubjectPlotArea.BackColor = System.Drawing.Color.DarkGray;
            this.panelSubjectPlotArea.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSubjectPlotArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSubjectPlotArea.Location = new System.Drawing.Point(0, 28);
            this.panelSubjectPlotArea.Name = "panelSubjectPlotArea";
            this.panelSubjectPlotArea.Size = new System.Drawing.Size(343, 264);
            this.panelSubjectPlotArea.TabIndex = 3;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonRedock);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.flowLayoutPanel1.Size = new System.Drawing.Size(343, 28);
            this.flowLayoutPanel1.TabIndex = 5;
            // 
            // buttonRedock
            // 
            this.buttonRedock.AutoSize = true;
            this.buttonRedock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonRedock.Image = global::PDaqTest.Properties.Resources.redock_pane;
            this.buttonRedock.Location = new System.Drawing.Point(318, 3);
            this.buttonRedock.Name = "buttonRedock";
            this.buttonRedock.Size = new System.Drawing.Size(22, 22);
            this.buttonRedock.TabIndex = 4;
            this.buttonRedock.UseVisualStyleBackColor = true;
            this.buttonRedock.Click += new System.EventHandler(this.buttonRedock_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.labelSubjectPrompt, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.countdownLabelSubject, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 292);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(343, 125);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // labelSubjectPrompt
            // 
            this.labelSubjectPrompt.AutoSize = true;
            this.labelSubjectPrompt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSubjectPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 19F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelSubjectPrompt.Location = new System.Drawing.Point(160, 0);
            this.labelSubjectPrompt.Name = "labelSubjectPrompt";
            this.labelSubjectPrompt.Size = new System.Drawing.Size(1, 125);
            this.labelSubjectPrompt.TabIndex = 2;
            this.labelSubjectPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // countdownLabelSubject
            // 
            this.countdownLabelSubject.AutoSize = true;
            this.countdownLabelSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.countdownLabelSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.countdownLabelSubject.IndicatorColor = System.Drawing.Color.Red;
            this.countdownLabelSubject.Location = new System.Drawing.Point(166, 0);
            this.countdownLabelSubject.MinimumSize = new System.Drawing.Size(16, 16);
            this.countdownLabelSubject.Name = "countdownLabelSubject";
            this.countdownLabelSubject.PlayBeep = false;
            this.countdownLabelSubject.Size = new System.Drawing.Size(16, 125);
            this.countdownLabelSubject.TabIndex = 3;
            this.countdownLabelSubject.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.countdownLabelSubject.Visible = false;
            // 
            // _PDaqTaskRunnerDockAreaLeft
            // 
            _PDaqTaskRunnerDockAreaLeft.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1});
            _PDaqTaskRunnerDockAreaLeft.Size = new System.Drawing.Size(343, 435);
            // 
            // dockableControlPane1
            // 
            dockableControlPane1.Control = this.panelSubject;
            dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(329, 105, 200, 100);
            dockableControlPane1.Settings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Settings.AllowMaximize = Infragistics.Win.DefaultableBoolean.True;
            dockableControlPane1.Settings.DoubleClickAction = Infragistics.Win.UltraWinDock.PaneDoubleClickAction.MaximizeRestorePane;
            dockableControlPane1.Size = new System.Drawing.Size(100, 100);
            dockableControlPane1.Text = "Subject Screen";
            // 
            // ultraDockManager1
            // 
            this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            _PDaqTaskRunnerDockAreaLeft});
            this.ultraDockManager1.HostControl = this;
            // 
            // _PDaqTaskRunnerUnpinnedTabAreaLeft
            // 
            this._PDaqTaskRunnerUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._PDaqTaskRunnerUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._PDaqTaskRunnerUnpinnedTabAreaLeft.Location = new System.Drawing.Point(10, 10);
            this._PDaqTaskRunnerUnpinnedTabAreaLeft.Name = "_PDaqTaskRunnerUnpinnedTabAreaLeft";
            this._PDaqTaskRunnerUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
            this._PDaqTaskRunnerUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 435);
            this._PDaqTaskRunnerUnpinnedTabAreaLeft.TabIndex = 0;
            // 
            // _PDaqTaskRunnerUnpinnedTabAreaRight
            // 
            this._PDaqTaskRunnerUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._PDaqTaskRunnerUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._PDaqTaskRunnerUnpinnedTabAreaRight.Location = new System.Drawing.Point(994, 10);
            this._PDaqTaskRunnerUnpinnedTabAreaRight.Name = "_PDaqTaskRunnerUnpinnedTabAreaRight";
            this._PDaqTaskRunnerUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
            this._PDaqTaskRunnerUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 435);
            this._PDaqTaskRunnerUnpinnedTabAreaRight.TabIndex = 1;
            // 
            // _PDaqTaskRunnerUnpinnedTabAreaTop
            // 
            this._PDaqTaskRunnerUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._PDaqTaskRunnerUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._PDaqTaskRunnerUnpinnedTabAreaTop.Location = new System.Drawing.Point(10, 10);
            this._PDaqTaskRunnerUnpinnedTabAreaTop.Name = "_PDaqTaskRunnerUnpinnedTabAreaTop";
            this._PDaqTaskRunnerUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
            this._PDaqTaskRunnerUnpinnedTabAreaTop.Size = new System.Drawing.Size(984, 0);
            this._PDaqTaskRunnerUnpinnedTabAreaTop.TabIndex = 2;
            // 
            // _PDaqTaskRunnerUnpinnedTabAreaBottom
            // 
            this._PDaqTaskRunnerUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._PDaqTaskRunnerUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._PDaqTaskRunnerUnpinnedTabAreaBottom.Location = new System.Drawing.Point(10, 445);
            this._PDaqTaskRunnerUnpinnedTabAreaBottom.Name = "_PDaqTaskRunnerUnpinnedTabAreaBottom";
            this._PDaqTaskRunnerUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
            this._PDaqTaskRunnerUnpinnedTabAreaBottom.Size = new System.Drawing.Size(984, 0);
            this._PDaqTaskRunnerUnpinnedTabAreaBottom.TabIndex = 3;
            // 
            // _PDaqTaskRunnerAutoHideControl
            // 
            this._PDaqTaskRunnerAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._PDaqTaskRunnerAutoHideControl.Location = new System.Drawing.Point(0, 0);
            this._PDaqTaskRunnerAutoHideControl.Name = "_PDaqTaskRunnerAutoHideControl";
            this._PDaqTaskRunnerAutoHideControl.Owner = this.ultraDockManager1;
            this._PDaqTaskRunnerAutoHideControl.Size = new System.Drawing.Size(0, 0);
            this._PDaqTaskRunnerAutoHideControl.TabIndex = 4;
            // 
            // windowDockingArea1
            // 
            this.windowDockingArea1.Controls.Add(this.dockableWindow1);
            this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Right;
            this.windowDockingArea1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowDockingArea1.Location = new System.Drawing.Point(646, 10);
            this.windowDockingArea1.Name = "windowDockingArea1";
            this.windowDockingArea1.Owner = this.ultraDockManager1;
            this.windowDockingArea1.Size = new System.Drawing.Size(348, 435);
            this.windowDockingArea1.TabIndex = 6;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.panelSubject);
            this.dockableWindow1.Location = new System.Drawing.Point(5, 0);
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.ultraDockManager1;
            this.dockableWindow1.Size = new System.Drawing.Size(343, 435);
            this.dockableWindow1.TabIndex = 11;
            // 
            // labelOperatorPrompt
            // 
            this.labelOperatorPrompt.AutoSize = true;
            this.labelOperatorPrompt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelOperatorPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelOperatorPrompt.Location = new System.Drawing.Point(433, 0);
            this.labelOperatorPrompt.Name = "labelOperatorPrompt";
            this.labelOperatorPrompt.Size = new System.Drawing.Size(178, 53);
            this.labelOperatorPrompt.TabIndex = 1;
            this.labelOperatorPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelOperatorPlotArea
            // 
            this.panelOperatorPlotArea.BackColor = System.Drawing.Color.DarkGray;
            this.panelOperatorPlotArea.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelOperatorPlotArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelOperatorPlotArea.Location = new System.Drawing.Point(10, 10);
            this.panelOperatorPlotArea.Name = "panelOperatorPlotArea";
            this.panelOperatorPlotArea.Size = new System.Drawing.Size(636, 382);
            this.panelOperatorPlotArea.TabIndex = 10;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 340F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.buttonCustomAction, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelOperatorPrompt, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.countdownLabelOperator, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelTaskControl, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 392);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(636, 53);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // buttonCustomAction
            // 
            this.buttonCustomAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCustomAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonCustomAction.Location = new System.Drawing.Point(343, 9);
            this.buttonCustomAction.Margin = new System.Windows.Forms.Padding(3, 9, 3, 9);
            this.buttonCustomAction.Name = "buttonCustomAction";
            this.buttonCustomAction.Size = new System.Drawing.Size(84, 35);
            this.buttonCustomAction.TabIndex = 13;
            this.buttonCustomAction.Text = "button1";
            this.buttonCustomAction.UseVisualStyleBackColor = true;
            this.buttonCustomAction.Visible = false;
            // 
            // countdownLabelOperator
            // 
            this.countdownLabelOperator.AutoSize = true;
            this.countdownLabelOperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.countdownLabelOperator.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.countdownLabelOperator.IndicatorColor = System.Drawing.Color.Red;
            this.countdownLabelOperator.Location = new System.Drawing.Point(617, 0);
            this.countdownLabelOperator.MinimumSize = new System.Drawing.Size(16, 16);
            this.countdownLabelOperator.Name = "countdownLabelOperator";
            this.countdownLabelOperator.PlayBeep = false;
            this.countdownLabelOperator.Size = new System.Drawing.Size(16, 53);
            this.countdownLabelOperator.TabIndex = 12;
            this.countdownLabelOperator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.countdownLabelOperator.Visible = false;
            // 
            // panelTaskControl
            // 
            this.panelTaskControl.Controls.Add(this.tableLayoutPanel3);
            this.panelTaskControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTaskControl.Location = new System.Drawing.Point(3, 3);
            this.panelTaskControl.Name = "panelTaskControl";
            this.panelTaskControl.Size = new System.Drawing.Size(334, 47);
            this.panelTaskControl.TabIndex = 14;
            this.panelTaskControl.Text = "Task Control";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.Controls.Add(this.buttonDone, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonStart, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonStop, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonNext, 3, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(334, 47);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // buttonDone
            // 
            this.buttonDone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonDone.Image = global::PDaqTest.Properties.Resources.back_sm;
            this.buttonDone.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDone.Location = new System.Drawing.Point(169, 3);
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Size = new System.Drawing.Size(77, 41);
            this.buttonDone.TabIndex = 11;
            this.buttonDone.Text = "Task List";
            this.buttonDone.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDone.UseVisualStyleBackColor = true;
            // 
            // buttonStart
            // 
            this.buttonStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonStart.Image = global::PDaqTest.Properties.Resources.run_test_sm;
            this.buttonStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStart.Location = new System.Drawing.Point(3, 3);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(77, 41);
            this.buttonStart.TabIndex = 0;
            this.buttonStart.Text = "Start";
            this.buttonStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonStart.UseVisualStyleBackColor = true;
            // 
            // buttonStop
            // 
            this.buttonStop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonStop.Image = global::PDaqTest.Properties.Resources.stop_sm;
            this.buttonStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStop.Location = new System.Drawing.Point(86, 3);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(77, 41);
            this.buttonStop.TabIndex = 2;
            this.buttonStop.Text = "Stop";
            this.buttonStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonStop.UseVisualStyleBackColor = true;
            // 
            // buttonNext
            // 
            this.buttonNext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonNext.Image = global::PDaqTest.Properties.Resources.next_sm;
            this.buttonNext.Location = new System.Drawing.Point(252, 3);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(79, 41);
            this.buttonNext.TabIndex = 12;
            this.buttonNext.Text = "Next Task";
            this.buttonNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonNext.UseVisualStyleBackColor = true;
            // 
            // PDaqTaskRunner
            // 
            this.Controls.Add(this._PDaqTaskRunnerAutoHideControl);
            this.Controls.Add(this.panelOperatorPlotArea);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.windowDockingArea1);
            this.Controls.Add(this._PDaqTaskRunnerUnpinnedTabAreaTop);
            this.Controls.Add(this._PDaqTaskRunnerUnpinnedTabAreaBottom);
            this.Controls.Add(this._PDaqTaskRunnerUnpinnedTabAreaLeft);
            this.Controls.Add(this._PDaqTaskRunnerUnpinnedTabAreaRight);
            this.Name = "PDaqTaskRunner";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(1004, 455);
            this.panelSubject.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
            this.windowDockingArea1.ResumeLayout(false);
            this.dockableWindow1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelTaskControl.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Override CommandManagement handlers (called by CommandManager singleton dispatcher)

        /// <summary>
        /// Returns to the task list: unsubscribes the breadcrumb events, stops both countdown
        /// labels and any countdown dialog, calls UserChoseTaskDone, saves the configuration,
        /// refreshes the test run pane and slides back to the last pane. The Done command and the
        /// breadcrumb Back click reach it, the latter with null arguments.
        /// </summary>
        protected void OnButtonDone(System.Object ctrl, Command cmd)
        {
            // Remove our navigator events (before the next task runner gets built and registers its events)
            mMainTest.ConfigPane.BreadcrumbNavigator.BackClick -= BreadcrumbNavigator_BackClick;
            mMainTest.ConfigPane.BreadcrumbNavigator.NextClick -= BreadcrumbNavigator_NextClick;

            // Stop the countdown clocks
            countdownLabelOperator.StopTimer();
            countdownLabelSubject.StopTimer();
            if (m_countdownDlg != null && m_countdownDlg.Visible)
            {
                m_countdownDlg.Close();
            }

            // and back we go
            UserChoseTaskDone();
            mMainTest.DoSaveConfig();
            mMainTest.ConfigPane.TestRunPane.PopulateUI();
            mMainTest.ConfigPane.SlideLastPane();
        }

        /// <summary>
        /// Done is enabled only while the controller is ready to play.
        /// </summary>
        void UpdateButtonDone(System.Object ctrl, Command cmd)
        {
            cmd.Enabled = DF.DFController.Get().ReadyToPlay;
        }

        /// <summary>
        /// Same steps as OnButtonDone up to the save, then the next step runs through the test run
        /// pane's run-button handler while DrawControls is false, and DrawControls is set true
        /// again afterwards.
        /// </summary>
        protected void OnButtonNext(System.Object ctrl, Command cmd)
        {
            // Remove our navigator events (before the next task runner gets built and registers its events)
            mMainTest.ConfigPane.BreadcrumbNavigator.BackClick -= BreadcrumbNavigator_BackClick;
            mMainTest.ConfigPane.BreadcrumbNavigator.NextClick -= BreadcrumbNavigator_NextClick;

            // stop the countdown clocks
            countdownLabelOperator.StopTimer();
            countdownLabelSubject.StopTimer();
            if (m_countdownDlg != null && m_countdownDlg.Visible)
            {
                m_countdownDlg.Close();
            }

            // set the main task list up for the next task
            mMainTest.ConfigPane.DrawControls = false;

            UserChoseTaskDone();
            mMainTest.DoSaveConfig();
            // reset the breadcrumbs for if things didn't go well and we need to populate the left most breadcrumbs
            mMainTest.ConfigPane.TestRunPane.PopulateUI();

            // run it!
            mMainTest.ConfigPane.TestRunPane.descriptiveButtonRunStep_Click(ctrl, new EventArgs());

            mMainTest.ConfigPane.DrawControls = true;
        }

        /// <summary>
        /// Enabled while the controller is ready to play and CurrentTaskIndex is below the task
        /// count; the breadcrumb Next click and the automatic advance in PostStopDF test the same
        /// index.
        /// </summary>
        void UpdateButtonNext(System.Object ctrl, Command cmd)
        {
            // are we ready to roll?
            // are there more tasks?
            cmd.Enabled = DF.DFController.Get().ReadyToPlay && mMainTest.TCD.CurrentTaskIndex < mMainTest.TCD.PDaqTasks.Count;
        }
     
        /// <summary>
        /// Text from derived classes appears only with default prompts; otherwise the timed prompt
        /// list sets this label, and ShowSubjectText follows the same rule.
        /// </summary>
        protected void ShowOperatorText(string inText)
        {
            if (mSettings.UseDefaultPrompts)
                labelOperatorPrompt.Text = inText;
        }

        protected void ShowSubjectText(string inText)
        {
            if (mSettings.UseDefaultPrompts)
                labelSubjectPrompt.Text = inText;

        }

        /// <summary>
        /// Filled in the constructor with Done, Next and the two plot-container commands.
        /// </summary>
        public CommandManager.CommandsList LocalCommands
        {
            get { return mLocalCommands; }
        }

        /// <summary>
        /// Always active
        /// </summary>
        public bool UIHandlerActive
        {
            get { return true; }
        }

        #endregion

        #region Utility methods for use in derived classes

        protected static DrawingParameters MakeCurveParams(System.Drawing.Color inColor)
        {
            // default to 1 pixel where ordinary
            return MakeCurveParams(inColor, 1);
        }

        /// <summary>
        /// Line, font and foreground colours all take inColor, and width becomes the line
        /// thickness.
        /// </summary>
        protected static DrawingParameters MakeCurveParams(System.Drawing.Color inColor, int width)
        {
            DrawingParameters retVal = new DrawingParameters();
            retVal.FGLineColor = inColor;
            retVal.FGFontColor = retVal.FGLineColor;
            retVal.FGColor = retVal.FGLineColor;
            retVal.FGLineThickness = width;
            return retVal;
        }

        /// <summary>
        /// Enables both grid directions and takes the background from the plot background colour in
        /// the preferences.
        /// </summary>
        protected static DrawingParameters MakeCurvePoParams(PDaqTestMain mainTest, System.Drawing.Color inColor)
        {
            DrawingParameters retVal = new DrawingParameters();
            retVal.PlotHGrid = true;
            retVal.PlotVGrid = true;
            retVal.BackgroundColor = ((PDaqUserPrefs)mainTest.TestSpecificPrefs).PlotBackgroundColor;
            return retVal;
        }

        protected static FilterAccInclination MakeACCAngleFilter()
        {
            return new FilterAccInclination();
        }

        protected static FilterAccImpact MakeACCImpactFilter()
        {
            return new FilterAccImpact();
        }

        /// <summary>
        /// Seconds become samples as sampleRate times windowLength, truncated, so 2000 Hz and 0.125
        /// s give 250. Any other unit takes windowLength as samples and truncates it, so 250.9
        /// gives 250. WindowLength and WindowWidth end up equal.
        /// </summary>
        protected static FilterSlidingRMS MakeRMSFilter(double windowLength, PDaqTaskSettings.TimeUnit timeUnit, int sampleRate, bool slewLimit)
        {
            FilterSlidingRMS retVal = new FilterSlidingRMS();
            retVal.WindowLength = (int)windowLength;
            var windowLengthSamples = (int)windowLength;
            if (PDaqTaskSettings.TimeUnit.Seconds == timeUnit)
            {
                windowLengthSamples = (int)(sampleRate * windowLength);
                retVal.WindowLength = (int)(sampleRate * windowLength);
            }
            retVal.WindowWidth = windowLengthSamples;
            retVal.SlewRateLimit = slewLimit;
            return retVal;
        }

        /// <summary>
        /// Same conversion as MakeRMSFilter, for the AC RMS filter.
        /// </summary>
        protected static FilterSlidingACRMS MakeACRMSFilter(double windowLength, PDaqTaskSettings.TimeUnit timeUnit, int sampleRate, bool slewLimit)
        {
            FilterSlidingACRMS retVal = new FilterSlidingACRMS();
            retVal.WindowLength = (int)windowLength;
            var windowLengthSamples = (int)windowLength;
            if (PDaqTaskSettings.TimeUnit.Seconds == timeUnit)
            {
                windowLengthSamples = (int)(sampleRate * windowLength);
                retVal.WindowLength = (int)(sampleRate * windowLength);
            }
            retVal.WindowWidth = windowLengthSamples;
            retVal.SlewRateLimit = slewLimit;
            return retVal;
        }

        /// <summary>
        /// Same conversion, but only WindowWidth is set.
        /// </summary>
        protected static FilterMultiChanRMS MakeMultiChanRMSFilter(double windowLength, PDaqTaskSettings.TimeUnit timeUnit, int sampleRate, bool slewLimit)
        {
            FilterMultiChanRMS retVal = new FilterMultiChanRMS();
            var windowLengthSamples = (int)windowLength;
            if (PDaqTaskSettings.TimeUnit.Seconds == timeUnit)
            {
                windowLengthSamples = (int)(sampleRate * windowLength);
            }
            retVal.WindowWidth = windowLengthSamples;
            retVal.SlewRateLimit = slewLimit;
            return retVal;
        }

        /// <summary>
        /// Shows the MVC dialog filled with any acquired value and offset, blank when null. OK
        /// stores both parsed floats and marks the MVC as entered by hand; any other result clears
        /// both values and the flag.
        /// </summary>
        protected static DialogResult PromptUserForMVC(PDaqAcquireMvcTaskSettings settings)
        {
            string currMvc = "";
            if (settings.AcquiredMvcValue.HasValue)
            {
                currMvc = settings.AcquiredMvcValue.Value.ToString();
            }
            string offset = "";
            if (settings.AcquiredMvcOffset.HasValue)
            {
                offset = settings.AcquiredMvcOffset.Value.ToString();
            }
            DialogGetMVC dialog = new DialogGetMVC(settings.Name, currMvc, offset, true, settings.SensorForFeedback);
            DialogResult result;
            float val = 0;
            float offsetFloat = 0;
            // Shows the dialog again while OK is pressed and either field does not parse.
            do
            {
                // Both fields are parsed with the current culture. Example: OK with the value
                // "abc" shows the dialog again, while OK with "120" and "0" ends the loop.
                result = dialog.ShowDialog(Sysout.MF);
            } while (result == DialogResult.OK &&
                (!float.TryParse(dialog.MvcValueText, out val) || !float.TryParse(dialog.MvcOffsetText, out offsetFloat)));
            // Parses again because the loop can end on Cancel with val unset; after Cancel these
            // values are not stored.
            float.TryParse(dialog.MvcValueText, out val);
            float.TryParse(dialog.MvcOffsetText, out offsetFloat);

            if (result == DialogResult.OK)
            {
                settings.ManuallyEnteredMVC = true;
                settings.AcquiredMvcValue = val;
                settings.AcquiredMvcOffset = offsetFloat;
            }
            else
            {
                settings.ManuallyEnteredMVC = false;
                settings.AcquiredMvcValue = null;   // indicating not yet sampled
                settings.AcquiredMvcOffset = null ; // indicating not yet sampled

            }

            return result;
        } // PromptUserForMVC

        /// <summary>
        /// Syncs each container's time axis to the min range, the max range and the visible
        /// location, in that order; the next helper does the same.
        /// </summary>
        protected static void FitFullTime(params DF.PipelineOutputContainerBase[] pocs)
        {
            foreach (var po in pocs)
            {
                po.TimeAxis.SynchToProperty(DF.SynchManager.ESynchProperty.MinRange);
                po.TimeAxis.SynchToProperty(DF.SynchManager.ESynchProperty.MaxRange);
                po.TimeAxis.SynchToProperty(DF.SynchManager.ESynchProperty.VisibleLocation);
            }
        }
        protected static void SynchTimeAxisPositionZoomAndCTI(params DF.PipelineOutputContainerBase[] pocs)
        {
            foreach (var po in pocs)
            {
                po.TimeAxis.SynchToProperty(DF.SynchManager.ESynchProperty.MinRange);
                po.TimeAxis.SynchToProperty(DF.SynchManager.ESynchProperty.MaxRange);
                po.TimeAxis.SynchToProperty(DF.SynchManager.ESynchProperty.VisibleLocation);
            }
        }

        /// <summary>
        /// Runs each container's fit-all-plots command with a null argument.
        /// </summary>
        protected static void AutoFitPlots(params DF.PipelineOutputContainerBase[] pocs)
        {
            foreach (var po in pocs)
            {
                po.POCFitAllPlotsExecute(null);
            }
        }

        /// <summary>
        /// True at the first sensor that SameUserAssignedNameAs matches; false for an empty list.
        /// </summary>
        protected static bool FindMatchIn(DF.SensorBase sensorToMatch, DF.SensorList possibleMatches)
        {
            foreach (var sensor in possibleMatches)
            {
                if (sensorToMatch.SameUserAssignedNameAs(sensor))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// EMG and ACC add one plot per active channel, and each envelope type adds one plot if any
        /// of its channels is active. Example: 1 EMG, 3 ACC and 2 primary envelope channels active
        /// gives 1 + 3 + 1 = 5.
        /// </summary>
        protected static Int32 GetPlotCountForSensor(DF.SensorBase sen)
        {
            // Count ***IGNORES*** the subject expectations configuration, the sensor feedback setting,
            //      the sensor task settings (specific settings to override this defaults), AND the
            //      which-channel-to-plot settings on various task settings!
            return sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.EMG && x.Active).Count()
                + sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.ACC && x.Active).Count()
                + (sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.PRIMARY_ENVELOPE && x.Active).Count() > 0 ? 1 : 0)
                + (sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.SECONDARY_ENVELOPE && x.Active).Count() > 0 ? 1 : 0)
                + (sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.AC_ENVELOPE && x.Active).Count() > 0 ? 1 : 0);
        }

        /// <summary>
        /// Reads optional bool flags from settings; a key that is present must hold a bool or the
        /// cast throws. bLogOnly is true only when LogOnly is present and false.
        /// </summary>
        protected static Int32 GetPlotCountForUserConfiguredSensor(DF.SensorBase sen, Base.PerSensorSettingsDictionary settings)
        {
            var bUseDefault = settings.ContainsKey("Default") && (bool)settings["Default"];
            var bLogOnly = settings.ContainsKey("LogOnly") && (bool)settings["LogOnly"] == false;
            var bEmgOnly = settings.ContainsKey("EmgOnly") && (bool)settings["EmgOnly"];
            var bAccOnly = settings.ContainsKey("AccOnly") && (bool)settings["AccOnly"];
            var bGyOnly = settings.ContainsKey("GyOnly") && (bool)settings["GyOnly"];
            var bMagOnly = settings.ContainsKey("MagOnly") && (bool)settings["MagOnly"];

            // With any flag set, the count depends on the sensor type, and a type not listed drops
            // out to return NumChannels. Default or empty settings count EMG channels plus one per
            // other channel type present; anything else gives 0.
            if (bLogOnly || bEmgOnly || bAccOnly || bGyOnly || bMagOnly)
            {
                if (sen is DF.SensorTrignoDefault ||sen is DF.SensorTrignoEKG || sen is DF.SensorTrignoSnapLead || sen is DF.SensorTrignoSpringContact ||
                    sen is DF.SensorTetheredHybrid || sen is DF.SensorTrignoMiniHead)
                {
                    // Example: EmgOnly and AccOnly both true gives 2, and the LogOnly condition
                    // alone gives 0.
                    return Convert.ToInt32(bEmgOnly) + Convert.ToInt32(bAccOnly);
                }
                else if (sen is DF.SensorTrignoAcc || sen is DF.SensorTetheredGoni || sen is DF.SensorTrignoGoniometerAdapter || sen is DF.SensorTrignoTriggerAdapter || sen is DF.SensorTrignoDR)
                {
                    return 1;
                }
                else if (sen is DF.SensorTrignoFSR)
                {
                    return 1;
                }
                else if (sen is DF.SensorTrignoIMU)
                {
                    // One plot per selected flag, so up to 4.
                    return Convert.ToInt32(bEmgOnly) + Convert.ToInt32(bAccOnly) + Convert.ToInt32(bGyOnly) + Convert.ToInt32(bMagOnly);
                }
                else if (sen is DF.SensorTrigno && ((DF.SensorTrigno)sen).IsBtGenSensor)
                {
                    // Each term multiplies a flag by an active-channel count; the first adds the
                    // whole EMG count, and each of the others adds 1 when its product is positive.
                    return Convert.ToInt32(bEmgOnly) * sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.EMG && x.Active).Count()
                        + (Convert.ToInt32(bEmgOnly) * sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.ACC && x.Active).Count() > 0 ? 1 : 0)
                        + (Convert.ToInt32(bAccOnly) * sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.PRIMARY_ENVELOPE && x.Active).Count() > 0 ? 1 : 0)
                        + (Convert.ToInt32(bGyOnly) * sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.SECONDARY_ENVELOPE && x.Active).Count() > 0 ? 1 : 0)
                        + (Convert.ToInt32(bMagOnly) * sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.AC_ENVELOPE && x.Active).Count() > 0 ? 1 : 0);
                }
            }
            else if (bUseDefault || settings.Count == 0)
            {
                // Unlike GetPlotCountForSensor, ACC counts once here rather than once per channel.
                return sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.EMG && x.Active).Count()
                + (sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.ACC && x.Active).Count() > 0 ? 1 : 0)
                + (sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.PRIMARY_ENVELOPE && x.Active).Count() > 0 ? 1 : 0)
                + (sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.SECONDARY_ENVELOPE && x.Active).Count() > 0 ? 1 : 0)
                + (sen.Chans.Where(x => x.Type == DF.Trigno.ChannelTypes.AC_ENVELOPE && x.Active).Count() > 0 ? 1 : 0);
            }
            else
            {
                return 0;
            }

            return sen.NumChannels;
        }

        /// <summary>
        /// Decides whether the channel at cdpd.IChan.Number in sen.Chans starts a new plot; the
        /// checks run in order and the first true one wins.
        /// </summary>
        protected bool BuildNewPlot(DF.SensorBase sen, DF.CDPDescription cdpd)
        {
            // Always build a plot for the first channel
            if (cdpd.IChan.Number == 0) {
                return true;
            }

            // If the plotted channtel is EMG or Uni-acc (Trigno DR)
            if (sen.Chans[cdpd.IChan.Number].Type == DF.Trigno.ChannelTypes.EMG) {
                return true;
            }            

            // If the plotted channtel is Di-acc (CM/RM Reed) or Goniometer angle data
            if ((sen.sensorType == 25 && sen.Chans[cdpd.IChan.Number].Type == DF.Trigno.ChannelTypes.ACC) ||
                sen.sensorType == 10)
            {
                // sensorType 25 with an ACC channel, or any channel of sensorType 10, gets its own
                // plot.
                return true;
            }

            // If the channel being plotted is active and doesn't run on full-bandwidth sensing, and the sensor actually has more than one channel type active
            if (IsPreviousActiveChannelSameTypeAsMe(sen, cdpd) == true) {
                // A channel whose type differs from the active channel before it starts a new
                // plot.
                return true;
            }

            // If the channel is the first active channel, also ok to plot it. For some triggeradapter, DR and Quad sensors, only roaw is active. We must build that 1st active channel plot.
            if (isFirstActiveChannel(sen, cdpd) == true)
            {
                return true;
            }

            // Not OK to plot
            return false;
        }

        /// <summary>
        /// Finds the first active channel and reports whether it is the selected one; an inactive
        /// selected channel, or a sensor with no active channel, gives false.
        /// </summary>
        protected bool isFirstActiveChannel(DF.SensorBase sen, DF.CDPDescription cdpd)
        {
            var theSelectedChannel = sen.Chans[cdpd.IChan.Number];

            foreach (var aChan in sen.Chans) {
                if (aChan.Active == true) { // .. I am the first active channel
                    return aChan == theSelectedChannel;
                }
            }
            return false;
        }

        // Returns true if the previously active channel (active - includes TriggerAdapter auxiliary channels, etc.) exists
        // and is of a different channel type than the channel we are going to plot
        protected bool IsPreviousActiveChannelSameTypeAsMe(DF.SensorBase sen, DF.CDPDescription cdpd)
        {
            var theSelectedChannel = sen.Chans[cdpd.IChan.Number];
            // The first active channel seeds the comparison and is then skipped; ToList()[0]
            // throws ArgumentOutOfRangeException when no channel is active.
            var previousChannel = sen.Chans.Where(x => x.Active).ToList()[0];

            foreach (var aChan in sen.Chans.Where(x => x.Active))
            {
                if (aChan == previousChannel)
                {
                    continue;
                }
                // Example: active channels EMG, ACC, ACC. Selecting the first ACC compares it with
                // EMG and returns true; selecting the second compares it with ACC, and the loop
                // ends false. The first active channel never returns true.
                if (aChan == theSelectedChannel && aChan.Type != previousChannel.Type)
                {
                    return true;
                }
                previousChannel = aChan;
            }

            return false;
        }

        /// <summary>
        /// The channel is found by cdpd's position in OwnedCDPDs, not by IChan.Number, so cdpd must
        /// belong to sen; only EMG channels get the feedback filter.
        /// </summary>
        protected bool ApplyFeedbackFilter(DF.SensorBase sen, DF.CDPDescription cdpd)
        {
            return sen.Chans[sen.OwnedCDPDs.IndexOf(cdpd)].Type == DF.Trigno.ChannelTypes.EMG;
        }

        /// <summary>
        /// Same lookup; EMG and ACC channels are plotted as feedback.
        /// </summary>
        protected bool PlotAsFeedback(DF.SensorBase sen, DF.CDPDescription cdpd)
        {
            return sen.Chans[sen.OwnedCDPDs.IndexOf(cdpd)].Type == DF.Trigno.ChannelTypes.EMG || sen.Chans[sen.OwnedCDPDs.IndexOf(cdpd)].Type == DF.Trigno.ChannelTypes.ACC;
        }

        /// <summary>
        /// Advances the caller's channel counter only at CDPDs that begin a new group for the
        /// sensor type, such as IMU indexes 0, 3, 6 and 9. Other types advance on every CDPD.
        /// </summary>
        protected void UpdateCurrentChannelIndex(DF.SensorBase sen, DF.CDPDescription cdpd, ref int currentChannelIndex)
        {
            // These six types advance only at CDPD indexes 0 and 3, so a sensor with six CDPDs
            // adds 2 once all of them have passed.
            if (sen is DF.SensorTrignoDefault || sen is DF.SensorTetheredHybrid || sen is DF.SensorTrignoTriggerAdapter || sen is DF.SensorTrignoDR || sen is DF.SensorTrignoGalileo || sen is DF.SensorTrignoQuattro) {
                if (sen.OwnedCDPDs.IndexOf(cdpd) == 3 || sen.OwnedCDPDs.IndexOf(cdpd) == 0) {
                    currentChannelIndex = currentChannelIndex + 1;
                    return;
                }
            }
            if (sen is DF.SensorTrignoIMU) {
                if (sen.OwnedCDPDs.IndexOf(cdpd) == 0 || sen.OwnedCDPDs.IndexOf(cdpd) == 3 || sen.OwnedCDPDs.IndexOf(cdpd) == 6 || sen.OwnedCDPDs.IndexOf(cdpd) == 9) {
                    currentChannelIndex = currentChannelIndex + 1;
                    return;
                }
            }
            // Goniometer types advance only at index 1, the ACC type only at index 2, and the FSR
            // type only at index 3.
            if ((sen is DF.SensorTetheredGoni || sen is DF.SensorTrignoGoniometerAdapter)) {
                if (sen.OwnedCDPDs.IndexOf(cdpd) == 1) {
                    currentChannelIndex = currentChannelIndex + 1;
                    return;
                }
            }
            if (sen is DF.SensorTrignoAcc) {
                if (sen.OwnedCDPDs.IndexOf(cdpd) == 2) {
                    currentChannelIndex = currentChannelIndex + 1;
                    return;
                }
            }
            if (sen is DF.SensorTrignoFSR) {
                if (sen.OwnedCDPDs.IndexOf(cdpd) == 3) {
                    currentChannelIndex = currentChannelIndex + 1;
                    return;
                }
            }
            // This list must name every type handled above; a type handled above but missing here
            // would also advance at every other index.
            if ( (!(sen is DF.SensorTrignoDefault)) 
                && (!(sen is DF.SensorTrignoAcc))
                && (!(sen is DF.SensorTetheredHybrid))
                && (!(sen is DF.SensorTetheredGoni))
                && (!(sen is DF.SensorTrignoGoniometerAdapter))
                && (!(sen is DF.SensorTrignoFSR))
                && (!(sen is DF.SensorTrignoIMU))
                && (!(sen is DF.SensorTrignoTriggerAdapter))
                && (!(sen is DF.SensorTrignoDR))
                && (!(sen is DF.SensorTrignoGalileo))
                && (!(sen is DF.SensorTrignoQuattro))) {
                currentChannelIndex = currentChannelIndex + 1;
            }
        }
        #endregion

        /// <summary>
        /// Created by RunnerDisplayed when StartAcqImmediately is set, and reused by PostStopDF for
        /// later reps.
        /// </summary>
        private System.Timers.Timer m_autoStartTimer;
        /// <summary>
        /// Recreated for each automatic advance in PostStopDF.
        /// </summary>
        private System.Timers.Timer m_nextTaskTimer;
        System.Timers.Timer m_timer;
        UIHelpers.DialogCountdown m_countdownDlg;
        System.Timers.Timer m_promptTimer;
        /// <summary>
        /// Pending timed prompts for the current rep, replaced by each FirstSampleAcquired;
        /// m_promptTimer_Tick also locks on it.
        /// </summary>
        PDaqPromptInfoList m_prompts;

        // Reference to main test object
        protected PDaqTestMain mMainTest;

        // Which iteration of this run should we use?
        protected int mRepRunNum;
        private bool mUseDataloggerData;

        protected static System.Globalization.CultureInfo EnglishCultureInfo = new System.Globalization.CultureInfo("en-US");

        // Rep number of this task (incremented as samples arrive and compared against NumReps)
        private int mRepNumber = 0;

        /// <summary>
        /// Set by the first qualifying time tick and cleared in PreStartDF.
        /// </summary>
        bool mGotFirstSample;

        /// <summary>
        /// Task settings from the constructor; their position in mMainTest.TCD.PDaqTasks decides
        /// the next-task breadcrumb.
        /// </summary>
        protected PDaqTaskSettings mSettings;

        CommandManager.CommandsList mLocalCommands;

        /// <summary>
        /// Holds the subject screen pane at ControlPanes[0], which the constructor and
        /// buttonRedock_Click float and dock.
        /// </summary>
        Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;        

        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _PDaqTaskRunnerUnpinnedTabAreaLeft;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _PDaqTaskRunnerUnpinnedTabAreaRight;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _PDaqTaskRunnerUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _PDaqTaskRunnerUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.AutoHideControl _PDaqTaskRunnerAutoHideControl;
        protected System.Windows.Forms.Panel panelSubject;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
        protected System.Windows.Forms.Label labelOperatorPrompt;
        protected Button buttonStart;
        protected System.Windows.Forms.Panel panelSubjectPlotArea;
        protected Label labelSubjectPrompt;
        protected Panel panelOperatorPlotArea;
        protected Button buttonStop;
        private TableLayoutPanel tableLayoutPanel1;
        protected Button buttonDone;

        private FlowLayoutPanel flowLayoutPanel1;
        private Button buttonRedock;
        private TableLayoutPanel tableLayoutPanel2;
        protected UIHelpers.CountdownLabel countdownLabelSubject;
        protected UIHelpers.CountdownLabel countdownLabelOperator;
        protected System.Windows.Forms.Button buttonCustomAction;
        private Panel panelTaskControl;
        private TableLayoutPanel tableLayoutPanel3;
        protected Button buttonNext;
    }
}
