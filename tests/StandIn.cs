using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using NModbus.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KaltgasTool.Tests
{
    /// <summary>
    /// The device stand-in on one end of a socat pty pair; Port is the program's end. The stand-in
    /// prints each request with the register words it read or wrote, so its output tells what the
    /// device now holds.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private static int _count;
        private readonly Process _socat;
        private readonly Process _device;
        private readonly List<string> _lines = new List<string>();

        public StandIn(params string[] valueFiles)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            var id = Process.GetCurrentProcess().Id + "-" + Interlocked.Increment(ref _count);
            Port = Path.Combine(Path.GetTempPath(), "kaltgastool-program-" + id);
            var deviceEnd = Path.Combine(Path.GetTempPath(), "kaltgastool-device-" + id);
            _socat = Process.Start(new ProcessStartInfo("socat",
                $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={deviceEnd}") {UseShellExecute = false});
            Until(() => File.Exists(Port) && File.Exists(deviceEnd), "socat's ptys");
            var files = new[] {"values.txt"}.Concat(valueFiles).Select(f => "\"" + Path.Combine(dir, f) + "\"");
            _device = Process.Start(new ProcessStartInfo("mono",
                $"\"{Path.Combine(dir, "DeviceStandIn.exe")}\" {deviceEnd} {string.Join(" ", files)}") {
                UseShellExecute = false, RedirectStandardOutput = true
            });
            _device.OutputDataReceived += (sender, e) => {
                if (e.Data != null) {
                    lock (_lines) _lines.Add(e.Data);
                }
            };
            _device.BeginOutputReadLine();
            Until(() => Lines.Any(l => l.StartsWith("listening")), "the stand-in");
        }

        public string Port { get; }

        public string[] Lines {
            get { lock (_lines) return _lines.ToArray(); }
        }

        /// <summary>
        /// The word the stand-in last reported at this register, from a read or a write; null when
        /// no request touched it yet.
        /// </summary>
        public ushort? Register(byte slave, int address)
        {
            foreach (var line in Lines.Reverse()) {
                var parts = line.Split(' ');
                if (parts.Length < 6 || parts[0] != "slave" || parts[1] != slave.ToString()) {
                    continue;
                }
                var start = int.Parse(parts[5].Substring(2).TrimEnd(':'), NumberStyles.HexNumber);
                var words = parts.Skip(6).ToArray();
                if (address >= start && address < start + words.Length) {
                    return ushort.Parse(words[address - start].Substring(2), NumberStyles.HexNumber);
                }
            }
            return null;
        }

        /// <summary>
        /// The word at a register once it reads expected, or what it reads after five seconds: the
        /// stand-in's lines reach the test a little after the program got its reply.
        /// </summary>
        public ushort? Await(byte slave, int address, ushort expected)
        {
            ushort? value = null;
            Wait(() => (value = Register(slave, address)) == expected);
            return value;
        }

        public float? AwaitFloat(int address, float expected)
        {
            float? value = null;
            Wait(() => (value = Float(address)) == expected);
            return value;
        }

        private static void Wait(Func<bool> condition)
        {
            try {
                Until(condition, "", 5000);
            } catch (TimeoutException) { }
        }

        /// <summary>
        /// The float at a register pair, low word first as the controller keeps it.
        /// </summary>
        public float? Float(int address)
        {
            var low = Register(1, address);
            var high = Register(1, address + 1);
            if (low == null || high == null) {
                return null;
            }
            return ModbusUtility.GetSingle(high.Value, low.Value);
        }

        /// <summary>
        /// The values of every write the stand-in reported at this register, oldest first.
        /// </summary>
        public ushort[][] Writes(byte slave, int address)
        {
            var prefix = $"slave {slave} function ";
            var target = $" write 0x{address:X4}:";
            return Lines.Where(l => l.StartsWith(prefix) && l.Contains(target))
                .Select(l => l.Substring(l.IndexOf(':') + 2).Split(' ')
                    .Select(w => ushort.Parse(w.Substring(2), NumberStyles.HexNumber)).ToArray())
                .ToArray();
        }

        /// <summary>
        /// Stops the stand-in, so that requests go unanswered, or lets it go on.
        /// </summary>
        public void Pause(bool paused)
        {
            Process.Start("kill", (paused ? "-STOP " : "-CONT ") + _device.Id).WaitForExit();
        }

        public static void Until(Func<bool> condition, string what, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition()) {
                if (watch.ElapsedMilliseconds > timeoutMs) {
                    throw new TimeoutException("Waited in vain for " + what);
                }
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            foreach (var process in new[] {_device, _socat}) {
                try {
                    process.Kill();
                    process.WaitForExit(2000);
                } catch (InvalidOperationException) { }
            }
        }
    }
}
