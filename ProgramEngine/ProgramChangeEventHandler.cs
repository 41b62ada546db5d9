/*
 * Defines program change kinds and the handler signature for change notifications.
 */
namespace ProgramEngine
{
    public enum ProgramChangeMode
    {
        PGM_ADDED = 0,
        PGM_REMOVED = 1,
        PGM_MODIFIED = 2
    }

    public delegate void ProgramChangeEventHandler(object sender, ProgramChangeEventArgs e);
}
