/*
 * Contract for reading and writing registers of a Modbus slave as single words, as word pairs
 * holding floats, or as whole blocks. ModbusHelper implements it.
 */
namespace KaltgasTool
{
    public interface IModbusHelper
    {
        float? ReadFloat(ushort address);

        float? ReadParameterFloat(ushort address);
        /// <summary>
        /// Decodes two registers that have already been read, without any device access.
        /// </summary>
        float ParseParameterFloat(ushort p1, ushort p2);

        ushort[] ReadBlock(ushort address, ushort numRegisters);

        void WriteBlock(ushort startAddress, ushort[] values);

        ushort? ReadInt(ushort startAddress);

        ushort? ReadInt(ushort startAddress, byte slaveId);

        void WriteInt(ushort startAddress, ushort value);

        void WriteInt(ushort startAddress, ushort value, byte slaveId);

        void WriteFloat(ushort startAddress, float value);

        void WriteParameterFloat(ushort startAddress, float value);
        /// <summary>
        /// The Modify methods edit a register array in place at the given offset, without any
        /// device access.
        /// </summary>
        void ModifyParameterFloat(ref ushort[] field, int offset, float value);

        void ModifyParameterByte(ref ushort[] field, int offset, bool byteZero, byte value);

        void ModifyParameterInt(ref ushort[] field, int offset, int value);

        void WriteFloat(ushort startAddress, string valueString);

        ushort[] GetFloatBytes(float f);

        void SwitchParameterPage(bool on);
    }
}
