/*
 * ListViewAlwaysSelected Component
 * --------------------------------
 * A ListView that ignores mouse button clicks outside of its client area
 * (e.g. on the border or non-client parts), so that the selected list item
 * is not changed by such clicks.
 *
 * This is achieved by intercepting the WndProc mouse button messages and
 * using the mouse hit-test location to determine the part of the control
 * in which the mouse was clicked. Otherwise, it's normal behaviour.
 */

using System.Windows.Forms;
using System.Drawing;

namespace belsaRia
{
	public class ListViewAlwaysSelected : System.Windows.Forms.ListView
	{
		protected override void WndProc(ref Message m)
		{
			// WM_LBUTTONDOWN (0x0201) through WM_MBUTTONDBLCLK (0x0209)

			if ((m.Msg>=0x0201) && (m.Msg<= 0x0209))
			{
				// get point and return message if we are outside of the client area
				Point lp = new Point(unchecked((int)m.LParam.ToInt64()));
				// The low and high words of LParam hold the click's x and y in client coordinates,
				// which HitTest expects.
				ListViewHitTestInfo hitTest = this.HitTest(lp);
				switch (hitTest.Location)
				{
					// None is also dropped, so a click on blank space with no item does not clear
					// the selection.
					case ListViewHitTestLocations.None:
					case ListViewHitTestLocations.BelowClientArea:
					case ListViewHitTestLocations.AboveClientArea:
					case ListViewHitTestLocations.LeftOfClientArea:
					case ListViewHitTestLocations.RightOfClientArea:
						// Returning without calling base.WndProc discards the message, so the
						// ListView never sees the click.
						return;
				}
			}
			// Clicks on items and all other messages keep the normal behaviour.
			base.WndProc(ref m);			
		}
	}
}
