/*
 * Hosts an M1VolumeView level meter as a ToolStrip item. The constructor creates the meter and
 * passes it to the base host, and the properties forward level, orientation, sizing and spacing
 * values to it. The three level properties check for a missing meter, reading 0 and dropping
 * writes in that case. The other properties use VolumeView directly. AutoSize is kept the same on
 * the meter and the host, and GetPreferredSize uses it to choose between the laid-out preferred
 * size and the host's fixed Size.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Versioning;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ralnoRia
{
    [System.ComponentModel.DesignerCategory("code")]
    [System.Windows.Forms.Design.ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class ToolStripM1VolumeView : ToolStripControlHost
    {

        public ToolStripM1VolumeView()
            : base(CreateControlInstance())
        {

        }
        /// <summary>
        /// The `as` cast yields null if the hosted control is not an M1VolumeView, which is what
        /// the level properties guard against.
        /// </summary>
        public M1VolumeView VolumeView
        {
            get
            {
                return Control as M1VolumeView;
            }
        }
        static Control CreateControlInstance()
        {
            // The meter starts auto-sized to match the AutoSize default of true declared below.
            M1VolumeView view = new M1VolumeView();
            view.AutoSize = true;
            return view;
        }
        [DefaultValue(0)]
        public float LevelLeft
        {
            get
            {
                if (VolumeView != null)
                {
                    return VolumeView.LevelLeft;
                }
                return 0;
            }
            // With no meter the assigned level is silently discarded, so a later read returns 0.
            set
            {
                if (VolumeView != null)
                {
                    VolumeView.LevelLeft = value;
                }
            }
        }
        [DefaultValue(0)]
        public float LevelRight
        {
            get
            {
                if (VolumeView != null)
                {
                    return VolumeView.LevelRight;
                }
                return 0;
            }
            set
            {
                if (VolumeView != null)
                {
                    VolumeView.LevelRight = value;
                }
            }
        }
        [DefaultValue(0)]
        public float LevelOffset
        {
            get
            {
                if (VolumeView != null)
                {
                    return VolumeView.LevelOffset;
                }
                return 0;
            }
            set
            {
                if (VolumeView != null)
                {
                    VolumeView.LevelOffset = value;
                }
            }
        }
        [DefaultValue(typeof(Orientation), "Vertical")]
        public Orientation Orientation
        {
            // Unlike the level properties, this and the remaining accessors have no null check and
            // throw NullReferenceException when VolumeView is null.
            get
            {
                return VolumeView.Orientation;
            }
            set
            {
                VolumeView.Orientation = value;
            }
        }
        // Mono lays a host out at its control's preferred size, which the meter changes only when
        // it first paints: a host that is not auto-sized keeps its own Size.
        public override Size GetPreferredSize(Size constrainingSize) =>
            AutoSize ? base.GetPreferredSize(constrainingSize) : Size;
        [DefaultValue(true)]
        public bool AutoSize
        {
            get
            {
                // Reads the meter's value, so GetPreferredSize follows the meter rather than the
                // base host flag.
                return VolumeView.AutoSize;
            }
            set
            {
                VolumeView.AutoSize = value;
                // Setting the base flag as well keeps the ToolStrip's own auto-size layout in step
                // with the meter.
                base.AutoSize = value;
            }
        }
        /// <summary>
        /// No DefaultValue is declared, so the designer always treats this and Space as changed and
        /// serializes them.
        /// </summary>
        public Size LedSize
        {
            get
            {
                return VolumeView.LedSize;
            }
            set
            {
                VolumeView.LedSize = value;
            }
        }
        public int Space
        {
            get
            {
                return VolumeView.Space;
            }
            set
            {
                VolumeView.Space = value;
            }
        }
    }
}
