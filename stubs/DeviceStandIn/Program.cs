// Stand-in for the devices on the program's serial line: a plain Modbus RTU slave that answers
// slave 1 (the controller) and slave 11 (the power unit) from one memory of 16-bit registers each.
// Function 4 reads that memory, functions 6 and 16 write it; a value changes only when a request
// writes it. It is no model of the devices: nothing heats, cools or reacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NModbus.Utility;

namespace DeviceStandIn
{
    internal static class Program
    {
        private static readonly Dictionary<byte, ushort[]> Memory = new Dictionary<byte, ushort[]> {
            [1] = new ushort[65536],
            [11] = new ushort[65536],
        };

        /// <summary>
        /// Arguments: the serial port (one end of a pty pair), then files of start values; a later
        /// file overrides an earlier one.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1) {
                Console.Error.WriteLine("usage: DeviceStandIn.exe PORT [VALUES-FILE ...]");
                return 2;
            }
            foreach (var file in args.Skip(1)) {
                Load(file);
            }
            using (var port = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1)) {
                Console.WriteLine("listening on {0}", args[0]);
                Serve(port);
            }
            return 0;
        }

        /// <summary>
        /// Each line: slave, register, kind and value(s). Kinds: word (one or more 16-bit words),
        /// float (low word first, as Device.ReadFloat reads it), param (bytes swapped in each word,
        /// low word first, as Device.ParseParameterFloat reads it).
        /// </summary>
        private static void Load(string file)
        {
            foreach (var raw in File.ReadAllLines(file)) {
                var line = raw.Split('#')[0].Trim();
                if (line.Length == 0) {
                    continue;
                }
                var parts = line.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
                var memory = Memory[byte.Parse(parts[0])];
                var address = ParseWord(parts[1]);
                if (parts[2] == "word") {
                    foreach (var word in parts.Skip(3)) {
                        memory[address++] = ParseWord(word);
                    }
                    continue;
                }
                var bits = BitConverter.ToUInt32(BitConverter.GetBytes(float.Parse(parts[3], CultureInfo.InvariantCulture)), 0);
                var low = (ushort) bits;
                var high = (ushort) (bits >> 16);
                if (parts[2] == "param") {
                    low = Swap(low);
                    high = Swap(high);
                }
                memory[address] = low;
                memory[address + 1] = high;
            }
        }

        private static ushort ParseWord(string text)
        {
            return text.StartsWith("0x")
                ? ushort.Parse(text.Substring(2), NumberStyles.HexNumber)
                : (ushort) int.Parse(text);
        }

        private static ushort Swap(ushort word) => (ushort) ((word << 8) | (word >> 8));

        /// <summary>
        /// Collects bytes into frames: 8 bytes for functions 4 and 6, 9 plus the byte count for
        /// function 16. A frame with a wrong CRC loses its first byte, so the reader finds the next
        /// frame start.
        /// </summary>
        private static void Serve(Stream port)
        {
            var buffer = new List<byte>();
            var chunk = new byte[256];
            while (true) {
                var read = port.Read(chunk, 0, chunk.Length);
                if (read <= 0) {
                    System.Threading.Thread.Sleep(20);
                    continue;
                }
                buffer.AddRange(chunk.Take(read));
                while (buffer.Count >= 8) {
                    var length = buffer[1] == 16 ? 9 + buffer[6] : 8;
                    if (buffer.Count < length) {
                        break;
                    }
                    var frame = buffer.Take(length).ToArray();
                    if (ModbusUtility.CalculateCrc(frame, 0, length - 2) != (frame[length - 2] | (frame[length - 1] << 8))) {
                        buffer.RemoveAt(0);
                        continue;
                    }
                    buffer.RemoveRange(0, length);
                    var reply = Answer(frame);
                    if (reply != null) {
                        port.Write(reply, 0, reply.Length);
                        port.Flush();
                    }
                }
            }
        }

        /// <summary>
        /// The reply to one request, or null for a slave that is not on this line.
        /// </summary>
        private static byte[] Answer(byte[] request)
        {
            var slave = request[0];
            var function = request[1];
            if (!Memory.TryGetValue(slave, out var memory)) {
                return null;
            }
            var address = Word(request, 2);
            var count = Word(request, 4);
            List<byte> reply;
            switch (function) {
                case 4:
                    if (count < 1 || count > 125 || address + count > memory.Length) {
                        return Refuse(slave, function, 3);
                    }
                    var values = memory.Skip(address).Take(count).ToArray();
                    Report(slave, function, address, "read", values);
                    reply = new List<byte> {slave, function, (byte) (count * 2)};
                    foreach (var value in values) {
                        reply.Add((byte) (value >> 8));
                        reply.Add((byte) value);
                    }
                    break;
                case 6:
                    memory[address] = count;
                    Report(slave, function, address, "write", count);
                    reply = request.Take(6).ToList();
                    break;
                case 16:
                    if (count < 1 || count > 123 || request[6] != count * 2 || address + count > memory.Length) {
                        return Refuse(slave, function, 3);
                    }
                    for (var i = 0; i < count; i++) {
                        memory[address + i] = Word(request, 7 + 2 * i);
                    }
                    Report(slave, function, address, "write", memory.Skip(address).Take(count).ToArray());
                    reply = request.Take(6).ToList();
                    break;
                default:
                    return Refuse(slave, function, 1);
            }
            return WithCrc(reply);
        }

        private static byte[] Refuse(byte slave, byte function, byte code)
        {
            Console.WriteLine("slave {0} function {1}: exception {2}", slave, function, code);
            return WithCrc(new List<byte> {slave, (byte) (function | 0x80), code});
        }

        private static byte[] WithCrc(List<byte> frame)
        {
            var crc = ModbusUtility.CalculateCrc(frame.ToArray(), 0, frame.Count);
            frame.Add((byte) crc);
            frame.Add((byte) (crc >> 8));
            return frame.ToArray();
        }

        private static ushort Word(byte[] data, int offset) => (ushort) ((data[offset] << 8) | data[offset + 1]);

        private static void Report(byte slave, byte function, ushort address, string verb, params ushort[] values)
        {
            Console.WriteLine("slave {0} function {1} {2} 0x{3:X4}: {4}", slave, function, verb, address,
                string.Join(" ", values.Select(v => "0x" + v.ToString("X4"))));
        }
    }
}
