#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

#endregion Using Directives

namespace MidiIO
{
    /// <summary>
    /// Defines the common information of a MIDI device.
    /// </summary>
    public abstract class MidiDeviceInfo
    {
        #region Constructors (1)
        /// <summary>
        /// Initializes a new instance of the MidiDeviceInfo class.
        /// </summary>
        protected MidiDeviceInfo()
        {
        }
        #endregion Constructors

        #region Properties (6)

        /// <summary>
        /// Gets the DeviceIndex.
        /// </summary>
        public ushort DeviceIndex { get; protected set; }

        /// <summary>
        /// Gets the ProductName.
        /// </summary>
        public string ProductName { get; protected set; }

        /// <summary>
        /// Gets the ManufacturerId.
        /// </summary>
        public ushort ManufacturerId { get; protected set; }

        /// <summary>
        /// Gets the ProductId.
        /// </summary>
        public ushort ProductId { get; protected set; }

        /// <summary>
        /// Gets the DriverVersion.
        /// </summary>
        public ushort DriverVersion { get; protected set; }

        /// <summary>
        /// Gets the Support.
        /// </summary>
        public uint Support { get; protected set; }
        #endregion Properties

        #region Methods (1)

        /// <summary>
        /// Returns the product name.
        /// </summary>
        public override string ToString()
        {
            return ProductName;
        }
        #endregion Methods
    }

    /// <summary>
    /// Defines the MidiInInfo.
    /// </summary>
    public sealed class MidiInInfo : MidiDeviceInfo
    {
        #region Constructors (1)
        /// <summary>
        /// Initializes a new instance of the MidiInInfo class.
        /// </summary>
        private MidiInInfo(ushort deviceIndex, 
            string productName, 
            ushort manufacturerId, 
            ushort productId, 
            ushort driverVersion, 
            uint support)
        {
            DeviceIndex = deviceIndex;
            ProductName = productName;
            ManufacturerId = manufacturerId;
            ProductId = productId;
            DriverVersion = driverVersion;
            Support = support;
        }
        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Gets the MidiInInfo.
        /// </summary>
        public static IEnumerable<MidiInInfo> Informations
        {
            get
            {
                List<MidiInInfo> _midiInInfos = new List<MidiInInfo>();
                // Device indices run from 0 to count-1, and this class stores each as a ushort.
                int count = (int)NativeMethods.midiInGetNumDevs();
                for (ushort i = 0; i < count; i++)
                {
                    MidiInCaps info = new MidiInCaps();
                    // Unlike the output list, any capability query error here throws and stops the
                    // enumeration.
                    ThrowMidiDeviceException(NativeMethods.midiInGetDevCaps((IntPtr)i, 
                        ref info, 
                        Marshal.SizeOf(info)));

                    // Capability values are narrowed to ushort or uint to fit the base class
                    // properties.
                    _midiInInfos.Add(new MidiInInfo(
                            i,
                            info.name,
                            (ushort)info.mid,
                            (ushort)info.pid,
                            (ushort)info.driverVersion,
                            (uint)info.support));
                }
                // A new list is built on every read, so each access queries the driver again.
                return _midiInInfos;
            }
        }
        #endregion Properties

        #region Methods (1)
        // Private Methods (1) 

        /// <summary>
        /// Throws the MidiDeviceException.
        /// </summary>
        /// <param name="error">The error MMRESULT.</param>
        private static void ThrowMidiDeviceException(MMRESULT error)
        {
            if (error != MMRESULT.MmsyserrNoerror)
            {
                throw new MidiDeviceException(error);
            }
        }
        #endregion Methods
    }
}
