/*
 * Connects the generic interface layer to Nicolaudie devices through NativeMethods. ListDevices
 * reports each device with one port per DMX universe. Connect finds a device by serial number,
 * opens it and stores its UIntPtr handle in the caller's obj. SendDMX, ReceiveDMX and Disconnect
 * take that obj back, and they return 0 without doing anything while it is null. openDevices
 * records every opened handle so Dispose can close the ones still open.
 */
using System;
using System.Collections.Generic;
using FenvoVia;

namespace DMXInterface
{
	/// <summary>
	/// Nicolaudie USB DMX interfaces over the vendor's DHDK library; the handle is the device.
	/// </summary>
	public static class cNicolaudie
	{
		/// <summary>
		/// Every access is made under a lock on the list itself.
		/// </summary>
		private static readonly List<UIntPtr> openDevices = new List<UIntPtr>();

		/// <summary>
		/// Enumerates again on each call and returns the first device whose serial number equals
		/// id, or UIntPtr.Zero when none matches.
		/// </summary>
		private static UIntPtr FindDevice(string id)
		{
			int count = NativeMethods.DHDK_enumerateDevices();
			for (int i = 0; i < count; i++)
			{
				UIntPtr dev = NativeMethods.DHDK_getDevice(i);
				if (NativeMethods.DHDK_getSerialNumber(dev) == id)
					return dev;
			}
			return UIntPtr.Zero;
		}

		/// <summary>
		/// Appends to DeviceList without clearing it and always returns 0.
		/// </summary>
		public static int ListDevices(ref List<cInterfaceInfo.cData> DeviceList)
		{
			int count = NativeMethods.DHDK_enumerateDevices();
			evreVo.DebugLog.WriteLogEntry("Number of Nicolaudie devices: " + count.ToString(), evreVo.LogLevel.Verbose);
			for (int i = 0; i < count; i++)
			{
				UIntPtr dev = NativeMethods.DHDK_getDevice(i);
				string name = NativeMethods.DHDK_getDeviceName(dev);
				cInterfaceInfo.cData DeviceInfoTemp = new cInterfaceInfo.cData
				{
					ManufactorStr = "NICOLAUDIE",
					TypeStr = name,
					Description = name,
					SerialNumber = NativeMethods.DHDK_getSerialNumber(dev),
					Type = enumInterfaceType.NICOLAUDIE,
					WidgetBrand = "NICOLAUDIE",
					WidgetType = name
				};
				DeviceInfoTemp.WidgetSN = DeviceInfoTemp.SerialNumber;
				int universes = NativeMethods.DHDK_getDmxUniverseCount(dev);
				for (int u = 0; u < universes; u++)
				{
					WorkingMode features = new DmxUniverse(NativeMethods.DHDK_getDmxUniverse(dev, u)).getSuportedFeatures();
					EPortModes mode = EPortModes.NOT_USABLE;
					// HasFlag with the combined value needs both bits, so it is tested first. A
					// universe with both gets DMX_IN_OR_OUT, one with only output gets DMX_OUTPUT,
					// and one with neither stays NOT_USABLE.
					if (features.HasFlag(WorkingMode.DMX_IN | WorkingMode.DMX_OUT))
						mode = EPortModes.DMX_IN_OR_OUT;
					else if (features.HasFlag(WorkingMode.DMX_OUT))
						mode = EPortModes.DMX_OUTPUT;
					else if (features.HasFlag(WorkingMode.DMX_IN))
						mode = EPortModes.DMX_INPUT;
					// Port index equals universe index, which is the number Connect and SendDMX
					// pass as PortNumber or port.
					DeviceInfoTemp.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(mode));
				}
				DeviceList.Add(DeviceInfoTemp);
			}
			return 0;
		}

		public static EInterfaceConnectState Connect(ref object obj, string id, int PortCount, int PortNumber, EPortModes Mode)
		{
			// If obj already holds a handle, the device is not looked up again; only the universe
			// is configured, and AlreadyConnected is returned.
			EInterfaceConnectState state = EInterfaceConnectState.AlreadyConnected;
			if (obj == null)
			{
				UIntPtr dev = FindDevice(id);
				if (dev == UIntPtr.Zero)
				{
					evreVo.DebugLog.WriteLogEntry("Nicolaudie Interface with ID = " + id + " not found!", evreVo.LogLevel.Warning);
					return EInterfaceConnectState.SerialNotFound;
				}
				// When opening fails, the handle is neither recorded nor stored in obj.
				if (!NativeMethods.DHDK_openDevice(dev))
					return EInterfaceConnectState.GenericError;
				lock (openDevices)
					openDevices.Add(dev);
				obj = dev;
				state = EInterfaceConnectState.JustConnected;
			}
			// Only DMX_INPUT configures input. Every other mode, DMX_IN_OR_OUT included,
			// configures output.
			new DmxUniverse(NativeMethods.DHDK_getDmxUniverse((UIntPtr)obj, PortNumber)).configureAs(Mode == EPortModes.DMX_INPUT ? WorkingMode.DMX_IN : WorkingMode.DMX_OUT);
			return state;
		}

		public static int Disconnect(ref object obj)
		{
			if (obj == null)
				return 0;
			UIntPtr dev = (UIntPtr)obj;
			lock (openDevices)
				openDevices.Remove(dev);
			// obj is cleared before closing, so the caller's handle is gone even when the close
			// fails and -1 is returned.
			obj = null;
			return NativeMethods.DHDK_closeDevice(dev) ? 0 : -1;
		}

		public static int SendDMX(ref object obj, int port, byte[] DMXSendData, int length = -1)
		{
			if (obj == null)
				return 0;
			// A negative length sends the whole array. With length 100 and a 512-byte array, only
			// the first 100 bytes are copied and sent.
			if (length < 0)
				length = DMXSendData.Length;
			byte[] buffer = new byte[length];
			Array.Copy(DMXSendData, buffer, length);
			return new DmxUniverse(NativeMethods.DHDK_getDmxUniverse((UIntPtr)obj, port)).sendDmx(buffer) ? 0 : -1;
		}

		public static int ReceiveDMX(ref object obj, int port, ref byte[] DMXReceiveData)
		{
			if (obj == null)
				return 0;
			return new DmxUniverse(NativeMethods.DHDK_getDmxUniverse((UIntPtr)obj, port)).receveivDmx(ref DMXReceiveData) ? 0 : -1;
		}

		/// <summary>
		/// Closes every device still open.
		/// </summary>
		public static void Dispose()
		{
			// The lock is held for the whole loop, so Connect cannot add a handle while the list
			// is being closed and cleared.
			lock (openDevices)
			{
				foreach (UIntPtr dev in openDevices)
					NativeMethods.DHDK_closeDevice(dev);
				openDevices.Clear();
			}
		}
	}
}
