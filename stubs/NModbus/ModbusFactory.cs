// Stand-in for NModbus (not served by any registry here): the members KaltgasTool calls.
using System;
using System.IO;
using NModbus.IO;
using NModbus.Utility;

namespace NModbus
{
    public class ModbusFactory
    {
        public IModbusSerialMaster CreateRtuMaster(IStreamResource streamResource)
        {
            return new RtuMaster(streamResource);
        }

        /// <summary>
        /// Modbus RTU master: one request frame (slave, function, data, CRC-16 low byte first),
        /// then the reply read to its expected length and checked for CRC, slave and function.
        /// </summary>
        private class RtuMaster : IModbusSerialMaster
        {
            private const byte ReadInputRegistersFunction = 4;
            private const byte WriteSingleRegisterFunction = 6;
            private const byte WriteMultipleRegistersFunction = 16;

            private readonly IStreamResource _stream;

            public RtuMaster(IStreamResource stream)
            {
                _stream = stream;
            }

            /// <summary>
            /// The count is not checked in this stub; NModbus throws an ArgumentException unless it
            /// lies between 1 and 125.
            /// </summary>
            public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
            {
                var reply = transfer(slaveAddress, ReadInputRegistersFunction, words(startAddress, numberOfPoints));
                if (reply[2] != numberOfPoints * 2) {
                    throw new IOException($"Slave {slaveAddress} sent {reply[2]} bytes for {numberOfPoints} registers.");
                }
                var values = new ushort[numberOfPoints];
                for (var i = 0; i < numberOfPoints; i++) {
                    values[i] = (ushort) ((reply[3 + 2 * i] << 8) | reply[4 + 2 * i]);
                }
                return values;
            }

            public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
            {
                transfer(slaveAddress, WriteSingleRegisterFunction, words(registerAddress, value));
            }

            /// <summary>
            /// This stub does not check data; NModbus throws for a null array and for more than 123
            /// registers.
            /// </summary>
            public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
            {
                var header = words(startAddress, (ushort) data.Length);
                var body = new byte[header.Length + 1 + data.Length * 2];
                header.CopyTo(body, 0);
                body[header.Length] = (byte) (data.Length * 2);
                words(data).CopyTo(body, header.Length + 1);
                transfer(slaveAddress, WriteMultipleRegistersFunction, body);
            }

            private static byte[] words(params ushort[] values)
            {
                var bytes = new byte[values.Length * 2];
                for (var i = 0; i < values.Length; i++) {
                    bytes[2 * i] = (byte) (values[i] >> 8);
                    bytes[2 * i + 1] = (byte) values[i];
                }
                return bytes;
            }

            /// <summary>
            /// Sends one request and returns the whole reply frame, CRC included.
            /// </summary>
            private byte[] transfer(byte slave, byte function, byte[] data)
            {
                var frame = new byte[data.Length + 4];
                frame[0] = slave;
                frame[1] = function;
                data.CopyTo(frame, 2);
                appendCrc(frame);
                // This stub sends each request once, while NModbus retries a failed transaction,
                // three times by default.
                _stream.DiscardInBuffer();
                _stream.Write(frame, 0, frame.Length);

                // Slave, function and the first data byte tell the length of the rest.
                var head = new byte[3];
                readExactly(head, 0, 3);
                int length;
                if ((head[1] & 0x80) != 0) {
                    length = 5;
                }
                else if (head[1] == ReadInputRegistersFunction) {
                    length = 5 + head[2];
                }
                else {
                    length = 8;
                }
                var reply = new byte[length];
                head.CopyTo(reply, 0);
                readExactly(reply, 3, length - 3);

                if (ModbusUtility.CalculateCrc(reply, 0, length - 2) != (reply[length - 2] | (reply[length - 1] << 8))) {
                    throw new IOException($"Reply from slave {reply[0]} has a wrong CRC.");
                }
                if (reply[0] != slave) {
                    throw new IOException($"Slave {reply[0]} answered a request to slave {slave}.");
                }
                if (reply[1] == (function | 0x80)) {
                    // This stub throws an IOException for an exception reply, where NModbus throws
                    // its SlaveException carrying the code.
                    throw new IOException($"Slave {slave} refused function {function} with exception code {reply[2]}.");
                }
                if (reply[1] != function) {
                    throw new IOException($"Slave {slave} answered function {function} with function {reply[1]}.");
                }
                return reply;
            }

            private void readExactly(byte[] buffer, int offset, int count)
            {
                while (count > 0) {
                    var read = _stream.Read(buffer, offset, count);
                    if (read <= 0) {
                        throw new EndOfStreamException();
                    }
                    offset += read;
                    count -= read;
                }
            }

            private static void appendCrc(byte[] frame)
            {
                var crc = ModbusUtility.CalculateCrc(frame, 0, frame.Length - 2);
                frame[frame.Length - 2] = (byte) crc;
                frame[frame.Length - 1] = (byte) (crc >> 8);
            }
        }
    }
}
