/*
 * Maps desk button positions to shared program entries, so that every position with the same
 * programming uses one ProgramButtonInfo. ProgramButtonList holds the entries, and entry 0
 * collects every empty position. ButtonPosList stores, for each position, the index of its entry,
 * so most methods look up the position in ButtonPosList and then call that entry.
 * SetProgramToButton, ClearButton, ExchangeProgram and RemoveButtons move positions and their
 * DeskButton instances between entries through the Allocation methods, and they must update both
 * lists together. An unassigned entry after index 0 is reused by a later assignment before the
 * list grows.
 */
using DeskElements;
using evreVo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DeskElements
{
    /// <summary>
    /// Owns both lists. No public member hands them out, so every change of a position's entry goes
    /// through the methods below.
    /// </summary>
    public class ProgramButtonAssignements
    {
        /// <summary>
        /// The three delegates and the drag-drop handler are copied onto every entry this class
        /// creates, so entries made later behave like the first one.
        /// </summary>
        private readonly ProgramButtonInfo.GetTextDelegate GetText;
        private readonly ProgramButtonInfo.BtnRightClickDelegate BtnRightClick;
        private readonly ProgramButtonInfo.BtnCheckedChangedDelegate BtnCheckedChanged;
        private event EventHandler<DeskButton.DeskButtonDragDropEventArgs> BtnDragDropFinished;
        
        /// <summary>
        /// Only read by InitAssignements to size the initial ButtonPosList. AddButtons and
        /// RemoveButtons change the list length without touching it.
        /// </summary>
        private readonly int ButtonCount = 0;

        /// <summary>
        /// Index 0 is the entry for empty buttons. Indices from 1 up hold programs, and each may
        /// serve several positions.
        /// </summary>
        private readonly List<ProgramButtonInfo> ProgramButtonList = new List<ProgramButtonInfo>();
        /// <summary>
        /// One value per button position, holding an index into ProgramButtonList. 0 means the
        /// position is empty.
        /// </summary>
        private readonly List<int> ButtonPosList = new List<int>();

        /// <summary>
        /// Cached lock flag, so GetButtonLock can answer without asking each entry.
        /// </summary>
        private bool buttonLock = false;

        public ProgramButtonAssignements(int buttonCount, ProgramButtonInfo.GetTextDelegate getText, ProgramButtonInfo.BtnRightClickDelegate btnRightClick, ProgramButtonInfo.BtnCheckedChangedDelegate btnCheckedChanged, EventHandler<DeskButton.DeskButtonDragDropEventArgs> btnDragDropFinished)
        {
            GetText = getText;
            BtnRightClick = btnRightClick;
            BtnCheckedChanged = btnCheckedChanged;
            ButtonCount = buttonCount;
            BtnDragDropFinished = btnDragDropFinished;
            // Runs last, after the delegate fields are set, because the entry it creates copies
            // them.
            InitAssignements();
        }

        /// <summary>
        /// Resets both lists to a single empty-button entry that owns every position. The first
        /// position is added before AssignProgram gives entry 0 its neutral programming, and the
        /// rest are added afterwards. Because position 0 is always added, a buttonCount of 0 or 1
        /// still yields one position.
        /// </summary>
        private void InitAssignements()
        {
            ProgramButtonList.Clear();
            ProgramButtonInfo buInfo = new ProgramButtonInfo()
            {
                GetText = GetText,
                BtnRightClick = BtnRightClick,
                BtnCheckedChanged = BtnCheckedChanged
            };
            // Subscribes the handler passed to the constructor, so drag-drop completions from any
            // button in this entry reach it.
            buInfo.BtnDragDropFinished += BtnDragDropFinished;
            ProgramButtonList.Add(buInfo);

            ButtonPosList.Clear();
            // A null instance is passed. What AllocationAdd does with a null DeskButton is left to
            // ProgramButtonInfo.
            ProgramButtonList[0].AllocationAdd(0, null);
            ProgramButtonList[0].AssignProgram(0, 0, 0, -1, -1, 0, 0, 1, 0);
            ButtonPosList.Add(0);
            // Starts at 1 because position 0 was already allocated above. Every new position
            // points to entry 0.
            for (int i = 1; i < ButtonCount; i++)
            {
                ProgramButtonList[0].AllocationAdd(i, null);
                ButtonPosList.Add(0);
            }
        }

        /// <summary>
        /// Counters for diagnostics. ToString prints references and referencesNotNull under the
        /// labels FreeButtonReferences and FreeButtonReferencesNotNull, since both are counted on
        /// entry 0.
        /// </summary>
        public struct StatisticData
        {
            public int ProgramButtonListSize;
            public int ProgramCount;
            public int FreeProgramCount;
            public int ProgramButtonCount;
            public int EmptyButtonCount;
            public int references;
            public int referencesNotNull;
            public override string ToString()
            {
                return "ProgramButtonListSize = " + ProgramButtonListSize.ToString()
                    + Environment.NewLine + "ProgramCount = " + ProgramCount.ToString()
                    + Environment.NewLine + "FreeProgramCount = " + FreeProgramCount.ToString()
                    + Environment.NewLine + "ProgramButtonCount = " + ProgramButtonCount.ToString()
                    + Environment.NewLine + "EmptyButtonCount = " + EmptyButtonCount.ToString()
                    + Environment.NewLine + "FreeButtonReferences = " + references.ToString()
                    + Environment.NewLine + "FreeButtonReferencesNotNull = " + referencesNotNull.ToString();
            }
        }

        /// <summary>
        /// Counts entries and positions in one pass each. Entry 0 is left out of the program
        /// counts, so ProgramCount plus FreeProgramCount equals ProgramButtonListSize minus 1.
        /// </summary>
        public StatisticData GetStatisticData()
        {
            StatisticData sd = new StatisticData();
            sd.ProgramButtonListSize = ProgramButtonList.Count;
            sd.ProgramCount = 0;
            sd.FreeProgramCount = 0;
            sd.ProgramButtonCount = 0;
            sd.EmptyButtonCount = 0;
            sd.references = 0;

            // Both reference counts come only from entry 0, the holder of empty buttons.
            sd.references = ProgramButtonList[0].GetInstancesCount();
            sd.referencesNotNull = ProgramButtonList[0].GetInstancesCountNotNull();
            for (int i = 1; i < ProgramButtonList.Count; i++)
            {
                if (ProgramButtonList[i].isAssigned) sd.ProgramCount++;
                else sd.FreeProgramCount++;
            }
            // Classifies positions by their entry index. For example, ButtonPosList [0, 2, 2, 0]
            // gives EmptyButtonCount 2 and ProgramButtonCount 2.
            for(int i=0;i<ButtonPosList.Count;i++)
            {
                if (ButtonPosList[i] == 0) sd.EmptyButtonCount++;
                else sd.ProgramButtonCount++;
            }
            return sd;
        }

        /// <summary>
        /// The parameter is a target total, not an amount to add, and it hides the ButtonCount
        /// field. With 10 positions, AddButtons(12) appends positions 10 and 11 to entry 0, while
        /// AddButtons(8) does nothing.
        /// </summary>
        public void AddButtons(int ButtonCount)
        {
            for (; ButtonPosList.Count < ButtonCount;)
            {
                ButtonPosList.Add(0);
                // Uses Count - 1 after the Add, which is the index of the position just appended.
                ProgramButtonList[0].AllocationAdd(ButtonPosList.Count - 1, null);
            }
        }

        /// <summary>
        /// Removes a run of positions and closes the gap. Example: with 10 positions,
        /// RemoveButtons(2, 3) empties positions 2 to 4, moves 5 to 9 down to 2 to 6, then drops
        /// the last three slots, leaving 7. The range must lie inside the list, or the List indexer
        /// throws.
        /// </summary>
        public void RemoveButtons(int FirstBtnIndex, int ButtonRemoveCount)
        {
            //move the upper half:
            for (int i = FirstBtnIndex; i < (FirstBtnIndex + ButtonRemoveCount); i++)
            {
                // ClearButton first hands the position back to entry 0, so the following
                // AllocationRemove always targets entry 0.
                ClearButton(i);
                ProgramButtonList[0].AllocationRemove(i, false);
            }
            int target = FirstBtnIndex;
            for (int source = target + ButtonRemoveCount; source < ButtonPosList.Count; source++)
            {
                // The entry is told about the move before ButtonPosList is overwritten, because
                // the lookup uses the source slot's current value.
                ProgramButtonList[ButtonPosList[source]].AllocationMove(source, target);
                // Copying upward in order is safe here, since target is always below source and a
                // slot is read before it can be overwritten.
                ButtonPosList[target] = ButtonPosList[source];
                target++;
            }
          
            //remove unnessesary old buttons at the end
            ButtonPosList.RemoveRange(ButtonPosList.Count - ButtonRemoveCount, ButtonRemoveCount);
        }

        /// <summary>
        /// Returns true when an entry's AllocationsCheck reports an error. The outcome is also
        /// written to the valtario.
        /// </summary>
        public bool CheckButtons()
        {
            // Every entry is checked, including entry 0.
            bool retval = false;
            for (int i = 0; i < ProgramButtonList.Count; i++)
            {
                // The call is placed before "|| retval" so short-circuiting never skips it. Every
                // entry is therefore checked and reports its own errors even after an earlier one
                // failed.
                retval = ProgramButtonList[i].AllocationsCheck(true) || retval;
            }
            if(retval) DebugLog.WriteLogEntry("ProgramButtonAssignements.CheckButtons() FAILED! Errors found!", LogLevel.Error);
            else DebugLog.WriteLogEntry("ProgramButtonAssignements.CheckButtons() Succeed! No Errors found...", LogLevel.Info);
            return retval;
        }

        /// <summary>
        /// Get a new ProgramButtonInfo instance with the specified parameters
        /// </summary>
        /// <param name="ButtonPosIndex">the index in the ButtonPosList</param>
        /// <param name="pbsd">Program Button Save Data</param>
        /// <returns>The new ProgramButtonInfo instance</returns>
        public ProgramButtonInfo GetNewButtonInfo(int ButtonPosIndex, ProgramButtonSaveData.ProgramButtonSaveData pbsd, DeskButton useThisInstance = null)
        {
            // Builds a standalone entry with the shared delegates and handler, and gives it the
            // position at once. The caller must put it into ProgramButtonList and ButtonPosList
            // itself.
            ProgramButtonInfo pbi = new ProgramButtonInfo()
            {
                GetText = GetText,
                BtnRightClick = BtnRightClick,
                BtnCheckedChanged = BtnCheckedChanged
            };
            pbi.BtnDragDropFinished += BtnDragDropFinished;
            // Passing useThisInstance lets an existing DeskButton carry over to the new entry
            // instead of a null being allocated.
            pbi.AllocationAdd(ButtonPosIndex,useThisInstance);
            // Every property assignment from the save data sits between BeginUpdate and EndUpdate,
            // with AssignProgram as the last step before EndUpdate.
            pbi.BeginUpdate();
            pbi.ButtonText = pbsd.ButtonText;
            pbi.FeedbackColor = pbsd.FeedbackColor;
            pbi.Mode = pbsd.Mode;
            pbi.KillOtherProgramsMode = pbsd.KillOtherProgramsMode;
            pbi.IgnoreMasterDimmer = pbsd.IgnoreMasterDimmer;
            pbi.IgnoreSpeedOverride = pbsd.IgnoreSpeedOverride;
            pbi.AssignProgram(pbsd.CategoryNo, pbsd.GroupNo, pbsd.PgmNo, pbsd.LayerNo, pbsd.TriggerNo, pbsd.StepTime,pbsd.FadeTime,pbsd.DimmingLevel,pbsd.Repetitions);
            pbi.EndUpdate();
            return pbi;
        }

        /// <summary>
        /// exchange two programms set to programbutton
        /// </summary>
        /// <param name="btnPosIndex1">first</param>
        /// <param name="btnPosIndex2">second</param>
        public void ExchangeProgram(int btnPosIndex1, int btnPosIndex2)
        {
            // Out-of-range or identical indices are ignored silently, with no log entry.
            if (btnPosIndex1 < 0 || btnPosIndex1 >= ButtonPosList.Count)return;
            if (btnPosIndex2 < 0 || btnPosIndex2 >= ButtonPosList.Count)return;
            if (btnPosIndex1 == btnPosIndex2)return;

            // Both instances are read before either entry is changed, so the second read still
            // sees the original button.
            DeskButton buutton1 = ProgramButtonList[ButtonPosList[btnPosIndex1]].GetDeskButtonInstance(btnPosIndex1);
            DeskButton button2 = ProgramButtonList[ButtonPosList[btnPosIndex2]].GetDeskButtonInstance(btnPosIndex2);
            // Each entry receives the other position's DeskButton along with both indices. After
            // that, ButtonPosList is swapped so each position points to the entry whose button it
            // now holds.
            ProgramButtonList[ButtonPosList[btnPosIndex1]].SetDeskButtonInstance(button2, btnPosIndex1, btnPosIndex2);
            ProgramButtonList[ButtonPosList[btnPosIndex2]].SetDeskButtonInstance(buutton1, btnPosIndex2, btnPosIndex1);
            int iTemp = ButtonPosList[btnPosIndex1];
            ButtonPosList[btnPosIndex1] = ButtonPosList[btnPosIndex2];
            ButtonPosList[btnPosIndex2] = iTemp;
        }

        /// <summary>
        /// assign a the program from savedata to button
        /// </summary>
        /// <param name="ButtonPosIndex">index of the button which was to be set</param>
        /// <param name="pbsd"> reference to existing ProgramButtonSaveData</param>
        public void SetProgramToButton(int ButtonPosIndex, ProgramButtonSaveData.ProgramButtonSaveData pbsd)
        {
            // A null save data is only logged. The position keeps its current entry.
            if(pbsd == null)
            {
                DebugLog.WriteLogEntry("PorgramButtonSaveData was null!", LogLevel.Error);
                return;
            }
            
            // This builds a candidate entry only to compute its ProgrammingHash. Whether it is
            // kept depends on the search below.
            ProgramButtonInfo infoNew = GetNewButtonInfo(ButtonPosIndex, pbsd);
            // Looks only at assigned entries, so a hash equal to an unassigned or empty entry's
            // hash never matches.
            int ProgramButtonListIndex = FindSameButton(infoNew.ProgrammingHash);
            if (ProgramButtonListIndex >= 0)//there is a programm at index 'found'
            {
                DeskButton deskButton = null;
                // The position is taken from its old entry only when it belongs to a different
                // one. Its DeskButton then moves with it. When it already belongs to the found
                // entry, deskButton stays null.
                if (ButtonPosList[ButtonPosIndex] != ProgramButtonListIndex)
                {
                    deskButton = ProgramButtonList[ButtonPosList[ButtonPosIndex]].AllocationRemove(ButtonPosIndex, true);
                }
                ProgramButtonList[ProgramButtonListIndex].AllocationAdd(ButtonPosIndex, deskButton);
                // Text and color live on the shared entry, so a different value here would change
                // every position that uses this programming.
                if (ProgramButtonList[ProgramButtonListIndex].ButtonText != pbsd.ButtonText
                    || ProgramButtonList[ProgramButtonListIndex].FeedbackColor != pbsd.FeedbackColor)
                {
                    // Starts as Yes, so a position that already belonged to the matching entry
                    // takes the new text and color without a prompt. Only a position joining from
                    // another entry asks the user.
                    DialogResult res = DialogResult.Yes;
                    // Evaluated before ButtonPosList is updated below, so it still reflects the
                    // position's old entry.
                    if (ButtonPosList[ButtonPosIndex] != ProgramButtonListIndex)
                    {
                        string errLog = "Found Desk Button with same programming but different text or color:";
                        errLog += "\nButtonPosIndex = " + ButtonPosIndex.ToString();
                        if (!String.IsNullOrEmpty(pbsd.ButtonText)) errLog += "\nButtonText = " + pbsd.ButtonText;
                        errLog += "\nCategory = " + pbsd.CategoryNo.ToString();
                        errLog += "\nGroup = " + pbsd.GroupNo.ToString();
                        errLog += "\nPgmNo = " + pbsd.PgmNo.ToString();
                        errLog += "\nMode = " + pbsd.Mode.ToString();
                        errLog += "\nAsking User to synchronisze different buttons...";
                        DebugLog.WriteLogEntry(errLog,LogLevel.Debug);
                        // The dialog defaults to No (Button2), which keeps the existing text and
                        // color for all sharing positions.
                        res = MessageBox.Show("Ein Button mit gleicher Programmierung ist bereits vorhanden.\nButtons mit gleicher Programmierung müssen auch den gleichen Text und die gleiche Farbe haben!\n\nSoll der Text / die Farbe für alle, bereits vorhandenen, Buttons mit gleicher Programmierung übernommen werden?\n\nJa => Neuen Text / neue Farbe für alle Buttons verwenden\nNein => Bisherigen Text / bisherige Farbe für alle Buttons beibehalten", "Für alle anderen Buttons übernehmen?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    }
                    if (res == DialogResult.Yes)
                    {
                        DebugLog.WriteLogEntry("User chooses \"Yes\". Text an color will be synchronisized..",LogLevel.Debug);
                        ProgramButtonList[ProgramButtonListIndex].ButtonText = pbsd.ButtonText;
                        ProgramButtonList[ProgramButtonListIndex].FeedbackColor = pbsd.FeedbackColor;
                    }
                    else
                    {
                        DebugLog.WriteLogEntry("User chooses \"No\". Nothing is done...",LogLevel.Debug);
                    }
                }
                // Runs in both branches of the dialog, so the position joins the matching entry
                // whatever the user chose.
                ButtonPosList[ButtonPosIndex] = ProgramButtonListIndex;
            }
            else//there was no 'found'
            {
                // A programming not used anywhere yet: the position leaves its current entry, and
                // its DeskButton is kept for the new entry.
                DeskButton deskButton = ProgramButtonList[ButtonPosList[ButtonPosIndex]].AllocationRemove(ButtonPosIndex, true);
                // The position points to entry 0 until a slot for the new entry is chosen.
                ButtonPosList[ButtonPosIndex] = 0;

                // A second candidate is built, this time with the kept DeskButton, and it becomes
                // the real entry.
                infoNew = GetNewButtonInfo(ButtonPosIndex, pbsd, deskButton);
                int ProgramButtonListIndexFree = -1;
                // The first unassigned entry is reused. Entry 0 is unassigned as well, so the
                // search starts at 1 to keep the empty-button entry.
                for (int i = 1; i < ProgramButtonList.Count; i++)
                {
                    if (ProgramButtonList[i].isAssigned == false)
                    {
                        ProgramButtonListIndexFree = i;
                        break;
                    }
                }
                // Example: with entries [0, A, unassigned, C], the new entry replaces index 2.
                // With no unassigned entry it is appended and gets index Count - 1.
                if (ProgramButtonListIndexFree >= 0)
                {
                    ProgramButtonList[ProgramButtonListIndexFree] = infoNew;
                    ButtonPosList[ButtonPosIndex] = ProgramButtonListIndexFree;
                }
                else
                {
                    ProgramButtonList.Add(infoNew);// only one instance with this programming
                    ButtonPosList[ButtonPosIndex] = ProgramButtonList.Count - 1;
                }
            }
        }

        /// <summary>
        /// update programm Data saved at this button
        /// </summary>
        /// <param name="ButtonPosIndex">index of button to be updated</param>
        /// <param name="pbsd">new programm Data</param>
        public void UpdateProgramToButton(int ButtonPosIndex, ProgramButtonSaveData.ProgramButtonSaveData pbsd)
        {
            if (pbsd == null)
            {
                DebugLog.WriteLogEntry("PorgramButtonSaveData was null!", LogLevel.Error);
                return;
            }
            // Updates only a position that exists, points past entry 0, stays inside
            // ProgramButtonList and is programmed. Any other position falls through to the error
            // branch.
            if (ButtonPosIndex >= 0 && ButtonPosIndex < ButtonPosList.Count && ButtonPosList[ButtonPosIndex] > 0 && ButtonPosList[ButtonPosIndex] < ProgramButtonList.Count && GetButtonIsProgrammed(ButtonPosIndex))
            {
                // The entry is changed in place, so every position sharing it gets the new data.
                // The entry is not merged with another that now has the same hash.
                int ProgramButtonListIndex = ButtonPosList[ButtonPosIndex];
                ProgramButtonList[ProgramButtonListIndex].BeginUpdate();
                ProgramButtonList[ProgramButtonListIndex].ButtonText = pbsd.ButtonText;
                ProgramButtonList[ProgramButtonListIndex].FeedbackColor = pbsd.FeedbackColor;
                ProgramButtonList[ProgramButtonListIndex].Mode = pbsd.Mode;
                ProgramButtonList[ProgramButtonListIndex].KillOtherProgramsMode = pbsd.KillOtherProgramsMode;
                ProgramButtonList[ProgramButtonListIndex].IgnoreMasterDimmer = pbsd.IgnoreMasterDimmer;
                ProgramButtonList[ProgramButtonListIndex].IgnoreSpeedOverride = pbsd.IgnoreSpeedOverride;
                ProgramButtonList[ProgramButtonListIndex].AssignProgram(pbsd.CategoryNo, pbsd.GroupNo, pbsd.PgmNo, pbsd.LayerNo, pbsd.TriggerNo, pbsd.StepTime, pbsd.FadeTime, pbsd.DimmingLevel, pbsd.Repetitions);
                ProgramButtonList[ProgramButtonListIndex].EndUpdate();
            }
            else 
            {
                // Logs the error and also shows a blocking error dialog with the index.
                DebugLog.WriteLogEntry("ButtonPosIndex ("+ ButtonPosIndex.ToString("d") + ") not found. Maybe you have tried to update an empty button...", LogLevel.Error);
                MessageBox.Show("Daten konnten nicht übernommen werden.\nButtonPosIndex wurde nicht gefunden.\nButtonPosIndex = " + ButtonPosIndex.ToString("d"),"Fehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// find the first same button from the list
        /// </summary>
        /// <param name="programmingHash">buttons with this programming</param>
        /// <returns>correct index or -1, if no instance was found</returns>
        public int FindSameButton(int programmingHash)
        {
            // Index 0 is scanned as well, but it is matched only if it reports isAssigned.
            for (int i = 0; i < ProgramButtonList.Count; i++)
            {
                if (ProgramButtonList[i].isAssigned && ProgramButtonList[i].ProgrammingHash == programmingHash)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// find matching buttons from the list
        /// </summary>
        /// <param name="equalityParameters">choose what parameters has to be equal to do match</param>
        /// <returns></returns>
        public List<int> FindSameButtons(ProgramButtonInfo.EqualityParameters equalityParameters)
        {
            // Returns indices into ProgramButtonList, not button positions.
            List<int> result = new List<int>();
            for (int i = 0; i < ProgramButtonList.Count; i++)
            {
                if (ProgramButtonList[i].isAssigned && ProgramButtonList[i].EqualsParameters(equalityParameters))
                {
                    result.Add(i);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns button positions, unlike FindSameButtons. Every entry is compared, including
        /// entry 0 and unassigned ones, and their positions are concatenated in list order.
        /// </summary>
        public List<int> GetProgramButtonPosIndicies(int category, int group, int pgmNo)
        {
            List<int> programButtonPositionIndicesResult = new List<int>();
            foreach(ProgramButtonInfo programButtonInfo in ProgramButtonList)
            {
                if (programButtonInfo.CategoryNo == category && programButtonInfo.GroupNo == group && programButtonInfo.PgmNo == pgmNo)
                {
                    programButtonPositionIndicesResult.AddRange(programButtonInfo.GetBtnPositionIndicesList());
                }
            }
            return programButtonPositionIndicesResult;
        }

        /// <summary>
        /// An empty position is left alone. Otherwise the button is unchecked with events enabled,
        /// and its DeskButton is handed back to entry 0.
        /// </summary>
        public void ClearButton(int ButtonPosIndex)
        {
            if (ButtonPosList[ButtonPosIndex] != 0)
            {
                // Unchecking comes before the position leaves its entry, while the lookup still
                // reaches the programmed entry.
                SetButtonCheckedState(ButtonPosIndex, false, false);
                DeskButton btn = ProgramButtonList[ButtonPosList[ButtonPosIndex]].AllocationRemove(ButtonPosIndex, true);
                ProgramButtonList[0].AllocationAdd(ButtonPosIndex, btn);
                ButtonPosList[ButtonPosIndex] = 0;
            }
        }

        /// <summary>
        /// update all Button-Texts (e.g. if MasterDimmer value changed)
        /// </summary>
        public void UpdateAllButtonTexts()
        {
            // Includes entry 0 and unassigned entries.
            foreach (ProgramButtonInfo buttonInfo in ProgramButtonList)
            {
                buttonInfo.UpdateButtonText();
            }
        }

        /// <summary>
        /// This and the following per-position accessors have no bounds check, so an invalid
        /// position throws from the List indexer. Setters act on the shared entry and so affect
        /// every position using it.
        /// </summary>
        public void SetButtonText(int ButtonPosIndex, string Text)
        {
            ProgramButtonList[ButtonPosList[ButtonPosIndex]].ButtonText = Text;
        }

        public void SetButtonFeedbackColor(int ButtonPosIndex, Color Clr)
        {
            ProgramButtonList[ButtonPosList[ButtonPosIndex]].FeedbackColor = Clr;
        }

        public Color GetButtonFeedbackColor(int ButtonPosIndex)
        {
            return ProgramButtonList[ButtonPosList[ButtonPosIndex]].FeedbackColor;
        }

        public DeskButton GetButtonInstance(int ButtonPosIndex)
        {
            return ProgramButtonList[ButtonPosList[ButtonPosIndex]].GetDeskButtonInstance(ButtonPosIndex);
        }

        public bool GetButtonCheckedState(int ButtonPosIndex)
        {
            // Checked state belongs to the entry, so all positions sharing a program report the
            // same value.
            return ProgramButtonList[ButtonPosList[ButtonPosIndex]].isChecked;
        }

        public string GetButtonGridPositionText(int ButtonPosIndex)
        {
            return ProgramButtonList[ButtonPosList[ButtonPosIndex]].GetGridPositionText(ButtonPosIndex);
        }

        /// <summary>
        /// Walks entries, not positions, and collects the positions of each checked one. When
        /// ignoreDuplicateButtons is true, only the first position the entry lists is taken. With
        /// onlyToggleButtons, entries whose Mode is not Toggle are skipped. The result is sorted
        /// ascending.
        /// </summary>
        public List<int> GetCheckedButtons(bool ignoreDuplicateButtons = true, bool onlyToggleButtons = true)
        {
            List<int> checkedButtonPositionIndices = new List<int>();
            for (int btnPgrAssIndex = 0; btnPgrAssIndex < ProgramButtonList.Count; btnPgrAssIndex++)
            {
                if (ProgramButtonList[btnPgrAssIndex].isChecked)
                {
                    if (onlyToggleButtons)
                    {
                        if(ProgramButtonList[btnPgrAssIndex].Mode != ProgramButtonSaveData.DeskButtonMode.Toggle)
                        {
                            continue;
                        }
                    }
                    List<int> sameButtonPositionIndices = GetSameButtonPositionIndicesListFromprogramButtonListIndex(btnPgrAssIndex);

                    if (ignoreDuplicateButtons)
                    {
                        // An entry with no positions adds nothing.
                        if(sameButtonPositionIndices.Count > 0)
                            checkedButtonPositionIndices.Add(sameButtonPositionIndices[0]);
                    }
                    else
                    {
                        checkedButtonPositionIndices.AddRange(sameButtonPositionIndices);
                    }
                }
            }
            checkedButtonPositionIndices.Sort();
            return checkedButtonPositionIndices;
        }

        public bool GetButtonIsProgrammed(int ButtonPosIndex)
        {
            return ProgramButtonList[ButtonPosList[ButtonPosIndex]].isProgrammed;
        }

        public bool GetButtonIsHolded(int ButtonPosIndex)
        {
            // Held state and last check device are asked per position, unlike the entry-wide
            // checked state.
            return ProgramButtonList[ButtonPosList[ButtonPosIndex]].GetHoldedState(ButtonPosIndex);
        }

        public DeskButton.DeskButtonLastCheckDevice GetButtonLastCheckDevice(int ButtonPosIndex)
        {
            return ProgramButtonList[ButtonPosList[ButtonPosIndex]].GetLastCheckDevice(ButtonPosIndex);
        }

        /// <summary>
        /// use only for copy, cut and paste. coppies are invisible as well and will be invisible after changing the text
        /// </summary>
        /// <param name="ButtonPosIndex"></param>
        /// <returns></returns>
        public List<int> GetSameButtonPositionIndicesList(int ButtonPosIndex)
        {
            return ProgramButtonList[ButtonPosList[ButtonPosIndex]].GetBtnPositionIndicesList();
        }

        /// <summary>
        /// use only for copy, cut and paste. coppies are invisible as well and will be invisible after changing the text
        /// </summary>
        /// <param name="ProgramButtonListIndex"></param>
        /// <returns></returns>
        public List<int> GetSameButtonPositionIndicesListFromprogramButtonListIndex(int  ProgramButtonListIndex)
        {
            return ProgramButtonList[ProgramButtonListIndex].GetBtnPositionIndicesList();
        }

        public void UncheckAllCheckedCategoryGroupButtons(int Category, int Group, int? Layer = null, int NotThisBtnIndex = -1)
        {
            // The excluded position is turned into its entry index, so every position sharing that
            // program is spared. An out-of-range index leaves it at -1, and nothing is skipped.
            int NotThisBtnInProgrammButtonList = -1;
            if (NotThisBtnIndex >= 0 && NotThisBtnIndex < ButtonPosList.Count)
            {
                NotThisBtnInProgrammButtonList = ButtonPosList[NotThisBtnIndex];
            }

            //Index 0 is never assigned! It is the list of all DeskButtons with no assigned programms
            for(int i=1;i < ProgramButtonList.Count;i++)
            {
                if (NotThisBtnInProgrammButtonList >= 0)
                {
                    if (NotThisBtnInProgrammButtonList == i) continue;//skip this button!
                }

                if (ProgramButtonList[i].isAssigned)
                {
                    if (ProgramButtonList[i].isChecked == true)
                    {
                        if ((ProgramButtonList[i].CategoryNo == Category) &&
                            (ProgramButtonList[i].GroupNo == Group))
                        {
                            // A null Layer unchecks matching entries on any layer. Otherwise
                            // LayerNo must match as well. SetCheckedState is the variant with the
                            // change event.
                            if (Layer == null)
                            {
                                ProgramButtonList[i].SetCheckedState(false);
                            }
                            else
                            {
                                if (ProgramButtonList[i].LayerNo == (int)Layer)
                                {
                                    ProgramButtonList[i].SetCheckedState(false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes an entry index, not a button position. It clears the checked state without raising
        /// the change event, and ignores out-of-range indices.
        /// </summary>
        public void UncheckButton(int ProgramButtonListIndex)
        {
            if (ProgramButtonListIndex < 0 || ProgramButtonListIndex >= ProgramButtonList.Count) return;
            if (ProgramButtonList[ProgramButtonListIndex].isAssigned)
            {
                if (ProgramButtonList[ProgramButtonListIndex].isChecked == true)
                {
                    ProgramButtonList[ProgramButtonListIndex].SetCheckedStateWithoutChangeEvent(false);
                }
            }
        }


        /// <summary>
        /// Does nothing for an unprogrammed position or when the state already matches.
        /// disableEvents chooses between the two checked-state setters of the entry.
        /// </summary>
        public void SetButtonCheckedState(int buttonPosIndex, bool newCheckedState, bool disableEvents = false)
        {
            if (GetButtonIsProgrammed(buttonPosIndex) && GetButtonCheckedState(buttonPosIndex) != newCheckedState)
            {
                if (disableEvents)
                {
                    ProgramButtonList[ButtonPosList[buttonPosIndex]].SetCheckedStateWithoutChangeEvent(newCheckedState);
                }
                else
                {
                    ProgramButtonList[ButtonPosList[buttonPosIndex]].SetCheckedState(newCheckedState);
                }
            }
        }

        public void HitButton(int buttonPosIndex)
        {
            // Only programmed positions are forwarded to the entry.
            if (GetButtonIsProgrammed(buttonPosIndex))
            {
                ProgramButtonList[ButtonPosList[buttonPosIndex]].HitButton();
            }
        }

        public ProgramButtonSaveData.ProgramButtonSaveData GetButtonSaveData(int ButtonPosIndex)
        {
            // Returns the entry's save data, which is the same for every position sharing that
            // entry.
            return ProgramButtonList[ButtonPosList[ButtonPosIndex]].GetSaveData();
        }

        public void MidiKeyDown(int ButtonPosIndex, DeskButton.DeskButtonLastCheckDevice device)
        {
            // The position is passed on, so the entry can tell which of its buttons received the
            // MIDI key.
            ProgramButtonList[ButtonPosList[ButtonPosIndex]].MidiKeyDown(ButtonPosIndex, device);
        }

        public void MidiKeyUp(int ButtonPosIndex, DeskButton.DeskButtonLastCheckDevice device)
        {
            ProgramButtonList[ButtonPosList[ButtonPosIndex]].MidiKeyUp(ButtonPosIndex, device);
        }

        /// <summary>
        /// Set ButtonSizeMode for all Buttons. 
        /// </summary>
        /// <param name="sizeMode"></param>
        public void SetButtonSize(EDeskButtonSizeMode sizeMode)
        {
            // Includes entry 0, so empty buttons get the size mode too.
            for(int i=0;i<ProgramButtonList.Count;i++)
            {
                ProgramButtonList[i].SetButtonSize(sizeMode);
            }
        }

        /// <summary>
        /// Set ButtonSizemode for one button at ButtonPosIndex
        /// </summary>
        /// <param name="ButtonPosIndex">ButtonPosIndex for apply this mode</param>
        /// <param name="sizeMode">size mode</param>
        public void SetButtonSize(int ButtonPosIndex, EDeskButtonSizeMode sizeMode)
        {
            // Calls the position's whole entry, whose SetButtonSize takes no position argument.
            ProgramButtonList[ButtonPosList[ButtonPosIndex]].SetButtonSize(sizeMode);
        }

        /// <summary>
        /// Get, if the Button Arrangement is locked
        /// </summary>
        /// <returns>locked or not</returns>
        public bool GetButtonLock()
        {
            return buttonLock;
        }

        /// <summary>
        /// Lock / Unlock all Buttons.
        /// </summary>
        /// <param name="Locked">true = Locked, false = UnLocked</param>
        public void SetButtonLock(bool Locked)
        {
            // Sets the flag on every current entry first, then caches it for GetButtonLock.
            for (int i = 0; i < ProgramButtonList.Count; i++)
            {
                ProgramButtonList[i].Locked = Locked;
            }
            buttonLock = Locked;
        }

    }

}
