using System;

namespace KaltgasTool {
    /// <summary>
    /// Class for access to the slave device "Leistungssteller PIP"
    /// </summary>
    public class Leistungssteller {
        /// <summary>
        /// ModBus address
        /// </summary>
        public const byte ModBusAddress = 11;

        #region public types

        /// <summary>
        /// All register addresses of Leistungssteller
        /// </summary>
        public enum Register {
            /// <summary>
            /// Water jet on/off
            /// </summary>
            Jet = 0x50,
            /// <summary>
            /// Computer loop for water jet; available on new models,
            /// </summary>
            ComputerJet = 0x56,
            /// <summary>
            /// Relais function for master output 
            /// </summary>
            Masterrelais = 0x52,
            /// <summary>
            /// Relais function for auxiliary output 
            /// </summary>
            Hilfsrelais = 0x53,
            /// <summary>
            /// Push button for slave device
            /// </summary>
            Slavetaster = 0x54,
            /// <summary>
            /// Prepare writing to the EEPROM
            /// </summary>
            Eeprom = 0x41,
            /// <summary>
            /// Alarm configuration for heating class
            /// </summary>
            Grenzwertalarm = 0x42,
        }

        /// <summary>
        /// Alarmbits for writing/reading the alarm register
        /// </summary>
        [Flags]
        public enum EGrenzwertalarm {
            /// <summary>
            /// Bits may be combined: Jet | Heater gives 0x03. Keep each member a distinct single
            /// bit so that a value read back from the alarm register decodes unambiguously.
            /// </summary>
            Jet = 0x01,
            Heater = 0x02
        }
        #endregion
    }
}
