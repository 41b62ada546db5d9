/*
 * Edits the pan/tilt effects of EffectList in place. The list box index is the index into
 * EffectList.Effects. The virtual-mode grid reads the arrays of the selected effect cell by cell
 * and writes edits straight back into those same arrays.
 */
using System;
using System.Windows.Forms;
using EffectData;

namespace EffectDesigner
{
    /// <summary>
    /// The pan/tilt effects of EffectList: the selected effect runs in the preview, and its value
    /// table (one X/Y position per table step, -1 to 1) can be edited; edits change the effect
    /// the program engine uses.
    /// </summary>
    public class EffectDesignerForm : Form
    {
        private readonly ListBox lbEffects = new ListBox { Dock = DockStyle.Left, Width = 140 };
        private readonly eucEffectPreview.eucEffectPreview preview = new eucEffectPreview.eucEffectPreview { Dock = DockStyle.Right, Width = 300 };
        /// <summary>
        /// In VirtualMode the grid stores no values. It asks CellValueNeeded for each shown cell
        /// and hands typed values to CellValuePushed.
        /// </summary>
        private readonly DataGridView dgvValues = new DataGridView { Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };

        public EffectDesignerForm()
        {
            Text = "Effect designer";
            ClientSize = new System.Drawing.Size(760, 320);
            dgvValues.Columns.Add("Angle", "Angle °");
            dgvValues.Columns.Add("X", "X (pan)");
            dgvValues.Columns.Add("Y", "Y (tilt)");
            // The angle is computed from the row index, so it is read-only. Only columns 1 and 2
            // are ever pushed.
            dgvValues.Columns[0].ReadOnly = true;
            dgvValues.CellValueNeeded += DgvValues_CellValueNeeded;
            dgvValues.CellValuePushed += DgvValues_CellValuePushed;
            // Filled once, so the list box order matches EffectList.Effects only while that
            // collection is unchanged.
            foreach (EffectValueTable effect in EffectList.Effects)
            {
                lbEffects.Items.Add(effect.Name);
            }
            lbEffects.SelectedIndexChanged += (s, e) => ShowEffect(lbEffects.SelectedIndex);
            Controls.AddRange(new Control[] { dgvValues, preview, lbEffects });
            if (lbEffects.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which fills the grid and the
                // preview for the first effect.
                lbEffects.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns null when nothing is selected.
        /// </summary>
        private EffectValueTable SelectedEffect => lbEffects.SelectedIndex >= 0 ? EffectList.Effects[lbEffects.SelectedIndex] : null;

        private void ShowEffect(int index)
        {
            preview.EffectValues = SelectedEffect;
            // One row per X entry. Y is read with the same row index, so it must be at least as
            // long as X.
            dgvValues.RowCount = SelectedEffect?.X.Length ?? 0;
            // Two effects of the same length leave RowCount unchanged, so the redraw is forced to
            // request the cells again.
            dgvValues.Invalidate();
        }

        private void DgvValues_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            EffectValueTable effect = SelectedEffect;
            if (effect == null || e.RowIndex >= effect.X.Length)
            {
                return;
            }
            switch (e.ColumnIndex)
            {
                // The row index is divided by steps per degree, so the shown angle grows by 1 /
                // STEPS_PER_GRAD per row.
                case 0: e.Value = ((double)e.RowIndex / GlobalConstants.STEPS_PER_GRAD).ToString("0.00"); break;
                case 1: e.Value = effect.X[e.RowIndex].ToString("0.000"); break;
                case 2: e.Value = effect.Y[e.RowIndex].ToString("0.000"); break;
            }
        }

        private void DgvValues_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            EffectValueTable effect = SelectedEffect;
            // Text that does not parse is ignored, and the next redraw shows the old value again.
            // Parsing and display both use the current culture.
            if (effect != null && double.TryParse(Convert.ToString(e.Value), out double value))
            {
                double[] values = e.ColumnIndex == 1 ? effect.X : effect.Y;
                // Values are clamped to the table range: 1.7 is stored as 1.0 and -3 as -1.0.
                values[e.RowIndex] = Math.Max(-1.0, Math.Min(1.0, value));
            }
        }
    }
}
