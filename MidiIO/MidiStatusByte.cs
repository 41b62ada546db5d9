/*
 * Wraps a MIDI status byte, exposing its high nibble as Action and its low nibble as Chanel. Each
 * setter replaces one nibble and keeps the other. For example, Value 0x93 reads as Action 9 and
 * Chanel 3, and setting Action 0xB then gives 0xB3.
 */
using System;

namespace MidiIO
{
    public class MidiStatusByte
    {
        public byte Value;

        public MidiStatusByte(byte value)
        {
            Value = value;
        }

        public MidiStatusByte(EMidiAction action)
        {
            _setAction(action);
        }
        public MidiStatusByte(EMidiAction action, byte chanel)
        {
            _setAction(action);
            _setChanel(chanel);
        }


        public EMidiAction Action 
        {
            get => _getAction();
            set => _setAction(value); 
        }

        public byte Chanel
        {
            get => _getChanel();
            set => _setChanel(value);
        }

        private EMidiAction _getAction()
            => (EMidiAction)((Value & 0xF0) >> 4);
        private byte _getChanel()
            => (byte)(Value & 0xF);

        private void _setAction(EMidiAction newAction)
        {
            Value &= 0x0F;
            // The action is shifted into the high nibble, and the byte cast drops bits above 8.
            // For example, 0x1B shifts to 0x1B0, which becomes 0xB0.
            Value |= (byte)((byte)newAction << 4);
        }

        private void _setChanel(byte newChanel)
        {
            Value &= 0xF0;
            // Masking keeps the channel in 0..15, so 17 is stored as 1.
            Value |= (byte)(newChanel & 0xF);
        }
    }
}
