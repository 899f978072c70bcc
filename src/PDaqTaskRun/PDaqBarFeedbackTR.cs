/*
 * Runs a bar-feedback task in which the subject watches a bar graph held against a target level
 * while the operator watches scrolling plots of the chosen sensors. ConfigureThePipe runs before
 * data flows. It asks for any MVC values that are still needed, clears and rebuilds the shared
 * DFController filter stacks and channel data paths, creates the subject bar graph and the
 * operator plot columns, lays them out and scales their axes. PreStartDF then tags the run and
 * sets its duration, and FirstSampleAcquired starts the countdown labels. When the operator
 * countdown finishes, the subject prompt switches to holding the target, and PostStopDF re-enables
 * the custom action button.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DF;

using Base;
using Utilities;
using UIHelpers;
using CommandManagement;
using EW4App;

using System.ComponentModel;


#endregion

namespace PDaqTest.PDaqTaskRun
{
    /// <summary>
    /// Every override casts mSettings to PDaqBarFeedbackTaskSettings, so an instance must be built
    /// with that settings type, as the second constructor requires.
    /// </summary>
    public class PDaqBarFeedbackTR : PDaqTaskRunner
    {
        #region Construction
        /// <summary>
        /// Designer component container; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Does not call InitializeComponent or subscribe to the countdown event, so an instance
        /// made this way has no main test, settings or countdown handling.
        /// </summary>
        public PDaqBarFeedbackTR()
        {
        }

        public PDaqBarFeedbackTR(PDaqTestMain mainTest, PDaqBarFeedbackTaskSettings settings)
            : base(mainTest, settings)
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();


            labelOperatorPrompt.Text = "Press Start.";
            ShowSubjectText("");

            countdownLabelOperator.Visible = true;
            countdownLabelSubject.Visible = true;

            // Only the operator countdown is subscribed, so its completion alone turns both
            // indicators green and changes the subject prompt.
            countdownLabelOperator.CountdownDone += new EventHandler(countdownLabelOperator_CountdownDone);
        }

        #endregion

        #region PDaqTaskRunnerOverride


        #region Pipe Configuration


        /// <summary>
        /// Returns false, with the settings marked not completed, when the user cancels an MVC
        /// prompt; otherwise returns true after building both displays.
        /// </summary>
        public override bool ConfigureThePipe()
        {
            base.ConfigureThePipe();

            // The pipeline configurations come from the main test's TCD.
            PipelineConfigurationCollection pipeConfigs = mMainTest.TCD.PCC;
            PDaqBarFeedbackTaskSettings barFeedbackSettings = (PDaqBarFeedbackTaskSettings)mSettings;

           

            #region mvc acqusition collect
            foreach (SubjectSensorSettings sensorSettings in barFeedbackSettings.SensorSettingsForSubject)
            {
                // A normalised sensor needs an MVC value to scale its feedback to 0–100, so the
                // user is prompted when none was acquired or when the stored value is flagged as
                // manually entered.
                if (sensorSettings.UseNormalization)
                {
                    if (!sensorSettings.MVCSettings.AcquiredMvcValue.HasValue
                        || sensorSettings.MVCSettings.ManuallyEnteredMVC)
                    {
                        if (PromptUserForMVC(sensorSettings.MVCSettings) == DialogResult.Cancel)
                        {
                            // Cancelling stops here, before the filter stacks are cleared or any
                            // data path is built.
                            barFeedbackSettings.Completed = false;
                            return false;
                        }
                    }
                }
            }
            #endregion

            #region Count Plots and Prepare Plotting Controls

            // Count up the number of plots being made on the operator display.
            int totalPlots = 0;
            // plotIndex counts operator plots actually created and selects their column;
            // currentChannelIndex is advanced by UpdateCurrentChannelIndex.
            int plotIndex = 0, currentChannelIndex = 0;
            foreach(SensorBase sensor in pipeConfigs.Sensors)
            {
                if (FindMatchIn(sensor, barFeedbackSettings.SensorsForOperator))
                {
                    totalPlots += GetPlotCountForSensor(sensor);
                }
            }
            // Example: 7 plots in 2 columns gives 3.5, so plot indexes 0–3 truncate to column 0
            // and 4–6 to column 1.
            float plotsPerColumn = totalPlots
                                 / (float)barFeedbackSettings.OperatorPlotColumns;

            // Make the variable number of ScrollingPOCs to hold these plots.
            ScrollingPOC[] operatorPlotControls = new ScrollingPOC[barFeedbackSettings.OperatorPlotColumns];
            for (int controlIndex = 0; controlIndex < operatorPlotControls.Length; controlIndex++)
            {
                operatorPlotControls[controlIndex] = new ScrollingPOC();

                // MultiColumn is set only when more than one column is used.
                if (barFeedbackSettings.OperatorPlotColumns > 1)
                {
                    operatorPlotControls[controlIndex].MultiColumn = true;
                }
            }

            // Make a POC for the subject to see.
            SubjectPOC subjectPlotControl = new SubjectPOC();

            // If even one of the plots is not updating the DF normalization filter (e.g. has to use the RMS filter),
            // then we need to stay in chopping mode.
            bool chopping = true;

            // Template bar graph; CloneAndAddPipelineOutput clones it into the subject control
            // once, and every feedback channel then draws into that one output.
            POBarGraph barPO = new POBarGraph();
            PipelineOutputBase feedbackPlot = null;
            DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(subjectPlotControl);
            subjectPlotControl.Dock = DockStyle.Fill;
            #endregion

            #region Set up DataFlow

            // One RMS input filter shared by all feedback paths: the first channel that needs one
            // adds it to the input stack, and later channels reuse that same instance rather than
            // adding a filter with their own window settings.
            DFFilterBase rmsFilter = null;
            // Both stacks are cleared so that configuring again does not leave filters from an
            // earlier configuration in place.
            DFController.Get().DFInputFilterStackBlock.ClearStack();
            DFController.Get().DFOutputFilterStackBlock.ClearStack();
            double currentMaxValue = 0;
            
            foreach (SensorBase sensor in pipeConfigs.Sensors)
            {
                PipelineOutputBase operatorCurve = null;

                foreach (CDPDescription cdp in sensor.OwnedCDPDs)
                {
                    // The channel is found by the CDP description's position in OwnedCDPDs, and
                    // inactive channels get neither a feedback path nor an operator plot.
                    if (sensor.Chans[sensor.OwnedCDPDs.IndexOf(cdp)].Active == false)
                    {
                        continue;
                    }

                    DFOutputManager outputManager = DFController.Get().DFOutputManagerBlock;

                    // First, check for any normalizing.
                    SubjectSensorSettings sensorSettings = barFeedbackSettings.SensorSettingsForSubject.FindSettingsForSensor(sensor);

                    // Sensors without subject settings, or channels not chosen for feedback, skip
                    // the bar graph and go straight to the operator check.
                    if (sensorSettings != null && PlotAsFeedback(sensor, cdp))
                    {
                        // This is overwritten for each feedback channel, so the drag bar uses the
                        // maximum of the last feedback channel visited; a normalised channel reads 0 to 100.
                        currentMaxValue = sensorSettings.UseNormalization ? 100 : sensor.Chans[sensor.OwnedCDPDs.IndexOf(cdp)].MaxValue;
                        ChannelDataPath feedbackCDP = cdp.MakeCDP();
                        // The feedback path is a separate CDP from the operator path made below,
                        // so its filters do not affect the operator plot of the same channel.
                        feedbackCDP.Name = feedbackCDP.Name + ".feedback";

                        if (sensorSettings.UseNormalization == false)
                        {
                            chopping = false;

                            // Add a sliding rms filter.
                            if (ApplyFeedbackFilter(sensor, cdp))
                            {
                                if (sensorSettings.doAcRms == false)
                                {
                                    // The window's sample rate is the channel's SamplesPerFrame
                                    // scaled by a fixed factor and truncated to int.
                                    FilterSlidingRMS rmsFilterInstance = MakeRMSFilter(sensorSettings.RMSWindowLength,
                                                                                sensorSettings.RMSWindowTimeUnit,
                                                                                (int)(sensor.Chans[sensor.OwnedCDPDs.IndexOf(cdp)].SamplesPerFrame
                                                                                      * 74.07407407407408),
                                                                                    false);

                                    if (rmsFilter == null)
                                    {
                                        rmsFilter = DFController.Get().DFInputFilterStackBlock.AddFilter(rmsFilterInstance);
                                    }
                                }
                                else
                                {
                                    // The AC RMS variant takes its rate from the sensor's
                                    // calibration sample rate instead.
                                    FilterSlidingACRMS rmsFilterInstance = MakeACRMSFilter(sensorSettings.RMSWindowLength,
                                                            sensorSettings.RMSWindowTimeUnit,
                                                            (int)sensor.CalibrationSampleRate,
                                                            false);

                                    if (rmsFilter == null)
                                    {
                                        rmsFilter = DFController.Get().DFInputFilterStackBlock.AddFilter(rmsFilterInstance);
                                    }
                                }
                                
                                // Adds the shared filter to this path's input filters, even when
                                // it was created for an earlier channel.
                                feedbackCDP.InputFilterStackBlock.FilterInstances.Add(rmsFilter);
                            }
                        }
                        else
                        {
                            // For EMG sensors whose MVC came from an RMS acquisition, the feedback
                            // is filtered with the MVC task's window and slew-rate setting.
                            if (sensorSettings.MVCSettings is PDaqAcquireMvcRmsTaskSettings)
                            {
                                PDaqAcquireMvcRmsTaskSettings mvcSettings
                                    = (PDaqAcquireMvcRmsTaskSettings)sensorSettings.MVCSettings;

                                if (sensor.SensorDataType == SensorBase.ESensorDataType.EMGSignal)
                                {
                                    // make sure that the mvc measurement is filtered to the correct time window
                                    FilterSlidingRMS rmsFilterInstance = MakeRMSFilter(mvcSettings.RMSWindowLength,
                                                                                    mvcSettings.RMSWindowTimeUnit,
                                                                                    (int)(sensor.Chans[sensor.OwnedCDPDs.IndexOf(cdp)].SamplesPerFrame
                                                                                          * 74.07407407407408),
                                                                                        mvcSettings.UseSlewRateLimiting);

                                    if (rmsFilter == null)
                                    {
                                        // handle the input as the hardware sees it
                                        rmsFilter = DFController.Get().DFInputFilterStackBlock.AddFilter(rmsFilterInstance);
                                    }

                                    feedbackCDP.InputFilterStackBlock.FilterInstances.Add(rmsFilter);
                                }

                            }

                            // A new normalise filter is added to the output stack for each
                            // normalised feedback channel.
                            FilterSimpleNormalize filter = new FilterSimpleNormalize();

                            FilterSimpleNormalize simpleNormalizeFilter
                                = (FilterSimpleNormalize)DFController.Get().DFOutputFilterStackBlock.AddFilter(filter);
                            // Relies on an MVC value and offset already being present;
                            // Nullable.Value throws InvalidOperationException if either is still
                            // empty.
                            simpleNormalizeFilter.MaxVal = sensorSettings.MVCSettings.AcquiredMvcValue.Value;
                            simpleNormalizeFilter.Offset = sensorSettings.MVCSettings.AcquiredMvcOffset.Value;

                            feedbackCDP.OutputFilterStackBlock.FilterInstances.Add(simpleNormalizeFilter);
                        }

                        DrawingParameters curvePoParams = MakeCurvePoParams(mMainTest, sensor.ColorFamily);
                        DrawingParameters curveParams = MakeCurveParams(sensor.ColorForChannel(cdp));

                        #region make bar plot for subject display
                        // We need to create an instance of the pipeline output if one doesn't exist.
                        if (feedbackPlot == null)

                        {
                            feedbackPlot = outputManager.CloneAndAddPipelineOutput(cdp.IChan.DisplayName,
                                                                        barPO,
                                                                        subjectPlotControl);
                        }

                        // Reassigned for each feedback channel, so the bar graph keeps the drawing
                        // parameters of the last channel visited.
                        feedbackPlot.DrawingParameters = curvePoParams;

                         // Strip 0 of the path feeds the bar graph, with the channel's OwnedCDPDs
                         // position as its index.
                         feedbackCDP.OutputManagerBlock.AddStrip(0, 
                                                        sensor.OwnedCDPDs.IndexOf(cdp), 
                                                        feedbackPlot, 
                                                        feedbackPlot.MainPort,
                                                        curveParams);

                        DFController.Get().AddCDP(feedbackCDP);

                        #endregion
                            
                    }


                    // Now check if it even needs to be hooked up to an operator display
                    if (FindMatchIn(sensor, barFeedbackSettings.SensorsForOperator))
                    {
                        // A second, unfiltered path for the same channel feeds the operator plot.
                        ChannelDataPath cdpOperatorPlot = cdp.MakeCDP();



                        POPlotCurveHWAcc emgCurveOperatorPlot = new POPlotCurveHWAcc();

                        DrawingParameters curvePoParams = MakeCurvePoParams(mMainTest, sensor.ColorFamily);
                        DrawingParameters curveParams = MakeCurveParams(sensor.ColorForChannel(cdp));

                        // The target control is plotIndex / plotsPerColumn, clamped to the last
                        // control so the index never runs past the array.
                        DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(
                            operatorPlotControls[
                                (int)Math.Min(plotIndex / plotsPerColumn, operatorPlotControls.Length - 1)]
                        );

                        operatorPlotControls[Math.Min((int)(plotIndex / plotsPerColumn), operatorPlotControls.Length - 1)].Dock
                            = DockStyle.Fill;


                        // When BuildNewPlot returns false, operatorCurve keeps the curve made for
                        // an earlier channel of this sensor, so those channels share one plot and
                        // plotIndex does not advance.
                        if (BuildNewPlot(sensor, cdp))
                        {

                            // We need to create an instance of the pipeline output if one doesn't exist
                            // and then set up the pipeline bit so that the output gets refreshed with the input.
                            operatorCurve = outputManager.
                                                                        CloneAndAddPipelineOutput(
                                                                             cdp.IChan.DisplayName,
                                                                             emgCurveOperatorPlot,
                                                                             operatorPlotControls[
                                                                                 (int)Math.Min(plotIndex / plotsPerColumn,
                                                                                    operatorPlotControls.Length - 1)]
                                                                         );

                            plotIndex++;
                        }

                        UpdateCurrentChannelIndex(sensor, cdp, ref currentChannelIndex);


                        #region Customize Plots
                        // Drawing parameters are reapplied for each channel, so a shared curve
                        // keeps those of its last channel.
                        operatorCurve.DrawingParameters = curvePoParams;

                        cdpOperatorPlot.OutputManagerBlock.AddStrip(0,
                                                             sensor.OwnedCDPDs.IndexOf(cdp),
                                                             operatorCurve,
                                                             operatorCurve.MainPort,
                                                             curveParams);

                        DFController.Get().AddCDP(cdpOperatorPlot);
                        #endregion
                    }
                }
            }


            #endregion

            // BuildNestedSplitter takes a list of controls and nests them in vertical splitters
            // inside the operator panel.
            List<Control> operatorPlots = new List<Control>();
            foreach (Control plot in operatorPlotControls)
            {
                operatorPlots.Add(plot);
            }

            Utilities.Utilities.BuildNestedSplitter(
                panelOperatorPlotArea.Controls,
                operatorPlots,
                Orientation.Vertical);

            // When the operator panel's first control is a SplitContainer, its size changes are
            // routed to the shared splitter handler.
            if (panelOperatorPlotArea.Controls[0] is SplitContainer)
            {
                panelOperatorPlotArea.Controls[0].SizeChanged += new EventHandler(Utilities.Utilities.SizeChanged_Splitter);
            }

            #region Operator Plot Management

            // Add time axis zoom pan controls if we're making the plots with multiple columns
            if (barFeedbackSettings.OperatorPlotColumns > 1)
            {
                // One zoom/pan control is shared by every column so their time axes move together.
                TimeZoomPanControls timeZoomPanPlots = new TimeZoomPanControls();
                timeZoomPanPlots.Dock = DockStyle.Bottom;
                panelOperatorPlotArea.Controls.Add(timeZoomPanPlots);

                foreach (ScrollingPOC plot in operatorPlotControls)
                {
                    plot.TimeZoomPanControls = timeZoomPanPlots;
                }
            }


            #endregion

            #region Subject Plot Management

            subjectPlotControl.Dock = DockStyle.Fill;
            // Clearing first leaves only the new subject control after a reconfigure.
            panelSubjectPlotArea.Controls.Clear();
            panelSubjectPlotArea.Controls.Add(subjectPlotControl);

            #endregion

            // Axis scaling and drag bar setup below come after PrepForRun.
            DFController.Get().PrepForRun();

            if (feedbackPlot != null)
            {
                // Autoscaled axes run 0–100 when every feedback channel is normalised, otherwise
                // from 0 to the axis's last sample value; without autoscale the configured YMin
                // and YMax are used.
                if (barFeedbackSettings.SubjectAxisSettings.Autoscale)
                {
                    if (chopping)
                    {
                        feedbackPlot.BandYAxis.SetNewSampleValues(0, 100,  false);
                    }
                    else
                    {
                        feedbackPlot.BandYAxis.SetNewSampleValues(0, feedbackPlot.BandYAxis.LastSampleValue, false);
                    }
                }
                else
                {

                    feedbackPlot.BandYAxis.SetNewSampleValues(barFeedbackSettings.SubjectAxisSettings.YMin, barFeedbackSettings.SubjectAxisSettings.YMax,  false);

                }

                ((POBarGraph)feedbackPlot).ShowDragBar = true;
                ((POBarGraph)feedbackPlot).DragBarValue = (float)((barFeedbackSettings.TargetContraction / 100.0) * currentMaxValue);

            }

            // Each operator column is synchronised and fitted on its own, then reset to a zoom
            // factor of 1.0.
            foreach (PipelineOutputContainerBase plot in operatorPlotControls)
            {

                SynchTimeAxisPositionZoomAndCTI(new PipelineOutputContainerBase[] { plot }
                                            );
                AutoFitPlots(new PipelineOutputContainerBase[] { plot });
                plot.TimeAxis.SetZoomFactor(1.0, false, SampleTime.Zero, false);
            }


            AutoFitPlots(new PipelineOutputContainerBase[] { subjectPlotControl });

            return true;
        }

        #endregion

        public override void POCMaximizeSelfUpdate(object sender, Command cmd)
        {
            // Maximize is offered only when the operator plots use more than one column.
            cmd.Enabled = ((PDaqBarFeedbackTaskSettings)mSettings).OperatorPlotColumns > 1;
        }

        public override void POCEqualSizeSelfUpdate(object sender, Command cmd)
        {
            // Equal sizing is likewise offered only for more than one column.
            cmd.Enabled = ((PDaqBarFeedbackTaskSettings)mSettings).OperatorPlotColumns > 1;
        }

        /// <summary>
        /// Runs just before the DF system is started and data is supposed to start flowing
        /// </summary>
        public override void PreStartDF()
        {
            base.PreStartDF();

            PDaqBarFeedbackTaskSettings barFeedbackSettings = (PDaqBarFeedbackTaskSettings)mSettings;

            // The run is tagged as BarFeedback and committed before data flows, and the repetition
            // length is taken from RunTime.
            mMainTest.RepRun.Props.Add("Type", "BarFeedback");
            mMainTest.RepRun.CommitModifications();
            mMainTest.TCD.RepDuration = barFeedbackSettings.RunTime;

            ShowOperatorText("Subject will maintain level.");
            ShowSubjectText("Get ready");
            // Disabled for the length of the run; PostStopDF enables it again.
            buttonCustomAction.Enabled = false;
        }

        public override void FirstSampleAcquired()
        {
            base.FirstSampleAcquired();
            PDaqBarFeedbackTaskSettings barFeedbackSettings = (PDaqBarFeedbackTaskSettings)mSettings;

            // Counts down one second less than InitialDelaySec, never below zero: 3 gives 2, and 0
            // or 1 gives 0.
            countdownLabelOperator.StartTimer(Math.Max(barFeedbackSettings.InitialDelaySec - 1, 0));
            countdownLabelSubject.StartTimer(Math.Max(barFeedbackSettings.InitialDelaySec - 1, 0));

            // Both indicators stay red until the operator countdown raises CountdownDone.
            countdownLabelOperator.IndicatorColor = Color.Red;
            countdownLabelSubject.IndicatorColor = Color.Red;
        }

        public override void PostStopDF()
        {
            base.PostStopDF();

            buttonCustomAction.Enabled = true;
        }

        private void countdownLabelOperator_CountdownDone(object sender, EventArgs e)
        {
            // Both indicators turn lime together with the new subject prompt, marking the end of
            // the initial delay.
            ShowSubjectText("Maintain target");
            countdownLabelOperator.IndicatorColor = Color.Lime;
            countdownLabelSubject.IndicatorColor = Color.Lime;
        }


        #endregion


        #region CodeDOM stuff.

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The component container is released only on an explicit dispose; the base class
            // always gets its own Dispose call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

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
        #endregion

    }
}
