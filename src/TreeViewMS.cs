using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZenroNo {
    /// <summary>
    /// A TreeView with multi-selection: a click selects one node, Ctrl+click adds or removes a node,
    /// Shift+click selects the range from the last clicked node. SelectedNode stays the last clicked one.
    /// </summary>
    public class TreeViewMS : TreeView {
        /// <summary>
        /// Holds SelectedNode as well. PaintNode leaves that node to the toolkit.
        /// </summary>
        private List<TreeNode> selectedNodes = new List<TreeNode>();
        private Dictionary<TreeNode, Color[]> nodeColors = new Dictionary<TreeNode, Color[]>();
        private TreeNode lastNode;

        public TreeViewMS() {
            // the selection is shown also when the tree has no focus, as the other selected nodes are
            HideSelection = false;
        }

        public TreeNode[] SelectedNodes {
            get {
                // nodes removed from the tree are no longer selected
                return selectedNodes.FindAll(node => node.TreeView == this).ToArray();
            }
            set {
                // Old and new nodes are both repainted, so nodes that leave the selection get
                // their own colours back.
                List<TreeNode> oldNodes = selectedNodes;
                selectedNodes = new List<TreeNode>(value);
                foreach (TreeNode node in oldNodes)
                    PaintNode(node);
                foreach (TreeNode node in selectedNodes)
                    PaintNode(node);
            }
        }

        /// <summary>
        /// Records the colours the node has when it is not selected, and shows them unless it is selected.
        /// </summary>
        public void UpdateNodeColors(TreeNode node, Color foreColor, Color backColor) {
            nodeColors[node] = new Color[] { foreColor, backColor };
            PaintNode(node);
        }

        private void PaintNode(TreeNode node) {
            Color[] colors;
            // the toolkit itself shows SelectedNode as selected
            if (selectedNodes.Contains(node) && node != SelectedNode) {
                node.ForeColor = SystemColors.HighlightText;
                node.BackColor = SystemColors.Highlight;
            } else if (nodeColors.TryGetValue(node, out colors)) {
                node.ForeColor = colors[0];
                node.BackColor = colors[1];
            } else {
                node.ForeColor = Color.Empty;
                node.BackColor = Color.Empty;
            }
        }

        private void Deselect(TreeNode node) {
            selectedNodes.Remove(node);
            PaintNode(node);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            // Ctrl+click on the node that is SelectedNode already: no select event follows, so remove or add it here
            TreeNode node = GetNodeAt(e.Location);
            // This handles Ctrl+click on SelectedNode itself: a second click removes it from the
            // selection and a third adds it back.
            if (node != null && node == SelectedNode && (ModifierKeys & Keys.Control) != 0) {
                if (selectedNodes.Contains(node))
                    Deselect(node);
                else {
                    selectedNodes.Add(node);
                    PaintNode(node);
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e) {
            base.OnBeforeSelect(e);
            // Ctrl+click on a node that is already selected cancels the select and removes the
            // node instead.
            if (e.Node != null && (ModifierKeys & Keys.Control) != 0 && selectedNodes.Contains(e.Node)) {
                e.Cancel = true;
                // Mono selects the node of a click once more on mouse up: SelectedNode stays selected
                if (e.Node != SelectedNode)
                    Deselect(e.Node);
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e) {
            // Selecting without modifiers, including by keyboard, leaves only that node selected.
            Keys modifiers = ModifierKeys;
            List<TreeNode> nodes = new List<TreeNode>();
            if (e.Node != null && (modifiers & Keys.Control) != 0) {
                nodes.AddRange(SelectedNodes);
                nodes.Add(e.Node);
                lastNode = e.Node;
            } else if (e.Node != null && (modifiers & Keys.Shift) != 0 && lastNode != null && lastNode.TreeView == this) {
                // the visible nodes between the last clicked node and this one
                TreeNode from = lastNode.Bounds.Y <= e.Node.Bounds.Y ? lastNode : e.Node;
                TreeNode to = from == lastNode ? e.Node : lastNode;
                for (TreeNode node = from; node != null; node = node.NextVisibleNode) {
                    nodes.Add(node);
                    if (node == to)
                        break;
                }
            } else if (e.Node != null) {
                nodes.Add(e.Node);
                lastNode = e.Node;
            }
            // With no node, the selection becomes empty.
            SelectedNodes = nodes.ToArray();

            // Called last, so AfterSelect handlers already see the new SelectedNodes.
            base.OnAfterSelect(e);
        }
    }
}
