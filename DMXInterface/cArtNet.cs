/*
 * Wraps one shared Art-Net communication object, built once in the static constructor from the
 * node settings, behind static methods and properties that mostly pass straight through to it.
 * Callers register an object with Connect, which can build a PortAddress from a numeric address
 * and records that object in a shared list; the object is then cast back to PortAddress by
 * SendDMX. Discovery and node IP programming connect on their own when needed, then unregister
 * only the object they added. The optional remote control output port is added to or removed from
 * the communication object through a nullable address property.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using Microsoft.Win32;

using System.Linq;

using FTD2XX_NET;
using static TelteTro.iuClassUtils;
using evreVo;

using USBClassLibrary;

using ArtNET;
using System.Threading;
using System.Net.NetworkInformation;

namespace DMXInterface
{
	[Serializable()]
		public static class cArtNet
		{
			/// <summary>
			/// The single communication instance that every member here reads or changes; it is
			/// created before any static member can run.
			/// </summary>
			private static readonly ArtNetCommunication artCom;
			/// <summary>
			/// Null whenever no remote control port is set, so the getter of
			/// RemoteControlPortAddress returns null.
			/// </summary>
			private static ArtNetOutputPort remoteControlPort;
			static cArtNet()
			{
				remoteControlPort = null;
				artCom = new ArtNetCommunication(
				new ArtNetNodeInfo(
				Settings.ArtNet.VersionInfo, 
				Settings.ArtNet.OEMCode, 
				Settings.ArtNet.EstaMan, 
				Settings.ArtNet.NodeShortName, 
				Settings.ArtNet.NodeLongName, 
				"", 
				EStyleCode.StController, 
				PhysicalAddress.None));
			}

			public static event ArtNetCommunication.DmxDataReceivedEventHandler DmxDataReceived
			{
				add { artCom.DmxDataReceived += value; }
				remove { artCom.DmxDataReceived -= value; }
			}

			public static bool EnableArtNetCommunication
			{
				get { return artCom.EnableCommunication; }
				set { artCom.EnableCommunication = value; }
			}

			public static int ArtPollInterval_ms
			{
				get { return artCom.ArtPollInterval_ms; }
				set { artCom.ArtPollInterval_ms = value; }
			}



			public static ArtNetCommunication.EArtPollBroadcastMode ArtPollBroadcastMode
			{
				get { return artCom.ArtPollBroadcastMode; }
				set { artCom.ArtPollBroadcastMode = value; }
			}

			public static int MaxSendInterval_ms
			{
				get { return artCom.MaxSendInterval_ms; }
				set { artCom.MaxSendInterval_ms = value; }
			}

			public static bool SynchronizeDMX
			{
				get { return artCom.SynchronizeDMX; }
				set { artCom.SynchronizeDMX = value; }
			}

			public static PortAddress? RemoteControlPortAddress
			{
				get
				{
					if(remoteControlPort != null)
						return remoteControlPort.Address;
					else
						return null;
				}
				// A null value removes the port. A new address creates the port if none exists, or
				// replaces it if the address differs. An address equal to the current one leaves
				// the port untouched.
				set
				{
					// Wenn wert nothing ist...
					if(value == null)
					{
						// ...dann den Port aus den "Communication" entfernen...
						artCom.RemovePort(remoteControlPort);
						remoteControlPort = null;
					}
					else
					{
						// ggf. einen neuen Port erstellen...
						if(remoteControlPort == null)
						{
							remoteControlPort = new ArtNetOutputPort(value.Value, PortType.EPortMode.DMX512);
							artCom.AddPort(remoteControlPort);
						}
						else
						{
							// oder einen Port neu erstellen, wenn der Port eine andere Addresse hat...
							if(!value.Value.Equals(remoteControlPort.Address))
							{
								artCom.RemovePort(remoteControlPort);
								remoteControlPort = new ArtNetOutputPort(value.Value, PortType.EPortMode.DMX512);
								artCom.AddPort(remoteControlPort);

							}
						}
					}
				}
			}

			/// <summary>
			/// Holds the objects registered by Connect. It is cleared each time Connect finds the
			/// communication disconnected, so entries from an earlier session are dropped.
			/// </summary>
			private static readonly List<object> connectedLineObjects = new List<object>();

			/// <summary>
			/// A null obj with an address other than -1 becomes a new PortAddress, for example 5
			/// becomes PortAddress(5). With -1, obj stays null and null itself is what gets
			/// registered. Returns JustConnected, GenericError, ConnectionCancelled (communication
			/// disabled) or AlreadyConnected.
			/// </summary>
			public static EInterfaceConnectState Connect(ref object obj, int ArtNetAddress, List<System.Net.IPAddress> FixedIpAddresses = null)
			{
				if(obj == null && ArtNetAddress != -1)
				{
					obj = new PortAddress((ushort)ArtNetAddress);
					if(FixedIpAddresses != null)
					{
						// The fixed IPs go on a local unboxed copy, and that copy is stored back
						// into obj afterwards.
						PortAddress adr = (PortAddress)obj;
						adr.FixedIPs.AddRange(FixedIpAddresses);
						obj = adr;
					}
				}

				if(!artCom.IsConnected)
				{
					connectedLineObjects.Clear();
					if(EnableArtNetCommunication)
					{
						DebugLog.WriteLogEntry("Connecting to Art-Net...");
						artCom.Connect();
						if(artCom.IsConnected)
						{
							if(!connectedLineObjects.Contains(obj))
								connectedLineObjects.Add(obj);
							DebugLog.WriteLogEntry("Art-Net successfully connected.");
							return EInterfaceConnectState.JustConnected;

						}
						else
						{
							DebugLog.WriteLogEntry("Error connecting to Art-Net!", LogLevel.ERROR);
							return EInterfaceConnectState.GenericError;
						}
					}
					else
						return EInterfaceConnectState.ConnectionCancelled;
				}
				else
				{
					if(!connectedLineObjects.Contains(obj))
						connectedLineObjects.Add(obj);

					return EInterfaceConnectState.AlreadyConnected;
				}
			}




			/// <summary>
			/// Only removes obj from the registered list and always returns 0; the communication
			/// object is not touched here.
			/// </summary>
			public static int Disconnect(ref object obj)
			{
				connectedLineObjects.Remove(obj);
				return 0;
			}


			/// <summary>
			/// A negative length means the whole array. A 600-byte array with length -1 therefore
			/// throws, while 512 passes, since one DMX universe holds at most 512 slots. obj must
			/// be a PortAddress, as Connect produces, or the cast throws.
			/// </summary>
			public static int SendDMX(ref object obj, byte[] DMXSendData, int length = -1)
			{
				if(length < 0)
					length = DMXSendData.Length;

				if(length > 512)
					throw new IndexOutOfRangeException("Anzahl der DMX Daten darf maximal 512 betragen!\nlength = " + length.ToString());


				PortAddress adr = (PortAddress)obj;
				return artCom.SendDMX(adr, DMXSendData, length);
			}

			public static void SendSync()
			{
				artCom.SendArtSync();
			}


			public static int ListDevices(ref List<cInterfaceInfo.cData> DeviceList)
			{
				bool IsConnected = artCom.IsConnected;
				object NewPA = null;
				// When not yet connected, connects with a null object and waits 7 seconds so nodes
				// can answer polls before the list is read.
				if(!artCom.IsConnected)
				{
					using(new HourGlass())
					{
						Connect(ref NewPA, -1);
						DebugLog.WriteLogEntry("Searching for Art-Net Nodes...");
						Thread.Sleep(7000);
						DebugLog.WriteLogEntry("Search for Art-Net Nodes finished.");
					}
				}

				List<ArtNetDeviceInfo> devInfos = artCom.GetDeviceList();

				// Entries with the same IP, ESTA and OEM code are merged. The ports of higher
				// BindIndex entries are appended to the lowest one, and the higher entries are
				// removed. The entry at i may be one of those removed, so i-- makes the loop look
				// at index i again instead of skipping whatever moved into it. For example, bind
				// indexes 2 at i=0 and 1 at i=3: the entry at 0 is removed, and the loop rechecks
				// index 0.
				for(int i=0;i<devInfos.Count;i++)
				{
					List<ArtNetDeviceInfo> mergeList = devInfos.FindAll(s => s.Node.Ip.Equals(devInfos[i].Node.Ip) && s.Node.EstaMan == devInfos[i].Node.EstaMan && s.Node.OemCode == devInfos[i].Node.OemCode);
					if(mergeList.Count > 1)
					{
						mergeList = mergeList.OrderBy(x => x.Node.BindIndex).ToList();
						for(int j = 1;j < mergeList.Count;j++)
						{
							mergeList[0].Ports.AddRange(mergeList[j].Ports);
							devInfos.Remove(mergeList[j]);
						}
						i--;
					}
				}


				devInfos = devInfos.OrderBy(o => o.Node).ToList();

				int anzDevs = 0;
				int anzPorts = 0;
				foreach(ArtNetDeviceInfo devInf in devInfos)
				{
					anzDevs++;
					anzPorts += devInf.Ports.Count;
				}

				DebugLog.WriteLogEntry("Found " + anzDevs.ToString() + " Art-Net Node(s) with " + anzPorts.ToString() + " Ports.");

				foreach(ArtNetDeviceInfo ArtNodeInfo in devInfos)
				{
					OemCodeEntry ocEnt = ArtNodeInfo.Node.GetOemCodeEntry();

					// The OEM table name is upper-cased. When it is "<UNKNOWN>", the ESTA company
					// name is used as it stands, unless that one is "Unknown" too.
					string mf = ocEnt.Manufacturer.ToUpper();
					if(mf == "<UNKNOWN>")
					{
						string estaMfSt = ArtNodeInfo.Node.GetEstaManEntry().Company;
						if(estaMfSt != "Unknown")
							mf = estaMfSt;
					}

					string tp = ocEnt.ProductName.ToUpper();
					// The product falls back to the short name, then the long name; blank names
					// are skipped.
					if(tp == "<UNKNOWN>")
					{
						if(!string.IsNullOrWhiteSpace(ArtNodeInfo.Node.ShortName))
							tp = ArtNodeInfo.Node.ShortName;
						else if(!string.IsNullOrWhiteSpace(ArtNodeInfo.Node.LongName))
							tp = ArtNodeInfo.Node.LongName;
					}

					cInterfaceInfo.cData newInfo = new cInterfaceInfo.cData()
					{
						ManufactorStr = mf,
						TypeStr = tp,
						Description = ArtNodeInfo.Node.LongName,
						SerialNumber = ArtNodeInfo.Node.Ip.ToString(),
						ID = (uint)0,
						Type = enumInterfaceType.ART_NET_NODE,
						hasReachableIP = ArtNodeInfo.IsReachable,
						ArtNetOemCode = ArtNodeInfo.Node.OemCode,
						ArtNetMac = ArtNodeInfo.Node.Mac
					};

					newInfo.WidgetBrand = newInfo.ManufactorStr;
					newInfo.WidgetType = newInfo.TypeStr;
					newInfo.WidgetSN = newInfo.SerialNumber;

					foreach(ArtNetPortInfoBase port in ArtNodeInfo.Ports)
					{
						// Exact type checks, so a port of any other class, derived ones included,
						// is not listed.
						if(port.GetType() == typeof(ArtNetInputPort))
							newInfo.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(EPortModes.DMX_INPUT, port.Address));
						if(port.GetType() == typeof(ArtNetOutputPort))
							newInfo.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(EPortModes.DMX_OUTPUT, port.Address));

					}
					DeviceList.Add(newInfo);
				}

				// Only when this call made the connection is its temporary null entry
				// unregistered.
				if(!IsConnected)
					Disconnect(ref NewPA);





				return 0;
			}

			/// <summary>
			/// Connects first if needed. Null ProgIp or ProgMask shows as empty text in the log.
			/// Always returns 0.
			/// </summary>
			public static int SetNodeIPParameter(System.Net.IPAddress CurrentAddress, EArtIpProgCommand Command, System.Net.IPAddress ProgIp = null, System.Net.IPAddress ProgMask = null)
			{
				bool IsConnected = artCom.IsConnected;
				object NewPA = null;
				if(!artCom.IsConnected)
				{
					using(new HourGlass())
						Connect(ref NewPA, -1);
				}
				DebugLog.WriteLogEntry("Sending Art-Net IP-Prog packet to " + CurrentAddress.ToString() + " with this parameters:" +
				Environment.NewLine +
				"Command: " + Command.ToString() +
				Environment.NewLine +
				"ProgIP: " + ProgIp +
				Environment.NewLine +
				"ProgSM: " + ProgMask);
				artCom.SendArtIpProg(CurrentAddress, Command, ProgIp, ProgMask);


				if(!IsConnected)
					Disconnect(ref NewPA);

				return 0;
			}
			public static bool QueryNodeIPParameter(System.Net.IPAddress CurrentAddress, out System.Net.IPAddress ProgIP, out System.Net.IPAddress ProgMask, out UInt16 ProgPort, out bool ProgDHCP)
			{
				bool IsConnected = artCom.IsConnected;
				object NewPA = null;
				if(!artCom.IsConnected)
				{
					using(new HourGlass())
						Connect(ref NewPA, -1);
				}

				DebugLog.WriteLogEntry("Querying Art-Net IP-Prog reply packet from " + CurrentAddress.ToString() + " ...");
				// The reply timestamp is read before sending, so only a reply received after this
				// moment counts as the answer.
				DateTime timstamp = artCom.LastIpProgReplyData.ReceiveTimestamp;
				artCom.SendArtIpProg(CurrentAddress, (EArtIpProgCommand)0);
				// Waits at most 1000 ms for a newer reply. On timeout, all outputs get null, 0 or
				// false and the method returns false.
				SpinWait.SpinUntil(() => artCom.LastIpProgReplyData.ReceiveTimestamp > timstamp, 1000);
				if(artCom.LastIpProgReplyData.ReceiveTimestamp > timstamp)
				{
					// New IPAddress objects are built from the bytes, so the caller does not share
					// the stored reply's instances.
					ProgIP = new System.Net.IPAddress(artCom.LastIpProgReplyData.IP.GetAddressBytes());
					ProgMask = new System.Net.IPAddress(artCom.LastIpProgReplyData.SubneMask.GetAddressBytes());
					ProgPort = artCom.LastIpProgReplyData.Port;
					ProgDHCP = artCom.LastIpProgReplyData.DHCP;

					if(!IsConnected)
						Disconnect(ref NewPA);

					return true;
				}
				else
				{
					ProgIP = null;
					ProgMask = null;
					ProgPort = 0;
					ProgDHCP = false;

					if(!IsConnected)
						Disconnect(ref NewPA);

					return false;
				}
			}

			/// <summary>
			/// Returns a clone, so changes made by the caller don't reach the reply data held by
			/// the communication object.
			/// </summary>
			public static IpProgReplyData GetLastIpProgReplyData()
			{
				return (IpProgReplyData)artCom.LastIpProgReplyData.Clone();
			}
		}

}
