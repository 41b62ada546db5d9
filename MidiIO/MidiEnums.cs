namespace MidiIO
{
    /// <summary>
    /// winmm result codes (mmsystem.h), and one of this program's own for a send that took too
    /// long.
    /// </summary>
    public enum MMRESULT
    {
        MmsyserrNoerror = 0,
        MmsyserrError = 1,
        MmsyserrBaddeviceid = 2,
        MmsyserrNotenabled = 3,
        MmsyserrAllocated = 4,
        MmsyserrInvalhandle = 5,
        MmsyserrNodriver = 6,
        MmsyserrInvalparam = 11,
        EnigmaMidiErrorTimeout = 0x10000
    }

    /// <summary>
    /// The messages winmm passes to a MIDI input callback.
    /// </summary>
    public enum EMidiMessage
    {
        MIM_OPEN = 0x3C1,
        MIM_CLOSE = 0x3C2,
        MIM_DATA = 0x3C3,
        MIM_LONGDATA = 0x3C4,
        MIM_ERROR = 0x3C5
    }

    /// <summary>
    /// The upper nibble of a MIDI status byte.
    /// </summary>
    public enum EMidiAction
    {
        NOTE_OFF = 0x8,
        NOTE_ON = 0x9,
        SYS_EX = 0xF
    }

    public enum MidiConnectionState
    {
        Disconnected,
        JustDisconnected,
        JustConnected,
        Connected
    }

    /// <summary>
    /// wTechnology of winmm MIDIOUTCAPS (MOD_*).
    /// </summary>
    public enum EMidiDeviceTechnology
    {
        MidiPort = 1
    }

    /// <summary>
    /// The desk function a MIDI key, fader or LED is mapped to; stored by name in a mapping.
    /// </summary>
    public enum EMidiFunctionType
    {
        Undefined,
        PitchBend,
        FADER_ON_OFF,
        TOUCH_DOWN_UP,
        ON_OFF,
        TOGGLE,
        SOLO_TOGGLE,
        MIDI_ON_OFF,
        GO_TO_DESK,
        GO_TO_NEXT_DESK,
        GO_TO_PREV_DESK,
        MasterButton,
        MasterTapLBN,
        MasterSyncLBN,
        MasterTrgLBN,
        MasterBPMSrcLBN,
        VLJtemOnKey
    }

    /// <summary>
    /// AlwaysOff: the LED is dark. Toggle: it alternates between Color1 and Color2 (steady when
    /// Color2 is empty or the same).
    /// </summary>
    public enum EBlinkMode
    {
        AlwaysOff,
        Toggle
    }

    public enum ESpeedMode
    {
        Slow,
        NormalSpeed,
        Fast
    }
}
