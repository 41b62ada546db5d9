using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EnigmaGUI
{
    public partial class DeskButtonSettings : Form
    {
        #region properties
        public bool DataChanged { get; private set; }
        public bool ActivateButton { get; set; }
        #endregion


        #region internal variables
        private readonly DeskElements.ProgramButtonInfo.GetTextDelegate GetText;
        private readonly ProgramButtonSaveData.ProgramButtonSaveData pbsd_intern;
        private ProgramButtonSaveData.ProgramButtonSaveData pbsd_extern;
        private bool EnableListSelectionChanged;
        private readonly DeskElements.DeskButton DeskButtonExternalInstance;
        public ModelAssignements.cModelAssignementDefinitions.GetSlaveBitmapDelegate GetSlaveBitmap;
        public ModelAssignements.cModelAssignementDefinitions.IsBuildinProgramDelegate IsBuildinProgram;
        private bool FormLoading;
        private bool DisableFractionalUpDownValueChangeEvent;
        private int lastPreviewCategoryNo;
        private int lastPreviewGroupNo;
        private int lastPreviewPgmNo;
        private bool disableAddRemoveProgram;
        #endregion

        /// <summary>
        /// defines where a list box index is scrolled to within the visible area.
        /// </summary>
        private enum E_ListBoxScrollDestination
        {
            Top = 0,
            Middle = 1,
            Bottom = 2
        }

        /// <summary>
        /// create a new instance of the DeskButtonSettings modal dialog
        /// </summary>
        /// <param name="pbsd">Program button save data</param>
        /// <param name="getText">Delegate to get programm text</param>
        /// <param name="deskButtonExternalInstance">the external button instance</param>
        public DeskButtonSettings(ProgramButtonSaveData.ProgramButtonSaveData pbsd, DeskElements.ProgramButtonInfo.GetTextDelegate getText, DeskElements.DeskButton deskButtonExternalInstance)
        {
            InitializeComponent();
            JalnoVia.Themes.SetControlColor(this, true);

            // The grid position of the edited button is shown in the caption.
            Text = "PrivoVio: Button " + deskButtonExternalInstance.GridPositionText;

            GetText = getText;

            // Kept as the caller's own instance; GetData returns it unchanged unless OK replaces
            // it with a copy.
            pbsd_extern = pbsd;

            if (pbsd_extern.IsEmpty)
            {
                //use data of last program button save data as start point
                pbsd_intern = TelteTro.iuClassUtils.Copy(EnigmaSettings.Settings.Actual.DBS_LastProgramButtonSaveData);
                // Field initializers run before the constructor body, so this overrides the -1
                // default; the program list is scrolled to this number on load without selecting
                // it.
                scrollToPgmNo = pbsd_intern.PgmNo;
                //the last program button save data have definetly no assignment (otherwise the programm button save data would not be Empty)
                pbsd_intern.PgmNo = 0;
            }
            else
            {
                //make a copy of the pbsd to start dialog, otherwise the base data will changed also -> this is not wanted
                pbsd_intern = TelteTro.iuClassUtils.Copy(pbsd_extern);
            }

            DeskButtonExternalInstance = deskButtonExternalInstance;

            DataChanged = false;

            // Set after InitializeComponent, so these override the designer's DisplayMember of
            // "Value" on lbGroup; the lists are filled through Items with ValueTextPair entries.
            lbCategory.ValueMember = "Value";
            lbCategory.DisplayMember = "Text";

            lbGroup.ValueMember = "Value";
            lbGroup.DisplayMember = "Text";

            lbPgm.ValueMember = "Value";
            lbPgm.DisplayMember = "Text";

            setPreviewButtonData();

            // Removing before adding keeps exactly one subscription per instance; FormClosed
            // removes both again so the engine no longer calls a closed form.
            ProgramEngine.cProgramEngine.OnProgramAdd -= ActiveProgramAdded;
            ProgramEngine.cProgramEngine.OnProgramAdd += ActiveProgramAdded;
            ProgramEngine.cProgramEngine.OnProgramRemove -= ActiveProgramRemoved;
            ProgramEngine.cProgramEngine.OnProgramRemove += ActiveProgramRemoved;
        }

        /// <summary>
        /// set data for preview button
        /// </summary>
        private void setPreviewButtonData()
        {
            // btnOK.Enabled doubles as "a complete program is selected": the list handlers disable
            // it on category or group change and enable it when a program is picked.
            if (btnOK.Enabled)
            {
                DeskElements.ProgramButtonInfo.UpdateButtonText(deskButton1, pbsd_intern, GetText);
                // Called on every setting change, so a checked preview button restarts with the
                // new values.
                AddRemovePreviewProgram(deskButton1.Checked, pbsd_intern);
            }
            else
            {
                deskButton1.Enabled = false;
                deskButton1.Checked = false;
                // Only category and group are passed, so every preview program of the last
                // previewed group is removed, not just the last program.
                ProgramEngine.cProgramEngine.RemovePrograms(Layers.Layer.ELayers.LAY_PGM_PREVIEW,lastPreviewCategoryNo,lastPreviewGroupNo);
            }
        }

        /// <summary>
        /// get data from this dialog
        /// </summary>
        /// <returns></returns>
        public ProgramButtonSaveData.ProgramButtonSaveData GetData()
        {
            return pbsd_extern;
        }
 

        /// <summary>
        /// cancel button from dialog clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            //user aborted the dialog
            //nothing to change
            DataChanged = false;
            // Even on cancel the caller learns whether the preview button is latched on in toggle
            // mode.
            ActivateButton = deskButton1.Enabled && deskButton1.Checked && pbsd_intern.Mode == ProgramButtonSaveData.DeskButtonMode.Toggle;

            TelteTro.iuFormPositionUtils.SaveWindowPosition(this, EnigmaSettings.Settings.Actual.DBS_FormPositionPatameters);

            Close();
        }
        
        #region struff regarding program list editing

        /// <summary>
        /// ok button from dialog clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // -1 is set by the list handlers when category or group changes without a new program
            // being picked.
            if (pbsd_intern.CategoryNo < 0 || pbsd_intern.GroupNo < 0 || pbsd_intern.PgmNo < 0)
            {
                MessageBox.Show(this, "Bitte Programm auswählen!", "Auswahl unvollständig", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            // Min and Max keep the check valid whichever of TOP and BOTTOM has the larger number.
            if( pbsd_intern.LayerNo < Math.Min((int)Layers.Layer.ELayers.LAY_PGM_TOP, (int)Layers.Layer.ELayers.LAY_PGM_BOTTOM) ||
                pbsd_intern.LayerNo > Math.Max((int)Layers.Layer.ELayers.LAY_PGM_TOP, (int)Layers.Layer.ELayers.LAY_PGM_BOTTOM))
            {
                MessageBox.Show(this, "Bitte Layer auswählen!", "Layer ungültig", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            ActivateButton = deskButton1.Enabled && deskButton1.Checked && pbsd_intern.Mode == ProgramButtonSaveData.DeskButtonMode.Toggle;

            // A copy, so the returned data is not affected by anything done to pbsd_intern
            // afterwards.
            pbsd_extern = TelteTro.iuClassUtils.Copy(pbsd_intern);

            // A separate copy becomes the starting point the next time the dialog opens for an
            // empty button.
            EnigmaSettings.Settings.Actual.DBS_LastProgramButtonSaveData = TelteTro.iuClassUtils.Copy(pbsd_intern);

            DataChanged = true;

            TelteTro.iuFormPositionUtils.SaveWindowPosition(this, EnigmaSettings.Settings.Actual.DBS_FormPositionPatameters);

            Close();
        }

        /// <summary>
        /// kill any preview programm
        /// </summary>
        public void killPreviewProgram()
        {
            ProgramEngine.cProgramEngine.RemovePrograms(Layers.Layer.ELayers.LAY_PGM_PREVIEW, lastPreviewCategoryNo, lastPreviewGroupNo);
        }


        /// <summary>
        /// returns the list index of the value
        /// </summary>
        /// <param name="lb">The Listbox which contains the entries</param>
        /// <param name="value">The value to search for</param>
        /// <returns>The found index or -1 if nothing found</returns>
        private int getIndexFromValue(ListBox lb, int value)
        {
            for (int i = 0; i < lb.Items.Count; i++)
            {
                // Returns the first match; null items are skipped and every other item must be a
                // ValueTextPair or the cast throws.
                if (lb.Items[i] != null && ((iuValueTextPair.ValueTextPair)lb.Items[i]).Value == value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Loads the slave bitmap
        /// </summary>
        /// <param name="CategoryNo">Category number</param>
        /// <param name="GroupNo">Group number</param>
        private void LoadSlaveBitmap(int CategoryNo, int GroupNo)
        {
            if (GetSlaveBitmap != null)
            {
                // The delegate may return null, which leaves the picture empty.
                pictureBoxModelImage.Image = GetSlaveBitmap(CategoryNo, GroupNo);
            }
            else
            {
                pictureBoxModelImage.Image = null;
            }

        }

        private int scrollToPgmNo = -1;

        private Color DimmingLevelOriginalBackColor = Color.Empty;

        /// <summary>
        /// load the dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeskButtonSettings_Load(object sender, System.EventArgs e)
        {
            // While set, the trigger handler keeps the stored step and fade times instead of
            // copying them from up-downs that still hold their previous values.
            FormLoading = true;

            TelteTro.iuFormPositionUtils.RestoreWindowPosition(this, EnigmaSettings.Settings.Actual.DBS_FormPositionPatameters);

            LoadCategoryList();

            int select_index = getIndexFromValue(lbCategory, pbsd_intern.CategoryNo);
            if (select_index != -1)
            {
                // Scrolling first places the entry in the middle; assigning SelectedIndex
                // afterwards only scrolls if the entry is not visible, which it then is.
                ScrollToListBoxIndex(lbCategory, select_index, E_ListBoxScrollDestination.Middle);
                lbCategory.SelectedIndex = select_index;

                LoadGroupList();

                select_index = getIndexFromValue(lbGroup, pbsd_intern.GroupNo);
                if (select_index != -1)
                {
                    ScrollToListBoxIndex(lbGroup, select_index, E_ListBoxScrollDestination.Middle);
                    lbGroup.SelectedIndex = select_index;

                    LoadPgmList();

                    select_index = getIndexFromValue(lbPgm, pbsd_intern.PgmNo);
                    if (select_index != -1)
                    {
                        ScrollToListBoxIndex(lbPgm, select_index, E_ListBoxScrollDestination.Middle);
                        lbPgm.SelectedIndex = select_index;
                        btnOK.Enabled = true;
                    }
                    else
                    {
                        // For an empty button PgmNo is 0, so nothing is selected; the list is only
                        // scrolled to the program of the last saved data.
                        select_index = getIndexFromValue(lbPgm, scrollToPgmNo);
                        if (select_index != -1)
                        {
                            ScrollToListBoxIndex(lbPgm, select_index, E_ListBoxScrollDestination.Middle);
                        }
                    }

                }
            }

            // Until here the list handlers stay inactive, so the cascaded selections above do not
            // reset GroupNo and PgmNo to -1 or disable OK.
            EnableListSelectionChanged = true;

            LoadSlaveBitmap(pbsd_intern.CategoryNo, pbsd_intern.GroupNo);
            
            tbBtnText.Text = pbsd_intern.ButtonText;
            // The text box is only offered for buttons in CUSTOM size mode.
            tbBtnText.Visible = DeskButtonExternalInstance.SizeMode == DeskElements.EDeskButtonSizeMode.Size80x80;
            lblButtonText.Visible = DeskButtonExternalInstance.SizeMode == DeskElements.EDeskButtonSizeMode.Size80x80;

            //first set trigger list => set limited list
            if (ModelAssignements.cModelAssignementDefinitions.IsMasterProgram(pbsd_intern.CategoryNo, pbsd_intern.GroupNo))
            {
                SetTriggerList(Triggers.Trigger.TriggerListMaster, pbsd_intern.TriggerNo);
            }
            else
            {
                //not a master vertigo program
                SetTriggerList(Triggers.Trigger.TriggerListAll, pbsd_intern.TriggerNo);
            }

            Triggers.Trigger t = new Triggers.Trigger((Triggers.Trigger.TriggerMode)cbTriggerSelect.SelectedValue);

            //init fractionalupdowns
            //Unterscheidung, ob die für die Trigger Modes step und fade verwendeten FractionUpDown Control 
            //für die Mode Beat vorher initialisiert werden müssen
            setFractionalUpDownMode(fudStepTime, t.Mode, "STEP");
            // The mode is set before the value so in beat mode the allowed fractions are in place
            // when the stored time is applied.
            fudStepTime.Value = (decimal)pbsd_intern.StepTime;
            setFractionalUpDownMode(fudFadeTime, t.Mode, "FADE");
            fudFadeTime.Value = (decimal)pbsd_intern.FadeTime;

            // NumericUpDown throws if the value lies outside its Minimum..Maximum range; the
            // designer sets Maximum to 9999.
            nudRepetitions.Value = pbsd_intern.Repetitions;
            // Stored as a fraction, shown as percent: 0.75 appears as 75.
            nudDimmingLevel.Value = (decimal)(pbsd_intern.DimmingLevel * 100);
            SetDimmingLevelBackColor();

            if (pbsd_intern.FeedbackColor == Color.Transparent)
            {
                //in layout, colorComboBox1 is selected (because no other possibilty).
                //If feedback color is transparent -> not assigned
                //but but but, we need one property to show the color (in edit mode as well as in normal mode)
                colorComboBox1.Color = Color.White;
                //assign this color in the desk element
                pbsd_intern.FeedbackColor = colorComboBox1.Color;
            }
            else
            {
                colorComboBox1.Color = pbsd_intern.FeedbackColor;
            }

            cbLayer.Items.Clear();
            cbLayer.Items.Add("Top");
            cbLayer.Items.Add("Normal");
            cbLayer.Items.Add("Bottom");
            // An unknown layer number shows as Normal; the resulting SelectedIndexChanged writes
            // NORMAL back into LayerNo.
            switch ((Layers.Layer.ELayers)pbsd_intern.LayerNo)
            {
                case Layers.Layer.ELayers.LAY_PGM_TOP:
                    cbLayer.SelectedIndex = 0;
                    break;
                case Layers.Layer.ELayers.LAY_PGM_NORMAL:
                    cbLayer.SelectedIndex = 1;
                    break;
                case Layers.Layer.ELayers.LAY_PGM_BOTTOM:
                    cbLayer.SelectedIndex = 2;
                    break;
                default:
                    cbLayer.SelectedIndex = 1;
                    break;
            }

            chkBoxToggle.Checked = pbsd_intern.Mode == ProgramButtonSaveData.DeskButtonMode.Toggle;

            cbKillMode.Items.Clear();
            cbKillMode.Items.Add("KILL NONE");
            cbKillMode.Items.Add("KILL LAYER");
            cbKillMode.Items.Add("KILL ALL");

            // An unknown kill mode shows as KILL LAYER and is written back the same way through
            // SelectedIndexChanged.
            switch (pbsd_intern.KillOtherProgramsMode)
            {
                case ProgramButtonSaveData.EKillOtherPrograms.KILL_NONE:
                    cbKillMode.SelectedIndex = 0;
                    break;
                case ProgramButtonSaveData.EKillOtherPrograms.KILL_LAYER:
                    cbKillMode.SelectedIndex = 1;
                    break;
                case ProgramButtonSaveData.EKillOtherPrograms.KILL_ALL:
                    cbKillMode.SelectedIndex = 2;
                    break;
                default:
                    cbKillMode.SelectedIndex = 1;
                    break;
            }

            chkBoxIgnoreMasterDimmer.Checked = pbsd_intern.IgnoreMasterDimmer;
            chkBoxIgnoreSpeedOverride.Checked = pbsd_intern.IgnoreSpeedOverride;

            //set preview button data last time before leaving the button
            setPreviewButtonData();


            //at least set ActivateButton because this can not be handled in the dialog actually
            if (deskButton1.Enabled && deskButton1.Mode == ProgramButtonSaveData.DeskButtonMode.Toggle)
            {
                deskButton1.Checked = ActivateButton;
            }


            FormLoading = false;
        }

        /// <summary>
        /// Scroll the index within the list box to a specific place
        /// </summary>
        /// <param name="lb">The list box</param>
        /// <param name="index">The index where to scroll to</param>
        /// <param name="dest">The destination the the index within the listbox should be scrolled to</param>
        private void ScrollToListBoxIndex(ListBox lb, int index,  E_ListBoxScrollDestination dest = E_ListBoxScrollDestination.Middle)
        {
            // GetItemHeight(0) needs at least one item.
            if (lb.Items.Count <= 0)
            {
                return;
            }
            // Example: Height 200 and item height 20 give 10 visible rows; Middle for index 30
            // gives topIndex 30 - 5 + 1 = 26.
            int VisibleIndexCount = lb.Height / lb.GetItemHeight(0);
            int topIndex = 0;
            switch (dest)
            {
                case E_ListBoxScrollDestination.Top:
                    topIndex = index;
                    break;
                case E_ListBoxScrollDestination.Middle:
                    topIndex = index - (VisibleIndexCount / 2) + 1;
                    break;
                case E_ListBoxScrollDestination.Bottom:
                    topIndex = index - VisibleIndexCount + 1;
                    break;
            }
            // Clamps to 0..Count-1, so an index near either end never produces an invalid
            // TopIndex.
            if (topIndex < 0)
            {
                topIndex = 0;
            }
            if (topIndex >= lb.Items.Count)
            {
                topIndex = lb.Items.Count - 1;
            }
            lb.TopIndex = topIndex;
        }

        /// <summary>
        /// set trigger list which is allowed for current state
        /// </summary>
        /// <param name="list">the list to set</param>
        private void SetTriggerList(BindingList<iuValueTextPair.ValueTextPair> list, int triggerNo)
        {
            // Assigning DataSource selects the first entry and raises SelectedValueChanged, which
            // would write that trigger and the current up-down times into pbsd_intern, so the
            // handler is detached for the swap and reattached before the stored trigger is
            // selected.
            cbTriggerSelect.SelectedValueChanged -= this.cbTriggerSelect_SelectedValueChanged;
            cbTriggerSelect.DataSource = list;
            cbTriggerSelect.SelectedValueChanged += this.cbTriggerSelect_SelectedValueChanged;

            // A negative trigger number means none is stored, so AFTER_RELEASE is used.
            if (triggerNo >= 0)
            {
                // FindString returns -1 if the display name is not in the current list, which
                // leaves no entry selected.
                cbTriggerSelect.SelectedIndex = cbTriggerSelect.FindString(Triggers.Trigger.GetDisplayNameFromTrigger((Triggers.Trigger.TriggerMode)triggerNo));
            }
            else
            {
                SetDefaultTrigger();
            }

        }

        /// <summary>
        /// Set Default Trigger: "After Release"
        /// </summary>
        private void SetDefaultTrigger()
        {
            cbTriggerSelect.SelectedIndex = cbTriggerSelect.FindString(Triggers.Trigger.GetDisplayNameFromTrigger(Triggers.Trigger.TriggerMode.TRIG_STEP_PRESET_PSE));
        }

        /// <summary>
        /// An entry in the Category list was changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbCategory_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Clearing a list can raise this event with no selected item; the null check skips
            // those calls.
            if (EnableListSelectionChanged && ((ListBox)sender).SelectedItem != null)
            {
                int NewCategoryNo = ((iuValueTextPair.ValueTextPair)((ListBox)sender).SelectedItem).Value;
                if (NewCategoryNo != pbsd_intern.CategoryNo)
                {
                    //something changed?
                    pbsd_intern.CategoryNo = NewCategoryNo;
                    //old group no not valid anymore, so if no new group no programm selected, 
                    //we have a not existing group in the group list, but the user could save with ok,
                    //so its better to reset group no here.
                    pbsd_intern.GroupNo = -1;
                    //also reset PgmNo
                    pbsd_intern.PgmNo = -1;
                    btnOK.Enabled = false;

                    // OK is disabled at this point, so this stops the preview of the previous
                    // program before the group list is rebuilt.
                    setPreviewButtonData();

                    LoadGroupList();

                    LoadSlaveBitmap(pbsd_intern.CategoryNo, pbsd_intern.GroupNo);
                }
            }
        }

        /// <summary>
        /// An entry in the Group list was changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbGroup_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (EnableListSelectionChanged && ((ListBox)sender).SelectedItem != null)
            {
                int NewGroupNo = ((iuValueTextPair.ValueTextPair)((ListBox)sender).SelectedItem).Value;
                if (NewGroupNo != pbsd_intern.GroupNo)
                {
                    //something changed?
                    pbsd_intern.GroupNo = NewGroupNo;
                    //old pgm no not valid anymore, so if no new pgm no programm selected, 
                    //we have a not existing pgm in the pgm list, but the user could save with ok,
                    //so its better to reset pgm no here.
                    pbsd_intern.PgmNo = -1;
                    btnOK.Enabled = false;

                    setPreviewButtonData();

                    LoadPgmList();

                    LoadSlaveBitmap(pbsd_intern.CategoryNo, pbsd_intern.GroupNo);
                }
            }
        }

        /// <summary>
        /// An entry in the Pgm list was changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbPgm_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // No comparison with the old value, so reselecting the same program also refreshes the
            // preview.
            if (EnableListSelectionChanged && ((ListBox)sender).SelectedItem != null)
            {
                //something changed?
                pbsd_intern.PgmNo = ((iuValueTextPair.ValueTextPair)((ListBox)sender).SelectedItem).Value;
                btnOK.Enabled = true;

                setPreviewButtonData();
            }
        }

        /// <summary>
        /// Load the category list
        /// </summary>
        private void LoadCategoryList()
        {
            lbCategory.Items.Clear();
            lbGroup.Items.Clear();
            lbPgm.Items.Clear();

            int s_index = 1;
            GetText(s_index, 0, 0, 0, 0, out string t_category, out string t_group, out string t_master, out string t_trigger, out string t_layer);
            // Categories are numbered consecutively from 1; the first number for which GetText
            // returns no category name ends the loop.
            while (t_category != null)
            {
                iuValueTextPair.ValueTextPair vtpb = new iuValueTextPair.ValueTextPair(s_index, s_index + ": " + t_category, null);
                lbCategory.Items.Add(vtpb);
                s_index++;

                GetText(s_index, 0, 0, 0, 0, out t_category, out t_layer, out t_trigger, out t_master, out t_group);
            }
            // The master category is queried on its own, since its number need not follow the
            // consecutive run.
            s_index = MasterPrograms.cMasterPrograms.MASTER_CATEGORY;
            GetText(s_index, 0, 0, 0, 0, out t_category, out t_group, out t_master, out t_trigger, out t_layer);
            if (t_category != null)
            {
                iuValueTextPair.ValueTextPair vtpb = new iuValueTextPair.ValueTextPair(s_index, s_index + ": " + t_category, null);
                lbCategory.Items.Add(vtpb);
            }
        }

        /// <summary>
        /// Load the group list
        /// </summary>
        private void LoadGroupList()
        {
            lbGroup.Items.Clear();
            lbPgm.Items.Clear();

            // Requires a selected category; a null SelectedItem here throws a
            // NullReferenceException.
            int CategoryNo = ((iuValueTextPair.ValueTextPair)lbCategory.SelectedItem).Value;

            int s_group = 1;
            GetText(CategoryNo, s_group, 0, 0, 0, out string t_category, out string t_group, out string t_master, out string t_trigger, out string t_layer);
            while (t_group != null)
            {
                iuValueTextPair.ValueTextPair vtpb = new iuValueTextPair.ValueTextPair(s_group, s_group + ": " + t_group, null);
                lbGroup.Items.Add(vtpb);
                s_group++;

                GetText(CategoryNo, s_group, 0, 0, 0, out t_master, out t_group, out t_layer, out t_trigger, out t_category);
            }
        }

        /// <summary>
        /// Load the Pgm list
        /// </summary>
        private void LoadPgmList()
        {
            lbPgm.Items.Clear();

            // Requires selected entries in both lbCategory and lbGroup.
            int CategoryNo = ((iuValueTextPair.ValueTextPair)lbCategory.SelectedItem).Value;
            int GroupNo = ((iuValueTextPair.ValueTextPair)lbGroup.SelectedItem).Value;

            //is a master program? to get start value for programs
            int s_pgm = 1;
            //class of master?
            if (ModelAssignements.cModelAssignementDefinitions.IsMasterProgram(pbsd_intern.CategoryNo, pbsd_intern.GroupNo))
            {
                //first set trigger list => set limited list
                SetTriggerList(Triggers.Trigger.TriggerListMaster, pbsd_intern.TriggerNo);
                //change s_pgm to 0 because master has preset program
                s_pgm = 0;
            }
            else
            {
                //first set trigger list => set limited list
                SetTriggerList(Triggers.Trigger.TriggerListAll, pbsd_intern.TriggerNo);
            }

            GetText(CategoryNo, GroupNo, s_pgm, 0, 0, out string t_category, out string t_group, out string t_pgm, out string t_trigger, out string t_layer);
            while (t_pgm != null)
            {
                //check if Pgm is buildin? 
                bool IsBuildInProgram = false;
                bool IgnoreProgram = false;
                if (IsBuildinProgram != null)
                {
                    IsBuildInProgram = IsBuildinProgram(CategoryNo, GroupNo, s_pgm, out bool IsMasterProgram);
                    //buildin master programs are not added
                    IgnoreProgram = IsBuildInProgram & IsMasterProgram;
                }
                if (!IgnoreProgram)
                {
                    // The bool tag marks built-in programs for LbPgm_DrawItem.
                    iuValueTextPair.ValueTextPair vtpb = new iuValueTextPair.ValueTextPair(s_pgm, s_pgm + ": " + t_pgm, IsBuildInProgram/*tag to check, if its a buildin program*/);
                    lbPgm.Items.Add(vtpb);
                }
                s_pgm++;
                GetText(CategoryNo, GroupNo, s_pgm, 0, 0, out t_layer, out t_trigger, out t_pgm, out t_group, out t_category);
            }
        }

        /// <summary>
        /// Button Text Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbBtnText_TextChanged(object sender, System.EventArgs e)
        {
            pbsd_intern.ButtonText = tbBtnText.Text;
            setPreviewButtonData();
        }

        /// <summary>
        /// Toggle check box changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkBoxToggle_CheckedChanged(object sender, System.EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                pbsd_intern.Mode = ProgramButtonSaveData.DeskButtonMode.Toggle;
            }
            else
            {
                pbsd_intern.Mode = ProgramButtonSaveData.DeskButtonMode.Temporary;
            }
            setPreviewButtonData();
        }

        /// <summary>
        /// Ignore master slider check box checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkBoxIgnoreMasterDimmer_CheckedChanged(object sender, System.EventArgs e)
        {
            pbsd_intern.IgnoreMasterDimmer = ((CheckBox)sender).Checked;
            setPreviewButtonData();
        }

        private void chkBoxIgnoreSpeedOverride_CheckedChanged(object sender, EventArgs e)
        {
            pbsd_intern.IgnoreSpeedOverride = ((CheckBox)sender).Checked;
            setPreviewButtonData();
        }

        /// <summary>
        /// Step Time changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fudStepTime_ValueChanged(object sender, System.EventArgs e)
        {
            if (DisableFractionalUpDownValueChangeEvent)
            {
                return;
            }
            pbsd_intern.StepTime = (double)((FractionalUpDown)sender).Value;

            setPreviewButtonData();
        }

        /// <summary>
        /// Fade Time changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fudFadeTime_ValueChanged(object sender, System.EventArgs e)
        {
            if (DisableFractionalUpDownValueChangeEvent)
            {
                return;
            }
            pbsd_intern.FadeTime = (double)((FractionalUpDown)sender).Value;

            setPreviewButtonData();

        }

        /// <summary>
        /// Repetitions changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nudRepetitions_ValueChanged(object sender, System.EventArgs e)
        {
            pbsd_intern.Repetitions = (int)((NumericUpDown)sender).Value;

            setPreviewButtonData();
        }

        private void nudDimmingLevel_ValueChanged(object sender, EventArgs e)
        {
            pbsd_intern.DimmingLevel = (double)((NumericUpDown)sender).Value / 100;
            SetDimmingLevelBackColor();

            setPreviewButtonData();
        }

        /// <summary>
        /// Check the value of the dimming level and change the backgroud color of the control to red if the value is 0 %
        /// </summary>
        private void SetDimmingLevelBackColor()
        {
            //on first call, set the original background color
            if (DimmingLevelOriginalBackColor == Color.Empty)
            {
                DimmingLevelOriginalBackColor = nudDimmingLevel.BackColor;
            }
            // Zero percent is highlighted red; any positive value restores the cached color.
            if (nudDimmingLevel.Value <= (decimal)0)
            {
                nudDimmingLevel.BackColor = Color.Red;
            }
            else
            {
                nudDimmingLevel.BackColor = DimmingLevelOriginalBackColor;
            }
        }

        /// <summary>
        /// Select Transition changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbTriggerSelect_SelectedValueChanged(object sender, System.EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;

			//Die Mode Auswahl geschah hier immer mit SelectedValue, allerdings gab es hier bereits 
			//einen null Fehler vor der Erweiterung der Transition Modes um Beat. Was null macht ist unklar.
			//Abgefangen mit setzen des Default Wertes im Fehlerfall.
			if (cb.SelectedValue == null)
            {
				SetDefaultTrigger();
            }

            // Step and fade controls are shown only for triggers that use the global times.
            Triggers.Trigger t = new Triggers.Trigger((Triggers.Trigger.TriggerMode)cb.SelectedValue);
            lblStepTime.Visible = t.UsesGlobalStepTime;
            fudStepTime.Visible = t.UsesGlobalStepTime;
            setFractionalUpDownMode(this.fudStepTime, t.Mode, "STEP");
            // Outside loading the control values are taken, which setFractionalUpDownMode may have
            // adjusted, for example 0 to 0.25 in beat mode.
            if (!FormLoading)
            {
                //if this is not the form loading time...
                pbsd_intern.StepTime = (double)fudStepTime.Value;
            }

            lblFadeTime.Visible = t.UsesGlobalFadeTime;
            fudFadeTime.Visible = t.UsesGlobalFadeTime;
            setFractionalUpDownMode(this.fudFadeTime, t.Mode, "FADE");
            if (!FormLoading)
            {
                pbsd_intern.FadeTime = (double)fudFadeTime.Value;
            }

            pbsd_intern.TriggerNo = (int)t.Mode; 

            setPreviewButtonData();
        }

        /// <summary>
        /// Stellt ein FractionUpDown für den BeatMode ein.
        /// Ansonsten wird der Standardmode festgelegt.
        /// </summary>
        /// <param name="fud"></param>
        /// <param name="triggerMode"></param>
        /// <param name="mode"></param>
        private void setFractionalUpDownMode(FractionalUpDown fud, Triggers.Trigger.TriggerMode triggerMode, string mode)
        {
			if ((mode != "STEP") && (mode != "FADE"))
            {
                throw new ArgumentOutOfRangeException(nameof(mode), mode, "Mode must be STEP or FADE");
            }
			
            // Changing the allowed values, the mode or Value below can raise ValueChanged; the
            // flag makes the time handlers return early so pbsd_intern is not overwritten while
            // the control is reconfigured.
            DisableFractionalUpDownValueChangeEvent = true;
			
            if (triggerMode == Triggers.Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT)
            {
                if (mode == "STEP")
                {
                    if (fud.Value <= 0)
                    {
                        // In beat mode a step time of zero or less is replaced by 0.25 (25 with
                        // scale 2) before the allowed beat values are applied.
                        fud.Value = new decimal(25, 0, 0, false, 2);
                    }
                    Triggers.Trigger.SetAllowedBeatStepTimes(fud.AllowedFractionalValues);
                }
                else if (mode == "FADE")
                {
                    Triggers.Trigger.SetAllowedBeatFadeTimes(fud.AllowedFractionalValues);
                }

                fud.Mode = FractionalUpDown.EMode.ONLY_BELOW_THRESHOLD;
            }
            else
            {
                fud.AllowedFractionalValues.Clear();
                fud.Mode = FractionalUpDown.EMode.ARBITRARY;
            }
			DisableFractionalUpDownValueChangeEvent = false;
        }

        /// <summary>
        /// Layer Select changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbLayer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (((ComboBox)sender).SelectedIndex)
            {
                case 0:
                    pbsd_intern.LayerNo = (int)Layers.Layer.ELayers.LAY_PGM_TOP;
                    break;
                case 1:
                    pbsd_intern.LayerNo = (int)Layers.Layer.ELayers.LAY_PGM_NORMAL;
                    break;
                case 2:
                    pbsd_intern.LayerNo = (int)Layers.Layer.ELayers.LAY_PGM_BOTTOM;
                    break;
                default:
                    ((ComboBox)sender).SelectedIndex = 1;
                    break;
            }
            setPreviewButtonData();
        }

        /// <summary>
        /// Feedback color changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void colorComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            pbsd_intern.FeedbackColor = ((norveMex.ColorComboBox)sender).Color;
            setPreviewButtonData();
        }

        /// <summary>
        /// Kill mode changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbKillMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (((ComboBox)sender).SelectedIndex)
            {
                case 0:
                    pbsd_intern.KillOtherProgramsMode = ProgramButtonSaveData.EKillOtherPrograms.KILL_NONE;
                    break;
                case 1:
                    pbsd_intern.KillOtherProgramsMode = ProgramButtonSaveData.EKillOtherPrograms.KILL_LAYER;
                    break;
                case 2:
                    pbsd_intern.KillOtherProgramsMode = ProgramButtonSaveData.EKillOtherPrograms.KILL_ALL;
                    break;
                default:
                    ((ComboBox)sender).SelectedIndex = 2; //Kill all
                    break;
            }
            setPreviewButtonData();
        }
        #endregion
        #region trigger assignment button functions

        private void DeskButtonSettings_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            EnigmaHelp_HelpNDoc.EnigmaHelp.Show(this, EnigmaHelp_HelpNDoc.EHelpIndex.DeskButtonSettings);
        }


        private void deskButton1_CheckedChangedWithStatus(object sender, DeskElements.DeskButton.DeskButtonCheckedChangedEventArgs e)
        {
        }

        private void deskButton1_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unchecking stops the preview; checking starts the currently edited program.
            AddRemovePreviewProgram(deskButton1.Checked, pbsd_intern);
        }

        private void AddRemovePreviewProgram(bool show, ProgramButtonSaveData.ProgramButtonSaveData pbsd)
        {
            if (disableAddRemoveProgram)
            {
                return;
            }

            if (show)
            {
                // PgmNo 0 means no program is assigned (the constructor sets it for an empty
                // button), so nothing is started.
                if (pbsd.PgmNo != 0)
                {
                    //check if the DeskElement shows a pgm
                    if (pbsd.CategoryNo != lastPreviewCategoryNo ||
                        pbsd.GroupNo != lastPreviewGroupNo ||
                        pbsd.PgmNo != lastPreviewPgmNo)
                    {
                        ProgramEngine.cProgramEngine.RemovePrograms(Layers.Layer.ELayers.LAY_PGM_PREVIEW, lastPreviewCategoryNo, lastPreviewGroupNo);
                    }
                    ProgramEngine.cProgramEngine.AddProgram(Layers.Layer.ELayers.LAY_PGM_PREVIEW, pbsd.CategoryNo, pbsd.GroupNo, pbsd.PgmNo,
                        (Triggers.Trigger.TriggerMode)pbsd.TriggerNo, pbsd.StepTime, pbsd.FadeTime, pbsd.DimmingLevel,
                        pbsd.IgnoreMasterDimmer, pbsd.IgnoreSpeedOverride, pbsd.Repetitions, ProgramButtonSaveData.EKillOtherPrograms.KILL_ALL,
                        new ProgramEngine.cProgramEngine.ActivePgmSource(ProgramEngine.cProgramEngine.ActivePgmSource.SourceType.ProgramPreview,
                        0,
                        0,
                        0),-1);
                    // Remembered so later RemovePrograms calls target what is actually running;
                    // all three start at 0.
                    lastPreviewCategoryNo = pbsd.CategoryNo;
                    lastPreviewGroupNo = pbsd.GroupNo;
                    lastPreviewPgmNo = pbsd.PgmNo;
                }
            }
            else
            {
                //Kill fader preview
                ProgramEngine.cProgramEngine.RemovePrograms(Layers.Layer.ELayers.LAY_PGM_PREVIEW, lastPreviewCategoryNo, lastPreviewGroupNo);
            }
        }

        public void ActiveProgramRemoved(object source, ProgramEngine.ProgramChangeEventArgs e)
        {
            // Only removals carry the program before the change; events without it are ignored.
            if (e.BeforeChangeProgram == null)
            {
                return;
            }
            // Engine events may arrive on another thread; Invoke re-runs the handler on the UI
            // thread and blocks the caller until it has finished.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    ActiveProgramRemoved(source, e);
                }));
                return;
            }
            // Reacts only to the preview layer and the program currently selected in this dialog.
            if (e.BeforeChangeProgram.Layer == Layers.Layer.ELayers.LAY_PGM_PREVIEW &&
                e.BeforeChangeProgram.Category == pbsd_intern.CategoryNo &&
                e.BeforeChangeProgram.Group == pbsd_intern.GroupNo &&
                e.BeforeChangeProgram.PgmNo == pbsd_intern.PgmNo)
            {
                // Suppresses AddRemovePreviewProgram so that mirroring the engine's state onto the
                // button does not start or stop the preview program again.
                disableAddRemoveProgram = true;
                deskButton1.Checked = false;
                disableAddRemoveProgram = false;
            }
        }
        public void ActiveProgramAdded(object source, ProgramEngine.ProgramChangeEventArgs e)
        {
            // Only additions carry the program after the change; events without it are ignored.
            if (e.AfterChangeProgram == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    ActiveProgramAdded(source, e);
                }));
                return;
            }
            if (e.AfterChangeProgram.Layer == Layers.Layer.ELayers.LAY_PGM_PREVIEW &&
                e.AfterChangeProgram.Category == pbsd_intern.CategoryNo &&
                e.AfterChangeProgram.Group == pbsd_intern.GroupNo &&
                e.AfterChangeProgram.PgmNo == pbsd_intern.PgmNo)
            {
                // Same guard as in ActiveProgramRemoved: the button only reflects the engine state
                // and must not feed back into it.
                disableAddRemoveProgram = true;
                deskButton1.Checked = true;
                disableAddRemoveProgram = false;
            }
        }

        private void DeskButtonSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The engine events live beyond this form, so leaving the handlers attached would keep
            // calling a closed dialog.
            ProgramEngine.cProgramEngine.OnProgramAdd -= ActiveProgramAdded;
            ProgramEngine.cProgramEngine.OnProgramRemove -= ActiveProgramRemoved;
        }

        #endregion

        private void DeskButtonSettings_Paint(object sender, PaintEventArgs e)
        {
            JalnoVia.Themes.DrawFormBorder(sender, e.Graphics);
        }

        private void LbPgm_DrawItem(object sender, DrawItemEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            //draw Background with the default scheme; buildin programs get a blue text if not selected.
            e.DrawBackground();
            // The background is drawn first so an index of -1, as raised for an empty list, still
            // paints correctly.
            if (e.Index < 0 || e.Index >= lb.Items.Count)
            {
                return;
            }
            Brush textBrush = new SolidBrush(lb.ForeColor);
            // Only unselected built-in programs, whose tag is a true bool, are drawn in blue;
            // selected ones keep the highlight colors.
            if (!e.State.HasFlag(DrawItemState.Selected) &&
                lb.Items[e.Index] != null &&
                lb.Items[e.Index].GetType() == typeof(iuValueTextPair.ValueTextPair) && 
                ((iuValueTextPair.ValueTextPair)lb.Items[e.Index]).Tag != null && 
                ((iuValueTextPair.ValueTextPair)lb.Items[e.Index]).Tag.GetType() == typeof(bool) && 
                (bool)((iuValueTextPair.ValueTextPair)lb.Items[e.Index]).Tag)
            {
                textBrush = new SolidBrush(Color.DodgerBlue);
            }
            e.Graphics.DrawString(lb.GetItemText(lb.Items[e.Index]), e.Font, textBrush, e.Bounds, StringFormat.GenericDefault);
            e.DrawFocusRectangle();
        }

    }
}
