using System.ComponentModel;
using System.Linq;

namespace System.Windows.Forms
{
    /// <summary>
    /// A NumericUpDown for step and fade times. In ONLY_BELOW_THRESHOLD mode the values up to the
    /// largest entry of AllowedFractionalValues (the threshold, e.g. 32 beats) are limited to those
    /// entries: the arrows move to the next entry and a typed value goes to the nearest one. Above
    /// the threshold, and in ARBITRARY mode, it works as a NumericUpDown.
    /// </summary>
    public class FractionalUpDown : NumericUpDown
    {
        public enum EMode
        {
            ARBITRARY,
            ONLY_BELOW_THRESHOLD
        }

        public EMode Mode { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingList<decimal> AllowedFractionalValues { get; } = new BindingList<decimal>();

        private bool Restricted(decimal value)
        {
            return Mode == EMode.ONLY_BELOW_THRESHOLD && AllowedFractionalValues.Count > 0 && value <= AllowedFractionalValues.Max();
        }

        public override void UpButton()
        {
            if (Restricted(Value))
            {
                var higher = AllowedFractionalValues.Where(v => v > Value).ToList();
                if (higher.Count > 0)
                {
                    Value = Math.Min(higher.Min(), Maximum);
                    return;
                }
            }
            base.UpButton();
        }

        public override void DownButton()
        {
            if (Restricted(Value - Increment))
            {
                var lower = AllowedFractionalValues.Where(v => v < Value).ToList();
                if (lower.Count > 0)
                    Value = Math.Max(lower.Max(), Minimum);
                return;
            }
            base.DownButton();
        }

        protected override void OnValueChanged(EventArgs e)
        {
            if (Restricted(Value) && !AllowedFractionalValues.Contains(Value))
            {
                decimal v = Value;
                Value = AllowedFractionalValues.OrderBy(a => Math.Abs(a - v)).First();
                return;
            }
            base.OnValueChanged(e);
        }
    }
}
