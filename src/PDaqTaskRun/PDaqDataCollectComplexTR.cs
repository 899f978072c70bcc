/*
 * Sets up and runs a trajectory-tracking data collection. ConfigureThePipe asks for any missing or
 * manually entered MVC values on normalized subject sensors. It then adds a synthesized "Feedback
 * Trace" sensor loaded from the trajectory file and builds one channel data path per active
 * channel for the single subject plot and for the operator's column plots, attaching RMS,
 * absolute-value and normalization filters as the settings require. PreStartDF tags the rep and
 * sets its duration, FirstSampleAcquired starts both countdowns, and the end of the operator
 * countdown switches the subject prompt. UserChoseTaskDone removes the synthesized sensor from the
 * configuration and saves it, and it and FirstSampleAcquired rely on the fields ConfigureThePipe
 * fills.
 */
using Base;
using DF;
using EW4App;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utilities;

namespace PDaqTest.PDaqTaskRun
{
    /// <summary>
    /// This class is the control for Trajectory Data Collection - Complex.
    /// </summary>
    public class PDaqDataCollectComplexTR : PDaqTaskRunner
    {
        #region Private Data

        /// <summary>
        /// Created in ConfigureThePipe after the MVC prompts succeed; UserChoseTaskDone uses its
        /// null state to decide whether there is a sensor to remove and save.
        /// </summary>
        private SensorSynthesizedWaveform sensorTrajectory;
        /// <summary>
        /// The subject screen's plot control; FirstSampleAcquired zooms its time axis, so
        /// ConfigureThePipe must have completed before the first sample arrives.
        /// </summary>
        SubjectCurvePOC subjectPOC;
        #endregion

        /// <summary/>
        public PDaqDataCollectComplexTR()
        {
        }

        /// <summary/>
        public PDaqDataCollectComplexTR(PDaqTestMain mainTest, PDaqDataCollectComplexTaskSettings settings)
            : base(mainTest, settings)
        {
            InitializeComponent();

            labelOperatorPrompt.Text = "Press Start.";
            ShowSubjectText("");
            countdownLabelOperator.Visible = true;
            countdownLabelSubject.Visible = true;
            // Only the operator countdown is subscribed; its handler updates both labels and the
            // subject text, so the two countdowns are expected to finish together.
            countdownLabelOperator.CountdownDone += countdownLabelOperator_CountdownDone;
        }

        /// <summary>
        /// Called for the pre-pipeline-start setup in a subclass.
        /// </summary>
        public override bool ConfigureThePipe()
        {
            // Not important for this task runner - but there is a requirement for StartAtSync != StartAtFirstAcquire.
            base.ConfigureThePipe();

            PipelineConfigurationCollection pcc = mMainTest.TCD.PCC;
            PDaqDataCollectComplexTaskSettings settings = (PDaqDataCollectComplexTaskSettings)mSettings;
            foreach (SubjectSensorSettings sss in settings.SensorSettingsForSubject)
            {
                if (sss.UseNormalization)
                {
                    // A prompt appears when no MVC has been acquired or when the stored value was
                    // entered manually, so manual values are asked for again on every run.
                    if (sss.MVCSettings.AcquiredMvcValue == null || sss.MVCSettings.ManuallyEnteredMVC)
                    {
                        if (PromptUserForMVC(sss.MVCSettings) == DialogResult.Cancel)
                        {
                            settings.Completed = false;	// So it isn't recorded in test counts.
                            // Returning false here happens before the trajectory sensor or any
                            // path is added, so an abort leaves nothing of this run in the
                            // configuration.
                            return false;
                        }
                    }
                }
            }

            // Feedback trajectory - create a synth waveform and read in vertices from file
            sensorTrajectory = new SensorSynthesizedWaveform();
            sensorTrajectory.UserAssignedName = "Feedback Trace";

            // The waveform is read from the trajectory file and then given the initial delay, with
            // the run time passed along, before being handed to the synthesized sensor.
            SyntheticWaveformDescriptor swd = SyntheticWaveformDescriptor.ReadFromFile(settings.TrajectoryFile);
            swd.AddInitialDelay(settings.InitialDelaySec, settings.RunTime);
            sensorTrajectory.SWD = swd;
            String inputDataSubSystemName = null;
            // Every synthesized data source is set not to stream and is timed by the primary input
            // subsystem; the name of the last one found is kept and the trajectory sensor is
            // attached to it.
            foreach (InputSubsystemBase ss in DFController.Get().DFHardwareInputBlock.SubsystemList)
            {
                if (ss is SynthesizedDataSourceSS)
                {
                    ((SynthesizedDataSourceSS)ss).StreamData = false;
                    ((SynthesizedDataSourceSS)ss).MasterTimeSubsystem = DFController.Get().DFHardwareInputBlock.SSForName(mMainTest.TCD.PrimaryInputSSName);
                    inputDataSubSystemName = ss.Name;
                }
            }
            
            mMainTest.TCD.PCC.AddSensor(sensorTrajectory, inputDataSubSystemName, sensorTrajectory.NumChannels);
            sensorTrajectory.ColorFamily = Color.Red;


            // Count plots to be made.
            int nPlots = 0;
            int curChannelIndex = 0;
            int curPlotIndex = 0;

            // Only sensors picked for the operator count, each contributing GetPlotCountForSensor
            // plots; the total decides how plots are split across columns.
            foreach (SensorBase s in pcc.Sensors)
            {
                if (FindMatchIn(s, settings.SensorsForOperator))
                {
                    nPlots += GetPlotCountForSensor(s);
                }
            }

            // Operator screen shows columns
            float opPlotHeightFactor = ((float)nPlots) / ((float)settings.OperatorPlotColumns);
            // opPlotHeightFactor is plots per column, for example 6 plots over 2 columns gives
            // 3.0; one scrolling POC is made per column.
            ScrollingPOC[] opColPOCs = new ScrollingPOC[settings.OperatorPlotColumns];
            for (int i = 0; i < opColPOCs.Length; ++i)
            {
                opColPOCs[i] = new ScrollingPOC();

                // only the left-most chart will display a TCP panel
                if (settings.OperatorPlotColumns > 1)
                {
                    opColPOCs[i].MultiColumn = true;
                }
            }

            POPlotCurve poc;
            PipelineOutputBase poSubject;

            // A single subject POC receives every subject trace; poc is only the template that
            // CloneAndAddPipelineOutput copies.
            subjectPOC = new SubjectCurvePOC();


            // Configure the subject curve POC
            poc = new POPlotCurve();
            // poSubject is created by the first channel that reaches the subject plot and reused
            // by every later one, so all subject curves share one pipeline output.
            poSubject = null;

            // Add the subject POC to the main plot control.
            DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(subjectPOC);
            subjectPOC.Dock = DockStyle.Fill;

            // At most one RMS and one absolute-value filter are added to the stacks, and every
            // path needing them shares that instance, so the first RMS settings made apply to all.
            DFFilterBase filterRMS = null, filterABS = null;

            // Both stacks are cleared first so filters from an earlier run are not shared into
            // this run's paths.
            DFController.Get().DFInputFilterStackBlock.ClearStack();
            DFController.Get().DFOutputFilterStackBlock.ClearStack();

            foreach (SensorBase s in pcc.Sensors)
            {
                PipelineOutputBase operatorPO = null;
                foreach (CDPDescription cdpd in s.OwnedCDPDs)
                {

                    // skip channels that are inactive
                    if (s.Chans.Count > 0)
                    {
                        // A channel's active flag is looked up by the CDPD's position in
                        // OwnedCDPDs, so Chans and OwnedCDPDs must line up by index; sensors with
                        // no channels skip the check.
                        if (!s.Chans[s.OwnedCDPDs.IndexOf(cdpd)].Active)
                        {
                            continue;
                        }
                    }
                   
                    DFOutputManager dfOutputManager = DFController.Get().DFOutputManagerBlock;

                    // Add the sensors to be shown to the subject.
                    SubjectSensorSettings subSensorSettings = settings.SensorSettingsForSubject.FindSettingsForSensor(s);
                    if (subSensorSettings != null)
                    {
                        if (s.OwnedCDPDs.IndexOf(cdpd) == 0) // We only want to plot the first channel of the trajectory.
                        {
                            ChannelDataPath feedbackTracePath = cdpd.MakeCDP();
                            // The ".feedback" suffix keeps this path's name apart from the
                            // operator path built from the same CDPD below.
                            feedbackTracePath.Name += ".feedback";

                            if (subSensorSettings.UseNormalization)
                            {
                                if (subSensorSettings.MVCSettings is PDaqAcquireMvcRmsTaskSettings)
                                {
                                    var mvcSettings = (PDaqAcquireMvcRmsTaskSettings)subSensorSettings.MVCSettings;
                                    if (s.SensorDataType == SensorBase.ESensorDataType.EMGSignal)
                                    {
                                        // The RMS window length, unit and slew-rate setting come
                                        // from the MVC settings; the third argument is the
                                        // channel's samples per frame times a fixed factor,
                                        // truncated to int.
                                        FilterSlidingRMS rms = MakeRMSFilter(mvcSettings.RMSWindowLength, mvcSettings.RMSWindowTimeUnit, (int)(s.Chans[s.OwnedCDPDs.IndexOf(cdpd)].SamplesPerFrame * 74.07407407407408), mvcSettings.UseSlewRateLimiting);
                                        if (filterRMS == null)
                                        {
                                            filterRMS = DFController.Get().DFInputFilterStackBlock.AddFilter(rms);
                                        }
                                        feedbackTracePath.InputFilterStackBlock.FilterInstances.Add(filterRMS);
                                    }
                                }
                                else
                                {
                                    // Only the ACC and Gyro will need to use this for BG Data
                                    FilterAbsoluteValue abs = new FilterAbsoluteValue();
                                    if (filterABS == null)
                                    {
                                        filterABS = DFController.Get().DFOutputFilterStackBlock.AddFilter(abs);
                                    }
                                    feedbackTracePath.OutputFilterStackBlock.FilterInstances.Add(filterABS);
                                }

                                // Each normalized path gets its own normalize filter, with MaxVal
                                // from the acquired MVC and Offset from the acquired offset; both
                                // reads need those values already set.
                                FilterSimpleNormalize nrm = new FilterSimpleNormalize();
                                FilterSimpleNormalize fsn = (FilterSimpleNormalize)DFController.Get().DFOutputFilterStackBlock.AddFilter(nrm);
                                fsn.MaxVal = subSensorSettings.MVCSettings.AcquiredMvcValue.Value;
                                fsn.Offset = subSensorSettings.MVCSettings.AcquiredMvcOffset.Value;

                                feedbackTracePath.OutputFilterStackBlock.FilterInstances.Add(fsn);
                            }                           
                            
                            else if (s.SensorDataType == SensorBase.ESensorDataType.EMGSignal)
                            {
                                // Without normalization, EMG uses RMS with the subject sensor's
                                // own window settings and slew-rate limiting off.
                                FilterSlidingRMS rms = MakeRMSFilter(subSensorSettings.RMSWindowLength, subSensorSettings.RMSWindowTimeUnit, (int)(s.Chans[s.OwnedCDPDs.IndexOf(cdpd)].SamplesPerFrame * 74.07407407407408),false);
                                if (filterRMS == null)
                                {
                                    filterRMS = DFController.Get().DFInputFilterStackBlock.AddFilter(rms);
                                }
                                feedbackTracePath.InputFilterStackBlock.FilterInstances.Add(filterRMS);        
                            } //end EMG  
                            
                            else if (s.SensorDataType == SensorBase.ESensorDataType.Acceleration || s.SensorDataType == SensorBase.ESensorDataType.Angle)
                            {
                                // Unnormalized acceleration and angle signals are rectified; other
                                // sensor types reach the subject plot unfiltered.
                                FilterAbsoluteValue abs = new FilterAbsoluteValue();
                                if (filterABS == null)
                                {
                                    filterABS = DFController.Get().DFOutputFilterStackBlock.AddFilter(abs);
                                }
                                feedbackTracePath.OutputFilterStackBlock.FilterInstances.Add(filterABS);
                            }

                            //Feedback Trace POPlotCurve.

                            if (poSubject == null)
                            {
                                poSubject = dfOutputManager.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poc, subjectPOC);
                            }

                            DrawingParameters dpSubject = MakeCurvePoParams(mMainTest, s.ColorFamily);
                            DrawingParameters dsSubject = MakeCurveParams(s.ColorFamily, ((PDaqUserPrefs)mMainTest.TestSpecificPrefs).SubjectPlotThickness);

                            // Drawing parameters on the shared subject output are overwritten by
                            // each path, so the last sensor's colour family sets them.
                            poSubject.DrawingParameters = dpSubject;
                            feedbackTracePath.OutputManagerBlock.AddStrip(0, s.OwnedCDPDs.IndexOf(cdpd), poSubject, poSubject.MainPort, dsSubject);
                            DFController.Get().AddCDP(feedbackTracePath);
                        }
                    }

                    // The trajectory sensor itself is shown to the subject.
                    if (s.SameUserAssignedNameAs(sensorTrajectory))
                    {
                        // The trajectory sensor is matched by user-assigned name and goes to the
                        // same subject plot without filters, so the trace and the feedback share
                        // one axis.
                        ChannelDataPath trajectoryPath = cdpd.MakeCDP();

                        if (poSubject == null)
                        {
                            poSubject = dfOutputManager.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poc, subjectPOC);
                        }

                        DrawingParameters dpTrajectory = MakeCurvePoParams(mMainTest, s.ColorFamily);
                        DrawingParameters dsTrajectory = MakeCurveParams(s.ColorFamily, ((PDaqUserPrefs)mMainTest.TestSpecificPrefs).SubjectPlotThickness);

                        poSubject.DrawingParameters = dpTrajectory;
                        trajectoryPath.OutputManagerBlock.AddStrip(0, s.OwnedCDPDs.IndexOf(cdpd), poSubject, poSubject.MainPort, dsTrajectory);
                        DFController.Get().AddCDP(trajectoryPath);
                    }
                
                    if (FindMatchIn(s, settings.SensorsForOperator))
                    {
                        ChannelDataPath cdp = cdpd.MakeCDP();

                        POPlotCurveHWAcc poHWAcc = new POPlotCurveHWAcc();
                        DrawingParameters dpOperator = MakeCurvePoParams(mMainTest, s.ColorFamily);
                        DrawingParameters dsOperator;
                       
                        // Trigno accelerometers and goniometers shift the channel index by one
                        // when picking a colour, IMUs (more than four channels or a Trigno IMU)
                        // use the IMU palette, and other sensors use the ACC palette with the
                        // plain index.
                        if ((s is SensorTrignoAcc) || (s is SensorTetheredGoni))
                        {
                            dsOperator = MakeCurveParams(Utilities.Utilities.MakeACCColor(s.ColorFamily, s.OwnedCDPDs.IndexOf(cdpd) + 1)); //plus one shifts through the colors, returns the color of the acceleration channel the POC is on
                        }
                        // Check for IMU - if it has more than 4 channels
                        //46-48 are acceleration, 49-51 are angle, 52-55 are quaternions.
                        else if (s.Chans.Count > 4 || s is SensorTrignoIMU)
                        {
                            dsOperator = MakeCurveParams(Utilities.Utilities.MakeImuColor(s.ColorFamily, s.OwnedCDPDs.IndexOf(cdpd))); //so we can make unique colors for lat, long, short axis
                        }
                        else //Any other sensor
                        {
                            dsOperator = MakeCurveParams(Utilities.Utilities.MakeACCColor(s.ColorFamily, s.OwnedCDPDs.IndexOf(cdpd))); //so we can make unique colors for lat, long, short axis
                        }

                        // The column is curPlotIndex divided by plots per column, truncated and
                        // capped at the last column: with 3.0 per column, plots 0–2 go to column 0
                        // and 3–5 to column 1.
                        dfOutputManager.AddUniquePOCInstance(opColPOCs[(int)Math.Min(curPlotIndex / opPlotHeightFactor, opColPOCs.Length - 1)]);
                        opColPOCs[(int)Math.Min(curPlotIndex / opPlotHeightFactor, opColPOCs.Length - 1)].Dock = DockStyle.Fill;

                       

                        // Channels for which BuildNewPlot is false are added as further strips on
                        // the operator output last made for the same sensor, since operatorPO is
                        // reset per sensor.
                        if (BuildNewPlot(s, cdpd))
                        {
                            operatorPO = dfOutputManager.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poHWAcc, opColPOCs[(int)Math.Min(curPlotIndex / opPlotHeightFactor, opColPOCs.Length - 1)]);
                            curPlotIndex++;                          
                        }
                        //update current channel index (counter benifit)

                        UpdateCurrentChannelIndex(s, cdpd, ref curChannelIndex);

                        operatorPO.DrawingParameters = dpOperator;
                        cdp.OutputManagerBlock.AddStrip(0, s.OwnedCDPDs.IndexOf(cdpd), operatorPO, operatorPO.MainPort, dsOperator);
                        DFController.Get().AddCDP(cdp);
                    }
                }
            }

            List<Control> opControls = new List<Control>();
            foreach (Control c in opColPOCs)
            {
                opControls.Add(c);
            }

            // The column POCs are placed side by side in nested splitters filling the operator
            // plot area.
            Utilities.Utilities.BuildNestedSplitter(panelOperatorPlotArea.Controls, opControls, Orientation.Vertical);

            if (panelOperatorPlotArea.Controls[0] is SplitContainer)    // In case we only have one column
            {
                // Keeps the splitter panes proportioned when the top-level splitter is resized.
                panelOperatorPlotArea.Controls[0].SizeChanged += Utilities.Utilities.SizeChanged_Splitter;
            }


            if (settings.OperatorPlotColumns > 1)
            {
                // With several columns, one zoom/pan bar at the bottom drives the time axes of
                // every column.
                TimeZoomPanControls zoomPan = new TimeZoomPanControls();
                zoomPan.Dock = DockStyle.Bottom;
                this.panelOperatorPlotArea.Controls.Add(zoomPan);

                foreach (ScrollingPOC poc2 in opColPOCs)
                {
                    poc2.TimeZoomPanControls = zoomPan;
                }
            }

            subjectPOC.Dock = DockStyle.Fill;
            // Clearing first leaves the subject area holding only the subject POC.
            panelSubjectPlotArea.Controls.Clear();
            panelSubjectPlotArea.Controls.Add(subjectPOC);

            // Called after every path has been added; the synthesized source's Vmax is then fixed
            // at 100.
            DFController.Get().PrepForRun();

            ((SynthesizedDataSourceSS)DFController.Get().DFHardwareInputBlock.SSForName(inputDataSubSystemName)).Vmax = 100f;

            if (settings.SubjectAxisSettings.Autoscale)
            {
                // Only the first subject sensor's normalization choice decides the axis;
                // normalized data is shown on a fixed 0–100 range.
                if (settings.SensorSettingsForSubject[0].UseNormalization)
                {
                    poSubject.BandYAxis.SetNewSampleValues(0.0, 100.0, false);
                }
                else
                {
                    try
                    {
                        double itemin = 0.0;
                        double itemax = 0.0;
                        poSubject.BandYAxis.NominalSensor.GetDefaultYRange(ref itemin, ref itemax, 0, false);
                        // The range comes from the first channel's MinValue and MaxValue, widened
                        // by half its span on each side: min -1 and max 1 give -2 to 2.
                        double origMin = itemin = poSubject.BandYAxis.NominalSensor.Chans[0].MinValue;
                        itemax = poSubject.BandYAxis.NominalSensor.Chans[0].MaxValue;
                        itemin = Math.Round(itemin - 0.5 * (itemax - itemin), 6);
                        itemax = Math.Round(itemax + 0.5 * (itemax - origMin), 6);
                        poSubject.BandYAxis.SetNewSampleValues(itemin, itemax, true);
                    }
                    catch
                    {
                        // Fake out some default range. There's got to be something on the screen.
                        double inflate = poSubject.BandYAxis.WholeSampleValueRange * 0.1;
                        // If that fails, the current range is widened by 10% of its span at each
                        // end: 0 to 50 becomes -5 to 55.
                        poSubject.BandYAxis.SetNewSampleValues(poSubject.BandYAxis.FirstSampleValue - inflate, poSubject.BandYAxis.LastSampleValue + inflate, false);
                    }
                }
            }
            else
            {
                // Without autoscale the subject axis uses the configured YMin and YMax as they
                // are.
                poSubject.BandYAxis.SetNewSampleValues(settings.SubjectAxisSettings.YMin, settings.SubjectAxisSettings.YMax, false);
            }

            // Update the time axis on each opColPOC to be equal

            foreach (ScrollingPOC poc2 in opColPOCs)
            {
                // Each column is synced to the shared time axis position, zoom and CTI, fitted,
                // and reset to zoom factor 1 so all columns line up.
                SynchTimeAxisPositionZoomAndCTI(poc2);
                AutoFitPlots(poc2);

                poc2.TimeAxis.SetZoomFactor(1, false, Utilities.SampleTime.Zero, false);
            }

            AutoFitPlots(subjectPOC);

            return true;
        }

        /// <summary>
        /// Subclass can enable/disable commands according to context.
        /// </summary>
        public override void POCMaximizeSelfUpdate(object sender, CommandManagement.Command cmd)
        {
            // Maximizing a single plot only has meaning when the operator screen has more than one
            // column.
            cmd.Enabled = ((PDaqDataCollectComplexTaskSettings)mSettings).OperatorPlotColumns > 1;
        }

        /// <summary>
        /// Subclass can enable/disable commands according to context.
        /// </summary>
        public override void POCEqualSizeSelfUpdate(object sender, CommandManagement.Command cmd)
        {
            // Equal sizing only applies between several columns, so it follows the same
            // column-count rule.
            cmd.Enabled = ((PDaqDataCollectComplexTaskSettings)mSettings).OperatorPlotColumns > 1;
        }

     
        /// <summary>
        /// Subclass can do any additional steps needed to setup, like showing last performance on subject screen.
        /// </summary>
        public override void PreStartDF()
        {
            base.PreStartDF();

            PDaqDataCollectComplexTaskSettings settings = (PDaqDataCollectComplexTaskSettings)mSettings;
            // Needed for the Rename function to work
            mMainTest.RepRun.Props.Add("Type", "ComplexTrajectory");  //returns: key:value Type:ComplexTrajectory
            // Commits the "Type" property added above to the rep run.
            mMainTest.RepRun.CommitModifications();

            // The rep lasts for the configured run time, which also bounds the initial delay added
            // to the waveform.
            mMainTest.TCD.RepDuration = settings.RunTime;

            ShowOperatorText("Subject will trace trajectory.");

            ShowSubjectText("Get ready");

            buttonCustomAction.Enabled = false; // Until the data has actually started flowing.
        }

        /// <summary>
        /// Subclass can take action when a sample is acquired, like starting a countdown timer.
        /// </summary>
        public override void FirstSampleAcquired()
        {
            base.FirstSampleAcquired();

            PDaqDataCollectComplexTaskSettings settings = (PDaqDataCollectComplexTaskSettings)mSettings;
            // Each countdown starts one second below the initial delay and never below zero: a
            // delay of 5 gives 4, a delay of 0 gives 0.
            countdownLabelOperator.StartTimer(Math.Max(settings.InitialDelaySec - 1, 0));
            countdownLabelSubject.StartTimer(Math.Max(settings.InitialDelaySec - 1, 0));
            countdownLabelOperator.IndicatorColor = Color.Red;
            countdownLabelSubject.IndicatorColor = Color.Red;
            // The subject plot is zoomed to show the first 30 seconds' worth of samples, from
            // SampleRate times 30.
            subjectPOC.TimeAxis.ZoomToFit(Utilities.SampleTime.Zero, new Utilities.SampleTime(DFController.Get().SampleRate * 30), true);
        }

        /// <summary>
        /// Subclass can turn things back on and do any other final-step things.
        /// </summary>
        public override void PostStopDF()
        {
            base.PostStopDF();

            // Undoes the disabling done in PreStartDF once data has stopped.
            buttonCustomAction.Enabled = true;
        }

        /// <summary>
        /// Fires when the operator countdown ends; it switches the subject prompt and turns both
        /// indicators from red to green.
        /// </summary>
        private void countdownLabelOperator_CountdownDone(object sender, EventArgs e)
        {
            ShowSubjectText("Follow trajectory");
            countdownLabelOperator.IndicatorColor = Color.Lime;
            countdownLabelSubject.IndicatorColor = Color.Lime;
        }

        public override void UserChoseTaskDone()
        {
            base.UserChoseTaskDone();
            // The sensor is null when ConfigureThePipe never ran or stopped at an MVC prompt, and
            // then there is nothing to remove.
            if (sensorTrajectory != null)
            { //Removes the fake sensor from the PCC object.
                mMainTest.TCD.PCC.RemoveSensor(sensorTrajectory);
                // Saves the configuration so that removing the synthesized sensor persists.
                mMainTest.DoSaveConfig();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on explicit disposal, before the base class
            // cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSubject.SuspendLayout();
            this.SuspendLayout();
            // 
            // PDaqDataCollectTrajectoryTR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Name = "PDaqDataCollectTrajectoryTR";
            this.panelSubject.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
