/*
 * Lays out two user selectors, one for the subject and one for the operator, in a labelled
 * two-column table docked to the top of the pane. Each selector is exposed through a read-only
 * property, so callers read or set the chosen people on the controls themselves. The pane keeps no
 * selection of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UIHelpers;

namespace PDaqTest
{
    /// <summary>
    /// The People pane of the configuration editor: who is tested and who runs the test.
    /// </summary>
    public class SubjectOperatorPane : UserControl
    {
        private PDaqTestMain mMainTest;
        private UserSelector subjectSelector = new UserSelector();
        private UserSelector operatorSelector = new UserSelector();

        public SubjectOperatorPane(PDaqTestMain mainTest)
        {
            mMainTest = mainTest;
            TableLayoutPanel table = new TableLayoutPanel();
            table.ColumnCount = 2;
            table.RowCount = 3;
            table.Dock = DockStyle.Top;
            // AutoSize lets the top-docked table take only the height its rows need, not the whole
            // pane.
            table.AutoSize = true;
            table.Padding = new Padding(10);
            table.Controls.Add(new Label() { Text = "Subject:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            table.Controls.Add(subjectSelector, 1, 0);
            table.Controls.Add(new Label() { Text = "Operator:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            table.Controls.Add(operatorSelector, 1, 1);
            // Both selectors get the same width so their left edges and right edges line up in the
            // second column.
            subjectSelector.Width = operatorSelector.Width = 250;
            Controls.Add(table);
        }

        /// <summary>
        /// Returns the same control instance on every call, so a change made through it shows in
        /// the pane.
        /// </summary>
        public UserSelector SubjectSelector
        {
            get { return subjectSelector; }
        }

        public UserSelector OperatorSelector
        {
            get { return operatorSelector; }
        }
    }
}
