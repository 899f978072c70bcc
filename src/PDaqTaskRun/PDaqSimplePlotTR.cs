/*
 * Builds and runs the data-flow pipeline for a simple plotting task. For each sensor picked for
 * operator feedback, ConfigureThePipe makes channel data paths, optional EKG and sliding-RMS
 * filters, and curve, readout or audio outputs, then spreads them over a set number of scrolling
 * plot columns. ConfigureThePipeForDataloggingDownload builds plain channel paths with no filters,
 * outputs or strips. Both methods count plots first, clear the shared DFController filter stacks,
 * add paths, lay the columns out in a nested splitter, and call PrepForRun before syncing and
 * fitting each column. PreStartDF and PostStopDF tag the run and switch the custom action button
 * around recording.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base;
using DF;
using Utilities;
using EW4App;
using System.Windows.Forms;
using DF.Trigno;

namespace PDaqTest.PDaqTaskRun
{
  /// <summary>
  /// Every override casts mSettings to PDaqSimplePlotTaskSettings, so the settings object passed in
  /// must be of that type.
  /// </summary>
  public class PDaqSimplePlotTR : PDaqTaskRunner
  {
    /// <summary>
    /// Container released in Dispose when it is non-null.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Builds only the base control: InitializeComponent is not called and none of the operator or
    /// subject labels are set.
    /// </summary>
    public PDaqSimplePlotTR()
      : base()
    {

    }
    public PDaqSimplePlotTR(PDaqTestMain mainTest, PDaqSimplePlotTaskSettings settings)
      : base(mainTest, settings)
    {
      // The label and countdown setup below needs the controls that InitializeComponent lays out,
      // so it must come after this call.
      InitializeComponent();
      labelOperatorPrompt.Text = "Press Start.";
      ShowSubjectText("");
      countdownLabelOperator.Visible = false;
      countdownLabelSubject.Visible = false;
      HideFeedbackScreen();
    }

    /// <summary>
    /// Runs two passes over the sensors: a counting pass that sizes the columns, then a build pass
    /// that adds filters, outputs and strips for each active channel of each operator sensor.
    /// </summary>
    override public bool ConfigureThePipe()
    {
      // The base setup runs first, before the filter stacks are cleared and paths are added.
      base.ConfigureThePipe();

      PipelineConfigurationCollection pcc = mMainTest.TCD.PCC;
      PDaqSimplePlotTaskSettings userSettings = (PDaqSimplePlotTaskSettings)mSettings;
      POPlotCurveHWAcc poCurveHWAcc = new POPlotCurveHWAcc();
      POPlotReadout poReadout = new POPlotReadout();
      POAudioOutput poAudioOut = new POAudioOutput();
      int plotCount = 0;
      int totalPlotCount = 0;
      // Only sensors that match SensorsForOperator are counted, which is the same test the build
      // pass uses, so totalPlotCount sizes only the plots that may be created.
      foreach (SensorBase sen in pcc.Sensors)
        if (FindMatchIn(sen, userSettings.SensorsForOperator))
        {
          PerSensorSettingsDictionary perSensorSettings = userSettings.GetPerSensorData(sen);
          totalPlotCount += GetPlotCountForUserConfiguredSensor(sen, perSensorSettings);
        }

      // Plots per column, used to pick a column for each new plot. For example, 7 plots over 3
      // columns gives 2.33, truncated to 2, so plots 0-1 go to column 0, 2-3 to column 1 and 4-5
      // to column 2. Plot 6 gives 3, which Math.Min clamps to the last column. With fewer plots
      // than columns, (int)plotsPerColumn is 0 and every plot stays in column 0.
      float plotsPerColumn = (float)totalPlotCount / (float)userSettings.OperatorPlotColumns;
      // There is one ScrollingPOC per configured column, and MultiColumn is set only when there is
      // more than one column.
      ScrollingPOC[] poc = new ScrollingPOC[userSettings.OperatorPlotColumns];
      for (int i = 0; i < poc.Length; i++)
      {
        poc[i] = new ScrollingPOC();
        if (userSettings.OperatorPlotColumns > 1)
        {
          poc[i].MultiColumn = true;
        }
      }
      // The global filter stacks are emptied before any filter is registered, so filters from an
      // earlier configuration are not kept alongside the new ones.
      DFController.Get().DFInputFilterStackBlock.ClearStack();
      DFController.Get().DFOutputFilterStackBlock.ClearStack();

      // Declared outside the sensor loop, so only one audio output exists for the whole run. The
      // first EMG channel with AudioOutput enabled creates it, and later channels add their strips
      // to it.
      PipelineOutputBase sharedAudioOut = null;

      // Add enabled pipeline elements
      foreach (SensorBase sen in pcc.Sensors)
      {
        // These are declared per sensor, not per channel. A later channel of the same sensor that
        // builds no new output reuses the curve, readout and RMS filter left by an earlier
        // channel.
        PipelineOutputBase poCurve = null;
        PipelineOutputBase poReadoutBase = null;
        DFFilterBase filterBaseStd = null;
        DFFilterBase filterBaseRms = null;

        FilterSlidingRMS filterRms = null;

        foreach (CDPDescription cdpd in sen.OwnedCDPDs)
        {
          PerSensorSettingsDictionary perSensorSettings;
          // CDP descriptions with no input channel produce nothing.
          if (cdpd.IChan != null)
          {
            int channelNumber = cdpd.IChan.Number;
            // Example: Trigno channel 1 on a goniometer adapter reads sen.Chans[3], while channel
            // 0 keeps index 0.
            if ((sen is SensorTrignoGoniometerAdapter) && (channelNumber > 0))
            {
              channelNumber += 2;   // Add two as Goniometer has two more non-accessibile channels
            }
            // Inactive channels get no path, filter or output.
            if (sen.Chans[channelNumber].Active)
            {
              DFOutputManager outputMgrBlk = DFController.Get().DFOutputManagerBlock;

              if (FindMatchIn(sen, userSettings.SensorsForOperator))     // Need to create CDP for Operator Feedback
              {
                // perSensorSettings contains a dictionary of enumerations that indicate our GUI options. Currently, this includes:
                //  EKGHeartRate
                //  RmsOverlay
                //  AudioOutput
                //  EmgOnly
                //  AccOnly
                //  GyOnly
                //  MagOnly
                //  Default
                //  PlotAll
                //  Each of these will have either "true" or "false" entries. 
                //  
                //  Some of the Dictionary entries are mutually exclusive.

                // Get the dictionary from user settings for this sensor.
                perSensorSettings = userSettings.GetPerSensorData(sen);

                //  We always want a default dictionary entry
                if (!perSensorSettings.ContainsKey("Default"))
                {
                  // Writes into the dictionary returned by GetPerSensorData. Once any other key is
                  // present, Default is then forced to false, so Default plots only when it is the
                  // only entry.
                  perSensorSettings.Add("Default", true);
                }
                // There are more options then Default
                if (perSensorSettings.Count > 1)
                {
                  perSensorSettings["Default"] = false;
                }

                // This CDPD, and all its output POs, applies to this sensor directly and is always in use

                ChannelDataPath cdp = cdpd.MakeCDP();
                // Stays null unless RmsOverlay is enabled and the channel is EMG, and the RMS
                // overlay block below checks for null.
                ChannelDataPath cdpRms = null;    // created on demand below

                // Get Y range for Trigno data sensors
                double min = sen.Chans[channelNumber].MinValue;
                double max = sen.Chans[channelNumber].MaxValue;

                // Uses the channel's own min and max as the default Y range for its input channel.
                sen.SetDefaultYRange(min, max, cdpd.IChan);

                // Evaluate for filters of the CDPD and add them to the CDPs.
                foreach (string s in perSensorSettings.Keys.Where(key => (bool)perSensorSettings[key]))
                {
                  // Only keys whose value is true reach this switch, and only EKGHeartRate and
                  // RmsOverlay add filters here. Every other key is ignored until the output pass.
                  switch (s)
                  {
                    case "EKGHeartRate":
                      // The EKG filter goes only on the sensor's first CDP description, at index 0
                      // in OwnedCDPDs.
                      if (sen.OwnedCDPDs.IndexOf(cdpd) != 0)
                      {
                        break;
                      }
                      // The filter is registered in the global output stack, and the instance that
                      // returns is what goes into this path's own output stack.
                      filterBaseStd = DFController.Get().DFOutputFilterStackBlock.AddFilter(new FilterEKG());
                      cdp.OutputFilterStackBlock.FilterInstances.Add(filterBaseStd);
                      break;
                    case "RmsOverlay":
                      if (sen.Chans[channelNumber].Type == ChannelTypes.EMG)
                      {
                        // The RMS overlay is a second path built from the same description, told
                        // apart by the ".rms" suffix on its name.
                        cdpRms = cdpd.MakeCDP();
                        cdpRms.Name = cdpRms.Name + ".rms";
                        if (filterRms == null)
                        {
                          // Built once per sensor. Later EMG channels of the same sensor reuse
                          // filterBaseRms instead of registering another filter in the input
                          // stack.
                          filterRms = MakeRMSFilter(AppPrefs.Get().Prefs.DefaultRmsWindowWidth, PDaqTaskSettings.TimeUnit.Seconds, (int)(sen.Chans[channelNumber].SamplesPerFrame * 74.07407407407408), false);
                          filterBaseRms = DFController.Get().DFInputFilterStackBlock.AddFilter(filterRms);
                        }
                        cdpRms.InputFilterStackBlock.FilterInstances.Add(filterBaseRms);
                      }
                      break;
                  }
                }

                // dpPoCurve comes from the sensor's colour family and styles the output objects.
                // dpCurve comes from this channel's colour and styles its strip.
                DrawingParameters dpPoCurve = MakeCurvePoParams(mMainTest, sen.ColorFamily);
                DrawingParameters dpCurve = MakeCurveParams(sen.ColorForChannel(cdpd));

                // The column is chosen from plotCount before this channel's outputs are added. The
                // existing plotsPerColumn comment shows how the index maps, and Math.Min keeps it
                // inside the array.
                int currentPOC = 0;
                if ((int)plotsPerColumn != 0)
                {
                  currentPOC = plotCount / (int)plotsPerColumn;
                }

                outputMgrBlk.AddUniquePOCInstance(poc[Math.Min(currentPOC, poc.Length - 1)]);
                poc[Math.Min(currentPOC, poc.Length - 1)].Dock = DockStyle.Fill;

                // Evaluate for plot types of the CDPD and add corresponding output POs to CDP.

                // Tag the parameters so that we know they apply to building the new plots
                SensorBase sen1 = sen;
                CDPDescription cdpd1 = cdpd;

                // Detect and only add one output to CDP for these plot types:  "Standard, sharedRms, EKG, EKG-Standard, AO"
                bool proceed = false;
                // Records that this channel qualifies for audio even when the shared output
                // already exists, so the strip pass still attaches it.
                bool aoAdded = false;

                // The filters run lazily for each key. Once proceed is true the remaining keys are
                // skipped, so one curve or readout at most is built per channel, while audio,
                // which never sets proceed, can be added as well. When BuildNewPlot is false
                // nothing is built, and the strips below attach to outputs from an earlier channel
                // of this sensor.
                foreach (string s in perSensorSettings.Keys.Where(key => (bool)perSensorSettings[key]).Where(key => BuildNewPlot(sen1, cdpd1)).Where(key => !proceed))
                {
                  if ((int)plotsPerColumn != 0)
                  {
                    // Recomputed for each key because an audio output added earlier in this loop
                    // may have raised plotCount.
                    currentPOC = plotCount / (int)plotsPerColumn;
                  }
                  switch (s)
                  {
                    case "AudioOutput":
                      // Audio comes only from EMG channels. Other channel types skip this key and
                      // go on to the next one.
                      if (sen.Chans[channelNumber].Type != ChannelTypes.EMG)
                      {
                        continue;
                      }
                      aoAdded = true;
                      if (sharedAudioOut != null)
                      {
                        continue;
                      }
                      // The template output is cloned into the chosen column, and the clone is
                      // kept as the shared audio output for all later sensors.
                      sharedAudioOut = outputMgrBlk.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poAudioOut, poc[Math.Min(currentPOC, poc.Length - 1)]);
                      sharedAudioOut.DrawingParameters = dpPoCurve;
                      plotCount++;
                      continue;
                    // Builds a numeric readout in place of a curve and ends the search, so no
                    // curve is added for this channel.
                    case "EKGHeartRate":
                      if (sen.Chans[channelNumber].Type != ChannelTypes.EKG)
                      {
                        continue;
                      }
                      poReadoutBase = outputMgrBlk.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poReadout, poc[Math.Min(currentPOC, poc.Length - 1)]);
                      poReadoutBase.DrawingParameters = dpPoCurve;
                      plotCount++;
                      proceed = true;
                      continue;
                    // EmgOnly accepts both EMG and EKG channels, and the strip pass repeats this
                    // same type test.
                    case "EmgOnly":
                      if ((sen.Chans[channelNumber].Type != ChannelTypes.EMG) && (sen.Chans[channelNumber].Type != ChannelTypes.EKG))
                      {
                        continue;
                      }
                      poCurve = outputMgrBlk.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poCurveHWAcc, poc[Math.Min(currentPOC, poc.Length - 1)]);
                      poCurve.DrawingParameters = dpPoCurve;
                      plotCount++;
                      proceed = true;
                      continue;
                    case "AccOnly":
                      if (sen.Chans[channelNumber].Type != ChannelTypes.ACC)
                      {
                        continue;
                      }
                      poCurve = outputMgrBlk.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poCurveHWAcc, poc[Math.Min(currentPOC, poc.Length - 1)]);
                      poCurve.DrawingParameters = dpPoCurve;
                      plotCount++;
                      proceed = true;
                      continue;
                    case "GyOnly":
                      if (sen.Chans[channelNumber].Type != ChannelTypes.GY)
                      {
                        continue;
                      }
                      poCurve = outputMgrBlk.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poCurveHWAcc, poc[Math.Min(currentPOC, poc.Length - 1)]);
                      poCurve.DrawingParameters = dpPoCurve;
                      plotCount++;
                      proceed = true;
                      continue;
                    case "MagOnly":
                      if ((sen.Chans[channelNumber].Type != ChannelTypes.MGN) && (sen.Chans[channelNumber].Type != ChannelTypes.MG2))
                      {
                        continue;
                      }
                      poCurve = outputMgrBlk.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poCurveHWAcc, poc[Math.Min(currentPOC, poc.Length - 1)]);
                      poCurve.DrawingParameters = dpPoCurve;
                      plotCount++;
                      proceed = true;
                      continue;
                    // Default and PlotAll both build one curve, whatever the channel type.
                    case "Default":
                    case "PlotAll":
                      poCurve = outputMgrBlk.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poCurveHWAcc, poc[Math.Min(currentPOC, poc.Length - 1)]);
                      poCurve.DrawingParameters = dpPoCurve;
                      plotCount++;
                      proceed = true;
                      break;
                    default:
                      continue;
                  }
                }

                // The same flag gates the strip pass, so it has to be cleared between the two
                // loops.
                proceed = false; // reset for strip processing


                // Walks the enabled keys again with the same type tests, so each strip lands on
                // the output built for the same key: at most one curve or readout strip, plus an
                // audio strip that does not stop the loop.
                foreach (string s in perSensorSettings.Keys.Where(key => (bool)perSensorSettings[key]).Where(key => !proceed))
                {
                  switch (s)
                  {
                    case "EKGHeartRate":
                      // Only input channel 0 is attached to the heart-rate readout.
                      if (channelNumber != 0)
                      {
                        continue;
                      }
                      cdp.OutputManagerBlock.AddStrip(0, channelNumber, poReadoutBase, poReadoutBase.MainPort, dpCurve);
                      proceed = true;
                      continue;
                    case "AudioOutput":
                      if (!aoAdded)
                      {
                        continue;
                      }
                      // All audio strips in the run go to the one shared output.
                      cdp.OutputManagerBlock.AddStrip(0, channelNumber, sharedAudioOut, sharedAudioOut.MainPort, dpCurve);
                      continue;
                    case "EmgOnly":
                      if ((sen.Chans[channelNumber].Type != ChannelTypes.EMG) && (sen.Chans[channelNumber].Type != ChannelTypes.EKG))
                      {
                        continue;
                      }
                      cdp.OutputManagerBlock.AddStrip(0, channelNumber, poCurve, poCurve.MainPort, dpCurve);
                      proceed = true;
                      continue;
                    case "AccOnly":
                      if (sen.Chans[channelNumber].Type != ChannelTypes.ACC)
                      {
                        continue;
                      }
                      cdp.OutputManagerBlock.AddStrip(0, channelNumber, poCurve, poCurve.MainPort, dpCurve);
                      proceed = true;
                      continue;
                    case "GyOnly":
                      if (sen.Chans[channelNumber].Type != ChannelTypes.GY)
                      {
                        continue;
                      }
                      cdp.OutputManagerBlock.AddStrip(0, channelNumber, poCurve, poCurve.MainPort, dpCurve);
                      proceed = true;
                      continue;
                    case "MagOnly":
                      if ((sen.Chans[channelNumber].Type != ChannelTypes.MGN) && (sen.Chans[channelNumber].Type != ChannelTypes.MG2))
                      {
                        continue;
                      }
                      cdp.OutputManagerBlock.AddStrip(0, channelNumber, poCurve, poCurve.MainPort, dpCurve);
                      proceed = true;
                      continue;
                    case "Default":
                    case "PlotAll":
                      cdp.OutputManagerBlock.AddStrip(0, channelNumber, poCurve, poCurve.MainPort, dpCurve);
                      proceed = true;
                      break;
                    default:
                      continue;
                  }
                }

                // The path is added to the controller only after all of its strips are attached.
                DFController.Get().AddCDP(cdp);

                // RMS overlay

                // RMS (overlay) can only be applied to an EMG channel
                if ((cdpRms != null) && (sen.SensorDataType == SensorBase.ESensorDataType.SensorEMG))
                {
                  // The RMS path draws on the same curve output as its channel, so it shows as an
                  // overlay. It uses colour variant 2 of the sensor family at thickness 2.
                  dpCurve = MakeCurveParams(Utilities.Utilities.MakeACCColor(sen.ColorFamily, 2));
                  dpCurve.FGLineThickness = 2;
                  cdpRms.OutputManagerBlock.AddStrip(0, 0, poCurve, poCurve.MainPort, dpCurve);
                  DFController.Get().AddCDP(cdpRms);
                }
              }
            }
          }
        }
      }

      // The columns are placed in a nested vertical splitter inside the operator plot area, in
      // array order.
      List<Control> splitPoc = new List<Control>();
      foreach (ScrollingPOC p in poc)
      {
        splitPoc.Add(p);
      }
      Utilities.Utilities.BuildNestedSplitter(panelOperatorPlotArea.Controls, splitPoc, Orientation.Vertical);
      // The resize handler is attached only when the first control in the plot area is a
      // SplitContainer.
      if (panelOperatorPlotArea.Controls[0] is SplitContainer splitter)
      {
        splitter.SizeChanged += Utilities.Utilities.SizeChanged_Splitter;
      }

      if (userSettings.OperatorPlotColumns > 1)
      {
        // A single time zoom/pan control, docked at the bottom, is handed to every column.
        TimeZoomPanControls timeZoomPanControls = new TimeZoomPanControls();
        timeZoomPanControls.Dock = DockStyle.Bottom;
        panelOperatorPlotArea.Controls.Add(timeZoomPanControls);
        foreach (ScrollingPOC p in poc)
        {
          p.TimeZoomPanControls = timeZoomPanControls;
        }
      }
      // Called after every path has been added and before the time axes are synced and the plots
      // fitted.
      DFController.Get().PrepForRun();

      // Fit all plots in their POCs 
      foreach (PipelineOutputContainerBase pocBase in poc)
      {
        // Each column is synced and auto-fitted on its own, since the array passed holds only that
        // column.
        PDaqTaskRunner.SynchTimeAxisPositionZoomAndCTI(new[] { pocBase });
        PDaqTaskRunner.AutoFitPlots(new[] { pocBase });
      }
      return true;
    }

    /// <summary>
    /// Builds one path for every CDP description of each operator sensor. It uses the description's
    /// position as the channel index, skips the IChan and Active checks, and adds no filters,
    /// outputs or strips.
    /// </summary>
    override public bool ConfigureThePipeForDataloggingDownload()
    {
      // Calls the same base setup as live configuration.
      base.ConfigureThePipe();

      PipelineConfigurationCollection pcc = mMainTest.TCD.PCC;
      PDaqSimplePlotTaskSettings userSettings = (PDaqSimplePlotTaskSettings)mSettings;
      POPlotCurveHWAcc poCurveHWAcc = new POPlotCurveHWAcc();
      POPlotReadout poReadout = new POPlotReadout();
      POAudioOutput poAudioOut = new POAudioOutput();
      int plotCount = 0;
      int totalPlotCount = 0;
      foreach (SensorBase sen in pcc.Sensors)
      {
        if (FindMatchIn(sen, userSettings.SensorsForOperator))
        {
          PerSensorSettingsDictionary perSensorSettings = userSettings.GetPerSensorData(sen);
          totalPlotCount += GetPlotCountForUserConfiguredSensor(sen, perSensorSettings);
        }
      }

      // plotCount is never increased in this method, so currentPOC below stays 0.
      float plotsPerColumn = (float)totalPlotCount / (float)userSettings.OperatorPlotColumns;
      ScrollingPOC[] poc = new ScrollingPOC[userSettings.OperatorPlotColumns];
      for (int i = 0; i < poc.Length; i++)
      {
        poc[i] = new ScrollingPOC();
        if (userSettings.OperatorPlotColumns > 1)
        {
          poc[i].MultiColumn = true;
        }
      }
      DFController.Get().DFInputFilterStackBlock.ClearStack();
      DFController.Get().DFOutputFilterStackBlock.ClearStack();

      // Shared across the loops and filled by reference, so each call to GetDefaultYRange
      // overwrites the previous range.
      double min = 0;
      double max = 0;

      // Add enabled pipeline elements
      foreach (SensorBase sen in pcc.Sensors)
      {
        foreach (CDPDescription cdpd in sen.OwnedCDPDs)
        {
          PerSensorSettingsDictionary perSensorSettings;
          // Example: the third description in OwnedCDPDs is treated as channel 2.
          int channelNumber = sen.OwnedCDPDs.IndexOf(cdpd);

          DFOutputManager outputMgrBlk = DFController.Get().DFOutputManagerBlock;

          if (FindMatchIn(sen, userSettings.SensorsForOperator))     // Need to create CDP for Operator Feedback
          {
            // perSensorSettings contains a dictionary of enumerations that indicate our GUI options. Currently, this includes:
            //  EKGHeartRate
            //  RmsOverlay
            //  AudioOutput
            //  EmgOnly
            //  AccOnly
            //  GyOnly
            //  MagOnly
            //  Default
            //  PlotAll
            //  Each of these will have either "true" or "false" entries. 
            //  
            //  Some of the Dictionary entries are mutually exclusive.

            // Get the dictionary from user settings for this sensor.
            perSensorSettings = userSettings.GetPerSensorData(sen);

            //  We always want a default dictionary entry
            if (!perSensorSettings.ContainsKey("Default"))
            {
              perSensorSettings.Add("Default", true);
            }
            // There are more options then Default
            if (perSensorSettings.Count > 1)
            {
              perSensorSettings["Default"] = false;
            }

            // This CDPD, and all its output POs, applies to this sensor directly and is always in use

            ChannelDataPath cdp = cdpd.MakeCDP();

            // The path takes its PCD from the description it was made from.
            cdp.PCD = cdpd.PCD;

            // The range is looked up by position and then applied to the description's input
            // channel.
            sen.GetDefaultYRange(ref min, ref max, channelNumber, true);

            sen.SetDefaultYRange(min, max, cdpd.IChan);

            DrawingParameters dpPoCurve = MakeCurvePoParams(mMainTest, sen.ColorFamily);
            DrawingParameters dpCurve = MakeCurveParams(sen.ColorForChannel(cdpd));

            int currentPOC = 0;
            if ((int)plotsPerColumn != 0)
            {
              currentPOC = plotCount / (int)plotsPerColumn;
            }

            outputMgrBlk.AddUniquePOCInstance(poc[Math.Min(currentPOC, poc.Length - 1)]);
            poc[Math.Min(currentPOC, poc.Length - 1)].Dock = DockStyle.Fill;

            DFController.Get().AddCDP(cdp);

          }
        }
      }

      List<Control> splitPoc = new List<Control>();
      foreach (ScrollingPOC p in poc)
      {
        splitPoc.Add(p);
      }
      Utilities.Utilities.BuildNestedSplitter(panelOperatorPlotArea.Controls, splitPoc, Orientation.Vertical);
      if (panelOperatorPlotArea.Controls[0] is SplitContainer splitter)
      {
        splitter.SizeChanged += Utilities.Utilities.SizeChanged_Splitter;
      }

      if (userSettings.OperatorPlotColumns > 1)
      {
        TimeZoomPanControls timeZoomPanControls = new TimeZoomPanControls();
        timeZoomPanControls.Dock = DockStyle.Bottom;
        panelOperatorPlotArea.Controls.Add(timeZoomPanControls);
        foreach (ScrollingPOC p in poc)
        {
          p.TimeZoomPanControls = timeZoomPanControls;
        }
      }
      DFController.Get().PrepForRun();

      // Fit all plots in their POCs 
      foreach (PipelineOutputContainerBase pocBase in poc)
      {
        PDaqTaskRunner.SynchTimeAxisPositionZoomAndCTI(new[] { pocBase });
        PDaqTaskRunner.AutoFitPlots(new[] { pocBase });
      }
      return true;
    }

    override public void POCMaximizeSelfUpdate(object sender, CommandManagement.Command cmd)
    {
      // Maximizing a plot column only makes sense with more than one column, so the command is
      // enabled only then.
      cmd.Enabled = ((PDaqSimplePlotTaskSettings)mSettings).OperatorPlotColumns > 1;
    }

    override public void POCEqualSizeSelfUpdate(object sender, CommandManagement.Command cmd)
    {
      // Equal-sizing needs at least two columns, so this command is also enabled only when there
      // are more than one.
      cmd.Enabled = ((PDaqSimplePlotTaskSettings)mSettings).OperatorPlotColumns > 1;
    }

    /// <summary>
    /// Marks the run as "SimplePlot" and commits that change. It then sets the run duration from
    /// RunTime and flags the readout as waiting when a start trigger provider is set.
    /// </summary>
    override public void PreStartDF()
    {
      base.PreStartDF();

      PDaqSimplePlotTaskSettings userSettings = (PDaqSimplePlotTaskSettings)mSettings;

      mMainTest.RepRun.Props.Add("Type", "SimplePlot");
      mMainTest.RepRun.CommitModifications();

      mMainTest.TCD.RepDuration = userSettings.RunTime;
      if (userSettings.StartTriggerProvider != null)
      {
        LowerAppReadout.Get().waitingForTrigger = true;
      }

      ShowOperatorText("Recording started.");
      // The custom action button stays disabled while recording, and PostStopDF turns it back on.
      buttonCustomAction.Enabled = false;
    }

    override public void PostStopDF()
    {
      // After the base stop steps, shows that recording has stopped and enables the custom action
      // button again.
      base.PostStopDF();

      ShowOperatorText("Recording stopped.");
      buttonCustomAction.Enabled = true;
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Managed components are disposed only on an explicit dispose. The base control is disposed
      // in either case.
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
      // PDaqSimplePlotTR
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
