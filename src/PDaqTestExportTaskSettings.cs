/*
 * Holds the settings for an export step that has no configurable values and no run time. Its only
 * rule, checked in Validate, is that it must be the final task in the workflow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDaqTest
{
    [Serializable]
    public class PDaqTestExportTaskSettings : PDaqTaskSettings
    {
        public PDaqTestExportTaskSettings()
        {
            RestoreDefault();
        }

        public override void RestoreDefault()
        {

        }

        public override double GetNominalDurationSecs()
        {
            // Always throws, so a caller that asks this task for a duration gets an exception
            // instead of a number.
            throw new Exception("The task " + Name + " does not have a run time.");
        }

        public override Control GetSettingsUI(PDaqTestMain mainTest)
        {
            // Shows a fixed label in place of an editor, since there is no field to set.
            return new Label()
            {
                Text = "This task has no user-configurable settings",
                AutoSize = true
            };
        }


        public override List<string> Validate(PDaqTestMain mainTest)
        {

            List<string> results = new List<string>();

            // Compares this task's position with the last index; in a four-task workflow it must
            // sit at index 3.
            if (mainTest.TCD.PDaqTasks.IndexOf(this) != mainTest.TCD.PDaqTasks.Count - 1)
                results.Add(Name + " must be the last task in the workflow.");

            return results;
        }

        public override string GetDescription()
        {
            return "Export Task";
        }

        public override Bitmap Icon
        {
            get
            {
                return Properties.Resources.test_export;
            }
        }
    }
}
