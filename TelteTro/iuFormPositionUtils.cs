/*
 * Positions WinForms windows and the mouse cursor. It centers one form over another, moves the
 * cursor to the center of a control or tool strip item, and saves and restores a window's bounds
 * and state through the serializable FormPositionParameters. RestoreWindowPosition reads back what
 * SaveWindowPosition stored. It clamps the size to the form's size limits and falls back to a
 * centered default when nothing usable was saved or Shift is held. It then calls
 * MakeFormFullyVisible to pull the form back inside the virtual screen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using evreVo;

namespace TelteTro
{
    public static class iuFormPositionUtils
    {
        /// <summary>
        /// Holds the normal-state bounds and the window state. SavePosition starts true; when
        /// false, restoring ignores the stored bounds and centers the form instead.
        /// </summary>
        [Serializable()]
        public class FormPositionParameters
        {
            public int Left;
            public int Top;
            public int Width;
            public int Height;
            public FormWindowState State;
            public bool SavePosition = true;
        }
        
        /// <summary>
        /// Manual start position makes the form use the Location set here. A Normal other form is
        /// centered over; otherwise the working area of its screen is used. Example: other Left
        /// 100, Width 800, frm Width 400 gives X = 100 + (800 - 400) / 2 = 300.
        /// </summary>
        public static void CenterFormToOtherForm(Form frm, Form otherForm)
        {
            frm.StartPosition = FormStartPosition.Manual;
            if (otherForm.WindowState == FormWindowState.Normal)
            {
                frm.Location = new Point((otherForm.Left +
                                          (otherForm.Width - frm.Width)/2),
                                         (otherForm.Top +
                                          (otherForm.Height - frm.Height)/2));
            }
            else
            {
                Rectangle workingArea = Screen.GetWorkingArea(otherForm);
                frm.Location = new Point((workingArea.Location.X + (workingArea.Width - frm.Width)/2),
                                         (workingArea.Location.Y + (workingArea.Height - frm.Height)/2));
            }
        }

        /// <summary>
        /// An item's Bounds are relative to its owning strip, so the point goes through that
        /// strip's PointToScreen. An item with no current parent leaves the cursor where it is.
        /// </summary>
        public static void SetMouseToToolStripItemCenter(ToolStripItem ctrl)
        {
            Control parentControl = ctrl.GetCurrentParent();
            if(parentControl == null)
                return;
            Point point = new Point(ctrl.Bounds.X + (ctrl.Width / 2), ctrl.Bounds.Y + (ctrl.Height / 2));
            Cursor.Position = parentControl.PointToScreen(point);
        }

        /// <summary>
        /// Bounds are in the parent's client coordinates, so a control without a parent, such as a
        /// top-level form, is skipped.
        /// </summary>
        public static void SetMouseToControlCenter(Control ctrl)
        {
            Control parentControl = ctrl.Parent;
            if(parentControl == null)
                return;
            Point point = new Point(ctrl.Bounds.X + (ctrl.Width/2), ctrl.Bounds.Y + (ctrl.Height/2));
            Cursor.Position = parentControl.PointToScreen(point);
        }

        /// <summary>
        /// A maximized or minimized form reports RestoreBounds, so the stored rectangle is always
        /// the size it returns to in Normal state.
        /// </summary>
        public static void SaveWindowPosition(Form frm, FormPositionParameters FPP)
        {
            if(frm == null) return;
            if (FPP == null) FPP = new FormPositionParameters();
            FPP.Top = frm.WindowState == FormWindowState.Normal ? frm.Top : frm.RestoreBounds.Top;
            FPP.Left = frm.WindowState == FormWindowState.Normal ? frm.Left : frm.RestoreBounds.Left;
            FPP.Height = frm.WindowState == FormWindowState.Normal ? frm.Height : frm.RestoreBounds.Height;
            FPP.Width = frm.WindowState == FormWindowState.Normal ? frm.Width : frm.RestoreBounds.Width;
            FPP.State = frm.WindowState;
        }

        public static void RestoreWindowPosition(Form frm, FormPositionParameters FPP)
        {
            if (frm == null)
                return;
            if (FPP == null)
                return;
            int top = FPP.Top;
            int left = FPP.Left;
            int height = FPP.Height;
            int width = FPP.Width;
            FormWindowState state = FPP.State;
            bool setDefaultPositions = !FPP.SavePosition;

            // All four values at zero means nothing was saved yet, so the default centered
            // position is used.
            if(top == 0 && left == 0 && height == 0 && width == 0)
                setDefaultPositions = true;

            // Don't allow main window to be smaller than its minimum allowable size
            if (width < frm.MinimumSize.Width)
                width = frm.MinimumSize.Width;
            if (height < frm.MinimumSize.Height)
                height = frm.MinimumSize.Height;
            // A MaximumSize dimension of zero means no limit, so only positive maxima clamp.
            if (frm.MaximumSize.Width > 0)
                if (width > frm.MaximumSize.Width)
                    width = frm.MaximumSize.Width;
            if (frm.MaximumSize.Height > 0)
                if (height > frm.MaximumSize.Height)
                    height = frm.MaximumSize.Height;

            // And Setting Default Position if SHIFT Key Holded
            if (Control.ModifierKeys.HasFlag(Keys.Shift))
            {
                evreVo.DebugLog.WriteLogEntry("Application start with holded SHFIT Key: Setting window position to default screen...");
                setDefaultPositions = true;
            }

            // The default centers the form on its owner, else its parent form, else the primary
            // screen's working area, and keeps the form's current size. This replaces any clamped
            // stored size. Example: working area 0 to 1920 and Width 800 give left = 960 - 400 =
            // 560.
            if (setDefaultPositions)
            {
                int centerX, centerY;

                if (frm.Owner != null)
                {
                    centerX = ((frm.Owner.Left + frm.Owner.Right) / 2);
                    centerY = ((frm.Owner.Top + frm.Owner.Bottom) / 2);
                }
                else
                    if (frm.ParentForm != null)
                    {
                        centerX = ((frm.ParentForm.Left + frm.ParentForm.Right) / 2);
                        centerY = ((frm.ParentForm.Top + frm.ParentForm.Bottom) / 2);
                    }

                    else
                    {
                        centerX = ((Screen.PrimaryScreen.WorkingArea.Left + Screen.PrimaryScreen.WorkingArea.Right) / 2);
                        centerY = ((Screen.PrimaryScreen.WorkingArea.Top + Screen.PrimaryScreen.WorkingArea.Bottom) / 2);
                    }

                width = frm.Width;
                height = frm.Height;
                top = centerY - (height / 2);
                left = centerX - (width / 2);
                state = FormWindowState.Normal;
            }

            frm.Top = top;
            frm.Left = left;
            frm.Height = height;
            frm.Width = width;
            // A saved minimized state is restored as Normal so the window does not reopen
            // minimized.
            if (state == FormWindowState.Minimized)
                state = FormWindowState.Normal;
            frm.WindowState = state;

            // Runs after bounds and state are applied, so a window saved on a monitor that is now
            // gone is moved back into view.
            MakeFormFullyVisible(frm);
        }

        /// <summary>
        /// VirtualScreen is the bounding rectangle of all monitors, so this checks containment in
        /// that rectangle, not on a single display.
        /// </summary>
        public static bool IsFullyVisible(Rectangle rect)
        {
            return SystemInformation.VirtualScreen.Contains(rect);
        }

        public static bool IsFullyVisible(Form frm)
        {
            return IsFullyVisible(frm.DesktopBounds);
        }

        /// <summary>
        /// Changes only Top and Left. It leaves the size and StartPosition as they are.
        /// </summary>
        public static void SetFormToPrimaryCenter(Form frm)
        {
            int centerX = ((Screen.PrimaryScreen.WorkingArea.Left + Screen.PrimaryScreen.WorkingArea.Right) / 2);
            int centerY = ((Screen.PrimaryScreen.WorkingArea.Top + Screen.PrimaryScreen.WorkingArea.Bottom) / 2);
            frm.Top = centerY - (frm.Height / 2);
            frm.Left = centerX - (frm.Width / 2);
        }

        /// <summary>
        /// All edge tests use the bounds captured before any move. Left and top overflow shift the
        /// form inward. Right and bottom overflow shift it back by the excess. If that shift would
        /// cross the opposite edge, the form is too large, so it is pinned there and sized to the
        /// virtual screen.
        /// </summary>
        public static void MakeFormFullyVisible(Form frm)
        {
            Rectangle WindowRectangle = frm.Bounds;
            if(!IsFullyVisible(WindowRectangle)) { 
                if (WindowRectangle.Left < SystemInformation.VirtualScreen.Left)
                {
                    frm.Left = frm.Left + (SystemInformation.VirtualScreen.Left - WindowRectangle.Left);
                }
                if (WindowRectangle.Top < SystemInformation.VirtualScreen.Top)
                {
                    frm.Top = frm.Top + (SystemInformation.VirtualScreen.Top - WindowRectangle.Top);
                }
                if (WindowRectangle.Right > SystemInformation.VirtualScreen.Right)
                {
                    // Example: virtual screen 0 to 1920, window Left 1500, Width 600, so Right
                    // 2100 and Shift 180, which gives a new Left of 1320.
                    int Shift = WindowRectangle.Right - SystemInformation.VirtualScreen.Right;
                    if(WindowRectangle.Left - Shift < SystemInformation.VirtualScreen.Left)
                    {
                        frm.Left = SystemInformation.VirtualScreen.Left;
                        frm.Width = SystemInformation.VirtualScreen.Width;
                    }
                    else
                        frm.Left = frm.Left - Shift;
                }
                if (WindowRectangle.Bottom > SystemInformation.VirtualScreen.Bottom)
                {
                    int Shift = WindowRectangle.Bottom - SystemInformation.VirtualScreen.Bottom;
                    if (WindowRectangle.Top - Shift < SystemInformation.VirtualScreen.Top)
                    {
                        frm.Top = SystemInformation.VirtualScreen.Top;
                        frm.Height = SystemInformation.VirtualScreen.Height;
                    }
                    else
                        frm.Top = frm.Top - Shift;
                }
            }
        }
    }
}
