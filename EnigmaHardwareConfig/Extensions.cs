/*
 * Moves a TreeNode one step up or down in its TreeView. It swaps the node with a sibling, or at
 * the edge of a sibling list moves it into the parent's neighbouring sibling. Both methods wrap
 * the edits in BeginUpdate/EndUpdate so the tree repaints once, then restore the selection.
 * Top-level nodes only reorder among themselves.
 */
using System;
using System.Linq;

namespace EnigmaHardwareConfig
{
    public static class Extensions
    {
        public static void MoveUp(this System.Windows.Forms.TreeNode node)
        {
            // Captured before removal, since taking the node out of its collection can change the
            // tree's selection.
            bool selected = node.IsSelected;
            System.Windows.Forms.TreeNode parent = node.Parent;
            System.Windows.Forms.TreeView tv = node.TreeView;
            tv.BeginUpdate();
            // Read before removal; RemoveAt then Insert at index - 1 swaps the node with its
            // previous sibling.
            int index = node.Index;
            if (parent != null)
            {
                if (index > 0)
                {
                    parent.Nodes.RemoveAt(index);
                    parent.Nodes.Insert(index - 1, node);
                }
                else if (index == 0 && parent.PrevNode != null)
                {
                    // A first child becomes the last child of the parent's previous sibling; if
                    // that sibling holds three children, the node lands at index 3.
                    parent.Nodes.RemoveAt(index);
                    parent.PrevNode.Nodes.Add(node);
                }
            }
            else
            {
                if (node.TreeView.Nodes.Contains(node) && index > 0)
                {
                    tv.Nodes.RemoveAt(index);
                    tv.Nodes.Insert(index - 1, node);
                }
            }
            tv.EndUpdate();
            if (selected)
            {
                tv.SelectedNode = node;
                tv.Select();
            }
        }

        public static void MoveDown(this System.Windows.Forms.TreeNode node)
        {
            bool selected = node.IsSelected;
            System.Windows.Forms.TreeNode parent = node.Parent;
            System.Windows.Forms.TreeView tv = node.TreeView;
            tv.BeginUpdate();
            int index = node.Index;

            if (parent != null)
            {
                if (index < parent.Nodes.Count - 1)
                {
                    parent.Nodes.RemoveAt(index);
                    parent.Nodes.Insert(index + 1, node);
                }
                else if (index == parent.Nodes.Count - 1 && parent.NextNode != null)
                {
                    // A last child becomes the first child of the parent's next sibling, mirroring
                    // MoveUp's boundary case.
                    parent.Nodes.RemoveAt(index);
                    parent.NextNode.Nodes.Insert(0, node);
                }
            }
            else
            {
                if (tv != null && tv.Nodes.Contains(node) && index < tv.Nodes.Count - 1)
                {
                    tv.Nodes.RemoveAt(index);
                    tv.Nodes.Insert(index + 1, node);
                }
            }
            tv.EndUpdate();
            // Reselecting and focusing the tree keeps the moved node highlighted at its new
            // position.
            if (selected)
            {
                tv.SelectedNode = node;
                tv.Select();
            }
        }
    }
}
