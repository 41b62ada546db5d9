/*
 * Exercises MidiPort and its MidiMapping end to end. Input bytes are pushed into the device with
 * winmm_stub_midi_in_write and come back as DataReceived events, and whatever the port sends is
 * drained with DeviceReceived and compared byte for byte. Each test builds a one-entry mapping
 * with Mapping and opens the port with Connect, which first discards leftover output so later
 * reads hold only this test's bytes. LED feedback goes in through Feedback, and the test then
 * waits on WaitForLEDRefresh. The reconnect test pumps the WinForms message queue with Pump
 * because the port's timers run there, and the last test round-trips a mapping through the
 * settings control and compares the XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MidiIO;
using normeRo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Through the stand-in MIDI device of libwinmm.so (stubs/native/winmm.c): one device, so
    /// these tests run one after the other and each closes its port.
    /// </summary>
    public class MidiTests
    {
        /// <summary>
        /// Name under which Connect opens the port.
        /// </summary>
        const string Device = "Stand-in MIDI";

        /// <summary>
        /// Feeds raw bytes into the device's input side as if played on it; the port raises one
        /// DataReceived per complete message, so nine bytes give three events in the first test.
        /// </summary>
        [DllImport("winmm.dll")]
        internal static extern int winmm_stub_midi_in_write(byte[] data, int len);

        /// <summary>
        /// Copies up to max bytes that the port has sent to the device into data and returns how
        /// many were copied.
        /// </summary>
        [DllImport("winmm.dll")]
        static extern int winmm_stub_midi_out_read(byte[] data, int max);

        /// <summary>
        /// Returns everything the port sent since the last call. The tests rely on each read taking
        /// the bytes out, so a following read starts empty; the 65536-byte buffer bounds one read.
        /// </summary>
        internal static byte[] DeviceReceived()
        {
            var buffer = new byte[65536];
            int n = winmm_stub_midi_out_read(buffer, buffer.Length);
            return buffer.Take(n).ToArray();
        }

        /// <summary>
        /// Keeps the trailing count bytes, for checks where the port may have sent other messages
        /// first. If count exceeds the length, Skip gets a negative number and the whole array
        /// comes back.
        /// </summary>
        static byte[] Last(byte[] bytes, int count)
        {
            return bytes.Skip(bytes.Length - count).ToArray();
        }

        /// <summary>
        /// Builds mapping data with a single entry; input and feedback are hex text, and function
        /// must name an EMidiFunctionType member or Enum.Parse throws. CheckColorTable runs first
        /// because the tests look up and change ColorTable entries.
        /// </summary>
        static MidiMappingData Mapping(string function, uint index, string input, string feedback)
        {
            var data = new MidiMappingData();
            data.CheckColorTable();
            data.Entries.Add(new MidiMappingEntry
            {
                MidiFunctionType = (EMidiFunctionType)Enum.Parse(typeof(EMidiFunctionType), function),
                MidiFunctionIndex = index,
                InputDataText = input,
                FeedbackDataText = feedback
            });
            return data;
        }

        static MidiPort Connect(MidiMappingData data)
        {
            // Drains output left over from an earlier test so the asserts see only this port's
            // bytes.
            DeviceReceived();
            var port = new MidiPort();
            port.Mapping.Import(data);
            // ConnectAdvanced returns false when the port opened; a true result fails the test
            // before the port is used.
            Assert.False(port.ConnectAdvanced(Device, 0, false, false));
            return port;
        }

        /// <summary>
        /// Sends LED feedback for MIDI_ON_OFF index 3, the index every mapping here uses, so it
        /// reaches the entry's feedback text. dimmed drives both dimmed flags and IsOff together.
        /// </summary>
        static void Feedback(MidiPort port, Color color1, bool dimmed, Color color2, ESpeedMode speed = ESpeedMode.NormalSpeed)
        {
            // as the main window passes the desk's feedback on (MainForm.MidiFeedbackDesk)
            port.Mapping.LEDBlink(new MidiFeedbackInfo
            {
                MidiFuntionType = EMidiFunctionType.MIDI_ON_OFF,
                MidiFunctionIndex = 3,
                Color1 = color1,
                Color1_Dimmed = dimmed,
                Color2 = color2,
                Color2_Dimmed = dimmed,
                IsOff = dimmed
            }, EBlinkMode.Toggle, speed);
        }

        [Fact]
        public void NoteFromTheDeviceArrivesAsItsDeskFunctionAndNoteOffReleasesIt()
        {
            // In MIDI terms, 90 3C is a note-on for note 0x3C on channel 1; the mapping binds it
            // to MIDI_ON_OFF 3.
            using (var port = Connect(Mapping("MIDI_ON_OFF", 3, "90 3C", "")))
            {
                var received = new List<MidiDataReceivedEventArgs>();
                port.DataReceived += (s, e) => received.Add(e);

                // Three messages in one write: a note-on for 3C, a note-off for 3C with velocity
                // 40, and a note-on for 3D, which no entry maps.
                winmm_stub_midi_in_write(new byte[] { 0x90, 0x3C, 0x7F, 0x80, 0x3C, 0x40, 0x90, 0x3D, 0x7F }, 9);

                Assert.Equal(3, received.Count);
                Assert.Equal(new byte[] { 0x90, 0x3C, 0x7F }, received[0].RawData);
                var key = received[0].MidiKeyInputInfo;
                Assert.Equal(EMidiFunctionType.MIDI_ON_OFF, key.MidiFuntionType);
                Assert.Equal(3u, key.MidiFunctionIndex);
                Assert.True(key.IsON);
                // The note-off matches the same entry and is reported as IsOFF rather than as a
                // separate function.
                Assert.Equal(EMidiFunctionType.MIDI_ON_OFF, received[1].MidiKeyInputInfo.MidiFuntionType);
                Assert.True(received[1].MidiKeyInputInfo.IsOFF);
                // The unmapped message still raises DataReceived, with RawData but no key info.
                Assert.Null(received[2].MidiKeyInputInfo);
                // LastReceivedDataText holds the most recent message as spaced hex, here the
                // unmapped one.
                Assert.Equal("90 3D 7F", port.Mapping.LastReceivedDataText);
            }
        }

        [Fact]
        public void FeedbackOfACheckedButtonReachesTheDeviceAsItsNoteAndColourNumber()
        {
            var data = Mapping("MIDI_ON_OFF", 3, "90 3C", "90 3C");
            // The red entry of the first colour table gets colour number 5 when lit and 1 when
            // dimmed; the expected bytes show that number sent as the third byte after the
            // feedback text.
            var red = data.ColorTable[0].First(c => c.PC_Color.ToArgb() == Color.Red.ToArgb());
            red.MidiColorNo_normal = 5;
            red.MidiColorNo_dimmed = 1;
            using (var port = Connect(data))
            {
                Feedback(port, Color.Red, false, Color.Red);
                // WaitForLEDRefresh waits up to 1000 ms until the pending LED state has been sent.
                Assert.Equal(MidiMapping.enumWaitForLEDRefreshResult.Refreshed, port.Mapping.WaitForLEDRefresh(1000));
                // Only the tail is checked because connecting may have sent other bytes first.
                Assert.Equal(new byte[] { 0x90, 0x3C, 0x05 }, Last(DeviceReceived(), 3));

                Feedback(port, Color.Red, true, Color.Red);
                Assert.Equal(MidiMapping.enumWaitForLEDRefreshResult.Refreshed, port.Mapping.WaitForLEDRefresh(1000));
                // The full read is exact here because the previous read emptied the output: only
                // the dimmed message 90 3C 01 went out.
                Assert.Equal(new byte[] { 0x90, 0x3C, 0x01 }, DeviceReceived());

                // closing the desk: LED updates stop, then every LED goes off
                port.Mapping.DisableLEDUpdate = true;
                // With DisableLEDUpdate set, this lit feedback must not reach the device; the read
                // that follows shows only the all-off message.
                Feedback(port, Color.Red, false, Color.Red);
                port.Mapping.LEDAllOff(true);
                Assert.Equal(MidiMapping.enumWaitForLEDRefreshResult.Refreshed, port.Mapping.WaitForLEDRefresh(1000));
                Assert.Equal(new byte[] { 0x90, 0x3C, 0x00 }, DeviceReceived());
            }
        }

        [Fact]
        public void ButtonHeldOnAnotherDeskBlinksBetweenBothColours()
        {
            var data = Mapping("MIDI_ON_OFF", 3, "90 3C", "90 3C");
            // Red is colour number 5 and blue is 7, so each byte seen on the wire tells which
            // colour was shown.
            data.ColorTable[0].First(c => c.PC_Color.ToArgb() == Color.Red.ToArgb()).MidiColorNo_normal = 5;
            data.ColorTable[0].First(c => c.PC_Color.ToArgb() == Color.Blue.ToArgb()).MidiColorNo_normal = 7;
            using (var port = Connect(data))
            {
                // Red as first colour and blue as second, with fast blinking, makes the LED
                // alternate between the two.
                Feedback(port, Color.Red, false, Color.Blue, ESpeedMode.Fast);
                var sent = new List<byte>();
                // Polls up to 40 times at 20 ms, 800 ms in all, and stops early once both colour
                // numbers have gone out.
                for (int i = 0; i < 40 && !(sent.Contains(5) && sent.Contains(7)); i++)
                {
                    System.Threading.Thread.Sleep(20);
                    sent.AddRange(DeviceReceived());
                }
                Assert.Contains((byte)5, sent);
                Assert.Contains((byte)7, sent);
            }
        }

        [Fact]
        public void RgbFeedbackGoesOutAsSysExScaledByBrightnessAndDimFactor()
        {
            // The feedback text is a SysEx header starting with F0; the test expects the three
            // colour bytes appended after it and F7 ending the message.
            var data = Mapping("MIDI_ON_OFF", 3, "90 3C", "F0 00 20 29 02 18 0B 51");
            // Limits the lit brightness to half; the dim factor then takes the dimmed colour down
            // to 10% of that.
            data.FeedbackLEDMaxBrightnessPercent = 50;
            data.FeedbackLEDDimFactorPercent = 10;
            using (var port = Connect(data))
            {
                Feedback(port, Color.FromArgb(255, 0, 128), false, Color.Empty);
                Assert.Equal(MidiMapping.enumWaitForLEDRefreshResult.Refreshed, port.Mapping.WaitForLEDRefresh(1000));
                // The expected values match scaling each 0..255 channel to 0..127 and then by 50%,
                // truncated: 255 becomes 127 and then 63, and 128 becomes about 63.7 and then 31.
                Assert.Equal(new byte[] { 0x51, 63, 0, 31, 0xF7 }, Last(DeviceReceived(), 5));

                Feedback(port, Color.FromArgb(255, 0, 128), true, Color.Empty);
                Assert.Equal(MidiMapping.enumWaitForLEDRefreshResult.Refreshed, port.Mapping.WaitForLEDRefresh(1000));
                // Dimmed, 10% of 63.5 and 31.9 truncates to 6 and 3. The full message is compared
                // because the previous read emptied the output.
                Assert.Equal(new byte[] { 0xF0, 0x00, 0x20, 0x29, 0x02, 0x18, 0x0B, 0x51, 6, 0, 3, 0xF7 }, DeviceReceived());
            }
        }

        [Fact]
        public void LostOutputReconnectsByItsTimerAndIsInitialisedAgain()
        {
            var data = Mapping("MIDI_ON_OFF", 3, "90 3C", "");
            // An initialisation command the port must send each time the output opens; it is
            // checked after the first connect and again after the reconnect.
            data.InitialisationCommands.Add(new MidiMappingInitialisationCommand { InitDataText = "B0 00 7F" });
            using (var port = Connect(data))
            {
                var states = new List<MidiConnectionState>();
                // Records output-side state changes only, so input changes can't interleave with
                // the expected sequence.
                port.ConnectionStateChanged += (s, e) => { if (e.isMidiOUT) states.Add(e.State); };
                Application.DoEvents(); // gives the test thread the message queue the timers run on
                port.EnableAutoReconnect(100);
                // Waits up to five seconds for the reconnect timer to report Connected.
                Pump(() => states.Contains(MidiConnectionState.Connected));
                // the keep-alive probe of the reconnect timer keeps the device open
                Assert.True(port.Output.isOpen);
                Assert.Equal(new byte[] { 0xB0, 0x00, 0x7F }, DeviceReceived());

                // Closing the output without the port's knowledge makes the device look lost; the
                // timer must notice this and open it again.
                port.Output.Close();
                Pump(() => states.Count(s => s == MidiConnectionState.Connected) == 2);
                // Each connection passes JustConnected before Connected, and the loss passes
                // JustDisconnected before Disconnected.
                Assert.Equal(new[] { MidiConnectionState.JustConnected, MidiConnectionState.Connected, MidiConnectionState.JustDisconnected,
                                     MidiConnectionState.Disconnected, MidiConnectionState.JustConnected, MidiConnectionState.Connected }, states.ToArray());
                Assert.True(port.Output.isOpen);
                // The init command is sent again after the reconnect.
                Assert.Equal(new byte[] { 0xB0, 0x00, 0x7F }, DeviceReceived());
            }
        }

        /// <summary>
        /// Pumps the message queue every 10 ms until done returns true or five seconds pass. It
        /// never fails on its own and leaves the timeout to the asserts that follow.
        /// </summary>
        static void Pump(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void MappingExportedAndImportedBackIsEqual()
        {
            // Sets many serialized members so the round trip covers more than defaults: a second
            // PitchBend entry with an analog range, an init command with a comment, one colour
            // table cell, a flag and two counts.
            var data = Mapping("GO_TO_DESK", 2, "B0 10", "B0 10");
            data.Entries.Add(new MidiMappingEntry { MidiFunctionType = EMidiFunctionType.PitchBend, InputDataText = "E1", AnalogMinValue = 3, AnalogMaxValue = 100 });
            data.InitialisationCommands.Add(new MidiMappingInitialisationCommand { InitDataText = "F0 7E 7F 06 01 F7", Comment = "identity" });
            data.ColorTable[4][2].MidiColorNo_normal = 9;
            data.ColorTable[4][2].MidiColorNo_dimmed = 8;
            data.DisableFeedback = true;
            data.FeedbackLEDDimFactorPercent = 20;
            data.FeedbackMaxUpdateMessageCount = 16;
            // A random name keeps runs apart, and the finally block removes the file even when an
            // assert fails.
            string file = Path.Combine(Path.GetTempPath(), "lightdesk-test-" + Path.GetRandomFileName() + ".midimap");
            try
            {
                using (var settings = new eucMidiMappingSettings.eucMidiMappingSettings { MappingData = data })
                    Assert.Equal(0, settings.ExportMapping(file));
                var imported = new MidiMappingData();
                // The imported data starts from a checked colour table like the exported one, so
                // any difference can only come from the file.
                imported.CheckColorTable();
                using (var settings = new eucMidiMappingSettings.eucMidiMappingSettings { MappingData = imported })
                    Assert.Equal(0, settings.Import(file));
                Assert.Equal(Xml(data), Xml(imported));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Serializes with XmlSerializer, so two mappings compare equal exactly when all their
        /// serialized members match, without needing an Equals on MidiMappingData.
        /// </summary>
        static string Xml(MidiMappingData data)
        {
            var writer = new StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(MidiMappingData)).Serialize(writer, data);
            return writer.ToString();
        }
    }
}
