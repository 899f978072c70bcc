// Stand-in for the Infragistics tab control (commercial control library, not available): a small replacement built on System.Windows.Forms.TabControl.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
    /// <summary>
    /// One tab: a caption and the page control shown under it. Once the tab is in a control's
    /// Tabs, its page sits (docked to fill) inside a TabPage of that control's TabControl.
    /// </summary>
    public class UltraTab
    {
        private UltraTabPageControl mTabPage;
        private string mText = "";

        internal UltraTabControl Owner;
        internal TabPage Page;

        public UltraTabPageControl TabPage
        {
            get { return mTabPage; }
            set
            {
                mTabPage = value;
                if (Owner != null)
                {
                    Owner.ShowPage(this);
                }
            }
        }

        public string Text
        {
            get { return mText; }
            set
            {
                mText = value ?? "";
                if (Page != null)
                {
                    Page.Text = mText;
                }
            }
        }
    }

    /// <summary>
    /// A TabControl inside a plain control. Designer code first adds the page controls to
    /// Controls, then Tabs.AddRange moves each tab's page into a TabPage of its own. Tabs on the
    /// left (TabOrientation.LeftTop) are drawn with horizontal text, the way the designer lays
    /// them out (pages start about 84 pixels from the left).
    /// </summary>
    public class UltraTabControl : Control, ISupportInitialize
    {
        private readonly TabControl mTabControl = new TabControl();
        private readonly UltraTabs mTabs;
        private UltraTabSharedControlsPage mSharedControlsPage;
        private TabOrientation mTabOrientation;
        private bool mInitializing;

        public UltraTabControl()
        {
            mTabs = new UltraTabs(this);
            mTabControl.Dock = DockStyle.Fill;
            mTabControl.DrawItem += TabControl_DrawItem;
            Controls.Add(mTabControl);
        }

        /// <summary>Until EndInit, tabs' pages stay where designer code put them (see ShowPage).</summary>
        public void BeginInit()
        {
            mInitializing = true;
        }

        public void EndInit()
        {
            mInitializing = false;
            for (int i = 0; i < mTabs.Count; i++)
            {
                ShowPage(mTabs[i]);
            }
        }

        /// <summary>
        /// Keeps the TabControl at this control's size at once, even while designer code has
        /// layout suspended, so that pages placed in it start at their designed size and the
        /// anchored controls on them keep their places.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            mTabControl.Bounds = ClientRectangle;
        }

        public Infragistics.Win.Appearance ActiveTabAppearance { get; set; } = new Infragistics.Win.Appearance();
        public Infragistics.Win.Appearance SelectedTabAppearance { get; set; } = new Infragistics.Win.Appearance();

        /// <summary>Holds controls shown on every tab; kept out of sight here.</summary>
        public UltraTabSharedControlsPage SharedControlsPage
        {
            get { return mSharedControlsPage; }
            set
            {
                mSharedControlsPage = value;
                if (value != null)
                {
                    value.Visible = false;
                }
            }
        }

        public UltraTabControlStyle Style { get; set; }
        public TabLayoutStyle TabLayoutStyle { get; set; }
        public TextOrientation TextOrientation { get; set; }

        public TabOrientation TabOrientation
        {
            get { return mTabOrientation; }
            set
            {
                mTabOrientation = value;
                if (value == TabOrientation.LeftTop)
                {
                    mTabControl.Alignment = TabAlignment.Left;
                    mTabControl.Multiline = true;
                    mTabControl.SizeMode = TabSizeMode.Fixed;
                    mTabControl.ItemSize = new Size(26, 84);
                    mTabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
                }
                else
                {
                    mTabControl.Alignment = TabAlignment.Top;
                    mTabControl.SizeMode = TabSizeMode.Normal;
                    mTabControl.DrawMode = TabDrawMode.Normal;
                }
            }
        }

        public UltraTabs Tabs
        {
            get { return mTabs; }
        }

        /// <summary>The tab on show, or null when there are no tabs.</summary>
        public UltraTab SelectedTab
        {
            get
            {
                int index = mTabControl.SelectedIndex;
                return (index >= 0 && index < mTabs.Count) ? mTabs[index] : null;
            }
            set
            {
                if (value != null && value.Page != null)
                {
                    mTabControl.SelectedTab = value.Page;
                }
            }
        }

        internal void AddTab(UltraTab tab)
        {
            tab.Owner = this;
            tab.Page = new TabPage(tab.Text);
            mTabControl.TabPages.Add(tab.Page);
            ShowPage(tab);
        }

        /// <summary>
        /// Puts the tab's page into its TabPage, filling it. While designer code is still
        /// initializing, this waits for EndInit: the page's own layout (which fixes where its
        /// anchored controls sit) must first run at the size the designer gave it.
        /// </summary>
        internal void ShowPage(UltraTab tab)
        {
            if (tab.Page == null || mInitializing || (tab.TabPage != null && tab.TabPage.Parent == tab.Page))
            {
                return;
            }
            tab.Page.Controls.Clear();
            if (tab.TabPage != null)
            {
                // The TabPage takes the page's size first, so docking does not squeeze the page
                // before the TabControl gives the TabPage its real size.
                tab.Page.Size = tab.TabPage.Size;
                tab.TabPage.Dock = DockStyle.Fill;
                tab.TabPage.Visible = true;
                tab.Page.Controls.Add(tab.TabPage);
            }
        }

        private void TabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= mTabControl.TabPages.Count)
            {
                return;
            }
            e.DrawBackground();
            TextRenderer.DrawText(e.Graphics, mTabControl.TabPages[e.Index].Text, e.Font, e.Bounds, e.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public enum UltraTabControlStyle
    {
        Default,
        Excel
    }

    /// <summary>The page a tab shows; a plain panel.</summary>
    public class UltraTabPageControl : Panel
    {
    }

    public class UltraTabSharedControlsPage : Panel
    {
    }

    /// <summary>The tabs of one control, in order.</summary>
    public class UltraTabs
    {
        private readonly UltraTabControl mOwner;
        private readonly List<UltraTab> mList = new List<UltraTab>();

        internal UltraTabs(UltraTabControl owner)
        {
            mOwner = owner;
        }

        public int Count
        {
            get { return mList.Count; }
        }

        public UltraTab this[int index]
        {
            get { return mList[index]; }
        }

        public void Add(UltraTab tab)
        {
            mList.Add(tab);
            mOwner.AddTab(tab);
        }

        public void AddRange(UltraTab[] tabs)
        {
            foreach (UltraTab tab in tabs)
            {
                Add(tab);
            }
        }
    }
}
