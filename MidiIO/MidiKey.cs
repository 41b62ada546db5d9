/*
 * Plain data holders for MIDI key input events, LED feedback requests and each key's blink state,
 * including what was last sent to the key.
 */
using System;
using System.Drawing;

namespace MidiIO
{
    public class MidiKeyInputInfo
    {
        public bool IsAnalog { get { return MidiMapping.IsAnalog(MidiFuntionType); } }

        /// <summary>
        /// Any nonzero Value counts as ON, so a velocity of 1 and one of 127 are both ON.
        /// </summary>
        public bool IsOFF { get { return Value == 0; } }
        public bool IsON { get { return !IsOFF; } }

        public EMidiFunctionType MidiFuntionType;
        public uint MidiFunctionIndex;
        public Byte Value;
        public Byte AnalogMinValue;
        /// <summary>
        /// Defaults span the full 7-bit MIDI data range, 0 to 127.
        /// </summary>
        public Byte AnalogMaxValue = 127;
    }

    public class MidiFeedbackInfo
    {
        public EMidiFunctionType MidiFuntionType;
        public uint MidiFunctionIndex;
        public Byte Value;
        public Color Color1 = Color.Empty;
        public bool Color1_Dimmed = false;
        public Color Color2 = Color.Empty;
        public bool Color2_Dimmed = false;
        public bool IsOff = false;
        public bool EnableLED = true;
    }


    internal class KeyBlinkState
    {
        public int EntryIndex = -1;
        public EBlinkMode BlinkMode;
        public ESpeedMode Speed;
        public Color Color1;
        public bool Color1_Dimmed;
        public Color Color2;
        public bool Color2_Dimmed;
        public bool IsOff;
        public Byte Value;

        public Color LastSendColor;
        public bool LastSendDimState;
        public Byte LastSendValue;

        /// <summary>
        /// Starts a key switched off with no colors and its blink mode set to AlwaysOff.
        /// </summary>
        public KeyBlinkState(int entryIndex)
        {
            EntryIndex = entryIndex;
            BlinkMode = EBlinkMode.AlwaysOff;
            Speed = ESpeedMode.NormalSpeed;
            Color1 = Color.Empty;
            Color1_Dimmed = false;
            Color2 = Color.Empty;
            Color2_Dimmed = false;
            IsOff = true;
            Value = 0;
            LastSendColor = Color.Transparent;
            LastSendDimState = false;
            // 0xff lies outside the 0 to 127 MIDI data range, so it differs from any valid value.
            LastSendValue = 0xff;
        }
    }
}
