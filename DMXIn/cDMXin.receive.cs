using DMXInterface;

namespace DMXIn
{
	public partial class cDMXin
	{
        // DMX-Daten vom Interface lesen
        // The frame read goes straight into the line's buffer; on an error the last frame stays.
        private int receiveData(ref cDMX_Line[] dmx_line, int index)
        {
            if (dmx_line[index].doNotTryToConnectAgain)
                return 0;

            switch (dmx_line[index].type)
            {
                // kein Interface
                case enumInterfaceType.Dummy:
                    return 0;
                case enumInterfaceType.ENTTEC_COMPATIBLE:
                case enumInterfaceType.ENTTEC_DMX_USB_PRO:
                case enumInterfaceType.ENTTEC_DMX_USB_PRO_Mk2:
                    // Received DMX: label 5 on port 1, 178 on port 2.
                    return cEnttec.FTDI_ReceiveDMX(ref dmx_line[dmx_line[index].master_line].handle, dmx_line[index].port == 1 ? 178 : 5, ref dmx_line[index].data);
                case enumInterfaceType.SILICONLABS_CP210X:
                    // Output only.
                    return 0;
                case enumInterfaceType.NICOLAUDIE:
                    return cNicolaudie.ReceiveDMX(ref dmx_line[dmx_line[index].master_line].handle, dmx_line[index].port, ref dmx_line[index].data);
                default:
                    return -1;
            }
        }
	}
}
