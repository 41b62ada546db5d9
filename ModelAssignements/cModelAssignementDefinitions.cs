using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

using DMX_Slave;
using GroupPrograms;
using iuValueTextPair;
using MasterPrograms;

namespace ModelAssignements
{
    /// <summary>
    /// The model: categories of groups of devices (slaves of one model), each group with its group
    /// programs, and the master programs. Category 0 and group 0 of each category are the
    /// reference entries ("no category", "no group"). Saved inside cHardwareConfigData.
    /// </summary>
    [Serializable]
    public class cModelAssignementDefinitions
    {
        public delegate Bitmap GetSlaveBitmapDelegate(int CategoryNo, int GroupNo);
        public delegate bool IsBuildinProgramDelegate(int CategoryNo, int GroupNo, int PgmNo, out bool isReserved);

        public List<cCategory> Category = new List<cCategory>();
        public cMasterPrograms MasterPrograms = new cMasterPrograms();

        [XmlAnyElement]
        public XmlElement[] FutureElements;

        [Serializable]
        public class cCategory
        {
            public string Name;
            public List<cGroup> Group = new List<cGroup>();

            [XmlAnyElement]
            public XmlElement[] FutureElements;

            private double dimmerLevel = 1.0;
            private double speedOverride = 1.0;

            public void SetDimmerLevelProz(int DimmerLevelProz) { dimmerLevel = DimmerLevelProz / 100.0; }
            public double GetDimmerLevelNorm() { return Math.Max(0.0, Math.Min(1.0, dimmerLevel)); }
            public void SetSpeedOverrideNorm(double SpeedOverrideNorm) { speedOverride = SpeedOverrideNorm; }
            public double GetSpeedOverrideNorm() { return Math.Max(0.1, Math.Min(10.0, speedOverride)); }

            /// <summary>
            /// The groups after the reference group 0, as "n: name".
            /// </summary>
            [XmlIgnore]
            public List<ValueTextPair> GroupNumberNamesList
            {
                get
                {
                    var list = new List<ValueTextPair>();
                    for (int g = 1; g < Group.Count; g++)
                    {
                        list.Add(new ValueTextPair(g, g + ": " + Group[g].Name));
                    }
                    return list;
                }
            }

            public cCategory Clone()
            {
                cCategory c = new cCategory { Name = Name, dimmerLevel = dimmerLevel, speedOverride = speedOverride };
                foreach (cGroup g in Group)
                {
                    c.Group.Add(g.Clone());
                }
                FileUtils.FileHandling.CloneFutureElements(this, c);
                return c;
            }
        }

        [Serializable]
        public class cGroup
        {
            public string Name;
            /// <summary>
            /// Device n of the group at index n-1; a null entry is an unassigned device slot.
            /// </summary>
            public List<cDMXSlave> Slave = new List<cDMXSlave>();
            public cGroupPrograms ProgramList = new cGroupPrograms(SearchStrings.OpenSearchStrings, SearchStrings.CloseSearchStrings);

            [XmlAnyElement]
            public XmlElement[] FutureElements;

            private double dimmerLevel = 1.0;
            private double speedOverride = 1.0;

            public void SetDimmerLevelProz(int DimmerLevelProz) { dimmerLevel = DimmerLevelProz / 100.0; }
            public double GetDimmerLevelNorm() { return Math.Max(0.0, Math.Min(1.0, dimmerLevel)); }
            public void SetSpeedOverrideNorm(double SpeedOverrideNorm) { speedOverride = SpeedOverrideNorm; }
            public double GetSpeedOverrideNorm() { return Math.Max(0.1, Math.Min(10.0, speedOverride)); }

            /// <summary>
            /// All devices of a group share one model: the first assigned slave stands for it.
            /// </summary>
            public cDMXSlave GetGroupSlave()
            {
                return Slave.Find(s => s != null);
            }

            public int GetDeviceCount()
            {
                return Slave.Count;
            }

            public bool hasSlaves
            {
                get { return GetGroupSlave() != null; }
            }

            public Guid ModelGUID
            {
                get { return hasSlaves ? GetGroupSlave().GUID : Guid.Empty; }
            }

            [XmlIgnore]
            public List<ValueTextPair> PgmNumberNamesListALL
            {
                get
                {
                    var list = new List<ValueTextPair>();
                    for (int p = 0; p < ProgramList.PGM.Count; p++)
                    {
                        list.Add(new ValueTextPair(p, p + ": " + ProgramList.PGM[p].Name));
                    }
                    return list;
                }
            }

            public cGroup Clone()
            {
                cGroup g = new cGroup { Name = Name, dimmerLevel = dimmerLevel, speedOverride = speedOverride, ProgramList = ProgramList.Clone() };
                foreach (cDMXSlave s in Slave)
                {
                    g.Slave.Add(s?.Clone());
                }
                FileUtils.FileHandling.CloneFutureElements(this, g);
                return g;
            }
        }

        public cModelAssignementDefinitions Clone()
        {
            cModelAssignementDefinitions mad = new cModelAssignementDefinitions { MasterPrograms = MasterPrograms.Clone() };
            foreach (cCategory c in Category)
            {
                mad.Category.Add(c.Clone());
            }
            FileUtils.FileHandling.CloneFutureElements(this, mad);
            return mad;
        }

        public static bool IsMasterProgram(int CategoryNo, int GroupNo)
        {
            return CategoryNo == cMasterPrograms.MASTER_CATEGORY && GroupNo == cMasterPrograms.MASTER_GROUP;
        }

        /// <summary>
        /// The part before the first colon, trimmed ("Wash : Front" gives "Wash"); null gives null.
        /// </summary>
        public static string GetShortName(string name)
        {
            if (name == null) return null;
            int index = name.IndexOf(':');
            return index >= 0 ? name.Substring(0, index).Trim() : name;
        }

        private cGroup GetGroup(int CategoryNo, int GroupNo)
        {
            if (CategoryNo < 0 || CategoryNo >= Category.Count) return null;
            if (GroupNo < 0 || GroupNo >= Category[CategoryNo].Group.Count) return null;
            return Category[CategoryNo].Group[GroupNo];
        }

        public bool IsExistingProgram(int CategoryNo, int GroupNo, int PgmNo, out bool isMasterProgram)
        {
            isMasterProgram = IsMasterProgram(CategoryNo, GroupNo);
            if (isMasterProgram)
            {
                return PgmNo >= 0 && PgmNo < MasterPrograms.MasterProgramsList.Count;
            }
            cGroup g = GetGroup(CategoryNo, GroupNo);
            return g != null && PgmNo >= 0 && PgmNo < g.ProgramList.PGM.Count;
        }

        /// <summary>
        /// isReserved tells a built-in slot that holds no program of its own.
        /// </summary>
        public bool IsBuildinProgram(int CategoryNo, int GroupNo, int PgmNo, out bool isReserved)
        {
            isReserved = false;
            if (!IsExistingProgram(CategoryNo, GroupNo, PgmNo, out bool isMaster) || isMaster) return false;
            cGroupPrograms.cProgram pgm = Category[CategoryNo].Group[GroupNo].ProgramList.PGM[PgmNo];
            isReserved = pgm.Name == cGroupPrograms.EMPTY_BUILDIN_PGM_NAME;
            return pgm.isBuildinProgram;
        }

        /// <summary>
        /// Null for a category that does not exist, so lists can count up until null.
        /// </summary>
        public string GetCategoryText(int CategoryNo)
        {
            if (CategoryNo == cMasterPrograms.MASTER_CATEGORY) return cMasterPrograms.MASTER_CATEGORY_NAME;
            if (CategoryNo < 0 || CategoryNo >= Category.Count) return null;
            return Category[CategoryNo].Name;
        }

        public string GetGroupText(int CategoryNo, int GroupNo)
        {
            if (IsMasterProgram(CategoryNo, GroupNo)) return cMasterPrograms.MASTER_GROUP_NAME;
            return GetGroup(CategoryNo, GroupNo)?.Name;
        }

        public string GetProgramText(int CategoryNo, int GroupNo, int PgmNo)
        {
            if (!IsExistingProgram(CategoryNo, GroupNo, PgmNo, out bool isMaster)) return null;
            if (isMaster) return MasterPrograms.MasterProgramsList[PgmNo].Name;
            return Category[CategoryNo].Group[GroupNo].ProgramList.PGM[PgmNo].Name;
        }

        [XmlIgnore]
        public List<ValueTextPair> CategoryNumberNamesList
        {
            get
            {
                var list = new List<ValueTextPair>();
                for (int c = 1; c < Category.Count; c++)
                {
                    list.Add(new ValueTextPair(c, c + ": " + Category[c].Name));
                }
                return list;
            }
        }

        public Bitmap GetSlaveBitmap(int CategoryNo, int GroupNo)
        {
            return GetGroup(CategoryNo, GroupNo)?.GetGroupSlave()?.ModelImage;
        }

        /// <summary>
        /// (Re)generates the built-in programs of every group that has devices; user programs
        /// after the built-in slots stay.
        /// </summary>
        public void GenerateAllStandardPrograms()
        {
            foreach (cCategory c in Category)
            {
                foreach (cGroup g in c.Group)
                {
                    if (g.hasSlaves)
                    {
                        g.ProgramList.InitStandardGroupPrograms(g.GetGroupSlave(), g.GetDeviceCount());
                    }
                }
            }
        }

        public void CheckAllPrograms()
        {
            CheckGroupPrograms();
        }

        /// <summary>
        /// Repairs the programs of every group against its model and device count.
        /// </summary>
        public void CheckGroupPrograms()
        {
            foreach (cCategory c in Category)
            {
                foreach (cGroup g in c.Group)
                {
                    if (g.hasSlaves)
                    {
                        g.ProgramList.CheckGroupPrograms(g.GetGroupSlave(), g.GetDeviceCount(), GetCategoryGroupProgramText);
                    }
                }
            }
        }

        private void GetCategoryGroupProgramText(int CategoryNo, int GroupNo, int PgmNo, out string CategoryName, out string GroupName, out string ProgramName)
        {
            CategoryName = GetCategoryText(CategoryNo);
            GroupName = GetGroupText(CategoryNo, GroupNo);
            ProgramName = GetProgramText(CategoryNo, GroupNo, PgmNo);
        }

        /// <summary>
        /// Program 0 of each group is the manual program; its values are dropped.
        /// </summary>
        public void ClearAllManualValues()
        {
            foreach (cCategory c in Category)
            {
                foreach (cGroup g in c.Group)
                {
                    if (g.ProgramList.PGM.Count > 0)
                    {
                        g.ProgramList.PGM[0].DeactivateValues();
                    }
                }
            }
        }

        /// <summary>
        /// Every function of every assigned device starts at its zero value on the initial layer.
        /// </summary>
        public void WriteAllInitialValuesToDMXLayer(Layers.Layer[] dmxLayer)
        {
            foreach (cCategory c in Category)
            {
                foreach (cGroup g in c.Group)
                {
                    foreach (cDMXSlave s in g.Slave)
                    {
                        if (s == null || s.DMXLine < 0 || s.DMXLine >= dmxLayer.Length) continue;
                        for (int f = 0; f < s.FunctionList.Count; f++)
                        {
                            dmxLayer[s.DMXLine].PrepareLayerValue(Layers.Layer.ELayers.LAY_Initial, s.StartAdress + f, s.FunctionList[f].ZeroValue);
                        }
                    }
                }
            }
        }

        private bool IsSameSlave(cDMXSlave a, cDMXSlave b)
        {
            return ReferenceEquals(a, b) || (a != null && a.GUID == b.GUID && a.DMXLine == b.DMXLine && a.StartAdress == b.StartAdress);
        }

        /// <summary>
        /// Empties the device slots that hold this slave, and drops unassigned slots at the end of
        /// each group. Returns the group and slot it was found in.
        /// </summary>
        private cGroup RemoveSlave(cDMXSlave slave, out int slot)
        {
            cGroup found = null;
            slot = -1;
            foreach (cCategory c in Category)
            {
                foreach (cGroup g in c.Group)
                {
                    for (int i = 0; i < g.Slave.Count; i++)
                    {
                        if (IsSameSlave(g.Slave[i], slave))
                        {
                            g.Slave[i] = null;
                            found = g;
                            slot = i;
                        }
                    }
                    while (g.Slave.Count > 0 && g.Slave[g.Slave.Count - 1] == null)
                    {
                        g.Slave.RemoveAt(g.Slave.Count - 1);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Puts the slave at the device slot its assignment names (category, group, device) and
        /// takes it out of any other slot.
        /// </summary>
        public void UpdateSlave(cDMXSlave slave)
        {
            if (slave == null || slave.isFreeAdress) return;
            RemoveSlave(slave, out _);
            if (!slave.isAssigned) return;

            cGroup g = GetGroup(slave.CategoryNo, slave.GroupNo);
            if (g == null || slave.DeviceNo < 1)
            {
                evreVo.DebugLog.WriteLogEntry("Assignement of " + slave.Brand + " " + slave.Model + " (" + slave.AssignementID + ") not defined!", evreVo.LogLevel.Warning);
                return;
            }
            while (g.Slave.Count < slave.DeviceNo)
            {
                g.Slave.Add(null);
            }
            g.Slave[slave.DeviceNo - 1] = slave;
        }

        /// <summary>
        /// Takes the slave out of its group and clears its assignment. Unless the device is kept in
        /// the programs (it comes back, e.g. when moved), its program values are dropped.
        /// </summary>
        public void DeleteSlave(ref cDMXSlave slave, bool AlwaysKeepSlaveInPrograms)
        {
            if (slave == null) return;
            cGroup g = RemoveSlave(slave, out int slot);
            if (g != null && !AlwaysKeepSlaveInPrograms)
            {
                foreach (cGroupPrograms.cProgram pgm in g.ProgramList.PGM)
                {
                    foreach (cGroupPrograms.cProgram.cStep step in pgm.Step)
                    {
                        if (slot < step.Device.Count) step.Device[slot].DeactivateValues();
                    }
                }
            }
            slave.AssignementID = 0;
        }

        /// <summary>
        /// The first free device number of the group, from DeviceNo on.
        /// </summary>
        public int GetNewDeviceNo(int CategoryNo, int GroupNo, int DeviceNo)
        {
            cGroup g = GetGroup(CategoryNo, GroupNo);
            if (g == null) return DeviceNo;
            int n = Math.Max(1, DeviceNo);
            while (n <= g.Slave.Count && g.Slave[n - 1] != null)
            {
                n++;
            }
            return n;
        }
    }
}
