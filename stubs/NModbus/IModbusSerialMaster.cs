// Stand-in for NModbus (not served by any registry here): the members KaltgasTool calls.
namespace NModbus
{
    /// <summary>
    /// A Modbus master on a serial line.
    /// </summary>
    public interface IModbusSerialMaster
    {
        /// <summary>Function 4: reads numberOfPoints input registers.</summary>
        ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);

        /// <summary>Function 6: writes one holding register.</summary>
        void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value);

        /// <summary>Function 16: writes consecutive holding registers.</summary>
        void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data);
    }
}
