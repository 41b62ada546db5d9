using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace lorleTix
{
    /// <summary>
    /// Hosts a Clock in a ToolStrip.
    /// </summary>
    [DesignerCategory("code")]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class ClockMenuItem : ToolStripControlHost
    {
        public ClockMenuItem() : base(new Clock())
        {
            clock.ClockModeChanged += (s, e) => ClockModeChanged?.Invoke(this, e);
        }

        Clock clock { get { return Control as Clock; } }

        // Mono lays a host out at its control's preferred size, 0x0 for a Clock: a host that is
        // not auto-sized keeps its own Size.
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size constrainingSize) =>
            AutoSize ? base.GetPreferredSize(constrainingSize) : Size;

        public Clock.EClockMode ClockMode
        {
            get => clock.ClockMode;
            set => clock.ClockMode = value;
        }

        public Clock.EAnalogClockPlateColor AnalogClockPlateColor
        {
            get => clock.AnalogClockPlateColor;
            set => clock.AnalogClockPlateColor = value;
        }

        public event EventHandler ClockModeChanged;
    }
}
