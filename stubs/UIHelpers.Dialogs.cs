// Stand-in for the host's UIHelpers library: plain Windows Forms replacements for its controls and dialogs.
// This file: the dialogs. Each is a real Form with OK/Cancel buttons; ShowDialog returns DialogResult.OK or Cancel,
// and every value the caller reads back is a settable property, so a test can fill it in and close the dialog.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Base;

namespace UIHelpers
{
    /// <summary>Builds the common frame of the dialogs: a form with a two-column table and a row of buttons.</summary>
    internal static class DialogParts
    {
        /// <summary>Makes form a fixed dialog with an OK button (and a Cancel button unless cancelText is null); returns the table for its contents.</summary>
        internal static TableLayoutPanel Prepare(Form form, string title, int width, int height, string okText, string cancelText)
        {
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.ClientSize = new Size(width, height);

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoScroll = true, Name = "tableLayoutPanelContents" };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6), Name = "flowLayoutPanelButtons" };
            if (cancelText != null)
            {
                Button cancel = new Button { Text = cancelText, DialogResult = DialogResult.Cancel, Name = "buttonCancel" };
                buttons.Controls.Add(cancel);
                form.CancelButton = cancel;
            }
            Button ok = new Button { Text = okText, DialogResult = DialogResult.OK, Name = "buttonOK" };
            buttons.Controls.Add(ok);
            form.AcceptButton = ok;

            // The Fill table goes in first so that the bottom row is docked before it.
            form.Controls.Add(table);
            form.Controls.Add(buttons);
            return table;
        }

        /// <summary>Adds a row: a caption on the left, the control on the right.</summary>
        internal static T AddRow<T>(TableLayoutPanel table, string caption, T control) where T : Control
        {
            int row = table.RowCount++;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 3, 3) }, 0, row);
            control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            table.Controls.Add(control, 1, row);
            return control;
        }

        /// <summary>Adds a row that spans both columns.</summary>
        internal static T AddWide<T>(TableLayoutPanel table, T control) where T : Control
        {
            int row = table.RowCount++;
            table.Controls.Add(control, 0, row);
            table.SetColumnSpan(control, 2);
            return control;
        }

        /// <summary>A label that wraps inside the dialog's width.</summary>
        internal static Label WrappingLabel(string text, int width)
        {
            return new Label { Text = text ?? "", AutoSize = true, MaximumSize = new Size(width, 0), Margin = new Padding(3, 3, 3, 8) };
        }

        internal static string PersonText(PersonRecord person)
        {
            return person == null ? "(none)" : person.ToString();
        }
    }

    /// <summary>Asks for one line of text.</summary>
    public class DialogGetOneLine : Form
    {
        readonly TextBox mTextBox;

        public DialogGetOneLine(string title, string prompt, string initialText)
        {
            TableLayoutPanel table = DialogParts.Prepare(this, title, 380, 140, "OK", "Cancel");
            DialogParts.AddWide(table, DialogParts.WrappingLabel(prompt, 350));
            mTextBox = DialogParts.AddWide(table, new TextBox { Text = initialText ?? "", Name = "textBoxOneLine", Dock = DockStyle.Fill });
        }

        public string OneLineText
        {
            get { return mTextBox.Text; }
            set { mTextBox.Text = value; }
        }
    }

    /// <summary>
    /// Asks for the name of a new test run and the folders for its sample data and audio/video data; shows the
    /// configuration and project it is for. The subject and operator are those passed in; in a quick run the user
    /// may pick others (or type a new name) in two person selectors.
    /// </summary>
    public class DialogGetTestRunName : Form
    {
        readonly TextBox mRunName;
        readonly Label mSubjectLabel;
        readonly Label mOperatorLabel;
        readonly UserSelector mSubjectSelector;
        readonly UserSelector mOperatorSelector;
        readonly TextBox mSampleDataPath;
        readonly TextBox mAVDataPath;
        PersonRecord mSubject;
        PersonRecord mOperator;

        public DialogGetTestRunName(string runName, string configName, string projectName, PersonRecord subject, PersonRecord operatorPerson, bool isQuickRun)
        {
            TableLayoutPanel table = DialogParts.Prepare(this, isQuickRun ? "Quick Run" : "New Test Run", 440, 260, "Start", "Cancel");
            mRunName = DialogParts.AddRow(table, "Run name", new TextBox { Text = runName ?? "", Name = "textBoxRunName" });
            DialogParts.AddRow(table, "Configuration", new Label { Text = configName ?? "", AutoSize = true });
            DialogParts.AddRow(table, "Project", new Label { Text = projectName ?? "", AutoSize = true });
            if (isQuickRun)
            {
                mSubjectSelector = DialogParts.AddRow(table, "Subject", new UserSelector { Name = "userSelectorSubject" });
                mOperatorSelector = DialogParts.AddRow(table, "Operator", new UserSelector { Name = "userSelectorOperator" });
            }
            else
            {
                mSubjectLabel = DialogParts.AddRow(table, "Subject", new Label { AutoSize = true, Name = "labelSubject" });
                mOperatorLabel = DialogParts.AddRow(table, "Operator", new Label { AutoSize = true, Name = "labelOperator" });
            }
            mSampleDataPath = DialogParts.AddRow(table, "Sample data folder", new TextBox { Name = "textBoxSampleDataPath" });
            mAVDataPath = DialogParts.AddRow(table, "Audio/video folder", new TextBox { Name = "textBoxAVDataPath" });
            SelectedSubject = subject;
            SelectedOperator = operatorPerson;
        }

        public string TestRunName
        {
            get { return mRunName.Text; }
            set { mRunName.Text = value; }
        }

        public PersonRecord SelectedSubject
        {
            get { return mSubjectSelector != null ? mSubjectSelector.SelectedUser : mSubject; }
            set
            {
                mSubject = value;
                if (mSubjectSelector != null)
                    mSubjectSelector.SelectedUser = value;
                else
                    mSubjectLabel.Text = DialogParts.PersonText(value);
            }
        }

        public PersonRecord SelectedOperator
        {
            get { return mOperatorSelector != null ? mOperatorSelector.SelectedUser : mOperator; }
            set
            {
                mOperator = value;
                if (mOperatorSelector != null)
                    mOperatorSelector.SelectedUser = value;
                else
                    mOperatorLabel.Text = DialogParts.PersonText(value);
            }
        }

        /// <summary>The text of the sample data folder box; empty when left blank.</summary>
        public string SelectedSampleDataPath
        {
            get { return mSampleDataPath.Text; }
            set { mSampleDataPath.Text = value; }
        }

        /// <summary>The text of the audio/video folder box; empty when left blank.</summary>
        public string SelectedAVDataPath
        {
            get { return mAVDataPath.Text; }
            set { mAVDataPath.Text = value; }
        }
    }

    /// <summary>Says why a configuration could not be loaded; OK (the "Retry" button) asks the caller to try again.</summary>
    public class UnableToLoadConfigDialog : Form
    {
        readonly TextBox mErrorBox;

        public UnableToLoadConfigDialog()
        {
            TableLayoutPanel table = DialogParts.Prepare(this, "Unable to Load Configuration", 420, 220, "Retry", "Cancel");
            DialogParts.AddWide(table, DialogParts.WrappingLabel("The configuration could not be loaded. Connect the hardware it needs and press Retry, or press Cancel.", 390));
            mErrorBox = DialogParts.AddWide(table, new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Height = 90, Dock = DockStyle.Fill, Name = "textBoxError" });
        }

        public string ErrorText
        {
            get { return mErrorBox.Text; }
            set { mErrorBox.Text = value; }
        }
    }

    /// <summary>Asks for a few lines of feedback. Nothing is sent anywhere; FeedbackText holds what was typed.</summary>
    public class FeedbackDialog : Form
    {
        readonly TextBox mFeedback;

        public FeedbackDialog(string prompt, string title)
        {
            TableLayoutPanel table = DialogParts.Prepare(this, title, 440, 260, "Send", "Cancel");
            DialogParts.AddWide(table, DialogParts.WrappingLabel(prompt, 410));
            mFeedback = DialogParts.AddWide(table, new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Height = 110, Dock = DockStyle.Fill, Name = "textBoxFeedback" });
        }

        public string FeedbackText
        {
            get { return mFeedback.Text; }
            set { mFeedback.Text = value; }
        }
    }

    /// <summary>
    /// Lists the channels of the sensor's input subsystem (marking those in use) with the sensor's first channel
    /// selected, and lets the user pick the channel the sensor should start on (SelectedChannel). OK moves the
    /// sensor there; where it doesn't fit, the reason is shown and the dialog stays open.
    /// </summary>
    public class ReassignChanDialog : Form
    {
        readonly ListBox mChannels;
        readonly DF.InputBlockChannel[] mChannelList;
        readonly DF.PipelineConfigurationCollection mPcc;
        readonly DF.SensorBase mSensor;

        public ReassignChanDialog(DF.PipelineConfigurationCollection pcc, DF.InputSubsystemBase subsystem, DF.SensorBase sensor)
        {
            mPcc = pcc;
            mSensor = sensor;
            TableLayoutPanel table = DialogParts.Prepare(this, "Reassign Channels", 400, 300, "OK", "Cancel");
            string sensorName = sensor == null ? "(none)" : (sensor.UserAssignedName ?? sensor.Name);
            string deviceName = subsystem == null ? "(none)" : subsystem.Name;
            DialogParts.AddWide(table, DialogParts.WrappingLabel("Choose the first channel for sensor \"" + sensorName + "\" on " + deviceName + ".", 370));

            mChannelList = subsystem == null || subsystem.MyChannels() == null ? new DF.InputBlockChannel[0] : subsystem.MyChannels().ToArray();
            DF.InputBlockChannel[] owned = sensor == null || sensor.OwnedCDPDs == null
                ? new DF.InputBlockChannel[0]
                : sensor.OwnedCDPDs.Where(d => d != null && d.IChan != null).Select(d => d.IChan).ToArray();
            mChannels = DialogParts.AddWide(table, new ListBox { Height = 170, Dock = DockStyle.Fill, Name = "listBoxChannels", IntegralHeight = false });
            foreach (DF.InputBlockChannel chan in mChannelList)
            {
                string text = chan.FullDisplayName ?? chan.Name ?? "";
                if (owned.Contains(chan))
                    text += "  (this sensor)";
                else if (chan.Allocated)
                    text += "  (in use)";
                mChannels.Items.Add(text);
            }
            if (owned.Length > 0)
                SelectedChannel = owned[0];
        }

        /// <summary>The channel chosen in the list, or null.</summary>
        public DF.InputBlockChannel SelectedChannel
        {
            get { return mChannels.SelectedIndex < 0 ? null : mChannelList[mChannels.SelectedIndex]; }
            set { mChannels.SelectedIndex = Array.IndexOf(mChannelList, value); }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && mPcc != null)
            {
                try
                {
                    mPcc.ReassignChannels(mSensor, SelectedChannel);
                }
                catch (InvalidOperationException ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// Asks for an MVC value and its offset as text (the caller parses them and asks again when neither parses).
    /// </summary>
    public class DialogGetMVC : Form
    {
        readonly TextBox mValue;
        readonly TextBox mOffset;

        /// <param name="replacingAcquired">true when the value typed replaces one acquired by the task; only the wording differs.</param>
        public DialogGetMVC(string taskName, string mvcValue, string mvcOffset, bool replacingAcquired, DF.SensorBase sensor)
        {
            TableLayoutPanel table = DialogParts.Prepare(this, "MVC: " + taskName, 360, 190, "OK", "Cancel");
            string prompt = replacingAcquired
                ? "Enter the MVC value and offset to use in place of the acquired ones."
                : "Enter the MVC value and offset for this task.";
            DialogParts.AddWide(table, DialogParts.WrappingLabel(prompt, 330));
            if (sensor != null)
                DialogParts.AddRow(table, "Sensor", new Label { Text = sensor.UserAssignedName ?? sensor.Name ?? "", AutoSize = true });
            mValue = DialogParts.AddRow(table, "MVC value", new TextBox { Text = mvcValue ?? "", Name = "textBoxMvcValue" });
            mOffset = DialogParts.AddRow(table, "Offset", new TextBox { Text = mvcOffset ?? "", Name = "textBoxMvcOffset" });
        }

        public string MvcValueText
        {
            get { return mValue.Text; }
            set { mValue.Text = value; }
        }

        public string MvcOffsetText
        {
            get { return mOffset.Text; }
            set { mOffset.Text = value; }
        }
    }

    /// <summary>A small window that counts CountdownTimeSec seconds down once shown, and closes itself at zero.</summary>
    public class DialogCountdown : Form
    {
        readonly Label mLabel;
        readonly Timer mTimer = new Timer { Interval = 1000 };
        int mRemaining;

        public DialogCountdown()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(220, 110);
            mLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(FontFamily.GenericSansSerif, 32f, FontStyle.Bold), Name = "labelCountdown" };
            Controls.Add(mLabel);
            mTimer.Tick += Timer_Tick;
        }

        public int CountdownTimeSec
        {
            get { return mRemaining; }
            set
            {
                mRemaining = Math.Max(0, value);
                mLabel.Text = mRemaining.ToString();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            mTimer.Start();
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            if (mRemaining > 0)
                CountdownTimeSec = mRemaining - 1;
            if (mRemaining == 0)
            {
                mTimer.Stop();
                Close();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            mTimer.Stop();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mTimer.Dispose();
                mLabel.Font.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Waits the start delay, showing the seconds left, then closes with OK. Its Abort button closes it at once
    /// with Cancel and sets Aborted.
    /// </summary>
    public class StartWaitDialog : Form
    {
        readonly float mDelaySec;
        readonly Label mLabel;
        readonly Font mFont;
        readonly Timer mTimer = new Timer { Interval = 100 };
        readonly Stopwatch mWatch = new Stopwatch();

        public StartWaitDialog(float delaySec, Font font)
        {
            mDelaySec = delaySec;
            // The caller disposes its font right after ShowDialog; keep a copy of our own.
            mFont = font == null ? new Font(FontFamily.GenericSansSerif, 24f, FontStyle.Bold) : (Font)font.Clone();
            TableLayoutPanel table = DialogParts.Prepare(this, "Starting...", 360, 170, "Start now", "Abort");
            CancelButton.DialogResult = DialogResult.None;
            ((Button)CancelButton).Click += (s, e) => { Aborted = true; DialogResult = DialogResult.Cancel; };
            mLabel = DialogParts.AddWide(table, new Label { Dock = DockStyle.Fill, Height = 90, TextAlign = ContentAlignment.MiddleCenter, Font = mFont, Name = "labelWait" });
            ShowRemaining(delaySec);
            mTimer.Tick += Timer_Tick;
        }

        public bool Aborted { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            mWatch.Restart();
            mTimer.Start();
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            double left = mDelaySec - mWatch.Elapsed.TotalSeconds;
            ShowRemaining(left);
            if (left <= 0)
            {
                mTimer.Stop();
                DialogResult = DialogResult.OK;
            }
        }

        void ShowRemaining(double seconds)
        {
            mLabel.Text = "Starting in " + Math.Max(0, (int)Math.Ceiling(seconds)) + " s";
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            mTimer.Stop();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mTimer.Dispose();
                mFont.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
