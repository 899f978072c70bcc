/*
 * Runs a maximum voluntary contraction (MVC) acquisition as a task runner: it picks one active
 * channel of the feedback sensor, wires a raw path and a smoothed ".rms" path into the data-flow
 * controller, and shows them as a scrolling operator plot and a subject bar graph. A state machine
 * moves through timed contraction and rest phases, driven by the countdown labels, a 5-second
 * WinForms timer and the "Next MVC" button, all feeding the same handler. After the run stops, the
 * peak of the smoothed signal is bracketed by the time-axis markers, the raw mean becomes the
 * offset, and the MVC value is computed and saved as run properties.
 */
using Base;
using DF;
using EW4App;
using PDaqTest.PDaqTaskRun;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Utilities;

namespace PDaqTest.PDaqTaskRun
{
    //*****************************************************************************************
    public partial class PDaqAcquireMvcTR : PDaqTaskRunner
    {
        /// <summary>
        /// Time axis of the operator plot; ConfigureThePipe sets it, and its LM/RM markers bound
        /// the range used to compute the MVC.
        /// </summary>
        private TimeAxis mOperTimeAxis;
        /// <summary>
        /// First ".rms" channel data path built; its output channel is the one searched for the
        /// peak and measured for the MVC.
        /// </summary>
        ChannelDataPath mMvcChannelDataPath;
        /// <summary>
        /// Raw channel data path of the selected channel, averaged after the run to give the offset
        /// subtracted from the MVC.
        /// </summary>
        ChannelDataPath mMvcChannelDataPath_raw;
        /// <summary>
        /// Operator curve output, created for the first selected channel only and shared by its raw
        /// and RMS strips.
        /// </summary>
        PipelineOutputBase mPoCurveInstance;
        public const int kInitialDelay = 5; // 5 seconds

        /// <summary>
        /// Verb shown to the subject; the constructor replaces it with the user preference, and it
        /// is lower-cased or capitalised where it is displayed.
        /// </summary>
        public string userAction = "Pull";

        //---------------------------------------------------------
        public PDaqAcquireMvcTR()
        { }

        //---------------------------------------------------------
        public PDaqAcquireMvcTR(PDaqTestMain mainTest, PDaqAcquireMvcTaskSettings settings)
            : base(mainTest, settings)
        {
            this.InitializeComponent();
            userAction = ((PDaqUserPrefs)mMainTest.TestSpecificPrefs).SubjectDefaultAction;

            // Operator widgets
            labelOperatorPrompt.Text = "Press Start.";
            ShowSubjectText("");
            
            countdownLabelOperator.Visible = true;
            countdownLabelSubject.Visible = true;

            // Only the operator countdown drives the state machine; the subject countdown is
            // started and stopped alongside it but its completion is not handled.
            countdownLabelOperator.CountdownDone += this.countdownLabelOperator_CountdownDone;
            countdownLabelOperator.PlayBeep = true;

            buttonCustomAction.Text = "Next MVC";
            buttonCustomAction.Visible = true;
            buttonCustomAction.Enabled = false;
            // The button shares the countdown handler, which tells the two apart by sender in the
            // Relaxing state.
            buttonCustomAction.Click += this.countdownLabelOperator_CountdownDone;
        }

        /// <summary>
        /// Phases of one attempt, cycling BeforeContraction, Contracting, AfterContraction,
        /// Relaxing and optionally WaitForNextMVC, back to BeforeContraction until the attempt
        /// count is used up, then Done.
        /// </summary>
        private enum MVCState
        {
            BeforeContraction = 0,
            Contracting = 1,
            AfterContraction = 2,
            Relaxing = 3,
            WaitForNextMVC = 4,
            Done = 5
        }

        /// <summary>
        /// One-based attempt counter; PreStartDF sets it to 1, so it also gates MarkerChanged from
        /// recomputing before a run has started.
        /// </summary>
        int m_currentContractionAttempt;
        MVCState m_currentState;
        /// <summary>
        /// Created anew on each contraction that is followed by a rest; its 5-second tick moves
        /// AfterContraction to Relaxing.
        /// </summary>
        System.Windows.Forms.Timer m_afterContraction;

        /// <summary>
        /// Rebuilds the filter and output setup for one feedback channel, then places the new plots
        /// and prepares the controller; returns true in every path.
        /// </summary>
        public override bool ConfigureThePipe()
        {
            base.ConfigureThePipe();

            var myPCC = mMainTest.TCD.PCC;

            // We want to override the input and output managers configured when loading the task
            PDaqAcquireMvcTaskSettings settings = (PDaqAcquireMvcTaskSettings)mSettings;

            ScrollingPOC operatorMainPlot = new ScrollingPOC();
            SubjectPOC subjectMainPlot = new SubjectPOC();

            PipelineOutputBase poCurveInstance_RMS = null;

            // Both filter stacks are cleared first so filters from an earlier configuration do not
            // stay on the shared controller.
            DFController.Get().DFInputFilterStackBlock.ClearStack();
            DFController.Get().DFOutputFilterStackBlock.ClearStack();

            SensorBase sensorForFeedback = settings.SensorForFeedback;
            int chanIndex = settings.chanIdex;
            // One sliding RMS filter instance is added to the input stack once and then reused by
            // every RMS path.
            DFFilterBase sharedRmsFilter = null;
            mMvcChannelDataPath = null;
            mMvcChannelDataPath_raw = null;

            // Counts inactive channels seen so far, so chanIdex indexes active channels only: with
            // channel 0 inactive and chanIdex 0, snoffset is 1 at channel 1, which is selected,
            // and channel 2 is then deactivated.
            int snoffset = 0;
            foreach (SensorBase sn in myPCC.Sensors)
            {
                if (sn.SameUserAssignedNameAs(sensorForFeedback))
                {
                    foreach (CDPDescription cdpd in sn.OwnedCDPDs)
                    {
                        // Inactive channels are skipped without building paths, but they shift the
                        // index that selects the channel.
                        if (!sn.Chans[sn.OwnedCDPDs.IndexOf(cdpd)].Active)
                        {
                            snoffset++;
                            continue;
                        }

                        if (sn.SameUserAssignedNameAs(sensorForFeedback))
                        {
                            ChannelDataPath rawCDP = null;
                            // Every active channel other than the selected one is switched off so
                            // it is not acquired.
                            if (sn.OwnedCDPDs.IndexOf(cdpd) != chanIndex + snoffset)
                            {
                                sn.Chans[sn.OwnedCDPDs.IndexOf(cdpd)].Active = false;
                            }
                            else
                            {
                                rawCDP = cdpd.MakeCDP(); // This populates the daq task!!
                                DFController.Get().AddCDP(rawCDP);
                                // A second path from the same description carries the smoothed
                                // signal; only its name differs at this point.
                                ChannelDataPath newCDP = cdpd.MakeCDP();
                                newCDP.Name += ".rms";

                                if (settings is PDaqAcquireMvcRmsTaskSettings)
                                {
                                    PDaqAcquireMvcRmsTaskSettings rmsSettings = (PDaqAcquireMvcRmsTaskSettings)settings;
                                    if (sn.SensorDataType == SensorBase.ESensorDataType.kEMG)
                                    {
                                        // The RMS filter is only applied for RMS task settings on
                                        // EMG sensors; otherwise the ".rms" path carries the
                                        // unfiltered signal.
                                        FilterSlidingRMS f = MakeRMSFilter(rmsSettings.RMSWindowLength, rmsSettings.RMSWindowTimeUnit,
                                            (int)(sn.Chans[sn.OwnedCDPDs.IndexOf(cdpd)].SamplesPerFrame * 74.07407407407408), rmsSettings.UseSlewRateLimiting);
                                        if (sharedRmsFilter == null)
                                        {
                                            sharedRmsFilter = DFController.Get().DFInputFilterStackBlock.AddFilter(f);
                                        }
                                        newCDP.InputFilterStackBlock.FilterInstances.Add(sharedRmsFilter);
                                    }
                                }

                                DFOutputManager operAndExp = DFController.Get().DFOutputManagerBlock;
                                POPlotCurveHWAcc poPlotCurveHWAcc = new POPlotCurveHWAcc();

                                // Configure PO draw params
                                DrawingParameters poDP = PDaqTaskRunner.MakeCurvePoParams(mMainTest, sn.ColorFamily);
                                DrawingParameters poCurveOChanDP = PDaqTaskRunner.MakeCurveParams(Color.Gray);

                                // Operator view
                                if (mMvcChannelDataPath == null)
                                {
                                    // The operator plot is built only for the first selected path;
                                    // the raw strip is drawn gray and the smoothed strip in the
                                    // sensor colour at thickness 4.
                                    mPoCurveInstance = operAndExp.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poPlotCurveHWAcc, operatorMainPlot);
                                    DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(operatorMainPlot);
                                    operatorMainPlot.Dock = DockStyle.Fill;
                                    mPoCurveInstance.DrawingParameters = poDP;
                                    rawCDP.OutputManagerBlock.AddStrip((int)ChannelDataPath.EStripType.kOperator,
                                        sn.OwnedCDPDs.IndexOf(cdpd), mPoCurveInstance, mPoCurveInstance.MainPort, poCurveOChanDP);

                                    // poCurveOChanDP is replaced here, so the subject bar graph
                                    // below also uses these sensor-colour parameters.
                                    poCurveOChanDP = PDaqTaskRunner.MakeCurveParams(sn.ColorFamily);
                                    poCurveOChanDP.FGLineThickness = 4.0f;
                                    newCDP.OutputManagerBlock.AddStrip((int)ChannelDataPath.EStripType.kOperator,
                                        sn.OwnedCDPDs.IndexOf(cdpd), mPoCurveInstance, mPoCurveInstance.MainPort, poCurveOChanDP);
                                }

                                // Subject view
                                if (sn.SameUserAssignedNameAs(sensorForFeedback))
                                {
                                    if (mMvcChannelDataPath == null)
                                    {
                                        // The subject sees the smoothed path as a bar graph in the
                                        // subject plot.
                                        POBarGraph poBarGraph = new POBarGraph();
                                        poCurveInstance_RMS = operAndExp.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poBarGraph, subjectMainPlot);
                                        DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(subjectMainPlot);
                                        subjectMainPlot.Dock = DockStyle.Fill;
                                        poCurveInstance_RMS.DrawingParameters = poDP;
                                        newCDP.OutputManagerBlock.AddStrip((int)ChannelDataPath.EStripType.kOperator,
                                            sn.OwnedCDPDs.IndexOf(cdpd), poCurveInstance_RMS, poCurveInstance_RMS.MainPort, poCurveOChanDP);
                                    }
                                }
                                DFController.Get().AddCDP(newCDP);
                                // The first RMS path is kept, while the raw path is overwritten at
                                // each selected channel, so the last one wins.
                                if (mMvcChannelDataPath == null) mMvcChannelDataPath = newCDP;
                                mMvcChannelDataPath_raw = rawCDP;
                            }
                        }
                    }
                }
            }

            panelOperatorPlotArea.Controls.Clear();
            panelOperatorPlotArea.Controls.Add(operatorMainPlot);
            mOperTimeAxis = operatorMainPlot.TimeAxis;

            // handle events from those markers
            mOperTimeAxis.LM.MarkerChanged += this.MarkerChanged;
            // Moving either marker can recompute the MVC through MarkerChanged.
            mOperTimeAxis.RM.MarkerChanged += this.MarkerChanged;

            panelSubjectPlotArea.Controls.Clear();
            panelSubjectPlotArea.Controls.Add(subjectMainPlot);

            DFController.Get().PrepForRun();

            // For RMS settings, the bar graph's lower bound is pinned to 0 while its upper bound
            // is kept.
            if (poCurveInstance_RMS != null && settings is PDaqAcquireMvcRmsTaskSettings)
            {
                poCurveInstance_RMS.BandYAxis.SetNewSampleValues(0, poCurveInstance_RMS.BandYAxis.LastSampleValue);
            }

            AutoFitPlots(new PipelineOutputContainerBase[] { operatorMainPlot, subjectMainPlot });
            operatorMainPlot.TimeAxis.SetZoomFactor(1);

            return true;
        }

        /// <summary>
        /// Recomputes only when a marker comes to rest with data and an attempt has started.
        /// </summary>
        private void MarkerChanged(object sender, MarkerChangedEventArgs e)
        {
            if (e.mState == XMarker.EXMarkerState.kRestingWithData && m_currentContractionAttempt > 0)
            {
                UpdateMVCValue();
            }
        }

        /// <summary>
        /// Measures the marker range on the RMS output channel, picks the extreme with the larger
        /// magnitude, subtracts the stored offset, shows the result and saves it as the "MVC" run
        /// property. It needs AcquiredMvcOffset to hold a value, which PlaceMarkersOnStop sets
        /// before calling it.
        /// </summary>
        private void UpdateMVCValue()
        {
            PDaqAcquireMvcTaskSettings settings = (PDaqAcquireMvcTaskSettings)mSettings;
            SampleTime start = mOperTimeAxis.LM.Time;
            SampleTime end = mOperTimeAxis.RM.Time;
            ChannelBase chan = DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mMvcChannelDataPath);
            settings.ManuallyEnteredMVC = false;
            SignalUtilities.SignalCharacteristicData minMax = SignalUtilities.CalculateSignalCharacteristics(start, end, chan);
            // A signal can peak in either direction: with max 0.8 and min -1.2, the MVC is -1.2
            // minus the offset.
            if (Math.Abs(minMax.mMaxSampleValue) > Math.Abs(minMax.mMinSampleValue))
            {
                settings.AcquiredMvcValue = (float)(minMax.mMaxSampleValue - settings.AcquiredMvcOffset.Value);
            }
            else
            {
                settings.AcquiredMvcValue = (float)(minMax.mMinSampleValue - settings.AcquiredMvcOffset.Value);
            }
            labelOperatorPrompt.Text = "Data collection done.  MVC in selected range = " + settings.AcquiredMvcValue.Value.ToString("g3") + " " +
                    settings.SensorForFeedback.Units(chan) + " (offset = " + settings.AcquiredMvcOffset.Value.ToString("g3") + " " +
                    settings.SensorForFeedback.Units(chan) + ")";

            // The property is updated if present and added otherwise, and is formatted with
            // EnglishCultureInfo so the stored number does not depend on the local culture.
            if (mMainTest.RepRun.Props.ContainsKey("MVC"))
            {
                mMainTest.RepRun.Props["MVC"] = settings.AcquiredMvcValue.Value.ToString(EnglishCultureInfo);
            }
            else
            {
                mMainTest.RepRun.Props.Add("MVC", settings.AcquiredMvcValue.Value.ToString(EnglishCultureInfo));
            }
            mMainTest.RepRun.CommitModifications();
        }

        /// <summary>
        /// Puts a marker at the peak and displays the rmsVal value
        /// </summary>
        private void PlaceMarkersOnStop()
        {
            // Both channels are read over the same span, from the axis's first time to the
            // controller's current time.
            OutputManagerChannel mvcChannelForAnalysis = DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mMvcChannelDataPath);
            ChannelBase mvcChannelForAnalysis_raw = DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mMvcChannelDataPath_raw);
            float[] dataValues = new SynchronousDataGetter(mvcChannelForAnalysis, mOperTimeAxis.FirstTime, DFController.Get().CurrentDFTime).RetrieveData();
            float[] dataValues_raw = new SynchronousDataGetter(mvcChannelForAnalysis_raw, mOperTimeAxis.FirstTime, DFController.Get().CurrentDFTime).RetrieveData();

            // Find the max value in the smoothed data     
            float maxVal = float.MinValue;
            // maxVal starts at float.MinValue, so the first absolute value always replaces it; for
            // empty data maxIndex stays -1.
            int maxIndex = -1;
            for (int ii = 0; ii < dataValues.Length; ++ii)
            {
                if (Math.Abs(dataValues[ii]) > maxVal)
                {
                    maxVal = Math.Abs(dataValues[ii]);
                    maxIndex = ii;
                }
            }

            // Add the marker to mark the bar graph max value; maxIndex counts from the axis's
            // first time, where the data above was retrieved from.
            mOperTimeAxis.RM.Time = mOperTimeAxis.FirstTime + new SampleTime(maxIndex + (DFController.Get().SampleRate / 2.0));
            mOperTimeAxis.LM.Time = mOperTimeAxis.FirstTime + new SampleTime(maxIndex - (DFController.Get().SampleRate / 2.0));

            // Find the average of the raw data
            float raw_tot = 0;
            // The offset is the plain mean of the raw data over the whole retrieved span.
            for (int ii = 0; ii < dataValues_raw.Length; ++ii)
            {
                raw_tot += dataValues_raw[ii];
            }

            PDaqAcquireMvcTaskSettings settings = (PDaqAcquireMvcTaskSettings)mSettings;
            // The offset is set before UpdateMVCValue runs, because that method subtracts it.
            settings.AcquiredMvcOffset = raw_tot / dataValues_raw.Length;
            if (mMainTest.RepRun.Props.ContainsKey("Offset"))
            {
                mMainTest.RepRun.Props["Offset"] = settings.AcquiredMvcOffset.Value.ToString(EnglishCultureInfo);
            }
            else
            {
                mMainTest.RepRun.Props.Add("Offset", settings.AcquiredMvcOffset.Value.ToString(EnglishCultureInfo));
            }
            mMainTest.RepRun.CommitModifications();

            UpdateMVCValue();
        }

        /// <summary>
        /// Marks the run as an MVC run, sizes the repetition and resets the state machine before
        /// data starts.
        /// </summary>
        public override void PreStartDF()
        {
            base.PreStartDF();

            mMainTest.RepRun.Props.Add("Type", "MVC");
            mMainTest.RepRun.CommitModifications();

            PDaqAcquireMvcTaskSettings settings = (PDaqAcquireMvcTaskSettings)mSettings;

            // Each attempt is given 10 plus AttemptTime: with 3 attempts of 5, RepDuration is 45.
            mMainTest.TCD.RepDuration = settings.NumberOfAttempts * (10 + settings.AttemptTime);

            m_currentContractionAttempt = 1;
            m_currentState = MVCState.BeforeContraction;
            ShowOperatorText("Subject preparing to contract.");
            ShowSubjectText("Get ready to " + userAction.ToLower());
        }



        /// <summary>
        /// The first sample starts the initial 5-count countdown, whose completion begins the first
        /// contraction.
        /// </summary>
        public override void FirstSampleAcquired()
        {
            base.FirstSampleAcquired();
            countdownLabelOperator.StartTimer(kInitialDelay);
            countdownLabelSubject.StartTimer(kInitialDelay);
            countdownLabelOperator.IndicatorColor = Color.Red;
            countdownLabelSubject.IndicatorColor = Color.Red;
        }

        /// <summary>
        /// On stop, the state machine is forced to Done, the countdowns and button are disabled,
        /// and the markers and MVC are computed from the collected data.
        /// </summary>
        public override void PostStopDF()
        {
            base.PostStopDF();

            m_currentState = MVCState.Done;

            ShowSubjectText("Relax");
            ShowOperatorText("Subject relaxing.");

            countdownLabelOperator.StopTimer();
            countdownLabelSubject.StopTimer();

            buttonCustomAction.Enabled = false;

            PDaqAcquireMvcTaskSettings settings = (PDaqAcquireMvcTaskSettings)mSettings;
            settings.SensorForFeedback.Init = false;
            // resets the mvc offset after a data run.
            settings.SensorForFeedback.SensorSamplingMode = settings.SensorForFeedback.SensorSamplingMode;

            // this happens last to make sure units are properly scaled.
            PlaceMarkersOnStop();
        }

        /// <summary>
        /// Capitalises only the first character when there are two or more, and upper-cases whole
        /// strings of length 0 or 1: "pull" becomes "Pull".
        /// </summary>
        private string FirstLetterToUpper(string str)
        {
            if (str == null)
                return null;

            if (str.Length > 1)
                return char.ToUpper(str[0]) + str.Substring(1);

            return str.ToUpper();
        }

        /// <summary>
        /// Shared handler for countdown completion, timer ticks and button clicks; it acts on the
        /// current state and does nothing once the controller reports data is not flowing.
        /// </summary>
        private void countdownLabelOperator_CountdownDone(object sender, EventArgs e)
        {
            if (!DFController.Get().DataFlowing) return;

            PDaqAcquireMvcTaskSettings settings = (PDaqAcquireMvcTaskSettings)mSettings;

            // Done and any other state fall to default and are ignored.
            switch (m_currentState)
            {
                case MVCState.BeforeContraction:
                    // transition #1
                    m_currentState = MVCState.Contracting;

                    ShowOperatorText("Subject contracting.");
                    ShowSubjectText(FirstLetterToUpper(userAction) + "!");
                    countdownLabelOperator.StartTimer(settings.AttemptTime);
                    countdownLabelSubject.StartTimer(settings.AttemptTime);
                    countdownLabelOperator.IndicatorColor = Color.Lime;
                    countdownLabelSubject.IndicatorColor = Color.Lime;

                    break;
                case MVCState.Contracting:
                    // transition #2
                    m_currentContractionAttempt++;
                    // The counter starts at 1 and is incremented here, so with NumberOfAttempts 3,
                    // the first two contractions lead to rest and the third (counter 4) leads to
                    // Done.
                    if (m_currentContractionAttempt <= settings.NumberOfAttempts)
                    {
                        m_currentState = MVCState.AfterContraction;

                        ShowOperatorText("Subject relaxing, data collection continues.");
                        ShowSubjectText("Relax");
                        countdownLabelOperator.StartTimer(Utilities.Utilities.RoundI(settings.RestTimeMin * 60.0));
                        countdownLabelSubject.StartTimer(Utilities.Utilities.RoundI(settings.RestTimeMin * 60.0));
                        countdownLabelOperator.IndicatorColor = Color.Red;
                        countdownLabelSubject.IndicatorColor = Color.Red;
                        // The rest countdown runs in whole seconds from RestTimeMin minutes, while
                        // this timer fires after 5000 ms and re-enters the handler.
                        m_afterContraction = new System.Windows.Forms.Timer();
                        m_afterContraction.Tick += new EventHandler(countdownLabelOperator_CountdownDone);
                        m_afterContraction.Interval = 5000;
                        m_afterContraction.Start();
                    }
                    else
                    {
                        m_currentState = MVCState.Done;

                        // stop the timing at the end 
                        ShowSubjectText("Relax");
                        ShowOperatorText("Subject relaxing.");
                        countdownLabelOperator.IndicatorColor = Color.Red;
                        countdownLabelSubject.IndicatorColor = Color.Red;

                        // this happens on daq stop
                    }
                    break;
                case MVCState.AfterContraction:
                    // transition #3
                    m_currentState = MVCState.Relaxing;

                    // take a pause at the halfway point
                    buttonCustomAction.Enabled = true;
                    // The tick timer is stopped here so it does not fire again while the subject
                    // rests.
                    m_afterContraction.Stop();
                    ShowOperatorText("Subject relaxing.");
                    // Pauses the data flow during rest; the later calls in Relaxing and
                    // WaitForNextMVC call the same method to resume it.
                    DFController.Get().PauseOrResumeDF();

                    break;
                // Reached either when the rest countdown ends, which only asks the operator to
                // continue, or when the button is pressed, which starts the next attempt at once.
                case MVCState.Relaxing:
                    // two transitions #4 and #5
                    if (sender == countdownLabelOperator)
                    {
                        // from auto relax to manual relax, which will ask you to move to the next MVC
                        m_currentState = MVCState.WaitForNextMVC;
                        ShowOperatorText("Initiate the next MVC.");
                    }
                    else if (sender == buttonCustomAction)
                    {
                        // From manual relax directly to prepare to contract
                        m_afterContraction.Stop();
                        m_currentState = MVCState.BeforeContraction;
                        buttonCustomAction.Enabled = false;
                        // Resumes the data flow paused at the start of the rest.
                        DFController.Get().PauseOrResumeDF();

                        ShowOperatorText("Subject preparing to contract.");
                        ShowSubjectText("Get ready to " + userAction.ToLower());
                        countdownLabelOperator.StartTimer(kInitialDelay);
                        countdownLabelSubject.StartTimer(kInitialDelay);
                        countdownLabelOperator.IndicatorColor = Color.Red;
                        countdownLabelSubject.IndicatorColor = Color.Red;

                    }

                    break;
                // Only the enabled button leads here, since no countdown runs in this state; it
                // resumes data flow and restarts the initial countdown.
                case MVCState.WaitForNextMVC:
                    // transition #6
                    m_currentState = MVCState.BeforeContraction;
                    buttonCustomAction.Enabled = false;
                    DFController.Get().PauseOrResumeDF();

                    ShowOperatorText("Subject preparing to contract.");
                    ShowSubjectText("Get ready to " + userAction.ToLower());
                    countdownLabelOperator.StartTimer(kInitialDelay);
                    countdownLabelSubject.StartTimer(kInitialDelay);
                    countdownLabelOperator.IndicatorColor = Color.Red;
                    countdownLabelSubject.IndicatorColor = Color.Red;

                    break;
                default:
                    break;
            }


        }

    }
}
