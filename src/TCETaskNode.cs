/*
 * Shows a task under its name with image 5, without keeping the settings object.
 */
using System.Windows.Forms;

namespace PDaqTest
{
    public class TCETaskNode : TreeNode
    {
        public TCETaskNode(PDaqTaskSettings task)
        {
            this.Text = task.Name;
            this.ImageIndex = 5;
            this.SelectedImageIndex = 5;
        }

    }
}
