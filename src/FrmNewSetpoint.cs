/*
 * Dialog that asks for a new float value. The constructor shows the current value and the allowed
 * range and passes that range to the NumEdit as Min and Max. OK parses the text into Value and
 * closes with DialogResult.OK, and Cancel closes with DialogResult.Cancel.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace KaltgasTool {
    public partial class FrmNewSetpoint : Form {
        float _theValue;

        public FrmNewSetpoint(float currentValue, float minValue, float maxValue) {
            InitializeComponent();
            _theValue = currentValue;
            tempValue.Text = _theValue.ToString(CultureInfo.CurrentCulture);
            tempValue.Focus();
            fromToTemp.Text = string.Format("[{0} ... {1}]", minValue, maxValue);
            tempValue.Min = minValue;
            tempValue.Max = maxValue;
        }

        public float Value {
            get { return _theValue; }
        }

        void BtnCancelClick(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        void BtnOkClick(object sender, EventArgs e) {
            // Text that does not parse leaves the dialog open, so the user can correct it.
            if (!float.TryParse(tempValue.Text, out _theValue)) {
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
