// Stand-in for the Matrix USB dongle vendor's wrapper MXAPI.Matrix (its native API and driver, a
// device; not served by any registry). No dongle is attached here: the API loads, counts no dongle,
// and every call on a dongle fails with -1 (communication error or dongle not available).
using System;

namespace MXAPI
{
    public static class Matrix
    {
        public static void InitDLL() { }

        public static class NativeMethods
        {
            private const short NO_DONGLE = -1;

            public static short Init_MatrixAPI() { return 0; }
            public static short Release_MatrixAPI() { return 0; }
            public static int GetVersionAPI() { return 0; }
            public static int GetVersionDRV_USB() { return 0; }
            public static short Dongle_Count(short port) { return 0; }
            public static int Dongle_Model(short dongleNr, short port) { return NO_DONGLE; }
            public static short Dongle_MemSize(short dongleNr, short port) { return NO_DONGLE; }
            public static int Dongle_Version(short dongleNr, short port) { return NO_DONGLE; }
            public static int Dongle_ReadSerNr(int userCode, short dongleNr, short port) { return NO_DONGLE; }
            public static int Dongle_ReadDataEx(int userCode, ref int data, short varNr, short count, short dongleNr, short port) { return NO_DONGLE; }
            public static int Dongle_WriteDataEx(int userCode, ref int data, short varNr, short count, short dongleNr, short port) { return NO_DONGLE; }
            public static int Dongle_EncryptData(int userCode, ref int data, short dongleNr, short port) { return NO_DONGLE; }
            public static int Dongle_DecryptData(int userCode, ref int data, short dongleNr, short port) { return NO_DONGLE; }
            public static int Dongle_GetKeyFlag(int userCode, short dongleNr, short port) { return NO_DONGLE; }
            public static int Dongle_WriteKey(int userCode, ref uint keyData, short dongleNr, short port) { return NO_DONGLE; }
        }
    }
}
