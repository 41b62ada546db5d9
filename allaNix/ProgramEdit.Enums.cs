namespace allaNix
{
    public partial class ProgramEdit
    {
        /// <summary>
        /// How SetXFade decides the cross-fade flag of a value that is written to a cell.
        /// </summary>
        private enum SetXFadeMode
        {
            SetXFade,
            ClearXFade,
            DoNotChange,
            SetToDefaultIfItWasInactive,
            SetToDefault
        }

        /// <summary>
        /// Actions of the value menu. They are negative, because the menu tags 0..255 are direct
        /// values (cmsValue_ItemClicked tests (int)Tag &lt; 0).
        /// </summary>
        private enum enumCMSSpecialValues
        {
            Clear = -1,
            Capture = -2,
            SetToDefaultValue = -3,
            CopyToSelected = -4,
            CopyToAll = -5,
            CopyToAllProgramSteps = -6,
            EnableXFade = -7,
            DisableXFade = -8
        }
    }
}
