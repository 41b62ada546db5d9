/*
 * Static entry points that build the update form, copy the caller's settings onto it, show it
 * modally and return the result object it filled in. Both dialog methods follow the same order:
 * create the form, theme it and its children, set the mode and inputs, then block in ShowDialog
 * until the form closes. The helpers read the ClickOnce deployment version when there is one and
 * format versions as four numeric parts.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Deployment.Application;
using iuInternetUpdateWebRequests;

namespace iuInternetUpdate {
    /// <summary>
    /// Callback type stored on the form as BeforeAppExitHandler; it takes no arguments and returns
    /// a bool.
    /// </summary>
    public delegate bool BeforeAppExit();

    public static class InternetUpdate {

        /// <summary>
        /// Method to set a controls color theme.
        /// </summary>
        /// <param name="sender">Control to set the theme on</param>
        public delegate void SetTheme(Control sender, bool setAllChildControls);

        public static InternetUpdateResult ShowUpdateDialog(bool AutoUpdateOnStartupChkBox, bool CheckForBetaVersion, string ReleaseVersionFileUrl = null, string BetaVersionFileUrl = null, string Username = null, string Password = null, string DownloadPath = null, string ProductName = null, InternetUpdate.SetTheme SetThemeHandler = null, BeforeAppExit BeforeAppExitHandler = null) {
            // Initialize form

            internetUpdate iu = new internetUpdate();

            // The theme is applied before any input is set and before the form is shown, so every
            // child control is already themed when it first appears.
            if (SetThemeHandler != null) //set theme to all forms and controls
                SetThemeHandler(sender: iu, setAllChildControls: true);

            // set input into internet update object
            iu.Mode = internetUpdate.EMode.ShowForm;
            iu.ReleaseVersionFileUrl = ReleaseVersionFileUrl;
            iu.BetaVersionFileUrl = BetaVersionFileUrl;
            iu.Username = Username;
            iu.Password = Password;
            iu.DownloadPath = DownloadPath;
            iu.UpdateProductName = ProductName;
            // Both flags are seeded into the result object so the caller's starting values come
            // back in the returned result.
            iu.iuResult.NewAutoUpdateCheckboxState = AutoUpdateOnStartupChkBox;
            iu.iuResult.CheckForBetaVersion = CheckForBetaVersion;
            iu.BeforeAppExitHandler = BeforeAppExitHandler;

            // ShowDialog blocks until the form closes, so iuResult is read only after the form is
            // done with it.
            iu.ShowDialog();

            // return output
            return iu.iuResult;
        }

        public static InternetUpdateResult ShowUpdateDialogIfUpdateAvailable(bool AutoUpdateOnStartupChkBox, bool CheckForBetaVersion, bool ForceUpdate = false, bool DisableAppRestart = false, string ReleaseVersionFileUrl = null, string BetaVersionFileUrl = null, string Username = null, string Password = null, string DownloadPath = null, string ProductName = null, InternetUpdate.SetTheme SetThemeHandler = null, BeforeAppExit BeforeAppExitHandler = null) {
            // Initialize form
            internetUpdate iu = new internetUpdate();

            if (SetThemeHandler != null) //set theme to all forms and controls
                SetThemeHandler(sender: iu, setAllChildControls: true);

            // set input into internet update object
            iu.Mode = internetUpdate.EMode.ShowFormIfUpdateAvailable;
            iu.ReleaseVersionFileUrl = ReleaseVersionFileUrl;
            iu.BetaVersionFileUrl = BetaVersionFileUrl;
            iu.Username = Username;
            iu.Password = Password;
            iu.DownloadPath = DownloadPath;
            iu.UpdateProductName = ProductName;
            iu.iuResult.NewAutoUpdateCheckboxState = AutoUpdateOnStartupChkBox;
            iu.iuResult.CheckForBetaVersion = CheckForBetaVersion;
            iu.ForceUpdate = ForceUpdate;
            iu.DisableAppRestart = DisableAppRestart;
            iu.BeforeAppExitHandler = BeforeAppExitHandler;

            iu.ShowDialog();

            // return output
            return iu.iuResult;
        }

        /// <summary>
        /// Gets the deployed version if network deployed, otherwise the entry assembly's version
        /// </summary>
        /// <returns></returns>
        public static Version GetApplicationVersion() {
            // A ClickOnce-installed copy reports the published deployment's version, which can
            // differ from the assembly's own version.
            if (ApplicationDeployment.IsNetworkDeployed)
                return ApplicationDeployment.CurrentDeployment.CurrentVersion;

            return Assembly.GetEntryAssembly().GetName().Version;
        }

        /// <summary>
        /// Turns a Version into a string of its four parts
        /// </summary>
        /// <param name="ver">Version to turn into a string</param>
        /// <returns></returns>
        public static string VersionToString(Version ver) {
            if (ver == null)
                return String.Empty;

            string version = "";

            version += ver.Major.ToString("D") + "."
                     + ver.Minor.ToString("D") + "." 
                     + ver.Build.ToString("D") + "."
                     + ver.Revision.ToString("D");
            
            return version;
        }

        public static bool AppExitForInstallation {
            get {
                // Forwards the static flag kept on the form class, so it can be read without a
                // dialog instance.
                return internetUpdate.AppExitForInstallation;
            }
        }
    }
}
