using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDaqTest
{
    /// <summary>
    /// The display preferences of this test. PDaqTestMain reads them from, and writes them to, the test
    /// description's props; these defaults hold where no key is stored yet.
    /// </summary>
    public class PDaqUserPrefs
    {
        public Color PlotBackgroundColor { get; set; } = Color.Black;
        public int OperatorTextSize { get; set; } = 12;
        public int SubjectTextSize { get; set; } = 24;
        public int SubjectPlotThickness { get; set; } = 3;
        public int ConfigManagerSortColumn { get; set; } = 0;
        public SortOrder ConfigManagerSortOrder { get; set; } = SortOrder.Ascending;
        public View ConfigManagerViewStyle { get; set; } = View.LargeIcon;
        public string SubjectDefaultAction { get; set; } = "Pull";
    }
}
