/*
 * Opens a serial port with the given settings and wraps it in an RTU Modbus master, keeping at
 * most one port at a time.
 */
using System.IO.Ports;
using Modbus.Device;

namespace KaltgasTool
{
    public static class ModBusHelperFactory
    {
        private static SerialPort _port;
        public static ModbusSerialMaster Create(string comport, int baudrate, int databits, int parity, int stopbits)
        {
            // Any previous port is closed before the new one is built.
            if (_port != null)
            {
                _port.Close();
            }

            // The integers are cast straight to Parity and StopBits enum values, so they must
            // follow those enums' numbering. Reads and writes time out after 2000 ms.
            _port = new SerialPort(comport)
            {
                BaudRate = baudrate,
                DataBits = databits,
                Parity = (Parity)parity,
                StopBits = (StopBits)stopbits,
                ReadTimeout = 2000,
                WriteTimeout = 2000
            };

            try
            {
                if (!_port.IsOpen)
                {
                    _port.Open();
                }
            }
            catch (System.Exception)
            {
                // A port that fails to open gives null instead of an exception, so callers must
                // check the result.
                return null;
            }

            return ModbusSerialMaster.CreateRtu(_port);
        }
    }
}
