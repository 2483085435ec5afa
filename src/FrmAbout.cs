/*
 * Shows the about box: its text and the product version string come from resources, and the OK
 * button closes the form.
 */
using System;
using System.Windows.Forms;
using KaltgasTool.Properties;

namespace KaltgasTool {
    public partial class FrmAbout : Form {
        public FrmAbout() {
            InitializeComponent();
            lblAbout.Text = Resources.AboutKaltgasTool;
            lblVersion.Text = string.Format(Resources.VersionDisplayText, Application.ProductVersion);
        }

        void BtnOkClick(object sender, EventArgs e) {
            Close();
        }
    }
}
