/*
 * Holds the settings of a bar-feedback task: run and delay times, a target contraction percentage,
 * the sensors on the operator plot, and per-sensor subject plot settings with optional MVC
 * normalization. Validate first removes sensors that are no longer in mainTest.TCD.PCC.Sensors. It
 * then rebinds each normalized sensor to an MVC task that is actually in the workflow, and returns
 * one message per problem, so it changes the settings it checks. GetDescription summarises that
 * pruned state as text, and GetSettingsUI hands this same instance to its editor control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DFNameSpace = DF;
using System.Drawing;
using PDaqTest.PDaqTaskSettingsUI;
using UIHelpers;

namespace PDaqTest
{
    /// <summary>
    /// The attribute lets the runtime serialize instances, so every field added here must itself be
    /// serializable.
    /// </summary>
    [Serializable]
    public class PDaqBarFeedbackTaskSettings : PDaqTaskSettings
    {
        /// <summary>
        /// Each new instance starts from the values RestoreDefault sets, so the lists are non-null
        /// right after construction.
        /// </summary>
        public PDaqBarFeedbackTaskSettings()
        {
            RestoreDefault();
        }

        /// <summary>
        /// GetDescription shows this as a percentage; the default is 50.
        /// </summary>
        public int TargetContraction;
        public DFNameSpace.SensorList SensorsForOperator;
        public int OperatorPlotColumns;
        public SubjectSensorSettingsList SensorSettingsForSubject;
        public int RunTime;
        public int InitialDelaySec;
        public Utilities.YAxisSettings SubjectAxisSettings;


        /// <summary>
        /// Replaces both sensor lists with new empty ones instead of clearing them, so any list
        /// taken from this object earlier keeps its old contents.
        /// </summary>
        public override void RestoreDefault()
        {
            RunTime = 20;
            InitialDelaySec = 5;
            SensorsForOperator = new DFNameSpace.SensorList();
            SensorSettingsForSubject = new SubjectSensorSettingsList();
            OperatorPlotColumns = 1;
            TargetContraction = 50;
            SubjectAxisSettings = new Utilities.YAxisSettings();
        }

        /// <summary>
        /// Gives the run time plus the initial delay in seconds; with the defaults, 20 + 5 = 25.
        /// </summary>
        public override double GetNominalDurationSecs()
        {
            return RunTime + InitialDelaySec;
        }

        public override Control GetSettingsUI(PDaqTestMain mainTest)
        {
            return new PDaqBarFeedbackTSUI(mainTest, this);
        }


        public override List<string> Validate(PDaqTestMain mainTest)
        {
         
            List<string> results = new List<string>();

            // Removing the entry at i shifts the later entries down one place, so i-- makes the
            // next pass look at the same index again instead of skipping one.
            for (int i = 0; i < SensorsForOperator.Count; i++)
            {
                var s = SensorsForOperator[i];
                if (!mainTest.TCD.PCC.Sensors.Contains(s))
                {
                    SensorsForOperator.Remove(s);
                    i--;
                }
            }

            for (int i = 0; i < SensorSettingsForSubject.Count; i++)
            {
                var s = SensorSettingsForSubject[i];
                if (!mainTest.TCD.PCC.Sensors.Contains(s.Sensor))
                {
                    SensorSettingsForSubject.Remove(s);
                    i--;
                }
            }

            if (RunTime <= 0)
                results.Add(Name + " should specify a nonzero Run Time.");

            // This check runs after pruning, so a list emptied by removal still reports the
            // missing-sensor message.
            if (SensorsForOperator.Count == 0)
                results.Add(Name + " should specify at least one sensor on the operator plot.");

            foreach (var settings in SensorSettingsForSubject)
            {
                if (settings.UseNormalization)
                {
                    // Looks the MVC task up by reference first. If that fails, an equivalent task
                    // in the workflow is found and replaces the stored reference, so later checks
                    // and GetDescription name the task that is actually in the list.
                    int mvcIndex = mainTest.TCD.PDaqTasks.IndexOf(settings.MVCSettings);
                    if (mvcIndex == -1)
                    {
                        mvcIndex = mainTest.TCD.PDaqTasks.IndexOfEquivalent(settings.MVCSettings);
                        if (mvcIndex != -1)
                            settings.MVCSettings = (PDaqAcquireMvcTaskSettings)mainTest.TCD.PDaqTasks[mvcIndex];
                    }
                    if (mvcIndex == -1)
                    {
                        results.Add(Name + " does not specify where to obtain the MVC from for " + settings.Sensor.UserAssignedName + ".");
                    } else if (mvcIndex > mainTest.TCD.PDaqTasks.IndexOf(this))
                    {
                        results.Add("The MVC for " + settings.Sensor.UserAssignedName + " must be obtained before " + Name + " is run.");
                    }
                }
            }

            return results;
        }

        public override string GetDescription()
        {
            StringBuilder result = new StringBuilder();
            result.AppendLine("Run time = " + RunTime);
            result.AppendLine("Initial delay = " + InitialDelaySec);
            result.AppendLine("Target contraction = " + TargetContraction + "%");




            // Fewer than 10 sensors are listed by name; from 10 upward only the count is written,
            // for example "12 sensors on operator plot".
            if (SensorsForOperator.Count < 10)
            {
                result.AppendLine("On operator plot:");
                foreach (var s in SensorsForOperator)
                {
                    result.AppendLine("\t" + s.UserAssignedName);
                }
            }
            else
            {
                result.AppendLine(SensorsForOperator.Count + " sensors on operator plot");
            }
            result.AppendLine("\tPlotted on " + OperatorPlotColumns + " columns");


            // The whole subject section is left out when no subject sensors are set.
            if (SensorSettingsForSubject.Count > 0)
            {
                result.AppendLine("On subject plot (" + SubjectAxisSettings.ToString() + "):");
                foreach (var setting in SensorSettingsForSubject)
                {
                    result.Append("\t" + setting.Sensor.UserAssignedName + " ");
                    if (setting.UseNormalization)
                        result.AppendLine("normalized against " + setting.MVCSettings.Name);
                    else
                        result.AppendLine("not normalized");
                }
            }


            return result.ToString();
        }

        public override Bitmap Icon
        {
            get
            {
                return Properties.Resources.bar_feedback;
            }
        }
    }
}
