#region Using Directives

using System;

#endregion Using Directives

namespace MidiIO
{
    /// <summary>
    /// Raised when a winmm call returns anything other than MmsyserrNoerror.
    /// </summary>
    [Serializable]
    internal class MidiDeviceException : ApplicationException
    {
        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the MidiDeviceException class.
        /// </summary>
        public MidiDeviceException(MMRESULT mmresult)
        {
            this.MMResult = mmresult;
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// Gets the MMRESULT.
        /// </summary>
        public MMRESULT MMResult { get; }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        public override string Message
        {
            // The message is only the enum name of the MMRESULT and carries no further text.
            get { return this.MMResult.ToString(); }
        }
        #endregion Properties
    }
}
