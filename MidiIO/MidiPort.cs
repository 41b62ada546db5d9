/*
 * Pairs one MIDI input port and one output port under a single device name and joins them through
 * a MidiMapping built from both. ConnectAdvanced connects the input, wires its callback and
 * connection event, then connects the output. Incoming messages travel from the input port's
 * callback through InputCallback into the mapping's last-received list and out as DataReceived.
 * Connection events from both ports are re-raised as this object's ConnectionStateChanged.
 * MappingChanged subscriptions and the feedback and LED settings pass straight through to the
 * mapping.
 */
#region Using Directives

using evreVo;

using System;

using static MidiIO.MidiInputPort;

#endregion Using Directives

namespace MidiIO
{
    public class MidiPort : IDisposable
    {
        #region constructor (1)
        /// <summary>
        /// Initializes a new instance of the MidiPort class.
        /// </summary>
        public MidiPort()
        {
            Input = new MidiInputPort();
            Output = new MidiOutputPort();
            // The mapping is created with both port instances. DisableFeedback, the two LED
            // percentages and MappingChanged all forward to it.
            Mapping = new MidiMapping(Input, Output);
        }
        #endregion constructor

        #region Properties (7)
        /// <summary>
        /// Gets the actual DeviceName.
        /// </summary>
        public string ActualDeviceName { get; private set; }

        /// <summary>
        /// Gets or sets whether the feedback of the mapping is disabled.
        /// </summary>
        public bool DisableFeedback 
        { 
            get 
            { 
                return this.Mapping.DisableFeedback; 
            } 
            set 
            { 
                this.Mapping.DisableFeedback = value; 
            } 
        }

        /// <summary>
        ///   LEDDimFactorPercent
        /// </summary>
        public double LEDDimFactorPercent
        {
            get
            {
                return this.Mapping.LEDDimFactorPercent;
            }
            set
            {
                this.Mapping.LEDDimFactorPercent = value;
            }
        }

        /// <summary>
        ///   LED_RGBMaxBrightnessPercent
        /// </summary>
        public double LED_RGBMaxBrightnessPercent
        {
            get
            {
                return this.Mapping.LED_RGBMaxBrightnessPercent;
            }
            set
            {
                this.Mapping.LED_RGBMaxBrightnessPercent = value;
            }
        }
        /// <summary>
        /// Gets or sets the Input Port.
        /// </summary>
        public MidiInputPort Input { get; internal set; }

        /// <summary>
        /// Gets or sets the Output Port.
        /// </summary>
        public MidiOutputPort Output { get; internal set; }

        /// <summary>
        /// Gets or sets The Mapping between Input and Output
        /// </summary>
        public MidiMapping Mapping { get; internal set; }
        #endregion Properties

        #region Methods (11)
        // Public Methods (7)

        public bool ConnectAdvanced(string MidiDeviceName, int OutputTimeout_ms, bool logConnectionEvents, bool AutoReconnect)
        {
            // The name is stored before it is checked, so after a "none" request Close logs with
            // that value.
            this.ActualDeviceName = MidiDeviceName;
            // Null, empty or "none" in any letter case means no device. Auto-reconnect is turned
            // off on both ports before closing, and false is returned.
            if (string.IsNullOrEmpty(MidiDeviceName) || MidiDeviceName.ToLower() == "none")
            {
                this.Input.DisableAutoReconnect();
                this.Output.DisableAutoReconnect();
                Close();
                return false;
            }
            var erg = this.Input.ConnectAdvanced(MidiDeviceName, logConnectionEvents, AutoReconnect);
            // Removing the handler before adding it keeps exactly one subscription when
            // ConnectAdvanced is called again. Removing a handler that is not attached has no
            // effect.
            this.Input.ConnectionStateChanged -= inputConnectionStateChanged;
            this.Input.ConnectionStateChanged += inputConnectionStateChanged;
            // The callback is assigned after the input connects, so MidiProc drops any message
            // that arrives before this line because InputCallback is still null.
            this.Input.InputCallback = new CallbackDelegate(InputCallback);

            var erg2 = this.Output.ConnectAdvanced(MidiDeviceName, OutputTimeout_ms, logConnectionEvents, AutoReconnect);
            this.Output.ConnectionStateChanged -= outputConnectionStateChanged;
            this.Output.ConnectionStateChanged += outputConnectionStateChanged;
            // The output is connected whatever the input returned, and the non-short-circuit |
            // merges both results, so true from either port gives true.
            return erg | erg2;
        }
        public event EventHandler<MidiDataReceivedEventArgs> DataReceived;
        public event EventHandler MappingChanged
        {
            add
            {
                this.Mapping.MappingChanged += value;
            }
            remove
            {
                this.Mapping.MappingChanged -= value;
            }
        }


        /// <summary>
        /// Enables the auto reconnect.
        /// </summary>
        public void EnableAutoReconnect(int intervall_ms = 1000)
        {
            this.Input.EnableAutoReconnect(intervall_ms);
            this.Output.EnableAutoReconnect(intervall_ms);
        }

        /// <summary>
        /// Disables the auto reconnect.
        /// </summary>
        public void DisableAutoReconnect()
        {
            this.Input.DisableAutoReconnect();
            this.Output.DisableAutoReconnect();
        }


        public event EventHandler<MidiConnectionStateChangedEventArgs> ConnectionStateChanged;
        /// <summary>
        /// Closes the midi input and output device.
        /// </summary>
        /// <returns>True or False.</returns>
        public bool Close()
        {
            // The input is stopped before it is closed. Each step that returns true is logged with
            // the device name, and all three results are ORed into the return value.
            var _midiIn = this.Input.Stop();
            if (_midiIn)
            {
                DebugLog.WriteLogEntry("Error stopping MIDI-IN for Device " + this.ActualDeviceName);
            }
            var _midiInClose = this.Input.Close();
            if (_midiInClose)
            {
                DebugLog.WriteLogEntry("Error closing MIDI-IN for Device " + this.ActualDeviceName);
            }
            var _midiOut = this.Output.Close();
            if (_midiOut)
            {
                DebugLog.WriteLogEntry("Error closing MIDI-OUT for Device " + this.ActualDeviceName);
            }
            return _midiIn | _midiInClose | _midiOut;
        }

        /// <summary>
        /// Releases the input port, the output port and the mapping.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        // Internal Methods (2) 

        private void InputCallback(byte[] data, int timestamp)
        {
            // This runs from MidiProc on the thread winmm uses for its callback, so DataReceived
            // handlers run on that thread too.
            this.inputDataToMapping(data);
            // The mapping receives the raw bytes before the key is looked up and before
            // subscribers are notified.
            var newKey = this.Mapping.GetMidiinputKey(data, timestamp);
            this.OnDataReceived(new MidiDataReceivedEventArgs()
            {
                RawData = data,
                MidiKeyInputInfo = newKey,
                Timestamp = timestamp,
            });
        }


        private void inputDataToMapping(byte[] data)
        {
            // List-change notifications are turned off for the clear and for every add except the
            // last. The caller's original setting is restored just before the final Add. For a
            // three-byte message, the clear and the adds of bytes 0 and 1 are silent, and only
            // adding byte 2 can notify.
            var raiseListChangedEvents = this.Mapping.LastReceivedData.RaiseListChangedEvents;
            this.Mapping.LastReceivedData.RaiseListChangedEvents = false;
            this.Mapping.LastReceivedData.Clear();
            for (int i = 0; i < data.Length; i++) {
                if (i == (data.Length - 1)) {
                    this.Mapping.LastReceivedData.RaiseListChangedEvents = raiseListChangedEvents;
                }
                this.Mapping.LastReceivedData.Add(data[i]);
            }
        }

        /// <summary>
        /// OnDataReceived is the Receive Event Handler for the Midi Input.
        /// </summary>
        protected virtual void OnDataReceived(MidiDataReceivedEventArgs e)
        {
            // Copying the handler into a local means the last subscriber cannot leave between the
            // null check and the call.
            EventHandler<MidiDataReceivedEventArgs> handler = this.DataReceived;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Both port handlers forward the event args unchanged, and OnConnectionStateChanged passes
        /// this MidiPort as the sender, so subscribers cannot tell from the sender which port
        /// changed.
        /// </summary>
        private void outputConnectionStateChanged(Object sender, MidiConnectionStateChangedEventArgs e)
        {
            this.OnConnectionStateChanged(e);
        }
        private void inputConnectionStateChanged(Object sender, MidiConnectionStateChangedEventArgs e)
        {
            this.OnConnectionStateChanged(e);
        }

        protected virtual void OnConnectionStateChanged(MidiConnectionStateChangedEventArgs e)
        {
            EventHandler<MidiConnectionStateChangedEventArgs> handler = this.ConnectionStateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;
        protected virtual void Dispose(bool disposing)
        {
            // The flag limits disposal to one pass. With disposing true, the input, output and
            // mapping are released in that order.
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    this.Input.Dispose();
                    this.Output.Dispose();
                    this.Mapping.Dispose();
                }

                this.disposedValue = true;
            }
        }

        #endregion IDisposable Support
        #endregion Methods
    }
}
