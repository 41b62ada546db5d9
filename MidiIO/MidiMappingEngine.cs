using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using evreVo;

namespace MidiIO
{
    /// <summary>
    /// The mapping of one MIDI port: finds the desk function of received data and keeps the
    /// controller's LEDs showing the feedback the desk gives. Each entry with feedback data has
    /// one LED state; a background thread sends the states that changed, at most
    /// FeedbackMaxUpdateMessageCount messages per cycle (0 = no limit).
    /// An LED message is the entry's feedback data followed by:
    /// - for SysEx feedback data (RGB LEDs): red, green, blue (0..127, scaled by the maximum
    ///   brightness and, when dimmed, by the dim factor) and 0xF7;
    /// - else the colour number of the colour table of the feedback channel (nearest PC colour,
    ///   normal or dimmed), the value for analog functions, or 0 when off.
    /// </summary>
    public class MidiMapping : MidiMappingData, IDisposable
    {
        public enum enumWaitForLEDRefreshResult { Refreshed, Timeout }

        private const int RefreshCycle_ms = 20;

        private readonly MidiOutputPort output;
        private readonly List<KeyBlinkState> keyStates = new List<KeyBlinkState>();
        private readonly List<MidiMappingEntry> keyEntries = new List<MidiMappingEntry>();
        private readonly object stateLock = new object();
        private readonly ManualResetEvent stopRefresh = new ManualResetEvent(false);
        private readonly Thread refreshThread;
        private int refreshPass;
        private int completedPass;

        public event EventHandler MappingChanged;

        /// <summary>
        /// While true, LEDBlink, LEDOff and LEDAllOff(false) leave the LEDs as they are.
        /// </summary>
        public bool DisableLEDUpdate { get; set; }

        public double LEDDimFactorPercent
        {
            get => FeedbackLEDDimFactorPercent;
            set => FeedbackLEDDimFactorPercent = (int)value;
        }

        public double LED_RGBMaxBrightnessPercent
        {
            get => FeedbackLEDMaxBrightnessPercent;
            set => FeedbackLEDMaxBrightnessPercent = (int)value;
        }

        public MidiMapping(MidiInputPort input, MidiOutputPort output)
        {
            this.output = output;
            CheckColorTable();
            PropertyChanged += MidiMapping_PropertyChanged;
            output.ConnectionStateChanged += Output_ConnectionStateChanged;
            refreshThread = new Thread(RefreshLoop) { IsBackground = true, Name = "MIDI LED refresh" };
            refreshThread.Start();
        }

        public static bool IsAnalog(EMidiFunctionType functionType)
        {
            return functionType == EMidiFunctionType.PitchBend;
        }

        /// <summary>
        /// The function of the first entry whose input data starts the received data, or null.
        /// A note-off counts as the note-on of the same key with value 0. The value is the last
        /// byte after the input data (velocity, controller value, pitch bend MSB).
        /// </summary>
        public MidiKeyInputInfo GetMidiinputKey(byte[] data, int timestamp)
        {
            if (data == null || data.Length == 0)
                return null;
            var key = (byte[])data.Clone();
            var status = new MidiStatusByte(key[0]);
            if (status.Action == EMidiAction.NOTE_OFF && key.Length == 3)
            {
                status.Action = EMidiAction.NOTE_ON;
                key[0] = status.Value;
                key[2] = 0;
            }
            foreach (var entry in Entries)
            {
                int n = entry.InputData.Count;
                if (n == 0 || n > key.Length || !entry.InputData.SequenceEqual(key.Take(n)))
                    continue;
                return new MidiKeyInputInfo
                {
                    MidiFuntionType = entry.MidiFunctionType,
                    MidiFunctionIndex = entry.MidiFunctionIndex,
                    Value = key.Length > n ? key[key.Length - 1] : (byte)0,
                    AnalogMinValue = entry.AnalogMinValue,
                    AnalogMaxValue = entry.AnalogMaxValue
                };
            }
            return null;
        }

        public void LEDBlink(MidiFeedbackInfo info, EBlinkMode blinkMode, ESpeedMode speed)
        {
            if (DisableFeedback || DisableLEDUpdate)
                return;
            lock (stateLock)
            {
                foreach (var state in StatesOf(info))
                {
                    state.BlinkMode = blinkMode;
                    state.Speed = speed;
                    state.Color1 = info.Color1;
                    state.Color1_Dimmed = info.Color1_Dimmed;
                    state.Color2 = info.Color2;
                    state.Color2_Dimmed = info.Color2_Dimmed;
                    state.IsOff = info.IsOff;
                    state.Value = info.Value;
                }
            }
        }

        public void LEDOff(MidiFeedbackInfo info)
        {
            if (DisableFeedback || DisableLEDUpdate)
                return;
            lock (stateLock)
            {
                foreach (var state in StatesOf(info))
                    state.BlinkMode = EBlinkMode.AlwaysOff;
            }
        }

        /// <summary>
        /// Switches every LED off; force does it even while DisableLEDUpdate is set.
        /// </summary>
        public void LEDAllOff(bool force)
        {
            if (DisableFeedback || (DisableLEDUpdate && !force))
                return;
            lock (stateLock)
            {
                foreach (var state in keyStates)
                    state.BlinkMode = EBlinkMode.AlwaysOff;
            }
        }

        /// <summary>
        /// Waits until a refresh cycle that started after this call has sent every LED state.
        /// </summary>
        public enumWaitForLEDRefreshResult WaitForLEDRefresh(int timeout_ms)
        {
            var sw = Stopwatch.StartNew();
            lock (stateLock)
            {
                int pass = refreshPass + 1;
                while (completedPass < pass)
                {
                    int left = timeout_ms - (int)sw.ElapsedMilliseconds;
                    if (left <= 0)
                        return enumWaitForLEDRefreshResult.Timeout;
                    Monitor.Wait(stateLock, left);
                }
            }
            return enumWaitForLEDRefreshResult.Refreshed;
        }

        private IEnumerable<KeyBlinkState> StatesOf(MidiFeedbackInfo info)
        {
            return Entries.Where(e => e.hasFeedback && e.kbsListIndex < keyStates.Count &&
                                      e.MidiFunctionType == info.MidiFuntionType &&
                                      e.MidiFunctionIndex == info.MidiFunctionIndex)
                          .Select(e => keyStates[e.kbsListIndex]).ToList();
        }

        private void MidiMapping_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Import ends with "ALL": the LED states are built anew (all off) for the new entries.
            if (e.PropertyName == "ALL")
            {
                lock (stateLock)
                {
                    keyStates.Clear();
                    keyEntries.Clear();
                    for (int i = 0; i < Entries.Count; i++)
                    {
                        var entry = Entries[i];
                        entry.hasFeedback = entry.FeedbackData.Count > 0;
                        entry.kbsListIndex = entry.hasFeedback ? keyStates.Count : -1;
                        if (entry.hasFeedback)
                        {
                            keyStates.Add(new KeyBlinkState(i));
                            keyEntries.Add(entry);
                        }
                    }
                }
            }
            if (e.PropertyName == "ALL" || e.PropertyName == nameof(DisableFeedback))
                MappingChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Output_ConnectionStateChanged(object sender, MidiConnectionStateChangedEventArgs e)
        {
            if (e.State != MidiConnectionState.JustConnected)
                return;
            // A device that was away has lost its LEDs: initialise it and send every state again.
            foreach (var command in InitialisationCommands.ToList())
                output.Send(command.InitData.ToArray());
            lock (stateLock)
            {
                foreach (var state in keyStates)
                {
                    state.LastSendColor = Color.Transparent;
                    state.LastSendValue = 0xff;
                }
            }
        }

        private static uint BlinkHalfPeriod_ms(ESpeedMode speed)
        {
            switch (speed)
            {
                case ESpeedMode.Slow: return 500;
                case ESpeedMode.Fast: return 125;
                default: return 250;
            }
        }

        private void RefreshLoop()
        {
            while (!stopRefresh.WaitOne(RefreshCycle_ms))
            {
                try
                {
                    RefreshLEDs();
                }
                catch (Exception ex)
                {
                    DebugLog.WriteLogException(ex, "Error refreshing MIDI LEDs", LogLevel.Warning);
                }
            }
        }

        private void RefreshLEDs()
        {
            if (DisableFeedback || !output.isOpen)
                return;
            var messages = new List<byte[]>();
            int pass;
            bool allSent = true;
            lock (stateLock)
            {
                pass = ++refreshPass;
                int maxMessages = FeedbackMaxUpdateMessageCount;
                for (int i = 0; i < keyStates.Count; i++)
                {
                    var state = keyStates[i];
                    bool off = state.BlinkMode == EBlinkMode.AlwaysOff;
                    bool second = state.BlinkMode == EBlinkMode.Toggle && !state.Color2.IsEmpty &&
                                  ((uint)Environment.TickCount / BlinkHalfPeriod_ms(state.Speed)) % 2 == 1;
                    Color color = off ? Color.Black : (second ? state.Color2 : state.Color1);
                    bool dimmed = !off && (second ? state.Color2_Dimmed : state.Color1_Dimmed);
                    byte value = off ? (byte)0 : state.Value;
                    if (color == state.LastSendColor && dimmed == state.LastSendDimState && value == state.LastSendValue)
                        continue;
                    if (maxMessages > 0 && messages.Count >= maxMessages)
                    {
                        allSent = false;
                        break;
                    }
                    messages.Add(FeedbackMessage(keyEntries[i], color, dimmed, value, off));
                    state.LastSendColor = color;
                    state.LastSendDimState = dimmed;
                    state.LastSendValue = value;
                }
            }
            foreach (var message in messages)
                output.Send(message);
            lock (stateLock)
            {
                if (allSent)
                {
                    completedPass = pass;
                    Monitor.PulseAll(stateLock);
                }
            }
        }

        private byte[] FeedbackMessage(MidiMappingEntry entry, Color color, bool dimmed, byte value, bool off)
        {
            var message = entry.FeedbackData.ToList();
            var status = new MidiStatusByte(message[0]);
            if (status.Action == EMidiAction.SYS_EX)
            {
                double scale = 127.0 / 255 * LED_RGBMaxBrightnessPercent / 100 * (dimmed ? LEDDimFactorPercent / 100 : 1);
                message.Add((byte)(color.R * scale));
                message.Add((byte)(color.G * scale));
                message.Add((byte)(color.B * scale));
                message.Add(0xF7);
            }
            else if (off)
                message.Add(0);
            else if (IsAnalog(entry.MidiFunctionType))
                message.Add(value);
            else
                message.Add(ColorNumber(status.Chanel, color, dimmed));
            return message.ToArray();
        }

        /// <summary>
        /// The MIDI colour number of the nearest PC colour in the channel's colour table.
        /// </summary>
        private byte ColorNumber(int table, Color color, bool dimmed)
        {
            if (table >= ColorTable.Count)
                return 0;
            ColorTableEntry nearest = null;
            int nearestDistance = int.MaxValue;
            foreach (var entry in ColorTable[table])
            {
                Color pc = entry.PC_Color;
                if (pc.IsEmpty)
                    continue;
                int distance = (pc.R - color.R) * (pc.R - color.R) + (pc.G - color.G) * (pc.G - color.G) + (pc.B - color.B) * (pc.B - color.B);
                if (distance < nearestDistance)
                {
                    nearest = entry;
                    nearestDistance = distance;
                }
            }
            if (nearest == null)
                return 0;
            return dimmed ? nearest.MidiColorNo_dimmed : nearest.MidiColorNo_normal;
        }

        public void Dispose()
        {
            output.ConnectionStateChanged -= Output_ConnectionStateChanged;
            stopRefresh.Set();
            refreshThread.Join(1000);
        }
    }
}
