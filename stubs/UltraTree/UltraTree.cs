// Stand-in for the commercial Infragistics UltraTree control, which no package registry serves.
// It builds on the WinForms TreeView and holds only the members that the program calls.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// A tree control whose selection is read through SelectedNodes.
    /// </summary>
    public class UltraTree : TreeView
    {
        /// <summary>
        /// Gets the selected nodes: the selected node, or none.
        /// </summary>
        public List<TreeNode> SelectedNodes
        {
            get
            {
                List<TreeNode> nodes = new List<TreeNode>();
                if (SelectedNode != null)
                    nodes.Add(SelectedNode);
                return nodes;
            }
        }
    }
}
