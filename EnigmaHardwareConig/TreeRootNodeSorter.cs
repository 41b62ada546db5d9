/*
 * Compares by logical text only when either node is a root; any two child nodes compare as equal
 * (0).
 */
using System.Collections;
using System.Windows.Forms;

namespace EnigmaHardwareConig {
	public class TreeRootNodeSorter : IComparer {
		public int Compare(object x, object y) {
			TreeNode tx = x as TreeNode;
			TreeNode ty = y as TreeNode;

			if (tx.Parent == null || ty.Parent == null)
				return NativeMethods.StrCmpLogicalW(tx.Text, ty.Text);
			else
				return 0;
		}
	}
}
