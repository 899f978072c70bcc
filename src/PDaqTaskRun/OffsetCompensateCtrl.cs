using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDaqTest.PDaqTaskRun
{
    /// <summary>
    /// The operator's panel of the offset compensation task: a status line, one checkable row per
    /// channel with its measured offset and deviation, and the Reset and Save buttons.
    /// </summary>
    public class OffsetCompensateCtrl : UserControl
    {
        private Label labelStatus = new Label();
        private ListView listViewChannels = new ListView();
        private Button buttonReset = new Button();
        private Button buttonSave = new Button();

        public OffsetCompensateCtrl()
        {
            Size = new Size(520, 320);

            labelStatus.Dock = DockStyle.Top;
            labelStatus.Height = 30;
            labelStatus.TextAlign = ContentAlignment.MiddleCenter;

            listViewChannels.Dock = DockStyle.Fill;
            listViewChannels.View = View.Details;
            listViewChannels.CheckBoxes = true;
            listViewChannels.FullRowSelect = true;
            listViewChannels.Columns.Add("Channel", 200);
            listViewChannels.Columns.Add("Offset", 130);
            listViewChannels.Columns.Add("Std. deviation", 130);

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 35;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttonSave.Text = "Save";
            buttonReset.Text = "Reset";
            buttons.Controls.Add(buttonSave);
            buttons.Controls.Add(buttonReset);

            Controls.Add(listViewChannels);
            Controls.Add(buttons);
            Controls.Add(labelStatus);
        }

        public Button ButtonReset
        {
            get { return buttonReset; }
        }

        public Button ButtonSave
        {
            get { return buttonSave; }
        }

        /// <summary>
        /// Shows the status text; while busy the list and the buttons can't be used.
        /// </summary>
        public void SetStatus(string text, bool busy)
        {
            labelStatus.Text = text;
            listViewChannels.Enabled = !busy;
            buttonReset.Enabled = !busy;
            buttonSave.Enabled = !busy;
        }

        /// <summary>
        /// One checked row per channel, in the order given.
        /// </summary>
        public void FillList(List<string> names, List<string> units, List<float> offsets, List<float> rmsDevs)
        {
            listViewChannels.Items.Clear();
            for (int i = 0; i < names.Count; i++)
            {
                ListViewItem item = new ListViewItem(names[i]);
                item.SubItems.Add(offsets[i].ToString("G4") + " " + units[i]);
                item.SubItems.Add(rmsDevs[i].ToString("G4") + " " + units[i]);
                item.Checked = true;
                listViewChannels.Items.Add(item);
            }
        }

        /// <summary>
        /// Whether each row is checked, in the order of FillList.
        /// </summary>
        public List<bool> Checkmarks
        {
            get
            {
                List<bool> result = new List<bool>();
                foreach (ListViewItem item in listViewChannels.Items)
                    result.Add(item.Checked);
                return result;
            }
        }
    }
}
