/*
 * Drives a CP210x USB-serial adapter as a one-port DMX output over plain serial I/O. Devices are
 * found by VID/PID through USBClass, and the USB serial number links ListDevices, GetComPortString
 * and Connect. Connect stores a SerialPort in obj for Disconnect and SendDMX, and each frame is a
 * software break followed by the start code and channel bytes.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Collections.Generic;
using USBClassLibrary;

namespace DMXInterface
{
    [Serializable]
    public static class cSiliconLabsCP210x
    {
        /// <summary>
        /// Used by both enumeration and COM port lookup; as public mutable fields, changing them
        /// affects both.
        /// </summary>
        public static uint VID = 0x10C4;
        public static uint PID = 0xEA60;

        /// <summary>
        /// Adds each matching device with one DMX_OUTPUT port, ID 0 and widget serial equal to the
        /// USB serial; nothing is added when the lookup fails.
        /// </summary>
        public static void ListDevices(ref List<cInterfaceInfo.cData> DeviceList)
        {
            List<USBClass.DeviceProperties> DeviceProp = new List<USBClass.DeviceProperties>();

            if (USBClass.GetUSBDevice(VID, PID, ref DeviceProp, true, true))
            {
                for (int i = 0; i < DeviceProp.Count; i++)
                {
                    cInterfaceInfo.cData DeviceInfoTemp = new cInterfaceInfo.cData
                    {
                        Description = DeviceProp[i].DeviceDescription,
                        ID = 0,
                        ManufactorStr = DeviceProp[i].DeviceManufacturer,
                        SerialNumber = DeviceProp[i].Serial,
                        Type = enumInterfaceType.SILICONLABS_CP210X,
                        TypeStr = DeviceProp[i].DeviceType,
                        WidgetBrand = DeviceProp[i].DeviceManufacturer,
                        WidgetType = DeviceProp[i].DeviceDescription
                    };
                    DeviceInfoTemp.WidgetSN = DeviceInfoTemp.SerialNumber;
                    DeviceInfoTemp.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(EPortModes.DMX_OUTPUT));
                    DeviceList.Add(DeviceInfoTemp);
                }
            }
        }

        /// <summary>
        /// Returns the COM port of the first device whose serial matches exactly, or string.Empty,
        /// which Connect treats as cancelled.
        /// </summary>
        public static string GetComPortString(string Serial)
        {
            List<USBClass.DeviceProperties> DeviceProp = new List<USBClass.DeviceProperties>();

            if (USBClass.GetUSBDevice(VID, PID, ref DeviceProp, true, true))
            {
                for (int i = 0; i < DeviceProp.Count; i++)
                {
                    if(DeviceProp[i].Serial == Serial)
                        return DeviceProp[i].COMPort;
                }
            }
            return string.Empty;
        }

		/// <summary>
		/// Accepts only port count 1, port 0 and DMX_OUTPUT, throwing otherwise. A null obj gets a
		/// new 250000-baud, 8N2 port without handshake, stored in obj before Open. After a failed
		/// open the next call therefore reuses that port without another lookup.
		/// </summary>
		public static EInterfaceConnectState Connect(ref object obj, string id, int PortCount, int PortNumber, EPortModes Mode)
		{
			if (PortCount != 1)
			{
				throw new ArgumentOutOfRangeException(@"PortCount", PortCount, @"Value must be 1");
			}

			if (PortNumber != 0)
			{
				throw new ArgumentOutOfRangeException(@"PortNumber", PortCount, @"Value must be 0");
			}

			if (Mode != EPortModes.DMX_OUTPUT)
			{
				throw new ArgumentOutOfRangeException(@"Mode", Mode, @"Must be DMX_OUTPUT");
			}	

            SerialPort Port;
			if (obj == null)
			{
			    // ReSharper disable once JoinDeclarationAndInitializer
			    string COMPort;
			    COMPort = GetComPortString(id);
                if (COMPort == string.Empty)
                {
                    return EInterfaceConnectState.ConnectionCancelled;
                }
			    Port = new SerialPort(COMPort, 250000, Parity.None, 8, StopBits.Two)
			    {
			        Handshake = Handshake.None
			    };
			    obj = Port;
			}
			else
			{
				Port = (SerialPort)obj;
			}

			if (Port.IsOpen)
			{
				return EInterfaceConnectState.AlreadyConnected;
			}

			try
			{
				Port.Open();
			}
			catch
			{
				return EInterfaceConnectState.GenericError;
			}
        
			return EInterfaceConnectState.JustConnected;
		}
    
		public static int Disconnect(ref object obj)
		{			
            if (obj == null)
			{
				return 0;
			}

			var Port = (SerialPort)obj;
			if (!Port.IsOpen)
			{
				return 0;
			}

			try
			{
				Port.Close();
			}
			catch (Exception)
			{
				return -1;
			}

			return 0;
		}

		/// <summary>
		/// Builds the frame as cEnttec.FTDI_SendDMX does. Returns 0 when there is no open port or
		/// earlier bytes are still pending, dropping the frame rather than queuing it, and -1 when
		/// the port throws.
		/// </summary>
		public static int SendDMX(ref object obj, byte[] DMXSendData, int length = -1)
		{
			if (length < 0)
			{
				length = DMXSendData.Length;
			}

			if (length > 512)
			{
				throw new IndexOutOfRangeException(@"Anzahl der DMX Daten darf maximal 512 betragen!" + "\n" + @"length = " + length.ToString());
			}

			//Für das Startbyte müssen wir ein Byte mehr senden
			length++;

			//Neues Array in das wir das Startbyte und die Daten reinschreiben
			byte[] tempData = new byte[length];
			//Array mit dem Startbyte
			byte[] start_code = { 0x00 };
			//Startbyte in unser Array kopieren
			start_code.CopyTo(tempData, 0);
			//Daten im zweiten Elemnt in unser Array kopiern
			Array.Copy(DMXSendData, 0, tempData, start_code.Length, Math.Min(DMXSendData.Length, length - 1));

			//Senden
			if (obj == null) { return 0; }
			var Port = (SerialPort)obj;
			if (!Port.IsOpen)
			{
				return 0;
			}

			try
			{
				if (Port.BytesToWrite > 0)
					return 0;
			}
			catch
			{
				return -1;
			}

			try
			{
                Stopwatch Stopper = new Stopwatch();
                Port.BreakState = true;
                Stopper.Start();
                // Integer division gives ticks per microsecond: with a 10 MHz Stopwatch and
                // BreakTime_us 176 the wait is 10 * 96 = 960 ticks. The loop spins instead of
                // sleeping.
                var BreakTicks = Stopwatch.Frequency / 1000000 * (Settings.Global.BreakTime_us - 80);
                do { } while (Stopper.ElapsedTicks < BreakTicks);
                Port.BreakState = false;
                // Writing right after the break ends makes the 0x00 start code the first byte
                // after it.
                Port.Write(tempData, 0, tempData.Length);
			}
			catch (Exception)
			{
				return -1;
			}
            

			return 0;
		}
	}
}
