/*
 * Orders tree nodes by text using logical comparison, so "Slave 2" sorts before "Slave 10".
 */
using System.Collections;
using System.Windows.Forms;

namespace EnigmaHardwareConig {
	public class SlaveFunctionNameNodeSorter : IComparer {
		public int Compare(object x, object y) {
			TreeNode tx = (TreeNode)x;
			TreeNode ty = (TreeNode)y;
			return NativeMethods.StrCmpLogicalW(tx.Text, ty.Text);
		}
	}
}
