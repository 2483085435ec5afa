/*
 * Drives the main window and its dialogs end to end, either against a StandIn device reached
 * through its Port or with Ui.NoDevice, and checks what ends up in the device's registers. Each
 * test builds the window through the Ui helpers and calls tick, click and validation handlers
 * directly instead of waiting for timers or input. Modal dialogs are answered by callbacks passed
 * to Ui.Answering, which run while the triggering handler is still inside ShowDialog. Register
 * checks name a slave, a register and the value the test expects. Tests that change
 * Settings.Default, the culture or files restore the old state or delete the files afterwards.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using KaltgasTool.Properties;
using NModbus.Utility;
using Xunit;
using Label = System.Windows.Forms.Label;
using Timer = System.Windows.Forms.Timer;

namespace KaltgasTool.Tests
{
    /// <summary>
    /// One test a job, through the main window as Program.Main creates it, its handlers called as
    /// their events would call them.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Formats a reading the way the LCD labels show it; a null value leaves the number out,
        /// because string.Format writes null arguments as empty text.
        /// </summary>
        private static string Lcd(float? value) => string.Format(Resources.TempDeg000, value);

        private static DataGridView ProgramGrid(FrmMain form) => Ui.Get<DataGridView>(form, "controlGrid");

        /// <summary>
        /// Counts only real rows: a grid that lets users add rows keeps an empty new row at the
        /// end, and Rows.Count includes that row.
        /// </summary>
        private static int Rows(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);

        /// <summary>
        /// Reads the form's private _status, so a test can tell whether a program is running.
        /// </summary>
        private static bool Controlling(FrmMain form) =>
            Ui.Get<FrmMain.ProgramStatus>(form, "_status") == FrmMain.ProgramStatus.Controlling;

        [Fact]
        public void StartShowsTheDeviceAndWithoutOneSaysDemo()
        {
            using (var device = new StandIn())
            using (var form = Ui.MainWindow(device.Port)) {
                // One tick is enough to read both temperatures and fill the LCD labels.
                Ui.Tick(form);
                Assert.Equal(Lcd(21.5f), Ui.Get<Label>(form, "currTempLcd").Text);
                Assert.Equal(Lcd(18.25f), Ui.Get<Label>(form, "currTemp2Lcd").Text);
                var setpoint = Ui.Get<Label>(form, "setpointLcd").Text;
                // The setpoint label must show the float held in register 0x3100, formatted the
                // same way.
                StandIn.Until(() => Lcd(device.Float(0x3100)) == setpoint, "the setpoint shown");
                Assert.DoesNotContain("DEMO", form.Text);
                // After startup, slave 11 holds 1 in 0x52 and 0 in 0x53; these are the registers
                // the power and alarm boxes write in ManualControlsReachTheDevice.
                Assert.Equal((ushort) 1, device.Await(11, 0x52, 1));
                Assert.Equal((ushort) 0, device.Await(11, 0x53, 0));
                Assert.Equal((ushort) 0x0100, device.Await(1, 0x300C, 0x0100));
            }
            // Without a device the window still opens; one tick marks the title with DEMO and asks
            // in the status line for other port settings.
            using (var form = Ui.MainWindow(Ui.NoDevice)) {
                Ui.Tick(form);
                Assert.Contains("DEMO", form.Text);
                Assert.Equal(Resources.NoControllerFoundPleaseChangeSerialPortSettings,
                    Ui.Get<ToolStripStatusLabel>(form, "statusLine").Text);
            }
        }

        [Fact]
        public void NewSetpointReachesTheDevice()
        {
            using (var device = new StandIn())
            using (var form = Ui.MainWindow(device.Port)) {
                string range = null;
                // This callback runs while BtnSetClick shows the dialog: it reads the allowed
                // range, types a new value and presses OK.
                Ui.Answering(dialog => {
                    range = Ui.Get<Label>(dialog, "fromToTemp").Text;
                    Ui.Get<TextBox>(dialog, "tempValue").Text = "-150";
                    Ui.Click(dialog, "BtnOkClick");
                }, () => Ui.Click(form, "BtnSetClick"));
                Assert.Equal("[-196 ... 200]", range);
                // The accepted value must arrive in the setpoint register 0x3100.
                Assert.Equal(-150f, device.AwaitFloat(0x3100, -150f));
            }
            // Text that is not a number keeps the dialog open: OK leaves DialogResult at None, and
            // the form is not disposed.
            using (var dialog = new FrmNewSetpoint(20, -196, 200)) {
                Ui.Get<TextBox>(dialog, "tempValue").Text = "kalt";
                Ui.Click(dialog, "BtnOkClick");
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.False(dialog.IsDisposed);
            }
            var culture = Thread.CurrentThread.CurrentCulture;
            // Under German culture, -50.5 is shown with a decimal comma, and OK must read that
            // text back as the same value; the culture is restored in finally.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try {
                using (var dialog = new FrmNewSetpoint(-50.5f, -196, 200)) {
                    Ui.Click(dialog, "BtnOkClick");
                    Assert.Equal(-50.5f, dialog.Value);
                }
            } finally {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ManualControlsReachTheDevice()
        {
            using (var device = new StandIn())
            using (var form = Ui.MainWindow(device.Port)) {
                Ui.Click(form, "CheckBoxPowerClick");
                Assert.Equal((ushort) 0, device.Await(11, 0x52, 0));
                // Register 0x53 is already 0 after startup, so waiting for 0 alone could pass
                // before the click's write is sent. Counting writes first makes the test wait for
                // a new write.
                var acknowledged = device.Writes(11, 0x53).Length;
                Ui.Click(form, "CheckBoxAlarmClick");
                StandIn.Until(() => device.Writes(11, 0x53).Length > acknowledged, "the alarm acknowledged");
                Assert.Equal((ushort) 0, device.Await(11, 0x53, 0));
                Ui.Click(form, "CheckBoxComputerJetClick");
                Assert.Equal((ushort) 1, device.Await(11, 0x56, 1));
                // Setting TrackBar.Value from code raises ValueChanged, just as a drag would, and
                // that sends the jet value.
                Ui.Get<TrackBar>(form, "trackBarJet").Value = 40;
                Assert.Equal((ushort) 40, device.Await(11, 0x50, 40));
                // Chamber mode writes 2 and stream mode writes 1 to register 0x74 of slave 1.
                Ui.Click(form, "RadioControlModeChamberClick");
                Assert.Equal((ushort) 2, device.Await(1, 0x74, 2));
                Ui.Click(form, "RadioControlModeStreamClick");
                Assert.Equal((ushort) 1, device.Await(1, 0x74, 1));
            }
        }

        [Fact]
        public void RowValidationFollowsTheCommand()
        {
            using (var form = Ui.MainWindow(Ui.NoDevice)) {
                var grid = ProgramGrid(form);
                // Rows.Add returns the index of the new row; both indexes are kept so the test can
                // move between the rows.
                var hold = grid.Rows.Add(Resources.Hold, "20", "10", "50");
                var set = grid.Rows.Add(Resources.SetAbsolute, "20", "", "50");
                // The first move makes the Hold row current, so the second move leaves it and runs
                // row validation on it.
                grid.CurrentCell = grid.Rows[hold].Cells[2];
                grid.CurrentCell = grid.Rows[set].Cells[2];
                // Hold keeps only its time, so the row gets the error text and its temperature
                // cell is emptied.
                Assert.Equal(Resources.HoldCommandOnlyAcceptsTimeValue, grid.Rows[hold].ErrorText);
                Assert.Equal(string.Empty, grid.Rows[hold].Cells[1].Value);

                // Moving back leaves the SetAbsolute row and validates it. An empty time cell
                // gives no error, and both rows reach _commands.
                grid.CurrentCell = grid.Rows[hold].Cells[2];
                Assert.Equal(string.Empty, grid.Rows[set].ErrorText);
                Assert.Equal(2, Ui.Get<Commands>(form, "_commands").Count);
            }
        }

        [Fact]
        public void ProgramFileGivenAsArgumentFillsTheGrid()
        {
            var file = Path.Combine(Path.GetTempPath(), "kaltgastool-program.ct4");
            var other = Path.ChangeExtension(file, ".xml");
            var commands = new Commands();
            commands.Add(new Command(CommandType.SetAbsolute, 20, 10, 50));
            commands.Add(new Command(CommandType.Hold, float.NaN, 30, 50));
            commands.Save(file);
            // The same saved program is copied under an .xml name; only the .ct4 file passed as an
            // argument fills the grid.
            File.Copy(file, other, true);
            using (var form = Ui.MainWindow(Ui.NoDevice, file)) {
                var grid = ProgramGrid(form);
                Assert.Equal(2, Rows(grid));
                Assert.Equal(Resources.SetAbsolute, grid.Rows[0].Cells[0].Value);
                // Grid cells hold text, so the Hold step's time appears as "30".
                Assert.Equal("30", grid.Rows[1].Cells[2].Value);
            }
            using (var form = Ui.MainWindow(Ui.NoDevice, other)) {
                Assert.Equal(0, Rows(ProgramGrid(form)));
            }
            File.Delete(file);
            File.Delete(other);
        }

        [Fact]
        public void ProgramRunsStepByStepAndEndsInAlarm()
        {
            using (var device = new StandIn())
            using (var form = Ui.MainWindow(device.Port)) {
                var grid = ProgramGrid(form);
                // SetRelative 2/3 with RepeatUntil -194 should raise the setpoint from -196 until
                // it reaches -194; Hold 2 and Stop follow.
                grid.Rows.Add(Resources.SetRelative, "2", "3", "50");
                grid.Rows.Add(Resources.RepeatUntil, "-194", "", "");
                grid.Rows.Add(Resources.Hold, "", "2", "50");
                grid.Rows.Add(Resources.Stop, "", "", "");
                // Waits until the setpoint is -196, then counts the setpoint writes so far, so
                // that only the writes made by the run are checked.
                device.AwaitFloat(0x3100, -196f);
                var start = device.Writes(1, 0x3100).Length;
                Ui.Click(form, "BtnRunControllerClick");
                var cmdTimer = Ui.Get<Timer>(form, "cmdTimer");
                // Timers do not fire here, so each round ticks the form and calls CmdTimerTick
                // while cmdTimer is on. The limit of 30 rounds ends the loop if the program never
                // stops.
                for (var tick = 0; tick < 30 && Controlling(form); tick++) {
                    Ui.Tick(form);
                    if (cmdTimer.Enabled) {
                        Ui.Call(form, "CmdTimerTick", cmdTimer, EventArgs.Empty);
                    }
                }
                Assert.Equal((ushort) 1, device.Await(11, 0x53, 1));
                var setpoints = device.Writes(1, 0x3100).Skip(start)
                    .Select(w => ModbusUtility.GetSingle(w[1], w[0])).ToArray();
                // Each write holds the low word first, so w[1] is passed to GetSingle as the high
                // word. The expected values rise by 2/3 each: -196 + 0.667 = -195.33, then
                // -194.67, then -194.
                Assert.Equal(new[] {-195.33f, -194.67f, -194f}, setpoints.Select(s => (float) Math.Round(s, 2)).Take(3));
                // No write goes past the RepeatUntil limit: the last setpoint is still -194.
                Assert.Equal(-194.0, setpoints.Last(), 3);
                Assert.False(Controlling(form));
                // Stop ends the program and leaves 0x52 at 0 and 0x53 at 1.
                Assert.Equal((ushort) 0, device.Await(11, 0x52, 0));
                Assert.Equal((ushort) 1, device.Await(11, 0x53, 1));

                grid.Rows.Clear();
                // A lone RepeatUntil fails validation. The message box is answered with OK,
                // nothing runs, and the failing row is selected.
                grid.Rows.Add(Resources.RepeatUntil, "-190", "", "");
                Ui.Answering(Ui.Ok, () => Ui.Click(form, "BtnRunControllerClick"));
                Assert.False(Controlling(form));
                Assert.True(grid.Rows[0].Selected);
            }
        }

        [Fact]
        public void LogRowsAreSavedWithHeader()
        {
            var interval = Settings.Default.DataloggerInterval;
            var file = Path.Combine(Path.GetTempPath(), "kaltgastool-data.log");
            // A one-second interval lets two ticks 1.1 s apart each log a row.
            Settings.Default.DataloggerInterval = 1;
            try {
                using (var form = Ui.MainWindow(Ui.NoDevice)) {
                    Ui.Click(form, "BtnStartStopLogClick");
                    Ui.Tick(form);
                    Thread.Sleep(1100);
                    Ui.Tick(form);
                    Assert.Equal(2, Ui.Get<DataGridView>(form, "logGrid").Rows.Count);
                    // The save dialog is answered with the temp path, and the file holds the
                    // header plus one line per logged row.
                    Ui.Answering(Ui.ChooseFile(file), () => Ui.Click(form, "BtnSaveLogClick"));
                    var lines = File.ReadAllLines(file);
                    Assert.Equal(Resources.TimestampTempTemp1SetpointOutput, lines[0]);
                    Assert.Equal(3, lines.Length);
                    // Fields are separated by semicolons, and each line ends with the output shown
                    // in currJetLcd.
                    Assert.EndsWith(";" + Ui.Get<Label>(form, "currJetLcd").Text, lines[2]);
                }
            } finally {
                Settings.Default.DataloggerInterval = interval;
                File.Delete(file);
            }
        }

        [Fact]
        public void GraphGainsPointsAndIsErased()
        {
            using (var form = Ui.MainWindow(Ui.NoDevice)) {
                var curves = Ui.Get<ZedGraph.ZedGraphControl>(form, "zg1").GraphPane.CurveList;
                // Each tick adds one point to the first curve and the same number to the third.
                var before = curves[0].Points.Count;
                Ui.Tick(form);
                Ui.Tick(form);
                Assert.Equal(before + 2, curves[0].Points.Count);
                Assert.Equal(curves[0].Points.Count, curves[2].Points.Count);
                // Seven minutes later the window has slid; the erased graph draws again from 0.
                Ui.Set(form, "_tickStart", Environment.TickCount - 420000);
                Ui.Tick(form);
                // Erasing the graph empties every curve.
                Ui.Click(form, "Zg1LoescheGrafikContextMenu");
                Assert.All(curves, c => Assert.Equal(0, c.Points.Count));
                Ui.Tick(form);
                var scale = Ui.Get<ZedGraph.ZedGraphControl>(form, "zg1").GraphPane.XAxis.Scale;
                // The next point after the erase must fall within the X axis limits.
                Assert.InRange(curves[0].Points[0].X, scale.Min, scale.Max);
            }
        }

        [Fact]
        public void SettingsRefuseAWrongIntervalAndSaveOnOk()
        {
            // Both stored settings are restored and saved at the end, because OK in the dialog
            // saves the settings.
            var stored = (Settings.Default.ControllerPort, Settings.Default.DataloggerInterval);
            using (var form = Ui.MainWindow(Ui.NoDevice))
            using (var settings = new FrmSettings(Ui.Get<Controller>(form, "_controller"))) {
                var interval = Ui.Get<TextBox>(settings, "txtDataLoggerInterval");
                Assert.Equal(stored.DataloggerInterval.ToString(), interval.Text);
                // Validating refuses 2 and accepts 25; OK then stores 25 in Settings.Default.
                interval.Text = "2";
                var wrong = new CancelEventArgs();
                Ui.Call(settings, "txtDataLoggerIntervalValidating", interval, wrong);
                Assert.True(wrong.Cancel);
                interval.Text = "25";
                var right = new CancelEventArgs();
                Ui.Call(settings, "txtDataLoggerIntervalValidating", interval, right);
                Assert.False(right.Cancel);
                Ui.Click(settings, "BtnOkClick");
                Assert.Equal(25, Settings.Default.DataloggerInterval);
            }
            (Settings.Default.ControllerPort, Settings.Default.DataloggerInterval) = stored;
            Settings.Default.Save();
        }

        [Fact]
        public void DeviceParametersAreReadAndWritten()
        {
            using (var device = new StandIn())
            using (var form = Ui.MainWindow(device.Port)) {
                object disl = null, disu = null, spl = null;
                ushort? dislWritten = null;
                var check = new CancelEventArgs();
                // The flag makes the callback act only on the first FrmDeviceParameters it
                // receives.
                var answered = false;
                Ui.Answering(dialog => {
                    if (dialog is FrmDeviceParameters && !answered) {
                        answered = true;
                        var dislBox = Ui.Get<ComboBox>(dialog, "cmboDISL");
                        disl = dislBox.SelectedValue;
                        disu = Ui.Get<ComboBox>(dialog, "cmboDISU").SelectedValue;
                        var splBox = Ui.Get<TextBox>(dialog, "spl");
                        spl = splBox.Text;
                        // Choosing the Sollwert item writes 0x0104 to 0x3800 at once, while the
                        // dialog is still open.
                        dislBox.SelectedIndex = dislBox.Items.Cast<object>().ToList().FindIndex(i => dislBox.GetItemText(i) == "Sollwert");
                        dislWritten = device.Await(1, 0x3800, 0x0104);
                        // The standard parameters button asks for confirmation, which is answered
                        // with OK; afterwards 0x3800 must hold 0x0102 and 0x300B must hold 0xF042.
                        Ui.Answering(Ui.Ok, () => Ui.Click(dialog, "BtnStdParamsClick"));
                        // An SPL of -250 must fail validation and set Cancel on check.
                        splBox.Text = "-250";
                        Ui.Call(dialog, "SplValidating", splBox, check);
                        dialog.Close();
                    }
                }, () => Ui.Click(form, "DeviceParametersToolStripMenuItemClick"));
                // The dialog showed 2 and 1 as the selected values and -196 as the SPL text.
                Assert.Equal(2, disl);
                Assert.Equal(1, disu);
                Assert.Equal(string.Format(Resources.TempDisplayFormat, -196f), spl);
                Assert.Equal((ushort) 0x0104, dislWritten);
                Assert.Equal((ushort) 0x0102, device.Await(1, 0x3800, 0x0102));
                Assert.Equal((ushort) 0xF042, device.Await(1, 0x300B, 0xF042));
                Assert.True(check.Cancel);
                // Slave 1 register 0x13 is expected to end at 1.
                Assert.Equal((ushort) 1, device.Await(1, 0x13, 1));
            }
            var values = Path.GetTempFileName();
            // In this device, the word at 0x3618 matches no item, so the combo box shows no
            // selection and nothing is written back to that register.
            File.WriteAllText(values, "1 0x3618 word 0x0909\n");
            using (var device = new StandIn(values))
            using (var form = Ui.MainWindow(device.Port)) {
                object out1 = 0;
                Ui.Answering(dialog => {
                    out1 = Ui.Get<ComboBox>(dialog, "cmboOut1").SelectedValue;
                    dialog.Close();
                }, () => Ui.Click(form, "DeviceParametersToolStripMenuItemClick"));
                Assert.Null(out1);
                Assert.Empty(device.Writes(1, 0x3618));
            }
            File.Delete(values);
        }

        [Fact]
        public void AutotuneSetSavedAndLoadedWritesTheSameValues()
        {
            var values = Path.GetTempFileName();
            // The device holds two floats and two words, and saving then loading the set must
            // write them back unchanged.
            File.WriteAllText(values, "1 0x3000 float 12.5\n1 0x3004 word 30 240\n1 0x3014 float 7.25\n");
            var file = Path.Combine(Path.GetTempPath(), "kaltgastool-autotune.ca4");
            using (var device = new StandIn(values))
            using (var form = Ui.MainWindow(device.Port)) {
                Ui.Answering(Ui.ChooseFile(file), () => Ui.Click(form, "MnuAutotuneSaveClick"));
                Ui.Answering(Ui.ChooseFile(file), () => Ui.Click(form, "MnuAutotuneLoadClick"));
                // 0x3027 is taken as the last register written, so once it has one write, the
                // others are in.
                StandIn.Until(() => device.Writes(1, 0x3027).Length == 1, "the last autotune register");
                // As an IEEE 754 single, 12.5 is 0x41480000, which is written low word first as
                // {0x0000, 0x4148}; 7.25 is 0x40E80000 and goes out the same way.
                Assert.Equal(new[] {new ushort[] {0x0000, 0x4148}}, device.Writes(1, 0x3000));
                // The two words stored at 0x3004 come back as separate single writes: 30 to 0x3004
                // and 240 to 0x3005.
                Assert.Equal(new[] {new ushort[] {30}}, device.Writes(1, 0x3004));
                Assert.Equal(new[] {new ushort[] {240}}, device.Writes(1, 0x3005));
                Assert.Equal(new[] {new ushort[] {0x0000, 0x40E8}}, device.Writes(1, 0x3014));
            }
            File.Delete(values);
            File.Delete(file);
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            using (var about = new FrmAbout()) {
                // FrmAbout uses Application.ProductVersion, which reads this informational version
                // attribute.
                var version = typeof(FrmAbout).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
                Assert.Equal(string.Format(Resources.VersionDisplayText, version.InformationalVersion),
                    Ui.Get<Label>(about, "lblVersion").Text);
                Assert.Equal(Resources.AboutKaltgasTool, Ui.Get<Label>(about, "lblAbout").Text);
            }
        }

        [Fact]
        public void CryoDongleTurnsTheWindowToCryo()
        {
            // cryo.txt sets up a device that the window treats as cryo.
            using (var device = new StandIn("cryo.txt"))
            using (var form = Ui.MainWindow(device.Port)) {
                Ui.Tick(form);
                // In cryo mode the window renames the temperature label, blanks the output LCD,
                // hides the log's third column and offers only five commands.
                Assert.Equal(Resources.TempLabel, Ui.Get<Label>(form, "label1").Text);
                Assert.Equal(string.Empty, Ui.Get<Label>(form, "currJetLcd").Text);
                Assert.False(Ui.Get<DataGridView>(form, "logGrid").Columns[2].Visible);
                var commands = (DataGridViewComboBoxColumn) ProgramGrid(form).Columns["Command"];
                Assert.Equal(new object[] {Resources.SetAbsoluteCryo, Resources.SetRelativeCryo, Resources.RepeatUntil,
                    Resources.Hold, Resources.Stop}, commands.Items.Cast<object>().ToArray());
                // Cryo mode also writes 0 to slave 11 register 0x50, 1 to 0x56, and 0x0100 ORed
                // with the CryoDisl setting to slave 1 register 0x3800.
                Assert.Equal((ushort) 0, device.Await(11, 0x50, 0));
                Assert.Equal((ushort) 1, device.Await(11, 0x56, 1));
                Assert.Equal((ushort) (0x0100 | Settings.Default.CryoDisl), device.Await(1, 0x3800, (ushort) (0x0100 | Settings.Default.CryoDisl)));
            }
        }

        [Fact]
        public void KgwModeWritesTheSphLimitToTheEeprom()
        {
            using (var device = new StandIn())
            using (var form = Ui.MainWindow(device.Port, "/kgw")) {
                var noChamberShown = false;
                Ui.Answering(dialog => {
                    if (dialog is FrmDeviceParameters) {
                        // The variable holds whether checkBoxDisableChamber is visible in this
                        // mode, and the test expects it to be visible.
                        noChamberShown = Ui.Get<CheckBox>(dialog, "checkBoxDisableChamber").Visible;
                        var sph = Ui.Get<TextBox>(dialog, "sph");
                        sph.Text = "150";
                        // Validating sph with 150 must write 150 to slave 11 register 65.
                        Ui.Call(dialog, "SphValidated", sph, EventArgs.Empty);
                        dialog.Close();
                    }
                }, () => Ui.Click(form, "DeviceParametersToolStripMenuItemClick"));
                Assert.True(noChamberShown);
                Assert.Equal((ushort) 150, device.Await(11, 65, 150));
            }
        }

        [Fact]
        public void ClosingLeavesTheDeviceOffInAlarmAndStream()
        {
            using (var device = new StandIn())
            using (var form = Ui.MainWindow(device.Port)) {
                // Chamber mode is chosen first, so closing has to switch back to stream.
                Ui.Click(form, "RadioControlModeChamberClick");
                var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                // With no program running, closing is not cancelled, and the closed handler writes
                // 0 to 0x52, 1 to 0x53 and 1 to 0x74.
                Ui.Call(form, "frmMainClosing", form, closing);
                Assert.False(closing.Cancel);
                Ui.Call(form, "frmMainClose", form, new FormClosedEventArgs(CloseReason.UserClosing));
                Assert.Equal((ushort) 0, device.Await(11, 0x52, 0));
                Assert.Equal((ushort) 1, device.Await(11, 0x53, 1));
                Assert.Equal((ushort) 1, device.Await(1, 0x74, 1));
            }
            using (var device = new StandIn())
            using (var form = Ui.MainWindow(device.Port)) {
                // A Hold with time 300 keeps the program running while closing is tried.
                ProgramGrid(form).Rows.Add(Resources.Hold, "", "300", "50");
                Ui.Click(form, "BtnStartStopLogClick");
                Ui.Click(form, "BtnRunControllerClick");
                Ui.Tick(form);
                var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                // The dialog shown on closing is answered with Cancel, which cancels the close and
                // leaves the program running.
                Ui.Answering(dialog => dialog.DialogResult = DialogResult.Cancel,
                    () => Ui.Call(form, "frmMainClosing", form, closing));
                Assert.True(closing.Cancel);
                Assert.True(Controlling(form));
            }
        }
    }
}
