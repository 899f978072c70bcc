// Stand-in for the Infragistics dock manager (commercial control library, not available): a small replacement built on plain Windows Forms controls that can dock, float and close a pane.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public enum DockedLocation
    {
        DockedLeft,
        DockedRight,
        DockedTop,
        DockedBottom
    }

    public enum DockedState
    {
        Docked,
        Floating
    }

    public enum PaneDoubleClickAction
    {
        Default,
        MaximizeRestorePane
    }

    public class DockablePaneBase
    {
        public Size Size { get; set; }
    }

    /// <summary>An area of the host's edge that holds panes.</summary>
    public class DockAreaPane : DockablePaneBase
    {
        private readonly DockablePanes mPanes = new DockablePanes();

        public DockAreaPane(DockedLocation location, Guid id)
        {
            DockedLocation = location;
        }

        public DockedLocation DockedLocation { get; private set; }

        public DockablePanes Panes
        {
            get { return mPanes; }
        }
    }

    /// <summary>
    /// A pane that shows one control. Docked, the control sits in the DockableWindow that
    /// designer code put it in (under a caption with the pane's Text); floating, it moves into a
    /// window of its own; closed, whichever of the two holds it is hidden.
    /// </summary>
    public class DockableControlPane : DockablePaneBase
    {
        private readonly PaneSettings mSettings = new PaneSettings();
        private Control mControl;
        private string mText = "";
        private Control mDockedParent;
        private Form mFloatForm;

        internal UltraDockManager Manager;

        public DockableControlPane(Guid id, Guid parentId, int index, Guid originalParentId, int originalIndex)
        {
        }

        /// <summary>The control the pane shows; it fills the pane.</summary>
        public Control Control
        {
            get { return mControl; }
            set
            {
                mControl = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                }
            }
        }

        public Rectangle OriginalControlBounds { get; set; }

        /// <summary>Never null, so designer code can set its values directly.</summary>
        public PaneSettings Settings
        {
            get { return mSettings; }
        }

        public string Text
        {
            get { return mText; }
            set
            {
                mText = value ?? "";
                if (mFloatForm != null)
                {
                    mFloatForm.Text = mText;
                }
                if (mControl != null && mControl.Parent is DockableWindow)
                {
                    mControl.Parent.Invalidate();
                }
            }
        }

        public DockedState DockedState { get; private set; } = DockedState.Docked;

        /// <summary>True after Close, until the pane is docked or floated again.</summary>
        public bool Closed { get; private set; }

        /// <summary>Moves the control into a window of its own with the given screen bounds.</summary>
        public void Float(bool activate, Rectangle bounds)
        {
            if (mControl == null)
            {
                return;
            }
            if (mFloatForm == null)
            {
                if (mControl.Parent != null)
                {
                    mDockedParent = mControl.Parent;
                }
                mFloatForm = new Form();
                mFloatForm.Text = mText;
                mFloatForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                mFloatForm.ShowInTaskbar = false;
                mFloatForm.StartPosition = FormStartPosition.Manual;
                mFloatForm.FormClosing += FloatForm_FormClosing;
                mFloatForm.Controls.Add(mControl);
                Form owner = Manager?.HostForm;
                if (owner != null)
                {
                    mFloatForm.Owner = owner;
                }
            }
            mFloatForm.Bounds = bounds;
            SetDockedAreaVisible(false);
            DockedState = DockedState.Floating;
            Closed = false;
            mFloatForm.Show();
            if (activate)
            {
                mFloatForm.Activate();
            }
        }

        /// <summary>Puts the control back where designer code docked it.</summary>
        public void Dock(bool activate)
        {
            if (mFloatForm != null)
            {
                Form form = mFloatForm;
                mFloatForm = null;
                if (mDockedParent != null && !mDockedParent.IsDisposed)
                {
                    mDockedParent.Controls.Add(mControl);
                }
                else
                {
                    form.Controls.Remove(mControl);
                }
                form.FormClosing -= FloatForm_FormClosing;
                form.Close();
                form.Dispose();
            }
            DockedState = DockedState.Docked;
            Closed = false;
            SetDockedAreaVisible(true);
            if (activate && mControl != null && mControl.CanFocus)
            {
                mControl.Focus();
            }
        }

        /// <summary>Hides the pane, docked or floating.</summary>
        public void Close()
        {
            Closed = true;
            if (mFloatForm != null)
            {
                mFloatForm.Hide();
            }
            else
            {
                SetDockedAreaVisible(false);
            }
        }

        internal void CloseFloatingWindow()
        {
            if (mFloatForm != null)
            {
                mFloatForm.FormClosing -= FloatForm_FormClosing;
                mFloatForm.Dispose();
                mFloatForm = null;
            }
        }

        private void FloatForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }
            // The window stays; closing it docks the pane again (once the close click is over, since docking
            // disposes the window), or hides it where closing is allowed.
            e.Cancel = true;
            if (mSettings.AllowClose == DefaultableBoolean.False)
            {
                mFloatForm.BeginInvoke(new Action(() => Dock(true)));
            }
            else
            {
                Close();
            }
        }

        /// <summary>Shows or hides the docking area (or else the window) that holds the docked control.</summary>
        private void SetDockedAreaVisible(bool visible)
        {
            Control docked = mFloatForm == null ? (mControl?.Parent ?? mDockedParent) : mDockedParent;
            Control area = docked;
            while (area != null && !(area is WindowDockingArea))
            {
                area = area.Parent;
            }
            Control target = area ?? docked;
            if (target != null && !(target is Form))
            {
                target.Visible = visible;
            }
        }
    }

    /// <summary>The window a docked pane's control sits in: a caption strip with the pane's Text, the control below.</summary>
    public class DockableWindow : Control
    {
        private const int CaptionHeight = 18;

        public DockableWindow()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>Below the caption strip; the pane's control fills it.</summary>
        public override Rectangle DisplayRectangle
        {
            get { return new Rectangle(0, CaptionHeight, Width, Math.Max(0, Height - CaptionHeight)); }
        }

        public UltraDockManager Owner { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string caption = "";
            if (Owner != null)
            {
                foreach (DockableControlPane pane in Owner.ControlPanes)
                {
                    if (pane.Control != null && pane.Control.Parent == this)
                    {
                        caption = pane.Text;
                    }
                }
            }
            Rectangle strip = new Rectangle(0, 0, Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.InactiveCaption, strip);
            TextRenderer.DrawText(e.Graphics, caption, Font, strip, SystemColors.InactiveCaptionText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>An edge of the host holding dockable windows; each fills it, past a 5-pixel gap on the host's side.</summary>
    public class WindowDockingArea : Control
    {
        private const int Gap = 5;

        public UltraDockManager Owner { get; set; }

        /// <summary>All but the gap on the side facing the host's middle.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = ClientRectangle;
                switch (Dock)
                {
                    case DockStyle.Right: r.X += Gap; r.Width -= Gap; break;
                    case DockStyle.Left: r.Width -= Gap; break;
                    case DockStyle.Top: r.Height -= Gap; break;
                    case DockStyle.Bottom: r.Y += Gap; r.Height -= Gap; break;
                }
                r.Width = Math.Max(0, r.Width);
                r.Height = Math.Max(0, r.Height);
                return r;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Dock = DockStyle.Fill;
        }
    }

    /// <summary>Placeholder for the strip where unpinned panes show as tabs; nothing is unpinned here.</summary>
    public class UnpinnedTabArea : Control
    {
        public UltraDockManager Owner { get; set; }
    }

    /// <summary>Placeholder for the fly-out of unpinned panes; nothing is unpinned here.</summary>
    public class AutoHideControl : Control
    {
        public UltraDockManager Owner { get; set; }
    }

    /// <summary>Keeps the dock areas and their panes, and the control that hosts them.</summary>
    public class UltraDockManager : Component, ISupportInitialize
    {
        private readonly DockAreas mDockAreas;
        private readonly ControlPanes mControlPanes;

        public UltraDockManager(IContainer container)
        {
            mDockAreas = new DockAreas(this);
            mControlPanes = new ControlPanes(mDockAreas);
            container?.Add(this);
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Every control pane of every dock area, in order.</summary>
        public ControlPanes ControlPanes
        {
            get { return mControlPanes; }
        }

        public DockAreas DockAreas
        {
            get { return mDockAreas; }
        }

        public Control HostControl { get; set; }

        internal Form HostForm
        {
            get { return HostControl?.FindForm(); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (DockableControlPane pane in mControlPanes)
                {
                    pane.CloseFloatingWindow();
                }
            }
            base.Dispose(disposing);
        }
    }

    public class ControlPanes : IEnumerable<DockableControlPane>
    {
        private readonly DockAreas mAreas;

        internal ControlPanes(DockAreas areas)
        {
            mAreas = areas;
        }

        public int Count
        {
            get { return All().Count; }
        }

        public DockableControlPane this[int index]
        {
            get { return All()[index]; }
        }

        private List<DockableControlPane> All()
        {
            List<DockableControlPane> panes = new List<DockableControlPane>();
            foreach (DockAreaPane area in mAreas.List)
            {
                foreach (DockablePaneBase pane in area.Panes.List)
                {
                    DockableControlPane controlPane = pane as DockableControlPane;
                    if (controlPane != null)
                    {
                        panes.Add(controlPane);
                    }
                }
            }
            return panes;
        }

        public IEnumerator<DockableControlPane> GetEnumerator()
        {
            return All().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class DockAreas
    {
        private readonly UltraDockManager mManager;
        internal readonly List<DockAreaPane> List = new List<DockAreaPane>();

        internal DockAreas(UltraDockManager manager)
        {
            mManager = manager;
        }

        public void AddRange(DockAreaPane[] areas)
        {
            foreach (DockAreaPane area in areas)
            {
                List.Add(area);
                foreach (DockablePaneBase pane in area.Panes.List)
                {
                    DockableControlPane controlPane = pane as DockableControlPane;
                    if (controlPane != null)
                    {
                        controlPane.Manager = mManager;
                    }
                }
            }
        }
    }

    public class DockablePanes
    {
        internal readonly List<DockablePaneBase> List = new List<DockablePaneBase>();

        public void AddRange(DockablePaneBase[] panes)
        {
            List.AddRange(panes);
        }
    }

    public class PaneSettings
    {
        public DefaultableBoolean AllowClose { get; set; }
        public DefaultableBoolean AllowMaximize { get; set; }
        public PaneDoubleClickAction DoubleClickAction { get; set; }
    }
}
