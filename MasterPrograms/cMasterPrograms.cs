/*
 * Holds a list of master programs, each an ordered list of steps, and each step a list of entries
 * that point at a category/group/program number with its trigger, timing, dimming level and
 * repetitions. Clone at each level copies the level below it, then copies the FutureElements
 * holder through FileUtils.FileHandling.CloneFutureElements. ChangeCategoryGroup walks every entry
 * of every step of every program and remaps or removes entries by their old category/group pair. A
 * program turns itself into a line-based key=value text with ExportToString. ImportFromString
 * reads that text back, either building fresh steps or writing over the existing steps in order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using GroupPrograms;
using evreVo;
using ImportExportGeneric;

namespace MasterPrograms
{
    #region >>> Master Programs <<<

    [Serializable]
    public class cMasterPrograms
    {
        /// <summary>
        /// XmlSerializer puts XML elements it does not recognise here when it reads, and writes
        /// them back when it saves. Unknown content therefore survives a load/save round trip.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] FutureElements;

        /// <summary>
        /// The field is readonly and exposed only through a getter, so the list instance is never
        /// replaced and anything bound to it stays attached.
        /// </summary>
        private readonly BindingList<cMasterProgram> _masterProgramsList = new BindingList<cMasterPrograms.cMasterProgram>();

        /// <summary>
        /// Written as the ";Category=" header value by cMasterProgram.ExportToString.
        /// </summary>
        public static readonly int MASTER_CATEGORY = 1000;
        public static readonly string MASTER_CATEGORY_NAME = "MASTER";
        /// <summary>
        /// Written as the ";Group=" header value by cMasterProgram.ExportToString.
        /// </summary>
        public static readonly int MASTER_GROUP = 1;
        public static readonly string MASTER_GROUP_NAME = "MASTER";

        /// <summary>
        /// Index of each number in a category/group change entry.
        /// </summary>
        public enum CategoryGroupChange
        {
            /// <summary>
            /// ChangeCategoryGroup reads each change array by the literal indexes 0 to 3, in the
            /// same order as these members.
            /// </summary>
            OldCategoryNo = 0,
            OldGroupNo,
            NewCategoryNo,
            NewGroupNo
        }

        #region properties


        public BindingList<cMasterProgram> MasterProgramsList
        {
            get { return _masterProgramsList; }
        }

        #endregion

        #region constructors

        public cMasterPrograms()
            : base()
        {
        }

        #endregion

        #region functions

        /// <summary>
        /// Builds a deep copy: each program is copied through its own Clone, which in turn copies
        /// its steps and their entries. The clone shares no list with this instance.
        /// </summary>
        public cMasterPrograms Clone()
        {
            cMasterPrograms clone = new cMasterPrograms();

            foreach (cMasterProgram p in _masterProgramsList)
            {
                clone._masterProgramsList.Add(p.Clone());
            }

            FileUtils.FileHandling.CloneFutureElements(this, clone);
            return clone;
        }

        /// <summary>
        /// Change the category and group used in all the steps 
        /// </summary>
        public void ChangeCategoryGroup(List<int[]> changes, out int changeCount, out int deleteCount)
        {
            // Counts entries remapped and entries removed across all programs. Every change array
            // needs at least four values, because indexes 0 and 1 are read for every entry and
            // indexes 2 and 3 on a match.
            changeCount = 0;
            deleteCount = 0;

            if (MasterProgramsList.Count > 0)
            {
                //walk through all the programs
                for (int i = 0; i < MasterProgramsList.Count; i++)
                {
                    cMasterProgram pgm = MasterProgramsList[i];

                    //walk through all steps
                    for (int j = 0; j < pgm.Steps.Count; j++)
                    {
                        cMasterStep step = pgm.Steps[j];

                        //walk through all the group programs
                        for (int k = 0; k < step.GroupPrograms.Count; k++)
                        {
                            cMasterStepPGM g = step.GroupPrograms[k];

                            //compare the group/category pair of this program with the change list
                            foreach (int[] change in changes)
                            {
                                // An entry matches on its old category and group together. A
                                // change of {5, 2, 7, 1} turns an entry with C=5 G=2 into C=7 G=1.
                                if (g.CategoryNo == change[0] && g.GroupNo == change[1])
                                {
                                    // A negative new category or a negative new group marks the
                                    // change as a removal rather than a remap. {5, 2, -1, 0}
                                    // deletes every C=5 G=2 entry.
                                    if (change[2] >= 0 && change[3] >= 0)
                                    {
                                        //change the category/group pair
                                        g.CategoryNo = change[2];
                                        g.GroupNo = change[3];
                                        changeCount += 1;
                                        // Stops after the first matching change, so each entry is
                                        // changed at most once per call. With {5,2,7,1} followed
                                        // by {7,1,9,9}, a C=5 G=2 entry ends at 7/1, not 9/9.
                                        break;
                                    }
                                    else
                                    {
                                        //delete the group program
                                        step.GroupPrograms.RemoveAt(k);
                                        // RemoveAt shifts the later entries down one place, so k
                                        // is stepped back to look at the same index again.
                                        // Removing index 2 moves the old index 3 to 2; k becomes
                                        // 1, and the loop increment brings it back to 2.
                                        k--;
                                        deleteCount += 1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// One named master program. Its steps run in list order, and it can write itself to the
        /// text format and read itself back from it.
        /// </summary>
        [Serializable]
        public class cMasterProgram
        {
            [XmlAnyElement]
            public XmlElement[] FutureElements;

            #region properties

            public string Name { get; set; }
            public BindingList<cMasterStep> Steps
            {
                get { return _steps; }
            }

            private readonly BindingList<cMasterStep> _steps = new BindingList<cMasterStep>();
            #endregion

            #region constructors

            public cMasterProgram()
                : base()
            {
            }

            public cMasterProgram(string name)
                : base()
            {
                Name = name;
            }

            #endregion

            #region functions

            /// <summary>
            /// Copies the name and a cloned copy of each step, so changing the clone's steps leaves
            /// this program untouched.
            /// </summary>
            public cMasterProgram Clone()
            {
                cMasterProgram clone = new cMasterProgram(this.Name);

                foreach (cMasterStep s in _steps)
                {
                    clone._steps.Add(s.Clone());
                }

                FileUtils.FileHandling.CloneFutureElements(this, clone);
                return clone;
            }

            /// <summary>
            /// Returns -1 when the source index is out of range, -2 when the destination index is
            /// out of range, and 0 on success. Both indexes are checked against the count before
            /// the removal, and destIndex is then used as a position in the shortened list. With 3
            /// steps, MoveStep(0, 2) removes step 0 and inserts it at index 2, which is the end.
            /// </summary>
            public int MoveStep(int sourceIndex, int destIndex)
            {
                if (!StepExists(sourceIndex))
                    return -1;
                if (!StepExists(destIndex))
                    return -2;

                cMasterStep step = Steps[sourceIndex];
                Steps.RemoveAt(sourceIndex);
                Steps.Insert(destIndex, step);

                return 0;
            }

            /// <summary>
            /// Emits header lines that start with ";", then Name= and IsMaster=true, then one
            /// [STEP] block per step with one "#" line per entry. Numbers are formatted with the
            /// current culture, the same culture that ImportFromString's TryParse calls use.
            /// </summary>
            public string ExportToString(int? PgmIndex = null)
            {
                string ExportString = string.Empty;

                ExportString += ";Master-Program" + Environment.NewLine;
                ExportString += ";Category=" + cMasterPrograms.MASTER_CATEGORY.ToString() + Environment.NewLine;
                ExportString += ";Group=" + cMasterPrograms.MASTER_GROUP.ToString() + Environment.NewLine;
                // The ";PgmNo=" line appears only when the caller passes an index.
                if (PgmIndex != null)
                    ExportString += ";PgmNo=" + PgmIndex.ToString() + Environment.NewLine;
                ExportString += "Name=" + Name + Environment.NewLine;
                ExportString += "IsMaster=true" + Environment.NewLine;

                foreach (cMasterStep step in Steps)
                {
                    ExportString += Environment.NewLine;
                    // The step number in the trailing comment is 1-based and taken from the step's
                    // position in the list.
                    ExportString += "[STEP] ;STEP " + (Steps.IndexOf(step) + 1).ToString() + Environment.NewLine;
                    if (step.Name != null)
                        ExportString += "StepName=" + step.Name + Environment.NewLine;
                    ExportString += "PresetStepTime=" + step.PresetStepTime.ToString() + Environment.NewLine;
                    ExportString += "PresetFadeTime=" + step.PresetFadeTime.ToString() + Environment.NewLine;
                    // NextStep is stored 0-based and written 1-based. A stored -1, meaning no next
                    // step, exports as 0, which ImportFromString maps back to -1 and deactivates.
                    ExportString += "NextStep=" + (step.NextStep.Value + 1).ToString() + Environment.NewLine;

                    foreach (cMasterStepPGM gp in step.GroupPrograms)
                    {
                        ExportString += "#";
                        ExportString += "C=" + gp.CategoryNo.ToString();
                        ExportString += " G=" + gp.GroupNo.ToString();
                        ExportString += " P=" + gp.PgmNo.ToString();
                        ExportString += " T=" + gp.TriggerNo.ToString();
                        ExportString += " S=" + gp.StepTime.ToString();
                        ExportString += " F=" + gp.FadeTime.ToString();
                        // DimmingLevel is held as a fraction and written as a percentage. A level
                        // of 0.5 exports as D=50.
                        ExportString += " D=" + (gp.DimmingLevel * 100.0).ToString();
                        ExportString += " R=" + gp.Repetitions.ToString();
                        ExportString += " ;";
                        // Appends the trigger's display name after the ";" of each entry line.
                        // TriggerNo is cast straight to the TriggerMode enum for this lookup.
                        ExportString += Triggers.Trigger.GetDisplayNameFromTrigger((Triggers.Trigger.TriggerMode)gp.TriggerNo);
                        ExportString += Environment.NewLine;
                    }
                }

                ExportString += Environment.NewLine;
                // Appends a generation timestamp line that starts with ";", like the header lines.
                ExportString += ";Generated: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + Environment.NewLine;
                return ExportString;
            }

            /// <summary>
            /// Returns -2 for null, empty or whitespace input, -5 when no line contains
            /// IsMaster=true, -10 when the program ends with no steps, and 0 otherwise. With
            /// GenerateNewSteps true the steps are rebuilt from the text. With it false, each
            /// [STEP] block writes over the existing step at the same position.
            /// </summary>
            public int ImportFromString(string ImportString, bool GenerateNewSteps = true)
            {
                DebugLog.WriteLogEntry("Importing Master-Program from string...");
                // IsNullOrWhiteSpace already covers the null and empty cases checked before it.
                if (string.IsNullOrEmpty(ImportString) || string.IsNullOrWhiteSpace(ImportString))
                {
                    DebugLog.WriteLogEntry("Error importing master-program from string: String is null, empty or whitespace!", LogLevel.Error);
                    return -2;
                }

                // Lone "\n" endings are turned into "\r\n" so the split below separates lines for
                // both ending styles when Environment.NewLine is "\r\n".
                string programString = Regex.Replace(ImportString, @"(?<!\r)\n", "\r\n");
                string[] programLines = programString.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                //check if import string is master-program
                bool bValid = false;
                // A first pass that only looks for the IsMaster=true marker anywhere in the text.
                // Nothing is changed until this check passes.
                for (int i = 0; i < programLines.Length; i++)
                {
                    string line = ImportExportGeneric.Helpers.GetCodeFromLine(programLines[i]);
                    if (!string.IsNullOrEmpty(line))
                    {
                        if (line.Contains("IsMaster=true"))
                        {
                            bValid = true;
                            break;
                        }
                    }
                }

                if (!bValid)
                {
                    DebugLog.WriteLogEntry("Import file is not a master-program. Import aborted...", LogLevel.Error);
                    return -5;
                }

                // Starts before the first step, so StepName, time, NextStep and entry lines that
                // come before any [STEP] fail StepExists and are dropped.
                int stepIndex = -1;
                // Only fresh-build mode clears the existing steps and resets the name. Overlay
                // mode keeps both unless the text supplies a Name= line.
                if (GenerateNewSteps)
                {
                    Steps.Clear();
                    this.Name = "<Imported>";
                }

                for (int j = 0; j < programLines.Length; j++)
                {
                    string line = ImportExportGeneric.Helpers.GetCodeFromLine(programLines[j]);

                    if (!string.IsNullOrEmpty(line))
                    {

                        int pos;
                        if ((pos = ImportExportGeneric.Helpers.GetPosAfterToken(line, "Name=")) >= 0)
                        {
                            string strValue = line.Substring(pos, line.Length - pos);
                            Name = strValue;
                            continue;
                        }
                        // A PgmNo= line is consumed here so that it falls into none of the later
                        // branches.
                        if ((pos = ImportExportGeneric.Helpers.GetPosAfterToken(line, "PgmNo=")) >= 0)
                        {
                            string strValue = line.Substring(pos, line.Length - pos);
                            continue;
                        }
                        // The IsMaster= value is only parsed; a value that is not a boolean
                        // produces a warning and nothing else.
                        if ((pos = ImportExportGeneric.Helpers.GetPosAfterToken(line, "IsMaster=")) >= 0)
                        {
                            string strValue = line.Substring(pos, line.Length - pos);
                            bool isMaster;
                            if (!bool.TryParse(strValue, out isMaster))
                            {
                                DebugLog.WriteLogEntry("Can not parse value of type " + isMaster.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                            }
                            continue;
                        }

                        //NEW STEP
                        if ((pos = ImportExportGeneric.Helpers.GetPosAfterToken(line, "[STEP]")) >= 0)
                        {
                            // A fresh step starts with NextStep at -1 and deactivated, so a block
                            // with no NextStep= line keeps no follow-on step.
                            if (GenerateNewSteps)
                            {
                                Steps.Add(new cMasterStep("Imported Step"));
                                stepIndex = Steps.Count - 1;
                                Steps[stepIndex].NextStep.Value = -1;
                                Steps[stepIndex].NextStep.DeactivateValue();
                            }
                            else
                            {
                                // In overlay mode the index simply moves to the next existing
                                // step. Blocks past the last existing step fail StepExists, so
                                // with 2 steps and 3 [STEP] blocks, the third block is ignored.
                                stepIndex += 1;
                            }

                            continue;
                        }

                        if ((pos = ImportExportGeneric.Helpers.GetPosAfterToken(line, "StepName=")) >= 0)
                        {
                            string strValue = line.Substring(pos, line.Length - pos);
                            // Values that arrive while no valid step is selected are silently
                            // discarded.
                            if (StepExists(stepIndex))
                            {
                                Steps[stepIndex].Name = strValue;
                            }
                            continue;
                        }

                        if ((pos = ImportExportGeneric.Helpers.GetPosAfterToken(line, "PresetStepTime=")) >= 0)
                        {
                            string strValue = line.Substring(pos, line.Length - pos);
                            double doubleValue;
                            if (Double.TryParse(strValue, out doubleValue))
                            {
                                if (StepExists(stepIndex))
                                {
                                    Steps[stepIndex].PresetStepTime = doubleValue;
                                }
                            }
                            else
                            {
                                DebugLog.WriteLogEntry("Can not parse value of type " + doubleValue.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                            }

                            continue;
                        }

                        if ((pos = ImportExportGeneric.Helpers.GetPosAfterToken(line, "PresetFadeTime=")) >= 0)
                        {
                            string strValue = line.Substring(pos, line.Length - pos);
                            double doubleValue;
                            if (Double.TryParse(strValue, out doubleValue))
                            {
                                if (StepExists(stepIndex))
                                {
                                    Steps[stepIndex].PresetFadeTime = doubleValue;
                                }
                            }
                            else
                            {
                                DebugLog.WriteLogEntry("Can not parse value of type " + doubleValue.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                            }

                            continue;
                        }

                        if ((pos = ImportExportGeneric.Helpers.GetPosAfterToken(line, "NextStep=")) >= 0)
                        {
                            string strValue = line.Substring(pos, line.Length - pos);
                            int intValue;
                            if (Int32.TryParse(strValue, out intValue))
                            {
                                if (StepExists(stepIndex))
                                {
                                    // The text holds a 1-based step number. NextStep=3 stores 2,
                                    // and NextStep=0 stores -1, which is then deactivated.
                                    Steps[stepIndex].NextStep.Value = intValue - 1;
                                    if (Steps[stepIndex].NextStep.Value == -1)
                                    {
                                        Steps[stepIndex].NextStep.DeactivateValue();
                                    }

                                }
                            }
                            else
                            {
                                DebugLog.WriteLogEntry("Can not parse value of type " + intValue.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                            }

                            continue;
                        }

                        // An entry line is split on single spaces. Each token of at least 3
                        // characters is read as a two-character key such as "C=" followed by its
                        // value, and tokens with any other prefix are ignored.
                        if ((pos = ImportExportGeneric.Helpers.GetPosAfterToken(line, "#")) >= 0)
                        {
                            string strValue = line.Substring(pos, line.Length - pos);
                            string[] values = strValue.Split(new string[] { " " }, StringSplitOptions.None);
                            cMasterStepPGM masterProgram = new cMasterStepPGM();
                            bool bSetCategory = false;
                            bool bSetGroup = false;
                            bool bSetProgram = false;

                            foreach (string value in values)
                            {
                                string entry = value.Trim();
                                if (entry.Length >= 3)
                                {
                                    // strValue is reused to hold the value part of the current
                                    // token.
                                    strValue = entry.Substring(2);
                                    switch (entry.Substring(0, 2))
                                    {
                                        case "C=":
                                            int intValue;
                                            if (Int32.TryParse(strValue, out intValue))
                                            {
                                                masterProgram.CategoryNo = intValue;
                                                bSetCategory = true;
                                            }
                                            else
                                            {
                                                DebugLog.WriteLogEntry("Can not parse value of type " + intValue.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                                            }
                                            break;
                                        case "G=":
                                            int groupID;
                                            if (Int32.TryParse(strValue, out groupID))
                                            {
                                                masterProgram.GroupNo = groupID;
                                                bSetGroup = true;
                                            }
                                            else
                                            {
                                                DebugLog.WriteLogEntry("Can not parse value of type " + groupID.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                                            }
                                            break;
                                        case "P=":
                                            int pgmID;
                                            if (Int32.TryParse(strValue, out pgmID))
                                            {
                                                masterProgram.PgmNo = pgmID;
                                                bSetProgram = true;
                                            }
                                            else
                                            {
                                                DebugLog.WriteLogEntry("Can not parse value of type " + pgmID.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                                            }
                                            break;
                                        case "T=":
                                            int triggerNo;
                                            if (Int32.TryParse(strValue, out triggerNo))
                                            {
                                                masterProgram.TriggerNo = triggerNo;
                                            }
                                            else
                                            {
                                                DebugLog.WriteLogEntry("Can not parse value of type " + triggerNo.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                                            }
                                            break;
                                        case "S=":
                                            double stepTime;
                                            if (Double.TryParse(strValue, out stepTime))
                                            {
                                                masterProgram.StepTime = stepTime;
                                            }
                                            else
                                            {
                                                DebugLog.WriteLogEntry("Can not parse value of type " + stepTime.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                                            }
                                            break;
                                        case "F=":
                                            double fadeTime;
                                            if (Double.TryParse(strValue, out fadeTime))
                                            {
                                                masterProgram.FadeTime = fadeTime;
                                            }
                                            else
                                            {
                                                DebugLog.WriteLogEntry("Can not parse value of type " + fadeTime.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                                            }
                                            break;
                                        case "D=":
                                            double dimmingLevel;
                                            if (Double.TryParse(strValue, out dimmingLevel))
                                            {
                                                // The percentage is clamped to 0–100 and then stored
                                                // as a fraction. D=150 gives 1.0, D=-5 gives 0.0,
                                                // and D=50 gives 0.5.
                                                if (dimmingLevel > 100.0)
                                                    dimmingLevel = 100.0;
                                                if (dimmingLevel < 0.0)
                                                    dimmingLevel = 0.0;
                                                masterProgram.DimmingLevel = dimmingLevel / 100.0;
                                            }
                                            else
                                            {
                                                DebugLog.WriteLogEntry("Can not parse value of type " + dimmingLevel.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                                            }
                                            break;
                                        case "R=":
                                            int repetitions;
                                            if (Int32.TryParse(strValue, out repetitions))
                                            {
                                                masterProgram.Repetitions = repetitions;
                                            }
                                            else
                                            {
                                                DebugLog.WriteLogEntry("Can not parse value of type " + repetitions.GetType().ToString() + " in Line " + (j + 1).ToString() + ". Value will be ignored!", LogLevel.Warning);
                                            }
                                            break;
                                    }
                                }
                            }
                            // An entry line outside a valid step is dropped without any warning.
                            if (StepExists(stepIndex))
                            {
                                // C, G and P must all parse for the entry to be kept. Missing T,
                                // S, F or R values stay at 0, and a missing D stays at the 1.0
                                // default.
                                if (bSetCategory && bSetGroup && bSetProgram)
                                {
                                    //search for a program with the same category/group/program id
                                    int foundIndex = -1;
                                    // Category, group and program number together identify an
                                    // entry within one step. A repeated triple therefore updates
                                    // the earlier entry instead of adding a second one.
                                    for (int i = 0; i < Steps[stepIndex].GroupPrograms.Count; i++)
                                    {
                                        cMasterStepPGM prog = Steps[stepIndex].GroupPrograms[i];

                                        if (prog.CategoryNo == masterProgram.CategoryNo && prog.GroupNo == masterProgram.GroupNo && prog.PgmNo == masterProgram.PgmNo)
                                        {
                                            foundIndex = i;
                                            break;
                                        }
                                    }

                                    //Override program if found
                                    if (foundIndex >= 0)
                                    {
                                        // Writes the new values over the existing entry in place,
                                        // so it keeps its position in the step's list. The last
                                        // line for a triple wins.
                                        Steps[stepIndex].GroupPrograms[foundIndex].TriggerNo = masterProgram.TriggerNo;
                                        Steps[stepIndex].GroupPrograms[foundIndex].StepTime = masterProgram.StepTime;
                                        Steps[stepIndex].GroupPrograms[foundIndex].FadeTime = masterProgram.FadeTime;
                                        Steps[stepIndex].GroupPrograms[foundIndex].DimmingLevel = masterProgram.DimmingLevel;
                                        Steps[stepIndex].GroupPrograms[foundIndex].Repetitions = masterProgram.Repetitions;
                                    }
                                    else
                                    {
                                        //insert new
                                        Steps[stepIndex].GroupPrograms.Add(masterProgram);
                                    }
                                }
                                else
                                {
                                    // Logs one warning for each of C, G and P that is missing or
                                    // unparsable, then ignores the line.
                                    DebugLog.WriteLogEntryIf(!bSetCategory, "CategoryNo (C=) not set in Line " + (j + 1).ToString() + ". Line will be ignored!", LogLevel.Warning);
                                    DebugLog.WriteLogEntryIf(!bSetGroup, "GroupNo (G=) not set in Line " + (j + 1).ToString() + ". Line will be ignored!", LogLevel.Warning);
                                    DebugLog.WriteLogEntryIf(!bSetProgram, "ProgramNo (P=) not set in Line " + (j + 1).ToString() + ". Line will be ignored!", LogLevel.Warning);
                                }
                            }
                            continue;
                        }
                    }
                }
                //Check if at least one step is available, else add an empty one
                if (Steps.Count < 1)
                {
                    DebugLog.WriteLogEntry("No steps were imported.", LogLevel.Warning);
                    Steps.Add(new cMasterStep("Empty Step"));
                    return -10;
                }

                DebugLog.WriteLogEntry("Program Import sucessfully finished.", LogLevel.Debug);
                return 0;
            }

            /// <summary>
            /// True only for an index inside the current step list. -1 and any value at or beyond
            /// Count give false.
            /// </summary>
            private bool StepExists(int StepNo)
            {
                if (StepNo >= 0 && StepNo < Steps.Count)
                {
                    return true;
                }
                return false;
            }

            #endregion
        }

        #region >>> Master Step <<<
        /// <summary>
        /// One step of a master program: a name, preset step and fade times, an optional next-step
        /// index, and the list of entries that run in that step.
        /// </summary>
        [Serializable]
        public class cMasterStep
        {
            [XmlAnyElement]
            public XmlElement[] FutureElements;

            /// <summary>
            /// The named constructor and the import set this to -1 and deactivate it, which export
            /// writes as NextStep=0.
            /// </summary>
            private GroupPrograms.cGroupPrograms.cDefinedIntValue _nextStep = new GroupPrograms.cGroupPrograms.cDefinedIntValue();

            private readonly BindingList<cMasterStepPGM> _groupPrograms = new BindingList<cMasterStepPGM>();

            #region constructors

            /// <summary>
            /// Used by Clone and by XmlSerializer, which needs a public parameterless constructor.
            /// Unlike the named constructor, it does not touch _nextStep.
            /// </summary>
            public cMasterStep()
                : base()
            {
            }

            public cMasterStep(string name)
                : base()
            {
                Name = name;
                // -1 together with deactivation means there is no next step.
                _nextStep.Value = -1;
                _nextStep.DeactivateValue();
            }
            #endregion

            #region properties

            public string Name { get; set; }
            public double PresetStepTime { get; set; }
            public double PresetFadeTime { get; set; }
            /// <summary>
            /// The getter returns the live instance, which ImportFromString changes directly. The
            /// setter stores a clone, so later changes to the caller's object do not reach this
            /// step.
            /// </summary>
            public GroupPrograms.cGroupPrograms.cDefinedIntValue NextStep
            {
                get
                {
                    return _nextStep;
                }
                set
                {
                    _nextStep = value.Clone();
                }
            }

            public BindingList<cMasterStepPGM> GroupPrograms
            {
                get { return _groupPrograms; }
            }

            #endregion

            #region functions

            public cMasterStep Clone()
            {
                // The object initializer sets the private _nextStep field directly with a clone,
                // so the copy does not share it.
                cMasterStep clone = new cMasterStep()
                {
                    Name = this.Name,
                    PresetStepTime = this.PresetStepTime,
                    PresetFadeTime = this.PresetFadeTime,
                    _nextStep = this._nextStep.Clone()

                };

                foreach (cMasterStepPGM groupProgram in _groupPrograms)
                {
                    clone._groupPrograms.Add(groupProgram.Clone());
                }

                FileUtils.FileHandling.CloneFutureElements(this, clone);
                return clone;
            }
            #endregion
        }
        #endregion

        #region >>> Master Step Program <<<
        /// <summary>
        /// One entry of a step: the category, group and program it refers to, plus the trigger
        /// number, step and fade times, dimming level and repetitions used in that step.
        /// </summary>
        [Serializable]
        public class cMasterStepPGM
        {
            [XmlAnyElement]
            public XmlElement[] FutureElements;

            #region variables

            /// <summary>
            /// A fraction where 1.0 is full level; ExportToString writes it times 100 as a
            /// percentage.
            /// </summary>
            private double _dimmingLevel = 1.0;

            #endregion

            #region constructors
            public cMasterStepPGM()
                : base()
            {
            }
            #endregion

            #region properties
            public int CategoryNo { get; set; }
            public int GroupNo { get; set; }
            public int PgmNo { get; set; }
            public int TriggerNo { get; set; }
            public double StepTime { get; set; }
            public double FadeTime { get; set; }
            /// <summary>
            /// The setter does no range check; only ImportFromString clamps the value into 0.0–1.0.
            /// </summary>
            public double DimmingLevel
            {
                get { return _dimmingLevel; }
                set { _dimmingLevel = value; }
            }
            public int Repetitions { get; set; }

            #endregion

            #region functions
            /// <summary>
            /// Copies every value property and then the FutureElements holder.
            /// </summary>
            public cMasterStepPGM Clone()
            {
                cMasterStepPGM clone = new cMasterStepPGM()
                {
                    CategoryNo = this.CategoryNo,
                    GroupNo = this.GroupNo,
                    PgmNo = this.PgmNo,
                    TriggerNo = this.TriggerNo,
                    StepTime = this.StepTime,
                    FadeTime = this.FadeTime,
                    DimmingLevel = this.DimmingLevel,
                    Repetitions = this.Repetitions
                };

                FileUtils.FileHandling.CloneFutureElements(this, clone);
                return clone;
            }

            #endregion
        }
        #endregion
    }
    #endregion
}
