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
