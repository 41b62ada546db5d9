using System.Reflection;
using System.Windows.Forms;

namespace EnigmaHardwareConig {
	/// <summary>
	/// While enabled, the mouse wheel scrolls the open drop-down menu it is turned over (long menus
	/// such as the free addresses of "move slave to address" show scroll arrows only).
	/// </summary>
	internal class DropDownMenuScrollWheelHandler : IMessageFilter {
		private const int WM_MOUSEWHEEL = 0x020A;
		private static DropDownMenuScrollWheelHandler handler;

		public static void Enable(bool enabled) {
			if (enabled && handler == null) {
				handler = new DropDownMenuScrollWheelHandler();
				Application.AddMessageFilter(handler);
			} else if (!enabled && handler != null) {
				Application.RemoveMessageFilter(handler);
				handler = null;
			}
		}

		public bool PreFilterMessage(ref Message m) {
			if (m.Msg != WM_MOUSEWHEEL)
				return false;
			ToolStripDropDownMenu menu = Control.FromHandle(m.HWnd) as ToolStripDropDownMenu;
			// the menu's own scrolling (what its scroll arrows do), one item per wheel notch
			MethodInfo scroll = typeof(ToolStripDropDownMenu).GetMethod("ScrollInternal", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(bool) }, null);
			if (menu == null || scroll == null)
				return false;
			scroll.Invoke(menu, new object[] { (short)((long)m.WParam >> 16) > 0 });
			return true;
		}
	}
}
