/*
 * Returns a sort order for two addresses. It checks for null first, then the byte length, then
 * each byte in turn.
 */
using System.Net;

namespace ArtNET
{
    /// <summary>
    /// Orders addresses byte by byte, so 10.0.0.2 sorts before 10.0.0.10. Null sorts first.
    /// </summary>
    public static class IPAddressSortExtension
    {
        public static int Compare(IPAddress x, IPAddress y)
        {
            // Both null give 0 - 0 = 0. Only x null gives -1, and only y null gives 1.
            if (x == null || y == null)
                return (x == null ? 0 : 1) - (y == null ? 0 : 1);

            byte[] a = x.GetAddressBytes();
            byte[] b = y.GetAddressBytes();
            // IPv4 gives 4 bytes and IPv6 gives 16, so every IPv4 address sorts before every IPv6
            // one.
            if (a.Length != b.Length)
                return a.Length.CompareTo(b.Length);

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return a[i].CompareTo(b[i]);
            }
            return 0;
        }
    }
}
