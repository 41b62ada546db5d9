/*
 * Plain result record returned by the update dialog: a status code, any captured exception and the
 * two option flags, whose internal setters let only this assembly change them.
 */
using System;

namespace iuInternetUpdate {
    public class InternetUpdateResult {

        public enum EStatus {
            UpdateError,
            UpdateCancelled,
            UpdateDone,
            UpdateAvailable,
            NoUpdateAvailable,
            AppNotNetworkDeployed,
            DownloadError,
            DownloadDone,
            DownloadCancelled,
        }
        public EStatus UpdateStatus;
        public Exception Exception;
        public bool NewAutoUpdateCheckboxState { get; internal set; }
        public bool CheckForBetaVersion { get; internal set; }
    }

}
