/*
 * Drives a Windows multimedia (WinMM) MIDI output device by overriding the open, close,
 * device-listing and reconnect hooks of MidiIOPort_Base. Send looks at the first byte and picks a
 * path. SysEx goes through a reused header that is unprepared, prepared and then passed to
 * midiOutLongMsg. Any other message is packed into a uint for midiOutShortMsg. Both send paths
 * record when they last ran, and TryReconnect uses that time to skip its keep-alive probe if data
 * went out within the last second. A send or probe that exceeds the timeout closes the port and
 * sets TimeoutError, which stops automatic reopening until ResetTimeoutError is called.
 */
using evreVo;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace MidiIO
{
    /// <summary>
    /// Output flavour of the shared port base: it supplies the WinMM calls and device enumeration,
    /// while the base decides when Connect, TryReconnect and WinMMClose run.
    /// </summary>
    public class MidiOutputPort : MidiIOPort_Base, IDisposable
    {
        protected override EPortType PortType => EPortType.OUTPUT;
        /// <summary>
        /// Rebuilt from MidiOutInfo.Informations on every read, so it reflects devices added or
        /// removed since the last access.
        /// </summary>
        protected override List<string> DeviceNames => GetDeviceNames();
        /// <summary>
        /// Queried live from WinMM on every read rather than cached.
        /// </summary>
        protected override uint DeviceCount => NativeMethods.midiOutGetNumDevs();

        /// <summary>
        /// One builder serves every SysEx send on this port; it is disposed together with the port
        /// in Dispose.
        /// </summary>
        private readonly MidiHeaderBuilder _headerBuilder;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first TryReconnect always finds more than a second
        /// has passed and sends a probe.
        /// </summary>
        private DateTime LastRegularSendDT = new DateTime();
        private bool disposedValue;

        /// <summary>
        /// Clamps the value into 0 to 2980 ms, for example -5 becomes 0 and 5000 becomes 2980. A
        /// value of 0 switches off the timing checks in both TryReconnect and _sendSysEx.
        /// </summary>
        protected override int Timeout_ms {
            get {
                return timeout_ms;
            }
            set {
                DebugLog.WriteLogEntry("Trying to set Timeout to " + value.ToString() + " ms", LogLevel.MIDI);
                if (value < 0)
                {
                    timeout_ms = 0;
                    DebugLog.WriteLogEntry("Timeout_ms must be >= 0", LogLevel.WARNING);
                }
                else if (value > 2980)
                {
                    DebugLog.WriteLogEntry("Timeout_ms must be <= 2980", LogLevel.WARNING);
                    timeout_ms = 2980;
                }
                else
                {
                    timeout_ms = value;
                }
                DebugLog.WriteLogEntry("New Timeout: " + timeout_ms.ToString() + " ms", LogLevel.VERBOSE);
            }
        }

        private int timeout_ms;

        /// <summary>
        /// Set when the keep-alive probe or a SysEx send runs longer than timeout_ms; while it is
        /// true, TryReconnect leaves a closed port closed.
        /// </summary>
        public bool TimeoutError {
            get;
            private set;
        }

        /// <summary>
        /// Clearing the flag is the only way to let TryReconnect resume its reopen attempts after a
        /// timeout.
        /// </summary>
        public void ResetTimeoutError()
        {
            if (TimeoutError)
                DebugLog.WriteLogEntry("Resetting " + inoutText + " TimeoutError...", LogLevel.VERBOSE);
            TimeoutError = false;
        }

        public MidiOutputPort() : base()
        {
            _headerBuilder = new MidiHeaderBuilder();
        }

        /// <summary>
        /// The list order follows MidiOutInfo.Informations; with duplicate product names, IndexOf
        /// in Connect matches only the first.
        /// </summary>
        public static List<string> GetDeviceNames()
        {
            List<string> deviceNames = new List<string>();
            foreach (var info in MidiOutInfo.Informations)
                deviceNames.Add(info.ProductName);

            return deviceNames;
        }

        public bool ConnectAdvanced(string MidiDeviceName, int timeout_ms, bool logConnectionEvents, bool AutoReconnect)
        {
            return ConnectAdvanced_Base(MidiDeviceName, timeout_ms, logConnectionEvents, AutoReconnect);
        }

        /// <summary>
        /// Returns true without opening anything when the name is not listed or the port is already
        /// open; only an open attempt can yield false.
        /// </summary>
        protected override bool Connect(string deviceName)
        {
            int index = GetDeviceNames().IndexOf(deviceName);
            var result = true;
            if (index >= 0 && !isOpen)
            {
                result = Open(deviceName);
            }
            return result;
        }

        /// <summary>
        /// midiOutReset runs first, which in WinMM hands back any queued output buffers so that
        /// midiOutClose can succeed. If the reset fails, the close is skipped and the reset's error
        /// is returned.
        /// </summary>
        protected override MMRESULT WinMMClose(IntPtr handle)
        {
            var result = NativeMethods.midiOutReset(handle);
            if (result == MMRESULT.MmsyserrNoerror)
            {
                result = NativeMethods.midiOutClose(handle);
                if (result != MMRESULT.MmsyserrNoerror)
                {
                    DebugLog.WriteLogEntry("Error closing " + PortType.ToString() + ". midiOutClose returns \"" + result.ToString() + "\"", LogLevel.ERROR);
                }
            }
            else
                DebugLog.WriteLogEntry("Error resetting " + PortType.ToString() + " before closing. midiOutReset returns \"" + result.ToString() + "\"", LogLevel.ERROR);


            return result;
        }

        protected override MMRESULT WinMMOpen(out IntPtr handle, int id)
        {
            // No callback is registered (null callback, zero instance data, flags 0), so the port
            // never receives driver notifications.
            return NativeMethods.midiOutOpen(out handle, id, IntPtr.Zero, IntPtr.Zero, 0);
        }


        /// <summary>
        /// Polled state machine that compares the current isOpen with the previous poll's value in
        /// connected_LZ and reports transitions, sending a keep-alive probe and attempting to
        /// reopen along the way.
        /// </summary>
        protected override MidiConnectionState TryReconnect()
        {
            // regelmäßig dummy-Byte an die Midi-Out schicken um Connection-State zu verifizieren. Wird nur gemacht wenn letztes Senden schon länger als eine Sekunde her ist.
            if (DateTime.Now - LastRegularSendDT > new TimeSpan(0, 0, 1))
            {
                // The stopwatch times only the blocking midiOutShortMsg call, so a driver that
                // hangs shows up as a timeout even if it eventually reports success.
                var timehelper = new Stopwatch();
                timehelper.Restart();
                var result = NativeMethods.midiOutShortMsg(handle, 0x0); // sende Dummy-Byte um Connection zu prüfen
                timehelper.Stop();
                if (timeout_ms > 0)// response time überschreitung gilt nur als error, wenn Timeout aktiv ist
                {
                    if (timehelper.Elapsed.TotalMilliseconds > timeout_ms)
                    {
                        DebugLog.WriteLogEntry("Timeout sending reconnect Dummy-Data to " + inoutText + " Device.\n" +
                            "Device handle = " + handle.ToString() + "\n" +
                            "Result = " + result.ToString() + " (" + ((int)result).ToString() + ")\n" +
                            "responseTime = " + timehelper.Elapsed.TotalMilliseconds.ToString() + " ms", LogLevel.ERROR);
                        // A slow reply overrides whatever midiOutShortMsg returned, so even a
                        // successful but late probe is treated as a timeout.
                        result = MMRESULT.EnigmaMidiErrorTimeout;
                    }
                }
                // MmsyserrError and MmsyserrNoerror leave the port open. Every other result
                // closes it, so isOpen read below reflects the outcome of the probe.
                switch (result)
                {
                    case MMRESULT.MmsyserrError:
                    case MMRESULT.MmsyserrNoerror:
                        break;
                    case MMRESULT.MmsyserrInvalhandle:
                    case MMRESULT.MmsyserrNodriver:
                        Close();
                        break;
                    case MMRESULT.EnigmaMidiErrorTimeout:
                        Close();
                        TimeoutError = true;
                        break;
                    case MMRESULT.MmsyserrBaddeviceid:
                    case MMRESULT.MmsyserrNotenabled:
                    case MMRESULT.MmsyserrAllocated:
                    default:
                        DebugLog.WriteLogEntry("Unexpected " + inoutText + " Send Result for Dummy Byte (Keep Alive). result = " +
                            result.ToString() + " (" + ((int)result).ToString() + ")", LogLevel.ERROR);
                        Close();
                        break;
                }
            }

            // Read after the probe, because the switch above may have closed the port.
            var newState = isOpen;

            var retval = MidiConnectionState.Disconnected;
            // Example: open on the previous poll and closed now gives JustDisconnected. The next
            // poll sees false twice, gives Disconnected and only then tries to reopen, so a reopen
            // always trails the drop by one poll.
            if (newState == false && connected_LZ == true)
                retval = MidiConnectionState.JustDisconnected;
            if (newState == false && connected_LZ == false)
            {
                retval = MidiConnectionState.Disconnected;
                if (TimeoutError == false)
                {
                    // Prefers the exact name that last opened successfully. Only when that name is
                    // missing or three characters or fewer does it repeat the original
                    // ConnectAdvanced parameters.
                    if (lastOpenedDeviceName != null && lastOpenedDeviceName.Length > 3)
                    {
                        Open(lastOpenedDeviceName);
                    }
                    else
                        connectAdvancedIntern(
                            connectMidiDeviceName,
                            connectTimeout_ms,
                            connectlogConnectionEvents,
                            connectAutoReconnect);
                }
            }
            if (newState == true && connected_LZ == false)
                retval = MidiConnectionState.JustConnected;
            if (newState == true && connected_LZ == true)
                retval = MidiConnectionState.Connected;

            // Stored so the next poll can detect the edge between states.
            connected_LZ = newState;

            return retval;

        }

        #region MIDI SEND
        /// <summary>
        /// In .NET Framework, this attribute lets the catch below receive corrupted-state
        /// exceptions, such as access violations raised inside the native call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private void _sendStandard(uint message)
        {
            // With no handle, nothing is sent, but the timestamp below is still updated, which
            // postpones the next keep-alive probe.
            if (this.handle != IntPtr.Zero)
            {
                try
                {
                    var result = NativeMethods.midiOutShortMsg(this.handle, message);

                    if (result != MMRESULT.MmsyserrNoerror)
                    {
                        DebugLog.WriteLogEntry("Error Send Data to " + inoutText + " Device.\n" +
                            "Device handle = " + handle.ToString() + "\n" +
                            "Result = " + result.ToString() + "\n" +
                            "message = 0x" + message.ToString("X8"), LogLevel.ERROR);

                        // Any non-success result closes the port, so the next TryReconnect reports
                        // the drop.
                        this.Close();
                    }
                }
                catch (Exception e)
                {
                    DebugLog.WriteLogException(e, logLevel: LogLevel.ERROR);
                    this.Close();
                }
            }
            LastRegularSendDT = DateTime.Now;

        }

        /// <summary>
        /// The header builder is shared between calls, so each SysEx send must unprepare it before
        /// preparing it again. Any failed step logs the full message bytes and closes the port.
        /// </summary>
        private void _sendSysEx(byte[] message)
        {
            if (this.handle != IntPtr.Zero)
            {
                try
                {
                    var timehelper = new Stopwatch();
                    _headerBuilder.InitializeBuffer(message);
                    _headerBuilder.Build();
                    var midiHeaderSize = Marshal.SizeOf(typeof(MidiHeader));
                    // Unprepares the reused header before it is prepared again. A failure here
                    // aborts the send before anything is transmitted.
                    var result = NativeMethods.midiOutUnprepareHeader(handle, _headerBuilder.Result, midiHeaderSize);
                    if (result == MMRESULT.MmsyserrNoerror)
                    {
                        var resultheader = NativeMethods.midiOutPrepareHeader(handle, _headerBuilder.Result, midiHeaderSize);
                        if (resultheader == MMRESULT.MmsyserrNoerror)
                        {
                            timehelper.Restart();
                            var result2 = NativeMethods.midiOutLongMsg(handle, _headerBuilder.Result, midiHeaderSize);
                            timehelper.Stop();
                            // Only the midiOutLongMsg call itself is timed; the prepare and
                            // unprepare calls are not.
                            if (timeout_ms > 0)// response time überschreitung gilt nur als error, wenn Timeout aktiv ist
                            {
                                if (timehelper.Elapsed.TotalMilliseconds > timeout_ms)
                                {
                                    DebugLog.WriteLogEntry("Timeout SendSysEx Data to " + inoutText + " Device.\n" +
                                        "Device handle = " + handle.ToString() + "\n" +
                                        "Result = " + result2.ToString() + " (" + ((int)result2).ToString() + ")\n" +
                                        "message = 0x" + BitConverter.ToString(message).Replace("-", " 0x") + "\n" +
                                        "responseTime = " + timehelper.Elapsed.TotalMilliseconds.ToString() + " ms", LogLevel.ERROR);
                                    result2 = MMRESULT.EnigmaMidiErrorTimeout;
                                }
                            }
                            if (result2 != MMRESULT.MmsyserrNoerror)
                            {
                                // A timeout closes the port and sets TimeoutError, which blocks
                                // automatic reopen. Any other error only closes the port, so
                                // TryReconnect will try to reopen it.
                                if (result2 == MMRESULT.EnigmaMidiErrorTimeout)
                                {
                                    this.Close();
                                    TimeoutError = true;
                                }
                                else
                                {
                                    DebugLog.WriteLogEntry("Error SendSysEx Data to " + inoutText + " Device.\n" +
                                        "Device handle = " + handle.ToString() + "\n" +
                                        "Result = " + result2.ToString() + " (" + ((int)result2).ToString() + ")\n" +
                                        "message = 0x" + BitConverter.ToString(message).Replace("-", " 0x"), LogLevel.ERROR);

                                    this.Close();
                                }
                            }
                        }
                        else
                        {
                            DebugLog.WriteLogEntry("Error preparing " + inoutText + " Header.\n" +
                                        "Device handle = " + handle.ToString() + "\n" +
                                        "Result = " + resultheader.ToString() + " (" + ((int)resultheader).ToString() + ")\n" +
                                        "message = 0x" + BitConverter.ToString(message).Replace("-", " 0x"), LogLevel.ERROR);
                            this.Close();
                        }
                    }
                    else
                    {
                        DebugLog.WriteLogEntry("Error unpreparing " + inoutText + " Header.\n" +
                                        "Device handle = " + handle.ToString() + "\n" +
                                        "Result = " + result.ToString() + " (" + ((int)result).ToString() + ")\n" +
                                        "message = 0x" + BitConverter.ToString(message).Replace("-", " 0x"), LogLevel.ERROR);
                        this.Close();
                    }
                }
                catch (Exception e)
                {
                    DebugLog.WriteLogException(e, "Error SendSysEx Data to " + inoutText + " Device.\n" +
                        "Device handle = " + handle.ToString() + "\n" +
                        "message = 0x" + BitConverter.ToString(message).Replace("-", " 0x") + "\n"
                        , LogLevel.ERROR);

                    this.Close();
                }
            }
            LastRegularSendDT = DateTime.Now;
        }


        /// <summary>
        /// Null or empty input, or a port with no handle, returns silently without updating the
        /// send timestamp.
        /// </summary>
        public void Send(byte[] message)
        {
            if (this.handle != IntPtr.Zero)
            {
                if (message == null)
                    return;

                if (message.Length < 1)
                    return;

                // The first byte decides the path: a SysEx status goes out as a long message, and
                // anything else goes out as a packed short message.
                var statusByte = new MidiStatusByte(message[0]);

                if (statusByte.Action == EMidiAction.SYS_EX)
                {
                    _sendSysEx(message);
                }
                else // Standard message?
                {
                    // Packs up to three bytes little-endian with the first byte in the low byte.
                    // For example, {0x90, 0x3C, 0x64} becomes 0x00643C90. Bytes beyond the third
                    // are dropped.
                    var converted = (uint)((uint)message[0]);
                    if (message.Length >= 2)
                        converted |= (uint)((uint)message[1] << 8);
                    if (message.Length >= 3)
                        converted |= (uint)((uint)message[2] << 16);
                    _sendStandard(converted);
                }

            }
        }
        #endregion

        /// <summary>
        /// The disposedValue guard makes repeated calls harmless. The builder is released
        /// regardless of the disposing flag, and then the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                _headerBuilder.Dispose();
                disposedValue = true;
                
                base.Dispose(disposing);
            }
        }
    }

    /// <summary>
    /// Connection-state payload; its setters are internal, so only this assembly fills it.
    /// </summary>
    public class MidiConnectionStateChangedEventArgs : EventArgs
    {
        public MidiConnectionState State { get; internal set; }

        public bool isMidiIN { get; internal set; }
        public bool isMidiOUT { get; internal set; }

        public int LastDeviceID { get; internal set; }
        public string LastDeviceName { get; internal set; }

        public MidiConnectionStateChangedEventArgs()
            : base()
        {
        }
    }

    /// <summary>
    /// Received-data payload carrying the raw bytes, parsed key info and a timestamp; its setters
    /// are internal to this assembly.
    /// </summary>
    public class MidiDataReceivedEventArgs : EventArgs
    {
        public byte[] RawData { get; internal set; }
        public MidiKeyInputInfo MidiKeyInputInfo { get; internal set; }
        public int Timestamp { get; internal set; }

        public MidiDataReceivedEventArgs()
            : base()
        {
        }
    }
}
