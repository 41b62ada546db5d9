/*
 * Opens a help file at a topic chosen by an enum value, trying the primary path first and then the
 * fallback. If neither path names an existing file, it shows a message box instead. Each enum
 * value is passed as a topic id, so it must match a topic in the help file.
 */
namespace EnigmaHelp_HelpNDoc
{
    public static class EnigmaHelp
    {
        /// <summary>
        /// Callers set HelpFile and HelpFile2 before calling Show. An empty string counts as not
        /// specified.
        /// </summary>
        public static string HelpFile = "";
        public static string HelpFile2 = "";
        public static void Show(System.Windows.Forms.Control parent, EHelpIndex index)
        {
            if (!string.IsNullOrEmpty(HelpFile) && System.IO.File.Exists(HelpFile))
            {
                // The enum value is cast to int and sent as a string topic id; for example,
                // Settings becomes "12".
                System.Windows.Forms.Help.ShowHelp(parent, HelpFile, System.Windows.Forms.HelpNavigator.TopicId, ((int)index).ToString());
            }
            else if(!string.IsNullOrEmpty(HelpFile2) && System.IO.File.Exists(HelpFile2))
            {
                System.Windows.Forms.Help.ShowHelp(parent, HelpFile2, System.Windows.Forms.HelpNavigator.TopicId, ((int)index).ToString());
            }
            else
            {
                string strMessage = string.Empty;
                if (string.IsNullOrEmpty(HelpFile) && string.IsNullOrEmpty(HelpFile2))
                {
                    strMessage = "Help file is not specified!";
                }
                else
                {
                    // This branch runs when at least one path is set but no set path exists. Each
                    // set path is added on its own line.
                    strMessage = "Help file does not exist!";
                    if (!string.IsNullOrEmpty(HelpFile))
                    {
                        strMessage += "\n" + HelpFile;
                    }
                    if (!string.IsNullOrEmpty(HelpFile2))
                    {
                        strMessage += "\n" + HelpFile2;
                    }
                }
                System.Windows.Forms.MessageBox.Show(strMessage);
            }
        }
    }

    /// <summary>
    /// The values are explicit topic ids and are not in member order. Changing a value changes
    /// which page opens.
    /// </summary>
    public enum EHelpIndex
    {
        WelcometoEnigma2Kxx = 0,
        GettingstartedwithEnigma2Kxx = 2,
        Introduction = 3,
        Systemrequirements = 4,
        Support = 5,
        Licenses = 6,
        Availablelicenses = 7,
        ExternalHardware = 11,
        SupportedDMXInterfaces = 8,
        MIDIInputDevices = 1,
        ProgrammingController = 20,
        Settings = 12,
        MIDIMapping = 13,
        ArtNet = 19,
        Desk = 9,
        DeskSettings = 15,
        DeskButtonSettings = 10,
        FaderPanel = 14,
        FaderPanelSettings = 16,
        EndUserLicenseAgreement1 = 17,
        EndUserLicenseAgreement = 18,
    }
}
