/*
 * Builds and shows the per-desk button panels of Desk, updates a loading overlay while doing so,
 * and handles the desk lock button. deskPanelContainer holds one panel per desk at the same index,
 * so buildDesk pads with empty panels and unbuildDesk only empties a panel. While DisableGUIUpdate
 * is on, buildDesk, buildAllDesks and showDeskPanel record their requests in the
 * AtEnablingGUIUpdate fields instead of acting. Switching it off replays the requests once in a
 * fixed order: button check, desk list refresh, builds, preload, panel switch, layout resume, then
 * MIDI feedback refresh. The lock state itself is held by pba.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TelteTro;
using DeskElements;
using eucFlowLayoutPanelFlickerFree;

namespace eucDesk
{
    public partial class Desk
    {
        #region Eigenschaften

        /// <summary>
        /// Change this only through DisableGUIUpdate, so that suspending, resuming and the replay
        /// actually run.
        /// </summary>
        private bool _disableGUIUpdate = false;
        /// <summary>
        /// Work requested while updates were off; replayed once when DisableGUIUpdate goes off.
        /// </summary>
        private bool refreshDeskListAtEnablingGUIUpdate = false;
        /// <summary>
        /// When set, the replay rebuilds every desk and skips the single-desk queue completely.
        /// </summary>
        private bool buildAllDesksAtEnablingGUIUpdate = false;
        /// <summary>
        /// Filled by buildDesk while updates are off. It may hold the same index several times;
        /// duplicates are removed before the replay.
        /// </summary>
        private List<int> buildDesksAtEnablingGUIUpdate = new List<int>();
        /// <summary>
        /// Only the last requested panel is kept.
        /// </summary>
        int showDeskPanelAtEnablingGUIUpdate = -1;

        #region pm PreLoading
        /// <summary>
        /// buildDesk adds each desk index it builds here, including builds where the preload is
        /// deferred.
        /// </summary>
        List<int> desksNeedToPreload = new List<int>();
        /// <summary>
        /// Checked when the control becomes visible; if it is set, preloadDesks runs then.
        /// </summary>
        bool deskPreloadPending = false;
        #endregion

        /// <summary>
        /// Time of the last repaint of the loading overlay, used for throttling.
        /// </summary>
        DateTime lastLoadUpdate;
        /// <summary>
        /// Set when a value is stored but the throttle window blocks painting. The value appears
        /// only when a later call falls outside the 100 ms window.
        /// </summary>
        bool text1RefreshPending = false;
        bool text2RefreshPending = false;
        bool progress1RefreshPending = false;
        /// <summary>
        /// The last values passed in, kept so that a delayed repaint or a later call with null
        /// arguments still has them.
        /// </summary>
        string loadText1;
        string loadText2;
        double loadProgress1;

        #endregion

        /// <summary>
        /// Runs a preload that was left pending while the control was hidden.
        /// </summary>
        private void Desk_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                if (deskPreloadPending)
                    preloadDesks();
        }

        #region Erweiterungen für LoadingDesks()

        /// <summary>
        /// Batches GUI work. It is not counted: switching off flushes everything at once, so nested
        /// users save the old value and restore it. The field changes before the replay, so
        /// replayed calls run instead of queuing again.
        /// </summary>
        private bool DisableGUIUpdate
        {
            get { return _disableGUIUpdate; }
            set
            {
                // Setting the same value again does nothing. A second "on" does not clear the
                // queue, and a second "off" does not replay it.
                if (value != _disableGUIUpdate)
                {
                    _disableGUIUpdate = value;
                    if (value)
                    {
                        // Turning it on suspends layout, stops MIDI feedback and discards pending
                        // work.
                        deskSuspendLayout();
                        // Cleared again at the end of the off branch, and RefreshMidiFeedback
                        // follows.
                        disableMidiFeedback = true;
                        refreshDeskListAtEnablingGUIUpdate = false;
                        buildAllDesksAtEnablingGUIUpdate = false;
                        buildDesksAtEnablingGUIUpdate.Clear();
                        showDeskPanelAtEnablingGUIUpdate = -1;
                    }
                    else
                    {
                        if (pba != null)
                        {
                            // Buttons are checked before any rebuild.
                            pba.CheckButtons();
                        }
                        // The desk list is refreshed before any panel is rebuilt.
                        if (refreshDeskListAtEnablingGUIUpdate) refreshDeskList();
                        // buildAllDesks gets false because CheckButtons just ran.
                        if (buildAllDesksAtEnablingGUIUpdate)
                        { buildAllDesks(false); }
                        else
                        {
                            // The same desk may have been queued many times.
                            buildDesksAtEnablingGUIUpdate = buildDesksAtEnablingGUIUpdate.Distinct().ToList();
                            // For example, the queue [2, 0, 2] becomes [2, 0]. The overlay then
                            // shows "Desk 1 of 2" and "Desk 2 of 2", and progress reaches 0.5 and
                            // then 1.0.
                            if (buildDesksAtEnablingGUIUpdate.Count > 0)
                            {
                                showLoadStatus("Building Desks", null, 0);
                                for (int i = 0; i < buildDesksAtEnablingGUIUpdate.Count; i++)
                                {
                                    int idx = buildDesksAtEnablingGUIUpdate[i];
                                    // The label counts positions in the queue, not desk indices.
                                    // Every queued index must still be a valid DeskList index when
                                    // the replay runs.
                                    showLoadStatus(null, "Desk " + (i + 1).ToString() + " of " + buildDesksAtEnablingGUIUpdate.Count.ToString() + Environment.NewLine + DeskList[idx].Name);
                                    // Passing false, false skips the button check and the preload
                                    // for each desk; the button check ran once before the loop and
                                    // the preload runs once after it.
                                    buildDesk(idx, false, false);
                                    showLoadStatus(null, null, ((double)(i + 1d) / (double)buildDesksAtEnablingGUIUpdate.Count));
                                }
                                preloadDesks();
                                hideLoadStatus();
                            }
                        }
                        // -1 means no panel was requested while updates were off.
                        if (showDeskPanelAtEnablingGUIUpdate >= 0)
                        {
                            showDeskPanel(showDeskPanelAtEnablingGUIUpdate);
                        }

                        refreshDeskListAtEnablingGUIUpdate = false;
                        buildAllDesksAtEnablingGUIUpdate = false;
                        buildDesksAtEnablingGUIUpdate.Clear();
                        showDeskPanelAtEnablingGUIUpdate = -1;
                        // Layout resumes before MIDI feedback comes back with one full refresh.
                        deskResumeLayout();
                        disableMidiFeedback = false;
                        RefreshMidiFeedback();
                    }
                }
            }
        }

        /// <summary>
        /// Also suspends every desk panel and each of its children; deskResumeLayout must cover the
        /// same controls.
        /// </summary>
        private void deskSuspendLayout()
        {
            // Outer containers are suspended first, then each desk panel and its direct children.
            // Deeper descendants are not suspended.
            splitContainer1.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            listView1.SuspendLayout();
            deskPanelContainer.SuspendLayout();
            for (int i = 0; i < deskPanelContainer.Controls.Count; i++)
            {
                deskPanelContainer.Controls[i].SuspendLayout();
                for (int j = 0; j < deskPanelContainer.Controls[i].Controls.Count; j++)
                    deskPanelContainer.Controls[i].Controls[j].SuspendLayout();
            }
        }

        /// <summary>
        /// The parameterless ResumeLayout also performs any pending layout, so each control is laid
        /// out as soon as it is resumed.
        /// </summary>
        private void deskResumeLayout()
        {
            splitContainer1.ResumeLayout();
            splitContainer1.Panel1.ResumeLayout();
            splitContainer1.Panel2.ResumeLayout();
            listView1.ResumeLayout();
            deskPanelContainer.ResumeLayout();
            for (int i = 0; i < deskPanelContainer.Controls.Count; i++)
            {
                deskPanelContainer.Controls[i].ResumeLayout();
                for (int j = 0; j < deskPanelContainer.Controls[i].Controls.Count; j++)
                    deskPanelContainer.Controls[i].Controls[j].ResumeLayout();
            }
        }

        /// <summary>
        /// Clears all panels and builds them in desk order, so panel i is desk i again.
        /// </summary>
        private void buildAllDesks(bool CheckPba = true)
        {
            // While updates are off, only the flag is set, and the full rebuild runs once when
            // they come back on.
            if (DisableGUIUpdate)
            {
                buildAllDesksAtEnablingGUIUpdate = true;
                return;
            }
            showLoadStatus("Building Desks", null, 0);
            if (CheckPba) if (pba != null) { pba.CheckButtons(); }
            // The panels are copied to an array first, because the collection is cleared and the
            // panels are disposed below.
            Control[] oldDeskPanels = deskPanelContainer.Controls.Cast<Control>().ToArray();
            foreach (Control oldPanel in oldDeskPanels)
            {
                // The desk buttons belong to pba and are added again below; the headers go with
                // their panel.
                foreach (DeskButton oldButton in oldPanel.Controls.OfType<DeskButton>().ToArray())
                    oldPanel.Controls.Remove(oldButton);
            }
            deskPanelContainer.Controls.Clear();
            // Disposing a panel also disposes its child controls. The desk buttons were removed
            // beforehand, so only the panels and their headers are destroyed.
            foreach (Control oldPanel in oldDeskPanels)
                oldPanel.Dispose();
            // The container is empty at this point, so buildDesk(j) always appends exactly one
            // panel, and panel j matches desk j.
            for (int j = 0; j < DeskList.Count; j++)
            {
                showLoadStatus(null, "Desk " + (j + 1).ToString() + " of " + DeskList.Count.ToString() + Environment.NewLine + DeskList[j].Name);
                buildDesk(j, false, false);
                // Progress lags one step behind the label. With 4 desks it shows 0, 0.25, 0.5 and
                // 0.75, and the overlay is hidden before 1 is shown.
                showLoadStatus(null, null, ((double)(j) / (double)DeskList.Count));
            }
            preloadDesks();
            // An ActualDeskIndex outside the rebuilt panels is ignored by showDeskPanel.
            showDeskPanel(ActualDeskIndex);
            hideLoadStatus();
        }

        /// <summary>
        /// Missing panels up to deskIndex are created so the panel index keeps matching the desk
        /// index.
        /// </summary>
        private void buildDesk(int deskIndex, bool DoPreload = true, bool CheckPba = true)
        {
            // Negative indices are rejected before queueing, so the queue only ever holds
            // non-negative values.
            if (deskIndex < 0)
                return;

            if (DisableGUIUpdate)
            {
                // The index is queued as is; duplicates are removed when the queue is replayed.
                buildDesksAtEnablingGUIUpdate.Add(deskIndex);
                return;
            }

            if (CheckPba) if (pba != null) { pba.CheckButtons(); }

            Panel pnl = deskPanelContainer;

            // For example, with 2 panels and deskIndex 4, panels 2, 3 and 4 are created, and
            // panels 2 and 3 stay empty until their desks are built.
            if (pnl.Controls.Count <= deskIndex)
            {
                while (pnl.Controls.Count <= deskIndex)
                {
                    FlowLayoutPanelFlickerFree flp = generateNewDeskPanel();
                    pnl.Controls.Add(flp);
                }
            }
            if (pnl.Controls[deskIndex] == null)
                return;

            // The exact type comparison skips any panel that is not precisely a
            // FlowLayoutPanelFlickerFree, including subclasses.
            if (pnl.Controls[deskIndex].GetType() != typeof(FlowLayoutPanelFlickerFree))
                return;
            addDeskButtonsToFlowLayoutPanel((FlowLayoutPanelFlickerFree)pnl.Controls[deskIndex], GetFirstDeskButtonIndex(deskIndex));
            // The index is recorded even when DoPreload is false, so a later preloadDesks call can
            // cover it.
            desksNeedToPreload.Add(deskIndex);
            if (DoPreload)
                preloadDesks();
        }


        /// <summary>
        /// Only empties the panel; the panel stays so indices remain aligned.
        /// </summary>
        private void unbuildDesk(int deskIndex)
        {
            if (deskIndex < 0)
                return;

            Panel pnl = deskPanelContainer;
            // An index past the last panel does nothing and creates no panel.
            if (deskIndex < pnl.Controls.Count)
            {
                if (pnl.Controls[deskIndex] == null)
                    return;

                if (pnl.Controls[deskIndex].GetType() != typeof(FlowLayoutPanelFlickerFree))
                    return;

                removeDeskButtonsFromFlowLayoutPanel((FlowLayoutPanelFlickerFree)pnl.Controls[deskIndex]);
            }
        }

        /// <summary>
        /// The target panel is made visible before the others are hidden. Out-of-range indices are
        /// ignored.
        /// </summary>
        private void showDeskPanel(int index)
        {
            // The request is queued before the range check, because the target panel may only
            // exist after the replay has built it.
            if (DisableGUIUpdate)
            {
                showDeskPanelAtEnablingGUIUpdate = index;
                return;
            }
            if (index < 0 || index >= deskPanelContainer.Controls.Count)
                return;

            // Visible is read before it is written, so panels already in the right state are not
            // touched.
            if (!deskPanelContainer.Controls[index].Visible)
            {
                deskPanelContainer.Controls[index].Visible = true;
            }
            for (int i = 0; i < deskPanelContainer.Controls.Count; i++)
            {
                if (i != index)
                    if (deskPanelContainer.Controls[i].Visible)
                        deskPanelContainer.Controls[i].Visible = false;
            }
        }

        private void preloadDesks(bool PreloadAll = false)
        {
        }
        #endregion

        #region LoadSaveGUI
        /// <summary>
        /// Does nothing while the control is hidden. Values are stored on every call but painted at
        /// most every 100 ms; Refresh paints at once because the UI thread is busy loading. Null
        /// arguments keep the previous values. Progress is a 0..1 fraction shown as a clamped
        /// percentage, e.g. 0.4567 shows 45%.
        /// </summary>
        private void showLoadStatus(string text1 = null, string text2 = null, double? progress1_norm = null, double? progress2_norm = null)
        {
            // Arguments passed while the control is hidden are dropped, not stored.
            if (!this.Visible)
                return;

            // On first show, the bar is reset to 0% before the overlay is raised, so the value
            // from a previous run is never seen.
            if (!panelLoadingDesks.Visible)
            {
                this.circularProgressBar1.Value = 0;
                this.circularProgressBar1.Text = @"0%";
                this.circularProgressBar1.Refresh();
                panelLoadingDesks.BringToFront();
                panelLoadingDesks.Visible = true;
                panelLoadingDesks.Refresh();
            }

            bool invalidateObjects = false;
            // lastLoadUpdate starts at the default DateTime, so the first call always paints.
            if ((DateTime.Now - lastLoadUpdate).TotalMilliseconds > 100)
            {
                invalidateObjects = true;
                lastLoadUpdate = DateTime.Now;
            }
            if (text1 != null)
            {
                loadText1 = text1;
                text1RefreshPending = true;
            }
            if (text2 != null)
            {
                loadText2 = text2;
                text2RefreshPending = true;
            }
            if (progress1_norm != null)
            {
                // The fraction is stored unclamped; clamping happens only when it is converted for
                // display.
                loadProgress1 = (double)progress1_norm;
                progress1RefreshPending = true;
            }
            if (invalidateObjects)
            {
                if (text1RefreshPending)
                {
                    this.lblLoadingDeskInfo1.Text = loadText1;
                    lblLoadingDeskInfo1.Refresh();
                    text1RefreshPending = false;
                }
                if (text2RefreshPending)
                {
                    this.lblLoadingDeskInfo2.Text = loadText2;
                    lblLoadingDeskInfo2.Refresh();
                    text2RefreshPending = false;
                }
                if (progress1RefreshPending)
                {
                    // The cast truncates toward zero. 0.999 shows 99%, only 1.0 or more shows
                    // 100%, and -0.5 gives -50, which is clamped to 0.
                    int tmpVal = (int)(loadProgress1 * 100);
                    if (tmpVal < 0) tmpVal = 0;
                    if (tmpVal > 100) tmpVal = 100;
                    // The bar is not repainted if the whole percentage has not changed.
                    if (tmpVal != this.circularProgressBar1.Value)
                    {
                        this.circularProgressBar1.Value = tmpVal;
                        this.circularProgressBar1.Text = tmpVal.ToString() + @"%";
                        this.circularProgressBar1.Refresh();
                    }
                    progress1RefreshPending = false;
                }
            }
        }
        /// <summary>
        /// Sent to back so it no longer covers the split container, which has the same bounds.
        /// </summary>
        private void hideLoadStatus()
        {
            panelLoadingDesks.Visible = false;
            panelLoadingDesks.SendToBack();
        }

        #endregion

        #region ReadOnly Code
        /// <summary>
        /// Locking is always allowed; unlocking needs UNLOCK_DESK.
        /// </summary>
        private void BtnLockDesk_Click(object sender, EventArgs e)
        {
            if (DeskLocked)
            {
                // If the right is refused, the desk stays locked and the button is left as it is.
                if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.UNLOCK_DESK))
                { return; }
                DeskLocked = false;
            }
            else DeskLocked = true;
        }

        /// <summary>
        /// The lock state lives in the assignment table; without one the desk reads unlocked and
        /// setting is ignored. Image 0 shows the lock, image 1 the open lock, and the timer blinks
        /// the button while locked.
        /// </summary>
        public bool DeskLocked
        {
            get { return pba == null ? false : pba.GetButtonLock(); }
            set
            {
                if (pba != null)
                {
                    // The lock is written only when it differs, but the icon and the timer are
                    // updated on every set, so assigning the current value also refreshes the
                    // button.
                    if (pba.GetButtonLock() != value)
                        pba.SetButtonLock(value);
                    if (pba.GetButtonLock())
                    {
                        btnLockDesk.ImageIndex = 0;
                        tmrDeskLockButtonBlink.Enabled = true;
                    }
                    else
                    {
                        btnLockDesk.ImageIndex = 1;
                        tmrDeskLockButtonBlink.Enabled = false;
                        // Transparent clears any colour the blink left on the button when the
                        // timer stopped.
                        btnLockDesk.BackColor = Color.Transparent;
                    }
                }
            }
        }

        /// <summary>
        /// Changes the lock without updating the icon or the blink timer.
        /// </summary>
        private void SetButtonLockState(bool lockState)
        {
            if (pba == null)
                return;

            pba.SetButtonLock(lockState);
        }

        private void DeskPanelContainer_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Toggles on each 400 ms tick between orange-red and transparent.
        /// </summary>
        private void TmrDeskLockButtonBlink_Tick(object sender, EventArgs e)
        {
            // Any colour other than OrangeRed, including the initial Transparent, switches to
            // OrangeRed first.
            if (btnLockDesk.BackColor == Color.OrangeRed)
            {
                btnLockDesk.BackColor = Color.Transparent;
            }
            else
            {
                btnLockDesk.BackColor = Color.OrangeRed;
            }
        }

        #endregion

        #region Windows Designer generated code
        protected override void Dispose(bool disposing)
        {
            // components holds the context menus, image list, tooltip and blink timer, so
            // disposing it also stops the timer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eucDesk.Desk));
            this.deskListContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addNewDeskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateDeskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshDeskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshAllDesksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.clearDeskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDeskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.deskSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnLockDesk = new System.Windows.Forms.Button();
            this.ilLockUnlock = new System.Windows.Forms.ImageList(this.components);
            this.chkBoxShowTest = new System.Windows.Forms.CheckBox();
            this.chkBoxShowVLJ = new System.Windows.Forms.CheckBox();
            this.listView1 = new belsaRia.ListViewAlwaysSelected();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.verticalLabel1 = new randz.CustomControls.VerticalLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.deskPanelContainer = new System.Windows.Forms.Panel();
            this.deskContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DeskButtonToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelLoadingDesks = new System.Windows.Forms.Panel();
            this.circularProgressBar1 = new CircularProgressBar.CircularProgressBar();
            this.lblLoadingDeskInfo2 = new System.Windows.Forms.Label();
            this.lblLoadingDeskInfo1 = new System.Windows.Forms.Label();
            this.tmrDeskLockButtonBlink = new System.Windows.Forms.Timer(this.components);
            this.deskListContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelLoadingDesks.SuspendLayout();
            this.SuspendLayout();
            // 
            // deskListContextMenuStrip
            // 
            this.deskListContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewDeskToolStripMenuItem,
            this.duplicateDeskToolStripMenuItem,
            this.toolStripSeparator2,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.toolStripSeparator3,
            this.refreshDeskToolStripMenuItem,
            this.refreshAllDesksToolStripMenuItem,
            this.toolStripSeparator1,
            this.clearDeskToolStripMenuItem,
            this.deleteDeskToolStripMenuItem,
            this.toolStripSeparator4,
            this.deskSettingsToolStripMenuItem});
            this.deskListContextMenuStrip.Name = "deskListContextMenuStrip";
            this.deskListContextMenuStrip.ShowImageMargin = false;
            this.deskListContextMenuStrip.Size = new System.Drawing.Size(181, 226);
            this.deskListContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.deskListContextMenuStrip_Opening);
            // 
            // addNewDeskToolStripMenuItem
            // 
            this.addNewDeskToolStripMenuItem.Name = "addNewDeskToolStripMenuItem";
            this.addNewDeskToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addNewDeskToolStripMenuItem.Text = "Add new Desk";
            this.addNewDeskToolStripMenuItem.Click += new System.EventHandler(this.addNewDeskToolStripMenuItem_Click);
            // 
            // duplicateDeskToolStripMenuItem
            // 
            this.duplicateDeskToolStripMenuItem.Name = "duplicateDeskToolStripMenuItem";
            this.duplicateDeskToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.duplicateDeskToolStripMenuItem.Text = "Duplicate Desk";
            this.duplicateDeskToolStripMenuItem.Click += new System.EventHandler(this.duplicateDeskToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // moveUpToolStripMenuItem
            // 
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.moveUpToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.moveUpToolStripMenuItem.Text = "Move Up";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
            // 
            // moveDownToolStripMenuItem
            // 
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.moveDownToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.moveDownToolStripMenuItem.Text = "Move Down";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // refreshDeskToolStripMenuItem
            // 
            this.refreshDeskToolStripMenuItem.Name = "refreshDeskToolStripMenuItem";
            this.refreshDeskToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.refreshDeskToolStripMenuItem.Text = "Refresh Desk";
            this.refreshDeskToolStripMenuItem.Click += new System.EventHandler(this.refreshDeskToolStripMenuItem_Click);
            // 
            // refreshAllDesksToolStripMenuItem
            // 
            this.refreshAllDesksToolStripMenuItem.Name = "refreshAllDesksToolStripMenuItem";
            this.refreshAllDesksToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.refreshAllDesksToolStripMenuItem.Text = "Refresh All Desks";
            this.refreshAllDesksToolStripMenuItem.Click += new System.EventHandler(this.refreshAllDesksToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // clearDeskToolStripMenuItem
            // 
            this.clearDeskToolStripMenuItem.Name = "clearDeskToolStripMenuItem";
            this.clearDeskToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.clearDeskToolStripMenuItem.Text = "Clear Desk";
            this.clearDeskToolStripMenuItem.Click += new System.EventHandler(this.clearDeskToolStripMenuItem_Click);
            // 
            // deleteDeskToolStripMenuItem
            // 
            this.deleteDeskToolStripMenuItem.Name = "deleteDeskToolStripMenuItem";
            this.deleteDeskToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deleteDeskToolStripMenuItem.Text = "Delete Desk";
            this.deleteDeskToolStripMenuItem.Click += new System.EventHandler(this.deleteDeskToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(177, 6);
            // 
            // deskSettingsToolStripMenuItem
            // 
            this.deskSettingsToolStripMenuItem.Name = "deskSettingsToolStripMenuItem";
            this.deskSettingsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deskSettingsToolStripMenuItem.Text = "Desk Settings";
            this.deskSettingsToolStripMenuItem.Click += new System.EventHandler(this.deskSettingsToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnLockDesk);
            this.splitContainer1.Panel1.Controls.Add(this.chkBoxShowTest);
            this.splitContainer1.Panel1.Controls.Add(this.chkBoxShowVLJ);
            this.splitContainer1.Panel1.Controls.Add(this.listView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.verticalLabel1);
            this.splitContainer1.Panel2.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel2.Controls.Add(this.deskPanelContainer);
            this.splitContainer1.Size = new System.Drawing.Size(994, 794);
            this.splitContainer1.SplitterDistance = 190;
            this.splitContainer1.TabIndex = 4;
            this.splitContainer1.DoubleClick += new System.EventHandler(this.splitContainer1_DoubleClick);
            // 
            // btnLockDesk
            // 
            this.btnLockDesk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLockDesk.BackColor = System.Drawing.Color.Transparent;
            this.btnLockDesk.ImageIndex = 1;
            this.btnLockDesk.ImageList = this.ilLockUnlock;
            this.btnLockDesk.Location = new System.Drawing.Point(155, 4);
            this.btnLockDesk.Name = "btnLockDesk";
            this.btnLockDesk.Size = new System.Drawing.Size(32, 32);
            this.btnLockDesk.TabIndex = 6;
            this.btnLockDesk.UseVisualStyleBackColor = false;
            this.btnLockDesk.Click += new System.EventHandler(this.BtnLockDesk_Click);
            // 
            // ilLockUnlock
            // 
            this.ilLockUnlock.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLockUnlock.ImageStream")));
            this.ilLockUnlock.TransparentColor = System.Drawing.Color.Transparent;
            this.ilLockUnlock.Images.SetKeyName(0, "Lock_480.png");
            this.ilLockUnlock.Images.SetKeyName(1, "Unlock_480.png");
            // 
            // chkBoxShowTest
            // 
            this.chkBoxShowTest.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkBoxShowTest.AutoSize = true;
            this.chkBoxShowTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxShowTest.Location = new System.Drawing.Point(47, 4);
            this.chkBoxShowTest.Name = "chkBoxShowTest";
            this.chkBoxShowTest.Size = new System.Drawing.Size(49, 23);
            this.chkBoxShowTest.TabIndex = 5;
            this.chkBoxShowTest.Text = "TEST";
            this.chkBoxShowTest.UseVisualStyleBackColor = true;
            this.chkBoxShowTest.CheckedChanged += new System.EventHandler(this.chkBoxShowTest_CheckedChanged);
            // 
            // chkBoxShowVLJ
            // 
            this.chkBoxShowVLJ.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkBoxShowVLJ.AutoSize = true;
            this.chkBoxShowVLJ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxShowVLJ.Location = new System.Drawing.Point(3, 4);
            this.chkBoxShowVLJ.Name = "chkBoxShowVLJ";
            this.chkBoxShowVLJ.Size = new System.Drawing.Size(38, 23);
            this.chkBoxShowVLJ.TabIndex = 4;
            this.chkBoxShowVLJ.Text = "VLJ";
            this.chkBoxShowVLJ.UseVisualStyleBackColor = true;
            this.chkBoxShowVLJ.CheckedChanged += new System.EventHandler(this.chkBoxShowVLJ_CheckedChanged);
            // 
            // listView1
            // 
            this.listView1.AllowDrop = true;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.AutoArrange = false;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listView1.ContextMenuStrip = this.deskListContextMenuStrip;
            this.listView1.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold);
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(3, 42);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(184, 749);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listView1_ColumnWidthChanged);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.DragOver += new System.Windows.Forms.DragEventHandler(this.listView1_DragOver);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Desk-List";
            // 
            // verticalLabel1
            // 
            this.verticalLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.verticalLabel1.Font = new System.Drawing.Font("Segoe UI", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.verticalLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(227)))));
            this.verticalLabel1.Location = new System.Drawing.Point(731, 0);
            this.verticalLabel1.Name = "verticalLabel1";
            this.verticalLabel1.RenderingMode = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.verticalLabel1.Size = new System.Drawing.Size(66, 737);
            this.verticalLabel1.TabIndex = 4;
            this.verticalLabel1.Text = "lightdesk.example";
            this.verticalLabel1.TextDrawMode = randz.CustomControls.DrawMode.GdiPlus;
            this.verticalLabel1.TransparentBackground = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(749, 743);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // deskPanelContainer
            // 
            this.deskPanelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deskPanelContainer.Location = new System.Drawing.Point(0, 0);
            this.deskPanelContainer.Margin = new System.Windows.Forms.Padding(0);
            this.deskPanelContainer.Name = "deskPanelContainer";
            this.deskPanelContainer.Size = new System.Drawing.Size(737, 794);
            this.deskPanelContainer.TabIndex = 7;
            this.deskPanelContainer.SizeChanged += new System.EventHandler(this.DeskPanelContainer_SizeChanged);
            // 
            // deskContextMenuStrip
            // 
            this.deskContextMenuStrip.Name = "deskContextMenuStrip";
            this.deskContextMenuStrip.ShowImageMargin = false;
            this.deskContextMenuStrip.Size = new System.Drawing.Size(156, 26);
            // 
            // DeskButtonToolTip
            // 
            this.DeskButtonToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.DeskButtonToolTip.UseAnimation = false;
            this.DeskButtonToolTip.UseFading = false;
            this.DeskButtonToolTip.Popup += new System.Windows.Forms.PopupEventHandler(this.DeskButtonToolTip_Popup);
            // 
            // panelLoadingDesks
            // 
            this.panelLoadingDesks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLoadingDesks.Controls.Add(this.circularProgressBar1);
            this.panelLoadingDesks.Controls.Add(this.lblLoadingDeskInfo2);
            this.panelLoadingDesks.Controls.Add(this.lblLoadingDeskInfo1);
            this.panelLoadingDesks.Location = new System.Drawing.Point(3, 3);
            this.panelLoadingDesks.Name = "panelLoadingDesks";
            this.panelLoadingDesks.Size = new System.Drawing.Size(994, 794);
            this.panelLoadingDesks.TabIndex = 8;
            this.panelLoadingDesks.Visible = false;
            // 
            // circularProgressBar1
            // 
            this.circularProgressBar1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.circularProgressBar1.AnimationFunction = WinFormAnimation.KnownAnimationFunctions.Liner;
            this.circularProgressBar1.AnimationSpeed = 0;
            this.circularProgressBar1.BackColor = System.Drawing.Color.Transparent;
            this.circularProgressBar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.circularProgressBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(227)))));
            this.circularProgressBar1.InnerColor = System.Drawing.Color.Transparent;
            this.circularProgressBar1.InnerMargin = 2;
            this.circularProgressBar1.InnerWidth = -1;
            this.circularProgressBar1.Location = new System.Drawing.Point(397, 71);
            this.circularProgressBar1.MarqueeAnimationSpeed = 2000;
            this.circularProgressBar1.Name = "circularProgressBar1";
            this.circularProgressBar1.OuterColor = System.Drawing.Color.White;
            this.circularProgressBar1.OuterMargin = -14;
            this.circularProgressBar1.OuterWidth = 14;
            this.circularProgressBar1.ProgressColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(227)))));
            this.circularProgressBar1.ProgressWidth = 14;
            this.circularProgressBar1.SecondaryFont = new System.Drawing.Font("Microsoft Sans Serif", 36F);
            this.circularProgressBar1.Size = new System.Drawing.Size(200, 200);
            this.circularProgressBar1.StartAngle = 270;
            this.circularProgressBar1.SubscriptColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.circularProgressBar1.SubscriptMargin = new System.Windows.Forms.Padding(10, -35, 0, 0);
            this.circularProgressBar1.SubscriptText = "";
            this.circularProgressBar1.SuperscriptColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.circularProgressBar1.SuperscriptMargin = new System.Windows.Forms.Padding(10, 35, 0, 0);
            this.circularProgressBar1.SuperscriptText = "";
            this.circularProgressBar1.TabIndex = 3;
            this.circularProgressBar1.Text = "100%";
            this.circularProgressBar1.TextMargin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.circularProgressBar1.Value = 100;
            // 
            // lblLoadingDeskInfo2
            // 
            this.lblLoadingDeskInfo2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoadingDeskInfo2.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadingDeskInfo2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(227)))));
            this.lblLoadingDeskInfo2.Location = new System.Drawing.Point(3, 277);
            this.lblLoadingDeskInfo2.Margin = new System.Windows.Forms.Padding(3);
            this.lblLoadingDeskInfo2.Name = "lblLoadingDeskInfo2";
            this.lblLoadingDeskInfo2.Size = new System.Drawing.Size(988, 511);
            this.lblLoadingDeskInfo2.TabIndex = 2;
            this.lblLoadingDeskInfo2.Text = "<DeskName>";
            this.lblLoadingDeskInfo2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblLoadingDeskInfo1
            // 
            this.lblLoadingDeskInfo1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoadingDeskInfo1.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadingDeskInfo1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(227)))));
            this.lblLoadingDeskInfo1.Location = new System.Drawing.Point(3, 3);
            this.lblLoadingDeskInfo1.Margin = new System.Windows.Forms.Padding(3);
            this.lblLoadingDeskInfo1.Name = "lblLoadingDeskInfo1";
            this.lblLoadingDeskInfo1.Size = new System.Drawing.Size(988, 62);
            this.lblLoadingDeskInfo1.TabIndex = 0;
            this.lblLoadingDeskInfo1.Text = "Loading Desks 0 of 0";
            this.lblLoadingDeskInfo1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tmrDeskLockButtonBlink
            // 
            this.tmrDeskLockButtonBlink.Interval = 400;
            this.tmrDeskLockButtonBlink.Tick += new System.EventHandler(this.TmrDeskLockButtonBlink_Tick);
            // 
            // Desk
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelLoadingDesks);
            this.DoubleBuffered = true;
            this.Name = "Desk";
            this.Size = new System.Drawing.Size(1000, 800);
            this.SizeChanged += new System.EventHandler(this.Desk_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.Desk_VisibleChanged);
            this.deskListContextMenuStrip.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelLoadingDesks.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each item's Tag is the desk index of that row.
        /// </summary>
        private belsaRia.ListViewAlwaysSelected listView1;
        private ContextMenuStrip deskListContextMenuStrip;
        private ToolStripMenuItem addNewDeskToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem clearDeskToolStripMenuItem;
        private ToolStripMenuItem deleteDeskToolStripMenuItem;
        private ToolStripMenuItem duplicateDeskToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem moveUpToolStripMenuItem;
        private ToolStripMenuItem moveDownToolStripMenuItem;
        /// <summary>
        /// Suspended and resumed together with the desk panels by deskSuspendLayout and
        /// deskResumeLayout.
        /// </summary>
        private SplitContainer splitContainer1;
        private ToolTip DeskButtonToolTip;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem deskSettingsToolStripMenuItem;
        private randz.CustomControls.VerticalLabel verticalLabel1;
        private PictureBox pictureBox1;
        private ColumnHeader columnHeader2;
        private CheckBox chkBoxShowVLJ;
        private CheckBox chkBoxShowTest;
        private ContextMenuStrip deskContextMenuStrip;

        /// <summary>
        /// Covers the same area as splitContainer1 and is brought to the front while loading.
        /// </summary>
        private Panel panelLoadingDesks;
        /// <summary>
        /// Shows the second text of showLoadStatus; lblLoadingDeskInfo1 shows the first.
        /// </summary>
        private Label lblLoadingDeskInfo2;
        private Label lblLoadingDeskInfo1;
        /// <summary>
        /// Child i is the panel of desk i.
        /// </summary>
        private Panel deskPanelContainer;

        /// <summary>
        /// Shows the first progress value of showLoadStatus as a whole percentage from 0 to 100,
        /// with the matching text.
        /// </summary>
        private CircularProgressBar.CircularProgressBar circularProgressBar1;
        private ToolStripMenuItem refreshDeskToolStripMenuItem;
        private ToolStripMenuItem refreshAllDesksToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private Button btnLockDesk;
        private ImageList ilLockUnlock;
        /// <summary>
        /// Runs at 400 ms only while the desk is locked. The DeskLocked setter turns it on and off.
        /// </summary>
        private Timer tmrDeskLockButtonBlink;

        #endregion
    }
}
