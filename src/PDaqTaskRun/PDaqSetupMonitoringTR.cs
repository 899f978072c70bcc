/*
 * Sets up a preview run that plots only the EMG channels of the sensors sharing the feedback
 * sensor's user-assigned name. The operator's curves are spread over up to four scrolling columns,
 * and a bar graph is shown on the subject panel. ConfigureThePipe counts the plots, builds the
 * column containers and routes each channel's data path, optionally through a sliding RMS filter
 * and with an overlaid raw copy, into a curve and the bar graph. It then lays out the columns and
 * prepares the run. The column count it stores decides whether the maximize and equal-size
 * commands are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using EW4App;
using Base;
using DF;
using Utilities;
using CommandManagement;

namespace PDaqTest.PDaqTaskRun
{
  public class PDaqSetupMonitoringTR : PDaqTaskRunner
  {
    /// <summary>
    /// Number of operator plot columns, from 0 to 4; set by ConfigureThePipe and read by the
    /// command update handlers.
    /// </summary>
    private int mPlotColumns;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Leaves the runner without its layout, since InitializeComponent is not called here.
    /// </summary>
    public PDaqSetupMonitoringTR()
    {
    }

    public PDaqSetupMonitoringTR(PDaqTestMain mainTest, PDaqSetupMonitoringTaskSettings settings)
     : base(mainTest, settings)
    {
      // Adjusts the inherited subject panels after the base constructor has built them.
      InitializeComponent();
    }

    public override bool ConfigureThePipe()
    {
      base.ConfigureThePipe();

      PipelineConfigurationCollection pcc = mMainTest.TCD.PCC;
      PDaqSetupMonitoringTaskSettings monitorSettings = (PDaqSetupMonitoringTaskSettings)mSettings;
      SensorBase sensorForFeedback = monitorSettings.SensorForFeedback;

      // The first pass only counts plots so the column containers can be sized before any plot is
      // created.
      int plotCount = 0;
      foreach (SensorBase sensor in pcc.Sensors)
      {
        if (!sensor.SameUserAssignedNameAs(sensorForFeedback))
        {
          continue;
        }
        PerSensorSettingsDictionary data = monitorSettings.GetPerSensorData(sensor);
        if (data.ContainsKey("LogOnly")
         && (bool)data["LogOnly"])
        {
          // Sensor not being shown in UI.
          continue;
        }
        plotCount += PDaqTaskRunner.GetPlotCountForSensor(sensor);
      }
      // Four plots per column, capped at four columns: 10 plots give ceil(2.5) = 3 columns, 20
      // plots give 5, clamped to 4.
      mPlotColumns = (int)Math.Ceiling((double)plotCount / 4);
      mPlotColumns = Math.Min(mPlotColumns, 4);

      // With 10 plots in 3 columns this is about 3.33, so plots 0 to 3 go to column 0, plots 4 to
      // 6 to column 1 and plots 7 to 9 to column 2.
      float plotsPerContainer = ((float)plotCount) / ((float)mPlotColumns);

      ScrollingPOC[] pocs = new ScrollingPOC[mPlotColumns];
      for (int i = 0; i < pocs.Length; i++)
      {
        pocs[i] = new ScrollingPOC();
        if (mPlotColumns > 1)
        {
          pocs[i].MultiColumn = true;
        }
      }


      SubjectPOC spoc = new SubjectPOC();
      PipelineOutputBase barGraph = null;

      // Make POCs.
      DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(spoc);
      spoc.Dock = DockStyle.Fill;

      // Both filter stacks are emptied so filters from an earlier configuration do not stay in
      // this run's pipeline.
      DFController.Get().DFInputFilterStackBlock.ClearStack();
      DFController.Get().DFOutputFilterStackBlock.ClearStack();

      int plotNumber = 0;
      int channelIndex = 0;

      foreach (SensorBase sensor in pcc.Sensors)
      {
        if (!sensor.SameUserAssignedNameAs(sensorForFeedback))
        {
          continue;
        }
        PerSensorSettingsDictionary data = monitorSettings.GetPerSensorData(sensor);
        if (data.ContainsKey("LogOnly")
         && (bool)data["LogOnly"])
        {
          // Sensor not being shown in UI; the count above gave it no columns.
          continue;
        }
        // Declared per sensor, so a channel for which BuildNewPlot returns false draws into the
        // plot made for an earlier channel of the same sensor.
        PipelineOutputBase output = null;

        foreach (CDPDescription plotDescr in sensor.OwnedCDPDs)
        {
          // The position of the description in OwnedCDPDs is used as the channel index, so the two
          // lists must stay in the same order.
          if (!sensor.Chans[sensor.OwnedCDPDs.IndexOf(plotDescr)].Active)
          {
            //if the channel is not active we should not createt a plot.
            continue;
          }
          // Channels that are not EMG are switched off, so they stay inactive after this run as
          // well.
          if (sensor.Chans[sensor.OwnedCDPDs.IndexOf(plotDescr)].Type != DF.Trigno.ChannelTypes.EMG
            && sensor.Chans[sensor.OwnedCDPDs.IndexOf(plotDescr)].Type != DF.Trigno.ChannelTypes.EVRELIX_EMG)
          {
            sensor.Chans[sensor.OwnedCDPDs.IndexOf(plotDescr)].Active = false;
            continue;
          }

          DFOutputManager dfoMgr = DFController.Get().DFOutputManagerBlock;


          ChannelDataPath cdp = plotDescr.MakeCDP();
          ChannelDataPath cdpForRawOverlaidPlot = null;

          // The RMS filter is added only when the style is not Raw and ApplyFeedbackFilter accepts
          // the channel; the filter goes into the shared input stack and into this path.
          if ((monitorSettings.OperatorPlotStyle != PDaqSetupMonitoringTaskSettings.PlotStyle.Raw)
           && sensor.SameUserAssignedNameAs(sensorForFeedback)
           && ApplyFeedbackFilter(sensor, plotDescr))
          {
            // Always filter in feedback channel.
            FilterSlidingRMS rmsFilter = MakeRMSFilter(monitorSettings.RMSWindowLength, monitorSettings.RMSWindowTimeUnit,
              (int)(sensor.Chans[sensor.OwnedCDPDs.IndexOf(plotDescr)].SamplesPerFrame * 74.07407407407408),
              monitorSettings.UseSlewRateLimiting);

            DFFilterBase newFilterInstance = DFController.Get().DFInputFilterStackBlock.AddFilter(rmsFilter);
            cdp.InputFilterStackBlock.FilterInstances.Add(newFilterInstance);
          }
          // In Overlaid style a second, unfiltered path named with ".raw" feeds the same plot, so
          // the raw and filtered curves are drawn together.
          if ((monitorSettings.OperatorPlotStyle == PDaqSetupMonitoringTaskSettings.PlotStyle.Overlaid)
            && sensor.SameUserAssignedNameAs(sensorForFeedback))
          {
            cdpForRawOverlaidPlot = plotDescr.MakeCDP();
            cdpForRawOverlaidPlot.Name += ".raw";
          }

          POPlotCurveHWAcc plot = new POPlotCurveHWAcc();
          DrawingParameters plotParams = PDaqTaskRunner.MakeCurvePoParams(mMainTest, sensor.ColorFamily);
          DrawingParameters curveParams = PDaqTaskRunner.MakeCurveParams(sensor.ColorForChannel(plotDescr));

          // Plots fill container left to right, top to bottom.
          DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(pocs[Math.Min((int)(plotNumber / plotsPerContainer), pocs.Length - 1)]);

          pocs[Math.Min((int)(plotNumber / plotsPerContainer), pocs.Length - 1)].Dock = DockStyle.Fill;
          if (BuildNewPlot(sensor, plotDescr))
          {
            output = dfoMgr.CloneAndAddPipelineOutput(plotDescr.IChan.DisplayName, plot, pocs[Math.Min((int)(plotNumber / plotsPerContainer), pocs.Length - 1)]);
            plotNumber++;
          }
          UpdateCurrentChannelIndex(sensor, plotDescr, ref channelIndex);
          output.DrawingParameters = plotParams;


          // The strip is keyed by the channel index, matching the index used for the Chans lookups
          // above.
          cdp.OutputManagerBlock.AddStrip(0, sensor.OwnedCDPDs.IndexOf(plotDescr), output, output.MainPort, curveParams);

          if (cdpForRawOverlaidPlot != null)
          {
            // The raw curve is drawn in a contrasting colour, so it can be told apart from the
            // filtered curve on the same axes.
            curveParams = PDaqTaskRunner.MakeCurveParams(Utilities.Utilities.CalcContrastingColor(sensor.ColorForChannel(plotDescr), .5));
            cdpForRawOverlaidPlot.OutputManagerBlock.AddStrip(0, sensor.OwnedCDPDs.IndexOf(plotDescr), output, output.MainPort, curveParams);
            DFController.Get().AddCDP(cdpForRawOverlaidPlot);
          }

          if (sensor.SameUserAssignedNameAs(sensorForFeedback)
           && PlotAsFeedback(sensor, plotDescr))
          {
            // One bar graph on the subject container is created for the first feedback channel,
            // and every later feedback channel adds a strip to it.
            if (barGraph == null)
            {
              POBarGraph newBarGraph = new POBarGraph();
              barGraph = dfoMgr.CloneAndAddPipelineOutput(plotDescr.IChan.DisplayName, newBarGraph, spoc);
            }

            barGraph.DrawingParameters = plotParams;

            cdp.OutputManagerBlock.AddStrip(0, sensor.OwnedCDPDs.IndexOf(plotDescr), barGraph, barGraph.MainPort, curveParams);
          }

          // The path is registered only after all its strips are attached.
          DFController.Get().AddCDP(cdp);
        }
      }


      List<Control> copiedContainers = new List<Control>();
      foreach(Control c in pocs)
      {
        copiedContainers.Add(c);
      }
      // The columns are laid out side by side in nested splitters. The resize handler is hooked
      // only when there is more than one column, since only then is the top control a
      // SplitContainer; with no columns the area stays empty.
      Utilities.Utilities.BuildNestedSplitter(this.panelOperatorPlotArea.Controls, copiedContainers, Orientation.Vertical);
      if (panelOperatorPlotArea.Controls.Count > 0 && panelOperatorPlotArea.Controls[0] is SplitContainer)
      {
        panelOperatorPlotArea.Controls[0].SizeChanged += new EventHandler(Utilities.Utilities.SizeChanged_Splitter);
      }

      // Add a time pan control below, without it a multicolumn plot gets cut off if it's
      // graph too wide for the panel.
      if (mPlotColumns > 1)
      {
        TimeZoomPanControls tzpc = new TimeZoomPanControls();
        tzpc.Dock = DockStyle.Bottom;
        panelOperatorPlotArea.Controls.Add(tzpc);
        foreach (ScrollingPOC poc in pocs)
        {
          poc.TimeZoomPanControls = tzpc;
        }
      }


      panelSubjectPlotArea.Controls.Clear();
      panelSubjectPlotArea.Controls.Add(spoc);

      // Axis and autofit adjustments come after PrepForRun.
      DFController.Get().PrepForRun();

      // So autofit doesn't box us in when it come time to display data.
      if (barGraph != null)
      {
        barGraph.BandYAxis.SetNewSampleValues(0, barGraph.BandYAxis.LastSampleValue, true);
      }
      foreach (PipelineOutputContainerBase poc in pocs)
      {
        PDaqTaskRunner.SynchTimeAxisPositionZoomAndCTI(poc);
        PDaqTaskRunner.AutoFitPlots(poc);
      }
      PDaqTaskRunner.AutoFitPlots(spoc);

      return true;
    }

    public override void POCMaximizeSelfUpdate(object sender, Command cmd)
    {
      // Maximizing a column is offered only when there are at least two columns.
      cmd.Enabled = mPlotColumns > 1;
    }

    public override void POCEqualSizeSelfUpdate(object sender, Command cmd)
    {
      cmd.Enabled = mPlotColumns > 1;
    }


    public override void PostStopDF()
    {
      base.PostStopDF();
      PDaqSetupMonitoringTaskSettings monitorSettings = (PDaqSetupMonitoringTaskSettings)mSettings;
      // Clears the Init flag on the feedback sensor once acquisition has stopped.
      monitorSettings.SensorForFeedback.Init = false;
      monitorSettings.SensorForFeedback.SensorSamplingMode = monitorSettings.SensorForFeedback.SensorSamplingMode;  // Go back to 4 mode. (If 8 mode selected.)
    }


    public override void PreStartDF()
    {
      base.PreStartDF();
      // Indicate the type on the run, for query later and normalizing plot axis for easy comparison.
      mMainTest.RepRun.Props.Add("Type", "SetupMonitoring");
      mMainTest.RepRun.CommitModifications();

      // Marks the run as a preview before acquisition starts.
      mMainTest.IsPreviewRun = true;

      this.ShowOperatorText("Inspect signals for line interference, movement artifact, and baseline noise.");
      this.ShowSubjectText("Follow test operator instructions");
    }
    /// <summary>
    /// Disposes the designer container when it exists, then lets the base class release its own
    /// resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout that resizes the inherited subject panels; SuspendLayout and ResumeLayout
    /// bracket the changes so layout runs only once.
    /// </summary>
    private void InitializeComponent()
    {
      this.panelSubject.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelSubject
      // 
      this.panelSubject.Location = new System.Drawing.Point(0, 18);
      this.panelSubject.Size = new System.Drawing.Size(343, 417);
      // 
      // panelSubjectPlotArea
      // 
      this.panelSubjectPlotArea.Size = new System.Drawing.Size(343, 264);
      // 
      // PDaqSetupMonitoringTR
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.Name = "PDaqSetupMonitoringTR";
      this.panelSubject.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
