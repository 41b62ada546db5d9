/*
 * Shows model assignment definitions as a three-level tree of categories, groups and slave
 * devices, and lets the user rename, add, delete and reorder categories and groups. On Load,
 * DefinitionsToTreeView builds the nodes, skipping index 0 in both lists, and tags each category
 * and group with a fresh Guid whose original numbers go into OldNumberEntries.
 * TreeViewToDefinitions rebuilds the definitions with a reference category and group at index 0
 * and records the new numbers under the same Guids in NewNumberEntries. On OK,
 * GenerateDefinitionChangesList pairs the two lists by Guid into [oldCategory, oldGroup,
 * newCategory, newGroup] entries. A lock flag shows the lock icon and disables the editing
 * controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using ModelAssignements;

namespace EnigmaHardwareConfig
{
    /// <summary>
    /// Dialog zum Festlegen der Assignement-Namen.
    /// </summary>
    public partial class EditAssignementNames : Form
    {
        #region Definition

        #region Outer

        /// <summary>
        /// Definitions handed to the constructor; TreeViewToDefinitions clears and refills its
        /// Category list, and OK (when locked) or Cancel set this field to null.
        /// </summary>
        private cModelAssignementDefinitions ModelAssiDefOuter;
        /// <summary>
        /// Receives the renumbering entries on OK; GenerateDefinitionChangesList clears it first,
        /// so the caller must pass a non-null list.
        /// </summary>
        private List<int[]> DefinitionChangeListOuter;
        private bool lockConfig;
        /// <summary>
        /// The setter calls setConfigLockState only when the value changes. lockConfig starts
        /// false, so the constructor applies the unlocked state itself before assigning LockConfig.
        /// </summary>
        private bool LockConfig
        {
            get { return lockConfig; }
            set
            {
                if (value != lockConfig)
                {
                    lockConfig = value;
                    setConfigLockState(lockConfig);
                }
            }
        }

        #endregion

        #region Intern

        /// <summary>
        /// OldNumberEntries holds the positions at load time and NewNumberEntries the positions
        /// after the latest rebuild; entries in the two lists are matched by Guid.
        /// </summary>
        private readonly List<NumberEntry> OldNumberEntries = new List<NumberEntry>();
        private readonly List<NumberEntry> NewNumberEntries = new List<NumberEntry>();

        /// <summary>
        /// Marks a top-level node as a category loaded from the definitions. Categories added with
        /// btnAddCategory get no tag, so they produce no NumberEntry.
        /// </summary>
        internal class CategoryTag
        {
            internal Guid tmpGuid = Guid.Empty;
        }

        /// <summary>
        /// Marks a group node and carries its program list. Groups added with btnAddGroup keep
        /// tmpGuid as Guid.Empty, which no loaded entry ever uses, so they never pair with an old
        /// entry.
        /// </summary>
        internal class GroupTag
        {
            internal GroupPrograms.cGroupPrograms ProgramList = new GroupPrograms.cGroupPrograms();
            internal Guid tmpGuid = Guid.Empty;
        }

        /// <summary>
        /// Category and group index of one tagged node; group -1 marks a category entry. ToString
        /// gives for example "&lt;guid&gt; Category 2 Group 3", or only the Guid part when both are
        /// -1.
        /// </summary>
        internal class NumberEntry
        {
            public override string ToString()
            {
                string str = guid.ToString();
                if (category >= 0)
                    str += " Category " + category.ToString();
                if (group >= 0)
                    str += " Group " + group.ToString();
                return str;
            }

            internal Guid guid = Guid.Empty;
            internal int category = -1;
            internal int group = -1;
        }

        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// The definitions and change list are stored as fields; the tree itself is filled later in
        /// the Load handler.
        /// </summary>
        public EditAssignementNames(ref cModelAssignementDefinitions data, ref List<int[]> definitionChangesList, bool locked)
        {
            InitializeComponent();
            JalnoVia.Themes.SetControlColor(this, true);
            setConfigLockState(lockConfig);
            ModelAssiDefOuter = data;
            DefinitionChangeListOuter = definitionChangesList;
            LockConfig = locked;
        }

        /// <summary>
        /// Unlocking re-enables only label editing, Add Category and OK; Add Group, Delete, Up and
        /// Down are re-enabled by tvAssignements_AfterSelect depending on the selected node.
        /// </summary>
        private void setConfigLockState(bool locked)
        {
            pictureBoxLock.Visible = locked;
            tvAssignements.LabelEdit = !locked;
            btnAddCategory.Enabled = !locked;
            btnOK.Enabled = !locked;
            if (locked)
            {
                btnAddGroup.Enabled = false;
                btnDelete.Enabled = false;
                btnUP.Enabled = false;
                btnDOWN.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// Wandelt die Definitionen in Nodes um
        /// </summary>
        public void DefinitionsToTreeView(ref TreeView tv, cModelAssignementDefinitions data)
        {
            //TreeView leeren
            tv.Nodes.Clear();
            tv.ShowNodeToolTips = true;
            // Emptied so the entries match only the nodes built here; each call issues new Guids,
            // so old tags from an earlier call no longer pair.
            OldNumberEntries.Clear();
            //Keine Kategorie an stelle 0 nicht bearbeiten
            for (int i = 0; i < data.Category.Count; i++)
            {
                // Index 0 is the reference category that TreeViewToDefinitions puts back on save,
                // so it is never shown. In the same way, groups start at index 1, skipping each
                // category's reference group.
                if (i != 0)
                {
                    //Node für die Kategorie mit Name
                    TreeNode catNode = new TreeNode { Text = data.Category[i].Name };
                    CategoryTag catTag = new CategoryTag { tmpGuid = Guid.NewGuid() };
                    catNode.Tag = catTag; //Category-Tag setzen, dadurch Kategorie erkennbar  
                    OldNumberEntries.Add(new NumberEntry { guid = catTag.tmpGuid, category = i, group = -1 });
                    for (int j = 1; j < data.Category[i].Group.Count; j++)
                    {
                        if (j != 0)
                        {
                            //Node für die Gruppe mit Name
                            TreeNode grpNode = new TreeNode { Text = data.Category[i].Group[j].Name };
                            // The tag stores the result of Clone rather than the definition's own
                            // ProgramList, and the save step clones it again.
                            GroupTag grpTag = new GroupTag { ProgramList = data.Category[i].Group[j].ProgramList.Clone(), tmpGuid = Guid.NewGuid() };
                            grpNode.Tag = grpTag; //Group-Tag setzen, dadurch Gruppe erkennbar
                            OldNumberEntries.Add(new NumberEntry { guid = grpTag.tmpGuid, category = i, group = j });
                            // Tooltip for category 2, group 1 reads like "Light => Front", then
                            // "Category: 2", then "Group: 1", followed by the model GUID line or
                            // the no-model line.
                            string ttText = data.Category[i].Name + " => " + data.Category[i].Group[j].Name + "\r\nCategory: " + i + "\r\nGroup: " + j;
                            if (data.Category[i].Group[j].hasSlaves)
                                ttText += "\r\nModel GUID: " + data.Category[i].Group[j].ModelGUID.ToString("D").ToUpper();
                            else
                                ttText += "\r\nNo Model assigned...";
                            grpNode.ToolTipText = ttText;
                            for (int k = 0; k < data.Category[i].Group[j].Slave.Count; k++)
                            {
                                //Node für das Slave-Device
                                TreeNode slaveNode = new TreeNode();
                                DMX_Slave.cDMXSlave slave = data.Category[i].Group[j].Slave[k];
                                // A null slave is still stored as the tag and shown as "(k+1):
                                // <nicht zugeordnet>", for example "3: <nicht zugeordnet>"; on
                                // save the null tag is cast back to null, so unassigned slots keep
                                // their position.
                                slaveNode.Tag = slave;  //Slave-Tag setzen, dadurch Slave erkennbar
                                if (slave != null)
                                    slaveNode.Text = slave.DeviceNo + ": DMX " + slave.DMXLine + " Adr. " + slave.StartAdress + ": " + slave.Brand + " " + slave.Model + " [" + slave.AdressCount + "]";
                                else
                                    slaveNode.Text = (k + 1) + ": <nicht zugeordnet>";
                                grpNode.Nodes.Add(slaveNode);
                            }
                            catNode.Nodes.Add(grpNode);
                        }
                    }
                    tv.Nodes.Add(catNode);
                }
            }
        }

        /// <summary>
        /// konvertiert die TreeView in die Definitions-Struktur
        /// </summary>
        /// <param name="data"></param>
        public void TreeViewToDefinitions(TreeView tv, ref cModelAssignementDefinitions data)
        {
            // Rebuilds Category from scratch; besides OK, this runs after every label edit, so the
            // definitions and NewNumberEntries always follow the tree.
            data.Category.Clear();
            NewNumberEntries.Clear();
            //Die Referenzkategorie sowie die Reverenz-Gruppe erzeugen
            cModelAssignementDefinitions.cCategory fCat = new cModelAssignementDefinitions.cCategory();
            cModelAssignementDefinitions.cGroup fGrp = new cModelAssignementDefinitions.cGroup();
            //Name der Referenzkategorie und Refrerenzgruppe festlegen
            fCat.Name = "<keine Kategorie>";
            fGrp.Name = "<keine Gruppe>";
            //Referenzgruppe in Kategorie hinzufügen
            fCat.Group.Add(fGrp);
            //Referenzkategorie am Anfang der Definitionsliste einfügen
            data.Category.Add(fCat);
            // Tree node i becomes category i + 1 because the reference category occupies index 0.
            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                //Kategorie mit TreeView-Node-String und Referenzgruppe erzeugen
                cModelAssignementDefinitions.cCategory c = new cModelAssignementDefinitions.cCategory { Name = tv.Nodes[i].Text };
                // The same fGrp instance becomes group 0 of the reference category and of every
                // category built here.
                fGrp.Name = "<keine Gruppe>";
                c.Group.Add(fGrp);

                // Untagged category nodes, created by btnAddCategory, are still written out but
                // get no NumberEntry.
                if (tv.Nodes[i].Tag != null)
                {
                    //Neue Kategorienummer erfassen
                    CategoryTag catTag = (CategoryTag)tv.Nodes[i].Tag;
                    // For example, the third top-level node (i = 2) is recorded as category 3.
                    NewNumberEntries.Add(new NumberEntry { guid = catTag.tmpGuid, category = i + 1, group = -1 });
                }

                for (int j = 0; j < tv.Nodes[i].Nodes.Count; j++)
                {
                    cModelAssignementDefinitions.cGroup g = new cModelAssignementDefinitions.cGroup();

                    //Gruppenname aus TreeView-Node-String
                    if (tv.Nodes[i].Nodes[j].Text != null)
                        g.Name = tv.Nodes[i].Nodes[j].Text;

                    // Groups without a tag get no program list copy and no NumberEntry; groups
                    // made by btnAddGroup do have a tag, with an empty Guid.
                    if (tv.Nodes[i].Nodes[j].Tag != null)
                    {
                        //Neue Gruppennummer erfassen
                        GroupTag grpTag = (GroupTag)tv.Nodes[i].Nodes[j].Tag;
                        g.ProgramList = grpTag.ProgramList.Clone();
                        // Group node j is recorded as group j + 1 because index 0 is the reference
                        // group.
                        NewNumberEntries.Add(new NumberEntry { guid = grpTag.tmpGuid, category = i + 1, group = j + 1 });
                    }

                    for (int k = 0; k < tv.Nodes[i].Nodes[j].Nodes.Count; k++)
                    {
                        // The cast assumes every third-level tag is a cDMXSlave or null; a null
                        // tag adds a null slot.
                        DMX_Slave.cDMXSlave slave = (DMX_Slave.cDMXSlave)tv.Nodes[i].Nodes[j].Nodes[k].Tag;
                        g.Slave.Add(slave);
                    }
                    c.Group.Add(g);
                }
                data.Category.Add(c);
            }
        }

        #region Eventhandler

        private void EditAssignementNames_Load(object sender, EventArgs e)
        {
            // The tree is built from the definitions only after the form loads.
            DefinitionsToTreeView(ref tvAssignements, ModelAssiDefOuter);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Without the write right the dialog stays open and nothing is rebuilt.
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.WRITE_ASSIGNMENT_DEFINITIONS))
            {
                return;
            }

            // When locked, OK closes without setting DialogResult.OK and only nulls the fields.
            if (LockConfig)
            {
                ModelAssiDefOuter = null;
                DefinitionChangeListOuter = null;
            }
            else
            {
                // TreeViewToDefinitions must run first because it fills NewNumberEntries, which
                // the next call compares with OldNumberEntries.
                TreeViewToDefinitions(tvAssignements, ref ModelAssiDefOuter);
                GenerateDefinitionChangesList(OldNumberEntries, NewNumberEntries, ref DefinitionChangeListOuter);
                DialogResult = DialogResult.OK;
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only the fields are set to null; the definitions were already rebuilt by any earlier
            // label edit.
            ModelAssiDefOuter = null;
            DefinitionChangeListOuter = null;
            Close();
        }

        /// <summary>
        /// Erzeugt ein Array mit Kategorienummern, aus denen die Umbenennungen der Kategorien hervorgehen
        /// </summary>
        /// <param name="oldEntries"></param>
        /// <param name="newEntries"></param>
        /// <param name="changes"></param>
        private void GenerateDefinitionChangesList(List<NumberEntry> oldEntries, List<NumberEntry> newEntries, ref List<int[]> changes)
        {
            // A null list makes this return before clearing, so the previous content of changes
            // stays.
            if ((oldEntries == null) || (newEntries == null))
                return;

            // Each old entry yields at most one change. For example, a group at (2,1) now at (3,2)
            // gives {2,1,3,2}, one no longer in the tree gives {2,1,-1,-1}, and an unchanged one
            // gives nothing.
            changes.Clear();
            //Scanning the overall category list
            for (int i = 0; i < oldEntries.Count; i++)
            {
                bool found = false;
                for (int j = 0; j < newEntries.Count; j++)
                    //Is the category guid of old entry equal to the category guid of a new entry?
                    if (newEntries[j].guid == oldEntries[i].guid)
                    {
                        //is the numeric category value diffferent? meaning: was it moved to a new category?
                        if ((newEntries[j].category != oldEntries[i].category) || (newEntries[j].group != oldEntries[i].group))
                        {
                            //generate a new change entity...
                            int[] entry = new int[4];
                            // Old position first, then the new one, so the caller can map old
                            // numbers to new numbers.
                            entry[0] = oldEntries[i].category;
                            entry[1] = oldEntries[i].group;
                            entry[2] = newEntries[j].category;
                            entry[3] = newEntries[j].group;
                            //and store it
                            changes.Add(entry);
                        }
                        found = true;
                        //origin category found, stop loop, continue scanning
                        break;
                    }

                //was it ever been found? No. So it was deleted or moved...
                if (!found)
                {
                    //generate a new change entity
                    int[] entry = new int[4];
                    entry[0] = oldEntries[i].category;
                    entry[1] = oldEntries[i].group;
                    // -1/-1 marks an old category or group with no matching Guid in the rebuilt
                    // tree.
                    entry[2] = -1;
                    entry[3] = -1;
                    //and store it
                    changes.Add(entry);
                    
                }
            }
            //All remaining new entries shall be neglected as they were created new
        }

        #endregion

        #region TreeView-Events

        /// <summary>
        /// Only slave nodes are blocked from renaming; category and group names stay editable.
        /// </summary>
        private void tvAssignements_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if ((e.Node.Tag != null) && (e.Node.Tag.GetType() == typeof(DMX_Slave.cDMXSlave)))
                e.CancelEdit = true;
        }

        private void tvAssignements_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // If the user leaves the placeholder text unchanged (Label null) or types it back in,
            // editing restarts on that node so the placeholder is not kept.
            if (((e.Label == null) && (e.Node.Text == "<Name eingeben>")) || (e.Label == "<Name eingeben>"))
            {
                e.Node.TreeView.SelectedNode = e.Node;
                e.Node.BeginEdit();
            }
            //trigger every time...
            TreeViewToDefinitions(tvAssignements, ref ModelAssiDefOuter);
        }

        /// <summary>
        /// The new category has no tag, so it produces no NumberEntry.
        /// </summary>
        private void btnAddCategory_Click(object sender, EventArgs e)
        {
            TreeNode node = new TreeNode();
            node.Text = "<Name eingeben>";
            tvAssignements.Nodes.Add(node);
            tvAssignements.SelectedNode = node;
            node.BeginEdit();
        }

        private void btnAddGroup_Click(object sender, EventArgs e)
        {
            // Does nothing unless a category (level 0) is selected; SelectedNode is not checked
            // for null here.
            if (tvAssignements.SelectedNode.Level == 0)
            {
                // An empty program list and Guid.Empty mark this as a new group with no old
                // number.
                TreeNode node = new TreeNode { Text = "<Name eingeben>", Tag = new GroupTag { ProgramList = new GroupPrograms.cGroupPrograms() } };
                tvAssignements.SelectedNode.Nodes.Add(node);
                tvAssignements.SelectedNode = node;
                node.BeginEdit();
            }
        }

        private void tvAssignements_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Add Group is enabled only for a selected category while unlocked.
            btnAddGroup.Enabled = ((e.Node.Level == 0) && !LockConfig);
            switch (e.Node.Level)
            {
                case 0:
                    // A category can be deleted only once it has no groups.
                    btnDelete.Enabled = ((e.Node.Nodes.Count == 0) && !LockConfig);
                    break;
                case 1:

                    // A group can be deleted when it has no slave nodes, or when every slave node
                    // has a null tag (no assigned device).
                    if (e.Node.Nodes.Count == 0)
                        btnDelete.Enabled = !LockConfig;
                    else
                    {
                        bool befehlsKettenDevice = true;
                        for (int i = 0; i < e.Node.Nodes.Count; i++)
                            if (e.Node.Nodes[i].Tag != null)
                            {
                                befehlsKettenDevice = false;
                                break;
                            }
                        btnDelete.Enabled = (befehlsKettenDevice && !LockConfig);
                    }
                    break;
                case 2:
                    // Slave nodes (level 2) are never deletable here.
                    btnDelete.Enabled = false;
                    break;
                default:
                    btnDelete.Enabled = false;
                    break;
            }
            // Up and Down apply to categories and groups only, and only while unlocked.
            btnUP.Enabled = ((e.Node.Level <= 1) && !LockConfig);
            btnDOWN.Enabled = ((e.Node.Level <= 1) && !LockConfig);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if ((tvAssignements.SelectedNode != null) && (tvAssignements.SelectedNode.Level <= 1))
            {
                DialogResult res = DialogResult.Yes;
                // Confirmation is asked only when the node has children; an empty node is removed
                // without asking.
                if (tvAssignements.SelectedNode.Nodes.Count != 0)
                    res = MessageBox.Show("Soll die Gruppe wirklich gelöscht werden? Alle Programme der Gruppe werden dabei gelöscht!", "Gruppe löschen?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (res == DialogResult.Yes)
                {
                    // Neighbours are read before Remove; afterwards the previous sibling is
                    // selected, or the parent if there is none.
                    TreeNode res1 = tvAssignements.SelectedNode.PrevNode;
                    TreeNode res2 = tvAssignements.SelectedNode.Parent;
                    tvAssignements.SelectedNode.Remove();
                    if (res1 == null)
                        tvAssignements.SelectedNode = res2;
                    else
                        tvAssignements.SelectedNode = res1;
                    // Focus returns to the tree so the new selection is shown and AfterSelect
                    // updates the buttons.
                    tvAssignements.Select();

                }
            }
        }

        private void btnEXPAND_Click(object sender, EventArgs e)
        {
            tvAssignements.ExpandAll();
        }

        private void btnCOLLAPSE_Click(object sender, EventArgs e)
        {
            tvAssignements.CollapseAll();
        }

        private void btnUP_Click(object sender, EventArgs e)
        {
            // Nothing is moved when no node is selected.
            if (tvAssignements.SelectedNode == null)
                return;
            tvAssignements.SelectedNode.MoveUp();
        }

        private void btnDOWN_Click(object sender, EventArgs e)
        {
            // Nothing is moved when no node is selected.
            if (tvAssignements.SelectedNode == null)
                return;
            tvAssignements.SelectedNode.MoveDown();
        }

        #endregion

        #region Themes-Event

        private void EditAssignementNames_Paint(object sender, PaintEventArgs e)
        {
            // The border is drawn on every paint, and the theme colours come from the constructor.
            JalnoVia.Themes.DrawFormBorder(sender, e.Graphics);
        }

        #endregion

    }
}
