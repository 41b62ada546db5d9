using System;

namespace ArtNET
{
    /// <summary>
    /// Art-Net OpCodes, sent little-endian in bytes 8-9 of every packet. The receiver drops any
    /// OpCode that is not listed here.
    /// </summary>
    public enum EOpCode : ushort
    {
        OpPoll = 0x2000,
        OpPollReply = 0x2100,
        OpDiagData = 0x2300,
        OpDmx = 0x5000,
        OpSync = 0x5200,
        OpAddress = 0x6000,
        OpInput = 0x7000,
        OpIpProg = 0xF800,
        OpIpProgReply = 0xF900
    }

    /// <summary>
    /// ArtPoll TalkToMe bits.
    /// </summary>
    [Flags]
    public enum TalkToMeFlags : byte
    {
        AutoArtPollReply = 0x02,
        SendDiagnositcMessages = 0x04
    }

    /// <summary>
    /// Diagnostics priority; a higher value is more urgent.
    /// </summary>
    public enum EPriorityCode : byte
    {
        DpLow = 0x10,
        DpVolatile = 0xF0
    }

    /// <summary>
    /// ArtPollReply GoodInput bits of one port.
    /// </summary>
    [Flags]
    public enum EGoodInputFlags : byte
    {
        None = 0,
        InputDisabled = 0x08
    }

    /// <summary>
    /// ArtPollReply GoodOutput bits of one port.
    /// </summary>
    [Flags]
    public enum EGoodOutputFlags : byte
    {
        None = 0
    }

    public enum EStyleCode : byte
    {
        StController = 1
    }

    [Flags]
    public enum ESwMacroActiveFlags : byte
    {
        NoMacroActive = 0
    }

    [Flags]
    public enum ESwRemoteActiveFlags : byte
    {
        NoRemoteActive = 0
    }

    /// <summary>
    /// ArtPollReply Status2 bits.
    /// </summary>
    [Flags]
    public enum EStatus2Flags : byte
    {
        NodeIpIsDhcpConfigured = 0x02,
        NodeIsDhcpCapable = 0x04,
        NodeSupports15BitPortAdress = 0x08
    }

    /// <summary>
    /// ArtIpProg Command bits. EMPTY only asks the node for its IP settings; nothing is programmed
    /// unless PROGRAM_BY_MAC_AND_PERSISTENT is set, and DHCP_ENABLE makes the node ignore the
    /// lower bits.
    /// </summary>
    [Flags]
    public enum EArtIpProgCommand : byte
    {
        EMPTY = 0,
        PROGRAM_SUBNET = 0x02,
        PROGRAM_IP = 0x04,
        RESET_TO_DEFAULT = 0x08,
        DHCP_ENABLE = 0x40,
        PROGRAM_BY_MAC_AND_PERSISTENT = 0x80
    }
}
