/*
 * Keeps one 512-byte buffer per DMX universe and binds each universe to an interface type, id and
 * port. A periodic worker call does the connecting, reading and disconnecting. Lines that share a
 * type and id share one handle, which is held on a master line chosen by FindMasterInterface.
 * Callers only set flags through ConnectInterfaces, DisconnectInterfaces and SetInterface, and
 * ProcessDMXThread acts on those flags: it retries connections on an interval, fills the buffers
 * and zeroes everything past the licensed universes and addresses. GetDMXBuffer copies a buffer
 * out under the same lock on the line array that the worker uses.
 */
using System;
using System.Diagnostics;
using System.Threading;

using normeRo;
using evreVo;

using DMXInterface;

namespace DMXIn
{
	[Serializable()]
	public partial class cDMXin : IDisposable
	{
        /// <summary>
        /// Per-universe state: the binding (type, id, port), the shared handle and master link, the
        /// 512 data bytes, and the bookkeeping for connection retries.
        /// </summary>
        [Serializable()]
        private class cDMX_Line
        {
            /// <summary>
            /// For Dummy, openInterface, closeInterface and sendData return 0 at once, and
            /// FindMasterInterface skips the line.
            /// </summary>
            public enumInterfaceType type;
            public String id;   //e.g. Enttec USB Pro: "PIDx0403" "SERIALxEN000529" //unique: idVID_PID SERIAL; https://www.ftdichip.com/Support/Documents/TechnicalNotes/TN_124_FT_Programming_Considerations.pdf
            public int port;
            /// <summary>
            /// Only the master line's handle is ever used: connect, send and disconnect all pass
            /// dmx_line[master_line].handle by ref, so every line on the same device shares one
            /// handle.
            /// </summary>
            public Object handle;   //enttec:ftdi_instance    nicolaudie:Handle
            /// <summary>
            /// Index of the line holding the shared handle; -1 means not yet assigned, and a line
            /// whose value equals its own index is a master. It is used as an array index, so it
            /// must be set on any non-Dummy line before openInterface runs.
            /// </summary>
            public int master_line;         //Translation to DMX-Array however all interfaces could be accessed
            /// <summary>
            /// Number of lines attached to this master, itself included; it is passed to Connect
            /// together with each line's port.
            /// </summary>
            public int master_port_count;   //only for master-lines
            /// <summary>
            /// One byte per DMX address; address 1 sits at index 0, as GetDMXBuffer assumes.
            /// </summary>
            public byte[] data;

            //Runtime
            internal bool doNotTryToConnectAgain;
            /// <summary>
            /// Set once any connect attempt returns JustConnected or AlreadyConnected; after that,
            /// failures keep retrying instead of setting doNotTryToConnectAgain.
            /// </summary>
            internal bool wasSuccessfulConnected;
            /// <summary>
            /// Time of the last connect attempt, used to space attempts by
            /// Settings.Global.ReconnectInterval_ms; ConnectInterfaces sets it to DateTime.MinValue
            /// so the first attempt happens at once.
            /// </summary>
            internal DateTime DTLastConnectionTry;

            public cDMX_Line()
            {
                data = new byte[512];
            }
            /// <summary>
            /// Zeroes the indexes from AdrOffset up to 511; an offset of 0 clears the whole
            /// universe and an offset of 512 clears nothing.
            /// </summary>
            internal void ClearData(int AdrOffset = 0)
            {
                for (int i = AdrOffset; i < data.Length; i++)
                    data[i] = 0;
            }
        }
        /// <summary>
        /// Measures the time between ProcessDMXThread calls; it is marked NonSerialized, so
        /// serialization skips it.
        /// </summary>
        [NonSerialized()]
        private readonly Stopwatch threadStopWatch = new Stopwatch();

        /// <summary>
        /// Shared line table, also used as the lock object by the worker and by the public methods;
        /// wherever both locks are taken, dmxIn comes before dmxIn[i].
        /// </summary>
        private cDMX_Line[] dmxIn;

		/// <summary>
		/// EnableInput is the state callers request, InputIsEnabled is the state the worker has
		/// applied, and InterfaceChanged asks the worker to rerun FindMasterInterface.
		/// </summary>
		private bool EnableInput;
		private bool InputIsEnabled;
		private bool InterfaceChanged;

        /// <summary>
        /// licCycleCounter starts at 0, so the first ProcessDMXThread call reads the license
        /// limits; after that they are reread every 200 calls.
        /// </summary>
        const int LICENSE_POLL_CYCLE = 200;
        int licCycleCounter;
        int licAllowedAdresses;
        int licAllowedUniverses;
        /// <summary>
        /// Only allocates the lines with zeroed data. master_line stays 0 until InitDMXThread
        /// resets every line to Dummy with master_line -1, and FindMasterInterface needs -1 before
        /// it will assign a master.
        /// </summary>
        public cDMXin(int UniversumCount)
        {
            // Initialisierung der Interface-Arrays
            dmxIn = new cDMX_Line[UniversumCount];

            for (int i = 0; i < dmxIn.Length; i++)
            {
                dmxIn[i] = new cDMX_Line();
            }
        }

        // DMX-Arrays dieses Moduls initialisieren
        private void initDMXArray(ref cDMX_Line dmx_line)
        {
            dmx_line.type = enumInterfaceType.Dummy;
            dmx_line.id = "";
            dmx_line.port = 0;
            dmx_line.handle = null;
            // -1 lets FindMasterInterface assign this line again, and the port count restarts from
            // 0.
            dmx_line.master_line = -1;
            dmx_line.master_port_count = 0;
            for (int i = 0; i < dmx_line.data.Length; i++)
                dmx_line.data[i] = 0x0;
        }

        // DMX-Verbindung herstellen
        private int openInterface(cDMX_Line[] dmx_line, int index)
        {
            // A line that was given up after a failed first connect stays idle until
            // ConnectInterfaces clears this flag.
            if (dmx_line[index].doNotTryToConnectAgain)
                return 0;

            switch (dmx_line[index].type)
            {
                // kein Interface
                case enumInterfaceType.Dummy:
                    return 0;
                case enumInterfaceType.ENTTEC_COMPATIBLE:
                case enumInterfaceType.ENTTEC_DMX_USB_PRO:
                case enumInterfaceType.ENTTEC_DMX_USB_PRO_Mk2:
                    // Attempts are spaced by the reconnect interval, and between attempts the
                    // method returns 0 without touching the device. Connect opens or reuses the
                    // master line's handle for this line's port.
                    if ((DateTime.Now - dmx_line[index].DTLastConnectionTry).TotalMilliseconds > Settings.Global.ReconnectInterval_ms)
                    {
                        EInterfaceConnectState status = 
                            cEnttec.Connect(ref dmx_line[dmx_line[index].master_line].handle, dmx_line[dmx_line[index].master_line].id, dmx_line[dmx_line[index].master_line].master_port_count, dmx_line[index].port, EPortModes.DMX_OUTPUT);
                        dmx_line[index].DTLastConnectionTry = DateTime.Now;
                        // AlreadyConnected (its interface opened before) also counts as success, so such a line is
                        // retried every interval instead of being given up.
                        if (status == EInterfaceConnectState.JustConnected || status == EInterfaceConnectState.AlreadyConnected)
                            dmx_line[index].wasSuccessfulConnected = true;
                        else
                        if (!dmx_line[index].wasSuccessfulConnected)
                        {
                            // The line has never connected, so it is given up and logged; a line
                            // that connected before keeps retrying at every interval instead.
                            dmx_line[index].doNotTryToConnectAgain = true;
                            LogInterfaceConnectError(dmx_line[index]);
                        }
                    }
                    return 0;
                case enumInterfaceType.SILICONLABS_CP210X:
                    if ((DateTime.Now - dmx_line[index].DTLastConnectionTry).TotalMilliseconds > Settings.Global.ReconnectInterval_ms)
                    {
                        // Same retry and give-up rules as the branch above, using
                        // cSiliconLabsCP210x.
                        EInterfaceConnectState status = 
                            cSiliconLabsCP210x.Connect(ref dmx_line[dmx_line[index].master_line].handle, dmx_line[dmx_line[index].master_line].id, dmx_line[dmx_line[index].master_line].master_port_count, dmx_line[index].port, EPortModes.DMX_OUTPUT);
                        dmx_line[index].DTLastConnectionTry = DateTime.Now;
                        if (status == EInterfaceConnectState.JustConnected || status == EInterfaceConnectState.AlreadyConnected)
                            dmx_line[index].wasSuccessfulConnected = true;
                        else
                        if (!dmx_line[index].wasSuccessfulConnected)
                        {
                            dmx_line[index].doNotTryToConnectAgain = true;
                            LogInterfaceConnectError(dmx_line[index]);
                        }
                    }
                    return 0;
                case enumInterfaceType.NICOLAUDIE:
                    if ((DateTime.Now - dmx_line[index].DTLastConnectionTry).TotalMilliseconds > Settings.Global.ReconnectInterval_ms)
                    {
                        // Same retry and give-up rules again, using cNicolaudie.
                        EInterfaceConnectState status =
                            cNicolaudie.Connect(ref dmx_line[dmx_line[index].master_line].handle, dmx_line[dmx_line[index].master_line].id, dmx_line[dmx_line[index].master_line].master_port_count, dmx_line[index].port, EPortModes.DMX_OUTPUT);
                        dmx_line[index].DTLastConnectionTry = DateTime.Now;
                        if (status == EInterfaceConnectState.JustConnected || status == EInterfaceConnectState.AlreadyConnected)
                            dmx_line[index].wasSuccessfulConnected = true;
                        else
                        if (!dmx_line[index].wasSuccessfulConnected)
                        {
                            dmx_line[index].doNotTryToConnectAgain = true;
                            LogInterfaceConnectError(dmx_line[index]);
                        }
                    }
                    return 0;
                default:
                    // Unknown type: stops retries for the line, shows a modal error box, logs it
                    // and returns -1; ProcessDMXThread ignores the return value.
                    dmx_line[index].doNotTryToConnectAgain = true;
                    System.Windows.Forms.MessageBox.Show("DMX Interface Typ unbekannt...!", "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    LogInterfaceConnectError(dmx_line[index]);
                    return -1;
            }
        }

        // DMX-Verbindung beenden (Portconfiguration ggf. löschen und Interface vom Rechner trennen)
        private int closeInterface(cDMX_Line[] dmx_line, int index)
        {
            // Disconnects the master's handle, so closing any line of a shared device closes it
            // for every line on that device. ProcessDMXThread calls this for every line on each
            // call while input is disabled.
            switch (dmx_line[index].type)
            {
                // kein Interface
                case enumInterfaceType.Dummy:
                    return 0;
                case enumInterfaceType.ENTTEC_COMPATIBLE:
                case enumInterfaceType.ENTTEC_DMX_USB_PRO:
                case enumInterfaceType.ENTTEC_DMX_USB_PRO_Mk2:
                    cEnttec.Disconnect(ref dmx_line[dmx_line[index].master_line].handle);
                    return 0;
                case enumInterfaceType.SILICONLABS_CP210X:
                    cSiliconLabsCP210x.Disconnect(ref dmx_line[dmx_line[index].master_line].handle);
                    return 0;
                case enumInterfaceType.NICOLAUDIE:
                    cNicolaudie.Disconnect(ref dmx_line[dmx_line[index].master_line].handle);
                    return 0;
                default:
                    System.Windows.Forms.MessageBox.Show("DMX Interface Typ unbekannt...!", "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return -1;
            }
        }

        // Daten auf DMX-Ausgabe schreiben 
        private int sendData(ref cDMX_Line[] dmx_line, int index)
        {
            // Same skip rule as openInterface: a line that was given up sends nothing.
            if (dmx_line[index].doNotTryToConnectAgain)
                return 0;

            switch (dmx_line[index].type)
            {
                // kein Interface
                case enumInterfaceType.Dummy:
                    return 0;
                case enumInterfaceType.ENTTEC_COMPATIBLE:
                case enumInterfaceType.ENTTEC_DMX_USB_PRO:
                case enumInterfaceType.ENTTEC_DMX_USB_PRO_Mk2:
                    {
                        int break_msec;
                        bool bIsError = false;
                        // Ports 0 and 1 select different break values passed to FTDI_SendDMX; any
                        // other port shows an error box and fails.
                        switch (dmx_line[index].port)
                        {
                            case 0:
                                break_msec = 6;
                                break;
                            case 1:
                                break_msec = 230;
                                break;
                            default:
                                break_msec = 0;
                                bIsError = true;
                                System.Windows.Forms.MessageBox.Show("DMX Interface Port unbekannt...!", "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                break;
                        }
                        // On a bad port, and below on a send status other than 0, the master's
                        // handle is set to null and -1 is returned.
                        if (bIsError)
                        {
                            dmx_line[dmx_line[index].master_line].handle = null;
                            return -1;
                        }

                        int ftStatus = cEnttec.FTDI_SendDMX(ref dmx_line[dmx_line[index].master_line].handle, break_msec, dmx_line[index].data, -1);
                        if (ftStatus != 0)
                        {
                            dmx_line[dmx_line[index].master_line].handle = null;
                            return -1;
                        }
                        return 0;
                    }
                case enumInterfaceType.SILICONLABS_CP210X:
                    {
                        bool bIsError = false;
                        // This type accepts only port 0.
                        if (dmx_line[index].port != 0)
                        {
                            bIsError = true;
                            System.Windows.Forms.MessageBox.Show("DMX Interface Port unbekannt...!", "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }

                        if (bIsError)
                        {
                            dmx_line[dmx_line[index].master_line].handle = null;
                            return -1;
                        }

                        int ftStatus = cSiliconLabsCP210x.SendDMX(ref dmx_line[dmx_line[index].master_line].handle, dmx_line[index].data, -1);
                        if (ftStatus != 0)
                        {
                            dmx_line[dmx_line[index].master_line].handle = null;
                            return -1;
                        }
                        return 0;
                    }
                case enumInterfaceType.NICOLAUDIE:
                    {
                        int out_port;
                        bool bIsError = false;
                        // Ports 0 to 2 pass through as the output port; any other port fails as in
                        // the branches above.
                        switch (dmx_line[index].port)
                        {
                            case 0:
                                out_port = 0;
                                break;
                            case 1:
                                out_port = 1;
                                break;
                            case 2:
                                out_port = 2;
                                break;
                            default:
                                out_port = 0;
                                bIsError = true;
                                System.Windows.Forms.MessageBox.Show("DMX Interface Port unbekannt...!", "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                break;
                        }
                        if (bIsError)
                        {
                            dmx_line[dmx_line[index].master_line].handle = null;
                            return -1;
                        }

                        int ftStatus = cNicolaudie.SendDMX(ref dmx_line[dmx_line[index].master_line].handle, out_port, dmx_line[index].data, -1);
                        if (ftStatus != 0)
                        {
                            dmx_line[dmx_line[index].master_line].handle = null;
                            return -1;
                        }
                        return 0;
                    }
                default:
                    System.Windows.Forms.MessageBox.Show("DMX Interface Typ unbekannt...!", "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return -1;
            }
        }

        /// <summary>
        /// Writes one log entry with the type, id, port and handle text, and a second entry only
        /// when the line has been given up.
        /// </summary>
        private void LogInterfaceConnectError(cDMX_Line line)
        {
            string strLog = "Error Connecting DMX-Interface:";
            if (line == null)
                strLog += " Line=null";
            else
            {
                strLog += line.type.ToString() + " ID=" + line.id.ToString() + " Port=" + line.port.ToString();
                strLog += " Handle="; if (line.handle == null) strLog += "null"; else strLog += line.handle.ToString();
            }
            DebugLog.WriteLogEntry(strLog, LogLevel.Error);
            DebugLog.WriteLogEntryIf(line.doNotTryToConnectAgain, "Communication to DMX-Interface aborted...!", LogLevel.Error);
        }

        // ---------------------------- Schnittstellen nach aussen ------------------------------- //
        // geforderten DMX-Universum holen
        // Return: Fehlercode
        public int GetDMXBuffer(int line, out byte[] values)
        {
            // Requests the whole universe, addresses 1 to 512.
            return GetDMXBuffer(line, out values, 1, dmxIn[line].data.Length);
        }

        // geforderten DMX-Universum holen
        // Return: Fehlercode
        public int GetDMXBuffer(int line, out byte[] values, int startAdr, int length)
        {
            // The array is allocated before any check, so for an invalid line the caller still
            // gets a zero-filled array along with -1.
            values = new byte[length];

            if (line >= 0 && line < dmxIn.Length)
            {
                // startAdr is 1-based. Example: startAdr 500 with length 20 gives 499+20=519,
                // which is over 512, so it throws; startAdr 493 with length 20 ends exactly at 512
                // and passes.
                if (startAdr - 1 < 0 || (startAdr - 1 + length) > dmxIn[line].data.Length)
                    throw new IndexOutOfRangeException();

                // Locks dmxIn so the copy cannot interleave with the worker writing the same
                // buffer.
                lock (dmxIn)
                {
                    // DMX-Daten kopieren
                    for (int i = 0; i < length; i++)
                    {
                        values[i] = dmxIn[line].data[i + (startAdr - 1)];
                    }
                }
                return 0;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("DMX Strang ungültig!", "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return -1;
            }
        }

        public int GetDMXLineCount()
        {
            lock (dmxIn)
            {
                return dmxIn.Length;
            }
        }

        /// <summary>
        /// Reports the state the worker has applied, which can lag behind ConnectInterfaces or
        /// DisconnectInterfaces until the next ProcessDMXThread call.
        /// </summary>
        public bool isConnected
        {
            get
            {
                return InputIsEnabled;
            }
        }

        // DMX-Interfaces das verbinden lassen aktivieren
        public void ConnectInterfaces()
        {
            // Clears the give-up flags and retry timers on every line so the worker tries each
            // interface again at once; nothing connects until the worker's next call sees
            // EnableInput.
            lock (dmxIn)
            {
                for (int i = 0; i < dmxIn.GetLength(0); i++)
                {
                    dmxIn[i].doNotTryToConnectAgain = false;
                    dmxIn[i].wasSuccessfulConnected = false;
                    dmxIn[i].DTLastConnectionTry = DateTime.MinValue;
                }
            }
            EnableInput = true;
        }

        // DMX-Interfaces das trennen lassen aktivieren
        public void DisconnectInterfaces(bool force)
        {
            // Starting at No means that, unless forced, only an explicit Yes disables input, and
            // No is also the dialog's default button. The actual closing happens later, in
            // ProcessDMXThread.
            System.Windows.Forms.DialogResult r = System.Windows.Forms.DialogResult.No;
            if (!force)
                r = System.Windows.Forms.MessageBox.Show("Achtung!\n\rAlle DMX Interfaces trennen?", "Sicher?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (r == System.Windows.Forms.DialogResult.Yes || force)
                EnableInput = false;
        }

        // Überprüfen, ob alle DMX_Interfaces noch verbunden sind
        // Return: Einstellugsstatus
        public bool InterfacesAreConnected()
        {
            return InputIsEnabled;
        }

        // DMX-Interface für einen bestimmten DMX-Strang an das Device binden
        public int SetInterface(int _line, enumInterfaceType _type, string _id, int _port)
        {
            if (_line >= 0 && _line < dmxIn.GetLength(0))
            {
                lock (dmxIn)
                {
                    // Closes the old binding's device before the reset; if the master is shared,
                    // this also disconnects the shared handle.
                    if (dmxIn[_line].handle != null && dmxIn[_line].master_line != -1)
                        closeInterface(dmxIn, _line);

                    // Lines that used this line as their master are detached so
                    // FindMasterInterface can attach them again.
                    for (int i = 0; i < dmxIn.Length; i++)
                    {
                        if (i != _line && dmxIn[i].master_line == _line)
                            dmxIn[i].master_line = -1;
                    }

                    initDMXArray(ref dmxIn[_line]);

                    // Interface Port an DMX-Strang anbinden
                    dmxIn[_line].id = _id;
                    dmxIn[_line].type = _type;
                    dmxIn[_line].port = _port;

                    // Reassigns masters at once under the lock; InterfaceChanged makes the worker
                    // repeat this on its next call.
                    FindMasterInterface();
                }
                InterfaceChanged = true;
                return 0;
            }
            else
                return -1;
        }


        // master_line für jede Line bestimmen
        private void FindMasterInterface()
        {
            lock (dmxIn)
            {
                for (int c = 0; c < dmxIn.GetLength(0); c++)
                {
                    if (dmxIn[c].type != enumInterfaceType.Dummy && dmxIn[c].master_line == -1)
                    {
                        for (int m = 0; m < dmxIn.GetLength(0); m++)
                        {
                            // A line with master_line -1 never matches itself here, because the
                            // check requires master_line == m.
                            if (dmxIn[m].type != enumInterfaceType.Dummy && dmxIn[m].type == dmxIn[c].type
                                && dmxIn[m].master_line == m && dmxIn[m].id == dmxIn[c].id)
                            {
                                dmxIn[c].master_line = m;
                                dmxIn[m].master_port_count++;
                                break;
                            }
                        }
                        if (dmxIn[c].master_line == -1)
                        {
                            dmxIn[c].master_line = c;
                            dmxIn[c].master_port_count = 1;
                        }
                    }
                }
            }
        }
        // ---------------------------- Threadsteuerung ------------------------------- //
        public void InitDMXThread()
        {
            // Universum-Arrays initialisieren
            for (int i = 0; i < dmxIn.Length; i++)
                initDMXArray(ref dmxIn[i]);

            // Must run before ProcessDMXThread so that every line starts as Dummy with master_line
            // -1; the flag makes the first worker call rebuild the masters.
            InterfaceChanged = true;
        }

        // Thread-Methode
        public normeRo.ThreadInfoState ProcessDMXThread()
        {
            double dTIME = ((double)threadStopWatch.ElapsedTicks / (double)Stopwatch.Frequency);
            threadStopWatch.Restart();

            // Refreshes the licensed universe and address limits from License.LicenseInfo every
            // LICENSE_POLL_CYCLE calls.
            if (licCycleCounter <= 0)
			{
                licCycleCounter = LICENSE_POLL_CYCLE;
                licAllowedAdresses = License.LicenseInfo.AllowedInputAdresses;
                licAllowedUniverses = License.LicenseInfo.AllowedInputUniverses;
			}
            licCycleCounter--;
            int lineCount = dmxIn.GetLength(0);
            int tmpForActiveLines = Math.Min(lineCount, licAllowedUniverses);


            // Applies the requested state. Turning on only marks input as enabled; turning off
            // clears every buffer once, on the transition.
            if (EnableInput)
            {
                if (!InputIsEnabled)
                {
                    InputIsEnabled = true;
                }
            }
            else if (InputIsEnabled)
            {
                for (int i = 0; i < lineCount; i++)
                {
                    lock (dmxIn)
                    {
                        lock (dmxIn[i])
                        {
                            dmxIn[i].ClearData();
                        }
                    }
                }
                InputIsEnabled = false;
            }

			// Rebuilds masters as requested by SetInterface or InitDMXThread, before any connect
			// attempt below uses master_line.
			if (InterfaceChanged)
			{
				FindMasterInterface();
                InterfaceChanged = false;
            }
			
			if (InputIsEnabled)
			{
                // Connect attempts run for all lines first, then the reads; each line takes the
                // lock separately, so GetDMXBuffer can run between lines.
                for (int i = 0; i < lineCount; i++)
                {
                    lock(dmxIn)
                    {
                        openInterface(dmxIn, i);
                    }
                }
                for (int i = 0; i < lineCount; i++)
                {
                    lock (dmxIn)
                    {
                        lock (dmxIn[i])
                        {
                            receiveData(ref dmxIn, i);
                            if(i > licAllowedUniverses-1)
                                dmxIn[i].ClearData(0);
                            else if(i == licAllowedUniverses-1)
                                dmxIn[i].ClearData((512) - (licAllowedUniverses * 512 - licAllowedAdresses));
                        }
                    }
                }
			}
			else
			{
                // While input is disabled, every line's device is disconnected on each call.
                for (int i = 0; i < lineCount; i++)
                {
                    lock (dmxIn)
                    {
                        closeInterface(dmxIn, i);
                    }
                }
            }

			return null;
		}

        #region IDisposable Support
        private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

        /// <summary>
        /// Whether reached from Dispose or from the finalizer, calls cNicolaudie.Dispose and sets
        /// dmxIn to null; after that, any method that indexes or locks dmxIn can no longer be used.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                DMXInterface.cNicolaudie.Dispose();
                dmxIn = null;
                disposedValue = true;
            }
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        ~cDMXin()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie oben in Dispose(bool disposing) Bereinigungscode ein.
            Dispose(false);
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie oben in Dispose(bool disposing) Bereinigungscode ein.
            Dispose(true);
            // Dispose(true) has already done the cleanup, so the finalizer is suppressed.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
