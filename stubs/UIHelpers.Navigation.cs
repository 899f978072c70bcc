// Stand-in for the host's UIHelpers library: plain Windows Forms replacements for its controls and dialogs.
// This file: the breadcrumb trail above the plug-in's panes and the sliding panel that holds the panes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UIHelpers
{
    /// <summary>One step of the trail. Current is true for the steps reached so far, false for the ones still ahead.</summary>
    public class Breadcrumb
    {
        public Breadcrumb(string text, bool current)
        {
            Text = text;
            Current = current;
        }

        public string Text { get; private set; }
        public bool Current { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// A strip with a Back button, the crumbs written out as text ("A  >  B"), and a Next button.
    /// The owner edits the list and calls Invalidate; the text is drawn from the list on every paint.
    /// </summary>
    public class BreadcrumbNavigationPanel : UserControl
    {
        const string kSeparator = "  >  ";

        readonly List<Breadcrumb> mBreadcrumbs = new List<Breadcrumb>();
        readonly Button mBackButton;
        readonly Button mNextButton;

        public BreadcrumbNavigationPanel()
        {
            mBackButton = new Button { Text = "<", Name = "buttonBack", Dock = DockStyle.Left, Width = 32, TabStop = false };
            mNextButton = new Button { Text = ">", Name = "buttonNext", Dock = DockStyle.Right, Width = 32, TabStop = false };
            mBackButton.Click += (s, e) => BackClick?.Invoke(this, EventArgs.Empty);
            mNextButton.Click += (s, e) => NextClick?.Invoke(this, EventArgs.Empty);
            Controls.Add(mBackButton);
            Controls.Add(mNextButton);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public List<Breadcrumb> Breadcrumbs
        {
            get { return mBreadcrumbs; }
        }

        /// <summary>Cuts the trail to its first size crumbs.</summary>
        public void SetSize(int size)
        {
            if (size < 0)
                size = 0;
            if (mBreadcrumbs.Count > size)
                mBreadcrumbs.RemoveRange(size, mBreadcrumbs.Count - size);
            Invalidate();
        }

        public event EventHandler BackClick;
        public event EventHandler NextClick;

        /// <summary>The strip is never lower than one line of its font, whatever height the owner's scaling gives it.</summary>
        int LineHeight
        {
            get { return Font.Height + 12; }
        }

        void KeepTallEnough()
        {
            if (Height < LineHeight)
                Height = LineHeight;
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, Math.Max(height, LineHeight), specified);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            KeepTallEnough();
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            KeepTallEnough();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = mBackButton.Right + 8;
            Rectangle area = new Rectangle(x, 0, Math.Max(0, mNextButton.Left - 8 - x), ClientSize.Height);
            const TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            for (int i = 0; i < mBreadcrumbs.Count && area.Width > 0; i++)
            {
                string text = (i > 0 ? kSeparator : "") + mBreadcrumbs[i].Text;
                Color color = mBreadcrumbs[i].Current ? ForeColor : SystemColors.GrayText;
                TextRenderer.DrawText(e.Graphics, text, Font, area, color, flags);
                int width = TextRenderer.MeasureText(e.Graphics, text, Font, area.Size, flags).Width;
                area = new Rectangle(area.X + width, area.Y, Math.Max(0, area.Width - width), area.Height);
            }
        }
    }

    /// <summary>
    /// Holds panes side by side and shows one of them at a time: at first the first child added. Next and Back
    /// move to the neighbouring child and raise MoveComplete. A move finishes at once; there is no animation.
    /// If the pane on show is removed, the one before it is shown. Each pane fills the panel.
    /// </summary>
    public class SlidingPanel : Panel
    {
        Control mCurrent;
        int mCurrentIndex;
        bool mDrawControls = true;

        public Control CurrentControl
        {
            get { return mCurrent; }
        }

        /// <summary>False holds the layout (the owner swaps panes meanwhile); true lays out again.</summary>
        public bool DrawControls
        {
            get { return mDrawControls; }
            set
            {
                if (value == mDrawControls)
                    return;
                mDrawControls = value;
                if (value)
                    ResumeLayout(true);
                else
                    SuspendLayout();
            }
        }

        public event EventHandler MoveComplete;

        public void Next()
        {
            MoveTo(Controls.IndexOf(mCurrent) + 1);
        }

        public void Back()
        {
            MoveTo(Controls.IndexOf(mCurrent) - 1);
        }

        /// <summary>Ends a move at once. Moves here always end at once, so this only makes sure the current pane is on show.</summary>
        public void GoLeft()
        {
            if (mCurrent != null)
                Show(mCurrent);
        }

        void MoveTo(int index)
        {
            if (index < 0 || index >= Controls.Count || Controls[index] == mCurrent)
                return;
            Show(Controls[index]);
            MoveComplete?.Invoke(this, EventArgs.Empty);
        }

        void Show(Control pane)
        {
            Control old = mCurrent;
            mCurrent = pane;
            mCurrentIndex = Controls.IndexOf(pane);
            pane.Visible = true;
            if (old != null && old != pane)
                old.Visible = false;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Dock = DockStyle.Fill;
            if (mCurrent == null)
                Show(e.Control);
            else
                e.Control.Visible = false;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control != mCurrent)
            {
                if (mCurrent != null)
                    mCurrentIndex = Controls.IndexOf(mCurrent);
                return;
            }
            mCurrent = null;
            if (Controls.Count > 0)
                Show(Controls[Math.Max(0, Math.Min(mCurrentIndex - 1, Controls.Count - 1))]);
        }
    }
}
