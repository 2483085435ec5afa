using System;
using System.Diagnostics;

namespace KaltgasTool {
    /// <summary>
    /// Access to the JUMO-Dtron-16 controller
    /// </summary>
    public class JumoDTron {
        /// <summary>
        /// Sent with the <see cref="JumoDTron.Register.BinaerfunktionenRegler"/> register parameter to switch
        /// Binary Output 1 into control mode
        /// </summary>
        public const ushort Binaerausgaenge110Steuerung1Mask = 0x8001;
        /// <summary>
        /// Sent with the <see cref="JumoDTron.Register.BinaerfunktionenRegler"/> register parameter to switch
        /// Binary Output 2 into control mode
        /// </summary>
        public const ushort Binaerausgaenge110Steuerung2Mask = 0x8002;
        /// <summary>
        /// Sent with the <see cref="JumoDTron.Register.Binaerausgaenge1Bis10Steuerung"/> register parameter to switch
        /// Binary Output 1 on resp. off
        /// </summary>
        public const ushort Binaerausgang1Mask = 0x0001;
        /// <summary>
        /// Sent with the <see cref="JumoDTron.Register.Binaerausgaenge1Bis10Steuerung"/> register parameter to switch
        /// Binary Output 2 on resp. off
        /// </summary>
        public const ushort Binaerausgang2Mask = 0x0002;
        /// <summary>
        /// ModBus address
        /// </summary>
        public const byte ModBusAddress = 0x01;

        /// <summary>
        /// Available addresses on DTron
        /// </summary>
        public enum Register {
            /// <summary>
            /// 1 = Operating level
            /// 2 = Parameter level
            /// </summary>
            ParamaterPage = 19,
            /// <summary>
            /// 32 Regler-Status
            /// </summary>
            ReglerStatus = 32,
            /// <summary>
            /// 33 Binärausgänge 1 bis 10
            /// </summary>
            Binaerausgaenge1Bis10 = 33,
            /// <summary>
            /// Current reading analog input 1 (float), read only
            /// </summary>
            Analogeingang1Temp = 0x0035,
            /// <summary>
            /// Current reading analog input 2 (float), read only
            /// </summary>
            Analogeingang2Temp = 0x0037,
            /// <summary>
            /// Setpoint on main controller (float)
            /// </summary>
            SollwertW1 = 0x3100,
            /// <summary>
            /// Switch digital outputs 1+2 directly on or off without further regulation.
            /// Requires
            /// 141 = 0
            /// 155 = 155
            /// </summary>
            /// <remarks>All bits off</remarks>
            Binaerausgaenge1Bis10Steuerung = 39,
            /// <summary>
            /// [float, float] SPL SPH (R6, R5)
            /// </summary>
            ParameterSplSph = 0x3008,
            /// <summary>
            /// [int, int, int, int] Operator level written values have no effect
            /// </summary>
            ParameterInp12 = 0x3500,
            /// <summary>
            /// [int, int, int, int] Operator level written values have no effect
            /// </summary>
            ParameterOut12 = 0x3618,
            /// <summary>
            /// [float, float, int, int, float, int, int, int] Operator level written values have no effect
            /// </summary>
            ParameterDisuDisl = 0x3800,
            /// <summary>
            /// DIN function for parameter set change over
            /// </summary>
            /// <remarks>Mapped to R7</remarks>
            ParametersatzUmschaltung = 0x0074,
            /// <summary>
            /// Binary function of the controller; Note: Binary outputs are not set directly.
            /// </summary>
            /// <values>Switch Binary Output 1 into control mode: 0x8001
            /// Switch Binary Output 2 into control mode: 0x8002
            /// Disable all: 0x0000
            /// </values>
            BinaerfunktionenRegler = 0x0070,
            /// <summary>
            /// [int, int, int, int, int] Sensor function/type analog input, Start point, end point measuring range, offset analog input, minimum measuring range
            /// </summary>
            ParameterCprAnalogSelector = 0x300C,
            /// <summary>
            /// Value of current parameter set
            /// </summary>
            RegelparameterSet1 = 0x3000,
            /// <summary>
            /// Full loop parameters for Set 2
            /// </summary>
            RegelparameterSet2 = 0x3014,

            // The names Controller uses, for the registers above and for those of the
            // Leistungssteller, which it reads and writes on slave 11.
            Pro = ParametersatzUmschaltung,
            ParameterCPr = ParameterCprAnalogSelector,
            SetPointVal = SollwertW1,
            ParameterSpl = ParameterSplSph,
            InputParameters = ParameterInp12,
            AnalogInputValueW = Analogeingang1Temp,
            AnalogInputValueW2 = Analogeingang2Temp,
            DigitalOutputsW1_W10 = Binaerausgaenge1Bis10,
            /// <summary>
            /// Reads 0x8000, bit 15 alone, while autotune runs.
            /// </summary>
            RelaisOutputUtoOpr = ReglerStatus,
            /// <summary>
            /// Carries the autotune start and stop bits.
            /// </summary>
            AdvancedFunction = BinaerfunktionenRegler,
            AutotuneParameterSetOffset1 = RegelparameterSet1,
            AutotuneParameterSetOffset2 = RegelparameterSet2,
            JetValue = Leistungssteller.Register.Jet,
            JetComputer = Leistungssteller.Register.ComputerJet,
            OnOffSwitch = Leistungssteller.Register.Masterrelais,
            AlarmAcknowledgment = Leistungssteller.Register.Hilfsrelais,
            GrenzwertAlarm = Leistungssteller.Register.Grenzwertalarm,
        }

        /// <summary>
        /// Member values equal Binaerausgang1Mask and Binaerausgang2Mask. A combination such as
        /// Ausgang1 | Ausgang2 = 0x0003 can therefore be cast to ushort in place of the masks.
        /// </summary>
        [Flags]
        public enum EBinaerausgaenge
        {
            Ausgang1 = 0x0001,
            Ausgang2 = 0x0002,
        }

        /// <summary>
        /// Serializable, so field names and types form the stored layout; renaming or retyping a
        /// field breaks reading data saved earlier. As the register offsets in the remarks show,
        /// float fields take two registers each and int fields one.
        /// </summary>
        [Serializable]
        public struct ParameterSet
        {
            /// <summary>
            /// Pb1 proportional band (float)
            /// </summary>
            /// <remarks>Register: <see cref="JumoDTron.Register.RegelparameterSet1"/>, R6</remarks>
            public float Pb1;            
            /// <summary>
            /// Pb2 proportional band (float)
            /// </summary>
            /// <remarks>Register: <see cref="JumoDTron.Register.RegelparameterSet1"/>+8, R7</remarks>
            public float Pb2;
            /// <summary>
            /// Dt derivative time in s - max 320
            /// </summary>
            /// <remarks>Register: <see cref="JumoDTron.Register.RegelparameterSet1"/>+13, R2</remarks>
            public int Dt;
            /// <summary>
            /// Rt of Integral time
            /// </summary>
            /// <remarks>Register: <see cref="JumoDTron.Register.RegelparameterSet1"/>+14, R3</remarks>
            public int Rt;
            /// <summary>
            /// cycle time float
            /// </summary>
            /// <remarks>Register: <see cref="JumoDTron.Register.RegelparameterSet1"/>+6, R8</remarks>
            public float Cy1;
            public float Cy2;            
            /// <summary>
            /// Db Deadband (float)
            /// </summary>
            /// <remarks>Register: <see cref="JumoDTron.Register.RegelparameterSet1"/>. R5</remarks>
            public float Db;
            /// <summary>
            /// hysteresis Output1 (float)
            /// </summary>
            /// <remarks>Register: <see cref="JumoDTron.Register.RegelparameterSet1"/>+18, R9</remarks>
            public float HyS1;
            public float HyS2;
            /// <summary>
            /// Tt HyS (float)
            /// </summary>
            /// <remarks>Register: <see cref="JumoDTron.Register.RegelparameterSet1"/>+16, R4</remarks>
            public int Tt;
            /// <summary>
            /// Note: Liegt der Parameter Db, Deadband, außerhalb des Werteintervalls
            /// 0.1 bis 100.0 °C, so liest das Gerät ihn als 0.0 °C (mit NumPress/16-Bit Softwareversion 3317.xx).
            /// Y0 manipulated variable for manual mode
            /// </summary>
            /// <remarks>Register: <see cref="JumoDTron.Register.ParameterDisuDisl"/>+14, 139</remarks>
            public int Y0;
            public int Y1;
            public int Y2;
        }


        /// <summary>
        /// RegelparameterSet2 starts 0x14 = 20 registers after RegelparameterSet1 (0x3014 -
        /// 0x3000). The highest named offset, HyS1 at +18, is a float and ends at +19, inside that
        /// span.
        /// </summary>
        [Serializable]
        public class AutotuneParameters
        {
            /// <summary>
            /// ParameterSet is a struct: reading ParameterSet1 into a local gives a copy, so
            /// changed values must be assigned back to this field.
            /// </summary>
            public ParameterSet ParameterSet1;
            public ParameterSet ParameterSet2;
        }
    }
    
}
