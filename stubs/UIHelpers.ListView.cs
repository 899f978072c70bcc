// Stand-in for the host's UIHelpers library: plain Windows Forms replacements for its controls and dialogs.
// This file: the EX list view family, a details ListView whose cells can show an image beside the text, show a
// bool as an image or a check box, be edited in place (EXEditableColumnHeader columns) or toggled by a click
// (EXBoolColumnHeader columns with Editable set).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UIHelpers
{
    public class EXColumnHeader : ColumnHeader
    {
    }

    /// <summary>A click on a cell of this column opens a text box over it; Enter or leaving the box ends the edit.</summary>
    public class EXEditableColumnHeader : EXColumnHeader
    {
    }

    /// <summary>Cells of this column show TrueImage or FalseImage (a check box when the image is missing).</summary>
    public class EXBoolColumnHeader : EXColumnHeader
    {
        public bool Editable { get; set; }
        public Image TrueImage { get; set; }
        public Image FalseImage { get; set; }
    }

    public class EXListViewItem : ListViewItem
    {
        public EXListViewItem(string text) : base(text)
        {
            // Each cell keeps its own colours.
            UseItemStyleForSubItems = false;
        }
    }

    public class EXListViewSubItem : ListViewItem.ListViewSubItem
    {
        public EXListViewSubItem(string text)
        {
            Text = text;
        }
    }

    public class EXImageListViewSubItem : EXListViewSubItem
    {
        public EXImageListViewSubItem(string text, Image image, string value) : base(text)
        {
            Image = image;
            Value = value;
        }

        public Image Image { get; private set; }
        public string Value { get; private set; }
    }

    public class EXBoolListViewSubItem : EXListViewSubItem
    {
        bool mValue;

        public EXBoolListViewSubItem(bool value) : base("")
        {
            BoolValue = value;
        }

        public bool BoolValue
        {
            get { return mValue; }
            set
            {
                mValue = value;
                Text = value ? "On" : "Off";
            }
        }
    }

    public class EXListView : ListView
    {
        TextBox mEditBox;
        EXListViewSubItem mEditedSubItem;

        public EXListView()
        {
            OwnerDraw = true;
            View = View.Details;
            FullRowSelect = true;
        }

        /// <summary>Space in pixels between a cell's edge and what is drawn in it.</summary>
        public int ControlPadding { get; set; } = 4;

        /// <summary>Raised after an in-place edit; the sender is the edited sub-item, whose Text holds the new text.</summary>
        public event EventHandler EditComplete;

        /// <summary>Raised after a bool cell was toggled by a click; its row is selected first. The sender is the sub-item.</summary>
        public event EventHandler BoolToggleComplete;

        #region drawing
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // In details view the cells are drawn one by one in OnDrawSubItem.
            e.DrawDefault = View != View.Details;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            Rectangle cell = e.Bounds;
            // The first sub-item's bounds span the whole row; keep its drawing inside the first column.
            if (e.ColumnIndex == 0 && Columns.Count > 0)
                cell.Width = Columns[0].Width;
            bool selected = e.Item.Selected;
            Color back = selected ? SystemColors.Highlight : e.SubItem.BackColor;
            Color fore = selected ? SystemColors.HighlightText : e.SubItem.ForeColor;
            using (Brush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, cell);

            Rectangle inner = Rectangle.Inflate(cell, -ControlPadding, 0);
            if (inner.Width <= 0)
                return;
            Image image = null;
            bool imageOnly = false;
            if (e.SubItem is EXBoolListViewSubItem boolItem)
            {
                imageOnly = true;
                EXBoolColumnHeader header = e.ColumnIndex < Columns.Count ? Columns[e.ColumnIndex] as EXBoolColumnHeader : null;
                image = header == null ? null : (boolItem.BoolValue ? header.TrueImage : header.FalseImage);
                if (image == null)
                {
                    int side = Math.Min(13, Math.Min(inner.Width, inner.Height));
                    Rectangle box = new Rectangle(inner.X + (inner.Width - side) / 2, inner.Y + (inner.Height - side) / 2, side, side);
                    ControlPaint.DrawCheckBox(e.Graphics, box, boolItem.BoolValue ? ButtonState.Checked : ButtonState.Normal);
                    return;
                }
            }
            else if (e.SubItem is EXImageListViewSubItem imageItem)
            {
                image = imageItem.Image;
            }

            if (image != null)
            {
                int height = Math.Min(image.Height, inner.Height);
                int width = image.Height == 0 ? 0 : image.Width * height / image.Height;
                int x = imageOnly ? inner.X + (inner.Width - width) / 2 : inner.X;
                e.Graphics.DrawImage(image, new Rectangle(x, inner.Y + (inner.Height - height) / 2, width, height));
                if (imageOnly)
                    return;
                inner = new Rectangle(inner.X + width + ControlPadding, inner.Y, Math.Max(0, inner.Width - width - ControlPadding), inner.Height);
            }
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, inner, fore,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
        }
        #endregion

        #region clicks and in-place editing
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            ListViewItem item = GetItemAt(e.X, e.Y);
            if (item == null)
                return;
            int column = ColumnAt(item, e.X);
            if (column < 0 || column >= item.SubItems.Count)
                return;

            if (Columns[column] is EXBoolColumnHeader boolHeader && item.SubItems[column] is EXBoolListViewSubItem boolItem)
            {
                if (!boolHeader.Editable)
                    return;
                item.Selected = true;
                item.Focused = true;
                boolItem.BoolValue = !boolItem.BoolValue;
                Invalidate(item.Bounds);
                BoolToggleComplete?.Invoke(boolItem, EventArgs.Empty);
            }
            else if (Columns[column] is EXEditableColumnHeader && item.SubItems[column] is EXListViewSubItem editItem)
            {
                StartEdit(item, column, editItem);
            }
        }

        /// <summary>The column under x in the given row, or -1.</summary>
        int ColumnAt(ListViewItem item, int x)
        {
            int left = item.Bounds.Left;
            for (int i = 0; i < Columns.Count; i++)
            {
                if (x >= left && x < left + Columns[i].Width)
                    return i;
                left += Columns[i].Width;
            }
            return -1;
        }

        void StartEdit(ListViewItem item, int column, EXListViewSubItem subItem)
        {
            EndEdit(false);
            int left = item.Bounds.Left;
            for (int i = 0; i < column; i++)
                left += Columns[i].Width;
            mEditedSubItem = subItem;
            mEditBox = new TextBox
            {
                Text = subItem.Text,
                Bounds = new Rectangle(left, item.Bounds.Top, Columns[column].Width, item.Bounds.Height),
                BorderStyle = BorderStyle.FixedSingle,
            };
            mEditBox.KeyDown += EditBox_KeyDown;
            mEditBox.Leave += (s, e) => EndEdit(true);
            Controls.Add(mEditBox);
            mEditBox.Focus();
            mEditBox.SelectAll();
        }

        void EditBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                EndEdit(e.KeyCode == Keys.Enter);
            }
        }

        void EndEdit(bool commit)
        {
            if (mEditBox == null)
                return;
            TextBox box = mEditBox;
            EXListViewSubItem subItem = mEditedSubItem;
            string text = box.Text;
            mEditBox = null;
            mEditedSubItem = null;
            Controls.Remove(box);
            box.Dispose();
            if (commit)
            {
                subItem.Text = text;
                EditComplete?.Invoke(subItem, EventArgs.Empty);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && mEditBox != null)
            {
                mEditBox.Dispose();
                mEditBox = null;
            }
            base.Dispose(disposing);
        }
    }
}
