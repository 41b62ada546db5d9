using System;

namespace eucDesk
{
    public delegate void EditProgramEventHandler(object sender, EditProgramEventArgs e);

    /// <summary>
    /// The program of the desk button whose "edit program" menu item was clicked.
    /// </summary>
    public class EditProgramEventArgs : EventArgs
    {
        public ProgramButtonSaveData.ProgramButtonSaveData Pbsd { get; }

        public EditProgramEventArgs(ProgramButtonSaveData.ProgramButtonSaveData pbsd)
        {
            Pbsd = pbsd;
        }
    }
}
