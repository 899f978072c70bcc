// Stand-in for the Infragistics expandable group box (commercial control library, not available): a small replacement built on System.Windows.Forms.GroupBox.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxHeaderPosition
    {
        Default,
        LeftOutsideBorder
    }

    public enum GroupBoxViewStyle
    {
        Default,
        Office2007
    }

    /// <summary>
    /// A GroupBox whose caption row carries an expand/collapse button (at its right end, so it
    /// stays in reach when the box is collapsed to a strip); clicking the caption also toggles.
    /// The panel fills the rest. Collapsing hides the panel and raises ExpandedStateChanged; the
    /// owner reacts by resizing (both callers in src/ dock the box and change their layout in the
    /// handler). A box that is not docked sizes itself: ExpandedSize when expanded, the caption
    /// row's height when collapsed.
    /// </summary>
    public class UltraExpandableGroupBox : GroupBox, ISupportInitialize
    {
        private const int ToggleSize = 16;

        private readonly Label mToggle = new Label();
        private readonly ContentPadding mContentPadding = new ContentPadding();
        private bool mExpanded = true;
        private Image mIndicatorCollapsed;
        private Image mIndicatorExpanded;

        public UltraExpandableGroupBox()
        {
            mToggle.Size = new Size(ToggleSize, ToggleSize);
            mToggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            mToggle.BorderStyle = BorderStyle.FixedSingle;
            mToggle.TextAlign = ContentAlignment.MiddleCenter;
            mToggle.ImageAlign = ContentAlignment.MiddleCenter;
            mToggle.Cursor = Cursors.Hand;
            mToggle.Click += (s, e) => Expanded = !Expanded;
            Controls.Add(mToggle);
            PlaceToggle();
            UpdateToggle();
        }

        public void BeginInit() { }
        public void EndInit() { }

        public Infragistics.Win.Appearance ContentAreaAppearance { get; set; } = new Infragistics.Win.Appearance();
        public Infragistics.Win.Appearance HeaderAppearance { get; set; } = new Infragistics.Win.Appearance();

        /// <summary>Never null, so designer code can set its sides directly.</summary>
        public ContentPadding ContentPadding
        {
            get { return mContentPadding; }
        }

        /// <summary>The size the box takes when expanded (if it is not docked).</summary>
        public Size ExpandedSize { get; set; }

        public Image ExpansionIndicatorCollapsed
        {
            get { return mIndicatorCollapsed; }
            set { mIndicatorCollapsed = value; UpdateToggle(); }
        }

        public Image ExpansionIndicatorExpanded
        {
            get { return mIndicatorExpanded; }
            set { mIndicatorExpanded = value; UpdateToggle(); }
        }

        public GroupBoxHeaderPosition HeaderPosition { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }

        /// <summary>True when the panel shows. Setting it to a new value raises ExpandedStateChanged.</summary>
        public bool Expanded
        {
            get { return mExpanded; }
            set
            {
                if (mExpanded == value)
                {
                    return;
                }
                mExpanded = value;
                foreach (Control c in Controls)
                {
                    if (c != mToggle)
                    {
                        c.Visible = value;
                    }
                }
                if (Dock == DockStyle.None)
                {
                    if (value && !ExpandedSize.IsEmpty)
                    {
                        Size = ExpandedSize;
                    }
                    else if (!value)
                    {
                        Height = ToggleSize + 4;
                    }
                }
                UpdateToggle();
                ExpandedStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ExpandedStateChanged;

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != mToggle)
            {
                e.Control.Visible = mExpanded;
                mToggle.BringToFront();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlaceToggle();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left && e.Y < DisplayRectangle.Top)
            {
                Expanded = !Expanded;
            }
        }

        private void PlaceToggle()
        {
            mToggle.Location = new Point(Math.Max(0, Width - ToggleSize - 2), 0);
        }

        private void UpdateToggle()
        {
            Image image = mExpanded ? mIndicatorExpanded : mIndicatorCollapsed;
            mToggle.Image = image;
            mToggle.Text = image != null ? "" : (mExpanded ? "-" : "+");
        }
    }

    /// <summary>The panel that holds an expandable group box's content.</summary>
    public class UltraExpandableGroupBoxPanel : Panel
    {
    }

    public class ContentPadding
    {
        public int Bottom { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
    }
}
