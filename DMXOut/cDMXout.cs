using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using layer = Layers.Layer;
using normeRo;
using evreVo;
using DMXInterface;
using License;


// Ausgangsroutinen für DMX Interfaces


namespace DMXOut
{
	[Serializable]
	public class cDMXout : IDisposable
	{
		// interne variablen
		byte[,] dmxManualData;

		[Serializable]
		class cDMX_Line
		{
			// Grunddaten
			public enumInterfaceType type;
			public string id;
			public int port;
			public byte[] data;
			public List<System.Net.IPAddress> ArtNetFixedIpAddesses = null;

			/// <summary>
			/// For USB types only the master line's handle is used. Art-Net lines keep their own.
			/// </summary>
			public object handle;
			/// <summary>
			/// -1 until FindMasterInterface runs. After that it holds the index of the line that
			/// owns the device handle.
			/// </summary>
			public int master_line;
			public int master_port_count;

			// Hardware Test
			internal bool HardwareTestActive;
			internal int HardwareTestAdress;
			internal byte HardwareTestValue;

			internal bool doNotTryToConnectAgain;		// true, damit er nicht nochmal versucht zu konnektieren, wenn das erste mal schon gescheitert ist
			internal bool wasSuccessfulConnected;
			internal DateTime DTLastConnectionTry;

			// Lizenz Info
			internal int LicensedAddresses;

			public cDMX_Line()
			{
				// One DMX universe of 512 channels. Index 0 is address 1.
				data = new byte[512];
			}

			// Memberfunktionen
			internal void ClearData(int AdrOffset = 0)
			{
				// Zeroes from AdrOffset to the end, so an offset of 512 or more clears nothing.
				for (int a = AdrOffset; a < this.data.Length; a++)
				{
					this.data[a] = 0;
				}
			}
		};


		cDMX_Line[] dmxOut;

		bool EnableOutput;
		bool OutputIsEnabled;
		bool InterfaceChanged;

		[NonSerialized] readonly Stopwatch threadStopWatch = new Stopwatch();

		public layer []dmxLayer;

		// Konstruktor
		public cDMXout(int UniversumCount)
		{
			dmxOut = new cDMX_Line[UniversumCount];
			dmxLayer = new layer[UniversumCount];

			for (int a = 0; a < dmxOut.Length; a++)
			{
				dmxOut[a] = new cDMX_Line();
				dmxLayer[a] = new layer();
			}

			dmxManualData = new byte[UniversumCount, 512];
		}

		// interne funktionen
		private void initDMXArray(ref cDMX_Line dmx_line)
		{
			dmx_line.type = enumInterfaceType.Dummy;
			dmx_line.id = "";
			dmx_line.port = 0;
			dmx_line.handle = null;
			dmx_line.master_line = -1;
			dmx_line.master_port_count = 0;
			// A fresh list is made here so that SetInterface can AddRange into it.
			dmx_line.ArtNetFixedIpAddesses = new List<System.Net.IPAddress>();

			for (int a = 0; a < dmx_line.data.Length; a++)
			{
				dmx_line.data[a] = 0;
			}

			dmx_line.HardwareTestActive = false;
			dmx_line.HardwareTestAdress = 0;
			dmx_line.HardwareTestValue = 0;
		}

		private int openInterface(cDMX_Line[] dmx_line, int index)
		{
			double DELAY_RECONNECT = Settings.Global.ReconnectInterval_ms;

			if (dmx_line[index].doNotTryToConnectAgain)
				return 0;

			switch (dmx_line[index].type)
			{
				case enumInterfaceType.Dummy: // Interface nicht ausgewählt
					{
						break;
					}
				case enumInterfaceType.ART_NET_NODE: // Art-Net Interface
					{
						// Attempts are throttled to one per ReconnectInterval_ms per line.
						// ConnectInterfaces sets the last try to MinValue so the first attempt is
						// immediate.
						if ((DateTime.Now - dmx_line[index].DTLastConnectionTry).TotalMilliseconds > DELAY_RECONNECT)
						{
							EInterfaceConnectState isOpen;
							isOpen = cArtNet.Connect(ref dmx_line[index].handle, dmx_line[index].port, dmx_line[index].ArtNetFixedIpAddesses);

							dmx_line[index].DTLastConnectionTry = DateTime.Now;

							// A line that never connected is given up after one failed attempt.
							// Once a line has connected, later failures keep retrying every
							// reconnect interval. Art-Net can also ask for another attempt.
							if (isOpen == EInterfaceConnectState.JustConnected || isOpen == EInterfaceConnectState.AlreadyConnected)
								dmx_line[index].wasSuccessfulConnected = true;
							else if (isOpen == EInterfaceConnectState.ConnectionCancelled)
								dmx_line[index].doNotTryToConnectAgain = false;
							else if (!dmx_line[index].wasSuccessfulConnected)
							{
								dmx_line[index].doNotTryToConnectAgain = true;
								LogInterfaceConnectError(dmx_line[index]);
							}
						}
						break;
					}
				case enumInterfaceType.ENTTEC_DMX_USB_PRO: // Enttec Pro DMX USB Pro
				case enumInterfaceType.ENTTEC_DMX_USB_PRO_Mk2:
				case enumInterfaceType.ENTTEC_COMPATIBLE:
					{
						if ((DateTime.Now - dmx_line[index].DTLastConnectionTry).TotalMilliseconds > DELAY_RECONNECT)
						{
							EInterfaceConnectState isOpen;
							// USB types open through the master line's handle, id and port count,
							// so all lines of one device use the handle stored on the master. This
							// needs master_line to be resolved first.
							isOpen = cEnttec.Connect(ref dmx_line[dmx_line[index].master_line].handle, dmx_line[dmx_line[index].master_line].id, dmx_line[dmx_line[index].master_line].master_port_count, dmx_line[index].port, EPortModes.DMX_OUTPUT);

							dmx_line[index].DTLastConnectionTry = DateTime.Now;

							if (isOpen == EInterfaceConnectState.JustConnected || isOpen == EInterfaceConnectState.AlreadyConnected)
								dmx_line[index].wasSuccessfulConnected = true;
							else if (!dmx_line[index].wasSuccessfulConnected)
							{
								dmx_line[index].doNotTryToConnectAgain = true;
								LogInterfaceConnectError(dmx_line[index]);
							}
						}
						break;
					}
				case enumInterfaceType.SILICONLABS_CP210X: // Silicon Labs
					{
						if ((DateTime.Now - dmx_line[index].DTLastConnectionTry).TotalMilliseconds > DELAY_RECONNECT)
						{
							EInterfaceConnectState isOpen;
							isOpen = cSiliconLabsCP210x.Connect(ref dmx_line[dmx_line[index].master_line].handle, dmx_line[dmx_line[index].master_line].id, dmx_line[dmx_line[index].master_line].master_port_count, dmx_line[index].port, EPortModes.DMX_OUTPUT);

							dmx_line[index].DTLastConnectionTry = DateTime.Now;

							if (isOpen == EInterfaceConnectState.JustConnected || isOpen == EInterfaceConnectState.AlreadyConnected)
								dmx_line[index].wasSuccessfulConnected = true;
							else if (!dmx_line[index].wasSuccessfulConnected)
							{
								dmx_line[index].doNotTryToConnectAgain = true;
								LogInterfaceConnectError(dmx_line[index]);
							}
						}
						break;
					}

				case enumInterfaceType.NICOLAUDIE: // Nicolaudie
					{
						if ((DateTime.Now - dmx_line[index].DTLastConnectionTry).TotalMilliseconds > DELAY_RECONNECT)
						{
							EInterfaceConnectState isOpen;
							isOpen = cNicolaudie.Connect(ref dmx_line[dmx_line[index].master_line].handle, dmx_line[dmx_line[index].master_line].id, dmx_line[dmx_line[index].master_line].master_port_count, dmx_line[index].port, EPortModes.DMX_OUTPUT);

							dmx_line[index].DTLastConnectionTry = DateTime.Now;

							if (isOpen == EInterfaceConnectState.JustConnected || isOpen == EInterfaceConnectState.AlreadyConnected)
								dmx_line[index].wasSuccessfulConnected = true;
							else if (!dmx_line[index].wasSuccessfulConnected)
							{
								dmx_line[index].doNotTryToConnectAgain = true;
								LogInterfaceConnectError(dmx_line[index]);
							}
						}
						break;
					}
				default:
					{
						dmx_line[index].doNotTryToConnectAgain = true;
						MessageBox.Show("DMX Interface Typ unbekannt...!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
						LogInterfaceConnectError(dmx_line[index]);
						return -1;
					}
			}

			return 0;
		}

		private int closeInterface(cDMX_Line[] dmx_line, int index)
		{
			switch (dmx_line[index].type)
			{
				case enumInterfaceType.Dummy: // Interface nicht ausgewählt
					{
						break;
					}
				case enumInterfaceType.ART_NET_NODE: // Art-Net Interface
					{
						cArtNet.Disconnect(ref dmx_line[index].handle);
						break;
					}

				case enumInterfaceType.ENTTEC_DMX_USB_PRO: // Enttec Pro DMX USB Pro
				case enumInterfaceType.ENTTEC_DMX_USB_PRO_Mk2:
				case enumInterfaceType.ENTTEC_COMPATIBLE:
				{
						cEnttec.Disconnect(ref dmx_line[dmx_line[index].master_line].handle);
						break;
					}
				case enumInterfaceType.SILICONLABS_CP210X: // Silicon Labs
					{
						cSiliconLabsCP210x.Disconnect(ref dmx_line[dmx_line[index].master_line].handle);
						break;
					}
				case enumInterfaceType.NICOLAUDIE: // Nicolaudie
					{
						cNicolaudie.Disconnect(ref dmx_line[dmx_line[index].master_line].handle);
						break;
					}
				default:
					{
						MessageBox.Show("DMX Interface Typ unbekannt...!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return -1;
					}
			}

			return 0;
		}

		private int sendData(ref cDMX_Line[] dmx_line, int index, out bool ArtNetPacketSent)
		{
			ArtNetPacketSent = false;

			if (dmx_line[index].doNotTryToConnectAgain)
				return 0;

			switch (dmx_line[index].type)
			{
				case enumInterfaceType.Dummy: // Interface nicht ausgewählt
					{
						break;
					}
				case enumInterfaceType.ART_NET_NODE: // Art-Net Interface
					{
						int ret = cArtNet.SendDMX(ref dmx_line[index].handle, dmx_line[index].data, -1);
						if (ret > 0)
							ArtNetPacketSent = true;

						// A negative result drops the handle. A positive one counts as a sent
						// Art-Net packet for the sync below.
						if (ret < 0)
						{
							dmx_line[index].handle = null;
							return -1;
						}
						break;
					}

				case enumInterfaceType.ENTTEC_DMX_USB_PRO: // Enttec Pro DMX USB Pro
				case enumInterfaceType.ENTTEC_DMX_USB_PRO_Mk2:
				case enumInterfaceType.ENTTEC_COMPATIBLE:
				{
						int port;
						bool port_error = false;

						switch (dmx_line[index].port)
						{
							case 0:
								// Only ports 0 and 1 are accepted. Any other port shows a blocking
								// message box on the output thread and drops the device handle.
								port = 6; // Port 1
								break;
							case 1:
								port = 230; // Port 2
								break;
							default:
								port = 0;
								port_error = true;
								MessageBox.Show("DMX Interface Port unbekannt...!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
								break;
						}

						if (port_error)
						{
							dmx_line[dmx_line[index].master_line].handle = null;
							return -1;
						}

						// Any nonzero result drops the master's handle, which is shared by every
						// line on that device.
						if (cEnttec.FTDI_SendDMX(ref dmx_line[dmx_line[index].master_line].handle, port, dmx_line[index].data, -1) != 0)
						{
							dmx_line[dmx_line[index].master_line].handle = null;
							return -1;
						}

						break;
					}
				case enumInterfaceType.SILICONLABS_CP210X: // Silicon Labs
					{
						bool port_error = false;

						if (dmx_line[index].port != 0)
						{
							port_error = true;
							MessageBox.Show("DMX Interface Port unbekannt...!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						if (port_error)
						{
							dmx_line[dmx_line[index].master_line].handle = null;
							return -1;
						}

						if (cSiliconLabsCP210x.SendDMX(ref dmx_line[dmx_line[index].master_line].handle, dmx_line[index].data, -1) != 0)
						{
							dmx_line[dmx_line[index].master_line].handle = null;
							return -1;
						}

						break;
					}

				case enumInterfaceType.NICOLAUDIE: // Nicolaudie
					{
						int port;
						bool port_error = false;

						switch (dmx_line[index].port)
						{
							case 0:
								port = 0; // Port 1
								break;
							case 1:
								port = 1; // Port 2
								break;
							case 2:
								port = 2; // Port 3
								break;
							default:
								port = 0;
								port_error = true;
								MessageBox.Show("DMX Interface Port unbekannt...!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
								break;
						}

						if (port_error)
						{
							dmx_line[dmx_line[index].master_line].handle = null;
							return -1;
						}

						if (cNicolaudie.SendDMX(ref dmx_line[dmx_line[index].master_line].handle, port, dmx_line[index].data, -1) != 0)
						{
							dmx_line[dmx_line[index].master_line].handle = null;
							return -1;
						}

						break;
					}
				default:
					{
						MessageBox.Show("DMX Interface Typ unbekannt...!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return -1;
					}
			}

			return 0;
		}

		private void syncData()
		{
			cArtNet.SendSync();
		}

		

		private void LogInterfaceConnectError(cDMX_Line line)
		{
			string LogText = "Error Connecting DMX-Interface:";

			if (line == null)
				LogText += " Line=null";
			else
			{
				// Grunddaten
				LogText += line.type.ToString() + " ID=" + line.id.ToString() + " Port=" + line.port.ToString();
				LogText += " Handle=";

				if (line.handle == null)
					LogText += "null";
				else
					LogText += line.handle.ToString();
			}

			DebugLog.WriteLogEntry(LogText, LogLevel.Important);
			DebugLog.WriteLogEntryIf(line.doNotTryToConnectAgain, "Communication to DMX-Interface aborted...!", LogLevel.Important);
		}

		// Public functions
		public int HardwareTestActivate(int line, int startadr, byte testvalue)
		{
			// startadr is 1-based, 1..512. It is stored as given and used minus one as the buffer
			// index.
			if (line >= 0 && line < dmxOut.Length && startadr >= 1 && startadr <= 512)
			{
				lock (dmxOut)
				{
					dmxOut[line].HardwareTestAdress = startadr;
					dmxOut[line].HardwareTestValue = testvalue;
					dmxOut[line].HardwareTestActive = true;
				}
				return 0;
			}
			return -1;
		}

		public void HardwareTestGetStatus(int line, out bool isActive, out int actualAdress, out byte actualValue)
		{
			lock (dmxOut)
			{
				isActive = dmxOut[line].HardwareTestActive;
				actualAdress = dmxOut[line].HardwareTestAdress;
				actualValue = dmxOut[line].HardwareTestValue;
			}
		}

		public int HardwareTestDeactivate(int line)
		{
			if (line >= 0 && line < dmxOut.Length)
			{
				lock (dmxOut)
				{
					dmxOut[line].HardwareTestActive = false;
				}
				return 0;
			}
			return -1;
		}

		public int GetLicensedAddresses(int line)
		{
			if (line >= 0 && line < dmxOut.Length)
				return dmxOut[line].LicensedAddresses;

			return 0;
		}

		public int GetDMXBuffer(int line, out byte[] values)
		{
			return GetDMXBuffer(line, out values, 1, dmxOut[line].data.Length);
		}

		public int GetDMXBuffer(int line, out byte[] values, int startAdr, int length)
		{
			values = new byte[length];

			if (line >= 0 && line < dmxOut.Length)
			{
				// startAdr is 1-based. Example: start 1 with length 512 is valid, while start 500
				// with length 20 would read past index 511 and throws.
				if ((startAdr - 1) < 0 || (startAdr - 1 + length) > dmxOut[line].data.Length)
					throw new IndexOutOfRangeException();

				lock (dmxOut)
				{
					for (int i = 0; i < length; i++)
						values[i] = dmxOut[line].data[i + startAdr - 1];
				}
				return 0;
			}
			else
			{
				MessageBox.Show("DMX Strang ungültig!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}
		}

		/// <summary>
		/// Liefert die Anzahl der Stränge zurück
		/// </summary>
		public int GetDMXLineCount()
		{
			lock (dmxOut)
			{
				return dmxOut.Length;
			}
		}

		/// <summary>
		/// Abfrage, ob mindestens ein Interface im aktivierten Zustand ist. Test fragt nur den OutputState ab
		/// </summary>
		public bool isConnected
		{
			get { return this.OutputIsEnabled; }
		}
		
		/// <summary>
		/// Initialisiert die Verbindung zu den DMX-Interfaces
		/// </summary>
		public void ConnectInterfaces()
		{
			// Rest-Schutz freigeben
			lock (dmxOut)
			{
				for (int i = 0; i < dmxOut.GetLength(0); i++)
				{
					// Clears the given-up state so that lines which failed before are tried again.
					// wasSuccessfulConnected is cleared too, so one more failure gives up again.
					this.dmxOut[i].doNotTryToConnectAgain = false;
					this.dmxOut[i].wasSuccessfulConnected = false;
					this.dmxOut[i].DTLastConnectionTry = DateTime.MinValue;
				}
			}

			// Only a request. ProcessDMXThread turns it into OutputIsEnabled on its next call.
			this.EnableOutput = true;
		}

		/// <summary>
		/// Beendet die Verbindungen zu den DMX-Interfaces
		/// </summary>
		/// <param name="force">True = kein Sicherheitsdialog</param>
		public void DisconnectInterfaces(bool force)
		{
			// With force false, the dialog defaults to No, and output stays on unless Yes is
			// clicked.
			DialogResult result = DialogResult.No;

			if (!force)
				result = MessageBox.Show("Achtung!\n\rAlle DMX Interfaces trennen?", "Sicher?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

			if (result == DialogResult.Yes || force)
				this.EnableOutput = false;
		}

		/// <summary>
		/// Fragt den Status der Verbindungen zu den DMX-Interfaces ab
		/// </summary>
		public bool InterfacesAreConnected()
		{
			return this.OutputIsEnabled;
		}

		/// <summary>
		/// Setzt den Anschlußtyp eines beliebigen DMX-Anschlußes
		/// </summary>
		/// <param name="_line">DMX-Strang</param>
		/// <param name="_type">zu setzender Anschlußtyp</param>
		/// <param name="_id">Interfaceadresse</param>
		/// <param name="_port">Angeschlossener Port, teilweise 0</param>
		/// <param name="ArtNetFixedIpAddresses">Feste IP-Adressen für Art-Net</param>
		/// <returns>-1 = Fehler, 0 = OK</returns>
		public int SetInterface(int _line, enumInterfaceType _type, string _id, int _port, List<System.Net.IPAddress> ArtNetFixedIpAddresses = null)
		{
			if (_line >= 0 && _line < this.dmxOut.GetLength(0))
			{
				lock (dmxOut)
				{
					if (this.dmxOut[_line].handle != null && this.dmxOut[_line].master_line != -1)
						this.closeInterface(this.dmxOut, _line);

					for (int i = 0; i < this.dmxOut.Length; i++)
					{
						if (i != _line && this.dmxOut[i].master_line == _line)
							this.dmxOut[i].master_line = -1;
					}

					// Resetting sets master_line back to -1. Masters are resolved again before
					// the lock is released.
					this.initDMXArray(ref this.dmxOut[_line]);

					this.dmxOut[_line].id = _id;
					this.dmxOut[_line].type = _type;
					this.dmxOut[_line].port = _port;

					if (ArtNetFixedIpAddresses != null)
						dmxOut[_line].ArtNetFixedIpAddesses.AddRange(ArtNetFixedIpAddresses);

					this.FindMasterInterface();
				}
				this.InterfaceChanged = true;

				return 0;
			}
			return -1;
		}

		/// <summary>
		/// Findet alle Master-Interfaces eines gleichen Typs und setzt sie als gemeinsamen Master ein
		/// </summary>
		private void FindMasterInterface()
		{
			// Rest-Schutz freigeben
			lock (dmxOut)
			{
				for (int i_lines = 0; i_lines < this.dmxOut.GetLength(0); i_lines++)
				{
					// nur ausprobieren, wenn noch nicht ermittelt und ein Interface angeschlossen ist
					if (this.dmxOut[i_lines].type != enumInterfaceType.Dummy
							&& this.dmxOut[i_lines].master_line == -1)
					{
						
						// das gleiche Interface ermitteln
						for (int i_ports = 0; i_ports < this.dmxOut.GetLength(0); i_ports++)
						{
							// nur ausprobieren, wenn beide Interfaces vorhanden und vom gleichen Typ und beides Master-Interfaces sind
							// !must be the same Interface
							if (this.dmxOut[i_ports].type != enumInterfaceType.Dummy
								&& this.dmxOut[i_ports].type == this.dmxOut[i_lines].type
								&& this.dmxOut[i_ports].master_line == i_ports
								&& this.dmxOut[i_ports].id == this.dmxOut[i_lines].id
								)
							{
								this.dmxOut[i_lines].master_line = i_ports;
								this.dmxOut[i_ports].master_port_count++;
								break;
							}
						}
						if (this.dmxOut[i_lines].master_line == -1)
						{
							this.dmxOut[i_lines].master_line = i_lines;
							this.dmxOut[i_lines].master_port_count = 1;
						}
					}
				}
			}
		}

		/// <summary>
		/// Initialisiert einige nicht sichtbare Parameter vor dem Start des Threads
		/// </summary>
		public void InitDMXThread()
		{
			for (int i_lines = 0; i_lines < this.dmxOut.Length; i_lines++)
			{
				this.initDMXArray(ref this.dmxOut[i_lines]);
			}
			this.InterfaceChanged = true;
		}

		/// <summary>
		/// Thresfunktion für das eigentliche Output
		/// </summary>
		public ThreadInfoState ProcessDMXThread()
		{
			#region Thread
			// This is elapsed seconds since the previous call (ticks divided by ticks per second),
			// not milliseconds. On the first call the stopwatch has never run, so it is 0.
			double deltaMs = ((double)threadStopWatch.ElapsedTicks) / ((double)Stopwatch.Frequency);
			threadStopWatch.Restart();

			// The licence is read only every LICENSE_POLL_CYCLE calls. The counter starts at 0, so
			// the first call reads it before any universe is capped.
			if (licCycleCounter <= 0)
			{
				licCycleCounter = LICENSE_POLL_CYCLE;
				licAllowedAdresses = LicenseInfo.AllowedOutputAdresses;
				licAllowedUniverses = LicenseInfo.AllowedOutputUniverses;
			}

			licCycleCounter--;




			int interface_count = this.dmxOut.GetLength(0);

			// DMX Interface Aktivieren / Deaktivieren
			if (this.EnableOutput)
			{
				// to avoid lock / unlock we check it in an extra if
				if (!this.OutputIsEnabled)
				{
					this.OutputIsEnabled = true;
				}
			}
			else
			{
				if (this.OutputIsEnabled)
				{
					// When output is switched off, every line is zeroed and sent once before
					// OutputIsEnabled drops. Because of that, the close branch below runs in the
					// same call and the interfaces are closed only after a blackout frame went
					// out.
					bool ArtnetPacketSent = false;
					for (int i_lines=0; i_lines < interface_count; i_lines++)
					{
						// Rest-Schutz sperren
						lock (dmxOut)						// Zugriff nur erteilen wenn Rest-Schutz freigegeben == objekt nicht gesperrt (Lock Objekt)
						{
							lock(dmxOut[i_lines])
							{
							this.dmxOut[i_lines].ClearData(0);

							bool APsent;
							this.sendData(ref this.dmxOut, i_lines, out APsent);
							ArtnetPacketSent |= APsent;
							}
						}
					}

					if (ArtnetPacketSent)
						this.syncData();

					this.OutputIsEnabled = false;
				}
			}

			// Interfacetyp geändert?
			// Interface wird nur aktiviert, wenn das Ufeld angeklickt wird. Dann wird der Interfacestatus geändert und im ersten Thread-Durchlauf
			// werden alle inaktiven Ports übersprungen. Nur wenn das DMXUfeld wieder aktiviert wird, bzw. wenn das Layer_file geladen wird, wird
			// das Interface erneut gesucht und den verketteten Mastern zugeordnet.
			if (this.InterfaceChanged)
			{
				this.FindMasterInterface();
				this.InterfaceChanged = false;
			}

			// verbinden mit den Interfaces
			if (this.OutputIsEnabled)
			{
				// Interfaces öffnen
				for (int i_lines = 0; i_lines < interface_count; i_lines++)
				{
					// Rest-Schutz sperren
					lock (dmxOut)						// Zugriff nur erteilen wenn Rest-Schutz freigegeben == objekt nicht gesperrt (Lock Objekt)
					{
						this.openInterface(this.dmxOut, i_lines);
					}
				}


				// Daten senden
				bool ArtnetPacketSent = false;
				for (int i_lines = 0; i_lines < interface_count; i_lines++)
				{
					// Rest-Schutz sperren
					lock (dmxOut)						// Zugriff nur erteilen wenn Rest-Schutz freigegeben == objekt nicht gesperrt (Lock Objekt)
					{
						lock(dmxOut[i_lines])
						{							
							// Hardware Test hat vorrang
							if(this.dmxOut[i_lines].HardwareTestActive)
							{
								// The test value is written into the live buffer before the
								// licence cap, so a test address beyond the licensed range is
								// zeroed again and not sent. The previous byte is saved so it can
								// be put back after sending.
								byte oldvalue = this.dmxOut[i_lines].data[this.dmxOut[i_lines].HardwareTestAdress - 1];
								int adr = this.dmxOut[i_lines].HardwareTestAdress;

								this.dmxOut[i_lines].data[adr - 1] = this.dmxOut[i_lines].HardwareTestValue;

								if (i_lines > this.licAllowedUniverses - 1)
								{
									// Universum NICHT freigegeben
									this.dmxOut[i_lines].LicensedAddresses = 0;
									this.dmxOut[i_lines].ClearData();
								}
								else if (i_lines == this.licAllowedUniverses - 1)
								{
									// Last Universe in range
									int nuladr = 512 - (this.licAllowedUniverses * 512 - this.licAllowedAdresses);
									this.dmxOut[i_lines].LicensedAddresses = nuladr;
									this.dmxOut[i_lines].ClearData(nuladr);
								}
								else
								{
									// Full Universe licensed
									this.dmxOut[i_lines].LicensedAddresses = 512;
								}

								bool APsent;
								this.sendData(ref this.dmxOut, i_lines, out APsent);
								ArtnetPacketSent |= APsent;
								// The old byte is restored so the test value does not stay in the
								// buffer once the test is switched off.
								this.dmxOut[i_lines].data[adr - 1] = oldvalue;
							}
							else
							{
								/////////////////////////////////////// Layer-Berechnungen /////////////////////////////////////////////////

								// Daten in den DMX-Buffer schreiben
								this.dmxLayer[i_lines].ProccessLayer(ref this.dmxOut[i_lines].data, deltaMs);

								if (i_lines > this.licAllowedUniverses - 1)
								{
									// Universum NICHT freigegeben
									this.dmxOut[i_lines].LicensedAddresses = 0;
									this.dmxOut[i_lines].ClearData();
								}
								else if (i_lines == this.licAllowedUniverses - 1)
								{
									// Last Universe in range
									int nuladr = 512 - (this.licAllowedUniverses * 512 - this.licAllowedAdresses);
									this.dmxOut[i_lines].LicensedAddresses = nuladr;
									this.dmxOut[i_lines].ClearData(nuladr);
								}
								else
								{
									// Full Universe licensed
									this.dmxOut[i_lines].LicensedAddresses = 512;
								}


								bool APsent;
								this.sendData(ref this.dmxOut, i_lines, out APsent);
								ArtnetPacketSent |= APsent;
							}
						}
					}
				}
				if (ArtnetPacketSent)
					this.syncData();
			}
			else
			{
				// Interfaces schließen
				for (int i_lines = 0; i_lines < interface_count; i_lines++)
				{
					// Rest-Schutz sperren
					lock (dmxOut)						// Zugriff nur erteilen wenn Rest-Schutz freigegeben == objekt nicht gesperrt (Lock Objekt)
					{
						this.closeInterface(this.dmxOut, i_lines);
					}
				}				
			}

			// The thread state returned is always null.
			return null;

			#endregion Thread
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposedValue)
			{
				DMXInterface.cNicolaudie.Dispose();

				dmxLayer = null;

				dmxManualData = null;

				dmxOut = null;

				this.disposedValue = true;
			}
		}

		~cDMXout()
		{
			// Ändern Sie diesen Code nicht. Fügen Sie oben in Dispose(bool disposing) Bereinigungscode ein.
			this.Dispose(false);
		}

		// Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
		public void Dispose()
		{
			// Ändern Sie diesen Code nicht. Fügen Sie oben in Dispose(bool disposing) Bereinigungscode ein.
			this.Dispose(true);

			GC.SuppressFinalize(this);
		}

		const int LICENSE_POLL_CYCLE = 200;
		private int licCycleCounter;
		private int licAllowedAdresses;
		private int licAllowedUniverses;
		private bool disposedValue = false; // Ermittelt, ob Redundanzaufrufe vorliegen.
	}
}
