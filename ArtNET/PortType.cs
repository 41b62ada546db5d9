/*
 * Decodes and encodes an Art-Net port-type byte in which bit 7 marks output, bit 6 marks input and
 * bits 0–5 hold the protocol. The byte constructor and GetByteValue are inverses for protocol
 * codes up to 0x3F.
 */
namespace ArtNET
{
    #region PortType

    public struct PortType
    {
        public bool CanOutput { get; private set; }
        public bool CanInput { get; private set; }
        public EPortMode PortMode { get; private set; }

        /// <summary>
        /// Any bits 0–5 pattern is cast to EPortMode, including codes that have no named member.
        /// </summary>
        public PortType(byte value)
        {
            // Bits 7 and 6 designate the input/output capabilities of the port
            CanOutput = ((value & 0x80) == 0x80);
            CanInput = ((value & 0x40) == 0x40);

            // Bits 5-0 define the actual protocol for incoming data
            PortMode = (EPortMode)(value & 0x3F);
        }

        public PortType(bool canOutput, bool canInput, EPortMode portMode)
        {
            CanOutput = canOutput;
            CanInput = canInput;
            PortMode = portMode;
        }

        /// <summary>
        /// The mode is masked to six bits before the flags are ORed in, so output with DMX512 gives
        /// 0x80 and input with Artnet gives 0x45.
        /// </summary>
        public byte GetByteValue()
        {
            byte retVal = (byte)((byte)PortMode & 0x3F);

            if (CanInput)
                retVal |= 0x40;

            if (CanOutput)
                retVal |= 0x80;

            return retVal;
        }

        public enum EPortMode : byte
        {
            DMX512 = 0x0,         // bits 0-5: 000000
            MIDI = 0x1,           // bits 0-5: 000001
            Avab = 0x2,           // bits 0-5: 000010
            ColortranCMX = 0x3,   // bits 0-5: 000011
            ADB62_5 = 0x4,        // bits 0-5: 000100
            Artnet = 0x5,         // bits 0-5: 000101
        }
    }

    #endregion PortType


}
