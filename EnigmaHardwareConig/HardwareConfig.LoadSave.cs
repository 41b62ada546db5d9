/*
 * Builds and persists the DMX hardware configuration shown in the form's tree views. On load the
 * form gathers the available interfaces, imports the slave models into tvModels, loads the stored
 * universes into tvDMXConfig and derives the list of used models from that tree. The tree is the
 * working copy: TreeNodesToConfigDMX writes it back into HardwareConfigData.ConfigDMXLineList
 * before it is applied or exported as semicolon-separated text. Loading a saved configuration
 * deserializes it and then patches stored function values when the file was written by an assembly
 * older than 2.55. Model import resolves GUID clashes with the models already in tvModels through
 * a selectable overwrite mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DMXInterface;
using DMX_Slave;
using HardwareConfigData;
using DMXIn;
using static TelteTro.iuClassUtils;
using torroRa;
using System.Linq;
using GroupPrograms;
using System.ComponentModel;
using BitmapBuilder;
using System.Drawing.Drawing2D;
using evreVo;
using FileUtils;
using System.Xml.Serialization;
using eucDIPSwitch;
using ModelAssignements;
using UserPermissions;
using Syroot.Windows.IO;
using System.IO.Compression;
using System.Reflection;
using Utils.MessageBoxExLib;
using License;

namespace EnigmaHardwareConig
{
    public partial class HardwareConfig : System.Windows.Forms.Form
    {
        #region "DMXConfig Methods"
        /// <summary>
        /// Rebuilds the tree as three levels: one node per DMX line, its slaves below it, and each
        /// slave's functions below those. Line and slave nodes carry their data objects in Tag, and
        /// function nodes carry the slave's matching FunctionList entry. A null config leaves the
        /// tree empty because Nodes.Clear runs first.
        /// </summary>
        private void ConfigDMXToTreeNodes(ref System.Windows.Forms.TreeView tv, List<HardwareConfigData.cConfigDMXLine> config)
        {
            tv.Nodes.Clear();
            if (config == null) return;
            for (int i = 0; i < config.Count; i++)
            {
                HardwareConfigData.cConfigDMXLine line = config[i];
                TreeNode lineNode = new TreeNode()
                {
                    Tag = line.tag
                };
                // Each slave node is attached to its line node before its function nodes are
                // built. The line node itself joins the tree only after all of its slaves are
                // complete.
                for (int n = 0; n < line.slave.Count; n++)
                {
                    HardwareConfigData.cConfigDMXSlave slave = line.slave[n];
                    TreeNode slaveNode = new TreeNode()
                    {
                        Tag = slave.tag
                    };
                    lineNode.Nodes.Add(slaveNode);
                    // The array is sized to the function count and filled at every index by the
                    // loop below, so the sort and AddRange never meet an empty slot.
                    TreeNode[] treeNode = new TreeNode[slave.function.Count];
                    for (int k = 0; k < slave.function.Count; k++)
                    {
                        HardwareConfigData.cConfigDMXSlaveFunction function = slave.function[k];
                        TreeNode functionNode = new TreeNode()
                        {
                            Name = function.name,
                            Text = function.text
                        };
                        // A function's position in slave.function is taken as its index into the
                        // slave's FunctionList. If the stored config has more functions than the
                        // model, the extra node is still added, but without a Tag, and an error is
                        // logged.
                        if (k >= 0 && k < slave.tag.FunctionList.Count)
                        {
                            functionNode.Tag = slave.tag.FunctionList[k];
                        }
                        else
                        {
                            evreVo.DebugLog.WriteLogEntry("Index of slave function does not exist in slave's FunctionList. FunctionNo = " + k.ToString() + " Slave = " + slave.tag.Brand + " " + slave.tag.Model + " " + slave.tag.GUIDString,
                                LogLevel.Error);
                        }
                        treeNode[k] = functionNode;
                    }
                    // The function nodes are ordered with SlaveFunctionNameNodeSorter before they
                    // are added, so the display order does not depend on the order stored in the
                    // config.
                    Array.Sort(treeNode, new SlaveFunctionNameNodeSorter());
                    slaveNode.Nodes.AddRange(treeNode);
                }
                // BeginUpdate/EndUpdate brackets each line's insertion together with the
                // renumbering that follows it. renumberAllNodes runs once per line over the whole
                // tree, so it always sees every line added so far.
                tv.BeginUpdate();
                tv.Nodes.Add(lineNode);
                renumberAllNodes(ref tv);
                tv.EndUpdate();
            }
        }
        #endregion

        #region "DMXConfig Event Methoden"
        /// <summary>
        /// Applies the edited tree to the shared configuration and closes the form. The hourglass
        /// object is disposed when the using block ends, so the cursor is restored before Close
        /// runs.
        /// </summary>
        private void btnUebernehmen_Click(object sender, EventArgs e)
        {
            using (new TelteTro.iuClassUtils.HourGlass())
            {
                TreeNodesToConfigDMX(tvDMXConfig, ref HardwareConfigData.ConfigDMXLineList);
            }
            Close();
        }
        /// <summary>
        /// The steps run in a fixed order. The models must be in DMXSlaveList before
        /// UpdateAllSlaves, and tvDMXConfig must be filled before GenerateUsedModelsList, which
        /// reads its nodes.
        /// </summary>
        private void HardwareConfig_Load(object sender, EventArgs e)
        {
            // wenn eine Parent hat, dann auf den PArent zentrieren
            if(Owner != null && this.Parent == null && this.StartPosition == System.Windows.Forms.FormStartPosition.CenterParent)
            {
                // Centers the form manually on the owner's bounds. For example, an owner at
                // (100,100) of size 800x600 and a 400x300 form give (100+400-200, 100+300-150) =
                // (300,250).
                this.Location = new System.Drawing.Point(
                      Owner.Location.X + Owner.Width / 2 - Width / 2,
                      Owner.Location.Y + Owner.Height / 2 - Height / 2);
            }

            // A fresh cInterfaceInfo is cleared and then fills itself with the virtual interfaces
            // only. Those are the interfaces shown for assignment.
            cInterfaceInfo tmpInterfaceInfo = new cInterfaceInfo();
            tmpInterfaceInfo.InterfaceList.Clear();
            tmpInterfaceInfo.ListVirtualInterfaces();
            InterfaceListToTreeView(tmpInterfaceInfo.InterfaceList);
            tvDMXConfig.BackColor = tvDMXConfig.Parent.BackColor;

            // The sorter is set before any model nodes are added, so imports and later Sort calls
            // use the custom name order.
            tvModels.TreeViewNodeSorter = new SlaveFunctionNameNodeSorter();  // custom sorter

            LoadSlaveModels();
            // Refreshes the slaves in the loaded configuration against the model list that was
            // just imported. This happens before the tree is built from that configuration.
            HardwareConfigData.UpdateAllSlaves(DMXSlaveList);

            LoadConfigDMXToTree(HardwareConfigData);

            // Set before GenerateUsedModelsList fills tvUsedModels and calls Sort on it.
            tvUsedModels.TreeViewNodeSorter = new SlaveFunctionNameNodeSorter();  // custom sorter

            GenerateUsedModelsList();
            ImportUsedModelsToModelList();

            AddAssignementsToContextMenueStrip();

            cynerelDIPSwitch1.Visible = false;
        }
        #endregion

        #region "DMXConfig File"
        /// <summary>
        /// Writes a human-readable export. The tree is first synced into HardwareConfigData, which
        /// is created empty if missing. Then comes a title line, the software version, the creation
        /// time and a blank line. After that each universe gets a block of key;value lines and a
        /// slave table.
        /// </summary>
        private void SaveConfigDMXToTextFile(string filename)
        {
            if (HardwareConfigData == null)
            {
                HardwareConfigData = new cHardwareConfigData();
            }

            // Without this sync the export would reflect the last applied state rather than the
            // tree as currently edited.
            TreeNodesToConfigDMX(tvDMXConfig, ref HardwareConfigData.ConfigDMXLineList);

            string CSVsep = ";";

            List<string> TextList = new List<string>();
            TextList.Clear();
            // The title uses the entry assembly's AssemblyProductAttribute. If that attribute is
            // absent, GetCustomAttribute returns null and the Product access throws.
            TextList.Add(((AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyProductAttribute), false))
                .Product + " DMX Hardware Configuration");
            TextList.Add("Software Version" + CSVsep + Assembly.GetEntryAssembly().GetName().Version.ToString());
            TextList.Add("File Created" + CSVsep + DateTime.Now.ToString());
            TextList.Add("");
            for (int i = 0; i < HardwareConfigData.ConfigDMXLineList.Count; i++)
            {
                DMXInterface.cDMXLineInfo LineInfo = HardwareConfigData.ConfigDMXLineList[i].tag;
                // Each universe block opens with its internal universe number. The name row
                // appears only when a name is set, so block lengths vary.
                TextList.Add("Internal DMX Universum" + CSVsep + LineInfo.InternalDMXLine);
                if (!string.IsNullOrEmpty(LineInfo.InternalDMXLineName))
                {
                    TextList.Add("Internal Universum Name" + CSVsep + LineInfo.InternalDMXLineName);
                }

                // The interface identity comes from the line's ParentInterface, which must be
                // non-null for every saved line.
                TextList.Add("Interface Brand" + CSVsep + LineInfo.ParentInterface.WidgetBrand);
                TextList.Add("Interface Type" + CSVsep + LineInfo.ParentInterface.WidgetType);
                TextList.Add("Interface SN" + CSVsep + LineInfo.ParentInterface.WidgetSN);
                TextList.Add("Interface Port" + CSVsep + LineInfo.InterfacePortName);


                for (int j = 0; j < HardwareConfigData.ConfigDMXLineList[i].slave.Count; j++)
                {
                    cDMXSlave slave = HardwareConfigData.ConfigDMXLineList[i].slave[j].tag;
                    string SlaveData = "";
                    // The column header is emitted just before the first slave of a line. A line
                    // with no slaves therefore gets only its universe and interface rows.
                    if (j == 0)
                    {
                        TextList.Add("");
                        SlaveData = SlaveData + "Adr." + CSVsep;
                        SlaveData = SlaveData + "Brand" + CSVsep;
                        SlaveData = SlaveData + "Model" + CSVsep;
                        SlaveData = SlaveData + "GUID" + CSVsep;
                        SlaveData = SlaveData + "Category No." + CSVsep;
                        SlaveData = SlaveData + "Category" + CSVsep;
                        SlaveData = SlaveData + "Group No." + CSVsep;
                        SlaveData = SlaveData + "Group" + CSVsep;
                        SlaveData = SlaveData + "Device No." + CSVsep;
                        TextList.Add(SlaveData);
                    }
                    SlaveData = "";
                    // Every data row, like the header, ends with a trailing separator, so each row
                    // splits into ten fields, the last one empty. Category and group appear both
                    // as numbers and as text looked up in ModelAssignementDefinition.
                    SlaveData = SlaveData + slave.StartAdress.ToString() + CSVsep;
                    SlaveData = SlaveData + slave.Brand + CSVsep;
                    SlaveData = SlaveData + slave.Model + CSVsep;
                    SlaveData = SlaveData + slave.GUIDString + CSVsep;
                    SlaveData = SlaveData + slave.CategoryNo + CSVsep;
                    SlaveData = SlaveData + HardwareConfigData.ModelAssignementDefinition.GetCategoryText(slave.CategoryNo) + CSVsep;
                    SlaveData = SlaveData + slave.GroupNo + CSVsep;
                    SlaveData = SlaveData + HardwareConfigData.ModelAssignementDefinition.GetGroupText(slave.CategoryNo, slave.GroupNo) + CSVsep;
                    SlaveData = SlaveData + slave.DeviceNo + CSVsep;
                    TextList.Add(SlaveData);
                }
                // Two blank lines separate consecutive universe blocks.
                TextList.Add("");
                TextList.Add("");
            }
            FileUtils.FileHandling.WriteLinesToTextFile(TextList, filename);
        }
        /// <summary>
        /// Deserializes a configuration from disk, always returning an object. If the file is
        /// missing, or the read is not reached or throws, the freshly constructed empty
        /// cHardwareConfigData is returned. A missing file is logged only as a warning.
        /// </summary>
        public cHardwareConfigData LoadConfigDMXFromFile(string filename)
        {
            // The local is typed object because ReadObjectFromFile takes it by ref as object. It
            // is cast back to cHardwareConfigData at the end.
            object HardwareConfigData = new cHardwareConfigData();
            // fi stays null unless the read runs. UpdateHcdVersion then skips the version patch
            // for a missing file.
            FileHandling.FileInfo fi = null;
            cHardwareConfigData returnvalue;
            try
            {
                if (File.Exists(filename))
                {
                    // A nonzero result code is logged, but execution continues, and whatever
                    // HardwareConfigData then holds is cast and returned.
                    int res= FileHandling.ReadObjectFromFile(ref HardwareConfigData, filename, out fi);
                    if (res != 0)
                    {
                        evreVo.DebugLog.WriteLogEntry("Datei konnte nicht geladen werden:\n" + filename + "\nFehlercode: " + res.ToString(), LogLevel.Error);
                    }
                }
                else
                {
                    evreVo.DebugLog.WriteLogEntry("Configuration File not existing! Creating new, empty config...", LogLevel.Warning);
                }
            }
            catch (Exception ex)
            {
                evreVo.DebugLog.WriteLogException(ex, "Unexpected error loading file: " + filename, LogLevel.Error, true);
            }
            returnvalue = (cHardwareConfigData)HardwareConfigData;
            // The version patch runs on every load path, after the catch. Only the fi check inside
            // UpdateHcdVersion decides whether it acts.
            UpdateHcdVersion(ref returnvalue, fi);
            return returnvalue;
        }

        /// <summary>
        /// Patches a configuration in place by walking each function entry of each device, step,
        /// program, group and category in ModelAssignementDefinition. Every level is null-checked,
        /// so a missing branch is skipped rather than aborting the walk.
        /// </summary>
        private void UpdateHcdVersion(ref cHardwareConfigData hcd, FileHandling.FileInfo fi)
        {
            if(fi != null)
            {
                if(new Version(fi.AssemblyVersion) < new Version(2,55))
                {
                    // running update if HardwareConfig.xml is older then V2.55
                    evreVo.DebugLog.WriteLogEntry("Updating HardwareConfig because Version < V2.55", LogLevel.Trace);
                    // Any exception during the walk is logged, and the configuration is returned
                    // with whatever changes were already made.
                    try
                    {
                        if(!(hcd == null))
                        {
                            if (!(hcd.ModelAssignementDefinition == null))
                            {
                                if (!(hcd.ModelAssignementDefinition.Category == null))
                                {
                                    for (int catidx = 0; catidx < hcd.ModelAssignementDefinition.Category.Count; catidx++)
                                    {
                                        if (!(hcd.ModelAssignementDefinition.Category[catidx] == null))
                                        {
                                            if (!(hcd.ModelAssignementDefinition.Category[catidx].Group == null))
                                            {
                                                for (int grpidx = 0; grpidx < hcd.ModelAssignementDefinition.Category[catidx].Group.Count; grpidx++)
                                                {
                                                    if (!(hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx] == null))
                                                    {
                                                        if (!(hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList == null))
                                                        {
                                                            if (!(hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM == null))
                                                            {
                                                                for (int pgmidx = 0; pgmidx < hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM.Count; pgmidx++)
                                                                {
                                                                    if (!(hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx] == null))
                                                                    {
                                                                        if (!(hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step == null))
                                                                        {
                                                                            for (int stepidx = 0; stepidx < hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step.Count; stepidx++)
                                                                            {
                                                                                if (!(hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx] == null))
                                                                                {
                                                                                    if (!(hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx].Device == null))
                                                                                    {
                                                                                        for (int devidx = 0; devidx < hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx].Device.Count; devidx++)
                                                                                        {
                                                                                            if (!(hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx].Device[devidx] == null))
                                                                                            {
                                                                                                if (!(hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx].Device[devidx].Function == null))
                                                                                                {
                                                                                                    for (int funcidx = 0; funcidx < hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx].Device[devidx].Function.Count; funcidx++)
                                                                                                    {
                                                                                                        if (!(hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx].Device[devidx].Function[funcidx] == null))
                                                                                                        {
                                                                                                            // getting function type:
                                                                                                            DMX_Slave.cDMXSlave gpSlave = hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].GetGroupSlave();
                                                                                                            // A function's type is looked up by its index in the
                                                                                                            // group's slave model. Indexes beyond that model's
                                                                                                            // FunctionList are left unchanged.
                                                                                                            if(funcidx < gpSlave.FunctionList.Count)
                                                                                                            {
                                                                                                                if(gpSlave.GetFunctionType(funcidx) == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Color || gpSlave.GetFunctionType(funcidx) == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.OBSOLETE_SpecialFunction )
                                                                                                                {
                                                                                                                    // fix issue: set value 127 to 128
                                                                                                                    if (hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx].Device[devidx].Function[funcidx].Value == 127)
                                                                                                                    {
                                                                                                                        // isActivated is read before Value is assigned and
                                                                                                                        // written back afterwards. This keeps the loaded
                                                                                                                        // on/off state unchanged even if the Value setter
                                                                                                                        // touches it.
                                                                                                                        bool bOnOff = hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx].Device[devidx].Function[funcidx].isActivated;
                                                                                                                        hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx].Device[devidx].Function[funcidx].Value = 128;
                                                                                                                        hcd.ModelAssignementDefinition.Category[catidx].Group[grpidx].ProgramList.PGM[pgmidx].Step[stepidx].Device[devidx].Function[funcidx].isActivated = bOnOff;
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        evreVo.DebugLog.WriteLogException(ex, "Error updating HcdVersion !", LogLevel.Error, true);
                    }
                }
            }
        }
        /// <summary>
        /// A null configuration leaves tvDMXConfig as it is; it is not cleared.
        /// </summary>
        private void LoadConfigDMXToTree(cHardwareConfigData hcd)
        {
            if (hcd != null)
            {
                ConfigDMXToTreeNodes(ref tvDMXConfig, hcd.ConfigDMXLineList);
            }
        }
        #endregion

        #region "DMXSlave Methoden"
        /// <summary>
        /// Imports the built-in models from BuildinModels.zip beside the executable, then the user
        /// models from the roaming AppData UserModels folder. The order matters: user files are
        /// compared by timestamp against the built-in models already in tvModels. If the zip is
        /// missing, the method reports it and returns, and no user models are loaded either.
        /// </summary>
        private void LoadSlaveModels()
        {
            evreVo.DebugLog.WriteLogEntry("Import Buildin SlaveModels", LogLevel.Trace);
            //import buildin Models 
            string zipPath = Path.Combine(Application.StartupPath, "BuildinModels.zip");
            if (!File.Exists(zipPath))
            {
                evreVo.DebugLog.WriteLogEntry("Error loading Buildin Slave-Models. File not found: " + zipPath, LogLevel.Error);
                MessageBox.Show("Error loading Buildin Slave-Models.\nFile not found:\n" + zipPath);
                return;
            }
            else
            {
                // mach ein temp verzeichnis:
                string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // GetRandomFileName makes a clash unlikely. Any directory that does exist under
                // that name is deleted first, so extraction starts empty.
                if (Directory.Exists(tempPath))
                {
                    Directory.Delete(tempPath, true);
                }

                Directory.CreateDirectory(tempPath);
                evreVo.DebugLog.WriteLogEntry("Import temporary path: " + tempPath, LogLevel.Debug);
                int ImportCount = 0;
                using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // Only entries whose extension is exactly ".moddef" are extracted. The
                        // comparison is case-sensitive, so ".MODDEF" entries are skipped.
                        if (Path.GetExtension(entry.FullName) == ".moddef")
                        {
                            string tempFile = Path.Combine(tempPath, entry.FullName);
                            entry.ExtractToFile(tempFile);
                            // Built-in models always replace an existing model with the same GUID.
                            // The temp directory is removed after the archive is closed.
                            ImportDMXSlaveFromFile(tempFile, FileOverwriteMode.OverwriteExisting);
                            ImportCount += 1;
                        }
                    }
                }
                evreVo.DebugLog.WriteLogEntry(ImportCount.ToString() + " Buildin-Models imported.", LogLevel.Trace);
                Directory.Delete(tempPath, true);
            }

            // import user models
            string USERModelsPath = Path.Combine(KnownFolders.RoamingAppData.ExpandedPath,
            Application.CompanyName, Application.ProductName, "UserModels");
            evreVo.DebugLog.WriteLogEntry("Import User SlaveModels from " + USERModelsPath, LogLevel.Trace);
            // CreateDirectory returns the existing folder, or creates it first, so the folder is
            // there on first run.
            DirectoryInfo di = Directory.CreateDirectory(USERModelsPath);
            int BuildInFound = 0;
            bool BuildinInUserModelsFound = false;
            foreach (FileInfo file in di.GetFiles())
            {
                if (file.Extension == ".moddef")
                {

                    // OverwriteOlder lets a user file replace a loaded model only when its
                    // TimestampModelLastChange is strictly later. Equal timestamps keep the loaded
                    // model.
                    var importresult = ImportDMXSlaveFromFile(file.FullName, out ImportDMXSlaveOverwriteResult overwriteresult, FileOverwriteMode.OverwriteOlder);
                    switch (overwriteresult)
                    {
                        case ImportDMXSlaveOverwriteResult.NoExistingGUID:
                        case ImportDMXSlaveOverwriteResult.ExistingGUIDOverwritten:
                            // A user file that imports successfully but is marked as built-in sets
                            // a flag. After the loop, that flag triggers one warning dialog.
                            if (importresult.isBuildinModel)
                            {
                                BuildinInUserModelsFound = true;
                                evreVo.DebugLog.WriteLogEntry("Found BuildinModel in User-Models path! Please generate BuildinModels.zip! (GUID: " + importresult.GUIDString + ")", LogLevel.Warning);
                            }
                            break;
                        // A user model that lost to a newer or equal loaded model is renamed from
                        // X.moddef to X.moddef.old. Any earlier .old file is deleted first because
                        // MoveTo will not overwrite a target.
                        case ImportDMXSlaveOverwriteResult.ExistingGUIDKept:
                            if (File.Exists(file.FullName + ".old")) File.Delete(file.FullName + ".old");
                            file.MoveTo(Path.ChangeExtension(file.FullName, "moddef.old"));
                            break;
                    }
                    // The count includes every .moddef file examined, including those renamed to
                    // .old.
                    BuildInFound += 1;
                }
            }
            evreVo.DebugLog.WriteLogEntry(BuildInFound.ToString() + " User-Models imported.", LogLevel.Trace);
            if (BuildinInUserModelsFound)
            {
                MessageBox.Show("Achtung!\nEs wurden Buildin-Modelle im User-Models Verzeichnis gefunden!\nBitte BuildinModels.zip generieren und in neue Version einbinden!",
                "BuildinModels.zip generieren!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Rebuilds UsedModelList and tvUsedModels from the slaves currently placed in tvDMXConfig.
        /// Each distinct GUID yields one entry, and entries flagged isFreeAdress are skipped. The
        /// list is created if null and cleared, so repeated calls do not accumulate.
        /// </summary>
        private void GenerateUsedModelsList()
        {
            if (UsedModelList == null)
            {
                UsedModelList = new List<cDMXSlave>();
            }
            UsedModelList.Clear();
            foreach (TreeNode line in tvDMXConfig.Nodes)
            {
                for (int i = 0; i < line.Nodes.Count; i++)
                {
                    // Only the second tree level is read. Each line's child nodes must carry a
                    // cDMXSlave in Tag, which ConfigDMXToTreeNodes provides.
                    cDMXSlave tmpSlave = (cDMXSlave)line.Nodes[i].Tag;
                    if(!tmpSlave.isFreeAdress)
                    {
                        if (UsedModelList.Find(x => x.GUID == tmpSlave.GUID) == null)
                        {
                            // if tmpSlave not allready in List
                            cDMXSlave t = tmpSlave.Clone();
                            t.ClearDepencies();
                            t.ReversePan = false;
                            t.ReverseTilt = false;
                            UsedModelList.Add(t);
                        }
                    }
                }
            }
            tvUsedModels.Nodes.Clear();
            for(int j = 0; j < UsedModelList.Count; j++)
            {
                AddDMXSlaveToTreeView(tvUsedModels, UsedModelList[j]);
            }
            tvUsedModels.Sort();
        }
        /// <summary>
        /// Serializes one model to a file. A null slave writes nothing and logs nothing.
        /// </summary>
        private void ExportDMXSlaveToFile(cDMXSlave slave, string filename)
        {
            if (slave != null)
            {
                FileHandling.WriteObjectToFile(slave, filename, false);
                evreVo.DebugLog.WriteLogEntry("SlaveModel exported: " + slave.Brand + " " + slave.Model + " GUID: " + slave.GUIDString, LogLevel.Trace);
            }

        }

        /// <summary>
        /// Tells the caller of ImportDMXSlaveFromFile whether the GUID was new, already present and
        /// kept, or already present and replaced.
        /// </summary>
        enum ImportDMXSlaveOverwriteResult { NoExistingGUID, ExistingGUIDKept, ExistingGUIDOverwritten}
        /// <summary>
        /// Convenience overload that discards the overwrite outcome. Its default mode asks the user
        /// on a GUID clash.
        /// </summary>
        private cDMXSlave ImportDMXSlaveFromFile(string filename, FileOverwriteMode overwriteModeExistingGUID=FileOverwriteMode.AskUser)
        {
            return ImportDMXSlaveFromFile(filename, out ImportDMXSlaveOverwriteResult overwriteResult, overwriteModeExistingGUID);
        }
        /// <summary>
        /// Reads a model file and merges it into DMXSlaveList and tvModels. A clash is detected
        /// when a top-level tvModels node has a Name equal to the model's GUID string, and only the
        /// first such node is considered. The deserialized slave is returned even when the existing
        /// model is kept.
        /// </summary>
        private cDMXSlave ImportDMXSlaveFromFile(string filename, out ImportDMXSlaveOverwriteResult overwriteResult, FileOverwriteMode overwriteModeExistingGUID = FileOverwriteMode.AskUser)
        {
            object rv = new cDMXSlave();
            // The result code of ReadObjectFromFile is not checked, so a failed read continues
            // with whatever rv then holds.
            FileHandling.ReadObjectFromFile(ref rv, filename);
            cDMXSlave slave = (cDMXSlave)rv;
            TreeNode[] existingNodes = tvModels.Nodes.Find(slave.GUIDString, false);
            if (existingNodes.GetLength(0) > 0)
            {
                cDMXSlave existingSlave = (cDMXSlave)existingNodes[0].Tag;
                DialogResult MessageDlgResult = DialogResult.None;
                // Each mode is reduced to a Yes/No decision: AskUser shows a dialog comparing both
                // models, while KeepExisting and OverwriteExisting are fixed. OverwriteOlder
                // compares TimestampModelLastChange, so an incoming timestamp later than the
                // existing one gives Yes and an equal one gives No.
                switch (overwriteModeExistingGUID)
                {
                    case FileOverwriteMode.AskUser:
                        MessageDlgResult = AskForReplace(existingSlave, slave, "Modell ersetzen?", "Es ist schon ein Modell mit der selben GUID vorhanden.\nSoll das vorhandene Modell ersetzt werden?\n");
                        break;
                    case FileOverwriteMode.KeepExisting:
                        MessageDlgResult = DialogResult.No;
                        break;
                    case FileOverwriteMode.OverwriteExisting:
                        MessageDlgResult = DialogResult.Yes;
                        break;
                    case FileOverwriteMode.OverwriteOlder:
                        if (slave.TimestampModelLastChange > existingSlave.TimestampModelLastChange)
                        {
                            MessageDlgResult = DialogResult.Yes; // overwrite
                        }
                        else
                        {
                            MessageDlgResult = DialogResult.No; // don't overwrite
                        }
                        break;

                    case FileOverwriteMode.OverwriteNewer:
                        if (slave.TimestampModelLastChange <= existingSlave.TimestampModelLastChange)
                        {
                            MessageDlgResult = DialogResult.Yes; // overwrite
                        }
                        else
                        {
                            MessageDlgResult = DialogResult.No; // don't overwrite
                        }
                        break;

                    default:
                        // Any mode not handled above throws instead of silently importing.
                        throw new NotImplementedException("Unknown overwriteExistingGUID Mode...");
                }
                if (MessageDlgResult == DialogResult.Yes)
                {
                    // Replacing removes the old node before adding the new one. This way the GUID
                    // lookup never finds two top-level nodes for one model, and the new node
                    // becomes the selection.
                    existingNodes[0].Remove();
                    UpdateDMXSlave(slave, ref DMXSlaveList);
                    TreeNode tn = AddDMXSlaveToTreeView(tvModels, slave);
                    tvModels.SelectedNode = tn;
                    overwriteResult = ImportDMXSlaveOverwriteResult.ExistingGUIDOverwritten;
                }
                else
                {
                    overwriteResult = ImportDMXSlaveOverwriteResult.ExistingGUIDKept;
                }
            }
            else
            {
                UpdateDMXSlave(slave, ref DMXSlaveList);
                TreeNode tn = AddDMXSlaveToTreeView(tvModels, slave);
                tvModels.SelectedNode = tn;
                overwriteResult = ImportDMXSlaveOverwriteResult.NoExistingGUID;
            }
            return slave;
        }

        #endregion

        #region "Drucken"
        private void dmxConfigDruckenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Die Druckfunktion ist noch nicht verfügbar..!", "Kommt noch...", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region "DMXConfig Buttons"
        /// <summary>
        /// Moves the selected node up within the configuration tree; with nothing selected, the
        /// click does nothing.
        /// </summary>
        private void btnDMXConfigUP_Click(object sender, EventArgs e)
        {
            TreeNode selectednode = tvDMXConfig.SelectedNode;
            if (selectednode != null)
            {
                MoveNodeUp(selectednode);
            }
        }
        private void btnDMXConfigDOWN_Click(object sender, EventArgs e)
        {
            TreeNode selectednode = tvDMXConfig.SelectedNode;
            if (selectednode != null)
            {
                MoveNodeDown(selectednode);
            }
        }
        private void btnDMXConfigDELETE_Click(object sender, EventArgs e)
        {
            TreeNode selectednode = tvDMXConfig.SelectedNode;
            if (selectednode != null)
            {
                // With nothing selected, the click does nothing.
                DeleteNode(selectednode, true, false);
            }
        }
        private void btnDMXConfigEXPAND_Click(object sender, EventArgs e)
        {
            tvDMXConfig.ExpandAll();
        }
        private void btnDMXConfigCOLLAPSE_Click(object sender, EventArgs e)
        {
            tvDMXConfig.CollapseAll();
        }
        #endregion

        #region "Main Menu Methoden"
        /// <summary>
        /// The warning dialog appears only when CheckHardwareConfigChanged reports changes. Its
        /// default button is No, so pressing Enter keeps the form open, and closing here discards
        /// the unapplied tree edits.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (CheckHardwareConfigChanged())
            {
                if (MessageBox.Show("Hardware-Konfiguration wirklich schließen?\nNicht übernommene Änderungen gehen dabei verlohren!", "Wirklich schließen?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Close();
                }
            }
            else Close();
        }
        #endregion

        #region "Drag Objekte"
        private void tvSlaves_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Model nodes are dragged with Copy only, so dropping places a copy and the model list
            // stays unchanged.
            DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        private void tvDMXConfig_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Nodes in the configuration tree can be dragged with any effect only while the edit
            // menu item is checked. Otherwise the drag starts with None and cannot drop.
            if (dmxConfigBearbeitenToolStripMenuItem.Checked)
            {
                DoDragDrop(e.Item, DragDropEffects.All);
            }
            else
            {
                DoDragDrop(e.Item, DragDropEffects.None);
            }
        }
        #endregion

    }
}
