/*
 * Checks the static Settings store: save and load round trips, fallback to defaults,
 * PropertyChanged notifications, edits made through SettingsForm and its MIDI mapping control, and
 * the user rights of Permissions. Each test first points Settings.Filename at a fresh file in a
 * random temp directory, so no test reads another's file. Form tests find controls by name, change
 * them and press the AcceptButton, which saves. Init and then Load follow, so the asserts see what
 * reached the file rather than what stayed in memory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnigmaSettings;
using MidiIO;
using UserPermissions;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The directory isn't created here; the tests expect Save to cope with it missing, and the
        /// corrupt-file test creates it itself.
        /// </summary>
        static string TempFile() => Path.Combine(Path.GetTempPath(), "lightdesk-test-" + Path.GetRandomFileName(), "Settings.dat");

        [Fact]
        public void SavedSettingsLoadBack()
        {
            Settings.Filename = TempFile();
            Settings.Init();
            Settings.Actual.ART_Enable = false;
            Settings.Actual.ART_RemoteControlUni = 7;
            Settings.Actual.S2L_VolumeFallTime = 1.25;
            Settings.Actual.GEN_ClockStyle = lorleTix.Clock.EClockMode.AnalogWithSeconds;
            Settings.Actual.IU_VersionFileUrlRelease = "http://127.0.0.1/x.xml";
            // The loaded list must hold only this entry, so the list starts empty.
            Settings.Actual.GEN_Recent_DMXHardwareConfigFile.Insert(0, "show.xml");
            Settings.Actual.GEN_MainFormPositionPatameters.Width = 640;
            Settings.Actual.DBS_LastProgramButtonSaveData.PgmNo = 5;
            // Replaces a list that holds items by default.
            Settings.Actual.PGM_AUTO_OpenSearchStrings = new List<string> { "open", "shutter open" };
            Settings.Save();

            // Init runs before Load so the asserted values come from the file rather than from
            // memory.
            Settings.Init();
            Settings.Load();
            Assert.False(Settings.Actual.ART_Enable);
            Assert.Equal(7, Settings.Actual.ART_RemoteControlUni);
            Assert.Equal(1.25, Settings.Actual.S2L_VolumeFallTime);
            Assert.Equal(lorleTix.Clock.EClockMode.AnalogWithSeconds, Settings.Actual.GEN_ClockStyle);
            Assert.Equal("http://127.0.0.1/x.xml", Settings.Actual.IU_VersionFileUrlRelease);
            Assert.Equal(new[] { "show.xml" }, Settings.Actual.GEN_Recent_DMXHardwareConfigFile);
            Assert.Equal(640, Settings.Actual.GEN_MainFormPositionPatameters.Width);
            Assert.Equal(5, Settings.Actual.DBS_LastProgramButtonSaveData.PgmNo);
            // Lists with items by default come back as saved, not added to the defaults.
            Assert.Equal(new[] { "open", "shutter open" }, Settings.Actual.PGM_AUTO_OpenSearchStrings);
            // A list left untouched comes back with its default.
            Assert.Equal(new[] { "closed" }, Settings.Actual.PGM_AUTO_CloseSearchStrings);
        }

        [Fact]
        public void MissingCorruptOrPartialFileGivesDefaults()
        {
            // No file exists yet at this new path.
            Settings.Filename = TempFile();
            Settings.Actual.ART_Enable = false;
            // A missing file resets values to their defaults, undoing the change just made:
            // ART_Enable is true and DMX_RefreshRate is 40 by default.
            Settings.Load();
            Assert.True(Settings.Actual.ART_Enable);
            Assert.Equal(40, Settings.Actual.DMX_RefreshRate);

            Directory.CreateDirectory(Path.GetDirectoryName(Settings.Filename));
            // With truncated XML, Load still gives defaults and doesn't throw.
            File.WriteAllText(Settings.Filename, "<Settings><ART_Enable>fal");
            Settings.Actual.ART_Enable = false;
            Settings.Load();
            Assert.True(Settings.Actual.ART_Enable);

            // A file with a single value loads that value and leaves every other setting at its
            // default.
            File.WriteAllText(Settings.Filename, "<Settings><ART_Enable>false</ART_Enable></Settings>");
            Settings.Load();
            Assert.False(Settings.Actual.ART_Enable);
            Assert.Equal(40, Settings.Actual.DMX_RefreshRate);
            Assert.Equal(new[] { "open" }, Settings.Actual.PGM_AUTO_OpenSearchStrings);
        }

        [Fact]
        public void ChangeRaisesPropertyChangedWithItsName()
        {
            Settings.Filename = TempFile();
            Settings.Init();
            var names = new List<string>();
            PropertyChangedEventHandler h = (s, e) => names.Add(e.PropertyName);
            Settings.PropertyChanged += h;
            try
            {
                // The first set differs from the value after Init and raises GEN_ShowClock; the
                // second is equal and raises nothing.
                Settings.Actual.GEN_ShowClock = false;
                Settings.Actual.GEN_ShowClock = false;
                Settings.Load();
            }
            finally
            {
                Settings.PropertyChanged -= h;
            }
            // A value set again unchanged raises nothing; Load raises "ALL" once.
            Assert.Equal(new[] { "GEN_ShowClock", "ALL" }, names);
        }

        [Fact]
        public void SettingsFormEditsAValueAndSavesIt()
        {
            Settings.Filename = TempFile();
            Settings.Init();
            using (var frm = new eucSettingsForm.SettingsForm())
            {
                // Shown so its controls are created; each one is found by the name of the setting
                // it edits.
                frm.Show();
                ((CheckBox)frm.Controls.Find("ART_Enable", true)[0]).Checked = false;
                ((NumericUpDown)frm.Controls.Find("DMX_RefreshRate", true)[0]).Value = 30;
                ((ComboBox)frm.Controls.Find("ART_ArtPoll_BroadcastMode", true)[0]).SelectedItem = ArtNET.ArtNetCommunication.EArtPollBroadcastMode.LimitedBroadcast;
                ((TextBox)frm.Controls.Find("PGM_AUTO_OpenSearchStringsXml", true)[0]).Lines = new[] { "open", "shutter" };
                ((Button)frm.AcceptButton).PerformClick();
            }
            // The AcceptButton saved to the file, and reloading proves it.
            Settings.Init();
            Settings.Load();
            Assert.False(Settings.Actual.ART_Enable);
            Assert.Equal(30, Settings.Actual.DMX_RefreshRate);
            Assert.Equal(ArtNET.ArtNetCommunication.EArtPollBroadcastMode.LimitedBroadcast, Settings.Actual.ART_ArtPoll_BroadcastMode);
            Assert.Equal(new[] { "open", "shutter" }, Settings.Actual.PGM_AUTO_OpenSearchStrings);
        }

        [Fact]
        public void MidiMappingEditedExportedAndImportedInTheFormIsSavedAndRaisesItsChange()
        {
            Settings.Filename = TempFile();
            Settings.Init();
            // The export file goes into the test's temp directory, which is created here.
            string export = Path.Combine(Directory.CreateDirectory(Path.GetDirectoryName(Settings.Filename)).FullName, "map.xml");
            var names = new List<string>();
            PropertyChangedEventHandler h = (s, e) => names.Add(e.PropertyName);
            using (var frm = new eucSettingsForm.SettingsForm())
            {
                frm.Show();
                var select = (ComboBox)frm.Controls.Find("cbMapping", true)[0];
                var ctl = (eucMidiMappingSettings.eucMidiMappingSettings)frm.Controls.Find("midiMapping", true)[0];
                // Switches the control to mapping 1, which gets the edits below.
                select.SelectedIndex = 1;
                ((NumericUpDown)ctl.Controls.Find("nudFeedbackLEDDimFactor", true)[0]).Value = 25;
                ctl.MappingData.Entries.Add(new MidiMappingEntry { MidiFunctionType = EMidiFunctionType.ON_OFF, MidiFunctionIndex = 3, InputDataText = "90 3C", FeedbackDataText = "90 3C" });
                ctl.MappingData.ColorTable[2][1].MidiColorNo_normal = 9;
                // Exports mapping 1 and then imports the file into mapping 0, which must end up
                // equal to it.
                Assert.Equal(0, ctl.ExportMapping(export));
                select.SelectedIndex = 0;
                Assert.Equal(0, ctl.Import(export));
                // a mapping shown after one whose device is in the list keeps its own device
                select.SelectedIndex = 2;
                ((ComboBox)ctl.Controls.Find("cbDevice", true)[0]).Text = "Stand-in MIDI";
                // Mapping 3 is shown after a device was typed for mapping 2, and its own device
                // must stay "None".
                select.SelectedIndex = 3;
                // Subscribed only around OK, so just the save's notifications are collected.
                Settings.PropertyChanged += h;
                try
                {
                    ((Button)frm.AcceptButton).PerformClick();
                }
                finally
                {
                    Settings.PropertyChanged -= h;
                }
            }
            // The main window reconnects and sets the feedback of its MIDI ports on this name.
            Assert.Equal(new[] { "MIDI_MAP_List" }, names);
            Settings.Init();
            Settings.Load();
            var maps = Settings.Actual.MIDI_MAP_List;
            // Four mappings, indexed as cbMapping selects them.
            Assert.Equal(4, maps.Count);
            Assert.Equal(25, maps[1].FeedbackLEDDimFactorPercent);
            Assert.Equal("90 3C", maps[1].Entries.Single().InputDataText);
            Assert.Equal(9, maps[1].ColorTable[2][1].MidiColorNo_normal);
            var xs = new System.Xml.Serialization.XmlSerializer(typeof(MidiMappingData));
            System.Func<MidiMappingData, string> xml = m => { var w = new StringWriter(); xs.Serialize(w, m); return w.ToString(); };
            // Mapping 0 serializes the same as mapping 1, so the import copied every member.
            Assert.Equal(xml(maps[1]), xml(maps[0]));
            Assert.Empty(maps[2].Entries);
            // Mapping 2 keeps the typed device and mapping 3 keeps its own.
            Assert.Equal(new[] { "Stand-in MIDI", "None" }, maps.Skip(2).Select(m => m.DeviceName));
        }

        [Fact]
        public void MidiMappingRowTypedIntoTheGridIsKeptAfterOK()
        {
            Settings.Filename = TempFile();
            Settings.Init();
            using (var frm = new eucSettingsForm.SettingsForm())
            {
                frm.Show();
                var grid = (DataGridView)frm.Controls.Find("dgvMappingEntries", true)[0];
                // a value the cell can't take adds nothing
                foreach (string text in new[] { "ZZ", "90 3C" })
                {
                    // Each text is typed into the Input Data cell of the new row and committed, as
                    // a user editing it would.
                    grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["Input Data [hex]"];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = text;
                    grid.EndEdit();
                }
                ((Button)frm.AcceptButton).PerformClick();
            }
            Settings.Init();
            Settings.Load();
            // Single proves the rejected text left no row behind.
            Assert.Equal("90 3C", Settings.Actual.MIDI_MAP_List[0].Entries.Single().InputDataText);
        }

        [Fact]
        public void MidiMappingGridClickedWhileTheInitDataGridEditsTakesTheKeys()
        {
            Settings.Filename = TempFile();
            Settings.Init();
            using (var frm = new eucSettingsForm.SettingsForm())
            {
                frm.Show();
                var init = (DataGridView)frm.Controls.Find("dgvInitData", true)[0];
                var mapping = (DataGridView)frm.Controls.Find("dgvMappingEntries", true)[0];
                var tabs = frm.Controls.OfType<TabControl>().Single();
                // Selects the MIDI tab so both grids are visible and can take focus.
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "MIDI");
                init.Focus();
                init.CurrentCell = init.Rows[0].Cells[0];
                // Leaves the init data grid in edit mode when the click arrives.
                init.BeginEdit(true);
                // A left button press on the empty row, as the window system hands it to the grid
                var cell = mapping.GetCellDisplayRectangle(2, mapping.NewRowIndex, false);
                // Calls WndProc by reflection with WM_LBUTTONDOWN (0x201). wParam 1 marks the left
                // button as held, and lParam packs y in the high word and x in the low word, two
                // pixels inside column 2 of the new row.
                typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(mapping, new object[] { Message.Create(mapping.Handle, 0x201, (IntPtr)1, (IntPtr)((cell.Y + 2) << 16 | (cell.X + 2))) });
                Application.DoEvents();
                // The mapping grid has taken focus from the grid that was editing.
                Assert.True(mapping.Focused);
            }
        }

        [Fact]
        public void UserRightsFollowTheUser()
        {
            // Starts from None so both later SetUser calls are changes and raise UserChanged.
            Permissions.SetUser(EnigmaUsers.None);
            var users = new List<EnigmaUsers>();
            System.EventHandler<UserChangedEventArgs> h = (s, e) => users.Add(e.NewUser);
            Permissions.UserChanged += h;
            try
            {
                Permissions.SetUser(EnigmaUsers.Administrator);
                Assert.True(Permissions.RequestUserRight(UserRightFlags.EditSettings));
                Permissions.SetUser(EnigmaUsers.StandardUser);
                Assert.True(Permissions.RequestUserRight(UserRightFlags.LoadHardwareConfig));

                // A refused right is told in a message box; the timer closes it.
                int closed = 0;
                // A WinForms timer ticks inside the message box's modal loop and closes every open
                // form.
                using (var t = new Timer { Interval = 100 })
                {
                    t.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) { f.Close(); closed++; } };
                    t.Start();
                    // StandardUser lacks EditSettings, so the request is refused.
                    Assert.False(Permissions.RequestUserRight(UserRightFlags.EditSettings));
                }
                // Proves that a form, the message box, was open to be closed.
                Assert.True(closed > 0);
            }
            finally
            {
                Permissions.UserChanged -= h;
            }
            // UserChanged reports each new user once and in order; the reset to None happened
            // before subscribing.
            Assert.Equal(new[] { EnigmaUsers.Administrator, EnigmaUsers.StandardUser }, users.ToArray());
        }
    }
}
