/*
 * Drives the hardware configuration form through its private event handlers, found by reflection,
 * while the form is actually shown. Answering runs an action that may open modal dialogs, hands
 * each open modal form to a queue of steps from an idle handler and a timer, and afterwards
 * requires every step to have been used. Open points the file dialog at a temporary folder, shows
 * the form and can import the built-in models zip to get the RGB model. Close disposes the form
 * and its DMX output and deletes only the model files the test added. Two tests run a loopback UDP
 * responder that plays an Art-Net node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DMX_Slave;
using DMXInterface;
using DMXOut;
using EnigmaHardwareConfig;
using EnigmaHardwareConig;
using HardwareConfigData;
using Layers;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The hardware configuration editor driven through its own handlers (the form is shown under
    /// Xvfb); its modal dialogs are answered from Application.Idle, which runs in their loops.
    /// </summary>
    [Collection("Art-Net")]
    public class HardwareConfigTests
    {
        static HardwareConfigTests()
        {
            // The licence is initialized only while the field read through
            // LicenceTests.Field("AppStartDT") still holds DateTime.MinValue, so it is set up once
            // per process even when several classes run.
            if (LicenceTests.Field("AppStartDT").GetValue(null).Equals(DateTime.MinValue))
                License.LicenseInfo.Initialize();
            // These global settings apply to every test in the class: no reconnect interval,
            // Art-Net communication switched on, and the user set to Programer.
            DMXInterface.Settings.Global.ReconnectInterval_ms = 0;
            DMXInterface.Settings.ArtNet.EnableArtNetCommunication = true;
            UserPermissions.Permissions.SetUser(UserPermissions.EnigmaUsers.Programer);
            // as the main window sets them at start
            ModelAssignements.SearchStrings.SetStrings(new List<string> { "open" }, new List<string> { "closed" });
        }

        /// <summary>
        /// Any includes non-public members, so private handlers and fields can be reached.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Types walks the class chain, so Get and Call also find members declared in a base class.
        /// They use the first declaration found from the most derived class up, and First throws
        /// when no class has the name.
        /// </summary>
        static IEnumerable<Type> Types(object o) { for (Type t = o.GetType(); t != null; t = t.BaseType) yield return t; }
        static T Get<T>(object o, string field) => (T)Types(o).Select(t => t.GetField(field, Any)).First(f => f != null).GetValue(o);
        static object Call(object o, string method, params object[] args) => Types(o).Select(t => t.GetMethod(method, Any)).First(m => m != null).Invoke(o, args);
        /// <summary>
        /// Click passes the sender (null by default) and EventArgs.Empty, the two arguments an
        /// event handler takes.
        /// </summary>
        static void Click(object o, string handler, object sender = null) => Call(o, handler, sender, EventArgs.Empty);

        /// <summary>Runs act and answers the modal dialogs it opens in turn (each step returns true when it handled the open form).</summary>
        static void Answering(Action act, params Func<Form, bool>[] steps)
        {
            // Steps are tried only from the head of the queue: a step is dequeued once it returns
            // true, so a later step waits until the dialogs before it are answered.
            var queue = new Queue<Func<Form, bool>>(steps);
            bool running = false;
            EventHandler idle = (s, e) =>
            {
                // a step that pumps messages lets the timer come back here: it runs once
                if (running) return;
                running = true;
                // ToArray copies the open forms first, because a step may close a form and change
                // OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                    if (queue.Count > 0 && queue.Peek()(f))
                        queue.Dequeue();
                running = false;
            };
            // and on a timer: Idle comes only when the queue runs empty, which a form shown last may not bring again
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += idle;
            Application.Idle += idle;
            timer.Start();
            try { act(); }
            finally { Application.Idle -= idle; timer.Dispose(); }
            // An empty queue proves every expected dialog appeared and was handled.
            Assert.Empty(queue);
        }

        /// <summary>
        /// Matches the message box only by the name of its form type. Setting DialogResult on a
        /// modal form closes it with that answer.
        /// </summary>
        static Func<Form, bool> Box(DialogResult r) => f =>
        {
            if (f.GetType().Name != "MessageBoxForm") return false;
            f.DialogResult = r;
            return true;
        };

        /// <summary>
        /// Matches a dialog by its type and passes it to act; act is responsible for closing the
        /// form.
        /// </summary>
        static Func<Form, bool> On<T>(Action<T> act) where T : Form => f =>
        {
            if (!(f is T t)) return false;
            act(t);
            return true;
        };

        // Mono's file dialogs: the form's owner is the dialog; the name is typed and Open/Save pressed.
        static Func<Form, bool> FileName(string path) => f =>
        {
            // A form whose private owner field holds a FileDialog belongs to a file dialog, and
            // any other form is left to later steps. The path is typed into the name box and the
            // Open/Save handler is invoked directly.
            if (!(f.GetType().GetField("owner", Any)?.GetValue(f) is FileDialog fd)) return false;
            Get<ComboBox>(fd, "fileNameComboBox").Text = path;
            Call(fd, "OnClickOpenSaveButton", null, EventArgs.Empty);
            return true;
        };

        /// <summary>
        /// User models live under the roaming application data folder, inside the application's
        /// company and product folders. The shipped zip is expected in the test host's base
        /// directory.
        /// </summary>
        static readonly string UserModels = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.CompanyName, Application.ProductName, "UserModels");
        static readonly string BuildinZip = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BuildinModels.zip");
        // The file dialogs' folder: one holding an image makes Mono's dialog draw thumbnails on a
        // thread that can deadlock with its Open/Save button.
        static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "HardwareConfigTests")).FullName;

        // The built-in models are read from beside the exe, which under the test host is not the
        // build folder: the editor reports them missing, and the test imports the shipped zip.
        static string[] userModelsBefore;

        static HardwareConfig Open(bool withRgb = true)
        {
            // Mono's file dialog opens in the folder it remembers from an earlier run (~/.mono/mwf_config),
            // and refuses every name while that folder is gone.
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", Folder });
            Directory.CreateDirectory(UserModels);
            // The files present before the test are recorded so that Close deletes only the new
            // ones.
            userModelsBefore = Directory.GetFiles(UserModels);
            var hc = new HardwareConfig(new cDMXout(1), null, new cHardwareConfigData());
            // Showing the form opens one message box, for the built-in models reported missing,
            // which is answered OK.
            Answering(() => hc.Show(), Box(DialogResult.OK));
            if (withRgb)
                Answering(() => Click(hc, "modelImportierenToolStripMenuItem_Click"), FileName(BuildinZip));
            // DoEvents lets the messages queued by showing and importing run before the test goes
            // on.
            Application.DoEvents();
            return hc;
        }

        static void Close(HardwareConfig hc)
        {
            // The cDMXout given to the constructor is read back from the form's dmxOut field and
            // disposed after the form.
            hc.Dispose();
            Get<cDMXout>(hc, "dmxOut").Dispose();
            // only the model files the test imported or made
            foreach (string f in Directory.GetFiles(UserModels).Except(userModelsBefore))
                File.Delete(f);
        }

        static TreeView Tree(HardwareConfig hc, string name) => Get<TreeView>(hc, name);

        // Drops a node of another tree onto the configuration tree at dest (or below the last line).
        static void Drop(HardwareConfig hc, TreeNode source, TreeNode dest)
        {
            // The destination is made visible and the messages are pumped so that its Bounds are
            // current. The point is converted to screen coordinates, and with no destination it
            // lies 3 pixels above the tree's bottom edge, below the last line. Copy and Move are
            // allowed, and Copy is the chosen effect.
            TreeView tv = Tree(hc, "tvDMXConfig");
            dest?.EnsureVisible();
            Application.DoEvents();
            Point p = tv.PointToScreen(dest == null ? new Point(5, tv.ClientSize.Height - 3) : new Point(dest.Bounds.X + 2, dest.Bounds.Y + 2));
            var args = new DragEventArgs(new DataObject(source), 0, p.X, p.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.Copy);
            Call(hc, "tvDMXConfig_DragDrop", tv, args);
        }

        static TreeNode RgbModel(HardwareConfig hc) =>
            Tree(hc, "tvModels").Nodes.Cast<TreeNode>().First(n => n.Tag is cDMXSlave s && s.Model == "RGB");

        /// <summary>
        /// Lists every node depth-first, each parent before its children.
        /// </summary>
        static IEnumerable<TreeNode> All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        /// <summary>
        /// With fixedIPs null the editor's field is left as it is; either way the editor is
        /// confirmed with OK.
        /// </summary>
        static Func<Form, bool> LineEditor(string fixedIPs) => On<EditLineNode>(f =>
        {
            if (fixedIPs != null) Get<TextBox>(f, "tbFixedIPs").Text = fixedIPs;
            Click(f, "btnOK_Click");
        });

        [Fact]
        public void ArtNetLineWithFixedIpAndPatchedRgbFixtureIsSentToThatIp()
        {
            var target = IPAddress.Parse("127.0.0.3");
            using (var node = ArtNetTests.Bind(IPAddress.Parse("127.255.255.255"), 10000))
            using (var wire = ArtNetTests.Bind(target, 10000))
            {
                // the test node answers each ArtPoll of the search: one DMX output on universe 0x13
                bool searching = true;
                int answered = 0;
                // The poll interval is cut to 200 ms so the search polls often, and it is restored
                // in finally. The 500 ms receive timeout lets the responder loop notice that
                // searching was cleared.
                int pollInterval = cArtNet.ArtPollInterval_ms;
                cArtNet.ArtPollInterval_ms = 200;
                node.Client.ReceiveTimeout = 500;
                Task answer = Task.Run(() =>
                {
                    byte[] reply = ArtNetTests.Packet(239, 0x2100);
                    IPAddress.Parse("127.0.0.2").GetAddressBytes().CopyTo(reply, 10);
                    reply[14] = 0x36; reply[15] = 0x19;
                    reply[19] = 1;
                    Encoding.ASCII.GetBytes("node").CopyTo(reply, 26);
                    reply[173] = 1;
                    reply[174] = 0x80;
                    reply[190] = 3;
                    while (searching)
                        try
                        {
                            // Each poll (0x2000) is answered to the loopback Art-Net port 6454.
                            // Timeouts and other errors are swallowed, so the loop ends only when
                            // searching is cleared.
                            ArtNetTests.Receive(node, 0x2000);
                            using (var u = new UdpClient())
                                u.Send(reply, reply.Length, new IPEndPoint(IPAddress.Loopback, 6454));
                            answered++;
                        }
                        catch (Exception) { }
                });
                HardwareConfig hc = Open();
                try
                {
                    // Art-Net stays connected once the output used it: then the search lists the
                    // nodes that answered so far, else it connects and waits for them.
                    SpinWait.SpinUntil(() => answered > 0, 1000);
                    Answering(() => Click(hc, "btnInterfaceSearch_Click"), Box(DialogResult.Yes));
                    searching = false;
                    answer.Wait(1000);
                    // Takes the port listed under the node's "Outputs" whose interface serial
                    // number is the node's IP.
                    TreeNode port = All(Tree(hc, "tvInterfaces").Nodes).First(n => n.Tag is cDMXLineInfo l && l.ParentInterface.SerialNumber == "127.0.0.2" && n.Parent.Text == "Outputs");
                    Answering(() => Drop(hc, port, null), LineEditor("127.0.0.3"));
                    TreeNode line = Tree(hc, "tvDMXConfig").Nodes[0];
                    line.Expand();
                    // The RGB model is dropped on the line's first node, address 1, and the apply
                    // button commits the tree into HardwareConfigData.
                    Drop(hc, RgbModel(hc), line.Nodes[0]);
                    Click(hc, "btnUebernehmen_Click");

                    cConfigDMXLine cfg = hc.HardwareConfigData.ConfigDMXLineList.Single();
                    // The line must hold exactly one patched (non-free) slave, and it must be the
                    // RGB model.
                    Assert.Equal("RGB", cfg.slave.Single(s => !s.tag.isFreeAdress).tag.Model);
                    // what the main window's DMX worker does with the configuration
                    cDMXLineInfo tag = cfg.tag;
                    ArtNET.PortAddress adr = tag.ParentInterface.PortInfo[tag.InterfacePortNo].ArtNetAddress;
                    var o = Get<cDMXout>(hc, "dmxOut");
                    o.InitDMXThread();
                    // The output gets the line's internal number, its interface type, the serial
                    // number, the port address and the fixed IPs taken from the committed
                    // configuration.
                    o.SetInterface(tag.InternalDMXLine, tag.ParentInterface.Type, tag.ParentInterface.SerialNumber, adr.Value, adr.FixedIPs);
                    o.ConnectInterfaces();
                    try
                    {
                        // Channels 1 to 3 get 10, 20 and 30 on the manual layer and are then
                        // flushed, as the fixture's three channels.
                        for (int ch = 1; ch <= 3; ch++)
                            o.dmxLayer[0].PrepareLayerValue(Layer.ELayers.LAY_MANUAL, ch, ch * 10);
                        o.dmxLayer[0].FlushPreparedLayerValues();
                        wire.Client.ReceiveTimeout = 100;
                        byte[] p = null;
                        var sw = System.Diagnostics.Stopwatch.StartNew();
                        // For up to 5 s, the DMX thread is processed and wire is read with a 100
                        // ms timeout until a 0x5000 packet arrives; timeouts simply lead to
                        // another round.
                        while (p == null && sw.ElapsedMilliseconds < 5000)
                        {
                            o.ProcessDMXThread();
                            try { p = ArtNetTests.Receive(wire, 0x5000); } catch (SocketException) { } catch (TimeoutException) { }
                        }
                        Assert.NotNull(p);
                        // the node's universe (SubUni, Net), then the fixture's channels
                        Assert.Equal(new byte[] { 0x13, 0 }, p.Skip(14).Take(2).ToArray());
                        // The fixture's channel values start at offset 18 and must match what was
                        // set on the manual layer.
                        Assert.Equal(new byte[] { 10, 20, 30 }, p.Skip(18).Take(3).ToArray());
                    }
                    finally
                    {
                        // The interfaces are disconnected and the thread is processed once more
                        // before the form is closed.
                        o.DisconnectInterfaces(true);
                        o.ProcessDMXThread();
                    }
                }
                finally
                {
                    cArtNet.ArtPollInterval_ms = pollInterval;
                    Close(hc);
                }
            }
        }

        // A virtual output line with the RGB fixture patched at address 1, selected.
        static TreeNode PatchedLine(HardwareConfig hc)
        {
            // Takes the first port found anywhere in the interface tree; the line editor is
            // confirmed unchanged.
            TreeNode port = All(Tree(hc, "tvInterfaces").Nodes).First(n => n.Tag is cDMXLineInfo);
            Answering(() => Drop(hc, port, null), LineEditor(null));
            TreeNode line = Tree(hc, "tvDMXConfig").Nodes[0];
            line.Expand();
            Drop(hc, RgbModel(hc), line.Nodes[0]);
            Assert.Equal("RGB", ((cDMXSlave)line.Nodes[0].Tag).Model);
            // A left click on the fixture's node selects it, which the menu actions in the calling
            // tests work on.
            Call(hc, "tvDMXConfig_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(line.Nodes[0], MouseButtons.Left, 1, 0, 0));
            return line;
        }

        [Fact]
        public void LineEditorCancelledOnAnEmptyConfigurationAddsNoLine()
        {
            HardwareConfig hc = Open(false);
            try
            {
                TreeNode port = All(Tree(hc, "tvInterfaces").Nodes).First(n => n.Tag is cDMXLineInfo);
                // Cancelling the editor on the very first line must leave the configuration tree
                // empty.
                Answering(() => Drop(hc, port, null), On<EditLineNode>(f => f.DialogResult = DialogResult.Cancel));
                Assert.Empty(Tree(hc, "tvDMXConfig").Nodes);
            }
            finally
            {
                Close(hc);
            }
        }

        [Fact]
        public void FixtureMovedToAFreeAddressLandsThere()
        {
            HardwareConfig hc = Open();
            try
            {
                TreeNode line = PatchedLine(hc);
                ToolStripMenuItem moveTo = Get<ToolStripMenuItem>(hc, "SlaveAnAdresseToolStripMenuItem");
                // DropDownOpening fills the move menu: its first item is the line, and that item's
                // sub-items are the free addresses.
                Call(hc, "SlaveAnAdresseToolStripMenuItem_DropDownOpening", moveTo, EventArgs.Empty);
                var lineItem = (ToolStripMenuItem)moveTo.DropDownItems[0];
                lineItem.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Adr. 10").PerformClick();

                // The single patched fixture is now at 10, and its old place at node 0 has become
                // a free address.
                TreeNode moved = line.Nodes.Cast<TreeNode>().Single(n => n.Tag is cDMXSlave s && !s.isFreeAdress);
                Assert.Equal(10, ((cDMXSlave)moved.Tag).StartAdress);
                Assert.True(((cDMXSlave)line.Nodes[0].Tag).isFreeAdress);

                // Moved up into free addresses, it leaves the fixture that follows it in place.
                Drop(hc, RgbModel(hc), line.Nodes[moved.Index + 1]);
                Call(hc, "MoveNodeUp", moved);
                Assert.Equal(new[] { 7, 13 }, line.Nodes.Cast<TreeNode>().Select(n => (cDMXSlave)n.Tag).Where(s => !s.isFreeAdress).Select(s => s.StartAdress));
            }
            finally
            {
                Close(hc);
            }
        }

        [Fact]
        public void FixtureCopiedTwiceTakesTheNextAddressesAndTheCsvExportListsThem()
        {
            string csv = Path.Combine(Folder, "HardwareConfigTests.csv");
            // The CSV from an earlier run is deleted so the export writes a fresh file.
            File.Delete(csv);
            HardwareConfig hc = Open();
            try
            {
                TreeNode line = PatchedLine(hc);
                // The copy asks for a count in a text dialog; "2" makes two copies.
                Answering(() => Click(hc, "SlaveKopierenToolStripMenuItem_Click"), On<EnigmaGUI.EnterTextDialog>(f =>
                {
                    Get<TextBox>(f, "tbText").Text = "2";
                    f.DialogResult = DialogResult.OK;
                }));
                // The three-channel copies follow back to back: 1, 4 and 7.
                Assert.Equal(new[] { 1, 4, 7 }, line.Nodes.Cast<TreeNode>().Select(n => (cDMXSlave)n.Tag).Where(s => !s.isFreeAdress).Select(s => s.StartAdress));

                Answering(() => Click(hc, "dmxConfigTextExportToolStripMenuItem_Click"), FileName(csv));
                // Only lines containing ";RGB;" are kept, and the first field of each must be the
                // fixture's start address.
                Assert.Equal(new[] { "1", "4", "7" }, File.ReadAllLines(csv).Where(l => l.Contains(";RGB;")).Select(l => l.Split(';')[0]));
            }
            finally
            {
                Close(hc);
                File.Delete(csv);
            }
        }

        [Fact]
        public void CategoryAddedWithTheAssignmentDialogsButtonsIsKeptAfterOkAndDroppedAfterCancel()
        {
            HardwareConfig hc = Open(false);
            try
            {
                // Clicking this menu item comes before opening the assignments dialog.
                Get<ToolStripMenuItem>(hc, "dmxConfigBearbeitenToolStripMenuItem").PerformClick();
                var outside = new List<string>();
                var enabled = new List<string>();
                // The dialog is opened twice, first closed with Cancel and then with OK. Both
                // rounds add a "Bühne" category and record any button outside the group box or any
                // enabled button other than add-category.
                foreach (string close in new[] { "btnCancel", "btnOK" })
                    Answering(() => Click(hc, "zuordnungenToolStripMenuItem_Click"), On<EditAssignementNames>(f =>
                    {
                        GroupBox box = Get<GroupBox>(f, "groupBox1");
                        // A button counts as outside when its bounds are not fully inside the
                        // group box's client rectangle.
                        outside.AddRange(box.Controls.OfType<Button>().Where(b => !box.ClientRectangle.Contains(b.Bounds)).Select(b => b.Name));
                        // with no node selected, only a category can be added
                        enabled.AddRange(new[] { "btnAddGroup", "btnDelete", "btnUP", "btnDOWN" }.Where(b => Get<Button>(f, b).Enabled));
                        Get<Button>(f, "btnAddCategory").PerformClick();
                        // the new category's name is typed into the tree's edit box
                        TreeView tree = Get<TreeView>(f, "tvAssignements");
                        // During label editing the tree holds a single child TextBox;
                        // EndEdit(false) commits the typed name.
                        tree.Controls.OfType<TextBox>().Single().Text = "Bühne";
                        tree.SelectedNode.EndEdit(false);
                        Get<Button>(f, close).PerformClick();
                    }));
                Assert.Empty(outside);
                Assert.Empty(enabled);
                // the cancelled one is gone
                Assert.Single(hc.HardwareConfigData.ModelAssignementDefinition.Category, c => c.Name == "Bühne");
                // The kept category is appended after the existing ones.
                Assert.Equal("Bühne", hc.HardwareConfigData.ModelAssignementDefinition.Category.Last().Name);
            }
            finally
            {
                Close(hc);
            }
        }

        [Fact]
        public void UserModelCreatedExportedAndImportedBackIsEqual()
        {
            string zip = Path.Combine(Folder, "HardwareConfigTests.zip");
            string named = Path.Combine(Folder, "Par.moddef");
            File.Delete(zip);
            HardwareConfig hc = Open(false);
            try
            {
                // A new model "Test Par" is created with two functions whose names match their
                // type names.
                Answering(() => Click(hc, "modelNeuToolStripMenuItem_Click"), On<NewSlaveModel>(f =>
                {
                    Get<TextBox>(f, "tbBrand").Text = "Test";
                    Get<TextBox>(f, "tbModel").Text = "Par";
                    DataGridView functions = Get<DataGridView>(f, "dgvFunctions");
                    foreach (string name in new[] { "Dimmer", "Strobe" })
                    {
                        // a new function opens its name for editing
                        Click(f, "btnFunctionADD_Click");
                        functions.EditingControl.Text = name;
                        // its type is chosen in the combo cell, which a click makes current
                        functions.CurrentCell = functions.Rows[functions.RowCount - 1].Cells["colFunctionType"];
                        ((ComboBox)functions.EditingControl).SelectedItem = name;
                    }
                    // EndEdit commits the last cell edit before OK reads the grid.
                    functions.EndEdit();
                    Click(f, "btnOK_Click");
                }));
                TreeView models = Tree(hc, "tvModels");
                // The model just created is the selected node in the model tree.
                var created = (cDMXSlave)models.SelectedNode.Tag;
                Assert.Equal(new[] { "Dimmer", "Strobe" }, created.FunctionList.Select(fn => fn.Name));
                Assert.Equal(new[] { "Dimmer", "Strobe" }, created.FunctionList.Select(fn => fn.Type.ToString()));
                // Its XML is taken before the round trip so it can be compared with the imported
                // model.
                string xml = Xml(created);

                // All user models are exported to the zip, with a save dialog and then a message
                // box answered OK.
                Answering(() => Click(hc, "alleUserModelleToolStripMenuItem_Click"), FileName(zip), Box(DialogResult.OK));
                // Deleting the selected model asks for confirmation; afterwards no node with its
                // GUID may remain.
                Answering(() => Click(hc, "modelLöschenToolStripMenuItem_Click"), Box(DialogResult.Yes));
                Assert.DoesNotContain(models.Nodes.Cast<TreeNode>(), n => ((cDMXSlave)n.Tag).GUID == created.GUID);
                // The zip is imported back, and the model with the same GUID must serialize to the
                // same XML.
                Answering(() => Click(hc, "modelImportierenToolStripMenuItem_Click"), FileName(zip));

                Assert.Equal(xml, Xml(models.Nodes.Cast<TreeNode>().Select(n => (cDMXSlave)n.Tag).Single(m => m.GUID == created.GUID)));

                // a model file of another name is imported under its GUID, so delete removes it
                File.Copy(Path.Combine(UserModels, created.GUIDString + ".moddef"), named, true);
                Answering(() => Click(hc, "modelLöschenToolStripMenuItem_Click"), Box(DialogResult.Yes));
                Answering(() => Click(hc, "modelImportierenToolStripMenuItem_Click"), FileName(named));
                Answering(() => Click(hc, "modelLöschenToolStripMenuItem_Click"), Box(DialogResult.Yes));
                // After the second import and delete, no model file added by this test may remain.
                Assert.Empty(Directory.GetFiles(UserModels).Except(userModelsBefore));
            }
            finally
            {
                Close(hc);
                File.Delete(zip);
                File.Delete(named);
            }
        }

        [Fact]
        public void NodeIpDialogSendsArtIpProgToTheNode()
        {
            using (var node = ArtNetTests.Bind(IPAddress.Parse("127.0.0.2"), 10000))
            {
                // the test node answers each ArtIpProg: a query (command 0) with its address, else
                // with the programmed one
                var received = new List<byte[]>();
                bool running = true;
                node.Client.ReceiveTimeout = 200;
                Task answer = Task.Run(() =>
                {
                    while (running)
                        try
                        {
                            byte[] p = ArtNetTests.Receive(node, 0xF800);
                            lock (received) received.Add(p);
                            byte[] reply = ArtNetTests.Packet(34, 0xF900);
                            if (p[14] == 0)
                                new byte[] { 127, 0, 0, 2, 255, 0, 0, 0, 0x19, 0x36 }.CopyTo(reply, 16);
                            else
                                Array.Copy(p, 16, reply, 16, 10);
                            using (var u = new UdpClient())
                                u.Send(reply, reply.Length, new IPEndPoint(IPAddress.Loopback, 6454));
                        }
                        catch (Exception) { }
                });
                HardwareConfig hc = Open(false);
                try
                {
                    // what the interface search lists for a node
                    Call(hc, "InterfaceListToTreeView", new List<cInterfaceInfo.cData> { new cInterfaceInfo.cData
                        { Type = enumInterfaceType.ART_NET_NODE, SerialNumber = "127.0.0.2", WidgetSN = "127.0.0.2", hasReachableIP = true } });
                    TreeNode nodeEntry = Tree(hc, "tvInterfaces").Nodes[0];
                    Application.DoEvents();
                    // the node's context menu opened under the mouse
                    var over = new Point(nodeEntry.Bounds.X + 2, nodeEntry.Bounds.Y + 2);
                    Cursor.Position = Tree(hc, "tvInterfaces").PointToScreen(over);
                    Get<ContextMenuStrip>(hc, "contextMenuStripArtNetInterface").Show(Tree(hc, "tvInterfaces"), over);
                    Application.DoEvents();
                    Answering(() => Get<ToolStripMenuItem>(hc, "programIPSettingsToolStripMenuItem").PerformClick(),
                        On<SetNodeIPParameters>(f =>
                        {
                            Assert.Equal("127.0.0.2", Get<IPAddressControlLib.IPAddressControl>(f, "ipControl_IP").Text);
                            Get<IPAddressControlLib.IPAddressControl>(f, "ipControl_IP").Text = "10.1.2.3";
                            Click(f, "btnOK_Click");
                        }),
                        Box(DialogResult.OK), Box(DialogResult.OK));
                    lock (received)
                        Assert.Equal(new byte[] { 0x86, 0, 10, 1, 2, 3, 255, 0, 0, 0 }, received.Last().Skip(14).Take(10).ToArray());
                }
                finally
                {
                    // The responder stops within about its 200 ms receive timeout once running is
                    // cleared.
                    running = false;
                    answer.Wait(1000);
                    Close(hc);
                }
            }
        }

        // The model as the files hold it; a function without fixed values has no list when made
        // and an empty one when read back.
        static string Xml(cDMXSlave s)
        {
            // The XML is compared line by line after splitting on "\n", so any other difference in
            // a line, even in its whitespace, still fails the comparison.
            var w = new StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(cDMXSlave)).Serialize(w, s);
            return string.Join("\n", w.ToString().Split('\n').Where(l => l.Trim() != "<FixedValueList />"));
        }
    }
}
