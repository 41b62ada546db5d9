/*
 * Exports model definitions from the model tree, merges models used in the configuration into the
 * model list, and builds the context menus that assign, unassign or move a slave node. Export
 * first writes one ".moddef" file per chosen model into a fresh temporary folder, then zips or
 * copies that folder's contents and deletes the folder. Assignment changes go through the shared
 * HardwareConfigData.ModelAssignementDefinition, after which the tree is renumbered and the
 * assignment submenu rebuilt so the menu matches the definition again. The channel test toggle,
 * the blink timer and the test value slider share ChannelTestActive and the last DMX line and
 * address, so the previous test output can be switched off before a new one is activated. Model
 * list filtering and selection-dependent menu enabling are handled here too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using DMX_Slave;
using FileUtils;
using GroupPrograms;
using EnigmaHardwareConfig;
using evreVo;
using Syroot.Windows.IO;
using System.IO.Compression;
using License;
using Utils.MessageBoxExLib;
using ModelAssignements;
using DMXInterface;
using HardwareConfigData;
using JalnoVia;
using BitmapBuilder;
using UserPermissions;
using ArtNET;

namespace EnigmaHardwareConig
{
    public partial class HardwareConfig : Form
    {
        /// <summary>
        /// The mode decides two things: which tree nodes qualify, in the first switch, and whether
        /// the staged files end up in a ZIP or a folder, in the second switch. Each ZIP mode shares
        /// its filter with the matching plain mode.
        /// </summary>
        private void ExportModels(ExportModelMode mode)
        {
            // Clearing the filter text, when it actually changes, fires
            // tbFilterAllModels_TextChanged, which rebuilds tvModels with every model before the
            // loop below reads the nodes. The single selected model mode keeps the filtered tree,
            // so the selected node's index still refers to the tree the user sees.
            if (mode != ExportModelMode.SelectedModelOnly)
            {
                tbFilterAllModels.Text = ""; //Falschen Modellnamen vermeiden!
            }

            if (( tvModels != null) &&
                ( tvModels.Nodes != null) &&
                ( tvModels.Nodes.Count > 0 ) )
            {
                evreVo.DebugLog.WriteLogEntry("Export SlaveModels. Mode = " + mode.ToString());
                // A random folder name under the system temp path gives each export its own
                // staging folder, so Directory.GetFiles later picks up only the files this call
                // wrote.
                string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());


                if (Directory.Exists(tempPath)) Directory.Delete(tempPath, true);
                Directory.CreateDirectory(tempPath);

                evreVo.DebugLog.WriteLogEntry("Export temporary path: " + tempPath, evreVo.LogLevel.DEBUG);

                //Modelle generieren...
                int exportCount = 0;
                // Maximum counts every top-level node, but Value only advances for exported
                // models, so in the filtered modes the bar can stop short of full.
                toolStripProgressBar1.Maximum = tvModels.Nodes.Count;
                for (int i = 0; i < tvModels.Nodes.Count; i++)
                {
                    TreeNode node = tvModels.Nodes[i];
                    if (node != null && node.Tag != null)
                    {
                        // This is an exact type comparison, so nodes whose Tag is any other type,
                        // including a derived type, are skipped.
                        if (node.Tag.GetType() == typeof(cDMXSlave))
                        {
                            cDMXSlave slave = (cDMXSlave)node.Tag;

                            bool exportSlave = false;
                            switch (mode)
                            {
                                case ExportModelMode.All:
                                case ExportModelMode.AllAsZIP:
                                    exportSlave = true;
                                    break;
                                case ExportModelMode.BuildinOnly:
                                case ExportModelMode.BuildinOnylAsZIP:
                                    exportSlave = slave.isBuildinModel;
                                    break;
                                case ExportModelMode.UserOnly:
                                case ExportModelMode.UserOnylAsZIP:
                                    exportSlave = !slave.isBuildinModel;
                                    break;
                                case ExportModelMode.SelectedModelOnly:
                                    // With no selection nothing qualifies, so the export ends with
                                    // the "no models available" message below.
                                    if (tvModels.SelectedNode != null)
                                    {
                                        exportSlave = tvModels.SelectedNode.Index == i;
                                    }
                                    break;
                                default:
                                    exportSlave = false;
                                    break;
                            }

                            if (exportSlave)
                            {
                                // Staged files are named by GUID. exportCount counts nodes here,
                                // but it is reset before the copy step, so the final message
                                // reports the files actually written.
                                string exportFileName = slave.GUIDString + ".moddef";
                                string exportPath = Path.Combine(tempPath, exportFileName);
                                ExportDMXSlaveToFile(slave, exportPath);
                                exportCount++;
                                toolStripProgressBar1.Value = exportCount;
                            }
                        }


                    }
                }

                //Auswertung...
                if (exportCount > 0)
                {

                    // From here on exportCount counts files placed in the ZIP or the folder. A
                    // cancelled dialog therefore leaves it at zero and produces the "nothing
                    // exported" message.
                    exportCount = 0;
                    switch (mode)
                    {
                        case ExportModelMode.AllAsZIP:
                        case ExportModelMode.BuildinOnylAsZIP:
                        case ExportModelMode.UserOnylAsZIP:
                            //***** MODE ZIPS *****
                            SaveFileDialog fileDialog = new SaveFileDialog();
                            fileDialog.AddExtension = true;
                            fileDialog.CheckPathExists = true;
                            fileDialog.DefaultExt = ".zip";

                            switch (mode)
                            {
                                case ExportModelMode.AllAsZIP:
                                    // The all-models and user-models ZIPs get a timestamp in their
                                    // suggested name, while the built-in ZIP always suggests the
                                    // same fixed name.
                                    fileDialog.FileName = "AllModels_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".zip";
                                    break;
                                case ExportModelMode.BuildinOnylAsZIP:
                                    fileDialog.FileName = "BuildinModels.zip";
                                    break;
                                case ExportModelMode.UserOnylAsZIP:
                                    fileDialog.FileName = "UserModels_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".zip";
                                    break;
                            }

                            fileDialog.OverwritePrompt = true;
                            fileDialog.Title = "Datei speichern...";
                            // The staging folder is checked again because the dialog may stay open
                            // for a long time before it returns.
                            if ((fileDialog.ShowDialog() == DialogResult.OK) && Directory.Exists(tempPath))
                            {
                                // ZipArchiveMode.Create cannot open a file that already exists, so
                                // the file is removed first. OverwritePrompt has already let the
                                // user confirm the overwrite.
                                if (File.Exists(fileDialog.FileName))
                                {
                                    File.Delete(fileDialog.FileName);
                                }

                                using (ZipArchive archive = ZipFile.Open(fileDialog.FileName, ZipArchiveMode.Create))
                                {
                                    foreach (string fileName in Directory.GetFiles(tempPath))
                                    {
                                        string name = Path.GetFileName(fileName);
                                        // Entries take only the bare file name, so the archive is
                                        // flat and holds one GUID-named .moddef per model.
                                        archive.CreateEntryFromFile(fileName, Path.GetFileName(fileName));
                                        exportCount++;
                                    }

                                }

                            }

                            break;
                        //***** END MODE ZIPS *****
                        default:
                            //***** MODE DIRECTORY *****
                            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                            folderDialog.Description = "Ordner wählen...";
                            folderDialog.ShowNewFolderButton = true;
                            if ((folderDialog.ShowDialog() == DialogResult.OK) && Directory.Exists(tempPath))
                            {

                                // Each staged file is copied separately. Where the target name
                                // already exists, the user is asked per file, and "No" skips the
                                // file without counting it.
                                foreach (string fileName in Directory.GetFiles(tempPath))
                                {
                                    string name = Path.GetFileName(fileName);
                                    string path = Path.Combine(folderDialog.SelectedPath, name);

                                    DialogResult overwrite = DialogResult.Yes;
                                    if (File.Exists(path))
                                    {
                                        overwrite = MessageBox.Show("Datei: " + name + " existiert bereits.\nSoll die existierende Datei überschrieben werden?", "Überschreiben?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                                    }

                                    if (overwrite == DialogResult.Yes)
                                    {
                                        // Overwrite must be true because the Yes path also covers
                                        // targets that already exist.
                                        File.Copy(fileName, path, true);
                                        exportCount++;
                                    }

                                }
                            }
                            break;
                            //***** END MODE DIRECTORY *****
                    }

                    // The message picks the singular or plural wording from the file count.
                    if (exportCount == 0)
                    {
                        MessageBox.Show("Es wurden keine Modelle exportiert!");
                    }
                    else if (exportCount == 1)
                    {
                        MessageBox.Show("Es wurde " + exportCount.ToString() + " Modell exportiert.");
                    }
                    else
                    {
                        MessageBox.Show("Es wurden " + exportCount.ToString() + " Modelle exportiert.");
                    }


                }
                else
                {
                    // No node passed the mode's filter. The empty staging folder is still deleted
                    // below.
                    MessageBox.Show("Es sind keine Modelle für den ausgewählten Export vorhanden.");
                    evreVo.DebugLog.WriteLogEntry("No Models for selected export available...", evreVo.LogLevel.WARN);
                }

                evreVo.DebugLog.WriteLogEntry(exportCount.ToString() + " SlaveModels exported.");
                // Reached on every path through the outer if, including a cancelled dialog, so the
                // staging folder does not outlive the call.
                Directory.Delete(tempPath, true);

            }
        }

        /// <summary>
        /// Only occupied entries are considered. A used model is imported when no model with its
        /// GUID exists in DMXSlaveList, or when its TimestampModelLastChange is strictly newer. For
        /// example, a list copy changed at T1 and a used copy changed at T2 &gt; T1 is reimported,
        /// while equal timestamps leave the list unchanged.
        /// </summary>
        private void ImportUsedModelsToModelList()
        {
            foreach (cDMXSlave slave in UsedModelList)
            {
                if (slave.isFreeAdress == false)
                {
                    bool importSlave = false;
                    cDMXSlave exisitingModel = DMXSlaveList.Find(x => x.GUID == slave.GUID);
                    if (exisitingModel == null)
                    {
                        importSlave = true;
                    }
                    else if (slave.TimestampModelLastChange > exisitingModel.TimestampModelLastChange)
                    {
                        importSlave = true;
                    }

                    if (importSlave)
                    {
                        //Datei in userModelPath erzeugen und reimportieren ;-)
                        string filePath = Path.Combine(userModelPath, slave.GUIDString + ".moddef");
                        // The model is written under its GUID name into userModelPath and then
                        // read back through the normal file import with OverwriteOlder. The list
                        // is therefore updated the same way a file import would update it, not by
                        // inserting the object directly.
                        ExportDMXSlaveToFile(slave, filePath);
                        ImportDMXSlaveFromFile(filePath, FileOverwriteMode.OverwriteOlder);
                        evreVo.DebugLog.WriteLogEntry("Imported new Model from HardwareConfig: " + slave.Brand + " " + slave.Model + " GUID: " + slave.GUIDString);
                    }
                }
            }
        }


        private void AssignSlaveContextMenuItemClickHandler(object sender, EventArgs e)
        {
            // The three Tags come from the menu levels built in
            // AddAssignementsToContextMenueStrip. The clicked item holds the device number, its
            // owner the group index, and the owner's owner the category index. As named here,
            // submenuCategory holds the device number and submenuSubGroup holds the category
            // index.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

            int submenuCategory = (int)menuItem.Tag;
            int submenuGroup = (int)menuItem.OwnerItem.Tag;
            int submenuSubGroup = (int)menuItem.OwnerItem.OwnerItem.Tag;


            TreeNode selectedNode = tvDMXConfig.SelectedNode;
            if ((selectedNode != null) && (selectedNode.Tag.GetType() == typeof(cDMXSlave)))
            {
                TreeNode parentNode = selectedNode.Parent;
                cDMXSlave slave = (cDMXSlave)selectedNode.Tag;

                // For example, clicking "3: <nicht zugeordnet>" under group 2 of category 1 sets
                // CategoryNo 1, GroupNo 2 and DeviceNo 3.
                slave.CategoryNo = submenuSubGroup;
                slave.GroupNo = submenuGroup;
                slave.DeviceNo = submenuCategory;

                HardwareConfigData.ModelAssignementDefinition.UpdateSlave(slave);
                // Only the siblings under the slave's parent node are renumbered, because only
                // their displayed assignment can change.
                renumberSlaveNodes(ref parentNode);
            }

            // The menu is rebuilt even when no slave was selected. The node click handler is then
            // called with null arguments to refresh the menu state for the current selection.
            AddAssignementsToContextMenueStrip();
            tvDMXConfig_NodeMouseClick(null, null);

        }

        /// <summary>
        /// When turboMode is true, only the definition is changed, and the tree numbering and
        /// assignment menu stay as they were until something else rebuilds them.
        /// AlwaysKeepSlaveInPrograms is passed straight to DeleteSlave.
        /// </summary>
        private void DisassignSlave(TreeNode SelectedNode, bool turboMode = false, bool AlwaysKeepSlaveInPrograms = false)
        {
            if ((SelectedNode != null) && (SelectedNode.Tag.GetType() == typeof(cDMXSlave)))
            {
                TreeNode parentNode = SelectedNode.Parent;
                cDMXSlave slave = (cDMXSlave)SelectedNode.Tag;

                HardwareConfigData.ModelAssignementDefinition.DeleteSlave(ref slave, AlwaysKeepSlaveInPrograms);
                if (!turboMode)
                {
                    renumberSlaveNodes(ref parentNode);

                    AddAssignementsToContextMenueStrip();
                    tvDMXConfig_NodeMouseClick(null, null);
                }
            }
        }

        private void DisassignSlaveContextMenuItemClickHandler(object sender, EventArgs e)
        {
            DisassignSlave(tvDMXConfig.SelectedNode, false, false);
        }

        /// <summary>
        /// Removing the four items by name before adding them again keeps repeated calls from
        /// stacking duplicate entries. Category and group loops start at index 1, so entry 0 of
        /// each list never appears in the menu. Device entries show 1-based numbers.
        /// </summary>
        private void AddAssignementsToContextMenueStrip()
        {
            //Erstmal die alten Zuordnungen löschen...
            contextMenuStripDMXSlave.Items.RemoveByKey("assignSeperatorItem");
            contextMenuStripDMXSlave.Items.RemoveByKey("assignItem");
            contextMenuStripDMXSlave.Items.RemoveByKey("disassignItem");
            contextMenuStripDMXSlave.Items.RemoveByKey("editAssignmentsItem");

            //In ContextMenue kopieren...
            contextMenuStripDMXSlave.Items.Add("-").Name = "assignSeperatorItem";

            // Items.Add with a string returns a ToolStripMenuItem, which derives from
            // ToolStripDropDownItem, so the cast holds. Both assign and disassign entries start
            // disabled here.
            ToolStripDropDownItem assignItem = (ToolStripDropDownItem) contextMenuStripDMXSlave.Items.Add("Zuordnen...");
            assignItem.Name = "assignItem";
            assignItem.Enabled = false;

            ToolStripItem disassignItem = contextMenuStripDMXSlave.Items.Add("Zuordnung aufheben");
            disassignItem.Name = "disassignItem";
            disassignItem.Enabled = false;
            // The handler is attached to a freshly created item on each rebuild. The old item was
            // removed above, so its handler does not pile up on the new one.
            disassignItem.Click += new EventHandler(DisassignSlaveContextMenuItemClickHandler);

            ToolStripDropDownItem editAssignmentsItem = (ToolStripDropDownItem)contextMenuStripDMXSlave.Items.Add("Zuordnungen bearbeiten...");
            editAssignmentsItem.Name = "editAssignmentsItem";
            editAssignmentsItem.Enabled = true;
            editAssignmentsItem.Click += new EventHandler(EditAssignmentsItem_Click);


            toolStripProgressBar1.Minimum = 0;
            toolStripProgressBar1.Maximum = 0;
            toolStripProgressBar1.Value = 0;
            //Progressmax berechnen...
            for (int c = 1; c < HardwareConfigData.ModelAssignementDefinition.Category.Count; c++)
            {
                for (int g = 1; g < HardwareConfigData.ModelAssignementDefinition.Category[c].Group.Count; g++)
                {
                    toolStripProgressBar1.Maximum += HardwareConfigData.ModelAssignementDefinition.Category[c].Group[g].Slave.Count + 1;
                    
                }
             }



            for (int c = 1; c < HardwareConfigData.ModelAssignementDefinition.Category.Count; c++)
            {
                ToolStripDropDownItem assignItemSub1 = (ToolStripDropDownItem) assignItem.DropDownItems.Add(HardwareConfigData.ModelAssignementDefinition.Category[c].Name);
                // The category index stored here is read back in the click handler through
                // OwnerItem.OwnerItem.Tag.
                assignItemSub1.Tag = c;
                assignItemSub1.Name = "category" + c.ToString();

                for (int g = 1; g < HardwareConfigData.ModelAssignementDefinition.Category[c].Group.Count; g++)
                {
                    ToolStripDropDownItem assignItemSub2 = (ToolStripDropDownItem)assignItemSub1.DropDownItems.Add(HardwareConfigData.ModelAssignementDefinition.Category[c].Group[g].Name);
                    assignItemSub2.Tag = g;
                    assignItemSub2.Name = "group" + c.ToString() + "-" + g.ToString();

                    for (int s = 0; s < HardwareConfigData.ModelAssignementDefinition.Category[c].Group[g].Slave.Count; s++)
                    {

                        object slave_obj = HardwareConfigData.ModelAssignementDefinition.Category[c].Group[g].Slave[s];
                        ToolStripDropDownItem assignItemSub3;
                        // An empty slot is a free device number and stays enabled so a slave can
                        // be assigned to it. An occupied slot shows line, address, brand, model
                        // and address count, and is disabled so nothing can be assigned onto it.
                        if (slave_obj == null)
                        {
                            assignItemSub3 = (ToolStripDropDownItem)assignItemSub2.DropDownItems.Add((s + 1).ToString() + ": <nicht zugeordnet>");
                            assignItemSub3.Enabled = true;
                        }
                        else
                        {
                            cDMXSlave slave = (cDMXSlave)slave_obj;
                            // Slot s is expected to hold DeviceNo s+1. A mismatch only shows a
                            // message, and the entry is still added.
                            if (slave.DeviceNo != s+1)
                            {
                                MessageBox.Show("Fehler in AddAssignementsToContextMenueStrip:\r\nslave.DeviceNo = " + slave.DeviceNo + "\r\nk = " + s + "\r\nDie beiden Werte müssten eigentlich gleich sein...", "Unerwarteter Fehler...", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                            assignItemSub3 = (ToolStripDropDownItem)assignItemSub2.DropDownItems.Add(slave.DeviceNo + ": DMX " + slave.DMXLine.ToString() + " Adr. " + slave.StartAdress.ToString() + ": "+ slave.Brand + " " + slave.Model + " [" + slave.AdressCount + "]" );
                            assignItemSub3.Enabled = false;
                        }
                        // The device number is stored as s+1, so it matches the text shown and the
                        // DeviceNo the click handler assigns.
                        assignItemSub3.Tag = s + 1;
                        assignItemSub3.Name = "device" + c.ToString() + "-" + g.ToString() + "-" + (s + 1).ToString();
                        assignItemSub3.Click += new EventHandler(AssignSlaveContextMenuItemClickHandler);

                        toolStripProgressBar1.Value++;
                    }
                    // The extra entry is numbered Count+1 and appends a new device after the last
                    // slot of the group.
                    ToolStripDropDownItem assignItemSub3New = (ToolStripDropDownItem)assignItemSub2.DropDownItems.Add((HardwareConfigData.ModelAssignementDefinition.Category[c].Group[g].Slave.Count + 1).ToString() + ": <Neue Zuordnung>");
                    assignItemSub3New.Enabled = true;
                    assignItemSub3New.Tag = HardwareConfigData.ModelAssignementDefinition.Category[c].Group[g].Slave.Count + 1;
                    assignItemSub3New.Click += new EventHandler(AssignSlaveContextMenuItemClickHandler);
                    toolStripProgressBar1.Value++;

                }
            }

            // Resetting to zero clears the bar once the menu is built.
            toolStripProgressBar1.Value = 0;
        }

        private void EditAssignmentsItem_Click(object sender, EventArgs e)
        {
            showEditAssignementsForm();
        }

        private void zuordnungenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showEditAssignementsForm();
        }

        private void showEditAssignementsForm()
        {
            // The dialog edits a clone, so a cancelled or failed edit leaves the live definition
            // untouched. Only OK installs the clone.
            cModelAssignementDefinitions tempDefinition = HardwareConfigData.ModelAssignementDefinition.Clone();

            // The edit dialog fills changeList, which is applied to the configuration only after
            // OK.
            List<int[]> changeList = new List<int[]>();

            EditAssignementNames assignements = new EditAssignementNames(ref tempDefinition, ref changeList, LockConfig);
            if (assignements.ShowDialog() == DialogResult.OK)
            {
                HardwareConfigData.ModelAssignementDefinition = tempDefinition.Clone();

                // An empty or null change list skips ChangeCategoryGroup. The whole tree is still
                // renumbered and the menu rebuilt, because names and numbering in the new
                // definition may differ.
                if ((changeList != null) && (changeList.Count>0))
                {
                    HardwareConfigData.ChangeCategoryGroup(changeList);
                }

                renumberAllNodes(ref tvDMXConfig);
                AddAssignementsToContextMenueStrip();
            }
        }

        private void dmxConfigTextExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the chosen file name is passed on, not the filter index, so the output format
            // is decided by SaveConfigDMXToTextFile alone.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.AddExtension = true;
            fileDialog.CheckPathExists = true;
            fileDialog.DefaultExt = ".csv";
            fileDialog.OverwritePrompt = true;
            fileDialog.Title = "DMX Konfiguration exportieren...";
            fileDialog.Filter = "Comma Seperated Text (*.csv)|*.csv|Text (*.txt)|*.txt|All Files (*.*)|*.*";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                SaveConfigDMXToTextFile(fileDialog.FileName);
            }
        }


        //***** CHANNEL - TEST *****
        private void lblChannelTest_Click(object sender, EventArgs e)
        {
            handleLblChanngelTestClick();
        }

        private void lblChannelTest_DoubleClick(object sender, EventArgs e)
        {
            handleLblChanngelTestClick();
        }

        private void handleLblChanngelTestClick()
        {
            // Turning the test on sends the slider's current value to the selected channel at
            // once. Turning it off switches off the output on the last line used.
            ChannelTestActive = !ChannelTestActive;
            if (ChannelTestActive)
            {
                lblChannelTest.Text = "CHANNEL\nTEST ON";
                // The timer is enabled in both branches. While the test is off, its tick only
                // restores the default colours.
                tmrChannelTestBlink.Enabled = true;
                lblChannelTest.BackColor = Color.Yellow;
                lblChannelTest.ForeColor = Themes.ContrastColor(lblChannelTest.BackColor);
                // Convert.ToByte throws if the slider value lies outside 0 to 255.
                byte value = Convert.ToByte(tbHardwareTestValue.Value);
                HardwareTestSetValue(value);
            }
            else
            {
                lblChannelTest.Text = "CHANNEL\nTEST OFF";
                tmrChannelTestBlink.Enabled = true;
                lblChannelTest.BackColor = lblChannelTestDefaultBackColor;
                lblChannelTest.ForeColor = lblChannelTestDefaultForeColor;
                dmxOut.HardwareTestDeactivate(LastHardwareTestDMXLine);
            }
        }

        /// <summary>
        /// While the test is active, each tick swaps between yellow and the default colours, so the
        /// label blinks. The timer itself is never stopped here.
        /// </summary>
        private void tmrChannelTestBlink_Tick(object sender, EventArgs e)
        {
            if (ChannelTestActive)
            {
                if (lblChannelTest.BackColor == Color.Yellow)
                {
                    lblChannelTest.BackColor = lblChannelTestDefaultBackColor;
                    lblChannelTest.ForeColor = lblChannelTestDefaultForeColor;
                }
                else
                {
                    lblChannelTest.BackColor = Color.Yellow;
                    lblChannelTest.ForeColor = Themes.ContrastColor(lblChannelTest.BackColor);
                }
            }
            else
            {
                lblChannelTest.BackColor = lblChannelTestDefaultBackColor;
                lblChannelTest.ForeColor = lblChannelTestDefaultForeColor;
            }
        }

        private void tbHardwareTestValue_ValueChanged(object sender, EventArgs e)
        {
            HardwareTestSetValue(Convert.ToByte(tbHardwareTestValue.Value));
        }

        /// <summary>
        /// ValueRightClick is set to the opposite end of the slider. A non-zero value makes a right
        /// click jump to Minimum, and zero makes it jump to Maximum. The check reads the slider,
        /// not the parameter.
        /// </summary>
        private void HardwareTestSetValue(byte value)
        {
            if (tbHardwareTestValue.Value != 0)
            {
                tbHardwareTestValue.ValueRightClick = tbHardwareTestValue.Minimum;
            }
            else
            {
                tbHardwareTestValue.ValueRightClick = tbHardwareTestValue.Maximum;
            }

            if (ChannelTestActive)
            {
                if ((tvDMXConfig.SelectedNode != null) &&
                    (tvDMXConfig.SelectedNode.Tag != null))
                {
                    cDMXSlave slave;
                    cDMXSlave.cFunction function;
                    int functionAdress;
                    // For a function node, the address is found by walking FunctionList from
                    // StartAdress and adding one per function until one matches on Name, Type,
                    // ZeroValue and NumberType. For example, start 10 with the match at index 2
                    // gives 12. Without a match, the address ends at StartAdress plus the list
                    // count.
                    if (tvDMXConfig.SelectedNode.Tag.GetType() == typeof(cDMXSlave.cFunction))
                    {
                        slave = (cDMXSlave)tvDMXConfig.SelectedNode.Parent.Tag;
                        function = (cDMXSlave.cFunction)tvDMXConfig.SelectedNode.Tag;
                        functionAdress = slave.StartAdress;
                        for (int i = 0; i < slave.FunctionList.Count; i++)
                        {
                            if ((slave.FunctionList[i].Name == function.Name) &&
                                (slave.FunctionList[i].Type == function.Type) &&
                                (slave.FunctionList[i].ZeroValue == function.ZeroValue) &&
                                (slave.FunctionList[i].NumberType == function.NumberType)
                                 )
                            {
                                break;
                            }
                            functionAdress++;
                        }
                    }
                    else if (tvDMXConfig.SelectedNode.Tag.GetType() == typeof(cDMXSlave))
                    {
                        slave = (cDMXSlave)tvDMXConfig.SelectedNode.Tag;
                        functionAdress = slave.StartAdress;
                    }
                    else
                    {
                        // Any other node kind switches the test output off and returns without
                        // updating the remembered line and address.
                        dmxOut.HardwareTestDeactivate(LastHardwareTestDMXLine);
                        return;
                    }


                    // The previous channel is switched off only when the line or address changes,
                    // so moving the slider on the same channel just updates the value.
                    if ((slave.DMXLine != LastHardwareTestDMXLine) || (functionAdress != LastHardwareTestFunctionAdress))
                    {
                        dmxOut.HardwareTestDeactivate(LastHardwareTestDMXLine);
                    }
                    dmxOut.HardwareTestActivate(slave.DMXLine, functionAdress, value);

                    // These are remembered so the next change, or switching the test off, can
                    // deactivate the right channel.
                    LastHardwareTestDMXLine = slave.DMXLine;
                    LastHardwareTestFunctionAdress = functionAdress;
                }

            }
        }
        //***** END CHANNEL - TEST *****

        private void cynerelDIPSwitch1_VisibleChanged(object sender, EventArgs e)
        {
            if (cynerelDIPSwitch1.Visible)
            {
                // The info box fills the split container's width minus its own margins, and, when
                // the DIP switch is shown, minus the switch's width and margins as well.
                tbDMXNodeInfo.Width = splitContainer1.Width - cynerelDIPSwitch1.Width - tbDMXNodeInfo.Margin.Left - tbDMXNodeInfo.Margin.Right - cynerelDIPSwitch1.Margin.Left - cynerelDIPSwitch1.Margin.Right;
            }
            else
            {
                tbDMXNodeInfo.Width = splitContainer1.Width - tbDMXNodeInfo.Margin.Left - tbDMXNodeInfo.Margin.Right;
            }
        }

        private void tvUsedModels_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        /// <summary>
        /// item.Tag is the tree node of the slave being moved. The dropdown gets one disabled entry
        /// per DMX line, and each line that has free-address nodes is enabled and filled with
        /// "Adr." entries.
        /// </summary>
        private void SlaveAnAdresseToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            cDMXSlave slave = (cDMXSlave)((TreeNode)item.Tag).Tag;
            List<TreeNode> freeAdresses = SearchFreeAdressNodes(slave.AdressCount, null);

            //Dropdown-Menü erzeugen...
            item.DropDownItems.Clear();
            int lastAdress;
            cDMXLineInfo lastDMXLineInfo;
            TreeNode lastNode;
            ToolStripDropDownItem subitem;

            foreach (TreeNode node in tvDMXConfig.Nodes)
            {
                // Entries are added in node order but later fetched by
                // DropDownItems[InternalDMXLine], so each line's position in tvDMXConfig.Nodes
                // must equal its InternalDMXLine.
                cDMXLineInfo dmxLineInfo = (cDMXLineInfo)node.Tag;
                ToolStripDropDownItem firstsubitem = (ToolStripDropDownItem)item.DropDownItems.Add("DMX " + dmxLineInfo.InternalDMXLine.ToString());
                firstsubitem.Tag = node;
                firstsubitem.Enabled = false;
            }


            lastAdress = 0;
            lastDMXLineInfo = null;
            lastNode = null;
            subitem = null;

            //Nachher sammeln wir die ToolStripItems um die Performance nicht unnötig zu strapazieren (einzelnes Add(...) von vielen Items ist relativ langsam, dann können wir es später als Range adden).
            ToolStripItem[] newToolStripItems = new ToolStripItem[512];
            for (int i = 0; i < newToolStripItems.Length; i++) newToolStripItems[i] = null; //Null initialisieren, da die Längen variabel sind...

            int newToolStripItemsCount = 0;
            foreach (TreeNode node in freeAdresses)
            {
                //Wir sortieren nach DMX-Linie, DMX Adresse (StartAdresse) ist in der Liste jetzt schon sortiert...
                cDMXSlave thisSlave = (cDMXSlave)node.Tag;

                // A new parent node means a new DMX line. The items buffered for the previous line
                // are flushed into its submenu, and the buffer is cleared. On the first node the
                // buffer is empty, so the still-null subitem is not touched.
                if (node.Parent != lastNode)
                {

                    lastNode = node.Parent;
                    List<ToolStripItem> list = new List<ToolStripItem>(512);
                    for (int i = 0; i < newToolStripItems.Length; i++)
                    {
                        if (newToolStripItems[i] == null) break;
                        list.Add(newToolStripItems[i]);

                    }

                    if (list.Count > 0)
                    {
                        subitem.DropDownItems.AddRange(list.ToArray());
                    }

                    lastDMXLineInfo = (cDMXLineInfo)node.Parent.Tag;
                    subitem = (ToolStripDropDownItem) item.DropDownItems[lastDMXLineInfo.InternalDMXLine];
                    subitem.Enabled = true;
                    // Starting one below the first free address keeps a separator from appearing
                    // at the top of each line's submenu.
                    lastAdress = thisSlave.StartAdress  -1;
                    for (int i = 0; i < newToolStripItems.Length; i++)
                    {
                        if (newToolStripItems[i] == null) break;
                        newToolStripItems[i] = null;
                    }
                    newToolStripItemsCount = 0;

                }

                // A gap between addresses inserts a separator. For example, free addresses 1, 2, 3
                // and 10 give Adr. 1, Adr. 2, Adr. 3, a separator, then Adr. 10.
                if (lastAdress + 1 != thisSlave.StartAdress)
                {
                    //Trenner einfügen...
                    newToolStripItems[newToolStripItemsCount] = new ToolStripSeparator();
                    newToolStripItemsCount++;
                }

                lastAdress = thisSlave.StartAdress;
                // The Tag holds the free-address node that MoveSlaveContextMenuItemClickHandler
                // moves the slave to.
                newToolStripItems[newToolStripItemsCount] = new ToolStripMenuItem("Adr. " + thisSlave.StartAdress.ToString()) { Tag = node };
                newToolStripItems[newToolStripItemsCount].Click += new EventHandler(MoveSlaveContextMenuItemClickHandler);
                newToolStripItemsCount++;


            }
            // The last line's buffered items are flushed here, since the loop only flushes on a
            // change of line. With no free addresses the buffer is empty and subitem is not used.
            List<ToolStripItem> list2 = new List<ToolStripItem>(512);
            for (int i = 0; i < newToolStripItems.Length; i++)
            {
                if (newToolStripItems[i] == null) break;
                list2.Add(newToolStripItems[i]);

            }

            if (list2.Count > 0)
            {
                // Mouse-wheel scrolling for the dropdowns is turned on here and off again when the
                // context menu closes.
                subitem.DropDownItems.AddRange(list2.ToArray());
            }
            //Maus-Wheelhandler in alle DropDown-Menüeinträge einfügen...

            DropDownMenuScrollWheelHandler.Enable(true);




        }

        private void MoveSlaveContextMenuItemClickHandler(object sender, EventArgs e)
        {
            ToolStripMenuItem menuitemClicked = (ToolStripMenuItem)sender;
            // The clicked item's owner is the "DMX n" line entry, and that entry's owner is the
            // menu item that opened the dropdown. That item's Tag is the slave node being moved,
            // while the clicked item's Tag is the target free-address node.
            TreeNode parentNodeOfNewPosition = (TreeNode)menuitemClicked.OwnerItem.OwnerItem.Tag;
            TreeNode newNode = (TreeNode)menuitemClicked.Tag;
            
            MoveSlaveNode(parentNodeOfNewPosition, newNode, false);
            // After the move, the whole tree is renumbered and the used-models list regenerated,
            // because a move can change addresses on more than one line.
            renumberAllNodes(ref tvDMXConfig);
            GenerateUsedModelsList();
        }



        //***** MENÜ - SCROLLWHEEL - HANDLING *****
        private void contextMenuStripDMXSlave_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            DropDownMenuScrollWheelHandler.Enable(false);
        }
        //***** END MENÜ - SCROLLWHEEL - HANDLING *****


        // #################################
        // ***** INTERNE FUNKTIONEN *****
        // #################################

        private DialogResult AskForReplace(cDMXSlave oldSlave, cDMXSlave newSlave, string Caption, string Message)
        {
            // The message lists brand, model, GUID, creation time and last change of both models.
            // Any answer other than "Yes", including closing the box, is returned as No.
            string tempMessage = Message;

            tempMessage += "\n";
            tempMessage += "\nBisheriges Modell:";
            tempMessage += "\n" + oldSlave.Brand + " " + oldSlave.Model;
            tempMessage += "\nGUID: " + oldSlave.GUIDString;
            tempMessage += "\nErstellt: " + oldSlave.TimestampModelCreated_String;
            tempMessage += "\nLetzte Änderung: " + oldSlave.TimestampModelLastChange_String;

            tempMessage += "\n";
            tempMessage += "\nNeues Modell:";
            tempMessage += "\n" + newSlave.Brand + " " + newSlave.Model;
            tempMessage += "\nGUID: " + newSlave.GUIDString;
            tempMessage += "\nErstellt: " + newSlave.TimestampModelCreated_String;
            tempMessage += "\nLetzte Änderung: " + newSlave.TimestampModelLastChange_String;

            MessageBoxEx messageBox = MessageBoxExManager.CreateMessageBox(null);
            messageBox.Caption = Caption;
            messageBox.Text = tempMessage;
            messageBox.AddButtons(MessageBoxButtons.YesNo);
            messageBox.Icon = MessageBoxExIcon.Shield;
            messageBox.AllowSaveResponse = false;
            if (messageBox.Show() == "Yes")
                return DialogResult.Yes;
            else
                return DialogResult.No;
        }









        //***** MODELLEMANAGEMENT *****
        private void tbFilterAllModels_TextChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt from DMXSlaveList on every text change, using a case-insensitive
            // substring match on the display name. An empty filter shows every model, and the
            // result is sorted.
            tvModels.Nodes.Clear();


            for (int x = 0; x < DMXSlaveList.Count; x++)
            {
                string names = GetSlaveDisplayName(DMXSlaveList[x]);
                if (string.IsNullOrEmpty(tbFilterAllModels.Text) || names.ToLower().Contains(tbFilterAllModels.Text.ToLower()))
                {
                    AddDMXSlaveToTreeView(tvModels, DMXSlaveList[x]);
                }
            }

            tvModels.Sort();
        }


        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Clearing the text fires the TextChanged handler, which shows all models again.
            tbFilterAllModels.Text = "";
        }







        private void SetMenuEnables(TreeNode selectedNode)
        {

            // Every entry is disabled first, so a selection that is not a model leaves them all
            // off.
            dublizierenToolStripMenuItem.Enabled = false;
            markiertesModellToolStripMenuItem.Enabled = false;
            bearbeitenToolStripMenuItem.Enabled = false;
            modelLöschenToolStripMenuItem.Enabled = false;

            //Im Adminmodus dürfen auch Buid-in Models exportiert werden...
            buildinModelszipGenerierenToolStripMenuItem.Visible = LicenseInfo.AdminMode;

            if ((selectedNode != null) && (selectedNode.Tag != null))
            {
                //Kopieren und Markiertes Modell im Einzelexport gehen auch bei Buildin ;-)
                if (selectedNode.Tag.GetType() == typeof(cDMXSlave))
                {
                    cDMXSlave slave = (cDMXSlave)selectedNode.Tag;
                    dublizierenToolStripMenuItem.Enabled = true;
                    markiertesModellToolStripMenuItem.Enabled = true;

                    // Duplicate and single export work for every model. Editing is allowed for
                    // user models, or for built-in models in admin mode. Deleting is allowed only
                    // for user models, even in admin mode.
                    if ((!slave.isBuildinModel) || (LicenseInfo.AdminMode))
                    {
                        //Bearbeiten geht nur im AdminModus für Buildin-Models
                        bearbeitenToolStripMenuItem.Enabled = true;
                    }

                    if (!(slave.isBuildinModel))
                    {
                        modelLöschenToolStripMenuItem.Enabled = true;
                    }
                }

            }


        }

    }
}
