/*
 * A settings editor for one PDaqTaskSettings object, shown as a user control with three tabs.
 * SetFirstTab must be called before any interaction: it stores the settings, loads every control
 * from them, and hosts the caller's own settings control on the first tab. After that each change
 * handler writes its control's value straight back into mSettings, so there is no separate save
 * step. The Prompting tab edits PromptList, which is kept sorted by time so that a list box index
 * is also a PromptList index. When fields are filled from a prompt, their change handlers are
 * detached first so that loading does not write back into it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using DF;
using UIHelpers;



using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Devices;


namespace PDaqTest.PDaqUI
{
    // Contains a tabbed full-screen editor for settings.
    public partial class TabbedSettingsContainer : UserControl
    {
        /// <summary>
        /// Win32 edit-control message that sets the grey placeholder text shown while the box is
        /// empty and unfocused.
        /// </summary>
        private const uint EM_SETCUEBANNER = 0x1501;

        private PDaqTaskSettings mSettings = null;

        public TabbedSettingsContainer()
        {
            // Reading textBoxPromptSound.Handle below creates the window handle, which the message
            // needs.
            InitializeComponent();
            // Putting text in designer messed up rendering of this control.
            Utilities.Utilities.SendMessageStr(textBoxPromptSound.Handle, EM_SETCUEBANNER, 0, "Double-click to select an audio file");
        }

        // Add control parameter specific to a derived class, put common parameters on this page.
        public void SetFirstTab(Control inTaskSettingsCtrl, PDaqTaskSettings inSettings)
        {
            // The settings must be stored before UpdateUIFromSettings, since setting control
            // values fires handlers that write into mSettings.
            mSettings = inSettings;
            UpdateUIFromSettings();
            // The size is captured before the hosted control is added, so the result depends only
            // on the designer size and the hosted control's size.
            Size containerSize = ultraTabControl1.Size;
            ultraTabPageControl1.Controls.Add(inTaskSettingsCtrl);
            Utilities.Utilities.AttachCenteringEvents(inTaskSettingsCtrl);
            // The tab control grows but never shrinks. For example, with the 486x229 designer
            // size, a 500x300 hosted control gives Max(486, 610) by Max(229, 310), which is
            // 610x310. A 200x100 control leaves the size at 486x229.
            ultraTabControl1.Size = new Size(Math.Max(containerSize.Width, inTaskSettingsCtrl.Width + 100 + 10), Math.Max(containerSize.Height, inTaskSettingsCtrl.Height + 10));
            // The container takes the same size as the tab control, so the tab control fills it.
            this.Size = new Size(Math.Max(containerSize.Width, inTaskSettingsCtrl.Width + 100 + 10), Math.Max(containerSize.Height, inTaskSettingsCtrl.Height + 10));
        }

        /// <summary>
        /// Loads every General and Prompting control from mSettings. Many of these assignments fire
        /// the attached change handlers, which write the same values back.
        /// </summary>
        private void UpdateUIFromSettings()
        {
            // General settings
            {
                // NumericUpDown throws ArgumentOutOfRangeException for values outside its range,
                // so NumReps must lie between 1 and 1000 here.
                this.numericUpDownReps.Value = mSettings.NumReps;
                this.checkBoxStartAcq.Checked = mSettings.StartAcqImmediately;
                this.checkBoxContinue.Checked = mSettings.ContinueToNextTaskAuto;
                // The cast drops any fraction. The value must lie between 0 and 1000.
                this.numericUpDownStartDelay.Value = (int)mSettings.StartDelaySec;
                // Both lists are rebuilt from scratch, so calling this again does not leave stale
                // provider names behind.
                this.comboBoxStartTrig.Items.Clear();
                this.comboBoxStopTrig.Items.Clear();
                // A subsystem may offer a start trigger, a stop trigger, both or neither. Names
                // are listed in subsystem order, and duplicates are not removed.
                foreach (InputSubsystemBase dfInput in DF.DFController.Get().DFHardwareInputBlock.SubsystemList)
                {
                    IStartTriggerProvider trigProvider = dfInput as IStartTriggerProvider;
                    IStopTriggerProvider stopProvider = dfInput as IStopTriggerProvider;
                    if (trigProvider != null)
                    {
                        this.comboBoxStartTrig.Items.Add(trigProvider.StartTriggerProviderName());
                    }
                    if (stopProvider != null)
                    {
                        this.comboBoxStopTrig.Items.Add(stopProvider.StopTriggerProviderName());
                    }
                }
                // Must set after combo is populated to avoid assigning reference to item that
                // doesn't exist, which would crash program.
                this.comboBoxStartTrig.SelectedItem = mSettings.StartTriggerProvider;
                // The saved setting is a provider name. Selection works only if that name matches
                // a listed string.
                this.comboBoxStopTrig.SelectedItem = mSettings.StopTriggerProvider;
                // If it's not found, select the first item in the combo.
                if (this.comboBoxStartTrig.SelectedIndex == -1 && this.comboBoxStartTrig.Items.Count > 0)
                {
                    // This fires comboBoxStartTrig_SelectedIndexChanged, but that handler stores
                    // nothing while the start checkbox is unchecked.
                    this.comboBoxStartTrig.SelectedIndex = 0;
                }
                if (this.comboBoxStopTrig.SelectedIndex == -1 && this.comboBoxStopTrig.Items.Count > 0)
                {
                    this.comboBoxStopTrig.SelectedIndex = 0;
                }
                // A null provider means no trigger. If the checkbox goes from unchecked to checked
                // here, its handler stores the combo's current item. A saved name that is not in
                // the list is then replaced by the first listed provider.
                this.checkBoxStartTrig.Checked = (mSettings.StartTriggerProvider != null);
                this.checkBoxStopTrig.Checked = (mSettings.StopTriggerProvider != null);
                this.checkBoxCountdown.Checked = mSettings.CountdownAfterStop;
                this.textBoxCountdown.Enabled = mSettings.CountdownAfterStop;
                // TimeSpan prints as hh:mm:ss, for example 00:01:30 for ninety seconds.
                // textBoxCountdown_Validating accepts that format.
                this.textBoxCountdown.Text = mSettings.CountdownAfterStopTime.ToString();
            }

            checkBoxUseDefaultPrompt.Checked = mSettings.UseDefaultPrompts;

            PopulatePromptListBox();
        }

        #region General Parameters

        private void numericUpDownReps_ValueChanged(object sender, EventArgs e)
        {
            // The control's range is 1 to 1000, so NumReps is always at least one when set from
            // here.
            mSettings.NumReps = (int)this.numericUpDownReps.Value;
        }

        private void checkBoxStartAcq_CheckedChanged(object sender, EventArgs e)
        {
            mSettings.StartAcqImmediately = this.checkBoxStartAcq.Checked;
        }

        private void checkBoxContinue_CheckedChanged(object sender, EventArgs e)
        {
            mSettings.ContinueToNextTaskAuto = this.checkBoxContinue.Checked;
        }

        private void numericUpDownStartDelay_ValueChanged(object sender, EventArgs e)
        {
            // The control has no decimal places set, so the cast keeps the whole value, which lies
            // between 0 and 1000.
            mSettings.StartDelaySec = (int)this.numericUpDownStartDelay.Value;
        }

        private void checkBoxStartTrig_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box stores the combo's current item, which is null if the combo is
            // empty. Unchecking stores null, the value UpdateUIFromSettings reads as "no start
            // trigger".
            if (checkBoxStartTrig.Checked == true)
            {
                this.comboBoxStartTrig.Enabled = true;
                mSettings.StartTriggerProvider = (string)this.comboBoxStartTrig.SelectedItem;
            }
            else
            {
                this.comboBoxStartTrig.Enabled = false;
                mSettings.StartTriggerProvider = null;
            }
        }

        private void checkBoxStopTrig_CheckedChanged(object sender, EventArgs e)
        {
            // This mirrors the start-trigger handler: null in StopTriggerProvider means the stop
            // trigger is off.
            if (this.checkBoxStopTrig.Checked == true)
            {
                this.comboBoxStopTrig.Enabled = true;
                mSettings.StopTriggerProvider = (string)this.comboBoxStopTrig.SelectedItem;
            }
            else
            {
                this.comboBoxStopTrig.Enabled = false;
                mSettings.StopTriggerProvider = null;
            }
        }

        private void comboBoxStartTrig_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new choice is stored only while the trigger is enabled, so an unchecked trigger
            // keeps its null.
            if (this.checkBoxStartTrig.Checked == true)
            {
                mSettings.StartTriggerProvider = (string)this.comboBoxStartTrig.SelectedItem;
            }
        }

        private void comboBoxStopTrig_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.checkBoxStopTrig.Checked == true)
            {
                mSettings.StopTriggerProvider = (string)this.comboBoxStopTrig.SelectedItem;
            }
        }

        private void checkBoxCountdown_CheckedChanged(object sender, EventArgs e)
        {
            // The duration box is editable only while the countdown is on. The stored duration is
            // kept when it is switched off.
            mSettings.CountdownAfterStop = checkBoxCountdown.Checked;
            textBoxCountdown.Enabled = mSettings.CountdownAfterStop;
        }

        /// <summary>
        /// A plain integer is read as seconds; anything else goes to TimeSpan.Parse. For example,
        /// "90" becomes 00:01:30 and "1:30:00" becomes 01:30:00.
        /// </summary>
        private void textBoxCountdown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Validation statement
            try
            {
                int seconds;
                if (!int.TryParse(textBoxCountdown.Text, out seconds))
                {
                    mSettings.CountdownAfterStopTime = TimeSpan.Parse(textBoxCountdown.Text);
                }
                else
                {
                    mSettings.CountdownAfterStopTime = new TimeSpan(0, 0, seconds);
                }
                // The box is rewritten in canonical form, so "90" is shown afterwards as 00:01:30.
                textBoxCountdown.Text = mSettings.CountdownAfterStopTime.ToString();
            }
            catch (Exception)
            {
                // Text that TimeSpan.Parse rejects lands here. Setting Cancel keeps focus in the
                // box, and the stored duration stays unchanged.
                Base.Sysout.FlashControl(textBoxCountdown);
                e.Cancel = true;
            }
        }
        #endregion

        #region Prompting

        /// <summary>
        /// Rebuilds the prompt list box from PromptList and creates an empty list if there is none.
        /// Every caller that changes the list's membership comes through here, so the list stays in
        /// time order.
        /// </summary>
        private void PopulatePromptListBox()
        {
            this.listBoxPrompts.Items.Clear();
            if (mSettings.PromptList == null)
            {
                mSettings.PromptList = new PDaqPromptInfoList();
            }
            // Sorting keeps the list box index equal to the PromptList index, which every prompt
            // handler relies on.
            mSettings.PromptList.Sort((a, b) =>
            {
                if (a.TimeSec == b.TimeSec)
                {
                    return 0;
                }
                // The sort is ascending by TimeSec. For example, comparing 5 with 3 returns 1, so
                // the prompt at 3 comes first.
                return (a.TimeSec > b.TimeSec ? 1 : -1);
            });
            foreach (PDaqPromptInfo promptInfo in mSettings.PromptList)
            {
                listBoxPrompts.Items.Add(promptInfo);
            }
            // As when the default prompts box is ticked, nothing is selected while the defaults are
            // used, so the detail fields stay disabled.
            if (listBoxPrompts.Items.Count > 0 && mSettings.UseDefaultPrompts == false)
            {
                this.listBoxPrompts.SelectedIndex = 0;
            }
            else
            {
                this.listBoxPrompts.SelectedIndex = -1;
            }
            // The handler is called directly because assigning the same index, such as -1 over -1,
            // does not raise the event, and the detail fields must still be refreshed.
            listBoxPrompts_SelectedIndexChanged(this, new EventArgs());     // Populate all the other fields.
        }

        // Items retain their reference, but must fire their ToString() method again.
        private void RefreshListBoxPrompt()
        {
            // This needs a selected item; with SelectedIndex at -1 the indexer throws. It also
            // assumes the list box holds exactly the PromptList entries, as PopulatePromptListBox
            // leaves it.
            PDaqPromptInfo selectedItem = (PDaqPromptInfo)listBoxPrompts.Items[this.listBoxPrompts.SelectedIndex];
            int windowSelIndex = -1;
            // Replacing items can change the selection. With the handler detached, that does not
            // reload the detail fields partway through an edit.
            this.listBoxPrompts.SelectedIndexChanged -= new System.EventHandler(this.listBoxPrompts_SelectedIndexChanged);
            for (int i = 0; i < mSettings.PromptList.Count; i++)
            {
                // Assigning an item back into its slot makes the list box redraw its text from
                // ToString. The list is not re-sorted here, so a changed time only moves the
                // prompt the next time PopulatePromptListBox runs.
                listBoxPrompts.Items[i] = mSettings.PromptList[i];
                // The selection is matched by reference, not by value, so a copied prompt with the
                // same text is not mistaken for it.
                if (selectedItem == listBoxPrompts.Items[i])
                {
                    windowSelIndex = i;
                }
            }
            if (windowSelIndex != -1)
            {
                listBoxPrompts.SelectedIndex = windowSelIndex;
            }
            this.listBoxPrompts.SelectedIndexChanged += new System.EventHandler(this.listBoxPrompts_SelectedIndexChanged);
        }

        private void checkBoxUseDefaultPrompt_CheckedChanged(object sender, EventArgs e)
        {
            // With defaults on, the selection is cleared and the editing controls are disabled.
            // With defaults off, the first prompt, if there is one, is selected.
            mSettings.UseDefaultPrompts = checkBoxUseDefaultPrompt.Checked;
            // This can raise SelectedIndexChanged on its own. The explicit call at the end also
            // covers the case where the index does not change.
            listBoxPrompts.SelectedIndex = ((mSettings.UseDefaultPrompts == false && mSettings.PromptList.Count > 0) ? 0 : -1);
            listBoxPrompts.Enabled = !mSettings.UseDefaultPrompts;
            buttonAddPrompt.Enabled = !mSettings.UseDefaultPrompts;
            buttonDelPrompt.Enabled = !mSettings.UseDefaultPrompts;
            buttonCopyPrompt.Enabled = !mSettings.UseDefaultPrompts;
            numericUpDownPromptTime.Enabled = !mSettings.UseDefaultPrompts;
            checkableGroupBoxSound.Enabled = !mSettings.UseDefaultPrompts;
            // This also sets the enabled state of the text boxes, time box and sound group from
            // the new selection.
            listBoxPrompts_SelectedIndexChanged(this, new EventArgs());
        }

        private void buttonAddPrompt_Click(object sender, EventArgs e)
        {
            PDaqPromptInfo newPrompt = new PDaqPromptInfo();
            // The new prompt is placed one second after the latest existing one, e.g. prompts at 3
            // and 7 give 8; with an empty list it lands at 1. It goes no later than the time box's
            // maximum, which rejects a larger value.
            float lastTimeSec = 0;
            foreach (PDaqPromptInfo pInfo in mSettings.PromptList)
            {
                lastTimeSec = Math.Max(lastTimeSec, pInfo.TimeSec);
            }
            // The float cast matters because the control's Maximum is a decimal of 36000.
            newPrompt.TimeSec = Math.Min(lastTimeSec + 1, (float)numericUpDownPromptTime.Maximum);
            mSettings.PromptList.Add(newPrompt);
            // Repopulating re-sorts the list, selects the first prompt rather than the new one,
            // and refreshes the fields.
            PopulatePromptListBox();
        }

        private void buttonDelPrompt_Click(object sender, EventArgs e)
        {
            if (listBoxPrompts.SelectedIndex == -1)
            {
                return;
            }
            // The list box shows the prompts in time order, the order PromptList's indexer and
            // RemoveAt use.
            mSettings.PromptList.RemoveAt(listBoxPrompts.SelectedIndex);
            PopulatePromptListBox();
        }

        private void buttonCopyPrompt_Click(object sender, EventArgs e)
        {
            if (listBoxPrompts.SelectedIndex == -1)
            {
                return;
            }
            PDaqPromptInfo origPrompt = (PDaqPromptInfo)listBoxPrompts.Items[listBoxPrompts.SelectedIndex];
            // The copy has the same time as the original, so after sorting it sits among the
            // prompts with that time.
            PDaqPromptInfo newPrompt = Utilities.Utilities.Clone<PDaqPromptInfo>(origPrompt);
            mSettings.PromptList.Add(newPrompt);
            PopulatePromptListBox();
        }

        /// <summary>
        /// Fills the detail fields from the selected prompt, or disables them when nothing is
        /// selected. The handlers are detached while this runs, so loading does not write to the
        /// prompt.
        /// </summary>
        private void listBoxPrompts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Turn off the fields if nothing is selected in the list box.
            bool showProperties = listBoxPrompts.SelectedIndex != -1;
            textBoxOpPrompt.Enabled = showProperties;
            textBoxSubPrompt.Enabled = showProperties;
            numericUpDownPromptTime.Enabled = showProperties;
            checkableGroupBoxSound.Enabled = showProperties;
            if (showProperties == false)
                return;
            // Avoid unintended edits owing to changing of fields based on loaded values (below).
            // Possibly stupid because I'm writing a temporary value and restoring it...glass is half full :)
            this.checkableGroupBoxSound.CheckedChanged -= new System.EventHandler(this.checkableGroupBoxSound_CheckedChanged);
            this.textBoxOpPrompt.TextChanged -= new System.EventHandler(this.textBoxOpPrompt_TextChanged);
            this.textBoxSubPrompt.TextChanged -= new System.EventHandler(this.textBoxSubPrompt_TextChanged);
            this.radioButtonPlayFile.CheckedChanged -= new System.EventHandler(this.radioButtonPlayFile_CheckedChanged);
            this.radioButtonTTS.CheckedChanged -= new System.EventHandler(this.radioButtonTTS_CheckedChanged);
            this.radioButtonBeep.CheckedChanged -= new System.EventHandler(this.radioButtonBeep_CheckedChanged);
            this.numericUpDownPromptTime.ValueChanged -= new System.EventHandler(this.numericUpDownPromptTime_ValueChanged);
            // These defaults are the starting point for the branches below: sound off and the TTS
            // radio chosen. Each branch changes only what its case needs.
            checkableGroupBoxSound.Checked = false;
            radioButtonTTS.Checked = true;
            PDaqPromptInfo promptInfo = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            textBoxOpPrompt.Text = promptInfo.OperatorPromptText;
            textBoxSubPrompt.Text = promptInfo.SubjectPromptText;
            // Three cases: no file and no beep leaves sound off, a beep with no file selects Beep,
            // and any file path, even the empty one set by choosing Play File, selects Play File.
            if (promptInfo.AudioFile == null && promptInfo.UseBeep == false)
            {
                radioButtonPlayFile.Checked = false;
                textBoxPromptSound.Enabled = false;
                textBoxPromptSound.Text = "";
                radioButtonBeep.Checked = false;
            }
            else if (promptInfo.AudioFile == null && promptInfo.UseBeep)
            {
                checkableGroupBoxSound.Checked = true;
                radioButtonBeep.Checked = true;
                radioButtonPlayFile.Checked = false;
                textBoxPromptSound.Enabled = false;
                textBoxPromptSound.Text = "";
            }
            else
            {
                checkableGroupBoxSound.Checked = true;
                radioButtonPlayFile.Checked = true;
                textBoxPromptSound.Enabled = true;
                textBoxPromptSound.Text = promptInfo.AudioFile;
            }
            // UseTTS wins over the cases above. Checking the TTS radio unchecks the other radios
            // in the same group box.
            if (promptInfo.UseTTS)
            {
                checkableGroupBoxSound.Checked = true;
                radioButtonTTS.Checked = true;
            }
            // TimeSec is truncated to whole seconds for display. It must lie within the box's 0 to
            // 36000 range, or setting Value throws.
            numericUpDownPromptTime.Value = (int)promptInfo.TimeSec;
            // Re-attachment is skipped when nothing is selected, because the method returns early
            // before detaching.
            this.checkableGroupBoxSound.CheckedChanged += new System.EventHandler(this.checkableGroupBoxSound_CheckedChanged);
            this.textBoxOpPrompt.TextChanged += new System.EventHandler(this.textBoxOpPrompt_TextChanged);
            this.textBoxSubPrompt.TextChanged += new System.EventHandler(this.textBoxSubPrompt_TextChanged);
            this.radioButtonPlayFile.CheckedChanged += new System.EventHandler(this.radioButtonPlayFile_CheckedChanged);
            this.radioButtonTTS.CheckedChanged += new System.EventHandler(this.radioButtonTTS_CheckedChanged);
            this.radioButtonBeep.CheckedChanged += new System.EventHandler(this.radioButtonBeep_CheckedChanged);
            this.numericUpDownPromptTime.ValueChanged += new System.EventHandler(this.numericUpDownPromptTime_ValueChanged);
        }

        // A bit messy because the prompt already has states stored.
        // If the wrong thing is selected initially, the right thing can't undo.
        private void checkableGroupBoxSound_CheckedChanged(object sender, EventArgs e)
        {
            // This needs a selected prompt; the group box is disabled when there is none.
            PDaqPromptInfo promptInfo = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            if (checkableGroupBoxSound.Checked == true)
            {
                // If nothing was previously selected, make this TTS.
                if (promptInfo.AudioFile == null && promptInfo.UseTTS == false)
                {
                    // The handlers are attached here, so checking the radio can fire the TTS and
                    // Beep radio handlers, which write to the prompt as well.
                    radioButtonTTS.Checked = true;
                    promptInfo.AudioFile = null;
                    promptInfo.UseTTS = true;
                    textBoxPromptSound.Enabled = false;
                }
            }
            else
            {
                // Order matters: checking the TTS radio can fire its handler, which sets UseTTS to
                // true. The false below is written afterwards so that it is the value that stays.
                radioButtonTTS.Checked = true;
                promptInfo.AudioFile = null;
                promptInfo.UseTTS = false;
            }
            RefreshListBoxPrompt();
        }

        private void textBoxOpPrompt_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke writes to the prompt and redraws its entry in the list.
            mSettings.PromptList[listBoxPrompts.SelectedIndex].OperatorPromptText = textBoxOpPrompt.Text;
            RefreshListBoxPrompt();
        }

        private void textBoxSubPrompt_TextChanged(object sender, EventArgs e)
        {
            mSettings.PromptList[listBoxPrompts.SelectedIndex].SubjectPromptText = textBoxSubPrompt.Text;
            RefreshListBoxPrompt();
        }

        private void numericUpDownPromptTime_ValueChanged(object sender, EventArgs e)
        {
            // The new time takes effect at once, but the prompt's place in the list changes only
            // when the list is next repopulated.
            mSettings.PromptList[listBoxPrompts.SelectedIndex].TimeSec = (int)numericUpDownPromptTime.Value;
            RefreshListBoxPrompt();
        }

        private void radioButtonPlayFile_CheckedChanged(object sender, EventArgs e)
        {
            PDaqPromptInfo promptInfo = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            if (radioButtonPlayFile.Checked == true)
            {
                // An empty string, unlike null, marks "play a file" with no file chosen yet. The
                // loader and buttonPlaySound both treat a non-null AudioFile as file mode.
                promptInfo.AudioFile = "";
                promptInfo.UseTTS = false;
                promptInfo.UseBeep = false;
                textBoxPromptSound.Enabled = true;
                // No further action, enforce that someone double-clicks the file dialog to pick the file.
            }
            else
            {
                // Leaving file mode clears the path, so switching away and back requires picking
                // the file again.
                promptInfo.AudioFile = null;
                textBoxPromptSound.Enabled = false;
            }
            RefreshListBoxPrompt();
        }

        private void radioButtonTTS_CheckedChanged(object sender, EventArgs e)
        {
            PDaqPromptInfo promptInfo = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            if (radioButtonTTS.Checked == true)
            {
                promptInfo.AudioFile = null;
                promptInfo.UseTTS = true;
                promptInfo.UseBeep = false;
                textBoxPromptSound.Enabled = false;
            }
            else
            {
                // Only this prompt's own flag is cleared. The radio that became checked sets its
                // own state in its own handler.
                promptInfo.UseTTS = false;
            }
            RefreshListBoxPrompt();
        }

        private void radioButtonBeep_CheckedChanged(object sender, EventArgs e)
        {
            PDaqPromptInfo promptInfo = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            if (radioButtonBeep.Checked == true)
            {
                promptInfo.AudioFile = null;
                promptInfo.UseTTS = false;
                promptInfo.UseBeep = true;
                textBoxPromptSound.Enabled = false;
            }
            else
            {
                promptInfo.UseBeep = false;
            }
            RefreshListBoxPrompt();
        }

        private void textBoxPromptSound_DoubleClick(object sender, EventArgs e)
        {
            // The box is disabled unless Play File is chosen, so no file can be picked for a TTS
            // or beep prompt.
            if (textBoxPromptSound.Enabled == false)
            {
                return;
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                mSettings.PromptList[listBoxPrompts.SelectedIndex].AudioFile = openFileDialog1.FileName;
                // AudioFile is already set. Detaching only avoids a redundant pass through the
                // handler that copies AudioFile back into the box.
                this.textBoxPromptSound.TextChanged -= new System.EventHandler(this.textBoxPromptSound_TextChanged);
                textBoxPromptSound.Text = openFileDialog1.FileName;
                this.textBoxPromptSound.TextChanged += new System.EventHandler(this.textBoxPromptSound_TextChanged);
            }
        }

        private void textBoxPromptSound_TextChanged(object sender, EventArgs e)
        {
            // The box only mirrors the stored path, so typed text is replaced by AudioFile, or by
            // an empty string when there is none.
            PDaqPromptInfo promptInfo = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            if (promptInfo.AudioFile == null)
            {
                textBoxPromptSound.Text = "";
            }
            else
            {
                textBoxPromptSound.Text = promptInfo.AudioFile;
            }
        }

        private void buttonPlaySound_Click(object sender, EventArgs e)
        {
            // Each enabled kind plays: TTS speaks the subject text, a beep plays the Exclamation
            // system sound, and any non-null file is played in the background.
            PDaqPromptInfo promptInfo = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            if (promptInfo.UseTTS == true)
            {
                TextToSpeech.Get().SpeakText(promptInfo.SubjectPromptText);
            }
            if (promptInfo.UseBeep == true)
            {
                System.Media.SystemSounds.Exclamation.Play();
            }
            if (promptInfo.AudioFile != null)
            {
                try
                {
                    Audio audio = new Audio();
                    audio.Play(promptInfo.AudioFile, AudioPlayMode.Background);
                }
                catch (Exception ex)
                {
                    // A failed file playback is shown to the user as a speech-error message
                    // instead of propagating out of the click handler.
                    Base.Sysout.Get().DisplayUserMessage(Base.EMessageSeverity.SpeechError, "Can't play sound: " + ex.Message);
                }
            }

        }
        #endregion

	}
}
