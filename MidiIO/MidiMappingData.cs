/*
 * Holds the whole mapping configuration for one MIDI device: feedback settings, initialisation
 * commands, a colour table made of rows of ColorTableEntry, and the input mapping entries. Change
 * events from the three inner lists and from each colour-table row are forwarded as
 * PropertyChanged, with names such as "Entries.ItemAdded". RaisePropertyChangedEvents can switch
 * that forwarding off for all of them at once. The constructor leaves ColorTable empty;
 * CheckColorTable fills it to 16 rows, and Import copies only the colour cells that both tables
 * already have, so the table is expected to be checked before importing into it. Unknown XML
 * elements are kept in FutureElements so they survive a load and save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace MidiIO
{
    [Serializable]
    public class MidiMappingData : INotifyPropertyChanged
    {
        private string _deviceName = string.Empty;
        /// <summary>
        /// Defaults to empty rather than null. Import does not copy it, so a device keeps its own
        /// name when another mapping is imported.
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                if (value != _deviceName)
                {
                    _deviceName = value;
                    NotifyPropertyChanged();
                }
            }
        }        
        // -----------------------------------------------------------------------------
        /// <summary>
        /// <property>Send colors to the midi in-port from the application?</property>
        /// </summary>
        public bool DisableFeedback
        {
            get
            {
                return _disableFeedback;
            }
            set
            {
                if (value != _disableFeedback)
                {
                    _disableFeedback = value;
                    NotifyPropertyChanged();
                }
            }
        }
        // -----------------------------------------------------------------------------
        private int _feedbackLEDMaxBrightnessPercent = 100;
        /// <summary>
        /// Defaults to 100; the setter stores any integer, with no clamping to 0–100.
        /// </summary>
        public int FeedbackLEDMaxBrightnessPercent
        {
            get
            {
                return _feedbackLEDMaxBrightnessPercent;
            }
            set
            {
                if (value != _feedbackLEDMaxBrightnessPercent)
                {
                    _feedbackLEDMaxBrightnessPercent = value;
                    NotifyPropertyChanged();
                }
            }
        }
        // -----------------------------------------------------------------------------
        private int _feedbackLEDDimFactorPercent = 10;
        /// <summary>
        /// Defaults to 10 and, like the brightness, is stored without a range check.
        /// </summary>
        public int FeedbackLEDDimFactorPercent
        {
            get
            {
                return _feedbackLEDDimFactorPercent;
            }
            set
            {
                if (value != _feedbackLEDDimFactorPercent)
                {
                    _feedbackLEDDimFactorPercent = value;
                    NotifyPropertyChanged();
                }
            }
        }
        // -----------------------------------------------------------------------------
        public int FeedbackMaxUpdateMessageCount
        {
            // The backing field is declared further down with a default of 0.
            get
            {
                return _feedbackMaxUpdateMessageCount;
            }
            set
            {
                if (value != _feedbackMaxUpdateMessageCount)
                {
                    _feedbackMaxUpdateMessageCount = value;
                    NotifyPropertyChanged();
                }
            }
        }
        // -----------------------------------------------------------------------------                    
        public BindingList<MidiMappingInitialisationCommand> InitialisationCommands;
        // -----------------------------------------------------------------------------
        /// <summary>
        /// <list>PC color table for the 128 Midi LED colors.</list>
        /// <list Type="table">
        /// <listheader>
        ///   <description>Entry[SWW=0..15][Color=0..7]</description>      
        /// </listheader>        
        /// </list>
        /// </summary> 
        public BindingList<BindingList<ColorTableEntry>> ColorTable;
        // -----------------------------------------------------------------------------
        public BindingList<MidiMappingEntry> Entries;  
        // -----------------------------------------------------------------------------      
        private bool _disableFeedback = false;
        private int _feedbackMaxUpdateMessageCount = 0; 
        // -----------------------------------------------------------------------------
        [XmlAnyElement] // xml element for future firmware versions to save additional config
        public System.Xml.XmlElement[] FutureElements;
        // -----------------------------------------------------------------------------
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        // -----------------------------------------------------------------------------
        /// <summary>
        /// <property>Are the PropertyChangedEvents raised by the inner Binding Lists?</property>
        /// </summary>
        [XmlIgnore]
        public bool RaisePropertyChangedEvents
        {
            get
            {
                return _raisePropertyChangedEvents;
            }
            set
            {
                // Changing the flag sets RaiseListChangedEvents on the three lists and on every
                // colour-table row present at that moment. Rows added later, and LastReceivedData,
                // keep their own setting. While the flag is false, list edits do not reach the
                // forwarding handlers, so no PropertyChanged follows them.
                if (value != _raisePropertyChangedEvents)
                {
                    _raisePropertyChangedEvents = value;
                    InitialisationCommands.RaiseListChangedEvents = _raisePropertyChangedEvents;
                    ColorTable.RaiseListChangedEvents = _raisePropertyChangedEvents;
                    for (int i = 0; i < ColorTable.Count; i++)
                        ColorTable[i].RaiseListChangedEvents = _raisePropertyChangedEvents;
                    Entries.RaiseListChangedEvents = _raisePropertyChangedEvents;
                }
            }
        }
        /// <summary>
        /// Starts true, matching the default of a new BindingList.
        /// </summary>
        private bool _raisePropertyChangedEvents = true;
        // -----------------------------------------------------------------------------
        /// <summary>
        /// <value>Last received Midi-In data as simple hex text.</value>
        /// </summary>
        [XmlIgnore]
        public string LastReceivedDataText
        {            
            get
            {
                // Copies the bytes into a snapshot array and formats it with
                // Helpers.ByteArrayToHexText.
                return Helpers.ByteArrayToHexText(LastReceivedData.ToArray());
            }
            set
            {
                // The old flag is saved and events are turned off, so clearing and every Add
                // except the last stay silent. With three bytes, Clear and the first two adds
                // raise nothing, the flag is restored just before the third add, and listeners
                // receive a single ItemAdded at index 2.
                var o = LastReceivedData.RaiseListChangedEvents;
                LastReceivedData.RaiseListChangedEvents = false;
                LastReceivedData.Clear();
                var bytes = Helpers.HexTextToByteArray(value);
                for(int i=0; i<bytes.Length; i++)
                {
                    if (i == bytes.Length - 1)
                        LastReceivedData.RaiseListChangedEvents = o;
                    LastReceivedData.Add(bytes[i]);
                }                   
                // With no bytes the loop never restores the flag, so it is restored here; the list
                // then ends empty without any Reset event.
                if (bytes.Length == 0)
                    LastReceivedData.RaiseListChangedEvents = o;
            }
        }
        // -----------------------------------------------------------------------------
        /// <summary>
        /// <property>Last received Midi-In data.</property>
        /// </summary>
        [XmlIgnore]
        public BindingList<byte> LastReceivedData { get; } = new BindingList<byte>();
        // -----------------------------------------------------------------------------
        public MidiMappingData()
        {
            // Each list is created here and then subscribed, so the forwarding handlers are in
            // place before the first item is added.
            InitialisationCommands = new BindingList<MidiMappingInitialisationCommand>();
            ColorTable = new BindingList<BindingList<ColorTableEntry>>();
            Entries = new BindingList<MidiMappingEntry>();

            InitialisationCommands.ListChanged += InitialisationCommands_ListChanged;
            ColorTable.ListChanged += ColorTable_ListChanged;
            Entries.ListChanged += Entries_ListChanged;
        }
        // -----------------------------------------------------------------------------
        private void InitialisationCommands_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Forwards the change as "InitialisationCommands." plus the change type, for example
            // "InitialisationCommands.ItemDeleted" after a removal.
            NotifyPropertyChanged("InitialisationCommands." + e.ListChangedType.ToString());
        }
        // -----------------------------------------------------------------------------
        private void ColorTable_ListChanged(object sender, ListChangedEventArgs e)
        {
            // This handler is attached to the outer table and to each row, so the sender may be
            // either. On every change it detaches and reattaches itself on every current row: the
            // -= first keeps each row at one subscription, and rows added through normal list
            // edits get wired without extra code. Because BindingList turns an item's
            // PropertyChanged into ItemChanged, editing one ColorTableEntry shows up here as
            // "ColorTable.ItemChanged".
            for (int i = 0; i < ColorTable.Count; i++)
            {
                ColorTable[i].ListChanged -= ColorTable_ListChanged;
                ColorTable[i].ListChanged += ColorTable_ListChanged;
            }
            NotifyPropertyChanged("ColorTable." + e.ListChangedType.ToString());
        }
        // -----------------------------------------------------------------------------
        private void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            NotifyPropertyChanged("Entries." + e.ListChangedType.ToString());
        }
        // -----------------------------------------------------------------------------
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Without an explicit name, CallerMemberName fills in the name of the calling
            // property.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        // -----------------------------------------------------------------------------
        public void Import(MidiMappingData other)
        {
            // Scalar settings go through the setters, so each one that actually differs raises its
            // own PropertyChanged.
            DisableFeedback = other.DisableFeedback;
            FeedbackLEDDimFactorPercent = other.FeedbackLEDDimFactorPercent;
            FeedbackLEDMaxBrightnessPercent = other.FeedbackLEDMaxBrightnessPercent;
            FeedbackMaxUpdateMessageCount = other.FeedbackMaxUpdateMessageCount;

            // Only cells that both tables have are copied, and only their two MIDI numbers;
            // HtmlPCColor stays as it was. If this table has 16 rows of 8 and the other has only
            // 10 rows, rows 10 to 15 keep their current values. Extra rows or columns in the other
            // table are ignored.
            for (int i = 0; i < ColorTable.Count; i++)
            {
                if (other.ColorTable.Count <= i)
                    break;
                for (int i2 = 0; i2 < ColorTable[i].Count; i2++)
                {
                    if (other.ColorTable[i].Count <= i2)
                        break;
                    ColorTable[i][i2].MidiColorNo_normal = other.ColorTable[i][i2].MidiColorNo_normal;
                    ColorTable[i][i2].MidiColorNo_dimmed = other.ColorTable[i][i2].MidiColorNo_dimmed;
                }
            }

            // New command objects are built from the other list's values, so the two mappings
            // never share items. Clear and each Add raise list events unless
            // RaisePropertyChangedEvents is off.
            InitialisationCommands.Clear();
            for (int i = 0; i < other.InitialisationCommands.Count; i++)
            {
                var entry = new MidiMappingInitialisationCommand();
                entry.Comment = other.InitialisationCommands[i].Comment;
                entry.InitDataText = other.InitialisationCommands[i].InitDataText;
                InitialisationCommands.Add(entry);
            }

            // Entries are rebuilt the same way, copying the six mapping fields one by one.
            Entries.Clear();            
            for(int i=0; i<other.Entries.Count; i++)
            {
                var entry = new MidiMappingEntry();
                entry.MidiFunctionType = other.Entries[i].MidiFunctionType;
                entry.MidiFunctionIndex = other.Entries[i].MidiFunctionIndex;
                entry.InputDataText = other.Entries[i].InputDataText;                
                entry.AnalogMinValue = other.Entries[i].AnalogMinValue;
                entry.AnalogMaxValue = other.Entries[i].AnalogMaxValue;
                entry.FeedbackDataText = other.Entries[i].FeedbackDataText;
                
                Entries.Add(entry);
            }

            // A final "ALL" notification tells listeners that the whole mapping may have changed.
            NotifyPropertyChanged("ALL");
        }
        // -----------------------------------------------------------------------------
        public static List<string> GetAvailableDeviceNames()
        {
            // Input and output port names are joined, and Distinct drops a name that appears on
            // both sides, leaving one entry per device name.
            List<string> allDevices = new List<string>();            
            allDevices.AddRange(MidiInputPort.GetDeviceNames());
            allDevices.AddRange(MidiOutputPort.GetDeviceNames());
            return allDevices.Distinct().ToList();            
        }
        // -----------------------------------------------------------------------------
        public void CheckColorTable()
        {
            // Outer-table events are switched off for the repair, and the earlier setting is
            // restored at the end. Filling or trimming therefore raises no list event, and the
            // forwarding handler does not run.
            var o = ColorTable.RaiseListChangedEvents;
            ColorTable.RaiseListChangedEvents = false;

            System.Drawing.Color[] defaultPcColors = ColorConstants.FeedbackColorConstants.FeedbackColors;
            // make sure there are 16 entries
            while (ColorTable.Count < 16)
            {
                // Each new row gets one entry per default feedback colour. Setting PC_Color stores
                // the colour as HTML text, while both MIDI numbers stay 0.
                var colors = new BindingList<ColorTableEntry>();
                for (int i = 0; i < defaultPcColors.Length; i++)
                {
                    var color = new ColorTableEntry();                    
                    color.PC_Color = defaultPcColors[i];
                    colors.Add(color);
                }
                ColorTable.Add(colors);
                // Wired by hand because, with outer events off, ColorTable_ListChanged does not
                // run to subscribe the new row.
                colors.ListChanged += ColorTable_ListChanged;
            }
            // Rows beyond 16 are dropped from the end. Rows that already exist are not resized to
            // the default colour count.
            while (ColorTable.Count > 16)
                ColorTable.RemoveAt(ColorTable.Count - 1);

            ColorTable.RaiseListChangedEvents = o;
        }
        // -----------------------------------------------------------------------------
    }
}
