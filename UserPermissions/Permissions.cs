using System;
using System.Windows.Forms;
using evreVo;

namespace UserPermissions
{
    /// <summary>
    /// The user levels of the main window's user menu, lowest first.
    /// </summary>
    public enum EnigmaUsers
    {
        None, StandardUser, Programer, Administrator
    }

    [Flags]
    public enum UserRightFlags
    {
        LoadHardwareConfig = 1 << 0,
        FADER_SETTINGS_ENABLED = 1 << 1,
        Programming = 1 << 2,
        ModifyDesk = 1 << 3,
        EditDeskProgramsAccept = 1 << 4,
        UNLOCK_DESK = 1 << 5,
        EDIT_DESK_BUTTON_SETTINGS = 1 << 6,
        CUT_PASTE_DELETE_DESK_BUTTON = 1 << 7,
        SaveHardwareConfig = 1 << 8,
        BRAVAREX = 1 << 9,
        EnigmaHardwareConfig = 1 << 10,
        WRITE_ASSIGNMENT_DEFINITIONS = 1 << 11,
        EF_ModelDataEdit = 1 << 12,
        EditSettings = 1 << 13,
        InternetUpdateManual = 1 << 14,
    }

    public class UserChangedEventArgs : EventArgs
    {
        public EnigmaUsers NewUser { get; }

        public UserChangedEventArgs(EnigmaUsers newUser)
        {
            NewUser = newUser;
        }
    }

    public static class Permissions
    {
        // Each level holds the rights of the levels below it. A standard user plays the desk and
        // loads shows; a programmer edits programs, desk and hardware configuration; the
        // administrator also changes the settings and updates the program.
        private const UserRightFlags StandardRights = UserRightFlags.LoadHardwareConfig | UserRightFlags.FADER_SETTINGS_ENABLED;
        private const UserRightFlags ProgramerRights = StandardRights | UserRightFlags.Programming | UserRightFlags.ModifyDesk
            | UserRightFlags.EditDeskProgramsAccept | UserRightFlags.UNLOCK_DESK | UserRightFlags.EDIT_DESK_BUTTON_SETTINGS
            | UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON | UserRightFlags.SaveHardwareConfig | UserRightFlags.BRAVAREX
            | UserRightFlags.EnigmaHardwareConfig | UserRightFlags.WRITE_ASSIGNMENT_DEFINITIONS | UserRightFlags.EF_ModelDataEdit;
        private const UserRightFlags AdministratorRights = ProgramerRights | UserRightFlags.EditSettings | UserRightFlags.InternetUpdateManual;

        public static EnigmaUsers CurrentUser { get; private set; } = EnigmaUsers.None;

        public static event EventHandler<UserChangedEventArgs> UserChanged;

        public static void SetUser(EnigmaUsers user)
        {
            if (user == CurrentUser)
                return;
            CurrentUser = user;
            DebugLog.WriteLogEntry("User changed to " + user.ToString(), LogLevel.Info);
            UserChanged?.Invoke(null, new UserChangedEventArgs(user));
        }

        /// <summary>
        /// No user level has a password, so the highest level is free.
        /// </summary>
        public static EnigmaUsers GetHighestUserWithoutPass()
        {
            return EnigmaUsers.Administrator;
        }

        public static bool CurrentUserHasRightFlag(UserRightFlags right)
        {
            UserRightFlags rights = CurrentUser == EnigmaUsers.Administrator ? AdministratorRights
                : CurrentUser == EnigmaUsers.Programer ? ProgramerRights
                : CurrentUser == EnigmaUsers.StandardUser ? StandardRights : 0;
            return (rights & right) == right;
        }

        /// <summary>
        /// True when the current user holds the right. Otherwise the user is told which right is
        /// missing and that another user can be chosen in the user menu, and false comes back.
        /// </summary>
        public static bool RequestUserRight(UserRightFlags right)
        {
            if (CurrentUserHasRightFlag(right))
                return true;
            DebugLog.WriteLogEntry("User " + CurrentUser.ToString() + " has no right " + right.ToString(), LogLevel.Warning);
            MessageBox.Show("The user " + CurrentUser.ToString() + " has no right for " + right.ToString() + ".\nChoose another user in the User menu.",
                "User right", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }
    }
}
