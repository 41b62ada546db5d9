namespace DMXInterface
{
    /// <summary>
    /// Interface classes; stored by name in the hardware configuration (cData.Type).
    /// </summary>
    public enum enumInterfaceType
    {
        Dummy,
        ART_NET_NODE,
        ENTTEC_DMX_USB_PRO,
        ENTTEC_DMX_USB_PRO_Mk2,
        ENTTEC_COMPATIBLE,
        SILICONLABS_CP210X,
        NICOLAUDIE
    }

    /// <summary>
    /// What a port can do; stored by name in the hardware configuration (cPortInfo.Mode).
    /// </summary>
    public enum EPortModes
    {
        NOT_USABLE,
        DMX_INPUT,
        DMX_OUTPUT,
        DMX_IN_OR_OUT
    }

    public enum EInterfaceConnectState
    {
        JustConnected,
        AlreadyConnected,
        GenericError,
        ConnectionCancelled,
        SerialNotFound,
        NoneFound
    }
}
