/*
 * Holds the settings of a task that collects data against a trajectory read from a file: run and
 * delay times, the sensors on the operator plot, and per-sensor subject plot settings with
 * optional MVC normalization. Validate first removes sensors missing from
 * mainTest.TCD.PCC.Sensors. It then checks the run time, the operator sensors, the MVC tasks and
 * the trajectory file, and returns one message per problem, changing the settings as it goes.
 * GetDescription summarises the pruned state, and GetSettingsUI hands this same instance to its
 * editor control.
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
    [Serializable]
    public class PDaqDataCollectComplexTaskSettings : PDaqTaskSettings
    {
        /// <summary>
        /// Starts each instance from the RestoreDefault values; TrajectoryFile stays null until
        /// something sets it.
        /// </summary>
        public PDaqDataCollectComplexTaskSettings()
        {
            RestoreDefault();
        }

        /// <summary>
        /// RestoreDefault does not touch this field, so a path chosen earlier survives a reset.
        /// </summary>
        public string TrajectoryFile;
        public DFNameSpace.SensorList SensorsForOperator;
        public int OperatorPlotColumns;
        public SubjectSensorSettingsList SensorSettingsForSubject;
        public int RunTime;
        public int InitialDelaySec;
        public Utilities.YAxisSettings SubjectAxisSettings;


        /// <summary>
        /// Replaces both sensor lists with new empty ones, dropping every operator and subject
        /// sensor choice.
        /// </summary>
        public override void RestoreDefault()
        {
            RunTime = 20;
            InitialDelaySec = 5;
            SensorsForOperator = new DFNameSpace.SensorList();
            SensorSettingsForSubject = new SubjectSensorSettingsList();
            OperatorPlotColumns = 1;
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
            return new PDaqDataCollectComplexTSUI(mainTest, this);
        }


        public override List<string> Validate(PDaqTestMain mainTest)
        {
         
            List<string> results = new List<string>();

            // When a sensor is removed, i-- revisits the same index, because the next entry has
            // shifted into it.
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

            // This check runs after pruning, so sensors dropped just above can trigger it.
            if (SensorsForOperator.Count == 0)
                results.Add(Name + " should specify at least one sensor on the operator plot.");

            foreach (var settings in SensorSettingsForSubject)
            {
                if (settings.UseNormalization)
                {
                    // If the stored reference is not in the workflow, an equivalent task is
                    // searched for and stored in its place, so the setting points at the live
                    // task.
                    int mvcIndex = mainTest.TCD.PDaqTasks.IndexOf(settings.MVCSettings);
                    if (mvcIndex == -1)
                    {
                        mvcIndex = mainTest.TCD.PDaqTasks.IndexOfEquivalent(settings.MVCSettings);
                        if (mvcIndex != -1)
                            settings.MVCSettings = (PDaqAcquireMvcTaskSettings)mainTest.TCD.PDaqTasks[mvcIndex];
                    }
                    // A task that is still not found, or one placed after this task in the
                    // workflow, yields a message; for example, MVC at index 3 and this task at 2
                    // fails the order rule.
                    if (mvcIndex == -1)
                    {
                        results.Add(Name + " does not specify where to obtain the MVC from for " + settings.Sensor.UserAssignedName + ".");
                    } else if (mvcIndex > mainTest.TCD.PDaqTasks.IndexOf(this))
                    {
                        results.Add("The MVC for " + settings.Sensor.UserAssignedName + " must be obtained before " + Name + " is run.");
                    }
                }
            }


            // Null and empty both count as no trajectory.
            if (string.IsNullOrEmpty(TrajectoryFile))
            {
                results.Add(Name + " does not specify a trajectory.");
            }
            else
            {
                try
                {
                    // The parsed result is discarded; the read serves only as a check, and any
                    // exception it throws becomes the single format message.
                    DFNameSpace.SyntheticWaveformDescriptor.ReadFromFile(TrajectoryFile);
                }
                catch
                {
                    results.Add("Specified trajectory file does not exist or is of the wrong format.");
                }
            }

            return results;
        }

        public override string GetDescription()
        {
            StringBuilder result = new StringBuilder();
            result.AppendLine("Run time = " + RunTime);
            result.AppendLine("Initial delay = " + InitialDelaySec);

            result.AppendLine("Trajectory file = " + TrajectoryFile);


            // Names the sensors only when there are fewer than 10; otherwise only the count is
            // written.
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


            // Each subject sensor gets one line that names its MVC task or says it is not
            // normalized.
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

        public override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.trajectory;
            }
        }
    }
}
