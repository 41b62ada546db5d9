using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Byte order, C-string and local network helpers of the Art-Net code.
/// </summary>
public static class Helpers
{
    public enum EEndianess { BigEndian, LittleEndian }

    public static void UInt16ToArray(ushort value, ref byte[] array, int offset, EEndianess endianess)
    {
        byte hi = (byte)(value >> 8);
        byte lo = (byte)(value & 0xFF);
        array[offset] = (endianess == EEndianess.BigEndian) ? hi : lo;
        array[offset + 1] = (endianess == EEndianess.BigEndian) ? lo : hi;
    }

    public static ushort ArrayToUInt16(byte[] array, int offset, EEndianess endianess)
    {
        if (endianess == EEndianess.BigEndian)
            return (ushort)((array[offset] << 8) | array[offset + 1]);
        return (ushort)((array[offset + 1] << 8) | array[offset]);
    }

    /// <summary>
    /// Writes the text as ASCII into a field of the given length, cut so that the terminating
    /// zero always fits; the rest of the field is zero.
    /// </summary>
    public static void StringToCString(string text, ref byte[] array, int offset, int length)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text ?? string.Empty);
        int count = Math.Min(bytes.Length, length - 1);
        Array.Copy(bytes, 0, array, offset, count);
        for (int i = offset + count; i < offset + length; i++)
        {
            array[i] = 0;
        }
    }

    /// <summary>
    /// Reads the text up to its terminating zero, or the whole field when it has none.
    /// </summary>
    public static string CStringToString(byte[] array, int offset, int length)
    {
        int end = Array.IndexOf(array, (byte)0, offset, length);
        return Encoding.ASCII.GetString(array, offset, ((end == -1) ? offset + length : end) - offset);
    }

    /// <summary>
    /// The IPv4 addresses of all interfaces that are not down. Loopback counts too (on Linux its
    /// state reads Unknown), so Art-Net also runs between programs on one machine.
    /// </summary>
    public static List<IPAddress> GetLocalIPAddresses()
    {
        return NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus != OperationalStatus.Down)
            .SelectMany(n => n.GetIPProperties().UnicastAddresses)
            .Select(u => u.Address)
            .Where(a => a.AddressFamily == AddressFamily.InterNetwork)
            .ToList();
    }

    private static NetworkInterface GetNic(IPAddress ip, out UnicastIPAddressInformation unicast)
    {
        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            unicast = nic.GetIPProperties().UnicastAddresses.FirstOrDefault(u => u.Address.Equals(ip));
            if (unicast != null)
                return nic;
        }
        unicast = null;
        return null;
    }

    /// <summary>
    /// The spec's default node address from the MAC: 2.x.y.z, or 10.x.y.z, where y and z are the
    /// last two MAC bytes and x is the fourth MAC byte plus both bytes of the OEM code.
    /// </summary>
    public static IPAddress GenerateArtNetIPFromMAC(PhysicalAddress mac, bool tenNet, ushort oemCode)
    {
        byte[] m = mac.GetAddressBytes();
        return new IPAddress(new byte[] { (byte)(tenNet ? 10 : 2), (byte)(m[3] + (oemCode >> 8) + (oemCode & 0xFF)), m[4], m[5] });
    }

    /// <summary>
    /// A local IPv4 address with its subnet mask and the subnet's broadcast address.
    /// </summary>
    public class LocalIPInfo
    {
        public IPAddress IP { get; private set; }
        public IPAddress SubnetMask { get; private set; }
        public IPAddress Broadcast { get; private set; }

        public LocalIPInfo(IPAddress ip)
        {
            GetNic(ip, out UnicastIPAddressInformation unicast);
            IP = ip;
            SubnetMask = unicast?.IPv4Mask ?? IPAddress.Broadcast;
            byte[] a = IP.GetAddressBytes();
            byte[] m = SubnetMask.GetAddressBytes();
            for (int i = 0; i < a.Length; i++)
            {
                a[i] |= (byte)~m[i];
            }
            Broadcast = new IPAddress(a);
        }

        public bool isInSameSubnet(IPAddress ip)
        {
            byte[] a = IP.GetAddressBytes();
            byte[] b = ip.GetAddressBytes();
            byte[] m = SubnetMask.GetAddressBytes();
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if ((a[i] & m[i]) != (b[i] & m[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Index of the first local address whose subnet holds ip, or -1.
        /// </summary>
        public static int GetLocalIPInfoIndex(List<LocalIPInfo> localIPInfoList, IPAddress ip)
        {
            return localIPInfoList.FindIndex(l => l.isInSameSubnet(ip));
        }

        public static bool IsReachable(List<LocalIPInfo> localIPInfoList, IPAddress ip)
        {
            return GetLocalIPInfoIndex(localIPInfoList, ip) != -1;
        }
    }

    public static class NetworkManagement
    {
        /// <summary>
        /// The MAC of the interface that holds ip, or PhysicalAddress.None.
        /// </summary>
        public static PhysicalAddress GetNicMacFromIP(IPAddress ip)
        {
            return GetNic(ip, out _)?.GetPhysicalAddress() ?? PhysicalAddress.None;
        }

        public static bool isDHCPConfigured(IPAddress ip)
        {
            return GetNic(ip, out _)?.GetIPProperties().GetIPv4Properties()?.IsDhcpEnabled ?? false;
        }
    }
}
