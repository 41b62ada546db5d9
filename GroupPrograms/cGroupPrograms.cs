/*
 * Builds, repairs, copies and converts the programs kept for one DMX fixture group. cGroupPrograms
 * holds PGM, a list of cProgram indexed by slot number. Each program holds cStep entries, each
 * step holds cDevice entries, and each device holds Function and VirtualFunction lists of
 * cDefinedByteValue (value, text, active flag, crossfade flag). InitStandardGroupPrograms fills
 * fixed slots: it creates an all-inactive program through GenerateNewProgram and AddNewStep, tries
 * to import the fixture's standard script text into it, and falls back to generated values.
 * CheckGroupPrograms brings loaded programs back in line with the fixture's current device and
 * function counts and logs what it changed. ExportToString and ImportFromString turn a single
 * program into a line-based text format and back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using DMX_Slave;
using System.Xml.Schema;
using Triggers;
using evreVo;
using FileUtils;
using System.Text.RegularExpressions;
using EffectData;
using ImportExportGeneric;

namespace GroupPrograms
{
    using Helpers = ImportExportGeneric.Helpers;
    /// <summary>
    /// Root of the serialised program set for one group. The static search strings must be set
    /// through the two-parameter constructor before the parameterless constructor runs, because
    /// Clone and XML deserialisation both use the parameterless one.
    /// </summary>
    [Serializable()]
    public class cGroupPrograms
    {
        /// <summary>
        /// XmlSerializer puts any XML elements it does not recognise into this array and writes
        /// them back on save. Clone copies them through FileHandling.CloneFutureElements.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] FutureElements = null;

        /// <summary>
        /// The position in this list is the program number, so fixed slots (0 to 6, the scripted
        /// range, 19 and 20) keep their meaning. Gaps are padded with empty cProgram objects that
        /// have no steps.
        /// </summary>
        public List<cProgram> PGM = new List<cProgram>();
        /// <summary>
        /// Records the device count given to the last InitManualGroupProgram or
        /// InitStandardGroupPrograms call. Clone copies it.
        /// </summary>
        private int ProgrammedDeviceCount;

        /// <summary>
        /// CheckGroupPrograms calls this to get readable category, group and program names for its
        /// log text. It passes -1 as PgmIndex when it only needs the category and group names.
        /// </summary>
        public delegate void GetCategoryGroupProgramTextDelegate(int CategoryIndex, int GroupIndex, int PgmIndex, out string CategoryName, out string GroupName, out string ProgramName);

        /// <summary>
        /// Static, so one array is shared by every instance. Only the two-parameter constructor
        /// fills it. SetValueFromText compares a fixed-list function's value texts against these
        /// strings to find the "open" value used by the All ON, Alternate, Chase and S-&gt;L
        /// programs.
        /// </summary>
        private static string[] OpenSearchStrings;
        /// <summary>
        /// Static and shared like OpenSearchStrings. It is filled at the same time, and the
        /// parameterless constructor checks that it has been set.
        /// </summary>
        private static string[] CloseSearchStrings;

        /// <summary>
        /// Name given to a built-in slot whose script is missing or fails to import and which has
        /// no generated fallback. The slot keeps its one inactive step, so indices after it stay
        /// valid.
        /// </summary>
        public const string EMPTY_BUILDIN_PGM_NAME = "<Reserved>";


        /// <summary>
        /// Used by XmlSerializer and by Clone. It throws unless the two-parameter constructor has
        /// already set both static search-string arrays at least once in the process.
        /// </summary>
        public cGroupPrograms()
        {
            if (OpenSearchStrings == null || CloseSearchStrings == null)
                throw new Exception("cGroupPrograms muss zuerst mit OpenSearchStrings und CloseSearchStrings initialisiert werden. Konstruktor mit Parametern verwenden...!");
        }


        /// <summary>
        /// Copies both arrays, so later changes to the caller's arrays do not affect lookups. Every
        /// call replaces the static arrays for all instances. A null argument throws when .Length
        /// is read.
        /// </summary>
        public cGroupPrograms(string[] openSearchStrings, string[] closeSearchStrings)
        {
            OpenSearchStrings = new string[openSearchStrings.Length];
            openSearchStrings.CopyTo(OpenSearchStrings, 0);
            CloseSearchStrings = new string[closeSearchStrings.Length];
            closeSearchStrings.CopyTo(CloseSearchStrings, 0);
        }


        /// <summary>
        /// Deep copy. Each program is cloned through cProgram.Clone, so editing the copy leaves
        /// this instance unchanged. The new instance comes from the parameterless constructor, so
        /// the static search strings must already be set.
        /// </summary>
        public cGroupPrograms Clone()
        {
            cGroupPrograms ret = new cGroupPrograms();
            for (int i = 0; i < PGM.Count; i++)
                ret.PGM.Add(PGM[i].Clone());
            ret.ProgrammedDeviceCount = ProgrammedDeviceCount;

            FileHandling.CloneFutureElements(this, ret);

            return ret;
        }


        /// <summary>
        /// Slot 0. Only the single step of inactive values that GenerateNewProgram creates, marked
        /// as built-in. No script is read for this slot.
        /// </summary>
        private void _GenerateManual(cDMXSlave slave, int DeviceCount)
        {
            int pgmNr = 0;

            string pgmName = "ManualControl";
            GenerateNewProgram(slave, DeviceCount, pgmNr, pgmName, false, true);
        }


        /// <summary>
        /// Slot 1. First tries the fixture's standard script. Scripts are indexed from slot 1, so
        /// slot n reads StandardProgramScripts[n - 1]; for example slot 1 reads entry 0.
        /// ImportFromString returns 0 only on success.
        /// </summary>
        private void _GenerateAllOFF(cDMXSlave slave, int DeviceCount)
        {
            int pgmNr = 1;
            int stepNr = 0;

            string pgmName = "All OFF";
            GenerateNewProgram(slave, DeviceCount, pgmNr, pgmName, false, true);

            // Import is called with GenerateNewSteps true. It rebuilds the step list from the
            // script, using a cleared copy of the step GenerateNewProgram just created as the
            // template.
            bool ImportOk = false;
            if (pgmNr < slave.StandardProgramScripts.Length)
                if (PGM[pgmNr].ImportFromString(slave.StandardProgramScripts[pgmNr - 1], slave, true, false, true) == 0)
                    ImportOk = true;

            // Fallback: in step 0, every function of every device is set to the fixture's
            // ZeroValue. SetProgramValue activates each value and allows crossfade unless the
            // function disables it.
            if (!ImportOk)
            {
                for (int devNr = 0; devNr < PGM[pgmNr].Step[stepNr].Device.Count; devNr++)
                {
                    for (int funcNr = 0; funcNr < slave.FunctionList.Count; funcNr++)
                    {
                        SetProgramValue(slave, pgmNr, stepNr, devNr, funcNr, (byte)slave.FunctionList[funcNr].ZeroValue, true);
                    }
                }
            }
        }


        /// <summary>
        /// Slot 2. Fallback sets only Color, Dimmer, Shutter and MasterDimmer functions to their
        /// "open" value in step 0. Every other function stays inactive, so a running program leaves
        /// those channels alone.
        /// </summary>
        private void _GenerateAllON(cDMXSlave slave, int DeviceCount)
        {
            int pgmNr = 2;
            int stepNr = 0;

            string pgmName = "All ON";
            GenerateNewProgram(slave, DeviceCount, pgmNr, pgmName, false, true);

            bool ImportOk = false;
            if (pgmNr < slave.StandardProgramScripts.Length)
                if (PGM[pgmNr].ImportFromString(slave.StandardProgramScripts[pgmNr - 1], slave, true, false, true) == 0)
                    ImportOk = true;

            if (!ImportOk)
            {
                for (int devNr = 0; devNr < PGM[pgmNr].Step[stepNr].Device.Count; devNr++)
                {
                    for (int funcNr = 0; funcNr < slave.FunctionList.Count; funcNr++)
                    {
                        switch (slave.FunctionList[funcNr].Type)
                        {
                            case cDMXSlave.enumDMXSlaveFunction.Color:
                            case cDMXSlave.enumDMXSlaveFunction.Dimmer:
                            case cDMXSlave.enumDMXSlaveFunction.Shutter:
                            case cDMXSlave.enumDMXSlaveFunction.MasterDimmer:
                                // For a fixed-list function this is the first list entry whose
                                // text matches an OpenSearchStrings entry, or 0 if none matches.
                                // For any other function it is 255.
                                cDefinedByteValue Value1 = SetValueFromText(slave.FunctionList[funcNr], OpenSearchStrings, 255);
                                SetProgramValue(slave, pgmNr, stepNr, devNr, funcNr, Value1.Value, true);
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Slot 3. There is no generated fallback: without a working script the slot is only
        /// renamed to the reserved placeholder and keeps its one inactive step.
        /// </summary>
        private void _GenerateLampOFF(cDMXSlave slave, int DeviceCount)
        {
            int pgmNr = 3;

            string pgmName = "LAMP OFF";
            GenerateNewProgram(slave, DeviceCount, pgmNr, pgmName, false, true);

            bool ImportOk = false;
            if (pgmNr < slave.StandardProgramScripts.Length)
                if (PGM[pgmNr].ImportFromString(slave.StandardProgramScripts[pgmNr - 1], slave, true, false, true) == 0)
                    ImportOk = true;

            if (!ImportOk)
            {
                PGM[pgmNr].Name = EMPTY_BUILDIN_PGM_NAME;
            }
        }


        /// <summary>
        /// Slot 4. Same pattern as the LAMP OFF slot: script or reserved placeholder, with no
        /// generated values.
        /// </summary>
        private void _GenerateLampON(cDMXSlave slave, int DeviceCount)
        {
            int pgmNr = 4;

            string pgmName = "LAMP ON";
            GenerateNewProgram(slave, DeviceCount, pgmNr, pgmName, false, true);

            bool ImportOk = false;
            if (pgmNr < slave.StandardProgramScripts.Length)
                if (PGM[pgmNr].ImportFromString(slave.StandardProgramScripts[pgmNr - 1], slave, true, false, true) == 0)
                    ImportOk = true;

            if (!ImportOk)
            {
                PGM[pgmNr].Name = EMPTY_BUILDIN_PGM_NAME;
            }
        }


        /// <summary>
        /// Slot 5. Same pattern: script import or reserved placeholder.
        /// </summary>
        private void _GenerateReset(cDMXSlave slave, int DeviceCount)
        {
            int pgmNr = 5;

            string pgmName = "RESET";
            GenerateNewProgram(slave, DeviceCount, pgmNr, pgmName, false, true);

            bool ImportOk = false;
            if (pgmNr < slave.StandardProgramScripts.Length)
                if (PGM[pgmNr].ImportFromString(slave.StandardProgramScripts[pgmNr - 1], slave, true, false, true) == 0)
                    ImportOk = true;

            if (!ImportOk)
            {
                PGM[pgmNr].Name = EMPTY_BUILDIN_PGM_NAME;
            }
        }


        /// <summary>
        /// Slot 6 with 9 steps. Step 0 sets up the channels and steps 1 to 8 form a rotating
        /// pattern in which each device, or each light unit of a device, is switched on in some
        /// steps. isActiveStepForSoundToLight decides which steps those are. The pattern is built
        /// only when the script import fails.
        /// </summary>
        private void _GenerateSoundToLight(cDMXSlave slave, int DeviceCount)
        {
            int pgmNr = 6;
            int pgmSteps = 9;

            string pgmName = "S->L";
            GenerateNewProgram(slave, DeviceCount, pgmNr, pgmName, false, true);

            bool ImportOk = false;
            if (pgmNr < slave.StandardProgramScripts.Length)
                if (PGM[pgmNr].ImportFromString(slave.StandardProgramScripts[pgmNr - 1], slave, true, false, true) == 0)
                    ImportOk = true;

            if (!ImportOk)
            {
                // The returned int is treated as a count of functions of that type per device, so
                // 0 means the type is absent.
                int FixedRGBCount = slave.HasFunctionOfType(cDMXSlave.enumDMXSlaveFunction.Dimmer);
                int FixedWCount = slave.HasFunctionOfType(cDMXSlave.enumDMXSlaveFunction.Shutter);
                int f;
                // f is the number of separately chased light units per device: the Dimmer count
                // when Dimmer functions exist, otherwise the Shutter count. For example, 3 Dimmer
                // and 1 Shutter give f = 3, and 0 Dimmer and 2 Shutter give f = 2.
                if (FixedWCount > 0)
                {
                    if (FixedRGBCount > 0)
                        f = FixedRGBCount;
                    else
                        f = FixedWCount;
                }
                else
                    f = FixedRGBCount;

                bool UseFixedRGB = FixedRGBCount > 0;
                bool UseFixedW = FixedWCount > 0;
                bool UseAnyFixed = UseFixedW || UseFixedRGB;

                int DimmerOffCount = slave.HasFunctionOfType(cDMXSlave.enumDMXSlaveFunction.MasterDimmer);

                // A fixture with none of Dimmer, Shutter or MasterDimmer cannot carry this
                // pattern, so the slot becomes reserved instead.
                if(UseFixedRGB || UseFixedW || DimmerOffCount>0)
                {

                    int stepNr = 0;
                    for (int devNr = 0; devNr < DeviceCount; devNr++)
                    {
                        for (int funcNr = 0; funcNr < slave.FunctionList.Count; funcNr++)
                        {
                            // Step 0 gets every function's ZeroValue but with DefineValue false.
                            // The value and text are stored while the entry stays inactive, unless
                            // a later branch activates it.
                            SetProgramValue(slave, pgmNr, stepNr, devNr, funcNr, (byte)slave.FunctionList[funcNr].ZeroValue, true, false);
                        }
                    }

                    // AddNewStep without a device count copies the device count of the last step.
                    // Each new step starts with all values inactive, and only the active positions
                    // chosen below are set.
                    for (stepNr = 1; stepNr < pgmSteps; stepNr++)
                    {
                        int StepTemp = AddNewStep(slave, pgmNr);

                        for (int devNr = 0; devNr < DeviceCount; devNr++)
                        {
                            int LightDeviceNr = 0;
                            for (int funcNr = 0; funcNr < slave.FunctionList.Count; funcNr++)
                            {
                                // Fixed Dimmer or Shutter together with a MasterDimmer: the fixed
                                // channels are opened once in step 0 (the stepNr argument here is
                                // 0), and the MasterDimmer alone pulses each whole device.
                                if (UseAnyFixed && DimmerOffCount > 0)
                                {
                                    if (slave.FunctionList[funcNr].Type == cDMXSlave.enumDMXSlaveFunction.Dimmer ||
                                        slave.FunctionList[funcNr].Type == cDMXSlave.enumDMXSlaveFunction.Shutter)
                                    {
                                        SetProgramValue(slave, pgmNr, 0, devNr, funcNr, SetValueFromText(slave.FunctionList[funcNr], OpenSearchStrings, 255).Value, true);
                                    }

                                    if (slave.FunctionList[funcNr].Type == cDMXSlave.enumDMXSlaveFunction.MasterDimmer)
                                    {
                                        if (isActiveStepForSoundToLight(stepNr, pgmSteps, devNr, DeviceCount))
                                        {
                                            SetProgramValue(slave, pgmNr, stepNr, devNr, funcNr, SetValueFromText(slave.FunctionList[funcNr], OpenSearchStrings, 255).Value, true);
                                        }
                                    }
                                }
                                else if (UseAnyFixed && DimmerOffCount == 0)
                                {

                                    // With both types present, Shutter is opened in step 0 and
                                    // only the Dimmer functions are chased. Light unit devNr * f +
                                    // LightDeviceNr is tested out of DeviceCount * f units; for
                                    // example device 1, second dimmer, f = 3 gives unit 4.
                                    if (UseFixedRGB && UseFixedW)
                                    {
                                        if (slave.FunctionList[funcNr].Type == cDMXSlave.enumDMXSlaveFunction.Shutter)
                                        {
                                            SetProgramValue(slave, pgmNr, 0, devNr, funcNr, SetValueFromText(slave.FunctionList[funcNr], OpenSearchStrings, 255).Value, true);
                                        }
                                        if (slave.FunctionList[funcNr].Type == cDMXSlave.enumDMXSlaveFunction.Dimmer)
                                        {
                                            if (isActiveStepForSoundToLight(stepNr, pgmSteps, devNr * f + LightDeviceNr, DeviceCount * f))
                                            {
                                                SetProgramValue(slave, pgmNr, stepNr, devNr, funcNr, SetValueFromText(slave.FunctionList[funcNr], OpenSearchStrings, 255).Value, true);
                                            }
                                            LightDeviceNr++;
                                        }
                                    }
                                    else
                                    {
                                        // With only one of the two types present, each function of
                                        // that type is a light unit and is chased the same way.
                                        if (slave.FunctionList[funcNr].Type == cDMXSlave.enumDMXSlaveFunction.Dimmer || slave.FunctionList[funcNr].Type == cDMXSlave.enumDMXSlaveFunction.Shutter)
                                        {
                                            if (isActiveStepForSoundToLight(stepNr, pgmSteps, devNr * f + LightDeviceNr, DeviceCount * f))
                                            {
                                                SetProgramValue(slave, pgmNr, stepNr, devNr, funcNr, SetValueFromText(slave.FunctionList[funcNr], OpenSearchStrings, 255).Value, true);
                                            }
                                            LightDeviceNr++;
                                        }
                                    }
                                }
                                else if (!UseAnyFixed && DimmerOffCount > 0)
                                {
                                    if (slave.FunctionList[funcNr].Type == cDMXSlave.enumDMXSlaveFunction.MasterDimmer)
                                    {
                                        if (isActiveStepForSoundToLight(stepNr, pgmSteps, devNr, DeviceCount))
                                        {
                                            SetProgramValue(slave, pgmNr, stepNr, devNr, funcNr, SetValueFromText(slave.FunctionList[funcNr], OpenSearchStrings, 255).Value, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    PGM[pgmNr].Name = EMPTY_BUILDIN_PGM_NAME;
                }
            }
        }


        /// <summary>
        /// Decides whether unit DeviceNo is lit in step StepNo of the S-&gt;L program. It computes
        /// i1 = StepNo - 1 and i2 = StepCount - 1 and returns i1 % DeviceCount == DeviceNo % i2.
        /// Example with StepCount 9 and DeviceCount 4: i2 = 8, and unit 2 gives 2 % 8 = 2; step 3
        /// gives i1 = 2 and 2 % 4 = 2, so it is lit, and step 7 gives 6 % 4 = 2, also lit. A
        /// DeviceCount of 0 raises DivideByZeroException.
        /// </summary>
        private bool isActiveStepForSoundToLight(int StepNo, int StepCount, int DeviceNo, int DeviceCount)
        {
            // Step 0 is the setup step, so at least one further step is needed.
            if (StepCount < 2)
                throw new Exception("StepCount ist < 2, es müssen aber mindestens 2 Schritte vorhanden sein. 1 Schritt als S->L Initialisierung und min. 1 Schritt für Audio Signal...!");

            // Step 0 is reserved for setup and must not be tested here.
            if (StepNo <= 0)
                throw new Exception("StepNo ist 0, dies ist aber der S->L Initialisierungsschritt. StepNo muss hier > 0 sein...!");

            if (StepNo >= StepCount)
                throw new Exception("StepNo ist >= StepCount...!");

            int i1 = StepNo - 1;
            int i2 = StepCount - 1;

            return i1 % DeviceCount == DeviceNo % i2;
        }


        /// <summary>
        /// Slot 19, two steps. Step 0 opens the lighting functions on even device indices and step
        /// 1 on odd ones. With 5 devices, step 0 lights devices 0, 2 and 4, and step 1 lights 1 and
        /// 3.
        /// </summary>
        private void _GenerateAlternate(cDMXSlave slave, int DeviceCount)
        {
            int pgmNr = 19;
            int stepNr = 0;

            string pgmName = "Alternate";
            GenerateNewProgram(slave, DeviceCount, pgmNr, pgmName, false, true);

            bool ImportOk = false;
            if (pgmNr < slave.StandardProgramScripts.Length)
                if (PGM[pgmNr].ImportFromString(slave.StandardProgramScripts[pgmNr - 1], slave, true, false, true) == 0)
                    ImportOk = true;

            if (!ImportOk)
            {
                for (int devNr = 0; devNr < PGM[pgmNr].Step[stepNr].Device.Count; devNr += 2)
                {
                    for (int funcNr = 0; funcNr < slave.FunctionList.Count; funcNr++)
                    {
                        switch (slave.FunctionList[funcNr].Type)
                        {
                            case cDMXSlave.enumDMXSlaveFunction.Color:
                            case cDMXSlave.enumDMXSlaveFunction.Dimmer:
                            case cDMXSlave.enumDMXSlaveFunction.Shutter:
                            case cDMXSlave.enumDMXSlaveFunction.MasterDimmer:
                                cDefinedByteValue Value1 = SetValueFromText(slave.FunctionList[funcNr], OpenSearchStrings, 255);
                                SetProgramValue(slave, pgmNr, stepNr, devNr, funcNr, Value1.Value, true);
                                break;
                        }
                    }
                }

                // The returned index is the new step's position (1 here). The second loop uses it
                // so that it writes into that step.
                int stepNr2 = AddNewStep(slave, pgmNr);

                for (int devNr = 1; devNr < PGM[pgmNr].Step[stepNr2].Device.Count; devNr += 2)
                {
                    for (int funcNr = 0; funcNr < slave.FunctionList.Count; funcNr++)
                    {
                        switch (slave.FunctionList[funcNr].Type)
                        {
                            case cDMXSlave.enumDMXSlaveFunction.Color:
                            case cDMXSlave.enumDMXSlaveFunction.Dimmer:
                            case cDMXSlave.enumDMXSlaveFunction.Shutter:
                            case cDMXSlave.enumDMXSlaveFunction.MasterDimmer:
                                cDefinedByteValue Value1 = SetValueFromText(slave.FunctionList[funcNr], OpenSearchStrings, 255);
                                SetProgramValue(slave, pgmNr, stepNr2, devNr, funcNr, Value1.Value, true);
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Slot 20. Device n is opened in step n, so there are as many steps as devices. Passing
        /// stepNr equal to the current step count makes SetProgramValue append the step. For
        /// example, with 3 devices the step count grows 1, 2, 3 as devices 1 and 2 are reached.
        /// </summary>
        private void _GenerateChase(cDMXSlave slave, int DeviceCount)
        {
            int pgmNr = 20;

            string pgmName = "Chase";
            GenerateNewProgram(slave, DeviceCount, pgmNr, pgmName, false, true);

            bool ImportOk = false;
            if (pgmNr < slave.StandardProgramScripts.Length)
                if (PGM[pgmNr].ImportFromString(slave.StandardProgramScripts[pgmNr - 1], slave, true, false, true) == 0)
                    ImportOk = true;

            if (!ImportOk)
            {
                for (int devNr = 0; devNr < DeviceCount; devNr++)
                {
                    for (int funcNr = 0; funcNr < slave.FunctionList.Count; funcNr++)
                    {
                        switch (slave.FunctionList[funcNr].Type)
                        {
                            case cDMXSlave.enumDMXSlaveFunction.Color:
                            case cDMXSlave.enumDMXSlaveFunction.Dimmer:
                            case cDMXSlave.enumDMXSlaveFunction.Shutter:
                            case cDMXSlave.enumDMXSlaveFunction.MasterDimmer:
                                cDefinedByteValue Value1 = SetValueFromText(slave.FunctionList[funcNr], OpenSearchStrings, 255);
                                SetProgramValue(slave, pgmNr, devNr, devNr, funcNr, Value1.Value, true);
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Fills one scripted slot. The program is created with the reserved name first, so a
        /// missing script leaves the placeholder. A successful import replaces the name with
        /// "&lt;Imported&gt;" or with the script's own Name= line.
        /// </summary>
        private void _GenerateFromScript(cDMXSlave slave, int DeviceCount, int pgmNr)
        {
            string pgmName = EMPTY_BUILDIN_PGM_NAME;
            GenerateNewProgram(slave, DeviceCount, pgmNr, pgmName, false, true);

            // A slot number of 0 or below, or one past the end of the script array, has no script
            // and keeps the placeholder.
            if (pgmNr - 1 < 0 || pgmNr - 1 >= slave.StandardProgramScripts.Length) return;

            if (PGM[pgmNr].ImportFromString(slave.StandardProgramScripts[pgmNr - 1], slave, true, false, true) != 0)
            {
                PGM[pgmNr].Name = EMPTY_BUILDIN_PGM_NAME;
            }
        }


        /// <summary>
        /// Maps the flag to an XFadeMode: false gives 0, which forces crossfade off, and true gives
        /// 1, which allows it when the function's type permits.
        /// </summary>
        public void SetProgramValue(cDMXSlave slave, int pgmNr, int stepNr, int deviceNr, int functionNr, byte Value, bool EnableDisableXFade, bool DefineValue = true)
        {
            int xfade = 0;
            if (EnableDisableXFade)
                xfade = 1;

            SetProgramValue(slave, pgmNr, stepNr, deviceNr, functionNr, Value, xfade, DefineValue);
        }


        /// <summary>
        /// XFadeMode -1 matches neither switch case in the main overload, so the entry's existing
        /// CanXFade is kept.
        /// </summary>
        public void SetProgramValue(cDMXSlave slave, int pgmNr, int stepNr, int deviceNr, int functionNr, byte Value, bool DefineValue = true)
        {
            SetProgramValue(slave, pgmNr, stepNr, deviceNr, functionNr, Value, -1, DefineValue);
        }


        /// <summary>
        /// Writes one value, and its text, into a program. Out-of-range program, step or device
        /// numbers, a negative function number and a null slave all return silently. Function
        /// numbers count real functions first and then virtual functions. For example, with 12
        /// slave functions, functionNr 14 writes VirtualFunction[2].
        /// </summary>
        public void SetProgramValue(cDMXSlave slave, int pgmNr, int stepNr, int deviceNr, int functionNr, byte Value, int XFadeMode, bool DefineValue = true)
        {
            if (slave == null) return;
            if (pgmNr < 0 || pgmNr >= PGM.Count) return;
            // stepNr may equal Step.Count (handled below), but anything beyond it is ignored.
            if (stepNr < 0 || stepNr > PGM[pgmNr].Step.Count) return;

            // Appending a step needs an existing step to copy the device count from. On a program
            // with no steps AddNewStep returns -2, and the step lookup below then fails.
            if (stepNr == PGM[pgmNr].Step.Count) AddNewStep(slave, pgmNr);

            // Checked after a possible append, so the appended step's device count applies.
            if (deviceNr < 0 || deviceNr >= PGM[pgmNr].Step[stepNr].Device.Count) return;

            if (functionNr < 0) return;

            cDMXSlave.cFunction func = EffectHelpers.GetFunctionFromIndex(functionNr, slave);

            // A null function lookup writes nothing. Normal functions live in Function, and every
            // other kind is stored in VirtualFunction.
            if (func != null)
                if (EffectHelpers.GetEffectFunctionFromFunctionIndex(functionNr, slave) == EffectHelpers.FunctionType.Normal)
                {
                    // The Value setter also marks the entry as active.
                    PGM[pgmNr].Step[stepNr].Device[deviceNr].Function[functionNr].Value = Value;
                    PGM[pgmNr].Step[stepNr].Device[deviceNr].Function[functionNr].Text = func.GetTextFromValue(Value);

                    // Mode 0 forces crossfade off. Mode 1 allows it unless the function is
                    // XFadeDisabled. Any other mode leaves CanXFade untouched.
                    switch (XFadeMode)
                    {
                        case 0:
                            PGM[pgmNr].Step[stepNr].Device[deviceNr].Function[functionNr].CanXFade = false;
                            break;
                        case 1:
                            PGM[pgmNr].Step[stepNr].Device[deviceNr].Function[functionNr].CanXFade = 
                                (func.XFadeType != cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDisabled);
                            break;
                    }

                    // The value and text stay stored but the entry becomes inactive. The S->L
                    // setup step relies on this.
                    if (!DefineValue)
                    {
                        PGM[pgmNr].Step[stepNr].Device[deviceNr].Function[functionNr].DeactivateValue();
                    }
                }
                else
                {
                    // Virtual entries are indexed after the real functions, so the real function
                    // count is subtracted.
                    PGM[pgmNr].Step[stepNr].Device[deviceNr].VirtualFunction[functionNr - slave.FunctionList.Count].Value = Value;
                    PGM[pgmNr].Step[stepNr].Device[deviceNr].VirtualFunction[functionNr - slave.FunctionList.Count].Text = 
                        func.GetTextFromValue(Value);
                    switch (XFadeMode)
                    {
                        case 0:
                            PGM[pgmNr].Step[stepNr].Device[deviceNr].VirtualFunction[functionNr - slave.FunctionList.Count].CanXFade = false;
                            break;
                        case 1:
                            PGM[pgmNr].Step[stepNr].Device[deviceNr].VirtualFunction[functionNr - slave.FunctionList.Count].CanXFade =
                                (func.XFadeType != cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDisabled);
                            break;
                    }

                    if (!DefineValue)
                    {
                        PGM[pgmNr].Step[stepNr].Device[deviceNr].VirtualFunction[functionNr - slave.FunctionList.Count].DeactivateValue();
                    }
                }
        }


        /// <summary>
        /// Copies one program to another slot and turns the copy into a user program. Missing slots
        /// up to DestPgmNr are padded with empty programs. Copying a program onto its own slot also
        /// works, because the clone is made before the assignment.
        /// </summary>
        public void CloneProgram(int SourcePgmNr, int DestPgmNr, string pgmName = "<no name>")
        {
            if (SourcePgmNr < 0 || SourcePgmNr >= PGM.Count) return;
            if (DestPgmNr < 0) return;

            if (PGM.Count <= DestPgmNr)
            {
                for (int i = PGM.Count; i <= DestPgmNr; i++)
                {
                    cProgram newPgm = new cProgram();
                    PGM.Add(newPgm);
                }
            }

            // A deep copy, so later edits to the source do not reach the destination.
            PGM[DestPgmNr] = PGM[SourcePgmNr].Clone();
            PGM[DestPgmNr].isBuildinProgram = false;
            PGM[DestPgmNr].Name = pgmName;
        }


        /// <summary>
        /// Resets slot pgmNr to a program with one step of DeviceCount devices, padding missing
        /// slots first. PresetTrigger is not reset. Values start inactive unless activateValues is
        /// true.
        /// </summary>
        public void GenerateNewProgram(cDMXSlave slave, int DeviceCount, int pgmNr, string pgmName = "<no name>", bool activateValues = false, bool isBuildinProgram = false)
        {
            if (PGM.Count <= pgmNr)
            {
                for (int i = PGM.Count; i <= pgmNr; i++)
                {
                    cProgram newPgm = new cProgram();
                    PGM.Add(newPgm);
                }
            }

            PGM[pgmNr].Name = pgmName;
            PGM[pgmNr].isBuildinProgram = isBuildinProgram;
            // Existing steps are dropped before the single new step is added, so the new program
            // has exactly one step.
            PGM[pgmNr].Step.Clear();

            AddNewStep(slave, pgmNr, DeviceCount, activateValues);
        }


        /// <summary>
        /// Appends a step filled with the fixture's defaults and returns its index. It returns -1
        /// for a bad program number and -2 when there is no count to use: no deviceCount given and
        /// no earlier step to copy it from. A negative deviceCount means the device count of the
        /// last existing step is copied.
        /// </summary>
        public int AddNewStep(cDMXSlave slave, int pgmNr, int deviceCount = -1, bool activateValues = false)
        {
            if (pgmNr < 0 || pgmNr >= PGM.Count) return -1;
            if (PGM[pgmNr].Step.Count < 1 && deviceCount < 0) return -2;

            int devcount = deviceCount;
            if (deviceCount < 0)
                devcount = PGM[pgmNr].Step[PGM[pgmNr].Step.Count - 1].Device.Count;


            cProgram.cStep newStep = new cProgram.cStep();
            PGM[pgmNr].Step.Add(newStep);

            int stepNr = PGM[pgmNr].Step.Count - 1;

            // Assigning through the Value setter also marks NextStep as active. Export writes -1
            // as NextStep=0.
            PGM[pgmNr].Step[stepNr].NextStep.Value = -1;

            for (int devNr = 0; devNr < devcount; devNr++)
            {
                cProgram.cStep.cDevice newDevice = new cProgram.cStep.cDevice();
                PGM[pgmNr].Step[stepNr].Device.Add(newDevice);

                // One entry per slave function: its ZeroValue and matching text, with CanXFade set
                // only for functions whose type is XFadeDefaultON.
                for (int funcNr = 0; funcNr < slave.FunctionList.Count; funcNr++)
                {
                    cDefinedByteValue def = new cDefinedByteValue();
                    def.Value = (byte)slave.FunctionList[funcNr].ZeroValue;
                    def.CanXFade = (slave.FunctionList[funcNr].XFadeType == cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDefaultON);
                    def.Text = slave.FunctionList[funcNr].GetTextFromValue(def.Value);
                    if (!activateValues)
                    {
                        def.DeactivateValue();
                    }
                    PGM[pgmNr].Step[stepNr].Device[devNr].Function.Add(def);
                }

                // Each movement index adds one group of four virtual entries in a fixed order:
                // effect selection, size, speed and phase offset. With 2 movement indices a device
                // gets 8 entries in the order sel, size, speed, phase, sel, size, speed, phase.
                // ExportToString and the V-lines of ImportFromString index into this layout.
                int TempCount = slave.GetMovementIndices().Count;
                for (int TempIndex = 0; TempIndex < TempCount; TempIndex++)
                {
                    {
                        cDefinedByteValue tempDefFunc1 = new cDefinedByteValue();
                        tempDefFunc1.Value = (byte)ProgramEffectData.EffectFunc_EffectSelection.ZeroValue;
                        tempDefFunc1.CanXFade = (ProgramEffectData.EffectFunc_EffectSelection.XFadeType == cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDefaultON);
                        tempDefFunc1.Text = ProgramEffectData.EffectFunc_EffectSelection.GetTextFromValue(tempDefFunc1.Value);
                        if (!activateValues)
                        {
                            tempDefFunc1.DeactivateValue();
                        }
                        PGM[pgmNr].Step[stepNr].Device[devNr].VirtualFunction.Add(tempDefFunc1);
                    }

                    {
                        cDefinedByteValue tempDefFunc2 = new cDefinedByteValue();
                        tempDefFunc2.Value = (byte)ProgramEffectData.EffectFunc_EffectSize.ZeroValue;
                        tempDefFunc2.CanXFade = (ProgramEffectData.EffectFunc_EffectSize.XFadeType == cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDefaultON);
                        tempDefFunc2.Text = ProgramEffectData.EffectFunc_EffectSize.GetTextFromValue(tempDefFunc2.Value);
                        if (!activateValues)
                        {
                            tempDefFunc2.DeactivateValue();
                        }
                        PGM[pgmNr].Step[stepNr].Device[devNr].VirtualFunction.Add(tempDefFunc2);
                    }

                    {
                        cDefinedByteValue tempDefFunc3 = new cDefinedByteValue();
                        tempDefFunc3.Value = (byte)ProgramEffectData.EffectFunc_EffectSpeed.ZeroValue;
                        tempDefFunc3.CanXFade = (ProgramEffectData.EffectFunc_EffectSpeed.XFadeType == cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDefaultON);
                        tempDefFunc3.Text = ProgramEffectData.EffectFunc_EffectSpeed.GetTextFromValue(tempDefFunc3.Value);
                        if (!activateValues)
                        {
                            tempDefFunc3.DeactivateValue();
                        }
                        PGM[pgmNr].Step[stepNr].Device[devNr].VirtualFunction.Add(tempDefFunc3);
                    }

                    {
                        cDefinedByteValue tempDefFunc4 = new cDefinedByteValue();
                        tempDefFunc4.Value = (byte)ProgramEffectData.EffectFunc_EffectPhaseOffset.ZeroValue;
                        tempDefFunc4.CanXFade = (ProgramEffectData.EffectFunc_EffectPhaseOffset.XFadeType == cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDefaultON);
                        tempDefFunc4.Text = ProgramEffectData.EffectFunc_EffectPhaseOffset.GetTextFromValue(tempDefFunc4.Value);
                        if (!activateValues)
                        {
                            tempDefFunc4.DeactivateValue();
                        }
                        PGM[pgmNr].Step[stepNr].Device[devNr].VirtualFunction.Add(tempDefFunc4);
                    }
                }
            }

            return stepNr;
        }


        /// <summary>
        /// Looks up the value used to switch a function fully on. For a FixedList function it
        /// returns the first list entry, in list order, whose lower-cased text equals any
        /// lower-cased search string. Entries whose text starts with '!' are skipped. If nothing
        /// matches, the result keeps Value 0 and null Text and is not activated. Any other function
        /// gets alternativeValue.
        /// </summary>
        private cDefinedByteValue SetValueFromText(cDMXSlave.cFunction function, string[] SearchStrings, byte alternativeValue)
        {
            cDefinedByteValue ret = new cDefinedByteValue();
            bool TextFound = false;

            if (function.NumberType == cDMXSlave.enumDMXSlaveFunctionNumerType.FixedList)
            {
                for (int FixedValueIndex = 0; FixedValueIndex < function.FixedValueList.Count; FixedValueIndex++)
                {
                    string temp = function.FixedValueList[FixedValueIndex].Text.ToLower();
                    if (temp[0] != '!')
                        for (int ValueNameIndex = 0; ValueNameIndex < SearchStrings.Length; ValueNameIndex++)
                        {
                            if (SearchStrings[ValueNameIndex].ToLower().Equals(temp))
                            {
                                TextFound = true;
                                ret.Value = function.FixedValueList[FixedValueIndex].Value;
                                ret.Text = function.GetTextFromValue(ret.Value);
                                // This break only leaves the search-string loop. The TextFound
                                // check below then stops the outer loop at the first matching
                                // entry.
                                break;
                            }
                        }

                    if (TextFound) break;
                }
            }
            else
            {
                ret.Value = alternativeValue;
                ret.Text = function.GetTextFromValue(ret.Value);
            }

            return ret;
        }


        /// <summary>
        /// Rebuilds only slot 0 and leaves every other slot as it is.
        /// </summary>
        public void InitManualGroupProgram(cDMXSlave slave, int DeviceCount)
        {
            _GenerateManual(slave, DeviceCount);
            ProgrammedDeviceCount = DeviceCount;
        }


        /// <summary>
        /// Rebuilds the built-in slots in place: 0 to 6, the scripted range from 7 to
        /// StandardProgramCount - 2, then 19 and 20. A slot at any of these indices is overwritten,
        /// even if it holds a user program. Slots at other indices are left as they are.
        /// </summary>
        public void InitStandardGroupPrograms(cDMXSlave slave, int DeviceCount)
        {
            InitManualGroupProgram(slave, DeviceCount);
            _GenerateAllOFF(slave, DeviceCount);
            _GenerateAllON(slave, DeviceCount);
            _GenerateLampON(slave, DeviceCount);
            _GenerateLampOFF(slave, DeviceCount);
            _GenerateReset(slave, DeviceCount);
            _GenerateSoundToLight(slave, DeviceCount);

            for (int i = 7; i <= cDMXSlave.StandardProgramCount-2; i++)
            {
                _GenerateFromScript(slave, DeviceCount, i);
            }

            _GenerateAlternate(slave, DeviceCount);
            _GenerateChase(slave, DeviceCount);

            ProgrammedDeviceCount = DeviceCount;
        }


        /// <summary>
        /// Repairs loaded programs so that they match the fixture and the given device count. It
        /// returns true when anything changed and then writes every collected log line as one WARN
        /// entry. A null slave returns false with nothing logged. The checks run in order: built-in
        /// flags, device count, function count and texts, virtual function count, then virtual
        /// group activation.
        /// </summary>
        public bool CheckGroupPrograms(cDMXSlave slave, int DeviceCount, GetCategoryGroupProgramTextDelegate GetCategoryGroupProgramText)
        {
            if (slave == null) return false;
            bool BigFix = false;

            List<string> LogLines = new List<string>();
            // The header names the category and group so the combined log entry can be traced to
            // its fixture.
            LogLines.Add(generateCategoryGroupLogHeader());



            // With no programs at all, only the standard programs are generated and the remaining
            // checks are skipped.
            if (PGM.Count <= 0)
            {
                LogLines.Add("No programs found! Generating standard programs...");
                InitStandardGroupPrograms(slave, DeviceCount);
                BigFix = true;
            }
            else
            {
                //Check-Buildin-Flag
                for (int pgmNr = 0; pgmNr < PGM.Count; pgmNr++)
                {
                    // Only indices greater than StandardProgramCount lose the flag. Index
                    // StandardProgramCount itself keeps it.
                    if (pgmNr > cDMXSlave.StandardProgramCount)
                        if (PGM[pgmNr].isBuildinProgram)
                        {
                            LogLines.Add(generateProgramLogText(pgmNr) + "User-Program with Buildin-Flag. Removing Flag...");
                            PGM[pgmNr].isBuildinProgram = false;
                            BigFix = true;
                        }
                }


                //Check Device-Count
                bool BFDC = false;
                // Detection stops at the first step whose device count differs. One mismatch
                // anywhere triggers the full correction below.
                for (int pgmNr = 0; pgmNr < PGM.Count; pgmNr++)
                {
                    for (int stepNr = 0; stepNr < PGM[pgmNr].Step.Count; stepNr++)
                    {
                        if (PGM[pgmNr].Step[stepNr].Device.Count != DeviceCount)
                        {
                            BFDC = true;
                            break;
                        }
                    }

                    if (BFDC) break;
                }

                if (BFDC)
                {
                    LogLines.Add("Wrong device count...");
                    LogLines.Add("Generating standard programs...");
                    // Standard programs are regenerated first, so the built-in slots are rebuilt
                    // at the correct size. The loop below then pads or trims every step of every
                    // remaining program.
                    InitStandardGroupPrograms(slave, DeviceCount);
                    LogLines.Add("Correcting slave count...");

                    for (int pgmNr = 0; pgmNr < PGM.Count; pgmNr++)
                    {
                        for (int stepNr = 0; stepNr < PGM[pgmNr].Step.Count; stepNr++)
                        {
                            // AddNewDevice creates slave.AdressCount function entries. The
                            // function-count check that follows brings each device to
                            // FunctionList.Count, so it must run after this loop.
                            while (PGM[pgmNr].Step[stepNr].Device.Count != DeviceCount)
                            {
                                if (PGM[pgmNr].Step[stepNr].Device.Count < DeviceCount)
                                    PGM[pgmNr].Step[stepNr].AddNewDevice(slave);
                                else
                                    PGM[pgmNr].Step[stepNr].DeleteLastDevice();
                            }
                        }
                    }

                    BigFix = true;
                }


                //Check Function-Count
                for (int pgmNr = 0; pgmNr < PGM.Count; pgmNr++)
                {
                    for (int stepNr = 0; stepNr < PGM[pgmNr].Step.Count; stepNr++)
                    {
                        for (int devNr = 0; devNr < PGM[pgmNr].Step[stepNr].Device.Count; devNr++)
                        {
                            int fKanal = PGM[pgmNr].Step[stepNr].Device[devNr].Function.Count;
                            int fSlave = slave.FunctionList.Count;
                            if (fKanal > fSlave)
                            {
                                int d = fKanal - fSlave;
                                // The surplus is removed from the end, so entries at lower
                                // function indices keep their positions.
                                PGM[pgmNr].Step[stepNr].Device[devNr].Function.RemoveRange(PGM[pgmNr].Step[stepNr].Device[devNr].Function.Count - d, d);
                                LogLines.Add(generateProgramLogText(pgmNr) + "Wrong Function Count in Step " + stepNr.ToString() + " Devcie " + devNr.ToString() + " (PGM > Slave). Removed " + d.ToString() + " Functions in PGM");
                                BigFix = true;
                            }
                            if (fKanal < fSlave)
                            {
                                int d = fSlave - fKanal;
                                for (int i = 0; i < d; i++)
                                {
                                    // New entries are inactive with value 0 and no text.
                                    PGM[pgmNr].Step[stepNr].Device[devNr].Function.Add(new cDefinedByteValue());
                                }
                                LogLines.Add(generateProgramLogText(pgmNr) + "Wrong Function Count in Step " + stepNr.ToString() + " Devcie " + devNr.ToString() + " (PGM < Slave). Added " + d.ToString() + " Functions in PGM");
                                BigFix = true;
                            }

                            // Stored texts are refreshed from the fixture's current value-to-text
                            // mapping. An entry whose old or new text is empty is left unchanged.
                            for (int i = 0; i < PGM[pgmNr].Step[stepNr].Device[devNr].Function.Count; i++)
                            {
                                if (i >= slave.FunctionList.Count) continue;

                                string Text1 = PGM[pgmNr].Step[stepNr].Device[devNr].Function[i].Text;
                                string Text2 = slave.FunctionList[i].GetTextFromValue(PGM[pgmNr].Step[stepNr].Device[devNr].Function[i].Value);
                                if (!String.IsNullOrEmpty(Text1) && !String.IsNullOrEmpty(Text2) && Text1 != Text2)
                                {
                                    LogLines.Add(generateProgramLogText(pgmNr) + "Updating Text: " + Text1 + " => " + Text2);
                                    PGM[pgmNr].Step[stepNr].Device[devNr].Function[i].Text = Text2;
                                    BigFix = true;
                                }
                            }
                        }
                    }
                }


                //Check Virtual Functions
                int EV_NoOfDevices = slave.GetMovementIndices().Count;

                // Each device needs one group of EffectVirtualFunctionCount entries per movement
                // index. Missing entries are appended inactive, and extra entries are never
                // removed. isFirstVf limits the log message to one per program.
                if (EV_NoOfDevices > 0)
                {
                    int VfCounter = 0;
                    for (int pgmNr = 0; pgmNr < PGM.Count; pgmNr++)
                    {
                        bool isFirstVf = false;

                        for (int stepNr = 0; stepNr < PGM[pgmNr].Step.Count; stepNr++)
                        {
                            for (int devNr = 0; devNr < PGM[pgmNr].Step[stepNr].Device.Count; devNr++)
                            {
                                while (PGM[pgmNr].Step[stepNr].Device[devNr].VirtualFunction.Count < EV_NoOfDevices * ProgramEffectData.EffectVirtualFunctionCount)
                                {
                                    if (!isFirstVf)
                                    {
                                        VfCounter++;
                                        isFirstVf = true;
                                        LogLines.Add(generateProgramLogText(pgmNr) + "Correcting virtual functions...");
                                        BigFix = true;
                                    }

                                    cDefinedByteValue tempVf = new cDefinedByteValue();
                                    tempVf.DeactivateValue();

                                    PGM[pgmNr].Step[stepNr].Device[devNr].VirtualFunction.Add(tempVf);
                                }
                            }
                        }
                    }
                }


                //Validating VF-Group consitency
                for (int pgmNr = 0; pgmNr < PGM.Count; pgmNr++)
                {
                    for (int stepNr = 0; stepNr < PGM[pgmNr].Step.Count; stepNr++)
                    {
                        for (int devNr = 0; devNr < PGM[pgmNr].Step[stepNr].Device.Count; devNr++)
                        {
                            // Each group of EffectVirtualFunctionCount virtual entries must be all
                            // active or all inactive. ActCount adds 1 per active entry and
                            // subtracts 1 per inactive one, so it reaches plus or minus the group
                            // size only when all entries agree. With a group of 4, three active
                            // and one inactive give 2, and the whole group is then activated.
                            // Values are left as they are.
                            for (int vfNr = 0; vfNr < PGM[pgmNr].Step[stepNr].Device[devNr].VirtualFunction.Count; vfNr += ProgramEffectData.EffectVirtualFunctionCount)
                            {
                                int ActCount = 0;
                                for (int i = 0; i < ProgramEffectData.EffectVirtualFunctionCount; i++)
                                {
                                    if (PGM[pgmNr].Step[stepNr].Device[devNr].VirtualFunction[vfNr + i].isActivated)
                                        ActCount++;
                                    else
                                        ActCount--;
                                }

                                if (ActCount != ProgramEffectData.EffectVirtualFunctionCount && ActCount != -ProgramEffectData.EffectVirtualFunctionCount)
                                {
                                    LogLines.Add(generateProgramLogText(pgmNr) + "Correcting virtual functions activating state...");
                                    for (int i = 0; i < ProgramEffectData.EffectVirtualFunctionCount; i++)
                                    {
                                        PGM[pgmNr].Step[stepNr].Device[devNr].VirtualFunction[vfNr + i].isActivated = true;
                                    }
                                    BigFix = true;
                                }


                            }
                        }
                    }
                }
            }


            //Ausgabe in Logfile
            if (BigFix)
                if (LogLines.Count > 0)
                {
                    // The lines are joined with newlines so the whole report is one log entry.
                    string Line = LogLines[0];
                    for (int i = 1; i < LogLines.Count; i++)
                        Line += Environment.NewLine + LogLines[i];

                    DebugLog.WriteLogEntry(Line, LogLevel.WARN);
                }

            return BigFix;


            //Core Funcs
            string generateCategoryGroupLogHeader()
            {
                // A local function, so it reads the enclosing slave and delegate. When the
                // delegate is null the names stay empty and only the numbers appear. Nothing is
                // produced for a negative category number, and the group line appears only for a
                // non-negative group number.
                int ci = slave.CategoryNo;
                int gi = slave.GroupNo;
                string cN = string.Empty;
                string gN = string.Empty;
                string pN;
                GetCategoryGroupProgramText?.Invoke(ci, gi, -1, out cN, out gN, out pN);

                string ret = string.Empty;
                if (ci >= 0)
                {
                    ret += "Category " + ci.ToString();
                    if (!String.IsNullOrEmpty(cN))
                    {
                        ret += " " + cN;
                    }
                    if (gi >= 0)
                    {
                        ret += Environment.NewLine;
                        ret += "Group " + gi.ToString();
                        if (!String.IsNullOrEmpty(gN))
                        {
                            ret += " " + gN;
                        }
                    }
                    ret += Environment.NewLine;
                }
                return ret;
            }

            // Produces a prefix such as "Program 5 <name>: ", where the name comes from the
            // delegate if it gives one.
            string generateProgramLogText(int pgm)
            {
                int ci = slave.CategoryNo;
                int gi = slave.GroupNo;
                string cN;
                string gN;
                string pN = string.Empty;
                GetCategoryGroupProgramText?.Invoke(ci, gi, pgm, out cN, out gN, out pN);

                string ret = "Program " + pgm.ToString();
                if (!String.IsNullOrEmpty(pN))
                {
                    ret += " " + pN;
                }
                ret += ": ";
                return ret;
            }
        }


        /// <summary>
        /// One program: a name, a built-in flag, an optional preset trigger and an ordered list of
        /// steps. All steps are expected to have the same device layout, which ImportFromString
        /// copies from step 0.
        /// </summary>
        [Serializable()]
        public class cProgram
        {
            public string Name;
            /// <summary>
            /// Marks slots created by the standard generators. CheckGroupPrograms clears it on user
            /// slots, and CloneProgram clears it on copies.
            /// </summary>
            public bool isBuildinProgram;
            public Trigger PresetTrigger;

            [XmlAnyElement]
            public XmlElement[] FutureElements = null;

            public List<cStep> Step = new List<cStep>();

            /// <summary>
            /// Steps are cloned deeply through cStep.Clone. PresetTrigger is assigned from the
            /// source.
            /// </summary>
            public cProgram Clone()
            {
                cProgram ret = new cProgram();
                ret.Name = Name;
                ret.PresetTrigger = PresetTrigger;
                ret.isBuildinProgram = isBuildinProgram;

                for (int i = 0; i < Step.Count; i++)
                    ret.Step.Add(Step[i].Clone());

                FileHandling.CloneFutureElements(this, ret);

                return ret;
            }

            /// <summary>
            /// True when no value in any step is active, including a program with no steps.
            /// NextStep is not considered.
            /// </summary>
            public bool IsEmpty
            {
                get
                {
                    for (int i = 0; i < Step.Count; i++)
                    {
                        if (!Step[i].IsEmpty) return false;
                    }
                    return true;
                }
            }


            /// <summary>
            /// Deactivates every function and virtual function value in every step. NextStep is
            /// left unchanged.
            /// </summary>
            public void DeactivateValues()
            {
                for (int i = 0; i < Step.Count; i++)
                {
                    Step[i].DeactivateValues();
                }
            }


            /// <summary>
            /// Returns -1 for a bad source, -2 for a bad destination and 0 on success. The step is
            /// removed first and then inserted, so destIndex refers to the shortened list. For
            /// example, moving step 0 of 4 to index 3 makes it the last step. NextStep targets of
            /// other steps are not renumbered.
            /// </summary>
            public int MoveStep(int sourceIndex, int destIndex)
            {
                if (!StepExists(sourceIndex)) return -1;
                if (!StepExists(destIndex)) return -2;

                cStep temp = Step[sourceIndex];
                Step.RemoveAt(sourceIndex);
                Step.Insert(destIndex, temp);

                return 0;
            }


            /// <summary>
            /// Writes the program as text that ImportFromString can read back. Header lines start
            /// with ';', fields use Name=value, each step starts with [STEP], and device lines look
            /// like "#2 F3=128 XF ;name = text". Device, function and step numbers are 1-based.
            /// Only active values are written. A value equal to the function's ZeroValue is written
            /// as D.
            /// </summary>
            public string ExportToString(cDMXSlave slave = null, int? PgmIndex = null)
            {
                string Exp = string.Empty;

                // These lines start with ';'. PgmNo is the only one ImportFromString acts on, and
                // it only reads and ignores its value.
                if (slave != null)
                {
                    Exp += ";" + slave.Brand + " " + slave.Model + " (GUID: " + slave.GUIDString + ")\r\n";
                    Exp += ";Category=" + slave.CategoryNo.ToString() + "\r\n";
                    Exp += ";Group=" + slave.GroupNo.ToString() + "\r\n";
                }

                if (PgmIndex != null)
                {
                    Exp += ";PgmNo=" + PgmIndex.ToString() + "\r\n";
                }

                Exp += "Name=" + Name + "\r\n";
                Exp += "IsBuildin=" + isBuildinProgram.ToString() + "\r\n";
                if (PresetTrigger != null) Exp += "PresetTrigger=" + PresetTrigger.ShortName + "\r\n";
                // The device count is taken from step 0. The import reads and checks the number
                // but does not apply it.
                if (Step != null && Step.Count > 0 && Step[0].Device != null) Exp += "DeviceCount=" + Step[0].Device.Count.ToString() + "\r\n";

                foreach (cProgram.cStep s in Step)
                {
                    Exp += "\r\n";
                    Exp += "[STEP] ;STEP " + (Step.IndexOf(s) + 1).ToString() + "\r\n";
                    // Doubles are written with the current culture's number format, the same one
                    // Double.TryParse uses on import.
                    Exp += "PresetStepTime=" + s.PresetStepTime.ToString() + "\r\n";
                    Exp += "PresetFadeTime=" + s.PresetFadeTime.ToString() + "\r\n";
                    // Converted to 1-based, so an unset target of -1 is written as NextStep=0,
                    // which the import turns back into an inactive value.
                    Exp += "NextStep=" + (s.NextStep.Value + 1).ToString() + "\r\n";

                    //Check all devices, if all devices uses a function -> only export one time with #ALL.
                    //Skip other lines which have the same values
                    List<int> StepAllDevicesSameFunctions = new List<int>();

                    // Collects the function indices at which every device has the same activation
                    // state and, when active, the same value. Such a function is written once as a
                    // #ALL line instead of once per device. Text is not compared. Device 0 is the
                    // reference, so each step needs at least one device.
                    for (int funcIndex = 0; funcIndex < s.Device[0].Function.Count; funcIndex++)
                    {
                        cDefinedByteValue func0 = s.Device[0].Function[funcIndex];
                        bool all = true;

                        for (int devIndex = 1; devIndex < s.Device.Count; devIndex++)
                        {
                            cDefinedByteValue funcX = s.Device[devIndex].Function[funcIndex];
                            if (func0.isActivated != funcX.isActivated)
                            {
                                all = false;
                                break;
                            }

                            if (func0.isActivated)
                            {
                                if (func0.Value != funcX.Value)
                                {
                                    all = false;
                                    break;
                                }
                            }
                        }

                        if (all)
                        {
                            StepAllDevicesSameFunctions.Add(funcIndex);
                        }
                    }


                    // Same comparison for virtual functions, using the same indices in every
                    // device.
                    List<int> StepAllDevicesSameVirtualFunctions = new List<int>();

                    for (int funcIndex = 0; funcIndex < s.Device[0].VirtualFunction.Count; funcIndex++)
                    {
                        cDefinedByteValue func0 = s.Device[0].VirtualFunction[funcIndex];
                        bool all = true;

                        for (int devIndex = 1; devIndex < s.Device.Count; devIndex++)
                        {
                            cDefinedByteValue funcX = s.Device[devIndex].VirtualFunction[funcIndex];
                            if (func0.isActivated != funcX.isActivated)
                            {
                                all = false;
                                break;
                            }

                            if (func0.isActivated)
                            {
                                if (func0.Value != funcX.Value)
                                {
                                    all = false;
                                    break;
                                }
                            }
                        }

                        if (all)
                        {
                            StepAllDevicesSameVirtualFunctions.Add(funcIndex);
                        }
                    }


                    foreach (cStep.cDevice d in s.Device)
                    {
                        int devIndex = s.Device.IndexOf(d);

                        string baseLine = "#" + (devIndex + 1).ToString() + " ";
                        string baseLineAll = "#ALL ";

                        foreach (cDefinedByteValue func in d.Function)
                        {
                            int funcIndex = d.Function.IndexOf(func);

                            string line = baseLine;
                            // For a shared function only device 0 writes the #ALL line, and later
                            // devices skip it. A shared function that is inactive on all devices
                            // produces no line at all.
                            if (StepAllDevicesSameFunctions.IndexOf(funcIndex) >= 0)
                            {
                                line = baseLineAll;
                                if (devIndex > 0) continue;
                            }


                            if (func.isActivated)
                            {
                                string Value = func.Value.ToString();
                                // D is used only when the slave is known and the index is a real
                                // function, so the import can turn D back into that function's
                                // ZeroValue.
                                if (slave != null && slave.FunctionList != null)
                                    if (slave.FunctionList.Count > funcIndex)
                                        if (func.Value == EffectHelpers.GetFunctionFromIndex(funcIndex, slave).ZeroValue)
                                            Value = "D";

                                Exp += line + "F" + (d.Function.IndexOf(func) + 1) + "=" + Value;
                                // XF is appended only when crossfade is on. The import treats its
                                // absence as crossfade off.
                                if (func.CanXFade) Exp += " XF";

                                if (slave != null && slave.FunctionList != null)
                                    if (slave.FunctionList.Count > funcIndex)
                                        Exp += " ;" + EffectHelpers.GetFunctionFromIndex(funcIndex, slave).Name + " = ";
                                    else
                                        Exp += " ;";
                                else
                                    Exp += " ;";

                                Exp += func.Text + "\r\n";
                            }
                        }


                        foreach (cDefinedByteValue vfunc in d.VirtualFunction)
                        {
                            int vfuncIndex = d.VirtualFunction.IndexOf(vfunc);

                            string line = baseLine;
                            if (StepAllDevicesSameVirtualFunctions.IndexOf(vfuncIndex) >= 0)
                            {
                                line = baseLineAll;
                                if (devIndex > 0) continue;
                            }


                            if (vfunc.isActivated)
                            {

                                string Value = vfunc.Value.ToString();
                                // Virtual entries are looked up after the real functions, at
                                // FunctionList.Count plus the virtual index.
                                if (slave != null && slave.FunctionList != null)
                                    if (vfunc.Value == EffectHelpers.GetFunctionFromIndex(slave.FunctionList.Count + vfuncIndex, slave).ZeroValue)
                                        Value = "D";

                                Exp += line + "V" + (d.VirtualFunction.IndexOf(vfunc) + 1) + "=" + Value;
                                if (vfunc.CanXFade) Exp += " XF";

                                if (slave != null && slave.FunctionList != null)
                                    Exp += " ;" + EffectHelpers.GetFunctionFromIndex(slave.FunctionList.Count + vfuncIndex, slave).Name + " = ";
                                else
                                    Exp += " ;";

                                Exp += vfunc.Text + "\r\n";
                            }
                        }
                    }
                }

                Exp += "\r\n";

                // A comment line, so the import skips it.
                Exp += ";Generated: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\r\n";

                return Exp;
            }


            /// <summary>
            /// Fills this program from text written by ExportToString. Return codes: 0 on success,
            /// -2 for empty or whitespace input, -1 when there is no step 0 with a device to use as
            /// a template, -5 when the text declares IsMaster=true, and -10 when no [STEP] was
            /// read. Malformed lines are logged and skipped without stopping the import.
            /// </summary>
            public int ImportFromString(string ImportString, cDMXSlave slave = null, bool GenerateNewSteps = true, bool RemoveBuildinFlag = false, bool disableStatusLogging = false)
            {
                if (String.IsNullOrEmpty(ImportString) || String.IsNullOrWhiteSpace(ImportString)) return -2;

                DebugLog.WriteLogEntryIf(!disableStatusLogging, "Importing Program from string...", LogLevel.DEBUG);

                // The device, function and virtual-function layout comes from step 0, so
                // GenerateNewProgram must have created the program first.
                if (Step.Count < 1 || Step[0].Device.Count < 1)
                {
                    DebugLog.WriteLogEntry("Programm muss vor dem Import mittels GenerateNewProgram angelegt werden!!!", LogLevel.ERROR);
                    return -1;
                }

                // Lone \n becomes \r\n (the lookbehind leaves an existing \r\n alone), so LF and
                // CRLF input split into the same lines.
                string newShit = Regex.Replace(ImportString, @"(?<!\r)\n", "\r\n");
                string[] Lines = newShit.Split(new[] { "\r\n" }, StringSplitOptions.None);

                
                // This check runs before anything is changed, so a rejected file leaves the
                // program as it was.
                bool IsMasterFile = false;
                for (int i = 0; i < Lines.Length; i++)
                {
                    string Line = Helpers.GetCodeFromLine(Lines[i]);
                    if (string.IsNullOrEmpty(Line)) continue;
                    if (Line.Contains("IsMaster=true"))
                    {
                        IsMasterFile = true;
                        break;
                    }
                }

                if (IsMasterFile)
                {
                    DebugLog.WriteLogEntry("Import file is not a group-program. Import aborted...", LogLevel.ERROR);
                    return -5;
                }

                // The template keeps step 0's device and function counts but has every value and
                // NextStep inactive. Each imported step then only activates what the file names.
                cStep EmptyStep = Step[0].Clone();
                EmptyStep.DeactivateAllValues();
                int NowStep = -1;

                // In replace mode the steps are rebuilt from [STEP] lines and the identity is
                // reset. Otherwise [STEP] lines walk the existing steps in order and overwrite
                // values in place, and values the file does not name stay as they were.
                if (GenerateNewSteps)
                {
                    Step.Clear();
                    Name = "<Imported>";
                    isBuildinProgram = false;
                    PresetTrigger = null;
                }

                for (int i = 0; i < Lines.Length; i++)
                {
                    string Line = Helpers.GetCodeFromLine(Lines[i]);
                    if (string.IsNullOrEmpty(Line)) continue;
                    int posValue;
                    string Text;

                    // The tokens are tried in this order and the first match decides how the line
                    // is read.
                    if ((posValue = Helpers.GetPosAfterToken(Line, "Name=")) >= 0)
                    {
                        Text = Line.Substring(posValue, Line.Length - posValue);
                        Name = Text;
                    }
                    else if ((posValue = Helpers.GetPosAfterToken(Line, "PgmNo=")) >= 0)
                    {
                        Text = Line.Substring(posValue, Line.Length - posValue);
                    }
                    else if ((posValue = Helpers.GetPosAfterToken(Line, "IsBuildin=")) >= 0)
                    {
                        Text = Line.Substring(posValue, Line.Length - posValue);
                        bool parse;
                        if (Boolean.TryParse(Text, out parse))
                        {
                            // RemoveBuildinFlag forces the flag off whatever the file says.
                            isBuildinProgram = parse && !RemoveBuildinFlag;
                        }
                        else
                        {
                            DebugLog.WriteLogEntry("Can not parse value of type " + parse.GetType().ToString() + " in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                        }
                    }
                    else if ((posValue = Helpers.GetPosAfterToken(Line, "DeviceCount=")) >= 0)
                    {
                        Text = Line.Substring(posValue, Line.Length - posValue);
                        int parse;
                        if (!Int32.TryParse(Text, out parse))
                        {
                            DebugLog.WriteLogEntry("Can not parse value of type " + parse.GetType().ToString() + " in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                        }
                    }
                    else if ((posValue = Helpers.GetPosAfterToken(Line, "[STEP]")) >= 0)
                    {
                        if (GenerateNewSteps)
                        {
                            Step.Add(EmptyStep.Clone());
                            NowStep = Step.Count - 1;
                        }
                        else
                        {
                            // Steps beyond the existing count fail StepExists, so their values are
                            // ignored.
                            NowStep++;
                        }
                    }
                    else if ((posValue = Helpers.GetPosAfterToken(Line, "PresetStepTime=")) >= 0)
                    {
                        Text = Line.Substring(posValue, Line.Length - posValue);
                        double parse;
                        if (Double.TryParse(Text, out parse))
                        {
                            // Values that appear before the first [STEP] line leave NowStep at -1
                            // and are dropped.
                            if (StepExists(NowStep)) Step[NowStep].PresetStepTime = parse;
                        }
                        else
                        {
                            DebugLog.WriteLogEntry("Can not parse value of type " + parse.GetType().ToString() + " in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                        }
                    }
                    else if ((posValue = Helpers.GetPosAfterToken(Line, "PresetFadeTime=")) >= 0)
                    {
                        Text = Line.Substring(posValue, Line.Length - posValue);
                        double parse;
                        if (Double.TryParse(Text, out parse))
                        {
                            if (StepExists(NowStep)) Step[NowStep].PresetFadeTime = parse;
                        }
                        else
                        {
                            DebugLog.WriteLogEntry("Can not parse value of type " + parse.GetType().ToString() + " in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                        }
                    }
                    else if ((posValue = Helpers.GetPosAfterToken(Line, "NextStep=")) >= 0)
                    {
                        Text = Line.Substring(posValue, Line.Length - posValue);
                        int parse;
                        if (Int32.TryParse(Text, out parse))
                        {
                            if (StepExists(NowStep))
                            {
                                // The file uses 1-based numbers, so NextStep=0 becomes -1 and is
                                // deactivated.
                                Step[NowStep].NextStep.Value = parse - 1;
                                if(Step[NowStep].NextStep.Value == -1)
                                {
                                    Step[NowStep].NextStep.DeactivateValue();
                                }
                            }
                        }
                        else
                        {
                            DebugLog.WriteLogEntry("Can not parse value of type " + parse.GetType().ToString() + " in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                        }
                    }
                    else if ((posValue = Helpers.GetPosAfterToken(Line, "#")) >= 0)
                    {
                        // The first word after '#' selects the device: a 1-based number, ALL
                        // (every device in the current step) or STEPNO (the device whose index
                        // equals the current step number). For example, "#ALL F3=D XF" targets
                        // function index 2 on all devices, with D and crossfade on.
                        Text = Line.Substring(posValue, Line.Length - posValue);
                        Text = Text.TrimStart(' ');
                        int posValueValues = Text.IndexOf(" ");
                        if (posValueValues > 0 && posValueValues <= Text.Length)
                        {
                            string DeviceNum = Text.Substring(0, posValueValues);
                            int parse;
                            if (Int32.TryParse(DeviceNum, out parse) || DeviceNum.ToUpper() == "ALL" || DeviceNum.ToUpper() == "STEPNO")
                            {
                                if (DeviceNum.ToUpper() == "ALL")
                                {
                                    // Int32.MaxValue marks "all devices" for the assignment code
                                    // below.
                                    parse = Int32.MaxValue;
                                }
                                else if (DeviceNum.ToUpper() == "STEPNO")
                                {
                                    parse = NowStep;
                                }
                                else
                                {
                                    // The device number is checked only against the current step's
                                    // device count.
                                    parse--;      //Set 0-Index...
                                    if (StepExists(NowStep))
                                        if (parse >= Step[NowStep].Device.Count)
                                        {
                                            DebugLog.WriteLogEntry("deviceNumber in file exceeds device number in HardwareConfig. Ignoring line...", LogLevel.WARN);
                                            continue;
                                        }
                                }


                                int lineFunc;
                                // An F counts only when it comes before the first '='. Otherwise
                                // the line is tried as a V-line. Example "2 F10=128": F is at 2
                                // and '=' at 5, so the digits "10" give function index 9.
                                if ((lineFunc = Text.IndexOf("F")) >= 0 && (Text.IndexOf("=") < 0 || lineFunc < Text.IndexOf("=")))
                                {
                                    lineFunc += "F".Length;
                                    int pos;
                                    if ((pos = Text.IndexOf("=")) >= 0)
                                    {
                                        int func;
                                        if (Int32.TryParse(Text.Substring(lineFunc, pos - lineFunc), out func))
                                        {
                                            func--;       //Set 0-Index...
                                            if (StepExists(NowStep))
                                                if (func >= Step[NowStep].Device[0].Function.Count)
                                                {
                                                    DebugLog.WriteLogEntry("functionNumber in file exceeds number of functions in HardwareConfig. Ignoring line...", LogLevel.WARN);
                                                    continue;
                                                }

                                            // Everything after '=' is the value. An XF anywhere in
                                            // it turns crossfade on and cuts the text from XF
                                            // onward, and trailing spaces are then trimmed.
                                            string v = Text.Substring(pos + 1, Text.Length - (pos + 1));
                                            bool fade = false;
                                            if (v.IndexOf("XF") >= 0)
                                            {
                                                fade = true;
                                                v = v.Substring(0, v.IndexOf("XF"));
                                            }
                                            v = v.TrimEnd(' ');
                                            // D stands for the function's ZeroValue. Without a
                                            // slave, or for an index beyond the slave's functions,
                                            // it becomes 0.
                                            if(v=="D")
                                            {
                                                if (slave != null && slave.FunctionList != null)
                                                    if (slave.FunctionList.Count > func)
                                                        v = EffectHelpers.GetFunctionFromIndex(func, slave).ZeroValue.ToString();
                                                    else
                                                        v = "0";
                                                else
                                                    v = "0";
                                            }
                                            byte value;
                                            // Byte.TryParse accepts only 0 to 255, so a value such
                                            // as 256 is logged and skipped.
                                            if (Byte.TryParse(v, out value))
                                            {
                                                // The Value setter activates each entry, and
                                                // crossfade is set from the line, so a missing XF
                                                // turns crossfade off.
                                                if (parse == Int32.MaxValue)
                                                {
                                                    if (StepExists(NowStep))
                                                        foreach (cStep.cDevice d in Step[NowStep].Device)
                                                        {
                                                            d.Function[func].Value = value;
                                                            if (slave != null)
                                                                if (slave.FunctionList.Count > func)
                                                                    d.Function[func].Text = slave.FunctionList[func].GetTextFromValue(value);
                                                            d.Function[func].CanXFade = fade;
                                                        }
                                                }
                                                else
                                                {
                                                    if (StepExists(NowStep))
                                                    {
                                                        Step[NowStep].Device[parse].Function[func].Value = value;
                                                        if (slave != null)
                                                            if (slave.FunctionList.Count > func)
                                                                Step[NowStep].Device[parse].Function[func].Text = slave.FunctionList[func].GetTextFromValue(value);
                                                        Step[NowStep].Device[parse].Function[func].CanXFade = fade;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                DebugLog.WriteLogEntry("Can not parse function value of type " + value.GetType().ToString() + " in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                                            }
                                        }
                                        else
                                        {
                                            DebugLog.WriteLogEntry("Can not parse function number value of type " + func.GetType().ToString() + " in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                                        }
                                    }
                                    else
                                    {
                                        DebugLog.WriteLogEntry("= not found in line " + (i + 1).ToString(), LogLevel.WARN);
                                    }
                                }
                                else if ((lineFunc = Text.IndexOf("V")) >= 0)
                                {
                                    lineFunc += "F".Length;
                                    int pos;
                                    if ((pos = Text.IndexOf("=")) >= 0)
                                    {
                                        int func;
                                        if (Int32.TryParse(Text.Substring(lineFunc, pos - lineFunc), out func))
                                        {
                                            func--;       //Set 0-Index...
                                            if (StepExists(NowStep))
                                                if (func >= Step[NowStep].Device[0].VirtualFunction.Count)
                                                {
                                                    DebugLog.WriteLogEntry("functionNumber in file exceeds number of virtual functions of this device. Ignoring line...", LogLevel.WARN);
                                                    continue;
                                                }

                                            string v = Text.Substring(pos + 1, Text.Length - (pos + 1));
                                            bool fade = false;
                                            if (v.IndexOf("XF") >= 0)
                                            {
                                                fade = true;
                                                v = v.Substring(0, v.IndexOf("XF"));
                                            }
                                            v = v.TrimEnd(' ');
                                            if (v == "D")
                                            {
                                                if (slave != null && slave.FunctionList != null)
                                                    v = EffectHelpers.GetFunctionFromIndex(slave.FunctionList.Count + func, slave).ZeroValue.ToString();
                                                else
                                                    v = "0";
                                            }
                                            byte value;
                                            if (Byte.TryParse(v, out value))
                                            {
                                                if (parse == Int32.MaxValue)
                                                {
                                                    if (StepExists(NowStep))
                                                    {
                                                        foreach (cStep.cDevice d in Step[NowStep].Device)
                                                        {
                                                            d.VirtualFunction[func].Value = value;
                                                            if (slave != null)
                                                                d.VirtualFunction[func].Text = EffectHelpers.GetFunctionOrEffectTextFromValue(slave.FunctionList.Count + func, slave, value);
                                                            d.VirtualFunction[func].CanXFade = fade;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (StepExists(NowStep))
                                                    {
                                                        Step[NowStep].Device[parse].VirtualFunction[func].Value = value;
                                                        if (slave != null)
                                                            Step[NowStep].Device[parse].VirtualFunction[func].Text = EffectHelpers.GetFunctionOrEffectTextFromValue(slave.FunctionList.Count + func, slave, value);
                                                        Step[NowStep].Device[parse].VirtualFunction[func].CanXFade = fade;

                                                    }
                                                }
                                            }
                                            else
                                            {
                                                DebugLog.WriteLogEntry("Can not parse function value of type " + value.GetType().ToString() + " in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                                            }
                                        }
                                        else
                                        {
                                            DebugLog.WriteLogEntry("Can not parse function number value of type " + func.GetType().ToString() + " in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                                        }
                                    }
                                    else
                                    {
                                        DebugLog.WriteLogEntry("= not found in line " + (i + 1).ToString(), LogLevel.WARN);
                                    }
                                }
                                else
                                {
                                    DebugLog.WriteLogEntry("Function not found in line " + (i + 1).ToString(), LogLevel.WARN);
                                }
                            }
                            else
                            {
                                DebugLog.WriteLogEntry("Can not parse value of type " + parse.GetType().ToString() + " in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                            }
                        }
                        else
                        {
                            DebugLog.WriteLogEntry("Invalid File Format in Line " + (i + 1).ToString() + ". Value will be ignored!", LogLevel.WARN);
                        }
                    }
                }

                // This can only happen in replace mode. One inactive template step is added so the
                // program keeps a usable layout, but the result is still reported as -10.
                if (Step.Count < 1)
                {
                    DebugLog.WriteLogEntry("No steps were imported. Adding empty step...", LogLevel.WARN);
                    Step.Add(EmptyStep.Clone());
                    return -10;
                }

                DebugLog.WriteLogEntryIf(!disableStatusLogging, "Program Import sucessfully finished.", LogLevel.INFO);
                return 0;
            }

            /// <summary>
            /// Bounds check used by import and MoveStep. It rejects the initial NowStep of -1.
            /// </summary>
            private bool StepExists(int StepNo)
            {
                if (StepNo >= 0 && StepNo < Step.Count) return true;
                return false;
            }


            /// <summary>
            /// One step of a program: its jump target, preset times and per-device values. Every
            /// device in a step normally has the same number of function and virtual entries.
            /// </summary>
            [Serializable()]
            public class cStep
            {
                /// <summary>
                /// A 0-based jump target. An inactive or -1 value means no explicit target is set.
                /// </summary>
                public cDefinedIntValue NextStep = new cDefinedIntValue();
                public double PresetStepTime;
                public double PresetFadeTime;
                [XmlAnyElement]
                public XmlElement[] FutureElements = null;
                public List<cDevice> Device = new List<cDevice>();

                /// <summary>
                /// True when no device in the step has an active value, including a step with no
                /// devices.
                /// </summary>
                public bool IsEmpty
                {
                    get
                    {
                        for (int i = 0; i < Device.Count; i++)
                        {
                            if (!Device[i].IsEmpty) return false;
                        }
                        return true;
                    }
                }

                /// <summary>
                /// Leaves NextStep unchanged, unlike DeactivateAllValues.
                /// </summary>
                public void DeactivateValues()
                {
                    for (int i = 0; i < Device.Count; i++)
                    {
                        Device[i].DeactivateValues();
                    }
                }


                /// <summary>
                /// Appends a device of inactive entries: slave.AdressCount function entries and
                /// four virtual entries per movement index. CheckGroupPrograms later aligns the
                /// function entries with FunctionList.Count.
                /// </summary>
                public void AddNewDevice(cDMXSlave slave)
                {
                    cDevice Dev = new cDevice();
                    for (int i = 0; i < slave.AdressCount; i++)
                    {
                        cDefinedByteValue b = new cDefinedByteValue();
                        b.DeactivateValue();
                        Dev.Function.Add(b);
                    }

                    int VfCount = slave.GetMovementIndices().Count;
                    if (VfCount > 0)
                    {
                        for (int i = 0; i < VfCount * ProgramEffectData.EffectVirtualFunctionCount; i++)
                        {
                            cDefinedByteValue b = new cDefinedByteValue();
                            b.DeactivateValue();
                            Dev.VirtualFunction.Add(b);
                        }
                    }

                    Device.Add(Dev);
                }


                /// <summary>
                /// Removes the highest-numbered device. On an empty list RemoveAt throws
                /// ArgumentOutOfRangeException.
                /// </summary>
                public void DeleteLastDevice()
                {
                    Device.RemoveAt(Device.Count - 1);
                }

                /// <summary>
                /// Deactivates NextStep and every value. ImportFromString uses this to build its
                /// empty step template.
                /// </summary>
                public void DeactivateAllValues()
                {
                    NextStep.DeactivateValue();

                    foreach (cDevice d in Device)
                    {
                        foreach (cDefinedByteValue f in d.Function)
                        {
                            f.DeactivateValue();
                        }

                        foreach (cDefinedByteValue vf in d.VirtualFunction)
                        {
                            vf.DeactivateValue();
                        }
                    }
                }


                /// <summary>
                /// Deep copy. Devices are rebuilt here value by value, including their preserved
                /// XML elements, so the copy shares no value objects with the source.
                /// </summary>
                public cStep Clone()
                {
                    cStep ret = new cStep();
                    ret.Device = new List<cDevice>();
                    ret.PresetFadeTime = PresetFadeTime;
                    ret.NextStep = NextStep.Clone();
                    ret.PresetStepTime = PresetStepTime;

                    for (int i = 0; i < Device.Count; i++)
                    {
                        cDevice dev = new cDevice();
                        for (int j = 0; j < Device[i].Function.Count; j++)
                            dev.Function.Add(Device[i].Function[j].Clone());

                        for (int j = 0; j < Device[i].VirtualFunction.Count; j++)
                            dev.VirtualFunction.Add(Device[i].VirtualFunction[j].Clone());

                        FileHandling.CloneFutureElements(Device[i], dev);

                        ret.Device.Add(dev);
                    }

                    FileHandling.CloneFutureElements(this, ret);


                    return ret;
                }


                /// <summary>
                /// The values for one fixture instance within a step. Function follows the slave's
                /// function list and VirtualFunction follows the effect layout built by AddNewStep.
                /// </summary>
                [Serializable()]
                public class cDevice
                {
                    [XmlAnyElement]
                    public XmlElement[] FutureElements = null;
                    public List<cDefinedByteValue> Function = new List<cDefinedByteValue>();
                    public List<cDefinedByteValue> VirtualFunction = new List<cDefinedByteValue>();

                    /// <summary>
                    /// True when none of the device's values is active.
                    /// </summary>
                    public bool IsEmpty
                    {
                        get
                        {
                            for (int i = 0; i < Function.Count; i++)
                            {
                                if (Function[i].isActivated) return false;
                            }
                            for (int i = 0; i < VirtualFunction.Count; i++)
                            {
                                if (VirtualFunction[i].isActivated) return false;
                            }
                            return true;
                        }
                    }

                    public void DeactivateValues()
                    {
                        for (int i = 0; i < Function.Count; i++)
                        {
                            Function[i].DeactivateValue();
                        }
                        for (int i = 0; i < VirtualFunction.Count; i++)
                        {
                            VirtualFunction[i].DeactivateValue();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// A byte that can be stored without being "defined". Only active values are exported and
        /// counted as non-empty. Setting Value always activates the entry, while DeactivateValue
        /// keeps the value and text.
        /// </summary>
        [Serializable()]
        public class cDefinedByteValue
        {
            /// <summary>
            /// All four fields start out false, 0 or null, so a new instance is inactive with value
            /// 0 and no text.
            /// </summary>
            private bool _isActive;
            private byte _Value;
            private string _Text;
            private bool _canXFade;
            [XmlAnyElement]
            public XmlElement[] FutureElements = null;


            /// <summary>
            /// Setting the value also activates the entry. Code that wants an inactive value must
            /// call DeactivateValue afterwards.
            /// </summary>
            public byte Value
            {
                get
                {
                    return _Value;
                }

                set
                {
                    _Value = value;
                    isActivated = true;
                }
            }

            /// <summary>
            /// Stored separately from Value and not updated when Value changes. Callers set it
            /// through GetTextFromValue, and CheckGroupPrograms refreshes stale texts.
            /// </summary>
            public string Text
            {
                get
                {
                    return _Text;
                }
                set
                {
                    _Text = value;
                }
            }

            /// <summary>
            /// Computes the text from the current value for the given function index. The stored
            /// Text is neither read nor changed.
            /// </summary>
            public string GetText(cDMXSlave slave, int FunctionIndex)
            {
                return EffectHelpers.GetFunctionOrEffectTextFromValue(FunctionIndex, slave, _Value);
            }


            public void DeactivateValue()
            {
                isActivated = false;
            }

            public bool isActivated
            {
                get
                {
                    return _isActive;
                }

                set
                {
                    _isActive = value;
                }
            }

            public bool CanXFade
            {
                get
                {
                    return _canXFade;
                }
                set
                {
                    _canXFade = value;
                }
            }


            /// <summary>
            /// isActivated is copied after Value because the Value setter activates the entry.
            /// Without that order an inactive source would produce an active copy.
            /// </summary>
            public cDefinedByteValue Clone()
            {
                cDefinedByteValue ret = new cDefinedByteValue();
                ret.Text = Text;
                ret.Value = Value;
                ret.isActivated = isActivated;
                ret.CanXFade = CanXFade;
                FileHandling.CloneFutureElements(this, ret);
                return ret;
            }
        }


        /// <summary>
        /// An int that can be stored without being "defined". It follows the same activation rules
        /// as cDefinedByteValue and is used for a step's NextStep.
        /// </summary>
        [Serializable()]
        public class cDefinedIntValue
        {
            private bool _isActive;
            private int _Value;
            [XmlAnyElement]
            public XmlElement[] FutureElements = null;


            /// <summary>
            /// Setting the value also activates it, so a plain -1 assignment still counts as
            /// defined.
            /// </summary>
            public int Value
            {
                get
                {
                    return _Value;
                }

                set
                {
                    _Value = value;
                    isActivated = true;
                }
            }

            public void DeactivateValue()
            {
                isActivated = false;
            }

            public bool isActivated
            {
                get
                {
                    return _isActive;
                }

                set
                {
                    _isActive = value;
                }
            }

            /// <summary>
            /// isActivated is copied after Value so that an inactive source stays inactive in the
            /// copy.
            /// </summary>
            public cDefinedIntValue Clone()
            {
                cDefinedIntValue ret = new cDefinedIntValue();
                ret.Value = Value;
                ret.isActivated = isActivated;
                FileHandling.CloneFutureElements(this, ret);
                return ret;
            }
        }
    }
}
