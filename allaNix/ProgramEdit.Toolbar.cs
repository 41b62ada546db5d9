/*
 * Toolbar handlers of the program editor, which add, rename, duplicate, delete and browse the
 * programs of the selected group, and add, move, clear and retime that program's steps. Every
 * handler reaches the data through hcd.ModelAssignementDefinition, indexed by the shared
 * ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPgmNo and ManualSelectedStep. After
 * it changes the data, it rebuilds the visible lists with LoadProgramList or LoadStepList, and
 * SetPreviewProgramControls re-derives which buttons are enabled. BuildManualValueArray fills the
 * 256-entry lookup tables used for manual value entry, with optional next and previous jump
 * tables. Two delegates let the host hear about renames and veto deletion of programs in use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using HardwareConfigData;
using Triggers;
using DMX_Slave;
using EffectData;
using evreVo;
using GroupPrograms;
using TelteTro;
using BitmapBuilder;
using ProgramEngine;

namespace allaNix
{
    public partial class ProgramEdit : UserControl
    {
        /// <summary>
        /// Signature of the ProgramRenamed callback, raised by the rename handler after the list is
        /// reloaded; it passes the category, group and program index plus the name before and
        /// after.
        /// </summary>
        public delegate void ProgramRenamedDelegate(int AffectedCategory, int AffectedGroup, int AffectedProgram, string OldName, string NewName);

        /// <summary>
        /// Signature of the CheckProgramUsage callback; DeleteSelectedProgram calls it with Add set
        /// to true and treats a true result as "in use", which stops the delete with code -10.
        /// </summary>
        public delegate bool CheckProgramUsageDelegate(int AffectedCategory, int AffectedGroup, int AffectedProgram, bool Add);

        /// <summary>
        /// Flips every check box in row 0 of the value grid, one per column, then puts the
        /// selection back on the first cell of the current row; it needs a current row to exist.
        /// </summary>
        private void InvertCheckPattern()
        {
            for (int cCol = 0; cCol < this.dgvValueView.Columns.Count; cCol++)
            {
                DataGridViewCheckBoxCell CurrentCell = (DataGridViewCheckBoxCell)this.dgvValueView.Rows[0].Cells[cCol];
                // Any value that does not compare equal to TrueValue here, including a null value,
                // is set to TrueValue.
                if (CurrentCell.Value == CurrentCell.TrueValue)
                {
                    CurrentCell.Value = CurrentCell.FalseValue;
                }
                else
                {
                    CurrentCell.Value = CurrentCell.TrueValue;
                }
            }
            // Clears the selection made by the toggling and selects column 0 of the current row,
            // so the selection and the current cell agree again.
            dgvValueView.ClearSelection();
            dgvValueView.Rows[dgvValueView.CurrentRow.Index].Cells[0].Selected = true;
            if (this.dgvValueView.SelectedCells.Count > 0)
            {
                this.dgvValueView.CurrentCell = this.dgvValueView.SelectedCells[0];
            }
        }

        /// <summary>
        /// Makes ValueArray an identity map, so entry n holds n; Convert.ToByte throws
        /// OverflowException if the array has more than 256 entries.
        /// </summary>
        void _build1zu1Array(byte[] ValueArray, string[] TextArray)
        {
            for (int cEntry = 0; cEntry < ValueArray.Length; cEntry++)
            {
                ValueArray[cEntry] = Convert.ToByte(cEntry);
            }
            TextArray.Initialize();
        }

        /// <summary>
        /// For all 256 DMX values of Function, fills TextArray and the optional bitmap data. It
        /// also fills the optional jump tables from a set of "stop" values. A value is a stop when
        /// it is not both defined and displayed and its text is non-empty and does not start with
        /// '!'. NextValueArray[v] becomes the nearest stop above v and PrevValueArray[v] the
        /// nearest stop below it. TextArray, NextValueArray and PrevValueArray must hold at least
        /// 256 entries.
        /// </summary>
        void _buildTextAndValueArrays(DMX_Slave.cDMXSlave.cFunction Function, string[] TextArray, BitmapSaveData[] BitmapSaveDataArray = null, byte[] NextValueArray = null, byte[] PrevValueArray = null)
        {

            int i;
            int cLastValue = 0;
            int cControlNextValue = 0;
            // Holds the text used to find stops; entries that are defined and displayed are
            // blanked, so the scans below never stop on them.
            string[] LastTextArray = new string[256];

            //Text Liste und Werte erstellen
            for (int cEntry = 0; cEntry <= 255; cEntry++)
            {
                string Text;
                bool DefinedValue;
                bool DoNotDisplay;

                // DefinedValue and DoNotDisplay decide whether this value can become a stop;
                // TextArray always gets the text.
                Text = Function.GetTextFromValue((byte)cEntry, out DefinedValue, out DoNotDisplay);
                TextArray[cEntry] = Text;
                if (DefinedValue && !DoNotDisplay)
                {
                    LastTextArray[cEntry] = string.Empty;
                }
                else
                {
                    LastTextArray[cEntry] = Text;
                }
                if (BitmapSaveDataArray != null)
                {
                    // The bitmap array is optional and may be shorter than 256; values past its
                    // end are left out.
                    if (BitmapSaveDataArray.Length > cEntry)
                    {
                        BitmapSaveDataArray[cEntry] = Function.GetBitmapSaveDataFromValue((byte)cEntry);
                    }
                }
            }

            //Next und Prev-Array bestimmen
            if (NextValueArray != null)
            {
                //nächsten Wert bestimmen
                i = 0;
                // cControlNextValue is the first entry not yet written; each stop found fills
                // everything from there up to just below the stop.
                cControlNextValue = 0;
                while (i <= 255)
                {
                    // Skips forward to the next stop, but never past 255, so the checks below
                    // handle value 255 separately.
                    while (i < 255 && (LastTextArray[i] == string.Empty || LastTextArray[i][0] == '!')) { i++; }
                    // This case happens when no stop was written before 255 and 255 is not a stop,
                    // which includes the case where 0 is the only stop; the table then just steps
                    // by one.
                    if (i == 255 && cControlNextValue == 0 && (LastTextArray[i] == string.Empty || LastTextArray[i][0] == '!'))
                    {
                        //Array erzeugen bei dem 0 der kleinste Wert ist
                        for (int n = 0; n <= 254; n++)
                        {
                            // Fallback table: Next[n] = n + 1, and 255 stays at 255 because there
                            // is nothing higher.
                            NextValueArray[n] = Convert.ToByte(n + 1);
                        }
                        NextValueArray[255] = 255;
                        break;
                    }
                    else if (i == 255)
                    {
                        //Array texte gefunden, auffüllen bis 255
                        if (LastTextArray[i] != string.Empty && LastTextArray[i][0] != '!')
                        {

                            // 255 is itself a stop, so every entry not yet written, 255 included,
                            // points to 255.
                            cLastValue = i;
                            while (cControlNextValue <= cLastValue)
                            {
                                NextValueArray[cControlNextValue] = Convert.ToByte(cLastValue);
                                cControlNextValue++;
                            }
                            if (i == 255 && cControlNextValue == 255)
                            {
                                NextValueArray[cControlNextValue] = Convert.ToByte(i);
                            }
                        }
                        //Alles durch 255 auffüllen
                        while (cControlNextValue <= 255)
                        {
                            NextValueArray[cControlNextValue] = Convert.ToByte(cLastValue);
                            cControlNextValue++;
                        }
                        break;
                    }
                    else
                    {
                        // A stop below 255 was found: all entries from the fill position up to i -
                        // 1 get i, and the loop then searches on from i + 1.
                        cLastValue = i;
                        while (cControlNextValue < i)
                        {
                            NextValueArray[cControlNextValue] = Convert.ToByte(i);
                            cControlNextValue++;
                        }
                        if (i == 255 && cControlNextValue == 255) { NextValueArray[cControlNextValue] = Convert.ToByte(i); }
                    }
                    i++;
                }

            }

            if (PrevValueArray != null)
            {
                //vorheriger Wert
                i = 255;
                // The previous-value table uses the same scan in reverse: it starts at 255 and
                // fills down toward 0.
                cControlNextValue = 255;
                while (i >= 0)
                {
                    // Skips down to the next stop, but never below 0, so value 0 is handled by the
                    // branches below.
                    while (i > 0 && (LastTextArray[i] == string.Empty || LastTextArray[i][0] == '!')) { i--; }
                    // No stop was found above 0 (or only 255 is a stop) and 0 is not a stop
                    // either, so the table steps down by one: Prev[n] = n - 1, and Prev[0] = 0.
                    if (i == 0 && cControlNextValue == 255 && (LastTextArray[i] == string.Empty || LastTextArray[i][0] == '!'))
                    {
                        for (int n = 255; n >= 1; n--)
                        {
                            PrevValueArray[n] = Convert.ToByte(n - 1);
                        }
                        PrevValueArray[0] = 0;
                        break;
                    }
                    else if (i == 0)
                    {
                        //Text für wert 0 gefunden -> rückwärts bis 0 abfüllen
                        if (LastTextArray[i] != string.Empty && LastTextArray[i][0] != '!')
                        {
                            // 0 is a stop, so all entries still unwritten, down to 0, point to 0.
                            cLastValue = i;
                            while (cControlNextValue >= cLastValue)
                            {
                                PrevValueArray[cControlNextValue] = Convert.ToByte(cLastValue);
                                cControlNextValue--;
                            }
                            if (i == 0 && cControlNextValue == 0)
                            {
                                PrevValueArray[cControlNextValue] = Convert.ToByte(i);
                            }
                        }
                        //Alles durch 0 auffüllen
                        while (cControlNextValue >= 0)
                        {
                            PrevValueArray[cControlNextValue] = Convert.ToByte(cLastValue);
                            cControlNextValue--;
                        }
                        break;
                    }
                    else
                    {
                        // A stop above 0 was found: the entries from the fill position down to i +
                        // 1 get i, and the scan goes on below i.
                        cLastValue = i;
                        while (cControlNextValue > i)
                        {
                            PrevValueArray[cControlNextValue] = Convert.ToByte(i);
                            cControlNextValue--;
                        }
                        if (i == 0 && cControlNextValue == 0) { PrevValueArray[cControlNextValue] = Convert.ToByte(i); }
                    }
                    i--;
                }
            }

        }

        /// <summary>
        /// Chooses the function behind FunctionNo for the given category and group, fills the
        /// manual lookup arrays from it and stores it in ManualFunction. It does nothing when the
        /// hardware data is empty.
        /// </summary>
        private void BuildManualValueArray(int category, int group, int FunctionNo, byte[] ValueArray, string[] TextArray, BitmapSaveData[] BitmapSaveDataArray = null, byte[] NextValueArray = null, byte[] PrevValueArray = null)
        {
            if (hcd.IsEmpty) return;
            DMX_Slave.cDMXSlave cGroupSlave = hcd.ModelAssignementDefinition.Category[category].Group[group].GetGroupSlave();
            //selektierte Funktion heraussuchen                


            EffectHelpers.FunctionType FuncType = EffectHelpers.GetEffectFunctionFromFunctionIndex(FunctionNo, cGroupSlave);

            // Resets ManualFunction and the value table first. If the Normal branch finds no
            // category, group or slave, ValueArray stays an identity map and ManualFunction stays
            // null.
            ManualFunction = null;
            _build1zu1Array(ValueArray, TextArray);
            switch (FuncType)
            {
                case EffectHelpers.FunctionType.Normal:
                    // A regular fixture function is used only if the category and group exist and
                    // the group has at least one slave; its entry in the group slave's
                    // FunctionList supplies the tables.
                    if (hcd.ModelAssignementDefinition.Category.Count > category)
                    {
                        if (hcd.ModelAssignementDefinition.Category[category].Group.Count > group)
                        {
                            if (hcd.ModelAssignementDefinition.Category[category].Group[group].Slave.Count > 0)
                            {
                                _buildTextAndValueArrays(cGroupSlave.FunctionList[FunctionNo], TextArray, BitmapSaveDataArray, NextValueArray, PrevValueArray);
                                ManualFunction = cGroupSlave.FunctionList[FunctionNo];
                                return;
                            }
                        }
                    }
                    break;
                case EffectHelpers.FunctionType.EffectControllerSelectFunction:
                    // The effect-controller function types do not depend on the fixture; each one
                    // reads its tables from a shared function object in ProgramEffectData.
                    _buildTextAndValueArrays(ProgramEffectData.EffectFunc_EffectSelection, TextArray, BitmapSaveDataArray, NextValueArray, PrevValueArray);
                    ManualFunction = ProgramEffectData.EffectFunc_EffectSelection;
                    return;
                case EffectHelpers.FunctionType.EffectControllerSizeFunction:
                    _buildTextAndValueArrays(ProgramEffectData.EffectFunc_EffectSize, TextArray, BitmapSaveDataArray, NextValueArray, PrevValueArray);
                    ManualFunction = ProgramEffectData.EffectFunc_EffectSize;
                    return;
                case EffectHelpers.FunctionType.EffectControllerSpeedFunction:
                    _buildTextAndValueArrays(ProgramEffectData.EffectFunc_EffectSpeed, TextArray, BitmapSaveDataArray, NextValueArray, PrevValueArray);
                    ManualFunction = ProgramEffectData.EffectFunc_EffectSpeed;
                    return;
                case EffectHelpers.FunctionType.EffectControllerPhaseOffsetFunction:
                    _buildTextAndValueArrays(ProgramEffectData.EffectFunc_EffectPhaseOffset, TextArray, BitmapSaveDataArray, NextValueArray, PrevValueArray);
                    ManualFunction = ProgramEffectData.EffectFunc_EffectPhaseOffset;
                    return;
                default:
                    // Any function type not handled above is treated as an error, not passed
                    // through silently.
                    throw new Exception("Unerwarterter EffectFunctionType!");
            }
        }

        private void tsButton_PGMPrev_Click(object sender, EventArgs e)
        {
            iuFormPositionUtils.SetMouseToToolStripItemCenter(tsButton_PGMPrev);
            // Moves to the previous program without wrapping; nothing happens at the first entry.
            if (lbPgm.SelectedIndex > 0) { lbPgm.SelectedIndex--; }
        }

        private void tsButton_PGMNext_Click(object sender, EventArgs e)
        {
            iuFormPositionUtils.SetMouseToToolStripItemCenter(tsButton_PGMNext);
            // Moves to the next program without wrapping; nothing happens at the last entry.
            if (lbPgm.SelectedIndex < lbPgm.Items.Count - 1) { lbPgm.SelectedIndex++; }
        }

        /// <summary>
        /// Appends a new program named by the user at index PGM.Count of the selected group, sized
        /// from the group slave and its device count, then reloads the list with the new entry
        /// selected; an empty name or a cancelled dialog changes nothing.
        /// </summary>
        private void tsButton_PGMNew_Click(object sender, EventArgs e)
        {
            using (EnigmaGUI.EnterTextDialog _ET = new EnigmaGUI.EnterTextDialog("Programm-Name eingeben...", "Neuer Programm-Name:", String.Empty, false, false))
            {
                if (_ET.ShowDialog() == DialogResult.OK)
                {
                    if (_ET.NewText != String.Empty)
                    {
                        DMX_Slave.cDMXSlave _Slave = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].GetGroupSlave();
                        int _DevCount = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].GetDeviceCount();
                        int _NewPgm = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM.Count;
                        hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.GenerateNewProgram(_Slave, _DevCount, _NewPgm, _ET.NewText, true, false);
                        LoadProgramList(_NewPgm);
                    }

                }
            }
        }

        private void tsButton_PGMRename_Click(object sender, EventArgs e)
        {
            // The old name is read before the dialog opens so it can be handed to ProgramRenamed
            // with the new one.
            string _OldName = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Name;
            using (EnigmaGUI.EnterTextDialog _ET = new EnigmaGUI.EnterTextDialog("Programm-Name eingeben...", "Neuer Programm-Name:", _OldName, false, false))
            {
                if (_ET.ShowDialog() == DialogResult.OK)
                {
                    if (_ET.NewText != String.Empty)
                    {
                        hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Name = _ET.NewText;
                        LoadProgramList(ManualSelectedPgmNo);
                        // The callback fires only after the list has been reloaded, and only when
                        // a callback is attached.
                        if (ProgramRenamed != null) { ProgramRenamed(ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPgmNo, _OldName, _ET.NewText); }
                    }

                }
            }
        }

        private void tsButton_PGMDuplicate_Click(object sender, EventArgs e)
        {
            string _OldName = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Name;
            // The suggested name is the source name with the source index added; for example,
            // program 4 "Chase" is offered as "Chase (Kopie von 4)".
            using (EnigmaGUI.EnterTextDialog _ET = new EnigmaGUI.EnterTextDialog("Programm-Name eingeben...", "Neuer Programm-Name:", _OldName + " (Kopie von " + ManualSelectedPgmNo.ToString() + ")", false, false))
            {
                if (_ET.ShowDialog() == DialogResult.OK)
                {
                    if (_ET.NewText != String.Empty)
                    {

                        // The copy is always appended at the end of the list, so existing program
                        // numbers do not change.
                        int _NewPgm = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM.Count;
                        hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.CloneProgram(ManualSelectedPgmNo, _NewPgm, _ET.NewText);
                        LoadProgramList(_NewPgm);
                    }

                }
            }
        }


        private void tsButton_PGMDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedProgram(true);

        }


        /// <summary>
        /// Deletes the selected program and returns 0, or a negative code: -1 if the index is past
        /// the list, -2 for program 0, -3 for a built-in program unless AllowDeleteBuildinPrograms
        /// is set, and -10 if CheckProgramUsage reports the program in use. With AskUser false, no
        /// message box is shown and the deletion counts as confirmed.
        /// </summary>
        private int DeleteSelectedProgram(bool AskUser = true, bool AllowDeleteBuildinPrograms = false)
        {
            DebugLog.WriteLogEntry("Trying to delete Program: " + ManualSelectedCategory.ToString() + " -> " + ManualSelectedGroup.ToString() + " -> " + ManualSelectedPgmNo.ToString() + "(Category -> Group -> PgmNo)", LogLevel.Info);

            int _PgmCount = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM.Count;
            if (ManualSelectedPgmNo >= _PgmCount)
            {
                DebugLog.WriteLogEntry("Program is not in PGM List. Can not delete it... (-1)", LogLevel.Warn);
                if (AskUser)
                {
                    MessageBox.Show("Das angewählte Programm ist nicht vorhanden und kann somit nicht gelöscht werden!", "Fehler beim löschen", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                return (-1);
            }

            string _PgmName = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Name;
            // Program 0 can never be deleted, whatever the flags say.
            if (ManualSelectedPgmNo == 0)
            {
                DebugLog.WriteLogEntry("Programm \"" + ManualSelectedPgmNo.ToString() + ": " + _PgmName + "\" can not be deleted! (-2)", LogLevel.Warn);
                if (AskUser)
                {
                    MessageBox.Show("Programm \"" + ManualSelectedPgmNo.ToString() + ": " + _PgmName + "\" kann nicht gelöscht werden!", "Fehler beim löschen", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                }
                return (-2);
            }

            if (!AllowDeleteBuildinPrograms && hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].isBuildinProgram)
            {
                DebugLog.WriteLogEntry("Programm \"" + ManualSelectedPgmNo.ToString() + ": " + _PgmName + "\" can not be deleted, because it is a Buildin-Program! (-3)", LogLevel.Error);
                if (AskUser)
                {
                    MessageBox.Show("Programm \"" + ManualSelectedPgmNo.ToString() + ": " + _PgmName + "\" kann nicht gelöscht werden, da es ein Buildin-Programm ist!", "Fehler beim löschen", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                }
                return (-3);
            }

            // Starts as Yes so that a call without user interaction goes straight to the deletion.
            DialogResult _M = DialogResult.Yes;
            if (AskUser)
            {
                DebugLog.WriteLogEntry("Asking user if we should really delete the program...", LogLevel.Debug);
                string sMsg = "Soll das aktuelle Programm:\n\n";
                sMsg += "Kategorie: " + ManualSelectedCategory.ToString() + ": " + hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Name + "\n";
                sMsg += "Gruppe: " + ManualSelectedGroup.ToString() + ": " + hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].Name + "\n";
                sMsg += "Programm: " + ManualSelectedPgmNo.ToString() + ": " + hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Name + "\n\n";
                sMsg += "wirklich gelöscht werden?";
                _M = MessageBox.Show(sMsg, "Programm löschen?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            }
            if (_M == DialogResult.Yes)
            {
                if (AskUser) { DebugLog.WriteLogEntry("User allowed to delete programm...", LogLevel.Debug); }
                bool _ProgIsInUse;
                // Without an attached usage callback, the program is assumed to be unused.
                if (CheckProgramUsage != null)
                {
                    _ProgIsInUse = CheckProgramUsage(ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPgmNo, true);
                }
                else
                {
                    _ProgIsInUse = false;
                }
                if (!_ProgIsInUse)
                {
                    // Only the last program is removed from the list, and the selection moves back
                    // one. Any other program is overwritten in place with a fresh "<no name>"
                    // program, so the programs after it keep their index numbers.
                    if (ManualSelectedPgmNo == _PgmCount - 1)
                    {
                        hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM.RemoveAt(ManualSelectedPgmNo);
                        ManualSelectedPgmNo--;
                    }
                    else
                    {
                        cDMXSlave _Slave = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].GetGroupSlave();
                        int _DevCount = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].GetDeviceCount();
                        hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.GenerateNewProgram(_Slave, _DevCount, ManualSelectedPgmNo, "<no name>", false, false);
                    }
                }
                else
                {
                    DebugLog.WriteLogEntry("Program will not deleted, because it is in use somewhere (e.g. on Desk) (-10)", LogLevel.Info);
                    return (-10);
                }
            }
            DebugLog.WriteLogEntry("Program successfully deleted!", LogLevel.Info);
            // The program list is reloaded using the selection index as it is after the deletion.
            LoadProgramList(ManualSelectedPgmNo);
            return (0);
        }


        private void tsButton_PGMStepPrev_Click(object sender, EventArgs e)
        {
            iuFormPositionUtils.SetMouseToToolStripItemCenter(tsButton_PGMStepPrev);
            GotoPrevStep();
        }

        private void tsButton_PGMStepNext_Click(object sender, EventArgs e)
        {
            iuFormPositionUtils.SetMouseToToolStripItemCenter(tsButton_PGMStepNext);
            GotoNextStep();
        }


        private void GotoPrevStep()
        {
            // Unlike the program buttons, step navigation wraps around: going back from the first
            // step selects the last one.
            if (lbStep.SelectedIndex > 0) { lbStep.SelectedIndex--; } else { lbStep.SelectedIndex = lbStep.Items.Count - 1; }
        }

        private void GotoNextStep()
        {
            // Going forward from the last step wraps to the first; the Count check stops index 0
            // from being set on an empty list.
            if (lbStep.SelectedIndex < lbStep.Items.Count - 1) { lbStep.SelectedIndex++; } else { if (lbStep.Items.Count > 0) { lbStep.SelectedIndex = 0; } }
        }

        private void tsButton_PGMStepNew_Click(object sender, EventArgs e)
        {
            // The new step starts as a copy of the selected step and is inserted right after it.
            // The selection then moves onto the copy.
            GroupPrograms.cGroupPrograms.cProgram.cStep _NewStep = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep].Clone();
            hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step.Insert(ManualSelectedStep + 1, _NewStep);
            ManualSelectedStep++;
            LoadStepList(ManualSelectedStep);
            // Re-evaluates the toolbar because the step count changed; for example, the move and
            // play buttons need at least two steps.
            SetPreviewProgramControls();
            lbStep.SelectedValue = ManualSelectedStep;
        }

        private void tsButton_PGMStepDelete_Click(object sender, EventArgs e)
        {
            // A program always keeps at least one step, so deletion is offered only when there are
            // two or more.
            if (hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step.Count > 1)
            {
                if (MessageBox.Show("Soll der aktuelle Schritt wirklich gelöscht werden?", "Schritt löschen?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step.RemoveAt(ManualSelectedStep);
                }
            }
            // After removing the last step the index would point past the end, so it is pulled
            // back to the new last step.
            if (ManualSelectedStep > hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step.Count - 1) { ManualSelectedStep--; }
            LoadStepList(ManualSelectedStep);
            lbStep.SelectedValue = ManualSelectedStep;
        }

        private void tsButton_PGMStepClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Sollen wirklich alle Werte des aktuellen Schritts gelöscht werden?", "Werte löschen?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Starts at row 1 because row 0 holds the check-box pattern; only rows whose Tag
                // is exactly a cFunction are reset, and rows tagged with other types are skipped.
                for (int cRow = 1; cRow < dgvValueView.Rows.Count; cRow++)
                {
                    if (dgvValueView.Rows[cRow].Tag != null)
                    {
                        if (dgvValueView.Rows[cRow].Tag.GetType() == typeof(cDMXSlave.cFunction))
                        {
                            cDMXSlave.cFunction CurrentManualFunction = (cDMXSlave.cFunction)dgvValueView.Rows[cRow].Tag;
                            dgvValueView.ClearSelection();
                            if (dgvValueView.Rows[cRow].Cells.Count > 0)
                            {
                                dgvValueView.Rows[cRow].Cells[0].Selected = true;
                                // Each tagged row gets the entry at its function's ZeroValue index
                                // in the manual text, value and bitmap arrays, written through the
                                // normal grid-entry path with the crossfade mode set back to
                                // default.
                                ManualValueToDataGridView(ManualFunctionTextArray[CurrentManualFunction.ZeroValue], ManualFunctionValueArray[CurrentManualFunction.ZeroValue], ManualFunctionBitmapSaveDataArray[CurrentManualFunction.ZeroValue], false, true, SetXFadeMode.SetToDefault);
                            }
                        }

                    }
                }

                dgvValueView.ClearSelection();
            }
        }

        private void TsButton_PGMStepUp_Click(object sender, EventArgs e)
        {
            iuFormPositionUtils.SetMouseToToolStripItemCenter((ToolStripItem)sender);
            int cCurrentStepNo = ManualSelectedStep;
            // Moving up has no bounds check here; SetPreviewProgramControls disables this button
            // when the selected step is the first.
            int cNewStepNo = ManualSelectedStep - 1;
            hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].MoveStep(cCurrentStepNo, cNewStepNo);
            // The selection follows the moved step, then the list, the grid contents and the
            // button states are all rebuilt from the new order.
            ManualSelectedStep = cNewStepNo;
            LoadStepList(ManualSelectedStep);
            LoadProgramStepInDGV(hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep]);
            SetPreviewProgramControls();
        }

        private void TsButton_PGMStepDown_Click(object sender, EventArgs e)
        {
            iuFormPositionUtils.SetMouseToToolStripItemCenter((ToolStripItem)sender);
            int cCurrentStepNo = ManualSelectedStep;
            // Moving down relies on the button being disabled when the selected step is already
            // the last entry of lbStep.
            int cNewStepNo = ManualSelectedStep + 1;
            hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].MoveStep(cCurrentStepNo, cNewStepNo);
            ManualSelectedStep = cNewStepNo;
            LoadStepList(ManualSelectedStep);
            LoadProgramStepInDGV(hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep]);
            SetPreviewProgramControls();
        }

        private void tsNud_PGMStepPresetTime_ValueChanged(object sender, EventArgs e)
        {
            // Writes the shown value straight into the selected step as a double; nothing else is
            // refreshed.
            hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep].PresetStepTime = (double)tsNud_PGMStepPresetTime.Value;
        }

        private void tsNud_PGMStepPresetFade_ValueChanged(object sender, EventArgs e)
        {
            hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep].PresetFadeTime = (double)tsNud_PGMStepPresetFade.Value;
        }

        private void tsNud_PGMNextStep_ValueChanged(object sender, EventArgs e)
        {
            // The control is 1-based and 0 means "none". Example: showing 3 stores step index 2,
            // while showing 0 gives -1, and the value is then deactivated instead of stored.
            int _NewCurrentVal = (int)tsNud_PGMNextStep.Value;
            cGroupPrograms.cDefinedIntValue _DIntVal = new cGroupPrograms.cDefinedIntValue();
            _DIntVal.Value = _NewCurrentVal - 1;
            if (_DIntVal.Value == -1) { _DIntVal.DeactivateValue(); }
            hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep].NextStep = _DIntVal;
        }



        /// <summary>
        /// Sets the checked and enabled state of the preview and editing controls from the selected
        /// program. Program 0 and built-in programs lock most editing, and step-related buttons
        /// need enough steps.
        /// </summary>
        private void SetPreviewProgramControls()
        {
            // Program 0 gets special handling throughout: no preview output or play, and no step
            // editing except clearing values.
            bool _MDProgram = (ManualSelectedPgmNo == 0);

            bool _ProgramIsActive = cProgramEngine.isActivePreviewProgram(ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPgmNo, false);
            bool _IsOnComplete = false;
            if (_ProgramIsActive)
            {
                Trigger cTrigger = cProgramEngine.getActivePreviewProgramTrigger(ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPgmNo);
                // A trigger in _TRIG_PGM_PREVIEW_PREV mode is not copied into
                // ManualSelectedTrigger; it only marks the preview as completed, which leaves the
                // play button unchecked.
                if (cTrigger.Mode != Trigger.TriggerMode._TRIG_PGM_PREVIEW_PREV)
                {
                    ManualSelectedTrigger = cTrigger;
                }
                else
                {
                    _IsOnComplete = true;
                }
            }
            int _StepCount = 0;
            bool _IsBuildinProgram = false;
            bool _ProgIsExisting;
            // If the program does not exist, the step count stays 0 and the built-in flag stays
            // false, which disables the step buttons that need steps.
            if (hcd.ModelAssignementDefinition.IsExistingProgram(ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPgmNo, out _ProgIsExisting))
            {
                _StepCount = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step.Count;
                _IsBuildinProgram = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].isBuildinProgram;
            }

            // With no trigger name yet, the combo box shows the display name of a newly created
            // default Trigger.
            if (ManualSelectedTrigger.DisplayName == null)
            {
                Trigger _T = new Trigger();
                comboBoxPreviewTriggerSelect.SelectedItem = _T.DisplayName;
            }
            else
            {
                comboBoxPreviewTriggerSelect.SelectedItem = ManualSelectedTrigger.DisplayName;
            }

            cbButton_PGM_PreviewOutput.Enabled = !(_MDProgram);
            cbButton_PGM_PreviewOutput.Checked = (!_MDProgram) ? (_ProgramIsActive) : false;
            cbButton_PGM_PreviewPlay.Checked = (!_MDProgram) ? (_ProgramIsActive & !_IsOnComplete) : false;
            cbButton_PGM_PreviewPlay.Enabled = !(_MDProgram) && !(_StepCount < 2);
            tsButton_PGMDelete.Enabled = !(_MDProgram || _IsBuildinProgram);
            tsButton_PGMRename.Enabled = !(_MDProgram || _IsBuildinProgram);
            tsButton_PGMNew.Enabled = true;
            tsButton_PGMStepNew.Enabled = !(_MDProgram || _IsBuildinProgram);
            tsButton_PGMStepPrev.Enabled = !(_MDProgram) && !(_StepCount < 2);
            tsButton_PGMStepNext.Enabled = !(_MDProgram) && !(_StepCount < 2);
            tsButton_PGMStepDelete.Enabled = !(_MDProgram || _IsBuildinProgram || _StepCount < 2);
            // Clearing is allowed for program 0 and for non-built-in programs, provided there is
            // at least one step; only built-in programs other than 0 block it.
            tsButton_PGMStepClear.Enabled = !(!_MDProgram && _IsBuildinProgram) && !(_StepCount < 1);
            // Up is also blocked on the first step and down on the last entry of lbStep; this
            // keeps the move handlers from passing an index out of range.
            tsButton_PGMStepUp.Enabled = !(_MDProgram || _IsBuildinProgram || !(_StepCount >= 2) || ManualSelectedStep <= 0);
            tsButton_PGMStepDown.Enabled = !(_MDProgram || _IsBuildinProgram || !(_StepCount >= 2) || ManualSelectedStep >= (lbStep.Items.Count - 1));

            tsNud_PGMNextStep.Enabled = !(_MDProgram || _IsBuildinProgram);
            tsNud_PGMStepPresetTime.Enabled = !(_MDProgram || _IsBuildinProgram);
            tsNud_PGMStepPresetFade.Enabled = !(_MDProgram || _IsBuildinProgram);

            comboBoxPreviewTriggerSelect.Enabled = !(_MDProgram);
            // The grid is read-only only for built-in programs other than 0.
            dgvValueView.ReadOnly = _IsBuildinProgram && !_MDProgram;
            
            setDragButtonData();
        }

        /// <summary>
        /// Writes one step into the grid: each column is a device and rows 1 onward are functions,
        /// with row 0 skipped through the +1 offset.
        /// </summary>
        private void LoadProgramStepInDGV(GroupPrograms.cGroupPrograms.cProgram.cStep PGMStep)
        {
            DMX_Slave.cDMXSlave cGroupSlave = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].GetGroupSlave();

            for (int cDevice = 0; cDevice < dgvValueView.Columns.Count; cDevice++)
            {
                for (int cFunction = 0; cFunction < (dgvValueView.Rows.Count - 1); cFunction++)
                {
                    // Indexes below the device's real function count read the value and its bitmap
                    // from the group slave's FunctionList.
                    if (cFunction < PGMStep.Device[cDevice].Function.Count)
                    {
                        SetDeviceValue(cFunction + 1, cDevice, PGMStep.Device[cDevice].Function[cFunction], cGroupSlave.FunctionList[cFunction].GetBitmapSaveDataFromValue(PGMStep.Device[cDevice].Function[cFunction].Value));
                    }
                    else
                    {
                        // Higher indexes go on into the virtual functions. Example: with 5 real
                        // functions, grid row 7 (index 6) shows virtual function 1. Rows past both
                        // lists are left as they were.
                        int _CurrVirtFunc = cFunction - PGMStep.Device[cDevice].Function.Count;
                        if (_CurrVirtFunc >= 0 && _CurrVirtFunc < PGMStep.Device[cDevice].VirtualFunction.Count)
                        {
                            // The bitmap lookup uses the overall index, not the virtual one, so
                            // EffectHelpers can map it to the matching effect function.
                            SetDeviceValue(cFunction + 1, cDevice, PGMStep.Device[cDevice].VirtualFunction[_CurrVirtFunc], EffectHelpers.GetFunctionFromIndex(cFunction, cGroupSlave).GetBitmapSaveDataFromValue(PGMStep.Device[cDevice].VirtualFunction[_CurrVirtFunc].Value));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// True only when reading actual values is enabled and the "show inactive values" check box
        /// is ticked.
        /// </summary>
        private bool enableAvtualValuesToDGV
        {
            get
            {
                if (EnableReadActualValuesToDGV && cb_ShowInactiveValues.Checked)
                {
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
        }
    }
}
