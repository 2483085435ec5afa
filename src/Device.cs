using System;
using System.Threading;
using log4net;
using NModbus;
using NModbus.Utility;

namespace KaltgasTool {
    /// <summary>
    /// Helper class to access devices on a modbus bus
    /// </summary>
    public class Device : IDevice {
        public const int WaitControllerMs = 50;

        /// <summary>
        /// Static: every Device instance shares one master and one default slave id, and each
        /// construction replaces both for all instances.
        /// </summary>
        static IModbusSerialMaster _device;
        static byte _slaveId;
        /// <summary>
        /// Starts at 0, so the first request to any nonzero slave waits WaitControllerMs.
        /// </summary>
        static byte _lastSlaveId;

        /// <summary>
        /// Helper class to access devices on a modbus bus
        /// </summary>
        /// <param name="device">Modbus object</param>
        /// <param name="slaveId">Default slave Id</param>
        public Device(IModbusSerialMaster device, byte slaveId = 1) {
            _device = device ?? throw new ArgumentNullException("device");
            _slaveId = slaveId;
        }

        #region public functions

        /// <summary>
        /// Reads the specified registers as float
        /// </summary>
        /// <param name="address">Address</param>
        /// <returns>The value read from the device</returns>
        public float? ReadFloat(ushort address) {
            if (null == _device) {
                return null;
            }
            guard(_slaveId);
            var regs = _device.ReadInputRegisters(_slaveId, address, 2);
            // The device sends the low word first, so regs[1] goes in as the high word.
            return ModbusUtility.GetSingle(regs[1], regs[0]);
        }

        /// <summary>
        /// Reads the parameter register (which has set the LO- and HI bytes misordered) as float.
        /// </summary>
        /// <param name="address">Address</param>
        /// <returns>The value read from the device or null</returns>
        public float? ReadParameterFloat(ushort address) {
            if (null == _device) {
                return null;
            }
            guard(_slaveId);
            var regs = _device.ReadInputRegisters(_slaveId, address, 2);
            var hi = BitConverter.GetBytes(regs[0]);
            var lo = BitConverter.GetBytes(regs[1]);
            // Each word is byte-swapped, and the first word is the low one. On a little-endian
            // host, regs {0x3412, 0x7856} give float bits 0x56781234.
            return ModbusUtility.GetSingle((ushort) (lo[0]*256 + lo[1]), (ushort) (hi[0]*256 + hi[1]));
        }

        /// <summary>
        /// Parses two 16-Bit values as parameter register to a float
        /// </summary>
        /// <param name="p1">First 16-Bit value</param>
        /// <param name="p2">>Second 16-Bit value</param>
        /// <returns>The float value</returns>
        public float ParseParameterFloat(ushort p1, ushort p2) {
            var hi = BitConverter.GetBytes(p1);
            var lo = BitConverter.GetBytes(p2);
            // Same decoding as ReadParameterFloat, with p1 in place of the first register.
            return ModbusUtility.GetSingle((ushort) (lo[0]*256 + lo[1]), (ushort) (hi[0]*256 + hi[1]));
        }

        /// <summary>
        /// Reads a block from the device
        /// </summary>
        /// <param name="address">First address</param>
        /// <param name="numRegisters">Number of registers</param>
        /// <returns></returns>
        public ushort[] ReadBlock(ushort address, ushort numRegisters) {
            if (null == _device) {
                return null;
            }
            guard(_slaveId);
            // Modbus limits one read to 125 registers; larger counts fail.
            return _device.ReadInputRegisters(_slaveId, address, numRegisters);
        }

        /// <summary>
        /// Writes one or sequential registers to the device
        /// </summary>
        /// <param name="startAddress">Start address</param>
        /// <param name="values">All values</param>
        public void WriteBlock(ushort startAddress, ushort[] values) {
            if (null == _device) {
                return;
            }
            guard(_slaveId);
            _device.WriteMultipleRegisters(_slaveId, startAddress, values);
        }

        /// <summary>
        /// Reads the specified register with the current slave ID
        /// </summary>
        /// <param name="startAddress">First address</param>
        /// <returns>Register value</returns>
        public ushort? ReadInt(ushort startAddress) {
            return ReadInt(startAddress, _slaveId);
        }

        /// <summary>
        /// Reads the specified register 
        /// </summary>
        /// <param name="startAddress">First address</param>
        /// <param name="slaveId">Selects a different slave</param>
        /// <returns>Register value</returns>
        public ushort? ReadInt(ushort startAddress, byte slaveId) {
            if (null == _device) {
                return null;
            }
            // The given id affects only this request; the default slave id stays as set by the
            // constructor.
            guard(slaveId);
            var regs = _device.ReadInputRegisters(slaveId, startAddress, 1);
            return regs[0];
        }

        /// <summary>
        /// Writes a value to the specified register
        /// </summary>
        /// <param name="startAddress">Address</param>
        /// <param name="value">16-Bit value</param>
        public void WriteInt(ushort startAddress, ushort value) {
            WriteInt(startAddress, value, _slaveId);
        }

        /// <summary>
        /// Writes a value into the selected slave
        /// </summary>
        /// <param name="startAddress">Address</param>
        /// <param name="value">16-Bit value</param>
        /// <param name="slaveId">Forces the slave ID</param>
        public void WriteInt(ushort startAddress, ushort value, byte slaveId) {
            if (null == _device) {
                return;
            }
            guard(slaveId);
            _device.WriteSingleRegister(slaveId, startAddress, value);
        }

        /// <summary>
        /// Writes a float value into the selected registers
        /// </summary>
        /// <param name="startAddress">First address</param>
        /// <param name="value">Value</param>
        public void WriteFloat(ushort startAddress, float value) {
            if (null == _device) {
                return;
            }
            guard(_slaveId);
            // Word order is low first, matching ReadFloat.
            _device.WriteMultipleRegisters(_slaveId, startAddress, GetFloatBytes(value));
        }

        /// <summary>
        /// Writes a float as parameter register with misordered bytes
        /// </summary>
        /// <param name="startAddress"></param>
        /// <param name="value"></param>
        public void WriteParameterFloat(ushort startAddress, float value) {
            if (null == _device) {
                return;
            }
            guard(_slaveId);
            var parts = GetFloatBytes(value);
            var hi = BitConverter.GetBytes(parts[0]);
            var lo = BitConverter.GetBytes(parts[1]);
            // Inverse of ReadParameterFloat: float bits 0x56781234 are written as {0x3412,
            // 0x7856}.
            var vals = new[] {(ushort) (hi[0]*256 + hi[1]), (ushort) (lo[0]*256 + lo[1])};
            _device.WriteMultipleRegisters(_slaveId, startAddress, vals);
        }

        /// <summary>
        /// Modifies a part in a parameter buffer to a float.
        /// Use <see cref="WriteBlock"/> for writing these modified bytes.
        /// </summary>
        /// <remarks>
        /// While writing be aware of that the float value starts from the least significant byte.
        /// </remarks>
        /// <param name="field">Buffer</param>
        /// <param name="offset">Start address</param>
        /// <param name="value">Float value</param>
        public void ModifyParameterFloat(ref ushort[] field, int offset, float value) {
            // Buffer-only encoding like WriteParameterFloat; field must have entries at offset and
            // offset + 1.
            var parts = GetFloatBytes(value);
            var hi = BitConverter.GetBytes(parts[0]);
            var lo = BitConverter.GetBytes(parts[1]);
            field[offset] = (ushort) (hi[0]*256 + hi[1]);
            field[offset + 1] = (ushort) (lo[0]*256 + lo[1]);
        }

        /// <summary>
        /// Modifies a part in a parameter buffer to an integer.
        /// Use <see cref="WriteBlock"/> for writing these modified bytes.
        /// </summary>
        /// <param name="field">Buffer</param>
        /// <param name="offset">Start address</param>
        /// <param name="byteZero">Least significant byte order</param>
        /// <param name="value">New value</param>
        public void ModifyParameterByte(ref ushort[] field, int offset, bool byteZero, byte value) {
            // parts is [low byte, high byte] on a little-endian host. Modbus sends the high byte
            // first, so byteZero replaces it: 0x1234 with 0xAB becomes 0xAB34, otherwise 0x12AB.
            var parts = BitConverter.GetBytes(field[offset]);
            if (byteZero) {
                field[offset] = (ushort) (value*256 + parts[0]);
            }
            else {
                field[offset] = (ushort) (parts[1]*256 + value);
            }
        }

        /// <summary>
        /// The cast keeps the low 16 bits: -1 becomes 0xFFFF and 70000 becomes 4464.
        /// </summary>
        public void ModifyParameterInt(ref ushort[] field, int offset, int value) {
            field[offset] = (ushort) value;
        }

        /// <summary>
        /// Converts a string to float and writes the result into the parameter register
        /// </summary>
        /// <param name="startAddress"></param>
        /// <param name="valueString"></param>
        public void WriteFloat(ushort startAddress, string valueString) {
            if (null == _device) {
                return;
            }
            guard(_slaveId);
            float value;
            // Parsing follows the current culture's decimal separator. Unparsable text throws
            // before anything is written.
            if (!float.TryParse(valueString, out value)) {
                throw new ArgumentOutOfRangeException("valueString");
            }
            _device.WriteMultipleRegisters(_slaveId, startAddress, GetFloatBytes(value));
        }

        /// <summary>
        /// Waits until the target can process again
        /// </summary>
        /// <remarks>
        /// This is needed to wait when switching to a different slave ID
        /// </remarks>
        /// <param name="slaveId">Next slave ID</param>
        static void guard(byte slaveId) {
            // Repeated requests to one slave run back to back. State is static and shared by all
            // instances.
            if (_lastSlaveId == slaveId) {
                return;
            }
            Thread.Sleep(WaitControllerMs);
            _lastSlaveId = slaveId;
        }

        /// <summary>
        /// Returns a floats as 2 integers
        /// </summary>
        /// <param name="f">Float value</param>
        /// <returns>0=Address, 1=Address+1</returns>
        public ushort[] GetFloatBytes(float f) {
            guard(_slaveId);
            var floatBytes = BitConverter.GetBytes(f);
            // On a little-endian host b0 is the low word: 1.0f (0x3F800000) gives {0x0000,
            // 0x3F80}.
            var b0 = (ushort) BitConverter.ToInt16(floatBytes, 0);
            var b1 = (ushort) BitConverter.ToInt16(floatBytes, 2);
            return new[] {b0, b1};
        }

        /// <summary>
        /// Switches the regulator on or off
        /// </summary>
        /// <param name="on">true for on-line operation, false for operating level</param>
        public void SwitchParameterPage(bool on) {
            WriteInt((ushort) JumoDTron.Register.ParamaterPage, (ushort) (on ? 2 : 1));
        }

        #endregion

        #region public types

        /// <summary>
        /// Meant for a using block: construction switches to parameter level and Dispose switches
        /// back. If the switch in the constructor throws, no object exists and Dispose is never
        /// called. A null device makes both steps no-ops.
        /// </summary>
        public class ParameterPage : IDisposable {
            readonly Device _mbus;

            /// <summary>
            /// Provides a scope for setting the device into parameter page. 
            /// </summary>
            /// <param name="mbus">Device to switch to parameter level</param>
            public ParameterPage(Device mbus) {
                if (null == mbus) {
                    return;
                }
                _mbus = mbus;
                _mbus.SwitchParameterPage(true);
            }

            /// <summary>
            /// Switches the regulator back to operator level
            /// </summary>
            public void Dispose() {
                // Each call writes again, so disposing twice sends the switch twice.
                _mbus?.SwitchParameterPage(false);
            }
        }

        #endregion
    }
}
