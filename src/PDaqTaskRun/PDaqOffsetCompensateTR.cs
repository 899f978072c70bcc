using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DF;
using UIHelpers;
using Utilities;
using Base;

namespace PDaqTest.PDaqTaskRun
{
    /// <summary>
    /// This class is the control for Offset Compensation. It doesn't do a whole lot of Data Flow stuff, very straightforward DAQ.
    /// </summary>
    public class PDaqOffsetCompensateTR : PDaqTaskRunner
    {
        #region Private Data

        /// <summary>
        /// This is indexed in CDPList order. Save relies on this order matching the list shown in
        /// the control.
        /// </summary>
        private List<float> m_chanOffset;

        private OffsetCompensateCtrl m_mainCtrl;

        /// <summary>Duration of non-recorded data at the start of the run.</summary>
        private const int QUIET_TIME_SEC = 1;
        /// <summary>Duration of data to analyze at the end of the run.</summary>
        public const int REC_TIME_SEC = 2;

        #endregion


        /// <summary/>
        public PDaqOffsetCompensateTR()
        {
        }

        /// <summary/>
        public PDaqOffsetCompensateTR(PDaqTestMain mainTest, PDaqOffsetCompensateTaskSettings settings)
            : base(mainTest, settings)
        {
            InitializeComponent();

            countdownLabelOperator.Visible = false;
            countdownLabelSubject.Visible = false;
            HideFeedbackScreen();
        }

        /// <summary>
        /// Called for the pre-pipeline-start setup of the main input config.
        /// It wasn't clear that a task runner needs to do anything specific to set up its inpuit. You can set it up in the TaskSetupBeginEnd.cs file.
        /// </summary>
        public override bool ConfigureThePipe()
        {
            base.ConfigureThePipe();

            PDaqTCD tcd = mMainTest.TCD;
            PipelineConfigurationCollection pcc = tcd.PCC;
            PDaqOffsetCompensateTaskSettings settings = (PDaqOffsetCompensateTaskSettings)mSettings;

            DFController.Get().DFInputFilterStackBlock.ClearStack();
            DFController.Get().DFOutputFilterStackBlock.ClearStack();

            // Make CDPs.
            foreach (SensorBase s in pcc.Sensors)
            {
                foreach (CDPDescription cdpd in s.OwnedCDPDs)
                {
                    // Only active channels get a path. So CDPList, the offsets and the checkmarks
                    // cover active channels only.
                    if (s.Chans[s.OwnedCDPDs.IndexOf(cdpd)].Active)
                    {
                        ChannelDataPath cdp = cdpd.MakeCDP();
                        DFController.Get().AddCDP(cdp);
                    }
                }
            }

            panelOperatorPlotArea.Controls.Clear();
            m_mainCtrl = new OffsetCompensateCtrl();
            m_mainCtrl.ButtonReset.Click += ResetButtonClicked;
            m_mainCtrl.ButtonSave.Click += SaveButtonClicked;
            panelOperatorPlotArea.Controls.Add(m_mainCtrl);
            // The control is recreated on every configuration, and the button handlers are
            // attached to that new instance.
            Utilities.Utilities.AttachCenteringEvents(m_mainCtrl);

            m_mainCtrl.SetStatus("Preparing to collect offset data", true);

            panelSubjectPlotArea.Controls.Clear();	// Have to do this since we won't call EqualizedPlots later.
            DFController.Get().PrepForRun();

            return true;
        }

        /// <summary>
        /// Subclass can do any additional steps needed to setup, like showing last performance on subject screen.
        /// </summary>
        public override void PreStartDF()
        {
            base.PreStartDF();

            mMainTest.RepRun.Props.Add("Type", "OffsetCompensate");
            mMainTest.RepRun.CommitModifications();

            // The rep runs for REC_TIME_SEC. The analysis below skips the first QUIET_TIME_SEC of
            // it.
            mMainTest.TCD.RepDuration = REC_TIME_SEC;

            m_mainCtrl.SetStatus("Acquiring offset data...", true);
            ShowOperatorText("Place all sensors in a zero-offset position.");
            ShowSubjectText("Relax");
        }

        /// <summary>
        /// Subclass can turn things back on and do any other final-step things.
        /// </summary>
        public override void PostStopDF()
        {
            base.PostStopDF();

            // get analysis
            List<string> sensorName = new List<string>();
            List<string> sensorUnit = new List<string>();
            m_chanOffset = new List<float>();
            List<float> chanRmsDev = new List<float>();

            // These windows are in master-rate samples. At 2000 Hz, quiet is 2000 samples and rec
            // is 4000.
            SampleTime quiet = new SampleTime(QUIET_TIME_SEC * DFController.Get().SampleRate);
            SampleTime rec = new SampleTime(REC_TIME_SEC * DFController.Get().SampleRate);
            foreach (ChannelDataPath cdp in DFController.Get().CDPList)
            {
                // get data for this channel
                ChannelBase stmch = DFController.Get().DFStorageManagerBlock.GetSTMChanForCDP(cdp);
                SensorBase sensor = stmch.OwnerCDPs[0].Sensor;
                sensorName.Add(stmch.OriginChannel.Name);
                sensorUnit.Add(sensor.UnitsShort(stmch));

                // correct for data acquired at different resolution
                double ratio = (stmch.OriginChannel as InputBlockChannel).PerChannelSampleRate / DFController.Get().SampleRate;
                float[] vals = new SynchronousDataGetter(stmch, quiet * ratio, rec * ratio).RetrieveData();

                // find offset and rms for values
                float sum = 0f;
                float sumOfSquares = 0f;
                for (int ind = 0; ind < vals.Length; ind++)
                {
                    sum += vals[ind];
                    sumOfSquares += vals[ind] * vals[ind];
                }
                // The offset is the mean. The deviation is the population standard deviation,
                // computed as sqrt(E[x²] - mean²). Max clamps the small negative results that
                // float rounding can give, and an empty window yields NaN.
                m_chanOffset.Add(sum / vals.Length);
                chanRmsDev.Add((float)Math.Sqrt(Math.Max(0, sumOfSquares / vals.Length - Math.Pow(sum / vals.Length, 2))));
            }

            m_mainCtrl.SetStatus("Select channels to update the offset and click Save", false);
            m_mainCtrl.FillList(sensorName, sensorUnit, m_chanOffset, chanRmsDev);
        }

        /// <summary>
        /// Called when the user clicks the Save button.
        /// </summary>
        private void SaveButtonClicked(object sender, EventArgs e)
        {
            // Add the calculated offset to the existing external offset
            List<bool> checkmarks = m_mainCtrl.Checkmarks;
            // The offset is subtracted from the existing external offset, so corrections add up.
            // Saving twice applies the same correction twice.
            for (int i = 0; i < checkmarks.Count; i++)
            {
                if (checkmarks[i])
                {
                    DFController.Get().DFStorageManagerBlock.GetSTMChanForCDP(
                        DFController.Get().CDPList[i]).OriginChannel.ExternalOffset -= m_chanOffset[i];
                }
            }
        }

        /// <summary>
        /// Called when the user clicks the Reset button.
        /// </summary>
        private void ResetButtonClicked(object sender, EventArgs e)
        {
            // Reset zeroes every channel's external offset, whether or not it is checked, and
            // leaves the measured offsets unchanged.
            for (int i = 0; i < DFController.Get().CDPList.Count; i++)
            {
                DFController.Get().DFStorageManagerBlock.GetSTMChanForCDP(
                    DFController.Get().CDPList[i]).OriginChannel.ExternalOffset = 0;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        }

        #endregion
    }
}
