/*
 * Lets steps in the step list be reordered or copied by drag and drop, paints program list entries
 * with a highlight colour, and releases the control's menus on disposal. DragOver picks the effect
 * from the key state and scrolls at the visible edges. DragDrop then reads the dragged pair's
 * Value as the source step index. For Copy or Move it edits the step list of the program selected
 * by ManualSelectedCategory, ManualSelectedGroup and ManualSelectedPgmNo. It then reloads the
 * list, grid and preview from that same selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace allaNix
{
    public partial class ProgramEdit : UserControl
    {
        private void LbStep_DragOver(object sender, DragEventArgs e)
        {
            var lbStep = (ListBox)sender;
            int dragOverIndex = lbStep.IndexFromPoint(lbStep.PointToClient(new Point(e.X, e.Y)));
            int firstIndexVisible = lbStep.TopIndex;
            // This is the last visible row. With TopIndex 5, a 100-pixel client height and
            // 20-pixel items, 5 - 1 + 100 / 20 = 9, so rows 5 to 9 are visible. The value is
            // clamped to the last item when the list is shorter.
            int lastIndexVisible = lbStep.TopIndex - 1 + lbStep.ClientSize.Height / lbStep.ItemHeight;
            if (lastIndexVisible >= lbStep.Items.Count) lastIndexVisible = lbStep.Items.Count - 1;

            // The effect starts as None, so a drag without ValueTextPair data, or with no allowed
            // effect matching the keys or position, is refused.
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(iuValueTextPair.ValueTextPair)))
            {
                // The key state bits: 4 = Shift, 8 = Ctrl. Control is tested before Shift, so
                // holding both gives Move.
                int dk = e.KeyState;
                if ((dk & 8) == 8 &&
                    e.AllowedEffect.HasFlag(DragDropEffects.Move))
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                if ((dk & 4) == 4 &&
                       e.AllowedEffect.HasFlag(DragDropEffects.Copy))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                if (e.AllowedEffect.HasFlag(DragDropEffects.Scroll))
                {
                    // With no modifier key held, hovering over the first or last visible row
                    // scrolls one row per DragOver event. Anywhere else the effect stays None.
                    if (dragOverIndex == firstIndexVisible)
                    {
                        if (lbStep.TopIndex > 0)
                        {
                            lbStep.TopIndex--;
                        }
                        e.Effect = DragDropEffects.Scroll;
                    }
                    else
                    if (dragOverIndex == lastIndexVisible)
                    {
                        if (lbStep.TopIndex < lbStep.Items.Count - 1)
                        {
                            lbStep.TopIndex++;
                        }
                        e.Effect = DragDropEffects.Scroll;
                    }
                }
            }
        }

        private void LbStep_DragDrop(object sender, DragEventArgs e)
        {
            // HasFlag with None tests no bits and returns true, so a None drop passes here but
            // matches no case below and changes nothing.
            if (!e.AllowedEffect.HasFlag(e.Effect)) return;

            ListBox lbStep = (ListBox)sender;
            int dragDropIndex = lbStep.IndexFromPoint(lbStep.PointToClient(new Point(e.X, e.Y)));
            // A drop below the last item gives NoMatches, so nothing is appended.
            if (dragDropIndex == ListBox.NoMatches) return;
            int sourceIndex = ((iuValueTextPair.ValueTextPair)e.Data.GetData(typeof(iuValueTextPair.ValueTextPair))).Value;
            bool doRefresh = false;
            switch (e.Effect)
            {
                case DragDropEffects.Copy:
                    // The clone is inserted at the drop row, so the target step and every step
                    // after it shift down by one.
                    GroupPrograms.cGroupPrograms.cProgram.cStep step = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[sourceIndex].Clone();
                    hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step.Insert(dragDropIndex, step);
                    doRefresh = true;
                    break;
                case DragDropEffects.Move:
                    hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].MoveStep(sourceIndex, dragDropIndex);
                    doRefresh = true;
                    break;
            }
            if (doRefresh)
            {
                // The drop position becomes the selected step, and the list, grid and preview are
                // then rebuilt from it.
                ManualSelectedStep = dragDropIndex;
                LoadStepList(ManualSelectedStep);
                LoadProgramStepInDGV(hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep]);
                SetPreviewProgramControls();
            }
        }

        private void LbPgm_DrawItem(object sender, DrawItemEventArgs e)
        {
            var lb = (ListBox)sender;

            e.DrawBackground();
            // DrawItem can arrive with index -1, for example on an empty list, so only the
            // background is painted then.
            if (e.Index < 0 || e.Index >= lb.Items.Count) return;

            Brush myBrush = new SolidBrush(lb.ForeColor);
            // Only unselected ValueTextPair items whose Tag is a boxed true get the blue brush.
            // Selected rows keep the fore colour over the selection background.
            if (!(e.State.HasFlag(DrawItemState.Selected)) &&
                lb.Items[e.Index] != null &&
                lb.Items[e.Index].GetType() == typeof(iuValueTextPair.ValueTextPair) &&
                ((iuValueTextPair.ValueTextPair)lb.Items[e.Index]).Tag != null &&
                ((iuValueTextPair.ValueTextPair)lb.Items[e.Index]).Tag.GetType() == typeof(Boolean) &&
                (bool)((iuValueTextPair.ValueTextPair)lb.Items[e.Index]).Tag)
            {
                myBrush = new SolidBrush(Color.DodgerBlue);
            }

            // Print text  
            e.Graphics.DrawString(lb.GetItemText(lb.Items[e.Index]), e.Font,
                                 myBrush, e.Bounds, StringFormat.GenericDefault);

            // Draw the focus rectangle of the item that has focus.  
            e.DrawFocusRectangle();
        }

        protected override void Dispose(bool disposing)
        {
            // Members are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (ActualVisibleCellContextMenuStrip != null)
                    ActualVisibleCellContextMenuStrip.Dispose();
                cmsValueTrackBar?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
