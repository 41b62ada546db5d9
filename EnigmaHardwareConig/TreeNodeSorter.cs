/*
 * Orders tree nodes by text with logical comparison, so "Node 2" sorts before "Node 10".
 */
using System.Collections;
using System.Windows.Forms;

namespace EnigmaHardwareConig {
	public class TreeNodeSorter : IComparer {
		public int Compare(object x, object y) {
			TreeNode tx = x as TreeNode;
			TreeNode ty = y as TreeNode;

			return NativeMethods.StrCmpLogicalW(tx.Text, ty.Text);
		}
	}
}
