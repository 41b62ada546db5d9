/*
 * A Windows Forms dialog for editing a DMX hardware configuration: it works on a private copy of
 * the configuration object it is given, and it lists DMX interfaces and slave devices in tree
 * views. The constructor clones the configuration by XML-serializing it into hcdOuterStream and
 * deserializing it back. Those serialized bytes then stay in the stream as the baseline that
 * CheckHardwareConfigChanged compares against a fresh serialization. The interface search
 * disconnects the DMX input and output sides, lists the hardware, reconnects whatever was
 * connected before, and rebuilds the interface tree. In the DMX configuration tree, line nodes sit
 * at the top level and slave nodes sit under them; the renumber methods rewrite line numbers and
 * start addresses from the order of the nodes, lines first and then slaves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DMX_Slave;

namespace EnigmaHardwareConig
{
    public partial class HardwareConfig : Form
    {
        /// <summary>
        /// XML bytes of the configuration passed to the constructor. They are both the source of
        /// the clone and the baseline for change detection. The stream stays empty when no
        /// configuration was passed, and it is set to null once the form has closed.
        /// </summary>
        private System.IO.MemoryStream hcdOuterStream = new System.IO.MemoryStream();

        /// <summary>
        /// Colours of lblChannelTest read after the theme colours are applied in the constructor,
        /// so they hold the themed look rather than the designer defaults.
        /// </summary>
        private Color lblChannelTestDefaultBackColor;
        private Color lblChannelTestDefaultForeColor;
        /// <summary>
        /// Assigned only in the constructor and may be null; the interface search checks both
        /// fields before using them.
        /// </summary>
        private readonly DMXIn.cDMXin dmxIn = null;
        private readonly DMXOut.cDMXout dmxOut = null;
        /// <summary>
        /// The working copy being edited. It stays null when the constructor got no configuration
        /// or when cloning failed.
        /// </summary>
        public HardwareConfigData.cHardwareConfigData HardwareConfigData = null;
        /// <summary>
        /// UpdateDMXSlave can maintain lists like these, replacing or appending entries by GUID.
        /// </summary>
        private List<cDMXSlave> DMXSlaveList = new List<cDMXSlave>();
        private List<cDMXSlave> UsedModelList = new List<cDMXSlave>(); 
        /// <summary>
        /// The configuration starts locked; it changes only through the LockConfig property, which
        /// asks for a permission before unlocking.
        /// </summary>
        private bool lockConfig = true;
        private ImageList SlaveImageList = new ImageList();
        private bool ChannelTestActive = false;
        /// <summary>
        /// The line and function address last used by the hardware test; on form closing, the test
        /// is deactivated on LastHardwareTestDMXLine.
        /// </summary>
        private int LastHardwareTestDMXLine = 0;
        private int LastHardwareTestFunctionAdress = 1;

        private IContainer components;
        private TabControl tabControlMaster;
        private TabPage tabPageModels;
        private TabPage tabPageInterface;
        private TreeView tvDMXConfig;
        private ContextMenuStrip contextMenuStripDMXLine;
        private ToolStripMenuItem LineLöschenToolStripMenuItem;
        private Button btnInterfaceSearch;
        private TreeView tvModels;
        private ToolStripMenuItem LineNachObenToolStripMenuItem;
        private ToolStripMenuItem LineNachUntenToolStripMenuItem;
        private ImageList imageList1;
        private Button btnDMXConfigUP;
        private Button btnUebernehmen;
        private Button btnClose;
        private ContextMenuStrip contextMenuStripDMXSlave;
        private ToolStripMenuItem SlaveLöschenToolStripMenuItem;
        private ToolStripMenuItem SlaveNachObenToolStripMenuItem;
        private ToolStripMenuItem SlaveNachUntenToolStripMenuItem;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem dMXKonfigurationToolStripMenuItem;
        private ToolStripMenuItem dmxConfigDruckenToolStripMenuItem;
        private Button btnDMXConfigDOWN;
        private Button btnDMXConfigDELETE;
        private TreeView tvInterfaces;
        private Button btnDMXConfigEXPAND;
        private Button btnDMXConfigCOLLAPSE;
        private ContextMenuStrip contextMenuStripDMXSlaveFunction;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripProgressBar toolStripProgressBar1;
        private TextBox tbDMXNodeInfo;
        private ToolTip toolTipDMXConfigNode;
        private ToolStripMenuItem dmxConfigBearbeitenToolStripMenuItem;
        private SplitContainer splitContainer1;
        private ToolStripMenuItem dmxConfigReorganisierenToolStripMenuItem;
        private ToolStripMenuItem modelToolStripMenuItem;
        private ToolStripMenuItem modelImportierenToolStripMenuItem;
        private ToolStripMenuItem modelNeuToolStripMenuItem;
        private ToolStripMenuItem modelLöschenToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem bearbeitenToolStripMenuItem;
        private ToolStripMenuItem dublizierenToolStripMenuItem;
        private ToolStripMenuItem zuordnungenToolStripMenuItem;
        private ToolStripMenuItem dmxConfigTextExportToolStripMenuItem;
        private TabPage tabPageUsedModels;
        private TreeView tvUsedModels;
        private eucDIPSwitch.DIPSwitch cynerelDIPSwitch1;
        private ToolStripMenuItem SlaveAnAdresseToolStripMenuItem;
        private ToolStripMenuItem dummyDamitPfeilSichtbarIstToolStripMenuItem;
        private TextBox tbFilterAllModels;
        private PictureBox pictureBox1;
        private ToolStripMenuItem exportierenToolStripMenuItem;
        private ToolStripMenuItem markiertesModellToolStripMenuItem;
        private ToolStripMenuItem alleUserModelleToolStripMenuItem;
        private ToolStripMenuItem buildinModelszipGenerierenToolStripMenuItem;
        private ToolStripMenuItem komplettBackupAlleAlsZIPToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem SlaveReversePanToolStripMenuItem;
        private ToolStripMenuItem SlaveReverseTiltToolStripMenuItem;
        private PictureBox pictureBoxLock;
        private TabControl tabControlUniverses;
        private TabPage tabUniversesOUT;
        private TabPage tabPageUniversesIN;
        private SplitContainer splitContainer2;
        private ToolStripMenuItem LineBearbeitenToolStripMenuItem;
        private ToolStripMenuItem SlaveKopierenToolStripMenuItem;
        private ContextMenuStrip contextMenuStripArtNetInterface;
        private ToolStripMenuItem programIPSettingsToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip1;
        private PictureBox pbModelImage;
        private Label lblModelInfo;
        private Label lblUsedModelInfo;
        private PictureBox pbUsedModelImage;
        private Panel panelHardwareTest;
        private torroRa.TrackBarWithValue tbHardwareTestValue;
        private Label lblChannelTest;
        private System.Windows.Forms.Timer tmrChannelTestBlink;

        /// <summary>
        /// Builds the form, applies the theme, and then captures the label colours, so the stored
        /// defaults are the themed ones. Cloning runs as two tasks, each waited on before the next
        /// step: the first fills hcdOuterStream, and the second rewinds it and reads an independent
        /// copy back. Only an object of exactly type cHardwareConfigData is accepted. On any
        /// exception or type mismatch, the error is logged and HardwareConfigData keeps its initial
        /// null.
        /// </summary>
        public HardwareConfig(DMXOut.cDMXout dmxout, DMXIn.cDMXin dmxin, HardwareConfigData.cHardwareConfigData hcd)
        {
            InitializeComponent();
            JalnoVia.Themes.SetControlColor(this, true);

            lblChannelTest.BackColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.ButtonBack);
            lblChannelTest.ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.ButtonFore);

            lblChannelTestDefaultBackColor = lblChannelTest.BackColor;
            lblChannelTestDefaultForeColor = lblChannelTest.ForeColor;

            this.dmxIn = dmxin;
            this.dmxOut = dmxout;

            var sw = new System.Diagnostics.Stopwatch();
            sw.Restart();

            if (hcd!=null)
            {
                var mySerializer = new System.Xml.Serialization.XmlSerializer(typeof(HardwareConfigData.cHardwareConfigData));

                var tmp1 = new System.Threading.Tasks.Task(() =>
                {
                    try
                    {
                        // Truncating and rewinding makes the stream hold only this serialization,
                        // which CheckHardwareConfigChanged later relies on as the baseline.
                        hcdOuterStream.SetLength(0);
                        hcdOuterStream.Position=0;
                        mySerializer.Serialize(hcdOuterStream, hcd);
                    }
                    catch(Exception ex)
                    {
                        evreVo.DebugLog.WriteLogException(ex,"Error serialize hcd for cloning...");
                    }
                });
                tmp1.Start();
                tmp1.Wait();

                var tmp2 = new System.Threading.Tasks.Task(() =>
                {
                    try {
                        // The serializer left the position at the end of the data, so it must
                        // return to 0 before deserializing, or the read would start past the XML.
                        hcdOuterStream.Position = 0;
                        var tmp = mySerializer.Deserialize(hcdOuterStream);
                        if (tmp != null && tmp.GetType() == typeof(HardwareConfigData.cHardwareConfigData))
                        {
                            HardwareConfigData = (HardwareConfigData.cHardwareConfigData)tmp;
                        }
                        else
                        {
                            evreVo.DebugLog.WriteLogEntry("Error cloning HardwareConfigData. Type does not match!");
                        }
                    }
                    catch (Exception ex)
                    {
                        evreVo.DebugLog.WriteLogException(ex, "Error deserialize hcd for cloning...");
                    }
                });
                tmp2.Start();
                tmp2.Wait();

            }
            else
            {
                HardwareConfigData = null;
            }
            sw.Stop();
            // The elapsed time covers both serialization and deserialization, or nothing when hcd
            // was null.
            evreVo.DebugLog.WriteLogEntry("HardwareConfig cloned in " + sw.Elapsed.TotalMilliseconds.ToString() + " ms");
        }
                
        /// <summary>
        /// The setter ignores a value equal to the current one. Locking always takes effect, but
        /// unlocking happens only when RequestUserRight returns true; otherwise the field and the
        /// lock display stay unchanged.
        /// </summary>
        private bool LockConfig
        {
            set
            {
                if(value!=lockConfig)
                { 
                    if (value)
                    {
                        lockConfig = value;
                        setConfigLockState(lockConfig);
                    }
                    else
                    {
                        if (UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.EnigmaHardwareConfig))
                        {
                            lockConfig = value;
                            setConfigLockState(lockConfig);
                        }
                    }
                }
            }
            get
            {
                return lockConfig;
            }
        }

        /// <summary>
        /// Serializes the current HardwareConfigData with a new serializer into a temporary stream
        /// and compares it byte by byte with the baseline from the constructor. Any difference in
        /// length or content counts as a change. When the baseline is missing or empty (no
        /// configuration passed, serialization failed, or the form already closed), the method
        /// reports a change without comparing.
        /// </summary>
        private bool CheckHardwareConfigChanged()
        {
            if (hcdOuterStream != null && hcdOuterStream.Length > 0)
            {
                using (System.IO.MemoryStream newHcdStream = new System.IO.MemoryStream())
                {
                    var mySerializer = new System.Xml.Serialization.XmlSerializer(typeof(HardwareConfigData.cHardwareConfigData));
                    var tmp1 = new System.Threading.Tasks.Task(() =>
                    {
                        try
                        {
                            // If serialization throws, the error is logged and the comparison runs
                            // on whatever bytes were written, which normally differs in length
                            // from the baseline.
                            newHcdStream.SetLength(0);
                            newHcdStream.Position = 0;
                            mySerializer.Serialize(newHcdStream, HardwareConfigData);
                        }
                        catch (Exception ex)
                        {
                            evreVo.DebugLog.WriteLogException(ex, "Error serialize HardwareConfigData for checking changes...");
                        }
                    });
                    tmp1.Start();
                    tmp1.Wait();

                    // Streams of different lengths cannot be equal, so this check skips the byte
                    // loop.
                    if (hcdOuterStream.Length != newHcdStream.Length)
                        return true;

                    long len = hcdOuterStream.Length;

                    // GetBuffer returns the whole internal array, which can be longer than Length.
                    // For example, with 1200 bytes of data in a 2048-byte buffer, only indices 0
                    // to 1199 are compared, so the loop is bounded by len and not by the array
                    // size.
                    var buff1 = hcdOuterStream.GetBuffer();
                    if (buff1.Length < len)
                    {
                        return true;
                    }
                    var buff2 = newHcdStream.GetBuffer();
                    if (buff2.Length < len)
                    {
                        return true;
                    }

                    for (long i = 0; i < len; i++)
                    {
                        if (buff1[i] != buff2[i])
                            return true;
                    }
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Turns off the hardware test on the last line it was used on before the form goes away.
        /// </summary>
        private void HardwareConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            dmxOut.HardwareTestDeactivate(LastHardwareTestDMXLine);
        }

        /// <summary>
        /// Releases the baseline stream. Setting the field to null makes any later
        /// CheckHardwareConfigChanged report a change instead of reading a disposed stream.
        /// </summary>
        private void HardwareConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            hcdOuterStream.SetLength(0);
            hcdOuterStream.Close();
            hcdOuterStream.Dispose();
            hcdOuterStream = null;
        }

        #region DMX Interface

        /// <summary>
        /// The dragged TreeNode itself becomes the drag data, and it is offered only as a copy.
        /// </summary>
        private void tvInterfaces_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Copy);
        }
        #endregion DMX Interface

        #region DMX Configuration


        /// <summary>
        /// Virtual interfaces are always listed, but hardware is listed only after the user answers
        /// Yes. The tree is rebuilt either way, so answering No shows only the virtual interfaces.
        /// Each side's connection state is read before disconnecting, so only sides that were
        /// connected beforehand are reconnected after the listing.
        /// </summary>
        private void btnInterfaceSearch_Click(object sender, EventArgs e)
        {
            DMXInterface.cInterfaceInfo l_InterfaceInfo = new DMXInterface.cInterfaceInfo();
            // Starts from an empty list, so only the entries found by this search are shown.
            l_InterfaceInfo.InterfaceList.Clear();
            l_InterfaceInfo.ListVirtualInterfaces();

            DialogResult l_result = MessageBox.Show("Achtung!\n\rAlle DMX Interfaces werden kurzzeitig getrennt!\n\rMöchten Sie jetzt alle DMX Interfaces trennen?",
                "Sicher?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (l_result == DialogResult.Yes)
            {
                bool dmxinisconnected = false;
                bool dmxoutisconnected = false;

                if(dmxIn!=null)
                {
                    dmxinisconnected = dmxIn.InterfacesAreConnected();
                    dmxIn.DisconnectInterfaces(true);
                    // Waits until the input side reports disconnected. Sleep(1) avoids a busy
                    // spin, and DoEvents keeps the UI pumping messages meanwhile; the loop ends
                    // only when InterfacesAreConnected returns false.
                    while(dmxIn.InterfacesAreConnected())
                    {
                        System.Threading.Thread.Sleep(1);
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                if(dmxOut!=null)
                {
                    dmxoutisconnected = dmxOut.InterfacesAreConnected();
                    dmxOut.DisconnectInterfaces(true);
                    while (dmxOut.InterfacesAreConnected())
                    {
                        System.Threading.Thread.Sleep(1);
                        System.Windows.Forms.Application.DoEvents();
                    }
                }

                // Hardware is listed while both sides are disconnected, between the disconnect and
                // reconnect steps.
                l_InterfaceInfo.ListHardwareInterfaces();

                if(dmxIn!=null)
                {
                    if(dmxinisconnected)
                    {
                        dmxIn.ConnectInterfaces();
                    }
                }
                if (dmxOut != null)
                {
                    if (dmxoutisconnected)
                    {
                        dmxOut.ConnectInterfaces();
                    }
                }
            }
            InterfaceListToTreeView(l_InterfaceInfo.InterfaceList);
        }

        /// <summary>
        /// Clears the interface tree and adds one root per interface, tagged with its cData. Under
        /// each root, an "Inputs" group and an "Outputs" group hold one node per usable port, each
        /// tagged with a new cDMXLineInfo whose InternalDMXLine is -1. A group is attached only if
        /// it has at least one port, so an interface with no usable ports shows only its root. The
        /// whole tree is expanded at the end.
        /// </summary>
        private void InterfaceListToTreeView(List<DMXInterface.cInterfaceInfo.cData> InterfaceList)
        {
            tvInterfaces.Nodes.Clear();
            if (InterfaceList.Count != 0)
            {
                for (int Widget = 0; Widget < InterfaceList.Count; Widget++)
                {
                    TreeNode new_WidgetTreeNode;
                    TreeNode l_InTreeNode = new TreeNode("Inputs");
                    TreeNode l_OutTreeNode = new TreeNode("Outputs");
                    // Art-Net roots show the serial as "IP:" and get the Art-Net context menu.
                    // Other interface roots show "SN:" and get no context menu.
                    if (InterfaceList[Widget].Type == DMXInterface.enumInterfaceType.ART_NET_NODE)
                    {
                        // Separate 1-based counters number the input and output entries, and each
                        // counter advances only when a port is put in its group. Example: with
                        // port modes OUTPUT, IN_OR_OUT and INPUT, the outputs read "1:" (port 0)
                        // and "2:" (port 1), and the inputs read "1:" (port 1) and "2:" (port 2).
                        int l_ListIn = 1;
                        int l_ListOut = 1;

                        new_WidgetTreeNode = tvInterfaces.Nodes.Add(InterfaceList[Widget].WidgetBrand + " " +
                                                                                InterfaceList[Widget].WidgetType + " IP: " +
                                                                                InterfaceList[Widget].WidgetSN);
                        new_WidgetTreeNode.Tag = InterfaceList[Widget];
                        new_WidgetTreeNode.ContextMenuStrip = contextMenuStripArtNetInterface;
                        for (int ArtNetPort = 0; ArtNetPort < InterfaceList[Widget].PortInfo.Count; ArtNetPort++)
                        {
                            DMXInterface.cInterfaceInfo.cData.cPortInfo PortInfo = InterfaceList[Widget].PortInfo[ArtNetPort];

                            if (PortInfo.Mode != DMXInterface.EPortModes.NOT_USABLE)
                            {
                                // Art-Net line infos always carry mode DMX_IN_OR_OUT, whichever
                                // group they land in. The name shows the address text followed by
                                // its Value in brackets.
                                var lineinfo = new DMXInterface.cDMXLineInfo
                                {
                                    ParentInterface = InterfaceList[Widget],
                                    Mode = DMXInterface.EPortModes.DMX_IN_OR_OUT,
                                    InterfacePortNo = ArtNetPort,
                                    InterfacePortName = l_ListIn.ToString() + ": UNIVERSE " + PortInfo.ArtNetAddress.ToString() + " (" + PortInfo.ArtNetAddress.Value.ToString() + ")",
                                    InternalDMXLine = -1
                                };

                                TreeNode new_LineTreeNode = new TreeNode(lineinfo.InterfacePortName);
                                {
                                    new_LineTreeNode.Tag = lineinfo;
                                };

                                // A second object is built for the output group, so the input and
                                // output nodes of the same port carry separate line infos with
                                // different numbering.
                                var lineinfo2 = new DMXInterface.cDMXLineInfo
                                {
                                    ParentInterface = InterfaceList[Widget],
                                    Mode = DMXInterface.EPortModes.DMX_IN_OR_OUT,
                                    InterfacePortNo = ArtNetPort,
                                    InterfacePortName = l_ListOut.ToString() + ": UNIVERSE " + PortInfo.ArtNetAddress.ToString() + " (" + PortInfo.ArtNetAddress.Value.ToString() + ")",
                                    InternalDMXLine = -1
                                };

                                TreeNode new_LineTreeNode2 = new TreeNode(lineinfo2.InterfacePortName);
                                {
                                    new_LineTreeNode2.Tag = lineinfo2;
                                };

                                // A port in DMX_IN_OR_OUT mode appears in both groups and advances
                                // both counters.
                                switch (PortInfo.Mode)
                                {
                                    case DMXInterface.EPortModes.DMX_INPUT:
                                        l_InTreeNode.Nodes.Add(new_LineTreeNode);
                                        l_ListIn+=1;
                                        break;
                                    case DMXInterface.EPortModes.DMX_OUTPUT:
                                        l_OutTreeNode.Nodes.Add(new_LineTreeNode2);
                                        l_ListOut+=1;
                                        break;
                                    case DMXInterface.EPortModes.DMX_IN_OR_OUT:
                                        l_InTreeNode.Nodes.Add(new_LineTreeNode);
                                        l_OutTreeNode.Nodes.Add(new_LineTreeNode2);
                                        l_ListIn += 1;
                                        l_ListOut += 1;
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        new_WidgetTreeNode = tvInterfaces.Nodes.Add(InterfaceList[Widget].WidgetBrand + " " +
                                                                                InterfaceList[Widget].WidgetType + " SN: " +
                                                                                InterfaceList[Widget].WidgetSN);
                        new_WidgetTreeNode.Tag = InterfaceList[Widget];

                        for (int Line = 0; Line < InterfaceList[Widget].PortInfo.Count; Line++)
                        {
                            DMXInterface.cInterfaceInfo.cData.cPortInfo l_interfaceInfo = InterfaceList[Widget].PortInfo[Line];
                            if (l_interfaceInfo.Mode != DMXInterface.EPortModes.NOT_USABLE)
                            {
                                // Non-Art-Net ports are named after their position. For example,
                                // port index 2 becomes "DMX 3" in both groups, and skipped
                                // NOT_USABLE ports leave gaps in the numbering.
                                var lineinfo = new DMXInterface.cDMXLineInfo
                                {
                                    ParentInterface = InterfaceList[Widget],
                                    Mode = DMXInterface.EPortModes.DMX_INPUT,
                                    InterfacePortNo = Line,
                                    InterfacePortName = "DMX " + (Line + 1).ToString(),
                                    InternalDMXLine = -1
                                };

                                TreeNode new_LineTreeNode = new TreeNode(lineinfo.InterfacePortName);
                                new_LineTreeNode.Tag = lineinfo;

                                // The output copy differs from the input one only in its mode,
                                // DMX_OUTPUT, which lets the tag tell the direction apart.
                                var lineinfo2 = new DMXInterface.cDMXLineInfo
                                {
                                    ParentInterface = InterfaceList[Widget],
                                    Mode = DMXInterface.EPortModes.DMX_OUTPUT,
                                    InterfacePortNo = Line,
                                    InterfacePortName = "DMX " + (Line + 1).ToString(),
                                    InternalDMXLine = -1
                                };

                                TreeNode new_LineTreeNode2= new TreeNode(lineinfo2.InterfacePortName);
                                new_LineTreeNode2.Tag = lineinfo2;

                                switch (l_interfaceInfo.Mode)
                                {
                                    case DMXInterface.EPortModes.DMX_INPUT:
                                        l_InTreeNode.Nodes.Add(new_LineTreeNode);
                                        break;
                                    case DMXInterface.EPortModes.DMX_OUTPUT:
                                        l_OutTreeNode.Nodes.Add(new_LineTreeNode2);
                                        break;
                                    case DMXInterface.EPortModes.DMX_IN_OR_OUT:
                                        l_InTreeNode.Nodes.Add(new_LineTreeNode);
                                        l_OutTreeNode.Nodes.Add(new_LineTreeNode2);
                                        break;
                                }
                            }
                        }
                    }
                    // Empty groups are left out, so a root has zero, one or two children.
                    if (l_InTreeNode.Nodes.Count > 0)
                    {
                        new_WidgetTreeNode.Nodes.Add(l_InTreeNode);
                    }
                    if (l_OutTreeNode.Nodes.Count > 0)
                    {
                        new_WidgetTreeNode.Nodes.Add(l_OutTreeNode);
                    }
                }
            }
            tvInterfaces.ExpandAll();
        }
        
        #endregion DMX Configuration

        /// <summary>
        /// Inserts or replaces a slave in the list, keyed by GUID. A slave that is null or has no
        /// valid GUID is ignored. An existing entry is replaced in place, keeping its position, and
        /// only the first match by FindIndex is replaced; otherwise the slave is appended at the
        /// end.
        /// </summary>
        private void UpdateDMXSlave(cDMXSlave slave, ref List<cDMXSlave> slavelist)
        {
            if (slave != null && slave.hasValidGUID)
            {
                int idx = slavelist.FindIndex(x => x.GUID == slave.GUID);
                if (idx < 0)
                {
                    slavelist.Add(slave);
                    return;
                }
                slavelist[idx] = slave;
            }
        }

        private string GetSlaveDisplayName(cDMXSlave slave)
        {
            // For example, a model with AdressCount 16 gives "Brand Model [16ch]".
            return slave.Brand + " " + slave.Model + " [" + slave.AdressCount.ToString() + "ch]";
        }

        /// <summary>
        /// Adds a root node for the slave to the given tree. The root's Name is the GUID string, so
        /// it can be found by key. There is one child node per function, named after the function's
        /// index; for example, index 3 named "Dimmer" becomes "+3 Dimmer" with the Name "3".
        /// Children copy the root's colour, so the functions of built-in models are also blue, and
        /// they are tagged with the function object.
        /// </summary>
        private TreeNode AddDMXSlaveToTreeView(TreeView tv, cDMXSlave slave)
        {
            Color buildinColor = Color.DodgerBlue;
            TreeNode node = tv.Nodes.Add(GetSlaveDisplayName(slave));
            node.Name = slave.GUIDString;
            node.Tag = slave;
            node.ToolTipText = GenrateSlaveNodeTooltipText(slave);
            if (slave.isBuildinModel)
            {
                node.ForeColor = buildinColor;
            }
            for (int i = 0; i < slave.FunctionList.Count; i++)
            {
                TreeNode functionNode = new TreeNode
                {
                    Text = "+" + i.ToString() + " " + slave.FunctionList[i].Name,
                    Name = i.ToString(),
                    Tag = slave.FunctionList[i],
                    ForeColor = node.ForeColor,
                    ImageIndex = -1,
                    SelectedImageIndex = -1
                };
                node.Nodes.Add(functionNode);
            }
            return node;
        }

        /// <summary>
        /// Colours a line node by the type of its parent interface: dummy, Art-Net, or any other
        /// type. Every branch makes the node bold, using a new font derived from tvDMXConfig's
        /// font.
        /// </summary>
        public void setNodeStyle(ref TreeNode node, DMXInterface.cDMXLineInfo line)
        {
            TreeView tv = tvDMXConfig;
            switch (line.ParentInterface.Type)
            {
                case DMXInterface.enumInterfaceType.Dummy:
                    node.ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DMXConfigNodeLineVirual);
                    node.NodeFont = new Font(tv.Font, FontStyle.Bold);
                    break;
                case DMXInterface.enumInterfaceType.ART_NET_NODE:
                    node.ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DMXConfigNodeLineArtNet);
                    node.NodeFont = new Font(tv.Font, FontStyle.Bold);
                    break;
                default:
                    node.ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DMXConfigNodeLineDMX);
                    node.NodeFont = new Font(tv.Font, FontStyle.Bold);
                    break;
            }
        }

        /// <summary>
        /// The checks are ordered by precedence: a free address wins over assigned, and assigned
        /// wins over unassigned. A null NodeFont makes the node use the tree's font again, which
        /// undoes the bold style of line nodes.
        /// </summary>
        public void setNodeStyle(ref TreeNode node, cDMXSlave slave)
        {
            if (slave.isFreeAdress)
            {
                node.ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DMXConfigFreeAdress);
                node.NodeFont = null;
                return;
            }
            if (slave.isAssigned)
            {
                node.ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DMXConfigAssignedSlave);
                node.NodeFont = null;
                return;
            }
            node.ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DMXConfigUnassignedSlave);
            node.NodeFont = null;
        }

        public void setNodeParameters(ref TreeNode node, cDMXSlave slave)
        {
            string assignement;
            if (slave.isAssigned)
            {
                // The suffix is added only for assigned slaves. It reads as category text, group
                // text and device number, separated by bars.
                assignement = " => " + HardwareConfigData.ModelAssignementDefinition.GetCategoryText(slave.CategoryNo) + " | " +
                    HardwareConfigData.ModelAssignementDefinition.GetGroupText(slave.CategoryNo, slave.GroupNo) + " | " +
                    slave.DeviceNo.ToString();
            }
            else
            {
                assignement = "";
            }
            string text = "Adr. " + slave.StartAdress.ToString() + " - " + slave.Brand + " " + slave.Model + assignement;
            string name = "DMX_" + slave.DMXLine.ToString() + "_ADR_" + slave.StartAdress.ToString() + "_" + slave.GUIDString + "_" + slave.AssignementID.ToString();
            node.Text = text;
            node.Name = name;
            node.Tag = slave;
            setNodeStyle(ref node, slave);
            node.ContextMenuStrip = contextMenuStripDMXSlave;
            HardwareConfigData.ModelAssignementDefinition.UpdateSlave(slave);
        }

        /// <summary>
        /// The text always begins with the line's internal name and number. For Art-Net, the text
        /// and Name use the port's Art-Net address; for other interfaces, they use the port number,
        /// brand, type and serial.
        /// </summary>
        public void setNodeParameters(ref TreeNode node, DMXInterface.cDMXLineInfo line)
        {
            string text = line.InternalDMXLineName + " (DMX" + line.InternalDMXLine.ToString() + "): ";
            string name;
            if (line.ParentInterface.Type == DMXInterface.enumInterfaceType.ART_NET_NODE)
            {
                text = text + "ARTNET " + line.ParentInterface.PortInfo[line.InterfacePortNo].ArtNetAddress.ToString() + " " +
                    line.ParentInterface.WidgetBrand + " " + line.ParentInterface.WidgetType;
                name = "PORT_ARTNET_" + line.ParentInterface.PortInfo[line.InterfacePortNo].ArtNetAddress.ToString();
            }
            else
            {
                text = text + line.ParentInterface.WidgetBrand + " " + line.ParentInterface.WidgetType + " SN:" + line.ParentInterface.WidgetSN +
                    " Port " + line.InterfacePortName + " (" + line.InterfacePortNo.ToString() + ")";
                name = "PORT_" + line.InterfacePortNo.ToString() + "_" + line.ParentInterface.WidgetBrand + "_" +
                    line.ParentInterface.WidgetType + "_" + line.ParentInterface.WidgetSN;
            }
            node.Text = text;
            node.Name = name;
            node.Tag = line;
            setNodeStyle(ref node, line);
            node.ContextMenuStrip = contextMenuStripDMXLine;
        }

        /// <summary>
        /// Sets each top-level node's InternalDMXLine to its index, so line numbers follow the tree
        /// order starting at 0, and then refreshes each node's text and style. Every top-level node
        /// must be tagged with a cDMXLineInfo, or the cast throws. BeginUpdate and EndUpdate hold
        /// back repainting until all nodes are rewritten.
        /// </summary>
        public void renumberLineNodes(ref TreeView view)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            toolStripProgressBar1.Maximum = view.Nodes.Count;
            toolStripProgressBar1.Value = 0;
            view.BeginUpdate();
            DMXInterface.cDMXLineInfo line;
            foreach (TreeNode linenode in view.Nodes)
            {
                // This is the same node as linenode, copied into a local because a foreach
                // iteration variable cannot be passed by ref.
                TreeNode node = view.Nodes[linenode.Index];
                line = (DMXInterface.cDMXLineInfo)node.Tag;
                line.InternalDMXLine = linenode.Index;
                setNodeParameters(ref node, line);
            }
            view.EndUpdate();
            toolStripProgressBar1.Value = 0;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Lays out a line's slaves one after another from address 1 in child order, with each
        /// start being the previous start plus the previous AdressCount. For example, counts 6, 16
        /// and 1 give starts 1, 7 and 23. LineNode must be a non-null line node tagged with a
        /// cDMXLineInfo. The tree is disabled during the update, and its previous enabled state is
        /// restored afterwards.
        /// </summary>
        public void renumberSlaveNodes(ref TreeNode LineNode)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            cDMXSlave slave;
            bool treeViewEnabled;
            if (LineNode != null && LineNode.TreeView != null)
            {
                treeViewEnabled = LineNode.TreeView.Enabled;
                LineNode.TreeView.Enabled = false;
            }
            else
            {
                treeViewEnabled = true;
            }
            toolStripProgressBar1.Maximum = LineNode.Nodes.Count;
            toolStripProgressBar1.Value = 0;
            int adress = 1;
            // Slaves take their line number from the line's InternalDMXLine, so the lines must be
            // renumbered first for the slaves to get current numbers.
            int dmxLine = ((DMXInterface.cDMXLineInfo)LineNode.Tag).InternalDMXLine;
            if (LineNode.TreeView != null)
            {
                LineNode.TreeView.BeginUpdate();
            }
            for (int i = 0; i < LineNode.Nodes.Count; i++)
            {
                TreeNode node = LineNode.Nodes[i];
                slave = (cDMXSlave)node.Tag;
                slave.DMXLine = dmxLine;
                slave.StartAdress = adress;
                adress += slave.AdressCount;
                // A slave missing either a category or a group has its assignment ID cleared
                // before the node text and name are rebuilt from it.
                if (slave.CategoryNo == 0 || slave.GroupNo == 0)
                {
                    slave.AssignementID = 0;
                }
                setNodeParameters(ref node, slave);
                // Function children get the function context menu, because they are not rebuilt
                // here.
                for (int j = 0; j < LineNode.Nodes[i].Nodes.Count; j++)
                {
                    LineNode.Nodes[i].Nodes[j].ContextMenuStrip = contextMenuStripDMXSlaveFunction;
                }
            }
            if (LineNode.TreeView != null)
            {
                LineNode.TreeView.EndUpdate();
            }
            toolStripProgressBar1.Value = 0;
            if (LineNode != null && LineNode.TreeView != null)
            {
                LineNode.TreeView.Enabled = treeViewEnabled;
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Renumbers the lines before the slaves, because renumberSlaveNodes reads each line's
        /// freshly set InternalDMXLine. RefreshSelectedNodeInfo runs once all nodes are renumbered.
        /// </summary>
        private void renumberAllNodes(ref TreeView view)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            renumberLineNodes(ref view);
            foreach (TreeNode linenode in view.Nodes)
            {
                TreeNode node = view.Nodes[linenode.Index];
                renumberSlaveNodes(ref node);
            }
            RefreshSelectedNodeInfo();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
   }
}
