/*
 * Lists named color roles, grouped into general window and control colors, spectrum display
 * colors, DMX configuration colors, DIP switch colors, and DGV grid and DMX data view colors.
 */
namespace JalnoVia
{
    public enum ColorType
    {
        /// <summary>
        /// Members take implicit values counting up from zero in declaration order, so inserting or
        /// reordering one changes the number of every member after it.
        /// </summary>
        WindowBack,
        WindowFore,
        Highlight,
        HighlightText,
        ButtonBack,
        ButtonFore,
        ButtonBorder,
        ButtonMouseOver,
        ButtonMouseDown,
        ControlBorder,
        PropertyGridCategoryBackground,
        PropertyGridCategoryFore,

        SpectrumBack,
        SpectrumFore,
        SpectrumBarBack,
        SpectrumBarFore,
        SpectrumBarSelectedBack,
        SpectrumBarSelectedFore,
        SpectrumLineFore,

        DMXConfigNodeLineVirual,
        DMXConfigNodeLineDMX,
        DMXConfigNodeLineArtNet,
        DMXConfigNodeFunction,
        DMXConfigFreeAdress,
        DMXConfigUnassignedSlave,
        DMXConfigAssignedSlave,

        DIPSwitchBack,
        DIPSwitchFore,

        DGVBack,
        DGVCellBack,
        DGVCellFore,
        DGVColumnHeaderBack,
        DGVColumnHeaderFore,
        DGVRowHeaderBack,
        DGVRowHeaderFore,
        DMXDataViewValueChanged,
        DMXDataViewHardwareTest,
        DMXDataViewUnlicensedAddress,
        DMXDataViewValueUnchanged,
        DGVCellForeDeviceMissing,
    }
}
