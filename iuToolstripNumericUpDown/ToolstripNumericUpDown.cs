/*
 * Hosts a NumericUpDown inside a ToolStrip. Its properties pass straight through to the hosted
 * control, and the control's ValueChanged is raised again by the host with the host as sender.
 */
using System;
using System.Windows.Forms;

namespace iuToolstripNumericUpDown
{
    /// <summary>
    /// A NumericUpDown hosted in a ToolStrip.
    /// </summary>
    public class ToolstripNumericUpDown : ToolStripControlHost
    {
        public ToolstripNumericUpDown() : base(new NumericUpDown())
        {
        }

        public NumericUpDown NumericUpDownControl
        {
            // The cast always holds, because the constructor passes a new NumericUpDown to the
            // base host.
            get { return (NumericUpDown)Control; }
        }

        public int DecimalPlaces
        {
            get { return NumericUpDownControl.DecimalPlaces; }
            set { NumericUpDownControl.DecimalPlaces = value; }
        }

        public decimal Increment
        {
            get { return NumericUpDownControl.Increment; }
            set { NumericUpDownControl.Increment = value; }
        }

        public decimal Maximum
        {
            get { return NumericUpDownControl.Maximum; }
            set { NumericUpDownControl.Maximum = value; }
        }

        public decimal Minimum
        {
            get { return NumericUpDownControl.Minimum; }
            set { NumericUpDownControl.Minimum = value; }
        }

        public decimal Value
        {
            get { return NumericUpDownControl.Value; }
            // NumericUpDown rejects values outside Minimum to Maximum with an
            // ArgumentOutOfRangeException, so set the range first.
            set { NumericUpDownControl.Value = value; }
        }

        public bool ReadOnly
        {
            get { return NumericUpDownControl.ReadOnly; }
            set { NumericUpDownControl.ReadOnly = value; }
        }

        /// <summary>
        /// The host keeps the size it is given (Mono's NumericUpDown reports the width of its
        /// buttons only as its preferred size).
        /// </summary>
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size constrainingSize)
        {
            // Returns the control's current size whatever constraint is passed in.
            return Control.Size;
        }

        /// <summary>
        /// Subscribers get the host as sender, not the inner control.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// The base host calls this when the control is attached, and the unsubscribe override
        /// below removes the same handler, so it is never attached twice.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            ((NumericUpDown)control).ValueChanged += NumericUpDown_ValueChanged;
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            ((NumericUpDown)control).ValueChanged -= NumericUpDown_ValueChanged;
        }

        private void NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Does nothing when no one has subscribed.
            ValueChanged?.Invoke(this, e);
        }
    }
}
