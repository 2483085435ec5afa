/*
 * Drives the main window's step sequencer by setting cmdTimer.Tag to a stage name and calling its
 * private timer and approach handlers directly. The first test fills _commands with four Hold
 * steps and checks, for each stage, whether one tick moves Commands.Index on and whether the timer
 * keeps running. The second test follows the Tag through the approach stages and checks the
 * setpoint and control mode written to a StandIn device.
 */
using System;
using KaltgasTool.Properties;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace KaltgasTool.Tests
{
    /// <summary>
    /// The step sequencer's stages, kept in cmdTimer.Tag.
    /// </summary>
    public class SequencerTests
    {
        [Fact]
        public void CommandTimerAdvancesOnlyPlainAndHoldStages()
        {
            using (var form = Ui.MainWindow(Ui.NoDevice)) {
                var timer = Ui.Get<Timer>(form, "cmdTimer");
                var commands = Ui.Get<Commands>(form, "_commands");
                // Four Hold steps give Index room to move from 0 to 1 and then to 2.
                for (var i = 0; i < 4; i++) {
                    commands.Add(new Command(CommandType.Hold, float.NaN, 5, 50));
                }
                // Sets the stage, turns the timer on, fires one tick, and checks Index and whether
                // the timer still runs.
                void Tick(string tag, int index, bool cycling)
                {
                    timer.Tag = tag;
                    timer.Enabled = true;
                    Ui.Call(form, "CmdTimerTick", timer, EventArgs.Empty);
                    Assert.Equal(index, commands.Index);
                    Assert.Equal(cycling, timer.Enabled);
                }
                // An empty stage advances the program and stops the timer; RoomTemp stops the
                // timer without advancing.
                Tick(string.Empty, 1, false);
                Tick(CommandType.RoomTemp.ToString(), 1, false);
                // Both approach stages keep the timer running and leave the step unchanged.
                Tick(CommandType.ApproachChamber.ToString(), 1, true);
                Tick(CommandType.ApproachChamber + "2", 1, true);
                // The Hold stage advances to the next step, stops the timer and clears the stage.
                Tick(CommandType.ApproachChamber + "Hold", 2, false);
                Assert.Equal(string.Empty, timer.Tag);
            }
        }

        /// <summary>
        /// Far from the target the heater drives until the chamber reading is steady, then chamber
        /// control takes over; near the target it goes straight to chamber control, and once the
        /// chamber reaches the target the hold starts.
        /// </summary>
        [Fact]
        public void ApproachChamberStages()
        {
            var hysteresis = Settings.Default.ChamberSwitchHysteresis;
            // The old hysteresis value is restored in finally.
            Settings.Default.ChamberSwitchHysteresis = 3;
            try {
                using (var device = new StandIn())
                using (var form = Ui.MainWindow(device.Port)) {
                    var timer = Ui.Get<Timer>(form, "cmdTimer");
                    timer.Tag = string.Empty;
                    // Calls approachChamberCmd as a step would, with time 5 and jet 50.
                    void Approach(float temp) => Ui.Call(form, "approachChamberCmd", temp, 5L, 50);

                    // The first call enters the ApproachChamber stage and writes -100 as the
                    // setpoint.
                    Approach(-100);
                    Assert.Equal(CommandType.ApproachChamber.ToString(), timer.Tag);
                    Assert.Equal(-100f, device.AwaitFloat(0x3100, -100f));
                    Approach(-100);
                    Approach(-100);
                    Assert.Equal(CommandType.ApproachChamber.ToString(), timer.Tag);
                    // Only the fourth call switches to stage 2 and writes chamber mode 2 to 0x74;
                    // later calls stay in that stage.
                    Approach(-100);
                    Assert.Equal(CommandType.ApproachChamber + "2", timer.Tag);
                    Assert.Equal((ushort) 2, device.Await(1, 0x74, 2));
                    Approach(-100);
                    Assert.Equal(CommandType.ApproachChamber + "2", timer.Tag);

                    timer.Tag = string.Empty;
                    // The target 18.25 equals the second reading the StandIn shows at startup, so
                    // the first call goes straight to stage 2.
                    Approach(18.25f);
                    Assert.Equal(CommandType.ApproachChamber + "2", timer.Tag);
                    Assert.Equal(18.25f, device.AwaitFloat(0x3100, 18.25f));
                    // The next call starts the hold: Tag becomes ApproachChamberHold, the interval
                    // becomes 4000 ms, and the program is still on step 0.
                    Approach(18.25f);
                    Assert.Equal(CommandType.ApproachChamber + "Hold", timer.Tag);
                    Assert.Equal(4000, timer.Interval);
                    Assert.Equal(0, Ui.Get<Commands>(form, "_commands").Index);
                }
            } finally {
                Settings.Default.ChamberSwitchHysteresis = hysteresis;
            }
        }
    }
}
