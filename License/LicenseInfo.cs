/*
 * Holds the license read from a USB dongle in a 60-byte overlay struct and exposes it through
 * static properties that decode the edition, limit flags, expiry, remaining starts and licensee
 * text from its bits. Initialize records the start times and starts a one-second poll timer plus
 * two ten-second watchdog timers. The poll callback runs PollDongle with its timer paused, and
 * every license property first calls WaitForDongleReadout, which blocks up to 3 s for the first
 * readout and stamps the time the license watchdog checks. The shared rawData struct is read and
 * compared under rawDataLockObj. The nested MatrixDongle class wraps the MXAPI native calls,
 * turning zero-based indices into one-based ones and logging error codes. ReadRawData,
 * WriteRawData and LicenseUpgrade build on it: an upgrade code is hex-decoded, decrypted by the
 * dongle block by block, checked by MD5, serial and change index, and then written to the dongle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using evreVo;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace License
{
    public static partial class LicenseInfo
    {
        /// <summary>
        /// Overlays one 60-byte block so the same memory can be seen as 15 ints (Variables and
        /// Var0001..Var0015, the form in which it is read from and written to the dongle) and as
        /// typed license fields. The byte fields at offsets 0..3 are the four bytes of Var0001, the
        /// two UInt16 at 4 and 6 split Var0002, and LicenseTextBytes shares its 40 bytes with
        /// Var0006..Var0015, so writing through any one view changes the others.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 60)]
        public struct DongleRawData
        {
            #region Variables
            /// <summary>
            /// The fixed buffer spans the whole struct; ClearRawData, ReadRawData, WriteRawData and
            /// LicenseUpgrade fill or copy it through an int pointer, one dongle variable per
            /// element.
            /// </summary>
            [FieldOffset(0)]
            public unsafe fixed int Variables[15]; //0 .. 14
            #endregion

            #region Variables_Access

            [FieldOffset(0)]
            public int Var0001;
            /// <summary>
            /// Bits 0..2 hold the edition, bit 3 the time-limit flag and bit 4 the start-count
            /// flag; see GetProductEdition and the matching setters.
            /// </summary>
            [FieldOffset(0)]
            public byte ProductCode;

            [FieldOffset(1)]
            public byte Reserve_1_8Bit;

            /// <summary>
            /// Decoded with the same bit layout as ProductCode, through FallbackProductEdition.
            /// </summary>
            [FieldOffset(2)]
            public byte ProductCodeFallback;

            /// <summary>
            /// LicenseUpgrade accepts new data only when its ChangeIndex is strictly greater than
            /// the one currently held in rawData.
            /// </summary>
            [FieldOffset(3)]
            public byte ChangeIndex;

            [FieldOffset(4)]
            public int Var0002;
            /// <summary>
            /// Whole days counted from the base date used in GetLicenseExpirationDate, so it covers
            /// 0..65535 days.
            /// </summary>
            [FieldOffset(4)]
            public UInt16 LicenseExpirationDate;

            [FieldOffset(6)]
            public UInt16 LicenseExpirationRemainingStarts;

            [FieldOffset(8)]
            public int Var0003;
            [FieldOffset(8)]
            public int Reserve_8_32Bit;
            [FieldOffset(12)]
            public int Var0004;
            [FieldOffset(12)]
            public int Reserve_12_32Bit;
            [FieldOffset(16)]
            public int Var0005;
            [FieldOffset(16)]
            public UInt32 Signature;

            [FieldOffset(20)]
            public int Var0006;
            /// <summary>
            /// Licensee text, one byte per character, zero-terminated when shorter than 40;
            /// GetLicenseeText and SetLicenseeText convert it.
            /// </summary>
            [FieldOffset(20)]
            public unsafe fixed byte LicenseTextBytes[40]; //20 .. 60

            [FieldOffset(24)]
            public int Var0007;
            [FieldOffset(28)]
            public int Var0008;
            [FieldOffset(32)]
            public int Var0009;
            [FieldOffset(36)]
            public int Var0010;
            [FieldOffset(40)]
            public int Var0011;
            [FieldOffset(44)]
            public int Var0012;
            [FieldOffset(48)]
            public int Var0013;
            [FieldOffset(52)]
            public int Var0014;
            [FieldOffset(56)]
            public int Var0015;
            #endregion
        }

        /// <summary>
        /// Current license, read by timer threads and property getters; read and change it only
        /// inside lock (rawDataLockObj). It starts all zero, which decodes as FreePreview with both
        /// limit flags off.
        /// </summary>
        private static DongleRawData rawData = new DongleRawData();
        private static readonly object rawDataLockObj = new object();

        /// <summary>
        /// Marshal.SizeOf returns 60 for DongleRawData, so this yields 15, the number of 32-bit
        /// dongle variables the struct occupies. The argument only supplies the type; its contents
        /// are ignored.
        /// </summary>
        public static int GetRawDataVarCount(DongleRawData rawData)
        {
            return ((System.Runtime.InteropServices.Marshal.SizeOf(rawData) / 4));
        }

        /// <summary>
        /// The values 0..7 fill the three low bits of a product code exactly, so every possible
        /// code decodes to a defined edition.
        /// </summary>
        public enum EProductEdition
        {
            FreePreview,
            XS,
            S,
            L,
            XL,
            XXL,
            FULL,
            ADMIN_EDITION,
        }

        /// <summary>
        /// Masks the low three bits: code 0x1B (binary 0001 1011) gives 3, which is L, while the
        /// flag bits 3 and 4 are ignored here.
        /// </summary>
        public static EProductEdition GetProductEdition(byte productCode)
        {
            return (EProductEdition)(productCode & 0X07);
        }

        /// <summary>
        /// Clears bits 0..2 with 0xF8 before OR-ing the edition in, so the flag bits survive: code
        /// 0x1B set to XL (4) becomes 0x18 | 0x04 = 0x1C.
        /// </summary>
        public static void SetProductEdition(EProductEdition edition, ref byte productCode)
        {
            productCode &= 0xF8;
            productCode |= (byte)edition;
        }

        /// <summary>
        /// Bit 3 (0x08), independent of the edition bits.
        /// </summary>
        public static bool GetIsTimeLimited(byte productCode)
        {
            return ((productCode & 0x08) != 0);
        }
        /// <summary>
        /// Sets bit 3 with OR or clears it with AND 0xF7, leaving the other seven bits as they
        /// were.
        /// </summary>
        public static void SetIsTimeLimited(bool isTimeLimited, ref byte productCode)
        {
            if (isTimeLimited)
            {
                productCode |= 0x08;
            }
            else
            {
                productCode &= 0xF7;
            }
        }
        /// <summary>
        /// Bit 4 (0x10), independent of the edition bits and of bit 3.
        /// </summary>
        public static bool GetIsStartCountLimited(byte productCode)
        {
            return ((productCode & 0x10) != 0);
        }
        /// <summary>
        /// Sets bit 4 with OR or clears it with AND 0xEF; all other bits are untouched.
        /// </summary>
        public static void SetIsStartCountLimited(bool isStartCountLimited, ref byte productCode)
        {
            if (isStartCountLimited)
            {
                productCode |= 0x10;
            }
            else
            {
                productCode &= 0xEF;
            }
        }

        /// <summary>
        /// Like the other license getters, waits for the first dongle readout before taking the
        /// lock, so the lock is not held during that wait of up to 3 s, and then decodes under the
        /// lock.
        /// </summary>
        public static EProductEdition ProductEdition 
        {
            get
            {
                WaitForDongleReadout();
                lock (rawDataLockObj)
                {
                    return GetProductEdition(rawData.ProductCode);
                }
            }
        }

        /// <summary>
        /// Decodes ProductCodeFallback with the same three-bit mask as ProductEdition.
        /// </summary>
        public static EProductEdition FallbackProductEdition
        {
            get
            {
                WaitForDongleReadout();
                lock (rawDataLockObj)
                {
                    return GetProductEdition(rawData.ProductCodeFallback);
                }
            }
        }

        public static bool IsTimeLimited
        {
            get
            {
                WaitForDongleReadout();
                lock (rawDataLockObj)
                {
                    return GetIsTimeLimited(rawData.ProductCode);
                }
            }
        }

        public static bool IsStartCountLimited
        {
            get
            {
                WaitForDongleReadout();
                lock (rawDataLockObj)
                {
                    return GetIsStartCountLimited(rawData.ProductCode);
                }
            }
        }

        /// <summary>
        /// The stored value counts whole days from a fixed base; 366, for example, gives the base
        /// date plus 366 days, and 0 gives the base date itself.
        /// </summary>
        public static DateTime GetLicenseExpirationDate(UInt16 rawDataLicenseExpirationDate)
        {
            return new DateTime(2000, 1, 1).AddDays(rawDataLicenseExpirationDate);
        }
        /// <summary>
        /// Rounds up to whole days, so a moment 10.25 days after the base is stored as 11, while a
        /// date exactly on a day boundary keeps its count.
        /// </summary>
        public static void SetLicenseExpirationDate(DateTime date, ref UInt16 rawDataLicenseExpirationDate)
        {
            rawDataLicenseExpirationDate = (UInt16)(Math.Ceiling((date - (new DateTime(2000, 1, 1))).TotalDays));
        }
        /// <summary>
        /// Copies at most 40 bytes, stopping at the first zero byte; each byte becomes the char
        /// with the same code. Stored "\n" breaks are turned into the platform line break and outer
        /// whitespace is trimmed, reversing SetLicenseeText. The pointer must reach at least 40
        /// readable bytes, as the Name getter provides through a fixed block.
        /// </summary>
        public static unsafe string GetLicenseeText(byte* textBytes)
        {
            string text = string.Empty;
            for (int i = 0; i < 40; i++)
            {
                if (textBytes[i] == 0) { break; }
                text += Convert.ToChar(textBytes[i]);
            }
            text = text.Replace("\n", Environment.NewLine);
            return text.Trim();
        }
        /// <summary>
        /// Normalises line breaks to "\n" and trims, then pads with zero chars to 40 so unused
        /// bytes act as terminators. Text longer than 40 after trimming returns false, but its
        /// first 40 characters are still written. Convert.ToByte throws for any character above
        /// 255.
        /// </summary>
        public static unsafe bool SetLicenseeText(string text, byte* textBytes)
        {
            text = text.Replace(Environment.NewLine, "\n");
            text = text.Trim();
            bool success = true;
            if (text.Length > 40) { success = false; }
            text = text.PadRight(40, Convert.ToChar(0));
            for (int i = 0; i < 40; i++)
            {
                textBytes[i] = Convert.ToByte(text[i]);
            }
            return success;
        }

        public static DateTime ExpirationDate
        {
            get
            {
                WaitForDongleReadout();
                lock (rawDataLockObj)
                {
                    return GetLicenseExpirationDate(rawData.LicenseExpirationDate);
                }
            }
        }

        public static UInt16 RemainingProgramStarts
        {
            get
            {
                WaitForDongleReadout();
                lock (rawDataLockObj)
                {
                    return rawData.LicenseExpirationRemainingStarts;
                }
            }
        }

        /// <summary>
        /// ProductEdition takes rawDataLockObj again inside this lock; a C# lock is re-entrant on
        /// the same thread, so this does not block.
        /// </summary>
        public static bool AdminMode
        {
            get
            {
                WaitForDongleReadout();
                lock (rawDataLockObj)
                {
                    return (ProductEdition == EProductEdition.ADMIN_EDITION);
                }
            }
        }

        /// <summary>
        /// LicenseUpgrade compares a decoded upgrade value with this serial to bind a code to one
        /// dongle.
        /// </summary>
        private static UInt32 DongleSerial = 0;
        public static uint Number
        {
            get
            {
                WaitForDongleReadout();
                lock (rawDataLockObj)
                {
                    return DongleSerial;
                }
            }
        }

        /// <summary>
        /// The fixed statement pins the static struct's text buffer so its address can be handed to
        /// GetLicenseeText; the string is built while rawDataLockObj is held.
        /// </summary>
        public static unsafe string Name
        {
            get
            {
                WaitForDongleReadout();
                string name = string.Empty;
                lock (rawDataLockObj)
                {
                    fixed (byte* textBytesPtr = rawData.LicenseTextBytes)
                    {
                        name = GetLicenseeText(textBytesPtr);
                    }
                }
                return name;
            }
        }

        /// <summary>
        /// Both start at DateTime.MinValue, which the runtime getters and Initialize treat as not
        /// yet initialised; Initialize sets both.
        /// </summary>
        private static DateTime AppStartDT = DateTime.MinValue;
        private static DateTime LicenseStartDT = DateTime.MinValue;
        private static bool decrementStartCounter = false;

        /// <summary>
        /// Throws until Initialize has run; afterwards measures wall-clock time since that call, so
        /// changing the system clock changes the result.
        /// </summary>
        public static TimeSpan ApplicationRuntime
        {
            get
            {
                if (AppStartDT == DateTime.MinValue)
                {
                    throw new NotSupportedException("License.Initialize() must be called at Program Start!");
                }
                return DateTime.Now - AppStartDT;
            }
        }
        /// <summary>
        /// Set at the same moment as AppStartDT in Initialize, so both runtimes advance together.
        /// </summary>
        public static TimeSpan LicenseRuntime
        {
            get
            {
                if (LicenseStartDT == DateTime.MinValue)
                {
                    throw new NotSupportedException("License.Initialize() must be called at Program Start!");
                }
                return DateTime.Now - LicenseStartDT;
            }
        }

        /// <summary>
        /// Length in seconds of the unlimited-output period a FreePreview license gets after
        /// program start; 900 s is 15 minutes.
        /// </summary>
        public static int MaxFreeDMXOutAppRuntime_s
        {
            get
            {
                return 900;
            }
        }

        /// <summary>
        /// Last value returned by AllowedOutputAdresses, used only to detect a change so each
        /// change is logged or warned about once. Starting at 0 means a first result of 0 produces
        /// no message.
        /// </summary>
        private static int AllowedOuputadresses_LZ = 0;
        /// <summary>
        /// Maps the edition to an output address limit, with int.MaxValue standing for no limit.
        /// FreePreview gets no limit until ApplicationRuntime reaches MaxFreeDMXOutAppRuntime_s and
        /// 0 afterwards; every other edition has a fixed value.
        /// </summary>
        public static int AllowedOutputAdresses
        {
            get
            {
                int val = 0;
                switch (ProductEdition)
                {
                    case EProductEdition.FreePreview:
                        // Checked anew on each call, so the limit drops to 0 on the first read
                        // after 900 s; for FreePreview, ApplicationRuntime throws
                        // NotSupportedException if Initialize has not been called.
                        if (ApplicationRuntime.TotalSeconds < MaxFreeDMXOutAppRuntime_s)
                        {
                            val = int.MaxValue;
                        }
                        else
                        {
                            val = 0;
                        }
                        break;
                    case EProductEdition.XS:
                        val = 32;
                        break;
                    case EProductEdition.S:
                        val = 128;
                        break;
                    case EProductEdition.L:
                        val = 512;
                        break;
                    case EProductEdition.XL:
                        val = 1024;
                        break;
                    case EProductEdition.XXL:
                        val = 2048;
                        break;
                    case EProductEdition.FULL:
                        val = int.MaxValue;
                        break;
                    case EProductEdition.ADMIN_EDITION:
                        val = int.MaxValue;
                        break;
                    default:
                        break;
                }
                // A FreePreview session, for example, logs once at the first read and once more
                // when 900 s pass and the limit falls to 0.
                if (val != AllowedOuputadresses_LZ)
                {
                    if (val == 0)
                    {
                        string message = "Free License Expired! Output Disabled!";
                        DebugLog.WriteLogEntry(message + " Allowed Output Adresses: " + val, LogLevel.IMPORTANT_INFORMATION);
                        // The warning box runs on a separate task, so the getter returns at once
                        // instead of waiting for the user to close it.
                        new Task(() =>
                        {
                            System.Windows.Forms.MessageBox.Show(message, "License Expiration", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }).Start();
                    }
                    else
                    {
                        string limit = val.ToString();
                        // int.MaxValue is the no-limit marker, so it is logged as text rather than
                        // as the number.
                        if (val == int.MaxValue)
                        {
                            if (ProductEdition == EProductEdition.FreePreview)
                            {
                                limit = "UNLIMITED for " + MaxFreeDMXOutAppRuntime_s + " sec.";
                            }
                            else
                            {
                                limit = "UNLIMITED";
                            }
                        }
                        DebugLog.WriteLogEntry("Allowed Output Adresses new value = " + limit, LogLevel.VERBOSE);
                    }
                    AllowedOuputadresses_LZ = val;
                }
                return val;
            }
        }
        /// <summary>
        /// Converts addresses into universes of 512 addresses, rounding up: 32 gives (31 / 512) + 1
        /// = 1, 1024 gives 2, 2048 gives 4. The markers 0 and int.MaxValue are passed through
        /// instead of going through the formula.
        /// </summary>
        public static int AllowedOutputUniverses
        {
            get
            {
                int adresses = AllowedOutputAdresses;
                if (adresses <= 0) { return 0; }
                else if (adresses == int.MaxValue) { return int.MaxValue; }
                else { return ((AllowedOutputAdresses - 1) / 512) + 1; }
            }
        }
        /// <summary>
        /// Input is unrestricted for every edition.
        /// </summary>
        public static int AllowedInputAdresses
        {
            get
            {
                return int.MaxValue;
            }
        }
        /// <summary>
        /// Same conversion as AllowedOutputUniverses; with AllowedInputAdresses fixed at
        /// int.MaxValue it always returns int.MaxValue.
        /// </summary>
        public static int AllowedInputUniverses
        {
            get
            {
                int adresses = AllowedInputAdresses;
                if (adresses <= 0) { return 0; }
                else if (adresses == int.MaxValue) { return int.MaxValue; }
                else { return ((AllowedInputAdresses - 1) / 512) + 1; }
            }
        }

        #region Public Methods
        /// <summary>
        /// Must run once at program start; a second call throws. It stamps both start times, starts
        /// the dongle poll at once (due time 0) and then every DONGLE_POLL_INTERVAL_MS, and starts
        /// both watchdogs with a first check after 10 s. Holding the timers in static fields keeps
        /// them referenced, so they are not collected while the program runs.
        /// </summary>
        public static void Initialize()
        {
            // Either start time being set means Initialize has already run.
            if (AppStartDT != DateTime.MinValue) { throw new Exception("License.Initialize() can only be called once!"); }
            if (LicenseStartDT != DateTime.MinValue) { throw new Exception("License.Initialize() can only be called once!"); }
            AppStartDT = DateTime.Now;
            LicenseStartDT = DateTime.Now;
            decrementStartCounter = true;
            DonglePollTimer = new Timer(DonglePollCallback, null, 0, DONGLE_POLL_INTERVAL_MS);
            DonglePollWatchdogTimer = new Timer(DongleWatchdogCallback, null, 10000, 10000); //10sec
            LicenseReadWatchdogTimer = new Timer(LicenseReadWatchdogCallback, null, 10000, 10000); //10sec
        }

        #region Dongle Access
        /// <summary>
        /// Each dongle request first goes through InitAPI and yields 0, false or version 0.0 when
        /// that fails. Zero-based dongle and variable indices are turned into the one-based numbers
        /// the native calls take by adding 1. Native error codes are written to the log through
        /// LogErrorMessage rather than thrown.
        /// </summary>
        public static class MatrixDongle
        {
            private const Int16 DNG_Port = 85; // USB:85

            /// <summary>
            /// Zero means not set; the getter throws in that state, so every native call that
            /// passes UserCode (serial, read, write, encrypt, decrypt, key flag, key write) throws
            /// until a non-zero code has been assigned.
            /// </summary>
            private static int _userCode = 0;
            public static int UserCode
            {
                private get
                {
                    if (_userCode == 0)
                    {
                        throw new Exception("MatrixDongle UserCode not set!");
                    }
                    return _userCode;
                }
                set
                {
                    if (value == 0)
                    {
                        throw new Exception("MatrixDongle UserCode invalid!");
                    }
                    _userCode = value;
                }
            }
            /// <summary>
            /// Lets callers check whether UserCode still has to be set before making a call that
            /// would otherwise throw.
            /// </summary>
            public static bool NeedUserCode
            {
                get
                {
                    return (_userCode == 0);
                }
            }

            /// <summary>
            /// Runs before every native request. A result of -22 is reported as an outdated driver
            /// and any other non-zero result as a generic init error; both show a modal message
            /// box, release the API and return false.
            /// </summary>
            private static bool InitAPI()
            {
                MXAPI.Matrix.InitDLL();
                short ret = MXAPI.Matrix.NativeMethods.Init_MatrixAPI();
                if (ret == -22)
                {
                    DebugLog.WriteLogEntry("Error Initializing Matrix USB Dongle: Driver outdated! Please install newer driver!", LogLevel.ERROR);
                    System.Windows.Forms.MessageBox.Show("Error Initializing Matrix USB Dongle: Driver outdated! Please install newer driver!", "Dongle Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    MXAPI.Matrix.NativeMethods.Release_MatrixAPI();
                    return false;
                }
                else if (ret != 0)
                {
                    string errorMessage = "Error Initializing Matrix USB Dongle. Return value: " + ret;
                    DebugLog.WriteLogEntry(errorMessage, LogLevel.ERROR);
                    System.Windows.Forms.MessageBox.Show(errorMessage, "Dongle Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    MXAPI.Matrix.NativeMethods.Release_MatrixAPI();
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Turns a native return code into readable text and logs it at error level. Code 0
            /// means success and logs nothing; unlisted codes are logged with their number. The
            /// caller attributes are filled in automatically at each call site, so the log names
            /// the MatrixDongle method that failed, not this helper.
            /// </summary>
            private static void LogErrorMessage(int errorCode, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
            {
                string errorMessage;

                switch (errorCode)
                {
                    case 0:
                        return;
                    case -1:
                        errorMessage = "Communication error or dongle not available at specified port.";
                        break;
                    case -2:
                        errorMessage = "Invalid User-Code!";
                        break;
                    case -3:
                        errorMessage = "Required Master-Key not found...!";
                        break;
                    case -4:
                        errorMessage = "Dongle is locked. Anti-Hacker-Lock...!";
                        break;
                    case -5:
                        errorMessage = "LPT/USB-Port is in use by other devices.";
                        break;
                    case -6:
                        errorMessage = "LPT-Port access Error.";
                        break;
                    case -7:
                        errorMessage = "Dongle not supporting Serial-No.";
                        break;
                    case -25:
                        errorMessage = "Error enumerating USB-Devices.";
                        break;
                    case -26:
                        errorMessage = "Can not open USB-Device.";
                        break;
                    case -27:
                        errorMessage = "Invalid USB-Device.";
                        break;
                    case -28:
                        errorMessage = "Can not configure USB-Device.";
                        break;
                    case -29:
                        errorMessage = "No USB support with current operating system (WinNT?).";
                        break;
                    case -32:
                        errorMessage = "Server File not found.";
                        break;
                    case -33:
                        errorMessage = "Server File is blocked by other application.";
                        break;
                    case -34:
                        errorMessage = "Server File can not be accessed.";
                        break;
                    case -35:
                        errorMessage = "MxNet Server-Software is not active.";
                        break;
                    default:
                        errorMessage = "Unknown Error. Retval = " + errorCode;
                        break;
                }
                DebugLog.WriteLogEntry("Matrix Dongle Error: " + errorMessage, LogLevel.ERROR, memberName, sourceFilePath, sourceLineNumber);
            }

            /// <summary>
            /// The native version is packed into one int, major in the high 16 bits and minor in
            /// the low 16: 0x00020005 gives 2 and 5. Both stay 0 when InitAPI fails.
            /// </summary>
            public static void GetAPIVersion(out short major, out short minor)
            {
                major = 0;
                minor = 0;
                if (InitAPI())
                {
                    int ver = MXAPI.Matrix.NativeMethods.GetVersionAPI();
                    major = (short)((ver >> 16) & 0XFFFF);
                    minor = (short)(ver & 0xFFFF);
                }
            }
            /// <summary>
            /// Formats as major.minor, e.g. "2.5"; "0.0" means the API could not be initialised.
            /// </summary>
            public static string GetAPIVersionString()
            {
                short version, subversion;
                GetAPIVersion(out version, out subversion);
                return version + "." + subversion;
            }
            /// <summary>
            /// Same packing as GetAPIVersion, applied to the USB driver version.
            /// </summary>
            public static void GetUSBDriverVersion(out short major, out short minor)
            {
                major = 0;
                minor = 0;
                if (InitAPI())
                {
                    int ver = MXAPI.Matrix.NativeMethods.GetVersionDRV_USB();
                    major = (short)((ver >> 16) & 0XFFFF);
                    minor = (short)(ver & 0xFFFF);
                }
            }
            public static string GetUSBDriverVersionString()
            {
                short version, subversion;
                GetUSBDriverVersion(out version, out subversion);
                return version + "." + subversion;
            }
            /// <summary>
            /// A negative native result is an error code and is logged; the method then returns 0,
            /// the same value as when no dongle is found.
            /// </summary>
            public static Int16 GetDongleCount()
            {
                if (InitAPI())
                {
                    Int16 retVal = MXAPI.Matrix.NativeMethods.Dongle_Count(DNG_Port);
                    if (retVal >= 0)
                    {
                        return retVal;
                    }
                    else
                    {
                        LogErrorMessage(retVal);
                    }
                }
                return 0;
            }
            /// <summary>
            /// Only a positive result counts as a model number; 0 and negative codes return 0.
            /// </summary>
            public static int GetDongleModel(Int16 dongleIndex)
            {
                if (InitAPI())
                {
                    int retVal = MXAPI.Matrix.NativeMethods.Dongle_Model((Int16)(dongleIndex + 1), DNG_Port);
                    if (retVal > 0)
                    {
                        return retVal;
                    }
                    else
                    {
                        LogErrorMessage(retVal);
                    }
                }
                return 0;
            }
            /// <summary>
            /// The native call reports memory in bytes, so dividing by 4 gives 32-bit variables: 60
            /// bytes give 15, exactly what DongleRawData needs.
            /// </summary>
            public static int GetDongleVariableCount(Int16 dongleIndex)
            {
                if (InitAPI())
                {
                    Int16 retVal = MXAPI.Matrix.NativeMethods.Dongle_MemSize((Int16)(dongleIndex + 1), DNG_Port);
                    if (retVal > 0)
                    {
                        return (Int16)(retVal / 4);
                    }
                    else
                    {
                        LogErrorMessage(retVal);
                    }
                }
                return 0;
            }
            /// <summary>
            /// A result of 0 leaves version 0.0 without a log entry; only negative codes are
            /// logged.
            /// </summary>
            public static void GetDongleVersion(Int16 dongleIndex, out short major, out short minor)
            {
                major = 0;
                minor = 0;
                if (InitAPI())
                {
                    int retVal = MXAPI.Matrix.NativeMethods.Dongle_Version((Int16)(dongleIndex + 1), DNG_Port);
                    if (retVal > 0)
                    {
                        major = (short)((retVal >> 16) & 0XFFFF);
                        minor = (short)(retVal & 0xFFFF);
                        return;
                    }
                    else if (retVal < 0)
                    {
                        LogErrorMessage(retVal);
                    }
                }
            }
            public static string GetDongleVersionString(Int16 dongleIndex)
            {
                short version, subversion;
                GetDongleVersion(dongleIndex, out version, out subversion);
                return version + "." + subversion;
            }
            /// <summary>
            /// A serial of 0 or below is treated as failure and returns 0.
            /// </summary>
            public static int GetDongleSerial(Int16 dongleIndex)
            {
                if (InitAPI())
                {
                    int retVal = MXAPI.Matrix.NativeMethods.Dongle_ReadSerNr(UserCode, (Int16)(dongleIndex + 1), DNG_Port);
                    if (retVal > 0)
                    {
                        return retVal;
                    }
                    else
                    {
                        LogErrorMessage(retVal);
                    }
                }
                return 0;
            }
            /// <summary>
            /// Asks the native call for one variable at the one-based position, and only a result
            /// of 1 counts as success. Any other result is logged and 0 is returned, which a caller
            /// cannot tell apart from a stored 0.
            /// </summary>
            public static int ReadDongleVar(Int16 dongleIndex, Int16 variableIndex)
            {
                if (InitAPI())
                {
                    int value = 0;
                    int retVal = MXAPI.Matrix.NativeMethods.Dongle_ReadDataEx(UserCode, ref value, (Int16)(variableIndex + 1), 1, (Int16)(dongleIndex + 1), DNG_Port);
                    if (retVal == 1)
                    {
                        return value;
                    }
                    else
                    {
                        LogErrorMessage(retVal);
                    }
                }
                return 0;
            }
            /// <summary>
            /// Writes one variable the same way ReadDongleVar reads one; the value is copied into a
            /// local because the native call takes it by reference. Any result other than 1 gives
            /// false.
            /// </summary>
            public static bool WriteDongleVar(Int16 dongleIndex, Int16 variableIndex, int value)
            {
                if (InitAPI())
                {
                    int val = value;
                    int retVal = MXAPI.Matrix.NativeMethods.Dongle_WriteDataEx(UserCode, ref val, (Int16)(variableIndex + 1), 1, (Int16)(dongleIndex + 1), DNG_Port);
                    if (retVal == 1)
                    {
                        return true;
                    }
                    else
                    {
                        LogErrorMessage(retVal);
                    }
                }
                return false;
            }
            /// <summary>
            /// Splits the 64-bit value into two ints, low half first, passes a reference to the
            /// first element and reads both halves back from the same array. Masking with
            /// 0xFFFFFFFF keeps negative ints from sign-extending: a low half of 0x80000000 stays
            /// 0x80000000 instead of filling the upper 32 bits. A result of 0 returns 0 without a
            /// log entry; negative codes are logged.
            /// </summary>
            public static UInt64 EncryptData(Int16 dongleIndex, UInt64 value)
            {
                if (InitAPI())
                {
                    int[] val = new int[2];
                    val[0] = (int)(value & 0xFFFFFFFF);
                    val[1] = (int)(value >> 32);
                    int retVal = MXAPI.Matrix.NativeMethods.Dongle_EncryptData(UserCode, ref val[0], (Int16)(dongleIndex + 1), DNG_Port);
                    if (retVal > 0)
                    {
                        Int64 tmp0 = val[0] & 0xFFFFFFFF;
                        UInt64 tmp1 = ((UInt64)val[1]) & 0xFFFFFFFF;
                        return (UInt64)tmp0 | (tmp1 << 32);
                    }
                    else
                    {
                        LogErrorMessage(retVal);
                    }
                }
                return 0;
            }
            /// <summary>
            /// Mirrors EncryptData with the decrypt call; LicenseUpgrade feeds it each 8-byte block
            /// of an upgrade code.
            /// </summary>
            public static UInt64 DecryptData(Int16 dongleIndex, UInt64 value)
            {
                if (InitAPI())
                {
                    int[] val = new int[2];
                    val[0] = (int)(value & 0xFFFFFFFF);
                    val[1] = (int)(value >> 32);
                    int retVal = MXAPI.Matrix.NativeMethods.Dongle_DecryptData(UserCode, ref val[0], (Int16)(dongleIndex + 1), DNG_Port);
                    if (retVal > 0)
                    {
                        Int64 tmp0 = val[0] & 0xFFFFFFFF;
                        UInt64 tmp1 = ((UInt64)val[1]) & 0xFFFFFFFF;
                        return (UInt64)tmp0 | (tmp1 << 32);
                    }
                    else
                    {
                        LogErrorMessage(retVal);
                    }
                }
                return 0;
            }
            /// <summary>
            /// Determines whether or not the specified dongle has the xtea key.
            /// </summary>
            /// <param name="dongleIndex">Index of the dongle.</param>
            /// <returns><c>true</c> if the specified dongle has XTEA key; otherwise, <c>false</c>.</returns>
            public static bool DonlgeHasXTEAKey(Int16 dongleIndex)
            {
                // Only 0 and 1 are valid answers; any other result is an error code, logged and
                // reported as false.
                if (InitAPI())
                {
                    int retVal = MXAPI.Matrix.NativeMethods.Dongle_GetKeyFlag(UserCode, (Int16)(dongleIndex + 1), DNG_Port);
                    if (retVal == 0) { return false; }
                    else if (retVal == 1) { return true; }
                    else
                    {
                        LogErrorMessage(retVal);
                    }
                }
                return false;
            }
            /// <summary>
            /// Writes the XTEA KEY.
            /// </summary>
            /// <param name="dongleIndex">Index of the dongle.</param>
            /// <param name="keyData">The key data.</param>
            /// <returns><c>true</c> if writing keydata to dongle was successful; otherwise, <c>false</c>.</returns>
            public static bool WriteXTEAKey(Int16 dongleIndex, UInt32[] keyData)
            {
                // The key must be exactly four 32-bit words; any other length returns false before
                // InitAPI is reached.
                if (keyData.Length != 4)
                {
                    return false;
                }
                if (InitAPI())
                {
                    int retVal = MXAPI.Matrix.NativeMethods.Dongle_WriteKey(UserCode, ref keyData[0], (Int16)(dongleIndex + 1), DNG_Port);
                    // A positive result is success; 0 returns false without a log entry, and
                    // negative codes are logged.
                    if (retVal > 0)
                    {
                        return true;
                    }
                    else
                    {
                        LogErrorMessage(retVal);
                    }
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Period of the poll timer; PollDongle starts again this long after the previous run has
        /// finished.
        /// </summary>
        private const int DONGLE_POLL_INTERVAL_MS = 1000;

        /// <summary>
        /// True while PollDongle runs; LicenseUpgrade waits for it to clear so the two do not
        /// access the dongle at the same time.
        /// </summary>
        private static bool DonglePollIsRunning = false;
        /// <summary>
        /// Makes the watchdogs return early while Application.Exit is in progress.
        /// </summary>
        private static bool ExitApplicationRunning = false;
        private static Timer DonglePollTimer;
        private static Timer DonglePollWatchdogTimer;
        private static Timer LicenseReadWatchdogTimer;
        /// <summary>
        /// Set after the first wait in WaitForDongleReadout, whether it succeeded or timed out, so
        /// later reads never block again.
        /// </summary>
        private static bool doNotWaitLonger = false;

        private static string DongleAPIVersionString = string.Empty;
        private static string DongleVersionString = string.Empty;
        private static int DongleModel = 0;

        public delegate void delegateLicenseChangedCallback();
        public static delegateLicenseChangedCallback LicenseChangedCallback = null;

        private const byte LOST_DONGLE_CHANGE_INDEX = 240;

        /// <summary>
        /// Stops the timer before polling and restarts it afterwards, so a slow poll never overlaps
        /// the next tick and each gap between runs is at least DONGLE_POLL_INTERVAL_MS.
        /// </summary>
        private static void DonglePollCallback(object state)
        {
            DonglePollTimer.Change(Timeout.Infinite, Timeout.Infinite);
            DonglePollIsRunning = true;
            PollDongle();
            DonglePollIsRunning = false;
            DonglePollTimer.Change(DONGLE_POLL_INTERVAL_MS, DONGLE_POLL_INTERVAL_MS);
        }

        private static DateTime LastDonglePollDT;
        /// <summary>
        /// Runs every 10 s and closes the application when LastDonglePollDT is more than 60 s old.
        /// It starts at DateTime.MinValue, so the first check, 10 s after Initialize, already shuts
        /// down unless it has been stamped by then. The message box blocks this timer thread until
        /// it is closed.
        /// </summary>
        private static void DongleWatchdogCallback(object state)
        {
            if (ExitApplicationRunning) { return; }
            if ((DateTime.Now - LastDonglePollDT).TotalSeconds > 60)
            {
                DebugLog.WriteLogEntry("Dongle Watchdog! Termination Application...!!!", LogLevel.ERROR);
                System.Windows.Forms.MessageBox.Show("Dongle Watchdog!\nTerminating Application!", "Dongle Error", System.Windows.Forms.MessageBoxButtons.OK);
                ExitApplicationRunning = true;
                System.Windows.Forms.Application.Exit();
                ExitApplicationRunning = false;
            }
        }

        private static DateTime LastLicenseReadDT;
        /// <summary>
        /// Same scheme for LastLicenseReadDT, which WaitForDongleReadout stamps on every license
        /// property read: the program must read one of those properties within 10 s of Initialize
        /// and then at least once per minute, or it is closed.
        /// </summary>
        private static void LicenseReadWatchdogCallback(object state)
        {
            if (ExitApplicationRunning) { return; }
            if ((DateTime.Now - LastLicenseReadDT).TotalSeconds > 60)
            {
                DebugLog.WriteLogEntry("License Watchdog! Termination Application...!!!", LogLevel.ERROR);
                System.Windows.Forms.MessageBox.Show("License Watchdog!\nTerminating Application!", "License Error", System.Windows.Forms.MessageBoxButtons.OK);
                ExitApplicationRunning = true;
                System.Windows.Forms.Application.Exit();
                ExitApplicationRunning = false;
            }
        }

        /// <summary>
        /// Before the first readout, blocks the caller for up to 3 s, sleeping 10 ms per round and
        /// pumping window messages with DoEvents so a UI thread keeps responding. After that single
        /// wait, whether it succeeded or timed out, doNotWaitLonger stops any further waiting.
        /// Every call refreshes LastLicenseReadDT for the license watchdog.
        /// </summary>
        private static void WaitForDongleReadout()
        {
            if (!schonGelesen && !doNotWaitLonger)
            {
                DateTime sd = DateTime.Now;
                do
                {
                    Thread.Sleep(10);
                    System.Windows.Forms.Application.DoEvents();
                    if (schonGelesen) { break; }
                    TimeSpan ts = DateTime.Now - sd;
                    if (ts.TotalMilliseconds > 3000) { break; } //3sec
                } while (true);
                doNotWaitLonger = true;
                // After a timeout the getters go on to decode rawData as it stands.
                if (!schonGelesen) { DebugLog.WriteLogEntry("Timeout while waiting for Dongle. Continuing with FreeLicense...", LogLevel.IMPORTANT_INFORMATION); }
            }
            LastLicenseReadDT = DateTime.Now;
        }

        /// <summary>
        /// Duplicates are removed after each add by rebuilding the list with Distinct.
        /// </summary>
        public static void AddNewLostDongle(uint serial)
        {
            LostDonglesList.Add(serial);
            LostDonglesList = LostDonglesList.Distinct().ToList();
        }

        /// <summary>
        /// Zeroes all 15 ints through a pinned pointer; because the struct is passed by ref, the
        /// caller's copy is cleared.
        /// </summary>
        public static unsafe void ClearRawData(ref DongleRawData rawData)
        {
            short SIZE = (short)GetRawDataVarCount(rawData);
            fixed (int* intByteArrayPtr = rawData.Variables)
            {
                for (Int16 i = 0; i < SIZE; i++)
                {
                    intByteArrayPtr[i] = 0;
                }
            }
        }
        /// <summary>
        /// Requires the dongle to report at least as many variables as DongleRawData holds (15),
        /// then reads them one by one into the caller's struct. Returns true even if single reads
        /// failed, since ReadDongleVar reports failure as 0; a dongle that is too small or cannot
        /// be reached logs an error and returns false with the struct unchanged.
        /// </summary>
        public static unsafe bool ReadRawData(Int16 dongleIndex, ref DongleRawData rawData)
        {
            int SIZE = MatrixDongle.GetDongleVariableCount(dongleIndex);
            int TargetSize = GetRawDataVarCount(rawData);
            if (SIZE >= TargetSize)
            {
                fixed (int* intByteArrayPtr = rawData.Variables)
                {
                    for (Int16 i = 0; i < TargetSize; i++)
                    {
                        intByteArrayPtr[i] = MatrixDongle.ReadDongleVar(dongleIndex, i);
                    }
                }
                return true;
            }
            DebugLog.WriteLogEntry("Error reading dongle raw data. Size does not match! varcount = " + SIZE + ", sizeof(DongleRawData) = " + TargetSize, LogLevel.ERROR);
            return false;
        }

        /// <summary>
        /// Takes the struct by value, so the local copy can be addressed without a fixed block.
        /// Every variable is written even after a failure, and the result is false if any of the
        /// writes failed.
        /// </summary>
        public static unsafe bool WriteRawData(Int16 dongleIndex, DongleRawData rawData)
        {
            int SIZE = MatrixDongle.GetDongleVariableCount(dongleIndex);
            int TargetSize = GetRawDataVarCount(rawData);
            bool success = true;
            if (SIZE >= TargetSize)
            {
                int* intByteArrayPtr = rawData.Variables;
                for (Int16 i = 0; i < TargetSize; i++)
                {
                    if (!MatrixDongle.WriteDongleVar(dongleIndex, i, intByteArrayPtr[i]))
                    {
                        success = false;
                    }
                }
                return success;
            }
            DebugLog.WriteLogEntry("Error writing dongle raw data. Size does not match! varcount = " + SIZE + ", sizeof(DongleRawData) = " + TargetSize, LogLevel.ERROR);
            return false;
        }

        /// <summary>
        /// The key flag is checked first, and &amp;&amp; stops there when no key is present.
        /// Otherwise a fixed 64-bit test value is encrypted and the result must equal the expected
        /// constant, which confirms that the dongle holds the matching key.
        /// </summary>
        public static bool CheckXteaKey(Int16 dongleIndex)
        {
            return (MatrixDongle.DonlgeHasXTEAKey(dongleIndex) && MatrixDongle.EncryptData(dongleIndex, 11732138688885161088ul) == 9961412738929029449ul);
        }
        /// <summary>
        /// Releases the API.
        /// </summary>
        public static void ReleaseAPI()
        {
            // Each later MatrixDongle request calls InitAPI again before using the API.
            MXAPI.Matrix.NativeMethods.Release_MatrixAPI();
        }

        /// <summary>
        /// WaitForDongleReadout polls this flag and stops waiting as soon as it turns true.
        /// </summary>
        private static bool schonGelesen = false;
        private static int LastDongleHashCode = 0;

        private static List<uint> LostDonglesList = new List<uint>();
        /// <summary>
        /// -1 means no active dongle; LicenseUpgrade refuses to run in that state.
        /// </summary>
        private static Int16 ActiveDongleIndex = -1;

        /// <summary>
        /// Set once the dialog returns OK and cleared on every path out of the upgrade steps.
        /// </summary>
        private static bool LicenseUpgradeRunning = false;

        /// <summary>
        /// Shows the upgrade dialog and, on OK, waits for the poll to finish, decodes and decrypts
        /// the entered code with the active dongle, and accepts it only when the checksum, the
        /// serial and the change index all pass; then writes the new raw data to the dongle. Every
        /// failure logs, shows an error box and returns.
        /// </summary>
        public static unsafe void LicenseUpgrade()
        {
            if (ActiveDongleIndex < 0)
            {
                DebugLog.WriteLogEntry("License Upgrade only possible with connected dongle!", LogLevel.ERROR);
                System.Windows.Forms.MessageBox.Show("License Upgrade only possible with connected dongle!", "License Upgrade Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            DebugLog.WriteLogEntry("Showing License Upgrade Dialog...", LogLevel.VERBOSE);
            LicenseUpgradeForm luf = new LicenseUpgradeForm();
            luf.ShowDialog();
            if (luf.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                LicenseUpgradeRunning = true;
                System.Diagnostics.Stopwatch StopW = new System.Diagnostics.Stopwatch(); //Timeout
                StopW.Restart();
                // Waits at most 3 s for a running poll to finish before touching the dongle.
                while (DonglePollIsRunning)
                {
                    //wait for lock to be released. My meaning: User is faster then computer. This makes sure we don't handle it on the same time...
                    if (StopW.Elapsed.TotalSeconds > 3)
                    {
                        LicenseUpgradeRunning = false;
                        DebugLog.WriteLogEntry("Timeout while waiting for Dongle access...", LogLevel.ERROR);
                        System.Windows.Forms.MessageBox.Show("Timeout while waiting for Dongle access...", "License Upgrade Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    Thread.Sleep(10);
                }
                byte[] data = GetHexFromString(luf.UpgradeCode);
                // A code must decode to 12 blocks of 8 bytes, that is 192 hex digits once
                // GetHexFromString has dropped all other characters.
                if (data.Length != 12 * 8)
                {
                    LicenseUpgradeRunning = false;
                    DebugLog.WriteLogEntry("Wrong License Upgrade Code. Length does not match!", LogLevel.ERROR);
                    System.Windows.Forms.MessageBox.Show("Wrong License Upgrade Code. Length does not match!", "License Upgrade Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                List<UInt32> values = new List<uint>();
                for (int i = 0; i + 7 < data.Length; i += 8)
                {
                    // Reverses each block's byte order before BitConverter, so on a little-endian
                    // machine the eight bytes are read as a big-endian number: hex
                    // 0102030405060708 gives 0x0102030405060708.
                    UInt64 readVal = BitConverter.ToUInt64(new byte[] { data[i + 7], data[i + 6], data[i + 5], data[i + 4], data[i + 3], data[i + 2], data[i + 1], data[i + 0] }, 0);
                    // The dongle decrypts the block; its low 32 bits become the first value and
                    // its high 32 bits the second, so 12 blocks give 24 values.
                    byte[] enc40bit = BitConverter.GetBytes(MatrixDongle.DecryptData(ActiveDongleIndex, readVal));
                    values.Add(BitConverter.ToUInt32(enc40bit, 0));
                    values.Add(BitConverter.ToUInt32(enc40bit, 4));
                }
                // The checksum is an MD5 over all 24 values as bytes with the last four replaced
                // by zero, i.e. 20 values followed by 16 zero bytes.
                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                List<byte> md5data = new List<byte>();
                for (int i = 0; i < values.Count; i++)
                {
                    if (i < (values.Count - 4))
                    {
                        md5data.AddRange(BitConverter.GetBytes(values[i]));
                    }
                    else
                    {
                        md5data.AddRange(BitConverter.GetBytes((UInt32)0));
                    }
                }
                byte[] checksum = md5.ComputeHash(md5data.ToArray());
                // The last four values must equal the four 32-bit words of the 16-byte MD5 hash,
                // in order.
                if (values[values.Count - 4] != BitConverter.ToUInt32(checksum, 0) ||
                   values[values.Count - 3] != BitConverter.ToUInt32(checksum, 4) ||
                   values[values.Count - 2] != BitConverter.ToUInt32(checksum, 8) ||
                   values[values.Count - 1] != BitConverter.ToUInt32(checksum, 12))
                {
                    LicenseUpgradeRunning = false;
                    DebugLog.WriteLogEntry("Wrong License Upgrade Code. Checksum does not match!", LogLevel.ERROR);
                    System.Windows.Forms.MessageBox.Show("Wrong License Upgrade Code. Checksum does not match!", "License Upgrade Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                // values[16] holds the serial the code is bound to and must match this dongle's
                // serial.
                if (values[16] != DongleSerial)
                {
                    LicenseUpgradeRunning = false;
                    DebugLog.WriteLogEntry("License Upgrade Code can not be used with this Dongle! Wrong Serial-Number!", LogLevel.ERROR);
                    System.Windows.Forms.MessageBox.Show("License Upgrade Code can not be used with this Dongle! Wrong Serial-Number!", "License Upgrade Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                DongleRawData newData = new DongleRawData();
                int* v = newData.Variables;
                // The first 15 values become the 60-byte raw data; values 15, 17, 18 and 19 play
                // no part beyond the checksum.
                for (Int16 i = 0; i < 15; i++)
                {
                    v[i] = (int)values[i];
                }
                //Check Release-Version
                bool versionOk = false;
                lock (rawDataLockObj)
                {
                    // The new ChangeIndex must be strictly greater: with a current index of 3, a
                    // code carrying 4 is accepted and a code carrying 3 or less is rejected.
                    if (newData.ChangeIndex > rawData.ChangeIndex)
                    {
                        versionOk = true;
                    }
                }
                if (!versionOk)
                {
                    LicenseUpgradeRunning = false;
                    DebugLog.WriteLogEntry("License Upgrade Code can only be used once! Wrong Change-Index!", LogLevel.ERROR);
                    System.Windows.Forms.MessageBox.Show("License Upgrade Code can only be used once! Wrong Change-Index!", "License Upgrade Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                // Only the dongle is written; rawData in memory is not changed here.
                if (WriteRawData(ActiveDongleIndex, newData))
                {
                    LicenseUpgradeRunning = false;
                    DebugLog.WriteLogEntry("License successfully upgraded!", LogLevel.VERBOSE);
                    System.Windows.Forms.MessageBox.Show("License successfully upgraded!", "License Upgrade completed", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    LicenseUpgradeRunning = false;
                    DebugLog.WriteLogEntry("License Upgrade FAILED! An Error occurs while writing to the dongle...", LogLevel.ERROR);
                    System.Windows.Forms.MessageBox.Show("License Upgrade FAILED! An Error occurs while writing to the dongle...", "License Upgrade FAILED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else
            {
                DebugLog.WriteLogEntry("License Upgrade Dialog cancelled by user.", LogLevel.VERBOSE);
            }
            luf.Dispose();
            LicenseUpgradeRunning = false;
        }

        /// <summary>
        /// Removes every character that is not a hex digit, so spaces, dashes or line breaks in the
        /// entered code are ignored, then converts pairs of digits to bytes: "0A-1b 2" becomes
        /// 0x0A, 0x1B, and the lone trailing digit is dropped. Any exception is logged and null is
        /// returned.
        /// </summary>
        private static byte[] GetHexFromString(string text)
        {
            try
            {
                List<byte> val = new List<byte>();
                System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^a-fA-F0-9]");
                text = rgx.Replace(text, "");
                for (int i = 0; (i + 1) < text.Length; i += 2)
                {
                    val.Add(Convert.ToByte(text.Substring(i, 2), 16));
                }
                return val.ToArray();
            }
            catch (Exception ex)
            {
                DebugLog.WriteLogException(ex, "Error converting License UpgradeCode to hex values!", LogLevel.ERROR, true);
                return null;
            }
        }
        #endregion
    }
}
