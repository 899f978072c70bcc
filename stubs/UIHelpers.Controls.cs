// Stand-in for the host's UIHelpers library: plain Windows Forms replacements for its controls and dialogs.
// This file: the small controls (A/D device selector, two-line combo box, group box with a radio button in its
// title, countdown label, button with a large and a detail text, information icon, device test panel).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UIHelpers
{
    /// <summary>
    /// A drop-down list of the analog input subsystems of the hardware input block, by name. Setting SelectedAD
    /// selects that name (adding it to the list if the hardware does not have it) and raises SelectedIndexChanged,
    /// as does a choice by the user.
    /// </summary>
    public class ADSelector : UserControl
    {
        readonly ComboBox mCombo;
        string mSelectedAD;
        bool mUpdating;

        public ADSelector()
        {
            mCombo = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, Name = "comboBoxAD" };
            mCombo.DropDown += (s, e) => RefreshList();
            mCombo.SelectedIndexChanged += Combo_SelectedIndexChanged;
            Controls.Add(mCombo);
        }

        public string SelectedAD
        {
            get { return mSelectedAD; }
            set
            {
                mSelectedAD = value;
                RefreshList();
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The configuration whose sensors use the devices; kept for the owner, the list does not depend on it.</summary>
        public DF.PipelineConfigurationCollection PCC { get; set; }

        public event EventHandler SelectedIndexChanged;

        void RefreshList()
        {
            mUpdating = true;
            try
            {
                mCombo.Items.Clear();
                DF.DFHardwareInputBlock block = DF.DFController.Get().DFHardwareInputBlock;
                if (block != null && block.SubsystemList != null)
                {
                    foreach (DF.InputSubsystemBase ss in block.SubsystemList)
                    {
                        if (ss != null && ss.ChannelType == DF.EDFChannelDataType.eDFAnalog && ss.Name != null)
                            mCombo.Items.Add(ss.Name);
                    }
                }
                if (mSelectedAD != null && !mCombo.Items.Contains(mSelectedAD))
                    mCombo.Items.Add(mSelectedAD);
                mCombo.SelectedIndex = mSelectedAD == null ? -1 : mCombo.Items.IndexOf(mSelectedAD);
            }
            finally
            {
                mUpdating = false;
            }
        }

        void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mUpdating || mCombo.SelectedItem == null)
                return;
            mSelectedAD = (string)mCombo.SelectedItem;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>An item of a TwoLineComboBox: Data's text on the first line, SecondLine under it.</summary>
    public class TwoLineComboBoxItem
    {
        public TwoLineComboBoxItem(object data, string secondLine)
        {
            Data = data;
            SecondLine = secondLine;
        }

        public object Data { get; private set; }
        public string SecondLine { get; private set; }

        public override string ToString()
        {
            return Data == null ? "" : Data.ToString();
        }
    }

    /// <summary>A combo box that draws its TwoLineComboBoxItems on two lines (other items on one).</summary>
    public class TwoLineComboBox : ComboBox
    {
        public TwoLineComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                TwoLineComboBoxItem twoLines = item as TwoLineComboBoxItem;
                bool inEditPart = (e.State & DrawItemState.ComboBoxEdit) != 0;
                const TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
                if (twoLines == null || inEditPart || string.IsNullOrEmpty(twoLines.SecondLine))
                {
                    TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, e.Bounds, e.ForeColor, flags | TextFormatFlags.VerticalCenter);
                }
                else
                {
                    Rectangle top = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height / 2);
                    Rectangle bottom = new Rectangle(e.Bounds.X, top.Bottom, e.Bounds.Width, e.Bounds.Height - top.Height);
                    TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, top, e.ForeColor, flags | TextFormatFlags.Bottom);
                    using (Font small = new Font(e.Font.FontFamily, e.Font.Size * 0.85f, e.Font.Style, e.Font.Unit))
                    {
                        Color color = (e.State & DrawItemState.Selected) != 0 ? e.ForeColor : SystemColors.GrayText;
                        TextRenderer.DrawText(e.Graphics, twoLines.SecondLine, small, bottom, color, flags | TextFormatFlags.Top);
                    }
                }
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public enum CheckableType
    {
        CheckBox,
        RadioButton
    }

    /// <summary>
    /// A group box with a check box (or, as CheckableType.RadioButton, a radio button) in its title. Its contents
    /// are enabled only while it is checked. The check box title toggles it; the radio button title checks it and
    /// unchecks the other CheckableGroupBoxes of the same parent, as radio buttons do.
    /// </summary>
    public class CheckableGroupBox : GroupBox
    {
        ButtonBase mTitleButton;
        bool mChecked;

        public CheckableGroupBox()
        {
            CheckableType = CheckableType.CheckBox;
            EnableContents();
        }

        public CheckableType CheckableType
        {
            get { return mTitleButton is RadioButton ? CheckableType.RadioButton : CheckableType.CheckBox; }
            set
            {
                SetTitleButton(value == CheckableType.RadioButton ? (ButtonBase)new RadioButton { AutoCheck = false } : new CheckBox { AutoCheck = false });
            }
        }

        void SetTitleButton(ButtonBase button)
        {
            if (mTitleButton != null)
                mTitleButton.Dispose();
            button.AutoSize = true;
            button.Location = new Point(8, 0);
            button.Name = "titleButton";
            button.Text = base.Text;
            button.Click += (s, e) => Checked = button is RadioButton || !Checked;
            mTitleButton = button;
            SetTitleChecked();
            Controls.Add(button);
        }

        void SetTitleChecked()
        {
            if (mTitleButton is RadioButton radio)
                radio.Checked = mChecked;
            else
                ((CheckBox)mTitleButton).Checked = mChecked;
        }

        public bool Checked
        {
            get { return mChecked; }
            set
            {
                if (value == mChecked)
                    return;
                mChecked = value;
                SetTitleChecked();
                EnableContents();
                if (value && mTitleButton is RadioButton && Parent != null)
                {
                    foreach (Control sibling in Parent.Controls)
                    {
                        if (sibling != this && sibling is CheckableGroupBox other)
                            other.Checked = false;
                    }
                }
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckedChanged;

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // The title button carries the title and covers the group box's own caption.
                if (mTitleButton != null)
                    mTitleButton.Text = value;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != mTitleButton)
                e.Control.Enabled = mChecked;
        }

        void EnableContents()
        {
            foreach (Control c in Controls)
            {
                if (c != mTitleButton)
                    c.Enabled = mChecked;
            }
        }
    }

    /// <summary>
    /// A label that counts whole seconds down to zero, showing the seconds left over a disc of IndicatorColor,
    /// and raises CountdownDone (sender: the label) when it reaches zero.
    /// </summary>
    public class CountdownLabel : Label
    {
        readonly Timer mTimer = new Timer();
        int mRemaining;
        Color mIndicatorColor = Color.Red;

        public CountdownLabel()
        {
            mTimer.Tick += Timer_Tick;
        }

        public void StartTimer(int seconds)
        {
            mTimer.Stop();
            mRemaining = Math.Max(0, seconds);
            Text = mRemaining.ToString();
            // A zero count ends on the first tick, right away.
            mTimer.Interval = mRemaining > 0 ? 1000 : 1;
            mTimer.Start();
        }

        public void StopTimer()
        {
            mTimer.Stop();
        }

        public Color IndicatorColor
        {
            get { return mIndicatorColor; }
            set
            {
                mIndicatorColor = value;
                Invalidate();
            }
        }

        /// <summary>Kept for the owner; this stand-in makes no sound.</summary>
        public bool PlayBeep { get; set; }

        public event EventHandler CountdownDone;

        void Timer_Tick(object sender, EventArgs e)
        {
            if (mRemaining > 0)
                mRemaining--;
            Text = mRemaining.ToString();
            if (mRemaining > 0)
                return;
            mTimer.Stop();
            CountdownDone?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int side = Math.Min(ClientSize.Width, ClientSize.Height) - 2;
            if (side > 0)
            {
                Rectangle disc = new Rectangle((ClientSize.Width - side) / 2, (ClientSize.Height - side) / 2, side, side);
                using (Brush brush = new SolidBrush(mIndicatorColor))
                    e.Graphics.FillEllipse(brush, disc);
            }
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                mTimer.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A button showing LeftImage on its left, LargeText, and DetailText on the line below.</summary>
    public class DescriptiveButton : Button
    {
        string mLargeText = "";
        string mDetailText = "";

        public DescriptiveButton()
        {
            TextAlign = ContentAlignment.MiddleLeft;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public string LargeText
        {
            get { return mLargeText; }
            set
            {
                mLargeText = value ?? "";
                UpdateText();
            }
        }

        public string DetailText
        {
            get { return mDetailText; }
            set
            {
                mDetailText = value ?? "";
                UpdateText();
            }
        }

        public Image LeftImage
        {
            get { return Image; }
            set { Image = value; }
        }

        void UpdateText()
        {
            Text = mDetailText.Length == 0 ? mLargeText : mLargeText + Environment.NewLine + mDetailText;
        }
    }

    /// <summary>A small "i" icon; pointing at it shows FlyoutText.</summary>
    public class InformationFlyout : UserControl
    {
        readonly ToolTip mToolTip = new ToolTip();
        string mFlyoutText = "";

        public InformationFlyout()
        {
            Size = new Size(16, 16);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public string FlyoutText
        {
            get { return mFlyoutText; }
            set
            {
                mFlyoutText = value ?? "";
                mToolTip.SetToolTip(this, mFlyoutText);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int side = Math.Min(ClientSize.Width, ClientSize.Height) - 1;
            if (side <= 0)
                return;
            Rectangle disc = new Rectangle(0, 0, side, side);
            e.Graphics.FillEllipse(Brushes.SteelBlue, disc);
            TextRenderer.DrawText(e.Graphics, "i", Font, disc, Color.White,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                mToolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Stands in for the device maker's web test panel: a plain panel that records the device it was asked to show
    /// (DeviceName) and says so in a line of text. No browser, no network.
    /// </summary>
    public class NITestPanelPane : UserControl
    {
        readonly Label mLabel;
        string mDeviceName;

        public NITestPanelPane()
        {
            mLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Name = "labelDevice" };
            Controls.Add(mLabel);
        }

        public string DeviceName
        {
            get { return mDeviceName; }
            set
            {
                mDeviceName = value;
                mLabel.Text = "Test panel for device: " + (value ?? "(none)");
            }
        }
    }
}
