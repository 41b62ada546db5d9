/*
 * Shows and edits the form's DMX configuration tree and its model library. When a tree node is
 * clicked or selected, GenerateDMXNodeInfo builds a German description of the slave, DMX line or
 * slave function held in the node's Tag. As a side effect it sets the enabled and checked state of
 * the slave context menu and the DIP-switch control to match that node. Keyboard shortcuts and
 * menu handlers move, delete, copy and renumber slave nodes, and setConfigLockState switches every
 * editing control at once from a single flag. The model handlers create, edit, duplicate, import
 * and delete model definitions, keeping DMXSlaveList, the tvModels tree and the GUID-named .moddef
 * files in userModelPath in step, and they reload the DMX tree from HardwareConfigData when
 * UpdateAllSlaves reports changed slaves.
 */
using DMXInterface;
using DMX_Slave;
using ArtNET;
using HardwareConfigData;
using EnigmaHardwareConfig;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using JalnoVia;
using EnigmaGUI;
using static TelteTro.iuClassUtils;
using evreVo;
using FileUtils;
using System.IO.Compression;

namespace EnigmaHardwareConig
{
    public partial class HardwareConfig : Form
    {
        /// <summary>
        /// Returns the info text for a node and brings the slave menu items and DIP switch in line
        /// with that node; callers put the text into tbDMXNodeInfo and the node tooltip. The branch
        /// is chosen by the exact runtime type of Tag, so any other type, including a subclass,
        /// falls through to the empty result at the end.
        /// </summary>
        private string GenerateDMXNodeInfo(TreeNode node)
        {
            if (node != null)
            {
                // Tag is read with GetType directly, so every node passed in must carry a non-null
                // Tag.
                if (node.Tag.GetType() == typeof(cDMXSlave))
                {
                    cDMXSlave s = (cDMXSlave)node.Tag;
                    // A free-address entry is not a real fixture, so the address menu item is
                    // disabled and its Tag cleared; for a real slave the item carries the tree
                    // node in its Tag.
                    if (s.isFreeAdress)
                    {
                        SlaveAnAdresseToolStripMenuItem.Enabled = false;
                        SlaveAnAdresseToolStripMenuItem.Tag = null;
                    }
                    else
                    {
                        SlaveAnAdresseToolStripMenuItem.Enabled = true;
                        SlaveAnAdresseToolStripMenuItem.Tag = node;
                    }
                    // The assign and disassign items are found by name; IndexOfKey returns -1 for
                    // a missing key, and the range check skips all assignment handling in that
                    // case.
                    int i = contextMenuStripDMXSlave.Items.IndexOfKey("assignItem");
                    int j = contextMenuStripDMXSlave.Items.IndexOfKey("disassignItem");
                    if ((i >= 0) && (i < contextMenuStripDMXSlave.Items.Count) && (j >= 0) && (j < contextMenuStripDMXSlave.Items.Count))
                    {
                        // AssignementID 0 means the slave is unassigned, so only "assign" is
                        // offered; any other value offers only "disassign".
                        if (s.AssignementID == 0)
                        {
                            contextMenuStripDMXSlave.Items[i].Enabled = true;
                            contextMenuStripDMXSlave.Items[j].Enabled = false;
                        }
                        else
                        {
                            contextMenuStripDMXSlave.Items[i].Enabled = false;
                            contextMenuStripDMXSlave.Items[j].Enabled = true;
                        }
                        // Free-address entries override the choice above and disable both items,
                        // and their category and group submenus are left as they were.
                        if (s.isFreeAdress)
                        {
                            contextMenuStripDMXSlave.Items[i].Enabled = false;
                            contextMenuStripDMXSlave.Items[j].Enabled = false;
                        }
                        else
                        {
                            ToolStripItem[] tsi;
                            // Both loops start at index 1, so category 0 and group 0 never get a
                            // menu item updated. A group item is enabled when the group already
                            // holds this slave's model GUID or has no slaves yet, and a category
                            // is enabled if any of its groups is. Example: category 2 with group 1
                            // used by another model and group 2 empty gives "group2-1" disabled,
                            // "group2-2" enabled and "category2" enabled.
                            for (int cat = 1; cat < HardwareConfigData.ModelAssignementDefinition.Category.Count; cat++)
                            {
                                bool cattest = false;
                                for (int grp = 1; grp < HardwareConfigData.ModelAssignementDefinition.Category[cat].Group.Count; grp++)
                                {
                                    // Find searches nested submenus as well; a name with no
                                    // matching item returns an empty array, which the Length
                                    // checks skip.
                                    tsi = contextMenuStripDMXSlave.Items.Find("group" + cat.ToString() + "-" + grp.ToString(), true);
                                    if ((HardwareConfigData.ModelAssignementDefinition.Category[cat].Group[grp].ModelGUID == s.GUID) || !HardwareConfigData.ModelAssignementDefinition.Category[cat].Group[grp].hasSlaves)
                                    {
                                        if (tsi.Length > 0)
                                        {
                                            tsi[0].Enabled = true;
                                        }
                                        cattest = true;
                                    }
                                    else
                                    {
                                        if (tsi.Length > 0)
                                        {
                                            tsi[0].Enabled = false;
                                        }
                                    }
                                }
                                tsi = contextMenuStripDMXSlave.Items.Find("category" + cat.ToString(), true);
                                if (tsi.Length > 0)
                                {
                                    tsi[0].Enabled = cattest;
                                }
                            }
                        }
                    }
                    // Reverse options exist only for fixtures with pan or tilt movement; otherwise
                    // they are cleared as well as disabled, so a previously selected slave's check
                    // mark does not carry over.
                    if (s.HasPanMovement)
                    {
                        SlaveReversePanToolStripMenuItem.Checked = s.ReversePan;
                        SlaveReversePanToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        SlaveReversePanToolStripMenuItem.Checked = false;
                        SlaveReversePanToolStripMenuItem.Enabled = false;
                    }
                    if (s.HasTiltMovement)
                    {
                        SlaveReverseTiltToolStripMenuItem.Checked = s.ReverseTilt;
                        SlaveReverseTiltToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        SlaveReverseTiltToolStripMenuItem.Checked = false;
                        SlaveReverseTiltToolStripMenuItem.Enabled = false;
                    }
                    cynerelDIPSwitch1.Visible = true;
                    cynerelDIPSwitch1.Value = s.StartAdress;
                    string Result = @"Hersteller: " + s.Brand + "\r\n" + @"Model:      " + s.Model + "\r\n";
                    // The address line shows the range the slave occupies. Example: StartAdress 10
                    // with AdressCount 4 gives "10...13", a count of 1 gives just "10", and a
                    // count below 1 is flagged as invalid.
                    if (s.AdressCount < 1)
                    {
                        Result += @"Adresse:    " + s.StartAdress.ToString() + " UNGÜLTIG! Anzahl Adressen < 1!!!" + "\r\n";
                    }
                    else if (s.AdressCount == 1)
                    {
                        Result += @"Adresse:    " + s.StartAdress.ToString() + "\r\n";
                    }
                    else
                    {
                        Result += @"Adresse:    " + s.StartAdress.ToString() + "..." + (s.StartAdress + s.AdressCount - 1).ToString() + "\r\n";
                    }
                    // Category and group names come from the assignment definition, with the raw
                    // numbers in brackets after them.
                    Result += @"Kategorie:  " + HardwareConfigData.ModelAssignementDefinition.GetCategoryText(s.CategoryNo) + " [" + s.CategoryNo.ToString() + "]" + "\r\n" +
                        @"Gruppe:     " + HardwareConfigData.ModelAssignementDefinition.GetGroupText(s.CategoryNo, s.GroupNo) + " [" + s.GroupNo.ToString() + "]" + "\r\n" +
                        @"Gerät:      " + s.DeviceNo.ToString() + "\r\n";
                    Result += @"GUID:" + "\r\n" + s.GUIDString + "\r\n";
                    Result += @"Model Created:" + "\r\n" + s.TimestampModelCreated_String + "\r\n";
                    Result += @"Model Modified:" + "\r\n" + s.TimestampModelLastChange_String;
                    return Result;
                }
                else if (node.Tag.GetType() == typeof(cDMXLineInfo))
                {
                    // A DMX line has no start address, so the DIP switch is hidden.
                    cynerelDIPSwitch1.Visible = false;
                    cDMXLineInfo di = (cDMXLineInfo)node.Tag;
                    string Result;
                    // Art-Net nodes are described by their network address for this port, while
                    // other interfaces show serial number and port count; PortInfo is indexed by
                    // InterfacePortNo in both branches.
                    if (di.ParentInterface.Type == enumInterfaceType.ART_NET_NODE)
                    {
                        Result = @"Hersteller:     " + di.ParentInterface.WidgetBrand + "\r\n" +
                            @"Produkt:        " + di.ParentInterface.TypeStr + "\r\n" +
                            @"Kurzname:       " + di.ParentInterface.WidgetType + "\r\n" +
                            @"ArtNet Adresse: " + di.ParentInterface.PortInfo[di.InterfacePortNo].ArtNetAddress + "\r\n" +
                            @"Interner DMX:   " + di.InternalDMXLineName + " (" + di.InternalDMXLine.ToString() + ")" + "\r\n";
                        // FixedIPs may be null, in which case no IP lines are added; otherwise
                        // each entry is listed with its index.
                        if (di.ParentInterface.PortInfo[di.InterfacePortNo].ArtNetAddress.FixedIPs != null)
                        {
                            for (int i = 0; i < di.ParentInterface.PortInfo[di.InterfacePortNo].ArtNetAddress.FixedIPs.Count; i++)
                            {
                                Result += "Fixed IP[" + i.ToString() + "]: " + di.ParentInterface.PortInfo[di.InterfacePortNo].ArtNetAddress.FixedIPs[i].ToString() + "\r\n";
                            }
                        }
                    }
                    else
                    {
                        Result = @"Hersteller:   " + di.ParentInterface.WidgetBrand + "\r\n" +
                        @"Typ:          " + di.ParentInterface.WidgetType + "\r\n" +
                        @"Anzahl Ports: " + di.ParentInterface.PortInfo.Count.ToString() + "\r\n" +
                        @"Seriennummer: " + di.ParentInterface.WidgetSN + "\r\n" +
                        @"Port Name:    " + di.InterfacePortName + " (" + di.InterfacePortNo.ToString() + ")" + "\r\n" +
                        @"Interner DMX: " + di.InternalDMXLineName + " (" + di.InternalDMXLine.ToString() + ")" + "\r\n";
                    }
                    return Result;
                }
                else if (node.Tag.GetType() == typeof(cDMXSlave.cFunction))
                {
                    // Function nodes are children of a slave node, so the slave comes from the
                    // parent's Tag, and the function is picked by the node's position, which means
                    // the tree order must match FunctionList.
                    cDMXSlave s = (cDMXSlave)node.Parent.Tag;
                    cynerelDIPSwitch1.Visible = true;
                    cynerelDIPSwitch1.Value = s.StartAdress;
                    int func = node.Index;
                    // A position outside FunctionList is logged as an error and produces an empty
                    // info text.
                    if ((func < 0) || (func >= s.FunctionList.Count))
                    {
                        DebugLog.WriteLogEntry("Index of slave function does not exist in slave's FunctionList. FunctionIndex = " + func.ToString() +
                            " Slave = " + s.Brand + " " + s.Model + " " + s.GUIDString, LogLevel.ERROR);
                        return string.Empty;
                    }
                    cDMXSlave.cFunction sf = s.FunctionList[func];
                    // Each function occupies one channel after the start address. Example:
                    // StartAdress 10 and function index 2 give address 12.
                    int adress = s.StartAdress + func;
                    string Result = @"Funktion:     " + sf.Name + "\r\n" +
                        @"Typ:          " + sf.Type.ToString() + "\r\n" +
                        @"Adresse:      " + adress.ToString() + "\r\n" +
                        @"Werteformat:  " + sf.NumberType.ToString() + "\r\n" +
                        @"Default-Wert: " + sf.ZeroValue.ToString() + "\r\n";
                    // Variable fixed values are shown as a range and the others as a single value,
                    // each padded to three characters, for example "    0.. 15: text" and "  255:
                    // text".
                    if ((sf.FixedValueList != null) && (sf.FixedValueList.Count > 0))
                    {
                        Result += @"Festwerte:    " + "\r\n";
                        for (int i = 0; i < sf.FixedValueList.Count; i++)
                        {
                            if (sf.FixedValueList[i].isVariable)
                            {
                                Result += "   " + sf.FixedValueList[i].Min.ToString().PadLeft(3) + ".." + sf.FixedValueList[i].Max.ToString().PadLeft(3) + ": " + sf.FixedValueList[i].Text + "\r\n";
                            }
                            else
                            {

                                Result += "   " + sf.FixedValueList[i].Value.ToString().PadLeft(3) + ": " + sf.FixedValueList[i].Text + "\r\n";
                            }
                        }
                    }

                    return Result;
                }
            }
            // Reached for a null node or an unrecognised Tag type: the DIP switch is hidden and
            // the text is empty.
            cynerelDIPSwitch1.Visible = false;
            return "";
        }
        /// <summary>
        /// Also used to refresh the info without a real click: null arguments are replaced by a
        /// synthetic left click on the current selection. Setting SelectedNode first means a click
        /// with any button also selects the node.
        /// </summary>
        private void tvDMXConfig_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNodeMouseClickEventArgs ne;
            if (e == null || e.Node == null)
            {
                ne = new TreeNodeMouseClickEventArgs((TreeNode)tvDMXConfig.SelectedNode, MouseButtons.Left, 1, 0, 0);
            }
            else
            {
                ne = e;
            }
            tvDMXConfig.SelectedNode = ne.Node;
            // The chained assignment puts the same text into the info box and the node's tooltip.
            ne.Node.ToolTipText = tbDMXNodeInfo.Text = GenerateDMXNodeInfo(ne.Node);
        }
        /// <summary>
        /// One flag drives every editing control: locked shows the lock picture, disables the move
        /// and delete buttons, both context menus and their items, and greys the tree with the
        /// parent's background; unlocked restores the theme button colour. The edit menu check is
        /// always the inverse of locked.
        /// </summary>
        private void setConfigLockState(bool locked)
        {
            if (locked)
            {
                DebugLog.WriteLogEntry("Locking Hardware Config...", LogLevel.DEBUG);
            }
            else
            {
                DebugLog.WriteLogEntry("Unlocking Hardware Config...", LogLevel.DEBUG);
            }
            dmxConfigBearbeitenToolStripMenuItem.Checked = !locked;
            pictureBoxLock.Visible = locked;
            btnDMXConfigUP.Enabled = !locked;
            btnDMXConfigDOWN.Enabled = !locked;
            btnDMXConfigDELETE.Enabled = !locked;
            contextMenuStripDMXLine.Enabled = !locked;
            LineLöschenToolStripMenuItem.Enabled = !locked;
            LineNachObenToolStripMenuItem.Enabled = !locked;
            LineNachUntenToolStripMenuItem.Enabled = !locked;
            LineBearbeitenToolStripMenuItem.Enabled = !locked;
            contextMenuStripDMXSlave.Enabled = !locked;
            SlaveLöschenToolStripMenuItem.Enabled = !locked;
            SlaveNachObenToolStripMenuItem.Enabled = !locked;
            SlaveNachUntenToolStripMenuItem.Enabled = !locked;
            SlaveKopierenToolStripMenuItem.Enabled = !locked;
            dmxConfigReorganisierenToolStripMenuItem.Enabled = !locked;
            if (!locked)
            {
                tvDMXConfig.BackColor = Themes.GetColor(JalnoVia.ColorType.ButtonBack);
            }
            else
            {
                tvDMXConfig.BackColor = tvDMXConfig.Parent.BackColor;
            }
        }
        private void tvDMXConfig_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift+Up, Shift+Down and Shift+Delete are the keyboard forms of the move and delete
            // menu items, and each acts only when a node is selected.
            if ((e.Shift) && (e.KeyCode == Keys.Up))
            {
                TreeNode n = ((TreeView)sender).SelectedNode;
                if (n != null)
                {
                    // After moving the node, selection is set to the next sibling of the
                    // now-selected node and focus is returned to the tree.
                    MoveNodeUp(n);
                    ((TreeView)sender).SelectedNode = ((TreeView)sender).SelectedNode.NextNode;
                    ((TreeView)sender).Select();
                }
            }
            if ((e.Shift) && (e.KeyCode == Keys.Down))
            {
                TreeNode n = tvDMXConfig.SelectedNode;
                if (n != null)
                {
                    // After moving down, selection is set to the previous sibling of the
                    // now-selected node and focus is returned to the tree.
                    MoveNodeDown(n);
                    ((TreeView)sender).SelectedNode = ((TreeView)sender).SelectedNode.PrevNode;
                    ((TreeView)sender).Select();
                }
            }
            if ((e.Shift) && (e.KeyCode == Keys.Delete))
            {
                TreeNode n = tvDMXConfig.SelectedNode;
                if (n != null)
                {
                    // Uses the same DeleteNode arguments as the slave context menu's delete item.
                    DeleteNode(n, true, false);
                    ((TreeView)sender).Select();
                }
            }

        }
        private void dmxConfigBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // LockConfig receives the inverse of the item's Checked state as it stands when Click
            // fires.
            LockConfig = !((ToolStripMenuItem)sender).Checked;
        }
        private void SlaveLöschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvDMXConfig.SelectedNode != null)
            {

                // Same delete call as the Shift+Delete shortcut.
                DeleteNode(tvDMXConfig.SelectedNode, true, false);
            }
        }
        private void SlaveNachObenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvDMXConfig.SelectedNode != null)
            {
                MoveNodeUp(tvDMXConfig.SelectedNode);
            }
        }
        private void SlaveNachUntenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvDMXConfig.SelectedNode != null)
            {
                MoveNodeDown(tvDMXConfig.SelectedNode);
            }
        }
        /// <summary>
        /// Copies the selected slave onto the sibling nodes that follow it, one target node per
        /// copy, renumbering the line after each copy.
        /// </summary>
        private void SlaveKopierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = tvDMXConfig.SelectedNode;
            TreeNode parent = node.Parent;
            // A node not found among its parent's children ends the copy before any dialog is
            // shown.
            int srcSlaveIndex = parent.Nodes.IndexOf(node);
            if (srcSlaveIndex == -1)
            {
                return;
            }
            // The entered count must parse as an integer from 1 to 511; anything else shows the
            // same error and copies nothing.
            EnterTextDialog EntDlg = new EnterTextDialog("Slave kopieren...", "Anzahl der Kopien (1..511):", "1", false, false);
            if (EntDlg.ShowDialog() == DialogResult.OK)
            {
                if (int.TryParse(EntDlg.NewText, out int copycount))
                {
                    if ((copycount >= 1) && (copycount <= 511))
                    {
                        TreeNode newSlave = null;
                        int runcount = 0;
                        // BeginUpdate and the EndUpdate below suspend redrawing while many nodes
                        // change, and they are only reached for a valid count.
                        tvDMXConfig.BeginUpdate();
                        // The loop stops at the end of the parent's nodes or at the first copy
                        // that MoveSlaveNode rejects. Example: source at index 5 in a line of 10
                        // nodes with 8 copies requested only reaches targets 6 to 9, so 4 copies
                        // are made and the warning reports it.
                        for (int curAdr = srcSlaveIndex + 1; (curAdr < srcSlaveIndex + 1 + copycount) && (curAdr < parent.Nodes.Count); curAdr++)
                        {
                            newSlave = parent.Nodes[curAdr];
                            TreeNode newNode = MoveSlaveNode(node, newSlave, true);
                            renumberSlaveNodes(ref parent);
                            if (newNode == null)
                            {
                                break;
                            }
                            runcount++;
                        }
                        if (runcount != copycount)
                        {
                            if (runcount <= 0)
                            {
                                MessageBox.Show("Es konnten keine Kopien erzeugt werden.", "Anzahl weicht ab...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                MessageBox.Show("Es konnten nur " + runcount.ToString() + " Kopien erzeugt werden.", "Anzahl weicht ab...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        // Selection moves to the last target node reached, even if the copy onto
                        // it failed.
                        if (newSlave != null)
                        {
                            tvDMXConfig.SelectedNode = newSlave;
                        }
                        // Renumbers every node and rebuilds the used-models list once all copies
                        // are done.
                        renumberAllNodes(ref tvDMXConfig);
                        GenerateUsedModelsList();
                        tvDMXConfig.EndUpdate();
                    }
                    else
                    {
                        MessageBox.Show("Bitte eine Zahl zwischen 1 und 511 eingeben!", "Fehlerhafte Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    MessageBox.Show("Bitte eine Zahl zwischen 1 und 511 eingeben!", "Fehlerhafte Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            // The dialog is disposed whatever the result was.
            EntDlg.Dispose();
        }
        /// <summary>
        /// Rebuilds the info text and tooltip for the current selection, or clears the text when
        /// nothing is selected.
        /// </summary>
        private void RefreshSelectedNodeInfo()
        {
            TreeNode e = tvDMXConfig.SelectedNode;
            if (e != null)
            {
                e.ToolTipText = tbDMXNodeInfo.Text = GenerateDMXNodeInfo(e);
            }
            else
            {
                tbDMXNodeInfo.Text = "";
            }
        }
        private void tvDMXConfig_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RefreshSelectedNodeInfo();
            // After each selection the hardware test value is sent again; Convert.ToByte throws if
            // the control's value lies outside 0..255.
            HardwareTestSetValue(Convert.ToByte(tbHardwareTestValue.Value));
        }
        private void dmxConfigReorganisierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Renumbers all nodes in the DMX tree without other changes.
            renumberAllNodes(ref tvDMXConfig);
        }
        /// <summary>
        /// Imports one or more .moddef files or ZIP archives of them. Path.GetExtension keeps the
        /// file's own casing, so an upper-case extension falls to the unsupported-file message.
        /// </summary>
        private void modelImportierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                CheckFileExists = true,
                DefaultExt = ".moddef",
                Multiselect = true,
                Filter = "Model Definition (*.moddef)|*.moddef|Zipped Model Definition (*.zip)|*.zip|All Files (*.*)|*.*",
                Title = "Import Models..."
            };
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                DebugLog.WriteLogEntry("Manual Import of Models started...", evreVo.LogLevel.DEBUG);
                int ImportCount = 0;
                foreach (string FileAndPath in dlg.FileNames)
                {
                    switch (Path.GetExtension(FileAndPath))
                    {
                        case ".moddef":
                            {
                                DebugLog.WriteLogEntry("Importing Model file: " + FileAndPath, LogLevel.DEBUG);
                                // Only imports that produced a standard result or overwrote an
                                // existing GUID are copied into the user model folder. The file
                                // is named by the model's GUID, as delete looks for it, overwriting
                                // any existing one. ImportCount still counts every attempted file.
                                cDMXSlave importedSlave = ImportDMXSlaveFromFile(FileAndPath, out ImportDMXSlaveOverwriteResult ImportResult);
                                if (ImportResult == ImportDMXSlaveOverwriteResult.NoExistingGUID ||
                                    ImportResult == ImportDMXSlaveOverwriteResult.ExistingGUIDOverwritten)
                                { 
                                    //replace the file only if it is a correct file and set as user model
                                    File.Copy(FileAndPath, Path.Combine(userModelPath, importedSlave.GUIDString + ".moddef"), true);
                                }
                                ImportCount++;
                                break;
                            }
                        case ".zip":
                            {
                                DebugLog.WriteLogEntry("Imorting Model file: " + FileAndPath, LogLevel.DEBUG);
                                // Each archive is extracted into a new randomly named temporary
                                // folder, which is removed again after the import.
                                string tmpPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                                if (Directory.Exists(tmpPath))
                                {
                                    Directory.Delete(tmpPath, true);
                                }
                                Directory.CreateDirectory(tmpPath);
                                DebugLog.WriteLogEntry("Extracting ZIP to temporary path: " + tmpPath, LogLevel.Verbose);
                                using (ZipArchive arch = ZipFile.Open(FileAndPath, ZipArchiveMode.Read))
                                {
                                    foreach (ZipArchiveEntry entry in arch.Entries)
                                    {
                                        // Only .moddef entries are taken, and folder paths inside
                                        // the archive are dropped; ExtractToFile does not
                                        // overwrite, so two entries with the same file name cause
                                        // an exception.
                                        if (Path.GetExtension(entry.FullName) == ".moddef")
                                        {
                                            string NewFile = Path.Combine(tmpPath, Path.GetFileName(entry.FullName));
                                            entry.ExtractToFile(NewFile);
                                            DebugLog.WriteLogEntry("Imorting Model file: " + NewFile, LogLevel.DEBUG);
                                            // Each extracted file goes through the same import and
                                            // copy rule as a single .moddef file.
                                            cDMXSlave importedSlave = ImportDMXSlaveFromFile(NewFile, out ImportDMXSlaveOverwriteResult ImportResult);
                                            if (ImportResult == ImportDMXSlaveOverwriteResult.NoExistingGUID ||
                                                ImportResult == ImportDMXSlaveOverwriteResult.ExistingGUIDOverwritten)
                                            {
                                                //replace the file only if it is a correct file and set as user model
                                                File.Copy(NewFile, Path.Combine(userModelPath, importedSlave.GUIDString + ".moddef"), true);
                                            }
                                            ImportCount++;
                                        }
                                    }
                                }
                                DebugLog.WriteLogEntry("Deleting temporary path...", LogLevel.Verbose);
                                Directory.Delete(tmpPath, true);
                                break;
                            }
                        default:
                            {
                                MessageBox.Show("Unsupported File Extension: " + Path.GetFileName(FileAndPath) + "\nOnly *.moddef an *.zip Files are supported!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                    }

                }
                // The logged count is every .moddef file attempted, whatever its import result.
                DebugLog.WriteLogEntry("Manual Model import finished. " + ImportCount.ToString() + " Models imported...", evreVo.LogLevel.DEBUG);
            }
            // Runs even when the dialog was cancelled; when UpdateAllSlaves reports updated
            // slaves, the DMX tree is reloaded and the used-model lists are rebuilt.
            if (HardwareConfigData.UpdateAllSlaves(DMXSlaveList) > 0)
            {
                LoadConfigDMXToTree(HardwareConfigData);
                GenerateUsedModelsList();
                ImportUsedModelsToModelList();

            }
        }
        /// <summary>
        /// Removes the model from the tree and the in-memory list, and deletes its user file. The
        /// file is located by GUID, the name every user model file is saved under.
        /// </summary>
        private void modelLöschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only when a cDMXSlave model node is selected; anything else shows a notice
            // instead.
            if ((tvModels != null) && (tvModels.SelectedNode != null) && (tvModels.SelectedNode.Tag != null) && tvModels.SelectedNode.Tag.GetType() == typeof(cDMXSlave))
            {
                cDMXSlave slave = (cDMXSlave)tvModels.SelectedNode.Tag;
                if (MessageBox.Show("Folgendes Model wird gelöscht:\n\r\n\r" + slave.Brand + @" " + slave.Model + @" (GUID: " + slave.GUIDString + ")", "Sicher?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {


                    // The model leaves the tree and DMXSlaveList first; a model without a file in
                    // userModelPath is removed only from memory.
                    tvModels.SelectedNode.Remove();
                    DMXSlaveList.Remove(slave);
                    string SlaveFilename = Path.Combine(userModelPath, slave.GUIDString + ".moddef");
                    if (File.Exists(SlaveFilename))
                    {
                        File.Delete(SlaveFilename);
                        DebugLog.WriteLogEntry("User-Model deleted: " + SlaveFilename, LogLevel.DEBUG);
                    }
                }
            }
            else
            {
                MessageBox.Show("Es ist kein Model markiert, das gelöscht werden kann...", "Fehler...", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        private void modelListeDruckenToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Creates a model with a fresh GUID and lets the dialog fill it through the reference. An
        /// AdressCount of 0 after the dialog counts as cancelled, and nothing is saved.
        /// </summary>
        private void modelNeuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cDMXSlave newSlave = new cDMXSlave();
            newSlave.GenerateNewGUID();
            EnigmaHardwareConfig.NewSlaveModel slSlaveModel = new EnigmaHardwareConfig.NewSlaveModel(ref newSlave);
            slSlaveModel.ShowDialog();
            if (newSlave.AdressCount > 0)
            {
                newSlave.SetChangeTimestamp();
                // The model is saved to userModelPath under its GUID before it is merged into
                // DMXSlaveList and added, selected, to the model tree.
                ExportDMXSlaveToFile(newSlave, Path.Combine(userModelPath, newSlave.GUIDString + ".moddef"));
                UpdateDMXSlave(newSlave, ref DMXSlaveList);
                TreeNode node = AddDMXSlaveToTreeView(tvModels, newSlave);
                tvModels.SelectedNode = node;
            }
        }
        private void bearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((tvModels != null) && (tvModels.SelectedNode != null) && (tvModels.SelectedNode.Tag != null) && tvModels.SelectedNode.Tag.GetType() == typeof(cDMXSlave))
            {
                // Editing works on a clone, so a cancelled dialog leaves the original untouched;
                // the GUID is kept, so the saved file replaces the existing user file for that
                // model.
                cDMXSlave newSlave = ((cDMXSlave)tvModels.SelectedNode.Tag).Clone();
                EnigmaHardwareConfig.NewSlaveModel slSlaveModel = new EnigmaHardwareConfig.NewSlaveModel(ref newSlave);
                slSlaveModel.ShowDialog();
                if (newSlave.AdressCount > 0)
                {
                    newSlave.SetChangeTimestamp();
                    ExportDMXSlaveToFile(newSlave, Path.Combine(userModelPath, newSlave.GUIDString + ".moddef"));
                    UpdateDMXSlave(newSlave, ref DMXSlaveList);
                    // The old tree node is swapped for a new one built from the edited model,
                    // which is then selected.
                    tvModels.SelectedNode.Remove();
                    TreeNode node = AddDMXSlaveToTreeView(tvModels, newSlave);
                    tvModels.SelectedNode = node;
                    // Slaves in the configuration that use this model are updated from the list,
                    // and the DMX tree is reloaded when any changed.
                    if (HardwareConfigData.UpdateAllSlaves(DMXSlaveList) > 0)
                    {
                        LoadConfigDMXToTree(HardwareConfigData);
                        GenerateUsedModelsList();
                        ImportUsedModelsToModelList();
                    }
                    // Saving a built-in model places a copy in the user folder, which the warning
                    // points out.
                    if (newSlave.isBuildinModel)
                    {
                        MessageBox.Show("Achtung!\nEs wurden Buildin-Modelle im User-Models Verzeichnis gefunden!\nBitte BuildinModels.zip generieren und in neue Version einbinden!", "BuildinModels.zip generieren!", MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
                    }
                }
            }
        }
        /// <summary>
        /// Duplicating clones the model, clears the built-in flag and assigns a new GUID, so the
        /// copy is saved as a separate user model and leaves the source unchanged.
        /// </summary>
        private void dublizierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((tvModels != null) && (tvModels.SelectedNode != null) && (tvModels.SelectedNode.Tag != null) && tvModels.SelectedNode.Tag.GetType() == typeof(cDMXSlave))
            {
                cDMXSlave newSlave = ((cDMXSlave)tvModels.SelectedNode.Tag).Clone();
                newSlave.isBuildinModel = false;
                newSlave.GenerateNewGUID();
                EnigmaHardwareConfig.NewSlaveModel slSlaveModel = new EnigmaHardwareConfig.NewSlaveModel(ref newSlave);
                slSlaveModel.ShowDialog();
                // As with a new model, an AdressCount of 0 after the dialog discards the
                // duplicate.
                if (newSlave.AdressCount > 0)
                {
                    newSlave.SetChangeTimestamp();
                    ExportDMXSlaveToFile(newSlave, Path.Combine(userModelPath, newSlave.GUIDString + ".moddef"));
                    UpdateDMXSlave(newSlave, ref DMXSlaveList);
                    TreeNode node = AddDMXSlaveToTreeView(tvModels, newSlave);
                    tvModels.SelectedNode = node;
                }
            }
        }
        /// <summary>
        /// The four export items differ only in the ExportModelMode passed: selected model, user
        /// models as ZIP, everything as ZIP, or built-in models as ZIP.
        /// </summary>
        private void markiertesModellToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportModels(ExportModelMode.SelectedModelOnly);
        }
        private void alleUserModelleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportModels(ExportModelMode.UserOnylAsZIP);
        }

        private void komplettBackupAlleAlsZIPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportModels(ExportModelMode.AllAsZIP);
        }

        private void buildinModelszipGenerierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportModels(ExportModelMode.BuildinOnylAsZIP);
        }
    }
}
