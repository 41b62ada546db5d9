/*
 * Edits a DMX configuration held in a WinForms TreeView: each top-level node carries a
 * cDMXLineInfo, and its children carry cDMXSlave tags, one node per free address or one node per
 * placed slave covering AdressCount addresses, with a new line starting as 512 free-address
 * placeholders. Drag-over decides whether a dragged line or slave may land, and drag-drop creates
 * or rebinds lines and moves or copies slaves through MoveSlaveNode. Context-menu items find the
 * node under the point saved when the menu opened, then delete, move or edit it. Moving, deleting
 * and placing a slave each trade one slave node against AdressCount placeholder nodes, so the line
 * keeps covering the same addresses, and the renumber helpers run afterwards. TreeNodesToConfigDMX
 * flattens the finished tree into the configuration list.
 */
namespace EnigmaHardwareConig
{
    using DMXInterface;
    using DMX_Slave;
    using EnigmaHardwareConfig;
    using HardwareConfigData;
    using static TelteTro.iuClassUtils;
    using evreVo;
    using ModelAssignements;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class HardwareConfig : Form
    {
        /// <summary>
        /// Moves or copies DMX slave and all it´s subtages from source- to destNode.
        /// </summary>
        /// <param name="sourceNode"></param>
        /// <param name="destNode"></param>
        /// <param name="copy">true => node will be copied, slave will get new device number</param>
        private TreeNode MoveSlaveNode(TreeNode sourceNode, TreeNode destNode, Boolean copy = false)
        {
            // Returns the node placed in the destination line, or null when the destination is
            // missing, is not a slave node, is not a free address, or lacks enough free
            // placeholders from its position on. Only the null-or-no-tag, not-a-slave and past-512
            // cases write a log entry; the other rejections return null silently.
            cDMXSlave item;
            TreeNode line;
            item = (cDMXSlave)sourceNode.Tag;
            // destNode comes from GetNodeAt at the drop point and is null when the drop lands on
            // empty space.
            if ((destNode != null) && (destNode.Tag != null))
            {
                if (destNode.Tag.GetType() == typeof(cDMXSlave))
                {
                    if (((cDMXSlave)destNode.Tag).isFreeAdress)
                    {
                        //es wird ein Slave nach unten in den freien Raum verschoben
                        if ((destNode.Index + item.AdressCount - 1) <= 512)
                        {
                            // are there enough free adresses starting at destNode?
                            Boolean allok = true;
                            // Checks AdressCount consecutive siblings, starting at destNode
                            // itself. Running past the end of the line, or meeting a placed slave,
                            // rejects the drop. Example: AdressCount 3 at index 10 needs nodes 10,
                            // 11 and 12 to be free placeholders.
                            for (int i = destNode.Index; i <= destNode.Index + item.AdressCount - 1; i++)
                            {
                                line = destNode.Parent;
                                if (i >= line.Nodes.Count)
                                {
                                    allok = false;
                                    break;
                                }
                                else if (!((cDMXSlave)line.Nodes[i].Tag).isFreeAdress)
                                {
                                    allok = false;
                                    break;
                                }
                            }
                            if (allok)
                            {
                                // ok, do the magic
                                line = destNode.Parent;
                                // The inserted node is a TreeNode clone of the source, with its
                                // Tag set to what the slave's Clone returns; the copy branch below
                                // edits that returned slave.
                                var node = (TreeNode)sourceNode.Clone();
                                node.Tag = ((cDMXSlave)sourceNode.Tag).Clone();
                                if (copy)
                                {
                                    // create a node copy; slave will get new device no
                                    var s = (cDMXSlave)node.Tag;
                                    // An assigned slave keeps its category and group and takes the
                                    // device number GetNewDeviceNo returns for them; an unassigned
                                    // slave has its dependencies cleared instead.
                                    if (s.isAssigned)
                                    {
                                        s.DeviceNo = HardwareConfigData.ModelAssignementDefinition.GetNewDeviceNo(s.CategoryNo, s.GroupNo, s.DeviceNo);
                                    }
                                    else
                                    {
                                        s.ClearDepencies();
                                    }
                                    node.Tag = s;
                                }
                                else
                                {
                                    // A move first removes the source and puts AdressCount free
                                    // placeholders at its index, without renumbering and with the
                                    // last argument true. destNode.Index is read only after this,
                                    // so a source earlier in the same line that shifts destNode
                                    // down is accounted for.
                                    DeleteNode(sourceNode, false, true);
                                }
                                // Inserting at destNode's index pushes destNode one place down, so
                                // the placeholders to drop now start directly below the new node.
                                line.Nodes.Insert(destNode.Index, node);
                                // mit dem Löschen des ersten Nodes "rutscht" der nachfolgende Zeile nach
                                // deshalb wird der index nicht weitergesetzt.
                                // The index is taken once: a removed node's Index is not kept
                                // on every platform (Mono gives 0).
                                int freeIndex = destNode.Index;
                                for (int i = 0; i < item.AdressCount; i++)
                                {
                                    // Each Remove makes the next free-address node slide into
                                    // freeIndex, so removing at the same index AdressCount
                                    // times drops exactly the free slots the slave now occupies.
                                    // Example: AdressCount 3 at index 10 removes the nodes that
                                    // were at 10, 11 and 12.
                                    line.Nodes[freeIndex].Remove();
                                }
                                return (node);
                            }
                        }
                        else
                        {
                            DebugLog.WriteLogEntry("Node can not be moved / copied: Not enough free adresses after destNode",
                                LogLevel.ERROR, "MoveSlaveNode");

                        }
                    }
                }
                else
                {
                    DebugLog.WriteLogEntry("Node can not be moved / copied: destNode is not a DMX Slave",
                        LogLevel.ERROR, "MoveSlaveNode");
                }
            }
            else
            {
                DebugLog.WriteLogEntry("Node can not be moved / copied: destNode is null or destNode.Tag is null",
                    LogLevel.ERROR, "MoveSlaveNode");

            }
            // A null result makes tvDMXConfig_DragDrop clear the tree's selection.
            return (null);
        }

        /// <summary>
        /// Ermittelt, ob bereits ein Eintrag mit diesem Gerät / Port in der uebergebenen TreeView existiert
        /// </summary>
        /// <param name="Data">cDMXLineInfo</param>
        /// <param name="tv">TreeView to check</param>
        /// <returns></returns>
        private Boolean IsLineNodeBereitsInTreeView(cDMXLineInfo Data, TreeView tv)
        {
            // Reports true for an interface port already present among the top-level nodes of tv,
            // and also for null or wrongly typed arguments, so callers treat bad input as a
            // duplicate and add nothing. Only Data of exactly cDMXLineInfo passes; a derived type
            // is logged and rejected.
            TreeNode tempLine;
            if (tv == null)
            {
                DebugLog.WriteLogException(new ArgumentNullException("tv", "tv is null"));
                return (true);
            }
            if ((object)Data == null)
            {
                DebugLog.WriteLogException(new ArgumentNullException("Data", "Data is null"));
                return (true);
            }
            else if (Data.GetType() != typeof(cDMXLineInfo))
            {
                DebugLog.WriteLogException(new ArgumentException("Data has invalid type. Must be cDMXLineInfo, and is: "
                    + (Data.GetType().ToString()), "Data"));
                return (true);
            }
            // Interface types not listed in this switch fall out of it and are reported as not
            // present, just like Dummy.
            switch (Data.ParentInterface.Type)
            {
                // Dummy (virtual) lines are never reported as duplicates, so more than one of them
                // can be added.
                case enumInterfaceType.Dummy:
                    break;
                case enumInterfaceType.ENTTEC_DMX_USB_PRO:
                case enumInterfaceType.ART_NET_NODE:
                case enumInterfaceType.ENTTEC_DMX_USB_PRO_Mk2:
                case enumInterfaceType.ENTTEC_COMPATIBLE:
                case enumInterfaceType.SILICONLABS_CP210X:
                case enumInterfaceType.NICOLAUDIE:
                    // The duplicate test compares node names. setNodeParameters gives a scratch
                    // node the name it would give a line built from Data, and that name is matched
                    // against the Name of each top-level node; child nodes are not searched.
                    tempLine = new TreeNode();
                    setNodeParameters(ref tempLine, Data);
                    foreach (TreeNode line in tv.Nodes)
                    {
                        if (line.Name.ToString() == tempLine.Name)
                        {
                            return (true);
                        }
                    }
                    return (false);
            }
            return (false);
        }

        private void tvDMXConfig_DragDrop(object sender, DragEventArgs e)
        {
            // Handles a drop on the DMX tree. A line payload either rebinds the line under the
            // cursor to the dragged port or creates a new line, and a slave payload is moved or
            // copied onto a free address through MoveSlaveNode. After either kind of drop the
            // whole tree is renumbered and the used-models list is rebuilt.
            TreeView tv = (TreeView)sender;
            // The using block holds the HourGlass for the whole handler and disposes it at the
            // end, also when an exception leaves the block.
            using (new HourGlass())
            {
                // The payload is looked up by the full name of the TreeNode type, without
                // conversion, which is the same format tvDMXConfig_DragOver tests.
                if (e.Data.GetDataPresent(typeof(TreeNode).FullName, false))
                {
                    Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                    TreeNode destNode = ((TreeView)sender).GetNodeAt(pt);
                    TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(TreeNode).FullName);
                    if (sourceNode != null)
                    {
                        if (sourceNode.Tag != null)
                        {
                            if (sourceNode.Tag.GetType() == typeof(cDMXLineInfo))
                            {
                                // DMX Interface gezogen
                                cDMXLineInfo tempLine = new cDMXLineInfo();
                                // The new or rebinding line is built from the value Copy returns
                                // for the source tag. The Dummy fields are reset on that value
                                // before the duplicate check.
                                tempLine = (cDMXLineInfo)Copy(sourceNode.Tag);
                                if (tempLine.ParentInterface.Type == enumInterfaceType.Dummy)
                                {
                                    // show debug tile as standard
                                    tempLine.ParentInterface.Description = string.Empty;
                                    tempLine.ParentInterface.ID = 0;
                                    tempLine.ParentInterface.ManufactorStr = string.Empty;
                                    tempLine.ParentInterface.SerialNumber = string.Empty;
                                    tempLine.ParentInterface.WidgetSN = string.Empty;
                                }
                                if (IsLineNodeBereitsInTreeView(tempLine, (TreeView)sender))
                                {
                                    MessageBox.Show("Interface / Port ist bereits vorhanden...", "Hinweis",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                                }
                                else if ((destNode != null) && (destNode.Tag.GetType() == typeof(cDMXLineInfo)))
                                {
                                    // Dropping onto an existing line rebinds it: the port name,
                                    // port number and parent interface of the line under the
                                    // cursor are overwritten with the dragged port, then the
                                    // editor opens. On any result but OK the tag is replaced with
                                    // the backup taken beforehand. A drop onto a slave or onto
                                    // empty space goes to the branch that creates a new line.
                                    cDMXLineInfo oldData = (cDMXLineInfo)destNode.Tag;
                                    cDMXLineInfo backupData = Copy<cDMXLineInfo>(oldData);
                                    oldData.InterfacePortName = tempLine.InterfacePortName;
                                    oldData.InterfacePortNo = tempLine.InterfacePortNo;
                                    oldData.ParentInterface = tempLine.ParentInterface;
                                    tv.CollapseAll();
                                    tv.SelectedNode = destNode;
                                    if (EditLineNode(tv.SelectedNode) != DialogResult.OK)
                                    {
                                        destNode.Tag = backupData;
                                    }
                                }
                                else
                                {
                                    TreeNode DMXLine;
                                    DMXLine = new TreeNode();
                                    // InternalDMXLine is set to the current count of top-level
                                    // nodes, which is the index the new line takes when it is
                                    // appended below the existing ones.
                                    tempLine.InternalDMXLine = tv.Nodes.Count;
                                    DMXLine.Tag = tempLine;
                                    // create virtual slave list
                                    for (int i = 1; i <= 512; i++)
                                    {
                                        // The line starts with 512 free-address placeholders.
                                        // Placing a slave later replaces AdressCount of them with
                                        // a single node.
                                        DMXLine.Nodes.Add(CreateNewEmptySlaveNode());
                                    }

                                    // The clone, not DMXLine itself, is appended and edited, and
                                    // cancelling the editor removes it again.
                                    var node = (TreeNode)DMXLine.Clone();
                                    tv.Nodes.Add(node);
                                    tv.CollapseAll();
                                    if (EditLineNode(node) != DialogResult.OK)
                                    {
                                        tv.Nodes.Remove(node);
                                    }
                                    // Selects the last line, which is the new one or, after a
                                    // cancel, the previous last line, when at least one line is
                                    // left.
                                    if (tv.Nodes.Count > 0)
                                        tv.SelectedNode = tv.Nodes[tv.Nodes.Count - 1];
                                }
                            }
                            else if (sourceNode.Tag.GetType() == typeof(cDMXSlave))
                            {
                                // DMXSlave gezogen
                                Boolean copy = (e.KeyState & 4) == 4; // shift key pressed
                                // copy is read from the Shift bit of KeyState at the moment of the
                                // drop, not from the effect chosen during drag-over.
                                TreeNode node = MoveSlaveNode(sourceNode, destNode, copy);
                                tv.SelectedNode = node;
                            }
                            // Both kinds of drop end with a full renumber and a rebuild of the
                            // used-models list, including a line drop that was rejected as a
                            // duplicate or cancelled in the editor.
                            renumberAllNodes(ref tv);
                            GenerateUsedModelsList();
                        }
                    }
                }
                // Runs for every drop, including payloads that are not tree nodes.
                RefreshSelectedNodeInfo();
            }
        }

        private void tvDMXConfig_DragOver(object sender, DragEventArgs e)
        {
            // Refuses all drops unless dmxConfigBearbeitenToolStripMenuItem is checked. For a line
            // payload, only output or in-or-out ports not yet present are offered as Copy. For a
            // slave payload, the effect comes from the source tree and the Shift key, and is then
            // narrowed to None when the slave does not fit at the cursor.
            if (!(dmxConfigBearbeitenToolStripMenuItem.Checked))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            if (e.Data.GetDataPresent(typeof(TreeNode).FullName, false))
            {
                //Get the tree where the Item was dropped
                Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                //Get the TreeNode that the mouse is hovering over
                TreeNode destNode = ((TreeView)sender).GetNodeAt(pt);
                // sourceNode may come from tvDMXConfig or from tvModels / tvUsedModels; the checks
                // below tell them apart by sourceNode.TreeView.
                TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(TreeNode).FullName);
                if (sourceNode != null)
                {
                    if (sourceNode.Tag != null)
                    {
                        if (sourceNode.Tag.GetType() == typeof(cDMXLineInfo))
                        {
                            cDMXLineInfo Data = (cDMXLineInfo)sourceNode.Tag;
                            // Only output ports and Art-Net ports (in or out) can be dropped as lines.
                            if ((Data.Mode == EPortModes.DMX_OUTPUT) || (Data.Mode == EPortModes.DMX_IN_OR_OUT))
                            {
                                e.Effect = DragDropEffects.Copy;
                                // A port already present among the lines turns the Copy back into
                                // None.
                                if (IsLineNodeBereitsInTreeView(Data, (TreeView)sender))
                                {
                                    e.Effect = DragDropEffects.None;
                                    return;
                                }
                            }
                            else
                            {
                                e.Effect = DragDropEffects.None;
                                return;
                            }
                        }
                        else if (sourceNode.Tag.GetType() == typeof(cDMXSlave))
                        {
                            cDMXSlave Data = (cDMXSlave)sourceNode.Tag;
                            // For a slave coming from any other tree, Effect is not set here.
                            if (sourceNode.TreeView == tvDMXConfig)
                            {
                                if ((e.KeyState & 4) == 4)
                                    // shift key pressed
                                    e.Effect = DragDropEffects.Copy;
                                else
                                    e.Effect = DragDropEffects.Move;
                            }
                            else if ((sourceNode.TreeView == tvModels) || (sourceNode.TreeView == tvUsedModels))
                            {
                                // don´t delete node from treeview models
                                e.Effect = DragDropEffects.Copy;
                            }
                            // A placed slave over empty space, or over a node with no tag, keeps
                            // the effect chosen above. Over a line node it gets None. The
                            // free-room checks run only when the cursor is over a slave node.
                            if (!Data.isFreeAdress)
                            {
                                // it is a slave so far; free adresses can not be moved
                                if (destNode != null)
                                {
                                    if (destNode.Tag != null)
                                    {
                                        if (destNode.Tag.GetType() == typeof(cDMXSlave))
                                        {
                                            cDMXSlave destData = (cDMXSlave)destNode.Tag;
                                            if (destData.isFreeAdress)
                                            {
                                                // dest is freeAdress
                                                if ((destData.StartAdress + Data.AdressCount - 1) <= 512)
                                                {
                                                    // is it possible to place the node here?
                                                    // are sufficient freeAdresses after dest?
                                                    Boolean allok = true;
                                                    // The room test uses StartAdress of the placeholder
                                                    // under the cursor, then walks the AdressCount - 1
                                                    // following siblings with NextNode; each must exist
                                                    // and be a free address. Example: AdressCount 4 over
                                                    // a placeholder at address 509 passes the range test
                                                    // (509 + 3 = 512) and then needs the next three
                                                    // nodes free.
                                                    TreeNode line = destNode;
                                                    for (int i = 0; i < Data.AdressCount - 1; i++)
                                                    {
                                                        line = line.NextNode;
                                                        if (line != null)
                                                        {
                                                            if (((cDMXSlave)line.Tag).isFreeAdress)
                                                            {
                                                                // no problem
                                                            }
                                                            else
                                                            {
                                                                allok = false;
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            allok = false;
                                                            break;
                                                        }
                                                    }
                                                    if (!allok)
                                                    {
                                                        e.Effect = DragDropEffects.None;
                                                        return;
                                                    }
                                                    else
                                                    {
                                                        // When the slave fits, the placeholder under the
                                                        // cursor is selected to mark the drop target, and
                                                        // the effect stays Copy or Move.
                                                        destNode.TreeView.SelectedNode = destNode;
                                                        return;
                                                    }
                                                }
                                                else
                                                {
                                                    e.Effect = DragDropEffects.None;
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                e.Effect = DragDropEffects.None;
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            e.Effect = DragDropEffects.None;
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Dragging a free-address placeholder is refused.
                                e.Effect = DragDropEffects.None;
                                return;
                            }
                        }
                        else if (sourceNode.Tag.GetType() == typeof(cDMXSlave.cFunction))
                        {
                            // Function nodes below a slave cannot be dropped.
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
            }
        }

        private TreeNode CreateNewEmptySlaveNode()
        {
            // Builds one free-address placeholder: a slave with FreeAdressGUID, AdressCount 1 so
            // that it covers a single channel, and assignment 0. setNodeParameters then fills in
            // the node from that slave.
            TreeNode newNode;
            var newSlave = new cDMXSlave()
            {
                GUID = cDMXSlave.FreeAdressGUID,
                AdressCount = 1,
                Brand = "Free Adress",
                Model = "",
                AssignementID = 0
            };
            newNode = new TreeNode();
            setNodeParameters(ref newNode, newSlave);
            return (newNode);
        }

        private List<TreeNode> SearchFreeAdressNodes(int count, TreeNode InclusiveNode = null)
        {
            // Collects, over every line of tvDMXConfig, the first node of each window of count
            // consecutive free addresses. Each search resumes one past the last hit, so windows
            // overlap: with free nodes at 3, 4 and 5 and count 2, nodes 3 and 4 are returned.
            // freeAdressIndex is -1 whenever the do-while ends, so each line's search starts at
            // its first node.
            int freeAdressIndex = -1;
            if (tvDMXConfig == null)
            {
                return new List<TreeNode>();
            }
            List<TreeNode> result = new List<TreeNode>();
            foreach (TreeNode universeLine in tvDMXConfig.Nodes)
            {
                do
                {
                    freeAdressIndex = SearchFreeAdresses(universeLine, freeAdressIndex, count, false);
                    if (freeAdressIndex >= 0) result.Add(universeLine.Nodes[freeAdressIndex]);
                } while (freeAdressIndex >= 0);
            }
            return (result);
        }

        /// <summary>
        /// Searches free adresses in DMX Line
        /// </summary>
        /// <param name="line">TreeNode which describes the dmx line</param>
        /// <param name="startindex">Startindex</param>
        /// <param name="count">How many free adresses are needed</param>
        /// <param name="direction">true = upwards; false = downwards</param>
        /// <returns></returns>
        private int SearchFreeAdresses(TreeNode line, int startindex, int count, Boolean direction)
        {
            // Scans from the neighbour of startindex and counts consecutive free addresses. A
            // placed slave resets the count, and a child whose tag is not a cDMXSlave ends the
            // search with -1. The result is the lowest index of the first run of count free nodes
            // met, so it need not touch startindex. A startindex of -1 searching downwards starts
            // at node 0.
            int freeAdresses = 0;
            // invalid node?
            if (line == null)
            {
                return (-1);
            }
            if (line.Nodes == null)
            {
                return (-1);
            }
            if (direction)
            {
                // Going upwards, the count is reached at the top of the run, which is already its
                // lowest index. Example: startindex 7, node 6 a slave, nodes 5 and 4 free, count
                // 2: node 6 resets the count, and the search returns 4.
                for (int i = startindex - 1; i >= 0; i--)
                {
                    // is there an element with index "i"?
                    if ((i < 0) || (i > line.Nodes.Count - 1) || (line.Nodes[i].Tag.GetType() != typeof(cDMXSlave)))
                    {
                        // no more free space - NOK
                        return (-1);
                    }
                    if (((cDMXSlave)line.Nodes[i].Tag).isFreeAdress)
                    {
                        freeAdresses++;
                        if (freeAdresses == count)
                        {
                            return (i);
                        }
                    }
                    else
                        freeAdresses = 0;
                }
            }
            else
            {
                // Going downwards, i ends on the run's last node, so count - 1 is subtracted.
                // Example: startindex 3, node 4 a slave, nodes 5 and 6 free, count 2 returns 6 - 2
                // + 1 = 5.
                for (int i = startindex + 1; i < line.Nodes.Count; i++)
                {
                    if ((i < 0) || (i > line.Nodes.Count - 1) || (line.Nodes[i].Tag.GetType() != typeof(cDMXSlave)))
                    {
                        return (-1);
                    }
                    if (((cDMXSlave)line.Nodes[i].Tag).isFreeAdress)
                    {
                        freeAdresses++;
                        if (freeAdresses == count)
                        {
                            return (i - count + 1);
                        }
                    }
                    else
                        freeAdresses = 0;
                }
            }
            // -1 is returned when the end is reached without a long enough run, and also for a
            // count of 0 or less, since the counter starts at 1 on the first free node.
            return (-1);
        }

        private void MoveNodeUp(TreeNode node)
        {
            cDMXSlave Data;
            // Moves a placed slave above the nearest run of AdressCount free addresses above it,
            // or swaps a top-level line with the line before it. Free addresses and function nodes
            // are refused with a message. A slave with no room above, or at the top, stays where
            // it is without a message.
            TreeNode parent = node.Parent;
            TreeView tv = node.TreeView;

            if (parent != null)
            {
                // is there a valid node?
                if (node.Tag != null)
                {
                    if (node.Tag.GetType() == typeof(cDMXSlave))
                    {
                        Data = (cDMXSlave)node.Tag;
                        if (!Data.isFreeAdress)
                        {
                            // it is a slave so far; free adresses can not be moved
                            int selectedNode = parent.Nodes.IndexOf(node);
                            // search space to move up.
                            int freeAdress = SearchFreeAdresses(parent, selectedNode, Data.AdressCount, true);

                            // selectedNode 0 has nothing above it, and -1 from the search means no
                            // run of AdressCount free nodes lies above.
                            if (!(selectedNode <= 0) && !(freeAdress == -1))
                            {
                                // space found. Move node
                                if (freeAdress == selectedNode - 1)
                                {
                                    // simple swap (fast)
                                    parent.Nodes.RemoveAt(selectedNode);
                                    // This branch is reached only with AdressCount 1, because an
                                    // upward run completes at selectedNode - 1 only when one free
                                    // node is enough. The placeholder then slides down into the
                                    // slave's old index.
                                    parent.Nodes.Insert(freeAdress, node);
                                }
                                else
                                {
                                    // swap and insert freeAdress nodes
                                    // remove node before inserting other freeAdresses!!!
                                    parent.Nodes.RemoveAt(selectedNode);
                                    // Worked example with AdressCount 2: nodes 4 and 5 free, 6
                                    // slave S, 7 the moved slave. The search returns 4, and after
                                    // the loop and the insert below the nodes read 4 moved slave,
                                    // 5 S, 6 and 7 free. S moves up one place and the four indexes
                                    // stay filled.
                                    for (int i = 0; i < Data.AdressCount; i++)
                                    {
                                        // Removing at freeAdress shifts the slave's old position
                                        // down by one each time, so inserting at selectedNode - 1
                                        // refills the gap; the line stays at the same length.
                                        parent.Nodes.RemoveAt(freeAdress);
                                        parent.Nodes.Insert(selectedNode - 1, CreateNewEmptySlaveNode());
                                    }
                                    parent.Nodes.Insert(freeAdress, node);
                                }
                                // node has been moved
                                tv.SelectedNode = node;
                                tv.Select();
                                // Only the parent line is renumbered, since the slave stays within
                                // it.
                                renumberSlaveNodes(ref parent);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Freie Adressen können nicht verschoben werden...", "Fehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else if (node.Tag.GetType() == typeof(cDMXSlave.cFunction))
                    {
                        MessageBox.Show("Es können nur komplette Slaves verschoben werden.\n\rUm die Kanäle eines Slaves zu ändern, dmuss ein entsprechendes Slave Modell definiert werden!",
                            "Fehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            else if ((tv != null) && (node.TreeView.Nodes.Contains(node)))
            {
                if (node.Tag != null)
                {
                    if (node.Tag.GetType() == typeof(cDMXLineInfo))
                    {
                        // A top-level line swaps with the one before it and the lines are
                        // renumbered; the first line stays put.
                        int selectedNode = tv.Nodes.IndexOf(node);
                        if (selectedNode > 0)
                        {
                            // move node up
                            tv.Nodes.RemoveAt(selectedNode);
                            tv.Nodes.Insert(selectedNode - 1, node);
                            // node has been moved
                            tv.SelectedNode = node;
                            tv.Select();
                            renumberLineNodes(ref tv);
                        }
                    }
                }
            }
        }

        private void MoveNodeDown(TreeNode node)
        {
            cDMXSlave Data;
            // Mirror of MoveNodeUp. A placed slave moves below the nearest run of AdressCount free
            // addresses under it, and a top-level line swaps with the one after it. The last slave
            // or line stays put, and so does a slave with no room below, without a message.
            TreeNode parent = node.Parent;
            TreeView tv = node.TreeView;
            if (parent != null)
            {
                // is there a valid node?
                if (node.Tag != null)
                {
                    if (node.Tag.GetType() == typeof(cDMXSlave))
                    {
                        Data = (cDMXSlave)node.Tag;
                        if (!Data.isFreeAdress)
                        {
                            // it is a slave so far; free adresses can not be moved
                            int selectedNode = parent.Nodes.IndexOf(node);
                            // search space to move down.
                            int freeAdress = SearchFreeAdresses(parent, selectedNode, Data.AdressCount, false);

                            // A slave at the last index has nothing below it, and -1 means no run
                            // of AdressCount free nodes lies below.
                            if (!(selectedNode >= parent.Nodes.Count - 1) && !(freeAdress == -1))
                            {
                                // space found. Move node
                                if (freeAdress == selectedNode + 1)
                                {
                                    // simple swap (fast)
                                    var oldTag = (cDMXSlave)parent.Nodes[selectedNode].Tag;
                                    // The run starts right below the slave. After RemoveAt, its
                                    // first placeholder slides up into selectedNode and the slave
                                    // is inserted after it, so the slave moves down one place.
                                    // oldTag, the slave's own tag, is set again on it. Example:
                                    // slave at 3 with AdressCount 2, free at 4 and 5, gives free
                                    // 3, slave 4, free 5.
                                    parent.Nodes.RemoveAt(selectedNode);
                                    parent.Nodes.Insert(freeAdress, node);
                                    parent.Nodes[freeAdress].Tag = oldTag;
                                }
                                else
                                {
                                    // swap and insert freeAdress nodes
                                    // remove node before inserting other freeAdresses!!!
                                    var oldTag = (cDMXSlave)parent.Nodes[selectedNode].Tag;
                                    parent.Nodes.RemoveAt(selectedNode);
                                    // freeAdress is lowered by one because removing the slave
                                    // above the run has shifted the run up one place.
                                    freeAdress--;
                                    // Each pass removes the run's top placeholder and inserts a
                                    // fresh one at selectedNode, above what lies between, which
                                    // pushes the rest back down by one; freeAdress++ follows that
                                    // shift. Example with AdressCount 2: slave at 3, slave S at 4,
                                    // free at 5 and 6. The search returns 5, and the nodes end as
                                    // 3 and 4 free, 5 S, 6 the moved slave.
                                    for (int i = 0; i < Data.AdressCount; i++)
                                    {
                                        parent.Nodes.RemoveAt(freeAdress);
                                        parent.Nodes.Insert(selectedNode, CreateNewEmptySlaveNode());
                                        freeAdress++;
                                    }
                                    parent.Nodes.Insert(freeAdress, node);
                                    parent.Nodes[freeAdress].Tag = oldTag;
                                }
                                // node has been moved
                                tv.SelectedNode = node;
                                tv.Select();
                                renumberSlaveNodes(ref parent);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Freie Adressen können nicht verschoben werden...", "Fehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else if (node.Tag.GetType() == typeof(cDMXSlave.cFunction))
                    {
                        MessageBox.Show("Es können nur komplette Slaves verschoben werden.\n\rUm die Kanäle eines Slaves zu ändern, dmuss ein entsprechendes Slave Modell definiert werden!",
                            "Fehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            else if ((tv != null) && (node.TreeView.Nodes.Contains(node)))
            {
                if (node.Tag != null)
                {
                    if (node.Tag.GetType() == typeof(cDMXLineInfo))
                    {
                        int selectedNode = tv.Nodes.IndexOf(node);
                        if (selectedNode < tv.Nodes.Count - 1)
                        {
                            // move node down
                            tv.Nodes.RemoveAt(selectedNode);
                            tv.Nodes.Insert(selectedNode + 1, node);
                            // node has been moved
                            tv.SelectedNode = node;
                            tv.Select();
                            renumberLineNodes(ref tv);
                        }
                    }
                }
            }
        }

        private void DeleteNode(TreeNode node, Boolean renumber, Boolean AlwaysKeepSlaveInPrograms = false)
        {
            cDMXSlave Data;
            // Removes a placed slave and puts AdressCount free placeholders at its index, or
            // removes a whole top-level line. renumber decides whether the affected line, or the
            // whole tree, is renumbered afterwards. AlwaysKeepSlaveInPrograms is passed on to
            // DisassignSlave for a single slave. Free addresses and function nodes are refused
            // with a message.
            TreeNode parent = node.Parent;
            TreeView tv = node.TreeView;
            if (parent != null)
            {
                // is there a valid node?
                if (node.Tag != null)
                {
                    if (node.Tag.GetType() == typeof(cDMXSlave))
                    {
                        int selectedNode = parent.Nodes.IndexOf(node);
                        Data = (cDMXSlave)node.Tag;
                        if (!Data.isFreeAdress)
                        {
                            // it is a slave so far; free adresses can not be deleted
                            DisassignSlave(node, false, AlwaysKeepSlaveInPrograms);
                            // now delete
                            parent.Nodes.RemoveAt(selectedNode);
                            // Example: deleting a slave with AdressCount 3 at index 10 leaves free
                            // placeholders at 10, 11 and 12 and pushes the following nodes down
                            // two places, so the line again has one node per address that slave
                            // covered.
                            for (int i = 0; i < Data.AdressCount; i++)
                            {
                                parent.Nodes.Insert(selectedNode, CreateNewEmptySlaveNode());
                            }
                            // The node above the deleted slot is selected when there is one. tv
                            // was read before the removal and is used to focus the tree.
                            if ((selectedNode > 0) && (selectedNode < (parent.Nodes.Count)))
                                parent.TreeView.SelectedNode = parent.Nodes[selectedNode - 1];
                            tv.Select();
                            if (renumber)
                            { renumberSlaveNodes(ref parent); }
                        }
                        else
                        {
                            MessageBox.Show("Freie Adressen können nicht gelöscht werden...", "Fehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else if (node.Tag.GetType() == typeof(cDMXSlave.cFunction))
                    {
                        MessageBox.Show("Es können nur komplette Slaves entfernt werden.\n\rUm die Kanäle eines Slaves zu ändern, muss ein entsprechendes Slave Modell definiert werden!",
                            "Fehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            else if ((tv != null) && (node.TreeView.Nodes.Contains(node)))
            {
                if (node.Tag != null)
                {
                    if (node.Tag.GetType() == typeof(cDMXLineInfo))
                    {
                        int selectedNode = tv.Nodes.IndexOf(node);
                        // Scans the line's children up to the first placed slave, or the first
                        // child whose tag is not a cDMXSlave. Children with a null tag are
                        // skipped, and a line with no children counts as all free.
                        bool allFreeAdresses = true;
                        bool atLeastOneNodeIsModel = false;
                        DialogResult result;
                        // if LineNode has any childnodes: Ask user only a single time before deleting
                        for (int i = 0; i < node.Nodes.Count; i++)
                        {
                            if (node.Nodes[i] != null)
                            {
                                if (node.Nodes[i].Tag != null)
                                {
                                    if (node.Nodes[i].Tag.GetType() == typeof(cDMXSlave))
                                    {
                                        if (!(((cDMXSlave)node.Nodes[i].Tag).isFreeAdress))
                                        {
                                            // delete all slaves or not?
                                            allFreeAdresses = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        atLeastOneNodeIsModel = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // A line holding only free addresses is deleted without asking, while a
                        // line with a placed slave asks first, with No as the default button. A
                        // child with a non-slave tag found before any placed slave blocks the
                        // deletion with no message.
                        result = DialogResult.Yes;
                        if (!atLeastOneNodeIsModel && !allFreeAdresses)
                        {
                            result = MessageBox.Show("Achtung! Das ausgewählte DMX Universum enthält noch Geräte!\n" +
                                "Soll das ausgewählte DMX Universum wirklich komplett gelöscht werden?\n" +
                                "Dabei gehen die Geräte, deren Zuordnungen und Programme unwiederruflich verloren!\n\n" +
                                "Ausgewähltes Interface:\n" +
                                tbDMXNodeInfo.Text,
                                "Wirklich löschen?",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button2);
                        }

                        if ((atLeastOneNodeIsModel == false) && (result == DialogResult.Yes))
                        {
                            // before deleting line node, force deletion of any slaves assigned to devices
                            for (int i = 0; i < node.Nodes.Count; i++)
                            {
                                // Every child is passed to DisassignSlave with true before the
                                // line is removed, free placeholders included.
                                DisassignSlave(node.Nodes[i], true, false);
                            }
                            tv.Nodes.RemoveAt(selectedNode);
                            // The line that moved into the old index, if any, is selected.
                            // Deleting the last line selects nothing here.
                            if (tv.GetNodeCount(false) > selectedNode)
                            {
                                tv.SelectedNode = tv.Nodes[selectedNode];
                                tv.Select();
                            }
                            if (renumber)
                            {
                                renumberAllNodes(ref tv);
                            }
                        }
                    }
                }
            }
        }

        private DialogResult EditLineNode(TreeNode node)
        {
            // Opens the line editor for a top-level line node. It passes the tags of all top-level
            // lines in tree order and the index of this node's tag among them, and an OK result
            // renumbers the lines. For a child node, a node outside a tree, or a tag that is not a
            // cDMXLineInfo, it returns None without a dialog, which tvDMXConfig_DragDrop handles
            // like a cancel.
            TreeNode parent = node.Parent;
            TreeView tv = node.TreeView;
            DialogResult res = DialogResult.None;
            if ((parent == null) && (tv != null) && (node.TreeView.Nodes.Contains(node)))
            {
                List<cDMXLineInfo> list = new List<cDMXLineInfo>();
                foreach (TreeNode temp in tv.Nodes)
                {
                    if ((temp.Tag != null) && (temp.Tag.GetType() == typeof(cDMXLineInfo)))
                    {
                        list.Add((cDMXLineInfo)temp.Tag);
                    }
                }
                if ((list.Count > 0) && (node.Tag != null) && (node.Tag.GetType() == typeof(cDMXLineInfo)))
                {
                    int DMXLine = list.IndexOf((cDMXLineInfo)node.Tag);
                    EnigmaHardwareConfig.EditLineNode editor = new EnigmaHardwareConfig.EditLineNode(list, DMXLine);
                    res = editor.ShowDialog();
                    if (res == DialogResult.OK)
                    {
                        renumberLineNodes(ref tv);
                    }
                }
            }
            return (res);
        }

        private void SetNodePanReverse(TreeNode node, Boolean reversePan)
        {
            // Sets ReversePan on a placed slave only when the slave has pan movement. A slave
            // without it, and a free-address placeholder, get false whatever reversePan says.
            // Top-level nodes and function nodes are left alone.
            if (node.Parent != null)
            {
                if (node.Tag != null)
                {
                    if (node.Tag.GetType() == typeof(cDMXSlave))
                    {
                        cDMXSlave Data = (cDMXSlave)node.Tag;
                        if (!Data.isFreeAdress)
                        {
                            if (Data.HasPanMovement)
                            {
                                Data.ReversePan = reversePan;
                            }
                            else
                            {
                                Data.ReversePan = false;
                            }
                        }
                        else
                        {
                            Data.ReversePan = false;
                        }
                    }
                }
            }
        }

        private void SetNodeTiltReverse(TreeNode node, Boolean reverseTilt)
        {
            // Same rule as SetNodePanReverse, applied to ReverseTilt and tilt movement.
            if (node.Parent != null)
            {
                if (node.Tag != null)
                {
                    if (node.Tag.GetType() == typeof(cDMXSlave))
                    {
                        cDMXSlave Data = (cDMXSlave)node.Tag;
                        if (!Data.isFreeAdress)
                        {
                            if (Data.HasTiltMovement)
                            {
                                Data.ReverseTilt = reverseTilt;
                            }
                            else
                            {
                                Data.ReverseTilt = false;
                            }
                        }
                        else
                        {
                            Data.ReverseTilt = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// MousePosition is in screen coordinates. The click handlers below convert it with
        /// tvDMXConfig.PointToClient, so they act on the node under the cursor when the menu
        /// opened, not on the point where the menu item is clicked.
        /// </summary>
        private void contextMenuStripDMXConfig_Opening(object sender, CancelEventArgs e)
        {
            // save this point (needed by events from contextMenuStripDMXConfig)
            ((ContextMenuStrip)sender).Tag = MousePosition;
        }

        private void löschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // find node by current mousepointer position
            Point pt;
            TreeNode node;
            // GetCurrentParent returns the strip whose Tag holds the point saved in
            // contextMenuStripDMXConfig_Opening. A click that started over empty space finds no
            // node and does nothing. DeleteNode is asked to renumber here.
            pt = tvDMXConfig.PointToClient((Point)((ToolStripMenuItem)sender).GetCurrentParent().Tag);
            node = tvDMXConfig.GetNodeAt(pt);
            if (node != null)
            {
                // at least found a valid node
                DeleteNode(node, true);
            }
        }

        private void nachObenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // find node by current mousepointer position
            Point pt;
            TreeNode node;
            pt = tvDMXConfig.PointToClient((Point)((ToolStripMenuItem)sender).GetCurrentParent().Tag);
            // Same lookup as in löschenToolStripMenuItem_Click, followed by a move upwards.
            node = tvDMXConfig.GetNodeAt(pt);
            if (node != null)
            {
                // at least found a valid node
                MoveNodeUp(node);
            }
        }

        private void nachUntenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // find node by current mousepointer position
            Point pt;
            TreeNode node;
            pt = tvDMXConfig.PointToClient((Point)((ToolStripMenuItem)sender).GetCurrentParent().Tag);
            // Same lookup as in löschenToolStripMenuItem_Click, followed by a move downwards.
            node = tvDMXConfig.GetNodeAt(pt);
            if (node != null)
            {
                // at least found a valid node
                MoveNodeDown(node);
            }
        }

        private void LineBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // find node by current mousepointer position
            Point pt;
            TreeNode node;
            pt = tvDMXConfig.PointToClient((Point)((ToolStripMenuItem)sender).GetCurrentParent().Tag);
            // Same lookup as in löschenToolStripMenuItem_Click. The editor's result is ignored
            // here, and a child node opens nothing.
            node = tvDMXConfig.GetNodeAt(pt);
            if (node != null)
            {
                // at least found a valid node
                EditLineNode(node);
            }
        }

        private void TreeNodesToConfigDMX(TreeView tv, ref List<cConfigDMXLine> config)
        {
            // Rebuilds config from the tree. The caller's list is cleared, then each top-level
            // node becomes a cConfigDMXLine holding its slave children, and each slave holds its
            // function grandchildren, all in tree order. Lines and functions record name, text,
            // bold and colour; slaves record name, text and tag; functions carry no tag.
            config.Clear();
            foreach (TreeNode DMXLine in tv.Nodes)
            {
                cConfigDMXLine ConfigLine = new cConfigDMXLine();
                ConfigLine.name = DMXLine.Name;
                ConfigLine.text = DMXLine.Text;
                ConfigLine.tag = (cDMXLineInfo)DMXLine.Tag;
                // A node with no NodeFont of its own uses the tree's font, and is stored as not
                // bold.
                if (DMXLine.NodeFont != null)
                {
                    ConfigLine.bold = DMXLine.NodeFont.Bold;
                }
                else
                {
                    ConfigLine.bold = false;
                }
                ConfigLine.foreColor = DMXLine.ForeColor;
                for (int i = 0; i < DMXLine.Nodes.Count; i++)
                {
                    cConfigDMXSlave ConfigSlave = new cConfigDMXSlave();
                    ConfigSlave.name = DMXLine.Nodes[i].Name;
                    ConfigSlave.text = DMXLine.Nodes[i].Text;
                    // Every child of a line must carry a cDMXSlave tag, as placeholders and placed
                    // slaves do, or this cast throws.
                    ConfigSlave.tag = (cDMXSlave)DMXLine.Nodes[i].Tag;
                    ConfigLine.slave.Add(ConfigSlave);
                    for (int j = 0; j < DMXLine.Nodes[i].Nodes.Count; j++)
                    {
                        cConfigDMXSlaveFunction ConfigSlaveFunction = new cConfigDMXSlaveFunction();
                        {
                            ConfigSlaveFunction.name = DMXLine.Nodes[i].Nodes[j].Name;
                            ConfigSlaveFunction.text = DMXLine.Nodes[i].Nodes[j].Text;
                            if (DMXLine.Nodes[i].Nodes[j].NodeFont != null)
                            {
                                ConfigSlaveFunction.bold = DMXLine.Nodes[i].Nodes[j].NodeFont.Bold;
                            }
                            else
                            {
                                ConfigSlaveFunction.bold = false;
                            }
                            ConfigSlaveFunction.foreColor = DMXLine.Nodes[i].Nodes[j].ForeColor;
                        }
                        ConfigSlave.function.Add(ConfigSlaveFunction);
                    }
                }
                config.Add(ConfigLine);
            }
        }
    }
}
