using System.Windows.Forms;

namespace eucFlowLayoutPanelFlickerFree
{
    /// <summary>
    /// A FlowLayoutPanel that paints double buffered, so a desk page full of buttons does not
    /// flicker while it is laid out or scrolled.
    /// </summary>
    public class FlowLayoutPanelFlickerFree : FlowLayoutPanel
    {
        public FlowLayoutPanelFlickerFree()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }
    }
}
