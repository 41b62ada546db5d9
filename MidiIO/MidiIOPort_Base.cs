/*
 * Abstract base for a WinMM MIDI port, shared by input and output subclasses that supply the open
 * and close calls, device list, connect step and reconnect probe. Connecting goes from
 * ConnectAdvanced_Base to connectAdvancedIntern to the subclass Connect, after the device name is
 * resolved to an index by exact or cleaned-name match. Open and _open turn that index into the
 * handle field, which Close resets to zero. A Forms timer, started after a successful connect with
 * auto-reconnect, probes the connection each tick and raises ConnectionStateChanged on every state
 * transition. Most bool methods return true on failure and false on success.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using evreVo;
namespace MidiIO
{
	public abstract class MidiIOPort_Base : IDisposable
	{
		#region " Abstract Class Members "
		protected enum EPortType { INPUT, OUTPUT }	 
				
		/// <summary>
		/// Selects the label in inoutText and the isMidiIN/isMidiOUT flags of the state-change
		/// event.
		/// </summary>
		protected abstract EPortType PortType { get; }

		protected abstract MMRESULT WinMMClose( IntPtr handle );
		protected abstract MMRESULT WinMMOpen(out IntPtr handle, int id);
		
		protected abstract UInt32  DeviceCount { get; }
		protected abstract List<string> DeviceNames { get; }
		
		protected abstract int Timeout_ms { get; set;}
		protected abstract bool Connect( string deviceName );

		protected abstract MidiConnectionState TryReconnect();
		#endregion

		#region " Variables "
		
		/// <summary>
		/// IntPtr.Zero means closed; isOpen and Close both rely on this.
		/// </summary>
		private protected IntPtr handle;
		
		/// <summary>
		/// Set only after a successful _open and reported in state-change events.
		/// </summary>
		private int lastOpenedID;
		protected string lastOpenedDeviceName;

		protected bool connected_LZ = false;
		protected System.Windows.Forms.Timer ReconnectTimer;
		protected int ReconnectCounter;

		/// <summary>
		/// The latest connect parameters, stored by ConnectAdvanced_Base.
		/// </summary>
		protected string connectMidiDeviceName;
		protected int connectTimeout_ms;
		protected bool connectlogConnectionEvents;
		protected bool connectAutoReconnect;
		/// <summary>
		/// Starts at the enum's default value, so the first tick compares against that.
		/// </summary>
		private MidiConnectionState lastConnectionState;
		#endregion

		#region " -------' Dispose ' ------- "
		//#############################################################################################################
		//  Dispose ( ) 

		private bool disposedValue = false;
		// IDisposable
		protected virtual void Dispose(bool disposing)
		{
			
			// The port is closed here even on the finalizer path (disposing false), which calls
			// the subclass WinMMClose.
			if (!this.disposedValue)
			{
				this.Close();

				if (this.ReconnectTimer != null)
				{
					this.ReconnectTimer.Enabled = false;
					this.ReconnectTimer.Dispose(); 
				}

			}
			// Set afterwards so that later calls do nothing.
			this.disposedValue = true;
		}

		#endregion
		#region " -------' Destructor ' ------- "
		~MidiIOPort_Base()
		{
			// Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
			Dispose(false);
		}

		#endregion
		#region " -------' Dispose ' ------- "
		public void Dispose()
		{
			// Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
			// Cleanup has already run, so the finalizer is not needed.
			GC.SuppressFinalize(this);
		}

		#endregion
		protected MidiIOPort_Base()
		{
			this.handle = IntPtr.Zero;
			// A Forms timer raises Tick on the message loop of the thread that created it; it
			// starts disabled with a 1000 ms interval.
			this.ReconnectTimer = new System.Windows.Forms.Timer() { Enabled = false, Interval = 1000 };
			this.ReconnectTimer.Tick += ReconnectTimer_Tick;
			this.ReconnectCounter = 0;
		}

		protected String inoutText 
		{
			get
			{
				switch (PortType)
				{
					case EPortType.INPUT:   return "MIDI-IN";
					case EPortType.OUTPUT:  return "MIDI-OUT";
					default:				return "UNKNOWN PORT TYPE";
				}
			}
		}

		#region " Connect Methods "
		// -----------------------------------------------

		protected bool ConnectAdvanced_Base(string MidiDeviceName, int timeout_ms, bool logConnectionEvents, bool AutoReconnect)
		{
			// Returns true, the failure value, and stores nothing.
			if (MidiDeviceName == null)
				return true; // Fehler, wenn kein  MIDI-Out gewaehlt wurde;

			this.connectMidiDeviceName	= MidiDeviceName;
			this.connectTimeout_ms		= timeout_ms;
			this.connectlogConnectionEvents = logConnectionEvents;
			this.connectAutoReconnect	= AutoReconnect;

			return this.connectAdvancedIntern(connectMidiDeviceName, connectTimeout_ms, connectlogConnectionEvents, connectAutoReconnect);
		}

		protected bool connectAdvancedIntern(string MidiDeviceName, int timeout_ms, bool logConnectionEvents, bool AutoReconnect)
		{
			if (MidiDeviceName == null)
				return true; // Fehler, wenn kein  MIDI-Out gewaehlt wurde;

			// Starts as failed, so a missing device or an early exception returns true.
			bool connectFailed = true;
			try
			{
				// MIDI-Device Name und ID ermitteln
				//
				List<string> devNames = this.DeviceNames;
				int devID = this.getDeviceID(MidiDeviceName);

				// MIDI-Devices
				//
				if (devID >= 0)
				{
					// Device mit übergebenem Namen vorhanden!
					//
					string devName = devNames[devID];

					// -----------------------------------------------

					// ConnectSuccess Device:
					//
					this.Timeout_ms = timeout_ms;
					// Connect returns true on failure, the same convention as this method.
					connectFailed = this.Connect(devName); // Verbindung herstellen !! 

					if (connectFailed == false)
					{
						// ------------------------ 
						// Ok, connected to Device!
						//
						this.LogConnectionEvents = logConnectionEvents;
						// LogConnectionEvents is only updated on a successful connect.
						DebugLog.WriteLogEntry(this.inoutText + " successfully connected to: " + devName, (LogLevel)3);

						// Enabling also resets ReconnectCounter, which gives a fresh reconnect
						// budget.
						if (AutoReconnect)
							this.EnableAutoReconnect(1000); // Auto-Reconnect

						else
							this.DisableAutoReconnect();
							
					}
					else
					{
						// ------------------------ 
						// Connection to device: failed
						//
						DebugLog.WriteLogEntry(	this.inoutText + " connection failed to: " + devName, (LogLevel)1);
						// A failed connect stops any reconnect timer that is still running.
						this.DisableAutoReconnect();
					}
				}
				else
				{
					// Device mit gesuchtem Namen NICHT vorhanden!
					//
					DebugLog.WriteLogEntry(	this.inoutText + " Device not found: " + MidiDeviceName, (LogLevel)3);
					this.DisableAutoReconnect();
				}
			}
			catch (Exception ex)
			{
				// The result is connectFailed as it stood when the exception was thrown.
				DebugLog.WriteLogException(	ex, "Connecting " + this.inoutText + " Device failed: ", (LogLevel)1, true);
			}
			return connectFailed;
		}

  #endregion

		#region " AutoReconnect "
		public void EnableAutoReconnect()
		{
			this.ReconnectCounter = 0;
			this.ReconnectTimer.Enabled = true;
		}

		public void EnableAutoReconnect(int Intervall_ms)
		{
			// Values below 100 are raised to 100; e.g. 50 runs the timer every 100 ms.
			if (Intervall_ms < 100)
			{
				DebugLog.WriteLogEntry("Intervall_ms must be >= 100 ms!", (LogLevel)2);
				Intervall_ms = 100;
			}
			if (Intervall_ms != this.ReconnectTimer.Interval)
			{
				this.ReconnectTimer.Interval = Intervall_ms;
			}
			this.EnableAutoReconnect();
		}

		public void DisableAutoReconnect()
		{
			this.ReconnectTimer.Enabled = false;
		}
		#endregion

		#region " Close - Open "

		// ----------------------------------------------------------
		// Close MIDI port

		public bool Close()
		{
			// An already-closed port returns false, the same value as a successful close.
			if (this.handle == IntPtr.Zero)
				return false; // Device noch nicht offen!

			MMRESULT res = this.WinMMClose(handle);
			// Cleared even if the close call failed, so the port always counts as closed
			// afterwards.
			handle = IntPtr.Zero;

			// True means WinMM reported an error.
			return (res != MMRESULT.MmsyserrNoerror);
		}

		/// <summary>
		/// Strips a leading index prefix; e.g. "2- Foo" becomes "Foo". A name that starts with a
		/// digit but has nothing after "- " is returned unchanged.
		/// </summary>
		private String cleanDeviceName(String name)
		{
			if (String.IsNullOrEmpty(name)) return name;
			if (String.IsNullOrWhiteSpace(name)) return name;

			if (Char.IsDigit(name[0]))
			{
				int pos = name.IndexOf("- ");
				if ((pos != -1) && (name.Length > pos + 2))
					return name.Substring(pos + 2);
			}
			return name;
		}

		/// <summary>
		/// Tries an exact match first, then the first entry whose cleaned name matches; e.g. a
		/// request for "1- Foo" finds "3- Foo" because both clean to "Foo". Returns -1 if nothing
		/// matches.
		/// </summary>
		private int getDeviceID(string deviceName)
		{
			var devnames = this.DeviceNames;
			var IDdev = devnames.IndexOf(deviceName);
			if (IDdev == -1)
			{
				var cleanDevName = cleanDeviceName(deviceName);
				for (Int32 i = 0; i < devnames.Count; i++)
				{
					if (cleanDeviceName(devnames[i]) == cleanDevName)
					{
						IDdev = i;
						break;
					}
				}
			}
			return IDdev;
		}

		// ----------------------------------------------------------
		// Open MIDI port
		
		protected bool Open( string deviceName )
		{
			// Returns true on failure; an unknown name also closes any open handle.
			int deviceID = getDeviceID(deviceName);
			if (deviceID >= 0)
				return this._open(deviceID);

			DebugLog.WriteLogEntry(
				"Error opening " + this.inoutText + 
				" Device. Device not found with Name = " + deviceName,
				(LogLevel)4);
			this.Close();
			return true;
		}

		private bool _open( int id )
		{
			var devNames = this.DeviceNames;

			if( id >= 0 && id < devNames.Count)
			{
				// Device with the given id found 
				//

				// Open the MIDI port:
				//
				string devName = devNames[ id ];

				// WinMM writes the handle straight into the shared field.
				MMRESULT res = this.WinMMOpen( out this.handle, id );
	
				if( res == MMRESULT.MmsyserrNoerror)
				{
					// ok successfully opened port
					//
					this.lastOpenedID = id;
					this.lastOpenedDeviceName = devName;
					// False signals success.
					return false;
				}
				else
				{
					// error opening MIDI-port
					DebugLog.WriteLogEntry(
						"Error opening " + this.inoutText + 
						" Device. id = " + id.ToString() + 
						" name = " + devName +
						" result = " + res.ToString() + 
						" ("  +((Int32)res).ToString() + ")",
						(LogLevel)4);
					this.Close();
				}
			}
			else
			{
				// Device with the given id not found 
				//
				DebugLog.WriteLogEntry(
					"Error opening " + this.inoutText + 
					" Device. Device not found with ID = " + id.ToString(),
					(LogLevel)4);
				this.Close();
			}
			return true;
		}
		#endregion
		#region " Properties "

		public bool isOpen { get { return this.handle != IntPtr.Zero; } }


		public bool LogConnectionEvents { get; set; } = false;

		#endregion
		#region " ConnectionStateChanged-Event "

		private void ReconnectTimer_Tick(object sender, EventArgs e)
		{
			// Each Disconnected tick adds one, and only the connected states reset the count.
			// After six Disconnected probes in a row the counter is 6, and the next tick stops the
			// timer; at 1000 ms that is about seven seconds.
			if (this.ReconnectCounter > 5)
			{
				//disable timer when to many reconnects
				//
				this.ReconnectTimer.Enabled = false;
				return;
			}

			var state = this.TryReconnect();
			// The event is raised only on transitions, not on every tick.
			if (state != lastConnectionState)
			{
				this.lastConnectionState = state;
				this.OnConnectionStateChanged(new MidiConnectionStateChangedEventArgs()
				{
					State = state,
					isMidiIN = (this.PortType == EPortType.INPUT),
					isMidiOUT = (this.PortType == EPortType.OUTPUT),
					LastDeviceID = this.lastOpenedID,
					LastDeviceName = this.lastOpenedDeviceName

				});
			}

			switch (state)
			{
				// Other states return early and leave the counter unchanged.
				default: return;
				case MidiConnectionState.JustConnected:
					ReconnectCounter = 0;
					if (this.LogConnectionEvents)
						DebugLog.WriteLogEntry("Connection to " + this.inoutText + " Device established: " + this.lastOpenedDeviceName, (LogLevel)2);
					break;

				case MidiConnectionState.Connected:
					ReconnectCounter = 0;
					break;
				case MidiConnectionState.JustDisconnected:
					ReconnectCounter = 0;
					if (this.LogConnectionEvents)
						DebugLog.WriteLogEntry("Connection to " + this.inoutText + " Device lost: " + this.lastOpenedDeviceName, (LogLevel)2);
					break;

				case MidiConnectionState.Disconnected:
					ReconnectCounter++;
					break;
			}
		}

		// Create the Event
		public event EventHandler<MidiConnectionStateChangedEventArgs> 
			ConnectionStateChanged;

		// Create the OnConnectionStateChanged method 
		// to raise the event
		protected virtual void OnConnectionStateChanged(
			MidiConnectionStateChangedEventArgs e)
		{
			// Handlers run synchronously, inside the timer tick that detected the change.
			ConnectionStateChanged?.Invoke(this, e);
		} 
		#endregion
	}
}
