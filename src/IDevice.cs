/*
 * Defines the contract for a device reached by 16-bit register addresses: reading and writing
 * floats, unsigned integers and raw register blocks, and editing register arrays in memory.
 */
namespace KaltgasTool {
    public interface IDevice {
        /// <summary>
        /// The nullable return lets an implementation report that no value was read.
        /// </summary>
        float? ReadFloat(ushort address);

        float? ReadParameterFloat(ushort address);

        float ParseParameterFloat(ushort p1, ushort p2);

        ushort[] ReadBlock(ushort address, ushort numRegisters);

        void WriteBlock(ushort startAddress, ushort[] values);

        ushort? ReadInt(ushort startAddress);

        /// <summary>
        /// This overload adds an explicit slaveId byte.
        /// </summary>
        ushort? ReadInt(ushort startAddress, byte slaveId);

        void WriteInt(
          ushort startAddress,
          ushort value);

        void WriteInt(
          ushort startAddress,
          ushort value,
          byte slaveId);

        void WriteFloat(ushort startAddress, float value);

        void WriteParameterFloat(ushort startAddress, float value);

        /// <summary>
        /// The array is passed by ref, so an implementation may replace it as well as change its
        /// contents.
        /// </summary>
        void ModifyParameterFloat(ref ushort[] field, int offset, float value);

        void ModifyParameterByte(ref ushort[] field, int offset, bool byteZero, byte value);

        void ModifyParameterInt(ref ushort[] field, int offset, int value);

        void WriteFloat(ushort startAddress, string valueString);

        ushort[] GetFloatBytes(float f);

        void SwitchParameterPage(bool on);
    }
}
