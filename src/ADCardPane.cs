/*
 * Lets the user choose the primary analog input subsystem, its sample rate or Trigno upsampling,
 * and per-channel gain and filter flags, keeping the choices in mMainTest.TCD. PopulateUI copies
 * TCD into the controls and PopulateTCD copies them back. Changing the selected subsystem swaps
 * the settings panel inside groupBoxAdSettings and rebuilds the channel list from
 * TCD.PCC.SensorsOnChannel. Every edit handler writes to the input block's channels and then calls
 * the selection handler again, so the list is rebuilt from the model. bInPopulateUI is shared with
 * that handler so it skips refreshing the config editor during PopulateUI.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DF;
using Base;
using Utilities;
using UIHelpers;
using PDaqTest.PDaqUI;

namespace PDaqTest
{
    public partial class ADCardPane : UserControl
    {
        /// <summary>
        /// True only while PopulateUI runs; the selection handler checks it before calling
        /// ConfigEditor.PopulateUI.
        /// </summary>
        bool bInPopulateUI;
        private PDaqTestMain mMainTest;
        /// <summary>
        /// Trigno config control, created once and reused on later selections; Dispose releases it
        /// and, unless the app is exiting, closes the config control on every Trigno subsystem.
        /// </summary>
        Control mTrignoSettings;

        public ADCardPane(PDaqTestMain mainTest)
        {
            this.mMainTest = mainTest;
            InitializeComponent();

            // Wired after InitializeComponent because the controls must already exist.
            this.adSelectorInput.SelectedIndexChanged += new System.EventHandler(this.adSelectorInput_SelectedIndexChanged);
            this.listViewChannelAlloc.EditComplete += new EventHandler(listViewChannelAlloc_EditComplete);
            this.listViewChannelAlloc.BoolToggleComplete += new EventHandler(listViewChannelAlloc_BoolToggleComplete);
        }
        #region populate functions 
        public void PopulateUI()
        {
            this.bInPopulateUI = true;
            // A subsystem name already stored in TCD wins; otherwise a default is picked and
            // written back to TCD.
            if (this.mMainTest.TCD.PrimaryInputSSName != null)
            {
                this.adSelectorInput.SelectedAD = this.mMainTest.TCD.PrimaryInputSSName;
            }
            else
            {
                if (this.adSelectorInput.SelectedAD == null)
                {   //default to the first A input sub we find
                    // Takes the first analog subsystem in list order; if there is none, SelectedAD
                    // stays null and null is stored in TCD.
                    foreach (var ss in DFController.Get().DFHardwareInputBlock.SubsystemList)
                    {
                        if (ss.ChannelType == EDFChannelDataType.eDFAnalog)
                        {
                            this.adSelectorInput.SelectedAD = ss.Name;
                            break;
                        }
                    }
                }
                this.mMainTest.TCD.PrimaryInputSSName = this.adSelectorInput.SelectedAD;
            }
            this.comboBoxSampleRate.Text = this.mMainTest.TCD.SampleRate.ToString();
            this.checkBoxUpsample.Checked = this.mMainTest.TCD.Upsampling;
            this.adSelectorInput.PCC = this.mMainTest.TCD.PCC;
            this.bInPopulateUI = false;
        }
        public void PopulateTCD()
        {
            // With no subsystem selected nothing is written to TCD.
            if (adSelectorInput.SelectedAD == null)
                return;

            this.mMainTest.TCD.PrimaryInputSSName = this.adSelectorInput.SelectedAD;

            // Trigno is recognised here by a substring of the name; the combo box text is ignored
            // on this path.
            if (adSelectorInput.SelectedAD.Contains("Trigno"))
            {
                if (this.checkBoxUpsample.Checked)
                {
                    mMainTest.TCD.Upsampling = true;
                    mMainTest.TCD.SampleRate = 2000;
                }
                else
                {
                    mMainTest.TCD.Upsampling = false;
                    mMainTest.TCD.SampleRate = 1;
                }
                // Width 0 hides the gain column; -2 below makes WinForms size it to the header
                // text.
                this.listViewChannelAlloc.Columns[2].Width = 0;
            }
            else
            {
                this.listViewChannelAlloc.Columns[2].Width = -2;
                int res;
                // On bad text the previous SampleRate is kept and the user is warned.
                if (int.TryParse(this.comboBoxSampleRate.Text, out res))
                {
                    this.mMainTest.TCD.SampleRate = res;                     
                }
                else
                {
                    Sysout.FlashControl(this.comboBoxSampleRate);
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "Please input an integer for the desired sampling rate.");
                }
            }
            return;
        }
        #endregion
        #region Event Handlers
        private void adSelectorInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            InputSubsystemBase inputSSHandle = DFController.Get().DFHardwareInputBlock.SSForName(this.adSelectorInput.SelectedAD);

            // An unknown name or a missing TCD leaves the pane unchanged.
            if ((inputSSHandle != null) && (this.mMainTest.TCD != null))
            {
                if (inputSSHandle is DaqMxAInSS)
                {
                    // the previous panel is disposed; Clear only removes it
                    foreach (NITestPanelPane old in this.groupBoxAdSettings.Controls.OfType<NITestPanelPane>().ToList())
                        old.Dispose();
                    // Clear only detaches controls, which is why the old NI panels are disposed
                    // first.
                    this.groupBoxAdSettings.Controls.Clear();
                    NITestPanelPane panel = new NITestPanelPane();
                    panel.DeviceName = inputSSHandle.DeviceName;
                    panel.Dock = DockStyle.Fill;
                    this.groupBoxAdSettings.Controls.Add(panel);

                    label3.Visible = true;
                    comboBoxSampleRate.Visible = true;
                    checkBoxUpsample.Visible = false;
                }
                else if (inputSSHandle is TrignoAInSS)
                {
                    // The cached Trigno control is detached, not disposed, so the same instance
                    // can be added again.
                    this.groupBoxAdSettings.Controls.Clear();

                    if (this.mTrignoSettings == null)
                    {
                        this.mTrignoSettings = ((TrignoAInSS)inputSSHandle).HWControl.GetConfigControl(true);
                        this.mTrignoSettings.Dock = DockStyle.Fill;
                    }
                    this.groupBoxAdSettings.Controls.Add(this.mTrignoSettings);

                    label3.Visible = false;
                    comboBoxSampleRate.Visible = false;
                    checkBoxUpsample.Visible = true;
                }
                else
                {
                    this.groupBoxAdSettings.Controls.Clear();

                    label3.Visible = true;
                    comboBoxSampleRate.Visible = true;
                    checkBoxUpsample.Visible = false;
                }

                // Each row is built from one entry of SensorsOnChannel: 0 channel text, 1 optional
                // image, 2 sensor name, 3 colour, 4 gain text, 5 to 7 the three filter flags.
                // Sub-items must stay in column order because the toggle handler reads flags from
                // sub-items 3, 4 and 5.
                this.listViewChannelAlloc.SuspendLayout();
                this.listViewChannelAlloc.Items.Clear();
                foreach (var item in this.mMainTest.TCD.PCC.SensorsOnChannel(inputSSHandle))
                {
                    EXListViewItem listViewItem = new EXListViewItem((string)item[0]);
                    listViewItem.SubItems.Add(new EXImageListViewSubItem((string)item[2], item[1] == null ? null : ((Image)item[1]).ResizeImage(16, 16, System.Drawing.Drawing2D.SmoothingMode.AntiAlias),
                        (string)item[2]));
                    // The sensor cell takes the sensor's colour, with a text colour chosen to
                    // contrast with it.
                    listViewItem.SubItems[listViewItem.SubItems.Count - 1].BackColor = (Color)item[3];
                    listViewItem.SubItems[listViewItem.SubItems.Count - 1].ForeColor = Utilities.Utilities.CalcContrastingColor((Color)item[3], 1d);
                    listViewItem.SubItems.Add(new EXListViewSubItem((string)item[4]));
                    listViewItem.SubItems.Add(new EXBoolListViewSubItem((bool)item[5]));
                    listViewItem.SubItems.Add(new EXBoolListViewSubItem((bool)item[6]));
                    listViewItem.SubItems.Add(new EXBoolListViewSubItem((bool)item[7]));
                    this.listViewChannelAlloc.Items.Add(listViewItem);
                }
                this.listViewChannelAlloc.ResumeLayout();
                this.mMainTest.TCD.PrimaryInputSSName = this.adSelectorInput.SelectedAD;
                // Skipped during PopulateUI so the config editor is not refreshed while the pane
                // itself is being filled.
                if (!this.bInPopulateUI)
                { 
                    this.mMainTest.ConfigPane.ConfigEditor.PopulateUI();
                }
            }
        }
        private void comboBoxSampleRate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Non-numbers and overflow make Convert.ToInt32 throw, and zero or negative values
                // throw here; both end in the catch, where Cancel keeps focus on the combo box.
                if (Convert.ToInt32(this.comboBoxSampleRate.Text) <= 0)
                    throw new Exception();
            }
            catch (Exception)
            {
                Sysout.FlashControl(this.comboBoxSampleRate);
                e.Cancel = true;
            }
        }
        void listViewChannelAlloc_BoolToggleComplete(object sender, EventArgs e)
        {
            InputSubsystemBase inputSS = DFController.Get().DFHardwareInputBlock.SSForName(this.adSelectorInput.SelectedAD);
            InputBlockChannel chan = null;

            // The selected row is mapped to a channel by walking MyChannels in order, so row
            // position must match channel position; for example row 2 gives the third channel.
            int selInd = this.listViewChannelAlloc.SelectedIndices[0];

            int count = 0;
            foreach (var r in inputSS.MyChannels())
            {
                chan = r;
                if (count == selInd)
                    break;
                count++;
            }

            // Flags are refused on unallocated channels and all three check cells are cleared.
            if (!chan.Allocated)
            {
                Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "Option cannot be selected for unallocated channel " + chan.FullDisplayName);
                ((EXBoolListViewSubItem)this.listViewChannelAlloc.SelectedItems[0].SubItems[3]).BoolValue = false;
                ((EXBoolListViewSubItem)this.listViewChannelAlloc.SelectedItems[0].SubItems[4]).BoolValue = false;
                ((EXBoolListViewSubItem)this.listViewChannelAlloc.SelectedItems[0].SubItems[5]).BoolValue = false;
            }
            else
            {
                // Setters run in order, so if LineNoiseReject throws, AcCouple is already set and
                // MotionArtifactSupress is left unchanged.
                try
                {
                    chan.AcCouple = ((EXBoolListViewSubItem)this.listViewChannelAlloc.SelectedItems[0].SubItems[3]).BoolValue;
                    chan.LineNoiseReject = ((EXBoolListViewSubItem)this.listViewChannelAlloc.SelectedItems[0].SubItems[4]).BoolValue;
                    chan.MotionArtifactSupress = ((EXBoolListViewSubItem)this.listViewChannelAlloc.SelectedItems[0].SubItems[5]).BoolValue;
                }
                catch (NotSupportedException ex)
                {
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "Error: " + ex.Message);
                }
            }

            // Rebuilding from the model makes the checkboxes show what the channels actually
            // accepted.
            adSelectorInput_SelectedIndexChanged(this, new EventArgs());
        }
        void listViewChannelAlloc_EditComplete(object sender, EventArgs e)
        {
            InputSubsystemBase inputSubSys = DFController.Get().DFHardwareInputBlock.SSForName(this.adSelectorInput.SelectedAD);
            InputBlockChannel chan = null;

            // sender is the edited sub-item; its row index is found by searching each row's
            // sub-items.
            int selInd = -1;
            for (int i = 0; i < this.listViewChannelAlloc.Items.Count; i++ )
            {
                if (this.listViewChannelAlloc.Items[i].SubItems.Contains((ListViewItem.ListViewSubItem)sender))
                {
                    selInd = i;
                    break;
                }
            }

            int count = 0;
            foreach (var r in inputSubSys.MyChannels())
            {
                chan = r;
                if (count == selInd)
                    break;
                count++;
            }
            double gainRes;
            // Parsed with the current culture; on failure the gain keeps its old value.
            if (double.TryParse(((EXListViewSubItem)sender).Text, out gainRes))
            {
                chan.ExternalGain = gainRes;
            }
            else
            {
                Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "Gain for " + chan.FullDisplayName + " must be a floating point number");
            }

            adSelectorInput_SelectedIndexChanged(this, new EventArgs());
        }

        /// <summary>
        /// Applies to every channel of the selected subsystem, allocated or not, then rebuilds the
        /// list.
        /// </summary>
        private void allFiltersOffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var chan in DFController.Get().DFHardwareInputBlock.SSForName(this.adSelectorInput.SelectedAD).MyChannels())
            {
                chan.AcCouple = false;
                chan.LineNoiseReject = false;
                chan.MotionArtifactSupress = false;
            }
            adSelectorInput_SelectedIndexChanged(this, new EventArgs());
        }
        private void aCCouplingOffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var chan in DFController.Get().DFHardwareInputBlock.SSForName(this.adSelectorInput.SelectedAD).MyChannels())
            {
                chan.AcCouple = false;
            }
            adSelectorInput_SelectedIndexChanged(this, new EventArgs());
        }
        private void noiseRejectionOffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var chan in DFController.Get().DFHardwareInputBlock.SSForName(this.adSelectorInput.SelectedAD).MyChannels())
            {
                chan.LineNoiseReject = false;
            }
            adSelectorInput_SelectedIndexChanged(this, new EventArgs());
        }
        private void allMotionArtifactSuppressionOffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var chan in DFController.Get().DFHardwareInputBlock.SSForName(this.adSelectorInput.SelectedAD).MyChannels())
            {
                chan.MotionArtifactSupress = false;
            }
            adSelectorInput_SelectedIndexChanged(this, new EventArgs());
        }
        private void listViewChannelAlloc_MouseClick(object sender, MouseEventArgs e)
        {
            // The context menu opens only on a right click, at the click point relative to the
            // list.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                this.contextMenuStrip1.Show(this.listViewChannelAlloc, e.Location);
            }
        }
        #endregion
    }
}
