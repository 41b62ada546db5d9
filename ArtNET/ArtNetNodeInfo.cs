/*
 * Holds the identity and status of one Art-Net node as reported in a poll reply, and tells
 * listeners about changes through PropertyChanged. The constructor fills in the reply fields while
 * notifications are switched off. Code in the same assembly then sets the network fields (Ip,
 * BindIP, BindIndex, Mac) through their internal setters. Sorting goes by IP, bind index and
 * names. Equality and hashing use only IP, ESTA and OEM codes, so two entries with different names
 * or bind indexes but the same address and codes count as equal.
 */
using System;
using System.Net.NetworkInformation;
using System.Net;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ArtNET
{
    /// <summary>
    /// Class providing all information about ArtNet Nodes and Servers sent over ArtPollReply packets
    /// </summary>
    public class ArtNetNodeInfo : INotifyPropertyChanged, ICloneable, IComparable
    {
        #region members
        #region Properties

        private ushort _versInfo;
        private ushort _oemCode;
        private byte _ubeaVersion;
        private ushort _estaMan;
        private string _shortName;
        private string _longName;
        private string _nodeReport;
        private EStyleCode _styleCode;
        private IPAddress _ip;
        private IPAddress _bindIP;
        private byte _bindIndex;
        /// <summary>
        /// Starts as PhysicalAddress.None instead of null, but the constructor overwrites it with
        /// whatever mac it is given.
        /// </summary>
        private PhysicalAddress _mac = PhysicalAddress.None;

        /// <summary>
        /// Firmware version and refresh rate, read only
        /// </summary>
        public ushort VersInfo
        {
            get { return _versInfo; }
            private set
            {
                _versInfo = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Equipment OemCode , read only
        /// </summary>
        public ushort OemCode
        {
            get { return _oemCode; }
            private set
            {
                _oemCode = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Node UBEA version
        /// </summary>
        public byte UbeaVersion
        {
            get { return _ubeaVersion; }
            private set
            {
                _ubeaVersion = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Esta manufacturer short code, read only
        /// </summary>
        public ushort EstaMan
        {
            get { return _estaMan; }
            private set
            {
                _estaMan = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Short device name, read only
        /// </summary>
        public string ShortName
        {
            get { return _shortName; }
            private set
            {
                _shortName = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Long device name, read only
        /// </summary>
        public string LongName
        {
            get { return _longName; }
            private set
            {
                _longName = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Stringified Diagnostics message
        /// </summary>
        public string NodeReport
        {
            get { return _nodeReport; }
            // The only public setter among these properties, so callers outside the assembly can
            // update the diagnostics text after construction, and listeners are notified.
            set
            {
                _nodeReport = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Node Style (NODE, CONTROLLER aso.), read only
        /// </summary>
        public EStyleCode StyleCode
        {
            get { return _styleCode; }
            private set
            {
                _styleCode = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Source IP , read only
        /// </summary>
        public IPAddress Ip
        {
            get { return _ip; }
            // Not set by the constructor, so it stays null until assembly code assigns it after
            // the reply is parsed.
            internal set
            {
                _ip = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Bind IP , read only
        /// </summary>
        public IPAddress BindIP
        {
            get { return _bindIP; }
            internal set
            {
                _bindIP = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Bind Index , read only
        /// </summary>
        public byte BindIndex
        {
            get { return _bindIndex; }
            internal set
            {
                _bindIndex = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Mac Address , read only
        /// </summary>
        public PhysicalAddress Mac
        {
            get { return _mac; }
            internal set
            {
                _mac = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Enables or diables raising of NotifyPropertyChanged Event (default = true)
        /// </summary>
        public bool RaisePropertyChangedEvents { get; set; } = true;      

        #endregion properties

        #endregion members

        #region init

        /// <summary>
        /// Class providing all information about ArtNet Nodes and Servers sent over ArtPollReply packets
        /// </summary>
        public ArtNetNodeInfo(ushort versInfo, ushort oemCode, ushort estaMan, string shortName, string longName, string nodeReport, EStyleCode styleCode, PhysicalAddress mac)
        {

            // Suppresses one notification per assignment below; the single call after re-enabling
            // reports the constructor's own caller name rather than a property name.
            RaisePropertyChangedEvents = false;

            VersInfo = versInfo;

            OemCode = oemCode;

            // Always zero here; within this class only Clone assigns a different value, copied
            // from the source object.
            UbeaVersion = 0;

            EstaMan = estaMan;

            ShortName = shortName;

            LongName = longName;

            NodeReport = nodeReport;

            StyleCode = styleCode;

            // The reference is stored as given, so the node shares the caller's PhysicalAddress
            // instance.
            Mac = mac;

            RaisePropertyChangedEvents = true;
            NotifyPropertyChanged();

        }

        public OemCodeEntry GetOemCodeEntry()
        {
            // Looks up the manufacturer-equipment entry for the current OemCode in the OEMCodes
            // table.
            return OEMCodes.GetEntry(OemCode);
        }

        public EstaManEntry GetEstaManEntry()
        {
            // Looks up the manufacturer entry for the current EstaMan code in EstaManEntryList.
            return EstaManEntryList.GetEntry(EstaMan);
        }

        #endregion init

        #region NotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the name of the calling setter, so each property reports
        /// itself without passing a string.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (RaisePropertyChangedEvents) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion NotifyPropertyChanged

        #region IComparable

        public object Clone()
        {
            // The object initializer can reach the private and internal setters because it runs
            // inside this class. IPAddress and PhysicalAddress are reference types, so the clone
            // shares those instances with the original.
            var artNetNodeInfo = new ArtNetNodeInfo(VersInfo, OemCode, EstaMan, ShortName, LongName, NodeReport, StyleCode, Mac)
            { UbeaVersion = UbeaVersion, Ip = Ip, BindIP = BindIP, BindIndex = BindIndex };
            return artNetNodeInfo;
        }

        /// <summary>
        /// Gives a four-level ordering: IP address, then bind index, then ShortName, then LongName.
        /// Each later key is consulted only when all earlier ones tie.
        /// </summary>
        public int CompareTo(object obj)
        {
            //return other null
            if (obj == null) return 1;

            var other = obj as ArtNetNodeInfo;

            if (other != null)
            {
                int result = IPAddressSortExtension.Compare(Ip, other.Ip);
                if (result == 0)
                {
                    result = (BindIndex).CompareTo(other.BindIndex);
                    if (result == 0)
                    {
                        // string.CompareTo uses culture-sensitive comparison, so name order
                        // follows the current culture.
                        result = ShortName.CompareTo(other.ShortName);
                        if (result == 0)
                            result = LongName.CompareTo(other.LongName);
                    }
                }
                return result;
            }
            else
                throw new ArgumentException("Object is not a ArtNetNodeInfo");
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ArtNetNodeInfo);
        }

        public bool Equals(ArtNetNodeInfo other)
        {
            if (other == null)
                return false;

            // With no == overload on this class, this is a reference check, which skips the field
            // comparison for the same instance.
            if (other == this)
                return true;

            // Uses the same three fields as GetHashCode, so equal nodes always hash alike.
            return other.Ip.Equals(Ip) && other.EstaMan == EstaMan && other.OemCode == OemCode;
        }

        public override int GetHashCode()
        {
            return HashTools.Hash.CalcCombinedHash
                (
                    new[]
                    {
                        Ip.GetHashCode(),
                        EstaMan.GetHashCode(),
                        OemCode.GetHashCode(),
                    });
        }

        #endregion IComparable
    }
}
