/*
 * Builds a fresh list of MidiOutInfo objects on each read of Informations by querying the
 * capabilities of every winmm output index from zero up to midiOutGetNumDevs. A device whose
 * capability query fails is left out of the list instead of ending the enumeration. Each entry
 * copies the shared fields into the base class and keeps the output-only fields (technology,
 * voices, notes, channel mask) in its own properties.
 */
#region Using Directives

using evreVo;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

#endregion Using Directives

namespace MidiIO
{
    /// <summary>
    /// Defines the MidiOutInfo.
    /// </summary>
    public sealed class MidiOutInfo : MidiDeviceInfo
    {
        #region Constructors (1)
        /// <summary>
        /// Initializes a new instance of the MidiOutInfo class.
        /// </summary>
        internal MidiOutInfo(
            ushort deviceIndex,
            string productName,
            ushort manufacturerId,
            ushort productId,
            ushort driverVersion,
            EMidiDeviceTechnology technology,
            ushort voices,
            ushort notes,
            ushort channelMask,
            uint support)
        {
            // The four output-only values come only from the output capability structure. The rest
            // fill the base class properties shared with MidiInInfo.
            this.DeviceIndex = deviceIndex;
            this.ProductName = productName;
            this.ManufacturerId = manufacturerId;
            this.ProductId = productId;
            this.DriverVersion = driverVersion;
            this.Technology = technology;
            this.Voices = voices;
            this.Notes = notes;
            this.ChannelMask = channelMask;
            this.Support = support;
        }
        #endregion Constructors

        #region Properties (5)

        /// <summary>
        /// Gets the Informations.
        /// </summary>
        public static IEnumerable<MidiOutInfo> Informations
        {
            get
            {
                List<MidiOutInfo> __midiOutInfos = new List<MidiOutInfo>();
                // The count is read once, so a device added or removed during the loop shows up
                // only on the next read.
                int count = (int)NativeMethods.midiOutGetNumDevs();
                for (ushort i = 0; i < count; i++)
                {
                    MidiOutCaps midiOutCaps = new MidiOutCaps();
                    var err = NativeMethods.midiOutGetDevCaps(
                        (IntPtr)i,
                        ref midiOutCaps,
                        Marshal.SizeOf(midiOutCaps));
                    // MmsyserrInvalparam is skipped silently, and every other error is logged as a
                    // MidiDeviceException and skipped. A continue inside this switch continues the
                    // for loop, so only success falls through to Add.
                    switch (err)
                    {
                        case MMRESULT.MmsyserrNoerror:
                            break;

                        case MMRESULT.MmsyserrInvalparam:
                            continue;

                        default:
                            DebugLog.WriteLogException(new MidiDeviceException(err));
                            continue;
                    }
                    // DeviceIndex keeps the winmm index i, so after a skipped device it no longer
                    // matches the position in the list. For example, if index 1 fails, the list
                    // holds entries with indices 0 and 2 at positions 0 and 1.
                    __midiOutInfos.Add(new MidiOutInfo(
                            i,
                            midiOutCaps.name,
                            (ushort)midiOutCaps.mid,
                            (ushort)midiOutCaps.pid,
                            (ushort)midiOutCaps.driverVersion,
                            (EMidiDeviceTechnology)midiOutCaps.technology,
                            (ushort)midiOutCaps.voices,
                            (ushort)midiOutCaps.notes,
                            (ushort)midiOutCaps.channelMask,
                            (uint)midiOutCaps.support));
                }
                return __midiOutInfos;
            }
        }

        /// <summary>
        /// Gets the ChannelMask.
        /// </summary>
        public ushort ChannelMask { get; private set; }

        /// <summary>
        /// Gets the Notes.
        /// </summary>
        public ushort Notes { get; private set; }

        /// <summary>
        /// Gets the Technology.
        /// </summary>
        public EMidiDeviceTechnology Technology { get; private set; }

        /// <summary>
        /// Gets the Voices.
        /// </summary>
        public ushort Voices { get; private set; }
        #endregion Properties
    }
}
