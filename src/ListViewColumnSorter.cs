/*
 * Sorts ListView rows by the text of one sub-item column. If both cells parse as DateTime they are
 * compared as dates, otherwise as case-insensitive strings, and the result is then flipped or kept
 * to match the sort direction. The caller sets SortColumn and Order before the list sorts; under
 * SortOrder.None every pair compares equal.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PDaqTest
{
    public class ListViewColumnSorter : IComparer
    {
        private int ColumnToSort;
        private SortOrder OrderOfSort;
        private CaseInsensitiveComparer ObjectCompare;

        public ListViewColumnSorter()
        {
            ColumnToSort = 0;
            OrderOfSort = SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();
        }

        public int Compare(Object x, Object y)
        {
            ListViewItem lvix = (ListViewItem)x;
            int result;
            ListViewItem lviy = (ListViewItem)y;

            // SubItems[ColumnToSort] throws if a row has fewer than ColumnToSort + 1 sub-items.
            String xString = lvix.SubItems[ColumnToSort].Text;
            String yString = lviy.SubItems[ColumnToSort].Text;

            DateTime xDate;
            DateTime yDate;

            // Both cells must parse; if only one does, for example a date beside "abc", the pair
            // falls back to string comparison.
            if (DateTime.TryParse(xString, out xDate) && DateTime.TryParse(yString, out yDate))
                result = DateTime.Compare(xDate, yDate);
            else
                result = ObjectCompare.Compare(xString, yString);
                
            if (OrderOfSort == SortOrder.Ascending)
                return result;
            if (OrderOfSort == SortOrder.Descending)
                return (-result);
            return 0;
        }

        public int SortColumn { get { return ColumnToSort;  } set { ColumnToSort = value; } }
        public SortOrder Order { get { return OrderOfSort; } set { OrderOfSort = value; } }
    }
}
