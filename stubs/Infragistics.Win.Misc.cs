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
    /// A GroupBox with its caption and an expand/collapse button in a strip on its left (where the
    /// designer code leaves room for the header); its panel fills the rest. Collapsing hides the
    /// panel and raises ExpandedStateChanged; the owner reacts by resizing (both callers in
    /// src/ dock the box and change their layout in the handler). A box that is not docked sizes
    /// itself: ExpandedSize when expanded, the header strip's width when collapsed.
    /// </summary>
    public class UltraExpandableGroupBox : GroupBox, ISupportInitialize
    {
        private const int HeaderWidth = 18;

        private readonly Button mToggle = new Button();
        private readonly ContentPadding mContentPadding = new ContentPadding();
        private bool mExpanded = true;
        private Image mIndicatorCollapsed;
        private Image mIndicatorExpanded;

        public UltraExpandableGroupBox()
        {
            mToggle.Dock = DockStyle.Left;
            mToggle.Width = HeaderWidth;
            mToggle.FlatStyle = FlatStyle.Flat;
            mToggle.FlatAppearance.BorderSize = 0;
            mToggle.TabStop = false;
            mToggle.Click += (s, e) => Expanded = !Expanded;
            Controls.Add(mToggle);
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
                        Width = HeaderWidth + Padding.Horizontal + 6;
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
                // Docked first (last in the z-order), so the panel fills what is left of it.
                mToggle.SendToBack();
                e.Control.Visible = mExpanded;
            }
        }

        private void UpdateToggle()
        {
            Image image = mExpanded ? mIndicatorExpanded : mIndicatorCollapsed;
            mToggle.Image = image;
            mToggle.Text = image != null ? "" : (mExpanded ? "<" : ">");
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
