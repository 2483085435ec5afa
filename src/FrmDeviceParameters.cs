/*
 * Edits the parameters of a connected temperature controller. The constructor fills every
 * drop-down from an XML file in the executable's folder. On Load, readParameters pulls the current
 * values from the controller into the controls, and the controller's flags decide which controls
 * are shown or enabled. After that, each drop-down change and each text box that passes validation
 * is written back to the controller at once. The standard-parameters button sends defaults and
 * reads them back. The autotune buttons start autotuning and close the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using KaltgasTool.Properties;

namespace KaltgasTool
{
    public partial class FrmDeviceParameters : Form
    {
        /// <summary>
        /// Stays null until the constructor has bound the drop-downs, so the change handlers that
        /// binding fires return early instead of writing to a controller.
        /// </summary>
        private readonly Controller _controller;

        // ReSharper disable NotAccessedField.Local
        private List<DisplaySelector> _decps = new List<DisplaySelector>();

        /// <summary>
        /// Each list is the DataSource of one drop-down and holds the entries loaded from the XML
        /// file. findIndexOfDisplaySelectors searches these lists to turn a controller value into a
        /// SelectedIndex.
        /// </summary>
        private List<DisplaySelector> _disls = new List<DisplaySelector>();
        private List<DisplaySelector> _disuls = new List<DisplaySelector>();

        /// <summary>
        /// The paired lists are loaded twice from the same XPath so that each drop-down has its own
        /// list instance. If two controls were bound to one list on the same BindingContext, they
        /// would share a position, and choosing an entry in one would move the other.
        /// </summary>
        private List<DisplaySelector> _linearizations1 = new List<DisplaySelector>();
        private List<DisplaySelector> _linearizations2 = new List<DisplaySelector>();
        private List<DisplaySelector> _outputtypes1 = new List<DisplaySelector>();
        private List<DisplaySelector> _outputtypes2 = new List<DisplaySelector>();
        private List<DisplaySelector> _sensortypes1 = new List<DisplaySelector>();
        private List<DisplaySelector> _sensortypes2 = new List<DisplaySelector>();

        private List<DisplaySelector> _units = new List<DisplaySelector>();
        // ReSharper restore NotAccessedField.Local

        public FrmDeviceParameters(Controller controller)
        {
            // Creates the drop-downs and wires their events, so this must run before any list can
            // be bound to them.
            InitializeComponent();
            using (new WaitCursor())
            {
                // Runs while _controller is still null. Any SelectedIndexChanged raised by setting
                // DataSource hits the null guard in its handler and sends nothing.
                readControllerParameternamesFromXml();
            }
            _controller = controller;
        }

        private void FrmDeviceParametersLoad(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // The controller's values are read before the controls are adjusted below.
                readParameters();

                // For a controller that is both found and cryo, the second sensor's settings and
                // the chamber autotune are locked out, and the heater autotune button gets the
                // cryo caption.
                if (_controller.IsFound && _controller.IsCryo)
                {
                    btnAutotuneChamber.Visible = false;
                    cmboLinearization2.Enabled = false;
                    offset2.Enabled = false;
                    cmboSens2.Enabled = false;
                    sph.Enabled = true;
                    sph2.Visible = false;
                    btnAutotuneHeater.Text = Resources.Autotune_Cryo;
                }
                cmboDISL.Update();
                offset2.Update();

                // The checkbox is offered only for a controller whose IsKgw flag is set, and it
                // starts from the mode stored in the controller.
                if (_controller.IsKgw)
                {
                    sph.Enabled = true;
                    checkBoxDisableChamber.Visible = true;
                    checkBoxDisableChamber.Checked = _controller.IsModeNoChamber;

                }
                else
                {
                    checkBoxDisableChamber.Visible = false;
                }

                // Chamber autotune stays available unless the controller is in no-chamber mode;
                // autotune enforces the same rule.
                btnAutotuneChamber.Enabled = !_controller.IsModeNoChamber;
            }
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnReadParametersClick(object sender, EventArgs e)
        {
            readParameters();
        }

        private void readParameters()
        {
            // With no controller, readParameters does nothing, and the controls keep the first
            // entries the binding selected.
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                // The read button is greyed out during the read so it cannot be clicked again
                // mid-read.
                btnReadParameters.Enabled = false;
                _controller.UpdateParameterValues();
                
                // A value with no matching entry, or a null value, gives -1, which clears the
                // selection. If the index changes, the SelectedIndexChanged handler then writes
                // the selected value back to the controller.
                cmboDISL.SelectedIndex = findIndexOfDisplaySelectors(_disls, _controller.ParameterDisl);
                cmboDISU.SelectedIndex = findIndexOfDisplaySelectors(_disuls, _controller.ParameterDisu);
                cmboDecP.SelectedIndex = findIndexOfDisplaySelectors(_decps, _controller.ParameterDecP);
                cmboOut1.SelectedIndex = findIndexOfDisplaySelectors(_outputtypes1, _controller.ParameterOut1);
                cmboOut2.SelectedIndex = findIndexOfDisplaySelectors(_outputtypes2, _controller.ParameterOut2);

                // Setpoints and offsets are shown through the resource format string, so their
                // number of decimals depends on that format.
                spl.Text = string.Format(Resources.TempDisplayFormat, _controller.ParameterSpl);
                sph.Text = string.Format(Resources.TempDisplayFormat, _controller.ParameterSph);
                cmboUnit.SelectedIndex = findIndexOfDisplaySelectors(_units, _controller.ParameterUnit);
                cmboLinearization1.SelectedIndex = findIndexOfDisplaySelectors(_linearizations1, _controller.ParameterLinearization1);
                cmboSens1.SelectedIndex = findIndexOfDisplaySelectors(_sensortypes1, _controller.ParameterSensor1);
                offset1.Text = string.Format(Resources.TempDisplayFormat, _controller.ParameterOffset1);
                cmboLinearization2.SelectedIndex = findIndexOfDisplaySelectors(_linearizations2, _controller.ParameterLinearization2);
                cmboSens2.SelectedIndex = findIndexOfDisplaySelectors(_sensortypes2, _controller.ParameterSensor2);
                offset2.Text = string.Format(Resources.TempDisplayFormat, _controller.ParameterOffset2);
                // Shows the controller's ParameterSphKgw using the current culture. SphValidated
                // refills it with the invariant culture.
                sph2.Text = _controller.ParameterSphKgw.ToString();
                btnReadParameters.Enabled = true;
            }
        }

        private void CmboDisuSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                // SelectedValue is the Value of the chosen DisplaySelector, boxed as an int; it is
                // null when nothing is selected. Each of the drop-down handlers below follows this
                // same pattern.
                _controller.ParameterDisu = (int?)cmboDISU.SelectedValue;
            }
        }

        private void CmboDislSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterDisl = (int?)cmboDISL.SelectedValue;
                // On a cryo controller the chosen display selector is also saved in the user
                // settings. A null selection is stored as 0.
                if (_controller.IsCryo)
                {
                    Settings.Default.CryoDisl = _controller.ParameterDisl.GetValueOrDefault();
                    Settings.Default.Save();
                }
            }
        }

        private void SplValidating(object sender, CancelEventArgs e)
        {
            // Setting Cancel keeps focus in the text box until IsValidTemp accepts the text. The
            // error icon shows the message, and an empty string clears it. The other two
            // Validating handlers work the same way.
            e.Cancel = !Controller.IsValidTemp(spl.Text);
            errorProvider1.SetError(spl, e.Cancel ? Resources.InvalidTempValue : string.Empty);
        }

        private void SplValidated(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            float value;
            // Validated runs only after Validating has passed. If the text still fails float
            // parsing in the current culture, nothing is sent.
            if (!float.TryParse(spl.Text, out value))
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterSpl = value;
            }
        }

        private void SphValidating(object sender, CancelEventArgs e)
        {
            e.Cancel = !Controller.IsValidTemp(sph.Text);
            errorProvider1.SetError(sph, e.Cancel ? Resources.InvalidTempValue : string.Empty);
        }

        private void SphValidated(object sender, EventArgs e)
        {
            // Only a controller with IsKgw set receives the high setpoint from this box. For any
            // other controller the handler returns, and the value in the box is not written.
            if (_controller == null || !_controller.IsKgw)
            {
                return;
            }
            float value;
            if (float.TryParse(sph.Text, out value))
            {
                using (new WaitCursor())
                {
                    _controller.ParameterSph = value;
                    // Shows the setpoint as read back from the controller, formatted with the
                    // invariant culture.
                    sph2.Text = _controller.ParameterSph.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // Clears the label when the text cannot be parsed as a float, so it shows no stale
                // value.
                sph2.Text = string.Empty;
            }
        }

        private void CmboUnitSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterUnit = (int?)cmboUnit.SelectedValue;
            }
        }

        private void Offset1Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !Controller.IsValidTemp(offset1.Text);
            errorProvider1.SetError(offset1, e.Cancel ? Resources.InvalidTempValue : string.Empty);
        }

        private void Offset1Validated(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            float value;
            if (!float.TryParse(offset1.Text, out value))
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterOffset1 = value;
            }
        }

        private void Offset2Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !Controller.IsValidTemp(offset2.Text);
            errorProvider1.SetError(offset2, e.Cancel ? Resources.InvalidTempValue : string.Empty);
        }

        private void Offset2Validated(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            float value;
            if (!float.TryParse(offset2.Text, out value))
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterOffset2 = value;
            }
        }

        private void CmboOut1SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterOut1 = (int?)cmboOut1.SelectedValue;
            }
        }

        private void CmboOut2SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterOut2 = (int?)cmboOut2.SelectedValue;
            }
        }

        private void CmboLinearization1SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterLinearization1 = (int?)cmboLinearization1.SelectedValue;
            }
        }

        private void CmboSens1SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterSensor1 = (int?)cmboSens1.SelectedValue;
            }
        }

        private void CmboLinearization2SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterLinearization2 = (int?)cmboLinearization2.SelectedValue;
            }
        }

        private void CmboSens2SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterSensor2 = (int?)cmboSens2.SelectedValue;
            }
        }

        private void CmboDecPSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                _controller.ParameterDecP = (int?)cmboDecP.SelectedValue;
            }
        }

        private void BtnStdParamsClick(object sender, EventArgs e)
        {
            // Nothing is sent unless the user confirms with OK.
            if (MessageBox.Show(Resources.ReallySetDeviceToStandardParameters, Resources.KaltgasTool,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                return;
            }
            btnReadParameters.Enabled = false;
            using (new WaitCursor())
            {
                // The controller receives its default parameters. readParameters then shows the
                // values the controller now holds.
                _controller.SendDefaultParameters();
            }
            btnReadParameters.Enabled = true;
            readParameters();
        }

        private void readControllerParameternamesFromXml()
        {
            // Clears the first linearization drop-down before binding. The other drop-downs are
            // cleared by nothing here, and getting a DataSource replaces what they list.
            cmboLinearization1.Items.Clear();
            
            // read from XML
            var doc = new XmlDocument();
            try
            {
                // The XML file is looked up next to the executable's module, under the file name
                // stored in the resources.
                var path = Path.Combine(
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName),
                    Resources.JumoDTron316XmlFileName);
                doc.Load(path);
            }
            catch
            {
                // Any failure to find or load the file closes the form and returns before any list
                // is bound, so every drop-down stays empty.
                Close();
                return;
            }

            _linearizations1 = GetXmlValues(doc, Resources.ControllerlinearizationslinearizationXPath);
            // DisplayMember and ValueMember are set before DataSource, so the binding uses the
            // right members from the start. The same order is used for each drop-down below.
            cmboLinearization1.DisplayMember = Resources.TextAttribute;
            cmboLinearization1.ValueMember = Resources.ValueAttribute;
            cmboLinearization1.DataSource = _linearizations1;

            _linearizations2 = GetXmlValues(doc, Resources.ControllerlinearizationslinearizationXPath);
            cmboLinearization2.DisplayMember = Resources.TextAttribute;
            cmboLinearization2.ValueMember = Resources.ValueAttribute;
            cmboLinearization2.DataSource = _linearizations2;

            _units = GetXmlValues(doc, Resources.ControllerunitsunitXPath);
            cmboUnit.DisplayMember = Resources.TextAttribute;
            cmboUnit.ValueMember = Resources.ValueAttribute;
            cmboUnit.DataSource = _units;

            _disls = GetXmlValues(doc, Resources.ControllerdisplayselectorsdisplayselectorXPath);
            cmboDISL.DisplayMember = Resources.TextAttribute;
            cmboDISL.ValueMember = Resources.ValueAttribute;
            cmboDISL.DataSource = _disls;

            _disuls = GetXmlValues(doc, Resources.ControllerdisplayselectorsdisplayselectorXPath);
            cmboDISU.DisplayMember = Resources.TextAttribute;
            cmboDISU.ValueMember = Resources.ValueAttribute;
            cmboDISU.DataSource = _disuls;

            _sensortypes1 = GetXmlValues(doc, Resources.ControllersensortypessensortypeXPath);
            cmboSens1.DisplayMember = Resources.TextAttribute;
            cmboSens1.ValueMember = Resources.ValueAttribute;
            cmboSens1.DataSource = _sensortypes1;

            _sensortypes2 = GetXmlValues(doc, Resources.ControllersensortypessensortypeXPath);
            cmboSens2.DisplayMember = Resources.TextAttribute;
            cmboSens2.ValueMember = Resources.ValueAttribute;
            cmboSens2.DataSource = _sensortypes2;
            
            _outputtypes1 = GetXmlValues(doc, Resources.ControlleroutputtypesoutputtypeXPath);
            cmboOut1.DisplayMember = Resources.TextAttribute;
            cmboOut1.ValueMember = Resources.ValueAttribute;
            cmboOut1.DataSource = _outputtypes1;

            _outputtypes2 = GetXmlValues(doc, Resources.ControlleroutputtypesoutputtypeXPath);
            cmboOut2.DisplayMember = Resources.TextAttribute;
            cmboOut2.ValueMember = Resources.ValueAttribute;
            cmboOut2.DataSource = _outputtypes2;
            
            _decps = GetXmlValues(doc, Resources.ControllerdecimaltypesdecimaltypeXPath);
            cmboDecP.DisplayMember = Resources.TextAttribute;
            cmboDecP.ValueMember = Resources.ValueAttribute;
            cmboDecP.DataSource = _decps;
        }

        /// <summary>
        /// Returns the position of the first entry whose Value equals value. It returns -1 when
        /// value is null or when there is no match, and -1 is the SelectedIndex meaning "no
        /// selection".
        /// </summary>
        private static int findIndexOfDisplaySelectors(IEnumerable<DisplaySelector> list, int? value)
        {
            // A null value maps straight to -1.
            if (!value.HasValue)
            {
                return -1;
            }

            var idx = 0;
            foreach (var displaySelector in list)
            {
                // Compares an int with an int? by lifting. For example, with entry values 0, 1, 2
                // and value 2, it returns index 2.
                if (displaySelector.Value == value)
                {
                    return idx;
                }
                idx++;
            }
            return -1;
        }

        private static List<DisplaySelector> GetXmlValues(XmlNode xmlDoc, string path)
        {
            var values = new List<DisplaySelector>();
            // SelectNodes returns every node matching the XPath in document order, so the list
            // order matches the XML.
            var nodeList = xmlDoc.SelectNodes(path);

            if (nodeList != null)
            {
                foreach (XmlNode node in nodeList)
                {
                    // Nodes that have no attribute collection are skipped.
                    if (node.Attributes != null)
                    {
                        // The value attribute is parsed as a byte, and the result of TryParse is
                        // ignored. Text that is not a whole number from 0 to 255, such as "300" or
                        // "abc", gives 0.
                        byte v;
                        byte.TryParse(node.Attributes.GetNamedItem("value").InnerText, out v);
                        // The node's inner text becomes the displayed text, and the parsed byte
                        // becomes the Value.
                        values.Add(new DisplaySelector(node.InnerText, v));
                    }
                }
            }
            return values;
        }

        private void BtnAutotuneHeaterClick(object sender, EventArgs e)
        {
            autotune(false);
        }

        private void BtnAutotuneChamberClick(object sender, EventArgs e)
        {
            autotune(true);
        }

        private void autotune(bool isChamber)
        {
            // Autotuning is started only when a controller was found.
            if (!_controller.IsFound)
            {
                return;
            }
            // Chamber autotune is refused in no-chamber mode. The non-short-circuit & gives the
            // same result as && for these two bools.
            if (_controller.IsModeNoChamber & isChamber)
            {
                return;
            }
            using (new WaitCursor())
            {
                // Chooses which loop to autotune before autotuning is switched on.
                _controller.IsControllingChamber = isChamber;
                // Writes IsAutotune up to 10 times and stops as soon as it reads back true. If it
                // never does, the loop ends after the tenth try and the form still closes.
                for (var i = 0; !_controller.IsAutotune && i < 10; i++)
                {
                    _controller.IsAutotune = true;
                }
            }
            Close();
        }

        private void checkBoxDisableChamber_CheckedChanged_1(object sender, EventArgs e)
        {
            try
            {
                // Stores the checkbox state in the controller's EEPROM. The chamber autotune
                // button then follows the mode the controller reports.
                _controller.WriteEepromIsModeNoChamber(checkBoxDisableChamber.Checked);
                btnAutotuneChamber.Enabled = !_controller.IsModeNoChamber;
            }
            catch 
            {
                // If the write throws, the checkbox is reset to unchecked. When it was checked,
                // this raises the handler again, which tries to write false.
                checkBoxDisableChamber.Checked = false;
            }
        }

        /// <summary>
        /// One drop-down entry. Text is what the list shows, and Value is the number sent to and
        /// compared with the controller.
        /// </summary>
        internal class DisplaySelector
        {
            public DisplaySelector(string text, int value)
            {
                Text = text;
                Value = value;
            }

            public string Text { get; }
            public int Value { get; }

            /// <summary>
            /// Returns the text, so the entry shows its text wherever it is turned into a string.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }
    }
}
