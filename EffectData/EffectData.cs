using System;
using System.Collections.Generic;

using DMX_Slave;

namespace EffectData
{
    public static class GlobalConstants
    {
        /// <summary>
        /// Table entries per degree of an effect's cycle; a table holds 360 * STEPS_PER_GRAD
        /// positions.
        /// </summary>
        public const int STEPS_PER_GRAD = 4;
    }

    /// <summary>
    /// One pan/tilt figure: positions X (pan) and Y (tilt) from -1 to 1, one per table step.
    /// </summary>
    public class EffectValueTable
    {
        public string Name;
        public double[] X;
        public double[] Y;

        public EffectValueTable(string name, Func<double, double> x, Func<double, double> y)
        {
            Name = name;
            int count = 360 * GlobalConstants.STEPS_PER_GRAD;
            X = new double[count];
            Y = new double[count];
            for (int i = 0; i < count; i++)
            {
                double angle = 2.0 * Math.PI * i / count;
                X[i] = x(angle);
                Y[i] = y(angle);
            }
        }
    }

    public static class EffectList
    {
        /// <summary>
        /// The effect selection value is the index in this list.
        /// </summary>
        public static readonly List<EffectValueTable> Effects = new List<EffectValueTable>
        {
            new EffectValueTable("Circle", Math.Sin, Math.Cos),
            new EffectValueTable("Eight", Math.Sin, a => Math.Sin(2.0 * a)),
            new EffectValueTable("Pan", Math.Sin, a => 0.0),
            new EffectValueTable("Tilt", a => 0.0, Math.Sin),
        };
    }

    /// <summary>
    /// The running state of one effect on one pan/tilt set: it moves the 16-bit pan/tilt position
    /// below it along the selected figure.
    /// </summary>
    public class ProgramEffectData
    {
        /// <summary>
        /// Each pan/tilt set of a device has these virtual functions, in this order: selection,
        /// size, speed, phase offset.
        /// </summary>
        public const int EffectVirtualFunctionCount = 4;

        public static readonly cDMXSlave.cFunction EffectFunc_EffectSelection = NewSelectionFunction();
        public static readonly cDMXSlave.cFunction EffectFunc_EffectSize = NewFunction("FX Size", cDMXSlave.enumDMXSlaveFunction._effect_Size, cDMXSlave.enumDMXSlaveFunctionNumerType.PercentSigned, 127);
        public static readonly cDMXSlave.cFunction EffectFunc_EffectSpeed = NewFunction("FX Speed", cDMXSlave.enumDMXSlaveFunction._effect_Speed, cDMXSlave.enumDMXSlaveFunctionNumerType.Percent, 128);
        public static readonly cDMXSlave.cFunction EffectFunc_EffectPhaseOffset = NewFunction("FX Phase Offset", cDMXSlave.enumDMXSlaveFunction._effect_PhaseOffset, cDMXSlave.enumDMXSlaveFunctionNumerType.Percent, 0);

        EffectValueTable effect = EffectList.Effects[0];
        double panTiltRatio = 1.0;
        double size;
        double stepsPerCycle;
        double phaseOffsetSteps;
        bool reversePan;
        bool reverseTilt;

        // persistent: the cycle the position was last advanced at, and the position in the table
        uint timeBase;
        bool timeBaseValid;
        double position;

        static cDMXSlave.cFunction NewFunction(string name, cDMXSlave.enumDMXSlaveFunction type, cDMXSlave.enumDMXSlaveFunctionNumerType numberType, int zeroValue)
        {
            return new cDMXSlave.cFunction
            {
                Name = name,
                Type = type,
                NumberType = numberType,
                ZeroValue = zeroValue,
                XFadeType = cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDisabled
            };
        }

        static cDMXSlave.cFunction NewSelectionFunction()
        {
            var f = NewFunction("FX Selection", cDMXSlave.enumDMXSlaveFunction._effect_Selection, cDMXSlave.enumDMXSlaveFunctionNumerType.FixedList, 0);
            for (int i = 0; i < EffectList.Effects.Count; i++)
            {
                byte max = (byte)(i == EffectList.Effects.Count - 1 ? 255 : i);
                f.FixedValueList.Add(new cDMXSlave.cFixedValues { Text = EffectList.Effects[i].Name, Value = (byte)i, Min = (byte)i, Max = max });
            }
            return f;
        }

        /// <summary>
        /// size runs from -1 to 1 (a negative size mirrors the figure); speed 0..255 gives 0 to 64
        /// table steps per layer cycle; phaseOffset 0..255 shifts the figure by up to one turn, so
        /// devices of a group can run apart.
        /// </summary>
        public void SetParameters(EffectValueTable effect, double panTiltRatio, double size, byte speed, byte phaseOffset, bool reversePan, bool reverseTilt)
        {
            this.effect = effect;
            this.panTiltRatio = panTiltRatio > 0.0 ? panTiltRatio : 1.0;
            this.size = Math.Max(-1.0, Math.Min(1.0, size));
            stepsPerCycle = speed / 4.0;
            phaseOffsetSteps = phaseOffset / 256.0 * effect.X.Length;
            this.reversePan = reversePan;
            this.reverseTilt = reverseTilt;
        }

        int Index(uint cycleCount)
        {
            if (!timeBaseValid)
            {
                timeBase = cycleCount;
                timeBaseValid = true;
            }
            position = (position + (uint)(cycleCount - timeBase) * stepsPerCycle) % effect.X.Length;
            timeBase = cycleCount;
            return (int)((position + phaseOffsetSteps) % effect.X.Length);
        }

        static int Move(int current, double offset, bool reverse)
        {
            int value = current + (int)Math.Round(reverse ? -offset : offset);
            return Math.Max(0, Math.Min(0xFFFF, value));
        }

        /// <summary>
        /// At size 1 tilt swings a quarter of its range each way; pan swings less by the model's
        /// pan/tilt angle ratio, so a circle stays round.
        /// </summary>
        public int Get16BitPanValue(uint cycleCount, int currentPan)
        {
            return Move(currentPan, effect.X[Index(cycleCount)] * size * 0x4000 / panTiltRatio, reversePan);
        }

        public int Get16BitTiltValue(uint cycleCount, int currentTilt)
        {
            return Move(currentTilt, effect.Y[Index(cycleCount)] * size * 0x4000, reverseTilt);
        }

        public int GetHighByte(int value16)
        {
            return (value16 >> 8) & 0xFF;
        }

        public int GetLowByte(int value16)
        {
            return value16 & 0xFF;
        }

        public void BackupPersistentData(out uint timeBase, out double PhaseOffset)
        {
            timeBase = this.timeBase;
            PhaseOffset = position;
        }

        public void RestorePersistentData(uint timeBase, double PhaseOffset)
        {
            this.timeBase = timeBase;
            timeBaseValid = true;
            position = PhaseOffset;
        }

        public ProgramEffectData Clone()
        {
            return (ProgramEffectData)MemberwiseClone();
        }
    }

    public static class EffectHelpers
    {
        public enum FunctionType
        {
            Normal,
            EffectControllerSelectFunction,
            EffectControllerSizeFunction,
            EffectControllerSpeedFunction,
            EffectControllerPhaseOffsetFunction
        }

        /// <summary>
        /// Indices past the slave's functions address its effect functions, one block of
        /// EffectVirtualFunctionCount per pan/tilt set; other indices give null.
        /// </summary>
        public static cDMXSlave.cFunction GetFunctionFromIndex(int functionIndex, cDMXSlave slave)
        {
            if (slave == null || functionIndex < 0) return null;
            if (functionIndex < slave.FunctionList.Count) return slave.FunctionList[functionIndex];
            switch (GetEffectFunctionFromFunctionIndex(functionIndex, slave))
            {
                case FunctionType.EffectControllerSelectFunction: return ProgramEffectData.EffectFunc_EffectSelection;
                case FunctionType.EffectControllerSizeFunction: return ProgramEffectData.EffectFunc_EffectSize;
                case FunctionType.EffectControllerSpeedFunction: return ProgramEffectData.EffectFunc_EffectSpeed;
                case FunctionType.EffectControllerPhaseOffsetFunction: return ProgramEffectData.EffectFunc_EffectPhaseOffset;
                default: return null;
            }
        }

        public static FunctionType GetEffectFunctionFromFunctionIndex(int functionIndex, cDMXSlave slave)
        {
            int virtualIndex = functionIndex - slave.FunctionList.Count;
            if (virtualIndex < 0 || virtualIndex >= slave.GetMovementIndices().Count * ProgramEffectData.EffectVirtualFunctionCount)
            {
                return FunctionType.Normal;
            }
            return FunctionType.EffectControllerSelectFunction + virtualIndex % ProgramEffectData.EffectVirtualFunctionCount;
        }

        public static string GetFunctionOrEffectTextFromValue(int functionIndex, cDMXSlave slave, byte value)
        {
            cDMXSlave.cFunction f = GetFunctionFromIndex(functionIndex, slave);
            return f == null ? string.Empty : f.GetTextFromValue(value);
        }
    }
}
