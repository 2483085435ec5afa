/*
 * Edits the stored application settings. The constructor loads Properties.Settings.Default into
 * the controls, and the two numeric text boxes are range-checked on Validating, with the message
 * shown through the ErrorProvider. OK writes the values back and saves them, while Cancel and
 * Escape close without saving. When the controller runs in cryo mode, the hysteresis field is
 * disabled on Load.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;

namespace KaltgasTool {
    public partial class FrmSettings : Form {
        readonly Controller _controller;

        public FrmSettings(Controller controller) {
            _controller = controller;
            InitializeComponent();
            readSettings();
        }

        /// <summary>
        /// The port list holds only the ports present now, so a stored port that is missing is not
        /// selected and the combo box stays empty. Numbers are shown in invariant culture.
        /// </summary>
        void readSettings() {
            string[] ports = SerialPort.GetPortNames();
            cmboSerialPort.Items.AddRange(ports);
            cmboSerialPort.SelectedItem = Properties.Settings.Default.ControllerPort;
            cmboTimeUnit.SelectedIndex = Properties.Settings.Default.TimeUnit;
            cmboTempUnit.SelectedIndex = Properties.Settings.Default.TempUnit;
            txtDataLoggerInterval.Text = Properties.Settings.Default.DataloggerInterval.ToString(CultureInfo.InvariantCulture);
            txtChamberSwitchingHysteresis.Text = Properties.Settings.Default.ChamberSwitchHysteresis.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The combo boxes are stored as indexes, so they depend on the order of the items in the
        /// resources. A text box that fails to parse keeps the stored value it had before.
        /// </summary>
        void saveSettings() {
            Properties.Settings.Default.TimeUnit = cmboTimeUnit.SelectedIndex;
            Properties.Settings.Default.ControllerPort = (string)cmboSerialPort.SelectedItem;
            Properties.Settings.Default.TempUnit = cmboTempUnit.SelectedIndex;
            int interval;
            if (int.TryParse(txtDataLoggerInterval.Text, out interval)) {
                Properties.Settings.Default.DataloggerInterval = interval;
            }
            int hysteresis;
            if (int.TryParse(txtChamberSwitchingHysteresis.Text, out hysteresis)) {
                Properties.Settings.Default.ChamberSwitchHysteresis = hysteresis;
            }
            Properties.Settings.Default.Save();
        }

        void BtnCancelClick(object sender, EventArgs e) {
            Close();
        }

        void BtnOkClick(object sender, EventArgs e) {
            saveSettings();
            Close();
        }

        /// <summary>
        /// Setting Cancel keeps the focus in the box until the value is in range. For example, with
        /// 3 to 1000, "2" is rejected and "500" is accepted.
        /// </summary>
        void txtDataLoggerIntervalValidating(object sender, CancelEventArgs e) {
            e.Cancel = validateNumberField(txtDataLoggerInterval, 3, 1000);
        }

        void txtChamberSwitchingHysteresisValidating(object sender, CancelEventArgs e) {
            e.Cancel = validateNumberField(txtChamberSwitchingHysteresis, 10, 10000);
        }

        void txtDataLoggerIntervalKeyUp(object sender, KeyEventArgs e) {
            closeFormOnEscapeKey(e.KeyValue);
        }

        void txtChamberSwitchingHysteresisKeyUp(object sender, KeyEventArgs e) {
            closeFormOnEscapeKey(e.KeyValue);
        }

        /// <summary>
        /// Escape closes the dialog without saving.
        /// </summary>
        void closeFormOnEscapeKey(int keyNum) {
            if (keyNum == (int) Keys.Escape) {
                Close();
            }
        }

        /// <summary>
        /// Returns true on failure, which matches the meaning of CancelEventArgs.Cancel. The empty
        /// string clears the error icon, and the resource text gets min and max as {0} and {1}.
        /// </summary>
        bool validateNumberField(TextBox control, int min, int max) {
            int value;
            if (int.TryParse(control.Text, out value)) {
                if (value >= min && value <= max) {
                    errorProvider1.SetError(control, string.Empty);
                    return false;
                }
            }
            errorProvider1.SetError(control, string.Format(Properties.Resources.BitteEineZahlEingeben, min, max));
            return true;
        }

        void FrmSettingsLoad(object sender, EventArgs e) {
            if (_controller.IsCryo) {
                txtChamberSwitchingHysteresis.Enabled = false;
            }
        }
    }
}
