/*
 * A modal dialog for editing the fader list of a hardware configuration. It works on an XML clone
 * of the configuration's fader data, so nothing reaches the caller until OK hands the clone back
 * through GetData. Selecting a fader in lbFaderList makes it fi_actual. LoadActualFaderSettings
 * then fills the mode, category, group and colour editors from it, and their change handlers write
 * straight back into fi_actual. Two flags and lastFaderIndex keep handlers from firing while the
 * code refills lists itself, and checkSelections stops the user from leaving an incomplete fader
 * through selection, OK, Up or Down.
 */
using System.Drawing;
using System.Windows.Forms;
using iu = TelteTro;
using MasterPrograms;
using EnigmaHelp_HelpNDoc;
using System.Collections.Generic;
using System;
using iuValueTextPair;
using FileUtils;

namespace EnigmaGUI
{
    public partial class FaderPanelSettings : Form
    {
        /// <summary>
        /// Source configuration; read only for category and group texts and the original fader
        /// data.
        /// </summary>
        private readonly HardwareConfigData.cHardwareConfigData hcd_extern;
        /// <summary>
        /// Working copy that every edit, add, remove and reorder changes; the caller's data is
        /// untouched until OK.
        /// </summary>
        private readonly HardwareConfigData.FaderSaveData fsd_intern;
        /// <summary>
        /// Returned by GetData: the original object unless OK replaced it with fsd_intern.
        /// </summary>
        private HardwareConfigData.FaderSaveData fsd_extern;
        /// <summary>
        /// The fader currently being edited, a reference into fsd_intern.FaderInfoList, or null
        /// when the list is empty.
        /// </summary>
        private HardwareConfigData.FaderInfo fi_actual;
        /// <summary>
        /// False while LoadActualFaderSettings sets list selections, so the category and group
        /// handlers don't reset GroupNo and FunctionNo of the fader being loaded.
        /// </summary>
        private bool EnableListSelectionChanged;
        /// <summary>
        /// Set while the code itself changes or rebinds lbFaderList, so its selection handler
        /// ignores those changes.
        /// </summary>
        private bool ignoreFaderListSelectedIndexChanged = false;
        /// <summary>
        /// Index that fi_actual was loaded from; a failed checkSelections restores the selection to
        /// it.
        /// </summary>
        int lastFaderIndex = -1;

        public FaderPanelSettings(HardwareConfigData.cHardwareConfigData hcd)
        {
            InitializeComponent();
            JalnoVia.Themes.SetControlColor(this, true);
            hcd_extern = hcd;
            fsd_extern = hcd_extern.FaderSaveData;
            // The XML round trip yields an independent copy, so Cancel can drop all edits simply
            // by not copying back.
            fsd_intern = FileHandling.CloneUsingXML<HardwareConfigData.FaderSaveData>(fsd_extern);

            this.lbCategory.ValueMember = "Value";
            this.lbCategory.DisplayMember = "Text";

            this.lbGroup.ValueMember = "Value";
            this.lbGroup.DisplayMember = "Text";

            this.cbFaderMode.DisplayMember = "Key";
            this.cbFaderMode.ValueMember = "Value";
            this.cbFaderMode.DataSource = HardwareConfigData.FaderInfo.GetFaderModeKeyValuePairs();

            // Names are built before binding so the list shows them at once.
            for (int i = 0; i < fsd_intern.FaderInfoList.Count; i++)
            {
                GenerateFaderDisplayName(fsd_intern.FaderInfoList[i]);
            }
            lbFaderList.DisplayMember = "DisplayName";
            lbFaderList.DataSource = fsd_intern.FaderInfoList;

            if (lbFaderList.SelectedIndex < 0 && lbFaderList.Items.Count > 0)
            {
                lbFaderList.SelectedIndex = 0;
            }
            // Called by hand so the first fader, if any, becomes fi_actual: lastFaderIndex is
            // still -1, so index 0 counts as a change.
            lbFaderList_SelectedIndexChanged(null, EventArgs.Empty);
            // With an empty list fi_actual stays null and this disables the editors.
            LoadActualFaderSettings();
        }

        /// <summary>
        /// hcd_extern.FaderSaveData is never assigned here, so the caller has to store the returned
        /// object itself.
        /// </summary>
        public HardwareConfigData.FaderSaveData GetData()
        {
            return fsd_extern;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An incomplete fader keeps the dialog open; checkSelections has already shown why.
            if(checkSelections())
            {
                fsd_extern = fsd_intern;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Checks that fi_actual's mode has the selections it needs: category modes need a
        /// category, group modes need a category and a group, master and other modes always pass,
        /// and no mode value fails. On failure it shows a message box and returns false.
        /// </summary>
        bool checkSelections()
        {
            bool result;
            string message = "Unvollständige Auswahl";
            if(cbFaderMode.SelectedValue != null && cbFaderMode.SelectedValue.GetType() == typeof(HardwareConfigData.FaderInfo.EFaderMode))
            {
                switch((HardwareConfigData.FaderInfo.EFaderMode)cbFaderMode.SelectedValue)
                {
                    case HardwareConfigData.FaderInfo.EFaderMode.CategoryDimmer:
                    case HardwareConfigData.FaderInfo.EFaderMode.CategorySpeed:
                        if(lbCategory.SelectedIndex >= 0)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                            message = "Kategorie muss ausgewählt werden!";
                        }
                        break;
                    case HardwareConfigData.FaderInfo.EFaderMode.GroupDimmer:
                    case HardwareConfigData.FaderInfo.EFaderMode.GroupSpeed:
                        if (lbCategory.SelectedIndex < 0)
                        {
                            result = false;
                            message = "Kategorie muss ausgewählt werden!";
                        }
                        else if(lbGroup.SelectedIndex >= 0)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                            message = "Gruppe muss ausgewählt werden!";
                        }
                        break;
                    case HardwareConfigData.FaderInfo.EFaderMode.MasterDimmer:
                    case HardwareConfigData.FaderInfo.EFaderMode.MasterSpeed:
                        result = true;
                        break;
                    default:
                        result = true;
                        break;
                }
            }
            else
            {
                result = false;
                message = "Bitte Fader-Mode auswählen!";
            }

            if(result == false)
            {
                MessageBox.Show(message, "Unvollständige Auswahl", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }

            return result;
        }

        /// <summary>
        /// Linear scan that returns the position of the ValueTextPair whose Value matches, or -1 if
        /// there is none; every item is assumed to be a ValueTextPair.
        /// </summary>
        int getIndexFromValue(ListBox lb, int value)
        {
            for (int i = 0; i < lb.Items.Count; i++)
            {
                if (lb.Items[i] != null && ((ValueTextPair)lb.Items[i]).Value == value)
                {
                    return i;
                }
            }
            return -1;
        }

        private void FaderPanelSettings_Load(object sender, EventArgs e)
        {
            // Centred by hand from the owner's bounds; e.g. owner X 100 and width 800 with form
            // width 400 gives X = 100 + 400 - 200 = 300.
            if(this.Owner != null && this.Parent == null && this.StartPosition == FormStartPosition.CenterParent)
            {
                // location center of the owner window
                this.Location = new Point(this.Owner.Location.X + (this.Owner.Width / 2) - (this.Width / 2), this.Owner.Location.Y + (this.Owner.Height / 2) - (this.Height / 2));
            }
        }

        private void lbCategory_SelectedValueChanged(object sender, EventArgs e)
        {
            // Ignored while LoadActualFaderSettings restores the selection, otherwise loading a
            // fader would clear its group.
            if (EnableListSelectionChanged)
            {
                if (((ListBox)sender).SelectedItem != null && fi_actual != null)
                {
                    fi_actual.CategoryNo = ((ValueTextPair)((ListBox)sender).SelectedItem).Value;
                    // A new category makes the old group and function numbers meaningless, so both
                    // go back to -1 and the group list is rebuilt for the new category.
                    fi_actual.GroupNo = -1;
                    fi_actual.FunctionNo = -1;
                    GenerateFaderDisplayName(fi_actual);
                    LoadGroupList();
                }
            }
        }

        private void lbGroup_SelectedValueChanged(object sender, EventArgs e)
        {
            if (EnableListSelectionChanged)
            {
                // A null SelectedItem, as after ClearSelected in the mode handler, changes
                // nothing.
                if (((ListBox)sender).SelectedItem != null && fi_actual != null)
                {
                    fi_actual.GroupNo = ((ValueTextPair)((ListBox)sender).SelectedItem).Value;
                    fi_actual.FunctionNo = -1;
                    GenerateFaderDisplayName(fi_actual);
                }
            }
        }

        /// <summary>
        /// Fills the editors from fi_actual, or disables them when it is null. The order matters:
        /// categories first, then the matching category selection, then the groups of that
        /// category, then the group. For example, with CategoryNo 3 and GroupNo 2, the group list
        /// for category 3 must exist before value 2 can be looked up in it. A value that is not
        /// found leaves the list unselected.
        /// </summary>
        private void LoadActualFaderSettings()
        {
            if (fi_actual == null)
            {
                cbFaderMode.SelectedValue = HardwareConfigData.FaderInfo.EFaderMode.Inactive;
                cbFaderMode.Enabled = false;
                lbCategory.Items.Clear();
                lbCategory.Enabled = false;
                lbGroup.Items.Clear();
                lbGroup.Enabled = false;
                colorComboBox1.Enabled = false;
            }
            else
            {
                // Without this, selecting the category would fire its handler and set GroupNo to
                // -1 before the group is looked up.
                EnableListSelectionChanged = false;
                cbFaderMode.Enabled = true;
                colorComboBox1.Enabled = true;
                LoadCategoryList();
                int catIndex = getIndexFromValue(lbCategory, fi_actual.CategoryNo);
                if (catIndex != -1)
                {
                    lbCategory.SelectedIndex = catIndex;
                    LoadGroupList();
                    int groupIndex = getIndexFromValue(lbGroup, fi_actual.GroupNo);
                    if (groupIndex != -1)
                    {
                        lbGroup.SelectedIndex = groupIndex;
                    }
                }
                // Transparent counts as no colour yet: the fader gets white, which is also written
                // into it.
                if (fi_actual.FeedbackColor == Color.Transparent)
                {
                    this.colorComboBox1.Color = Color.White;
                    fi_actual.FeedbackColor = colorComboBox1.Color;
                }
                else
                {
                    this.colorComboBox1.Color = fi_actual.FeedbackColor;
                }
                // Set last. If the index changes, cbFaderMode_SelectedIndexChanged runs, enables
                // the matching lists and resets StartupValue for that mode.
                cbFaderMode.SelectedValue = (HardwareConfigData.FaderInfo.EFaderMode)fi_actual.FaderMode;
                EnableListSelectionChanged = true;
            }
        }

        /// <summary>
        /// Numbers categories from 1 upward until GetCategoryText returns null, then appends
        /// MASTER_CATEGORY if it has text. E.g. texts for 1 and 2 give "1: …", "2: …" and then the
        /// master entry. Groups are cleared because they belong to the previous category.
        /// </summary>
        private void LoadCategoryList()
        {
            lbCategory.Items.Clear();
            lbGroup.Items.Clear();

            for (int i = 1; ; i++)
            {
                string entryName = hcd_extern.ModelAssignementDefinition.GetCategoryText(i);
                if (entryName == null)
                {
                    break;
                }
                lbCategory.Items.Add(new ValueTextPair(i, i + ": " + entryName, null));
            }

            int n = cMasterPrograms.MASTER_CATEGORY;
            string entry = hcd_extern.ModelAssignementDefinition.GetCategoryText(n);
            if (entry != null)
            {
                lbCategory.Items.Add(new ValueTextPair(n, n + ": " + entry, null));
            }
        }

        /// <summary>
        /// Needs a selected category, since SelectedItem is cast and read without a check; callers
        /// call it only after one is selected. Groups are numbered from 1 until GetGroupText
        /// returns null.
        /// </summary>
        private void LoadGroupList()
        {
            lbGroup.Items.Clear();
            int categoryNR = ((ValueTextPair)lbCategory.SelectedItem).Value;

            for (int i = 1; ; i++)
            {
                string entryName = hcd_extern.ModelAssignementDefinition.GetGroupText(categoryNR, i);
                if (entryName == null)
                {
                    break;
                }
                lbGroup.Items.Add(new ValueTextPair(i, i + ": " + entryName, null));
            }
        }

        private void colorComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (fi_actual != null)
            {
                // Also runs when LoadActualFaderSettings sets the colour, which only writes the
                // loaded colour back into the same fader.
                fi_actual.FeedbackColor = ((norveMex.ColorComboBox)sender).Color;
                GenerateFaderDisplayName(fi_actual);
            }
        }

        private void lbFaderList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns at once during programmatic changes, including the reset to lastFaderIndex
            // below, which would otherwise run this handler again.
            if (ignoreFaderListSelectedIndexChanged) return;
            bool ignoreChanged = ignoreFaderListSelectedIndexChanged;
            ignoreFaderListSelectedIndexChanged = true;
            if (lbFaderList.SelectedIndex != lastFaderIndex)
            {
                // The fader being left must be complete; if not, the selection goes back to it and
                // nothing is loaded.
                if (checkSelections())
                {
                    if (lbFaderList.SelectedIndex >= 0 && lbFaderList.SelectedIndex < fsd_intern.FaderInfoList.Count)
                    {
                        fi_actual = fsd_intern.FaderInfoList[lbFaderList.SelectedIndex];
                        LoadActualFaderSettings();
                    }
                    lastFaderIndex = lbFaderList.SelectedIndex;
                }
                else
                {
                    lbFaderList.SelectedIndex = lastFaderIndex;
                }
            }
            ignoreFaderListSelectedIndexChanged = ignoreChanged;
        }

        private void FaderPanelSettings_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            EnigmaHelp.Show(this, EHelpIndex.FaderPanelSettings);
        }

        private void cbFaderMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // Mode values come from the bound key-value pairs; any other value type is ignored.
            if (cb.SelectedValue != null && cb.SelectedValue.GetType() == typeof(HardwareConfigData.FaderInfo.EFaderMode))
            {
                HardwareConfigData.FaderInfo.EFaderMode newMode = (HardwareConfigData.FaderInfo.EFaderMode)cb.SelectedValue;
                switch (newMode)
                {
                    case HardwareConfigData.FaderInfo.EFaderMode.CategoryDimmer:
                    case HardwareConfigData.FaderInfo.EFaderMode.CategorySpeed:
                        lbCategory.Enabled = true;
                        // Category modes use no group, so the group selection is cleared; the
                        // group handler ignores the resulting null item.
                        lbGroup.ClearSelected();
                        lbGroup.Enabled = false;
                        break;
                    case HardwareConfigData.FaderInfo.EFaderMode.GroupDimmer:
                    case HardwareConfigData.FaderInfo.EFaderMode.GroupSpeed:
                        lbCategory.Enabled = true;
                        lbGroup.Enabled = true;
                        break;
                    case HardwareConfigData.FaderInfo.EFaderMode.MasterDimmer:
                    case HardwareConfigData.FaderInfo.EFaderMode.MasterSpeed:
                        lbCategory.ClearSelected();
                        lbCategory.Enabled = false;
                        lbGroup.ClearSelected();
                        lbGroup.Enabled = false;
                        break;
                    default:
                        lbCategory.ClearSelected();
                        lbCategory.Enabled = false;
                        lbGroup.ClearSelected();
                        lbGroup.Enabled = false;
                        break;
                }
                if (fi_actual != null)
                {
                    // Each mode change resets StartupValue: 50 for the three speed modes, 100 for
                    // every other mode.
                    fi_actual.FaderMode = newMode;
                    switch (newMode)
                    {
                        case HardwareConfigData.FaderInfo.EFaderMode.CategorySpeed:
                        case HardwareConfigData.FaderInfo.EFaderMode.GroupSpeed:
                        case HardwareConfigData.FaderInfo.EFaderMode.MasterSpeed:
                            fi_actual.StartupValue = 50;
                            break;
                        default:
                            fi_actual.StartupValue = 100;
                            break;
                    }
                    GenerateFaderDisplayName(fi_actual);
                }
            }
        }

        /// <summary>
        /// FaderNo starts as the current count, and GenerateFaderNumbers then renumbers the whole
        /// list. The new fader gets the default mode and no category or group.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            HardwareConfigData.FaderInfo fi = new HardwareConfigData.FaderInfo()
            {
                FaderNo = fsd_intern.FaderInfoList.Count,
            };
            GenerateFaderDisplayName(fi);
            fsd_intern.FaderInfoList.Add(fi);
            fsd_intern.GenerateFaderNumbers();
            lbFaderList.SelectedItem = fi;
            // Direct call in case assigning SelectedItem raised no event; if it did, the index
            // equals lastFaderIndex and this call does nothing. If the current fader fails
            // checkSelections, the selection returns to it.
            lbFaderList_SelectedIndexChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Builds "Fader n: " plus the master name, category text or "category | group" text,
        /// depending on the mode; other modes get just the prefix.
        /// </summary>
        private void GenerateFaderDisplayName(HardwareConfigData.FaderInfo fi)
        {
            string prefix = "Fader " + fi.FaderNo + ": ";
            switch(fi.FaderMode)
            {
                case HardwareConfigData.FaderInfo.EFaderMode.MasterDimmer:
                    fi.DisplayName = prefix + "Master Dimmer";
                    break;
                case HardwareConfigData.FaderInfo.EFaderMode.MasterSpeed:
                    fi.DisplayName = prefix + "Master Speed";
                    break;
                case HardwareConfigData.FaderInfo.EFaderMode.CategoryDimmer:
                case HardwareConfigData.FaderInfo.EFaderMode.CategorySpeed:
                    fi.DisplayName = prefix + hcd_extern.ModelAssignementDefinition.GetCategoryText(fi.CategoryNo);
                    break;
                case HardwareConfigData.FaderInfo.EFaderMode.GroupDimmer:
                case HardwareConfigData.FaderInfo.EFaderMode.GroupSpeed:
                    fi.DisplayName = prefix + hcd_extern.ModelAssignementDefinition.GetCategoryText(fi.CategoryNo) + " | " + hcd_extern.ModelAssignementDefinition.GetGroupText(fi.CategoryNo, fi.GroupNo);
                    break;
                default:
                    fi.DisplayName = prefix;
                    break;
            }
            bool ignoreChanged = ignoreFaderListSelectedIndexChanged;
            ignoreFaderListSelectedIndexChanged = true;
            // Setting DataSource to null and back makes the ListBox read DisplayName again;
            // selection changes caused by the rebind are ignored through the flag, whose earlier
            // value is restored afterwards.
            lbFaderList.DataSource = null;
            lbFaderList.DisplayMember = "DisplayName";
            lbFaderList.DataSource = fsd_intern.FaderInfoList;
            ignoreFaderListSelectedIndexChanged = ignoreChanged;
        }

        /// <summary>
        /// After removal, fi_actual becomes the item the rebound list now selects, else index 0, or
        /// null when the list is empty. lastFaderIndex is then synced so the next selection change
        /// compares against the right index.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (fi_actual != null)
            {
                fsd_intern.FaderInfoList.Remove(fi_actual);
                fsd_intern.GenerateFaderNumbers();
                for (int i = 0; i < fsd_intern.FaderInfoList.Count; i++)
                {
                    GenerateFaderDisplayName(fsd_intern.FaderInfoList[i]);
                }
                if (lbFaderList.SelectedItem != null && lbFaderList.SelectedItem.GetType() == typeof(HardwareConfigData.FaderInfo))
                {
                    fi_actual = (HardwareConfigData.FaderInfo)lbFaderList.SelectedItem;
                }
                else
                {
                    if (lbFaderList.Items.Count > 0)
                    {
                        lbFaderList.SelectedIndex = 0;
                    }
                    if (lbFaderList.Items.Count == 0)
                    {
                        fi_actual = null;
                    }
                }
                fsd_intern.GenerateFaderNumbers();
                lastFaderIndex = lbFaderList.SelectedIndex;
                LoadActualFaderSettings();
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            // Moves fi_actual one place up with RemoveAt and Insert. E.g. index 2 becomes index 1,
            // while index 0 gives -1 and nothing moves. Numbers and names are rebuilt because both
            // depend on list position.
            if (fi_actual == null || !checkSelections()) return;
            int curIndex = fsd_intern.FaderInfoList.IndexOf(fi_actual);
            int newIndex = curIndex - 1;
            if (newIndex > curIndex) newIndex--;
            if (newIndex >= 0)
            {
                HardwareConfigData.FaderInfo actualFI = fsd_intern.FaderInfoList[curIndex];
                fsd_intern.FaderInfoList.RemoveAt(curIndex);
                fsd_intern.FaderInfoList.Insert(newIndex, actualFI);
                fsd_intern.GenerateFaderNumbers();
                for (int i = 0; i < fsd_intern.FaderInfoList.Count; i++)
                {
                    GenerateFaderDisplayName(fsd_intern.FaderInfoList[i]);
                }
                if (newIndex >= 0 && newIndex < fsd_intern.FaderInfoList.Count)
                {
                    // Selecting the new index runs the selection handler, which reloads the
                    // editors for the moved fader.
                    lbFaderList.SelectedIndex = newIndex;
                }
            }
        }

        /// <summary>
        /// Mirrors btnUp_Click: index i moves to i + 1, and the last fader stays in place because i
        /// + 1 equals Count.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if(checkSelections())
            {
                if (fi_actual == null) return;
                int curIndex = fsd_intern.FaderInfoList.IndexOf(fi_actual);
                int newIndex = curIndex + 1;
                if (newIndex < fsd_intern.FaderInfoList.Count)
                {
                    HardwareConfigData.FaderInfo actualFI = fsd_intern.FaderInfoList[curIndex];
                    fsd_intern.FaderInfoList.RemoveAt(curIndex);
                    fsd_intern.FaderInfoList.Insert(newIndex, actualFI);
                    fsd_intern.GenerateFaderNumbers();
                    for (int i = 0; i < fsd_intern.FaderInfoList.Count; i++)
                    {
                        GenerateFaderDisplayName(fsd_intern.FaderInfoList[i]);
                    }
                    if (newIndex >= 0 && newIndex < fsd_intern.FaderInfoList.Count)
                    {
                        lbFaderList.SelectedIndex = newIndex;
                    }
                }
            }
        }

        /// <summary>
        /// The themed border is drawn on every repaint.
        /// </summary>
        private void FaderPanelSettings_Paint(object sender, PaintEventArgs e)
        {
            JalnoVia.Themes.DrawFormBorder(sender, e.Graphics);
        }

        private void FaderPanelSettings_Shown(object sender, EventArgs e)
        {
            // Runs after the form is first shown, once its final size and location are set.
            TelteTro.iuFormPositionUtils.MakeFormFullyVisible(this);
        }
    }
}
