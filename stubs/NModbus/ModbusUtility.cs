// Stand-in for NModbus (not served by any registry here): the members KaltgasTool calls, and the
// CRC its RTU master and the device stand-in share.
using System;

namespace NModbus.Utility
{
    public static class ModbusUtility
    {
        /// <summary>
        /// The float whose bits are highOrderValue followed by lowOrderValue: GetSingle(0x5678,
        /// 0x1234) is the float with bits 0x56781234.
        /// </summary>
        public static float GetSingle(ushort highOrderValue, ushort lowOrderValue)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(((uint) highOrderValue << 16) | lowOrderValue), 0);
        }

        /// <summary>
        /// Modbus CRC-16 (polynomial 0xA001 reflected, start 0xFFFF) of count bytes from offset,
        /// sent low byte first.
        /// </summary>
        public static ushort CalculateCrc(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (var i = offset; i < offset + count; i++) {
                crc ^= data[i];
                for (var bit = 0; bit < 8; bit++) {
                    crc = (ushort) ((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
                }
            }
            return crc;
        }
    }
}
