/*
 * Defines a DMX fixture model plus its placement on a DMX line, persisted by XmlSerializer through
 * public fields. Each model carries a GUID and creation and change timestamps. UpdateSlaveModel
 * uses these to replace an outdated model copy with a newer one while keeping the fixture's own
 * assignment data. Clone produces a separate copy, rebuilding every cFunction through its copy
 * constructor. The assignment ID packs category, group and device numbers into one integer, and
 * the setters keep both forms in step. Function helpers scan FunctionList for movement channels
 * and cache the pan/tilt grouping on first request.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Diagnostics;

using evreVo;
using BitmapBuilder;
using System.IO;
using Utils.MessageBoxExLib;
using System.Drawing;
using DMXSlave;
using System.Linq;

namespace DMX_Slave
{
    [DebuggerDisplay("{Brand} {Model} GUID: {GUIDString}")]
    [Serializable]
    public partial class cDMXSlave
    {
        /// <summary>
        /// Zusatzinformationen, die erst in Zukunft Berücksichtigung finden.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] FutureElements;

        public string Brand;
        public string Model;
        /// <summary>
        /// Placement of this fixture on the bus; UpdateSlaveModel copies these back after replacing
        /// the model, so the patch survives an update.
        /// </summary>
        public int DMXLine;
        public int StartAdress;
        public int AdressCount;                            //Anzahl belegter Adressen

        public bool ReversePan;
        public bool ReverseTilt;

        /// <summary>
        /// Backing fields of the assignment data, written through the properties below or copied
        /// directly in Clone and UpdateSlaveModel.
        /// </summary>
        private int categoryNo;
        
        private int groupNo;  
       
        private int deviceNo;

        /// <summary>
        /// Packed form category*1000000 + group*10000 + device, kept consistent with the three
        /// parts by every property setter.
        /// </summary>
        private int assiID;
        /// <summary>
        /// Feeds PanTiltRatio; the defaults give 540/270 = 2.0.
        /// </summary>
        public int PanAngle = 540;   //Winkelbereich
        public int TiltAngle = 270;  //Winkelbereich

        /// <summary>
        /// Model identity: Guid.Empty means none assigned yet (see hasValidGUID), and
        /// UpdateSlaveModel only treats two models as the same type when their GUIDs match.
        /// </summary>
        public Guid GUID = Guid.Empty;
        public DateTime TimestampModelCreated; 
        /// <summary>
        /// UpdateSlaveModel replaces a destination model only when the source's value here is
        /// strictly later.
        /// </summary>
        public DateTime TimestampModelLastChange;
        public bool isBuildinModel; //Gibt an, ob es sich um ein eingebautes Modell handelt

        /// <summary>
        /// Sized to StandardProgramCount (20) slots at construction; Clone copies the entries one
        /// by one into the clone's own array.
        /// </summary>
        public string[] StandardProgramScripts = new string[StandardProgramCount];

        /// <summary>
        /// PNG bytes of the model picture; the ModelImage property converts to and from Bitmap,
        /// which is marked XmlIgnore and not written itself.
        /// </summary>
        public byte[] ModelImage_Bytes;

        public List<cFunction> FunctionList;

        /// <summary>
        /// Cache filled by GetMovementIndices on first use; Clone does not copy it, so a clone
        /// rebuilds it from its own FunctionList.
        /// </summary>
        [NonSerialized]
        List<MovementIndices> MovementIndicesList;

        /// <summary>
        /// Starts with an empty FunctionList, Guid.Empty and the change timestamp at now. The
        /// creation timestamp keeps its default until SetCreationTimestamp or GenerateNewGUID runs.
        /// XmlSerializer also calls this constructor and then overwrites these values with the
        /// loaded ones.
        /// </summary>
        public cDMXSlave()
        {
            FunctionList = new List<cFunction>();
            GUID = Guid.Empty;
            SetChangeTimestamp();
        }


        #region FreeAdress

        /// <summary>
        /// Fixed GUID that isFreeAdress compares a model's GUID against; a new Guid is built from
        /// the constant bytes on each read, and Guid equality compares by value.
        /// </summary>
        public static Guid FreeAdressGUID
        {
            get{
                return new Guid(new byte[] { 0xDF, 0x57, 0xAD, 0, 0x9C, 0xCC, 0x42, 0xBB, 0xA4, 0x6C, 0xCC, 0x17, 0x98, 0xA8, 0xA5, 0xFF }); 
            }
        }

        /// <summary>
        /// Gibt an, ob es sich um eine freie Adresse handelt
        /// </summary>
        public bool isFreeAdress
        {
            get { return GUID == FreeAdressGUID; }
        }

        #endregion
        #region UpdateMethod

        /// <summary>
        /// Replaces DestinationModel, through the ref parameter, with a clone of SourceModel when
        /// both share GUID, address count and function count and the source has a later change
        /// timestamp. Returns -1 or -2 for a null destination or source, -3 if incompatible, 0 if
        /// the destination is not older, 1 when updated by Yes or without a prompt, 2 for No, 3 for
        /// Yes to all, and 4 for No to all.
        /// </summary>
        public static int UpdateSlaveModel(ref cDMXSlave DestinationModel, cDMXSlave SourceModel, bool askForUpdate)
        {
            if (DestinationModel == null)
            {
                DebugLog.WriteLogEntry("DestinationModel is null", LogLevel.Error);
                return -1;
            }
            if (SourceModel == null)
            {
                DebugLog.WriteLogEntry("SourceModel is null", LogLevel.Error);
                return -2;
            }

            //Test auf Kompatibiliät der Modelle...
            if (DestinationModel.GUID.CompareTo(SourceModel.GUID) != 0 ||
                DestinationModel.AdressCount != SourceModel.AdressCount ||
                DestinationModel.FunctionList.Count != SourceModel.FunctionList.Count)
            {
                DebugLog.WriteLogEntry("Incompatible Slave Model (Source: " + SourceModel.GUIDString + " Destination: " + DestinationModel.GUIDString + ")", LogLevel.Error);
                return -3;
            }

            // Equal timestamps count as up to date, so running the update twice on the same pair
            // changes nothing the second time.
            if (DestinationModel.TimestampModelLastChange >= SourceModel.TimestampModelLastChange) { return 0; }

            // Without a prompt, or when the dialog returns a value no case matches, the update
            // goes ahead and reports 1.
            int answer = 1;

            //Update des Slaves sollen angefordert werden...
            if (askForUpdate)
            {

                string message = "Es wurde ein neueres Modell in der Modell-Liste gefunden. Soll das veraltete Modell in der Konfigurationsdatei aktualisiert werden?";
                message += "\n";
                message += "\nAltes Modell:";
                message += "\n" + DestinationModel.Brand + " " + DestinationModel.Model;
                message += "\nGUID: " + DestinationModel.GUIDString;
                message += "\nErstellt: " + DestinationModel.TimestampModelCreated_String;
                message += "\nLetzte Änderung: " + DestinationModel.TimestampModelLastChange_String;

                message += "\n";
                message += "\nNeues Modell:";
                message += "\n" + SourceModel.Brand + " " + SourceModel.Model;
                message += "\nGUID: " + SourceModel.GUIDString;
                message += "\nErstellt: " + SourceModel.TimestampModelCreated_String;
                message += "\nLetzte Änderung: " + SourceModel.TimestampModelLastChange_String;

                MessageBoxEx mb = MessageBoxExManager.CreateMessageBox(null);
                mb.Caption = "Slave updaten?";
                mb.Text = message;

                MessageBoxExButton msg_yes = new MessageBoxExButton();
                msg_yes.Text = "Yes";
                msg_yes.Value = "Yes";
                MessageBoxExButton msg_yesToAll = new MessageBoxExButton();
                msg_yesToAll.Text = "Yes to all";
                msg_yesToAll.Value = "YesToAll";
                MessageBoxExButton msg_no = new MessageBoxExButton();
                msg_no.Text = "No";
                msg_no.Value = "No";
                MessageBoxExButton msg_noToAll = new MessageBoxExButton();
                msg_noToAll.Text = "No to all";
                msg_noToAll.Value = "NoToAll";

                mb.AddButton(msg_yes);
                mb.AddButton(msg_yesToAll);
                mb.AddButton(msg_no);
                mb.AddButton(msg_noToAll);

                mb.Icon = MessageBoxExIcon.Question;
                mb.AllowSaveResponse = false;
                string result = mb.Show(); // shows messagebox and returns clicked button value

                switch (result)
                {
                    case "No": return 2;
                    case "NoToAll": return 4;
                    case "Yes": answer = 1; break;
                    case "YesToAll": answer = 3; break;
                }
            }

            //Verwendung findende Zuordnungsdaten merken...
            int assDmxLine = DestinationModel.DMXLine; //Fixture
            // Saved before the replacement because Clone copies these fields from SourceModel,
            // which would otherwise overwrite this fixture's placement and assignment.
            int assStartAdress = DestinationModel.StartAdress; //Fixture
            int assCatNo = DestinationModel.CategoryNo; //Functions
            int assGroupNo = DestinationModel.GroupNo; //Functions
            int assDeviceNo = DestinationModel.DeviceNo; //Functions
            int assID = DestinationModel.assiID; //Global
            bool assRevPan = DestinationModel.ReversePan; //adv Config
            bool assRevTilt = DestinationModel.ReverseTilt; //adv Config

            //Neues Modell zuweisen...
            DestinationModel = SourceModel.Clone();

            //Zugewiesene Zuordnungen wiederherstellen...
            DestinationModel.DMXLine = assDmxLine;
            // Backing fields are written directly, so the assignment ID is restored exactly as
            // saved, without the range checks and recomputation in the CategoryNo/GroupNo/DeviceNo
            // setters; PanAngle, TiltAngle, functions and image come from the source.
            DestinationModel.StartAdress = assStartAdress;
            DestinationModel.categoryNo = assCatNo;
            DestinationModel.groupNo = assGroupNo;
            DestinationModel.deviceNo = assDeviceNo;
            DestinationModel.assiID = assID;
            DestinationModel.ReversePan = assRevPan;
            DestinationModel.ReverseTilt = assRevTilt;

            // The caller's variable now refers to a new object; any other reference to the old
            // destination object still sees the old data.
            return answer;

        }

        #endregion
        #region Clone
        /// <summary>
        /// Builds a separate cDMXSlave: functions are rebuilt through the cFunction copy
        /// constructor and the image bytes go into a new array. MovementIndicesList is left empty,
        /// so the clone computes it afresh.
        /// </summary>
        public cDMXSlave Clone()
        {
            // The constructor stamps TimestampModelLastChange with now; the assignments below
            // overwrite both timestamps with the source's values.
            cDMXSlave clonedDMXSlave = new cDMXSlave();
            clonedDMXSlave.Brand = Brand;
            clonedDMXSlave.Model = Model;
            clonedDMXSlave.DMXLine = DMXLine;
            clonedDMXSlave.StartAdress = StartAdress;
            clonedDMXSlave.AdressCount = AdressCount;

            clonedDMXSlave.categoryNo = categoryNo;
            clonedDMXSlave.groupNo = groupNo;
            clonedDMXSlave.deviceNo = deviceNo;
            clonedDMXSlave.assiID = assiID;
            clonedDMXSlave.PanAngle = PanAngle;
            clonedDMXSlave.TiltAngle = TiltAngle;

            clonedDMXSlave.ReversePan = ReversePan;
            clonedDMXSlave.ReverseTilt = ReverseTilt;

            clonedDMXSlave.GUID = new Guid(GUID.ToByteArray());
            clonedDMXSlave.TimestampModelCreated = TimestampModelCreated;
            clonedDMXSlave.TimestampModelLastChange = TimestampModelLastChange;
            clonedDMXSlave.isBuildinModel = isBuildinModel;

            foreach (cFunction f in FunctionList)
            {
                clonedDMXSlave.FunctionList.Add(new cFunction(f));
            }

            // Copies entry by entry into the clone's own array, created by its constructor.
            for(int i =0; i < StandardProgramScripts.Length; i++)
            {
                clonedDMXSlave.StandardProgramScripts[i] = StandardProgramScripts[i];
            }

            if (ModelImage_Bytes == null)
            {
                clonedDMXSlave.ModelImage_Bytes = null;
            }
            else
            {
                clonedDMXSlave.ModelImage_Bytes = new byte[ModelImage_Bytes.Length];
                ModelImage_Bytes.CopyTo(clonedDMXSlave.ModelImage_Bytes, 0);
            }
            FileUtils.FileHandling.CloneFutureElements(this, clonedDMXSlave);

            return clonedDMXSlave;
        }
        #endregion

        #region Assignementdata methods
        /// <summary>
        /// Accepts 0..99 and silently ignores anything else; each accepted change recomputes assiID
        /// from all three parts, e.g. category 3, group 12, device 45 gives 3120045.
        /// </summary>
        public int CategoryNo
        {
            get { return categoryNo; }
            set
            {
                if (value < 0) { return; }
                if (value > 99) { return; }
                categoryNo = value;
                assiID = categoryNo * 1000000 + groupNo * 10000 + deviceNo;
            }
        }

        /// <summary>
        /// Same 0..99 rule as CategoryNo; the group takes the fifth and sixth digits from the right
        /// of assiID.
        /// </summary>
        public int GroupNo
        {
            get { return groupNo; }
            set
            {
                if (value < 0) { return; }
                if (value > 99) { return; }
                groupNo = value;
                assiID = categoryNo * 1000000 + groupNo * 10000 + deviceNo;
            }
        }

        /// <summary>
        /// Range 0..9999 fills the lowest four digits of assiID.
        /// </summary>
        public int DeviceNo
        {
            get { return deviceNo; }
            set
            {
                if (value < 0) { return; }
                if (value > 9999) { return; }
                deviceNo = value;
                assiID = categoryNo * 1000000 + groupNo * 10000 + deviceNo;
            }
        }

        /// <summary>
        /// Reverse of the packing: 3120045 gives category 3120045/1000000 = 3, group 120045/10000 =
        /// 12, device 45. Values outside 0..99999999 are ignored, and any accepted value splits
        /// into parts within their ranges.
        /// </summary>
        public int AssignementID
        {
            get { return assiID; }
            set
            {
                if (value < 0) { return; }
                if (value > 99999999) { return; }

                assiID = value;
                categoryNo = assiID / 1000000;
                groupNo = (assiID % 1000000) / 10000;
                deviceNo = (assiID % 10000);
            }
        }

        /// <summary>
        /// Setzt die Zuordnungsdaten des Slaves zurück
        /// </summary>
        public void ClearDepencies()
        {
            // Going through the property also zeroes category, group and device.
            AssignementID = 0;
            DMXLine = 0;
            StartAdress = 0;
        }

        /// <summary>
        /// Gibt an, ob dem Slave eine Zuordnung zugewiesen ist
        /// </summary>
        public bool isAssigned
        {
            // Any nonzero packed ID counts, so device 1 in category 0, group 0 already counts as
            // assigned.
            get { return AssignementID != 0; }
        }

        #endregion
        #region GUID-Handling

        /// <summary>
        /// Generiert neue GUID und holt das Erstellungsdatum
        /// </summary>        
        public void GenerateNewGUID()
        {
            // A new identity comes with both timestamps reset to now.
            GUID = Guid.NewGuid();
            SetCreationTimestamp();
            SetChangeTimestamp();

        }

        /// <summary>
        /// Gibt GUID als lesbbaren String in aid Format zurück
        /// </summary>
        public string GUIDString
        {
            // "D" gives the hyphenated 36-character form, upper-cased here for display and log
            // messages.
            get { return GUID.ToString("D").ToUpper(); }
        }

        /// <summary>
        /// Gibt an, ob eine GUID vergeben ist
        /// </summary>
        public bool hasValidGUID
        {
            get { return GUID != Guid.Empty; }
        }

        #endregion
        #region Timestamp-Handling

        /// <summary>
        /// Setzt Erstellungszeit
        /// </summary>        
        public void SetCreationTimestamp()
        {
            // Local time from DateTime.Now; UpdateSlaveModel compares these values directly.
            TimestampModelCreated = DateTime.Now;
        }

        /// <summary>
        /// Setzt Zeitpunkt der letzten änderung
        /// </summary>        
        public void SetChangeTimestamp()
        {
            TimestampModelLastChange = DateTime.Now;
        }

        /// <summary>
        /// Erstellungszeit als String im Format "dd.MM.yyyy HH:mm:ss" 
        /// </summary>        
        public string TimestampModelCreated_String
        {
            get { return TimestampModelCreated.ToString("dd.MM.yyyy HH:mm:ss"); }
        }

        /// <summary>
        /// Zeitpunkt der letzten Änderung als String im Format "dd.MM.yyyy HH:mm:ss" 
        /// </summary>        
        public string TimestampModelLastChange_String
        {
            get { return TimestampModelLastChange.ToString("dd.MM.yyyy HH:mm:ss"); }
        }

        #endregion
        #region SerialisationModelImage
        /// <summary>
        /// die Modellimage kann nicht direkt serialisiert werden, daher Umweg über die Byte*-Repräsentation
        /// </summary>       
        [XmlIgnore]
        public Bitmap ModelImage
        {
            // Each read decodes a new Bitmap from the bytes; with no bytes it returns the built-in
            // placeholder resource instead of null.
            get
            {
                if (ModelImage_Bytes == null)
                {
                    return DMXSlave.Properties.Resources.NoImageAvailable;
                }

                // The stream stays open for the lifetime of the Bitmap, as GDI+ requires.
                MemoryStream ms = new MemoryStream(ModelImage_Bytes);
                return new Bitmap(ms);
            }

            set
            {
                // Null clears the stored image, after which the getter falls back to the
                // placeholder.
                if (value == null)
                {
                    ModelImage_Bytes = null;
                    return;
                }

                using (MemoryStream ms = new MemoryStream())
                {
                    // Stored as PNG whatever the source format, so the bytes written by this
                    // setter are PNG.
                    value.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    ModelImage_Bytes = ms.ToArray();
                }

            }
        }

        #endregion
        #region FunctionHandling

        /// <summary>
        /// Besondere IDs für SpecialFunctions...
        /// </summary>
        public enum enumDMXSlaveFunction
        {
            /// <summary>
            /// These numeric values are what FunctionList types hold; DMXSlaveFunctionNames below
            /// lists its 25 entries in the same order for values 0..24.
            /// </summary>
            Dummy = 0,
            UserDefined = 1,
            Pan8Bit = 2,
            PanFine8Bit = 3,
            Tilt8Bit = 4,
            TiltFine8Bit = 5,
            PanSpeed = 6,
            TiltSpeed = 7,
            PanTiltSpeed = 8,
            Color = 9,
            Gobo = 10,
            Dimmer = 11,
            MasterDimmer = 12,
            Shutter = 13,
            Strobe = 14,
            Iris = 15,
            Focus = 16,
            Prism = 17,
            Zoom = 18,
            Frost = 19,
            /// <summary>
            /// XML keeps reading and writing the text "SpecialFunction" for value 20, though the
            /// code name differs.
            /// </summary>
            [XmlEnum("SpecialFunction")]
            OBSOLETE_SpecialFunction = 20,
            _effect_Selection = 21,
            _effect_Size = 22,
            _effect_Speed = 23,
            _effect_PhaseOffset = 24,
            // read from models last changed before 2019-11-12, which stored pan under this name
            eCircleStepsRight = 25
        };

        /// <summary>
        /// enum zur Zielregelung der Funktion, Raw-Werte sind direkt am Controller überschreibbar...
        /// </summary>
        public enum enumDMXSlaveFunctionNumerType
        {
            /// <summary>
            /// Order matches DMXSlaveFunctionNumerTypeNames; e.g. RawSigned is labelled
            /// "-128..+127", matching GetTextFromValue's value - 128.
            /// </summary>
            Raw = 0,
            RawSigned = 1,
            Percent = 2,
            PercentSigned = 3,
            FixedList = 4
        };

        /// <summary>
        /// enum zur Bestimmung, ob Funktion am der GUI per Default immer ein oder aus ist
        /// </summary>
        public enum enumDMXSlaveFunctionXFadeType
        {
            /// <summary>
            /// Order matches DMXSlaveFunctionXFadeTypeNames: OFF, ON, NEVER.
            /// </summary>
            XFadeDefaultOFF = 0,
            XFadeDefaultON = 1,
            XFadeDisabled = 2
        }

        /// <summary>
        /// Anzahl der SlaveProgram-Creation-Scripts, die in diesem Slave hinterlegt sind
        /// </summary>
        public static int StandardProgramCount => 20;


        /// <summary>
        /// LUT der Namen der SlaveFunctions...
        /// </summary>
        public static string[] DMXSlaveFunctionNames =
        {
            "No Function",
            "Unknown",
            "Pan ",
            "Pan Fine",
            "Tilt",
            "Tilt Fine",
            "Pan Speed",
            "Tilt Speed",
            "Pan/Tilt Speed",
            "Color",
            "Gobo",
            "Dimmer",
            "Master Dimmer",
            "Shutter",
            "Strobe",
            "Iris",
            "Focus",
            "Prism",
            "Zoom",
            "Frost",            
            "~Special-Function",
            "~FX Selection",
            "~FX Size",
            "~FX Speed",
            "~FX PhaseOffset",
        };

        /// <summary>
        /// LUT der Namen der SlaveFunctionNumberTypes...
        /// </summary>
        public static string[] DMXSlaveFunctionNumerTypeNames =
        {
            "0..255",
            "-128..+127",
            "0..100%",
            "-100..+100%",
            "Defined Names"
        };

        /// <summary>
        /// LUT der Namen der SlaveFunctionXFadeTypes...
        /// </summary>
        public static string[] DMXSlaveFunctionXFadeTypeNames =
        {
            "OFF",
            "ON",
            "NEVER"
        };

        /// <summary>
        /// One labelled range of a fixed-list function: bytes Min..Max map to Text, and Value is
        /// the exact byte that GetTextFromValue checks for isExactValue.
        /// </summary>
        [Serializable]
        public class cFixedValues
        {
            public string Text;
            public bool isVariable;
            public byte Value;
            public byte Min;
            public byte Max;
            public BitmapSaveData BitmapSaveData;

            /// <summary>
            /// Zusatzinformationen, die erst in Zukunft Berücksichtigung finden.
            /// </summary>
            [XmlAnyElement]
            public XmlElement[] FutureElements;
        }

        /// <summary>
        /// Holds the FunctionList indices of one pan/tilt channel set; -1 marks a channel the
        /// fixture lacks, and the isXValid properties test for that.
        /// </summary>
        public class MovementIndices
        {
            public bool isPanValid => PanIndex >= 0;
            public bool isTiltValid => TiltIndex >= 0;
            public bool isPanFineValid => PanFineIndex >= 0;
            public bool isTiltFineValid => TiltFineIndex >= 0;

            public int PanIndex = -1;
            public int TiltIndex = -1;
            public int PanFineIndex = -1;
            public int TiltFineIndex = -1;
        }

        /// <summary>
        /// Ermittelt Indizes der Movementfunktionen in FunctionList...
        /// </summary>
        public List<MovementIndices> GetMovementIndices()
        {          
            // Computed once and then reused; changes to FunctionList after the first call are not
            // reflected in the returned list.
            if (MovementIndicesList == null)
            {
                MovementIndicesList = FindMovementIndices();
            }
            return MovementIndicesList;
        }

        /// <summary>
        /// Pairs movement channels by occurrence: the n-th Pan, n-th Tilt, n-th PanFine and n-th
        /// TiltFine form set n. E.g. types [Pan, Tilt, Pan, Tilt] give {Pan 0, Tilt 1} and {Pan 2,
        /// Tilt 3}.
        /// </summary>
        List<MovementIndices> FindMovementIndices()
        {
            var results = new List<MovementIndices>();

            List<int> PanIndices = new List<int>();
            List<int> PanFineIndices = new List<int>();
            List<int> TiltIndices = new List<int>();
            List<int> TiltFineIndices = new List<int>();

            for (int i = 0; i < FunctionList.Count; i++)
            {
                switch(FunctionList[i].Type)
                {
                    case enumDMXSlaveFunction.Pan8Bit:
                        PanIndices.Add(i);
                        break;

                    case enumDMXSlaveFunction.Tilt8Bit:
                        TiltIndices.Add(i);
                        break;

                    case enumDMXSlaveFunction.PanFine8Bit:
                        PanFineIndices.Add(i);
                        break;

                    case enumDMXSlaveFunction.TiltFine8Bit:
                        TiltFineIndices.Add(i);
                        break;

                }
            }

            // PTcnt ends as the largest count among the four channel types.
            int PTcnt = Math.Max(PanIndices.Count, TiltIndices.Count);
            PTcnt = Math.Max(PTcnt, PanFineIndices.Count);
            PTcnt = Math.Max(PTcnt, TiltFineIndices.Count);

            if (PTcnt == 0) { return results; }

            // Every type that occurs must occur exactly PTcnt times; e.g. two Pans and one Tilt
            // return an empty list rather than a partial pairing, while a type missing entirely is
            // allowed.
            if (PanIndices.Count > 0 && PanIndices.Count != PTcnt) { return results; }
            if (TiltIndices.Count > 0 && TiltIndices.Count != PTcnt) { return results; }
            if (PanFineIndices.Count > 0 && PanFineIndices.Count != PTcnt) { return results; }
            if (TiltFineIndices.Count > 0 && TiltFineIndices.Count != PTcnt) { return results; }

            for (int i = 0; i < PTcnt; i++)
            {
                MovementIndices mi = new MovementIndices();

                // After the checks above each list has PTcnt entries or none, so these guards
                // leave -1 only for types the fixture does not have.
                if (i < PanIndices.Count)
                {
                    mi.PanIndex = PanIndices[i];
                }
                
                if (i < TiltIndices.Count)
                {
                    mi.TiltIndex = TiltIndices[i];
                }

                if (i < PanFineIndices.Count)
                {
                    mi.PanFineIndex = PanFineIndices[i];
                }

                if (i < TiltFineIndices.Count)
                {
                    mi.TiltFineIndex = TiltFineIndices[i];
                }

                results.Add(mi);
            }

            return results;
        }

        /// <summary>
        /// Zeigt, ob Slave überhaupt Bewegungsdaten zur Verfügung hat (Pan8/TiltBit)
        /// </summary>
        public bool HasMovement
        {
            get
            {
                // Any single pan, tilt or fine channel is enough; unlike GetMovementIndices no
                // matching counts are required.
                foreach (cFunction f in FunctionList)
                {
                    if (
                        (f.Type == enumDMXSlaveFunction.Pan8Bit) ||
                        (f.Type == enumDMXSlaveFunction.Tilt8Bit) ||
                        (f.Type == enumDMXSlaveFunction.PanFine8Bit) ||
                        (f.Type == enumDMXSlaveFunction.TiltFine8Bit)
                        )
                    {
                        return true;
                    }

                }
                return false;
            }
        }
        /// <summary>
        /// Zeigt, ob Slave Bewegungsdaten für die Panachse zur Verfügung hat (nur Pan8/PanFineBit)
        /// </summary>
        public bool HasPanMovement
        {
            get
            {
                foreach (cFunction f in FunctionList)
                {
                    if ((f.Type == enumDMXSlaveFunction.Pan8Bit) || (f.Type == enumDMXSlaveFunction.PanFine8Bit)) { return true; }
                }
                return false;
            }
        }

        /// <summary>
        /// Zeigt, ob Slave Bewegungsdaten für die Tiltachse zur Verfügung hat (nur Tilt8/TiltFineBit)
        /// </summary>
        public bool HasTiltMovement
        {
            get
            {
                foreach (cFunction f in FunctionList)
                {
                    if ((f.Type == enumDMXSlaveFunction.Tilt8Bit) || (f.Type == enumDMXSlaveFunction.TiltFine8Bit)) { return true; }
                }
                return false;

            }
        }

        /// <summary>
        /// Prüft die FunctionList des Slaves auf Funktionen des angegebenen Typs
        /// </summary>
        /// <param name="FunctionType">Funktionstyp als enumDMXSlaveFunction</param>
        /// <returns>Anzahl der gefundenen Funktionen</returns>
        public int HasFunctionOfType(enumDMXSlaveFunction FunctionType)
        {
            // Returns a count, not a bool: 0 means none, 2 means the type appears twice.
            int n = 0;
            for (int i = 0; i < FunctionList.Count; i++)
            {
                if (FunctionList[i].Type == FunctionType) { n++; }
            }
            return n;
        }

        /// <summary>
        /// Verhältnis des Pan-Winkelbereichs zum Tilt-Winkelbereich
        /// </summary>
        public double PanTiltRatio
        {
            get
            {
                // The defaults give 540/270 = 2.0; a zero TiltAngle returns 1 instead of dividing
                // by zero.
                if (TiltAngle != 0) { return (double)PanAngle / (double)TiltAngle; }
                return 1;
            }
        }

        #endregion
        #region FunctionHandlingWraperMethods
        
        /// <summary>
        /// Gibt für funktionsindex FunktionsTyp zurück
        /// </summary>
        /// <param name="functionIndex">0-Basierender Funktionsindex</param>
        public enumDMXSlaveFunction GetFunctionType(int functionIndex)
        {
            // The index is not checked here; an out-of-range index throws
            // ArgumentOutOfRangeException from the list indexer, as in the two wrappers below.
            return FunctionList[functionIndex].Type;
        }

        public enumDMXSlaveFunctionXFadeType GetFunctionXFadeType(int functionIndex)
        {
            return FunctionList[functionIndex].XFadeType;
        }

        public bool isMasterDimmerFunction(int functionIndex)
        {
            return (FunctionList[functionIndex].Type == enumDMXSlaveFunction.MasterDimmer);
        }


        #endregion
    }
}
