using System;
using evreVo;

namespace License
{
    public static partial class LicenseInfo
    {
        /// <summary>
        /// The user code the dongle vendor assigns to this product. Placeholder: the real code is
        /// not part of this source.
        /// </summary>
        private const int DONGLE_USER_CODE = 0x7FFFFFFF;

        /// <summary>
        /// Called every second by DonglePollCallback. Takes the first dongle that carries the key and
        /// whose data can be read; without one the zeroed raw data give FreePreview. Expired
        /// licenses fall back to their fallback edition, and a start-count-limited license loses one
        /// start on the first poll after program start. A changed license is reported through
        /// LicenseChangedCallback.
        /// </summary>
        private static unsafe void PollDongle()
        {
            // An upgrade writes to the dongle right now.
            if (LicenseUpgradeRunning) { return; }
            if (MatrixDongle.NeedUserCode) { MatrixDongle.UserCode = DONGLE_USER_CODE; }
            if (DongleAPIVersionString == string.Empty)
            {
                DongleAPIVersionString = MatrixDongle.GetAPIVersionString();
                DebugLog.WriteLogEntry("Matrix API Version: " + DongleAPIVersionString + ", USB Driver Version: " + MatrixDongle.GetUSBDriverVersionString(), LogLevel.VERBOSE);
            }

            DongleRawData newData = new DongleRawData();
            UInt32 newSerial = 0;
            Int16 newIndex = -1;
            Int16 count = MatrixDongle.GetDongleCount();
            for (Int16 i = 0; i < count; i++)
            {
                UInt32 serial = (UInt32)MatrixDongle.GetDongleSerial(i);
                if (serial == 0 || !CheckXteaKey(i)) { continue; }
                DongleRawData data = new DongleRawData();
                if (!ReadRawData(i, ref data)) { continue; }
                // A dongle reported lost is disabled for good: its license is cleared and marked.
                if (LostDonglesList.Contains(serial) && data.ChangeIndex != LOST_DONGLE_CHANGE_INDEX)
                {
                    DebugLog.WriteLogEntry("Lost Dongle found! Serial: " + serial + ". License disabled!", LogLevel.ERROR);
                    ClearRawData(ref data);
                    data.ChangeIndex = LOST_DONGLE_CHANGE_INDEX;
                    WriteRawData(i, data);
                }
                bool expired = (GetIsTimeLimited(data.ProductCode) && GetLicenseExpirationDate(data.LicenseExpirationDate) < DateTime.Now) ||
                               (GetIsStartCountLimited(data.ProductCode) && data.LicenseExpirationRemainingStarts == 0);
                if (expired)
                {
                    DebugLog.WriteLogEntry("License expired! Falling back to " + GetProductEdition(data.ProductCodeFallback) + "-Edition.", LogLevel.IMPORTANT_INFORMATION);
                    data.ProductCode = data.ProductCodeFallback;
                    WriteRawData(i, data);
                }
                else if (decrementStartCounter && GetIsStartCountLimited(data.ProductCode))
                {
                    data.LicenseExpirationRemainingStarts--;
                    MatrixDongle.WriteDongleVar(i, 1, data.Var0002);
                }
                decrementStartCounter = false;
                newData = data;
                newSerial = serial;
                newIndex = i;
                DongleModel = MatrixDongle.GetDongleModel(i);
                DongleVersionString = MatrixDongle.GetDongleVersionString(i);
                break;
            }

            int hash = 0;
            if (newIndex >= 0)
            {
                hash = (int)newSerial;
                for (int i = 0; i < GetRawDataVarCount(newData); i++)
                {
                    hash = hash * 31 + newData.Variables[i];
                }
            }
            bool changed = (hash != LastDongleHashCode);
            if (changed || !schonGelesen)
            {
                lock (rawDataLockObj)
                {
                    rawData = newData;
                    DongleSerial = newSerial;
                    ActiveDongleIndex = newIndex;
                }
                LastDongleHashCode = hash;
                LicenseStartDT = DateTime.Now;
                if (newIndex >= 0)
                {
                    DebugLog.WriteLogEntry("Dongle found! Serial: " + newSerial + ", Model: " + DongleModel + ", Version: " + DongleVersionString + ", Edition: " + GetProductEdition(newData.ProductCode), LogLevel.IMPORTANT_INFORMATION);
                }
                else
                {
                    DebugLog.WriteLogEntry("No Dongle found! Running as " + EProductEdition.FreePreview + "-Edition.", LogLevel.IMPORTANT_INFORMATION);
                }
            }
            schonGelesen = true;
            LastDonglePollDT = DateTime.Now;
            if (changed && LicenseChangedCallback != null)
            {
                LicenseChangedCallback();
            }
        }
    }
}
