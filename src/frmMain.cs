/*
 * Main window of a serial temperature controller tool. A WinForms timer polls the device once per
 * second and refreshes the LCD labels, a rolling three-curve plot and, while logging, a log grid
 * that is written out again to the chosen file on each tick. A command program is edited in
 * controlGrid and parsed into _commands, one object per row. While the status is Controlling, each
 * main tick runs the command at the current index. Commands that must wait arm cmdTimer, whose
 * tick moves the index on. cmdTimer.Tag holds the sub-state of the room-temperature and
 * chamber-approach commands between ticks. ProgramStatus decides which controls switchControls
 * enables and whether ticks log, run commands, or only refresh the display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using KaltgasTool.Properties;
using log4net;
using NModbus.Serial;
using ZedGraph;

namespace KaltgasTool {
    /// <summary>
    /// All handlers, including the three WinForms timers' Tick events, run on the UI thread, so the
    /// fields below are read and written without locking.
    /// </summary>
    public class FrmMain : Form {
        /// <summary>
        /// Ready only refreshes the display. Logging also appends log rows and rewrites the log
        /// file. Controlling does the same and additionally steps through the command program.
        /// </summary>
        public enum ProgramStatus {
            Ready,
            Logging,
            Controlling
        }

        /// <summary>
        /// Capacity of each rolling point list. Multiplied by the main tick in seconds, it also
        /// gives the width of the visible x window: 300 × 1000 / 1000.0 = 300 s.
        /// </summary>
        private const int MaxPoints = 300;
        /// <summary>
        /// Upper bound that parseTimeValue accepts for the Time column. Any larger value returns
        /// -1, so the cell is flagged as invalid.
        /// </summary>
        private const int MaxTime = 200000;

        /// <summary>
        /// Sliding window of chamber readings (Analogeingang2) collected by approachChamberCmd. It
        /// is capped at Settings.Default.ChamberSwitchHysteresis entries, and its oldest and newest
        /// entries are compared to judge whether the temperature has settled.
        /// </summary>
        private readonly List<float>
            _approachChamberTemps = new List<float>();

        /// <summary>
        /// Parsed command program with a current position, driven through Command, Index, Next,
        /// Previous and Reset. parseControllerCmds rebuilds it from the grid rows in order, so list
        /// index and grid row index correspond.
        /// </summary>
        private readonly Commands _commands;

        private readonly Color _controlDarkColor = Color.FromArgb(160, 160, 160);
        private readonly Color _controlLightColor = Color.FromArgb(227, 227, 227);
        /// <summary>
        /// Every device read and write in this form goes through this object's properties.
        /// updateTextValues reads them on every tick, and the command handlers write setpoint, jet
        /// and mode.
        /// </summary>
        private readonly Controller _controller;
        private readonly string _einheitText = Resources.EinheitText;

        /// <summary>
        /// Readonly, but the constructor assigns it again from currTempLcd.BackColor, so the
        /// designer's label colour decides the "active" colour used for all LCDs.
        /// </summary>
        private readonly Color _gradientActiveColor = Color.FromArgb(185, 209, 234);

        private readonly Color _inactiveCaptionColor = Color.FromArgb(191, 205, 219);

        /// <summary>
        /// Shared by reference with the plot curves created in setupGraph. Adding to these lists is
        /// all it takes to feed the plot, and ZedGraph's rolling list drops the oldest point once
        /// MaxPoints are held.
        /// </summary>
        private readonly RollingPointPairList _inputList1 = new RollingPointPairList(MaxPoints);
        private readonly RollingPointPairList _inputList2 = new RollingPointPairList(MaxPoints);

        private readonly RollingPointPairList
            _setpointList = new RollingPointPairList(MaxPoints);

        /// <summary>
        /// Ratio of btnSet's width to its font size in points, taken in FrmMainLoad. The 7f value
        /// only applies if BtnSetResize runs before the form has loaded.
        /// </summary>
        private float _btnFontSizefactor = 7f;
        /// <summary>
        /// Guards buildCommandComboBox so the command list is filled only once.
        /// updateDisplayWithMode clears it so a device mode change rebuilds the list.
        /// </summary>
        private bool _commandComboIsAlreadyBuilt;
        private string _controllerFileName = Resources.Unknown;
        /// <summary>
        /// Last value applied by switchControls, so repeated calls with the same value do nothing.
        /// Setting it to null forces the next call to apply the enable states again.
        /// </summary>
        private bool? _controlsSwitchStatus;
        /// <summary>
        /// Stays 0 until FrmMainLoad computes it. CurrTempLcdResize returns early while it is 0, so
        /// no font size is divided by zero.
        /// </summary>
        private float _lcdFontSizefactor;
        private string _logFileName = Resources.Unknown;
        /// <summary>
        /// Dirty means rows were added since the last write to file. Saved means the log was
        /// written at least once. Either one keeps the log save and clear controls enabled in Ready
        /// state.
        /// </summary>
        private bool _logIsDirty;
        private bool _logIsSaved;
        /// <summary>
        /// Time of the last log row. doLogDisplay adds a new row only once more than
        /// DataloggerInterval seconds have passed since this moment.
        /// </summary>
        private DateTime _logStartTime;
        /// <summary>
        /// Number of the current pass through the program, starting at 1. repeatProgram raises it
        /// and compares it against the RepeatProgram count.
        /// </summary>
        private int _programRunCount = 1;
        private ProgramStatus _status;
        /// <summary>
        /// Sign of the last SetRelative step: +1 for a rise or zero, -1 for a fall. repeatUntilCmd
        /// uses it to decide which way the target is approached.
        /// </summary>
        private int _stepDirection;
        /// <summary>
        /// Environment.TickCount origin for the plot's x values in seconds. clearGraph resets it so
        /// a cleared plot starts again at 0.
        /// </summary>
        private int _tickStart;

        private IContainer components;
        private StatusStrip statusStrip1;
        private ToolStripContainer toolStripContainer1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem contentsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ContextMenuStrip mnuController;
        private ToolStripMenuItem mnuClearControllerData;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem mnuLoadController;
        private ToolStripMenuItem mnuSaveControllerData;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem mnuControllerRun;
        private SaveFileDialog saveFileLogDialog;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private SplitContainer splitContainer4;
        private GroupBox groupBox1;
        private SplitContainer splitContainer5;
        private System.Windows.Forms.Label currTempLcd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label currTemp2Lcd;
        private GroupBox groupBox2;
        private SplitContainer splitContainer6;
        private System.Windows.Forms.Label setpointLcd;
        private System.Windows.Forms.Label label2;
        private GroupBox groupBoxController;
        private DataGridView controlGrid;
        private SplitContainer splitContainer3;
        private GroupBox groupBox4;
        private ZedGraphControl zg1;
        private GroupBox groupBoxLog;
        private DataGridView logGrid;
        private ToolStripStatusLabel statusLine;
        private Button btnRunController;
        private Button btnStartStopLog;
        private SaveFileDialog saveFileControllerDialog;
        private OpenFileDialog openFileControllerDialog;
        private Button btnLoadController;
        private Button btnSaveController;
        private ContextMenuStrip mnuLog;
        private ToolStripMenuItem mnuLogClear;
        private System.Windows.Forms.Timer cmdTimer;
        private ToolStripMenuItem mnuLogSave;
        private Button btnSaveLog;
        private ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.Timer stopTimer;
        private Button btnClearController;
        private Button btnClearLog;
        private Button btnSet;
        private System.Windows.Forms.Label currJetLcd;
        private CheckBox checkBoxComputerJet;
        private System.Windows.Forms.Label label4;
        private TrackBar trackBarJet;
        private System.Windows.Forms.Timer mainTimer;
        private RadioButton radioControlModeStream;
        private RadioButton radioControlModeChamber;
        private CheckBox checkBoxPower;
        private CheckBox checkBoxAlarm;
        private System.Windows.Forms.Label runCountLabel;
        private DataGridViewTextBoxColumn colTime;
        private DataGridViewTextBoxColumn colVal1;
        private DataGridViewTextBoxColumn colTemp2;
        private DataGridViewTextBoxColumn colSetpoint;
        private DataGridViewTextBoxColumn colOutput;
        private DataGridViewTextBoxColumn jetLog;
        private ImageList imageList1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem loadToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem extrasToolStripMenuItem;
        private ToolStripMenuItem deviceParametersToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem dataLogToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem clearToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.Label labelGrenzwertalarm;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem mnuAutotuneLoad;
        private ToolStripMenuItem mnuAutotuneSave;
        private SaveFileDialog saveAutotuneDialog;
        private OpenFileDialog loadAutotuneDialog;
        private DataGridViewComboBoxColumn Command;
        private DataGridViewTextBoxColumn Temp;
        private DataGridViewTextBoxColumn Time;
        private DataGridViewTextBoxColumn Jet;

        /// <summary>
        /// Used when the form is created without command-line arguments.
        /// </summary>
        public FrmMain() : this(new string[0]) {
        }

        /// <summary>
        /// Each argument equal to "/kgw" (case-insensitive) switches IsKgw on. Every other argument
        /// is treated as a program file to load, and doLoadController silently skips it unless it
        /// exists and has the program extension.
        /// </summary>
        public FrmMain(IEnumerable<string> args) {
            // Must come first: every later statement uses controls and the timers created there.
            InitializeComponent();
            Logger.Log.InfoFormat("Starting application {0} {1}", Application.ProductName, Application.ProductVersion);
            _commands = new Commands();
            // The app setting "KGW" can switch IsKgw on; the argument loop below can only switch
            // it on as well, never off.
            _controller = new Controller(
                Settings.Default.ControllerPort,
                Settings.Default.ControllerBaudRate,
                Settings.Default.ControllerDataBits,
                Settings.Default.ControllerParity,
                Settings.Default.ControllerStopBits) {
                IsKgw = ConfigurationManager.AppSettings["KGW"] == "kgw"
            };
            // The x window is computed from mainTimer.Interval as it stands at this call, which is
            // before the interval is set just below.
            setupGraph();
            _tickStart = Environment.TickCount;
            // The 1000 ms set here replaces the designer's 500 ms. It fixes the pace of command
            // steps, setRelativeCmd's cycle length and the plot window width.
            mainTimer.Interval = 1000;
            mainTimer.Enabled = true;
            _gradientActiveColor = currTempLcd.BackColor;
            // With a device present, it starts powered, with alarm cleared and in stream mode.
            // Without one, the form runs with no device and the title later shows the demo text.
            if (_controller.IsFound) {
                _controller.IsPower = true;
                _controller.IsAlarm = false;
                _controller.IsControllingChamber = false;
            }
            else {
                statusLine.Text = Resources.NoControllerFoundPleaseChangeSerialPortSettings;
            }

            updateTextValues();
            _logStartTime = DateTime.Now;
            foreach (var arg in args) {
                if (arg.ToLower() == "/kgw") {
                    _controller.IsKgw = true;
                    continue;
                }

                // Loading several files in turn leaves only the last one in the grid, because each
                // load clears the rows first.
                doLoadController(arg);
            }

            // Builds the grid from whatever _commands holds, which is empty when no file was
            // loaded.
            prepareCommandListDisplay();

            // Mono's DataGridView raises no RowValidating and RowValidated, so a change of the
            // current row runs both handlers for the row left. Under .NET they have run already,
            // and running them again gives the same result.
            var rowLeft = -1;
            controlGrid.CurrentCellChanged += (sender, e) => {
                // Fires the handlers only when a different row is entered, and skips the row left
                // if it no longer exists, for example after Rows.Clear. rowLeft starts at -1, so
                // the first cell change only records the row.
                if (rowLeft >= 0 && rowLeft != controlGrid.CurrentCellAddress.Y && rowLeft < controlGrid.Rows.Count) {
                    ControlGridRowValidating(controlGrid, new DataGridViewCellCancelEventArgs(0, rowLeft));
                    ControlGridValidated(controlGrid, new DataGridViewCellEventArgs(0, rowLeft));
                }
                rowLeft = controlGrid.CurrentCellAddress.Y;
            };
        }

        /// <summary>
        /// Creates three curves bound to the rolling lists. The curve labels come from Resources,
        /// and updatePlotter finds the curves again by those exact texts when switching to cryo
        /// labels.
        /// </summary>
        private void setupGraph() {
            var myPane = zg1.GraphPane;

            myPane.Title.IsVisible = false;

            myPane.XAxis.Title.Text =
                string.Format(Resources.TimeMesasureDisplayText, Resources.TimeAttributeValue);
            myPane.YAxis.Title.Text = Resources.Degree + _einheitText;

            myPane.Chart.Fill = new Fill(Color.White, Color.LightGray, 45.0f);

            myPane.AddCurve(Resources.Input1, _inputList1, Color.Red, SymbolType.None);
            myPane.AddCurve(Resources.Input2, _inputList2, Color.Blue, SymbolType.None);

            myPane.AddCurve(Resources.Setpoint, _setpointList, Color.Green, SymbolType.None);

            // Lets the scroll range follow the data. Zooming and panning are switched off in
            // InitializeComponent, so the window only moves through updatePlotter.
            zg1.IsAutoScrollRange = true;
            zg1.IsShowPointValues = false;

            myPane.XAxis.Scale.Min = 0;
            myPane.XAxis.Scale.Max = MaxPoints * mainTimer.Interval / 1000.0;
            myPane.XAxis.Scale.MinorStep = 5;
            // Minor ticks every 5 s and major ticks every 60 s. updatePlotter also uses MajorStep
            // as the look-ahead margin when scrolling.
            myPane.XAxis.Scale.MajorStep = 60;

            zg1.AxisChange();
            zg1.Invalidate();
            zg1.ContextMenuBuilder += Zg1ContextMenuBuilder;
        }

        /// <summary>
        /// ZedGraph calls this each time it builds its context menu, so the separator and the erase
        /// item are appended to a fresh menu every time.
        /// </summary>
        private void Zg1ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt,
            ZedGraphControl.ContextMenuObjectState objState) {
            // A "-" text makes the ToolStrip item collection create a separator rather than a menu
            // item.
            menuStrip.Items.Add("-");

            //  Add a custom menu item
            menuStrip.Items.Add(
                Resources.EraseAllValuesText, null, Zg1LoescheGrafikContextMenu);
        }

        private void Zg1LoescheGrafikContextMenu(object sender, EventArgs e) {
            clearGraph();
        }

        /// <summary>
        /// Does nothing if the pane has no curves. Otherwise it empties all three lists and resets
        /// the time origin, so the next point lands at x ≈ 0 inside a window starting at 0.
        /// </summary>
        private void clearGraph() {
            if (zg1.GraphPane.CurveList.Count <= 0) {
                return;
            }

            _inputList1.Clear();
            _inputList2.Clear();
            _setpointList.Clear();
            _tickStart = Environment.TickCount;
            // The new points start at 0 again, so the window goes back to the start.
            zg1.GraphPane.XAxis.Scale.Min = 0;
            zg1.GraphPane.XAxis.Scale.Max = MaxPoints * mainTimer.Interval / 1000.0;
            zg1.AxisChange();
            zg1.Invalidate();
        }

        /// <summary>
        /// Runs the command step before the display refresh, so a stop triggered by the step shows
        /// in this same tick's buttons and status line.
        /// </summary>
        private void MainTimerTick(object sender, EventArgs e) {
            updateController();

            updateTextValues();

            updatePlotter();
        }

        /// <summary>
        /// Runs only while Controlling. The current command is executed again on every tick until
        /// something moves the index, either directly or via CmdTimerTick, so each command handler
        /// must cope with being called repeatedly.
        /// </summary>
        private void updateController() {
            if (_status != ProgramStatus.Controlling) {
                return;
            }

            var cmd = _commands.Command;

            // A null command means the index has run past the end of the program. The run ends
            // without alarm, which leaves the status at Logging.
            if (cmd == null) {
                stopControllerCmd();
                return;
            }

            Logger.Log.InfoFormat(Resources.DebugCmd, _commands.Index, cmd, cmd.Temp, cmd.Time, cmd.Jet);
            redrawGridSelection();
            executeControllerCommand(cmd);
        }

        /// <summary>
        /// Selects exactly the grid row whose index equals _commands.Index. This relies on the
        /// one-to-one row/command mapping that parseControllerCmds builds.
        /// </summary>
        private void redrawGridSelection() {
            foreach (DataGridViewRow myRow in controlGrid.Rows) {
                myRow.Selected = myRow.Index == _commands.Index;
            }
        }

        /// <summary>
        /// Replaces the whole program with one Command per grid row. It runs on start and, through
        /// enableDisableControllerClearSave, after every validated row.
        /// </summary>
        private void parseControllerCmds() {
            _commands.Clear();
            foreach (DataGridViewRow row in controlGrid.Rows) {
                _commands.Add(extractCommandRow(row));
            }
        }

        /// <summary>
        /// Casts assume every cell holds a string or null. A failed TryParse leaves 0: an empty
        /// Time cell gives time 0, and "abc" in Temp gives temp 0. Numbers are parsed with the
        /// current culture, matching how prepareCommandListDisplay formats them.
        /// </summary>
        private static Command extractCommandRow(DataGridViewRow row) {
            var command = (string) row.Cells[0].Value;
            var tempText = (string) row.Cells[1].Value;
            var timeText = (string) row.Cells[2].Value;
            var jetText = (string) row.Cells[3].Value;

            float.TryParse(tempText, out var temp);
            long.TryParse(timeText, out var time);
            int.TryParse(jetText, out var jet);

            return new Command(command, temp, time, jet);
        }

        /// <summary>
        /// Maps each command type to its handler. Stop ends the run with the alarm set, Nothing
        /// ends it without. Any type not listed here does nothing, and the same command comes round
        /// again next tick.
        /// </summary>
        private void executeControllerCommand(Command cmd) {
            switch (cmd.Type) {
                case CommandType.SetAbsolute:
                    setAbsoluteHeaterCmd(cmd.Temp, cmd.Time, cmd.Jet);
                    break;
                case CommandType.SetAbsoluteChamber:
                    setAbsoluteChamberCmd(cmd.Temp, cmd.Time, cmd.Jet);
                    break;
                case CommandType.SetRelative:
                    setRelativeCmd(cmd.Temp, cmd.Time, cmd.Jet);
                    break;
                case CommandType.ApproachChamber:
                    approachChamberCmd(cmd.Temp, cmd.Time, cmd.Jet);
                    break;
                case CommandType.RepeatUntil:
                    repeatUntilCmd(cmd.Temp);
                    break;
                case CommandType.RoomTemp:
                    roomTempCmd(cmd.Jet);
                    break;
                case CommandType.Hold:
                    holdCmd(cmd.Time, cmd.Jet);
                    break;
                case CommandType.RepeatProgram:
                    repeatProgram(cmd.Time);
                    break;
                case CommandType.Stop:
                    stopControllerCmd(true);
                    break;
                case CommandType.Nothing:
                    stopControllerCmd();
                    break;
            }
        }

        /// <summary>
        /// Skips the whole point if any of the three readings is null, so all three curves stay
        /// aligned in time. The x value is the number of seconds since _tickStart.
        /// </summary>
        private void updatePlotter() {
            if (_controller.Analogeingang1 == null || _controller.Analogeingang2 == null ||
                _controller.Sollwert == null) {
                return;
            }

            if (zg1.GraphPane.CurveList.Count <= 0) {
                return;
            }

            var time = (Environment.TickCount - _tickStart) / 1000.0;

            _inputList1.Add(time, _controller.Analogeingang1.Value);
            // In cryo mode only input 1 and the setpoint are plotted. The relabelling below
            // matches only while the original labels remain, so it takes effect once.
            if (!_controller.IsCryo) {
                _inputList2.Add(time, _controller.Analogeingang2.Value);
            }
            else {
                var curve = zg1.GraphPane.CurveList.Find(x => x.Label.Text == Resources.Input1);
                if (curve != null) {
                    curve.Label.Text = Resources.TempHeaderText;
                }

                var curve2 = zg1.GraphPane.CurveList.Find(x => x.Label.Text == Resources.Input2);
                if (curve2 != null) {
                    curve2.Label.Text = string.Empty;
                    curve2.IsVisible = false;
                }
            }

            _setpointList.Add(time, _controller.Sollwert.Value);

            var scale = zg1.GraphPane.XAxis.Scale;

            // Scrolls once the time comes within one major step of the right edge. With Max 300
            // and a 60 s step, time 240.5 gives Max 300.5 and Min 0.5, so after that the window
            // slides about one second per tick.
            if (time >= scale.Max - scale.MajorStep) {
                scale.Max = time + scale.MajorStep;
                scale.Min = scale.Max - MaxPoints * mainTimer.Interval / 1000.0;
            }

            zg1.AxisChange();
            zg1.Invalidate();
        }

        /// <summary>
        /// Called every tick and after the settings dialogs. It refreshes labels, colours, alarm
        /// text and window title from the device, and while logging or controlling it also appends
        /// to the log and rewrites the log file.
        /// </summary>
        private void updateTextValues() {
            buildCommandComboBox();

            // In Ready state the controls are re-enabled; switchControls does nothing if they
            // already are. Run is then enabled according to whether any commands are parsed.
            if (_status == ProgramStatus.Ready) {
                switchControls(true);
                enableSaveAndClearLog(_logIsDirty || _logIsSaved);
                btnStartStopLog.Enabled = true;

                var countCommands = _commands.Count;
                btnRunController.Enabled = countCommands > 0;
                mnuControllerRun.Enabled = countCommands > 0;
            }

            // String formatting of a null reading gives an empty value in the template, so a
            // missing reading shows as a blank number rather than an error.
            currTempLcd.Text = string.Format(Resources.TempDeg000, _controller.Analogeingang1);
            if (!_controller.IsCryo) {
                currTemp2Lcd.Text = string.Format(Resources.TempDeg000, _controller.Analogeingang2);
            }

            setpointLcd.Text = string.Format(Resources.TempDeg000, _controller.Sollwert);
            if (!_controller.IsCryo) {
                currJetLcd.Text = $"{_controller.Jet}%";
                // An unknown jet reads as 0. Changing Value raises ValueChanged, and
                // TrackBarJetValueChanged compares the new value with the controller's Jet before
                // writing anything back.
                trackBarJet.Value = _controller.Jet.GetValueOrDefault();
                checkBoxComputerJet.Checked = _controller.IsComputerJet;
                checkBoxComputerJet.ImageIndex = checkBoxComputerJet.Checked ? 8 : 7;
            }

            checkBoxPower.Checked = _controller.IsPower;
            checkBoxPower.BackColor = _controller.IsPower ? SystemColors.Control : SystemColors.Highlight;

            checkBoxAlarm.Checked = _controller.IsAlarm;
            checkBoxAlarm.BackColor = _controller.IsAlarm ? Color.Red : SystemColors.Control;

            var isChamberMode = _controller.IsControllingChamber;

            // Stream mode highlights input 1 and dims input 2; chamber mode does the reverse, for
            // both the text colour and the background.
            currTempLcd.ForeColor = isChamberMode ? _inactiveCaptionColor : Color.FromArgb(255, 128, 128);
            currTemp2Lcd.ForeColor = isChamberMode ? Color.FromArgb(128, 128, 255) : _inactiveCaptionColor;

            var gradientActivePrimary = isChamberMode ? _controlLightColor : _gradientActiveColor;
            var gradientActiveSecondary = !isChamberMode ? _controlLightColor : _gradientActiveColor;

            // Each LCD is first given the power-dependent colour (dark gray when off), then
            // overwritten with red if the alarm is set, so the alarm always wins.
            currTempLcd.BackColor = _controller.IsPower ? gradientActivePrimary : _controlDarkColor;
            currTempLcd.BackColor = _controller.IsAlarm ? Color.Red : currTempLcd.BackColor;

            currTemp2Lcd.BackColor = !_controller.IsCryo && _controller.IsPower ? gradientActiveSecondary : _controlDarkColor;
            currTemp2Lcd.BackColor = !_controller.IsCryo && _controller.IsAlarm ? Color.Red : currTemp2Lcd.BackColor;

            setpointLcd.BackColor = _controller.IsPower ? _gradientActiveColor : _controlDarkColor;
            setpointLcd.BackColor = _controller.IsAlarm ? Color.Red : setpointLcd.BackColor;

            currJetLcd.BackColor = !_controller.IsCryo && _controller.IsPower ? _gradientActiveColor : _controlDarkColor;
            currJetLcd.BackColor = !_controller.IsCryo && _controller.IsAlarm ? Color.Red : currJetLcd.BackColor;

            if (!_controller.IsCryo) {
                radioControlModeChamber.Checked = isChamberMode;
                radioControlModeStream.Checked = !isChamberMode;
            }

            // Both limit alarms can be active at once. The heater text is assigned second, so it
            // is the one shown, and the label is hidden only when neither is active.
            if (_controller.IsGrenzwertalarmJet) {
                Logger.Log.InfoFormat("GrenzwertalarmJet erreicht!");
                labelGrenzwertalarm.Visible = true;
                labelGrenzwertalarm.Text = Resources.FrmMain_updateTextValues_Grenzwertalarm_Jet__Stickstoffbehälter_leer_;
            }

            if (_controller.IsGrenzwertalarmHeater) {
                Logger.Log.InfoFormat("GrenzwertalarmHeater erreicht!");
                labelGrenzwertalarm.Visible = true;
                labelGrenzwertalarm.Text = Resources.FrmMain_updateTextValues_Grenzwertalarm_Heater_;
            }

            if (!_controller.IsGrenzwertalarmHeater && !_controller.IsGrenzwertalarmJet) {
                labelGrenzwertalarm.Visible = false;
            }

            // Cryo mode hides or disables everything tied to input 2 and the jet, including log
            // columns 2 and 5 and program column 3. This is applied again on every tick.
            if (_controller.IsCryo) {
                label1.Text = Resources.TempLabel;
                label3.Enabled = false;
                label3.Text = string.Empty;
                currTemp2Lcd.Enabled = false;
                label4.Enabled = false;
                currJetLcd.Enabled = false;
                currJetLcd.Text = string.Empty;
                checkBoxComputerJet.Checked = true;
                checkBoxComputerJet.Enabled = false;
                radioControlModeChamber.Visible = false;
                radioControlModeStream.Visible = false;

                logGrid.Columns[1].HeaderText = Resources.TempHeaderText;
                logGrid.Columns[2].Visible = false;
                logGrid.Columns[5].Visible = false;
                controlGrid.Columns[3].Visible = false;
                runCountLabel.Visible = false;
                checkBoxComputerJet.ImageIndex = checkBoxComputerJet.Checked ? 8 : 7;
            }

            // Nested conditional: device found and cryo gives the cryo title, found and not cryo
            // gives the plain name, and not found gives the demo title with the port hint.
            Text = _controller.IsFound
                ? _controller.IsCryo ? Resources.CryoModeWindowTitle : "KaltgasTool"
                : "KaltgasTool - DEMO: " + Resources.NoControllerFoundPleaseChangeSerialPortSettings;

            // While logging or controlling, each tick may add a log row and then rewrites the
            // whole log file. doSaveLogFile returns at once when no file has been chosen yet.
            switch (_status) {
                case ProgramStatus.Logging:
                case ProgramStatus.Controlling:
                    doLogDisplay();
                    doSaveLogFile();
                    break;
                default:
                    statusLine.Text = _controller.IsFound ? Resources.Ready : Resources.NoControllerFoundPleaseChangeSerialPortSettings;
                    break;
            }
        }

        /// <summary>
        /// Replaces the designer's fixed item texts with Resources strings. These texts must match
        /// exactly what checkRow and ControlGridRowValidating compare against. Cryo mode offers a
        /// reduced set, and no-chamber mode drops both chamber commands.
        /// </summary>
        private void buildCommandComboBox() {
            if (_commandComboIsAlreadyBuilt) {
                return;
            }

            var cmdCombo = controlGrid.Columns["Command"] as DataGridViewComboBoxColumn;
            if (cmdCombo == null) {
                return;
            }

            // The flag is set before the items are filled, so a failure while filling does not
            // lead to another attempt until updateDisplayWithMode clears it.
            _commandComboIsAlreadyBuilt = true;

            if (_controller.IsCryo) {
                cmdCombo.Items.Clear();
                cmdCombo.Items.Add(Resources.SetAbsoluteCryo);
                cmdCombo.Items.Add(Resources.SetRelativeCryo);
                cmdCombo.Items.Add(Resources.RepeatUntil);
                cmdCombo.Items.Add(Resources.Hold);
                cmdCombo.Items.Add(Resources.Stop);
            }
            else {
                cmdCombo.Items.Clear();
                cmdCombo.Items.Add(Resources.SetAbsolute);
                if (!_controller.IsModeNoChamber) {
                    cmdCombo.Items.Add(Resources.SetAbsoluteChamber);
                }

                cmdCombo.Items.Add(Resources.SetRelative);
                if (!_controller.IsModeNoChamber) {
                    cmdCombo.Items.Add(Resources.ApproachChamber);
                }

                cmdCombo.Items.Add(Resources.RepeatUntil);
                cmdCombo.Items.Add(Resources.Hold);
                cmdCombo.Items.Add(Resources.RoomTemp);
                cmdCombo.Items.Add(Resources.Stop);
                cmdCombo.Items.Add(Resources.RepeatProgram);
            }
        }

        /// <summary>
        /// Enables or disables every control that changes the device or the program in one go. A
        /// call with the same value as last time is skipped, using _controlsSwitchStatus as the
        /// cache.
        /// </summary>
        private void switchControls(bool status) {
            if (_controlsSwitchStatus.HasValue && _controlsSwitchStatus.Value == status) {
                return;
            }

            _controlsSwitchStatus = status;

            // Any exception while reading IsCryo is swallowed, and the device is then treated as
            // not cryo.
            var isCryo = false;
            try {
                isCryo = _controller.IsCryo;
            }
            catch {
                // ignored
            }

            trackBarJet.Enabled = !isCryo && status;
            btnStartStopLog.Enabled = status;
            enableSaveAndClearLog(status);
            btnSet.Enabled = status;

            btnRunController.Enabled = status;
            mnuControllerRun.Enabled = status;
            mnuLoadController.Enabled = status;
            deviceParametersToolStripMenuItem.Enabled = status;

            trackBarJet.Enabled = !isCryo && status;
            checkBoxComputerJet.Enabled = !isCryo && status;
            checkBoxPower.Enabled = status;
            checkBoxAlarm.Enabled = status;
            radioControlModeChamber.Enabled = !isCryo && status;
            radioControlModeStream.Enabled = !isCryo && status;

            // In no-chamber mode the chamber radio button stays disabled whatever the status.
            if (_controller.IsModeNoChamber) {
                radioControlModeChamber.Enabled = false;
            }

            btnClearController.Enabled = status;
            clearToolStripMenuItem.Enabled = btnClearController.Enabled;
            btnLoadController.Enabled = status;
            loadToolStripMenuItem.Enabled = status;
            mnuAutotuneLoad.Enabled = status;
            mnuAutotuneSave.Enabled = status;
        }

        /// <summary>
        /// Adds a row only when more than DataloggerInterval seconds have passed since the last
        /// one. The row copies the LCD label texts, so the log stores the formatted display
        /// strings. The timestamp uses the invariant culture.
        /// </summary>
        private void doLogDisplay() {
            var delta = DateTime.Now - _logStartTime;
            if (delta <= TimeSpan.FromSeconds(Settings.Default.DataloggerInterval)) {
                return;
            }

            var row = logGrid.Rows.Add(
                DateTime.Now.ToString(CultureInfo.InvariantCulture),
                currTempLcd.Text, currTemp2Lcd.Text, setpointLcd.Text,
                _controller.IsHeaterOn ? "1" : "0", currJetLcd.Text);

            // Moves the single selection to the new row and scrolls to it, so the latest entry
            // stays in view.
            foreach (DataGridViewRow myRow in logGrid.SelectedRows) {
                myRow.Selected = false;
            }

            logGrid.Rows[row].Selected = true;
            _logIsDirty = true;
            enableSaveAndClearLog(true);
            logGrid.FirstDisplayedScrollingRowIndex = row;
            _logStartTime = DateTime.Now;
            statusLine.Text = Resources.LogRunning;
        }

        private void BtnSetClick(object sender, EventArgs e) {
            newSetpointDialog();
        }

        private void SetpointLcdDoubleClick(object sender, EventArgs e) {
            newSetpointDialog();
        }

        /// <summary>
        /// Opens the dialog with the current setpoint (0 if unknown) and the device limits SPL and
        /// SPH. A value outside that inclusive range is rejected with a message, and the setpoint
        /// stays unchanged.
        /// </summary>
        private void newSetpointDialog() {
            var inputBoxForm =
                new FrmNewSetpoint(_controller.Sollwert.GetValueOrDefault(), _controller.ParameterSpl,
                    _controller.ParameterSph);
            if (inputBoxForm.ShowDialog() != DialogResult.OK) {
                return;
            }

            if (inputBoxForm.Value <= _controller.ParameterSph && inputBoxForm.Value >= _controller.ParameterSpl) {
                _controller.Sollwert = inputBoxForm.Value;
            }
            else {
                MessageBox.Show(
                    Resources.YouEnteredAnInvalidValue,
                    Resources.InvalidSetpointValue, MessageBoxButtons.OK , MessageBoxIcon.Error);
            }
        }

        private void AboutToolStripMenuItem1Click(object sender, EventArgs e) {
            var aboutDialog = new FrmAbout();
            aboutDialog.ShowDialog();
        }

        /// <summary>
        /// Stops the main timer so no tick talks to the device while the dialog is open. The port
        /// is reopened only when the port name changed. updateDisplayWithMode restarts the timer
        /// afterwards.
        /// </summary>
        private void showSettingsDlg() {
            var settingsDialog = new FrmSettings(_controller);
            mainTimer.Enabled = false;
            mainTimer.Stop();
            var port = Settings.Default.ControllerPort;
            settingsDialog.ShowDialog();
            if (port != Settings.Default.ControllerPort) {
                _controller.Init(
                    Settings.Default.ControllerPort,
                    Settings.Default.ControllerBaudRate,
                    Settings.Default.ControllerDataBits,
                    Settings.Default.ControllerParity,
                    Settings.Default.ControllerStopBits);
            }

            updateDisplayWithMode();
            mainTimer.Enabled = true;
        }

        /// <summary>
        /// Used as the "clear log" action. If askSave returns false nothing changes. Otherwise the
        /// log file name, rows, flags and button are reset, and the status drops to Ready, which
        /// also ends logging.
        /// </summary>
        private void NewToolStripMenuItem1Click(object sender, EventArgs e) {
            if (!askSave()) {
                return;
            }

            _logFileName = Resources.Unknown;
            groupBoxLog.Text = buildTitleText();
            _status = ProgramStatus.Ready;
            btnStartStopLog.Text = Resources.StartLog;
            btnStartStopLog.ImageIndex = 0;
            logGrid.Rows.Clear();
            _logIsDirty = false;
            _logIsSaved = false;
            enableSaveAndClearLog(false);
        }

        /// <summary>
        /// Keeps the log's clear and save controls in the button row, the context menu and the main
        /// menu in step.
        /// </summary>
        private void enableSaveAndClearLog(bool enable) {
            btnClearLog.Enabled = enable;
            btnSaveLog.Enabled = enable;
            mnuLogSave.Enabled = enable;
            saveToolStripMenuItem1.Enabled = enable;
            mnuLogClear.Enabled = enable;
            clearToolStripMenuItem1.Enabled = enable;
        }

        /// <summary>
        /// Returns true when the caller may go on. Yes returns the save outcome, so cancelling the
        /// file dialog also blocks the action. No discards the rows, and Cancel or closing the box
        /// blocks the action.
        /// </summary>
        private bool askSave() {
            if (!_logIsDirty) {
                return true;
            }

            var r = MessageBox.Show(string.Format(Resources.DoYouWantToSave, _logFileName), Resources.KaltgasTool,
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Warning);
            switch (r) {
                case DialogResult.Yes:
                    return saveLogFile();
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns Personal\&lt;data folder&gt;\&lt;dir&gt; only if both folders exist, and
        /// otherwise an empty string, which leaves the dialog at its own default folder. An empty
        /// dir returns the data folder itself.
        /// </summary>
        private static string buildDocumentDir(string dir) {
            var kaltGasToolPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Resources.KaltgasToolDataPath);

            if (!Directory.Exists(kaltGasToolPath)) {
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(dir)) {
                kaltGasToolPath = Path.Combine(kaltGasToolPath, dir);
            }

            return Directory.Exists(kaltGasToolPath) ? kaltGasToolPath : string.Empty;
        }

        /// <summary>
        /// After a file is chosen, the log is written at once. Later ticks keep rewriting the same
        /// file while logging or controlling.
        /// </summary>
        private bool saveLogFile() {
            saveFileLogDialog.InitialDirectory = buildDocumentDir(Resources.LogFilesDir);
            if (saveFileLogDialog.ShowDialog() == DialogResult.Cancel) {
                return false;
            }

            _logFileName = saveFileLogDialog.FileName;
            groupBoxLog.Text = buildTitleText();
            doSaveLogFile();
            enableSaveAndClearLog(true);

            return true;
        }

        private string buildTitleText() {
            return string.Format(Resources.TitleText, Resources.DataLog, Path.GetFileNameWithoutExtension(_logFileName));
        }

        /// <summary>
        /// The Unknown resource string marks "no file chosen", so nothing is written before the
        /// first save. The file is overwritten in full (append is false) with a header line plus
        /// every grid row.
        /// </summary>
        private void doSaveLogFile() {
            if (string.IsNullOrEmpty(_logFileName) || _logFileName == Resources.Unknown) {
                return;
            }

            using (var filestream = new StreamWriter(_logFileName, false)) {
                // Cryo files leave out columns 2 and 5, the second input and the jet, to match the
                // columns hidden in cryo mode.
                filestream.WriteLine(_controller.IsCryo
                    ? Resources.TimestampTempTemp1SetpointOutputCryo
                    : Resources.TimestampTempTemp1SetpointOutput);
                foreach (DataGridViewRow row in logGrid.Rows) {
                    var toWrite = _controller.IsCryo
                        ? string.Format(
                            Resources.LogLineCryo,
                            row.Cells[0].Value,
                            row.Cells[1].Value,
                            row.Cells[3].Value,
                            row.Cells[4].Value)
                        : string.Format(
                            Resources.LogLine,
                            row.Cells[0].Value,
                            row.Cells[1].Value,
                            row.Cells[2].Value,
                            row.Cells[3].Value,
                            row.Cells[4].Value,
                            row.Cells[5].Value);
                    filestream.WriteLine(toWrite);
                }
            }

            // Writing the whole grid makes the file current, so the log is no longer dirty.
            _logIsDirty = false;
            _logIsSaved = true;
        }

        /// <summary>
        /// Records width-to-font ratios used by the resize handlers. For example, a 200 px LCD with
        /// a 20 pt font gives a factor of 10, so at 300 px wide the font becomes 30 pt. It then
        /// restores the saved window placement and locks every splitter.
        /// </summary>
        private void FrmMainLoad(object sender, EventArgs e) {
            _lcdFontSizefactor = currTempLcd.Width / currTempLcd.Font.SizeInPoints;
            _btnFontSizefactor = btnSet.Width / btnSet.Font.SizeInPoints;

            if (Settings.Default.MainMaximized) {
                WindowState = FormWindowState.Maximized;
            }

            // An empty saved location means no placement was stored yet, so the window is centred
            // instead.
            if (!Settings.Default.MainLocation.IsEmpty) {
                Location = Settings.Default.MainLocation;
            }
            else {
                CenterToScreen();
            }

            if (!Settings.Default.MainSize.IsEmpty) {
                Size = Settings.Default.MainSize;
            }

            splitContainer1.IsSplitterFixed = true;
            splitContainer2.IsSplitterFixed = true;
            splitContainer3.IsSplitterFixed = true;
            splitContainer4.IsSplitterFixed = true;
            splitContainer5.IsSplitterFixed = true;
            splitContainer6.IsSplitterFixed = true;
        }

        /// <summary>
        /// Cancels the close when askSave returns false, which covers both pressing Cancel and
        /// cancelling the save dialog.
        /// </summary>
        private void frmMainClosing(object sender, FormClosingEventArgs e) {
            e.Cancel = !askSave();
        }

        /// <summary>
        /// Leaves the device powered off, with alarm set and in stream mode before exit, and then
        /// stores the window placement.
        /// </summary>
        private void frmMainClose(object sender, FormClosedEventArgs e) {
            mainTimer.Enabled = false;
            if (_controller.IsFound) {
                _controller.IsPower = false;
                _controller.IsAlarm = true;
                _controller.IsControllingChamber = false;
                _controller.PrepareParameters(false);
            }

            // Restores a minimised window first, so Location and Size below are real window bounds
            // and not a minimised position.
            if (WindowState == FormWindowState.Minimized) {
                WindowState = FormWindowState.Normal;
            }

            // A maximised window stores only the flag and keeps the last normal bounds, so
            // restoring later returns to the earlier size.
            if (WindowState != FormWindowState.Maximized) {
                Settings.Default.MainMaximized = false;

                if (Settings.Default.MainLocation != Location || Settings.Default.MainSize != Size) {
                    Settings.Default.MainLocation = Location;
                    Settings.Default.MainSize = Size;
                }
            }
            else {
                Settings.Default.MainMaximized = true;
            }

            Settings.Default.Save();
            Logger.Log.InfoFormat("End Program");
        }

        private void ExitToolStripMenuItemClick(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// All four LCD labels take the font size derived from currTempLcd's width, so they scale
        /// together. New Font objects are created on each resize.
        /// </summary>
        private void CurrTempLcdResize(object sender, EventArgs e) {
            if (_lcdFontSizefactor == 0) {
                return;
            }

            var fontsize = currTempLcd.Width / _lcdFontSizefactor;
            currTempLcd.Font = new Font(currTempLcd.Font.Name, fontsize, FontStyle.Bold);
            currTemp2Lcd.Font = new Font(currTemp2Lcd.Font.Name, fontsize, FontStyle.Bold);
            setpointLcd.Font = new Font(setpointLcd.Font.Name, fontsize, FontStyle.Bold);
            currJetLcd.Font = new Font(currJetLcd.Font.Name, fontsize, FontStyle.Bold);
        }

        private void SetpointLcdClick(object sender, EventArgs e) {
            newSetpointDialog();
        }

        /// <summary>
        /// Forces the button square. Setting Width can raise Resize again, but the second pass
        /// finds the width already equal to the height.
        /// </summary>
        private void BtnSetResize(object sender, EventArgs e) {
            btnSet.Width = btnSet.Height;
            var fontsize = btnSet.Width / _btnFontSizefactor;
            btnSet.Font = new Font(btnSet.Font.Name, fontsize);
        }

        /// <summary>
        /// Ready starts logging, and Logging stops it. In Controlling the button is disabled, and a
        /// click only disables the log's save and clear controls.
        /// </summary>
        private void BtnStartStopLogClick(object sender, EventArgs e) {
            switch (_status) {
                case ProgramStatus.Ready:
                    // Backdates the last-row time by one interval, so the first tick already
                    // passes the "more than DataloggerInterval" check in doLogDisplay and logs at
                    // once.
                    _logStartTime = DateTime.Now - TimeSpan.FromSeconds(Settings.Default.DataloggerInterval);
                    btnStartStopLog.Text = Resources.StopLog;
                    btnStartStopLog.ImageIndex = 1;
                    _status = ProgramStatus.Logging;
                    btnStartStopLog.Enabled = true;
                    enableSaveAndClearLog(true);
                    break;

                case ProgramStatus.Logging:
                    btnStartStopLog.Text = Resources.StartLog;
                    btnStartStopLog.ImageIndex = 0;
                    _status = ProgramStatus.Ready;
                    btnStartStopLog.Enabled = true;
                    enableSaveAndClearLog(true);
                    break;
                case ProgramStatus.Controlling:
                    enableSaveAndClearLog(false);
                    break;
            }
        }

        /// <summary>
        /// Ends a program run. withAlarm (Stop command or the user pressing Stop) sets the alarm
        /// and also ends logging. Without it, as at the end of the program or on clear, the status
        /// becomes Logging so the log keeps running.
        /// </summary>
        private void stopControllerCmd(bool withAlarm = false) {
            _programRunCount = 1;
            runCountLabel.Visible = false;
            _controller.IsPower = false;
            _controller.IsControllingChamber = false;
            // Clearing the cache makes switchControls apply the enable states again, even if it
            // last ran with true.
            _controlsSwitchStatus = null;
            switchControls(true);
            if (withAlarm) {
                _controller.IsAlarm = true;
                stopTimer.Enabled = true;
                btnStartStopLog.Enabled = true;
                enableSaveAndClearLog(true);
                btnStartStopLog.Text = Resources.StartLog;
                btnStartStopLog.ImageIndex = 0;
                _status = ProgramStatus.Ready;
            }
            else {
                // Both Controlling and Logging become Logging here; only Ready stays Ready.
                _status = _status == ProgramStatus.Controlling || _status == ProgramStatus.Logging
                    ? ProgramStatus.Logging
                    : ProgramStatus.Ready;
                btnStartStopLog.Enabled = true;
            }

            checkBoxComputerJet.Enabled = true;
            trackBarJet.Enabled = true;
            btnRunController.BackColor = SystemColors.Control;
            btnRunController.Text = Resources.Run;
            btnRunController.ImageIndex = 2;
            mnuControllerRun.Text = Resources.RunController;
            mnuControllerRun.Image = imageList1.Images[2];
            mnuControllerRun.Text = Resources.Run;
            // The grid becomes editable again, and the command index goes back to the first row
            // for the next run.
            controlGrid.ReadOnly = false;
            _commands.Reset();
        }

        /// <summary>
        /// Parses and validates the grid before touching the device. On a validation error the row
        /// at _commands.Index is highlighted, the message is shown, and nothing else changes.
        /// </summary>
        private void startControllerCmd() {
            Logger.Log.InfoFormat(Resources.DebugControllerStart);
            parseControllerCmds();
            var error = _commands.Validate();
            if (error.ErrorNo != ValidationError.Error.None) {
                redrawGridSelection();
                MessageBox.Show(error.Message,
                    Resources.KaltgasTool, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            _programRunCount = 1;
            _controller.IsControllingChamber = false;
            runCountLabel.Visible = true;
            _controller.IsPower = true;
            _controller.IsAlarm = false;
            // Tag has to be a string before a command runs, because CmdTimerTick and
            // setAbsoluteChamberCmd cast it and call StartsWith. The empty string also means that
            // no room-temperature or approach step is in progress.
            cmdTimer.Tag = string.Empty;
            _commands.Reset();

            // From here each main tick executes the current command through updateController.
            _status = ProgramStatus.Controlling;

            btnRunController.Text = Resources.Stop;
            btnRunController.ImageIndex = 3;
            mnuControllerRun.Text = Resources.StopController;
            mnuControllerRun.Image = imageList1.Images[3];

            mnuControllerRun.Enabled = true;
            btnStartStopLog.Enabled = false;
            enableSaveAndClearLog(false);
            btnStartStopLog.Text = Resources.StopLog;
            btnStartStopLog.ImageIndex = 1;
            // The grid is locked so the program cannot change while it runs. The log button shows
            // "stop" but stays disabled, since logging continues until the run ends.
            controlGrid.ReadOnly = true;

            btnRunController.BackColor = SystemColors.GradientActiveCaption;
            checkBoxComputerJet.Enabled = false;
            trackBarJet.Enabled = false;

            // Forces switchControls to disable everything. Run stays enabled afterwards as the
            // Stop button, while loading stays disabled.
            _controlsSwitchStatus = null;
            switchControls(false);
            btnRunController.Enabled = true;
            btnLoadController.Enabled = false;
            loadToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Toggles the run. Stopping by hand goes through the alarm path, which also ends logging.
        /// </summary>
        private void BtnRunControllerClick(object sender, EventArgs e) {
            switch (_status) {
                case ProgramStatus.Ready:
                case ProgramStatus.Logging:
                    startControllerCmd();
                    break;

                case ProgramStatus.Controlling:
                    stopControllerCmd(true);
                    break;
            }
        }

        /// <summary>
        /// After confirmation, stops a running program without alarm, empties grid and command
        /// list, and clears the file name so the group title shows no name.
        /// </summary>
        private void MnuClearControllerDataClick(object sender, EventArgs e) {
            var r = MessageBox.Show(
                Resources.DoYouReallyWantToClearTheCurrentControllerProgram,
                Resources.KaltgasTool,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question);

            if (r == DialogResult.Cancel) {
                return;
            }

            if (_status == ProgramStatus.Controlling) {
                stopControllerCmd();
            }

            // Any exception from clearing the rows is ignored, so clearing the command list still
            // goes ahead.
            try {
                controlGrid.Rows.Clear();
            }
            catch {
                // ignored
            }

            _commands.Clear();
            prepareCommandListDisplay();
            enableDisableControllerClearSave();

            _controllerFileName = string.Empty;
            refreshControllerFilename();
        }

        /// <summary>
        /// In cryo mode the dialog filter is switched to the cryo program pattern before showing.
        /// </summary>
        private void MnuLoadControllerClick(object sender, EventArgs e) {
            openFileControllerDialog.InitialDirectory = buildDocumentDir(Resources.ControlFilesDir);

            if (_controller.IsCryo) {
                openFileControllerDialog.Filter = Resources.CryoControlPrgFilterText;
            }

            if (openFileControllerDialog.ShowDialog() == DialogResult.Cancel) {
                return;
            }

            doLoadController(openFileControllerDialog.FileName);
        }

        /// <summary>
        /// Returns without any message when the file is missing or its lower-cased extension,
        /// including the dot, differs from the program extension resource. A load error is shown in
        /// a message box, and the grid is then rebuilt from whatever _commands holds.
        /// </summary>
        private void doLoadController(string fileName) {
            var extension = System.IO.Path.GetExtension(fileName);
            if (!File.Exists(fileName) || extension == null ||
                extension.ToLower() != Resources.ControlProgramExtension) {
                return;
            }

            // The file name is shown in the title before loading, so it remains even if the load
            // fails.
            _controllerFileName = fileName;
            refreshControllerFilename();

            try {
                controlGrid.Rows.Clear();
            }
            catch {
                // ignored
            }

            try {
                _commands.Load(_controllerFileName);
            }
            catch (Exception e) {
                MessageBox.Show("Could not load file '" + _controllerFileName + "'. Error: " + e.Message);
            }

            prepareCommandListDisplay();
        }

        /// <summary>
        /// Fills the grid from _commands. A NaN temperature and a negative time or jet are the
        /// "unset" markers and appear as blank cells. Every row is then checked, and
        /// enableDisableControllerClearSave parses the grid again, so _commands ends up matching
        /// exactly what is shown.
        /// </summary>
        private void prepareCommandListDisplay() {
            controlGrid.Rows.Clear();
            foreach (Command cmd in _commands) {
                var rowdata = new[] {
                    cmd.ToString(),
                    float.IsNaN(cmd.Temp) ? string.Empty : cmd.Temp.ToString(CultureInfo.CurrentCulture),
                    cmd.Time < 0 ? string.Empty : cmd.Time.ToString(CultureInfo.CurrentCulture),
                    cmd.Jet < 0 ? string.Empty : cmd.Jet.ToString(CultureInfo.CurrentCulture)
                };

                // In cryo mode the commands that isAllowedCmd rejects are not shown, and the
                // reparse at the end drops them from _commands too.
                if (isAllowedCmd(cmd)) {
                    controlGrid.Rows.Add(rowdata);
                }
            }

            foreach (DataGridViewRow myRow in controlGrid.Rows) {
                checkRow(myRow.Index);
            }

            enableDisableControllerClearSave();
        }

        /// <summary>
        /// Non-cryo devices accept every command. Cryo devices refuse the chamber commands and
        /// RoomTemp.
        /// </summary>
        private bool isAllowedCmd(Command cmd) {
            if (!_controller.IsCryo) {
                return true;
            }

            switch (cmd.Type) {
                case CommandType.SetAbsoluteChamber:
                case CommandType.RoomTemp:
                case CommandType.ApproachChamber:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Suggests the current program file name. The title is updated before saving, so it shows
        /// the new name even if the save fails.
        /// </summary>
        private void MnuSaveControllerDataClick(object sender, EventArgs e) {
            saveFileControllerDialog.InitialDirectory = buildDocumentDir(Resources.ControlFilesDir);
            saveFileControllerDialog.FileName = _controllerFileName;

            if (_controller.IsCryo) {
                saveFileControllerDialog.Filter = Resources.CryoControlPrgFilterText;
            }

            if (saveFileControllerDialog.ShowDialog() == DialogResult.Cancel) {
                return;
            }

            _controllerFileName = saveFileControllerDialog.FileName;
            refreshControllerFilename();

            try {
                _commands.Save(_controllerFileName);
            }
            catch (Exception e1) {
                MessageBox.Show("Could not save file '" + _controllerFileName + "'. Error: " + e1.Message);
            }
        }

        private void refreshControllerFilename() {
            groupBoxController.Text = string.Format(Resources.TitleText, Resources.ControllerName,
                Path.GetFileNameWithoutExtension(_controllerFileName));
        }

        private void MnuControllerRunClick(object sender, EventArgs e) {
            BtnRunControllerClick(sender, e);
        }

        private void BtnLoadControllerClick(object sender, EventArgs e) {
            MnuLoadControllerClick(sender, e);
        }

        private void BtnSaveControllerClick(object sender, EventArgs e) {
            MnuSaveControllerDataClick(sender, e);
        }

        private void MnuLogClearClick(object sender, EventArgs e) {
            NewToolStripMenuItem1Click(sender, e);
        }

        private void SaveToolStripMenuItem1Click(object sender, EventArgs e) {
            saveLogFile();
        }

        private void BtnSaveLogClick(object sender, EventArgs e) {
            saveLogFile();
        }

        /// <summary>
        /// A column whose tooltip is empty is unused by the command, so its cell becomes read-only
        /// and light gray. A command cell with all tooltips empty therefore locks every value cell.
        /// In cryo mode the hidden jet cell is left as it is.
        /// </summary>
        private void doCellsInRow(int rowIndex, string cmdToolTip, string tempToolTip, string timeToolTip,
            string jetToolTip) {
            // Both styles copy the command cell's style, so only the background colour differs
            // between used and unused cells.
            var readOnlyStyle = new DataGridViewCellStyle(controlGrid.Rows[rowIndex].Cells[0].Style) {
                BackColor = Color.LightGray
            };

            var readWriteStyle = new DataGridViewCellStyle(controlGrid.Rows[rowIndex].Cells[0].Style);

            controlGrid.Rows[rowIndex].Cells[0].ToolTipText = cmdToolTip;
            controlGrid.Rows[rowIndex].Cells[1].ToolTipText = tempToolTip;
            controlGrid.Rows[rowIndex].Cells[2].ToolTipText = timeToolTip;
            controlGrid.Rows[rowIndex].Cells[3].ToolTipText = jetToolTip;

            controlGrid.Rows[rowIndex].Cells[1].ReadOnly = string.IsNullOrEmpty(tempToolTip);
            controlGrid.Rows[rowIndex].Cells[1].Style =
                controlGrid.Rows[rowIndex].Cells[1].ReadOnly ? readOnlyStyle : readWriteStyle;

            controlGrid.Rows[rowIndex].Cells[2].ReadOnly = string.IsNullOrEmpty(timeToolTip);
            controlGrid.Rows[rowIndex].Cells[2].Style =
                controlGrid.Rows[rowIndex].Cells[2].ReadOnly ? readOnlyStyle : readWriteStyle;

            if (!_controller.IsCryo) {
                controlGrid.Rows[rowIndex].Cells[3].ReadOnly = string.IsNullOrEmpty(jetToolTip);
                controlGrid.Rows[rowIndex].Cells[3].Style =
                    controlGrid.Rows[rowIndex].Cells[3].ReadOnly ? readOnlyStyle : readWriteStyle;
            }
        }

        /// <summary>
        /// Ignores the header row (index -1) and cleared cells. Any other change checks the whole
        /// row again, so choosing a new command reconfigures its value cells at once.
        /// </summary>
        private void ControlGridCellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex < 0) {
                return;
            }

            if (controlGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null) {
                return;
            }

            checkRow(e.RowIndex);
        }

        /// <summary>
        /// Picks tooltips and editable columns from the command text and validates only the cells
        /// that command uses. Texts not matching any Resources string lock all value cells.
        /// </summary>
        private void checkRow(int rowIndex) {
            var cmdValue = controlGrid.Rows[rowIndex].Cells[0].Value;
            if (cmdValue == null) {
                return;
            }

            var cmdStr = cmdValue.ToString();

            if (cmdStr == Resources.SetAbsolute || cmdStr == Resources.SetAbsoluteCryo) {
                doCellsInRow(rowIndex,
                    Resources.SetsAbsoluteTemperature,
                    Resources.TemperatureValueToSet,
                    Resources.OptionalTimeValueToHold,
                    Resources.JetValue);

                checkTempCell(rowIndex);
                checkTimeCell(rowIndex);
                checkJetCell(rowIndex);
            }
            else if (cmdStr == Resources.SetAbsoluteChamber) {
                doCellsInRow(rowIndex,
                    Resources.SetsAbsoluteChamberTemperature,
                    Resources.TemperatureValueToSet,
                    Resources.OptionalTimeValueToHold,
                    Resources.JetValue);

                checkTempCell(rowIndex);
                checkTimeCell(rowIndex);
                checkJetCell(rowIndex);
            }
            else if (cmdStr == Resources.SetRelative || cmdStr == Resources.SetRelativeCryo) {
                doCellsInRow(rowIndex,
                    Resources.SetsRelativeTemperatureDifferenceForSpecifiedTimeEG1C60s,
                    Resources.TemperatureOffset,
                    Resources.PerTimeValue,
                    Resources.JetValue);

                checkTempCell(rowIndex);
                checkTimeCell(rowIndex);
                checkJetCell(rowIndex);
            }
            else if (cmdStr == Resources.ApproachChamber)
            {
                doCellsInRow(rowIndex,
                    Resources.ApproachesChamberTemp,
                    Resources.TemperatureValueToSet,
                    Resources.OptionalTimeValueToHold,
                    Resources.JetValue);

                checkTempCell(rowIndex);
                checkTimeCell(rowIndex);
                checkJetCell(rowIndex);
            }
            else if (cmdStr == Resources.RoomTemp) {
                doCellsInRow(rowIndex,
                    Resources.GoesTo20CInStepsOf5Min,
                    string.Empty, string.Empty,
                    Resources.JetValue);

                checkJetCell(rowIndex);
            }
            else if (cmdStr == Resources.Stop) {
                doCellsInRow(rowIndex,
                    Resources.StopsTheControllerByGoingOnAlarm,
                    string.Empty, string.Empty, string.Empty);
            }
            else if (cmdStr == Resources.RepeatUntil) {
                doCellsInRow(rowIndex,
                    Resources.RepeatsThePreviousSetRelativeCommandUntilSpecifiedTemperatureIsReached,
                    Resources.TemperatureValueToReach, string.Empty, string.Empty);

                checkTempCell(rowIndex);
            }
            else if (cmdStr == Resources.Hold) {
                doCellsInRow(rowIndex,
                    Resources.WaitsWithExecutionOfNextStep,
                    string.Empty, Resources.TimeValueToWait, Resources.OptionalJetValue);

                checkTimeCell(rowIndex);
                checkJetCell(rowIndex);
            }
            else if (cmdStr == Resources.RepeatProgram) {
                doCellsInRow(rowIndex,
                    Resources.RepeatWholeProgram,
                    string.Empty, Resources.TimesToRepeat, string.Empty);

                checkTimeCell(rowIndex);
            }
            else {
                doCellsInRow(rowIndex,
                    string.Empty, string.Empty, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// A null value is not checked, so empty new cells are not flagged until text is entered.
        /// The jet cell is never checked in cryo mode.
        /// </summary>
        private void checkJetCell(int rowIndex) {
            if (_controller.IsCryo) {
                return;
            }

            var cell = controlGrid.Rows[rowIndex].Cells[3];
            if (cell.Value == null) {
                return;
            }

            cell.ErrorText = parseJetValue(cell.Value) < 0 ? Resources.InvalidJetValue : string.Empty;
        }

        private void checkTimeCell(int rowIndex) {
            var cell = controlGrid.Rows[rowIndex].Cells[2];
            if (cell.Value == null) {
                return;
            }

            cell.ErrorText = parseTimeValue(cell.Value) < 0 ? Resources.InvalidTimeValue : string.Empty;
        }

        /// <summary>
        /// Sets the cell's error text when parseTempValue yields NaN; a valid value clears it.
        /// </summary>
        private void checkTempCell(int rowIndex) {
            var cell = controlGrid.Rows[rowIndex].Cells[1];
            if (cell.Value == null) {
                return;
            }

            cell.ErrorText = float.IsNaN(parseTempValue(cell.Value)) ? Resources.InvalidTempValue : string.Empty;
        }

        /// <summary>
        /// Switches stopTimer off again on its first tick after stopControllerCmd started it.
        /// </summary>
        private void StopTimerTick(object sender, EventArgs e) {
            stopTimer.Enabled = false;
        }

        /// <summary>
        /// Returns NaN for an empty cell. Because TryParse writes 0 when it fails, non-numeric text
        /// yields 0. With a non-cryo device present, values outside SPL..SPH become NaN. For
        /// example, with limits -80..300, "350" gives NaN.
        /// </summary>
        private float parseTempValue(object tempValue) {
            var temp = float.NaN;
            var text = (string) tempValue;
            if (!string.IsNullOrEmpty(text)) {
                // Uses the current culture, as extractCommandRow does, so a decimal separator
                // valid in the grid is valid in both places.
                float.TryParse(text, NumberStyles.Float, null, out temp);
            }

            if (_controller.IsFound && !_controller.IsCryo) {
                // NaN compares false with both limits, so an empty cell passes through this check
                // unchanged as NaN.
                if (temp < _controller.ParameterSpl || temp > _controller.ParameterSph) {
                    temp = float.NaN;
                }
            }

            return temp;
        }

        /// <summary>
        /// Returns -1 for an empty cell or a value outside 0..MaxTime, for example "250000".
        /// Non-numeric text yields 0, because TryParse writes 0 when it fails.
        /// </summary>
        private static long parseTimeValue(object timeValue) {
            long time = -1;
            var text = (string) timeValue;
            if (!string.IsNullOrEmpty(text)) {
                long.TryParse(text, out time);
            }

            if (time < 0 || time > MaxTime) {
                time = -1;
            }

            return time;
        }

        /// <summary>
        /// Returns -1 for an empty cell or any value outside Controller.MinJet..MaxJet. Non-numeric
        /// text yields 0, which is then range-checked like any other value.
        /// </summary>
        private static int parseJetValue(object jetValue) {
            var jet = -1;
            var text = (string) jetValue;
            if (!string.IsNullOrEmpty(text)) {
                int.TryParse(text, out jet);
            }

            if (jet < Controller.MinJet || jet > Controller.MaxJet) {
                jet = -1;
            }

            return jet;
        }

        /// <summary>
        /// Per-command row rules: which values are required and which columns must stay empty.
        /// Setting e.Cancel keeps the user on the row until it is fixed. Clearing unused cells
        /// raises CellValueChanged, which runs checkRow again for the row.
        /// </summary>
        private void ControlGridRowValidating(object sender, DataGridViewCellCancelEventArgs e) {
            var myRow = controlGrid.Rows[e.RowIndex];
            var targetCmd = (string) myRow.Cells[0].Value;

            var tempCell = myRow.Cells[1];
            var timeCell = myRow.Cells[2];
            var jetCell = myRow.Cells[3];

            var temp = parseTempValue(tempCell.Value);
            var time = parseTimeValue(timeCell.Value);
            // Cryo rows have no jet, so a fixed valid value 1 lets every jet check pass.
            var jet = _controller.IsCryo ? 1 : parseJetValue(jetCell.Value);

            if (targetCmd == Resources.SetAbsolute || targetCmd == Resources.SetAbsoluteCryo) {
                myRow.ErrorText = float.IsNaN(temp) || jet < 0 ? Resources.SetAbsoluteCommandNeedsATempValue : string.Empty;
                tempCell.ErrorText = float.IsNaN(temp) ? myRow.ErrorText : string.Empty;
                jetCell.ErrorText = jet < 0 ? myRow.ErrorText : string.Empty;
                e.Cancel = !string.IsNullOrEmpty(myRow.ErrorText);
            }
            else if (targetCmd == Resources.SetAbsoluteChamber) {
                myRow.ErrorText = float.IsNaN(temp) || jet < 0 ? Resources.SetAbsoluteChamberCommandNeedsATempValue : string.Empty;
                tempCell.ErrorText = float.IsNaN(temp) ? myRow.ErrorText : string.Empty;
                jetCell.ErrorText = jet < 0 ? myRow.ErrorText : string.Empty;
                e.Cancel = !string.IsNullOrEmpty(myRow.ErrorText);
            }
            else if (targetCmd == Resources.ApproachChamber) {
                myRow.ErrorText = float.IsNaN(temp) || jet < 0 ? Resources.ApproachChamberNeedsTempValue : string.Empty;
                tempCell.ErrorText = float.IsNaN(temp) ? myRow.ErrorText : string.Empty;
                jetCell.ErrorText = jet < 0 ? myRow.ErrorText : string.Empty;
                e.Cancel = !string.IsNullOrEmpty(myRow.ErrorText);
            }
            else if (targetCmd == Resources.SetRelative || targetCmd == Resources.SetRelativeCryo) {
                myRow.ErrorText = float.IsNaN(temp) || time < 0 || jet < 0
                    ? Resources.SetRelativeCommandNeedsATempAndATimeValue
                    : string.Empty;
                tempCell.ErrorText = float.IsNaN(temp) ? myRow.ErrorText : string.Empty;
                timeCell.ErrorText = time < 0 ? myRow.ErrorText : string.Empty;
                jetCell.ErrorText = jet < 0 ? myRow.ErrorText : string.Empty;
                e.Cancel = !string.IsNullOrEmpty(myRow.ErrorText);
            }
            else if (targetCmd == Resources.RepeatUntil) {
                // RepeatUntil needs a target temperature and must not carry a time. A time counts
                // as present when it parses to 0 or more, so even "abc" fails, since it parses as
                // 0. Time and jet are cleared afterwards.
                myRow.ErrorText = float.IsNaN(temp) || time >= 0
                    ? Resources.RepeatUntilCommandOnlyAcceptsATempValue
                    : string.Empty;
                tempCell.ErrorText = float.IsNaN(temp) ? myRow.ErrorText : string.Empty;
                timeCell.Value = string.Empty;
                jetCell.Value = string.Empty;
                e.Cancel = !string.IsNullOrEmpty(myRow.ErrorText);
            }
            else if (targetCmd == Resources.RepeatProgram) {
                // Needs a repeat count of at least 1 in the Time column; the temperature and jet
                // cells are cleared.
                myRow.ErrorText = time <= 0 ? Resources.RepeatPrgNeedsRepeatCountValue : string.Empty;
                tempCell.Value = string.Empty;
                timeCell.ErrorText = time <= 0 ? myRow.ErrorText : string.Empty;
                jetCell.Value = string.Empty;
                e.Cancel = !string.IsNullOrEmpty(myRow.ErrorText);
            }
            else if (targetCmd == Resources.Hold) {
                // Hold rejects any temperature and needs a positive time and a jet within range.
                // The temperature cell is cleared after the check.
                myRow.ErrorText = !float.IsNaN(temp) || time <= 0 || jet < 0 ? Resources.HoldCommandOnlyAcceptsTimeValue : string.Empty;
                tempCell.Value = string.Empty;
                timeCell.ErrorText = time <= 0 ? myRow.ErrorText : string.Empty;
                jetCell.ErrorText = jet < 0 ? myRow.ErrorText : string.Empty;
                e.Cancel = !string.IsNullOrEmpty(myRow.ErrorText);
            }
            else if (targetCmd == Resources.RoomTemp) {
                myRow.ErrorText = jet < 0 ? Resources.RoomTempNeedsAJetValue : string.Empty;
                tempCell.Value = string.Empty;
                timeCell.Value = string.Empty;
                jetCell.ErrorText = jet < 0 ? myRow.ErrorText : string.Empty;
                e.Cancel = !string.IsNullOrEmpty(myRow.ErrorText);
            }
            else if (targetCmd == Resources.Stop) {
                myRow.ErrorText = string.Empty;
                tempCell.Value = string.Empty;
                timeCell.Value = string.Empty;
                jetCell.Value = string.Empty;
                e.Cancel = false;
            }
            else {
                myRow.ErrorText = string.Empty;
                tempCell.ErrorText = string.Empty;
                timeCell.ErrorText = string.Empty;
                jetCell.ErrorText = string.Empty;
            }
        }

        private void BtnClearControllerClick(object sender, EventArgs e) {
            MnuClearControllerDataClick(sender, e);
        }

        private void BtnClearLogClick(object sender, EventArgs e) {
            MnuLogClearClick(sender, e);
        }

        /// <summary>
        /// Runs after a row passes validation and updates the program buttons from the new parse of
        /// the grid.
        /// </summary>
        private void ControlGridValidated(object sender, DataGridViewCellEventArgs e) {
            enableDisableControllerClearSave();
        }

        /// <summary>
        /// Parses the grid into _commands and enables save, clear and run by its count. Run also
        /// needs a device. The switch cache is cleared so the next switchControls call applies its
        /// states again.
        /// </summary>
        private void enableDisableControllerClearSave() {
            parseControllerCmds();
            var countCommands = _commands.Count;
            btnSaveController.Enabled = countCommands > 0;
            saveToolStripMenuItem.Enabled = btnSaveController.Enabled;
            mnuSaveControllerData.Enabled = btnSaveController.Enabled;
            btnClearController.Enabled = countCommands > 0;
            mnuClearControllerData.Enabled = btnClearController.Enabled;
            clearToolStripMenuItem.Enabled = btnClearController.Enabled;

            btnRunController.Enabled = countCommands > 0 && _controller.IsFound;
            mnuControllerRun.Enabled = btnRunController.Enabled;
            _controlsSwitchStatus = null;
        }

        /// <summary>
        /// Handling DataError, even with an empty body, stops DataGridView from showing its default
        /// error dialog, for example when a cell value does not match a combo box item.
        /// </summary>
        private void ControlGridDataError(object sender, DataGridViewDataErrorEventArgs e) {
        }

        /// <summary>
        /// A slider value equal to the device's Jet is not written back, so refreshing the slider
        /// from updateTextValues does not cause a device write. A real change writes Jet and
        /// switches the device to computer-controlled jet.
        /// </summary>
        private void TrackBarJetValueChanged(object sender, EventArgs e) {
            if (_controller != null && trackBarJet.Value == _controller.Jet) {
                return;
            }

            using (new WaitCursor()) {
                _controller.Jet = trackBarJet.Value;
                currJetLcd.Text = $"{trackBarJet.Value}%";
                checkBoxComputerJet.Checked = true;
                checkBoxComputerJet.ImageIndex = 8;

                if (!_controller.IsComputerJet) {
                    _controller.IsComputerJet = true;
                }
            }
        }

        /// <summary>
        /// The check boxes and radio buttons have AutoCheck off, so their state changes only here
        /// and in updateTextValues, which mirror the device state.
        /// </summary>
        private void CheckBoxPowerClick(object sender, EventArgs e) {
            using (new WaitCursor()) {
                if (_controller.IsPower) {
                    _controller.IsPower = false;
                    checkBoxPower.Checked = false;
                }
                else {
                    _controller.IsPower = true;
                    checkBoxPower.Checked = true;
                }
            }
        }

        /// <summary>
        /// Switches the device to stream mode; the radio buttons are set by hand because AutoCheck
        /// is off.
        /// </summary>
        private void RadioControlModeStreamClick(object sender, EventArgs e) {
            using (new WaitCursor()) {
                _controller.IsControllingChamber = false;
                radioControlModeStream.Checked = true;
                radioControlModeChamber.Checked = false;
            }
        }

        private void RadioControlModeChamberClick(object sender, EventArgs e) {
            using (new WaitCursor()) {
                _controller.IsControllingChamber = true;
                radioControlModeChamber.Checked = true;
                radioControlModeStream.Checked = false;
            }
        }

        /// <summary>
        /// Toggles computer control of the jet. Image 8 (lock.png) marks it as on and image 7
        /// (lock_open.png) as off, matching updateTextValues.
        /// </summary>
        private void CheckBoxComputerJetClick(object sender, EventArgs e) {
            using (new WaitCursor()) {
                if (_controller.IsComputerJet) {
                    _controller.IsComputerJet = false;
                    checkBoxComputerJet.Checked = false;
                    checkBoxComputerJet.ImageIndex = 7;
                }
                else {
                    _controller.IsComputerJet = true;
                    checkBoxComputerJet.Checked = true;
                    checkBoxComputerJet.ImageIndex = 8;
                }
            }
        }

        /// <summary>
        /// Clicking the alarm box can only clear the alarm; setting it happens through
        /// stopControllerCmd or on close.
        /// </summary>
        private void CheckBoxAlarmClick(object sender, EventArgs e) {
            using (new WaitCursor()) {
                _controller.IsAlarm = false;
                checkBoxAlarm.Checked = false;
            }
        }

        private void ToolStripMenuItem4Click(object sender, EventArgs e) {
            showSettingsDlg();
        }

        /// <summary>
        /// Stops the main timer while the parameter dialog talks to the device.
        /// updateDisplayWithMode restarts it.
        /// </summary>
        private void DeviceParametersToolStripMenuItemClick(object sender, EventArgs e) {
            mainTimer.Enabled = false;
            mainTimer.Stop();
            var newValDlg = new FrmDeviceParameters(_controller);
            newValDlg.ShowDialog();
            updateDisplayWithMode();
        }

        /// <summary>
        /// A parameter change may switch no-chamber mode on or off, so the command list is rebuilt
        /// and the display refreshed before the timer restarts.
        /// </summary>
        private void updateDisplayWithMode() {
            if (_controller.IsModeNoChamber) {
                radioControlModeChamber.Enabled = false;
            }

            _commandComboIsAlreadyBuilt = false;
            updateTextValues();
            mainTimer.Enabled = true;
        }

        private void LoadToolStripMenuItemClick(object sender, EventArgs e) {
            MnuLoadControllerClick(sender, e);
        }

        private void SaveToolStripMenuItemClick(object sender, EventArgs e) {
            MnuSaveControllerDataClick(sender, e);
        }

        private void ClearToolStripMenuItemClick(object sender, EventArgs e) {
            MnuClearControllerDataClick(sender, e);
        }

        private void saveToolStripMenuItem1Click(object sender, EventArgs e) {
            BtnSaveLogClick(sender, e);
        }

        private void ClearToolStripMenuItem1Click(object sender, EventArgs e) {
            BtnClearLogClick(sender, e);
        }

        /// <summary>
        /// Reads the current autotune set from the device and writes it as XML. FileMode.Create
        /// overwrites an existing file. Any error, from the device read or the file, ends in a
        /// message box.
        /// </summary>
        private void MnuAutotuneSaveClick(object sender, EventArgs e) {
            saveAutotuneDialog.InitialDirectory = buildDocumentDir(Resources.AutoTuneFilesDir);

            if (saveAutotuneDialog.ShowDialog() == DialogResult.Cancel) {
                return;
            }

            var fileName = saveAutotuneDialog.FileName;

            try {
                using (new WaitCursor()) {
                    var xmlSerializer =
                        new XmlSerializer(typeof(JumoDTron.AutotuneParameters));
                    using (var writer = new FileStream(fileName, FileMode.Create)) {
                        xmlSerializer.Serialize(writer, _controller.ReadAutotuneParameterSet());
                    }
                }
            }
            catch (Exception e1) {
                MessageBox.Show("Could not save file '" + fileName + "'. Error: " + e1.Message);
            }
        }

        /// <summary>
        /// Reads an autotune set from XML and writes it to the device. A missing file returns
        /// silently, and any read or device error ends in a message box.
        /// </summary>
        private void MnuAutotuneLoadClick(object sender, EventArgs e) {
            loadAutotuneDialog.InitialDirectory = buildDocumentDir(Resources.AutoTuneFilesDir);

            if (loadAutotuneDialog.ShowDialog() == DialogResult.Cancel) {
                return;
            }

            var fileName = loadAutotuneDialog.FileName;

            if (!File.Exists(fileName)) {
                return;
            }

            try {
                using (new WaitCursor()) {
                    var xmlSerializer = new XmlSerializer(typeof(JumoDTron.AutotuneParameters));

                    JumoDTron.AutotuneParameters autotuneParameterSet;
                    using (var reader = new FileStream(fileName, FileMode.Open)) {
                        autotuneParameterSet = (JumoDTron.AutotuneParameters) xmlSerializer.Deserialize(reader);
                    }

                    _controller.WriteAutotuneParameterSet(autotuneParameterSet);
                }
            }
            catch (Exception e1) {
                MessageBox.Show("Could not load file '" + fileName + "'. Error: " + e1.Message);
            }
        }

        /// <summary>
        /// howOften is the Time column value, the total number of passes. With 3: pass 1 raises the
        /// count to 2 and restarts, pass 2 raises it to 3 and restarts, and pass 3 finds 3 ≥ 3 and
        /// moves on to the next command.
        /// </summary>
        private void repeatProgram(long howOften) {
            _controller.IsControllingChamber = false;
            if (_programRunCount >= howOften) {
                _commands.Next();
                return;
            }

            _programRunCount++;
            runCountLabel.Text = $@"Run: {_programRunCount}";
            _commands.Reset();
        }

        /// <summary>
        /// Moves the setpoint towards RoomTemp in steps of RoomTempOffset, holding RoomTempTime
        /// after each. With room 20, offset 5 and setpoint 35: the difference 15 &gt; 4.5 sets 30,
        /// then 25, then 20. At 20 the final branch sets RoomTemp and clears the Tag.
        /// </summary>
        private void roomTempCmd(int jet) {
            _controller.IsControllingChamber = false;
            // While the Tag reads RoomTemp, CmdTimerTick does not advance the index, so this
            // command runs again on later ticks to decide the next step.
            cmdTimer.Tag = CommandType.RoomTemp.ToString();
            if (Math.Abs(_controller.Sollwert.GetValueOrDefault() - Settings.Default.RoomTemp) >
                Settings.Default.RoomTempOffset - 0.5) {
                // While a step's hold timer runs, later ticks do nothing here, so each step waits
                // out its full hold.
                if (!cmdTimer.Enabled) {
                    setAbsoluteHeaterCmd(_controller.Sollwert.GetValueOrDefault() >
                                         Settings.Default.RoomTemp
                            ? _controller.Sollwert.GetValueOrDefault() - Settings.Default.RoomTempOffset
                            : _controller.Sollwert.GetValueOrDefault() + Settings.Default.RoomTempOffset,
                        Settings.Default.RoomTempTime, jet);
                }
            }
            else {
                setAbsoluteHeaterCmd(Settings.Default.RoomTemp,
                    Settings.Default.RoomTempTime, jet);
                // With the Tag cleared, the final hold's timer tick advances to the next command.
                cmdTimer.Tag = string.Empty;
            }
        }

        /// <summary>
        /// Approaches a chamber temperature in stages tracked by cmdTimer.Tag. Start drives the
        /// heater towards the target. Once the chamber readings settle, control switches to the
        /// chamber ("2"). When the chamber is within ChamberTempReachedPrecision of the target, it
        /// holds for secs ("Hold"), and CmdTimerTick then moves on.
        /// </summary>
        private void approachChamberCmd(float temp, long secs, int jet) {
            if (_controller.IsModeNoChamber) {
                return;
            }

            // Without a chamber reading there is nothing to compare, so the step waits for a later
            // tick.
            if (!_controller.Analogeingang2.HasValue) {
                return;
            }

            _approachChamberTemps.Add(_controller.Analogeingang2.Value);
            // Keeps the window at ChamberSwitchHysteresis samples by dropping the oldest once it
            // overflows. Before it is full and while still far from the target, it only logs how
            // many samples are missing.
            if (_approachChamberTemps.Count > Settings.Default.ChamberSwitchHysteresis) {
                _approachChamberTemps.RemoveAt(0);
            } else if (Math.Abs(temp - _controller.Analogeingang2.Value) > Settings.Default.ApproachSkipTemp) {
                Logger.Log.DebugFormat("Approach waiting. Need more {0} temp values...", Settings.Default.ChamberSwitchHysteresis - _approachChamberTemps.Count);
            }

            // chamber approach finished. Start approach precision
            if ((string)cmdTimer.Tag == CommandType.ApproachChamber.ToString()) {
                // Stability is judged only once the window holds ChamberSwitchHysteresis samples.
                if (_approachChamberTemps.Count < Settings.Default.ChamberSwitchHysteresis) {
                    return;
                }

                // Compares the newest and the oldest sample in the window. For example, 48.6
                // oldest and 49.3 newest differ by 0.7 < 1, so control switches to the chamber.
                var tempMax = _approachChamberTemps[_approachChamberTemps.Count - 1];
                var tempMin = _approachChamberTemps[0];
                if (Math.Abs(tempMax - tempMin) < 1f) {
                    Logger.Log.DebugFormat("Approach awaiting precision!");
                    cmdTimer.Tag = CommandType.ApproachChamber + "2";
                    // With secs 0 and a Tag starting with ApproachChamber, setAbsoluteChamberCmd
                    // does not advance the index, so this command keeps running.
                    setAbsoluteChamberCmd(temp, 0L, jet);
                }
            // chamber approach precision finished. Start chamber hold time
            } else  if ((string) cmdTimer.Tag == CommandType.ApproachChamber + "2") {
                if (Math.Abs(temp - _controller.Analogeingang2.Value) <=
                    Settings.Default.ChamberTempReachedPrecision) {
                    Logger.Log.DebugFormat("Approach precision reached!");
                    // Sets the chamber setpoint with a one-second hold, then re-arms the timer for
                    // the real hold. Under the Hold tag, the timer's expiry moves to the next
                    // command.
                    setAbsoluteChamberCmd(temp, 1L, jet);
                    cmdTimer.Tag = CommandType.ApproachChamber + "Hold";
                    holdCmd(secs, jet);
                }
            // chamber hold time running
            } else if ((string)cmdTimer.Tag == CommandType.ApproachChamber + "Hold") {
                Logger.Log.DebugFormat("Approach waiting...");
            } else { // about to start
                Logger.Log.DebugFormat("Approach start!");
                _approachChamberTemps.Clear();
                // A fresh approach starts with an empty sample window and a stopped timer, so a
                // leftover timer tick cannot advance the index.
                cmdTimer.Enabled = false;
                cmdTimer.Stop();
                // If the chamber is already within ApproachSkipTemp of the target, the heater
                // stage is skipped and control goes straight to the chamber.
                if (Math.Abs(temp - _controller.Analogeingang2.Value) <= Settings.Default.ApproachSkipTemp) {
                    Logger.Log.DebugFormat("Approach skipping to precision!");
                    cmdTimer.Tag = CommandType.ApproachChamber + "2";
                    setAbsoluteChamberCmd(temp, 0L, jet);
                    return;
                }

                cmdTimer.Tag = CommandType.ApproachChamber.ToString();
                // The one-second hold starts cmdTimer. With the Tag set, its ticks keep re-arming
                // it without advancing.
                setAbsoluteHeaterCmd(temp, 1L, jet);
            }
        }

        /// <summary>
        /// Spreads tempStep over the main-timer cycles in secs. At a 1 s cycle, +10 over 60 s gives
        /// 60 cycles, so each call adds 10 / 60 ≈ 0.167 to the setpoint and requests a 60 s hold.
        /// Such a change is written only if it exceeds SetAbsolutePrecision.
        /// </summary>
        private void setRelativeCmd(float tempStep, long secs, int jet) {
            _controller.IsControllingChamber = false;
            var cycleTimeInSecs = mainTimer.Interval / 1000f; // Cycle time
            _stepDirection = tempStep >= 0 ? 1 : -1;

            var numOfCycles = secs / cycleTimeInSecs;
            setAbsoluteHeaterCmd(_controller.Sollwert.GetValueOrDefault() + tempStep / numOfCycles,
                (long) numOfCycles, jet);
        }

        /// <summary>
        /// Repeats the preceding SetRelative until the setpoint reaches the target in the direction
        /// of the last step. For a falling ramp towards 20 with setpoint 23, it steps back. Once
        /// the setpoint is at or below 20, it sets 20 exactly and moves on. A null setpoint
        /// compares false, so the else branch is taken.
        /// </summary>
        private void repeatUntilCmd(float targetTemp) {
            if (_stepDirection == -1) {
                if (_controller.Sollwert > targetTemp) {
                    // Previous moves the index back one, so the next tick runs the SetRelative
                    // again.
                    _commands.Previous();
                }
                else {
                    setAbsoluteHeaterCmd(targetTemp);
                    _commands.Next();
                }
            }
            else {
                if (_controller.Sollwert < targetTemp) {
                    _commands.Previous();
                }
                else {
                    setAbsoluteHeaterCmd(targetTemp);
                    _commands.Next();
                }
            }
        }

        /// <summary>
        /// Always switches to stream mode. The setpoint is written only if it differs from the
        /// current one by more than SetAbsolutePrecision and lies within Mintemp..SPH inclusive;
        /// otherwise it is left unchanged without notice.
        /// </summary>
        private void setAbsoluteHeaterCmd(float temp) {
            _controller.IsControllingChamber = false;
            if (Math.Abs(temp - _controller.Sollwert.GetValueOrDefault()) > Settings.Default.SetAbsolutePrecision &&
                temp >= Controller.Mintemp && temp <= _controller.ParameterSph) {
                _controller.Sollwert = temp;
            }
        }

        /// <summary>
        /// Jet is written in every case. A positive secs hands the advance to cmdTimer through
        /// holdCmd, while 0 or less moves to the next command at once.
        /// </summary>
        private void setAbsoluteHeaterCmd(float temp, long secs, int jet) {
            setAbsoluteHeaterCmd(temp);
            _controller.Jet = jet;
            if (secs > 0) {
                holdCmd(secs, jet);
            }
            else {
                _commands.Next();
            }
        }

        /// <summary>
        /// The chamber version of the absolute set. Its bounds exclude Mintemp and SPH themselves.
        /// In no-chamber mode it returns without changing anything or moving the index.
        /// </summary>
        private void setAbsoluteChamberCmd(float temp, long secs, int jet) {
            if (_controller.IsModeNoChamber) {
                return;
            }
            _controller.IsControllingChamber = true;
            if (Math.Abs(temp - _controller.Sollwert.GetValueOrDefault()) > Settings.Default.SetAbsolutePrecision &&
                temp > Controller.Mintemp && temp < _controller.ParameterSph) {
                _controller.Sollwert = temp;
            }

            _controller.Jet = jet;
            if (secs > 0) {
                holdCmd(secs, jet);
            }
            else {
                // During an approach the state machine in approachChamberCmd decides when to move
                // on, so a zero-time chamber set must not advance here.
                if (!((string) cmdTimer.Tag).StartsWith(CommandType.ApproachChamber.ToString())) {
                    _commands.Next();
                }
            }
        }

        /// <summary>
        /// Arms cmdTimer for secs - 1 seconds: 30 gives 29000 ms, while 1 gives 0 and is raised to
        /// 1000 ms. MaxTime 200000 becomes 199,999,000 ms, which fits in an int.
        /// </summary>
        private void holdCmd(long secs, int jet) {
            if (secs <= 0) {
                return;
            }

            _controller.Jet = jet;
            var millis = (int) (1000 * (secs - 1));
            if (millis == 0) {
                millis = 1000;
            }

            cmdTimer.Interval = millis;
            cmdTimer.Enabled = true;
        }

        /// <summary>
        /// The timer is one-shot by default. Approach states keep it running. The approach hold
        /// ends the approach and advances. The room-temperature state leaves the next step to
        /// roomTempCmd, and every other Tag value advances the program.
        /// </summary>
        private void CmdTimerTick(object sender, EventArgs e) {
            cmdTimer.Enabled = false;

            // not yet finished. Reactivating timer
            if (((string) cmdTimer.Tag).StartsWith(CommandType.ApproachChamber.ToString())) {
                cmdTimer.Enabled = true;
            }

            // approach chamber shall hold the terminal temperature
            if ((string) cmdTimer.Tag == CommandType.ApproachChamber + "Hold") {
                cmdTimer.Tag = string.Empty;
                _commands.Next();
                cmdTimer.Enabled = false;
                cmdTimer.Stop();

                return;
            }

            if ((string) cmdTimer.Tag != CommandType.RoomTemp.ToString()) {
                if (!((string) cmdTimer.Tag).StartsWith(CommandType.ApproachChamber.ToString())) {
                    _commands.Next();
                }
            }
        }

        /// <summary>
        /// Disposes the designer components, the timers and image list among them, together with
        /// the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout and event wiring. Program grid columns 0-3 are Command, Temp,
        /// Time, Jet, and log columns 0-5 are time, input 1, input 2, setpoint, output and jet, the
        /// indices the code above uses. The check and radio controls have AutoCheck off.
        /// mainTimer's 500 ms is replaced by the constructor, and the fixed command texts are
        /// replaced by buildCommandComboBox.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(FrmMain));
            var headerStyle = new DataGridViewCellStyle();
            var rowHeaderStyle = new DataGridViewCellStyle();
            var timeStyle = new DataGridViewCellStyle();
            var val1Style = new DataGridViewCellStyle();
            var temp2Style = new DataGridViewCellStyle();
            var setpointStyle = new DataGridViewCellStyle();
            var outputStyle = new DataGridViewCellStyle();
            toolStripContainer1 = new ToolStripContainer();
            statusStrip1 = new StatusStrip();
            statusLine = new ToolStripStatusLabel();
            splitContainer1 = new SplitContainer();
            splitContainer2 = new SplitContainer();
            splitContainer4 = new SplitContainer();
            groupBox1 = new GroupBox();
            splitContainer5 = new SplitContainer();
            currTempLcd = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            currTemp2Lcd = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            groupBox2 = new GroupBox();
            splitContainer6 = new SplitContainer();
            setpointLcd = new System.Windows.Forms.Label();
            radioControlModeStream = new RadioButton();
            checkBoxAlarm = new CheckBox();
            radioControlModeChamber = new RadioButton();
            checkBoxPower = new CheckBox();
            btnSet = new Button();
            label2 = new System.Windows.Forms.Label();
            currJetLcd = new System.Windows.Forms.Label();
            checkBoxComputerJet = new CheckBox();
            imageList1 = new ImageList(components);
            label4 = new System.Windows.Forms.Label();
            trackBarJet = new TrackBar();
            groupBoxController = new GroupBox();
            runCountLabel = new System.Windows.Forms.Label();
            btnClearController = new Button();
            btnSaveController = new Button();
            btnLoadController = new Button();
            btnRunController = new Button();
            controlGrid = new DataGridView();
            mnuController = new ContextMenuStrip(components);
            mnuClearControllerData = new ToolStripMenuItem();
            toolStripMenuItem3 = new ToolStripSeparator();
            mnuLoadController = new ToolStripMenuItem();
            mnuSaveControllerData = new ToolStripMenuItem();
            toolStripSeparator9 = new ToolStripSeparator();
            mnuControllerRun = new ToolStripMenuItem();
            splitContainer3 = new SplitContainer();
            groupBox4 = new GroupBox();
            zg1 = new ZedGraphControl();
            groupBoxLog = new GroupBox();
            btnClearLog = new Button();
            btnSaveLog = new Button();
            btnStartStopLog = new Button();
            logGrid = new DataGridView();
            colTime = new DataGridViewTextBoxColumn();
            colVal1 = new DataGridViewTextBoxColumn();
            colTemp2 = new DataGridViewTextBoxColumn();
            colSetpoint = new DataGridViewTextBoxColumn();
            colOutput = new DataGridViewTextBoxColumn();
            jetLog = new DataGridViewTextBoxColumn();
            mnuLog = new ContextMenuStrip(components);
            mnuLogClear = new ToolStripMenuItem();
            mnuLogSave = new ToolStripMenuItem();
            menuStrip1 = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripMenuItem();
            loadToolStripMenuItem = new ToolStripMenuItem();
            saveToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem6 = new ToolStripSeparator();
            clearToolStripMenuItem = new ToolStripMenuItem();
            dataLogToolStripMenuItem = new ToolStripMenuItem();
            saveToolStripMenuItem1 = new ToolStripMenuItem();
            toolStripMenuItem7 = new ToolStripSeparator();
            clearToolStripMenuItem1 = new ToolStripMenuItem();
            toolStripMenuItem8 = new ToolStripMenuItem();
            mnuAutotuneLoad = new ToolStripMenuItem();
            mnuAutotuneSave = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            exitToolStripMenuItem = new ToolStripMenuItem();
            extrasToolStripMenuItem = new ToolStripMenuItem();
            deviceParametersToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem5 = new ToolStripSeparator();
            toolStripMenuItem4 = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            contentsToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            aboutToolStripMenuItem = new ToolStripMenuItem();
            saveFileLogDialog = new SaveFileDialog();
            saveFileControllerDialog = new SaveFileDialog();
            openFileControllerDialog = new OpenFileDialog();
            cmdTimer = new System.Windows.Forms.Timer(components);
            stopTimer = new System.Windows.Forms.Timer(components);
            mainTimer = new System.Windows.Forms.Timer(components);
            labelGrenzwertalarm = new System.Windows.Forms.Label();
            saveAutotuneDialog = new SaveFileDialog();
            loadAutotuneDialog = new OpenFileDialog();
            Command = new DataGridViewComboBoxColumn();
            Temp = new DataGridViewTextBoxColumn();
            Time = new DataGridViewTextBoxColumn();
            Jet = new DataGridViewTextBoxColumn();
            toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            toolStripContainer1.ContentPanel.SuspendLayout();
            toolStripContainer1.TopToolStripPanel.SuspendLayout();
            toolStripContainer1.SuspendLayout();
            statusStrip1.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            splitContainer4.Panel1.SuspendLayout();
            splitContainer4.Panel2.SuspendLayout();
            splitContainer4.SuspendLayout();
            groupBox1.SuspendLayout();
            splitContainer5.Panel1.SuspendLayout();
            splitContainer5.Panel2.SuspendLayout();
            splitContainer5.SuspendLayout();
            groupBox2.SuspendLayout();
            splitContainer6.Panel1.SuspendLayout();
            splitContainer6.Panel2.SuspendLayout();
            splitContainer6.SuspendLayout();
            ((ISupportInitialize) trackBarJet).BeginInit();
            groupBoxController.SuspendLayout();
            ((ISupportInitialize) controlGrid).BeginInit();
            mnuController.SuspendLayout();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBoxLog.SuspendLayout();
            ((ISupportInitialize) logGrid).BeginInit();
            mnuLog.SuspendLayout();
            menuStrip1.SuspendLayout();
            SuspendLayout();

            // toolStripContainer1
            resources.ApplyResources(toolStripContainer1, "toolStripContainer1");
            resources.ApplyResources(toolStripContainer1.BottomToolStripPanel, "toolStripContainer1.BottomToolStripPanel");
            toolStripContainer1.BottomToolStripPanel.Controls.Add(statusStrip1);
            resources.ApplyResources(toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            toolStripContainer1.ContentPanel.Controls.Add(splitContainer1);
            resources.ApplyResources(toolStripContainer1.LeftToolStripPanel, "toolStripContainer1.LeftToolStripPanel");
            toolStripContainer1.LeftToolStripPanelVisible = false;
            toolStripContainer1.Name = "toolStripContainer1";
            resources.ApplyResources(toolStripContainer1.RightToolStripPanel, "toolStripContainer1.RightToolStripPanel");
            toolStripContainer1.RightToolStripPanelVisible = false;
            resources.ApplyResources(toolStripContainer1.TopToolStripPanel, "toolStripContainer1.TopToolStripPanel");
            toolStripContainer1.TopToolStripPanel.Controls.Add(menuStrip1);

            // statusStrip1
            resources.ApplyResources(statusStrip1, "statusStrip1");
            statusStrip1.Items.AddRange(new ToolStripItem[] {statusLine});
            statusStrip1.Name = "statusStrip1";

            // statusLine
            resources.ApplyResources(statusLine, "statusLine");
            statusLine.Name = "statusLine";

            // splitContainer1
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.Name = "splitContainer1";
            resources.ApplyResources(splitContainer1.Panel1, "splitContainer1.Panel1");
            splitContainer1.Panel1.Controls.Add(splitContainer2);
            resources.ApplyResources(splitContainer1.Panel2, "splitContainer1.Panel2");
            splitContainer1.Panel2.Controls.Add(splitContainer3);
            splitContainer1.TabStop = false;

            // splitContainer2
            resources.ApplyResources(splitContainer2, "splitContainer2");
            splitContainer2.Name = "splitContainer2";
            resources.ApplyResources(splitContainer2.Panel1, "splitContainer2.Panel1");
            splitContainer2.Panel1.Controls.Add(splitContainer4);
            resources.ApplyResources(splitContainer2.Panel2, "splitContainer2.Panel2");
            splitContainer2.Panel2.Controls.Add(groupBoxController);
            splitContainer2.TabStop = false;

            // splitContainer4
            resources.ApplyResources(splitContainer4, "splitContainer4");
            splitContainer4.Name = "splitContainer4";
            resources.ApplyResources(splitContainer4.Panel1, "splitContainer4.Panel1");
            splitContainer4.Panel1.Controls.Add(groupBox1);
            resources.ApplyResources(splitContainer4.Panel2, "splitContainer4.Panel2");
            splitContainer4.Panel2.Controls.Add(groupBox2);
            splitContainer4.TabStop = false;

            // groupBox1
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(splitContainer5);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;

            // splitContainer5
            resources.ApplyResources(splitContainer5, "splitContainer5");
            splitContainer5.Name = "splitContainer5";
            resources.ApplyResources(splitContainer5.Panel1, "splitContainer5.Panel1");
            splitContainer5.Panel1.Controls.Add(currTempLcd);
            splitContainer5.Panel1.Controls.Add(label1);
            resources.ApplyResources(splitContainer5.Panel2, "splitContainer5.Panel2");
            splitContainer5.Panel2.Controls.Add(currTemp2Lcd);
            splitContainer5.Panel2.Controls.Add(label3);
            splitContainer5.TabStop = false;

            // currTempLcd
            resources.ApplyResources(currTempLcd, "currTempLcd");
            currTempLcd.BackColor = Color.FromArgb(185, 209, 234);
            currTempLcd.BorderStyle = BorderStyle.FixedSingle;
            currTempLcd.ForeColor = Color.FromArgb(255, 128, 128);
            currTempLcd.Name = "currTempLcd";
            currTempLcd.Resize += CurrTempLcdResize;

            // label1
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";

            // currTemp2Lcd
            resources.ApplyResources(currTemp2Lcd, "currTemp2Lcd");
            currTemp2Lcd.BackColor = Color.FromArgb(185, 209, 234);
            currTemp2Lcd.BorderStyle = BorderStyle.FixedSingle;
            currTemp2Lcd.ForeColor = Color.FromArgb(128, 128, 255);
            currTemp2Lcd.Name = "currTemp2Lcd";

            // label3
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";

            // groupBox2
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(splitContainer6);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;

            // splitContainer6
            resources.ApplyResources(splitContainer6, "splitContainer6");
            splitContainer6.Name = "splitContainer6";
            resources.ApplyResources(splitContainer6.Panel1, "splitContainer6.Panel1");
            splitContainer6.Panel1.Controls.Add(setpointLcd);
            splitContainer6.Panel1.Controls.Add(radioControlModeStream);
            splitContainer6.Panel1.Controls.Add(checkBoxAlarm);
            splitContainer6.Panel1.Controls.Add(radioControlModeChamber);
            splitContainer6.Panel1.Controls.Add(checkBoxPower);
            splitContainer6.Panel1.Controls.Add(btnSet);
            splitContainer6.Panel1.Controls.Add(label2);
            resources.ApplyResources(splitContainer6.Panel2, "splitContainer6.Panel2");
            splitContainer6.Panel2.Controls.Add(currJetLcd);
            splitContainer6.Panel2.Controls.Add(checkBoxComputerJet);
            splitContainer6.Panel2.Controls.Add(label4);
            splitContainer6.Panel2.Controls.Add(trackBarJet);
            splitContainer6.TabStop = false;

            // setpointLcd
            resources.ApplyResources(setpointLcd, "setpointLcd");
            setpointLcd.BackColor = Color.FromArgb(185, 209, 234);
            setpointLcd.BorderStyle = BorderStyle.FixedSingle;
            setpointLcd.ForeColor = Color.FromArgb(128, 255, 128);
            setpointLcd.Name = "setpointLcd";
            setpointLcd.Click += SetpointLcdClick;
            setpointLcd.DoubleClick += SetpointLcdDoubleClick;

            // radioControlModeStream
            resources.ApplyResources(radioControlModeStream, "radioControlModeStream");
            radioControlModeStream.AutoCheck = false;
            radioControlModeStream.AutoEllipsis = true;
            radioControlModeStream.Name = "radioControlModeStream";
            radioControlModeStream.UseVisualStyleBackColor = true;
            radioControlModeStream.Click += RadioControlModeStreamClick;

            // checkBoxAlarm
            resources.ApplyResources(checkBoxAlarm, "checkBoxAlarm");
            checkBoxAlarm.AutoCheck = false;
            checkBoxAlarm.AutoEllipsis = true;
            checkBoxAlarm.Name = "checkBoxAlarm";
            checkBoxAlarm.UseVisualStyleBackColor = true;
            checkBoxAlarm.Click += CheckBoxAlarmClick;

            // radioControlModeChamber
            resources.ApplyResources(radioControlModeChamber, "radioControlModeChamber");
            radioControlModeChamber.AutoCheck = false;
            radioControlModeChamber.AutoEllipsis = true;
            radioControlModeChamber.Name = "radioControlModeChamber";
            radioControlModeChamber.UseVisualStyleBackColor = true;
            radioControlModeChamber.Click += RadioControlModeChamberClick;

            // checkBoxPower
            resources.ApplyResources(checkBoxPower, "checkBoxPower");
            checkBoxPower.AutoCheck = false;
            checkBoxPower.AutoEllipsis = true;
            checkBoxPower.Checked = true;
            checkBoxPower.CheckState = CheckState.Checked;
            checkBoxPower.Name = "checkBoxPower";
            checkBoxPower.UseVisualStyleBackColor = true;
            checkBoxPower.Click += CheckBoxPowerClick;

            // btnSet
            resources.ApplyResources(btnSet, "btnSet");
            btnSet.Name = "btnSet";
            btnSet.UseVisualStyleBackColor = true;
            btnSet.Click += BtnSetClick;
            btnSet.Resize += BtnSetResize;

            // label2
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";

            // currJetLcd
            resources.ApplyResources(currJetLcd, "currJetLcd");
            currJetLcd.BackColor = Color.FromArgb(185, 209, 234);
            currJetLcd.BorderStyle = BorderStyle.FixedSingle;
            currJetLcd.ForeColor = Color.FromArgb(255, 255, 128);
            currJetLcd.Name = "currJetLcd";

            // checkBoxComputerJet
            resources.ApplyResources(checkBoxComputerJet, "checkBoxComputerJet");
            checkBoxComputerJet.AutoCheck = false;
            checkBoxComputerJet.ImageList = imageList1;
            checkBoxComputerJet.Name = "checkBoxComputerJet";
            checkBoxComputerJet.UseVisualStyleBackColor = true;
            checkBoxComputerJet.Click += CheckBoxComputerJetClick;

            // imageList1
            imageList1.ImageStream = (ImageListStreamer) resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "scroll_run.png");
            imageList1.Images.SetKeyName(1, "scroll_stop.png");
            imageList1.Images.SetKeyName(2, "code_play.png");
            imageList1.Images.SetKeyName(3, "code_stop.png");
            imageList1.Images.SetKeyName(4, "delete.png");
            imageList1.Images.SetKeyName(5, "folder_out.png");
            imageList1.Images.SetKeyName(6, "folder_into.png");
            imageList1.Images.SetKeyName(7, "lock_open.png");
            imageList1.Images.SetKeyName(8, "lock.png");

            // label4
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";

            // trackBarJet
            resources.ApplyResources(trackBarJet, "trackBarJet");
            trackBarJet.LargeChange = 25;
            trackBarJet.Maximum = 100;
            trackBarJet.Name = "trackBarJet";
            trackBarJet.SmallChange = 10;
            trackBarJet.TickFrequency = 10;
            trackBarJet.TickStyle = TickStyle.None;
            trackBarJet.ValueChanged += TrackBarJetValueChanged;

            // groupBoxController
            resources.ApplyResources(groupBoxController, "groupBoxController");
            groupBoxController.Controls.Add(runCountLabel);
            groupBoxController.Controls.Add(btnClearController);
            groupBoxController.Controls.Add(btnSaveController);
            groupBoxController.Controls.Add(btnLoadController);
            groupBoxController.Controls.Add(btnRunController);
            groupBoxController.Controls.Add(controlGrid);
            groupBoxController.Name = "groupBoxController";
            groupBoxController.TabStop = false;

            // runCountLabel
            resources.ApplyResources(runCountLabel, "runCountLabel");
            runCountLabel.Name = "runCountLabel";

            // btnClearController
            resources.ApplyResources(btnClearController, "btnClearController");
            btnClearController.Name = "btnClearController";
            btnClearController.UseVisualStyleBackColor = true;
            btnClearController.Click += BtnClearControllerClick;

            // btnSaveController
            resources.ApplyResources(btnSaveController, "btnSaveController");
            btnSaveController.Name = "btnSaveController";
            btnSaveController.UseVisualStyleBackColor = true;
            btnSaveController.Click += BtnSaveControllerClick;

            // btnLoadController
            resources.ApplyResources(btnLoadController, "btnLoadController");
            btnLoadController.Name = "btnLoadController";
            btnLoadController.UseVisualStyleBackColor = true;
            btnLoadController.Click += BtnLoadControllerClick;

            // btnRunController
            resources.ApplyResources(btnRunController, "btnRunController");
            btnRunController.ImageList = imageList1;
            btnRunController.Name = "btnRunController";
            btnRunController.UseVisualStyleBackColor = true;
            btnRunController.Click += BtnRunControllerClick;

            // controlGrid
            resources.ApplyResources(controlGrid, "controlGrid");
            controlGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            controlGrid.Columns.AddRange(new DataGridViewColumn[] {Command, Temp, Time, Jet});
            controlGrid.ContextMenuStrip = mnuController;
            controlGrid.Name = "controlGrid";
            controlGrid.CellValueChanged += ControlGridCellValueChanged;
            controlGrid.DataError += ControlGridDataError;
            controlGrid.RowValidated += ControlGridValidated;
            controlGrid.RowValidating += ControlGridRowValidating;

            // mnuController
            resources.ApplyResources(mnuController, "mnuController");
            mnuController.Items.AddRange(new ToolStripItem[] {
                mnuClearControllerData, toolStripMenuItem3, mnuLoadController, mnuSaveControllerData,
                toolStripSeparator9, mnuControllerRun
            });
            mnuController.Name = "controllerMenuStrip";

            // mnuClearControllerData
            resources.ApplyResources(mnuClearControllerData, "mnuClearControllerData");
            mnuClearControllerData.Name = "mnuClearControllerData";
            mnuClearControllerData.Click += MnuClearControllerDataClick;

            // toolStripMenuItem3
            resources.ApplyResources(toolStripMenuItem3, "toolStripMenuItem3");
            toolStripMenuItem3.Name = "toolStripMenuItem3";

            // mnuLoadController
            resources.ApplyResources(mnuLoadController, "mnuLoadController");
            mnuLoadController.Name = "mnuLoadController";
            mnuLoadController.Click += MnuLoadControllerClick;

            // mnuSaveControllerData
            resources.ApplyResources(mnuSaveControllerData, "mnuSaveControllerData");
            mnuSaveControllerData.Name = "mnuSaveControllerData";
            mnuSaveControllerData.Click += MnuSaveControllerDataClick;

            // toolStripSeparator9
            resources.ApplyResources(toolStripSeparator9, "toolStripSeparator9");
            toolStripSeparator9.Name = "toolStripSeparator9";

            // mnuControllerRun
            resources.ApplyResources(mnuControllerRun, "mnuControllerRun");
            mnuControllerRun.Name = "mnuControllerRun";
            mnuControllerRun.Click += MnuControllerRunClick;

            // splitContainer3
            resources.ApplyResources(splitContainer3, "splitContainer3");
            splitContainer3.Name = "splitContainer3";
            resources.ApplyResources(splitContainer3.Panel1, "splitContainer3.Panel1");
            splitContainer3.Panel1.Controls.Add(groupBox4);
            resources.ApplyResources(splitContainer3.Panel2, "splitContainer3.Panel2");
            splitContainer3.Panel2.Controls.Add(groupBoxLog);
            splitContainer3.TabStop = false;

            // groupBox4
            resources.ApplyResources(groupBox4, "groupBox4");
            groupBox4.Controls.Add(zg1);
            groupBox4.Name = "groupBox4";
            groupBox4.TabStop = false;

            // zg1
            resources.ApplyResources(zg1, "zg1");
            zg1.EditButtons = MouseButtons.None;
            zg1.EditModifierKeys = Keys.None;
            zg1.IsAutoScrollRange = true;
            zg1.IsEnableHPan = false;
            zg1.IsEnableHZoom = false;
            zg1.IsEnableVPan = false;
            zg1.IsEnableVZoom = false;
            zg1.IsSynchronizeXAxes = true;
            zg1.IsSynchronizeYAxes = true;
            zg1.LinkModifierKeys = Keys.None;
            zg1.Name = "zg1";
            zg1.PanButtons = MouseButtons.None;
            zg1.PanButtons2 = MouseButtons.None;
            zg1.ScrollGrace = 0D;
            zg1.ScrollMaxX = 0D;
            zg1.ScrollMaxY = 0D;
            zg1.ScrollMaxY2 = 0D;
            zg1.ScrollMinX = 0D;
            zg1.ScrollMinY = 0D;
            zg1.ScrollMinY2 = 0D;
            zg1.SelectModifierKeys = Keys.None;
            zg1.ZoomButtons = MouseButtons.None;

            // groupBoxLog
            resources.ApplyResources(groupBoxLog, "groupBoxLog");
            groupBoxLog.Controls.Add(btnClearLog);
            groupBoxLog.Controls.Add(btnSaveLog);
            groupBoxLog.Controls.Add(btnStartStopLog);
            groupBoxLog.Controls.Add(logGrid);
            groupBoxLog.Name = "groupBoxLog";
            groupBoxLog.TabStop = false;

            // btnClearLog
            resources.ApplyResources(btnClearLog, "btnClearLog");
            btnClearLog.Name = "btnClearLog";
            btnClearLog.UseVisualStyleBackColor = true;
            btnClearLog.Click += BtnClearLogClick;

            // btnSaveLog
            resources.ApplyResources(btnSaveLog, "btnSaveLog");
            btnSaveLog.Name = "btnSaveLog";
            btnSaveLog.UseVisualStyleBackColor = true;
            btnSaveLog.Click += BtnSaveLogClick;

            // btnStartStopLog
            resources.ApplyResources(btnStartStopLog, "btnStartStopLog");
            btnStartStopLog.ImageList = imageList1;
            btnStartStopLog.Name = "btnStartStopLog";
            btnStartStopLog.UseVisualStyleBackColor = true;
            btnStartStopLog.Click += BtnStartStopLogClick;

            // logGrid
            resources.ApplyResources(logGrid, "logGrid");
            logGrid.AllowUserToAddRows = false;
            logGrid.AllowUserToDeleteRows = false;
            logGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            logGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            logGrid.ColumnHeadersDefaultCellStyle = headerStyle;
            logGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            logGrid.Columns.AddRange(new DataGridViewColumn[] {colTime, colVal1, colTemp2, colSetpoint, colOutput, jetLog});
            logGrid.ContextMenuStrip = mnuLog;
            logGrid.MultiSelect = false;
            logGrid.Name = "logGrid";
            logGrid.ReadOnly = true;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            logGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
            logGrid.RowHeadersVisible = false;
            logGrid.RowTemplate.ReadOnly = true;
            logGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            logGrid.ShowCellToolTips = false;
            logGrid.ShowEditingIcon = false;

            // colTime
            colTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            timeStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            colTime.DefaultCellStyle = timeStyle;
            colTime.FillWeight = 30F;
            resources.ApplyResources(colTime, "colTime");
            colTime.Name = "colTime";
            colTime.ReadOnly = true;

            // colVal1
            colVal1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            val1Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            colVal1.DefaultCellStyle = val1Style;
            colVal1.FillWeight = 11.38506F;
            resources.ApplyResources(colVal1, "colVal1");
            colVal1.Name = "colVal1";
            colVal1.ReadOnly = true;

            // colTemp2
            colTemp2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            temp2Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            colTemp2.DefaultCellStyle = temp2Style;
            colTemp2.FillWeight = 11.38506F;
            resources.ApplyResources(colTemp2, "colTemp2");
            colTemp2.Name = "colTemp2";
            colTemp2.ReadOnly = true;

            // colSetpoint
            colSetpoint.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            setpointStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            colSetpoint.DefaultCellStyle = setpointStyle;
            colSetpoint.FillWeight = 11.38506F;
            resources.ApplyResources(colSetpoint, "colSetpoint");
            colSetpoint.Name = "colSetpoint";
            colSetpoint.ReadOnly = true;

            // colOutput
            colOutput.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            outputStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            colOutput.DefaultCellStyle = outputStyle;
            colOutput.FillWeight = 13.05294F;
            resources.ApplyResources(colOutput, "colOutput");
            colOutput.Name = "colOutput";
            colOutput.ReadOnly = true;

            // jetLog
            jetLog.FillWeight = 10F;
            resources.ApplyResources(jetLog, "jetLog");
            jetLog.Name = "jetLog";
            jetLog.ReadOnly = true;

            // mnuLog
            resources.ApplyResources(mnuLog, "mnuLog");
            mnuLog.Items.AddRange(new ToolStripItem[] {mnuLogClear, mnuLogSave});
            mnuLog.Name = "mnuLog";

            // mnuLogClear
            resources.ApplyResources(mnuLogClear, "mnuLogClear");
            mnuLogClear.Name = "mnuLogClear";
            mnuLogClear.Click += MnuLogClearClick;

            // mnuLogSave
            resources.ApplyResources(mnuLogSave, "mnuLogSave");
            mnuLogSave.Name = "mnuLogSave";
            mnuLogSave.Click += SaveToolStripMenuItem1Click;

            // menuStrip1
            resources.ApplyResources(menuStrip1, "menuStrip1");
            menuStrip1.Items.AddRange(new ToolStripItem[] {fileToolStripMenuItem, extrasToolStripMenuItem, helpToolStripMenuItem});
            menuStrip1.Name = "menuStrip1";

            // fileToolStripMenuItem
            resources.ApplyResources(fileToolStripMenuItem, "fileToolStripMenuItem");
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                toolStripMenuItem1, dataLogToolStripMenuItem, toolStripMenuItem8, toolStripMenuItem2,
                exitToolStripMenuItem
            });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";

            // toolStripMenuItem1
            resources.ApplyResources(toolStripMenuItem1, "toolStripMenuItem1");
            toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
                loadToolStripMenuItem, saveToolStripMenuItem, toolStripMenuItem6, clearToolStripMenuItem
            });
            toolStripMenuItem1.Name = "toolStripMenuItem1";

            // loadToolStripMenuItem
            resources.ApplyResources(loadToolStripMenuItem, "loadToolStripMenuItem");
            loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            loadToolStripMenuItem.Click += LoadToolStripMenuItemClick;

            // saveToolStripMenuItem
            resources.ApplyResources(saveToolStripMenuItem, "saveToolStripMenuItem");
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.Click += SaveToolStripMenuItemClick;

            // toolStripMenuItem6
            resources.ApplyResources(toolStripMenuItem6, "toolStripMenuItem6");
            toolStripMenuItem6.Name = "toolStripMenuItem6";

            // clearToolStripMenuItem
            resources.ApplyResources(clearToolStripMenuItem, "clearToolStripMenuItem");
            clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            clearToolStripMenuItem.Click += ClearToolStripMenuItemClick;

            // dataLogToolStripMenuItem
            resources.ApplyResources(dataLogToolStripMenuItem, "dataLogToolStripMenuItem");
            dataLogToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                saveToolStripMenuItem1, toolStripMenuItem7, clearToolStripMenuItem1
            });
            dataLogToolStripMenuItem.Name = "dataLogToolStripMenuItem";

            // saveToolStripMenuItem1
            resources.ApplyResources(saveToolStripMenuItem1, "saveToolStripMenuItem1");
            saveToolStripMenuItem1.Name = "saveToolStripMenuItem1";
            saveToolStripMenuItem1.Click += saveToolStripMenuItem1Click;

            // toolStripMenuItem7
            resources.ApplyResources(toolStripMenuItem7, "toolStripMenuItem7");
            toolStripMenuItem7.Name = "toolStripMenuItem7";

            // clearToolStripMenuItem1
            resources.ApplyResources(clearToolStripMenuItem1, "clearToolStripMenuItem1");
            clearToolStripMenuItem1.Name = "clearToolStripMenuItem1";
            clearToolStripMenuItem1.Click += ClearToolStripMenuItem1Click;

            // toolStripMenuItem8
            resources.ApplyResources(toolStripMenuItem8, "toolStripMenuItem8");
            toolStripMenuItem8.DropDownItems.AddRange(new ToolStripItem[] {mnuAutotuneLoad, mnuAutotuneSave});
            toolStripMenuItem8.Name = "toolStripMenuItem8";

            // mnuAutotuneLoad
            resources.ApplyResources(mnuAutotuneLoad, "mnuAutotuneLoad");
            mnuAutotuneLoad.Name = "mnuAutotuneLoad";
            mnuAutotuneLoad.Click += MnuAutotuneLoadClick;

            // mnuAutotuneSave
            resources.ApplyResources(mnuAutotuneSave, "mnuAutotuneSave");
            mnuAutotuneSave.Name = "mnuAutotuneSave";
            mnuAutotuneSave.Click += MnuAutotuneSaveClick;

            // toolStripMenuItem2
            resources.ApplyResources(toolStripMenuItem2, "toolStripMenuItem2");
            toolStripMenuItem2.Name = "toolStripMenuItem2";

            // exitToolStripMenuItem
            resources.ApplyResources(exitToolStripMenuItem, "exitToolStripMenuItem");
            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            exitToolStripMenuItem.Click += ExitToolStripMenuItemClick;

            // extrasToolStripMenuItem
            resources.ApplyResources(extrasToolStripMenuItem, "extrasToolStripMenuItem");
            extrasToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                deviceParametersToolStripMenuItem, toolStripMenuItem5, toolStripMenuItem4
            });
            extrasToolStripMenuItem.Name = "extrasToolStripMenuItem";

            // deviceParametersToolStripMenuItem
            resources.ApplyResources(deviceParametersToolStripMenuItem, "deviceParametersToolStripMenuItem");
            deviceParametersToolStripMenuItem.Name = "deviceParametersToolStripMenuItem";
            deviceParametersToolStripMenuItem.Click += DeviceParametersToolStripMenuItemClick;

            // toolStripMenuItem5
            resources.ApplyResources(toolStripMenuItem5, "toolStripMenuItem5");
            toolStripMenuItem5.Name = "toolStripMenuItem5";

            // toolStripMenuItem4
            resources.ApplyResources(toolStripMenuItem4, "toolStripMenuItem4");
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Click += ToolStripMenuItem4Click;

            // helpToolStripMenuItem
            resources.ApplyResources(helpToolStripMenuItem, "helpToolStripMenuItem");
            helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                contentsToolStripMenuItem, toolStripSeparator5, aboutToolStripMenuItem
            });
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";

            // contentsToolStripMenuItem
            resources.ApplyResources(contentsToolStripMenuItem, "contentsToolStripMenuItem");
            contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";

            // toolStripSeparator5
            resources.ApplyResources(toolStripSeparator5, "toolStripSeparator5");
            toolStripSeparator5.Name = "toolStripSeparator5";

            // aboutToolStripMenuItem
            resources.ApplyResources(aboutToolStripMenuItem, "aboutToolStripMenuItem");
            aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            aboutToolStripMenuItem.Click += AboutToolStripMenuItem1Click;

            // saveFileLogDialog
            saveFileLogDialog.DefaultExt = "log";
            resources.ApplyResources(saveFileLogDialog, "saveFileLogDialog");

            // saveFileControllerDialog
            saveFileControllerDialog.DefaultExt = "ct4";
            resources.ApplyResources(saveFileControllerDialog, "saveFileControllerDialog");

            // openFileControllerDialog
            openFileControllerDialog.DefaultExt = "ct4";
            resources.ApplyResources(openFileControllerDialog, "openFileControllerDialog");

            // cmdTimer
            cmdTimer.Interval = 1000;
            cmdTimer.Tick += CmdTimerTick;

            // stopTimer
            stopTimer.Interval = 500;
            stopTimer.Tick += StopTimerTick;

            // mainTimer
            mainTimer.Interval = 500;
            mainTimer.Tick += MainTimerTick;

            // labelGrenzwertalarm
            resources.ApplyResources(labelGrenzwertalarm, "labelGrenzwertalarm");
            labelGrenzwertalarm.ForeColor = Color.Red;
            labelGrenzwertalarm.Name = "labelGrenzwertalarm";

            // saveAutotuneDialog
            saveAutotuneDialog.DefaultExt = "ca4";
            resources.ApplyResources(saveAutotuneDialog, "saveAutotuneDialog");

            // loadAutotuneDialog
            loadAutotuneDialog.DefaultExt = "ca4";
            resources.ApplyResources(loadAutotuneDialog, "loadAutotuneDialog");

            // Command
            Command.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Command.FillWeight = 150F;
            resources.ApplyResources(Command, "Command");
            Command.Items.AddRange(new object[] {
                "Setze absolut Heater",
                "Setze absolut Kammer",
                "Setze relativ Heater",
                "Anfahren Kammer",
                "Wiederholen bis",
                "Warten",
                "Raumtemperatur Heater",
                "Stop",
                "Prg Wiederholen"
            });
            Command.Name = "Command";
            Command.Resizable = DataGridViewTriState.True;

            // Temp
            Temp.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Temp.FillWeight = 65.65144F;
            resources.ApplyResources(Temp, "Temp");
            Temp.Name = "Temp";
            Temp.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Time
            Time.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Time.FillWeight = 65.65144F;
            resources.ApplyResources(Time, "Time");
            Time.Name = "Time";
            Time.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Jet
            Jet.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Jet.FillWeight = 65.65144F;
            resources.ApplyResources(Jet, "Jet");
            Jet.Name = "Jet";

            // FrmMain
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(labelGrenzwertalarm);
            Controls.Add(toolStripContainer1);
            MainMenuStrip = menuStrip1;
            Name = "FrmMain";
            SizeGripStyle = SizeGripStyle.Show;
            FormClosing += frmMainClosing;
            FormClosed += frmMainClose;
            Load += FrmMainLoad;
            toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            toolStripContainer1.BottomToolStripPanel.PerformLayout();
            toolStripContainer1.ContentPanel.ResumeLayout(false);
            toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            toolStripContainer1.TopToolStripPanel.PerformLayout();
            toolStripContainer1.ResumeLayout(false);
            toolStripContainer1.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            splitContainer4.Panel1.ResumeLayout(false);
            splitContainer4.Panel2.ResumeLayout(false);
            splitContainer4.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            splitContainer5.Panel1.ResumeLayout(false);
            splitContainer5.Panel2.ResumeLayout(false);
            splitContainer5.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            splitContainer6.Panel1.ResumeLayout(false);
            splitContainer6.Panel1.PerformLayout();
            splitContainer6.Panel2.ResumeLayout(false);
            splitContainer6.Panel2.PerformLayout();
            splitContainer6.ResumeLayout(false);
            ((ISupportInitialize) trackBarJet).EndInit();
            groupBoxController.ResumeLayout(false);
            groupBoxController.PerformLayout();
            ((ISupportInitialize) controlGrid).EndInit();
            mnuController.ResumeLayout(false);
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            splitContainer3.ResumeLayout(false);
            groupBox4.ResumeLayout(false);
            groupBoxLog.ResumeLayout(false);
            ((ISupportInitialize) logGrid).EndInit();
            mnuLog.ResumeLayout(false);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
