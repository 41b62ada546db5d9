/*
 * Receives short MIDI messages from a winmm input device and hands each one to InputCallback as
 * three bytes plus a timestamp. Connect looks the name up among the current device names, then
 * opens and starts the device through the inherited Open and this class's Start. WinMMOpen
 * registers MidiProc with midiInOpen, and MidiProc unpacks each data message. TryReconnect
 * reapplies the remembered start state and reports connection changes by comparing the open flag
 * with its value from the previous call. Start and Stop return true on failure, and both close the
 * device when winmm reports an error.
 */
#region Using Directives

using evreVo;
using System;
using System.Collections.Generic;

#endregion Using Directives

namespace MidiIO
{
    public class MidiInputPort : MidiIOPort_Base
    {
        /// <summary>
        /// midiInProc (Callback)
        /// </summary>
        private readonly NativeMethods.MidiInProc midiInProc;
        /// <summary>
        /// MidiPort.ConnectAdvanced sets this. MidiProc copies it into a local before the null
        /// check, so a reassignment to null between the check and the call cannot throw.
        /// </summary>
        public CallbackDelegate InputCallback;
        #region constructor (1)
        /// <summary>
        /// Initializes a new instance of the MidiInputPort class.
        /// </summary>
        public MidiInputPort()
        {
            // The delegate is bound once here and held in a readonly field for as long as the port
            // lives. This stops the garbage collector from collecting it while winmm still holds
            // the function pointer that WinMMOpen passed.
            this.midiInProc = this.MidiProc;
        }

        public delegate void CallbackDelegate(byte[] data, int timestamp);
        #endregion constructor

        #region IDisposable Support

        private bool disposedValue = false;

        protected override void Dispose(bool disposing)
        {
            // The flag lets repeated Dispose calls reach base.Dispose only once.
            if (!this.disposedValue)
            {
                this.disposedValue = true;
                base.Dispose(disposing);
            }
        }

        #endregion IDisposable Support

        #region Properties (4)

        /// <summary>
        /// Gets the PortType.
        /// </summary>
        protected override EPortType PortType
        {
            get
            {
                return EPortType.INPUT;
            }
        }

        /// <summary>
        /// Gets the MidiDeviceCount.
        /// </summary>
        protected override uint DeviceCount
        {
            get
            {
                return NativeMethods.midiInGetNumDevs();
            }
        }

        /// <summary>
        /// Gets the MidiDeviceNames.
        /// </summary>
        protected override List<String> DeviceNames
        {
            get
            {
                return MidiInputPort.GetDeviceNames();
            }
        }

        /// <summary>
        /// Gets the Timeout_ms (sleep for next connection try)
        /// </summary>
        protected override int Timeout_ms
        {
            get; set;
        }
        #endregion Properties
        #region Methods (12)
        // Public Methods (6) 
        public static List<String> GetDeviceNames()
        {
            List<String> deviceNames = new List<string>();
            foreach (var device in MidiInInfo.Informations)
            {
                deviceNames.Add(device.ProductName);
            }

            return deviceNames;

        }


        public bool ConnectAdvanced(string MidiDeviceName, bool logConnectionEvents, bool AutoReconnect)
        {
            return base.ConnectAdvanced_Base(MidiDeviceName, 0, logConnectionEvents, AutoReconnect);
        }
        
        protected override bool Connect(string deviceName)
        {
            // IndexOf uses exact, case-sensitive matching and returns -1 when no product name
            // matches. In that case nothing is opened and true (failure) is returned.
            var count = GetDeviceNames().IndexOf(deviceName);
            var err2 = true;
            if (count >= 0 )
            {
                err2 = this.Open(deviceName);
                // err2 becomes true if either call returned true. Start itself returns true
                // whenever the port is not open.
                err2 |= this.Start();
            }
            return err2;
        }

        protected override MMRESULT WinMMClose(IntPtr handle)
        {
            // midiInReset stops input and returns pending buffers. Close is tried only after a
            // successful reset, so the returned code comes from the reset if it failed and from
            // midiInClose otherwise.
            var err = NativeMethods.midiInReset(handle);
            if (err == MMRESULT.MmsyserrNoerror)
            {
                err = NativeMethods.midiInClose(handle);
                if (err != MMRESULT.MmsyserrNoerror)
                {
                    DebugLog.WriteLogEntry("Error closing " + PortType.ToString() +
                        ". midiInClose returns \"" + err.ToString() + "\"");
                }
            }
            else
            {
                DebugLog.WriteLogEntry("Error resetting " + PortType.ToString() +
                    " before closing. midiInReset returns \"" + err.ToString() + "\"");
            }
            return err;
        }

        protected override MMRESULT WinMMOpen(out IntPtr handle, int id)
        {
            // CALLBACK_FUNCTION makes winmm call midiInProc directly for each open, close and data
            // message. The instance data is IntPtr.Zero, which MidiProc never reads.
            return NativeMethods.midiInOpen(out handle, id, this.midiInProc,
                IntPtr.Zero, (int)NativeMethods.CallbackFunction.CALLBACK_FUNCTION);
        }

        /// <summary>
        /// Gets a value indicating whether the MidiIn isStarted.
        /// </summary>
        private bool isStarted { get; set; }

        // Private Methods (4) 
        /// <summary>
        /// Starts Recording.
        /// </summary>
        /// <returns>False if OK</returns>
        private bool Start()
        {
            // Starting needs an open handle. On a closed port nothing is attempted and true
            // (failure) is returned.
            if (this.isOpen)
            {
                MMRESULT result = NativeMethods.midiInStart(this.handle);
                if (result == MMRESULT.MmsyserrNoerror)
                {
                    this.isStarted = true;
                    return false;
                }

                DebugLog.WriteLogEntry("Error starting " + inoutText + " Device. " +
                    "Device handle = " + this.handle.ToString() + " result = " +
                    result.ToString() + " (" + ((int)result).ToString() + ")", LogLevel.Debug);
                // A device that opened but would not start is closed, so the port is not left open
                // but stopped.
                this.Close();
                return true;
            }
            return true;
        }

        /// <summary>
        /// Stops the Recording.
        /// </summary>
        /// <returns>False if OK</returns>
        public bool Stop()
        {
            if (this.isOpen)
            {
                MMRESULT result = NativeMethods.midiInStop(this.handle);
                // isStarted is cleared even when midiInStop fails, because the device is closed
                // just below.
                this.isStarted = false;
                if (result == MMRESULT.MmsyserrNoerror)
                {
                    return false;
                }

                DebugLog.WriteLogEntry("Error stopping " + inoutText + " Device. " +
                    "Device handle = " + this.handle.ToString() + " result = " +
                    result.ToString() + " (" + ((int)result).ToString() + ")", LogLevel.Debug);

                this.Close();
                return true;
            }
            // A port that is not open counts as already stopped, so this returns success.
            this.isStarted = false;
            return false;
        }

        protected override MidiConnectionState TryReconnect()
        {
            // Reapplies the remembered run state. A port that was started is started again, and
            // Start only succeeds once the handle is open.
            if (isStarted)
            {
                Start();
            }
            else
            {
                Stop();
            }
            // The state comes from the current open flag and connected_LZ, which holds the flag
            // from the previous call. Open now and before gives Connected, and open now but not
            // before gives JustConnected. Closed now but open before gives JustDisconnected.
            // Closed both times gives Disconnected and triggers a reopen attempt.
            var con_now = this.isOpen;
            MidiConnectionState result = MidiConnectionState.Disconnected;
            if (!con_now && this.connected_LZ) result = MidiConnectionState.JustDisconnected;
            if (!con_now && !this.connected_LZ)
            {
                result = MidiConnectionState.Disconnected;
                // A remembered name longer than three characters is reopened directly. Otherwise
                // connectAdvancedIntern is called with the name and flags held in the connect
                // fields.
                if (lastOpenedDeviceName != null && (lastOpenedDeviceName.Length > 3))
                {
                    this.Open(lastOpenedDeviceName);
                }
                else
                {
                    connectAdvancedIntern(connectMidiDeviceName, 0, connectlogConnectionEvents, connectAutoReconnect);
                }
            }
            if (con_now && !this.connected_LZ) result = MidiConnectionState.JustConnected;
            if (con_now && this.connected_LZ) result = MidiConnectionState.Connected;
            // Storing the current flag here is what lets the next call detect a transition.
            this.connected_LZ = con_now;
            return result;
        }

        private void MidiProc(IntPtr hMidiIn, uint wMsg, IntPtr dwInstance,
            int dwParam1, int dwParam2)
        {
            // Only MIM_DATA is forwarded. Open, close, system-exclusive and error messages are
            // accepted and dropped.
            switch ((EMidiMessage)wMsg)
            {
                case EMidiMessage.MIM_OPEN:        // MIDI input device opened
                case EMidiMessage.MIM_CLOSE:       // MIDI input device closed
                    break;

                case EMidiMessage.MIM_DATA:        // MIDI input encountered

                    var ev = this.InputCallback;
                    if (ev != null)
                    {
                        // dwParam1 packs the short message low byte first. For example, 0x007F3C90
                        // unpacks to {0x90, 0x3C, 0x7F}.
                        ev(new byte[3] {
                            (byte)(dwParam1 & 0xFF),            // status byte
                            (byte)((dwParam1 & 0xFF00) >> 8),   // first data byte
                            (byte)((dwParam1 & 0xFF0000) >> 16) // second data byte
                        }, dwParam2);                           // timestamp in ms
                    }

                    break;

                case EMidiMessage.MIM_LONGDATA:     // sysex message
                    break;

                case EMidiMessage.MIM_ERROR:        // Invalid MIDI message
                    break;

                default:
                    break;
            }
        }
        #endregion Methods
    }
}
