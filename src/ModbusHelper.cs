/*
 * Turns register reads and writes on a Modbus serial master into typed values for one default
 * slave. Floats span two registers with the low word first, and parameter floats additionally swap
 * the two bytes inside each word. Every device call first goes through guard, which pauses when
 * the target slave differs from the last one addressed. The Modify methods edit register arrays in
 * memory without device access. ParameterPage switches the parameter page on for the length of a
 * using block.
 */
using System;
using System.Threading;
using Modbus.Device;
using Modbus.Utility;
namespace KaltgasTool
{
    /// <summary>
    /// Each instance keeps its own device and default slave; the last slave id is shared, as the
    /// serial line is.
    /// </summary>
    public class ModbusHelper : IModbusHelper
    {
        public ModbusHelper(IModbusSerialMaster device, byte slaveId = 1)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            _device = device;
            _slaveId = slaveId;
        }


        /// <summary>
        /// Pause in milliseconds before addressing a slave other than the last one addressed.
        /// </summary>
        public const int WaitControllerMs = 50;

        /// <summary>
        /// _lastSlaveId starts at 0, so the first call with a nonzero slave id also sleeps.
        /// </summary>
        private static void guard(byte slaveId)
        {
            if (_lastSlaveId == slaveId) return;

            Thread.Sleep(WaitControllerMs);
            _lastSlaveId = slaveId;
        }



        private IModbusSerialMaster _device;
        private byte _slaveId;
        private static byte _lastSlaveId;

        public float? ReadFloat(ushort address)
        {
            if (_device == null)
            {
                return null;
            }

            guard(_slaveId);
            var retVal = _device.ReadInputRegisters(_slaveId, address, 2);
            // GetSingle takes the high word first, so register 1 becomes the high word and
            // register 0 the low word: registers {0x0000, 0x3F80} give 1.0.
            return ModbusUtility.GetSingle(retVal[1], retVal[0]);
        }

        public float? ReadParameterFloat(ushort address)
        {
            if (_device == null)
            {
                return null;
            }

            guard(_slaveId);
            ushort[] retVal = _device.ReadInputRegisters(_slaveId, address, 2);
            byte[] bytes0 = BitConverter.GetBytes(retVal[0]);
            byte[] bytes1 = BitConverter.GetBytes(retVal[1]);
            // On a little-endian machine, GetBytes returns the low byte first, so
            // bytes[0]*0x100+bytes[1] swaps each word (0x1234 becomes 0x3412). The swapped words
            // are then decoded low word first.
            return ModbusUtility.GetSingle((ushort)(bytes1[0] * 0x100 + bytes1[1]), (ushort)(bytes0[0] * 0x100 + bytes0[1]));
        }
        public float ParseParameterFloat(ushort p1, ushort p2)
        {
            byte[] bytes0 = BitConverter.GetBytes(p1);
            byte[] bytes1 = BitConverter.GetBytes(p2);
            // Same decoding as ReadParameterFloat, with p1 as the low word and p2 as the high
            // word.
            return ModbusUtility.GetSingle((ushort)(bytes1[0] * 0x100 + bytes1[1]), (ushort)(bytes0[0] * 0x100 + bytes0[1]));
        }

        public ushort[] ReadBlock(ushort address, ushort numRegisters)
        {
            if (_device == null)
            {
                return null;
            }

            guard(_slaveId);
            return _device.ReadInputRegisters(_slaveId, address, numRegisters);
        }

        public void WriteBlock(ushort startAddress, ushort[] values)
        {
            if (_device == null)
            {
                return;
            }

            guard(_slaveId);
            _device.WriteMultipleRegisters(_slaveId, startAddress, values);
        }


        public ushort? ReadInt(ushort startAddress)
        {
            return ReadInt(startAddress, _slaveId);
        }

        public ushort? ReadInt(ushort startAddress, byte slaveId)
        {
            if (_device == null)
            {
                return null;
            }

            guard(slaveId);
            var retVal = _device.ReadInputRegisters(slaveId, startAddress, 1);
            // Only one register is read, so the result is its raw 16-bit value.
            return retVal[0];
        }


        public void WriteInt(ushort startAddress, ushort value)
        {
            WriteInt(startAddress, value, _slaveId);
        }

        public void WriteInt(ushort startAddress, ushort value, byte slaveId)
        {
            if (_device == null)
            {
                return;
            }

            guard(slaveId);
            _device.WriteSingleRegister(slaveId, startAddress, value);
        }


        public void WriteFloat(ushort startAddress, float value)
        {
            if (_device == null)
            {
                return;
            }

            guard(_slaveId);
            // GetFloatBytes puts the low word first, the same order ReadFloat decodes.
            _device.WriteMultipleRegisters(_slaveId, startAddress, GetFloatBytes(value));
        }


        public void WriteParameterFloat(ushort startAddress, float value)
        {
            if (_device == null)
            {
                return;
            }

            guard(_slaveId);
            ushort[] buffer = GetFloatBytes(value);
            byte[] bytes0 = BitConverter.GetBytes(buffer[0]);
            byte[] bytes1 = BitConverter.GetBytes(buffer[1]);
            ushort[] finalBytes = new ushort[2];
            // Swaps the bytes inside each word, the reverse of the decoding in ReadParameterFloat.
            finalBytes[0] = (ushort)(bytes0[0] * 0x100 + bytes0[1]);
            finalBytes[1] = (ushort)(bytes1[0] * 0x100 + bytes1[1]);
            _device.WriteMultipleRegisters(_slaveId, startAddress, finalBytes);
        }

        public void ModifyParameterFloat(ref ushort[] field, int offset, float value)
        {
            ushort[] tmp = GetFloatBytes(value);
            byte[] bytes0 = BitConverter.GetBytes(tmp[0]);
            byte[] bytes1 = BitConverter.GetBytes(tmp[1]);

            // Fills two consecutive entries starting at offset, so offset + 1 must lie inside the
            // array.
            field[offset] = (ushort)(bytes0[0] * 0x100 + bytes0[1]);
            field[offset + 1] = (ushort)(bytes1[0] * 0x100 + bytes1[1]);
        }

        public void ModifyParameterByte(ref ushort[] field, int offset, bool byteZero, byte value)
        {
            byte[] tmp = BitConverter.GetBytes(field[offset]);
            if (byteZero)
            {
                // With byteZero set, value goes into the high byte and the old low byte is kept:
                // 0x1234 with 0xAB gives 0xAB34. Otherwise the result is 0x12AB.
                field[offset] = (ushort)(value * 0x100 + tmp[0]);
            }
            else
            {
                field[offset] = (ushort)(tmp[1] * 0x100 + value);
            }
        }

        public void ModifyParameterInt(ref ushort[] field, int offset, int value)
        {
            // The cast keeps only the low 16 bits, so 70000 is stored as 4464.
            field[offset] = (ushort)value;
        }

        public void WriteFloat(ushort startAddress, string valueString)
        {
            if (_device == null)
            {
                return;
            }

            // The pause happens before parsing, so text that fails to parse still incurs the wait.
            guard(_slaveId);

            float value;
            // Parsing uses the current culture. Text that does not parse raises
            // ArgumentOutOfRangeException, and nothing is written.
            if (!float.TryParse(valueString, out value))
            {
                throw new ArgumentOutOfRangeException("valueString");
            }

            _device.WriteMultipleRegisters(_slaveId, startAddress, GetFloatBytes(value));
        }

        public ushort[] GetFloatBytes(float f)
        {
            // Also calls guard, so producing the words can pause even though nothing is sent.
            guard(_slaveId);
            var bytes = BitConverter.GetBytes(f);
            // On a little-endian machine bytes 0-1 form the low word, so 1.0f gives {0x0000,
            // 0x3F80}.
            ushort signedB0 = (ushort)BitConverter.ToInt16(bytes, 0);
            ushort signedB1 = (ushort)BitConverter.ToInt16(bytes, 2);


            ushort[] retVal = { signedB0, signedB1 };
            return retVal;
        }

        public void SwitchParameterPage(bool on)
        {
            // Goes through WriteInt, so it targets the default slave and does nothing without a
            // device.
            WriteInt((ushort)JumoDTron.Register.ParamaterPage, (ushort)(on ? 2 : 1));
        }


        /// <summary>
        /// Keeps the parameter page switched on (register 0x13 = 2) for the lifetime of a using
        /// block, and switches back to the operating level (1) on Dispose.
        /// </summary>
        public class ParameterPage : IDisposable
        {
            private readonly ModbusHelper _mbus;

            public ParameterPage(ModbusHelper mbus)
            {
                // With a null helper the page is never switched, and Dispose then does nothing.
                if (mbus == null)
                    return;

                _mbus = mbus;
                _mbus.SwitchParameterPage(true);
            }

            public void Dispose()
            {
                if (_mbus == null)
                    return;

                _mbus.SwitchParameterPage(false);
            }
        }
    }
}
