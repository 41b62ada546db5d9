/*
 * Wraps a VLJView so it can sit on a ToolStrip and be placed from the designer, passing its
 * events, on/off state, colour, selected desk and desk entries straight through to the hosted
 * control. The constructor creates the control the host owns, and every member reaches it through
 * the VLJView property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ralriVia
{
    [
        DefaultProperty("Items"),
        ToolStripItemDesignerAvailability(
            ToolStripItemDesignerAvailability.All)
    ]
    public class ToolStripVLJView : ToolStripControlHost
    {
        public ToolStripVLJView()
            : base(new VLJView())
        {

        }

        [Browsable(false)]
        public VLJView VLJView
        {
            get
            {
                // Reaches the VLJView created in the constructor through the host's Control, typed
                // for the forwarding members below.
                return Control as VLJView;
            }
        }

        // Mono lays a host out at its control's preferred size, which leaves out the right-anchored
        // on/off label: a host that is not auto-sized keeps its own Size.
        public override Size GetPreferredSize(Size constrainingSize) =>
            AutoSize ? base.GetPreferredSize(constrainingSize) : Size;

        [Browsable(true)]
        public event EventHandler SelectionChanged
        {
            // Handlers are stored on the hosted control rather than on this item, so removal must
            // go through the same property.
            add { VLJView.SelectionChanged += value; }
            remove { VLJView.SelectionChanged -= value; }
        }

        [Browsable(true)]
        public event EventHandler OnOffChanged
        {
            add { VLJView.OnOffChanged += value; }
            remove { VLJView.OnOffChanged -= value; }
        }

        [Browsable(true)]
        public bool VLJOn
        {
            get { return VLJView.VLJOn; }
            set { VLJView.VLJOn = value; }
        }

        [Browsable(true)]
        public Color OnColor
        {
            get { return VLJView.OnColor; }
            set { VLJView.OnColor = value; }
        }

        /// <summary>
        /// Read-only, so the selection can only change through the hosted control.
        /// </summary>
        [Browsable(true)]
        public HardwareConfigData.DeskInfo SelectedDesk
        {
            get { return VLJView.SelectedDesk; }
        }

        public void SetDeskEntries(List<HardwareConfigData.DeskInfo> entryList)
        {
            VLJView.SetDeskEntries(entryList);
        }
    }
}
