// Stand-in for CtrlLib.NumEdit (not served by any registry here): the members KaltgasTool sets.
using System.Globalization;
using System.Windows.Forms;

namespace CtrlLib
{
    /// <summary>
    /// A text box that takes decimal input only: digits, one decimal separator, and a leading
    /// minus sign when Min is below zero.
    /// </summary>
    public class NumEdit : TextBox
    {
        public enum NumEditType
        {
            Decimal
        }

        public NumEditType InputType { get; set; }

        public float Min { get; set; }

        public float Max { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            var key = e.KeyChar.ToString();
            var rest = Text.Remove(SelectionStart, SelectionLength);
            var allowed = char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)
                || (key == separator && !rest.Contains(separator))
                || (key == "-" && Min < 0 && SelectionStart == 0 && !rest.StartsWith("-"));
            e.Handled = !allowed;
            base.OnKeyPress(e);
        }
    }
}
