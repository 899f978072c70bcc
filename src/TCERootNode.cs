/*
 * Builds one of the top-level tree nodes, choosing its caption and image-list index from the root
 * type passed to the constructor and keeping that type for the read-only Type property.
 */
using System;
using System.Windows.Forms;

namespace PDaqTest
{
    public class TCERootNode : TreeNode
    {
        TCERootNodeType m_type;

        public TCERootNode(TCERootNodeType type)
        {
            m_type = type;

            // A type outside these four cases leaves the caption and image indices at their
            // TreeNode defaults.
            switch (m_type)
            {
                case TCERootNodeType.Hardware:
                    this.Text = "Hardware";
                    // Setting SelectedImageIndex to the same value keeps the icon unchanged when
                    // the node is selected.
                    this.ImageIndex = 3;
                    this.SelectedImageIndex = 3;
                    break;
                

                case TCERootNodeType.Protocol:
                    this.Text = "Experiment Workflow";
                    this.ImageIndex = 4;
                    this.SelectedImageIndex = 4;
                    break;

                case TCERootNodeType.Sensors:
                    this.Text = "Sensors";
                    ImageIndex = 1;
                    SelectedImageIndex = 1;
                    break;

                case TCERootNodeType.People:
                    this.Text = "People";
                    ImageIndex = 2;
                    SelectedImageIndex = 2;
                    break;

            }
        }

        public TCERootNodeType Type
        {
            get
            {
                return m_type;
            }
        }

    }
}
