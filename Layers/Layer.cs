/*
 * Composites a 512-slot output frame from a stack of priority layers, one per ELayers value, each
 * slot holding a ramped value, a scaling factor and an optional pan/tilt position effect. Callers
 * stage changes with PrepareLayerValue and PrepareLayerEffect, which touch only the prepared
 * arrays. FlushPreparedLayerValues then copies the staged entries into the live stacks and resets
 * the staging. ProccessLayer, called each cycle with the elapsed time, advances every ramp, writes
 * layers from lowest to highest enum value so later layers overwrite earlier ones, applies effects
 * on top, and finally forces disabled slots back to the initial layer. The two-dimensional arrays
 * also serve as the lock objects these methods share.
 */
using System;

namespace Layers
{
    [Serializable]
    public class Layer
    {
        /// <summary>
        /// Order matters: the enum value is the first array index, and ProccessLayer writes layers
        /// in ascending order, so LAY_MANUAL writes last and LAY_Initial first.
        /// </summary>
        public enum ELayers
        {
            LAY_Initial,
            LAY_PGM_BOTTOM,
            LAY_PGM_NORMAL,
            LAY_PGM_TOP,
            LAY_PGM_PREVIEW,
            LAY_MANUAL
        }

        /// <summary>
        /// True only for the three LAY_PGM_* layers; initial, preview and manual are excluded.
        /// </summary>
        public static bool isDeskButtonLayer(ELayers layer)
        {
            return layer == ELayers.LAY_PGM_NORMAL ||
                   layer == ELayers.LAY_PGM_TOP || 
                   layer == ELayers.LAY_PGM_BOTTOM;
        }

        /// <summary>
        /// Per-slot enable flags indexed 0 to 511, unlike the 1-based addresses used by
        /// PrepareLayerValue; all start true, and a false entry makes ProccessLayer output the
        /// initial layer's value for that slot. An index outside 0..511 throws
        /// IndexOutOfRangeException.
        /// </summary>
        readonly bool[] _Enables;
        public void SetEnable(int adr)
        {
            _Enables[adr] = true;
        }

        public void ClearEnable(int adr)
        {
            _Enables[adr] = false;
        }

        public bool GetEnable(int adr)
        {
            return _Enables[adr];
        }

        public Layer()
        {
            _Enables = new bool[512];
            for(int i = 0; i < _Enables.Length; i++)
            {
                _Enables[i] = true;
            }
            _LayerCount = 0;
            // Counts the enum members instead of using the last value, so with the six current
            // members _LayerCount is 6 and every array below is 6 x 512.
            foreach (ELayers l in Enum.GetValues(typeof(ELayers)))
            {
                _LayerCount++;
            }
            _LayerStack = new TelteTro.iuRamp_Double[_LayerCount, 512];
            _PreparedValueList = new PerparedLayerValue[_LayerCount, 512];

            _LayerEffectStack = new LayerProgramEffectData[_LayerCount, 512];
            _PreparedLayerEffectList = new LayerProgramEffectData[_LayerCount, 512];

            lock (_LayerStack)
            {
                lock (_PreparedValueList)
                {
                    lock (_PreparedLayerEffectList)
                    {
                        for (int lay = 0; lay < _LayerCount; lay++)
                        {
                            for (int index = 0; index < 512; index++)
                            {
                                _LayerStack[lay, index] = new TelteTro.iuRamp_Double();
                                _PreparedValueList[lay, index] = new PerparedLayerValue();

                                _LayerEffectStack[lay, index] = null;
                                _PreparedLayerEffectList[lay, index] = null;
                            }
                        }
                    }
                }
            }

            // Sets the real starting values; the loop above only creates the objects.
            ClearAllLayers();
        }

        public void ClearAllLayers()
        {
            int startValue = 0;
            lock (_PreparedValueList)
            {
                lock (_PreparedLayerEffectList)
                {
                    lock (_LayerStack)
                    {
                        lock (_LayerEffectStack)
                        {
                            // Layer 0 starts at 0 with Hold set, so it contributes a value from
                            // the start; every higher layer starts at -1, which ProccessLayer
                            // skips, so those layers stay transparent until something is written
                            // to them.
                            for (int lay = 0; lay < _LayerCount; lay++)
                            {
                                for (int index = 0; index < 512; index++)
                                {
                                    _LayerStack[lay, index].Setpoint = startValue;
                                    _LayerStack[lay, index].Value = startValue;
                                    _LayerStack[lay, index].UserDouble = 1.0;
                                    _LayerStack[lay, index].Hold = (lay == 0); // LAY_Initial wird voll genommen
                                    _LayerStack[lay, index].SetParameters(0.0, 0.0, 255.0, TelteTro.iuRamp_Double.Mode.NormalRamp);

                                    _PreparedValueList[lay, index].Value = startValue;
                                    _PreparedValueList[lay, index].FadeTime = 0.0;
                                    _PreparedValueList[lay, index].Factor = 1.0;

                                    _LayerEffectStack[lay, index] = null;
                                    _PreparedLayerEffectList[lay, index] = null;
                                }
                                startValue = -1; // ab LAY_PGM_BOTTOM beginnen wir mit -1, weil wir da die Faederfunktion brauchen
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets staged values from StartLayer upward to transparent (-1, no fade, factor 1); only
        /// when StartLayer is LAY_Initial does that first layer get 0 instead. Example:
        /// LAY_PGM_BOTTOM resets layers 1 to 5 to -1 and leaves layer 0's staged values untouched.
        /// </summary>
        public void ClearPreparedLayerValues(ELayers StartLayer)
        {
            int startValue = -1;
            if(StartLayer == ELayers.LAY_Initial)
            {
                startValue = 0;
            }
            lock(_PreparedValueList)
            {
                for (int lay = (int)StartLayer; lay < _LayerCount; lay++)
                {
                    for (int index = 0; index < 512; index++)
                    {
                        _PreparedValueList[lay, index].Value = startValue;
                        _PreparedValueList[lay, index].FadeTime = 0.0;
                        _PreparedValueList[lay, index].Factor = 1.0;
                    }
                    startValue = -1; // ab LAY_PGM_BOTTOM beginnen wir mit -1, weil wir da die Faederfunktion brauchen
                }
            }
        }

        public void ClearPreparedLayerEffects(ELayers StartLayer)
        {
            lock (_PreparedLayerEffectList)
            {
                for (int lay = (int)StartLayer; lay < _LayerCount; lay++)
                {
                    for (int index = 0; index < 512; index++)
                    {
                        _PreparedLayerEffectList[lay, index] = null;
                    }
                }
            }
        }

        /// <summary>
        /// adress is 1-based, so address 1 lands in slot 0 and 512 in slot 511; 0 or anything above
        /// 512 throws. A negative value stages the layer as transparent for that slot.
        /// </summary>
        public void PrepareLayerValue(ELayers layer, int adress, int value, double FadeTime = 0.0, double factor = 1.0)
        {
            lock (_PreparedValueList)
            {
                _PreparedValueList[(int)layer, adress - 1].Value = value;
                _PreparedValueList[(int)layer, adress - 1].FadeTime = FadeTime;
                _PreparedValueList[(int)layer, adress - 1].Factor = factor;
            }
        }

        /// <summary>
        /// The effect is stored under its lowest valid address, so two effects sharing that lowest
        /// address replace each other; the slot only decides where the effect is kept, not which
        /// channels it drives.
        /// </summary>
        public void PrepareLayerEffect(ELayers layer, LayerProgramEffectData layerEffectData)
        {
            lock (_PreparedLayerEffectList)
            {
                _PreparedLayerEffectList[(int)layer, layerEffectData.GetSmallestEffectAdress() - 1] = layerEffectData;
            }
        }

        /// <summary>
        /// Lock order is prepared values, prepared effects, layer stack, effect stack, which
        /// matches ClearAllLayers.
        /// </summary>
        public void FlushPreparedLayerValues()
        {
            lock (_PreparedValueList)
            {
                lock (_PreparedLayerEffectList)
                {
                    lock (_LayerStack)
                    {
                        lock (_LayerEffectStack)
                        {
                            // Every slot of every layer is written, including unchanged ones;
                            // WriteLayerValue ignores values equal to the current setpoint apart
                            // from updating the factor.
                            for (int lay = 0; lay < _LayerCount; lay++)
                            {
                                for (int index = 0; index < 512; index++)
                                {
                                    WriteLayerValue((ELayers)lay, index, _PreparedValueList[lay, index].Value, _PreparedValueList[lay, index].FadeTime, _PreparedValueList[lay, index].Factor);
                                    WriteLayerEffect((ELayers)lay, index);
                                }
                            }
                        }
                    }

                    // Runs while _PreparedValueList is still held; Monitor locks are reentrant, so
                    // the nested lock inside does not block. LAY_Initial's staged values are kept
                    // and therefore re-applied on every flush.
                    ClearPreparedLayerValues(ELayers.LAY_PGM_BOTTOM);
                    ClearPreparedLayerEffects(ELayers.LAY_Initial); // ab Intial werden auch alle Layer gelöscht
                }
            }
        }

        /// <summary>
        /// Only touches the ramp when the value differs from the current setpoint. A negative value
        /// or no fade time jumps straight there with Hold set; otherwise the ramp gets the fade
        /// time twice and the distance from the old setpoint, e.g. setpoint 0 to value 255 with a 2
        /// s fade gives SetParameters(2, 2, 255, NormalRamp), and Hold is cleared. The factor is
        /// stored even when the value is unchanged.
        /// </summary>
        private void WriteLayerValue(ELayers layer, int index, int value, double FadeTime = 0.0, double factor = 1.0)
        {
            if (index >= 0 && index <= 511)
            {
                lock (_LayerStack)
                {
                    if (value != _LayerStack[(int)layer, index].Setpoint)
                    {
                        if ((value < 0) || (FadeTime <= 0.0))
                        {
                            _LayerStack[(int)layer, index].Value = value;
                            _LayerStack[(int)layer, index].Hold = true;
                        }
                        else
                        {
                            _LayerStack[(int)layer, index].SetParameters(FadeTime, FadeTime, Math.Abs(_LayerStack[(int)layer, index].Setpoint - (double)value), TelteTro.iuRamp_Double.Mode.NormalRamp);
                            _LayerStack[(int)layer, index].Hold = false;
                        }
                        _LayerStack[(int)layer, index].Setpoint = value;
                    }
                    _LayerStack[(int)layer, index].UserDouble = factor;
                }
            }
        }

        /// <summary>
        /// Mirrors the staged effect for one slot into the live stack: null clears the slot, and a
        /// non-null entry is stored as a fresh clone, so ProccessLayer never runs the staged object
        /// itself.
        /// </summary>
        private void WriteLayerEffect(ELayers layer, int index)
        {
            LayerProgramEffectData eff = _PreparedLayerEffectList[(int)layer, index];
            if(eff == null)
            {
                _LayerEffectStack[(int)layer, index] = null;
            }
            else
            {
                if(_LayerEffectStack[(int)layer, index] == null)
                {
                    _LayerEffectStack[(int)layer, index] = eff.Clone();
                }
                else // required layer has already been initialized -> change parameters of layer but do not reset PhaseOffset
                {
                    // Both the time base and the phase offset are carried from the running effect
                    // into the new clone, so changing the parameters of an active effect does not
                    // restart its motion.
                    uint timeBase;
                    double PhaseOffset;
                    _LayerEffectStack[(int)layer, index].EffectData.BackupPersistentData(out timeBase, out PhaseOffset);
                    _LayerEffectStack[(int)layer, index] = eff.Clone();
                    _LayerEffectStack[(int)layer, index].EffectData.RestorePersistentData(timeBase, PhaseOffset);
                }
            }
        }

        /// <summary>
        /// Incremented once per ProccessLayer call and passed to the effect calculations; in the
        /// default unchecked context it wraps to 0 after uint.MaxValue.
        /// </summary>
        uint CycleCount;
        readonly TelteTro.iuRamp_Double[,] _LayerStack;
        /// <summary>
        /// Only the value stack, the enable flags and the counters take part in serialization; the
        /// staged arrays and the live effect stack are marked NonSerialized.
        /// </summary>
        [NonSerialized] readonly PerparedLayerValue[,] _PreparedValueList;
        [NonSerialized] readonly LayerProgramEffectData[,] _PreparedLayerEffectList;

        [NonSerialized] readonly LayerProgramEffectData[,] _LayerEffectStack;
        readonly int _LayerCount;

        /// <summary>
        /// OutputData needs at least 512 entries; slots that no layer writes keep whatever byte the
        /// caller passed in. CallCycle_s is handed to each ramp's DoRamp.
        /// </summary>
        public void ProccessLayer(ref byte[] OutputData, double CallCycle_s)
        {
            CycleCount++;
            lock (_LayerStack)
            {
                for (int lay = 0; lay < _LayerCount; lay++)
                {
                    for (int index = 0; index < 512; index++)
                    {
                        _LayerStack[lay, index].DoRamp(CallCycle_s);
                        // A negative ramp value makes this layer transparent here, leaving the
                        // byte written by a lower layer in place.
                        if (_LayerStack[lay, index].Value >= 0.0)
                        {
                            // The factor is clamped to 0..1 and the clamped value stored back.
                            // Example: value 200 with factor 0.5 gives byte 100; the cast
                            // truncates, so 127.5 becomes 127.
                            if (_LayerStack[lay, index].UserDouble < 0.0) _LayerStack[lay, index].UserDouble = 0.0;
                            if (_LayerStack[lay, index].UserDouble > 1.0) _LayerStack[lay, index].UserDouble = 1.0;
                            OutputData[index] = (byte)((_LayerStack[lay, index].Value) * (_LayerStack[lay, index].UserDouble));
                        }
                    }

                    // Effects run after this layer's values, so they start from the bytes composed
                    // by this and all lower layers, and higher layers can still overwrite them.
                    for (int index = 0; index < 512; index++)
                    {
                        LayerProgramEffectData eff = _LayerEffectStack[lay, index];
                        if (eff != null)
                        {
                            // detect 16bit values
                            int curPanFull = 0;
                            // Coarse and fine bytes are combined into one 16-bit position, e.g.
                            // coarse 0x12 and fine 0x34 give 0x1234; a missing coarse or fine
                            // address leaves that half at 0.
                            if (LayerProgramEffectData.isValidAdress(eff.PanAdress)) { curPanFull |= OutputData[eff.PanAdress - 1] << 8; }
                            if (LayerProgramEffectData.isValidAdress(eff.PanFineAdress)) { curPanFull |= OutputData[eff.PanFineAdress - 1]; }

                            int curTiltFull = 0;
                            if (LayerProgramEffectData.isValidAdress(eff.TiltAdress)) { curTiltFull |= OutputData[eff.TiltAdress - 1] << 8; }
                            if (LayerProgramEffectData.isValidAdress(eff.TiltFineAdress)) { curTiltFull |= OutputData[eff.TiltFineAdress - 1]; }

                            // perform position effect
                            int calcPanFull = eff.EffectData.Get16BitPanValue(CycleCount, curPanFull);
                            int calcTiltFull = eff.EffectData.Get16BitTiltValue(CycleCount, curTiltFull);

                            // write data
                            if (LayerProgramEffectData.isValidAdress(eff.PanAdress)) { OutputData[eff.PanAdress - 1] = (byte)eff.EffectData.GetHighByte(calcPanFull); }
                            if (LayerProgramEffectData.isValidAdress(eff.PanFineAdress)) { OutputData[eff.PanFineAdress - 1] = (byte)eff.EffectData.GetLowByte(calcPanFull); }
                            if (LayerProgramEffectData.isValidAdress(eff.TiltAdress)) { OutputData[eff.TiltAdress - 1] = (byte)eff.EffectData.GetHighByte(calcTiltFull); }
                            if (LayerProgramEffectData.isValidAdress(eff.TiltFineAdress)) { OutputData[eff.TiltFineAdress - 1] = (byte)eff.EffectData.GetLowByte(calcTiltFull); }
                        }
                    }
                }

                // Alle Kanäle bei denen in Kanalebene Enable 0 ist werden aus Layer 0 überschrieben
                for(int index = 0; index < 512; index ++)
                {
                    // Uses layer 0's value without its factor, so a disabled slot ignores every
                    // higher layer and every effect.
                    if(_Enables[index] == false)
                    {
                        OutputData[index] = (byte)(_LayerStack[0, index].Value);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs effect parameters with up to four 1-based output addresses; -1 marks an address as
        /// unused.
        /// </summary>
        public class LayerProgramEffectData
        {
            public EffectData.ProgramEffectData EffectData;

            public int PanAdress = -1;
            public int TiltAdress = -1;
            public int PanFineAdress = -1;
            public int TiltFineAdress = -1;

            /// <summary>
            /// Valid addresses are 1 to 512 inclusive, matching the 1-based offsets subtracted in
            /// ProccessLayer.
            /// </summary>
            public static bool isValidAdress(int adr)
            {
                return !(adr < 1 || adr > 512); 
            }

            /// <summary>
            /// Returns the lowest positive address among the four, or -1 when none is at most 512.
            /// Example: pan 10, pan fine 11, tilt 12 gives 10; all at -1 leaves the 99999 start
            /// value and yields -1.
            /// </summary>
            public int GetSmallestEffectAdress()
            {
                int smallestAdress = 99999;
                if((PanAdress > 0) && (PanAdress < smallestAdress)) { smallestAdress = PanAdress; }
                if ((TiltAdress > 0) && (TiltAdress < smallestAdress)) { smallestAdress = TiltAdress; }
                if ((PanFineAdress > 0) && (PanFineAdress < smallestAdress)) { smallestAdress = PanFineAdress; }
                if ((TiltFineAdress > 0) && (TiltFineAdress < smallestAdress)) { smallestAdress = TiltFineAdress; }
                if (smallestAdress > 512) return -1;
                return smallestAdress;
            }

            /// <summary>
            /// Copies the four addresses and a clone of EffectData into a new instance.
            /// </summary>
            public LayerProgramEffectData Clone()
            {
                LayerProgramEffectData result = new LayerProgramEffectData();
                result.EffectData = this.EffectData.Clone();
                result.PanAdress = this.PanAdress;
                result.TiltAdress = this.TiltAdress;
                result.PanFineAdress = this.PanFineAdress;
                result.TiltFineAdress = this.TiltFineAdress;

                return result;
            }
        }

        /// <summary>
        /// Staged entry for one slot: a negative Value means transparent, a FadeTime of 0 or less
        /// means jump, and Factor becomes the ramp's UserDouble.
        /// </summary>
        struct PerparedLayerValue
        {
            public int Value;
            public double FadeTime;
            public double Factor;
        }
    }
}
