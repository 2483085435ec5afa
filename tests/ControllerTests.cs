using System;
using System.IO;
using System.Linq;
using System.Threading;
using NModbus;
using Xunit;

namespace KaltgasTool.Tests
{
    /// <summary>
    /// Controller and Device against the device stand-in, as the program builds them.
    /// </summary>
    public class ControllerTests
    {
        private static Controller Connect(string port) => new Controller(port, 9600, 8, 0, 1);

        [Fact]
        public void PollingReadsTheDevice()
        {
            using (var device = new StandIn()) {
                var controller = Connect(device.Port);
                Assert.True(controller.IsFound);
                Assert.Equal(21.5f, controller.Analogeingang1);
                Assert.Equal(18.25f, controller.Analogeingang2);
                Assert.Equal(20f, controller.Sollwert);
            }
        }

        [Fact]
        public void SetpointLandsInItsRegister()
        {
            using (var device = new StandIn()) {
                var controller = Connect(device.Port);
                controller.Sollwert = -42.5f;
                StandIn.Until(() => device.Lines.Any(l => l == "slave 1 function 16 write 0x3100: 0x0000 0xC22A"), "the setpoint write");
            }
        }

        [Fact]
        public void WithoutDeviceTheFallbacksShow()
        {
            var controller = Connect(Ui.NoDevice);
            Assert.False(controller.IsFound);
            Assert.Equal(44f, controller.Analogeingang1);
            Assert.Equal(42f, controller.Analogeingang2);
            Assert.True(controller.IsPower);
            Assert.False(controller.IsAlarm);
        }

        /// <summary>
        /// A port chosen later, as the Settings dialog does, is polled at once and its parameters
        /// read anew, so the cryo dongle is found and prepared.
        /// </summary>
        [Fact]
        public void NewPortIsPolledAndCryoPrepared()
        {
            var controller = Connect(Ui.NoDevice);
            Assert.Equal(-180f, controller.ParameterSpl);
            using (var device = new StandIn("cryo.txt")) {
                controller.Init(device.Port, 9600, 8, 0, 1);
                Assert.Equal(319f, controller.Analogeingang2);
                Assert.True(controller.IsCryo);
                Assert.Equal((ushort) 0x0104, device.Await(1, 0x3800, 0x0104));
            }
        }

        /// <summary>
        /// EEPROM word 65 of slave 11: the SPH maximum in the low byte, the no-chamber flag 0xE8 in
        /// the high byte; each write keeps the other byte.
        /// </summary>
        [Fact]
        public void EepromWordKeepsBothFields()
        {
            var values = Path.GetTempFileName();
            File.WriteAllText(values, "11 65 word 0xE8C8\n");
            using (var device = new StandIn(values)) {
                var controller = Connect(device.Port);
                Assert.True(controller.ReadEepromIsModeNoChamber());
                Assert.Equal((ushort) 200, controller.ReadEepromSphMax());

                Assert.False(controller.WriteEepromSphMax(300));
                Assert.True(controller.WriteEepromSphMax(150));
                Assert.Equal((ushort) 0xE896, device.Await(11, 65, 0xE896));

                Assert.True(controller.WriteEepromIsModeNoChamber(false));
                Assert.Equal((ushort) 0x0096, device.Await(11, 65, 0x0096));
                Assert.False(controller.ReadEepromIsModeNoChamber());
            }
            File.Delete(values);
        }

        /// <summary>
        /// A parameter read that failed while the device did not answer is tried again by the next
        /// getter; the standard parameters read the blocks that no getter read yet.
        /// </summary>
        [Fact]
        public void ParameterBlocksAreReadWhenNeeded()
        {
            var values = Path.GetTempFileName();
            File.WriteAllText(values, "1 0x3800 word 0x0304 0x0000\n");
            using (var device = new StandIn(values)) {
                var controller = Connect(device.Port);
                using (new TimerLock(null)) {
                    device.Pause(true);
                    Assert.Equal(200, controller.ParameterSphKgw);
                    device.Pause(false);
                    Thread.Sleep(200);
                }
                Assert.Equal(4, controller.ParameterDisl);

                Connect(device.Port).SendDefaultParameters();
                Assert.Equal((ushort) 0x0102, device.Await(1, 0x3800, 0x0102));
                Assert.Equal((ushort) 0x0100, device.Await(1, 0x3801, 0x0100));
            }
            File.Delete(values);
        }

        private class NoMaster : IModbusSerialMaster
        {
            public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints) => throw new NotSupportedException();
            public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value) => throw new NotSupportedException();
            public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data) => throw new NotSupportedException();
        }

        /// <summary>
        /// Parameter floats keep their bytes swapped in each word, low word first; a parameter byte
        /// replaces the high byte (byteZero) or the low byte of its word.
        /// </summary>
        [Fact]
        public void ParameterEncodings()
        {
            var device = new Device(new NoMaster());
            var block = new ushort[2];
            device.ModifyParameterFloat(ref block, 0, BitConverter.ToSingle(BitConverter.GetBytes(0x56781234), 0));
            Assert.Equal(new ushort[] {0x3412, 0x7856}, block);
            device.ModifyParameterFloat(ref block, 0, -196f);
            Assert.Equal(-196f, device.ParseParameterFloat(block[0], block[1]));

            var word = new ushort[] {0x1234};
            device.ModifyParameterByte(ref word, 0, true, 0xAB);
            Assert.Equal(0xAB34, word[0]);
            device.ModifyParameterByte(ref word, 0, false, 0xCD);
            Assert.Equal(0xABCD, word[0]);
        }
    }
}
