/*
 * Describes one DMX channel function of a fixture model and turns a raw channel byte into display
 * text, a normalized number or an icon. cFunction holds the function's type and number format. For
 * fixed lists it also holds labelled value ranges with optional bitmaps. GetTextFromValue and
 * GetBitmapSaveDataFromValue both pick the first fixed-list entry whose Min..Max range contains
 * the byte; percent formats go through GetNormalizedValue instead. The copy constructor builds new
 * list entries and calls Clone on every bitmap. GetFunctionDefaultBitmapSaveData maps a function
 * type to a named resource icon.
 */
using BitmapBuilder;
using evreVo;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace DMX_Slave
{
    public partial class cDMXSlave
    {
        /// <summary>
        /// One channel function of a fixture model, serialized through its public fields; unknown
        /// XML elements land in FutureElements, so they are written back when the model is saved
        /// again.
        /// </summary>
        [DebuggerDisplay("{Name}")]
        [Serializable]
        public class cFunction
        {
            /// <summary>
            /// An empty name or one starting with '!' makes isVisibleFunction return false.
            /// </summary>
            public string Name;
            public enumDMXSlaveFunction Type;
            /// <summary>
            /// Chooses how GetTextFromValue renders a channel byte and whether FixedValueList is
            /// consulted at all.
            /// </summary>
            public enumDMXSlaveFunctionNumerType NumberType;
            public int ZeroValue;
            public enumDMXSlaveFunctionXFadeType XFadeType;
            /// <summary>
            /// Only read when NumberType is FixedList; ranges are searched in list order, so where
            /// entries overlap the earlier one wins.
            /// </summary>
            public List<cFixedValues> FixedValueList;
            public BitmapSaveData BitmapSaveData; //Zusatzdaten für Bitmaps, braucht die Funktion, um am Bedienpanel auch ikonographisch kodiert zu sein...

            /// <summary>
            /// Zusatzinformationen, die erst in Zukunft Berücksichtigung finden.
            /// </summary>
            [XmlAnyElement]
            public XmlElement[] FutureElements;

            /// <summary>
            /// Parameterless constructor as required by XmlSerializer; Name and BitmapSaveData stay
            /// null until set or deserialized.
            /// </summary>
            public cFunction()
            {
                FixedValueList = new List<cFixedValues>(); //sonst bekommmt man später einen Nullref auf FixedValueList (weil niemand Adden kann)
            }

            /// <summary>
            /// Prüft, ob es sich dabei um eine verwendbare Funktion (in UI und für ProgramExecution) handelt
            /// </summary>
            public bool isVisibleFunction
            {
                // Name.Length is tested first and && short-circuits, so an empty name returns
                // false instead of throwing on Name[0]; e.g. "!Reserved" also gives false.
                get
                {                    
                    var result = (Name.Length > 0);                                              //Name darf nicht mit ! beginnen (Platzhalterkonvention)
                    result =  result && (Name[0] != '!');
                    result = result && (Type != enumDMXSlaveFunction.Dummy);                     //Type darf nicht Dummy sein....
                    return result;
                }
            }

           /// <summary>
           /// Scalar fields are copied by value and bitmaps through Clone. A null FixedValueList in
           /// the source stays null here, unlike the parameterless constructor, which always
           /// creates an empty list.
           /// </summary>
           public cFunction(cFunction source)
            {
                Name = source.Name;
                Type = source.Type;
                NumberType = source.NumberType;
                ZeroValue = source.ZeroValue;
                XFadeType = source.XFadeType;

                if (source.BitmapSaveData == null)
                {
                    BitmapSaveData = null;
                }
                else
                {
                    BitmapSaveData = source.BitmapSaveData.Clone();
                }

                if (source.FixedValueList != null)
                {
                    FixedValueList = new List<cFixedValues>();

                    for (int FVLIndex = 0; FVLIndex < source.FixedValueList.Count; FVLIndex++)
                    {
                        // Each entry is rebuilt field by field rather than shared, so editing the
                        // copy's ranges or labels leaves the source model untouched.
                        var CopyFixedValue = new cFixedValues
                        {
                            Text = source.FixedValueList[FVLIndex].Text
                        };
                        CopyFixedValue.isVariable = source.FixedValueList[FVLIndex].isVariable;
                        CopyFixedValue.Value = source.FixedValueList[FVLIndex].Value;
                        CopyFixedValue.Min = source.FixedValueList[FVLIndex].Min;
                        CopyFixedValue.Max = source.FixedValueList[FVLIndex].Max;

                        if (source.FixedValueList[FVLIndex].BitmapSaveData == null)
                        {
                            CopyFixedValue.BitmapSaveData = null;
                        }
                        else
                        {
                            CopyFixedValue.BitmapSaveData = source.FixedValueList[FVLIndex].BitmapSaveData.Clone();
                        }

                        // Carries the entry's unknown XML elements over, so they are still written
                        // when the copy is saved.
                        FileUtils.FileHandling.CloneFutureElements(source.FixedValueList[FVLIndex], CopyFixedValue);
                        FixedValueList.Add(CopyFixedValue);
                    }

                }
                else
                {
                    FixedValueList = null;
                }

                // Same for the function's own FutureElements.
                FileUtils.FileHandling.CloneFutureElements(source, this);
            }


            /// <summary>
            /// Wandelt DMX-Adresswert in Klartext zurück
            /// </summary>
            /// <param name="value">DMX-Adresswert</param>
            /// <param name="isNonVariableFixedList">gibt an, ob es sich um einen variable fixe Liste handelt, Wert ist nur interessant, wenn es sich um eine fix Liste handelt!</param>
            public string GetTextFromValue(byte value, out bool isNonVariableFixedList, out bool isExactValue)
            {
                // Stays empty when no fixed-list range covers the value, or when NumberType
                // matches no case below.
                string result = string.Empty;

                // These defaults are what callers see when no fixed-list entry matches or the type
                // is not FixedList: not flagged non-variable, and exact.
                isNonVariableFixedList = false;
                isExactValue = true;


                switch (NumberType)
                {
                    case enumDMXSlaveFunctionNumerType.FixedList:
                        // First entry with Min <= value <= Max wins; e.g. entries 0..9 "Open" and
                        // 10..19 "Red" with Value 15 map byte 12 to "Red" with isExactValue false.
                        for (int iFValues = 0; iFValues < FixedValueList.Count; iFValues++)
                        {
                            byte Min = FixedValueList[iFValues].Min;
                            byte Max = FixedValueList[iFValues].Max;
                            byte Value = FixedValueList[iFValues].Value;
                            string Text = FixedValueList[iFValues].Text;
                            if ((Min <= value) && (Max >= value))
                            {
                                isNonVariableFixedList = (!FixedValueList[iFValues].isVariable); //isVariable wird umgedreht zu isNonVariable...                                    
                                isExactValue = (Value == value);
                                result = Text;
                                // Leaves only the for loop; the switch ends at the following
                                // break.
                                break;
                            }
                        }

                        break;

                    case enumDMXSlaveFunctionNumerType.Percent:
                    case enumDMXSlaveFunctionNumerType.PercentSigned:
                        // Example: 128 gives 0.5, shown as "50.0 %" (decimal separator per current
                        // culture); with PercentSigned 128 gives "0.0 %" and 0 gives "-100.0 %".
                        result = (GetNormalizedValue(value, NumberType) * 100).ToString("F1") + " %";
                        break;

                    case enumDMXSlaveFunctionNumerType.Raw:
                        result = value.ToString();
                        break;

                    case enumDMXSlaveFunctionNumerType.RawSigned:
                        // Shifts the byte so 0 gives -128, 128 gives 0 and 255 gives 127, matching
                        // the "-128..+127" label.
                        result = (value - 128).ToString();
                        break;

                }

                return result;
            }

            /// <summary>
            /// Wandelt DMX-Adresswert in Klartext zurück
            /// </summary>
            /// <param name="value">DMX-Adresswert</param>
            public string GetTextFromValue(byte value)
            {
                // Convenience overload that discards both out flags.
                return GetTextFromValue(value, out _, out _);
            }

            /// <summary>
            /// Divides by 256, so 255 yields 0.99609…, which the thresholds below snap to exactly
            /// 1.0. Only the two percent types are accepted; any other number type throws.
            /// </summary>
            public static double GetNormalizedValue(byte value, enumDMXSlaveFunctionNumerType numberType)
            {
                double result = value / 256.0;

                switch (numberType)
                {
                    case enumDMXSlaveFunctionNumerType.Percent:
                        // 255 gives 0.99609 > 0.996 and becomes 1.0; 254 gives 0.99219 and stays.
                        if (result > 0.996)
                        {
                            result = 1.0;
                        }
                        return result;


                    case enumDMXSlaveFunctionNumerType.PercentSigned:
                        // Maps 0..255 onto -1..+1: 0 gives -1.0, 128 gives 0.0, 255 gives 0.99219,
                        // which exceeds 0.992 and becomes 1.0.
                        result = result * 2.0 - 1.0;
                        if (result > 0.992)
                        {
                            result = 1.0;
                        }
                        return result;

                    default:
                        // Raw, RawSigned and FixedList reach this branch, so callers must pass
                        // only the percent types.
                        throw new Exception("Unsupported FunctionNumberType!");
                }

            }

            /// <summary>
            /// Gibt die der Adressewert zugeordneten BitmapSaveData zurück
            /// </summary>
            /// <param name="value">DMX-Adresswert</param>
            public BitmapSaveData GetBitmapSaveDataFromValue(byte value)
            {

                // Only fixed lists carry per-value bitmaps; other number types give null. Matching
                // follows GetTextFromValue's first-range-wins rule, and the entry's own
                // BitmapSaveData is returned, which may be null.
                if (NumberType == enumDMXSlaveFunctionNumerType.FixedList)
                {
                    for (int iFValues = 0; iFValues < FixedValueList.Count; iFValues++)
                    {
                        byte Min = FixedValueList[iFValues].Min;
                        byte Max = FixedValueList[iFValues].Max;
                        if ((Min <= value) && (Max >= value))
                        {
                            return FixedValueList[iFValues].BitmapSaveData;
                        }
                    }
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// Gibt die Default-Bitmap-Daten zum jeweiligen Funktionstyp zurück
        /// </summary>
        public static BitmapSaveData GetFunctionDefaultBitmapSaveData(enumDMXSlaveFunction func)
        {
            // Returns a new BitmapSaveData on every call, naming a resource image; Dummy,
            // OBSOLETE_SpecialFunction and any value not listed, such as eCircleStepsRight, give
            // null.
            switch (func)
            {
                case enumDMXSlaveFunction.Dummy:
                    return null;
                case enumDMXSlaveFunction.UserDefined:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_UNKNOWN" };
                case enumDMXSlaveFunction.Pan8Bit:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_PAN" };
                case enumDMXSlaveFunction.PanFine8Bit:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_PAN_FINE" };
                case enumDMXSlaveFunction.Tilt8Bit:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_TILT" };
                case enumDMXSlaveFunction.TiltFine8Bit:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_TILT_FINE" };
                case enumDMXSlaveFunction.PanSpeed:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_PAN_SPEED" };
                case enumDMXSlaveFunction.TiltSpeed:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_TILT_SPEED" };
                case enumDMXSlaveFunction.PanTiltSpeed:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_PAN_TILT_SPEED" };
                case enumDMXSlaveFunction.Color:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_COLOR" };
                case enumDMXSlaveFunction.Gobo:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_GOBO" };
                case enumDMXSlaveFunction.Dimmer:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_DIMMER" };
                case enumDMXSlaveFunction.MasterDimmer:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_MASTER_DIMMER" };
                case enumDMXSlaveFunction.Shutter:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_SHUTTER" };
                case enumDMXSlaveFunction.Strobe:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_STROBE" };
                case enumDMXSlaveFunction.Iris:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_IRIS" };
                case enumDMXSlaveFunction.Focus:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_FOCUS" };
                case enumDMXSlaveFunction.Prism:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_PRISM" };
                case enumDMXSlaveFunction.Zoom:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_ZOOM" };
                case enumDMXSlaveFunction.Frost:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_FROST" };
                case enumDMXSlaveFunction.OBSOLETE_SpecialFunction:
                    return null;
                case enumDMXSlaveFunction._effect_Selection:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_FX_TYPE" };
                case enumDMXSlaveFunction._effect_Size:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_FX_SIZE" };
                case enumDMXSlaveFunction._effect_Speed:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_FX_SPEED" };
                case enumDMXSlaveFunction._effect_PhaseOffset:
                    return new BitmapSaveData() { ResourceImageName = "FUNC_FX_OFFSET" };
                default:
                    return null;
            }
        }
    }
}
