/*
 * Talks over Modbus through one Device to the units at JumoDTron.ModBusAddress and
 * Leistungssteller.ModBusAddress, polling live readings every 500 ms and exposing setpoint, jet,
 * power, alarm and configuration parameters as properties. The shared timer runs updateValues,
 * which fills cached readings and IsFound; most setters write to the device inside a TimerLock and
 * update the cache. Configuration blocks are read once by readParameter, edited byte- or
 * float-wise in cached arrays and written back whole inside Device.ParameterPage.
 * UpdateParameterValues or Init clears that cache. One EEPROM word holds the Sph maximum in its
 * low byte and the no-chamber marker in its high byte.
 */
using System;
using System.Threading;
using System.Timers;
using KaltgasTool.Properties;
using NModbus.Utility;
using Timer = System.Timers.Timer;

namespace KaltgasTool
{
    public class Controller : IDisposable
    {
        public const float Mintemp = -196;
        public const float Maxtemp = 200;
        public const int MinJet = 0;
        public const int MaxJet = 100;
        public const int MainTimerInterval = 500;

        /// <summary>
        /// IsCryo counts analog input 2 as cryo when it lies within CryoMaxDongleDiff of
        /// CryoDongleTemp: a reading of 315 differs by 4, below 10, so cryo; 309 differs by exactly
        /// 10 and is not.
        /// </summary>
        public const int CryoDongleTemp = 319;
        public const int CryoMaxDongleDiff = 10;

        /// <summary>
        /// The timer is static, so every Controller instance shares one polling timer and one lock.
        /// Dispose stops it for all of them and takes this instance's handler off it.
        /// </summary>
        private static readonly Timer TimerDataAcquire = new Timer();

        /// <summary>
        /// _alarm, _binaerausgaenge110, _computerJet, _currentJet, _power, _sollwertW1 and
        /// _grenzwertAlarm are refreshed by each poll, so a value set through a property holds only
        /// until the next successful read replaces it.
        /// </summary>
        private bool _alarm;
        /// <summary>
        /// IsHeaterOn tests a mask bit in this digital outputs word.
        /// </summary>
        private ushort? _binaerausgaenge110;
        private bool _computerJet;
        /// <summary>
        /// Raw CPr word; the CPr property exposes its byte at BitConverter index 1 and keeps the
        /// other byte when writing.
        /// </summary>
        private int? _cpr;
        /// <summary>
        /// Returned by Jet until a poll succeeds; a failed poll leaves it unchanged.
        /// </summary>
        private int? _currentJet = 53;
        /// <summary>
        /// Disl value saved the first time cryo preparation overrides it and restored by
        /// PrepareParameters(false); it is never cleared, so later cryo runs keep the first saved
        /// value.
        /// </summary>
        private int? _dislSafe;
        /// <summary>
        /// Two-word block from ParameterDisuDisl: word 0 holds Disl at byte index 0 and Disu at
        /// index 1, word 1 holds DecP at index 1.
        /// </summary>
        private ushort[] _disuDisl;
        /// <summary>
        /// Polled limit alarm code: 1 and 3 flag the jet, 2 and 3 the heater; the fallback 200
        /// flags neither.
        /// </summary>
        private ushort? _grenzwertAlarm;
        /// <summary>
        /// 26-word block from InputParameters holding the unit, sensor and linearization bytes and
        /// the two offset floats.
        /// </summary>
        private ushort[] _inp12;
        private bool _isChamber;
        private bool _isCryo;
        /// <summary>
        /// Latches the IsCryo result once PrepareParameters succeeds; Init clears it so detection
        /// runs again.
        /// </summary>
        private bool _isCryoIsSet;
        private bool _isModeNoChamber;
        /// <summary>
        /// Stays null when device creation in the constructor throws ArgumentNullException; each
        /// poll then fails into the fallbacks until Init succeeds.
        /// </summary>
        private Device _mbus;
        /// <summary>
        /// Out2 lives at byte index 0 and Out1 at index 1 of this word.
        /// </summary>
        private ushort _out12;
        /// <summary>
        /// Set once readParameter has filled all blocks; while set, parameter getters use the
        /// cached arrays with no bus traffic.
        /// </summary>
        private bool _parameterAlreadyRead;
        private bool _power;
        /// <summary>
        /// Sph maximum from the low byte of the EEPROM word; readParameter falls back to 200 when
        /// it cannot be read.
        /// </summary>
        private ushort? _sphMax;
        /// <summary>
        /// Four words from ParameterSpl: the Spl float in words 0–1 and the Sph float in words 2–3.
        /// </summary>
        private ushort[] _splsph;
        /// <summary>
        /// Returned by Sollwert until the first successful poll; a failed poll copies it into
        /// Analogeingang1, so before any success input 1 shows 44.
        /// </summary>
        private float? _sollwertW1 = 44;

        /// <summary>
        /// Each instance adds its handler to the shared timer and resets its interval, then polls
        /// once before enabling it, so readings and IsFound are set before the first tick. Only
        /// ArgumentNullException from device creation is caught; other exceptions propagate to the
        /// caller.
        /// </summary>
        public Controller(string controllerPort, int controllerBaudRate, int controllerDataBits, int controllerParity, int controllerStopBits)
        {
            TimerDataAcquire.Elapsed += timerHandler;
            TimerDataAcquire.Interval = MainTimerInterval;
            try {
                _mbus = new Device(DeviceFactory.Create(controllerPort, controllerBaudRate, controllerDataBits, controllerParity, controllerStopBits), JumoDTron.ModBusAddress);
            } catch (ArgumentNullException) { }
            updateValues();
            TimerDataAcquire.Enabled = true;
        }

        /// <summary>
        /// ParameterSphKgw's setter writes nothing while this is false.
        /// </summary>
        public bool IsKgw { get; set; }

        public bool IsCryo
        {
            get
            {
                // Once latched, the cached result is returned without checking input 2 again.
                if (_isCryoIsSet) {
                    return _isCryo;
                }
                // A null input 2 counts as 0, a difference of 319, so not cryo; the fallback 42
                // after a failed poll gives 277, also not cryo.
                var cryoDiff = Math.Abs(Analogeingang2.GetValueOrDefault() - CryoDongleTemp);
                _isCryo = cryoDiff < CryoMaxDongleDiff;
                // PrepareParameters returns false when no device exists, so the check repeats on
                // the next get instead of latching.
                _isCryoIsSet = PrepareParameters(_isCryo);
                return _isCryo;
            }
        }

        public bool IsModeNoChamber
        {
            get
            {
                // Reads the EEPROM on every get rather than using a cache.
                using (new TimerLock(TimerDataAcquire)) {
                    _isModeNoChamber = ReadEepromIsModeNoChamber();
                }
                return _isModeNoChamber;
            }
        }

        public bool IsControllingChamber
        {
            get
            {
                using (new TimerLock(TimerDataAcquire)) {
                    try {
                        // A null read compares unequal to 2 and reports false; on an exception the
                        // previous value is kept.
                        _isChamber = _mbus.ReadInt((ushort)JumoDTron.Register.Pro) == 2;
                    } catch { }
                }
                return _isChamber;
            }
            set
            {
                // CPr is written before the early return, so it becomes 2 or 1 even when the
                // chamber state already matches.
                CPr = value ? 2 : 1;
                // The comparison uses the cached _isChamber, not a fresh read of Pro.
                if (value == _isChamber)
                    return;
                using (new TimerLock(TimerDataAcquire)) {
                    try {
                        _mbus.WriteInt((ushort)JumoDTron.Register.Pro, (ushort)(value ? 2 : 1));
                    } catch { }
                }
                _isChamber = value;
            }
        }

        public bool IsFound { get; private set; }

        public bool IsHeaterOn => bitTest(_binaerausgaenge110, JumoDTron.Binaerausgang1Mask);

        public int CPr
        {
            get
            {
                using (new TimerLock(TimerDataAcquire)) {
                    // The read is wrapped in Device.ParameterPage like the other parameter blocks;
                    // a failed read keeps the previous cached word.
                    using (new Device.ParameterPage(_mbus)) {
                        try {
                            _cpr = _mbus.ReadInt((ushort)JumoDTron.Register.ParameterCPr);
                        } catch { }
                    }
                    // Returns the byte at BitConverter index 1 of the cached word, or 0 when
                    // nothing was ever read.
                    return getLByte(_cpr);
                }
            }
            set

            {
                // The getter fills the cache first so the other byte can be preserved.
                if (!_cpr.HasValue) {
                    var _ = CPr; //update cache
                }
                if (getLByte(_cpr) == value)
                    return;
                // The new byte goes into bits 8–15 and the other byte is kept: cached 0x0105 with
                // value 2 gives 0x0205.
                var newValue = (ushort)((value * 256) + getUByte(_cpr));
                using (new TimerLock(TimerDataAcquire)) {
                    using (new Device.ParameterPage(_mbus)) {
                        try {
                            _mbus.WriteInt((ushort)JumoDTron.Register.ParameterCPr, newValue);
                        } catch { }
                    }
                }
                // The cache is updated even when the write threw.
                _cpr = newValue;
            }
        }

        public float? Sollwert
        {
            get => _sollwertW1;
            set
            {
                using (new TimerLock(TimerDataAcquire)) {
                    try {
                        // A null setpoint is written as 0 but cached as null until the next poll
                        // reads the real value.
                        _mbus.WriteFloat((ushort)JumoDTron.Register.SetPointVal, value.GetValueOrDefault());
                    } catch { }
                }
                _sollwertW1 = value;
            }
        }

        public float? Analogeingang1 { get; private set; }

        public float? Analogeingang2 { get; private set; }

        public bool IsComputerJet
        {
            get { return _computerJet; }
            set
            {
                // The cache is set before the write and stays set even if the write fails.
                _computerJet = value;
                using (new TimerLock(TimerDataAcquire)) {
                    try {
                        _mbus.WriteInt((ushort)JumoDTron.Register.JetComputer, value ? (ushort)1 : (ushort)0, Leistungssteller.ModBusAddress);
                    } catch { }
                }
                // The pause gives the controller time between this write and the next request.
                Thread.Sleep(Device.WaitControllerMs);
            }
        }

        public int? Jet
        {
            get => _currentJet;
            set
            {
                // Writes are skipped for an unchanged or negative value and while no device
                // answers; a null value passes when the cache is not null and is written as 0.
                if ((value == _currentJet) || (value < 0) || !IsFound)
                    return;
                _currentJet = value;
                using (new TimerLock(TimerDataAcquire)) {
                    try {
                        _mbus.WriteInt((ushort)JumoDTron.Register.JetValue, (ushort)_currentJet.GetValueOrDefault(), Leistungssteller.ModBusAddress);
                    } catch { }
                }
            }
        }

        public bool IsPower
        {
            get => _power;
            set
            {
                // Unlike Jet there is no IsFound check: any exception from the write is swallowed
                // and the cache still holds the new value.
                _power = value;
                using (new TimerLock(TimerDataAcquire)) {
                    try {
                        _mbus.WriteInt((ushort)JumoDTron.Register.OnOffSwitch, (ushort)(value ? 1 : 0), Leistungssteller.ModBusAddress);
                    } catch { }
                }
            }
        }

        public bool IsAlarm
        {
            get => _alarm;
            set
            {
                _alarm = value;
                using (new TimerLock(TimerDataAcquire)) {
                    try {
                        _mbus.WriteInt((ushort)JumoDTron.Register.AlarmAcknowledgment, (ushort)(value ? 1 : 0), Leistungssteller.ModBusAddress);
                    } catch { }
                }
            }
        }

        public int? ParameterDisl
        {
            get
            {
                // Without a device, the getters in this group return fixed values that match what
                // SendDefaultParameters writes, here 2.
                if (IsFound) {
                    readParameter();
                    // Disl is the byte at BitConverter index 0 of word 0; writeDualValue with
                    // offset 0 replaces that same byte.
                    return getUByte(_disuDisl[0]);
                }
                return 2;
            }
            set
            {
                // The block must already be cached; this setter does not call readParameter, and
                // it writes only when the byte differs.
                if ((_disuDisl == null) || !IsFound) {
                    return;
                }
                if (getUByte(_disuDisl[0]) != value) {
                    writeDualValue(JumoDTron.Register.ParameterDisuDisl, value, ref _disuDisl[0], 0);
                }
            }
        }

        public int? ParameterDisu
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    return getLByte(_disuDisl[0]);
                }
                return 1;
            }
            set
            {
                if ((_disuDisl == null) || !IsFound) {
                    return;
                }
                if (getLByte(_disuDisl[0]) != value) {
                    // Offset 1 targets the byte at index 1, the one the getter reads with
                    // getLByte.
                    writeDualValue(JumoDTron.Register.ParameterDisuDisl, value, ref _disuDisl[0], 1);
                }
            }
        }

        public int? ParameterDecP
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    return getLByte(_disuDisl[1]);
                }
                return 1;
            }
            set
            {
                if (!value.HasValue || !IsFound) {
                    return;
                }
                // Unlike the Disl and Disu setters, this one reads the block first when it is
                // missing.
                if (_disuDisl == null) {
                    readParameter();
                }
                // Builds word 1 with the new value at byte index 1 and its other byte kept, then
                // writes the whole two-word block, so words 0 and 1 go out together.
                var values = BitConverter.GetBytes(_disuDisl[1]);
                values[1] = (byte)value;
                _mbus.ModifyParameterInt(ref _disuDisl, 1, BitConverter.ToUInt16(values, 0));
                using (new TimerLock(TimerDataAcquire)) {
                    using (new Device.ParameterPage(_mbus)) {
                        _mbus.WriteBlock((ushort)JumoDTron.Register.ParameterDisuDisl, _disuDisl);
                    }
                }
            }
        }

        public int? ParameterOut1
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    // Out1 is byte index 1 of the cached word, Out2 index 0; each setter changes
                    // only its own byte through writeDualValue.
                    return BitConverter.GetBytes(_out12)[1];
                }
                return 1;
            }
            set
            {
                if (IsFound) {
                    writeDualValue(JumoDTron.Register.ParameterOut12, value, ref _out12, 1);
                }
            }
        }

        public int? ParameterOut2
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    return BitConverter.GetBytes(_out12)[0];
                }
                return 0;
            }
            set
            {
                if (IsFound) {
                    writeDualValue(JumoDTron.Register.ParameterOut12, value, ref _out12, 0);
                }
            }
        }

        public float ParameterSpl
        {
            get
            {
                // This getter does not check IsFound; a failed decode yields -180, which scaleTemp
                // leaves unchanged as it lies within -196 to 200.
                Logger.Log.DebugFormat("Controller ParameterSpl get Started");
                readParameter();
                Logger.Log.DebugFormat("Controller ParameterSpl get ParameterRead");
                float value;
                using (new TimerLock(TimerDataAcquire)) {
                    try {
                        value = _mbus.ParseParameterFloat(_splsph[0], _splsph[1]);
                    } catch {
                        value = -180;
                    }
                }
                Logger.Log.DebugFormat("Controller ParameterSpl get Value decoded");
                // Values outside -196 to 200 are clamped, for example 250 becomes 200.
                return scaleTemp(value);
            }
            set
            {
                if (IsFound) {
                    // The value is clamped, stored into words 0–1 of the cached block, and the
                    // whole four-word block is written.
                    setParamFloatValue(scaleTemp(value), 0, (ushort)JumoDTron.Register.ParameterSpl, ref _splsph);
                }
            }
        }

        public float ParameterSph
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    // The stored value is capped at ParameterSphKgw before clamping: with a cap of
                    // 100, a stored 150 reads as 100.
                    var value = _mbus.ParseParameterFloat(_splsph[2], _splsph[3]);
                    if (value > ParameterSphKgw) {
                        value = ParameterSphKgw;
                    }
                    return scaleTemp(value);
                }
                return 120;
            }
            set
            {
                // Sets the cap first, which writes the EEPROM only when IsKgw and IsFound hold;
                // the value is then capped by whatever ParameterSphKgw returns. With IsKgw false
                // and a stored maximum of 100, setting 150 writes 100.
                ParameterSphKgw = (ushort)value;
                if (value > ParameterSphKgw) {
                    value = ParameterSphKgw;
                }
                if (IsFound) {
                    // Offset 2 places the float in words 2–3, after Spl, in the block starting at
                    // ParameterSpl.
                    setParamFloatValue(scaleTemp(value), 2, (ushort)JumoDTron.Register.ParameterSpl, ref _splsph);
                }
            }
        }

        public int? ParameterUnit
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    // Unit is the byte at index 1 of word 0; the setter passes byteZero true for
                    // it, as Sensor1 and Sensor2 do for their index-1 bytes.
                    return getLByte(_inp12[0]);
                }
                return 0;
            }
            set
            {
                if (!value.HasValue || !IsFound) {
                    return;
                }
                if (_inp12 == null) {
                    readParameter();
                }
                // Unlike the other block writers, this one swallows failures.
                try {
                    _mbus.ModifyParameterByte(ref _inp12, 0, true, (byte)value);
                    using (new TimerLock(TimerDataAcquire)) {
                        using (new Device.ParameterPage(_mbus)) {
                            _mbus.WriteBlock((ushort)JumoDTron.Register.InputParameters, _inp12);
                        }
                    }
                } catch { }
            }
        }

        public int? ParameterLinearization1
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    // Linearization bytes sit at index 0 and are written with byteZero false.
                    return getUByte(_inp12[2]);
                }
                return 1;
            }
            set
            {
                if (IsFound) {
                    writeInp12ParamByte(value, 2, false);
                }
            }
        }

        public int? ParameterSensor1
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    return getLByte(_inp12[3]);
                }
                return 1;
            }
            set
            {
                if (IsFound) {
                    writeInp12ParamByte(value, 3, true);
                }
            }
        }

        public float ParameterOffset1
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    // Offset1 is a float across words 8 and 9; the setter replaces the same two
                    // words through setParamFloatValue.
                    return _mbus.ParseParameterFloat(_inp12[8], _inp12[9]);
                }
                return 0;
            }
            set
            {
                if (IsFound) {
                    setParamFloatValue(value, 8, (ushort)JumoDTron.Register.InputParameters, ref _inp12);
                }
            }
        }

        public int? ParameterLinearization2
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    // Word 14 carries two settings, Linearization2 at byte index 0 and Sensor2 at
                    // index 1, so both setters rewrite the same word with different byteZero
                    // flags.
                    return getUByte(_inp12[14]);
                }
                return 1;
            }
            set
            {
                if (IsFound) {
                    writeInp12ParamByte(value, 14, false);
                }
            }
        }

        public int? ParameterSensor2
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    return getLByte(_inp12[14]);
                }
                return 1;
            }
            set
            {
                if (IsFound) {
                    writeInp12ParamByte(value, 14, true);
                }
            }
        }

        public int ParameterSphKgw
        {
            get
            {
                readParameter();
                // Uses the _isCryo field, so it reflects the last IsCryo evaluation; in cryo mode
                // the cap comes from settings, otherwise from the EEPROM low byte, or 0 when that
                // is null.
                if (_isCryo) {
                    return Settings.Default.CryoMaxTemp;
                }
                return _sphMax ?? 0;
            }
            set
            {
                if (!IsKgw || !IsFound)
                    return;
                // The cache is updated even when WriteEepromSphMax refuses a value above 255 or
                // cannot read the word; its result is not checked.
                _sphMax = (ushort)value;
                using (new TimerLock(TimerDataAcquire)) {
                    WriteEepromSphMax((ushort)_sphMax);
                }
            }
        }

        public float? ParameterOffset2
        {
            get
            {
                if (IsFound) {
                    readParameter();
                    // Returns null when the block could not be read.
                    if (_inp12 == null) {
                        return null;
                    }

                    //Because Inp12 Off2 is aligned over 16Bit, we have to do some bit manipulations at this point

                    var value1 = BitConverter.GetBytes(_inp12[19]);
                    var value2 = BitConverter.GetBytes(_inp12[20]);
                    var value3 = BitConverter.GetBytes(_inp12[21]);

                    // The low word is built from word 20's byte index 1 over word 19's index 0,
                    // the high word from word 21's index 1 over word 20's index 0; NModbus'
                    // GetSingle then joins them high word first.
                    return ModbusUtility.GetSingle((ushort)((value3[1] * 256) + value2[0]), (ushort)((value2[1] * 256) + value1[0]));
                }
                return 0;
            }
            set
            {
                if (!IsFound) {
                    return;
                }
                if (_inp12 == null) {
                    readParameter();
                }
                // Checked again because readParameter can return without filling the block.
                if (_inp12 == null) {
                    return;
                }

                // GetFloatBytes yields two words; the setter spreads them so the getter
                // reassembles the same two words.
                var bytes = _mbus.GetFloatBytes(value.GetValueOrDefault());

                //Because Inp12 Off2 is aligned over 16Bit, we have to do some bit manipulations at this point

                var newOff1 = BitConverter.GetBytes(bytes[0]);
                var newOff2 = BitConverter.GetBytes(bytes[1]);

                var byte2Off1 = BitConverter.GetBytes(_inp12[19]);
                var byte3Off2 = BitConverter.GetBytes(_inp12[21]);

                // Word 19 keeps its byte at index 1 and word 21 its byte at index 0; the four
                // float bytes fill word 19 index 0, both bytes of word 20 and word 21 index 1.
                _inp12[19] = (ushort)((byte2Off1[1] * 256) + newOff1[0]);
                _inp12[20] = (ushort)((newOff1[1] * 256) + newOff2[0]);
                _inp12[21] = (ushort)((newOff2[1] * 256) + byte3Off2[0]);

                using (new TimerLock(TimerDataAcquire)) {
                    using (new Device.ParameterPage(_mbus)) {
                        _mbus.WriteBlock((ushort)JumoDTron.Register.InputParameters, _inp12);
                    }
                }
            }
        }

        /// <summary>
        /// A polled value of 3 sets both this flag and IsGrenzwertalarmJet.
        /// </summary>
        public bool IsGrenzwertalarmHeater => (_grenzwertAlarm == 2) || (_grenzwertAlarm == 3);

        public bool IsGrenzwertalarmJet => (_grenzwertAlarm == 1) || (_grenzwertAlarm == 3);

        public bool IsAutotune
        {
            get
            {
                if (!IsFound)
                    return false;
                using (new TimerLock(TimerDataAcquire)) {
                    // Reads the device on each get; only 32768 reports true, and exceptions from
                    // the read propagate.
                    return _mbus.ReadInt((ushort)JumoDTron.Register.RelaisOutputUtoOpr) == 32768;
                }
            }
            set
            {
                if (!IsFound)
                    return;
                using (new TimerLock(TimerDataAcquire)) {
                    // Pulses a bit: ORs in 128 when enabling or 8192 when disabling, holds it for
                    // 50 ms, then writes back the original word. A null read skips both writes.
                    var actual = _mbus.ReadInt((ushort)JumoDTron.Register.AdvancedFunction);
                    if (actual != null) {
                        var actualValue = (ushort)actual;
                        _mbus.WriteInt((ushort)JumoDTron.Register.AdvancedFunction, (ushort)(actualValue | (value ? 128 : 8192)));
                        Thread.Sleep(50);
                        _mbus.WriteInt((ushort)JumoDTron.Register.AdvancedFunction, actualValue);
                    }
                }
            }
        }

        public void Dispose()
        {
            TimerDataAcquire.Enabled = false;
            TimerDataAcquire.Stop();
            TimerDataAcquire.Elapsed -= timerHandler;
        }

        public bool PrepareParameters(bool isCryo)
        {
            if (_mbus == null)
                return false;
            // In cryo mode the jet is zeroed, computer jet control is switched on, offset 2 is
            // cleared and Disl is replaced by the CryoDisl setting after saving the old value
            // once.
            if (isCryo) {
                Jet = 0;
                IsComputerJet = true;
                ParameterOffset2 = 0;
                if (!_dislSafe.HasValue) {
                    _dislSafe = ParameterDisl;
                }

                ParameterDisl = Settings.Default.CryoDisl;
                IsComputerJet = true;
            } else {
                // Outside cryo mode the saved Disl is restored and Sph is capped to
                // ParameterSphKgw.
                if (_dislSafe.HasValue) {
                    ParameterDisl = _dislSafe;
                }
                if (ParameterSph > ParameterSphKgw) {
                    ParameterSph = ParameterSphKgw;
                }
            }
            // Both branches end by writing the lowest allowed setpoint, -196.
            Sollwert = Mintemp;
            return true;
        }

        /// <summary>
        /// Runs on a thread-pool thread for each tick of the shared timer.
        /// </summary>
        private void timerHandler(object sender, ElapsedEventArgs e)
        {
            updateValues();
        }

        /// <summary>
        /// All values are polled inside one TimerLock. If any read throws, fixed fallback values
        /// are shown in place of live data, IsFound turns false, and input 1 mirrors the setpoint.
        /// </summary>
        private void updateValues()
        {
            try {
                using (new TimerLock(TimerDataAcquire)) {
                    Logger.Log.InfoFormat("Controller: updating input Values");
                    // A throw part-way through keeps any _sollwertW1 and _currentJet already read
                    // in this pass, since the catch does not reset them; the other fields take
                    // fallbacks.
                    Analogeingang1 = _mbus.ReadFloat((ushort)JumoDTron.Register.AnalogInputValueW);
                    Analogeingang2 = _mbus.ReadFloat((ushort)JumoDTron.Register.AnalogInputValueW2);
                    _sollwertW1 = _mbus.ReadFloat((ushort)JumoDTron.Register.SetPointVal);
                    _binaerausgaenge110 = _mbus.ReadInt((ushort)JumoDTron.Register.DigitalOutputsW1_W10);
                    _currentJet = _mbus.ReadInt((ushort)JumoDTron.Register.JetValue, Leistungssteller.ModBusAddress);
                    _computerJet = _mbus.ReadInt((ushort)JumoDTron.Register.JetComputer, Leistungssteller.ModBusAddress) == 1;
                    _power = _mbus.ReadInt((ushort)JumoDTron.Register.OnOffSwitch, Leistungssteller.ModBusAddress) == 1;
                    _alarm = _mbus.ReadInt((ushort)JumoDTron.Register.AlarmAcknowledgment, Leistungssteller.ModBusAddress) == 1;
                    _grenzwertAlarm = _mbus.ReadInt((ushort)JumoDTron.Register.GrenzwertAlarm, Leistungssteller.ModBusAddress);
                }
                // Only a complete pass sets IsFound; a null result from a read is stored without
                // counting as a failure.
                IsFound = true;
            } catch {
                Logger.Log.DebugFormat("Controller: updateValues Exception");
                IsFound = false;
                Analogeingang1 = _sollwertW1;
                Analogeingang2 = 42;
                _binaerausgaenge110 = 0;
                _computerJet = true;
                _power = true;
                _alarm = false;
                _grenzwertAlarm = 200;
            }
        }

        public void Init(string controllerPort, int controllerBaudRate, int controllerDataBits, int controllerParity, int controllerStopBits)
        {
            using (new TimerLock(TimerDataAcquire)) {
                try {
                    _mbus = new Device(DeviceFactory.Create(controllerPort, controllerBaudRate, controllerDataBits, controllerParity, controllerStopBits), JumoDTron.ModBusAddress);
                    // Reading the EEPROM maximum doubles as a presence check: any exception here
                    // leaves IsFound false and skips the poll and block read.
                    _sphMax = ReadEepromSphMax();
                } catch {
                    IsFound = false;
                    return;
                }
                IsFound = true;
                _isCryoIsSet = false;
                // The new device is polled at once, so that cryo detection reads its input 2
                // rather than the fallbacks, and the blocks cached before are read again.
                _parameterAlreadyRead = false;
                updateValues();
                using (new Device.ParameterPage(_mbus)) {
                    // Only the Spl/Sph block is read here; the other blocks wait for
                    // readParameter, since the flag was cleared.
                    _splsph = _mbus.ReadBlock((ushort)JumoDTron.Register.ParameterSpl, 4);
                    return;
                }
            }
        }

        /// <summary>
        /// Masks with bit and compares to bit, so every bit in the mask must be set: 0x0005 with
        /// mask 0x0001 is true, and a null value yields false.
        /// </summary>
        private static bool bitTest(ushort? value, ushort bit) => (value & bit) == bit;

        /// <summary>
        /// Replaces the byte at BitConverter index offset of a cached word, writes the word on the
        /// parameter page and updates the caller's cached word even if the write threw: previous
        /// 0x0102, offset 0, value 5 gives 0x0105.
        /// </summary>
        private void writeDualValue(JumoDTron.Register address, int? value, ref ushort previousValue, int offset)
        {
            if (value == null)
                return;
            var values = BitConverter.GetBytes(previousValue);
            values[offset] = (byte)value;
            var newValue = BitConverter.ToUInt16(values, 0);
            using (new TimerLock(TimerDataAcquire)) {
                using (new Device.ParameterPage(_mbus)) {
                    try {
                        _mbus.WriteInt((ushort)address, newValue);
                    } catch { }
                }
            }
            previousValue = newValue;
        }

        public void SendDefaultParameters()
        {
            // DecP runs first and reads the blocks if missing, which the Disu and Disl setters
            // need; every setter here writes nothing while IsFound is false.
            ParameterDecP = 1;
            ParameterDisu = 1;
            ParameterDisl = 2;
            ParameterSpl = Mintemp;
            ParameterSph = 120;
            ParameterUnit = 0;
            ParameterOffset1 = 0;
            ParameterOffset2 = 0;
            ParameterLinearization1 = 1;
            ParameterSensor1 = 1;
            ParameterLinearization2 = 1;
            ParameterSensor2 = 1;
            ParameterOut1 = 1;
            ParameterOut2 = 0;
            Logger.Log.InfoFormat("Controller Default Parameters sent!");
        }

        private void writeInp12ParamByte(int? value, int offset, bool byteZero)
        {
            // Reads the block first if missing, edits one byte in the cached array, then writes
            // all 26 words back; exceptions here are not caught.
            if ((value == null) || (_mbus == null)) {
                return;
            }
            if (_inp12 == null) {
                readParameter();
            }
            _mbus.ModifyParameterByte(ref _inp12, offset, byteZero, (byte)value);
            using (new TimerLock(TimerDataAcquire)) {
                using (new Device.ParameterPage(_mbus)) {
                    _mbus.WriteBlock((ushort)JumoDTron.Register.InputParameters, _inp12);
                }
            }
        }

        private void setParamFloatValue(float value, int offset, ushort address, ref ushort[] paramBlock)
        {
            // The cached block is edited in place through the ref before the write, so it holds
            // the new float even if the write fails.
            _mbus.ModifyParameterFloat(ref paramBlock, offset, value);
            using (new TimerLock(TimerDataAcquire)) {
                using (new Device.ParameterPage(_mbus)) {
                    _mbus.WriteBlock(address, paramBlock);
                }
            }
        }

        /// <summary>
        /// On a little-endian machine index 1 holds bits 8–15 and index 0 bits 0–7, so 0x0201 gives
        /// 2 and 1; null counts as 0.
        /// </summary>
        private static int getLByte(int? value) => BitConverter.GetBytes(value ?? 0)[1];
        private static int getUByte(int? value) => BitConverter.GetBytes(value ?? 0)[0];

        private void readParameter()
        {
            if (_parameterAlreadyRead)
                return;
            using (new TimerLock(TimerDataAcquire)) {
                try {
                    if (_mbus == null) {
                        // A missing device is turned into an exception so the catch below sets the
                        // 200 fallback.
                        throw new Exception();
                    }
                    using (new Device.ParameterPage(_mbus)) {
                        _disuDisl = _mbus.ReadBlock((ushort)JumoDTron.Register.ParameterDisuDisl, 2);
                        // If the first block is null, the method returns before the other blocks
                        // and _sphMax are updated, and the flag below stays unset.
                        if (_disuDisl == null) {
                            return;
                        }
                        _out12 = _mbus.ReadInt((ushort)JumoDTron.Register.ParameterOut12).GetValueOrDefault();
                        _splsph = _mbus.ReadBlock((ushort)JumoDTron.Register.ParameterSpl, 4);
                        _inp12 = _mbus.ReadBlock((ushort)JumoDTron.Register.InputParameters, 26);
                    }
                    // A null EEPROM read also falls back to 200.
                    _sphMax = ReadEepromSphMax() ?? 200;
                } catch {
                    // The flag stays unset, so the next getter reads the blocks again.
                    _sphMax = 200;
                    return;
                }
            }
            _parameterAlreadyRead = true;
        }

        public ushort? ReadEepromSphMax()
        {
            // Only the low byte belongs to the Sph maximum, the high byte being the no-chamber
            // marker: 0xE896 reads as 150.
            var eepromWord = _mbus.ReadInt((ushort)Leistungssteller.Register.Eeprom, Leistungssteller.ModBusAddress);
            if (eepromWord == null)
                return null;

            //Mask bits not used for value
            return (ushort)(eepromWord & 0xFF);
        }

        public bool WriteEepromSphMax(ushort value)
        {
            var eepromWord = _mbus.ReadInt((ushort)Leistungssteller.Register.Eeprom, Leistungssteller.ModBusAddress);
            // Values above 255 are refused with false rather than truncated; otherwise the high
            // byte is kept: word 0xE8C8 with 150 becomes 0xE896.
            if ((eepromWord != null) && (value <= 255)) {
                var newValue = (ushort)((eepromWord & 0xFF00) + (value & 0xFF));
                _mbus.WriteInt((ushort)Leistungssteller.Register.Eeprom, newValue, Leistungssteller.ModBusAddress);
                return true;
            }
            return false;
        }

        public bool ReadEepromIsModeNoChamber()
        {
            try {
                var eepromWord = _mbus.ReadInt((ushort)Leistungssteller.Register.Eeprom, Leistungssteller.ModBusAddress);
                if (eepromWord != null) {
                    // Only the high byte is compared, so the low byte does not matter: 0xE896
                    // means no chamber, 0x0096 does not.
                    return (eepromWord & 0xFF00) == 0xE800; //E8 00
                }
                return true; //assume no chamber
            } catch {
                return false; //if error occurred, show chamber
            }
        }

        public bool WriteEepromIsModeNoChamber(bool enable)
        {
            var eepromWord = _mbus.ReadInt((ushort)Leistungssteller.Register.Eeprom, Leistungssteller.ModBusAddress);
            if (eepromWord == null) {
                return false;
            }

            // Keeps the low byte and sets the high byte to 0xE8 or 0: word 0x0096 with enable true
            // becomes 0xE896. Unlike the read, exceptions propagate.
            var newValue = (ushort)((eepromWord & 0xFF) + (enable ? 0xE800 : 0)); //E8 00
            _mbus.WriteInt((ushort)Leistungssteller.Register.Eeprom, newValue, Leistungssteller.ModBusAddress);
            return true;
        }

        /// <summary>
        /// Clamps to Mintemp and Maxtemp; NaN fails both comparisons and is returned unchanged.
        /// </summary>
        private static float scaleTemp(float value)
        {
            if (value > Maxtemp) {
                value = Maxtemp;
            }
            if (value < Mintemp) {
                value = Mintemp;
            }
            return value;
        }

        public static bool IsValidTemp(string text)
        //Minimum Temp range is "-196"
        {
            // float.TryParse uses the current culture; both bounds are inclusive, so -196 and 200
            // pass and -196.5 fails.
            return float.TryParse(text, out var temp) && (temp >= Mintemp) && (temp <= Maxtemp);
        }

        public void UpdateParameterValues()
        {
            // The next parameter getter then reads all blocks from the device again.
            _parameterAlreadyRead = false;
        }

        public JumoDTron.AutotuneParameters ReadAutotuneParameterSet()
        {
            // Both sets are read under one lock; a null read leaves a field at 0 rather than
            // throwing.
            using (new TimerLock(TimerDataAcquire)) {
                return new JumoDTron.AutotuneParameters {
                    ParameterSet1 = readParameterSet((int)JumoDTron.Register.AutotuneParameterSetOffset1),
                    ParameterSet2 = readParameterSet((int)JumoDTron.Register.AutotuneParameterSetOffset2),
                };
            }
        }

        private JumoDTron.ParameterSet readParameterSet(int address)
        {
            // The read order fixes the register layout: floats take two registers and ints one, so
            // from the base Pb1 is at +0, Pb2 +2, Dt +4, Rt +5, Cy1 +6, and the set spans 20
            // registers.
            var sp = new SequentialParameter(_mbus, address);
            return new JumoDTron.ParameterSet {
                Pb1 = sp.ReadNextFloat(),
                Pb2 = sp.ReadNextFloat(),
                Dt = sp.ReadNextInt(),
                Rt = sp.ReadNextInt(),
                Cy1 = sp.ReadNextFloat(),
                Cy2 = sp.ReadNextFloat(),
                Db = sp.ReadNextFloat(),
                HyS1 = sp.ReadNextFloat(),
                HyS2 = sp.ReadNextFloat(),
                Tt = sp.ReadNextInt(),
                Y0 = sp.ReadNextInt(),
                Y1 = sp.ReadNextInt(),
                Y2 = sp.ReadNextInt(),
            };
        }

        public void WriteAutotuneParameterSet(JumoDTron.AutotuneParameters values)
        {
            using (new TimerLock(TimerDataAcquire)) {
                writeParameterSet((int)JumoDTron.Register.AutotuneParameterSetOffset1, values.ParameterSet1);
                writeParameterSet((int)JumoDTron.Register.AutotuneParameterSetOffset2, values.ParameterSet2);
            }
        }

        private void writeParameterSet(int address, JumoDTron.ParameterSet value)
        {
            // Writes fields in the order readParameterSet reads them; the WriteNext overload
            // picked by each field's type decides whether the cursor moves by two or one.
            var sp = new SequentialParameter(_mbus, address);
            sp.WriteNext(value.Pb1);
            sp.WriteNext(value.Pb2);
            sp.WriteNext(value.Dt);
            sp.WriteNext(value.Rt);
            sp.WriteNext(value.Cy1);
            sp.WriteNext(value.Cy2);
            sp.WriteNext(value.Db);
            sp.WriteNext(value.HyS1);
            sp.WriteNext(value.HyS2);
            sp.WriteNext(value.Tt);
            sp.WriteNext(value.Y0);
            sp.WriteNext(value.Y1);
            sp.WriteNext(value.Y2);
        }

        /// <summary>
        /// Cursor over consecutive registers: each float read or write advances two registers, each
        /// int one.
        /// </summary>
        private class SequentialParameter
        {
            private readonly IDevice _mbus;
            private int _address;

            public SequentialParameter(IDevice mbus, int baseAddress)
            {
                _address = baseAddress;
                _mbus = mbus;
            }

            public float ReadNextFloat()
            {
                var value = _mbus.ReadFloat((ushort)_address);
                _address += 2;
                return value ?? 0;
            }

            public int ReadNextInt()
            {
                var value = _mbus.ReadInt((ushort)_address);
                _address += 1;
                return value ?? 0;
            }

            public void WriteNext(float value)
            {
                _mbus.WriteFloat((ushort)_address, value);
                _address += 2;
            }

            public void WriteNext(int value)
            {
                // The int is cast to ushort, so only values 0–65535 keep their value.
                _mbus.WriteInt((ushort)_address, (ushort)value);
                _address += 1;
            }
        }
    }
}
