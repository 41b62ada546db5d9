/*
 * Names two themes: WindowsStandard (value 0) and Dark (value 1).
 */
namespace JalnoVia
{
    public enum Theme
    {
        WindowsStandard,
        Dark
    }
}
