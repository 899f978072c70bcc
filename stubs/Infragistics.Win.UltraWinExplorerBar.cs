// Stand-in for the Infragistics explorer bar (commercial control library, not available): a small replacement built on System.Windows.Forms.Panel that stacks its groups, each a caption over its container.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum GroupStyle
    {
        Default,
        Office2007SlimCaptionToolbar
    }

    /// <summary>
    /// A scrolling panel that shows its groups top to bottom: each group's Text as a caption
    /// strip, and below it the group's Container, Settings.ContainerHeight pixels high.
    /// </summary>
    public class UltraExplorerBar : Panel, ISupportInitialize
    {
        private const int CaptionHeight = 22;
        private const int GroupMargin = 6;

        private readonly ExplorerBarGroups mGroups;
        private readonly GroupSettings mGroupSettings = new GroupSettings();

        public UltraExplorerBar()
        {
            mGroups = new ExplorerBarGroups(this);
            AutoScroll = true;
        }

        public void BeginInit() { }
        public void EndInit() { }

        public ExplorerBarGroups Groups
        {
            get { return mGroups; }
        }

        /// <summary>Settings shared by all groups; never null.</summary>
        public GroupSettings GroupSettings
        {
            get { return mGroupSettings; }
        }

        internal void Attach(UltraExplorerBarGroup group)
        {
            if (!Controls.Contains(group.Caption))
            {
                Controls.Add(group.Caption);
            }
            if (group.Container != null && !Controls.Contains(group.Container))
            {
                Controls.Add(group.Container);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int width = ClientSize.Width;
            int y = AutoScrollPosition.Y;
            for (int i = 0; i < mGroups.Count; i++)
            {
                UltraExplorerBarGroup group = mGroups[i];
                group.Caption.SetBounds(0, y, width, CaptionHeight);
                y += CaptionHeight;
                if (group.Container != null)
                {
                    int height = Math.Max(0, group.Settings.ContainerHeight);
                    group.Container.SetBounds(GroupMargin, y + 2, Math.Max(0, width - 2 * GroupMargin), height);
                    y += height + 4;
                }
                y += GroupMargin;
            }
            AutoScrollMinSize = new Size(0, y - AutoScrollPosition.Y);
        }
    }

    /// <summary>The panel under a group's caption, holding the group's content.</summary>
    public class UltraExplorerBarContainerControl : Panel
    {
    }

    public class UltraExplorerBarGroup
    {
        private readonly GroupSettings mSettings = new GroupSettings();
        private UltraExplorerBarContainerControl mContainer;

        internal UltraExplorerBar Owner;
        internal readonly Label Caption = new Label();

        public UltraExplorerBarGroup()
        {
            Caption.TextAlign = ContentAlignment.MiddleLeft;
            Caption.Padding = new Padding(4, 0, 0, 0);
            Caption.BackColor = SystemColors.ControlDark;
            Caption.ForeColor = SystemColors.ControlLightLight;
            Caption.Font = new Font(Control.DefaultFont, FontStyle.Bold);
            mSettings.Changed = () => Owner?.PerformLayout();
        }

        public UltraExplorerBarContainerControl Container
        {
            get { return mContainer; }
            set
            {
                mContainer = value;
                Owner?.Attach(this);
            }
        }

        /// <summary>This group's own settings; never null.</summary>
        public GroupSettings Settings
        {
            get { return mSettings; }
        }

        public string Text
        {
            get { return Caption.Text; }
            set { Caption.Text = value; }
        }
    }

    /// <summary>The groups of one explorer bar, in order.</summary>
    public class ExplorerBarGroups
    {
        private readonly UltraExplorerBar mOwner;
        private readonly List<UltraExplorerBarGroup> mList = new List<UltraExplorerBarGroup>();

        internal ExplorerBarGroups(UltraExplorerBar owner)
        {
            mOwner = owner;
        }

        public int Count
        {
            get { return mList.Count; }
        }

        public UltraExplorerBarGroup this[int index]
        {
            get { return mList[index]; }
        }

        public void AddRange(UltraExplorerBarGroup[] groups)
        {
            foreach (UltraExplorerBarGroup group in groups)
            {
                mList.Add(group);
                group.Owner = mOwner;
                mOwner.Attach(group);
            }
        }
    }

    public class GroupSettings
    {
        private int mContainerHeight;

        internal Action Changed;

        public GroupStyle Style { get; set; }

        /// <summary>Height of the group's container in pixels; a change lays the bar out again.</summary>
        public int ContainerHeight
        {
            get { return mContainerHeight; }
            set
            {
                mContainerHeight = value;
                Changed?.Invoke();
            }
        }
    }
}
