// Stand-in for NModbus.Serial (not served by any registry here): the members KaltgasTool calls.
using System.IO.Ports;
using NModbus.IO;

namespace NModbus.Serial
{
    /// <summary>
    /// Lets a master talk through an open SerialPort; the port's ReadTimeout bounds each read.
    /// </summary>
    public class SerialPortAdapter : IStreamResource
    {
        private readonly SerialPort _port;

        public SerialPortAdapter(SerialPort port)
        {
            _port = port;
        }

        public void DiscardInBuffer() => _port.DiscardInBuffer();

        public int Read(byte[] buffer, int offset, int count) => _port.Read(buffer, offset, count);

        public void Write(byte[] buffer, int offset, int count) => _port.Write(buffer, offset, count);
    }
}
