/*
 * Drives Enttec-style widgets through the FTD2XX_NET FTDI class. FTDI_SendData wraps each outgoing
 * message in a framed packet (start delimiter, label, 16-bit length, payload, end delimiter).
 * FTDI_ReceiveData scans the input for a start delimiter followed by the wanted label. Every
 * method takes the device as a ref object and puts a new FTDI into it when null, so callers keep
 * one handle and pass it back. Connect opens by serial number, sets timing and baud rate, then
 * runs init_promk2 and, in input mode, setPortToInput before reading firmware; ListDevices briefly
 * connects each FTDI device to read its widget serial.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Windows.Forms;
using FTD2XX_NET;
using evreVo;

namespace DMXInterface
{
	[Serializable]
	public static class cEnttec
	{
		private const int ONE_BYTE = 0x1;
		private const int DMX_START_CODE = 0x7E;
		private const int DMX_END_CODE = 0xE7;
		/// <summary>
		/// OFFSET masks the low byte of a length and BYTE_LENGTH shifts to the high byte; together
		/// they split and rejoin the 16-bit packet length.
		/// </summary>
		private const int OFFSET = 0xFF;
		private const int DMX_HEADER_LENGTH = 4;
		private const int BYTE_LENGTH = 8;		
		private const int HEADER_RDM_LABEL = 5;
		private const int NO_RESPONSE = 0; 
		/// <summary>
		/// Label values fill the second byte of each packet and name the message; FTDI_ReceiveData
		/// also picks replies by them.
		/// </summary>
		private const int GET_WIDGET_PARAMS_PORT1 = 3;
		private const int SET_WIDGET_PARAMS_PORT1 = 4;
		private const int RECEIVE_DMX_PORT1 = 5;
		public const int SEND_DMX_PORT1 = 6;
		private const int SEND_RDM_PORT1 = 7;
		private const int RECEIVE_DMX_ON_CHANGE_PORT1 = 8;
		private const int RECEIVED_DMX_COS_TYPE_PORT1 = 9;
		private const int GET_WIDGET_SN = 10;
		private const int SET_RDM_DIS_PORT1 = 11;
		private const int GET_RDM_RX_TIMEOUT_PORT1 = 12;
		private const int SET_API_KEY = 13;
		private const int GET_HARDWARE_VERSION_LABEL = 14;
		
		/// <summary>
		/// Port-2 counterparts: setPortToInput uses RECEIVE_DMX_ON_CHANGE_PORT2 for port index 1,
		/// and SEND_DMX_PORT2 is public for passing to FTDI_SendDMX.
		/// </summary>
		private const int GET_WIDGET_PARAMS_PORT2 = 193;
		private const int SET_WIDGET_PARAMS_PORT2 = 144;
		private const int RECEIVE_DMX_PORT2 = 178;
		public const int SEND_DMX_PORT2 = 230;
		private const int SEND_RDM_PORT2 = 150;
		private const int RECEIVE_DMX_ON_CHANGE_PORT2 = 217;
		private const int RECEIVED_DMX_COS_TYPE_PORT2 = 179;
		private const int SET_RDM_DIS_PORT2 = 212;
		private const int GET_RDM_RX_TIMEOUT_PORT2 = 223;
		private const int GET_PORT_ASSIGNEMENT = 130;
		private const int SET_PORT_ASSIGNEMENT = 203;
		private const int RECEIVED_MIDI = 139;
		private const int SEND_MIDI = 143;

		/// <summary>
		/// Payload of the SET_API_KEY message that init_promk2 sends with length 4.
		/// </summary>
		private static readonly byte[] API_KEY = new byte[] {0x00, 0x00, 0x00, 0x00};
		
		/// <summary>
		/// Puts the DMX start code 0x00 in front of the channel values and sends them as one packet
		/// under the given label. A negative length means the whole array, and lengths above 512
		/// throw. When length exceeds the array the extra channels stay zero, so a 3-byte array
		/// with length 5 becomes [0, a, b, c, 0, 0], six bytes. Returns FTDI_SendData's code.
		/// </summary>
		public static int FTDI_SendDMX(ref object obj, int label, byte[] DMXSendData, int length = -1)
		{
			if (length < 0)
			{
				length = DMXSendData.Length;
			}

			if (length > 512)
			{
				throw new IndexOutOfRangeException("Anzahl der DMX Daten darf maximal 512 betragen!\nlength = " + length.ToString());
			}

			//Für das Startbyte müssen wir ein Byte mehr senden
			length++;

			//Neues Array in das wir das Startbyte und die Daten reinschreiben
			byte[] tempData = new byte[length];
			//Array mit dem Startbyte
			byte[] start_code = new byte[] {0x00};
			//Startbyte in unser Array kopieren
			start_code.CopyTo(tempData, 0);
			//Daten im zweiten Elemnt in unser Array kopiern
			Array.Copy(DMXSendData, 0, tempData, start_code.Length, Math.Min(length - 1, DMXSendData.Length));

			//Senden
			return FTDI_SendData(ref obj, label, tempData, tempData.Length);
		}
		
		/// <summary>
		/// Reads one reply with the given label and, when its first byte is 0, copies the 512 bytes
		/// after the two leading bytes into DMXReceiveData, which must hold at least 512. Returns 0
		/// on success, -1 when the read fails, -2 for a null or short buffer, -4, -5 or -6 for the
		/// three logged error states and -10 for any other first byte.
		/// </summary>
		public static int FTDI_ReceiveDMX(ref object obj, int label, ref byte[] DMXReceiveData)
		{
			//Daten Array für RDM Daten und den Label muss eins größer sein als DMXData
			byte[] Data_Read = new byte[514];
			//MARK: Split input in response code and DMX data
			//SOB Code (set to some dummy hex 255 in data array)
			Data_Read[0] = 0xFF;

			//DMX empfangen
			int b = FTDI_ReceiveData(ref obj, label, ref Data_Read, Data_Read.Length);

			if (b != 0)
			{
				DebugLog.WriteLogEntry("Error receiving DMX Data. Enttec FTDI_ReceiveData returns: " + b.ToString(), LogLevel.Error);
				return -1;
			}

			//Prüfen welche Daten wir empfangen haben
			if (Data_Read[0] == 0x00)
			{
				//DMX Daten empfangen und zurück geben
				int i = 0;
				// Skips the first two reply bytes, so 514 - 2 = 512 channel bytes are copied.
				int offset = 2;
				if ((DMXReceiveData != null) && (DMXReceiveData.Length >= (Data_Read.Length - offset)))
				{
					for (int j = offset; j < Data_Read.Length; j++)
					{
						DMXReceiveData[i++] = Data_Read[j];
					}
					return 0;
				}
				
				DebugLog.WriteLogEntry("Error receiving DMX Data...", LogLevel.Error);
				return -2;
			}
			
			// A byte still at the preset 0xFF means the buffer was never filled. This happens when
			// FTDI_ReceiveData found the device closed and returned 0, and it counts as success
			// with DMXReceiveData unchanged.
			if (Data_Read[0] == 0xFF)
			{
				return 0;
			}
			
			if (Data_Read[0] == 0x01)
			{
				evreVo.DebugLog.WriteLogEntry("Error receiving DMX Data from Enttec-Interface. Reason: Receive queue overflow", LogLevel.Error);
				return -4;
			}
			
			if (Data_Read[0] == 0x02)
			{
				evreVo.DebugLog.WriteLogEntry("Error receiving DMX Data from Enttec-Interface. Reason: Receive overrun", LogLevel.Error);
				return -5;
			}
			
			if (Data_Read[0] == 0x03)
			{
				evreVo.DebugLog.WriteLogEntry("Error receiving DMX Data from Enttec-Interface. Reason: Receive queue overflow + Receive overrun", LogLevel.Error);
				return -6;
			}
			
			//Rückgabewert soweit adaptiert weiter zu verarbeiten
			return -10;
		}

		/// <summary>
		/// Frames data as DMX_START_CODE, label, length low byte, length high byte, payload,
		/// DMX_END_CODE and writes it in one call. For example, length 513 gives bytes 0x01 and
		/// 0x02 and a 518-byte packet. Returns 0 when the packet is sent or when the device is not
		/// open (nothing is written), 1 when Write fails and 2 on a short write.
		/// </summary>
		public static int FTDI_SendData(ref object obj, int label, byte[] data, int length)
		{
			uint bytesWritten = 0;

			FTDI ftdi;
			if(obj == null) 
			{
				ftdi = new FTDI();
				obj = ftdi;
			}
			else
			{
				ftdi = (FTDI)obj;
			}

			if (!ftdi.IsOpen)
			{
				return 0;
			}
			
			byte[] paket = new byte[DMX_HEADER_LENGTH + length + 1];

			paket[0] = DMX_START_CODE;
			paket[1] = (byte)label;
			paket[2] = (byte)(length & OFFSET);
			paket[3] = (byte)(length >> BYTE_LENGTH);
			Buffer.BlockCopy(data, 0, paket, DMX_HEADER_LENGTH, data.Length);
			paket[paket.Length - 1] = DMX_END_CODE;

			//Senden
			FTDI.FT_STATUS ftStatus = ftdi.Write(paket, paket.Length, ref bytesWritten);
			if (ftStatus != FTDI.FT_STATUS.FT_OK)
			{
				return 1;
			}
			if (bytesWritten != paket.Length)
			{
				return 2;
			}
			
			return 0;
		}
		
		/// <summary>
		/// Waits for the next packet with the given label and discards packets with other labels.
		/// It then reads the 16-bit length, payload and end code and copies the first
		/// expected_length payload bytes into data. Returns 0 on success or when the device is not
		/// open (data untouched); otherwise it returns a code from 1 to 8 naming the read or check
		/// that failed.
		/// </summary>
		public static int FTDI_ReceiveData(ref object obj, int label, ref byte[] data, int expected_length)
		{
			const ushort MaxLength = 600;
			uint bytesRead = 0;
			byte[] answer = new byte[] {NO_RESPONSE};
			byte[] response = new byte[MaxLength];
			
			FTDI ftdi;
			if(obj == null) 
			{
				ftdi = new FTDI();
				obj = ftdi;
			}
			else
			{
				ftdi = (FTDI)obj;
			}

			if (!ftdi.IsOpen)
			{
				return 0;
			}

			// answer starts at NO_RESPONSE, so the loop runs at least once. The inner loop skips
			// bytes until a start code appears, and the outer loop repeats until the byte after it
			// equals label.
			while (answer[0] != label)
			{
				while (answer[0] != DMX_START_CODE)
				{
					ftdi.Read(answer, DMX_HEADER_LENGTH, ref bytesRead);
					if (bytesRead == 0)
					{
						return 1;
					}
				}
				ftdi.Read(answer, ONE_BYTE, ref bytesRead);
				if (bytesRead == 0)
				{
					return 2;
				}
			}

			ftdi.Read(answer, ONE_BYTE, ref bytesRead);
			if (bytesRead == 0)
			{
				return 3;
			}
			// The length arrives low byte first: bytes 0x02 then 0x02 give 2 + (2 << 8) = 514.
			uint length = answer[0];//erste Länge Byte (LSB)
			if (ftdi.Read(answer, ONE_BYTE, ref bytesRead) != FTDI.FT_STATUS.FT_OK)
			{
				return 4;
			}
			length += ((uint)answer[0] << BYTE_LENGTH);
			
			// A payload longer than the 600-byte response buffer is refused before reading, with a
			// log entry and a blocking message box.
			if (length > MaxLength)
			{
				evreVo.DebugLog.WriteLogEntry("Gelesene Länge überschreitet Limit...!", evreVo.LogLevel.Error);
				MessageBox.Show(@"Gelesene Länge überschreitet Limit...!", @"Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 5;
			}
			
			ftdi.Read(response, length, ref bytesRead);
			if (bytesRead != length)
			{
				return 6;
			}

			ftdi.Read(answer, ONE_BYTE, ref bytesRead);
			if (bytesRead == 0)
			{
				return 7;
			}
			// A packet must close with DMX_END_CODE; otherwise it is rejected with code 8 and data
			// stays as it was.
			if (answer[0] != DMX_END_CODE)
			{
				return 8;
			}

			// expected_length must not exceed data.Length or 600. Bytes past the received length
			// come from the zeroed response buffer.
			for (int i = 0; i < expected_length; i++)
			{
				data[i] = response[i];
			}

			return 0;
		}
		
		/// <summary>
		/// Prepares the widget after opening: it purges, sends the API key and then a port
		/// assignment of {1, 1}, and waits 200 ms after each step. It returns nothing, so a failed
		/// send shows only as a closed device.
		/// </summary>
		private static void init_promk2(ref object obj, int PortCount, int PortNumber)
		{
			FTDI ftdi;
			if(obj == null) 
			{
				ftdi = new FTDI();
				obj = ftdi;
			}
			else
			{
				ftdi = (FTDI)obj;
			}

			ftdi.Purge(2);
			ftdi.Purge(1);

			System.Threading.Thread.Sleep(200);

			int status=0;

			object ftdiObj = ftdi;

			status = FTDI_SendData(ref ftdiObj, SET_API_KEY, API_KEY, 4);
			if (status != 0)
			{
				evreVo.DebugLog.WriteLogEntry("Fehler bei FTDI_SendData\nError Code: " + status.ToString(), evreVo.LogLevel.Error);
				// On a failed write the device is closed, so Connect reports a generic error.
				ftdi.Close();
				return;
			}
			System.Threading.Thread.Sleep(200);

			byte[] PortAssignement = new byte[2];
			PortAssignement[0] = 1;
			PortAssignement[1] = 1;
			status = FTDI_SendData(ref ftdiObj, SET_PORT_ASSIGNEMENT, PortAssignement, 2);
			if (status != 0)
			{
				evreVo.DebugLog.WriteLogEntry("Fehler bei FTDI_SendData\nError Code: " + status.ToString(), evreVo.LogLevel.Error);
				ftdi.Close();
				return;
			}
			System.Threading.Thread.Sleep(200);
		}
		
		/// <summary>
		/// Switches a port to receive-on-change input by sending its label with a single zero byte.
		/// PortNumber 0 uses the port-1 label, 1 uses the port-2 label, and any other value sends
		/// nothing. Unlike init_promk2, a failed send throws, and the exception propagates out of
		/// Connect.
		/// </summary>
		private static void setPortToInput(ref object obj, int PortNumber)
		{
			FTDI ftdi;
			if(obj == null) 
			{
				ftdi = new FTDI();
				obj = ftdi;
			}
			else
			{
				ftdi = (FTDI)obj;
			}

			ftdi.Purge(2);
			ftdi.Purge(1);

			System.Threading.Thread.Sleep(100);

			int status = 0;

			object ftdiObj = ftdi;

			if(PortNumber == 0)
			{
				status = FTDI_SendData(ref ftdiObj, RECEIVE_DMX_ON_CHANGE_PORT1, new byte[1], 1);
			}
			if(PortNumber == 1)
			{
				status = FTDI_SendData(ref ftdiObj, RECEIVE_DMX_ON_CHANGE_PORT2, new byte[1], 1);
			}
			
			if (status != 0)
			{
				throw new Exception("Fehler bei FTDI_SendData\nError Code: " + status.ToString());
			}
			
			System.Threading.Thread.Sleep(100);
		}
	
		/// <summary>
		/// Requests the widget serial with an empty GET_WIDGET_SN packet, waits 200 ms and reads
		/// four bytes, ignoring both return codes.
		/// </summary>
		private static string GetWidgetSN(ref object obj)
		{
			byte[] data = new byte[1];
			data[0] = 0;

			FTDI ftdi;
			if(obj == null) 
			{
				ftdi = new FTDI();
				obj = ftdi;
			}
			else
			{
				ftdi = (FTDI)obj;
			}

			ftdi.Purge(2);
			ftdi.Purge(1);

			object ftdiObj = ftdi;

			FTDI_SendData(ref ftdiObj, GET_WIDGET_SN, data, 0);
			System.Threading.Thread.Sleep(200);

			byte[] SNData = new byte[4];
			FTDI_ReceiveData(ref ftdiObj, GET_WIDGET_SN, ref SNData, 4);
			string SNString = "";
			// Bytes are printed from index 3 down to 0 in unpadded hex: [0x78, 0x56, 0x34, 0x12]
			// gives "12345678" and [0x01, 0, 0, 0] gives "0001". A read that fills nothing leaves
			// SNData zero and yields "0000", which ListDevices checks for.
			for (int i = 3; i >= 0; i--)
			{
				SNString += string.Format("{0:x}", SNData[i]);
			}
			return SNString;
		}

		/// <summary>
		/// Sends a two-byte zero request for port-1 widget parameters and returns the first two
		/// reply bytes in decimal as P[1].P[0]; for example, P[0] = 44 and P[1] = 1 give "1.44".
		/// </summary>
		private static string GetWidgetFirmware(ref object obj)
		{		
			byte[] data = new byte[2];
			data[0] = 0;
			data[1] = 0;

			FTDI ftdi;
			if(obj == null) 
			{
				ftdi = new FTDI();
				obj = ftdi;
			}
			else
			{
				ftdi = (FTDI)obj;
			}

			ftdi.Purge(2);
			ftdi.Purge(1);

			object ftdiObj = ftdi;

			FTDI_SendData(ref ftdiObj, GET_WIDGET_PARAMS_PORT1, data, 2);
			System.Threading.Thread.Sleep(200);

			byte[] P = new byte[5];
			FTDI_ReceiveData(ref ftdiObj, GET_WIDGET_PARAMS_PORT1, ref P, 5);
			return P[1].ToString() + "." + P[0].ToString();
		}
	
		/// <summary>
		/// Appends one entry per recognised FTDI device to DeviceList. Returns -1 when counting
		/// fails, -2 when no device is present, and 0 otherwise, including when GetDeviceList fails
		/// and nothing is added. Each device is connected by serial in mode NOT_USABLE, which skips
		/// input setup but still runs init_promk2 and the firmware query. Its widget serial is then
		/// read and the device closed. Descriptions other than the three handled strings are left
		/// out.
		/// </summary>
		public static int ListDevices(ref List<cInterfaceInfo.cData> DeviceList)
		{
			uint ftdiDeviceCount = 0;
			FTDI ftdi = new FTDI();

			FTDI.FT_STATUS status = ftdi.GetNumberOfDevices(ref ftdiDeviceCount);

			if (status == FTDI.FT_STATUS.FT_OK)
			{
				evreVo.DebugLog.WriteLogEntry("Number of FTDI devices: " + ftdiDeviceCount.ToString(), LogLevel.Verbose);
			}
			else
			{
				evreVo.DebugLog.WriteLogEntry("Failed to get number of devices (error " + status.ToString() + ")", LogLevel.Error);
				return -1;
			}

			if (ftdiDeviceCount == 0)
			{
				evreVo.DebugLog.WriteLogEntry("Failed to get number of devices (error " + status.ToString() + ")", LogLevel.Error);
				return -2;
			}
			
			FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
			status = ftdi.GetDeviceList(ftdiDeviceList);

            //Loop through the list of devices and write out information gathered

			if (status == FTDI.FT_STATUS.FT_OK)
			{
				for (uint i = 0; i < ftdiDeviceCount; i++)
				{
					// A single FTDI instance serves every device in turn; after a successful
					// Connect, Disconnect closes it before the next serial is opened.
					object ftdiObj = ftdi;
					cInterfaceInfo.cData DeviceInfoTemp = new cInterfaceInfo.cData {TypeStr = ftdiDeviceList[i].Type.ToString(), Description = ftdiDeviceList[i].Description.ToString(), ID = ftdiDeviceList[i].ID, SerialNumber = ftdiDeviceList[i].SerialNumber.ToString()};

					EInterfaceConnectState Connected = Connect(ref ftdiObj, ftdiDeviceList[i].SerialNumber.ToString(), 0, 0, EPortModes.NOT_USABLE);
					if (Connected == EInterfaceConnectState.AlreadyConnected || Connected == EInterfaceConnectState.JustConnected)
					{
						DeviceInfoTemp.WidgetSN = GetWidgetSN(ref ftdiObj);
						Disconnect(ref ftdiObj);
					}
					DeviceInfoTemp.WidgetType = ftdiDeviceList[i].Description.ToString();

					bool DeviceOK = false;
					switch (DeviceInfoTemp.WidgetType)
					{
						case "DMX USB PRO Mk2":
							DeviceInfoTemp.WidgetBrand = "ENTTEC";
							DeviceInfoTemp.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(EPortModes.DMX_IN_OR_OUT));
							DeviceInfoTemp.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(EPortModes.DMX_IN_OR_OUT));
							DeviceInfoTemp.Type = enumInterfaceType.ENTTEC_DMX_USB_PRO_Mk2;
							DeviceOK = true;
							break;
						case "DMX USB PRO":
							DeviceInfoTemp.WidgetBrand = "ENTTEC";
							DeviceInfoTemp.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(EPortModes.DMX_IN_OR_OUT));
							DeviceInfoTemp.Type = enumInterfaceType.ENTTEC_DMX_USB_PRO;
							DeviceOK = true;
							break;
						case "FT232R USB UART":
							DeviceInfoTemp.WidgetBrand = "ENTTEC COMPATIBLE";
							DeviceInfoTemp.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(EPortModes.DMX_OUTPUT));
							DeviceInfoTemp.Type = enumInterfaceType.ENTTEC_COMPATIBLE;
							// A null or "0000" widget serial falls back to the FTDI USB serial
							// number.
							if ((DeviceInfoTemp.WidgetSN == null) || (DeviceInfoTemp.WidgetSN == @"0000"))
							{
								DeviceInfoTemp.WidgetSN = DeviceInfoTemp.SerialNumber;
							}
							DeviceOK = true;
							break;
					}

					if (DeviceOK)
					{
						DeviceList.Add(DeviceInfoTemp);
						evreVo.DebugLog.WriteLogEntry("Device Index: " + i.ToString() +
																", Flags: " + string.Format("{0:x}", ftdiDeviceList[i].Flags) +
																", Type: " + ftdiDeviceList[i].Type.ToString() +
																", ID: " + string.Format("{0:x}", ftdiDeviceList[i].ID) +
																", Location ID: " + string.Format("{0:x}", ftdiDeviceList[i].LocId) +
																", Serial Number: " + ftdiDeviceList[i].SerialNumber.ToString() +
																", Description: " + ftdiDeviceList[i].Description.ToString() +
																", Widget Brand: " + DeviceInfoTemp.WidgetBrand.ToString() +
																", Widget Type: " + DeviceInfoTemp.WidgetType.ToString() +
																", Widget Serial Number: " + DeviceInfoTemp.WidgetSN.ToString() +
																", Widget Port Count: " + DeviceInfoTemp.PortInfo.Count.ToString(), LogLevel.Verbose);
					}					
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Opens the FTDI device with serial id, or returns AlreadyConnected when the handle in obj
		/// is already open. On FT_OK it logs driver and library versions, applies timeouts and
		/// transfer size from Settings.Enttec, sets 250000 baud, purges and runs init_promk2. If
		/// that step leaves the device closed, the result is GenericError. Only DMX_INPUT mode
		/// configures PortNumber as input, and the firmware query runs last.
		/// </summary>
		public static EInterfaceConnectState Connect(ref object obj, string id, int PortCount, int PortNumber, EPortModes Mode)
		{
			FTDI ftdi;
			if(obj == null) 
			{
				ftdi = new FTDI();
				obj = ftdi;
			}
			else
			{
				ftdi = (FTDI)obj;
			}

			if (ftdi.IsOpen)
			{
				return EInterfaceConnectState.AlreadyConnected;
			}

			ftdi.Purge(2);
			ftdi.Purge(1);

			//Connect to the device
			evreVo.DebugLog.WriteLogEntry("Connecting to DMX interface. Type = Enttec, ID = " + id, LogLevel.Debug);
			var Stopper = new Stopwatch();
			Stopper.Restart();
			var ftStatus = ftdi.OpenBySerialNumber(id);
			Stopper.Stop();

			// The timing of a failed open decides the result. When the Milliseconds part of the
			// elapsed time is above 20, the serial is reported as not found; otherwise no
			// interface was found.
			switch (ftStatus)
			{
				case FTDI.FT_STATUS.FT_OK:
					uint DriverVersion = 0;
					ftStatus = ftdi.GetDriverVersion(ref DriverVersion);
					if (ftStatus == FTDI.FT_STATUS.FT_OK)
					{
						evreVo.DebugLog.WriteLogEntry("FTDI Driver FTDIBUS.SYS Version: " + FTDI_VersionUIntToString(DriverVersion), LogLevel.Debug);
					}
					else
					{
						evreVo.DebugLog.WriteLogEntry("Error reading FTDI Driver Version of FTDIBUS.SYS", LogLevel.Error);
					}
					ftStatus = ftdi.GetLibraryVersion(ref DriverVersion);
					if (ftStatus == FTDI.FT_STATUS.FT_OK)
					{
						evreVo.DebugLog.WriteLogEntry("FTDI Library FTD2XX.DLL Version: " + FTDI_VersionUIntToString(DriverVersion), LogLevel.Debug);
					}
					else
					{
						evreVo.DebugLog.WriteLogEntry("Error reading FTDI Library Version of FTD2XX.DLL", LogLevel.Error);
					}
					break;
				case FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND:
					if (Stopper.Elapsed.Milliseconds > 20)
					{
						evreVo.DebugLog.WriteLogEntry("Enttec Interface with ID = " + id + " not found!", LogLevel.Warning);
						return EInterfaceConnectState.SerialNotFound;
					}
					evreVo.DebugLog.WriteLogEntry("Not Enttec Interface found!", LogLevel.Warning);
					return EInterfaceConnectState.NoneFound;
				default:
					evreVo.DebugLog.WriteLogEntry("Generic Error connecting Enttec Interface with ID = " + id + ": " + ftStatus.ToString(), LogLevel.Error);
					return EInterfaceConnectState.GenericError;
			}

			ftdi.SetTimeouts(Settings.Enttec.ReadTimeout, Settings.Enttec.WriteTimeout);
			ftdi.InTransferSize(Settings.Enttec.USBBufferSize);
			ftdi.SetBaudRate(250000);

			ftdi.Purge(2);
			ftdi.Purge(1);

			object ftdiObj = ftdi;
			init_promk2(ref ftdiObj, PortCount, PortNumber);
			if (!ftdi.IsOpen)
			{
				return EInterfaceConnectState.GenericError;
			}

			if (Mode == EPortModes.DMX_INPUT)
			{
				setPortToInput(ref ftdiObj, PortNumber);
				evreVo.DebugLog.WriteLogEntry("Port " + PortNumber.ToString() +  " configured as DMX Input.", LogLevel.Debug);
			}

			evreVo.DebugLog.WriteLogEntry("ENNTEC Firmware Version: " + GetWidgetFirmware(ref ftdiObj), LogLevel.Debug);
			evreVo.DebugLog.WriteLogEntry("Enttec Interface with ID = " + id + " successfully connected.", LogLevel.Debug);

			obj = ftdi;
			return EInterfaceConnectState.JustConnected;
		}

		private static string FTDI_VersionUIntToString(UInt32 versionNumber)
		{
			var intBytes = BitConverter.GetBytes(versionNumber);
			var result = string.Empty;

			if (intBytes[3] != 0)
			{
				result += intBytes[3].ToString("X") + ".";
				result += intBytes[2].ToString("X2") + ".";
			}
			else
			{
				result += intBytes[2].ToString("X") + ".";
			}

			result += intBytes[1].ToString("X2") + ".";
			result += intBytes[0].ToString("X2");

			return result;
		}

		/// <summary>
		/// Purges and closes the handle in obj. A null obj gets a new unopened FTDI and, like an
		/// already closed handle, returns 0. Returns -1 with a log entry when Close fails.
		/// </summary>
		public static int Disconnect(ref object obj)
		{			
			FTDI ftdi;
			if(obj == null) 
			{
				ftdi = new FTDI();
				obj = ftdi;
			}
			else
			{
				ftdi = (FTDI)obj;
			}

			if (!ftdi.IsOpen)
			{
				return 0;
			}

			//Purge RX and TX buffers
			ftdi.Purge(2);
			ftdi.Purge(1);
			
			//Close our device
			FTDI.FT_STATUS ftStatus = ftdi.Close();
			if (ftStatus != FTDI.FT_STATUS.FT_OK)
			{
				evreVo.DebugLog.WriteLogEntry("Failed to close device (error " + ftStatus.ToString() + ")", LogLevel.Error);
				return -1;
			}

			obj = ftdi;
			return 0;
		}
	}
}
