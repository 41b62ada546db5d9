/*
 * Holds the fields of an Art-Net ArtPollReply packet and converts them between byte buffers and
 * the node and port objects used elsewhere. ReadFromBuffer decodes a received packet starting at a
 * default offset of 10, and GetNodeInfo and GetPortList turn the decoded fields into objects. In
 * the other direction, Generate fills the fields from local node info and at most one port, and
 * WriteToBuffer encodes them. Both buffer methods walk the same field order and byte orders, so a
 * change to one must be mirrored in the other.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace ArtNET
{
	class PollReplyData
	{
		public IPAddress IPAddress = new IPAddress(0);
		public ushort PortNumber { get; private set; } = ArtNetSocket.ArtNetPort; // must be 0x1936

		public ushort VersInfo;
		/// <summary>
		/// The wire format has a single Net/SubNet pair for all ports. It is folded into the port
		/// addresses on read and taken back out of them on write.
		/// </summary>
		private byte NetSwitch;
		private byte SubSwitch;
		public ushort Oem;
		public byte UbeaVersion;
		public byte Status1;
		public ushort EstaMan;
		public string ShortName = string.Empty;
		public string LongName = string.Empty;
		public string NodeReport = string.Empty;

		public ushort NumPorts;
		/// <summary>
		/// Four fixed slots each, because the packet carries exactly four per-port bytes of each
		/// kind, and both buffer methods index 0 to 3 directly.
		/// </summary>
		public PortType[] PortType = new PortType[4];
		public EGoodInputFlags[] GoodInput = new EGoodInputFlags[4];
		public EGoodOutputFlags[] GoodOutput = new EGoodOutputFlags[4];
		public PortAddress[] InPortAddress = new PortAddress[4];
		public PortAddress[] OutPortAddress = new PortAddress[4];
		private byte SwVideo;
		private ESwMacroActiveFlags SwMacro;
		ESwRemoteActiveFlags SwRemote;
		// Three blank bytes padding
		public EStyleCode StyleCode;
		public PhysicalAddress MAC = new PhysicalAddress(new byte[6]);
		public IPAddress BindIP = new IPAddress(0);
		public byte BindIndex;
		public EStatus2Flags Status2;
		// 22 blank bytes padding

		public DateTime? ReceiveTimestamp;
		/// <summary>
		/// ReadFromBuffer consumes PACKET_SIZE - 26 = 203 bytes from the offset. WriteToBuffer
		/// writes those 203 bytes plus 22 zero bytes, 225 in all.
		/// </summary>
		public const int PACKET_SIZE = 229;

		private enum E_IO_Port_Type
		{
			E_NO_PORT = 0,
			E_IN_PORT = 1,
			E_OUT_PORT = 2
		}

		public void ReadFromBuffer(byte[] buffer, int Offset = 10)
		{
			// With the default offset the buffer needs at least 213 bytes, and the last index read
			// is 212. A short buffer leaves every field and ReceiveTimestamp unchanged.
			if (buffer.Length < PACKET_SIZE + Offset - 26)
			{
				evreVo.DebugLog.WriteLogEntry("Buffer too small to read packet!", evreVo.LogLevel.Error);
				return;
			}

			int Index = Offset;
			IPAddress = new IPAddress(new byte[] { buffer[Index], buffer[Index + 1], buffer[Index + 2], buffer[Index+3] });
			Index += 4;
			// PortNumber and EstaMan are little-endian, while VersInfo, Oem and NumPorts are
			// big-endian.
			PortNumber = Helpers.ArrayToUInt16(buffer, Index, Helpers.EEndianess.LittleEndian);
			Index += 2;

			VersInfo = Helpers.ArrayToUInt16(buffer, Index, Helpers.EEndianess.BigEndian);
			Index += 2;

			NetSwitch = buffer[Index++];
			SubSwitch = buffer[Index++];
			Oem = Helpers.ArrayToUInt16(buffer, Index, Helpers.EEndianess.BigEndian);
			Index += 2;
			UbeaVersion = buffer[Index++];
			Status1 = buffer[Index++];
			EstaMan = Helpers.ArrayToUInt16(buffer, Index, Helpers.EEndianess.LittleEndian);
			Index += 2;

			// Fixed-width text fields of 18, 64 and 64 bytes. Index advances by the full width
			// whatever the string length.
			ShortName = Helpers.CStringToString(buffer, Index, 18);
			Index += 18;

			LongName = Helpers.CStringToString(buffer, Index, 64);
			Index += 64;

			NodeReport = Helpers.CStringToString(buffer, Index, 64);
			Index += 64;

			NumPorts = Helpers.ArrayToUInt16(buffer, Index, Helpers.EEndianess.BigEndian);
			Index += 2;

			PortType[0] = new PortType(buffer[Index++]);
			PortType[1] = new PortType(buffer[Index++]);
			PortType[2] = new PortType(buffer[Index++]);
			PortType[3] = new PortType(buffer[Index++]);

			GoodInput[0] = (EGoodInputFlags)buffer[Index++];
			GoodInput[1] = (EGoodInputFlags)buffer[Index++];
			GoodInput[2] = (EGoodInputFlags)buffer[Index++];
			GoodInput[3] = (EGoodInputFlags)buffer[Index++];

			GoodOutput[0] = (EGoodOutputFlags)buffer[Index++];
			GoodOutput[1] = (EGoodOutputFlags)buffer[Index++];
			GoodOutput[2] = (EGoodOutputFlags)buffer[Index++];
			GoodOutput[3] = (EGoodOutputFlags)buffer[Index++];

			// Each address combines the shared NetSwitch and SubSwitch read above with its own
			// universe byte, so all eight addresses end up in the same Net and SubNet.
			InPortAddress[0].SetPortAddress(NetSwitch, SubSwitch, buffer[Index++]);
			InPortAddress[1].SetPortAddress(NetSwitch, SubSwitch, buffer[Index++]);
			InPortAddress[2].SetPortAddress(NetSwitch, SubSwitch, buffer[Index++]);
			InPortAddress[3].SetPortAddress(NetSwitch, SubSwitch, buffer[Index++]);

			OutPortAddress[0].SetPortAddress(NetSwitch, SubSwitch, buffer[Index++]);
			OutPortAddress[1].SetPortAddress(NetSwitch, SubSwitch, buffer[Index++]);
			OutPortAddress[2].SetPortAddress(NetSwitch, SubSwitch, buffer[Index++]);
			OutPortAddress[3].SetPortAddress(NetSwitch, SubSwitch, buffer[Index++]);

			SwVideo = buffer[Index++];
			SwMacro = (ESwMacroActiveFlags)buffer[Index++];
			SwRemote = (ESwRemoteActiveFlags)buffer[Index++];
			// Skips three spare bytes without reading them.
			Index += 3;

			StyleCode = (EStyleCode)buffer[Index++];

			MAC = new PhysicalAddress(new byte[] { buffer[Index], buffer[Index + 1], buffer[Index + 2], buffer[Index + 3], buffer[Index + 4], buffer[Index + 5] });
			Index += 6;

			BindIP = new IPAddress(new byte[] { buffer[Index], buffer[Index + 1], buffer[Index + 2], buffer[Index + 3] });
			Index += 4;

			BindIndex = buffer[Index++];
			Status2 = (EStatus2Flags)buffer[Index++];

			// Stamped with local time only after a full decode. WriteToBuffer clears it again.
			ReceiveTimestamp = DateTime.Now;
		}
		public int WriteToBuffer(ref byte[] buffer, int Offset = 10)
		{
			// Cleared before any check, so even a failed write drops the receive time.
			ReceiveTimestamp = null;

			// Requires PACKET_SIZE + Offset bytes, which is 239 with the default offset. Returns
			// -1 when too small, 0 on success and the negative codes below for address mismatches.
			if (buffer.Length < PACKET_SIZE + Offset)
			{
				evreVo.DebugLog.WriteLogEntry("Buffer too small to write packet!", evreVo.LogLevel.Error);
				return -1;
			}

			// The packet has one Net/SubNet pair, so InPortAddress[0] supplies it and every other
			// input and output port must match it.
			NetSwitch = InPortAddress[0].Net;
			SubSwitch = InPortAddress[0].SubNet;

			for (int i=1; i<InPortAddress.Length; i++)
			{
				if(NetSwitch != InPortAddress[i].Net || SubSwitch != InPortAddress[i].SubNet)
				{
					evreVo.DebugLog.WriteLogEntry("ArtNet NodeInfo Net or SubNet does not match to all Ports in a single ArtPollReply packet!" + Environment.NewLine +
						"InPort[0]: Net=" + NetSwitch.ToString() + " SubNet=" + SubSwitch.ToString() + Environment.NewLine +
						"InPort["+i.ToString()+"]: Net=" + InPortAddress[i].Net.ToString() + " SubNet=" + InPortAddress[i].SubNet.ToString(), evreVo.LogLevel.Error);
					// Input mismatches return -10 - i, so -11 to -13 for slots 1 to 3. Nothing has
					// been written to the buffer yet.
					return -10 - i;
				}
			}

			for (int i=0; i<OutPortAddress.Length; i++)
			{
				if(NetSwitch != OutPortAddress[i].Net || SubSwitch != OutPortAddress[i].SubNet)
				{
					evreVo.DebugLog.WriteLogEntry("ArtNet NodeInfo Net or SubNet does not match to all Ports in a single ArtPollReply packet!" + Environment.NewLine +
						"InPort[0]: Net=" + NetSwitch.ToString() + " SubNet=" + SubSwitch.ToString() + Environment.NewLine +
						"OutPort["+i.ToString()+"]: Net=" + OutPortAddress[i].Net.ToString() + " SubNet=" + OutPortAddress[i].SubNet.ToString(), evreVo.LogLevel.Error);
					// Output slots start at 0, giving -20 to -23. For example, OutPortAddress[2]
					// in another SubNet returns -22.
					return -20 - i;
				}
			}

			int Index = Offset;
			IPAddress.GetAddressBytes().CopyTo(buffer, Index);
			Index += 4;
			Helpers.UInt16ToArray(PortNumber, ref buffer, Index, Helpers.EEndianess.LittleEndian);
			Index += 2;

			Helpers.UInt16ToArray(VersInfo, ref buffer, Index, Helpers.EEndianess.BigEndian);
			Index += 2;

			buffer[Index++] = NetSwitch;
			buffer[Index++] = SubSwitch;

			Helpers.UInt16ToArray(Oem, ref buffer, Index, Helpers.EEndianess.BigEndian);
			Index += 2;

			buffer[Index++] = UbeaVersion;
			buffer[Index++] = Status1;
			Helpers.UInt16ToArray(EstaMan, ref buffer, Index, Helpers.EEndianess.LittleEndian);
			Index += 2;

			Helpers.StringToCString(ShortName, ref buffer, Index, 18);
			Index += 18;

			Helpers.StringToCString(LongName, ref buffer, Index, 64);
			Index += 64;

			Helpers.StringToCString(NodeReport, ref buffer, Index, 64);
			Index += 64;

			Helpers.UInt16ToArray(NumPorts, ref buffer, Index, Helpers.EEndianess.BigEndian);
			Index += 2;

			buffer[Index++] = PortType[0].GetByteValue();
			buffer[Index++] = PortType[1].GetByteValue();
			buffer[Index++] = PortType[2].GetByteValue();
			buffer[Index++] = PortType[3].GetByteValue();

			buffer[Index++] = (byte)GoodInput[0];
			buffer[Index++] = (byte)GoodInput[1];
			buffer[Index++] = (byte)GoodInput[2];
			buffer[Index++] = (byte)GoodInput[3];

			buffer[Index++] = (byte)GoodOutput[0];
			buffer[Index++] = (byte)GoodOutput[1];
			buffer[Index++] = (byte)GoodOutput[2];
			buffer[Index++] = (byte)GoodOutput[3];

			// Only the universe byte of each address goes out. Net and SubNet travel in the two
			// switch bytes written earlier.
			buffer[Index++] = InPortAddress[0].Universe;
			buffer[Index++] = InPortAddress[1].Universe;
			buffer[Index++] = InPortAddress[2].Universe;
			buffer[Index++] = InPortAddress[3].Universe;

			buffer[Index++] = OutPortAddress[0].Universe;
			buffer[Index++] = OutPortAddress[1].Universe;
			buffer[Index++] = OutPortAddress[2].Universe;
			buffer[Index++] = OutPortAddress[3].Universe;

			buffer[Index++] = SwVideo;
			buffer[Index++] = (byte)SwMacro;
			buffer[Index++] = (byte)SwRemote;
			buffer[Index++] = 0;
			buffer[Index++] = 0;
			buffer[Index++] = 0;

			buffer[Index++] = Convert.ToByte(StyleCode);
			MAC.GetAddressBytes().CopyTo(buffer, Index);
			Index += 6;

			BindIP.GetAddressBytes().CopyTo(buffer, Index);
			Index += 4;

			buffer[Index++] = BindIndex;
			buffer[Index++] = (byte)Status2;
			// Zero-fills the trailing 22 bytes, so the write covers 225 bytes from Offset.
			for (int p = 0; p < 22; p++)
			{
				buffer[Index++] = 0;
			}

			return 0;
		}

		/// <summary>
		/// A null ni or localIP is logged and leaves every field as it was. ioPort is matched by
		/// exact runtime type, so a subclass of ArtNetInputPort or ArtNetOutputPort is rejected. A
		/// null ioPort means controller only.
		/// </summary>
		public void Generate(ArtNetNodeInfo ni, ArtNetPortInfoBase ioPort, IPAddress localIP, byte bindIndex)
		{
			if(ni == null)
			{
				evreVo.DebugLog.WriteLogException(new ArgumentNullException(nameof(ni)), "Error generating PollReplyData.", evreVo.LogLevel.Error);
				return;
			}
			if(localIP == null)
			{
				evreVo.DebugLog.WriteLogException(new ArgumentNullException(nameof(localIP)), "Error generating PollReplyData.", evreVo.LogLevel.Error);
				return;
			}
			E_IO_Port_Type ptType;
			if(ioPort == null)
			{
				ptType = E_IO_Port_Type.E_NO_PORT;
			}
			else
			{
				if(ioPort.GetType() == typeof(ArtNetInputPort))
				{
					ptType = E_IO_Port_Type.E_IN_PORT;
				}
				else if(ioPort.GetType() == typeof(ArtNetOutputPort))
				{
					ptType = E_IO_Port_Type.E_OUT_PORT;
				}
				else
				{
					evreVo.DebugLog.WriteLogException(new ArgumentException("Unexpectet Port Type", nameof(ioPort)), "Error generating PollReplyData.", evreVo.LogLevel.Error);
					return;
				}
			}

			IPAddress = localIP;
			PortNumber = ArtNetSocket.ArtNetPort;

			VersInfo = ni.VersInfo;
			if(ptType == E_IO_Port_Type.E_NO_PORT)
			{
				// controller only
				NetSwitch = 0;
				SubSwitch = 0;
			}
			else
			{
				NetSwitch = ioPort.Address.Net;
				SubSwitch = ioPort.Address.SubNet;
			}

			Oem = ni.OemCode;
			UbeaVersion = ni.UbeaVersion;
			Status1 = 0;
			EstaMan = ni.EstaMan;
			ShortName = ni.ShortName;
			LongName = ni.LongName;
			NodeReport = ni.NodeReport;

			if (ptType == E_IO_Port_Type.E_NO_PORT)
			{
				// controller only
				NumPorts = 0;
				PortType[0] = new PortType((byte)0);
			}
			else
			{
				// At most one port is reported, in slot 0. The other three slots get type 0.
				NumPorts = 1;
				PortType[0] = ioPort.Type;
			}

			// No Ports
			PortType[1] = new PortType((byte)0);
			PortType[2] = new PortType((byte)0);
			PortType[3] = new PortType((byte)0);

			// Every branch clears all eight good-input and good-output flags to None.
			switch (ptType)
			{
				case E_IO_Port_Type.E_IN_PORT:
					GoodInput[0] = EGoodInputFlags.None;
					GoodInput[1] = EGoodInputFlags.None;
					GoodInput[2] = EGoodInputFlags.None;
					GoodInput[3] = EGoodInputFlags.None;
					GoodOutput[0] = EGoodOutputFlags.None;
					GoodOutput[1] = EGoodOutputFlags.None;
					GoodOutput[2] = EGoodOutputFlags.None;
					GoodOutput[3] = EGoodOutputFlags.None;
					break;
				case E_IO_Port_Type.E_OUT_PORT:
					GoodInput[0] = EGoodInputFlags.None;
					GoodInput[1] = EGoodInputFlags.None;
					GoodInput[2] = EGoodInputFlags.None;
					GoodInput[3] = EGoodInputFlags.None;
					GoodOutput[0] = EGoodOutputFlags.None;
					GoodOutput[1] = EGoodOutputFlags.None;
					GoodOutput[2] = EGoodOutputFlags.None;
					GoodOutput[3] = EGoodOutputFlags.None;
					break;
				default:
					GoodInput[0] = EGoodInputFlags.None;
					GoodInput[1] = EGoodInputFlags.None;
					GoodInput[2] = EGoodInputFlags.None;
					GoodInput[3] = EGoodInputFlags.None;
					GoodOutput[0] = EGoodOutputFlags.None;
					GoodOutput[1] = EGoodOutputFlags.None;
					GoodOutput[2] = EGoodOutputFlags.None;
					GoodOutput[3] = EGoodOutputFlags.None;
					break;
			}

			if (ptType == E_IO_Port_Type.E_NO_PORT)
			{
				// controller only
				InPortAddress[0] = new PortAddress(0, 0);
				InPortAddress[1] = InPortAddress[0];
				InPortAddress[2] = InPortAddress[0];
				InPortAddress[3] = InPortAddress[0];
				OutPortAddress[0] = InPortAddress[0];
				OutPortAddress[1] = InPortAddress[0];
				OutPortAddress[2] = InPortAddress[0];
				OutPortAddress[3] = InPortAddress[0];
			}
			else
			{
				// Copying ioPort.Address into all eight slots keeps Net and SubNet uniform, which
				// WriteToBuffer requires. Only slot 0 matters to readers, since NumPorts is 1.
				InPortAddress[0] = ioPort.Address;
				InPortAddress[1] = ioPort.Address;
				InPortAddress[2] = ioPort.Address;
				InPortAddress[3] = ioPort.Address;
				OutPortAddress[0] = ioPort.Address;
				OutPortAddress[1] = ioPort.Address;
				OutPortAddress[2] = ioPort.Address;
				OutPortAddress[3] = ioPort.Address;
			}

			SwVideo = 0;
			SwMacro = ESwMacroActiveFlags.NoMacroActive;
			SwRemote = ESwRemoteActiveFlags.NoRemoteActive;
			StyleCode = ni.StyleCode;
			// MAC comes from the network interface that holds localIP, and BindIP repeats localIP.
			MAC = Helpers.NetworkManagement.GetNicMacFromIP(localIP);
			BindIP = localIP;
			BindIndex = bindIndex;
			// Always advertises 15-bit port addressing and DHCP capability. The DHCP-configured
			// flag is added only when the interface for localIP uses DHCP.
			Status2 = EStatus2Flags.NodeSupports15BitPortAdress | EStatus2Flags.NodeIsDhcpCapable;
			if(Helpers.NetworkManagement.isDHCPConfigured(localIP))
			{
				Status2 |= EStatus2Flags.NodeIpIsDhcpConfigured;
			}
		}
		public ArtNetNodeInfo GetNodeInfo()
		{
			// Carries identity and binding fields only. Net, SubNet and per-port data come through
			// GetPortList.
			return new ArtNetNodeInfo(VersInfo, Oem, EstaMan, ShortName, LongName, NodeReport, StyleCode, MAC)
			{
				Ip = IPAddress,
				BindIP = BindIP,
				BindIndex = BindIndex
			};
		}
		public List<ArtNetPortInfoBase> GetPortList()
		{
			List<ArtNetPortInfoBase> ret = new List<ArtNetPortInfoBase>();

			// Loops up to the smaller of NumPorts and 4, so a larger NumPorts from a received
			// packet cannot index past the arrays. A slot that can both input and output yields
			// two ports. For example, NumPorts 2 with slot 0 input-only and slot 1 bidirectional
			// gives three entries.
			for (int i=0; i<NumPorts && i<PortType.Length; i++)
			{
				if(PortType[i].CanInput)
				{
					ArtNetInputPort port = new ArtNetInputPort(InPortAddress[i], PortType[i].PortMode);
					port.SetState(GoodInput[i]);
					port.IpAddress = IPAddress;
					ret.Add(port);
				}
				if(PortType[i].CanOutput)
				{
					ArtNetOutputPort port = new ArtNetOutputPort(OutPortAddress[i], PortType[i].PortMode);
					port.SetState(GoodOutput[i]);
					port.IpAddress = IPAddress;
					ret.Add(port);
				}
			}
			return ret;
		}
	}
}
