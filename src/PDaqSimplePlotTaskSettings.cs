/*
 * Holds the settings of a plain plotting task: a run time, and the sensors drawn on the operator
 * plot in a set number of columns. Validate removes sensors missing from mainTest.TCD.PCC.Sensors
 * and requires each kept sensor to have an active channel. It also allows at most four sensors to
 * be flagged for 3-D vector plots, and returns one message per problem. GetDescription summarises
 * the list that remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DFNameSpace = DF;
using Base;
using System.Drawing;
using PDaqTest.PDaqTaskSettingsUI;
using DF.Trigno;

namespace PDaqTest
{
    [Serializable]
    public class PDaqSimplePlotTaskSettings : PDaqTaskSettings
    {
        public PDaqSimplePlotTaskSettings()
        {
            RestoreDefault();
        }

        public DFNameSpace.SensorList SensorsForOperator;
        public int OperatorPlotColumns;
        public int RunTime;

        /// <summary>
        /// There is no initial delay here, so the nominal duration equals RunTime; the default is
        /// 30.
        /// </summary>
        public override void RestoreDefault()
        {
            RunTime = 30;
            SensorsForOperator = new DFNameSpace.SensorList();
            OperatorPlotColumns = 1;
        }

        public override double GetNominalDurationSecs()
        {
            return RunTime;
        }

        public override Control GetSettingsUI(PDaqTestMain mainTest)
        {
            return new PDaqSimplePlotTSUI(mainTest, this);
        }


        public override List<string> Validate(PDaqTestMain mainTest)
        {

            List<string> results = new List<string>();

            // Counts the kept sensors whose per-sensor data holds PlotAcc3D set to true.
            int plot3d = 0;

            for (int i = 0; i < SensorsForOperator.Count; i++)
            {
                var s = SensorsForOperator[i];
                // Per-sensor settings are read before the removal check; a removed sensor gets no
                // channel or 3-D checks.
                var perSensorSettings = GetPerSensorData(s);
                if (!mainTest.TCD.PCC.Sensors.Contains(s))
                {
                    SensorsForOperator.Remove(s);
                    // Steps back so that the entry shifted into index i is not skipped.
                    i--;
                    continue;
                }
                bool active = false;
                // A sensor passes when any one of its channels is Active.
                foreach (Channel c in s.Chans)
                    if (c.Active)
                        active = true;
                if (!active)
                {
                    results.Add(s + " contains no active channels");
                }
                // A missing key counts as not 3-D; a value that is present must be a bool, or the
                // cast throws.
                if (perSensorSettings.ContainsKey("PlotAcc3D") && (bool)perSensorSettings["PlotAcc3D"] == true)
                    plot3d++;
            }

            if (RunTime <= 0)
                results.Add(Name + " should specify a nonzero Run Time.");
            
            // Five flagged sensors give plot3d = 5 > 4 and add the message; four pass.
            if (plot3d > 4)
                results.Add(Name + " cannot specify more than 4 sensors that use the 3-D vector plot.");

            if (SensorsForOperator.Count == 0)
                results.Add(Name + " should specify at least one sensor on the operator plot.");


            return results;
        }

        public override string GetDescription()
        {
            StringBuilder result = new StringBuilder();
            result.AppendLine("Run time = " + RunTime);


            // Names the sensors only when there are fewer than 10; from 10 upward only the count
            // is written.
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

            return result.ToString();
        }

        public override Bitmap Icon
        {
            get
            {
                return Properties.Resources.simple_plot;
            }
        }

    }
}
