/*
 * Opens a serial port from the given settings and wraps it in a Modbus RTU master, or returns null
 * if the port cannot be opened.
 */
using System;
using System.IO.Ports;
using NModbus;
using NModbus.IO;
using NModbus.Serial;

namespace KaltgasTool
{
    public static class DeviceFactory
    {
        /// <summary>
        /// This port is shared by every call, so each Create closes the port behind any master
        /// returned earlier.
        /// </summary>
        private static SerialPort _port;

        public static IModbusSerialMaster Create(string comport, int baudrate, int databits, int parity, int stopbits)
        {
            _port?.Close();

            _port = new SerialPort(comport);
            _port.BaudRate = baudrate;
            _port.DataBits = databits;
            // The integers map onto the System.IO.Ports enums, so parity 0 gives None and stop
            // bits 1 gives One.
            _port.Parity = (Parity)parity;
            _port.StopBits = (StopBits)stopbits;
            _port.ReadTimeout = 2000;
            _port.WriteTimeout = 2000;
            try
            {
                if (!_port.IsOpen) _port.Open();
            }
            catch (Exception) { return null; }

            IStreamResource adapter = new SerialPortAdapter(_port);
            var factory = new ModbusFactory();
            var master = factory.CreateRtuMaster(adapter);
            return master;
        }
    }
}
