/*
 * Defines the three sources a BPM value can be taken from.
 */
using System.Windows.Forms;


namespace belneVio
{
    public enum EBPMSource
    {
        Audio_FullRange, Audio_HipHop, Manual          
    }
}
