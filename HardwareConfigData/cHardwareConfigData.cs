/*
 * Holds the saved hardware configuration: DMX lines with their patched slaves, model assignments
 * with master programs, and desk and fader data, all written and read by XmlSerializer.
 * UpdateAllSlaves brings each patched slave up to the version of the model with the same GUID in a
 * supplied model list. It records the user's per-model and global choices so the same question is
 * not asked again, then applies those choices to the model-assignment slaves without asking.
 * ChangeCategoryGroup renumbers category and group numbers, first on the patch lines and then in
 * master programs, desk buttons and faders, in that order. GetProgramUsagesInMasterPrograms finds
 * the master-program steps that use a given category, group and program, and returns them as
 * result structs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using DMX_Slave;
using MasterPrograms;
using ModelAssignements;

namespace HardwareConfigData
{
    /// <summary>
    /// Root object of the hardware configuration. The constructor creates every member, so a new
    /// instance has no null lists or sub-objects, and members missing from a loaded XML file keep
    /// these defaults.
    /// </summary>
    [Serializable()]
    public class cHardwareConfigData
    {
        public List<cConfigDMXLine> ConfigDMXLineList;
        public cModelAssignementDefinitions ModelAssignementDefinition;
        public DeskSaveData DeskSaveData;
        public FaderSaveData FaderSaveData;

        /// <summary>
        /// XmlSerializer collects any XML element it cannot map to a member into this array and
        /// writes it back on save. Unknown elements in a file therefore survive a load–save cycle.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] FutureElements;

        public cHardwareConfigData()
        {
            ConfigDMXLineList = new List<cConfigDMXLine>();
            ModelAssignementDefinition = new cModelAssignementDefinitions();
            this.DeskSaveData = new DeskSaveData();
            this.FaderSaveData = new FaderSaveData();
        }

        /// <summary>
        /// Returns false as soon as one of three tests finds content: any DMX line, ten or more
        /// categories, or any desk button. Example: no lines, 9 categories and no buttons gives
        /// true, while 10 categories gives false. Fader data does not affect the result.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (ConfigDMXLineList.Count > 0)
                {
                    return false;
                }
                if (ModelAssignementDefinition.Category.Count > 9)
                {
                    return false;
                }
                if (this.DeskSaveData.ButtonData.Count > 0)
                {
                    return false;
                }
                return true;
            }
        }

        #region /// UpdateSlave

        /// <summary>
        /// The numbers do not match the integer codes returned by cDMXSlave.UpdateSlaveModel; for
        /// example, code 1 becomes Updated (2). Map results through the switch in UpdateSlave,
        /// never by casting.
        /// </summary>
        public enum UpdateSlaveResult
        {
            Error = -1,
            NotUpdated = 0,
            Updated = 2,
            UpdateNone = 3,
            UpdateAll = 4,
        }

        private enum SlaveCompareResult
        {
            NotFound = 0,   /// no compatible Model found
            NotCompatible = 1,   /// Model-type not compatible (e.g. Light instead of Scanner) / ChannelCount ≤ Model.ChannelCount
            Newer = 2,   /// Model-Version in "DMXSlave" is newer than in Model-List
            Older = 3,   /// Model-Version in "DMXSlave" is older than in Model-List
            Same = 4,   /// Model-Versions are same.
        }


        /// <summary>
        /// DoNotUpdate returns before the model list is searched. AskForUpdate passes true as the
        /// ask flag to UpdateSlaveModel, and ForceUpdate passes false.
        /// </summary>
        public enum UpdateSlaveMode
        {
            DoNotUpdate,
            AskForUpdate,
            ForceUpdate
        }

        /// <summary>
        /// The checks run in a fixed order: a null slave returns Error, a free address returns
        /// NotUpdated, a slave without a valid GUID throws, and DoNotUpdate returns NotUpdated.
        /// Only after that is the model list searched and UpdateSlaveModel called. The slave is
        /// passed by ref because the update may replace the object, so callers must pass the real
        /// storage location.
        /// </summary>
        private UpdateSlaveResult UpdateSlave(ref cDMXSlave slave, List<cDMXSlave> modellist, UpdateSlaveMode UpdateMode)
        {
            // C# does not allow a ref parameter inside a lambda, so this local copy of the
            // reference is used in the FirstOrDefault predicate and the error text below.
            cDMXSlave tmpslave = slave;

            if (slave == null)
            {
                return UpdateSlaveResult.Error;
            }

            // Free addresses return before the GUID test, so they never throw, even when they have
            // no GUID.
            if (slave.isFreeAdress)
            {
                return UpdateSlaveResult.NotUpdated;    /// Freie Adressen werden nicht upgedatet
            }

            // The exception is logged and then rethrown, and UpdateAllSlaves does not catch it.
            // One slave without a GUID therefore ends the whole update run, leaving the remaining
            // slaves unprocessed.
            if (!slave.hasValidGUID)
            {
                string ErrMsg = "Slave " + slave.Brand + " " + slave.Model + " has no GUID." + "\n"
                    + "Use converted Files from Version V1.0.6400.40607";

                Exception ex = new Exception(ErrMsg);
                evreVo.DebugLog.WriteLogException(ex, null, evreVo.LogLevel.Error);
                throw ex ;
            }


            // This test comes after the GUID test, so a slave without a GUID throws even in
            // DoNotUpdate mode.
            if (UpdateMode == UpdateSlaveMode.DoNotUpdate)
            {
                return UpdateSlaveResult.NotUpdated;
            }

            /// Now Search the right slave in the modellist:
            cDMXSlave NewerSlave = modellist.FirstOrDefault(o => o.GUIDString == tmpslave.GUIDString);

            // The lookup takes the first model whose GUIDString equals the slave's. If no model
            // matches, the method logs the fact and returns Error.
            if (NewerSlave == null)
            {
                evreVo.DebugLog.WriteLogEntry("Unexpected Error: Can not find Model with GUID " + tmpslave.GUIDString + " in Model-List!",
                    evreVo.LogLevel.Error);
                return UpdateSlaveResult.Error;
            }

            // The call may replace the object behind slave through the ref. A negative code means
            // failure.
            int UpdateSlaveResultInt = cDMXSlave.UpdateSlaveModel(ref slave, NewerSlave, UpdateMode == UpdateSlaveMode.AskForUpdate);

            if (UpdateSlaveResultInt < 0)
            {
                return UpdateSlaveResult.Error;
            }
            // The name is built after the update, so the log shows the slave as it is now, which
            // may be the replacement object.
            string SlaveName = slave.Brand + " " + slave.Model + " " + slave.GUIDString;

            // Codes 0 and 2 map to NotUpdated, 1 to Updated, 3 to UpdateAll and 4 to UpdateNone.
            // Any other code is logged and returns Error.
            switch (UpdateSlaveResultInt)
            {
                case 0: /// «Do not Update» was selected (or no update is necessary at all) 
                    return UpdateSlaveResult.NotUpdated;
                case 1: /// «Update» was selected 
                    evreVo.DebugLog.WriteLogEntry("Slave successfully updatet: " + SlaveName, evreVo.LogLevel.Warning);
                    return UpdateSlaveResult.Updated;
                case 2: /// «Skip Update» was selected
                    evreVo.DebugLog.WriteLogEntry("Slave not updatet: " + SlaveName, evreVo.LogLevel.Warning);
                    return UpdateSlaveResult.NotUpdated;
                case 3: /// «Update All» was selected
                    evreVo.DebugLog.WriteLogEntry("Slave successfully updatet: " + SlaveName, evreVo.LogLevel.Warning);
                    return UpdateSlaveResult.UpdateAll;
                case 4: /// «Skip Update None» was selected
                    evreVo.DebugLog.WriteLogEntry("Slave not updatet: " + SlaveName, evreVo.LogLevel.Warning);
                    return UpdateSlaveResult.UpdateNone;
                default:
                    evreVo.DebugLog.WriteLogEntry("Unknown Status from cDMXSlave.UpdateSlaveModel", evreVo.LogLevel.Error);
                    return UpdateSlaveResult.Error;
            }
        }

        /// <summary>
        /// First walks every slave of every DMX line, then every slave in the model assignments.
        /// The return value n counts only Updated and UpdateAll results from the DMX lines; updates
        /// made in the model assignments are not counted.
        /// </summary>
        public int UpdateAllSlaves(List<cDMXSlave> ModelList)
        {
            int n = 0;

            evreVo.DebugLog.WriteLogEntry("Checking all GUIDs in HardwareConfig...", evreVo.LogLevel.Warning);

            evreVo.DebugLog.WriteLogEntry("Model-List contains " + ModelList.Count.ToString() + " Models", evreVo.LogLevel.Info);

            /// Speichert gleichbleibende Wünsche an updateverhalten von Slaves damit nur 1x gefragt wird:
            List<string> DoUpdateAllSlaves = new List<string>();
            // These two lists record decisions per model. A GUID in DoUpdateAllSlaves forces later
            // slaves of that model to update, and a GUID in DoNotUpdateAllSlaves makes them skip.
            // The update list is checked first, so if a GUID is in both lists, the update wins.
            List<string> DoNotUpdateAllSlaves = new List<string>();

            // Global decisions from «Update All» and «Update None». Setting either one clears the
            // other.
            bool DoUpdateAll = false;
            bool DoUpdateNone = false;

            /// Loop all Lines
            for (int i = 0; i < this.ConfigDMXLineList.Count; i++)
            {
                /// Loop all Slaves
                for (int j = 0; j < this.ConfigDMXLineList[i].slave.Count; j++)
                {
                    // The mode is chosen in this priority: global update, global skip, per-GUID
                    // update, per-GUID skip, otherwise ask. Example: the user picks «Update» for
                    // model A at its first slave, so the next slave of model A finds its GUID in
                    // DoUpdateAllSlaves and is forced without a question. A null tag skips the
                    // GUID lookups, and UpdateSlave then returns Error for it.
                    UpdateSlaveMode updateslavemode = UpdateSlaveMode.AskForUpdate;

                    if (DoUpdateAll)
                    {
                        updateslavemode = UpdateSlaveMode.ForceUpdate;
                    }
                    else if (DoUpdateNone)
                    {
                        updateslavemode = UpdateSlaveMode.DoNotUpdate;
                    }
                    else if ((this.ConfigDMXLineList[i].slave[j].tag != null) && (DoUpdateAllSlaves.IndexOf(this.ConfigDMXLineList[i].slave[j].tag.GUIDString) >= 0))
                    {
                        updateslavemode = UpdateSlaveMode.ForceUpdate;
                    }
                    else if ((this.ConfigDMXLineList[i].slave[j].tag != null) && (DoNotUpdateAllSlaves.IndexOf(this.ConfigDMXLineList[i].slave[j].tag.GUIDString) >= 0))
                    {
                        updateslavemode = UpdateSlaveMode.DoNotUpdate;
                    }

                    /** Update the DMXSlave 
                        Please note:
                        [ref cDMXSlave slave] must be the ref-copy of the Dataset,
                        becase "slave" is reassigned and must be set in the Dataset
                    **/
                    UpdateSlaveResult updateResult = UpdateSlave(ref this.ConfigDMXLineList[i].slave[j].tag, ModelList, updateslavemode);

                    // The tag is read again after the update, so the GUID recorded is that of the
                    // slave now stored in the line. An Error result, which also covers a null tag,
                    // goes to the default case. The cases that dereference tag therefore never see
                    // a null.
                    switch (updateResult)
                    {
                        case UpdateSlaveResult.UpdateAll:
                            {
                                if (DoUpdateAllSlaves.IndexOf(this.ConfigDMXLineList[i].slave[j].tag.GUIDString) < 0)
                                {
                                    DoUpdateAllSlaves.Add(this.ConfigDMXLineList[i].slave[j].tag.GUIDString);
                                }
                                // From here on, every later slave gets ForceUpdate, which does not
                                // pass the ask flag.
                                DoUpdateAll = true;
                                DoUpdateNone = false;
                                n++;
                                break;
                            }
                        case UpdateSlaveResult.UpdateNone:
                            {
                                if (DoNotUpdateAllSlaves.IndexOf(this.ConfigDMXLineList[i].slave[j].tag.GUIDString) < 0)
                                {
                                    DoNotUpdateAllSlaves.Add(this.ConfigDMXLineList[i].slave[j].tag.GUIDString);
                                }
                                // From here on, every later slave gets DoNotUpdate, which returns
                                // before UpdateSlaveModel is called.
                                DoUpdateAll = false;
                                DoUpdateNone = true;
                                break;
                            }
                        case UpdateSlaveResult.Updated:
                            {
                                if (DoUpdateAllSlaves.IndexOf(this.ConfigDMXLineList[i].slave[j].tag.GUIDString) < 0)
                                {
                                    DoUpdateAllSlaves.Add(this.ConfigDMXLineList[i].slave[j].tag.GUIDString);
                                }
                                // A single «Update» is counted and its GUID remembered, but the
                                // global flags are left unchanged.
                                n++;
                                break;
                            }
                        case UpdateSlaveResult.NotUpdated:
                            {
                                // NotUpdated also comes from free addresses and from DoNotUpdate
                                // mode, so those GUIDs are recorded too. Later slaves with the
                                // same GUID then skip without being asked, unless a global flag is
                                // set.
                                if (DoNotUpdateAllSlaves.IndexOf(this.ConfigDMXLineList[i].slave[j].tag.GUIDString) < 0)
                                {
                                    DoNotUpdateAllSlaves.Add(this.ConfigDMXLineList[i].slave[j].tag.GUIDString);
                                }
                                break;
                            }
                        default:
                            break;
                    }

                } /// for j < ConfigDMXLineList[i].slave.Count
            } /// for i < ConfigDMXLineList.Count

            /** Check also all slaves in Model-Assignements **/
            /// Loop all Categories
            for (int k = 0; k < this.ModelAssignementDefinition.Category.Count; k++)
            {
                /// Loop all Device-Group In Category:
                for (int l = 0; l < this.ModelAssignementDefinition.Category[k].Group.Count; l++)
                {
                    /// Loop all Devices in Group
                    for (int m = 0; m < this.ModelAssignementDefinition.Category[k].Group[l].Slave.Count; m++)
                    {
                        // The model-assignment slaves are never asked about. Each one defaults to
                        // DoNotUpdate and is forced only if its GUID was recorded as updated in
                        // the line pass. The DoUpdateAll flag itself is not consulted here.
                        cDMXSlave slave = this.ModelAssignementDefinition.Category[k].Group[l].Slave[m];

                        // Null entries are skipped. Any other entry without a valid GUID, unless
                        // it is a free address, makes UpdateSlave throw.
                        if (slave == null)
                        {
                            continue;
                        }

                        // The result of UpdateSlave is discarded. Because the call works on a
                        // local through ref, that local is assigned back into the group list
                        // afterwards, so a replaced slave ends up in the list.
                        UpdateSlaveMode updateslavemode = UpdateSlaveMode.DoNotUpdate;

                        if (DoUpdateAllSlaves.IndexOf(slave.GUIDString) >= 0)
                        {
                            updateslavemode = UpdateSlaveMode.ForceUpdate;
                        }

                        /** Update the DMXSlave 
							Please note:
							[ref cDMXSlave slave] must be the ref-copy of the Dataset,
							becase "slave" is reassigned and must be set in the Dataset
						**/

                        UpdateSlaveResult updateResult = UpdateSlave(ref slave, ModelList, updateslavemode);

                        /// Set Update-Result:
                        this.ModelAssignementDefinition.Category[k].Group[l].Slave[m] = slave;

                    } /// for m < ModelAssignementDefinition.Category[k].Group[l].Slave.Count
                } /// for l < ModelAssignementDefinition.Category[k].Group.Count
            } /// for k < ModelAssignementDefinition.Category.Count


            // The reported count covers the DMX-line pass only.
            evreVo.DebugLog.WriteLogEntry("Checking GUIDs finished. Updated " + n.ToString() + " Slaves",
                evreVo.LogLevel.Warning);
            return n;
        }

        #endregion /// UpdateSlave

        #region /// ChangeCategoryGroup

        /// <summary>
        /// Each int[] in changes is read at the positions named by
        /// cMasterPrograms.CategoryGroupChange: old category, old group, new category and new
        /// group. A null or empty list returns before anything is logged. Patch slaves are changed
        /// here, and then master programs, desk data and fader data do their own changes and report
        /// their changed and deleted counts.
        /// </summary>
        public void ChangeCategoryGroup(List<int[]> changes)
        {
            if ((changes == null) || (changes.Count == 0))
            {
                return ;
            }

            evreVo.DebugLog.WriteLogEntry("Changing Category / Group of devices in patch...",
                evreVo.LogLevel.Warning);

            // Counts the patch slaves that were renumbered, for the log entry.
            int noDevices = 0 ;

            /// Meine Kanäle in der Hardware-/DMX-Steckerliste:
            /// alle Durchsuchen
            for (int i = 0; i < this.ConfigDMXLineList.Count; i++)
            {
                for (int j = 0; j < this.ConfigDMXLineList[i].slave.Count; j++)
                {
                    /// Haben Slaves überhaupt Daten? ("if (slave != null)" wird wohl nicht gehen, da Funktionsparameter DMX_Slave.cDMXSlave)
                    if ((this.ConfigDMXLineList[i].slave[j].tag == null) || (this.ConfigDMXLineList[i].slave[j].tag).GetType() != typeof(DMX_Slave.cDMXSlave))
                    {
                        // Skips an empty entry, and also any entry whose runtime type is not
                        // exactly cDMXSlave, because the GetType comparison excludes derived
                        // types.
                        continue;  // Next slave in inner for-loop
                    }

                    cDMXSlave Slave = this.ConfigDMXLineList[i].slave[j].tag;
                    /// sind Kategory und Group passend?
                    foreach (var change in changes)
                    {
                        // The first matching change wins, and the break stops further changes for
                        // this slave, so changes are not chained. Example: with the changes
                        // 1/0→2/0 and 2/0→3/0, a slave at 1/0 ends at 2/0, while a slave already
                        // at 2/0 moves to 3/0. The order of the list therefore matters.
                        if ((Slave.CategoryNo == change[(int)MasterPrograms.cMasterPrograms.CategoryGroupChange.OldCategoryNo]) &&
                            (Slave.GroupNo == change[(int)MasterPrograms.cMasterPrograms.CategoryGroupChange.OldGroupNo]))
                        {
                            Slave.CategoryNo = change[(int)MasterPrograms.cMasterPrograms.CategoryGroupChange.NewCategoryNo];
                            Slave.GroupNo = change[(int)MasterPrograms.cMasterPrograms.CategoryGroupChange.NewGroupNo];
                            noDevices++;
                            break;      /// foreach change in changes: Back to inner for-loop
                        }
                    }
                    /// ⇓ alle changes überprüft
                }
            }

            evreVo.DebugLog.WriteLogEntry("Changed " + noDevices.ToString() + " devices in patch.", evreVo.LogLevel.Warning);



            evreVo.DebugLog.WriteLogEntry("Changing Category / Group of Master-Step-Programs", evreVo.LogLevel.Warning);

            /// Meine Mastersteps:
            int changed, deleted;
            // Master programs apply the same change list themselves and report how many were
            // changed and how many were deleted.
            this.ModelAssignementDefinition.MasterPrograms.ChangeCategoryGroup(changes, out changed, out deleted);

            evreVo.DebugLog.WriteLogEntry("Changed " + changed.ToString() + " and deleted " + deleted.ToString() + " Master-Step_Programs.", evreVo.LogLevel.Warning);

            /// Mein Desk-Definitions:
            evreVo.DebugLog.WriteLogEntry("Changing Category / Group of Desk-Buttons", evreVo.LogLevel.Warning);

            int deskchanges, deletedeskchanges;
            // Desk buttons are handled in the same way, with their own changed and deleted counts.
            this.DeskSaveData.ChangeCategoryGroup(changes, out deskchanges, out deletedeskchanges);

            evreVo.DebugLog.WriteLogEntry("Changed " + deskchanges.ToString() + " and deleted " + deletedeskchanges.ToString() + " Desk-Buttons.", evreVo.LogLevel.Warning);


            /// Mein Fader-Definitions:
            evreVo.DebugLog.WriteLogEntry("Changing Category / Group of Faders", evreVo.LogLevel.Warning);

            int faderchanges, deletefaderchanges;
            // Faders come last, with their own changed and deleted counts.
            this.FaderSaveData.ChangeCategoryGroup(changes, out faderchanges, out deletefaderchanges);

            evreVo.DebugLog.WriteLogEntry("Changed " + faderchanges.ToString() + " and deleted " + deletefaderchanges.ToString() + " Faders.", evreVo.LogLevel.Warning);
        }


        #endregion    // /ChangeCategoryGroup

        #region /// --- Search Program ---

        /// <summary>
        /// Read-only result of a program usage search. The constructor takes all numbers first,
        /// then the short texts, then the long texts, then the name and the two lists, which is not
        /// the order the fields are declared in.
        /// </summary>
        public struct ProgramUsageResult
        {
            public readonly int SearchedCategoryNo;
            public readonly string SearchedCategoryShortText;
            public readonly string SearchedCategoryLongText;

            public readonly int SearchedGroupNo;
            public readonly string SearchedGroupShortText;
            public readonly string SearchedGroupLongText;

            public readonly int SearchedPgmNo;
            public readonly string SearchedPgmName;


            public readonly List<DeskProgramUsageResultEntry> DeskUsages;
            public readonly List<MasterProgramUsageResultEntry> MasterUsages;

            public ProgramUsageResult(
                int searchedCategoryNo,
                int searchedGroupNo,
                int searchedPgmNo,
                string searchedCategoryShortText,
                string searchedGroupShortText,
                string searchedCategoryLongText,
                string searchedGroupLongText,
                string searchedPgmName,
                List<DeskProgramUsageResultEntry> deskUsages,
                List<MasterProgramUsageResultEntry> masterUsages
                )
            {
                SearchedCategoryNo = searchedCategoryNo;
                SearchedGroupNo = searchedGroupNo;
                SearchedPgmNo = searchedPgmNo;
                SearchedCategoryShortText = searchedCategoryShortText;
                SearchedGroupShortText = searchedGroupShortText;
                SearchedCategoryLongText = searchedCategoryLongText;
                SearchedGroupLongText = searchedGroupLongText;
                SearchedPgmName = searchedPgmName;

                DeskUsages = deskUsages;
                MasterUsages = masterUsages;
            }

            /// <summary>
            /// True when either list has at least one entry.
            /// </summary>
            public bool IsUsed
            {
                get { return IsUsedOnDesk || IsUsedInMaster; }
            }

            /// <summary>
            /// A null list counts as not used.
            /// </summary>
            public bool IsUsedOnDesk
            {
                get { return DeskUsages != null && DeskUsages.Count > 0; }
            }

            /// <summary>
            /// A null list counts as not used.
            /// </summary>
            public bool IsUsedInMaster
            {
                get { return MasterUsages != null && MasterUsages.Count > 0; }
            }

            /// <summary>
            /// Adds the sizes of both lists, counting a null list as 0. Example: 2 desk entries and
            /// 3 master entries give 5.
            /// </summary>
            public int UsingCount
            {
                get
                {
                    int count = 0;
                    if (DeskUsages != null)
                    {
                        count += DeskUsages.Count;
                    }
                    if (MasterUsages != null)
                    {
                        count += MasterUsages.Count;
                    }
                    return count;
                }
            }

            /// <summary>
            /// One desk button that uses the searched program: its usage mode, button position
            /// index, desk number and name, and grid position text. All fields are set once in the
            /// constructor.
            /// </summary>
            public struct DeskProgramUsageResultEntry
            {
                public enum EUsageMode
                {
                    DirectButton = 0,
                    UsedInMaster = 1,
                }

                public readonly EUsageMode UsageMode;
                public readonly int ButtonPosIndex;
                public readonly int DeskNo;
                public readonly string DeskName;
                public readonly string ButtonGridPosText;

                public DeskProgramUsageResultEntry(
                    EUsageMode usageMode,
                    int buttonPosIndex,
                    int deskNo,
                    string deskName,
                    string buttonGridPosText
                    )
                {
                    UsageMode = usageMode;
                    ButtonPosIndex = buttonPosIndex;
                    DeskNo = deskNo;
                    DeskName = deskName;
                    ButtonGridPosText = buttonGridPosText;
                }
            }

            /// <summary>
            /// One master-program step that uses the searched program: the category, group, program
            /// and step where it occurs.
            /// </summary>
            public struct MasterProgramUsageResultEntry
            {
                public readonly int MasterCategoryNo;
                public readonly string MasterCategoryShortText;
                public readonly string MasterCategoryLongText;

                public readonly int MasterGroupNo;
                public readonly string MasterGroupShortText;
                public readonly string MasterGroupLongText;

                public readonly int MasterPgmNo;
                public readonly string MasterPgmName;

                public readonly int MasterstepNo;

                public MasterProgramUsageResultEntry(
                    int masterCategoryNo,
                    string masterCategoryShortText,
                    string masterCategoryLongText,

                    int masterGroupNo,
                    string masterGroupShortText,
                    string masterGroupLongText,

                    int masterPgmNo,
                    string masterPgmName,

                    int masterstepNo
                    )
                {
                    MasterCategoryNo = masterCategoryNo;
                    MasterCategoryShortText = masterCategoryShortText;
                    MasterCategoryLongText = masterCategoryLongText;
                    MasterGroupNo = masterGroupNo;
                    MasterGroupShortText = masterGroupShortText;
                    MasterGroupLongText = masterGroupLongText;
                    MasterPgmNo = masterPgmNo;
                    MasterPgmName = masterPgmName;
                    MasterstepNo = masterstepNo;
                }
            }
        }

        /// <summary>
        /// Scans every group program of every step of every master program. One entry is added for
        /// each group program whose category, group and program numbers all equal the arguments, so
        /// two matches within one step give two entries. When nothing matches, the list is empty.
        /// </summary>
        public List<ProgramUsageResult.MasterProgramUsageResultEntry> GetProgramUsagesInMasterPrograms(
            int CategoryNo,
            int GroupNo,
            int PgmNo
            )
        {
            var results = new List<ProgramUsageResult.MasterProgramUsageResultEntry>();

            for (int m = 0; m < this.ModelAssignementDefinition.MasterPrograms.MasterProgramsList.Count; m++)
            {
                cMasterPrograms.cMasterProgram masterPgm = this.ModelAssignementDefinition.MasterPrograms.MasterProgramsList[m];
                for (int s = 0; s < masterPgm.Steps.Count; s++)
                {
                    cMasterPrograms.cMasterStep step = masterPgm.Steps[s];
                    /// Meine GroupPrograms:
                    for (int j = 0; j < step.GroupPrograms.Count; j++)
                    {
                        cMasterPrograms.cMasterStepPGM gp = step.GroupPrograms[j];
                        if (
                            (gp.CategoryNo == CategoryNo)
                            && (gp.GroupNo == GroupNo)
                            && (gp.PgmNo == PgmNo)
                            )
                        {
                            // Category and group come from the cMasterPrograms constants, and the
                            // short texts are left empty. The program and step numbers are the
                            // zero-based list indexes m and s. Example: a match in the third step
                            // of the first master program gives MasterPgmNo 0 and MasterstepNo 2.
                            results.Add(
                                new ProgramUsageResult.MasterProgramUsageResultEntry(
                                    cMasterPrograms.MASTER_CATEGORY,
                                    string.Empty,
                                    cMasterPrograms.MASTER_CATEGORY_NAME,

                                    cMasterPrograms.MASTER_GROUP,
                                    string.Empty,
                                    cMasterPrograms.MASTER_GROUP_NAME,

                                    m,
                                    masterPgm.Name,
                                    s
                                    )
                                );
                        }
                    }
                }
            }

            return results;
        }

        #endregion
    }
}
