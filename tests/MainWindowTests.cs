/*
 * Tests the main window end to end on a dedicated STA thread, sharing one window across all tests
 * through an xUnit class fixture. MainWindow points XDG_CONFIG_HOME at a fresh temporary folder,
 * resets the static licence and log state, and then shows the form. Tests reach the form's private
 * members by reflection and run UI work through Ui, which marshals to the form's thread. Helpers
 * write a small configuration file, open it through the recent-files menu, and listen on the
 * Art-Net port to check the DMX output. Because the window is shared, each test that changes
 * global settings or output puts them back before it ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ArtNET;
using DeskElements;
using DMXInterface;
using Enigma2Kxx;
using FileUtils;
using HardwareConfigData;
using Xunit;
using SavedButton = ProgramButtonSaveData.ProgramButtonSaveData;

namespace Tests
{
    /// <summary>
    /// The main window as the program's start builds it, on its own UI thread, with an empty
    /// settings folder (first run: no settings file, no configuration). The window starts the log
    /// and the licence itself, which a process does once: all main window tests share it.
    /// </summary>
    public class MainWindow : IDisposable
    {
        public readonly string Home = Path.Combine(Path.GetTempPath(), "mainwin-" + Guid.NewGuid());
        public MainForm Form;
        public bool FirstRun;
        public string FirstConfigurationFile;
        readonly Thread ui;
        readonly string oldHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public MainWindow()
        {
            new TestHost().Before(null); // fixtures come before the first test's hook
            // Raised before the window is built as well as in Ui, so the window's start does not
            // wait for the pool to grow slowly.
            ThreadPool.SetMinThreads(256, 256);
            // Settings and the log go under Home, in CompanyName/ProductName as AppFolder shows;
            // Dispose restores the old value from oldHome.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
            // Home carries a new GUID, so it cannot exist yet unless something creates it, and
            // this check runs before the window starts.
            FirstRun = !Directory.Exists(Home);
            // Other test classes may have started the licence already; the window starts it.
            if (!LicenceTests.Field("AppStartDT").GetValue(null).Equals(DateTime.MinValue))
            {
                // The check above treats DateTime.MinValue as not started: the earlier start's
                // static timers are disposed and both start times are set back to it.
                foreach (string timer in new[] { "DonglePollTimer", "DonglePollWatchdogTimer", "LicenseReadWatchdogTimer" })
                    ((System.Threading.Timer)LicenceTests.Field(timer).GetValue(null)).Dispose();
                LicenceTests.Field("AppStartDT").SetValue(null, DateTime.MinValue);
                LicenceTests.Field("LicenseStartDT").SetValue(null, DateTime.MinValue);
            }
            // The log too may have been started by another test class; the window starts it.
            typeof(evreVo.DebugLog).GetField("initialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            // Shown is set either when the form is first shown or when building or running it
            // throws, so the wait below never lasts longer than its timeout.
            var shown = new ManualResetEventSlim();
            Exception error = null;
            ui = new Thread(() =>
            {
                try
                {
                    Form = new MainForm();
                    Form.Shown += (s, e) => shown.Set();
                    // Application.Run blocks this thread until the form closes; Dispose waits on
                    // that through ui.IsAlive.
                    Application.Run(Form);
                }
                catch (Exception e) { error = e; shown.Set(); }
            }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment on the thread that owns its windows.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Rethrowing through ExceptionDispatchInfo keeps the UI thread's stack trace in the
            // test failure.
            Assert.True(shown.Wait(120000), "main window shown");
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            // This is read right after start, before any test opens a file, because all tests
            // share the window.
            FirstConfigurationFile = Form.CurrentConfigurationFile;
        }

        /// <summary>
        /// Reads a member of MainForm by name, private or public; GetField returns null for an
        /// unknown name, so a misspelt name throws NullReferenceException.
        /// </summary>
        public object Field(string name) =>
            typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Form);

        public T Ui<T>(Func<T> f)
        {
            // The DMX worker and the window's helpers run on pool threads; receivers left by
            // earlier tests hold many, and Mono adds threads above the minimum slowly.
            ThreadPool.SetMinThreads(256, 256);
            // Invoke blocks until f has run on the UI thread and returns its result as object,
            // which is cast back to T.
            return (T)Form.Invoke(f);
        }

        /// <summary>
        /// Clicks a menu item or toolbar button and returns the type names of the windows it
        /// opened (dialogs included), after closing them (a dialog answered with the answer).
        /// </summary>
        public List<string> Click(string item, DialogResult answer = DialogResult.Cancel, int waitMs = 3000)
        {
            // This snapshot of windows that are already visible lets the polling below pick out
            // only the windows the click opened.
            var before = Ui(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList());
            // BeginInvoke rather than Invoke: a click that shows a modal dialog does not return
            // until the dialog closes, so Invoke would hang here.
            Form.BeginInvoke((Action)(() => ((ToolStripItem)Field(item)).PerformClick()));
            var opened = new List<Form>();
            var sw = Stopwatch.StartNew();
            // This polls every 50 ms until a new window appears; if waitMs runs out first, the
            // result is an empty list.
            while (sw.ElapsedMilliseconds < waitMs && opened.Count == 0)
            {
                Thread.Sleep(50);
                opened = Ui(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible && !before.Contains(f)).ToList());
            }
            var all = new List<Form>();
            // Each round waits 200 ms and then closes every new window. Modal ones get the answer
            // first. The loop stops as soon as no new window is left, after at most 10 rounds.
            for (int i = 0; i < 10; i++) // closing may ask again (the answer stays)
            {
                Thread.Sleep(200);
                opened = Ui(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible && !before.Contains(f)).ToList());
                if (opened.Count == 0)
                    break;
                // Except keeps each window once, in the order it was first seen, even when it
                // stays open across rounds.
                all.AddRange(opened.Except(all));
                foreach (Form f in opened)
                    f.BeginInvoke((Action)(() => { if (f.Modal) f.DialogResult = answer; f.Close(); }));
            }
            Ui(() => 0); // the click has returned
            return all.Select(f => f.GetType().Name).ToList();
        }

        /// <summary>Clicks an item that opens no window.</summary>
        public void Do(string item) => Ui(() => { ((ToolStripItem)Field(item)).PerformClick(); return 0; });

        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed)
            {
                // BeginInvoke is used because closing can raise a modal question, which Invoke
                // would wait on forever.
                Form.BeginInvoke((Action)Form.Close);
                // The unsaved-changes question, if any, is answered with No.
                var sw = Stopwatch.StartNew();
                // Allows up to 20 s for the UI thread to end, looking every 100 ms for a modal
                // form other than the main one.
                while (ui.IsAlive && sw.ElapsedMilliseconds < 20000)
                {
                    Thread.Sleep(100);
                    // The form can be disposed between the check and the Invoke; such errors are
                    // ignored and the loop tries again.
                    try
                    {
                        Form question = Form.IsDisposed ? null : Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Modal));
                        question?.Invoke((Action)(() => { question.DialogResult = DialogResult.No; question.Close(); }));
                    }
                    catch (Exception) { }
                }
            }
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldHome);
            // Deleting is best effort: an IOException from a file that is still held is ignored.
            try { Directory.Delete(Home, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another, so tests that bind UDP port 6454
    /// never overlap.
    /// </summary>
    [Collection("Art-Net")]
    public class MainWindowTests : IClassFixture<MainWindow>
    {
        readonly MainWindow w;

        public MainWindowTests(MainWindow window) { w = window; }

        /// <summary>
        /// Matches the settings folder that XDG_CONFIG_HOME set for the window.
        /// </summary>
        string AppFolder => Path.Combine(w.Home, Application.CompanyName, Application.ProductName);

        /// <summary>
        /// A configuration with one Art-Net line to 127.0.0.1 (Net 1, SubUni 3), the two heads of
        /// the engine tests' model patched at addresses 1 and 5, and one desk button for their
        /// two-step program (dimmer 200, then 100).
        /// </summary>
        static string Configuration(string folder)
        {
            // The heads patched onto the line are the slaves of Category[1].Group[1] in the test
            // model.
            var hcd = new cHardwareConfigData { ModelAssignementDefinition = TestModel.Build() };
            var node = new cInterfaceInfo.cData { Type = enumInterfaceType.ART_NET_NODE, SerialNumber = "127.0.0.1" };
            // 0x0103 is the port address whose packets ArtDmx below expects, with Net 1 at byte 15
            // and SubUni 3 at byte 14.
            var address = new PortAddress(0x0103);
            address.FixedIPs.Add(IPAddress.Loopback);
            node.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(EPortModes.DMX_OUTPUT, address));
            var line = new cConfigDMXLine
            {
                name = "Line 1",
                tag = new cDMXLineInfo { InternalDMXLine = 0, InternalDMXLineName = "Line 1", InterfacePortNo = 0, ParentInterface = node, Mode = EPortModes.DMX_OUTPUT }
            };
            foreach (var slave in hcd.ModelAssignementDefinition.Category[1].Group[1].Slave)
                line.slave.Add(new cConfigDMXSlave { name = slave.Model, tag = slave });
            hcd.ConfigDMXLineList.Add(line);
            hcd.DeskSaveData.DeskInfoList.Add(new DeskInfo { Name = "Desk 1", FeedbackColor = System.Drawing.Color.Red });
            hcd.DeskSaveData.ButtonData.Add(new SavedButton { ButtonText = "Two steps", CategoryNo = 1, GroupNo = 1, PgmNo = TestModel.Pgm, Mode = ProgramButtonSaveData.DeskButtonMode.Toggle, TriggerNo = (int)Triggers.Trigger.TriggerMode.TRIG_STEP_PRESET_PSE });
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "show.hcdz");
            // WriteObjectToFile returns 0 on success; the same file is read back with
            // ReadObjectFromFile in the save test.
            Assert.Equal(0, FileHandling.WriteObjectToFile(hcd, file, true));
            return file;
        }

        /// <summary>The DMX values of the first ArtDmx packet for Net 1, SubUni 3 that satisfies the check.</summary>
        static byte[] ArtDmx(UdpClient udp, Func<byte[], bool> check, int timeoutMs = 5000)
        {
            var sw = Stopwatch.StartNew();
            // Each Receive waits at most 100 ms (see Node) and then throws a SocketException,
            // which is ignored, so the loop checks the time again; it returns null when timeoutMs
            // runs out.
            while (sw.ElapsedMilliseconds < timeoutMs)
            {
                try
                {
                    IPEndPoint from = null;
                    byte[] p = udp.Receive(ref from);
                    // Under the Art-Net standard, an 18-byte header precedes 512 channels, bytes 8
                    // and 9 hold OpDmx 0x5000 low byte first, and bytes 14 and 15 hold SubUni and
                    // Net. d[0] is channel 1.
                    if (p.Length == 18 + 512 && p[8] == 0x00 && p[9] == 0x50 && p[14] == 0x03 && p[15] == 0x01 && check(p.Skip(18).ToArray()))
                        return p.Skip(18).ToArray();
                }
                catch (SocketException) { }
            }
            return null;
        }

        /// <summary>Opens the configuration through File, Recent files.</summary>
        void OpenRecent(string file)
        {
            // Putting the file first in the settings' recent list and rebuilding the menu makes it
            // DropDownItems[0] below.
            EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.Insert(0, file);
            w.Ui(() => typeof(MainForm).GetMethod("UpdateRecentFileToolStripMenuItems", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w.Form, null));
            w.Ui(() => { ((ToolStripMenuItem)w.Field("zuletztGeöffneteDateienToolStripMenuItem")).DropDownItems[0].PerformClick(); return 0; });
            Assert.Equal(file, w.Form.CurrentConfigurationFile);
        }

        /// <summary>
        /// Listens where the window sends Art-Net: loopback, port 6454.
        /// </summary>
        static UdpClient Node()
        {
            var udp = new UdpClient();
            // ReuseAddress lets this socket bind port 6454 alongside other sockets already bound
            // there.
            udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            udp.Client.Bind(new IPEndPoint(IPAddress.Loopback, 6454));
            udp.Client.ReceiveTimeout = 100;
            return udp;
        }

        [Fact]
        public void FirstRunOpensTheWindowWithAnEmptyConfigurationAndWritesItsSettings()
        {
            Assert.True(w.FirstRun, "no settings file before the start");
            Assert.True(w.Ui(() => w.Form.Visible));
            Assert.True(File.Exists(Path.Combine(AppFolder, "Settings.dat")));
            Assert.True(File.Exists(Path.Combine(AppFolder, "Enigma.log")));
            Assert.True(string.IsNullOrEmpty(w.FirstConfigurationFile));
            Assert.StartsWith(Application.CompanyName + " " + Application.ProductName, w.Ui(() => w.Form.Text));
            // The DMX output worker must already be running after a first start with no
            // configuration.
            Assert.True(w.Ui(() => ((System.ComponentModel.BackgroundWorker)w.Field("bwDMXOut_Task")).IsBusy), "DMX worker thread");
        }

        [Fact]
        public void ButtonOfARecentConfigurationSendsItsProgramToTheArtNetNode()
        {
            using (UdpClient udp = Node())
            {
                OpenRecent(Configuration(Path.Combine(w.Home, "shows")));
                // Any packet that does not yet show the first step's value proves output started
                // before the press.
                Assert.True(ArtDmx(udp, d => d[0] != 200) != null, "output before the press");

                DeskButton button = w.Ui(() => AllControls(w.Form).OfType<DeskButton>().First(b => b.Text == "Two steps"));
                w.Ui(() =>
                {
                    var down = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                    // The protected mouse handlers are called directly, so the button sees a left
                    // click at 5,5 without real input.
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { down });
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { down });
                    return 0;
                });
                // Heads patched at addresses 1 and 5 show up as d[0] and d[4]; the first step puts
                // 200 on both and 10 on channel 2.
                byte[] dmx = ArtDmx(udp, d => d[0] == 200 && d[4] == 200);
                Assert.True(dmx != null, "first step");
                Assert.Equal(10, dmx[1]);
                Assert.True(ArtDmx(udp, d => d[0] == 100 && d[1] == 20) != null, "second step");
                w.Ui(() => ((torroRa.TrackBarMenuItem)w.Field("trackBarMasterDimmer")).Value = 50);
                // With the master dimmer at 50, both heads read 50.
                Assert.True(ArtDmx(udp, d => d[0] == 50 && d[4] == 50) != null, "master dimmer at 50 %");
                // The master is set back to 100 and the programs are stopped so later tests on the
                // shared window start from full output with nothing active.
                w.Ui(() => ((torroRa.TrackBarMenuItem)w.Field("trackBarMasterDimmer")).Value = 100);
                w.Do("tsbtnBlackoutMaster");
                Assert.Empty(ProgramEngine.cProgramEngine.GetAllActivePrograms());
            }
        }

        [Fact]
        public void StartWithAConfigurationFileLoadsItAndDrivesItsArtNetNode()
        {
            string home = Path.Combine(w.Home, "second");
            string file = Configuration(Path.Combine(home, "shows"));
            // A second program process starts with the configuration file as its argument and its
            // own XDG_CONFIG_HOME, so its settings and log stay apart from the fixture's.
            var start = new ProcessStartInfo("mono", "\"" + typeof(MainForm).Assembly.Location + "\" \"" + file + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
            string log = Path.Combine(home, Application.CompanyName, Application.ProductName, "Enigma.log");
            Func<string> text = () =>
            {
                if (!File.Exists(log)) return "";
                // FileShare.ReadWrite lets the test read the log while the running program still
                // holds it open for writing.
                using (var f = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) return new StreamReader(f).ReadToEnd();
            };
            using (UdpClient udp = Node())
            using (Process program = Process.Start(start))
            {
                try
                {
                    // Allows up to 90 s for the splash to close; if that fails, the message is the
                    // log text so far.
                    Assert.True(SpinWait.SpinUntil(() => text().Contains("Closing Splash-Screen"), 90000), text());
                    Assert.Contains("Hardware Configuration File successfully loaded.", text());
                    Assert.NotNull(ArtDmx(udp, d => true));
                    Assert.False(program.HasExited);
                }
                finally
                {
                    // The process is killed in finally, so it never outlives a failed assertion.
                    program.Kill();
                    program.WaitForExit(5000);
                }
            }
        }

        [Fact]
        public void MenuItemsOpenTheirWindows()
        {
            var expected = new Dictionary<string, string>
            {
                ["dMXDatenAnzeigenToolStripMenuItem"] = "DMXDataView",
                ["hardwareKonfigurationToolStripMenuItem"] = "HardwareConfig",
                ["audioKonfigurationToolStripMenuItem"] = "SoundToLightSettingsForm",
                ["showActiveProgramsToolStripMenuItem"] = "ActiveProgramsViewForm",
                ["effectDesignerToolStripMenuItem"] = "EffectDesignerForm",
                ["showProgramEditToolStripMenuItem"] = "ProgramEditForm",
                ["faderPanelToolStripMenuItem"] = "FaderPanel",
                ["masterProgramEditToolStripMenuItem"] = "MasterProgramEditForm",
                ["editSettingsToolStripMenuItem"] = "SettingsForm",
                ["exportAllProgramsToolStripMenuItem"] = "DialogForm", // the folder browser
                ["shazamToolStripMenuItem"] = "", // the track list needs a licence number: none without a dongle
                ["showChuckNorrisFactToolStripMenuItem"] = "MessageBoxForm",
                ["showDMXThreadInfoToolStripMenuItem"] = "ThreadInfoForm",
                ["internetUpdateToolStripMenuItem"] = "internetUpdate",
                ["showLogfileToolStripMenuItem"] = "evreVoViewer",
                ["showBackupFilesToolStripMenuItem"] = "MessageBoxForm", // no shell opens the folder: its path
                ["showLicenseInformationToolStripMenuItem"] = "SplashScreen",
                ["upgradeLicenseToolStripMenuItem"] = "MessageBoxForm", // no dongle to upgrade
                ["openHelpfileToolStripMenuItem"] = "MessageBoxForm", // no help file beside the program
            };
            // Waiting for the splash to hide keeps it out of the windows that Click counts as
            // newly opened.
            var splash = (Form)w.Field("splashForm"); // the start's splash stays 3 s
            Assert.True(SpinWait.SpinUntil(() => !w.Ui(() => splash.Visible), 5000));
            foreach (var item in expected)
                Assert.Equal(item.Key + ": " + item.Value, item.Key + ": " + (w.Click(item.Key).FirstOrDefault() ?? ""));
        }

        [Fact]
        public void SaveBacksUpTheFileAndNewAndExitAskForUnsavedChanges()
        {
            string file = Configuration(Path.Combine(w.Home, "save"));
            OpenRecent(file);
            string backups = Path.Combine(AppFolder, "Backup");
            // Backups are counted before the save, since other tests may already have left some in
            // the folder.
            int before = Directory.Exists(backups) ? Directory.GetFiles(backups).Length : 0;
            ((cHardwareConfigData)w.Field("HardwareConfigData")).ModelAssignementDefinition.Category[1].Name = "Renamed";

            // After the rename, New asks about unsaved changes; Click answers Cancel by default,
            // so the open file stays.
            Assert.Equal(new[] { "MessageBoxForm" }, w.Click("FileNewtoolStripMenuItem"));
            Assert.Equal(file, w.Form.CurrentConfigurationFile);
            // Exit asks as well; Cancel keeps the window open.
            Assert.Equal(new[] { "MessageBoxForm" }, w.Click("beendenToolStripMenuItem"));
            Assert.True(w.Ui(() => w.Form.Visible));

            w.Do("speichernToolStripMenuItem");
            // One save adds exactly one backup, and the file read back holds the rename.
            Assert.Equal(before + 1, Directory.GetFiles(backups).Length);
            object saved = new cHardwareConfigData();
            Assert.Equal(0, FileHandling.ReadObjectFromFile(ref saved, file));
            Assert.Equal("Renamed", ((cHardwareConfigData)saved).ModelAssignementDefinition.Category[1].Name);

            // Once saved, New asks nothing and leaves no current file, so Save As must open a file
            // dialog.
            w.Do("FileNewtoolStripMenuItem");
            Assert.True(string.IsNullOrEmpty(w.Form.CurrentConfigurationFile));
            // Take(1) checks only the first window opened, since closing the dialog may open more.
            Assert.Equal(new[] { "DialogForm" }, w.Click("speichernUnterToolStripMenuItem").Take(1));
        }

        [Fact]
        public void UserLanguageAndDmxConnectionItemsDoTheirWork()
        {
            var desk = (eucDesk.Desk)w.Field("PrimaryDesk");
            w.Do("noneToolStripMenuItem");
            // The None user locks the desk; Administrator unlocks it.
            Assert.Equal(UserPermissions.EnigmaUsers.None, UserPermissions.Permissions.CurrentUser);
            Assert.True(w.Ui(() => desk.DeskLocked));
            w.Do("administratorToolStripMenuItem");
            Assert.Equal(UserPermissions.EnigmaUsers.Administrator, UserPermissions.Permissions.CurrentUser);
            Assert.False(w.Ui(() => desk.DeskLocked));

            var file = (ToolStripMenuItem)w.Field("dateiToolStripMenuItem");
            w.Do("germanToolStripMenuItem");
            Assert.Equal("&Datei", w.Ui(() => file.Text));
            w.Do("englishToolStripMenuItem");
            Assert.Equal("&File", w.Ui(() => file.Text));

            OpenRecent(Configuration(Path.Combine(w.Home, "dmx")));
            Assert.True(SpinWait.SpinUntil(() => w.Form.DMXout.isConnected, 5000));
            // Disconnecting asks first; Yes confirms it, and the connection then drops.
            Assert.Equal(new[] { "MessageBoxForm" }, w.Click("disconnectDMXToolStripMenuItem", DialogResult.Yes));
            Assert.True(SpinWait.SpinUntil(() => !w.Form.DMXout.isConnected, 5000));
            w.Do("connectDMXToolStripMenuItem");
            Assert.True(SpinWait.SpinUntil(() => w.Form.DMXout.isConnected, 5000));
        }

        /// <summary>An ArtDmx packet for Net 0, SubUni 0 with the first channel at the value.</summary>
        static void RemoteControl(UdpClient u, byte value)
        {
            // The array starts zeroed, so byte 7 ends "Art-Net" with a zero byte, and Net, SubUni
            // and the sequence stay 0.
            var p = new byte[18 + 512];
            System.Text.Encoding.ASCII.GetBytes("Art-Net").CopyTo(p, 0);
            p[9] = 0x50; // OpDmx
            // Byte 11 is the low byte of the protocol version, 14; bytes 16 and 17 hold the length
            // high byte first, so 0x02 0x00 means 512.
            p[11] = 14;
            p[16] = 0x02; // 512 channels
            p[18] = value;
            u.Send(p, p.Length, new IPEndPoint(IPAddress.Loopback, 6454));
        }

        [Fact]
        public void ArtNetRemoteControlChannelHoldsTheFirstDeskButton()
        {
            OpenRecent(Configuration(Path.Combine(w.Home, "remote")));
            // The setting is static and shared, so finally turns it off again.
            EnigmaSettings.Settings.Actual.ART_EnableRemoteControl = true;
            try
            {
                using (var u = new UdpClient())
                {
                    // 255 on channel 1 starts one program; 0 stops it again.
                    RemoteControl(u, 255);
                    Assert.True(SpinWait.SpinUntil(() => ProgramEngine.cProgramEngine.GetAllActivePrograms().Count == 1, 5000));
                    RemoteControl(u, 0);
                    Assert.True(SpinWait.SpinUntil(() => ProgramEngine.cProgramEngine.GetAllActivePrograms().Count == 0, 5000));
                }
            }
            finally { EnigmaSettings.Settings.Actual.ART_EnableRemoteControl = false; }
        }

        [Fact]
        public void MidiMappingSetInTheSettingsReachesItsPortWithoutARestart()
        {
            OpenRecent(Configuration(Path.Combine(w.Home, "midi")));
            // Four mappings, all on device "None" except the first.
            var maps = Enumerable.Range(0, 4).Select(i => new MidiIO.MidiMappingData { DeviceName = "None" }).ToList();
            maps[0].DeviceName = "Stand-in MIDI";
            maps[0].CheckColorTable();
            foreach (var colour in maps[0].ColorTable[0])
                colour.MidiColorNo_normal = 5; // any lit colour
            maps[0].Entries.Add(new MidiIO.MidiMappingEntry { MidiFunctionType = MidiIO.EMidiFunctionType.MIDI_ON_OFF, InputDataText = "90 3C", FeedbackDataText = "90 3C" });
            using (UdpClient udp = Node())
            {
                w.Ui(() => EnigmaSettings.Settings.Actual.MIDI_MAP_List = maps);
                // Drains what the device has already received, so the search below sees only new
                // output.
                MidiTests.DeviceReceived();
                // Note on 0x3C with velocity 0x7F, then its note off, as six MIDI bytes.
                MidiTests.winmm_stub_midi_in_write(new byte[] { 0x90, 0x3C, 0x7F, 0x80, 0x3C, 0x40 }, 6);
                Assert.True(ArtDmx(udp, d => d[0] == 200 && d[4] == 200) != null, "the mapped note starts the button's program");
                var sent = new List<byte>();
                // Output is gathered over several reads, because the feedback message may arrive
                // split; BitConverter.ToString joins the bytes with hyphens.
                Assert.True(SpinWait.SpinUntil(() => { sent.AddRange(MidiTests.DeviceReceived()); return BitConverter.ToString(sent.ToArray()).Contains("90-3C-05"); }, 5000), "its LED lit");
                w.Do("tsbtnBlackoutMaster");
            }
            // Sets all four mappings back to "None" for the later tests.
            w.Ui(() => EnigmaSettings.Settings.Actual.MIDI_MAP_List = Enumerable.Range(0, 4).Select(i => new MidiIO.MidiMappingData { DeviceName = "None" }).ToList());
        }

        [Fact]
        public void ToolbarShowsEveryItemWhole()
        {
            var strip = (ToolStrip)w.Field("toolStrip");
            w.Ui(() =>
            {
                ((ToolStripItem)w.Field("toolStripVLJView")).Visible = true; // as with a VLJ desk
                // The window at its size from the resources (the tests' screen may be narrower).
                w.Form.ClientSize = (System.Drawing.Size)new System.ComponentModel.ComponentResourceManager(typeof(MainForm)).GetObject("$this.ClientSize");
                return 0;
            });
            foreach (ToolStripItem item in w.Ui(() => strip.Items.Cast<ToolStripItem>().Where(i => i.Available).ToList()))
                w.Ui(() =>
                {
                    // Each shown item must sit in the main strip, not the overflow, be wider than
                    // 1 pixel, and lie within the display rectangle.
                    Assert.True(item.Placement == ToolStripItemPlacement.Main && item.Width > 1 && strip.DisplayRectangle.Contains(item.Bounds), item.Name + " " + item.Bounds);
                    var host = item as ToolStripControlHost;
                    host?.Control.Refresh(); // the volume meter lays its lamps out when it paints
                    // Each visible child of a hosted control must fit inside it and be the child
                    // found at its own centre, so no sibling covers it.
                    foreach (Control c in host?.Control.Controls.Cast<Control>().Where(c => c.Visible) ?? new Control[0])
                        Assert.True(host.Control.ClientRectangle.Contains(c.Bounds) && host.Control.GetChildAtPoint(new System.Drawing.Point(c.Left + c.Width / 2, c.Top + c.Height / 2)) == c, item.Name + ": " + c.Name + " " + c.Bounds);
                    return 0;
                });
        }

        /// <summary>
        /// Walks depth-first, yielding each control before its children, down every level.
        /// </summary>
        static IEnumerable<Control> AllControls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));
    }
}
