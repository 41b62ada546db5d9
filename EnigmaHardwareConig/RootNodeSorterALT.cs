/*
 * Orders tree nodes by culture-sensitive text when either node is a root; otherwise by current
 * index, keeping sibling order.
 */
using System.Collections;
using System.Windows.Forms;

namespace EnigmaHardwareConig {
	public class RootNodeSorterALT : IComparer {
		public int Compare(object x, object y) {
			TreeNode tx = (TreeNode)x;
			TreeNode ty = (TreeNode)y;
			if (tx.Parent == null || ty.Parent == null) {
				int c = string.Compare(tx.Text, ty.Text);
				return c;
			} else {
				return tx.Index.CompareTo(ty.Index);
			}
		}
	}
}
